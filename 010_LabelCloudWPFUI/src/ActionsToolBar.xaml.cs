using System.Collections.Generic;

namespace LabelCloud.WPFUI
{
    /// <summary>
    /// The action bar of a hosted WinForms page: one button per action link, run by ActionToolBarCommand.
    /// </summary>
    public partial class ActionsToolBar
    {
        public ActionsToolBar()
        {
            InitializeComponent();
        }

        public IList<ActionInfoLink> ActionInfoLinks
        {
            get { return (IList<ActionInfoLink>)ItemsSource; }
            set { ItemsSource = value; }
        }
    }
}
