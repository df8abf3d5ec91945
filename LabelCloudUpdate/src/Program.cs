// LabelCloudUpdate.exe, the update tool that 030 ClientUpdate starts beside the client (no file of the first commit held it),
// written from its caller: `--cmd=plugin --domain=<d>` puts in place the plug-in files ClientUpdate.DownloadPlugFiles has
// downloaded to <user data>/UpdateFiles/<d>/, each under the same relative path in the machine's domain folder
// <machine data>/Domains/<d>/ (whose Plugins folder is Global.CurrentPlugsDir), then removes the download folder.
using System;
using System.IO;
using System.Linq;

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
            if (!"plugin".Equals(command, StringComparison.OrdinalIgnoreCase) || string.IsNullOrEmpty(domainNumber))
            {
                Console.Error.WriteLine("LabelCloudUpdate --cmd=plugin --domain=<domain number>");
                return 1;
            }

            // Global.CurrentUserAppDataDir and Global.CurrentAppDataDir
            string source = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LabelCloud", "UpdateFiles", domainNumber);
            string target = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "LabelCloud", "Domains", domainNumber);
            if (!Directory.Exists(source)) return 0;

            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // ClientUpdate names the files with Windows separators.
                string targetFile = Path.Combine(target, file.Substring(source.Length + 1).Replace('\\', Path.DirectorySeparatorChar));
                Directory.CreateDirectory(Path.GetDirectoryName(targetFile));
                File.Copy(file, targetFile, true);
            }
            Directory.Delete(source, true);
            return 0;
        }
    }
}
