using System.Drawing;
using System.Globalization;

namespace Selvirio.AppClient.Properties
{
    /// <summary>
    /// The program's resources (Resources.resx is not in the repository): the icon is a blank placeholder.
    /// </summary>
    internal class Resources
    {
        internal static CultureInfo Culture { get; set; }

        internal static Icon MELNOMEX
        {
            get { return Icon.FromHandle(new Bitmap(16, 16).GetHicon()); }
        }
    }
}
