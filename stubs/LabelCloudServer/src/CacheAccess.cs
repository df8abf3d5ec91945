// Stand-in for the LabelCloud server's key-value cache (ICacheAccess, a Redis-like server): values held in this
// process with their expiry time. Only the members the hub (ByteServiceCenterObject), 003's TokenControllerBase
// and the services call are written.
using System;
using System.Collections.Generic;
using Selvirio.Common;
using Selvirio.Data;

namespace LabelCloud.Server
{
    public class CacheAccess : ICacheAccess
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly Dictionary<string, DateTime> expires = new Dictionary<string, DateTime>();

        private T Get<T>(string key) where T : class, new()
        {
            lock (values)
            {
                if (expires.TryGetValue(key, out var until) && until < DateTime.Now)
                {
                    values.Remove(key);
                    expires.Remove(key);
                }
                values.TryGetValue(key, out var value);
                return value as T ?? new T();
            }
        }

        public IgnoreCaseHashtable GetHashtable(string key)
        {
            var result = new IgnoreCaseHashtable();
            lock (values)
                result.CopyFrom(Get<IgnoreCaseHashtable>(key));
            return result;
        }

        public object GetHashtableItemValue(string cacheKey, string hashKey)
        {
            lock (values)
                return Get<IgnoreCaseHashtable>(cacheKey).TryGetValue(hashKey, out var value) ? value : null;
        }

        public void SetHashtableItem(string cacheKey, string hashKey, object value)
        {
            lock (values)
            {
                var table = Get<IgnoreCaseHashtable>(cacheKey);
                table[hashKey] = value;
                values[cacheKey] = table;
            }
        }

        public IList<string> GetList(string key)
        {
            lock (values)
                return new List<string>(Get<List<string>>(key));
        }

        public void RemoveListItem(string key, string item)
        {
            lock (values)
                Get<List<string>>(key).Remove(item);
        }

        public void UpdateExpireTime(string key, int expireSeconds)
        {
            lock (values)
                if (values.ContainsKey(key))
                    expires[key] = DateTime.Now.AddSeconds(expireSeconds);
        }

        public void DeleteKey(string key)
        {
            lock (values)
            {
                values.Remove(key);
                expires.Remove(key);
            }
        }

        public void SetString(string key, string value) { throw new NotSupportedException(); }
        public void SetString(string key, string value, int expireSeconds) { throw new NotSupportedException(); }
        public string GetString(string key) { throw new NotSupportedException(); }
        public void SetHashtable(string key, IgnoreCaseHashtable value) { throw new NotSupportedException(); }
        public void RemoveHashtableItem(string cacheKey, string hashKey) { throw new NotSupportedException(); }
        public void SetHashtable(string key, IgnoreCaseHashtable value, int expireSeconds) { throw new NotSupportedException(); }
        public void SetList(string key, IList<string> value) { throw new NotSupportedException(); }
        public void SetList(string key, IList<string> value, int expireSeconds) { throw new NotSupportedException(); }
        public void AppendListItem(string key, string item) { throw new NotSupportedException(); }
    }
}
