/*
 * Holds a list of IgnoreCaseHashtable records and looks them up by field values, much as rows of a
 * table are searched. Every lookup uses List.Find. It returns the first record in list order that
 * matches, or null when none does or the list is empty.
 */
using System;
using System.Collections.Generic;
using Furious.Common;

namespace Furious.Common
{
    /// <summary>
    /// 忽略键值大小写的记录列表（类似于DataTable的DataRow列表）
    /// </summary>
    [Serializable]
    public class IgnoreCaseRecords : List<IgnoreCaseHashtable>
    {
        /// <summary>
        /// 查找符合条件的记录
        /// </summary>
        /// <param name="key">关键字</param>
        /// <param name="value">关键字对应的查找值</param>
        /// <returns>查找到的记录</returns>
        public IgnoreCaseHashtable FindRecord(string key, object value)
        {
            // A record that lacks the key never matches, even when value is null. A record whose
            // key maps to null does match a null value, since object.Equals treats two nulls as
            // equal.
            return this.Find(record => record.ContainsKey(key) ? object.Equals(record[key], value) : false);
        }

        /// <summary>
        /// 查找符合条件的记录
        /// </summary>
        /// <param name="key">关键字</param>
        /// <param name="value">关键字对应的查找值</param>
        /// <returns>查找到的记录</returns>
        public IgnoreCaseHashtable FindRecords(string key, object value)
        {
            // Uses the same test as the single-key FindRecord, so this also yields only the first
            // matching record.
            return this.Find(record => record.ContainsKey(key) ? object.Equals(record[key], value) : false);
        }

        /// <summary>
        /// 查找符合条件的记录
        /// </summary>
        /// <param name="searchRecord">条件记录</param>
        /// <returns>查找到的记录</returns>
        public IgnoreCaseHashtable FindRecord(IgnoreCaseHashtable searchRecord)
        {
            return this.Find(record =>
            {
                // Every key of searchRecord must be present with an equal value, so an empty
                // searchRecord matches the first record.
                foreach(var current in searchRecord)
                {
                    if (!record.ContainsKey(current.Key))
                        return false;

                    if (!object.Equals(record[current.Key], current.Value))
                        return false;
                }

                return true;
            });
        }

        /// <summary>
        /// 查找符合条件的记录
        /// </summary>
        /// <param name="searchRecord">条件记录</param>
        /// <returns>查找到的记录</returns>
        public IgnoreCaseHashtable FindRecords(IgnoreCaseHashtable searchRecord)
        {
            // Same test as the FindRecord overload that takes a condition record.
            return this.Find(record =>
            {
                foreach (var current in searchRecord)
                {
                    if (!record.ContainsKey(current.Key))
                        return false;

                    if (!object.Equals(record[current.Key], current.Value))
                        return false;
                }

                return true;
            });
        }
    }
}
