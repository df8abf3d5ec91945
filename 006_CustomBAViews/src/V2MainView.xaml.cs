/*
 * Main installer window that binds the view model and treats closing the window as a cancel
 * request. It lets the user drag it with the left button and pushes its frame's data context onto
 * whatever page the frame is showing.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;
using CustomBA.ViewModels;

namespace CustomBA.Views
{
    /// <summary>
    /// V2MainView.xaml 的交互逻辑
    /// </summary>
    public partial class V2MainView
    {
        public V2MainView(InstallViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            // Closing the window by any means runs CancelCommand on the view model.
            Closed += (sender, e) => viewModel.CancelCommand.Execute(this);
        }


        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // DragMove only works while the left button is down, hence the check.
                this.DragMove();
            }

        }

        private void frame_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateFrameDataContext(sender, null);
        }

        private void frame_LoadCompleted(object sender, NavigationEventArgs e)
        {
            UpdateFrameDataContext(sender, e);
        }

        private void UpdateFrameDataContext(object sender, NavigationEventArgs e)
        {
            // Pages shown in a Frame do not inherit the frame's DataContext, so it is copied after
            // each load and whenever the frame's own context changes; the event arguments are not
            // used.
            var page = myFrame.Content as FrameworkElement;
            // Nothing to update while the frame is empty or its content is not a FrameworkElement.
            if (page == null) return;
            page.DataContext = myFrame.DataContext; // give the new content the data context for this installation phase
        }
    }
}
