using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;

namespace Selvirio.Common
{
    /// <summary>
    /// Keys are matched with the current culture ignoring case, so matching can vary with the
    /// thread culture.
    /// </summary>
    [Serializable]
    public class IgnoreCaseDictionary<T>:Dictionary<String, T>
    {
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

        /// <summary>
        /// Needed for deserialization; the comparer is restored from the serialized data.
        /// </summary>
        protected IgnoreCaseDictionary(SerializationInfo info, StreamingContext context)
            : base(info,context)
        {

        }


        /// <summary>
        /// Overwrites existing keys by default.
        /// </summary>
        public void CopyFrom(IgnoreCaseDictionary<T> source)
        {
            CopyFrom(source, true);
        }
        public void CopyFrom(IgnoreCaseDictionary<T> source, bool replaceExists)
        {
            foreach (KeyValuePair<String, T> pair in source)
            {
                // Keys differing only in case count as the same key, so the existing spelling is
                // kept.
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
