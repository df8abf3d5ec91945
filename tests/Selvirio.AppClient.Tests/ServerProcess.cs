/*
 * Runs a server build as a child process for the tests. The constructor copies the build output
 * into a fresh temp folder, AddSetting and outside edits change the copied configs, Start launches
 * mono and waits until the port accepts connections, and Dispose kills the process and deletes the
 * folder. Configs must be edited before Start, because the process reads them when it starts.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using NUnit.Framework;

namespace Selvirio.AppClient.Tests
{
    /// <summary>
    /// A server part (032, 033) as its user runs it, `mono` its exe, in a copy of its build output whose settings the
    /// test sets first (ports, the ERP stand-in's accounts and users, the business database).
    /// </summary>
    public sealed class ServerProcess : IDisposable
    {
        private readonly string exe;
        private Process process;

        public ServerProcess(string part, string exe)
        {
            this.exe = exe;
            // The "N" format gives a Guid with no hyphens, so each instance gets its own folder.
            Folder = Path.Combine(Path.GetTempPath(), part + "-" + Guid.NewGuid().ToString("N"));
            // Four levels up from the test directory is taken as the root that holds each server
            // part's bin/Debug output.
            string root = Path.GetFullPath(Path.Combine(TestContext.CurrentContext.TestDirectory, "..", "..", "..", ".."));
            Copy(Path.Combine(root, part, "bin", "Debug"), Folder);
        }

        public string Folder { get; private set; }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                // Database files are left out, so the only database present is the one the test
                // places.
                if (!file.EndsWith(".db3"))
                    File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach (string directory in Directory.GetDirectories(from))
                Copy(directory, Path.Combine(to, Path.GetFileName(directory)));
        }

        /// <summary>Adds an appSettings entry to the exe's config.</summary>
        public void AddSetting(string key, string value)
        {
            string file = Path.Combine(Folder, exe + ".config");
            var document = new XmlDocument();
            document.Load(file);
            var add = document.CreateElement("add");
            add.SetAttribute("key", key);
            add.SetAttribute("value", value);
            // The copied config must already have an appSettings element; the new entry is
            // appended after any existing ones.
            document.SelectSingleNode("/configuration/appSettings").AppendChild(add);
            document.Save(file);
        }

        /// <summary>Starts the server and waits until it listens on the port.</summary>
        public void Start(int port)
        {
            var info = new ProcessStartInfo("mono", exe)
            {
                WorkingDirectory = Folder,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            process = Process.Start(info);
            // Empty handlers together with the asynchronous reads keep draining the redirected
            // output, so the child does not stall on a full pipe.
            process.OutputDataReceived += (sender, e) => { };
            process.ErrorDataReceived += (sender, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // Up to 600 tries 100 ms apart, about 60 seconds; each try first asserts the process
            // is still running, so a crash fails at once.
            for (int i = 0; i < 600; i++)
            {
                Assert.That(process.HasExited, Is.False, exe + " ended");
                try
                {
                    // A successful connect means the server is listening; the connection is closed
                    // immediately.
                    using (new TcpClient("127.0.0.1", port))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            Assert.Fail(exe + " does not listen on " + port);
        }

        public void Dispose()
        {
            // Only a running process is killed, and the wait lets it exit before the folder is
            // deleted.
            if (process != null && !process.HasExited)
            {
                process.Kill();
                process.WaitForExit();
            }
            Directory.Delete(Folder, true);
        }
    }
}
