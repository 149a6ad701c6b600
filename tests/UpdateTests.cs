/*
 * Tests the update check end to end: a reader turns an XML answer with a flag and a URL into a
 * result, and the updater, started with a shown form, queries a local HTTP server with its
 * version. The updater opens a Download dialog only when the server's flag is true. A hook on Ui
 * captures that dialog and closes it so the test can inspect it.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Mivinex.OfflineLesson.OPlayer.Classes;
using Mivinex.OfflineLesson.UpdateLib;
using Xunit;

namespace OfflineLesson.Tests
{
    public class UpdateTests
    {
        [Fact]
        public void RemoteReaderReadsAGoodAnswerAndRejectsABadOne()
        {
            var result = new RemoteReader().Read("<update><flag>true</flag><url>http://localhost/setup.exe</url></update>");
            Assert.True(result.Flag);
            Assert.Equal("http://localhost/setup.exe", result.Url);
            // Text that is not XML, and a port with no listener, must both give null instead of
            // throwing.
            Assert.Null(new RemoteReader().Read("not xml"));
            Assert.Null(new RemoteReader().Read(new Uri("http://localhost:1/upgrade")));
        }

        [Fact]
        public void UpdateCheckAsksTheServerWithTheRunningVersionAndOffersTheDownload()
        {
            string latest = "6.2.0";
            string asked = null;
            int requests = 0;
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:8765/");
            listener.Start();
            // The server runs on a background thread so that it does not keep the test process
            // alive.
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    var context = listener.GetContext();
                    asked = context.Request.QueryString["version"];
                    requests++;
                    // With latest 6.2.0 and asked 6.1.0 the flag is True. bool.ToString writes
                    // "True", unlike the lowercase sample above.
                    bool flag = new Version(asked) < new Version(latest);
                    byte[] body = Encoding.UTF8.GetBytes("<update><flag>" + flag + "</flag><url>http://localhost:8765/download/setup.exe</url></update>");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            try
            {
                Download download = null;
                // Closing the captured form at once keeps the test from blocking on the dialog.
                Ui.OnDialog = f => { if (f is Download) { download = (Download)f; f.Close(); } };
                var form = new Form();
                form.Show();
                UpdaterInstance.Instance.Start(form);
                Assert.True(Ui.Pump(() => download != null));
                Assert.Equal("6.1.0", asked);
                Assert.Equal(new Uri("http://localhost:8765/download/setup.exe"), download.DownloadUrl);
                Assert.EndsWith("setup.exe", download.SaveFilePath);

                // Setting the server's latest equal to the running version turns the flag false,
                // so no dialog may open.
                latest = "6.1.0";
                download = null;
                UpdaterInstance.Instance.Start(form);
                // Counting the second request proves the check reached the server. The one-second
                // wait then leaves time for any dialog that must not appear.
                Assert.True(Ui.Pump(() => requests == 2));
                Ui.Wait(1000);
                Assert.Null(download);
                form.Close();
            }
            finally
            {
                // Resetting the hook stops later dialogs from being captured and closed.
                Ui.OnDialog = f => { };
                listener.Close();
            }
        }
    }
}
