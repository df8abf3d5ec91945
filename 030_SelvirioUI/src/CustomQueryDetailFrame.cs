// Written for the build from its caller (CqsForm, the "设置" node): the custom query's settings — the metadata
// table it queries (T_CustomQuerySetting.FQuerySourceID, read back by CustomQuerySettingBuilder) and its columns
// (T_CustomQueryColumns in CqsForm's dsCqc: local names, display/query flags, order), which are listed anew from
// the table's columns when another table is chosen. CqsForm saves both.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Furious.Data;
using Selvirio.Business.Metadata;

namespace Selvirio.UI
{
    /// <summary>
    /// The query-source editor is bound to FQuerySourceID through RegisterEditor, and the grid
    /// shows the dsCqc rows directly, so a column edit reaches that source rather than a registered
    /// editor.
    /// </summary>
    public class CustomQueryDetailFrame : FrameBase
    {
        private readonly MetadataTablePopupEdit txtQuerySource = new MetadataTablePopupEdit();
        private readonly DataGridView gridColumns = new DataGridView();

        public CustomQueryDetailFrame()
        {
            // The grid is added first and the Top editor last, so the editor is docked first and
            // the Fill grid takes only the space below it.
            txtQuerySource.Dock = DockStyle.Top;
            gridColumns.Dock = DockStyle.Fill;
            gridColumns.AllowUserToAddRows = false;
            gridColumns.AllowUserToDeleteRows = false;
            Controls.Add(gridColumns);
            Controls.Add(txtQuerySource);
        }

        private SmartSource ColumnSource
        {
            get { return (SmartSource)Properties["dsCqc"]; }
        }

        private Guid OwnerID
        {
            get { return (Guid)Properties["OwnerID"]; }
        }

        /// <summary>
        /// Properties must already hold OwnerID as a Guid (else the cast throws), dsCqc and dsCqs,
        /// because ColumnSource, OwnerID and OnQuerySourceChanged read them from here on.
        /// </summary>
        protected override void OnInitialization()
        {
            base.OnInitialization();
            txtQuerySource.OwnerId = OwnerID;
            gridColumns.DataSource = ColumnSource;
            gridColumns.DataBindingComplete += (sender, e) =>
            {
                // This runs after every rebind, so the key and link columns stay hidden whenever
                // the grid rebuilds its columns; a name the source lacks is skipped.
                foreach (string key in new[] { "FRowID", "FSettingID", "FLinkColumnID" })
                {
                    if (gridColumns.Columns.Contains(key)) gridColumns.Columns[key].Visible = false;
                }
            };
            // After a cell edit, HasChanged can become true through ColumnSource, so the container
            // rebuilds its actions to match.
            gridColumns.CellValueChanged += (sender, e) => FrameContainer.ReBuildActions();
            txtQuerySource.Editor.EditValueChanged += OnQuerySourceChanged;
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();
            RegisterEditor("FQuerySourceID", "FQuerySourceID", "EditValue", txtQuerySource.Editor);
        }

        public override bool HasChanged
        {
            // Column edits are held in dsCqc, not in the registered editors, so the base test
            // alone would miss them.
            get { return base.HasChanged || ColumnSource.HasChanged; }
        }

        /// <summary>
        /// A newly chosen table replaces the listed columns with one row per column of its primary source.
        /// </summary>
        private void OnQuerySourceChanged(object sender, EventArgs e)
        {
            // This skips values set while the frame loads a record (IsUpdating), as well as an
            // empty or non-Guid value, so opening a saved setting keeps its stored columns.
            if (IsUpdating || !(txtQuerySource.Editor.EditValue is Guid))
            {
                return;
            }
            // The rows are copied to a list first, because deleting a row takes it out of
            // CurrentView while the view is being enumerated.
            var oldRows = new List<DataRowView>();
            foreach (DataRowView rowView in ColumnSource.CurrentView)
            {
                oldRows.Add(rowView);
            }
            foreach (DataRowView rowView in oldRows)
            {
                rowView.Delete();
            }

            var builder = new SourceBuilder { DbAccess = DbSelvirio, Helper = CommonHelper };
            // The table is resolved for this owner, and only its primary source's columns become
            // rows.
            ISource source = builder.CreateSource((Guid)txtQuerySource.Editor.EditValue, OwnerID);
            // Each new row points at the current dsCqs setting row through that row's FRowID.
            object settingId = ((SmartSource)Properties["dsCqs"]).CurrentRowView["FRowID"];
            int order = 1;
            foreach (IColumn column in source.PrimarySource.Columns)
            {
                DataRowView row = ColumnSource.AddNew();
                row["FRowID"] = Guid.NewGuid();
                row["FSettingID"] = settingId;
                row["FLinkColumnID"] = column.Id;
                row["FCaption"] = CommonHelper.GetLocalName(column.Properties);
                foreach (string nameField in new[] { "FChsName", "FChtName", "FEnName" })
                {
                    // A name field that the column's properties lack is stored as DBNull.
                    row[nameField] = column.Properties.ContainsKey(nameField) ? column.Properties[nameField] : DBNull.Value;
                }
                // New columns start as shown and not queried, numbered 1, 2, 3 and onward in the
                // source's column order.
                row["FIsDisplayColumn"] = true;
                row["FIsQueryColumn"] = false;
                row["FOrder"] = order++;
                // EndEdit commits each row from AddNew before the next one is added.
                row.EndEdit();
            }
            FrameContainer.ReBuildActions();
        }
    }
}
