/*
 * Code-behind for the template detail dialog, which makes the Cancel button close the window.
 */
using System.Windows;
using System.Windows.Controls;

namespace LabelCloud.WPFUI.PrintTemplateStore
{
    /// <summary>
    /// TemplateDetailWindow.xaml 的交互逻辑
    /// </summary>
    public partial class TemplateDetailWindow : SelvirioWindow
    {
        public TemplateDetailWindow()
        {
            InitializeComponent();
            // This must come after InitializeComponent, which creates btnCancel.
            btnCancel.Click += (sender, e) =>
            {
                Close();
            };
        }
    }
}
