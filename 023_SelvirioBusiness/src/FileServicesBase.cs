/*
 * Base class for file services addressed by a root tag, a directory path and a file name. Each
 * public method first checks permission through CheckPermission, then calls the matching abstract
 * Do method that a subclass implements against real storage. Reads only need a non-empty root tag.
 * Writes to the LabelCloud_System tag need a logged-in caller whose passport marks an admin
 * domain. Several write methods skip the check when their directory starts with
 * publish/<rootTag>/.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Selvirio.Authentication;
using Selvirio.Common;
using Selvirio.Communication;
using log4net;
using Microsoft.Practices.Unity;

namespace Selvirio.Business
{
    public abstract class FileServicesBase : IFileServices
    {

        /// <summary>
        /// Looks up a logger on each access, named after the runtime subclass type.
        /// </summary>
        protected ILog Logger
        {
            get { return LogManager.GetLogger(GetType()); }
        }

        protected IPartnerShip PartnerShip
        {
            get { return Global.Instance.Container.Resolve<IPartnerShip>("ServerObj"); }
        }

        /// <summary>
        /// Returns null when the thread has no request or its SessionId is the empty Guid.
        /// Otherwise the session manager maps the session to a passport.
        /// </summary>
        private Passport CallerPassport
        {
            get
            {
                Request request = ServicePortal.GetCurrentThreadRequest();
                if (request == null)
                {
                    return null;
                }

                Guid sessionID = request.ContextInfo.GetValue<Guid>("SessionId");
                if (sessionID == Guid.Empty)
                {
                    return null;
                }

                return Global.Instance.Container.Resolve<ISessionManager>("ServerObj").GetPassport(sessionID);
            }
        }

        #region 路径控制逻辑接口

        /// <summary>
        /// Default path conversion, overridden in WinFileServices. A path shaped like a Windows
        /// absolute file path, such as \dir\name.ext or C:\dir\name.ext, is refused. Anything else
        /// is split on either slash, empty segments are dropped, and the rest is rejoined under
        /// rootTag. Example: rootTag "D1" with "a\b//c" gives "D1/a/b/c/", and an empty path gives
        /// "D1/".
        /// </summary>
        protected virtual string ConvertRelPath(string rootTag, string absPath)
        {
            // 验证是否绝对路径，系统目录下禁止 */*.* 格式的路径访问
            var regex = new Regex(@"^(?<path>(?:[a-zA-Z]:)?\\(?:[^\\\?\/\*\|<>:""]+\\)+)(?<filename>(?<name>[^\\\?\/\*\|<>:""]+?)\.(?<ext>[^.\\\?\/\*\|<>:""]+))$");
            if (regex.IsMatch(absPath))
                throw new SelvirioException(absPath + " 不允许访问。");

            // 开始解析相对路径
            string[] paths = absPath.Replace('\\', '/').Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (paths.Length == 0)
            {
                return rootTag + "/";
            }

            var sb = new StringBuilder(rootTag + "/");

            foreach (string path in paths)
            {
                sb.Append(path + "/");
            }

            return sb.ToString();
        }

        /// <summary>
        /// 检查权限
        /// </summary>
        /// <param name="rootTag">空间标识</param>
        /// <param name="permissionType">权限 0:ReadOnly 1:ReadAndWrite</param>
        protected void CheckPermission(string rootTag, int permissionType)
        {
            // Only 0 and 1 are accepted, and only the system tag is restricted. Any other
            // non-empty tag passes both reads and writes.
            if (string.IsNullOrEmpty(rootTag))
            {
                throw new SelvirioException("非法访问空间");
            }

            if (permissionType != 0 && permissionType != 1)
                throw new SelvirioException("非法权限");

            if ("LabelCloud_System".Equals(rootTag))
            {
                if (permissionType == 0)
                {
                    return;
                }

                // CallerPassport resolves the session again on each read, so this check and the
                // one below each do their own lookup.
                if (CallerPassport == null)
                    throw new SelvirioException("请先登录系统");

                // Write access to the system tag needs the passport property IsAdminDomain to be
                // true.
                if (CallerPassport.Properties.GetValue<bool>("IsAdminDomain"))
                {
                    return;
                }

                throw new SelvirioException("非系统管理域，禁止写入系统目录");
            }
        }

        #endregion

        #region 业务抽象接口函数

        protected abstract void DoCreateDir(string rootTag, string absParentDir, string dirName);
        protected abstract void DoRenameDir(string rootTag, string absParentDir, string dirName, string dirNewName);
        protected abstract void DoDelDir(string rootTag, string absParentDir, string dirName);

        protected abstract IgnoreCaseHashtable DoGetDirInfo(string rootTag, string absDirPath);
        protected abstract IList<string> DoGetDirList(string rootTag, string absDirPath, bool allLevel);
        protected abstract IList<string> DoGetDirFiles(string rootTag, string absDirPath);

        protected abstract IgnoreCaseHashtable DoGetFileInfo(string rootTag, string absDirName, string fileName);
        protected abstract string DoGetFileUriAddress(string rootTag, string absDirName, string fileName);
        protected abstract byte[] DoLoadFile(string rootTag, string absDirName, string fileName);
        protected abstract void DoSaveFile(string rootTag, string absDirName, string fileName, byte[] fileData);
        
        // Copy to
        protected abstract void DoFileCopy(
            string sourceRootTag, string sourceAbsDir, string sourceFileName,
            string targetRootTag, string targetAbsDir, string targetFileName);

        protected abstract void DoRenameFile(string rootTag, string absDirName, string fileName, string fileNewName);
        protected abstract void DoSaveFile(string rootTag, string absDirName, string fileName, string tempPath);
        protected abstract void DoDelFile(string rootTag, string absDirName, string fileName);
        #endregion

        #region 具体业务实现

        public void CreateDirectory(string rootTag, string absParentDir, string dirName)
        {
            // Creating and renaming directories always check write permission, with no publish/
            // exception.
            CheckPermission(rootTag, 1);

            DoCreateDir(rootTag, absParentDir, dirName);
        }

        public void RenameDirectory(string rootTag, string absParentDir, string dirName, string dirNewName)
        {
            CheckPermission(rootTag, 1);
            DoRenameDir(rootTag, absParentDir, dirName, dirNewName);
        }

        public void DeleteDirectory(string rootTag, string absParentDir, string dirName)
        {
            // A parent under publish/<rootTag>/ skips the write check, for example rootTag "D1"
            // with "publish/D1/x/". The prefix test is case-sensitive and needs the trailing
            // slash, so "publish/D1" alone is still checked.
            if (!absParentDir.StartsWith("publish/" + rootTag + "/"))
            {
                CheckPermission(rootTag, 1);
            }
            
            DoDelDir(rootTag, absParentDir, dirName);
        }

        public IgnoreCaseHashtable GetDirectoryInfo(string rootTag, string absDirPath)
        {
            // Read permission passes for every non-empty tag, so all read methods only reject an
            // empty root tag.
            CheckPermission(rootTag, 0);

            return DoGetDirInfo(rootTag, absDirPath);
        }

        public IList<string> GetDirectoryList(string rootTag, string absDirPath, bool allLevel)
        {
            CheckPermission(rootTag, 0);

            return DoGetDirList(rootTag, absDirPath, allLevel);
        }

        public IList<string> GetDirectoryFiles(string rootTag, string absDirPath)
        {
            CheckPermission(rootTag, 0);

            return DoGetDirFiles(rootTag, absDirPath);
        }

        public IgnoreCaseHashtable GetFileInfo(string rootTag, string absDirName, string fileName)
        {
            CheckPermission(rootTag, 0);

            return DoGetFileInfo(rootTag, absDirName, fileName);
        }

        public string GetFileUriAddress(string rootTag, string absDirName, string fileName)
        {
            CheckPermission(rootTag, 0);

            return DoGetFileUriAddress(rootTag, absDirName, fileName);
        }

        public byte[] LoadFile(string rootTag, string absDirName, string fileName)
        {
            CheckPermission(rootTag, 0);

            return DoLoadFile(rootTag, absDirName, fileName);
        }


        public void CopyFile(string sourceRootTag,
                                    string sourceAbsDir,
                                    string sourceFileName,
                                    string targetRootTag,
                                    string targetAbsDir,
                                    string targetFileName)
        {
            // The source needs read access. The target needs write access unless its directory
            // lies under publish/<targetRootTag>/.
            CheckPermission(sourceRootTag, 0);

            if (!targetAbsDir.StartsWith("publish/" + targetRootTag + "/"))
            {
                CheckPermission(targetRootTag, 1);
            }

            DoFileCopy(sourceRootTag, sourceAbsDir, sourceFileName, targetRootTag, targetAbsDir, targetFileName);
            
        }


        public void RenameFile(string rootTag, string absDirName, string fileName, string fileNewName)
        {
            if (!absDirName.StartsWith("publish/" + rootTag + "/"))
            {
                CheckPermission(rootTag, 1);
            }

            DoRenameFile(rootTag, absDirName, fileName, fileNewName);
        }


        public void SaveFile(string rootTag, string absDirName, string fileName, byte[] fileData)
        {
            if (!absDirName.StartsWith("publish/" + rootTag + "/"))
            {
                CheckPermission(rootTag, 1);
            }

            DoSaveFile(rootTag, absDirName, fileName, fileData);
        }

        /// <summary>
        /// Overload that copies a file already on disk at tempPath instead of taking the bytes.
        /// </summary>
        public void SaveFile(string rootTag, string absDirName, string fileName, string tempPath)
        {
            if (!absDirName.StartsWith("publish/" + rootTag + "/"))
            {
                CheckPermission(rootTag, 1);
            }
            
            DoSaveFile(rootTag, absDirName, fileName, tempPath);
        }

        public void DeleteFile(string rootTag, string absDirName, string fileName)
        {
            if (!absDirName.StartsWith("publish/" + rootTag + "/"))
            {
                CheckPermission(rootTag, 1);
            }
            
            DoDelFile(rootTag, absDirName, fileName);
        }

        #endregion

    }
}
