/*
 * Declares CanExecuteEventHandler, a delegate that takes a command parameter and returns a bool.
 */
namespace LabelCloud.WPFUI
{
    public delegate bool CanExecuteEventHandler(object parameter);
}
