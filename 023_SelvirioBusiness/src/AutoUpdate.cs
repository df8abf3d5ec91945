/*
 * Serves update files and plugin files to clients. GetUpdateFileInfos reads AutoUpdate.config from
 * the program directory and picks the update element whose key matches. It walks that element's
 * nested dir and file elements alongside the matching disk folders and returns one record per
 * existing file, holding its relative name and MD5 hex hash; any hash it has to compute is written
 * back into the config. GetUpdateFile then returns a file's bytes given that relative name. The
 * plugin methods read DomainNumber from the current thread's request context and pass it as the
 * root tag to the file service resolved from the container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using Selvirio.Common;
using log4net;
using Microsoft.Practices.Unity;

namespace Selvirio.Business
{
    public class AutoUpdate : IAutoUpdate
    {

        /// <summary>
        /// Resolved from the container under the name "ServerObj" on every access, so each call
        /// gets whatever that registration returns at that moment.
        /// </summary>
        protected IFileServices FileService
        {
            get { return Global.Instance.Container.Resolve<IFileServices>("ServerObj"); }
        }

        private readonly ILog _logger = LogManager.GetLogger(typeof(AutoUpdate));

        /// <summary>
        /// Returns the path only when the file exists. Otherwise it logs a warning and returns an
        /// empty string, which GetUpdateFileInfos then rejects through its own File.Exists check.
        /// </summary>
        private string GetConfigPath()
        {
            string configPath = Path.Combine(Global.CurrentDirectory, "AutoUpdate.config");
            if (File.Exists(configPath) == false)
            {
                _logger.Warn("NoFound File - AutoUpdate.config");
                return string.Empty;
            }
            return configPath;
        }


        /// <summary>
        /// 获取文件校验码
        /// </summary>
        private static byte[] ComputeHash(byte[] sources)
        {
            // HashAlgorithm.Create returns null for an unrecognised name, so the result is then
            // null rather than an exception.
            var hashAlgorithm = HashAlgorithm.Create("md5");
            return hashAlgorithm != null ? hashAlgorithm.ComputeHash(sources) : null;
        }

        /// <summary>
        /// Recursively mirrors the XML tree onto the disk. subTag accumulates the relative path,
        /// dir is the matching disk folder, and recs collects one record per file found. Example:
        /// path "update" with a dir element named "bin" gives subTag "update\bin" for the files
        /// inside it.
        /// </summary>
        private void GetFiles(XmlNode currNode, string subTag, DirectoryInfo dir, List<IgnoreCaseHashtable> recs)
        {
            XmlNodeList xmlDirs = currNode.SelectNodes("dir");
            if (xmlDirs != null)
            {
                foreach (XmlNode nodeDir in xmlDirs)
                {
                    string name = ((XmlElement)nodeDir).GetAttribute("name");

                    // GetDirectories treats name as a search pattern. The dir element is skipped
                    // silently unless exactly one folder matches, so a missing folder or a pattern
                    // matching several folders is ignored.
                    DirectoryInfo[] directories = dir.GetDirectories(name);
                    if (directories.Length != 1)
                        continue;

                    string subTag2 = Path.Combine(subTag, name);

                    GetFiles(nodeDir, subTag2, directories[0], recs);
                }
            }

            XmlNodeList files = currNode.SelectNodes("file");
            if (files == null)
                return;

            foreach (XmlNode file in files)
            {

                string fileName = ((XmlElement)file).GetAttribute("name");
                string fileKey = Path.Combine(subTag, fileName);
                // The file is located from the program directory using the accumulated key, not
                // through the DirectoryInfo, so this existence check is separate from the folder
                // match above.
                string srcFile = Path.Combine(Global.CurrentDirectory, fileKey);

                if (File.Exists(srcFile) == false)
                {
                    _logger.Error("UpdateFiles->GetFiles: Can't find " + srcFile);
                    continue;
                }

                // 签名码
                string md5 = ((XmlElement)file).GetAttribute("hashcode");

                // A hash already stored in the config is used as is, without rehashing the file.
                // Only a missing hash is computed and set on the element, and GetUpdateFileInfos
                // saves the document afterwards.
                if (string.IsNullOrEmpty(md5))
                {
                    md5 = Global.ByteArrayToHexString(GetFileSignCode(srcFile));
                    ((XmlElement)file).SetAttribute("hashcode", md5);
                }

                // FileName is the path relative to the program directory, which is the form
                // GetUpdateFile accepts.
                var table = new IgnoreCaseHashtable
                                {
                                    { "FileName", fileKey },
                                    {"hashcode", md5}
                                };

                recs.Add(table);
            }
        }


        public List<IgnoreCaseHashtable> GetUpdateFileInfos(string updateKey)
        {
            var recs = new List<IgnoreCaseHashtable>();

            // 自动更新描述文件
            string updateConfig = GetConfigPath();
            if (File.Exists(updateConfig) == false)
            {
                _logger.Error("自动更新描述文件不存在 " + updateConfig);
                return recs;
            }

            var doc = new XmlDocument();
            // With no resolver, the parser does not fetch external DTDs or entities while loading
            // the config.
            doc.XmlResolver = null;
            doc.Load(updateConfig);

            XmlNode updateNode = null;
            // //update matches update elements at any depth. The first one whose key attribute
            // equals updateKey wins, and a null updateKey matches a key that is an empty string.
            XmlNodeList updateNodes = doc.SelectNodes("//update");
            if (updateNodes != null)
            {
                foreach (XmlNode node in updateNodes)
                {
                    var element = node as XmlElement;
                    if (element != null && element.HasAttribute("key") && element.GetAttribute("key") == (updateKey ?? ""))
                    {
                        updateNode = node;
                        break;
                    }
                }
            }
            if (updateNode == null)
            {
                _logger.Error("updateNode is empty. " + updateKey);
                return recs;
            }

            string sourcePath = ((XmlElement)updateNode).GetAttribute("path");
            string absolutePath = Path.Combine(Global.CurrentDirectory, sourcePath);
            if (Directory.Exists(absolutePath) == false)
            {
                _logger.Error("update path not exits!! " + absolutePath);
                return recs;
            }

            _logger.Debug("GetUpdateFileInfos(" + updateKey + ") -> " + absolutePath);
            var rootFolder = new DirectoryInfo(absolutePath);
            GetFiles(updateNode, sourcePath, rootFolder, recs);
            // Saves the document so that hashes computed in GetFiles persist. The config is
            // rewritten on every successful call, whether or not anything changed.
            doc.Save(updateConfig);

            return recs;
        }

        #region 获取更新文件

        /// <summary>
        /// Throws rather than returning null when the thread has no request or the request has no
        /// context, so the plugin methods only work inside a service request.
        /// </summary>
        private IgnoreCaseHashtable CurrentContextInfo
        {
            get
            {
                Communication.Request request = Communication.ServicePortal.GetCurrentThreadRequest();
                if (request == null)
                    throw new SelvirioException("Request is Null");

                if (request.ContextInfo == null)
                    throw new SelvirioException("ContextInfo is Null");

                return request.ContextInfo;
            }
        }


        public byte[] GetUpdateFile(string fileName)
        {
            // Makes the base an absolute path ending in a separator, so the prefix test below
            // cannot accept a sibling folder whose name merely starts with the same text.
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(Global.CurrentDirectory) ? "." : Global.CurrentDirectory);
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseDir += Path.DirectorySeparatorChar;

            string serverPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
            if (!serverPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                throw new IOException("NoFound Update File:" + fileName);

            if (!File.Exists(serverPath))
                throw new IOException("NoFound Update File:" + serverPath);

            return File.ReadAllBytes(serverPath);
        }

        #endregion

        #region 获取CS各端的插件

        public List<IgnoreCaseHashtable> GetClientPluginsFileInfos(string clientTag)
        {
            var recs = new List<IgnoreCaseHashtable>();

            // An empty domain number yields an empty list, whereas the app plugin methods below
            // throw instead.
            string domainNumber = CurrentContextInfo.GetValue<string>("DomainNumber");
            if (string.IsNullOrEmpty(domainNumber))
            {
                return recs;
            }

            // desktop and compact, in any case, map to Plugins/Common/<tag>/, and every other tag
            // maps to Plugins/<tag>/. Replacing "//" removes the doubled slash that an empty tag
            // would leave.
            string pathInDomain =
                (clientTag.Equals("desktop", StringComparison.CurrentCultureIgnoreCase) ||
                clientTag.Equals("compact", StringComparison.CurrentCultureIgnoreCase))
                ? ("Plugins/Common/" + clientTag + "/").Replace("//", "/")
                : ("Plugins/" + clientTag + "/").Replace("//", "/");

            IList<string> subPaths = FileService.GetDirectoryList(domainNumber, pathInDomain, true);
            // The leading empty string makes the first pass list pathInDomain itself, before the
            // subfolders at all depths that GetDirectoryList returns.
            var allPaths = new List<string> { "" };
            allPaths.AddRange(subPaths);

            foreach (string subdir in allPaths)
            {
                // For tag "x", subdir "a" gives "Plugins/x/a/". The root pass gives "Plugins/x//",
                // which the Replace collapses to "Plugins/x/".
                string subPath = (pathInDomain + subdir + "/").Replace("//", "/");
                IList<string> files = FileService.GetDirectoryFiles(domainNumber, subPath);
                foreach (string file in files)
                {
                    IgnoreCaseHashtable attributes = FileService.GetFileInfo(domainNumber, subPath, file);
                    recs.Add(
                        new IgnoreCaseHashtable
                        {
                            { "FileName", file },
                            { "Path", subPath },
                            { "FullName", Path.Combine(subPath, file) },
                            { "Hashcode", attributes.GetString("hashCode") }
                        }
                        );
                }
            }

            return recs;
        }


        /// <summary>
        /// Returns null rather than throwing when the caller has no domain number. Otherwise
        /// plugAbsPath is passed straight to the file service as the directory within that domain.
        /// </summary>
        public byte[] GetClientPlugsFile(string plugAbsPath, string fileName)
        {
            string domainNumber = CurrentContextInfo.GetValue<string>("DomainNumber");
            if (string.IsNullOrEmpty(domainNumber))
            {
                return null;
            }
            return FileService.LoadFile(domainNumber, plugAbsPath, fileName);
        }

        #endregion

        #region 获取应用下插件及附件

        /// <summary>
        /// Lists plugin files in two passes, every subfolder at all depths first and then the root
        /// folder. fileKey is the full path from the domain root, which GetAppPlugCommonFile
        /// expects back; fileName is relative to pathBase.
        /// </summary>
        public IList<IgnoreCaseHashtable> GetAppPlugCommonFileInfos(bool isDesktop)
        {
            string domainNumber = CurrentContextInfo.GetValue<string>("DomainNumber");
            if (string.IsNullOrEmpty(domainNumber))
                throw new SelvirioException("请先登录");

            var files = new List<IgnoreCaseHashtable>();
            string pathBase = isDesktop ? "Plugins/Common/Desktop/" : "Plugins/Common/Compact/";
            // 子目录下的插件
            foreach (string subdir in FileService.GetDirectoryList(domainNumber, pathBase, true))
            {
                foreach (string file in FileService.GetDirectoryFiles(domainNumber, pathBase + subdir))
                {
                    IgnoreCaseHashtable attributes = FileService.GetFileInfo(domainNumber, pathBase + subdir + "/", file);
                    // For subdir "A" and file "p.dll", the record holds fileKey
                    // "Plugins/Common/Desktop/A/p.dll" and fileName "A/p.dll".
                    files.Add(new IgnoreCaseHashtable
                                  {
                                      { "fileKey",string.Format("{0}{1}/{2}",pathBase,subdir, attributes["filename"])},
                                      { "fileName", string.Format("{0}/{1}", subdir, attributes["filename"]) },
                                      { "hashCode",attributes["hashCode"]},
                                      { "fileSize",attributes["fileSize"]},
                                  });
                }
            }
            // 根目录下的插件
            foreach (string file in FileService.GetDirectoryFiles(domainNumber, pathBase))
            {
                IgnoreCaseHashtable attributes = FileService.GetFileInfo(domainNumber, pathBase, file);
                files.Add(new IgnoreCaseHashtable
                              {
                                  { "fileKey",string.Format("{0}{1}",pathBase, attributes["filename"])},
                                  { "fileName", attributes["filename"] },
                                  { "hashCode",attributes["hashCode"]},
                                  { "fileSize",attributes["fileSize"]},
                              });
            }

            return files;
        }


        public byte[] GetAppPlugCommonFile(string fileKey)
        {
            string domainNumber = CurrentContextInfo.GetValue<string>("DomainNumber");
            if (string.IsNullOrEmpty(domainNumber))
                throw new SelvirioException("请先登录");

            // The whole fileKey is passed as the file name with an empty directory, so the file
            // service resolves it from the domain root.
            return FileService.LoadFile(domainNumber, "", fileKey);
        }

        #endregion

        /// <summary>
        /// 计算文件的MD5值
        /// </summary>
        public static byte[] GetFileSignCode(string filePath)
        {
            // Returns null for a missing file instead of throwing.
            if (File.Exists(filePath) == false)
                return null;

            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                // The whole file is read into one array and hashed in a single call.
                var outBytes = new byte[fileStream.Length];
                fileStream.Read(outBytes, 0, (int)fileStream.Length);
                byte[] md5 = ComputeHash(outBytes);
                return md5;
            }

        }

    }
}
