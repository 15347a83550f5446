// Stand-in for a GitLab server, not GitLab itself: an HttpListener on a loopback port that serves
// the two requests of GitLab's REST API v4 that GitlabVersioning makes, from JSON files in a data
// folder with one folder per project id (project.json and tags.json).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace GitlabStub
{
    /// <summary>
    /// Serves GET /api/v4/projects/{id} and GET /api/v4/projects/{id}/repository/tags.
    /// </summary>
    public class GitlabServer : IDisposable
    {
        private static readonly Regex Route = new Regex(@"^/api/v4/projects/(\d+)(/repository/tags)?/?$");

        private readonly HttpListener listener = new HttpListener();

        private readonly string dataFolder;

        /// <summary>
        /// Starts serving the data folder on http://127.0.0.1:{port}/.
        /// </summary>
        public GitlabServer(int port, string dataFolder)
        {
            this.dataFolder = dataFolder;
            Url = $"http://127.0.0.1:{port}";
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            Task.Run(() => Serve());
        }

        /// <summary>
        /// Gets the base address of the server.
        /// </summary>
        public string Url { get; }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }

                var match = Route.Match(context.Request.Url.AbsolutePath);
                var file = match.Success && context.Request.HttpMethod == "GET"
                    ? Path.Combine(dataFolder, match.Groups[1].Value, match.Groups[2].Success ? "tags.json" : "project.json")
                    : null;
                var found = file != null && File.Exists(file);

                var body = Encoding.UTF8.GetBytes(found ? File.ReadAllText(file) : "{\"message\":\"404 Project Not Found\"}");
                context.Response.StatusCode = found ? 200 : 404;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// Stops the server.
        /// </summary>
        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>
        /// Runs the server until the process is stopped: GitlabServer.exe PORT DATA_FOLDER
        /// </summary>
        public static void Main(string[] args)
        {
            using (var server = new GitlabServer(int.Parse(args[0]), args[1]))
            {
                Console.WriteLine($"Serving {Path.GetFullPath(args[1])} on {server.Url}/api/v4/ until stopped.");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
