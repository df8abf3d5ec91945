/*
 * Declares attachment storage where file content moves as indexed byte packages; CreateFile
 * returns a string, and files are otherwise addressed by fileCode.
 */
namespace Selvirio.Business
{
    /// <summary>
    /// 附件管理
    /// </summary>
    public interface IAttachmentManager
    {
        string CreateFile(string domainNumber, string fileName, long fileSize);

        /// <summary>
        /// Unlike the other members, SaveFile takes no domainNumber, so fileCode alone picks the
        /// file.
        /// </summary>
        void SaveFile(string fileCode, int packageCount, int packageIndex, byte[] packageData);

        byte[] DownloadFile(string domainNumber, string fileCode, int packageIndex);

        void DeleteFile(string domainNumber, string fileCode);
    }
}
