// The code half of BarcodesForm, written for the build from BarcodesForm.Designer.cs, which holds the whole window but
// not the frames its tree opens:
// the master node edits the barcode source as BarcodeSourceForm's does; the other nodes show the query or store
// columns (or the copy mappings) in a grid, each with the flags of its part of the barcode document.
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Furious.Data;

namespace Selvirio.UI
{
    public partial class BarcodesForm
    {
        public class BarcodesFirstFrame : BarcodeBaseInfoFrame
        {
        }

        public class BarcodesQueryColumnsFrame : BarcodeSourceQueryColumnsFrame
        {
        }

        /// <summary>The store columns the list shows and the append grid takes, and the report's.</summary>
        public class BarcodesStoreColumnsFrame : BarcodeSourceColumnsFrame
        {
            public BarcodesStoreColumnsFrame()
                : base("dsStoreColumn", "FChsName", "FAlias", "FIsReadonly", "FIsDisplayColumn", "FDisplayOrder", "FIsStoreColumn", "FStoreOrder",
                    "FIsReportColumn", "FReportOrder")
            {
            }
        }

        /// <summary>The store columns searched in the stored barcodes.</summary>
        public class BarcodesStoreHistoryFrame : BarcodeSourceColumnsFrame
        {
            public BarcodesStoreHistoryFrame() : base("dsStoreColumn", "FChsName", "FAlias", "FIsQueryColumn", "FQueryOrder") { }
        }

        /// <summary>The store columns shown as a barcode's properties.</summary>
        public class BarcodesInfoFrame : BarcodeSourceColumnsFrame
        {
            public BarcodesInfoFrame() : base("dsStoreColumn", "FChsName", "FAlias", "FIsPropertyColumn", "FPropertyOrder") { }
        }

        /// <summary>Which query column each store column is copied from; "map by alias" pairs the columns of one alias.</summary>
        public class BarcodesMappingFrame : BarcodeSourceColumnsFrame
        {
            public BarcodesMappingFrame()
                : base("dsCopyMapping", "FQueryColumnID", "FStoreColumnID")
            {
                var btnMapByAlias = new SimpleButton { Text = "Map by alias", Dock = DockStyle.Top };
                btnMapByAlias.Click += (sender, e) => MapByAlias();
                Controls.Add(btnMapByAlias);
            }

            private void MapByAlias()
            {
                var queryColumns = (SmartSource)Properties["dsQueryColumn"];
                var storeColumns = (SmartSource)Properties["dsStoreColumn"];
                foreach (DataRowView store in storeColumns.CurrentView)
                {
                    if (Rows.CurrentTable.Select(string.Format("FStoreColumnID = '{0}'", store["FRowID"])).Length > 0) continue;
                    foreach (DataRowView query in queryColumns.CurrentView)
                    {
                        if (!Equals(query["FAlias"], store["FAlias"])) continue;
                        DataRowView mapping = Rows.AddNew();
                        mapping["FRowID"] = Guid.NewGuid();
                        mapping["FQueryColumnID"] = query["FRowID"];
                        mapping["FStoreColumnID"] = store["FRowID"];
                        mapping.EndEdit();
                        break;
                    }
                }
                FrameContainer.ReBuildActions();
            }
        }
    }
}
