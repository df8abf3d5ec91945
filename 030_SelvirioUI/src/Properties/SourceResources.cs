/*
 * Supplies the images and the one caption used by the smart-source editors. Each of the fifteen
 * Bitmap properties builds a new 1×1 image on every read, and SmartSourceEditor_Fields returns a
 * fixed English label. Nothing is cached, so no state is shared between reads or between callers.
 */
using System.Drawing;

namespace Selvirio.UI.Properties
{
    /// <summary>
    /// Written by hand: the .resx behind this resource class is not in the repository. Strings are
    /// the plainest value each name implies ({n} marks the values callers format in); images are
    /// blank placeholders.
    /// </summary>
    internal static class SourceResources
    {
        internal static Bitmap Common_Childs
        {
            // Each read constructs a new Bitmap, so two reads never return the same instance.
            // Every returned image is its own disposable GDI+ object held by whoever asked for it.
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Common_Column
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Common_Columns
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Common_FieldType
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Common_HideField
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Common_IsNotNull
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Common_IsPrimary
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Common_LookupColumn
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Common_ParentSmartSource
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Common_Relation
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Common_Run
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Common_SearchField
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Common_SettingSmartSource
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Common_SmartColumn
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Common_SmartSource
        {
            get { return new Bitmap(1, 1); }
        }

        /// <summary>
        /// This is the only string here. It has no {n} placeholder, so callers get the text as is
        /// and format nothing into it.
        /// </summary>
        internal static string SmartSourceEditor_Fields
        {
            get { return "Fields"; }
        }
    }
}
