/*
 * A window base class with bindable flags for the caption, the minimize and maximize buttons, and
 * the visual theme, all stored as dependency properties. When its template is applied, it takes
 * its style from LcResources.WindowStyle.
 */
using System.Windows;
using Microsoft.Windows.Shell;

namespace LabelCloud.WPFUI
{
    public class SelvirioWindow : Window
    {
        /// <summary>
        /// The default is computed once, when the class's static fields are initialized, from
        /// whether the current theme is Classic; a later theme change does not update it.
        /// </summary>
        public static readonly DependencyProperty IsClassicThemeProperty = DependencyProperty.Register(
            "IsClassicTheme", typeof(bool), typeof(SelvirioWindow), new PropertyMetadata(SystemParameters2.Current.UxThemeName == "Classic"));
        public static readonly DependencyProperty ShowMaxButtonProperty = DependencyProperty.Register(
            "ShowMaxButton", typeof(bool), typeof(SelvirioWindow), new PropertyMetadata(true));
        public static readonly DependencyProperty ShowMinButtonProperty = DependencyProperty.Register(
            "ShowMinButton", typeof(bool), typeof(SelvirioWindow), new PropertyMetadata(true));
        public static readonly DependencyProperty ShowCaptionProperty = DependencyProperty.Register(
            "ShowCaption", typeof(bool), typeof(SelvirioWindow), new PropertyMetadata(true));
        
	    public bool ShowCaption
	    {
		    get { return (bool)GetValue(ShowCaptionProperty); }
		    set { SetValue(ShowCaptionProperty, value); }
	    }
	    public bool ShowMinButton
        {
		    get { return (bool)GetValue(ShowMinButtonProperty); }
		    set { SetValue(ShowMinButtonProperty, value); }
	    }
	    public bool ShowMaxButton
	    {
		    get { return (bool)GetValue(ShowMaxButtonProperty); }
		    set { SetValue(ShowMaxButtonProperty, value); }
	    }
        public bool IsClassicTheme
        {
            get { return (bool) GetValue(IsClassicThemeProperty); }
        }

        public override void OnApplyTemplate()
        {
            // Reading LcResources here runs its static constructor, which loads all its
            // dictionaries the first time any window applies its template.
            this.Style = LcResources.WindowStyle;
        }
    }
}
