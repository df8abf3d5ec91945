/*
 * A SmartColumn carrying one LookupColumnProperties instance that is created with it and never
 * replaced; Content serialization makes the designer write that object's members instead of
 * assigning a new one.
 */
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace Furious.Data
{
    /// <summary>
    /// Lookup项
    /// </summary>
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class LookupColumn : SmartColumn
    {
        private readonly LookupColumnProperties lookupProperties=new LookupColumnProperties();

        #region 公共属性

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public LookupColumnProperties LookupProperties
        {
            get { return lookupProperties; }
        }
        #endregion
    }
}
