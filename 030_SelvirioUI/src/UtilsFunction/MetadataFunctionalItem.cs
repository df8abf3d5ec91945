/*
 * Holds one row of the combined functional lookup: the functional key, display name and loader
 * name, the metadata id it refers to, and which kind of setting produced it.
 */
using System;

namespace Selvirio.UI.UtilsFunction
{
    internal class MetadataFunctionalItem
    {
        public string FunctionalKey
        {
            get;
            set;
        }

        public string FunctionalName
        {
            get;
            set;
        }

        public string FunctionalLoaderName
        {
            get;
            set;
        }

        public Guid MetadataId
        {
            get;
            set;
        }

        public MetadataFunctionalItemType ItemType
        {
            get;
            set;
        }
    }
}
