using System.Net.Http;
using Xunit;

namespace movie_project.Tests
{
    [Collection("site")]
    public class HomeTests
    {
        private readonly Site site;
        private readonly HttpClient client;
        private readonly string n = Site.NewName();

        public HomeTests(Site s)
        {
            site = s;
            client = s.Client();
        }

        [Fact]
        public void HomePageShowsNewsMoviesAndTrailersFromTheDatabase()
        {
            site.Sql("INSERT INTO MovieNews (Headline, Pic) VALUES ('news" + n + "', 'Files/n" + n + ".jpg');" +
                "INSERT INTO MovieInfo (Name, Picture) VALUES ('movie" + n + "', 'Files/m" + n + ".jpg');" +
                "INSERT INTO Video (Title, Link) VALUES ('trailer" + n + "', 'Video/t" + n + ".mp4');");

            string page = Site.Page(client, "/");

            foreach (string s in new[] { "news" + n, "/Files/n" + n + ".jpg", "movie" + n, "/Files/m" + n + ".jpg", "trailer" + n, "/Video/t" + n + ".mp4" })
            {
                Assert.Contains(s, page);
            }
        }
    }
}
