/*
 * Checks the message XML viewer against a real site process, end to end. The test reserves a free
 * loopback port and points the page path at it. It then opens the inbound viewer for entry 12 and
 * reads the URL that the desktop reports for the formatted-XML link. Next it starts the serve-site
 * script on that port and the fixture's data file, and fetches three variants of the URL through
 * Get. Get retries while the site starts, and the finally block stops the site whichever assertion
 * fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace Welririx.Core.Messaging.Tests
{
    /// <summary>
    ///   The site, served by serve-site (Mono's ASP.NET behind nginx) on the data file of the test.
    /// </summary>
    public class MessageXmlViewerTests : MessagingLogFixture
    {
        [Fact]
        public void SiteAnswersTheViewersUrlWithTheMessageAndOtherRequestsWithAnErrorDocument()
        {
            // Binding to port 0 lets the OS pick a free port; the listener is stopped right away
            // so the site can bind the same number.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // The viewer builds its link from PagePath, so the reported URL targets the port the
            // site will listen on.
            ServerApplication.Settings["PagePath"] = "http://127.0.0.1:" + port;

            Desktop.Open("Welririx.Core.Messaging.InboundMessagingLogInfoViewerApplet", 12L);
            Desktop.Click("tpMessageXml");
            // Clears the lines reported by the tab click, so Single below sees only the link's
            // line.
            Output();
            Desktop.Click("lblShowFormattedXml");
            string url = Output().Single().Substring("open: ".Length);

            // The script sits four directories above the test binaries' base directory and takes
            // the port as its only argument.
            ProcessStartInfo start = new ProcessStartInfo("bash", Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../serve-site")) + " " + port);
            start.UseShellExecute = false;
            // The site reads the same data file the fixture wrote, so keys 12 and 99 resolve the
            // same way there.
            start.EnvironmentVariables["DataFile"] = DataFile;
            Process site = Process.Start(start);
            try
            {
                Assert.Equal("Invoice", Get(url).Name.LocalName);
                // Key 99 is not in the data file, so the site answers with the no-data document.
                Assert.Equal("Unable to show formatted xml. There was no data found to show.", Get(url.Replace("key=12", "key=99")).Value);
                Assert.Equal("An unhandled exception has occurred, contact Support and include the application's log for further assistance.", Get(url.Replace("&key=12", "")).Value);
            }
            finally
            {
                // Sends SIGTERM through kill, then waits up to ten seconds for the script to exit.
                Process.Start("kill", "-TERM " + site.Id).WaitForExit();
                site.WaitForExit(10000);
            }
        }

        private static XElement Get(string url)
        {
            // A WebException is caught only while tries is below 60, so 61 attempts are made with
            // about 30 seconds of sleeping between them; the last failure, and any parse error,
            // reaches the test.
            for (int tries = 0; ; tries++)
            {
                try
                {
                    return XDocument.Parse(new WebClient().DownloadString(url)).Root;
                }
                catch (WebException) when (tries < 60)
                {
                    Thread.Sleep(500);
                }
            }
        }
    }
}
