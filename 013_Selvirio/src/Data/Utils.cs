/*
 * Translates a MongoDB-style filter held in an IgnoreCaseHashtable into a parameterized SQL where
 * clause. BsonFilterToWhere joins one fragment per top-level key with " and ". BsonItemToWhereItem
 * turns a nested table into a parenthesized group of operator terms. Each handler in
 * BsonFilterConverts writes one fragment and adds its value to the shared Params table under a
 * unique @name. Field names pass through ConverItemName, which checks them against a word-and-dot
 * pattern and can map them to real column names.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using Selvirio.Common;

namespace Selvirio.Data
{
    public static partial class Utils
    {
        /// <summary>
        /// Letters, digits, underscore and dot only; the pattern also matches an empty name.
        /// </summary>
        private static readonly Regex SafeFieldName = new Regex(@"^[\w\.]*$");

        /// <summary>
        /// Operator keys are matched without regard to case; a key found here, at the top level or
        /// inside a nested table, is sent to its handler, and any other key becomes an equality
        /// term.
        /// </summary>
        private static readonly IgnoreCaseDictionary<BsonFilterConvertHandler> BsonFilterConverts =
            new IgnoreCaseDictionary<BsonFilterConvertHandler> {
                                                                   { "$ne", NeHandler },
                                                                   { "$or", OrHandler },
                                                                   { "$not", NotHandler },
                                                                   { "$in", InHandler },
                                                                   { "$nin", NinHandler },
                                                                   { "$lt", LtHandler },
                                                                   { "$lte", LteHandler },
                                                                   { "$gt", GtHandler },
                                                                   { "$gte", GteHandler },
                                                                   { "$regex", RegexHandler },
                                                                   { "$options", OptionsHandler }
                                                               };

        /// <summary>
        /// 字段转查询条件
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static WhereParams BsonFilterToWhere(IgnoreCaseHashtable filter)
        {
            return BsonFilterToWhere(filter, null);
        }

        /// <summary>
        /// 字段转查询条件
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <param name="realFieldNames">是否需要使用表前缀</param>
        /// <returns></returns>
        public static WhereParams BsonFilterToWhere(this IgnoreCaseHashtable filter,
                                                    IgnoreCaseDictionary<string> realFieldNames)
        {
            var where = new WhereParams();
            // For a null or empty filter, WhereStr stays unset (null) and Params stays empty.
            if (filter == null || filter.Count == 0)
            {
                return where;
            }
            var whereStr = new StringBuilder();
            var i = 0;
            foreach (var item in filter)
            {
                var whereStrItem = BsonItemToWhereItem(item.Key, item.Value, where.Params, realFieldNames);
                // Empty fragments, such as those from $options or an $or with no tables, are
                // skipped without adding a dangling " and ".
                if (string.IsNullOrEmpty(whereStrItem))
                {
                    continue;
                }
                if (i > 0)
                {
                    whereStr.Append(" and ");
                }
                whereStr.Append(whereStrItem);
                i++;
            }
            where.WhereStr = whereStr.ToString();
            return where;
        }

        /// <summary>
        /// Every fragment adds its values to the same paramList, which is why each handler picks a
        /// parameter name not already taken.
        /// </summary>
        private static string BsonItemToWhereItem(string itemName, object value, IgnoreCaseHashtable paramList,
                                                  IgnoreCaseDictionary<string> realFieldNames)
        {
            var filterObj = value as IgnoreCaseHashtable;
            // A nested table holds operators applied to itemName, so its terms are wrapped in
            // parentheses and joined with " and ".
            if (filterObj != null)
            {
                var whereStr = new StringBuilder();
                whereStr.Append("(");
                var j = 0;
                foreach (var item1 in filterObj)
                {
                    if (BsonFilterConverts.ContainsKey(item1.Key))
                    {
                        var converTxt = BsonFilterConverts[item1.Key].Invoke(itemName, item1.Value, paramList,
                                                                              realFieldNames);
                        if (string.IsNullOrEmpty(converTxt))
                        {
                            continue;
                        }
                        if (j > 0)
                        {
                            whereStr.Append(" and ");
                        }
                        whereStr.Append(converTxt);
                        j++;
                        continue;
                    }
                    // A key that is not an operator adds an EqHandler term for itemName.
                    if (j > 0)
                    {
                        whereStr.Append(" and ");
                    }
                    whereStr.Append(EqHandler(itemName, value, paramList, realFieldNames));
                    j++;
                }
                whereStr.Append(")");
                return whereStr.ToString();
            }
            // A plain value is an equality test, unless the key is itself an operator such as $or.
            return BsonFilterConverts.ContainsKey(itemName)
                       ? BsonFilterConverts[itemName].Invoke(itemName, value, paramList, realFieldNames)
                       : EqHandler(itemName, value, paramList, realFieldNames);
        }

        /// <summary>
        /// The name is checked before mapping, so names like "a b" or "a;b" throw
        /// ArgumentException; a mapped name from realFieldNames is returned as it is.
        /// </summary>
        private static string ConverItemName(string itemName, IgnoreCaseDictionary<string> realFieldNames)
        {
            if (!SafeFieldName.IsMatch(itemName))
            {
                throw new ArgumentException("Invalid field name: " + itemName);
            }
            if (realFieldNames == null || !realFieldNames.ContainsKey(itemName))
            {
                return itemName;
            }
            return realFieldNames[itemName];
        }

        /// <summary>
        /// The parameter name replaces dots with underscores and gets a numeric suffix on
        /// collision: "a.b" becomes a_b, then a_b0, then a_b1.
        /// </summary>
        private static string EqHandler(string itemName, object value, IgnoreCaseHashtable paramList,
                                        IgnoreCaseDictionary<string> realFieldNames)
        {
            var parName = itemName.Replace(".", "_");
            var parSrc = parName;
            var repLevel = 0;
            while (paramList.ContainsKey(parName))
            {
                parName = string.Format("{0}{1}", parSrc, repLevel++);
            }
            // A null value becomes a DBNull.Value parameter, so the term reads "field=@name" with
            // a database null bound.
            paramList.Add(parName, value ?? DBNull.Value);
            return ConverItemName(itemName, realFieldNames) + "=@" + parName;
        }

        private static string NeHandler(string itemname, object value, IgnoreCaseHashtable paramlist,
                                        IgnoreCaseDictionary<string> realFieldNames)
        {
            var parName = itemname.Replace(".", "_");
            var parSrc = parName;
            var repLevel = 0;
            while (paramlist.ContainsKey(parName))
            {
                parName = string.Format("{0}{1}", parSrc, repLevel++);
            }
            paramlist.Add(parName, value ?? DBNull.Value);
            return ConverItemName(itemname, realFieldNames) + "<>@" + parName;
        }

        private static string OrHandler(string itemname, object value, IgnoreCaseHashtable paramlist,
                                        IgnoreCaseDictionary<string> realFieldNames)
        {
            var objs = value as IEnumerable;
            if (objs != null)
            {
                var builder = new StringBuilder();
                var index = 0;
                builder.Append("(");
                foreach (var obj1 in objs)
                {
                    var objx = obj1 as IgnoreCaseHashtable;
                    if (objx != null)
                    {
                        if (index > 0)
                        {
                            builder.Append(" or ");
                        }
                        builder.Append("(");
                        var j = 0;
                        foreach (var item in objx)
                        {
                            var whereStrItem = BsonItemToWhereItem(item.Key, item.Value, paramlist, realFieldNames);
                            if (string.IsNullOrEmpty(whereStrItem))
                            {
                                continue;
                            }
                            if (j > 0)
                            {
                                builder.Append(" and ");
                            }
                            builder.Append(whereStrItem);
                            j++;
                        }
                        builder.Append(")");
                        index++;
                    }
                }
                builder.Append(")");
                // Returns empty when no element was a table, so the caller drops the "()" built so
                // far.
                return index > 0 ? builder.ToString() : string.Empty;
            }
            return string.Empty;
        }

        private static string NotHandler(string itemname, object value, IgnoreCaseHashtable paramlist,
                                         IgnoreCaseDictionary<string> realFieldNames)
        {
            // A null value turns into "is not null" and adds no parameter.
            if (value == null)
            {
                return ConverItemName(itemname, realFieldNames) + " is not null";
            }
            var parName = itemname.Replace(".", "_");
            paramlist.Add(parName, value);
            return ConverItemName(itemname, realFieldNames) + " is not @" + parName;
        }

        /// <summary>
        /// The four comparison handlers share EqHandler's naming scheme and differ only in the
        /// operator they write.
        /// </summary>
        private static string LtHandler(string itemname, object value, IgnoreCaseHashtable paramlist,
                                        IgnoreCaseDictionary<string> realFieldNames)
        {
            var parName = itemname.Replace(".", "_");
            var parSrc = parName;
            var repLevel = 0;
            while (paramlist.ContainsKey(parName))
            {
                parName = string.Format("{0}{1}", parSrc, repLevel++);
            }
            paramlist.Add(parName, value ?? DBNull.Value);
            return ConverItemName(itemname, realFieldNames) + "<@" + parName;
        }

        private static string LteHandler(string itemname, object value, IgnoreCaseHashtable paramlist,
                                         IgnoreCaseDictionary<string> realFieldNames)
        {
            var parName = itemname.Replace(".", "_");
            var parSrc = parName;
            var repLevel = 0;
            while (paramlist.ContainsKey(parName))
            {
                parName = string.Format("{0}{1}", parSrc, repLevel++);
            }
            paramlist.Add(parName, value ?? DBNull.Value);
            return ConverItemName(itemname, realFieldNames) + "<=@" + parName;
        }

        private static string GtHandler(string itemname, object value, IgnoreCaseHashtable paramlist,
                                        IgnoreCaseDictionary<string> realFieldNames)
        {
            var parName = itemname.Replace(".", "_");
            var parSrc = parName;
            var repLevel = 0;
            while (paramlist.ContainsKey(parName))
            {
                parName = string.Format("{0}{1}", parSrc, repLevel++);
            }
            paramlist.Add(parName, value ?? DBNull.Value);
            return ConverItemName(itemname, realFieldNames) + ">@" + parName;
        }

        private static string GteHandler(string itemname, object value, IgnoreCaseHashtable paramlist,
                                         IgnoreCaseDictionary<string> realFieldNames)
        {
            var parName = itemname.Replace(".", "_");
            var parSrc = parName;
            var repLevel = 0;
            while (paramlist.ContainsKey(parName))
            {
                parName = string.Format("{0}{1}", parSrc, repLevel++);
            }
            paramlist.Add(parName, value ?? DBNull.Value);
            return ConverItemName(itemname, realFieldNames) + ">=@" + parName;
        }

        /// <summary>
        /// Only ".*" is translated, into the SQL wildcard, so "abc.*" becomes "abc%"; any other
        /// regex syntax goes into the like pattern unchanged.
        /// </summary>
        private static string RegexHandler(string itemname, object value, IgnoreCaseHashtable paramlist,
                                           IgnoreCaseDictionary<string> realFieldNames)
        {
            var val = value ?? DBNull.Value;
            if (val != DBNull.Value)
            {
                val = val.ToString().Replace(".*", "%");
            }
            var parName = itemname.Replace(".", "_");
            var parSrc = parName;
            var repLevel = 0;
            while (paramlist.ContainsKey(parName))
            {
                parName = string.Format("{0}{1}", parSrc, repLevel++);
            }
            paramlist.Add(parName, val);
            return ConverItemName(itemname, realFieldNames) + " like @" + parName;
        }

        /// <summary>
        /// Always empty, so a regex's $options key adds nothing to the clause.
        /// </summary>
        private static string OptionsHandler(string itemname, object value, IgnoreCaseHashtable paramlist,
                                             IgnoreCaseDictionary<string> realFieldNames)
        {
            return string.Empty;
        }

        public class WhereParams
        {
            public string WhereStr { get; internal set; }

            public IgnoreCaseHashtable Params { get; set; } = new IgnoreCaseHashtable();
        }

        /// <summary>
        /// A handler returns a SQL fragment, or empty to add no condition, and adds any values it
        /// needs to paramList.
        /// </summary>
        private delegate string BsonFilterConvertHandler(string itemName, object value, IgnoreCaseHashtable paramList,
                                                         IgnoreCaseDictionary<string> realFieldNames);
    }
}
