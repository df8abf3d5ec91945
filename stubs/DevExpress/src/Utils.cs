// Stands in for DevExpress WinForms (DevExpress.Utils, DevExpress.Images): written from the project's callers only,
// over System.Windows.Forms. Appearance and tool-tip settings are kept as plain values.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum GroupElementLocation { Default, BeforeText, AfterText }

    /// <summary>A format applied to display values (used by grid columns and editors).</summary>
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = string.Empty;

        public string GetDisplayText(object value)
        {
            if (value == null || value == DBNull.Value) return string.Empty;
            if (FormatType != FormatType.None && !string.IsNullOrEmpty(FormatString) && value is IFormattable f)
                return FormatString.Contains("{") ? string.Format(FormatString, value) : f.ToString(FormatString, null);
            return value.ToString();
        }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseImage { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
    }

    /// <summary>Look settings of a painted element; kept as values, read back where a control applies them.</summary>
    public class AppearanceObject
    {
        private Font font;
        /// <summary>The font set, else the default one (callers derive bold or italic fonts from it).</summary>
        public Font Font { get { return font ?? Control.DefaultFont; } set { font = value; } }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    /// <summary>The serialized image list a designer stores; holds the images it was made from.</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
        internal readonly List<Image> Images = new List<Image>();
    }

    /// <summary>The images of an ImageCollection, with their key names.</summary>
    public class Images : List<Image>
    {
        internal readonly List<string> keys = new List<string>();
        public void SetKeyName(int index, string name)
        {
            while (keys.Count <= index) keys.Add(string.Empty);
            keys[index] = name;
        }
        public IList<string> Keys { get { return keys; } }
        internal Action Changed;
        /// <summary>Adds an image and answers its index (MdiContainerControl uses it as a node's image index).</summary>
        public new int Add(Image image)
        {
            base.Add(image);
            Changed?.Invoke();
            return Count - 1;
        }
        /// <summary>Adds an image under a key name (CleanColumnForm).</summary>
        public void Add(Image image, string key)
        {
            SetKeyName(Count, key);
            Add(image);
        }
        public Image this[string key]
        {
            get { int i = keys.IndexOf(key); return i >= 0 && i < Count ? this[i] : null; }
        }
        public new Image this[int index] { get { return base[index]; } set { base[index] = value; } }
    }

    /// <summary>A keyed list of images; hands a System.Windows.Forms.ImageList to the controls that draw them.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        private readonly Images images = new Images();
        private System.Windows.Forms.ImageList winImages;

        public ImageCollection() { images.Changed = () => winImages = null; }
        public ImageCollection(IContainer container) : this() { container?.Add(this); }

        public Images Images { get { return images; } }

        public ImageCollectionStreamer ImageStream
        {
            get { var s = new ImageCollectionStreamer(); s.Images.AddRange(images); return s; }
            set { images.Clear(); images.keys.Clear(); if (value != null) images.AddRange(value.Images); winImages = null; }
        }

        public void AddImage(Image image) { images.Add(image); winImages = null; }
        public void AddImage(Image image, string key) { images.SetKeyName(images.Count, key); images.Add(image); winImages = null; }

        public void InsertGalleryImage(string imageName, string galleryPath, Image image, int index)
        {
            image = image ?? new Bitmap(16, 16);
            if (index < 0 || index > images.Count) index = images.Count;
            images.Insert(index, image);
            while (images.keys.Count < index) images.keys.Add(string.Empty);
            images.keys.Insert(index, imageName);
            winImages = null;
        }

        internal System.Windows.Forms.ImageList ToImageList()
        {
            if (winImages == null)
            {
                winImages = new System.Windows.Forms.ImageList { ColorDepth = ColorDepth.Depth32Bit };
                foreach (var image in images) if (image != null) winImages.Images.Add(image);
            }
            return winImages;
        }

        /// <summary>The System.Windows.Forms.ImageList behind an "images" value (an ImageCollection or an ImageList).</summary>
        internal static System.Windows.Forms.ImageList AsImageList(object images)
        {
            return images is ImageCollection c ? c.ToImageList() : images as System.Windows.Forms.ImageList;
        }

        internal static Image GetImage(object images, int index)
        {
            if (index < 0) return null;
            if (images is ImageCollection c) return index < c.images.Count ? c.images[index] : null;
            if (images is System.Windows.Forms.ImageList l) return index < l.Images.Count ? l.Images[index] : null;
            return null;
        }
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
    }

    public class ToolTipTitleItem : ToolTipItem { }

    public class SuperToolTip
    {
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();

        internal string ToText()
        {
            var parts = new List<string>();
            foreach (var item in Items) if (!string.IsNullOrEmpty(item.Text)) parts.Add(item.Text);
            return string.Join(Environment.NewLine, parts);
        }
    }

    /// <summary>Shows tool tips for the controls that name it.</summary>
    public class ToolTipController : Component
    {
        public ToolTipController() { }
        public ToolTipController(IContainer container) { container?.Add(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool Rounded { get; set; }
        public bool ShowBeak { get; set; }
    }

    public class DefaultToolTipController : Component
    {
        public DefaultToolTipController() { }
        public DefaultToolTipController(IContainer container) { container?.Add(this); }
        public ToolTipController DefaultController { get; } = new ToolTipController();
    }
}

namespace DevExpress.Images
{
    /// <summary>The maker's built-in icon gallery is not available: every path gives a blank 16x16 placeholder.</summary>
    public class ImageResourceCache
    {
        public static ImageResourceCache Default { get; } = new ImageResourceCache();
        public Image GetImage(string path) { return new Bitmap(16, 16); }
    }
}
