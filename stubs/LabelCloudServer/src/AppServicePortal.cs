// Stand-in for the LabelCloud server's app-instance portal (IAppServicePortal): the instance's files where the
// file service keeps them (ServerData.InstanceFile: Domains/<domain>/Plugins/<instance key>/<version>/ under the
// program folder), its settings as JSON files there (configs/<store key>.json),
// the domain containers (t_containers: which hub client runs the container of a server mark) and the services
// placed on them (documents {ServerId, AppInstanceKey, ServiceKey} of the domain's ContainerServicesCache,
// which 003's ContainerControl reads). A registering container gets every appService of the domain's active app
// instances (appInfo.xml appInfo/domainContainer/appService) that no server runs yet.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using LabelCloud.Business.AppPlugs;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Data;
using log4net;

namespace LabelCloud.Server
{
    public class AppServicePortal : IAppServicePortal
    {
        private const string ContainerServicesCache = "ContainerServicesCache";
        private readonly ServerData data;
        private readonly MongoAccessBase store;
        private readonly ILog logger = LogManager.GetLogger(typeof(AppServicePortal));

        public AppServicePortal(ServerData data, MongoAccessBase store)
        {
            this.data = data;
            this.store = store;
        }

        public void RegisterContainer(string domainNumber, string serverId, string clientId)
        {
            data.Db.ExecuteNonQuery("insert or replace into t_containers (FDomainNumber, FServerId, FClientId) values (@domain, @server, @client)",
                new IgnoreCaseHashtable { { "@domain", domainNumber }, { "@server", serverId }, { "@client", clientId } });
            logger.InfoFormat("企业域 {0} 的容器已登记: 服务器 {1}, 客户端 {2}", domainNumber, serverId, clientId);
            var instances = data.Db.ExecuteDbRecords("select FInstanceKey from t_appinstances where FDomainNumber = @domain and FIsActive <> 0",
                new IgnoreCaseHashtable { { "@domain", domainNumber } });
            foreach (var instanceKey in instances.Select(i => i.GetString("FInstanceKey")))
            {
                var appInfo = data.InstanceFile(domainNumber, instanceKey, "appInfo.xml");
                if (!File.Exists(appInfo))
                    continue;
                var document = new XmlDocument { XmlResolver = null };
                document.Load(appInfo);
                foreach (XmlElement service in document.SelectNodes("appInfo/domainContainer/appService"))
                    if (GetServiceServer(domainNumber, instanceKey, service.GetAttribute("key")) == null)
                        InstallService(domainNumber, serverId, instanceKey, service.GetAttribute("key"));
            }
        }

        public void UnregisterContainer(string domainNumber, string serverId, string clientId)
        {
            logger.InfoFormat("企业域 {0} 的容器已注销: 服务器 {1}, 客户端 {2}", domainNumber, serverId, clientId);
            data.Db.ExecuteNonQuery("delete from t_containers where FDomainNumber = @domain and FServerId = @server and FClientId = @client",
                new IgnoreCaseHashtable { { "@domain", domainNumber }, { "@server", serverId }, { "@client", clientId } });
        }

        /// <summary>The hub client id of the domain's container on that server.</summary>
        public string GetContainer(string domainNumber, string serverId)
        {
            var clientId = data.Db.ExecuteScalar("select FClientId from t_containers where FDomainNumber = @domain and FServerId = @server",
                new IgnoreCaseHashtable { { "@domain", domainNumber }, { "@server", serverId } }) as string;
            return clientId ?? throw new SelvirioException("企业域 " + domainNumber + " 在服务器 " + serverId + " 上没有运行的容器");
        }

        private string GetServiceServer(string domainNumber, string instanceKey, string serviceKey)
        {
            return store.GetDocument(domainNumber, ContainerServicesCache,
                new IgnoreCaseHashtable { { "AppInstanceKey", instanceKey }, { "ServiceKey", serviceKey } })?.GetString("ServerId");
        }

        public string GetServiceContainer(string domainNumber, string instanceKey, string serviceKey)
        {
            var serverId = GetServiceServer(domainNumber, instanceKey, serviceKey);
            return serverId == null ? throw new SelvirioException("服务 " + serviceKey + " 未安装") : GetContainer(domainNumber, serverId);
        }

        public void InstallService(string domainNumber, string serverId, string instanceKey, string serviceKey)
        {
            store.SaveDocument(domainNumber, ContainerServicesCache, new IgnoreCaseHashtable
            {
                { "_id", instanceKey + "/" + serviceKey }, { "ServerId", serverId }, { "AppInstanceKey", instanceKey }, { "ServiceKey", serviceKey }
            });
        }

        private string ConfigFile(string domainNumber, string instanceKey, string storeKey)
        {
            return data.InstanceFile(domainNumber, instanceKey, "configs/" + storeKey + ".json");
        }

        public IgnoreCaseHashtable LoadConfig(string domainNumber, string instanceKey, string storeKey)
        {
            return ServerData.LoadJson(ConfigFile(domainNumber, instanceKey, storeKey));
        }

        public void SaveConfig(string domainNumber, string instanceKey, string storeKey, IgnoreCaseHashtable config)
        {
            ServerData.SaveJson(ConfigFile(domainNumber, instanceKey, storeKey), config);
        }

        public byte[] LoadFileData(string domainNumber, string instanceKey, string filePath)
        {
            var file = data.InstanceFile(domainNumber, instanceKey, filePath);
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        public void SaveFileData(string domainNumber, string instanceKey, string remoteFilePath, byte[] fileData)
        {
            var file = data.InstanceFile(domainNumber, instanceKey, remoteFilePath);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, fileData);
        }

        public IList<string> GetFiles(string domainNumber, string instanceKey, string absPath)
        {
            var dir = data.InstanceFile(domainNumber, instanceKey, absPath);
            return Directory.Exists(dir) ? Directory.GetFiles(dir).Select(Path.GetFileName).ToList() : new List<string>();
        }

        public IList<string> GetDirectory(string domainNumber, string instanceKey, string absPath, bool allLevel)
        {
            var dir = data.InstanceFile(domainNumber, instanceKey, absPath);
            if (!Directory.Exists(dir))
                return new List<string>();
            return Directory.GetDirectories(dir, "*", allLevel ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
                .Select(d => d.Substring(dir.TrimEnd('/').Length + 1).Replace('\\', '/')).ToList();
        }

        public IgnoreCaseHashtable GetFileHead(string domainNumber, string instanceKey, string filePath)
        {
            var file = data.InstanceFile(domainNumber, instanceKey, filePath);
            return new IgnoreCaseHashtable
            {
                { "hashCode", Global.ByteArrayToHexString(Selvirio.Business.AutoUpdate.GetFileSignCode(file)) },
                { "length", new FileInfo(file).Length }
            };
        }

        public string GetFunctionalExConfig(string domainNumber, string functionalKey) { throw new NotSupportedException(); }
        public void UninstallService(string domainNumber, string instanceKey, string serviceKey) { throw new NotSupportedException(); }
        public bool IsExistsFile(string domainNumber, string instanceKey, string filePath) { throw new NotSupportedException(); }
        public void DeleteFile(string domainNumber, string instanceKey, string remoteFilePath) { throw new NotSupportedException(); }
        public void MoveFile(string domainNumber, string instanceKey, string sourceFileName, string destFileName) { throw new NotSupportedException(); }
    }
}
