/*
 * Cache contract over keys holding one of three value shapes: strings, IgnoreCaseHashtable maps or
 * string lists. Each shape has whole-value set and get, and overloads taking expireSeconds add a
 * lifetime in seconds. UpdateExpireTime and DeleteKey take only a key, with no shape in their
 * signatures.
 */
using System.Collections.Generic;
using Selvirio.Common;

namespace Selvirio.Data
{
    public interface ICacheAccess
    {
        void SetString(string key, string value);
        void SetString(string key, string value, int expireSeconds);
        string GetString(string key);

        void SetHashtable(string key, IgnoreCaseHashtable value);
        /// <summary>
        /// Item edits name the outer cache key and the inner hash key as two separate strings.
        /// </summary>
        void SetHashtableItem(string cacheKey, string hashKey, object value);
        void RemoveHashtableItem(string cacheKey, string hashKey);
        void SetHashtable(string key, IgnoreCaseHashtable value, int expireSeconds);
        IgnoreCaseHashtable GetHashtable(string key);
        object GetHashtableItemValue(string cacheKey, string hashKey);

        void SetList(string key, IList<string> value);
        void SetList(string key, IList<string> value, int expireSeconds);
        void AppendListItem(string key, string item);
        void RemoveListItem(string key, string item);
        IList<string> GetList(string key);

        void UpdateExpireTime(string key, int expireSeconds);
        void DeleteKey(string key);
    }
}
