/*
 * Base component that reports whether it is being used inside a designer; a component with no
 * site, such as one created at run time, reports false.
 */
using System.ComponentModel;

namespace Furious
{
    [ToolboxItem(false)]
    public class FuriousComponent : Component 
    {
        [Browsable(false)]
        public bool IsDesignMode
        {
            get
            {
                return DesignMode || (Site != null && Site.DesignMode);
            }
        }
    }
}
