/*
 * Turns an in or not-in condition into SQL text with one named parameter per value. AddListParams
 * adds each value to the shared parameter table under a unique name and returns those names. The
 * two handlers then wrap the names in a clause on the name ConverItemName gives for the field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Selvirio.Common;

namespace Selvirio.Data
{
    public static partial class Utils
    {
        private static string InHandler(string itemname, object value, IgnoreCaseHashtable paramlist,
                                        IgnoreCaseDictionary<string> realFieldNames)
        {
            var parNames = AddListParams(itemname, value, paramlist);
            // An empty list matches no record.
            return parNames.Count == 0
                       ? "1=0"
                       : ConverItemName(itemname, realFieldNames) + " in (" + string.Join(",", parNames) + ")";
        }

        private static string NinHandler(string itemname, object value, IgnoreCaseHashtable paramlist,
                                         IgnoreCaseDictionary<string> realFieldNames)
        {
            var parNames = AddListParams(itemname, value, paramlist);
            // An empty list excludes nothing.
            return parNames.Count == 0
                       ? "1=1"
                       : ConverItemName(itemname, realFieldNames) + " not in (" + string.Join(",", parNames) + ")";
        }

        /// <summary>
        /// 每个值一个参数，返回参数名（带@）
        /// </summary>
        private static List<string> AddListParams(string itemname, object value, IgnoreCaseHashtable paramlist)
        {
            // A string counts as one value, not as a sequence of chars. Any other non-enumerable
            // value is wrapped as a single-item array.
            var values = value is IEnumerable && !(value is string) ? (IEnumerable)value : new[] { value };
            var parSrc = itemname.Replace(".", "_");
            var repLevel = 0;
            var parNames = new List<string>();
            foreach (var item in values)
            {
                var parName = parSrc;
                // Example: if "t_id" is already taken, the names tried are t_id0, t_id1 and so on
                // until one is free. repLevel keeps counting across items, so later values skip
                // suffixes already used.
                while (paramlist.ContainsKey(parName))
                {
                    parName = string.Format("{0}{1}", parSrc, repLevel++);
                }
                paramlist.Add(parName, item ?? DBNull.Value);
                parNames.Add("@" + parName);
            }
            return parNames;
        }
    }
}
