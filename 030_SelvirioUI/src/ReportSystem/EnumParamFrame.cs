/*
 * Binds EnumParam to a grid of value rows, each with simplified, traditional and English captions
 * and a data value. Cell edits and row additions or deletions all end in
 * FrameContainer.ReBuildActions. Each time the current row changes, the value column gets an
 * editor chosen by that row's FValueType, and editors are cached per type. AcceptChanges commits
 * and validates the current row, while CancelChanges rolls back both the grid and EnumParam.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using Furious.Data;
using Selvirio.UI.AdvancedQuery;
using DevExpress.XtraEditors.Repository;

namespace Selvirio.UI.ReportSystem
{
#pragma warning disable 1591
    public partial class EnumParamFrame : ReportSystemFrameBase
    {
        /// <summary>
        /// Holds one editor per FieldType, so revisiting a type reuses its RepositoryItem and its
        /// Modified handler is attached only once.
        /// </summary>
        private readonly Dictionary<FieldType, RepositoryItem> editorInstances
                = new Dictionary<FieldType, RepositoryItem>();

        public EnumParamFrame()
        {
            InitializeComponent();
        }

        public override bool HasChanged
        {
            get { return this.EnumParam.HasChanged; }
        }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            this.Text = "用户定义的枚举型查询参数";
            this.gcSelectColumns.DataSource = this.EnumParam;

            this.EnumParam.SourceEvents.CurrentTableRowDeleted += SourceEventsCurrentTableRowDeleted;
            this.EnumParam.SourceEvents.CurrentTableNewRow += SourceEventsCurrentTableNewRow;

            foreach (DevExpress.XtraGrid.Columns.GridColumn column in this.gvSelectColumns.Columns)
            {
                // Hooking every column's RealColumnEdit makes an edit in any cell run
                // RealColumnEditModified.
                column.RealColumnEdit.Modified += new EventHandler(this.RealColumnEditModified);
            }
        }

        private void RealColumnEditModified(object sender, EventArgs e)
        {
            // Returns without posting when the base frame reports that editor changes should not
            // raise events.
            if (!this.CanRaiseEditorValueChangedEvent) return;
            // The pending cell value is pushed into the data source first, so the rebuilt actions
            // see the new value.
            this.gvSelectColumns.PostEditor();
            this.FrameContainer.ReBuildActions();
        }

        private void SourceEventsCurrentTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            this.FrameContainer.ReBuildActions();
        }

        private void SourceEventsCurrentTableRowDeleted(object sender, DataRowChangeEventArgs e)
        {
            this.FrameContainer.ReBuildActions();
        }

        public override void AcceptChanges()
        {
            base.AcceptChanges();
            // Posting before EndEdit puts the in-grid value into the row that InputValidation then
            // checks; with no current row, nothing is validated.
            this.gvSelectColumns.PostEditor();
            if (this.EnumParam.CurrentRowView != null)
            {
                this.EnumParam.CurrentRowView.EndEdit();
                this.EnumParam.InputValidation(this.EnumParam.CurrentRowView.Row);
            }
        }

        public override void CancelChanges()
        {
            base.CancelChanges();
            this.gvSelectColumns.CancelUpdateCurrentRow();
            this.EnumParam.CancelChanges();
        }

        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);

            // Current must be a DataRow, or the cast throws.
            FieldType valueType = (FieldType)((DataRow)Current)["FValueType"];
            if (!editorInstances.ContainsKey(valueType))
            {
                switch (valueType)
                {
                    case FieldType.Int:
                        editorInstances.Add(FieldType.Int, EditorBuilder.Current.CreateRepositoryItem(typeof(int)));
                        break;
                    case FieldType.Boolean:
                        editorInstances.Add(FieldType.Boolean, EditorBuilder.Current.CreateRepositoryItem(typeof(Boolean)));
                        break;
                    case FieldType.Float:
                        editorInstances.Add(FieldType.Float, EditorBuilder.Current.CreateRepositoryItem(typeof(float)));
                        break;
                    case FieldType.DateTime:
                        editorInstances.Add(FieldType.DateTime, EditorBuilder.Current.CreateRepositoryItem(typeof(DateTime)));
                        break;
                    default:
                        // Any type other than Int, Boolean, Float or DateTime gets a string
                        // editor, cached under its own type.
                        editorInstances.Add(valueType, EditorBuilder.Current.CreateRepositoryItem(typeof(string)));
                        break;
                }
                editorInstances[valueType].Modified += new EventHandler(this.RealColumnEditModified);
            }
            RepositoryItem editor = editorInstances[valueType];
            // Only the value column changes editor, so the three caption columns keep their
            // defaults.
            this.colValue.ColumnEdit = editor;
        }
    }
#pragma warning restore 1591
}
