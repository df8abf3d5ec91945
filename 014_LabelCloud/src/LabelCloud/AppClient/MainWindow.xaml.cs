using LabelCloud.WPFUI;

namespace LabelCloud.AppClient
{
    /// <summary>
    /// The client's main window: channels, their functions and the running ones, system menus and mails, all bound to
    /// MainWindowState, which Program fills before it creates the window.
    /// </summary>
    public partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            MainWindowState.Instance.MainWindow = this;
            DataContext = MainWindowState.Instance;
        }
    }
}
