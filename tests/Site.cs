/*
 * Starts the site once for the test run as its own process group and polls it until it answers. It
 * gives tests a helper that runs SQL against the site's database file, and kills the whole group
 * when the fixture is disposed. SiteTest gives each test instance its own cookie session and turns
 * every response into either the redirect target or the page body.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace movie_project.Tests
{
    // The site started as the README starts it (run.sh), on spare loopback ports, shared by the test classes.
    public class Site : IDisposable
    {
        /// <summary>
        /// The search starts at the test output folder and climbs parent folders until it finds the
        /// one holding run.sh.
        /// </summary>
        private readonly string root = AppDomain.CurrentDomain.BaseDirectory;
        private readonly Process process;
        /// <summary>
        /// The port is picked once, when the field is initialised, and the site is told to listen
        /// on it.
        /// </summary>
        public readonly Uri Url = new Uri("http://127.0.0.1:" + SparePort());

        public Site()
        {
            while (!File.Exists(Path.Combine(root, "run.sh")))
            {
                root = Path.GetDirectoryName(root);
            }
            // setsid makes the started process lead a new process group, and exec lets run.sh keep
            // that pid. That way Dispose can kill run.sh and everything it spawned, while the
            // output goes to .run/site.log.
            var start = new ProcessStartInfo("setsid", "bash -c 'mkdir -p .run && exec ./run.sh > .run/site.log 2>&1'") { WorkingDirectory = root, UseShellExecute = false };
            start.EnvironmentVariables["PORT"] = Url.Port.ToString();
            // A second spare port is passed in the environment as FCGI_PORT, next to PORT.
            start.EnvironmentVariables["FCGI_PORT"] = SparePort().ToString();
            process = Process.Start(start);
            // The site is polled once a second for up to five minutes. The exception filter
            // swallows a failure only while time remains and the process is alive; otherwise the
            // exception escapes and the fixture fails to start.
            for (DateTime end = DateTime.Now.AddMinutes(5); ; Thread.Sleep(1000))
            {
                try
                {
                    new HttpClient().GetAsync(Url).Result.EnsureSuccessStatusCode();
                    return;
                }
                catch (Exception) when (DateTime.Now < end && !process.HasExited)
                {
                }
            }
        }

        private static int SparePort()
        {
            // Port 0 lets the OS choose a free loopback port, which is read back and released.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public string Sql(string sql)
        {
            // The statement is passed as one double-quoted argument, and the database path is
            // relative to root. sqlite3's default output separates columns with |.
            var run = new ProcessStartInfo("sqlite3", "src/App_Data/MovieDB.sqlite \"" + sql + "\"") { WorkingDirectory = root, UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(run))
            {
                // Trimming turns an empty result into "", which the tests use to assert that no
                // row matched.
                return p.StandardOutput.ReadToEnd().Trim();
            }
        }

        public void Dispose()
        {
            // The negative pid makes kill signal the whole process group started by setsid.
            Process.Start("bash", "-c \"kill -- -" + process.Id + "\"").WaitForExit();
        }
    }

    /// <summary>
    /// One Site is built before the first test of the "site" collection and disposed after the
    /// last.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site>
    {
    }

    // A visitor of the site with its own session, who does not follow redirects; n makes each test's names its own.
    public abstract class SiteTest
    {
        protected readonly Site site;
        /// <summary>
        /// The first ten hex digits of a fresh GUID make a suffix unique to this test instance.
        /// </summary>
        protected readonly string n = Guid.NewGuid().ToString("N").Substring(0, 10);
        private readonly HttpClient client;

        protected SiteTest(Site s)
        {
            site = s;
            // Turning off automatic redirects keeps the Location header visible, and the private
            // cookie container gives each test its own session.
            client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() }) { BaseAddress = s.Url };
        }

        // Each answers where the site redirects to, or the page.
        protected string Get(string path)
        {
            return Answer(client.GetAsync(path).Result);
        }

        protected string Post(string path, params string[] fields)
        {
            // The fields alternate name and value, so the even positions are names and the second
            // Select's index j finds each value at 2j+1. For example, ("Name","a","Password","b")
            // posts Name=a and Password=b.
            var form = fields.Where((f, j) => j % 2 == 0).Select((f, j) => new KeyValuePair<string, string>(f, fields[2 * j + 1]));
            return Answer(client.PostAsync(path, new FormUrlEncodedContent(form)).Result);
        }

        // Posts the fields and a file holding its own name, as a browser does: an empty name when none is chosen.
        protected string Upload(string path, string fileName, params string[] fields)
        {
            var form = new MultipartFormDataContent();
            // The fields pair up as name and value here too, each sent as its own multipart
            // section.
            for (int j = 0; j < fields.Length; j += 2)
            {
                form.Add(new StringContent(fields[j + 1]), fields[j]);
            }
            var file = new StringContent(fileName);
            // The disposition is built by hand, so an empty name yields filename="" as a browser
            // sends it.
            file.Headers.ContentDisposition = ContentDispositionHeaderValue.Parse("form-data; name=\"file\"; filename=\"" + fileName + "\"");
            form.Add(file);
            return Answer(client.PostAsync(path, form).Result);
        }

        private static string Answer(HttpResponseMessage response)
        {
            // A Location header means a redirect, and its target such as /Admin/AdminPage is
            // returned; otherwise the body text is returned.
            return response.Headers.Location != null ? response.Headers.Location.ToString() : response.Content.ReadAsStringAsync().Result;
        }
    }
}
