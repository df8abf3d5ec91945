using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Furious.Common
{
    /// <summary>
    /// Selvirio.Common.IgnoreCaseDictionary under this framework's name; all behaviour is the
    /// Selvirio one, so the two generations cannot diverge.
    /// </summary>
    [Serializable]
    public class IgnoreCaseDictionary<T> : Selvirio.Common.IgnoreCaseDictionary<T>
    {
        public IgnoreCaseDictionary()
        {
        }

        public IgnoreCaseDictionary(Int32 capacity)
            : base(capacity)
        {
        }

        public IgnoreCaseDictionary(IDictionary<String, T> dictionary)
            : base(dictionary)
        {
        }

        protected IgnoreCaseDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Selvirio.Common.IgnoreCaseHashtable under this framework's name (type string
    /// "Furious.Common.IgnoreCaseHashtable, Furious.Core").
    /// </summary>
    [Serializable]
    public class IgnoreCaseHashtable : Selvirio.Common.IgnoreCaseHashtable
    {
        public IgnoreCaseHashtable()
        {
        }

        public IgnoreCaseHashtable(Int32 capacity)
            : base(capacity)
        {
        }

        public IgnoreCaseHashtable(IDictionary<String, object> dictionary)
            : base(dictionary)
        {
        }

        protected IgnoreCaseHashtable(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
