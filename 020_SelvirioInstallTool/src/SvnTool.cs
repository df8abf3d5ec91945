/*
 * Runs the svn command-line client and rewrites version numbers in text files.
 * UpdateFileBuildVersion gets a working copy's revision through GetSvnVersion and writes it into
 * the last part of each four-part version. UpdateFileFullVersion copies the first four-part
 * version of one file into another, and RevertFileFromSvn reverts a file. Missing files and svn
 * failures end each method quietly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Selvirio.InstallTool
{
    /// <summary>
    /// SVN 工具
    /// </summary>
    public static class SvnTool
    {
        /// <summary>
        /// 获取指定目录的Svn Revision
        /// </summary>
        /// <param name="path">目录或文件路径</param>
        /// <returns>Revision</returns>
        public static string GetSvnVersion(string path)
        {
            try
            {
                using (var proc = new Process())
                {
                    // svn must be on the PATH; if it cannot be started the catch returns an empty
                    // string.
                    proc.StartInfo.FileName = "svn";
                    proc.StartInfo.Arguments = string.Format(" info \"{0}\"", path);
                    proc.StartInfo.UseShellExecute = false;
                    proc.StartInfo.RedirectStandardOutput = true;
                    proc.StartInfo.CreateNoWindow = true;
                    proc.Start();
                    proc.WaitForExit();
                    var retValue = proc.StandardOutput.ReadToEnd();
                    // Takes the digits after "Revision:" in the info output, e.g. "Revision: 1234"
                    // gives "1234"; output without that line gives an empty string.
                    var regex = new Regex(@"(?<=Revision:[\s]+)\d+", RegexOptions.IgnoreCase);
                    var match = regex.Match(retValue);
                    if (match.Success) return match.Value;
                    return string.Empty;
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// 更新指定文件的(AssemablyFileVersionAttribute 与 AssemblyVersionAttribute)中的版本号为自动计算的svn版本号
        /// </summary>
        /// <param name="fileName">文件路径</param>
        public static void UpdateFileBuildVersion(string svnWorkDir, string fileName)
        {
            var svnVersion = GetSvnVersion(svnWorkDir);
            // An empty revision leaves the file untouched.
            if (string.IsNullOrEmpty(svnVersion)) return; //如果获取的版本号为空则直接返回
            if (!File.Exists(fileName)) return;
            var reader = new StreamReader(fileName, Encoding.Default);
            var content = reader.ReadToEnd();
            reader.Close();

            var regex = new Regex(@"(?<=\d+\.\d+\.\d+\.)\d+");
            var newcontent = regex.Replace(content, svnVersion);
            // The file is rewritten in full with Encoding.Default, the same encoding used to read
            // it.
            var writer = new StreamWriter(fileName, false, Encoding.Default);
            writer.Write(newcontent);
            writer.Flush();
            writer.Close();
        }


        public static void UpdateFileFullVersion(string assemblyInfoFile, string willUpFile)
        {
            if (!File.Exists(assemblyInfoFile)) return;
            var reader = new StreamReader(assemblyInfoFile, Encoding.Default);
            var content = reader.ReadToEnd();
            reader.Close();
            var regex = new Regex(@"\d+\.\d+\.\d+\.\d+");
            var match = regex.Match(content);
            if (!match.Success) return;

            if (!File.Exists(willUpFile)) return;
            reader = new StreamReader(willUpFile, Encoding.Default);
            content = reader.ReadToEnd();
            reader.Close();
            var newcontent = regex.Replace(content, match.Value);
            var writer = new StreamWriter(willUpFile, false, Encoding.Default);
            writer.Write(newcontent);
            writer.Flush();
            writer.Close();


        }

        public static void RevertFileFromSvn(string fileName)
        {
            try
            {
                using (var proc = new Process())
                {
                    proc.StartInfo.FileName = "svn";
                    // --depth files limits the revert to the path and the files directly under it;
                    // the output is redirected but never read, and the exit code is not checked.
                    proc.StartInfo.Arguments = string.Format(" revert --depth files \"{0}\""
                        , fileName);
                    proc.StartInfo.UseShellExecute = false;
                    proc.StartInfo.RedirectStandardOutput = true;
                    proc.StartInfo.CreateNoWindow = true;
                    proc.Start();
                    proc.WaitForExit();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
