/*
 * Declares three listings of update file info, each returned as IgnoreCaseHashtable rows, each
 * paired with a call that returns one file's bytes by name, path or key.
 */
using System.Collections.Generic;
using Selvirio.Common;

namespace Selvirio.Business
{
    /// <summary>
    /// 自动更新服务
    /// </summary>
    public interface IAutoUpdate
    {
        List<IgnoreCaseHashtable> GetUpdateFileInfos(string updateKey);

        byte[] GetUpdateFile(string fileName);

        List<IgnoreCaseHashtable> GetClientPluginsFileInfos(string clientTag);

        byte[] GetClientPlugsFile(string plugAbsPath, string fileName);

        /// <summary>
        /// Returns IList rather than List, unlike the other two listings.
        /// </summary>
        IList<IgnoreCaseHashtable> GetAppPlugCommonFileInfos(bool isDesktop);

        byte[] GetAppPlugCommonFile(string fileKey);
    }
}
