/*
 * Provides seventeen image properties for the SQL client's tree nodes and commands: tables, views,
 * fields and keys with their folders, plus instance, script, search and run actions. Every getter
 * builds a new 1×1 Bitmap each time it is read, with nothing cached. Disposing an image one caller
 * got leaves later reads unaffected, and reference comparisons between two reads of the same
 * property are never equal.
 */
using System.Drawing;

namespace Selvirio.UI.Properties
{
    /// <summary>
    /// Written by hand: the .resx behind this resource class is not in the repository. Strings are
    /// the plainest value each name implies ({n} marks the values callers format in); images are
    /// blank placeholders.
    /// </summary>
    internal static class SqlClientResources
    {
        /// <summary>
        /// This getter builds a fresh 1×1 image on each access, as every property in this class
        /// does. A caller that stores the result holds its own copy.
        /// </summary>
        internal static Bitmap CreateSearch
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap DesignSchema
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap EditData
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Field
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap FieldsDir
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap InstanceDb
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Key
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap KeysDir
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap LinkInstance
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Run
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap ScriptEdit
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Table
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap TablesDir
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap UnLinkInstance
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap UnScript
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap View
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap ViewsDir
        {
            get { return new Bitmap(1, 1); }
        }
    }
}
