/*
 * Implements the file service on the local disk under the program directory. ConvertRelPath maps a
 * root tag and path to an absolute folder. The LabelCloud_System tag may only reach the _template,
 * AppFiles, configs and Images folders of the program directory, and every other tag maps into
 * Domains/<tag>. EnsureUnder rejects any resolved folder that leaves its base folder. Each Do
 * method converts its directory first, then appends the file or folder name and works through
 * System.IO.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Selvirio.Common;
using Microsoft.Win32;

namespace Selvirio.Business
{
    public class WinFileServices :
        FileServicesBase
    {

        private string RootFolder
        {
            // Read from Global.CurrentDirectory on each access.
            get { return Global.CurrentDirectory; }
        }

        protected override string ConvertRelPath(string rootTag, string absPath)
        {
            // 系统目录
            if ("LabelCloud_System".Equals(rootTag))
            {
                // The trailing slash lets a bare folder name such as "configs" match the
                // case-insensitive prefix tests below.
                if (!absPath.EndsWith("/"))
                            absPath += "/";

                // The prefix is tested on the raw text. EnsureUnder then checks the resolved path
                // against the whole program directory.
                if (absPath.StartsWith("_template/", StringComparison.CurrentCultureIgnoreCase))
                    return EnsureUnder(RootFolder, Path.GetFullPath(Path.Combine(RootFolder, absPath)));

                if (absPath.StartsWith("AppFiles/", StringComparison.CurrentCultureIgnoreCase))
                    return EnsureUnder(RootFolder, Path.GetFullPath(Path.Combine(RootFolder, absPath)));

                if (absPath.StartsWith("configs/", StringComparison.CurrentCultureIgnoreCase))
                    return EnsureUnder(RootFolder, Path.GetFullPath(Path.Combine(RootFolder, absPath)));

                if (absPath.StartsWith("Images/", StringComparison.CurrentCultureIgnoreCase))
                    return EnsureUnder(RootFolder, Path.GetFullPath(Path.Combine(RootFolder, absPath)));

                throw new SelvirioException("系统目录下 [" + absPath + "] 空间未被授权访问");
            }

            // Two checks apply. The domain folder must lie under Domains, so a tag containing ..
            // is refused, and the requested path must lie under that domain folder. Example: tag
            // "D1" with "a/b" gives <program dir>\Domains\D1\a\b\, while "../D2" resolves to
            // Domains\D2\ and is refused.
            string domainRoot = EnsureUnder(Path.Combine(RootFolder, "Domains"), Path.GetFullPath(Path.Combine(RootFolder, "Domains", rootTag) + "/"));
            return EnsureUnder(domainRoot, Path.GetFullPath(Path.Combine(domainRoot, absPath + "/")));
        }

        /// <summary>
        /// Trims trailing slashes on both sides and adds one separator, so "Domains\D1" cannot pass
        /// as a prefix of "Domains\D10". The comparison ignores case. fullPath is returned
        /// unchanged, keeping the trailing separator that callers append names to.
        /// </summary>
        private static string EnsureUnder(string baseDir, string fullPath)
        {
            string root = Path.GetFullPath(baseDir).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string check = fullPath.TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            if (!check.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                throw new SelvirioException("[" + fullPath + "] 空间未被授权访问");
            return fullPath;
        }

        protected override void DoCreateDir(string rootTag, string absParentDir, string dirName)
        {
            // Relies on ConvertRelPath returning a path with a trailing separator. Creating a
            // folder that already exists does nothing.
            string newdir = Path.GetFullPath(ConvertRelPath(rootTag, absParentDir) + dirName + "/");
            if (Directory.Exists(newdir))
            {
                return;
            }
            Directory.CreateDirectory(newdir);
        }

        protected override void DoRenameDir(string rootTag, string absParentDir, string dirName, string dirNewName)
        {
            // Both the old and the new location go through ConvertRelPath, so each is checked
            // against its base. The rename is refused if the source is missing or the target
            // already exists.
            string parentFolder = ConvertRelPath(rootTag, absParentDir + "/" + dirName);
            if (!Directory.Exists(parentFolder))
            {
                throw new SelvirioException(dirName + " - 文件夹不存在");
            }

            string folder = ConvertRelPath(rootTag, absParentDir + "/" + dirNewName);
            if (Directory.Exists(folder))
            {
                throw new SelvirioException(dirNewName + " - 文件夹已存在");
            }
            Directory.Move(parentFolder, folder);
        }

        protected override void DoDelDir(string rootTag, string absParentDir, string dirName)
        {
            string dir = Path.GetFullPath(ConvertRelPath(rootTag, absParentDir) + dirName + "/");
            if (!Directory.Exists(dir))
            {
                return;
            }

            // Deletes recursively, including all contents. A missing folder is not an error.
            Directory.Delete(dir, true);
        }


        protected override IgnoreCaseHashtable DoGetDirInfo(string rootTag, string absDirPath)
        {
            string folder = ConvertRelPath(rootTag, absDirPath);
            if (!Directory.Exists(folder))
            {
                throw new SelvirioException(absDirPath + "  - 文件夹不存在");
            }

            var dirInfo = new DirectoryInfo(folder);

            // A folder reports an empty hashCode and, as fileSize, the total size of all files
            // beneath it.
            return new IgnoreCaseHashtable
                       {
                           {"filename", dirInfo.Name},
                           {"hashCode", ""},
                           {"fileSize", GetDirectoryLength(folder)},
                           {"metatype", "folder"},
                           {"modifyTime", dirInfo.LastWriteTime.ToLocalTime()},
                       };
        }

        protected override IList<string> DoGetDirList(string rootTag, string absDirPath, bool allLevel)
        {
            var folders = new List<string>();
            string folder = ConvertRelPath(rootTag, absDirPath);
            if (!Directory.Exists(folder))
            {
                throw new SelvirioException(absDirPath + "  - 文件夹不存在");
            }

            // Each result is cut to the part after folder, so callers get paths relative to the
            // requested directory. Because folder ends with a separator, a child gives "A" and a
            // deeper level gives "A\B".
            var dirList = Directory.GetDirectories(folder, "*", allLevel ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
            foreach (var dirName in dirList)
            {
                string sub = dirName.Substring(folder.Length);
                if (!string.IsNullOrEmpty(sub))
                {
                    folders.Add(sub);
                }
            }
            return folders;
        }

        protected override IList<string> DoGetDirFiles(string rootTag, string absDirPath)
        {
            IList<string> files = new List<string>();
            string folder = ConvertRelPath(rootTag, absDirPath);
            if (!Directory.Exists(folder))
            {
                throw new SelvirioException(absDirPath + "  - 文件夹不存在");
            }

            // Returns names only, from the top level only.
            var filePathList = Directory.GetFiles(folder);
            foreach (var filePath in filePathList)
            {
                var fileInfo = new FileInfo(filePath);
                files.Add((fileInfo.Name ?? ""));
            }
            return files;
        }

        protected override IgnoreCaseHashtable DoGetFileInfo(string rootTag, string absDirName, string fileName)
        {
            string filePath = Path.Combine(ConvertRelPath(rootTag, absDirName), fileName);
            filePath = Path.GetFullPath(filePath);

            if (!File.Exists(filePath))
            {
                throw new SelvirioException(fileName + " - 文件不存在");
            }

            var fileInfo = new FileInfo(filePath);
            var ext = Path.GetExtension(filePath);

            //读取MIME类型
            RegistryKey fileKey = Registry.ClassesRoot.OpenSubKey(ext);

            return new IgnoreCaseHashtable
                       {
                           {"filename", fileInfo.Name},
                           {"hashCode", Global.ByteArrayToHexString(AutoUpdate.GetFileSignCode(filePath))},
                           {"fileSize", fileInfo.Length},
                           {"metatype",(fileKey!=null && fileKey.GetValue("Content Type")!=null)?fileKey.GetValue("Content Type"):ext},
                           {"modifyTime", fileInfo.LastWriteTime},
                       };
        }

        protected override string DoGetFileUriAddress(string rootTag, string absDirName, string fileName)
        {
            string filePath = Path.Combine(ConvertRelPath(rootTag, absDirName), fileName);
            filePath = Path.GetFullPath(filePath);
            // Builds a file URI from the local absolute path, keeping the backslashes that
            // GetFullPath produces.
            return "file:///" + filePath;
        }

        protected override byte[] DoLoadFile(string rootTag, string absDirName, string fileName)
        {
            string filePath = Path.GetFullPath(Path.Combine(ConvertRelPath(rootTag, absDirName), fileName));
            if (!File.Exists(filePath))
            {
                throw new SelvirioException(fileName + " - 文件不存在");
            }

            // FileShare.Read lets other readers open the file while it is loaded whole into
            // memory.
            using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var outBytes = new byte[fileStream.Length];
                fileStream.Read(outBytes, 0, outBytes.Length);
                fileStream.Close();

                return outBytes;

            }
        }

        protected override void DoSaveFile(string rootTag, string absDirName, string fileName, byte[] fileData)
        {

            string filePath = Path.GetFullPath(Path.Combine(ConvertRelPath(rootTag, absDirName), fileName));

            // FileMode.Create overwrites and truncates any existing file. The target folder must
            // already exist, or the stream constructor throws.
            using (FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                fileStream.Write(fileData, 0, fileData.Length);
                fileStream.Flush();
                fileStream.Close();
            }
        }

        protected override void DoFileCopy(string sourceRootTag, string sourceAbsDir, string sourceFileName, string targetRootTag, string targetAbsDir, string targetFileName)
        {
            // Creates the source and target folders when they are missing, then copies with
            // overwrite enabled.
            string saveAbsDir = ConvertRelPath(sourceRootTag, sourceAbsDir);
            if (!Directory.Exists(saveAbsDir))
            {
                Directory.CreateDirectory(saveAbsDir);
            }

            string newDir = ConvertRelPath(targetRootTag, targetAbsDir);

            if (!Directory.Exists(newDir))
            {
                Directory.CreateDirectory(newDir);
            }

            File.Copy(Path.GetFullPath(Path.Combine(saveAbsDir, sourceFileName)), Path.GetFullPath(Path.Combine(newDir, targetFileName)), true);
        }

        protected override void DoRenameFile(string rootTag, string absDirName, string fileName, string fileNewName)
        {
            string absPath = ConvertRelPath(rootTag, absDirName);
            string filePath = Path.Combine(absPath, fileName);
            filePath = Path.GetFullPath(filePath);
            if (!File.Exists(filePath))
            {
                throw new SelvirioException(fileName + " - 文件不存在");
            }

            string newFilePath = Path.Combine(absPath, fileNewName);
            // An existing target name is refused rather than overwritten.
            if (File.Exists(newFilePath))
            {
                throw new SelvirioException(fileNewName + " - 文件已存在");
            }

            FileInfo fi = new FileInfo(filePath);
            fi.MoveTo(newFilePath);
        }

        protected override void DoSaveFile(string rootTag, string absDirName, string fileName, string tempPath)
        {
            string filePath = Path.Combine(ConvertRelPath(rootTag, absDirName), fileName);
            filePath = Path.GetFullPath(filePath);

            FileInfo f = new FileInfo(tempPath);
            // Copies from tempPath with overwrite and leaves the temporary file in place.
            f.CopyTo(filePath, true);
        }

        protected override void DoDelFile(string rootTag, string absDirName, string fileName)
        {
            string filePath = Path.Combine(ConvertRelPath(rootTag, absDirName), fileName);
            filePath = Path.GetFullPath(filePath);
            // A missing file is ignored, as with DoDelDir.
            if (!File.Exists(filePath))
            {
                return;
            }

            File.Delete(filePath);
        }

        /// <summary>
        /// Sums the file sizes in dirPath and in every subfolder at all depths. Directory.GetFiles
        /// returns full paths, so Path.Combine returns path unchanged.
        /// </summary>
        private static long GetDirectoryLength(string dirPath)
        {
            if (!Directory.Exists(dirPath))
                return 0;
            long len = 0;
            string[] dirs = Directory.GetDirectories(dirPath, "*", SearchOption.AllDirectories);
            List<string> paths = new List<string> { dirPath };
            paths.AddRange(dirs);
            foreach (string t in paths)
            {
                foreach (var path in Directory.GetFiles(t))
                {
                    var di = new FileInfo(Path.Combine(t, path));
                    len += di.Length;
                }
            }
            return len;
        }
    }
}
