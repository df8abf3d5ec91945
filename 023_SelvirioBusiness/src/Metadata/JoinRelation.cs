/*
 * Describes one join between two data sources in a query. It holds the two sources, the join
 * keyword placed between them, the lists of columns each side joins on, and a case-insensitive
 * property bag. The constructors fix the sources and the keyword, while the column lists and
 * properties are read-only references that callers fill in afterwards. Export and Import
 * round-trip all of this through a DataExchangeDocument using the same child element names. Import
 * uses the document's object cache, so a relation reached twice in one document resolves to one
 * instance.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Furious.Common;

namespace Selvirio.Business.Metadata
{
    /// <summary>
    /// 表示数据查询的连接关系信息
    /// </summary>
    [Serializable]
    public class JoinRelation : IJoinRelation, IDataExchange<JoinRelation>
    {
        #region # 变量
        /// <summary>
        /// Fallback keyword, used by the parameterless constructor and whenever GetCanUseJoinKey
        /// rejects a key.
        /// </summary>
        private const string defaultJoinKey = "LEFT JOIN";
        private ISource left;
        private ISource right;
        private string joinKey;
        /// <summary>
        /// Created once and never replaced; callers and Import add to these same lists through the
        /// getters.
        /// </summary>
        private readonly IList<IColumn> leftRelationColumns = new List<IColumn>();
        private readonly IList<IColumn> rightRelationColumns = new List<IColumn>();
        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();
        #endregion

        #region # 属性
        /// <summary>
        /// 数据源左端
        /// </summary>
        public ISource Left
        {
            get { return left; }
        }
        /// <summary>
        /// 数据源右端
        /// </summary>
        public ISource Right
        {
            get { return right; }
        }
        /// <summary>
        /// 左侧关系列集合
        /// </summary>
        public IList<IColumn> LeftRelationColumns
        {
            get { return leftRelationColumns; }
        }
        /// <summary>
        /// 右侧关系列集合
        /// </summary>
        public IList<IColumn> RightRelationColumns
        {
            get { return rightRelationColumns; }
        }
        /// <summary>
        /// 关系键(如: LeftJoin,RightJoin 等)
        /// </summary>
        public string JoinKey
        {
            get { return joinKey; }
        }
        /// <summary>
        /// 其它扩展信息
        /// </summary>
        public IgnoreCaseHashtable Properties
        {
            get { return properties; }
        }
        #endregion

        #region # 构造器
        /// <summary>
        /// 构造一个连接关系
        /// </summary>
        public JoinRelation() 
        {
            joinKey = defaultJoinKey; 
        }
        /// <summary>
        /// 构造一个连接关系
        /// </summary>
        /// <param name="left">关系的左端</param>
        /// <param name="right">关系的右端</param>
        public JoinRelation(ISource left, ISource right)
            : this(left, right, "LEFT JOIN") 
        {
        }
        /// <summary>
        /// 构造一个连接关系
        /// </summary>
        /// <param name="left">关系的左端</param>
        /// <param name="right">关系的右端</param>
        /// <param name="joinKey">关系键</param>
        public JoinRelation(ISource left, ISource right, string joinKey)
        {
            this.left = left;
            this.right = right;
            // An unknown or empty key silently falls back to LEFT JOIN rather than throwing.
            this.joinKey = GetCanUseJoinKey(joinKey);
        }
        #endregion

        #region # 方法
        /// <summary>
        /// Checks a join keyword against LEFT, RIGHT and INNER JOIN without regard to case, but
        /// returns it in the caller's casing. For example, "inner join" is accepted and kept in
        /// lowercase, while "FULL JOIN", null or "" all become LEFT JOIN.
        /// </summary>
        private string GetCanUseJoinKey(string checkKey)
        {
            if (string.IsNullOrEmpty(checkKey))
            {
                return defaultJoinKey;
            }
            List<string> ls = new List<string>() { defaultJoinKey, "RIGHT JOIN", "INNER JOIN" };
            if (!ls.Contains(checkKey.ToUpper()))
            {
                return defaultJoinKey;
            }
            return checkKey;
        }
        /// <summary>
        /// 获取对象的文本表示
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Uses the sources' own ToString; string.Format prints a null side as an empty string.
            return string.Format("{0} => {1}", Left, Right);
        }
        #endregion

        #region # 数据交换
        /// <summary>
        /// 将对象导出到 XML 节点
        /// </summary>
        /// <param name="xmlDoc">用于创建节点的上下文</param>
        /// <param name="exportNode">当前对象的根对象</param>
        public void Export(DataExchangeDocument xmlDoc, XmlNode exportNode)
        {
            xmlDoc.AppendChild(exportNode, "JoinKey").InnerText = JoinKey;
            xmlDoc.AppendObject(exportNode, "Properties", Properties);
            XmlNode leftNode = xmlDoc.AppendChild(exportNode, "Left");
            // These casts require Left and Right to be Source instances and each column to be a
            // Column; any other ISource or IColumn implementation throws InvalidCastException
            // here.
            xmlDoc.AppendObject(leftNode, (Source)Left);
            XmlNode rightNode = xmlDoc.AppendChild(exportNode, "Right");
            xmlDoc.AppendObject(rightNode, (Source)Right);
            XmlNode leftRelationNode = xmlDoc.AppendChild(exportNode, "LeftRelationColumns");
            foreach (IColumn item in LeftRelationColumns)
            {
                // Each column gets its own Item wrapper so Import can read the columns back one
                // per child node.
                XmlNode tmp = xmlDoc.AppendChild(leftRelationNode, "Item");
                xmlDoc.AppendObject(tmp, (Column)item);
            }
            XmlNode rightRelationNode = xmlDoc.AppendChild(exportNode, "RightRelationColumns");
            foreach (IColumn item in RightRelationColumns)
            {
                XmlNode tmp = xmlDoc.AppendChild(rightRelationNode, "Item");
                xmlDoc.AppendObject(tmp, (Column)item);
            }
        }
        /// <summary>
        /// 自 XML 节点导入数据
        /// </summary>
        /// <param name="xmlDoc">用于解析节点的上下文</param>
        /// <param name="importNode">当前对象的根对象</param>
        /// <returns>返回导入数据后的当前对象实例</returns>
        public JoinRelation Import(DataExchangeDocument xmlDoc, XmlNode importNode)
        {
            // If this node was already imported elsewhere in the document, the existing instance
            // is returned and this one is left unfilled.
            object conCache = xmlDoc.TryGetObjectionInCache(importNode);
            if (conCache != null) return (JoinRelation)conCache;
            int objId = xmlDoc.GetObjectId(importNode);
            if (objId == -1) return null;
            // Registering before reading the children lets nested references back to this relation
            // resolve to this instance rather than importing it again.
            xmlDoc.RegisterObject(objId, this);
            joinKey = xmlDoc.GetPropertyValue<string>(importNode.SelectSingleNode("JoinKey"));
            IgnoreCaseHashtable pTable = new IgnoreCaseHashtable().Import(xmlDoc, importNode.SelectSingleNode("Properties"));
            // Entries are copied into the existing table, so Properties keeps its identity.
            if (pTable != null)
            {
                foreach(KeyValuePair<string, object> item in pTable)
                {
                    Properties.Add(item.Key, item.Value);
                }
            }
            left = new Source().Import(xmlDoc, importNode.SelectSingleNode("Left"));
            right = new Source().Import(xmlDoc, importNode.SelectSingleNode("Right"));
            // The column lists are appended to, not cleared, so Import expects a freshly
            // constructed instance; an absent list element leaves that side empty.
            XmlNode leftNode = importNode.SelectSingleNode("LeftRelationColumns");
            if (leftNode != null)
            {
                foreach (XmlNode node in leftNode.ChildNodes)
                {
                    LeftRelationColumns.Add(new Column().Import(xmlDoc, node));
                }
            }
            XmlNode rightNode = importNode.SelectSingleNode("RightRelationColumns");
            if (rightNode != null)
            {
                foreach (XmlNode node in rightNode.ChildNodes)
                {
                    RightRelationColumns.Add(new Column().Import(xmlDoc, node));
                }
            }
            return this;
        }
        #endregion
    }
}
