/*
 * Makes a SmartColumn that carries a fixed LookupColumnProperties instance, hidden from the
 * toolbox and the design surface, whose contents the designer serializes in place.
 */
using System.ComponentModel;

namespace Selvirio.Data
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class LookupColumn : SmartColumn
    {
        private readonly LookupColumnProperties lookupProperties = new LookupColumnProperties();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public LookupColumnProperties LookupProperties
        {
            get { return lookupProperties; }
        }
    }
}
