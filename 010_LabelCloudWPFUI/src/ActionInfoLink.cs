/*
 * Pairs an action descriptor with the functional object that holds its handlers, and turns the
 * action's glyph into a WPF image on first use. ConvertFrom encodes the glyph as PNG into memory
 * and decodes those bytes through a BitmapImage into a WriteableBitmap. ImageBrush caches the
 * result, so the conversion runs only until it yields a non-null image.
 */
using System.Drawing;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Selvirio.Common;
using Selvirio.UI;

namespace LabelCloud.WPFUI
{
    public class ActionInfoLink
    {
        public IFunctional Functional { get; }

        private static WriteableBitmap ConvertFrom(Image image)
        {
            byte[] buffer;
            using (MemoryStream mem = new MemoryStream())
            {
                image.Save(mem, System.Drawing.Imaging.ImageFormat.Png);
                buffer = mem.ToArray();
            }
            // If the PNG encode wrote no bytes, null comes back, the cache stays empty, and every
            // later read of ImageBrush tries the conversion again.
            if (buffer.Length == 0) return null;

            using (MemoryStream ms = new MemoryStream(buffer))
            {
                BitmapImage bmp = new BitmapImage();
                bmp.BeginInit();
                bmp.StreamSource = ms;
                bmp.EndInit();
                // The WriteableBitmap is built inside the using block, so its pixels are read
                // before the source stream is disposed.
                return new WriteableBitmap(bmp);
            }
        }

        public ActionInfo ActionInfo { get; }

        public ActionInfoLink(ActionInfo actionInfo, IFunctional functional)
        {
            this.Functional = functional;
            this.ActionInfo = actionInfo;
        }

        private ImageSource _imageBrush;
        public ImageSource ImageBrush
        {
            get
            {
                if (this._imageBrush != null) return this._imageBrush;

                _imageBrush = ConvertFrom(ActionInfo.Glyph);
                return this._imageBrush;
            }
        }
    }
}
