using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace movie_project.Tests
{
    // The site started as the README starts it (run.sh), on spare loopback ports, shared by the test classes.
    public class Site : IDisposable
    {
        private readonly string root = AppDomain.CurrentDomain.BaseDirectory;
        private readonly Process process;
        private readonly int port = SparePort();

        public Site()
        {
            while (!File.Exists(Path.Combine(root, "run.sh")))
            {
                root = Path.GetDirectoryName(root);
            }
            var start = new ProcessStartInfo("setsid", "bash -c 'mkdir -p .run && exec ./run.sh > .run/site.log 2>&1'") { WorkingDirectory = root, UseShellExecute = false };
            start.EnvironmentVariables["PORT"] = port.ToString();
            start.EnvironmentVariables["FCGI_PORT"] = SparePort().ToString();
            process = Process.Start(start);
            for (DateTime end = DateTime.Now.AddMinutes(5); ; Thread.Sleep(1000))
            {
                try
                {
                    Page(Client(), "/");
                    return;
                }
                catch (Exception) when (DateTime.Now < end && !process.HasExited)
                {
                }
            }
        }

        private static int SparePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static string NewName()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        // Its own cookies (the session), and redirects are not followed.
        public HttpClient Client()
        {
            var handler = new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() };
            return new HttpClient(handler) { BaseAddress = new Uri("http://127.0.0.1:" + port) };
        }

        public static string Page(HttpClient client, string path)
        {
            HttpResponseMessage response = client.GetAsync(path).Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        // Posts name, value pairs; answers where it redirects to, or the page.
        public static string Post(HttpClient client, string path, params string[] fields)
        {
            var form = fields.Where((f, j) => j % 2 == 0).Select((f, j) => new KeyValuePair<string, string>(f, fields[2 * j + 1]));
            HttpResponseMessage response = client.PostAsync(path, new FormUrlEncodedContent(form)).Result;
            return response.Headers.Location != null ? response.Headers.Location.ToString() : response.Content.ReadAsStringAsync().Result;
        }

        public string Sql(string sql)
        {
            var run = new ProcessStartInfo("sqlite3", "src/App_Data/MovieDB.sqlite \"" + sql + "\"") { WorkingDirectory = root, UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(run))
            {
                return p.StandardOutput.ReadToEnd().Trim();
            }
        }

        public void Dispose()
        {
            Process.Start("bash", "-c \"kill -- -" + process.Id + "\"").WaitForExit();
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site>
    {
    }
}
