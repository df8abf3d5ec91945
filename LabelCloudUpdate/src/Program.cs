// LabelCloudUpdate.exe, the update tool that 030 ClientUpdate starts beside the client (no file of the first commit held it),
// written from its caller:
// - `--cmd=plugin --domain=<d>` puts in place the plug-in files ClientUpdate.DownloadPlugFiles has downloaded to
//   <user data>/UpdateFiles/<d>/, each under the same relative path in the machine's domain folder <machine data>/Domains/<d>/
//   (whose Plugins folder is Global.CurrentPlugsDir), then removes the download folder.
// - without a command (ClientUpdate.Start passes only `runas`, starting a copy of the tool in the program folder) the
//   program update: the client's files ClientUpdate.Start has downloaded to <user data>/UpdateFiles/AppClient/ go into the
//   program folder, DomainContainer2's from <user data>/UpdateFiles/DomainContainer2/ into its folder (Global.DomainContainer2Path);
//   a client running from the program folder is closed first and started again after.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace LabelCloud.Update
{
    class Program
    {
        static int Main(string[] args)
        {
            // --name=value
            var options = args.Where(a => a.StartsWith("--") && a.Contains("="))
                .ToDictionary(a => a.Substring(2, a.IndexOf('=') - 2), a => a.Substring(a.IndexOf('=') + 1), StringComparer.OrdinalIgnoreCase);
            string command, domainNumber;
            options.TryGetValue("cmd", out command);
            options.TryGetValue("domain", out domainNumber);
            // Global.CurrentUserAppDataDir
            string userData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LabelCloud");
            if (command == null)
            {
                UpdateProgram(userData);
                return 0;
            }
            if (!"plugin".Equals(command, StringComparison.OrdinalIgnoreCase) || string.IsNullOrEmpty(domainNumber))
            {
                Console.Error.WriteLine("LabelCloudUpdate [--cmd=plugin --domain=<domain number>]");
                return 1;
            }

            // Global.CurrentAppDataDir
            Install(Path.Combine(userData, "UpdateFiles", domainNumber),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "LabelCloud", "Domains", domainNumber));
            return 0;
        }

        static void UpdateProgram(string userData)
        {
            string programFolder = Environment.CurrentDirectory;
            string client = Path.Combine(programFolder, "LabelCloud.exe");
            var running = Process.GetProcessesByName("LabelCloud").Where(p => RunsFrom(p, client)).ToList();
            foreach (var process in running)
            {
                if (!process.CloseMainWindow() || !process.WaitForExit(10000)) process.Kill();
                process.WaitForExit();
            }

            // Global.DomainContainer2Path (Global.CurrentDirectory is the program folder)
            string container = Registry.LocalMachine.OpenSubKey("Software\\Selvirio\\LabelCloud")?.GetValue("ManagerToolPath", string.Empty).ToString();
            if (string.IsNullOrEmpty(container))
                container = Path.GetFullPath(Path.Combine(programFolder, "..\\DomainContainer2\\DomainContainer.exe"));
            Install(Path.Combine(userData, "UpdateFiles", "AppClient"), programFolder);
            Install(Path.Combine(userData, "UpdateFiles", "DomainContainer2"), new FileInfo(container).DirectoryName);

            if (running.Count > 0) Process.Start(new ProcessStartInfo(client) { WorkingDirectory = programFolder });
        }

        static bool RunsFrom(Process process, string file)
        {
            try
            {
                return string.Equals(process.MainModule.FileName, file, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // another user's process
                return false;
            }
        }

        // Each downloaded file under the same relative path in target, then the download folder goes.
        static void Install(string source, string target)
        {
            if (!Directory.Exists(source)) return;

            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // ClientUpdate names the files with Windows separators.
                string targetFile = Path.Combine(target, file.Substring(source.Length + 1).Replace('\\', Path.DirectorySeparatorChar));
                Directory.CreateDirectory(Path.GetDirectoryName(targetFile));
                File.Copy(file, targetFile, true);
            }
            Directory.Delete(source, true);
        }
    }
}
