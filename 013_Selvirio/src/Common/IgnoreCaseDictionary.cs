/*
 * A string-keyed dictionary whose keys match under the current culture's case-insensitive
 * comparer. It adds a text reader that tolerates missing keys and a merge from another dictionary
 * of the same kind that can either keep or overwrite values already present.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;

namespace Selvirio.Common
{
    [Serializable]
    public class IgnoreCaseDictionary<T>:Dictionary<String, T>
    {
        /// <summary>
        /// Every constructor passes the case-insensitive comparer, so "ID" and "id" are one key. A
        /// duplicate-by-case key passed to Add therefore throws.
        /// </summary>
        public IgnoreCaseDictionary()
            : base(StringComparer.CurrentCultureIgnoreCase)
        {
        }

        public IgnoreCaseDictionary(Int32 capacity)
            : base(capacity, StringComparer.CurrentCultureIgnoreCase)
        {
        }

        public IgnoreCaseDictionary(IDictionary<String, T> dictionary)
            : base(dictionary, StringComparer.CurrentCultureIgnoreCase)
        {
        }

        protected IgnoreCaseDictionary(SerializationInfo info, StreamingContext context)
            : base(info,context)
        {

        }


        /// <summary>
        /// The value of a key as text; a missing key or a null value reads as null.
        /// </summary>
        public string GetString(string key)
        {
            // The null check comes first because TryGetValue throws on a null key, so a null key
            // reads as null instead.
            object value = key != null && TryGetValue(key, out T item) ? (object)item : null;
            // Convert.ToString formats with the current culture, so numbers and dates come back in
            // local notation.
            return value == null ? null : Convert.ToString(value);
        }

        public void CopyFrom(IgnoreCaseDictionary<T> source)
        {
            // Defaults to overwriting, so values from source win for keys already present.
            CopyFrom(source, true);
        }
        public void CopyFrom(IgnoreCaseDictionary<T> source, bool replaceExists)
        {
            foreach (KeyValuePair<String, T> pair in source)
            {
                // ContainsKey uses this dictionary's comparer, so "Name" from source matches
                // "NAME" here; the stored key keeps its old casing and only the value changes.
                if (this.ContainsKey(pair.Key))
                {
                    if (replaceExists)
                        this[pair.Key] = pair.Value;
                }
                else
                    this.Add(pair.Key, pair.Value);
            }
        }

    }
}
