/*
 * Copies the test's binaries into a fresh temp folder and writes a generated .exe.config there. It
 * then runs Selvirio.InstallTool.exe as a separate process with installer-style arguments and
 * checks the files the tool writes beside itself. Both tests share the one folder for the whole
 * fixture, so files written by one test, such as dbstring.txt or Communication.config, are still
 * there for the other. Run returns the exit code, and it launches through mono when the tests
 * themselves run on Mono.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using NUnit.Framework;

namespace Selvirio.InstallTool.Tests
{
    /// <summary>
    /// The installer helper's jobs that need no SQL Server, run as the installer runs them: the program
    /// started with a command line, in a folder of its own (it writes its answers beside itself).
    /// </summary>
    [TestFixture]
    public class InstallToolJobTests
    {
        private string dir;

        [OneTimeSetUp]
        public void CopyProgram()
        {
            dir = Path.Combine(Path.GetTempPath(), "installtool-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // This copies every .dll and .exe from the test output folder, which holds the tool
            // and its dependencies.
            var bin = Path.GetDirectoryName(typeof(InstallToolJobTests).Assembly.Location);
            foreach (var file in Directory.GetFiles(bin))
            {
                if (file.EndsWith(".dll") || file.EndsWith(".exe"))
                    File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            }
            // The stand-in ERP's accounts; the ProgID is found through appSettings, as in the shipped App.config.
            File.WriteAllText(Path.Combine(dir, "Selvirio.InstallTool.exe.config"),
@"<?xml version='1.0' encoding='utf-8'?>
<configuration><appSettings>
  <add key='KDLogin.clsLogin' value='KDLogin.clsLogin, KDLogin' />
  <add key='KDLogin.Account.7' value='002|Second|Provider=SQLOLEDB.1;Data Source=127.0.0.1;Initial Catalog=AIS002;Integrated Security=SSPI' />
  <add key='KDLogin.Account.3' value='001|First|Provider=SQLOLEDB.1;Data Source=127.0.0.1;Initial Catalog=AIS001;User ID=sa;Password=pw' />
</appSettings></configuration>");
        }

        [OneTimeTearDown]
        public void RemoveProgram()
        {
            Directory.Delete(dir, true);
        }

        private int Run(string arguments)
        {
            var exe = Path.Combine(dir, "Selvirio.InstallTool.exe");
            // The Mono.Runtime type exists only on Mono. There the exe is handed to the mono
            // launcher, quoted in case the temp path contains spaces.
            var onMono = Type.GetType("Mono.Runtime") != null;
            var info = new ProcessStartInfo(onMono ? "mono" : exe, onMono ? "\"" + exe + "\" " + arguments : arguments)
                           {
                               UseShellExecute = false,
                               RedirectStandardOutput = true,
                               WorkingDirectory = dir
                           };
            using (var proc = Process.Start(info))
            {
                // Output is read asynchronously before waiting, so the child cannot block on a
                // full stdout pipe and stall WaitForExit.
                var output = proc.StandardOutput.ReadToEndAsync();
                // On timeout the process is killed before the test fails; the using still disposes
                // it.
                if (!proc.WaitForExit(60000))
                {
                    proc.Kill();
                    Assert.Fail("The install tool did not end within 60 s.");
                }
                // The output goes only to the test log; the assertions rely on the exit code and
                // the files written.
                TestContext.WriteLine(output.Result);
                return proc.ExitCode;
            }
        }

        [Test]
        public void GetAllErpAccountsInSystemListsTheErpAccountsForTheInstallerPage()
        {
            Assert.That(Run("--getAllErpAccountsInSystem all"), Is.EqualTo(0));

            // CRLF is normalised to LF, so the expected text holds whichever newline the tool
            // wrote.
            var ini = File.ReadAllText(Path.Combine(dir, "initErpLink.ini"), Encoding.Default).Replace("\r\n", "\n");
            // Account 001 must become Item 1 even though its appSettings entry comes after 002's.
            StringAssert.Contains("[Item 1]\nText=001\nSubItem1=First\n", ini);
            StringAssert.Contains("[Item 2]\nText=002\nSubItem1=Second\n", ini);
        }

        [Test]
        public void GetCommunicationConfigShowsTheAppServersConnectionThatUpdbconnSets()
        {
            var bin = Path.GetDirectoryName(typeof(InstallToolJobTests).Assembly.Location);
            var config = Path.Combine(dir, "Communication.config");
            // The test starts from the application server's shipped Communication.config, so the
            // first read shows its original connection string.
            File.Copy(Path.Combine(bin, "AppServer", "Communication.config"), config, true);
            var dbstring = Path.Combine(dir, "dbstring.txt");

            Assert.That(Run("--getCommunicationConfig CommunicationPath:" + dir), Is.EqualTo(0));
            // The file has four lines: server or data source, database, user and password. For the
            // SQLite path only the first line is filled.
            Assert.That(File.ReadAllLines(dbstring, Encoding.Default), Is.EqualTo(new[] { "|DataDirectory|Selvirio.db3", "", "", "" }));

            // The xpath getCommunicationConfig reads; quoted, so that the start keeps its single quotes.
            Assert.That(Run("--updbconn server:127.0.0.1 dbname:MELNOMEX authtype:1 user:sa pass:secret file:" + config +
                            " \"xpath:configuration/unity/containers/container/types/type/typeConfig/constructor/" +
                            "param[@name='connectionString']/value\" key:value"), Is.EqualTo(0));
            // This second read proves that --updbconn rewrote the value at that xpath. The four
            // lines now hold the server, database, user and password passed to --updbconn.
            Assert.That(Run("--getCommunicationConfig CommunicationPath:" + dir), Is.EqualTo(0));
            Assert.That(File.ReadAllLines(dbstring, Encoding.Default), Is.EqualTo(new[] { "127.0.0.1", "MELNOMEX", "sa", "secret" }));
        }
    }
}
