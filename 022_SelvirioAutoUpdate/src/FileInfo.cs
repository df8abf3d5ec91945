/*
 * Describes one file offered for update and its wire format. Each record is written and read field
 * by field in a fixed order through StreamReWriter, and lists are prefixed with an Int32 count, so
 * the writer and reader must change together. FileUpdateType values travel as a single byte.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Selvirio.AutoUpdate
{
    /// <summary>
    /// 文件更新类型
    /// </summary>
    public enum FileUpdateType : byte
    {
        //校验模式
        VerifySignature = 1,

        // 仅不存在时更新
        OnlyNotExists = 2,

        //备份模式
        BackupOldFile = 3,
    }

    /// <summary>
    /// 自动更新文件信息
    /// </summary>
    public class FileInfo
    {
        /// <summary>
        /// Path relative to the server's update folder, also used as the client's staging path.
        /// </summary>
        public string ServerRelativePath { get; set; }

        /// <summary>
        /// Path relative to the client's install directory, where the file is finally placed.
        /// </summary>
        public string TargetRelativePath { get; set; }

        /// <summary>
        /// Lowercase MD5 hex from Md5Cryptography.
        /// </summary>
        public string FileSignature { get; set; }

        public FileUpdateType UpdateType { get; set; }

        public bool IsComSelfRegister { get; set; }

        public long FileSize { get; set; }

        public void WriteToStream(StreamReWriter reWriter)
        {
            reWriter.WriteString(this.ServerRelativePath);
            reWriter.WriteString(this.TargetRelativePath);
            // The signature is hex text, so ASCII is enough. Null or empty strings go out as
            // length 0 and are read back as null.
            reWriter.WriteString(this.FileSignature, Encoding.ASCII);
            reWriter.WriteByte((byte)this.UpdateType);
            reWriter.WriteBoolean(this.IsComSelfRegister);
            reWriter.WriteInt64(this.FileSize);
        }

        public static void WriteToStream(FileInfo info, StreamReWriter reWriter)
        {
            info.WriteToStream(reWriter);
        }

        public static FileInfo ReadFromStream(StreamReWriter reWriter)
        {
            FileInfo info = new FileInfo()
            {
                ServerRelativePath = reWriter.ReadString(),
                TargetRelativePath = reWriter.ReadString(),
                FileSignature = reWriter.ReadString(Encoding.ASCII),
                UpdateType = (FileUpdateType)reWriter.ReadByte(),
                IsComSelfRegister = reWriter.ReadBoolean(),
                FileSize = reWriter.ReadInt64(),
            };

            return info;
        }

        public static void WritListToStream(IList<FileInfo> fileInfos, StreamReWriter reWriter)
        {
            // A null list is sent as count 0, which the reader cannot tell apart from an empty
            // list.
            if (fileInfos == null)
            {
                reWriter.WriteInt32(0);
                return;
            }

            reWriter.WriteInt32(fileInfos.Count);
            foreach (FileInfo fileInfo in fileInfos)
            {
                fileInfo.WriteToStream(reWriter);
            }
        }

        public static IList<FileInfo> ReadListFromStream(StreamReWriter reWriter)
        {
            List<FileInfo> result = new List<FileInfo>();
            int count = reWriter.ReadInt32();
            for (int index = 0; index < count; ++index)
            {
                result.Add(ReadFromStream(reWriter));
            }
            return result;
        }
    }
}
