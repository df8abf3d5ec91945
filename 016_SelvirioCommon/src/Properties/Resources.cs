using System.Drawing;

namespace Selvirio.Common.Properties
{
    /// <summary>
    /// The resources Constants reads, written by hand: Resources.Designer.cs wraps a .resx that is
    /// not in the repository. The login pictures are blank placeholders.
    /// </summary>
    internal static class Resources
    {
        internal static string ApplicationTitle
        {
            get { return "Application"; }
        }

        internal static string DevApplicationTitle
        {
            get { return "Design Platform"; }
        }

        internal static string FunctionalOperationToolTitle
        {
            get { return "Functional Operation Tool"; }
        }

        internal static Bitmap LoginForm_Image_Selvirio3
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap LoginForm_Image_Dev3
        {
            get { return new Bitmap(1, 1); }
        }
    }
}
