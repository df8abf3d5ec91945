/*
 * Gives a container's parent control and a call to rebuild its actions.
 */
using System.Windows.Forms;

namespace Selvirio.UI
{
    public interface IFrameContainer
    {
        Control Parent { get;}
        void ReBuildActions();
    }
}
