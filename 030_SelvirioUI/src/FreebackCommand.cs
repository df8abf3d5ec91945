/*
 * Shows the feedback form as a modal dialog each time the command runs.
 */
using Selvirio.Common;

namespace Selvirio.UI
{
    public class FreebackCommand : CommandExecuteBase
    {
        public override void Execute(IgnoreCaseHashtable args)
        {
            FreebackForm form = new FreebackForm();
            form.ShowDialog();
        }

    }
}
