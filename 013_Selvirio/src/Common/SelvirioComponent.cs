/*
 * Component base hidden from the toolbox that reports design mode whenever it is designing or has
 * any Site.
 */
using System.ComponentModel;

namespace Selvirio.Common
{
    [ToolboxItem(false)]
    public class SelvirioComponent : Component
    {
        [Browsable(false)]
        public bool IsDesignMode
        {
            get { return DesignMode || Site != null; }
        }
    }
}
