/*
 * Runs TagList over HTTP against a local server that answers GitLab API v4 requests from JSON
 * files in the test output's data folder. Each test instance starts its own server on a free
 * loopback port and disposes it afterwards. The tests check that release URLs become absolute,
 * that this can be deferred to LoadProjectInfo, and how an unknown project and a zero id fail.
 */
using GitlabStub;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace GitlabVersioning.Tests
{
    /// <summary>
    /// Loads tags over HTTP from the stand-in GitLab server, started on a free loopback port.
    /// </summary>
    public class ServerTests : IDisposable
    {
        private readonly GitlabServer server;

        public ServerTests()
        {
            // Port 0 asks the OS for a free port, which is read back and released so GitlabServer
            // can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new GitlabServer(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"));
        }

        public void Dispose()
        {
            server.Dispose();
        }

        private TagList NewList(int projectId)
        {
            return new TagList(projectId) { BaseUrl = server.Url };
        }

        [Fact]
        public void LoadTags_MakesReleaseUrlsAbsolute()
        {
            var list = NewList(42);

            Assert.True(list.LoadTags());
            Assert.Equal(new[] { "v1.1", "v1.0" }, list.Select(t => t.TagName));
            Assert.Equal("http://localhost/demo/demo", list.ProjectUrl);
            Assert.Equal("http://localhost/demo/demo/uploads/9f8e/demo-1.0.zip", list["v1.0"].Releases[0].Url);
        }

        [Fact]
        public void LoadProjectInfo_FillsUrlsLater()
        {
            var list = NewList(42);
            // With PreloadAbsoluteUrl off, LoadTags leaves each release Url null until
            // LoadProjectInfo supplies the project URL.
            list.PreloadAbsoluteUrl = false;

            Assert.True(list.LoadTags());
            Assert.Null(list[0].Releases[0].Url);
            Assert.True(list.LoadProjectInfo());
            Assert.Equal("http://localhost/demo/demo/uploads/0b1c/demo-1.1.zip", list[0].Releases[0].Url);
        }

        [Fact]
        public void LoadTags_FailsForUnknownProjectOrId()
        {
            var list = NewList(7);

            // The server answers 404 for this project, so LoadTags returns false with a
            // WebException in LastError and Count throws; an id of 0 throws
            // InvalidOperationException instead of returning false.
            Assert.False(list.LoadTags());
            Assert.IsType<WebException>(list.LastError);
            Assert.Throws<InvalidOperationException>(() => list.Count);
            Assert.Throws<InvalidOperationException>(() => NewList(0).LoadTags());
        }
    }
}
