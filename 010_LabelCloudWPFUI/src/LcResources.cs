/*
 * Exposes the application's shared brushes, styles and one data template as static properties,
 * each looked up by key in one of several ResourceDictionary instances. Field initializers create
 * the dictionaries, and the static constructor then gives each one its XAML source, so the first
 * use of any member loads all of them together. Each property looks its key up again on every read
 * rather than keeping the result. FromLocalFile works apart from these: it parses a dictionary
 * from a loose file on disk and returns it without storing it.
 */
using System.Windows;
using System.Windows.Media;
using Selvirio.Common;
using System;
using System.IO;
using System.Windows.Markup;


namespace LabelCloud.WPFUI
{
    public static class LcResources
    {
        #region - Static Resource -

        #region - FullLogoBrush -
        /// <summary>
        /// A missing key makes the indexer return null, which the cast passes through; a resource
        /// of another type makes the cast throw InvalidCastException.
        /// </summary>
        public static Brush FullLogoBrush
        {
            get
            {
                return (Brush)ImageResource["SystemResource_Image_Logo_Full"];
            }
        }
        #endregion

        #region - LiteLogoBrush -
        public static Brush LiteLogoBrush
        {
            get
            {
                return (Brush)ImageResource["SystemResource_Image_Logo_Lite"];
            }
        }
        #endregion

        #region - CloudBottomBrush -
        public static Brush CloudBottomBrush
        {
            get
            {
                return (Brush)ImageResource["SystemResource_Image_Cloud_Bottom"];
            }
        }
        #endregion

        #region - CloudBrush -
        public static Brush CloudBrush
        {
            get
            {
                return (Brush)ImageResource["SystemResource_Image_Cloud"];
            }
        }
        #endregion

        /// <summary>
        /// SelvirioWindow.OnApplyTemplate reads this, so renaming the HostWindowsStyle key affects
        /// every window that runs that method.
        /// </summary>
        public static Style WindowStyle
        {
            get
            {
                return (Style)WindowStyleResource["HostWindowsStyle"];
            }
        }

        public static Style ComboBoxStyle
        {
            get
            {
                return (Style)ComboBoxResource["ComboBoxStyle"];
            }
        }

        public static Style TextBoxStyle
        {
            get
            {
                return (Style)TextEditorResource["TextBoxStyle"];
            }
        }

        public static Style PasswordBoxStyle
        {
            get
            {
                return (Style)PasswordEditorResource["PasswordBoxStyle"];
            }
        }

        /// <summary>
        /// CheckBoxStyle, ButtonStyle and HashtableDataTemplate all come from the TextEditor
        /// dictionary, so that XAML must define these keys.
        /// </summary>
        public static Style CheckBoxStyle
        {
            get
            {
                return (Style)TextEditorResource["CheckBoxStyle"];
            }
        }

        public static Style ButtonStyle
        {
            get
            {
                return (Style)TextEditorResource["ButtonStyle"];
            }
        }
        public static Style ScrollViewerStyle
        {
            get
            {
                return (Style)ScrollViewerStyleResource["ScrollViewerStyle"];
            }
        }

        public static DataTemplate HashtableDataTemplate
        {
            get
            {
                return (DataTemplate)TextEditorResource["HashtableDataTemplate"];
            }
        }

        public static SolidColorBrush WindowsTitleBackground
        {
            get
            {
                return (SolidColorBrush)ColorBrushResource["WindowsTitleBackground"];
            }
        }
        #endregion

        #region - QuickLoad Theme Resource -
        /// <summary>
        /// Field initializers run before the static constructor body, so these dictionaries exist
        /// by the time their Source is assigned.
        /// </summary>
        static readonly ResourceDictionary ImageResource = new ResourceDictionary();
        static readonly ResourceDictionary WindowStyleResource = new ResourceDictionary();
        static readonly ResourceDictionary ScrollViewerStyleResource = new ResourceDictionary();
        static readonly ResourceDictionary ColorBrushResource = new ResourceDictionary();
        static readonly ResourceDictionary ComboBoxResource = new ResourceDictionary();
        static readonly ResourceDictionary TextEditorResource = new ResourceDictionary();
        static readonly ResourceDictionary PasswordEditorResource = new ResourceDictionary();


        /// <summary>
        /// Setting Source loads and parses each file at once. The relative URIs use the WPF pack
        /// "component" form, so each file must be compiled as a resource into the LabelCloud.WPFUI
        /// assembly. If any file fails to load, the error surfaces as TypeInitializationException,
        /// and every later use of LcResources fails the same way.
        /// </summary>
        static LcResources()
        {
            ImageResource.Source = new Uri("/LabelCloud.WPFUI;component/Themes/ImageRources.xaml", UriKind.Relative);
            WindowStyleResource.Source = new Uri("/LabelCloud.WPFUI;component/Themes/WindowsStyle.xaml", UriKind.Relative);
            ColorBrushResource.Source = new Uri("/LabelCloud.WPFUI;component/Themes/ColorBrush.xaml", UriKind.Relative);
            ComboBoxResource.Source = new Uri("/LabelCloud.WPFUI;component/Themes/ComboBox.xaml", UriKind.Relative);
            TextEditorResource.Source = new Uri("/LabelCloud.WPFUI;component/Themes/TextEditor.xaml", UriKind.Relative);
            ScrollViewerStyleResource.Source = new Uri("/LabelCloud.WPFUI;component/Themes/ScrollViewer.xaml", UriKind.Relative);
            PasswordEditorResource.Source = new Uri("/LabelCloud.WPFUI;component/Themes/TextEditor.xaml", UriKind.Relative);
        }

        /// <summary>
        /// Loads loose XAML from disk; a missing file raises SelvirioException before any stream is
        /// opened.
        /// </summary>
        public static ResourceDictionary FromLocalFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                throw new SelvirioException("ResourceDictionary file[{0}] not found!", fileName);
            }
            using (FileStream fs = new FileStream(fileName, FileMode.Open))
            {
                // XamlReader.Load builds the whole object tree from the stream before the stream
                // is closed. A root element that is not a ResourceDictionary makes the cast throw
                // InvalidCastException.
                ResourceDictionary result = (ResourceDictionary)System.Windows.Markup.XamlReader.Load(fs);
                fs.Close();
                return result;
            }
        }
        #endregion
    }
}
