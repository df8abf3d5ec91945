namespace Selvirio.DevClient.Properties
{
    using System.Drawing;

    /// <summary>
    /// The images the dev client's forms take from Resources (its .resx is missing): blank placeholders.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap Common_Run
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Common_SqlClient
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Simg_Export
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap Simg_Import
        {
            get { return new Bitmap(1, 1); }
        }
    }
}
