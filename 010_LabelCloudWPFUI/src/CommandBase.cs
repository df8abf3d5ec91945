using System;
using System.Windows.Input;

namespace LabelCloud.WPFUI
{
    /// <summary>
    /// The WPF command the views bind to: Execute hands the parameter to OnExecute, which each
    /// command overrides (calling the base first); every command can always run.
    /// </summary>
    public class CommandBase : ICommand
    {
        public event EventHandler CanExecuteChanged;

        public virtual bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            OnExecute(parameter);
        }

        protected virtual void OnExecute(object parameter)
        {
        }
    }
}
