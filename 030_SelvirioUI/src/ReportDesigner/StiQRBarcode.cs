/*
 * A Stimulsoft text component that draws its text as a QR code. Render encodes the rendered text
 * with the ThoughtWorks encoder, using the four barcode properties, and keeps the bitmap on the
 * rendered copy. Paint draws that bitmap on rendered pages, and falls back to ordinary text
 * painting in the designer or when no bitmap exists. The attributes put it in the designer toolbox
 * with its icon and the shift and grow-to-height tools.
 */
using System;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
using System.ComponentModel;
using ThoughtWorks.QRCode.Codec;
using Stimulsoft.Base.Services;

namespace Selvirio.UI.ReportDesigner
{
    [StiToolbox(true)]
    [StiContextTool(typeof(IStiShift))]
    [StiContextTool(typeof(IStiGrowToHeight))]
    [StiServiceBitmap(typeof(StiQRBarcode), "Selvirio.UI.Properties.QRCode.PNG")]
    public class StiQRBarcode : StiText
    {
        /// <summary>
        /// Gets a name category of component that displayed in Stimulsoft Report Designer.
        /// </summary>
        public override string LocalizedCategory
        {
            get
            {
                return "QR Barcode";
            }
        }


        #region Constructors
        public StiQRBarcode()
            : this(RectangleD.Empty, String.Empty)
        {
        }

        public StiQRBarcode(RectangleD rect)
            : this(rect, String.Empty)
        {
        }
        #endregion


        public StiQRBarcode(RectangleD rect, string text)
            : base(rect, text)
        {
        }

        /// <summary>
        /// One encoder per component, reconfigured from the properties on every Render.
        /// </summary>
        private readonly QRCodeEncoder enCoder = new QRCodeEncoder();

        /// <summary>
        /// StiSerializable keeps these values in saved templates, in generated report code and in
        /// the designer; StiOrder sets their place in the BarCode group of the property grid.
        /// Defaults are byte mode, version 7, correction level M and scale 4.
        /// </summary>
        [StiOrder(101)]
        [DefaultValue(QRCodeEncoder.ENCODE_MODE.BYTE)]
        [StiSerializable(StiSerializeTypes.SerializeToCode | StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad)]
        [StiCategory("BarCode")]
        [Description("QRCode encode mode.")]
        public QRCodeEncoder.ENCODE_MODE EncodeMode
        {
            get
            {
                return encodeMode;
            }
            set
            {
                encodeMode = value;
            }
        }
        private QRCodeEncoder.ENCODE_MODE encodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;

        [StiOrder(102)]
        [DefaultValue(7)]
        [StiSerializable(StiSerializeTypes.SerializeToCode | StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad)]
        [StiCategory("BarCode")]
        [Description("QRCode version.")]
        public short Version
        {
            get
            {
                return version;
            }
            set
            {
                version = value;
            }
        }
        private short version = 7;

        [StiOrder(103)]
        [DefaultValue(QRCodeEncoder.ERROR_CORRECTION.M)]
        [StiSerializable(StiSerializeTypes.SerializeToCode | StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad)]
        [StiCategory("BarCode")]
        [Description("QRCode correction level.")]
        public QRCodeEncoder.ERROR_CORRECTION Leavl
        {
            get
            {
                return level;
            }
            set
            {
                level = value;
            }
        }
        private QRCodeEncoder.ERROR_CORRECTION level = QRCodeEncoder.ERROR_CORRECTION.M;

        /// <summary>
        /// Passed to the encoder as its scale.
        /// </summary>
        [StiOrder(104)]
        [DefaultValue(4)]
        [StiSerializable(StiSerializeTypes.SerializeToCode | StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad)]
        [StiCategory("BarCode")]
        [Description("QRCode size.")]
        public short BarcodeSize
        {
            get
            {
                return this.barcodeSize;
            }
            set
            {
                this.barcodeSize = value;
            }
        }
        private short barcodeSize = 4;

        /// <summary>
        /// When true, Paint ignores page zoom and fits the bitmap into the component rectangle.
        /// </summary>
        [StiOrder(110)]
        [Description("")]
        [DefaultValue(false)]
        [StiSerializable]
        [StiCategory("BarCode")]
        public virtual bool AutoScale
        {
            get
            {
                return autoScale;
            }
            set
            {
                autoScale = value;
            }
        }
        private bool autoScale;
        
        /// <summary>
        /// Gets the position of component in the Stimulsoft Report Designer and Engine tool box.
        /// </summary>
        public override int ToolboxPosition
        {
            // Position in the designer toolbox.
            get
            {
                return 100;
            }
        }

        /// <summary>
        /// Renders the component.
        /// </summary>
        public override StiComponent Render()
        {
            // base.Render returns the rendered copy, and the bitmap is attached to that copy, not
            // to this template component. Nothing is encoded when the text expression is empty.
            var comp = (StiQRBarcode)base.Render();
            if (!string.IsNullOrEmpty(comp.Text.Value))
            {
                enCoder.QRCodeEncodeMode = EncodeMode;
                enCoder.QRCodeErrorCorrect = Leavl;
                enCoder.QRCodeScale = BarcodeSize;
                enCoder.QRCodeVersion = Version;

                // The evaluated TextValue is preferred; the raw Text expression is encoded only
                // when no value was produced.
                var toBarCodeStr = !string.IsNullOrEmpty(comp.TextValue) ? comp.TextValue : comp.Text.Value;
                 comp.barcodeImage = enCoder.Encode(toBarCodeStr);
            }
            return comp;
        }

        /// <summary>
        /// Paints the component.
        /// </summary>
        public override void Paint(StiPaintEventArgs e)
        {
            // Components that are not rendered, as on the design surface, paint as ordinary text.
            if (!IsRendered)
            {
                base.Paint(e);
                return;
            }

            // Painting subscribers may cancel, and then nothing is drawn.
            InvokePainting(this, e);
            if (e.Cancel)
                return;
            
            if (barcodeImage != null)
            {
                var g = e.Graphics;
                var rect = GetPaintRectangle(true, true);
                float zoom = (float)Page.Zoom;
                // Fitting keeps the aspect ratio by taking the smaller ratio. A 200x100 rectangle
                // and a 50x50 bitmap give 4 and 2, so the code is drawn at 100x100 from the
                // rectangle's top-left corner.
                if (AutoScale)
                {
                    var wZoom = (float)(rect.Width / barcodeImage.Width);
                    var hZoom = (float)(rect.Height / barcodeImage.Height);
                    zoom = wZoom > hZoom ? hZoom : wZoom;

                }
                g.DrawImage(barcodeImage, (float)rect.Left, (float)rect.Top, barcodeImage.Width * zoom, barcodeImage.Height * zoom);
            }

            else
                base.Paint(e);
        }

        /// <summary>
        /// Set on the rendered copy by Render and null until then, which makes Paint fall back to
        /// text.
        /// </summary>
        Image barcodeImage;
    }
}
