/*
 * Tests the public pages over HTTP against the shared site, with no login in the constructor. Rows
 * seeded through sqlite3 must appear on the home page and in search. Registration and login are
 * traced through the session cookie, and bad input must come back as a form message or a redirect
 * home.
 */
using Xunit;

namespace movie_project.Tests
{
    [Collection("site")]
    public class HomeTests : SiteTest
    {
        public HomeTests(Site s) : base(s)
        {
        }

        [Fact]
        public void HomePageShowsNewsMoviesAndTrailersFromTheDatabase()
        {
            // A single sqlite3 call inserts a news item, a movie and a trailer. Their paths are
            // stored without a leading slash, and the checks below expect the page to render them
            // with one.
            site.Sql("INSERT INTO MovieNews (Headline, Pic) VALUES ('news" + n + "', 'Files/n" + n + ".jpg');" +
                "INSERT INTO MovieInfo (Name, Picture) VALUES ('movie" + n + "', 'Files/m" + n + ".jpg');" +
                "INSERT INTO Video (Title, Link) VALUES ('trailer" + n + "', 'Video/t" + n + ".mp4');");

            string page = Get("/");

            foreach (string s in new[] { "news" + n, "/Files/n" + n + ".jpg", "movie" + n, "/Files/m" + n + ".jpg", "trailer" + n, "/Video/t" + n + ".mp4" })
            {
                Assert.Contains(s, page);
            }
        }

        [Fact]
        public void AboutAndContactShowTheirPages()
        {
            Assert.Contains("<h2>About</h2>", Get("/Home/About"));
            Assert.Contains("<h2>Contact</h2>", Get("/Home/Contact"));
        }

        [Fact]
        public void SearchShowsTheMovieAndSearchByAjaxAnswersItAsJson()
        {
            site.Sql("INSERT INTO MovieInfo (Name, Genre, Picture) VALUES ('movie" + n + "', 'Drama', 'Files/m" + n + ".jpg');");

            string page = Get("/Home/search?t1=movie" + n);
            Assert.Contains("Drama", page);
            Assert.Contains("/Files/m" + n + ".jpg", page);
            // The JSON must contain Name directly followed by Genre, both with the seeded values.
            Assert.Contains("\"Name\":\"movie" + n + "\",\"Genre\":\"Drama\"", Get("/Home/SearchByAjax?MovieName=movie" + n));
        }

        [Fact]
        public void RegisterSavesTheAccountAndCheckUserNameFindsIt()
        {
            // CheckUserName answers the plain text true or false, and it is false before
            // registration.
            Assert.Equal("false", Get("/Home/CheckUserName?UserName=user" + n));
            Assert.Equal("/", Post("/Home/Register", "Name", "user" + n, "Password", "secret", "pass", "secret"));
            // The stored password must not equal the plain text that was submitted.
            Assert.NotEqual("secret", site.Sql("SELECT Password FROM UserAccount WHERE Name = 'user" + n + "'"));
            Assert.Equal("true", Get("/Home/CheckUserName?UserName=user" + n));
        }

        [Fact]
        public void LoginKeepsTheUserInTheSessionUntilLogout()
        {
            Post("/Home/Register", "Name", "user" + n, "Password", "secret", "pass", "secret");

            Assert.Equal("/Home/User1", Post("/Home/Login", "Name", "user" + n, "Password", "secret"));
            Assert.Contains("Hi user" + n, Get("/Home/User1"));
            // A logged-in user is still not an admin, so a delete is sent to the admin login form.
            Assert.Equal("/Admin/login", Post("/Admin/Delete", "Name", n));
            Assert.Equal("/", Get("/Home/Logout"));
            // After logout the greeting is gone, which shows the session no longer holds the user.
            Assert.DoesNotContain("Hi user" + n, Get("/Home/User1"));
        }

        [Fact]
        public void BadInputIsTurnedBack()
        {
            Post("/Home/Register", "Name", "user" + n, "Password", "secret", "pass", "secret");

            Assert.Contains("Password mismatch", Post("/Home/Register", "Name", "new" + n, "Password", "secret", "pass", "other"));
            Assert.Contains("Name must be between 3 and 50 characters!", Post("/Home/Register", "Name", "ab", "Password", "secret", "pass", "secret"));
            // Neither rejected registration may leave a row behind.
            Assert.Equal("", site.Sql("SELECT Name FROM UserAccount WHERE Name IN ('new" + n + "', 'ab')"));
            Assert.Contains("Error wrong password or login", Post("/Home/Login", "Name", "user" + n, "Password", "wrong"));
            // An unknown movie sends search home, and SearchByAjax answers an empty body.
            Assert.Equal("/", Get("/Home/search?t1=unknown" + n));
            Assert.Equal("", Get("/Home/SearchByAjax?MovieName=unknown" + n));
        }
    }
}
