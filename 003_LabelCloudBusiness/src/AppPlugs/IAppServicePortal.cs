/*
 * Declares the per-domain portal for app instances: configuration stored by instance and store
 * key, container and service registration by server, client and service keys, and file operations
 * inside an instance's file area. Every member takes the domain number first. AppExpendLoader
 * resolves this interface under the name "ServerObj" and uses only LoadFileData.
 */
namespace LabelCloud.Business.AppPlugs
{
    using Selvirio.Common;
    using System.Collections.Generic;

    public interface IAppServicePortal
    {
        string GetFunctionalExConfig(string domainNumber, string functionalKey);

        void SaveConfig(string domainNumber,
                        string instanceKey,
                        string storeKey,
                        IgnoreCaseHashtable config);

        IgnoreCaseHashtable LoadConfig(string domainNumber, string instanceKey, string storeKey);

        /// <summary>
        /// RegisterContainer and UnregisterContainer take the same three keys; GetContainer returns
        /// a string given only the domain and server id.
        /// </summary>
        void RegisterContainer(string domainNumber, string serverId, string clientId);

        void UnregisterContainer(string domainNumber, string serverId, string clientId);

        string GetContainer(string domainNumber, string serverId);

        string GetServiceContainer(string domainNumber, string instanceKey, string serviceKey);

        void InstallService(string domainNumber, string serverId, string instanceKey, string serviceKey);

        void UninstallService(string domainNumber, string instanceKey, string serviceKey);

        IList<string> GetFiles(string domainNumber, string instanceKey, string absPath);

        IList<string> GetDirectory(string domainNumber, string instanceKey, string absPath, bool allLevel);

        bool IsExistsFile(string domainNumber, string instanceKey, string filePath);

        IgnoreCaseHashtable GetFileHead(string domainNumber, string instanceKey, string filePath);

        /// <summary>
        /// AppExpendLoader passes "appInfo.xml" as the path and wraps the result in a MemoryStream,
        /// so a null return makes that caller throw.
        /// </summary>
        byte[] LoadFileData(string domainNumber, string instanceKey, string filePath);

        void SaveFileData(string domainNumber, string instanceKey, string remoteFilePath, byte[] fileData);

        void DeleteFile(string domainNumber, string instanceKey, string remoteFilePath);

        void MoveFile(string domainNumber, string instanceKey, string sourceFileName, string destFileName);


    }
}
