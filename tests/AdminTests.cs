/*
 * Tests the admin area over HTTP against the shared running site. Each test starts with an admin
 * session opened in its constructor, then drives the admin forms. It checks the redirect targets,
 * the rendered pages and the rows read straight from the SQLite file. Every name carries n, so
 * rows from different tests never clash.
 */
using Xunit;

namespace movie_project.Tests
{
    /// <summary>
    /// Sharing the "site" collection gives every class one Site instance, and xUnit runs the tests
    /// of one collection one after another.
    /// </summary>
    [Collection("site")]
    public class AdminTests : SiteTest
    {
        public AdminTests(Site s) : base(s)
        {
            // Logging in here gives each fact an admin session, which the client keeps in its
            // cookie container.
            Post("/Admin/login", "Name", "admin", "Password", "admin123");
        }

        [Fact]
        public void LoginOpensTheAdminPageAndLogoutGoesHome()
        {
            // Even with the admin session from the constructor, /Home/Admin answers with a
            // redirect to the admin login form.
            Assert.Equal("/Admin/login", Get("/Home/Admin"));
            Assert.Equal("/Admin/AdminPage", Post("/Admin/login", "Name", "admin", "Password", "admin123"));
            string page = Get("/Admin/AdminPage");
            foreach (string a in new[] { "Insert", "Update", "Delete", "InsertNews", "UpdateNews", "DeleteNews", "InsertTrailer", "DeleteTrailer", "logout" })
            {
                Assert.Contains("href=\"/Admin/" + a + "\"", page);
            }
            Assert.Equal("/", Get("/Admin/logout"));
            // After logout the session no longer admits admin actions, so a delete is sent to the
            // login form instead of running.
            Assert.Equal("/Admin/login", Post("/Admin/Delete", "Name", n));
        }

        [Fact]
        public void InsertSavesTheMovieAndServesItsPicture()
        {
            // The uploaded file's content is its own name, so the last assertion can compare the
            // served body with that name.
            Assert.Equal("/Admin/AdminPage", Upload("/Admin/Insert", n + ".png", "Name", "movie" + n, "Genre", "Drama",
                "Date_Of_Release", "2001", "Cast", "A", "Film_in_Theater", "yes", "Description", "D"));
            // sqlite3 joins a row's columns with |. Cast is bracketed because CAST is an SQL
            // keyword, and Picture must be Files/ plus the uploaded file name.
            Assert.Equal("Drama|2001|A|yes|D|Files/" + n + ".png", site.Sql("SELECT Genre, Date_Of_Release, [Cast], Film_in_Theater, Description, Picture FROM MovieInfo WHERE Name = 'movie" + n + "'"));
            Assert.Contains("/Files/" + n + ".png", Get("/"));
            Assert.Equal(n + ".png", Get("/Files/" + n + ".png"));
        }

        [Fact]
        public void UpdateCommitSavesTheMovieAndKeepsItsPicture()
        {
            // The row is seeded directly with an existing picture path, so the edit form has
            // something to keep.
            site.Sql("INSERT INTO MovieInfo (Name, Genre, Picture) VALUES ('movie" + n + "', 'Drama', 'Files/old.png');");

            string form = Get("/Admin/UpdateCommit?t1=movie" + n);
            // The edit form carries the stored picture path in a hidden field.
            Assert.Contains("name=\"Picture\" type=\"hidden\" value=\"Files/old.png\"", form);
            Assert.Contains("value=\"Drama\"", form);
            // An empty file name stands for no file chosen, so the hidden Picture value must
            // survive the commit unchanged.
            Assert.Equal("/Admin/AdminPage", Upload("/Admin/UpdateCommit", "", "Name", "movie" + n, "Genre", "Comedy", "Picture", "Files/old.png"));
            Assert.Equal("Comedy|Files/old.png", site.Sql("SELECT Genre, Picture FROM MovieInfo WHERE Name = 'movie" + n + "'"));
        }

        [Fact]
        public void InsertNewsSavesTheNewsAndServesItsPicture()
        {
            Assert.Equal("/Admin/AdminPage", Upload("/Admin/InsertNews", n + ".jpg", "Headline", "news" + n, "News", "text", "Date", "2024"));
            Assert.Equal("text|2024|Files/" + n + ".jpg", site.Sql("SELECT News, Date, Pic FROM MovieNews WHERE Headline = 'news" + n + "'"));
            Assert.Equal(n + ".jpg", Get("/Files/" + n + ".jpg"));
        }

        [Fact]
        public void UpdateNewsCommitSavesTheNewsFoundByItsId()
        {
            // last_insert_rowid only sees inserts on its own connection, so it has to run in the
            // same sqlite3 call as the insert to return the new Id.
            string id = site.Sql("INSERT INTO MovieNews (Headline, Pic) VALUES ('news" + n + "', 'Files/old.png'); SELECT last_insert_rowid();");

            // The news form is looked up by headline but carries the Id hidden, so the commit can
            // rename the headline and still find the row.
            Assert.Contains("name=\"Id\" type=\"hidden\" value=\"" + id + "\"", Get("/Admin/UpdateNewsCommit?t1=news" + n));
            Assert.Equal("/Admin/AdminPage", Upload("/Admin/UpdateNewsCommit", "", "Id", id, "Headline", "new" + n, "News", "text", "Pic", "Files/old.png"));
            Assert.Equal("new" + n + "|text|Files/old.png", site.Sql("SELECT Headline, News, Pic FROM MovieNews WHERE Id = " + id));
        }

        [Fact]
        public void InsertTrailerSavesTheTrailerAndServesItsVideo()
        {
            Assert.Equal("/Admin/AdminPage", Upload("/Admin/InsertTrailer", n + ".mp4", "Title", "trailer" + n));
            Assert.Contains("/Video/" + n + ".mp4", Get("/"));
            Assert.Equal(n + ".mp4", Get("/Video/" + n + ".mp4"));
        }

        /// <summary>
        /// One theory covers the three delete actions, each keyed by the column its form posts.
        /// </summary>
        [Theory]
        [InlineData("MovieInfo", "Name", "Delete")]
        [InlineData("MovieNews", "Headline", "DeleteNews")]
        [InlineData("Video", "Title", "DeleteTrailer")]
        public void DeleteRemovesTheRowAndAnUnknownOneGoesBackToTheForm(string table, string column, string action)
        {
            site.Sql("INSERT INTO " + table + " (" + column + ") VALUES ('" + n + "');");

            Assert.Equal("/Admin/AdminPage", Post("/Admin/" + action, column, n));
            Assert.Equal("", site.Sql("SELECT Id FROM " + table + " WHERE " + column + " = '" + n + "'"));
            // The row is already gone, so the same delete now redirects back to its own form.
            Assert.Equal("/Admin/" + action, Post("/Admin/" + action, column, n));
        }

        [Fact]
        public void WrongLoginAndUnknownNamesAreTurnedBack()
        {
            // A wrong password answers the login page with a message instead of a redirect.
            Assert.Contains("Username or Passoword is wrong!!!!!", Post("/Admin/login", "Name", "admin", "Password", "wrong"));
            Assert.Equal("/Admin/Update", Get("/Admin/UpdateCommit?t1=unknown" + n));
            Assert.Equal("/Admin/Update", Upload("/Admin/UpdateCommit", "", "Name", "unknown" + n));
            Assert.Equal("/Admin/UpdateNews", Get("/Admin/UpdateNewsCommit?t1=unknown" + n));
            // Id 0 with an unknown headline matches no row inserted by the tests, so the commit
            // returns to the UpdateNews form.
            Assert.Equal("/Admin/UpdateNews", Upload("/Admin/UpdateNewsCommit", "", "Id", "0", "Headline", "unknown" + n));
        }
    }
}
