/*
 * Holds the inheritance condition for a bill: two Guids pick the source and the column that
 * returns choices, and a name-to-ColumnInfo map goes with them. Binary serialization is custom.
 * GetObjectData writes the map and both Guids under fixed keys, and the serialization constructor
 * reads them back under the same keys and refills the map.
 */
using System;
using System.Collections.Generic;
using Furious.Common;
using AsGoodAsItGets.System.Runtime.Serialization;

namespace Selvirio.Business.Terminals
{
    /// <summary>
    /// 继承的条件.
    /// </summary>
    [Serializable]
    public class QueryInfo : IDataExchange<QueryInfo>, ISerializable
    {
        /// <summary>
        /// Readonly and exposed only through Mappings, so callers change its contents but never
        /// replace it; the serialization constructor fills it after this initializer has run.
        /// </summary>
        private readonly IgnoreCaseDictionary<ColumnInfo> mappings = new IgnoreCaseDictionary<ColumnInfo>();

        /// <summary>
        /// 用于查询提供源的列
        /// </summary>
        public Guid SourceId { get; set; }

        /// <summary>
        /// 用于查询返回可选项的列
        /// </summary>
        public Guid ColumnId { get; set; }

        public IgnoreCaseDictionary<ColumnInfo> Mappings
        {
            get { return mappings; }
        }

        #region ISerializable 成员

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The map is written as a plain Dictionary copy; the keys "1" to "3" must stay in step
            // with the reading constructor below.
            info.AddValue("1", new Dictionary<string, ColumnInfo>(mappings));
            info.AddValue("2", SourceId);
            info.AddValue("3", ColumnId);
        }

        #endregion

        public QueryInfo(SerializationInfo info, StreamingContext context)
        {
            Dictionary<string, ColumnInfo> columns = (Dictionary<string, ColumnInfo>)info.GetValue("1", typeof(Dictionary<string, ColumnInfo>));
            foreach (KeyValuePair<string, ColumnInfo> pair in columns)
            {
                mappings.Add(pair.Key, pair.Value);
            }

            SourceId = (Guid)info.GetValue("2", typeof(Guid));
            ColumnId = (Guid)info.GetValue("3", typeof(Guid));
        }

        public QueryInfo()
        {
        }

        #region IDataExchange<QueryInfo> 成员

        public void Export(DataExchangeDocument xmlDoc, System.Xml.XmlNode exportNode)
        {
            throw new System.NotSupportedException();
        }

        public QueryInfo Import(DataExchangeDocument xmlDoc, System.Xml.XmlNode importNode)
        {
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
