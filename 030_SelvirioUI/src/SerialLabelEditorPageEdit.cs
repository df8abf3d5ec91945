/*
 * Lets a user choose which schema rows appear in a query grid and on an editor page, and in what
 * order. The left grid binds to the whole source, with checkboxes for the two flags. The right
 * side shows two filtered, sorted views of the same table. Ticking a flag renumbers that view's
 * order column through a ColumnChanged handler, and the arrow buttons swap order values between
 * neighbouring rows.
 */
using System;
using System.Windows.Forms;

using Selvirio.Data;

namespace Selvirio.UI {
    public partial class SerialLabelEditorPageEdit : SelvirioControl {
        SmartSource serialLabelScheamSource;
        public SmartSource SerialLabelScheamSource {
            get { return serialLabelScheamSource; }
            // The value must not be null, because its CurrentTable is used right away; the handler
            // is first removed from the previous table so it does not fire twice.
            set {
                if (serialLabelScheamSource != null) {
                    serialLabelScheamSource.CurrentTable.ColumnChanged -= new System.Data.DataColumnChangeEventHandler(CurrentTable_ColumnChanged);
                }
                serialLabelScheamSource = value;
                serialLabelScheamSource.CurrentTable.ColumnChanged += new System.Data.DataColumnChangeEventHandler(CurrentTable_ColumnChanged);

                storeAllGrid.DataSource = serialLabelScheamSource;

                // The source's own filter is wrapped in parentheses before the flag is appended,
                // so an OR inside it cannot escape the AND; for example, "FSchemaID=5" becomes
                // "(FSchemaID=5) AND FIsStoreGrid=1", sorted by FStoreGridOrder.
                System.Data.DataView v = new System.Data.DataView(serialLabelScheamSource.CurrentTable,
                    string.Format("({0}) AND {1}", serialLabelScheamSource.CurrentRowFilter, "FIsStoreGrid=1"), "FStoreGridOrder", System.Data.DataViewRowState.CurrentRows);
                storeGrid.DataSource = v;
                storeView.BestFitColumns();

                System.Data.DataView v1 = new System.Data.DataView(serialLabelScheamSource.CurrentTable,
                    string.Format("({0}) AND {1}", serialLabelScheamSource.CurrentRowFilter, "FIsEditorPage=1"), "FEditorOrder", System.Data.DataViewRowState.CurrentRows);
                editorGrid.DataSource = v1;
                editorView.BestFitColumns();
            }
        }

        /// <summary>
        /// When a flag changes, walks the matching view in its current sort order and writes 1..n
        /// into its order column; for example, orders 1, 2, 4 after a row is unticked become 1, 2,
        /// 3. Writing the order column raises ColumnChanged again, but neither branch matches that
        /// column, so the handler does not recurse.
        /// </summary>
        void CurrentTable_ColumnChanged(object sender, System.Data.DataColumnChangeEventArgs e) {
            if (e.Column == serialLabelScheamSource.CurrentTable.Columns["FIsStoreGrid"]) {
                // Commit the flag first so the view holds the new membership before renumbering.
                e.Row.EndEdit();
                System.Data.DataView v = (System.Data.DataView)storeGrid.DataSource;
                int index = 1;

                foreach (System.Data.DataRowView row in v) {
                    row["FStoreGridOrder"] = index++;
                    row.EndEdit();
                }
            }
            if (e.Column == serialLabelScheamSource.CurrentTable.Columns["FIsEditorPage"]) {
                // Same commit-then-renumber steps as above, for the editor-page view and
                // FEditorOrder.
                e.Row.EndEdit();
                System.Data.DataView v = (System.Data.DataView)editorGrid.DataSource;
                int index = 1;

                foreach (System.Data.DataRowView row in v) {
                    row["FEditorOrder"] = index++;
                    row.EndEdit();
                }
            }
        }


        public SerialLabelEditorPageEdit() {
            InitializeComponent();
            // Editor and button handlers are attached on Load rather than here.
            this.Load += new EventHandler(SerialLabelEditorPageEdit_Load);
        }

        private void SerialLabelEditorPageEdit_Load(object sender, EventArgs e) {
            rpiStoreAllCheck.CheckedChanged += new EventHandler(rpiStoreAllCheck_CheckedChanged);
            rpiStoreGridCheck.CheckedChanged += new EventHandler(rpiStoreGridCheck_CheckedChanged);
            rpiEditorCheck.CheckedChanged += new EventHandler(rpiEditorCheck_CheckedChanged);

            btnGridMoveUp.Click += new EventHandler(btnGridMoveUp_Click);
            btnGridMoveDown.Click += new EventHandler(btnGridMoveDown_Click);
            btnEditorMoveUp.Click += new EventHandler(btnEditorMoveUp_Click);
            btnEditorMoveDown.Click += new EventHandler(btnEditorMoveDown_Click);
        }

        void btnGridMoveUp_Click(object sender, EventArgs e) {
            btnMoveUp_Click(storeView, "FStoreGridOrder");
        }
        void btnGridMoveDown_Click(object sender, EventArgs e) {
            btnMoveDown_Click(storeView, "FStoreGridOrder");
        }

        void btnEditorMoveUp_Click(object sender, EventArgs e) {
            btnMoveUp_Click(editorView, "FEditorOrder");
        }
        void btnEditorMoveDown_Click(object sender, EventArgs e) {
            btnMoveDown_Click(editorView, "FEditorOrder");
        }

        /// <summary>
        /// Only the first selected row moves; if either handle yields no DataRowView, nothing
        /// changes.
        /// </summary>
        void btnMoveUp_Click(DevExpress.XtraGrid.Views.Grid.GridView gridView1, string orderField) {
            int[] count = gridView1.GetSelectedRows();
            if (count.Length == 0)
                return;
            System.Data.DataRowView rowSelect = gridView1.GetRow(count[0]) as System.Data.DataRowView;
            System.Data.DataRowView rowPrev = gridView1.GetRow(count[0] - 1) as System.Data.DataRowView;

            if (rowSelect == null || rowPrev == null)
                return;
            ChangedTwoRowOrder(rowSelect, rowPrev, orderField);
            // The DataView is sorted by the order field, so after the swap the moved row sits one
            // handle higher, and the selection follows it.
            gridView1.SelectRow(count[0] - 1);
        }

        void btnMoveDown_Click(DevExpress.XtraGrid.Views.Grid.GridView gridView1, string orderField) {
            int[] count = gridView1.GetSelectedRows();
            if (count.Length == 0)
                return;
            System.Data.DataRowView rowSelect = gridView1.GetRow(count[0]) as System.Data.DataRowView;
            System.Data.DataRowView rowPrev = gridView1.GetRow(count[0] + 1) as System.Data.DataRowView;

            if (rowSelect == null || rowPrev == null)
                return;
            ChangedTwoRowOrder(rowSelect, rowPrev, orderField);
            // Same as above, one handle lower.
            gridView1.SelectRow(count[0] + 1);
        }

        /// <summary>
        /// Exchanges the two order values, e.g. 2 and 3 become 3 and 2, then commits both rows so
        /// the sorted DataView repositions them.
        /// </summary>
        private void ChangedTwoRowOrder(System.Data.DataRowView row1, System.Data.DataRowView row2, string orderField) {
            object order = row1[orderField];
            row1[orderField] = row2[orderField];
            row2[orderField] = order;

            row1.EndEdit();
            row2.EndEdit();
        }

        void rpiEditorCheck_CheckedChanged(object sender, EventArgs e) {
            // Posts the checkbox value to the row at once, so the table change, and any
            // renumbering, happens on the click instead of when the cell loses focus.
            editorView.PostEditor();
        }

        void rpiStoreGridCheck_CheckedChanged(object sender, EventArgs e) {
            storeView.PostEditor();
        }

        void rpiStoreAllCheck_CheckedChanged(object sender, EventArgs e) {
            storeAllView.PostEditor();
        }


        internal override void OnInitLocalLangStrings() {
        }
    }
}
