using System.Linq;
using System.Windows;

namespace LabelCloud.WPFUI
{
    /// <summary>
    /// The modules of the domain's apps and their authorised users, over the shared ModuleManagerWindowState.
    /// </summary>
    public partial class ModuleManagerWindow
    {
        /// <summary>
        /// The app instance whose modules show first.
        /// </summary>
        public string DefaultAppInstanceKey { get; set; }

        public ModuleManagerWindow()
        {
            InitializeComponent();
            DataContext = ModuleManagerWindowState.Instance;
            Loaded += ModuleManagerWindow_Loaded;
        }

        private void ModuleManagerWindow_Loaded(object sender, RoutedEventArgs e)
        {
            var state = ModuleManagerWindowState.Instance;
            state.RefreshAppPlugs();
            var appPlug = state.AppPlugSource.FirstOrDefault(p => p.FInstanceKey == DefaultAppInstanceKey);
            if (appPlug != null)
                state.CurrAppPlug = appPlug;
        }
    }
}
