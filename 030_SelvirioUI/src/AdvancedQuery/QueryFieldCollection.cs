/*
 * List of query fields whose names are unique, ignoring case. Add rejects duplicates, and the
 * string indexer and ContainsKey do linear case-insensitive searches under a lock on the
 * collection.
 */
using System;
using System.Collections.Generic;
namespace Selvirio.UI.AdvancedQuery
{
	/// <summary>
	/// 查询期间的简单字段的集合
	/// </summary>
	[Serializable]
	public class QueryFieldCollection:List<QueryField>
	{
		#region public methods
        /// <summary>
        /// Hides List.Add, so the check applies only through a QueryFieldCollection reference;
        /// calls through List&lt;QueryField&gt; skip it. Adding "age" after "Age" throws
        /// ArgumentException carrying the existing name.
        /// </summary>
        public new void Add(QueryField queryField)
		{
			lock(this)
			{
				foreach(QueryField f in this)
				{
					if(string.Equals(queryField.FieldName,f.FieldName,StringComparison.CurrentCultureIgnoreCase) == true)
						throw new ArgumentException(f.FieldName);
				}
                base.Add(queryField);
			}
		}

		/// <summary>
		/// 获取指定字段名称的字段对象
		/// </summary>
		public QueryField this[string fieldName]
		{
			get
			{
				lock(this)
				{
					foreach(QueryField f in this)
					{
						if(string.Equals(fieldName,f.FieldName,StringComparison.CurrentCultureIgnoreCase) == true)
							return f;
					}
					// Returns null rather than throwing when no name matches.
					return null;
				}
			}
		}

		/// <summary>
		/// 检查指定字段名称的字段对象是否存在
		/// </summary>
		public bool ContainsKey(string fieldName)
		{
			lock(this)
			{
				foreach(QueryField f in this)
				{
					if(string.Equals(fieldName,f.FieldName,StringComparison.CurrentCultureIgnoreCase) == true)
						return true;
				}
				return false;
			}
		}
		#endregion
	}
}
