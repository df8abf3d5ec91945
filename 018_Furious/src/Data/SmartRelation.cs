/*
 * A designer-hidden component pairing parent columns with current-table columns to link two
 * SmartSource tables. Both lists are created empty on first read. A null passed to the constructor
 * is therefore replaced by an empty list instead of being returned.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Furious.Data;

namespace Furious.Data
{
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class SmartRelation : FuriousComponent
    {
        private List<SmartColumn> parentColumns;
        /// <summary>
        /// Content visibility makes the designer serialize the list's items, not the property,
        /// which is why it is read-only.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<SmartColumn> ParentColumns
        {
            get { return parentColumns ?? (parentColumns = new List<SmartColumn>()); }
        }

        private List<SmartColumn> currentColumns;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<SmartColumn> CurrentColumns
        {
            get { return currentColumns ?? (currentColumns = new List<SmartColumn>()); }
        }

        public SmartRelation(List<SmartColumn> parentColumns, List<SmartColumn> currentColumns)
        {
            this.parentColumns = parentColumns;
            this.currentColumns = currentColumns;
        }

        public SmartRelation()
        {
  
        }
    }
}
