using System;

namespace LabelCloud.WPFUI
{
    /// <summary>
    /// Shows a page of the LabelCloud web site (app store, module orders) under a title.
    /// </summary>
    public partial class WebViewWindow
    {
        public WebViewWindow(string title, string url)
        {
            InitializeComponent();
            Title = title;
            webView.Navigate(new Uri(url));
        }
    }
}
