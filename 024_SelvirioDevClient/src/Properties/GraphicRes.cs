/*
 * Supplies the images for the main form's menu and metadata entries. Every getter builds a new
 * 1-by-1 Bitmap on each read, so two reads never return the same object. A caller may dispose what
 * it receives without affecting later reads.
 */
namespace Selvirio.DevClient.Properties
{
    using System.Drawing;

    /// <summary>
    /// The menu images MainForm takes from GraphicRes (its .resx is missing): blank placeholders.
    /// </summary>
    internal static class GraphicRes
    {
        /// <summary>
        /// Each access allocates a GDI+ image that lives until it is disposed or collected, so
        /// callers that read a property repeatedly get that many images.
        /// </summary>
        internal static Bitmap Common_Plugin
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap MainForm_ErpAccount
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap MainForm_FunctionalTree
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap MainForm_Icons
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap MainForm_NavGroup_Small
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap MainForm_PermissionTemplate
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap MainForm_PermissionView
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap MainForm_Roles
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap MainForm_TableInfos
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap MainForm_User
        {
            get { return new Bitmap(1, 1); }
        }

        /// <summary>
        /// The Metadata_ and Simg_ images follow the same pattern as the MainForm_ ones: a fresh
        /// blank image on each read.
        /// </summary>
        internal static Bitmap Metadata_Logical
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Metadata_Script
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Metadata_SmartSource
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Metadata_Source
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Simg_Report
        {
            get { return new Bitmap(1, 1); }
        }

        /// <summary>
        /// The lower-case name is kept as it stands, since callers refer to it by this exact
        /// identifier.
        /// </summary>
        internal static Bitmap world_link
        {
            get { return new Bitmap(1, 1); }
        }
    }
}
