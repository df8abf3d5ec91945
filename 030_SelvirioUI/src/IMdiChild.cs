/*
 * Lets an MDI child expose the Windows Forms form it currently shows.
 */
using System.Windows.Forms;

namespace Selvirio.UI
{
    /// <summary>
    /// Mdi窗体的接口
    /// </summary>
    public interface IMdiChild
    {
        Form CurrentForm { get;}

    }
}
