/*
 * Keeps system parameters in an XML file in the application base directory, grouped under a Global
 * element or under Functional elements keyed by FunctionalKey; each parameter is a Config element
 * keyed by Key. Every get or save first calls ReLoadConfig, which reparses the file only when its
 * last write time differs from the one recorded after the previous load or save. Find then locates
 * the Config element, creating it on save, and resolves its StoreType (possibly a short Maps name)
 * to a type name. That type is created by reflection and reads or writes the element's content. A
 * save writes into a clone that replaces the original, then saves the file and records its write
 * time so the manager's own write does not trigger a reload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Furious.Common;
using Furious.Authentication;
using Furious.Data;
using log4net;
using Selvirio.Business.Metadata;
using Selvirio.Business.Properties;

namespace Selvirio.Business.SystemParameter
{
    /// <summary>
    /// 系统参数管理器.
    /// <remarks>
    /// 使用配置文件存储系统参数配置的管理器.
    /// </remarks>
    /// </summary>
    public class SystemParameterManager : ISystemParameterManager
    {
        #region class MapInfo
        /// <summary>
        /// 映射信息集合.
        /// </summary>
        private class MapInfo
        {
            /// <summary>
            /// Inner text of the Map element; StoreType and UIType attributes may hold this short
            /// name instead of a full type name.
            /// </summary>
            public string MapName;
            public Type DataType;
            /// <summary>
            /// Left null when the Map has no DefaultStoreType attribute, which hides the map from
            /// store-type lookups; UiType works the same way for UI lookups.
            /// </summary>
            public Type StoreType;
            public Type UiType;
        }
        #endregion
        
        /// <summary>
        /// 默认的配置文件名.
        /// </summary>
        private const string DefaultConfigName = "SystemParameters.config";

        /// <summary>
        /// The single in-memory copy of the file, replaced in place by each reload and saved back
        /// after changes.
        /// </summary>
        private readonly XmlDocument _document = new XmlDocument();
        private readonly List<MapInfo> mapInfos = new List<MapInfo>();
        private readonly ILog logger = LogManager.GetLogger(typeof(BarcodeService));

        private readonly string _configFileName;
        private string _savePath;
        /// <summary>
        /// Cached lookups of the Global and Functionals elements. ReLoadConfig clears them because
        /// they belong to the previously loaded content.
        /// </summary>
        protected XmlNode globalNode;
        protected XmlNode functionalsNode;

        public SystemParameterManager()
            : this(DefaultConfigName)
        {
        }

        public SystemParameterManager(string configFileName)
        {
            _configFileName = configFileName;
            // The data access used for functional descriptions is resolved once, here, from the
            // global container.
            melnomexDbAccess = Global.Instance.ContainerAdapter.Resolve<ISingleDbAccess>();
        }

        private static string CurrentDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// 载入映射信息.
        /// </summary>
        private void LoadMaps()
        {
            // Maps are rebuilt from scratch on every reload, so entries removed from the file
            // disappear.
            mapInfos.Clear();

            const string maps = "/Setting/Maps/Map";
            XmlNodeList nodeList = _document.SelectNodes(maps);
            if (nodeList==null)
            {
                return;
            }
            foreach (XmlNode node in nodeList)
            {
                MapInfo info = new MapInfo();
                if (node.NodeType==XmlNodeType.Element)
                {
                    XmlElement element = (XmlElement) node;
                    info.MapName = element.InnerText;
                    // Every Map element needs a DataType attribute, or this line throws. A name
                    // Type.GetType cannot resolve leaves DataType null, so that map never matches
                    // a value type.
                    info.DataType = Type.GetType(element.Attributes["DataType"].Value);
                    if (element.Attributes["DefaultStoreType"] != null)
                    {
                        info.StoreType = Type.GetType(element.Attributes["DefaultStoreType"].Value);
                    }
                    if (element.Attributes["DefaultUIType"] != null)
                    {
                        info.UiType = Type.GetType(element.Attributes["DefaultUIType"].Value);
                    }
                    mapInfos.Add(info);
                }
            }
        }

        protected void ReLoadConfig()
        {
            lock (this)
            {
                // A missing file is replaced by the default skeleton before loading, so the first
                // call on a new install creates it.
                if (!File.Exists(SavePath))
                {
                    InitEmptyConfigFile(SavePath);
                }
                try
                {
                    DateTime t = File.GetLastWriteTime(SavePath);
                    // lastUpdateTime starts as default(DateTime), so the first call always loads.
                    // Later calls skip the parse while the file is unchanged.
                    if (t.Equals(lastUpdateTime))
                    {
                        return;
                    }
                    _document.Load(SavePath);
                    globalNode = null;
                    functionalsNode = null;
                    LoadMaps();
                    // Read again after loading, so the recorded time is the one the next
                    // comparison will see.
                    lastUpdateTime = File.GetLastWriteTime(SavePath);

                    logger.Debug(String.Format("重新加载配置文件:{0} 在 {1}", Path.GetFileName(SavePath), lastUpdateTime));
                }
                catch
                {
                    // Any failure in this block, not only malformed XML, is logged and rethrown
                    // with this same message.
                    logger.Error(string.Format("{0} Invalid XML", SavePath));
                    throw new Exception(string.Format("{0} Invalid XML", SavePath));
                }
            }

        }

        /// <summary>
        /// The skeleton holds seven Maps, for string, bool, int, float, double, DateTime and
        /// IgnoreCaseHashtable, each naming its default store. It also holds empty Global and
        /// Functionals sections.
        /// </summary>
        private void InitEmptyConfigFile(string fullPath)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(@"<?xml version=""1.0"" encoding=""utf-8""?>");
            sb.AppendLine(@"<Setting>");
            sb.AppendLine(@"	<Maps>");
            sb.AppendLine(
                @"		<Map DataType=""System.String, mscorlib"" DefaultStoreType=""Selvirio.Business.SystemParameter.PrimitiveSystemParameterStore`1[[System.String, mscorlib]]"" DefaultUIType="""">String</Map>");
            sb.AppendLine(
                @"		<Map DataType=""System.Boolean, mscorlib"" DefaultStoreType=""Selvirio.Business.SystemParameter.PrimitiveSystemParameterStore`1[[System.Boolean, mscorlib]]"" DefaultUIType="""">Bool</Map>");
            sb.AppendLine(
                @"		<Map DataType=""System.Int32, mscorlib"" DefaultStoreType=""Selvirio.Business.SystemParameter.PrimitiveSystemParameterStore`1[[System.Int32, mscorlib]]"" DefaultUIType="""">Int</Map>");
            sb.AppendLine(
                @"		<Map DataType=""System.Single, mscorlib"" DefaultStoreType=""Selvirio.Business.SystemParameter.PrimitiveSystemParameterStore`1[[System.Single, mscorlib]]"" DefaultUIType="""">Float</Map>");
            sb.AppendLine(
                @"		<Map DataType=""System.Double, mscorlib"" DefaultStoreType=""Selvirio.Business.SystemParameter.PrimitiveSystemParameterStore`1[[System.Double, mscorlib]]"" DefaultUIType="""">Double</Map>");
            sb.AppendLine(
                @"		<Map DataType=""System.DateTime, mscorlib"" DefaultStoreType=""Selvirio.Business.SystemParameter.PrimitiveSystemParameterStore`1[[System.DateTime, mscorlib]]"" DefaultUIType="""">DateTime</Map>");
            sb.AppendLine(
                @"		<Map DataType=""Furious.Common.IgnoreCaseHashtable, Furious.Core"" DefaultStoreType=""Selvirio.Business.SystemParameter.IgHashtableSystemParameterStore, Selvirio.Business"" DefaultUIType="""">Hashtable</Map>");
            sb.AppendLine(@"	</Maps>");
            sb.AppendLine(@"	<Global>");
            sb.AppendLine(@"	</Global>");
            sb.AppendLine(@"	<Functionals>");
            sb.AppendLine(@"	</Functionals>");
            sb.AppendLine(@"</Setting>");
            File.WriteAllText(fullPath, sb.ToString());
        }

        protected string SavePath
        {
            get
            {
                // Computed once from the base directory and the configured file name, then reused.
                if (string.IsNullOrEmpty(_savePath))
                {
                    // 缓存.
                    _savePath = Path.Combine(CurrentDirectory(), _configFileName);
                    logger.Debug(_savePath);
                }
                return _savePath;
            }
        }

        protected XmlNode GlobalNode {get
        {
            // Fetched on first use after each reload; stays null if the file lacks the element.
            return globalNode??(globalNode= _document.SelectSingleNode("/Setting/Global"));
        }}

        protected XmlNode FunctionalsNode
        {
            get
            {
                return functionalsNode ?? (functionalsNode = _document.SelectSingleNode("/Setting/Functionals"));
            }
        }

        /// <summary>
        /// Returns false, with empty type names, when the Config element does not exist and
        /// creation is not forced. A missing Functional element is created and saved even on reads,
        /// so GetSystemConfig can write the file.
        /// </summary>
        private bool Find(string functionalKey, string configNumber, object configValue,bool forceCreateNode,
                          out XmlNode node, out string storeType, out string uiType)
        {
            string path;
            XmlElement functionalNode = null;
            XmlElement configNode;

            if (string.IsNullOrEmpty(functionalKey))
            {
                path = "/Setting/Global";
            }
            else
            {
                lock (this)
                {
                    // The keys are placed into the XPath text as given, so they match attribute
                    // values exactly, case included.
                    path = string.Format("/Setting/Functionals/Functional[@FunctionalKey='{0}']", functionalKey);
                    functionalNode = _document.SelectSingleNode(path) as XmlElement;
                    if (functionalNode == null)
                    {
                        functionalNode = _document.CreateElement("Functional");
                        functionalNode.Attributes.Append(_document.CreateAttribute("FunctionalKey"));
                        functionalNode.Attributes["FunctionalKey"].Value = functionalKey;
                        FunctionalsNode.AppendChild(functionalNode);
                        _document.Save(SavePath);
                        // Recording the new write time keeps the next ReLoadConfig from reparsing
                        // the file just saved.
                        lastUpdateTime = File.GetLastWriteTime(SavePath);
                    }
                }

            }
            path += string.Format("/Config[@Key='{0}']", configNumber);

            configNode = _document.SelectSingleNode(path) as XmlElement;
            if (configNode == null)
            {
                if (forceCreateNode)
                {
                    configNode = _document.CreateElement("Config");
                    configNode.Attributes.Append(_document.CreateAttribute("Key"));
                    configNode.Attributes.Append(_document.CreateAttribute("StoreType"));
                    configNode.Attributes.Append(_document.CreateAttribute("UIType"));
                    configNode.Attributes["Key"].Value = configNumber;
                    // A new Config gets the map name or type name derived from the value's runtime
                    // type, or from string when the value is null. With the default maps, an int
                    // value gets StoreType "Int".
                    configNode.Attributes["StoreType"].Value = GetDefaultStoreType(configValue != null ? configValue.GetType() : typeof(string));
                    configNode.Attributes["UIType"].Value = GetDefaultUIType(configValue != null ? configValue.GetType() : typeof(string));

                    if (!string.IsNullOrEmpty(functionalKey))
                    {
                        if (functionalNode == null)
                        {
                            throw new Exception(string.Format("没有找到关于{0}的配置节!!", functionalKey));
                        }
                        functionalNode.AppendChild(configNode);
                    }
                    else
                    {
                        GlobalNode.AppendChild(configNode);
                    }
                    // Saved at once, so the created element stays in the file even if the store's
                    // write later fails.
                    _document.Save(SavePath);
                }
            }
            if (configNode == null)
            {
                node = null;
                storeType = "";
                uiType = "";
                return false;
            }
            node = configNode;
            // Both names may be map names and are expanded to assembly-qualified names here; a
            // missing StoreType attribute throws.
            storeType = GetMapStoreType(configNode.Attributes["StoreType"].Value);
            uiType = GetMapUIType(configNode.Attributes["UIType"].Value);

            return true;
        }

        /// <summary>
        /// 获取值类型对应的默认用户界面类型.
        /// 程序集限定名中的版本信息会被去除, 例如
        ///  "NHibernate.Type.DoubleType, NHibernate, Version=2.0.0.4000, Culture=neutral, PublicKeyToken=aa95f207798dfdb4"
        /// 转为
        /// "NHibernate.Type.DoubleType, NHibernate"
        /// </summary>
        /// <param name="valueType">值类型.</param>
        /// <returns>映射名或去除版本信息的类型名.</returns>
        private string GetDefaultUIType(Type valueType)
        {
            string s = "";
            // The first map whose DataType is exactly the value's type and that names a UI type
            // wins. With none, the result is the empty string.
            foreach (MapInfo mapInfo in mapInfos)
            {
                if (mapInfo.DataType==valueType && mapInfo.UiType!=null)
                {
                    return mapInfo.MapName;
                }
            }

            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(", Version[^\\]]*[PublicKeyToken]?=[a-zA-Z0-9]*");
            var matches = reg.Matches(s);
            foreach (System.Text.RegularExpressions.Match match in matches)
            {
                s = s.Replace(match.Value, "");
            }
            return s;
        }

        /// <summary>
        /// 获取值类型对应的默认存储类型.
        /// 程序集限定名中的版本信息会被去除, 例如
        ///  "NHibernate.Type.DoubleType, NHibernate, Version=2.0.0.4000, Culture=neutral, PublicKeyToken=aa95f207798dfdb4"
        /// 转为
        /// "NHibernate.Type.DoubleType, NHibernate"
        /// </summary>
        /// <param name="valueType">值类型.</param>
        /// <returns>映射名或去除版本信息的类型名.</returns>
        private string GetDefaultStoreType(Type valueType)
        {
            string s = string.Empty;

            // The first map whose DataType is exactly the value's type and that names a store
            // wins, returning its short name rather than a type name.
            foreach (MapInfo mapInfo in mapInfos)
            {
                if (mapInfo.DataType==valueType && mapInfo.StoreType!=null)
                {
                    return mapInfo.MapName;
                }
            }

            // 基本数据类型.
            if (string.IsNullOrEmpty(s))
            {
                // Without a map, the generic primitive store closed over the value's type is used.
                // A long value, for example, gets PrimitiveSystemParameterStore`1 over Int64, and
                // the pattern below removes version, culture and token from both assembly names.
                Type primitiveStoreType = typeof (PrimitiveSystemParameterStore<>);
                Type objType = primitiveStoreType.MakeGenericType(valueType);
                s = objType.AssemblyQualifiedName;
            }
            Regex reg = new Regex(", Version[^\\]]*[PublicKeyToken]?=[a-zA-Z0-9]*");
            var matches = reg.Matches(s);
            foreach (Match match in matches)
            {
                s = s.Replace(match.Value, "");
            }
            return s;
        }

        /// <summary>
        /// 获取映射的存储类型.
        /// <remarks>
        /// 映射是指将简短的名称映射成全限定名名的过程,它主要是用于优化配置文件中字符的数量
        /// 如果当前域中并不存在storeTypeName对应的映射,那么函数会返回输入的storeTypeName.
        /// 否则将返回storeTypeName对应的映射的存储类型.
        /// </remarks>
        /// </summary>
        /// <param name="storeTypeName">目标存储类型名称或映射名.</param>
        /// <returns>映射的存储类型.</returns>
        protected virtual string GetMapStoreType(string storeTypeName)
        {
            // Map names compare without case, so "int" and "Int" both expand; the expansion is the
            // full assembly-qualified name, version included.
            foreach (MapInfo mapInfo in mapInfos)
            {
                if (mapInfo.MapName.Equals(storeTypeName,StringComparison.InvariantCultureIgnoreCase) && mapInfo.StoreType!=null)
                {
                    return mapInfo.StoreType.AssemblyQualifiedName;
                }
            }
            // Unmapped names are taken to be type names already and pass through unchanged.
            return storeTypeName;
        }

        /// <summary>
        /// 获取映射的用户界面类型.
        /// <remarks>
        /// 映射是指将简短的名称映射成全限定名名的过程,它主要是用于优化配置文件中字符的数量
        /// 如果当前域中并不存在uiType对应的映射,那么函数会返回输入的uiType.
        /// 否则将返回uiType对应的映射的用户界面类型.
        /// </remarks>
        /// </summary>
        /// <param name="uiType">目标界面类型名称或映射名.</param>
        /// <returns>映射的用户界面类型.</returns>
        protected virtual string GetMapUIType(string uiType)
        {
            foreach (MapInfo mapInfo in mapInfos)
            {
                if (mapInfo.MapName.Equals(uiType,StringComparison.InvariantCultureIgnoreCase) && mapInfo.UiType!=null)
                {
                    return mapInfo.UiType.AssemblyQualifiedName;
                }
            }
            return uiType;
        }

        private DateTime lastUpdateTime;
        /// <summary>
        /// Used only by SaveSystemConfig to look up a functional's description.
        /// </summary>
        private ISingleDbAccess melnomexDbAccess;

        #region ISystemParameterManager 成员

        /// <summary>
        /// 获取系统参数.
        /// </summary>
        /// <param name="functionalKey">操作键.</param>
        /// <param name="configNumber">配置编号.</param>
        /// <returns>所获取的系统参数的值.</returns>
        [SessionInspect]
        public virtual object GetSystemConfig(string functionalKey, string configNumber)
        {
            // Reloading first means edits made to the file by hand or by another process are seen
            // on the next call.
            ReLoadConfig();
            XmlNode node;
            string storeType;
            string uiType;
            // Reading never creates a Config element; a missing one returns null rather than
            // throwing.
            if (!Find(functionalKey, configNumber, null,false, out node, out storeType, out uiType))
            {
                return null;
            }

            logger.DebugFormat("获取系统参数信息 ({0})->({1})", functionalKey, configNumber);

            Type simpleStoreType = Type.GetType(storeType);
            // The store is created through its parameterless constructor. A failure creating it or
            // reading the node is rethrown with the functional key, config number, store type and
            // original message.
            try
            {
                ISystemParameterStore simpleStore = (ISystemParameterStore)Activator.CreateInstance(simpleStoreType);
                return simpleStore.ReadConfig(node);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format(MsgResources.SystemParameterManager_GetConfigConvertError, functionalKey, configNumber, simpleStoreType.FullName, ex.Message));
            }
        }

        
        
        /// <summary>
        /// 设置系统参数.
        /// </summary>
        /// <param name="functionalKey">操作键.</param>
        /// <param name="configNumber">配置编号.</param>
        /// <param name="configValue">需要设置的系统参数的值.</param>
        [SessionInspect]
        public virtual void SaveSystemConfig(string functionalKey, string configNumber, object configValue)
        {
            ReLoadConfig();
            XmlNode node;
            string storeType;
            string uiType;
            // Saving forces creation of the Config element, with a store chosen from the value's
            // type, before the value is written.
            if (!Find(functionalKey, configNumber,configValue, true, out node, out storeType, out uiType))
            {
                return;
            }

            logger.DebugFormat("保存系统参数信息 ({0})->({1})", functionalKey, configNumber);

            Type simpleStoreType = Type.GetType(storeType);
            // Unlike reads, failures creating the store here propagate unwrapped.
            ISystemParameterStore simpleStore = (ISystemParameterStore)Activator.CreateInstance(simpleStoreType);

            // The store writes into a deep copy. If WriteConfig throws, the document keeps the old
            // element, and only what Find created has been saved.
            XmlNode cloneNode = node.CloneNode(true);
            XmlNode parentNode = node.ParentNode;
            
            simpleStore.WriteConfig(cloneNode, configValue);

            // 针对功能节点的配置 描述的添加
            if (!string.IsNullOrEmpty(functionalKey))
            {
                // Looks up the functional's row by FKey. When the row is found and the Functional
                // element has no Description yet, its localized name is added; an existing
                // Description is never refreshed.
                IgnoreCaseHashtable param = new IgnoreCaseHashtable();
                param["@FKey"] = functionalKey;
                IgnoreCaseHashtable functionNode =
                    melnomexDbAccess.
                    ExecuteDbRecord("select * from T_Functional where FKey = @FKey",
                                    param);
                if (functionNode != null && functionNode.Count > 0 && parentNode.Attributes["Description"] == null)
                {
                    XmlAttribute attribute = _document.CreateAttribute("Description");
                    Helper helper = new Helper();
                    attribute.Value = helper.GetLocalName(functionNode);
                    parentNode.Attributes.Append(attribute);
                }
            }

            // The copy is swapped in only after every earlier step has succeeded.
            parentNode.ReplaceChild(cloneNode, node);
            // Saving and recording the write time under the lock keeps ReLoadConfig from treating
            // this save as an outside change.
            lock (this)
            {
                _document.Save(SavePath);
                lastUpdateTime = File.GetLastWriteTime(SavePath);
            }
        }
        #endregion
    }
}
