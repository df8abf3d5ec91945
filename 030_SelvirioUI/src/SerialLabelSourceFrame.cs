/*
 * Shows the scheme's source-attached columns in a grid over a filtered DataView of the container's
 * dsSerialLabelSchema table, and lets the user add or delete them there. RegisterEditors builds
 * that view, so the grid has no rows until it has run. Both buttons change the shared source first
 * and then call FrameContainer.ReBuildActions, so the container's actions follow the new
 * HasChanged, which this page inherits from dsSerialLabelSchema.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Selvirio.Common;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Selvirio.Business;
using Selvirio.Data;

namespace Selvirio.UI
{
    /// <summary>
    /// The source page of a serial-label scheme in SerialLabelSettingControl: the scheme's columns taken
    /// from its source (FIsAttchColumn; the container marks the rows added here so), added and removed
    /// on the container's dsSerialLabelSchema. Written from its caller.
    /// </summary>
    public class SerialLabelSourceFrame : SerialLabelSchemaPage
    {
        private readonly GridControl gridControl1 = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView gridView1 = new GridView();

        public SerialLabelSourceFrame()
        {
            gridControl1.MainView = gridView1;
            var btnAdd = new SimpleButton { Text = Global.GetLangAtClient("Global_Common_Append"), Dock = DockStyle.Left };
            var btnRemove = new SimpleButton { Text = Global.GetLangAtClient("Global_Common_Delete"), Dock = DockStyle.Left };
            btnAdd.Click += (sender, e) => { dsSerialLabelSchema.AddNew(); FrameContainer.ReBuildActions(); };
            btnRemove.Click += (sender, e) =>
            {
                var row = gridView1.GetFocusedDataRow();
                // Rows with FIsSystemColumn set are never deleted here. With no focused row
                // nothing is deleted, but the actions are still rebuilt.
                if (row != null && !row.GetValue<bool>("FIsSystemColumn")) row.Delete();
                FrameContainer.ReBuildActions();
            };
            var bar = new PanelControl { Dock = DockStyle.Top, Height = 30 };
            bar.Controls.AddRange(new Control[] { btnRemove, btnAdd });
            Controls.Add(gridControl1);
            Controls.Add(bar);
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();
            // The container's current filter F becomes "(F) AND FIsAttchColumn=1", and an empty
            // filter becomes "(1=1) AND FIsAttchColumn=1". The parentheses keep an OR inside F
            // from escaping the AND. Rows are sorted by FOrder, and CurrentRows hides rows that
            // were deleted but not yet saved.
            gridControl1.DataSource = new DataView(dsSerialLabelSchema.CurrentTable,
                string.Format("({0}) AND FIsAttchColumn=1", string.IsNullOrEmpty(dsSerialLabelSchema.CurrentRowFilter) ? "1=1" : dsSerialLabelSchema.CurrentRowFilter),
                "FOrder", DataViewRowState.CurrentRows);
        }
    }
}
