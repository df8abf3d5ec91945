// Stand-in for the LabelCloud server's storage: one data folder holding the SQLite database LabelCloud.db3
// (domains, users, app instances, domain tokens, registered containers, the documents of the document store and
// the domain's function and label tables, through 013's DbAccess over the System.Data.SQLite stand-in). The app
// instances' files are kept where 023's label controllers read them through the registered IFileServices (023
// WinFileServices, rooted at the program folder): Domains/<domain number>/Plugins/<instance key>/<version>/.
using System;
using System.IO;
using Newtonsoft.Json;
using Selvirio.Common;
using Selvirio.Data;

namespace LabelCloud.Server
{
    public class ServerData
    {
        public ServerData(string folder)
        {
            Folder = Path.GetFullPath(folder);
            Directory.CreateDirectory(Folder);
            Db = new SingleDbAccess("Data Source=" + Path.Combine(Folder, "LabelCloud.db3") + ";BinaryGUID=False;",
                new DbAccess(new SqliteDbFactory()));
            Db.ExecuteNonQuery(File.ReadAllText(Path.Combine(Global.CurrentDirectory, "Schema", "LabelCloudServer.sqlite.sql")));
            // The domain's function and label tables (023's schema) live in the same database, which the settings
            // (configs/GlobalSettings.properties) name as |DataDirectory|/LabelCloud.db3.
            Db.ExecuteNonQuery(File.ReadAllText(Path.Combine(Global.CurrentDirectory, "Schema", "LabelCloud.sqlite.sql")));
            AppDomain.CurrentDomain.SetData("DataDirectory", Folder);
        }

        public string Folder { get; }

        public ISingleDbAccess Db { get; }

        /// <summary>A file of one app instance (paths as the callers write them, relative to the instance), in the
        /// folder of the instance's version (t_appinstances.FVersion) under the file service's root.</summary>
        public string InstanceFile(string domainNumber, string instanceKey, string path)
        {
            var version = Db.ExecuteScalar("select FVersion from t_appinstances where FDomainNumber = @domain and FInstanceKey = @instance",
                new IgnoreCaseHashtable { { "@domain", domainNumber }, { "@instance", instanceKey } }) as string;
            return Path.Combine(Global.CurrentDirectory, "Domains", domainNumber, "Plugins", instanceKey, version ?? string.Empty,
                (path ?? string.Empty).TrimStart('/', '\\'));
        }

        /// <summary>Settings kept as a JSON file (empty when the file is missing).</summary>
        public static IgnoreCaseHashtable LoadJson(string file)
        {
            return File.Exists(file) ? FromJson(File.ReadAllText(file)) : new IgnoreCaseHashtable();
        }

        public static void SaveJson(string file, IgnoreCaseHashtable value)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, ToJson(value));
        }

        public static string ToJson(IgnoreCaseHashtable value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static IgnoreCaseHashtable FromJson(string json)
        {
            var result = new IgnoreCaseHashtable();
            foreach (var item in JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, object>>(json))
                result[item.Key] = item.Value is Newtonsoft.Json.Linq.JToken token ? token.ToString() : item.Value;
            return result;
        }
    }
}
