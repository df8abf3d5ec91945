/*
 * Keeps the client, its domain container and its plugins in step with the server by comparing
 * local file signatures with server hash codes and downloading the files that differ. Start runs
 * the main check on a thread-pool worker: GetUpdateList builds the stale list for each area,
 * WriteFileData stages each download under the user's app-data folder and checks its signature,
 * and then a copy of LabelCloudUpdate.exe is launched to apply the files. Desktop plugin files are
 * staged per domain the same way, while application plugin files are written straight into their
 * plugin folder. Each plugin folder is then appended to the domain's private bin path. Local
 * signatures are cached in an XML .idx file per base folder and reused while a file's write time
 * and size are unchanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using LabelCloud.Business.AppPlugs;
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using log4net;
using Microsoft.Practices.Unity;

namespace Selvirio.UI
{
    public static class ClientUpdate
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(ClientUpdate));

        /// <summary>
        /// Server-side prefix of client file names; GetUpdateList cuts svrPath.Length - 1
        /// characters, 22 here, from each server FileName to get the path relative to the install
        /// folder.
        /// </summary>
        const string serverBaseDir = @".\UpdateFiles\AppClient";
        const string containerBaseDir = @".\UpdateFiles\DomainContainer2";

        /// <summary>
        /// Set by the worker when a check begins and cleared in its finally block; Start queues no
        /// new worker while it is set.
        /// </summary>
        static bool isRunnig = false;
        public static void Start()
        {
            if (isRunnig) return;
            ThreadPool.QueueUserWorkItem(UpdateMainProgrameThreadMethod);
        }



        private static void UpdateMainProgrameThreadMethod(object state)
        {
            isRunnig = true;
            try
            {
                IAutoUpdate autoUpdate = Global.Instance.Container.Resolve<IAutoUpdate>("ServerObj");
                List<IgnoreCaseHashtable> listFiles = autoUpdate.GetUpdateFileInfos("AppClient");
                List<IgnoreCaseHashtable> containerFiles = autoUpdate.GetUpdateFileInfos("DomainContainer2");

                string executePath = Global.CurrentDirectory;
                // Container files are compared against the folder that holds the DomainContainer2
                // file, not against the install folder.
                string domainContainerPath = new FileInfo(Global.DomainContainer2Path).DirectoryName;

                List<IgnoreCaseHashtable> updateList1 = GetUpdateList(listFiles, executePath, serverBaseDir);
                List<IgnoreCaseHashtable> updateList2 = GetUpdateList(containerFiles, domainContainerPath, containerBaseDir);
                // Both lists are merged so that one pass downloads everything; each entry keeps
                // its full server FileName, which is used as the save path below.
                updateList1.AddRange(updateList2);

                // Nothing is stale, so nothing is staged and no updater is launched.
                if (updateList1.Count == 0) return;

                string userAppData = Global.CurrentUserAppDataDir;
                if (!Directory.Exists(userAppData))
                    Directory.CreateDirectory(userAppData);

                string tempDir = Path.Combine(userAppData, "UpdateFiles");
                // The staging folder is deleted first, so files from earlier runs are gone before
                // the new downloads land.
                if (Directory.Exists(tempDir))
                    Directory.Delete(tempDir, true);

                foreach (IgnoreCaseHashtable file in updateList1)
                {
                    // Each file is saved under userAppData by its server name; a name that
                    // resolves outside that folder, for example through .. segments, is logged and
                    // skipped.
                    string savePath = Path.Combine(userAppData, file.GetString("FileName"));
                    if (!IsInsideDirectory(userAppData, savePath))
                    {
                        logger.Error("update file path outside of target directory: " + file.GetString("FileName"));
                        continue;
                    }

                    string dirName = Path.GetDirectoryName(savePath);
                    // GetDirectoryName gives null or empty only for a root-like path, and such an
                    // entry has no folder to create, so it is skipped.
                    if (string.IsNullOrEmpty(dirName)) continue;

                    string tempPath = Path.GetFullPath(dirName);
                    if (!Directory.Exists(tempPath))
                    {
                        Directory.CreateDirectory(tempPath);
                    }

                    byte[] data = autoUpdate.GetUpdateFile(file.GetString("FileName"));
                    // A null or empty download is not written, so that file keeps its current
                    // version.
                    if (data == null || data.Length == 0) continue;

                    string fileHashCode = file.GetString("hashcode").Trim();
                    // WriteFileData retries until the signature of the written file matches this
                    // hash code and throws after repeated mismatches; the throw ends the whole run
                    // through the catch below.
                    WriteFileData(savePath, data, fileHashCode);
                }
                //更新完成
                string updateTempDir = Path.Combine(userAppData, "temp");
                // The updater's own folder is recreated empty on each run before the copy.
                if (Directory.Exists(updateTempDir))
                    Directory.Delete(updateTempDir, true);

                Directory.CreateDirectory(updateTempDir);
                string tempFileName = Path.Combine(updateTempDir, "LabelCloudUpdate.exe");

                //使用更新后的文件进行更新
                string exeInUserAppDataDir = Path.Combine(tempDir, "AppClient", "LabelCloudUpdate.exe");
                string exeInExecutePath = Path.Combine(executePath, "LabelCloudUpdate.exe");
                // Prefers the updater just downloaded into the staging AppClient folder and falls
                // back to the installed one; any existing copy is overwritten.
                File.Copy(File.Exists(exeInUserAppDataDir) ? exeInUserAppDataDir : exeInExecutePath, tempFileName, true);
                // The updater runs from the temp copy with the install folder as working
                // directory, so the executable in executePath is not the running image; this
                // method does not wait for it to finish.
                Process.Start(new ProcessStartInfo(tempFileName, "runas") { WorkingDirectory = executePath });
            }
            catch (Exception ex)
            {
                // Any failure, such as a server error or a signature mismatch, is only logged;
                // files already staged stay where they are.
                logger.Error(ex);
            }
            finally
            {
                // Cleared on every exit path, including the early return when nothing is stale.
                isRunnig = false;
            }
        }

        /// <summary>
        /// 把字节数组写进硬盘
        /// </summary>
        /// <param name="saveFilePath">保存文件路径(全路径)</param>
        /// <param name="fileData">字节数组</param>
        /// <param name="fileHashcode">文件签名</param>
        public static void WriteFileData(string saveFilePath, byte[] fileData, string fileHashcode = "")
        {
            //对生产的文件验证签名码，不符则继续重试，重试10次后抛出去
            string actualCode = string.Empty;
            // Data goes to a .tmp file beside the target and is moved into place only after the
            // signature loop ends; a throw inside the loop leaves the target as it was.
            string tempFile = Path.GetFullPath(saveFilePath + ".tmp");
            FileInfo tempFileInfo = new FileInfo(tempFile);
            if (tempFileInfo.Directory != null && !tempFileInfo.Directory.Exists) tempFileInfo.Directory.Create();

            FileInfo saveFile = new FileInfo(Path.GetFullPath(saveFilePath));

            int actionCound = 0;
            // Each pass rewrites the .tmp file and computes its signature. With a hash code given,
            // passes repeat while the signature differs under exact string comparison. With an
            // empty hash code, the file is written once and not checked.
            do
            {
                // actualCode is empty only on the first pass, so the log or the throw happens from
                // the second pass on. At the top of pass n the count is n - 1, so the throw comes
                // at pass 12, after 11 writes.
                if (!string.IsNullOrEmpty(actualCode))
                    if (actionCound > 10)
                        throw new SelvirioException(saveFile.Name + " 文件签名异常");
                    else
                        logger.Error(string.Format("{0} 更新文件下载后签名与服务器端不符({1}:{2})！重试${3}", tempFile, fileHashcode, actualCode, actionCound));


                if (File.Exists(tempFile)) File.Delete(tempFile);
                using (FileStream fs = File.Open(tempFile, FileMode.Create, FileAccess.Write))
                {
                    fs.Write(fileData, 0, fileData.Length);
                    fs.Flush();
                    fs.Close();
                }
                actualCode = Global.ByteArrayToHexString(Selvirio.Business.AutoUpdate.GetFileSignCode(tempFile));

                actionCound++;
            } while (!fileHashcode.Equals(actualCode) && !string.IsNullOrEmpty(fileHashcode));


            //用临时文件覆盖原有文件
            if (File.Exists(saveFilePath))
            {
                logger.Debug(saveFilePath + " is exists");
                // Moving onto an existing file throws, so the old target is deleted first.
                File.Delete(saveFilePath);
                logger.Debug("call " + saveFilePath + " delete");
            }
            logger.Debug("call " + tempFile + " moveto " + saveFilePath);
            tempFileInfo.MoveTo(saveFilePath);
        }

        /// <summary>
        /// 下载插件文件
        /// </summary>
        /// <param name="domainNum">运营商号</param>
        /// <param name="plugInstanceKey">插件实例标识</param>
        private static void DownloadPlugFiles(string domainNum, string plugInstanceKey, out bool needRestart)
        {
            // Set to true once any file has been downloaded; the caller starts the updater only in
            // that case.
            needRestart = false;

            IAutoUpdate autoUpdate = Global.Instance.Container.Resolve<IAutoUpdate>("ServerObj");
            List<IgnoreCaseHashtable> fileInfos = autoUpdate.GetClientPluginsFileInfos(plugInstanceKey);

            var isDesktop = plugInstanceKey.Equals("Desktop");
            // The Desktop key maps to the plugs folder itself, and any other key maps to a
            // subfolder of that name.
            string executePath = isDesktop ? Global.CurrentPlugsDir : Path.Combine(Global.CurrentPlugsDir, plugInstanceKey);
            //更新文件临时存储路径
            string userAppData = Path.Combine(Global.CurrentUserAppDataDir, "UpdateFiles", domainNum);

            // The signature cache is keyed on the plugs folder, so all plugin keys share one index
            // file.
            IgnoreCaseDictionary<IgnoreCaseHashtable> filecodeCache = GetFilecodeCache(Global.CurrentPlugsDir);

            //对比文件HashCode 有差异的则更新
            foreach (IgnoreCaseHashtable file in fileInfos)
            {
                string filePath = file.GetValue<string>("FullName").Replace("/", "\\");

                //如果是皮肤插件
                if (isDesktop) filePath = filePath.Substring(file.GetValue<string>("path").Length);
                string localPath = file.GetValue<string>("Path");

                // Folder of the local copy: for Desktop, the entry's Path two levels up, under the
                // parent of executePath; otherwise the entry's Path under the parent of the plugs
                // folder. GetFullPath below collapses the .. segments.
                string localExNee = ((isDesktop) ? Path.Combine(executePath + @"/../", localPath + @"../../") : Path.Combine(Global.CurrentPlugsDir + @"/../", localPath));

                string localFile = Path.Combine(Path.GetFullPath(localExNee), file.GetValue<string>("FileName"));
                if (File.Exists(localFile))
                {
                    FileInfo fileInfo = new FileInfo(localFile);
                    string lastWriteTime = fileInfo.LastWriteTime.ToString("yyyyMMddHHmmss");
                    string length = fileInfo.Length.ToString();
                    string localCode;
                    // A cached code is reused only while the stored write time, to the second, and
                    // the stored size both still match the file; otherwise the file is hashed
                    // again.
                    if (filecodeCache.ContainsKey(filePath))
                    {
                        localCode = filecodeCache[filePath].GetString("localCode");
                        string cachedWriteTime = filecodeCache[filePath].GetString("fileDate");
                        string cachedLength = filecodeCache[filePath].GetString("fileSize");

                        if (!string.Equals(cachedWriteTime, lastWriteTime) || !string.Equals(cachedLength, length))
                        {
                            localCode = Global.ByteArrayToHexString(Selvirio.Business.AutoUpdate.GetFileSignCode(localFile)).Trim();
                        }
                    }
                    else
                    {
                        localCode = Global.ByteArrayToHexString(Selvirio.Business.AutoUpdate.GetFileSignCode(localFile)).Trim();
                        // New entries are stored so that a later run can skip hashing this file.
                        filecodeCache[filePath] = new IgnoreCaseHashtable {
                            { "localCode",localCode},
                            {"fileDate",lastWriteTime },
                            {"fileSize",length}
                        };
                    }


                    // The code matches the server, so the file is current and is not downloaded. A
                    // file that does not exist locally skips this block and is always downloaded.
                    if (localCode.Equals(file.GetString("Hashcode")))
                    {
                        continue;
                    }
                }
                byte[] data = autoUpdate.GetClientPlugsFile(file.GetValue<string>("Path"), file.GetValue<string>("FileName"));
                // Downloads go to the per-domain staging folder, with Desktop files under a
                // Plugins subfolder, not to the live plugin folder.
                string tempFileName = Path.Combine(userAppData, isDesktop ? "Plugins\\" + filePath : filePath); ;//使用临时文件名
                if (!IsInsideDirectory(userAppData, tempFileName))
                {
                    logger.Error("plugin file path outside of target directory: " + filePath);
                    continue;
                }

                if (File.Exists(tempFileName)) File.Delete(tempFileName);
                string fileHashcode = file.GetString("Hashcode");
                WriteFileData(tempFileName, data, fileHashcode);
                needRestart = true;
            }
            // The cache, with any new entries, is written back once after the loop.
            SetFilecodeCache(Global.CurrentPlugsDir, filecodeCache);

            //皮肤插件应用到程序
            AppendPrivateBinPath(executePath);
        }

        /// <summary>
        /// 把插件目录加入 PRIVATE_BINPATH（Global.GetAssemblyType 在其中查找程序集）
        /// </summary>
        private static void AppendPrivateBinPath(string executePath)
        {
            // PRIVATE_BINPATH holds a semicolon-separated list. When it is null, executePath
            // becomes the whole list. Otherwise executePath is added only if no entry matches it
            // exactly, with case counting.
            object privateBinPath = AppDomain.CurrentDomain.GetData("PRIVATE_BINPATH");
            if (privateBinPath == null)
            {
                SetPrivateBinPath(executePath);
            }
            else
            {
                List<string> spliteBinpath = new List<string>(privateBinPath.ToString().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
                if (!spliteBinpath.Contains(executePath))
                {
                    // For example, "a;b" plus "c" gives "a;b;c".
                    SetPrivateBinPath(string.Format("{0};{1}", privateBinPath, executePath));
                }
            }
        }

        // Mono ignores SetData("PRIVATE_BINPATH") (GetData reads the domain setup's PrivateBinPath): these set it on both runtimes.
        private static void SetPrivateBinPath(string privateBinPath)
        {
#pragma warning disable 618
            // The private path is cleared first, so callers pass the complete list and not just
            // the new entry.
            AppDomain.CurrentDomain.ClearPrivatePath();
            AppDomain.CurrentDomain.AppendPrivatePath(privateBinPath);
#pragma warning restore 618
        }

        /// <summary>
        /// 启动时下载客户端环境与客户端插件
        /// </summary>
        public static void DownloadAppPlugCommonFiles()
        {


            // Without a Passport entry there is no domain number, so nothing is downloaded.
            if (!Global.Instance.ContainsKey("Passport")) return;//未登录

            string domainNum = Global.Instance.Properties.GetValue<Passport>("Passport").Properties.GetString("DomainNumber");//domain
            bool needRestart = false;
            // At startup, only the Desktop plugin set is checked.
            DownloadPlugFiles(domainNum,"Desktop", out needRestart);

            // Nothing new was staged, so the updater is not run.
            if (!needRestart) return;

            string updateExePath = Path.Combine(Global.CurrentDirectory, "LabelCloudUpdate.exe");

            // A missing updater is thrown to the caller, which then knows that the staged files
            // were not handed on.
            if (!File.Exists(updateExePath)) throw new SelvirioException("LabelCloudUpdate 工具丢失 " + updateExePath);
            var psi = new ProcessStartInfo(updateExePath, "runas") { WorkingDirectory = Global.CurrentDirectory };
            // These arguments replace the runas string given to the constructor; the domain number
            // matches the staging folder used by DownloadPlugFiles.
            psi.Arguments = "--cmd=plugin --domain=" + domainNum;
            var proc = Process.Start(psi);
            // Blocks the caller until the updater exits; if Process.Start returns null, there is
            // nothing to wait on.
            proc?.WaitForExit();
        }

        /// <summary>
        /// 根据应用插件实例的配置检查新的程序
        /// </summary>
        /// <param name="domainNumber">运营商号</param>
        /// <param name="appInstanceKey">应用实例标识</param>
        public static void DownloadAppPlugFiles(string domainNumber, string appInstanceKey)
        {
            if (!Global.Instance.ContainsKey("Passport")) return; //未登录


            IAppServicePortal applog = Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
            // The app service returns the directory list; the root / is added so that files
            // directly under the app folder are checked too.
            var dirs = applog.GetDirectory(domainNumber, appInstanceKey, @"/", true);
            dirs.Add(@"/");
            foreach (var dir in dirs)
            {
                // Only a directory named exactly initScripts is skipped.
                if (dir.Equals("initScripts")) continue;
                var files = applog.GetFiles(domainNumber, appInstanceKey, dir);
                foreach (var file in files)
                {
                    // The server path uses forward slashes: dir lib with file a.dll gives
                    // lib/a.dll, and root / with a.dll gives /a.dll.
                    var clientfile = Path.Combine(dir, @file).Replace(@"\", @"/");
                    // Root files go straight into the app's plugin folder, and other files go into
                    // the matching subfolder.
                    var localfile = dir.Equals(@"/") ? Path.Combine(Global.CurrentPlugsDir, appInstanceKey, @file) :
                                    Path.Combine(Global.CurrentPlugsDir, appInstanceKey, dir, @file);
                    if (!IsInsideDirectory(Path.Combine(Global.CurrentPlugsDir, appInstanceKey), localfile))
                    {
                        logger.Error("app plugin file path outside of target directory: " + clientfile);
                        continue;
                    }
                    if (File.Exists(localfile))
                    {
                        var localCode = Global.ByteArrayToHexString(Selvirio.Business.AutoUpdate.GetFileSignCode(localfile));
                        var fileHead = applog.GetFileHead(domainNumber, appInstanceKey, clientfile);
                        // Unchanged files are skipped. Missing or different files are fetched and
                        // written in place in one write, because no hash code is passed to
                        // WriteFileData. No signature cache is used here.
                        if (localCode.Equals(fileHead.GetString("hashCode")))
                        {
                            continue;
                        }
                    }
                    byte[] data = applog.LoadFileData(domainNumber, appInstanceKey, clientfile);
                    WriteFileData(localfile, data);
                }
            }
            //应用的程序集在其插件目录中查找
            AppendPrivateBinPath(Path.Combine(Global.CurrentPlugsDir, appInstanceKey));
        }

        private static bool IsInsideDirectory(string baseDir, string path)
        {
            // The base gets exactly one trailing separator, so C:\a\app does not match
            // C:\a\app2\x, and the base folder itself does not count as inside. Case is ignored.
            string basePath = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        private static List<IgnoreCaseHashtable> GetUpdateList(IList<IgnoreCaseHashtable> remoteFileInfos, string executePath, string svrPath)
        {
            // Cache keys here are paths relative to executePath, as cut from the server names.
            IgnoreCaseDictionary<IgnoreCaseHashtable> filecodeCache = GetFilecodeCache(executePath);

            List<IgnoreCaseHashtable> updateList = new List<IgnoreCaseHashtable>();
            foreach (IgnoreCaseHashtable file in remoteFileInfos)
            {
                // Cuts svrPath.Length - 1 characters from the server name: 22 for the AppClient
                // prefix and 29 for the DomainContainer2 prefix.
                string filePath = file.GetValue<string>("FileName").Substring(svrPath.Length - 1);
                var localFileName = Path.Combine(executePath, filePath);
                // A file that does not exist locally is always queued, and no hash is computed for
                // it.
                if (!File.Exists(localFileName))
                {
                    logger.Debug("add updatefile @notExists " + localFileName);
                    updateList.Add(file);
                    continue;
                }

                string code = file.GetString("hashcode").Trim();

                FileInfo fileInfo = new FileInfo(localFileName);
                string lastWriteTime = fileInfo.LastWriteTime.ToString("yyyyMMddHHmmss");
                string length = fileInfo.Length.ToString();
                string localCode;
                if (filecodeCache.ContainsKey(filePath))
                {
                    localCode = filecodeCache[filePath].GetString("localCode");
                    string cachedWriteTime = filecodeCache[filePath].GetString("fileDate");
                    string cachedLength = filecodeCache[filePath].GetString("fileSize");

                    if (!string.Equals(cachedWriteTime, lastWriteTime) || !string.Equals(cachedLength, length))
                    {
                        localCode = Global.ByteArrayToHexString(Selvirio.Business.AutoUpdate.GetFileSignCode(localFileName)).Trim();
                        logger.Debug(string.Format("{0}\t{1}\t{2}", filePath, filecodeCache[filePath]["localCode"], localCode));
                        // The freshly computed code replaces the cached one.
                        filecodeCache[filePath]["localCode"] = localCode;
                    }
                }
                else
                {
                    localCode = Global.ByteArrayToHexString(Selvirio.Business.AutoUpdate.GetFileSignCode(localFileName)).Trim();
                    filecodeCache[filePath] = new IgnoreCaseHashtable {
                            { "localCode",localCode},
                            {"fileDate",lastWriteTime },
                            {"fileSize",length}
                        };
                }

                // Server and local codes are compared ignoring case, so hex written in either case
                // counts as equal.
                if (!string.Equals(localCode, code, StringComparison.CurrentCultureIgnoreCase))
                {
                    logger.Debug("==> " + filePath + "\t" + localCode + "\t" + code);
                    updateList.Add(file);
                }
            }
            // The cache is saved even when nothing is stale.
            SetFilecodeCache(executePath, filecodeCache);
            return updateList;
        }

        /// <summary>
        /// 从缓存文件中读取文件代码
        /// </summary>
        public static IgnoreCaseDictionary<IgnoreCaseHashtable> GetFilecodeCache(string executePath)
        {
            // Each base folder gets its own index file in the user's app-data folder, named by
            // Global.Md5Signature of the folder path plus .idx.
            string filepath = Global.Md5Signature(executePath);
            string cachefile = Path.Combine(Global.CurrentUserAppDataDir, filepath + ".idx");
            IgnoreCaseDictionary<IgnoreCaseHashtable> filecodeCache = new IgnoreCaseDictionary<IgnoreCaseHashtable>();
            // With no index yet, the cache is empty, so every existing file gets hashed.
            if (!File.Exists(cachefile)) return filecodeCache;

            XmlDocument doc = new XmlDocument();
            // With no resolver, loading fetches no external DTDs or entities.
            doc.XmlResolver = null;
            doc.Load(new MemoryStream(Encoding.UTF8.GetBytes(File.ReadAllText(cachefile))));
            // Reads the files root and its file children; GetAttribute returns an empty string for
            // any missing attribute.
            var files = doc.SelectNodes(@"files/file");
            if (files == null) return filecodeCache;
            foreach (XmlElement node in files)
            {
                var name = node.GetAttribute("name");
                var localCode = node.GetAttribute("localCode");
                var fileDate = node.GetAttribute("fileDate");
                var fileSize = node.GetAttribute("fileSize");
                filecodeCache.Add(name,
                    new IgnoreCaseHashtable {
                            { "localCode",localCode},
                            {"fileDate",fileDate },
                            {"fileSize",fileSize}
                        });
            }
            return filecodeCache;

        }
        /// <summary>
        /// 存储文件代码到缓存文件中
        /// </summary>
        public static void SetFilecodeCache(string executePath, IgnoreCaseDictionary<IgnoreCaseHashtable> filecodeCache)
        {
            string filepath = Global.Md5Signature(executePath);
            string cachefile = Path.Combine(Global.CurrentUserAppDataDir, filepath + ".idx");
            // The index is rewritten whole from the dictionary. Each entry becomes a file element
            // with name, localCode, fileDate and fileSize attributes, the layout GetFilecodeCache
            // reads back.
            if (File.Exists(cachefile))
            {
                File.Delete(cachefile);
            }
            XmlTextWriter xmlTextWriter = new XmlTextWriter(cachefile, Encoding.UTF8) { Formatting = Formatting.Indented };
            xmlTextWriter.WriteStartDocument();
            xmlTextWriter.WriteStartElement("files");
            foreach (var item in filecodeCache)
            {
                xmlTextWriter.WriteStartElement("file");
                xmlTextWriter.WriteStartAttribute("name");
                xmlTextWriter.WriteValue(item.Key);
                xmlTextWriter.WriteStartAttribute("localCode");
                xmlTextWriter.WriteValue(item.Value["localCode"]);
                xmlTextWriter.WriteStartAttribute("fileDate");
                xmlTextWriter.WriteValue(item.Value["fileDate"]);
                xmlTextWriter.WriteStartAttribute("fileSize");
                xmlTextWriter.WriteValue(item.Value["fileSize"]);
                xmlTextWriter.WriteEndElement();
            }
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndDocument();
            xmlTextWriter.Flush();
            xmlTextWriter.Close();
        }
    }
}
