/*
 * Describes one object in a reference graph: its hash-code key, the object itself, and, for each
 * property name, the hash codes of the objects it refers to.
 */
using System.Collections.Generic;

namespace Selvirio.Formatter
{
    public class RefMapping
    {
        public int ObjectHahCode { get; set; }

        public Dictionary<string, List<int>> RefObjects
        {
            get { return refObjects; }
        }

        public object CurrentObject { get; set; }

        /// <summary>
        /// Serializers in this assembly add to this field directly. RefObjects exposes the same
        /// dictionary.
        /// </summary>
        internal Dictionary<string, List<int>> refObjects = new Dictionary<string, List<int>>();
    }
}
