/*
 * Declares directory and file operations. Each is addressed by a root tag and an absolute
 * directory path, and file operations also take a file name. CopyFile alone takes two root tags,
 * so source and target can sit under different roots.
 */
using System.Collections.Generic;
using Selvirio.Common;

namespace Selvirio.Business
{
    /// <summary>
    /// 文件服务
    /// </summary>
    public interface IFileServices
    {
        void CreateDirectory(string rootTag, string absParentDir, string dirName);

        void RenameDirectory(string rootTag, string absParentDir, string dirName, string dirNewName);

        void DeleteDirectory(string rootTag, string absParentDir, string dirName);

        IgnoreCaseHashtable GetDirectoryInfo(string rootTag, string absDirPath);

        /// <summary>
        /// allLevel chooses between the directory's direct children and every level below it.
        /// </summary>
        IList<string> GetDirectoryList(string rootTag, string absDirPath, bool allLevel);

        IList<string> GetDirectoryFiles(string rootTag, string absDirPath);

        IgnoreCaseHashtable GetFileInfo(string rootTag, string absDirName, string fileName);

        /// <summary>
        /// Returns a string address for the file, where LoadFile returns its bytes.
        /// </summary>
        string GetFileUriAddress(string rootTag, string absDirName, string fileName);

        byte[] LoadFile(string rootTag, string absDirName, string fileName);

        void CopyFile(string sourceRootTag, string sourceAbsDir, string sourceFileName, string targetRootTag, string targetAbsDir, string targetFileName);

        void RenameFile(string rootTag, string absDirName, string fileName, string fileNewName);

        /// <summary>
        /// One overload takes the content as bytes; the next takes a tempPath string in its place.
        /// </summary>
        void SaveFile(string rootTag, string absDirName, string fileName, byte[] fileData);

        void SaveFile(string rootTag, string absDirName, string fileName, string tempPath);

        void DeleteFile(string rootTag, string absDirName, string fileName);
    }
}
