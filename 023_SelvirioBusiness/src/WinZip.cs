/*
 * Wraps SharpZipLib for four tasks: compressing one file into an in-memory zip, extracting the
 * first entry of an in-memory zip, zipping a whole folder tree to a file, and extracting a zip
 * file or stream into a folder. Compression uses level 9 and copies data in chunks of ZipCacheSize
 * bytes. Folder archives name entries by their path relative to the source folder. Extraction
 * resolves each name through GetEntryPath, which refuses names that land outside the target
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Selvirio.Common;
using ICSharpCode.SharpZipLib.Zip;
using log4net;

namespace Selvirio.Business
{
    public static class WinZip
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(WinZip));

        /// <summary>
        /// Chunk size for copying, 512 KB; the last chunk of a file is shortened to the remaining
        /// bytes.
        /// </summary>
        private const int ZipCacheSize = 512 * 1024;

        /// <summary>
        /// 压缩文件
        /// </summary>
        /// <param name="filePath">文件全路径</param>
        /// <returns>压缩后文件字节流</returns>
        public static byte[] ZipFile(string filePath)
        {
            var file = new FileInfo(filePath);
            if (file.Exists == false) 
                throw new FileNotFoundException();

            using (var ms = new MemoryStream())
            {
                using (var zs = new ZipOutputStream(ms))
                {
                    //设置压缩级别
                    zs.SetLevel(9);
                    using (var fs = File.OpenRead(filePath))
                    {
                        // The entry is named by the file name alone, so the archive holds a single
                        // top-level file.
                        var zipEntry = new ZipEntry(file.Name)
                                           {
                                               DateTime = file.LastWriteTime,
                                               Size = file.Length
                                           };
                        zs.PutNextEntry(zipEntry);
                        //向文件中添加数据
                        for (int i = 0; i < fs.Length; i += ZipCacheSize)
                        {
                            // For a 1,200,000-byte file the chunks are 524,288, 524,288 and
                            // 151,424 bytes, the last one sized by fs.Length - i.
                            var buffer = new byte[i + ZipCacheSize > fs.Length ? (int) fs.Length - i : ZipCacheSize];
                            fs.Read(buffer, 0, buffer.Length);
                            zs.Write(buffer, 0, buffer.Length);
                        }
                        fs.Close();
                    }
                    // Finish writes the zip central directory, and the bytes are taken only after
                    // that and after Close; MemoryStream.ToArray still works once the stream is
                    // closed.
                    zs.Finish();

                    zs.Close();
                }
                //返回字节流
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 解压zip文件字节流
        /// </summary>
        /// <param name="zipBytes">压缩成zip后文件字节流</param>
        /// <returns>解压后文件字节流</returns>
        public static byte[] UnzipBytes(byte[] zipBytes)
        {
            using (var ms = new MemoryStream(zipBytes))
            {
                using (var zis = new ZipInputStream(ms))
                {
                    // Only the first entry is read; its data is copied out in ZipCacheSize chunks
                    // and any further entries are left unread.
                    var ze = zis.GetNextEntry();
                    //返回内存流
                    using (var sm = new MemoryStream())
                    {
                        var buffer = new byte[ZipCacheSize];
                        int read;
                        while ((read = zis.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            sm.Write(buffer, 0, read);
                        }
                        sm.Flush();
                        zis.Close();
                        return sm.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// 将指定文件夹压缩成zip
        /// </summary>
        /// <param name="folderPath">将要压缩的文件夹</param>
        public static void ZipFolder(string folderPath, string saveFilePath)
        {
            // A null or empty folder path, or a folder that does not exist, throws
            // SelvirioException before any file is touched.
            if (string.IsNullOrEmpty(folderPath))
            {
                throw new SelvirioException("将要压缩的文件夹为空");
            }

            if (Directory.Exists(folderPath) == false)
            {
                throw new SelvirioException("将要压缩的文件夹不存在");
            }
            // Without a save path the zip goes inside the folder itself, e.g. C:\data becomes
            // C:\data\data.zip. The save path is later passed as an ignored file so the archive is
            // not added to itself.
            if (string.IsNullOrEmpty(saveFilePath))
            {
                var folder = new DirectoryInfo(folderPath);
                saveFilePath = Path.Combine(folder.FullName, folder.Name + ".zip");
            }
            var saveFile =  new FileInfo(saveFilePath);
            // An existing archive is deleted first; otherwise its missing parent directory is
            // created.
            if (saveFile.Exists)
                saveFile.Delete();
            else if (saveFile.Directory?.Exists == false)
            {
                saveFile.Directory.Create();
            }
            using (var fs = File.Open(saveFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read))
            {
                // The separator appended to folderPath before GetFullPath makes entry names
                // relative with no leading separator, e.g. C:\data\sub\a.txt becomes sub\a.txt.
                using (var zipStream = new ZipOutputStream(fs))
                {
                    //设置压缩级别
                    zipStream.SetLevel(9);
                    //遍历文件
                    WriteZipStream(zipStream, Path.GetFullPath(folderPath + "\\"), Path.GetFullPath(saveFilePath));
                    zipStream.Finish();
                    zipStream.Close();
                }
                fs.Close();
            }
        }
        /// <summary>
        /// 递归遍历文件
        /// </summary>
        /// <param name="zipStream">压缩流</param>
        /// <param name="folderPath">文件全路径</param>
        /// <param name="ignoreFiles">不需要压缩的文件</param>
        private static void WriteZipStream(ZipOutputStream zipStream, string folderPath, params string[] ignoreFiles)
        {
            //排除指定要压缩的文件 进行压缩
            var ignoreFileList = new HashSet<string>(ignoreFiles, StringComparer.OrdinalIgnoreCase);
            //要压缩的文件夹集合
            var fileList = new List<string> { folderPath };
            //添加folder文件下所有的文件夹
            fileList.AddRange(Directory.GetDirectories(folderPath, "*", SearchOption.AllDirectories));

            //遍历文件夹
            foreach (var folder in fileList)
            {
                //排除指定的文件
                if (ignoreFileList.Contains(folder) == true) 
                    continue;
                // Subdirectory paths from GetDirectories lack a trailing separator, so one is
                // added. The root was passed in with one and so equals folderPath. That is why
                // only subfolders get directory entries, named like sub\ with a trailing
                // separator.
                var fullPath = Path.GetFullPath(folder + "\\");
                if (!folderPath.Equals(folder))
                {
                    //添加文件夹至压缩流
                    var directoryInfo = new DirectoryInfo(folder);
                    var zipEntry = new ZipEntry(fullPath.Substring(folderPath.Length)) {DateTime = directoryInfo.LastWriteTime};
                    zipStream.PutNextEntry(zipEntry);
                    zipStream.Flush();
                }
                //拿到folder文件夹下所有文件
                var strArr = Directory.GetFiles(fullPath, "*.*", SearchOption.TopDirectoryOnly);
                //遍历文件集合
                foreach (var file in strArr)
                {
                    // Ignored paths are compared against full paths ignoring case, which matches
                    // the archive being written when it sits inside the folder.
                    if (ignoreFileList.Contains(file)) 
                        continue;
                    logger.Debug(file);
                    var fileInfo = new FileInfo(file);
                    using (var fs = File.OpenRead(file))
                    {
                        //创建要压缩的文件实体（文件名称）
                        var zipEntry = new ZipEntry(file.Substring(folderPath.Length))
                                           {
                                               DateTime = fileInfo.LastWriteTime,
                                               Size = fileInfo.Length
                                           };
                        zipStream.PutNextEntry(zipEntry);
                        //向文件中添加数据
                        for (var i = 0; i < fs.Length; i += ZipCacheSize)
                        {
                            // Uses the same chunking as ZipFile: full ZipCacheSize buffers, then
                            // one buffer for the remaining bytes.
                            var buffer = new byte[
                                i + ZipCacheSize > fs.Length ? (int) fs.Length - i : ZipCacheSize];
                            fs.Read(buffer, 0, buffer.Length);
                            zipStream.Write(buffer, 0, buffer.Length);
                        }
                        fs.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 解压文件
        /// </summary>
        /// <param name="zipFilePath">将要解压的文件全路径</param>
        /// <param name="folderPath">将解压之后保存到的文件夹</param>
        public static void UnZipFile(string zipFilePath, string folderPath)
        {
            if (string.IsNullOrEmpty(zipFilePath))
            {
                throw new SelvirioException("将要解压文件为空");
            }

            if (File.Exists(zipFilePath) == false)
            {
                throw new SelvirioException("将要解压文件不存在");
            }

            //保存解压文件夹
            if (string.IsNullOrEmpty(folderPath))
            {
                //没有指定对应的保存文件 默认将压缩文件的名称作为当前的文件夹名称
                var fileInfo = new FileInfo(zipFilePath);
                // Strips the extension: C:\in\pack.zip gives the folder name pack, so the default
                // target is C:\in\pack.
                var folderName = fileInfo.Name.Substring(0, fileInfo.Name.Length - fileInfo.Extension.Length);
                //压缩文件没有所在目录时保存在应用程序当前目录的temp中，否则保存在压缩文件所在目录中
                folderPath = fileInfo.Directory == null
                    ? Path.Combine(Global.CurrentDirectory, "temp", folderName)
                    : Path.Combine(fileInfo.Directory.FullName, folderName);
            }
            // Appending a separator before GetFullPath gives the target folder a trailing
            // separator.
            folderPath = Path.GetFullPath(folderPath + "\\");

            if (Directory.Exists(folderPath) == false)
            {
                Directory.CreateDirectory(folderPath);
            }
            // FileShare.Read lets other readers open the zip while it is being extracted.
            using (var fs = File.Open(zipFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                UnZipFile(fs, folderPath);
            }
        }

        public static void UnZipFile(Stream zipFileStream, string folderPath)
        {
            using (var zipStream = new ZipInputStream(zipFileStream))
            {
                ZipEntry ze;
                while ((ze = zipStream.GetNextEntry()) != null)
                {
                    // Directory entries only create folders and file entries are written below;
                    // any other entry kind throws SelvirioException and stops extraction.
                    if (ze.IsDirectory )
                    {
                        //为文件夹创建目录
                        string dir = GetEntryPath(folderPath, ze.Name);
                        if (Directory.Exists(dir) == false)
                        {
                            Directory.CreateDirectory(dir);
                        }
                        continue;
                    }

                    if (ze.IsFile)
                    {
                        var filePath = GetEntryPath(folderPath, ze.Name);
                        var fileInfo = new FileInfo(filePath);
                        // An existing file at the target is deleted and replaced. Otherwise its
                        // parent folder is created, so files whose folder has no directory entry
                        // still extract.
                        if (fileInfo.Exists)
                            File.Delete(filePath);
                        else if (fileInfo.Directory?.Exists == false)
                        {
                            Directory.CreateDirectory(fileInfo.Directory.FullName);
                        }
                        using (var fs = File.Open(filePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read))
                        {
                            var buffer = new byte[ZipCacheSize];
                            int read;
                            while ((read = zipStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                fs.Write(buffer, 0, read);
                            }
                            fs.Flush();
                            fs.Close();
                        }
                        continue;
                    }
                    throw new SelvirioException("未知解压类型");
                }
            }
            // The caller's stream is closed after extraction, so it cannot be reused afterwards.
            zipFileStream.Close();
        }

        private static string GetEntryPath(string folderPath, string entryName)
        {
            // An empty folderPath means the current directory. The base always gets a trailing
            // separator so that a sibling such as C:\out2 does not pass the prefix test for
            // C:\out.
            var basePath = Path.GetFullPath(folderPath == string.Empty ? "." : folderPath);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(Path.Combine(basePath, entryName));
            // Entry names are resolved against the base and rejected if the result leaves it, e.g.
            // ..\x.txt under C:\out resolves to C:\x.txt and throws; the prefix test ignores case.
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new SelvirioException("解压路径超出目标文件夹: " + entryName);
            return fullPath;
        }
    }
}
