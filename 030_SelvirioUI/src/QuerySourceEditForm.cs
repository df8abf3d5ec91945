/*
 * Shows one bound row in a dialog: read-only labels for ordinary fields and text editors for
 * fields flagged as extended, all bound to the BindingSource passed in. Load rebuilds both layout
 * groups from the query-grid settings, or cancels when the service returns no extended fields.
 * Save commits the row's pending edit, sends the changed rows of the view's table to the store
 * service and accepts the changes before closing with OK.
 */
using System;
using System.Text;
using DevExpress.XtraEditors;
using LabelCloud.Business;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Data;
using Microsoft.Practices.Unity;
using LabelCloud.Business.DataServices;
using LabelCloud.Business.LabelServices;
using System.Windows.Forms;
using System.Data;

namespace Selvirio.UI
{
    public partial class QuerySourceEditForm : SelvirioForm
    {
        private readonly string domainNumber;
        private readonly string functionlKey;
        /// <summary>
        /// Each value is expected to be an IgnoreCaseHashtable with "caption", "field" and
        /// "isExpend" keys; any other value is skipped when the layout is built.
        /// </summary>
        private readonly IgnoreCaseHashtable queryGridSetting;
        private readonly BindingSource bindingSource;
        private readonly DataRow record;

        public QuerySourceEditForm(string domainNumber, string functionlKey, IgnoreCaseHashtable queryGridSetting, BindingSource bindingSource, DataRow record)
        {
            this.domainNumber = domainNumber;
            this.functionlKey = functionlKey;
            this.queryGridSetting = queryGridSetting;
            this.bindingSource = bindingSource;

            this.record = record;

            InitializeComponent();

            this.Load += QuerySourceEditForm_Load;
            btnSave.Click += BtnSave_Click;
            btnCancel.Click += (s, e) => { DialogResult = DialogResult.Cancel; };
        }

        private void QuerySourceEditForm_Load(object sender, EventArgs e)
        {
            var service = Common.Global.Instance.Container.Resolve<IQuerySourceEditService>("ServerObj");
            var expendFields = service.GetExpendFields(domainNumber, functionlKey);
            // The returned list is only checked for emptiness; which fields become editable is
            // decided by each setting's isExpend flag, not by this list.
            if (expendFields == null || expendFields.Count == 0)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }
            this.mainLayout.BeginUpdate();
            this.editLayout.BeginUpdate();
            // Clearing both groups drops items from any earlier build; BeginUpdate holds the
            // relayout until the matching EndUpdate calls after the loop.
            this.mainLayout.Clear();
            this.editLayout.Clear();
            foreach (var ph in queryGridSetting)
            {
                var fieldInfo = ph.Value as IgnoreCaseHashtable;
                if (null == fieldInfo)
                {
                    continue;
                }

                if (fieldInfo.GetValue<bool>("isExpend"))//扩展字段
                {
                    var captionText = fieldInfo.GetString("caption");
                    var control = new TextEdit();
                    // EditValue is bound to the column named by "field", so typing writes back
                    // into the current row through the binding source.
                    control.DataBindings.Add("EditValue", bindingSource, fieldInfo.GetString("field"));
                    editLayout.AddItem(captionText).Control = control;
                }
                else
                {
                    var captionText = fieldInfo.GetString("caption");
                    var control = new LabelControl();
                    control.DataBindings.Add("Text", bindingSource, fieldInfo.GetString("field"));

                    mainLayout.AddItem(captionText).Control = control;
                }
            }
            this.editLayout.EndUpdate();
            this.mainLayout.EndUpdate();
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                ActiveControl?.Focus();

                var dataView = this.bindingSource.DataSource as DataView;
                if (null == dataView)
                {
                    return;
                }

                // EndEdit commits proposed values so GetChanges sees them; for example, after one
                // edited TextEdit that row is Modified and GetChanges returns a one-row table.
                this.record.EndEdit();
                //判断是否修改过数据，若修改过将其保存
                var changedTable = dataView.Table.GetChanges();
                if (null != changedTable)
                {
                    foreach (DataRow row in changedTable.Rows)
                    {
                        // Only the copies in changedTable are tagged, and the table must have a
                        // __sourceEditType__ column or the indexer throws.
                        row["__sourceEditType__"] = 1;
                    }
                    var service = GlobalObject.Container.Resolve<IQuerySourceStoreCenter>("ServerObj");
                    service.PushQuerySourceAsyn(domainNumber, functionlKey, changedTable);
                }
                // Runs whether or not anything changed, so the rows return to Unchanged and a
                // second save sends nothing.
                dataView.Table.AcceptChanges();

                DialogResult = DialogResult.OK;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
