/*
 * Runs the update job end to end over loopback. SetUp writes one AutoUpdate.xml into
 * AutoUpdateBase.CurrentDirectory that points the server at a fresh temp folder and a free port.
 * Each test then starts an AutoUpdateServer and calls AutoUpdateClient.Update for a key, checking
 * what lands under CurrentDirectory in the same relative subfolder. Every test rewrites that same
 * config file, which is why the fixture is marked NonParallelizable.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using NUnit.Framework;

namespace Selvirio.AutoUpdate.Tests
{
    /// <summary>
    /// The update job as 033 (server) and 001 (client) run it: both read AutoUpdate.xml beside
    /// Selvirio.AutoUpdate, the client replaces the files whose MD5 differs.
    /// </summary>
    [TestFixture, NonParallelizable]
    public class AutoUpdateJobTests
    {
        private string updateFolder;
        private string subFolder;
        private int port;

        [SetUp]
        public void SetUp()
        {
            updateFolder = Path.Combine(Path.GetTempPath(), "upd-" + Guid.NewGuid().ToString("N"));
            // A random subfolder name keeps the client's target folder under CurrentDirectory
            // apart from anything already there, so TearDown can delete it whole.
            subFolder = "t" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(Path.Combine(updateFolder, subFolder));
            // Binding to port 0 lets the OS pick a free port; the listener is stopped at once so
            // the server can bind the same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Any existing AutoUpdate.xml in CurrentDirectory is overwritten. The only Update
            // entry has the key "Compact" and an empty Files list, and its relativeFolder is the
            // absolute temp folder.
            File.WriteAllText(Path.Combine(AutoUpdateBase.CurrentDirectory, "AutoUpdate.xml"),
                "<AutoUpdate isEnabled=\"true\"><ServerSetting serverAddress=\"127.0.0.1\" port=\"" + port + "\"/>" +
                "<Update key=\"Compact\" relativeFolder=\"" + updateFolder + "\"><Files/></Update></AutoUpdate>");
        }

        [TearDown]
        public void TearDown()
        {
            Directory.Delete(updateFolder, true);
            string target = Path.Combine(AutoUpdateBase.CurrentDirectory, subFolder);
            if (Directory.Exists(target)) Directory.Delete(target, true);
        }

        [Test, Timeout(60000)]
        public void ClientDownloadsChangedAndMissingFiles()
        {
            // On the client side changed.txt holds "old", so its MD5 differs, and missing.bin does
            // not exist at all; both should be downloaded.
            File.WriteAllText(Path.Combine(updateFolder, subFolder, "changed.txt"), "new content");
            File.WriteAllBytes(Path.Combine(updateFolder, subFolder, "missing.bin"), new byte[] { 1, 2, 3, 250 });
            string targetDir = Path.Combine(AutoUpdateBase.CurrentDirectory, subFolder);
            Directory.CreateDirectory(targetDir);
            File.WriteAllText(Path.Combine(targetDir, "changed.txt"), "old");

            using (var server = new AutoUpdateServer())
            {
                server.Start();
                bool needReset;
                // "Compact" matches the Update entry written in SetUp.
                new AutoUpdateClient().Update("Compact", out needReset);

                Assert.IsFalse(needReset);
                Assert.AreEqual("new content", File.ReadAllText(Path.Combine(targetDir, "changed.txt"), Encoding.UTF8));
                CollectionAssert.AreEqual(new byte[] { 1, 2, 3, 250 }, File.ReadAllBytes(Path.Combine(targetDir, "missing.bin")));
            }
        }

        [Test, Timeout(60000)]
        public void KeyWithoutUpdateEntryUpdatesNothing()
        {
            File.WriteAllText(Path.Combine(updateFolder, subFolder, "a.txt"), "x");
            using (var server = new AutoUpdateServer())
            {
                server.Start();
                bool needReset;
                // No Update entry has the key "Desktop", so nothing is fetched and the target
                // subfolder is never created.
                new AutoUpdateClient().Update("Desktop", out needReset);

                Assert.IsFalse(needReset);
                Assert.IsFalse(Directory.Exists(Path.Combine(AutoUpdateBase.CurrentDirectory, subFolder)));
            }
        }
    }
}
