/*
 * Provides a grid for editing the field schema of serial-number labels: each row describes one
 * field with a storage name, caption, data type, default value and required flag. The grid is
 * bound to the schema source in RegisterEditors, which also wires the add and remove buttons,
 * default-value validation and row-change handlers. When the current row changes, the data-type
 * editor and default-value editor are reconfigured for that row. Removing a non-label field also
 * deletes its matching row in the base label query source. Any cell change or add/remove rebuilds
 * the container's actions.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Data;

namespace Selvirio.UI
{
    public class SerialLabelSchemaFrame : FrameBase
    {
        #region 声明与初始化

        #region 属性 - dsSerialLabelSchema

        /// <summary>
        /// Schema rows the grid edits. Looked up by key on every access; HasChanged and all row
        /// handlers read through it.
        /// </summary>
        protected SmartSource dsSerialLabelSchema
        {
            get { return Properties.GetValue<SmartSource>("dsSerialLabelSchema"); }
        }

        #endregion

        #region 属性 - dsBaseLabelQuery

        /// <summary>
        /// Second source kept in step with the schema: removing a source field deletes its matching
        /// row here by FNumber.
        /// </summary>
        protected SmartSource dsBaseLabelQuery
        {
            get { return Properties.GetValue<SmartSource>("dsBaseLabelQuery"); }
        }

        #endregion

        /// <summary>
        /// Holds the three localized "field kind" captions, fetched once in the constructor, so
        /// CustomColumnDisplayText does not call GetLangAtClient for every painted cell.
        /// </summary>
        private readonly IgnoreCaseHashtable fastRowCaption = new IgnoreCaseHashtable();

        public SerialLabelSchemaFrame()
        {
            InitializeComponent();
            fastRowCaption["Global_SerialLabelSchema_SystemColumn"] = Global.GetLangAtClient("Global_SerialLabelSchema_SystemColumn");
            fastRowCaption["Global_SerialLabelSchema_LabelColumn"] = Global.GetLangAtClient("Global_SerialLabelSchema_LabelColumn");
            fastRowCaption["Global_SerialLabelSchema_SourceColumn"] = Global.GetLangAtClient("Global_SerialLabelSchema_SourceColumn");
        }

        /// <summary>
        /// 指示界面已经改变,需要保存
        /// </summary>
        public override bool HasChanged
        {
            get
            {
                // Unsaved state is taken entirely from the schema source, so edits to
                // dsBaseLabelQuery alone do not mark the frame as changed.
                return dsSerialLabelSchema.HasChanged;
            }
        }

        /// <summary>
        /// 派生类中按需要重载，用以在InitEditors函数中注册需要服务器关联的编辑器
        /// </summary>
        public override void RegisterEditors()
        {
            base.RegisterEditors();
            // Binding happens before BestFitColumns so column widths are measured against the
            // loaded rows.
            gridControl1.DataSource = dsSerialLabelSchema;
            gridView1.CustomColumnDisplayText += gridView1_CustomColumnDisplayText;
            gridView1.BestFitColumns();
            // Every cell edit in the schema table triggers an action rebuild.
            dsSerialLabelSchema.CurrentTable.ColumnChanged += CurrentTable_ColumnChanged;
            dsSerialLabelSchema.PositionChanged += dsSerialLabelSchema_PositionChanged;
            // The data-type editor starts with no type argument; PositionChanged narrows it per
            // row.
            LabelDataTypeHelper.SetFieldSchemaEditor(rpiDataType);
            btnAddColumn.Click += btnAddColumn_Click;
            btnRemoveColumn.Click += btnRemoveColumn_Click;
            rpiDefaultValue.Validating += rpiDefaultValue_Validating;
        }

        /// <summary>
        /// An empty value always passes; otherwise the text must parse as the row's FDataType. For
        /// example, "yes" on a Bool field fails Boolean.Parse, the edit is cancelled and the parse
        /// message is raised as a SelvirioException.
        /// </summary>
        private void rpiDefaultValue_Validating(object sender, CancelEventArgs e)
        {
            DataRowView rowView = dsSerialLabelSchema.CurrentRowView;
            string value = ((TextEdit) sender).EditValue.ToString();
            if(String.IsNullOrEmpty(value)) return;
            try
            {
                switch ((LabelFieldType) rowView.Row["FDataType"])
                {
                    case LabelFieldType.Bool:
                        Boolean.Parse(value);
                        break;
                    case LabelFieldType.Float:
                    case LabelFieldType.Double:
                        Double.Parse(value);
                        break;
                    case LabelFieldType.DateTime:
                    case LabelFieldType.Date:
                    case LabelFieldType.Time:
                        // The exact, case-sensitive text "{GETDATE}" is accepted for date and time
                        // fields without parsing.
                        if (value.Equals("{GETDATE}")) return;
                        DateTime.Parse(value);
                        break;
                    case LabelFieldType.Guid:
                        // Likewise "{NEWID}" is accepted for Guid fields; any other text must be a
                        // valid Guid.
                        if (value.Equals("{NEWID}")) return;
                        new Guid(value);
                        break;
                    case LabelFieldType.String:
                    case LabelFieldType.Image:
                    case LabelFieldType.File:
                    case LabelFieldType.SubQuery:
                        break;
                    default:
                        // An unlisted field type is rejected too: the exception is caught below
                        // and cancels the edit.
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception ex)
            {
                // Cancel is set before the rethrow so the edit is refused whether or not the
                // raised exception is handled further up.
                e.Cancel = true;
                throw new SelvirioException(ex.Message);
            }
        }

        /// <summary>
        /// 增加列按钮的事件处理
        /// </summary>
        private void btnAddColumn_Click(object sender, EventArgs e)
        {
            dsSerialLabelSchema.AddNew();
            // Commits the new row to the view before the container rebuilds its actions.
            gridView1.UpdateCurrentRow();
            FrameContainer.ReBuildActions();
        }

        /// <summary>
        /// 移除列按钮的事件处理
        /// </summary>
        private void btnRemoveColumn_Click(object sender, EventArgs e)
        {
            int[] rows = gridView1.GetSelectedRows();
            // Acts only when exactly one row is selected; no selection or a multi-selection does
            // nothing.
            if (rows.Length != 1) return;
            DataRowView rowView = (DataRowView)gridView1.GetRow(rows[0]);
            if (rowView == null) return;
            if (rowView.GetValue<bool>("FIsSystemColumn"))
            {
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_SerialLabelSchema_SystemColumnCantRemove"));
                return;
            }
            // The prompt without a name is used when FName is empty; otherwise FName is passed as
            // the message argument.
            if (!LtMessageBox.MessageQuestion(String.IsNullOrEmpty(rowView.GetValue<string>("FName")) ? Global.GetLangAtClient("Global_SerialLabelSchema_ConfirmRemove") : Global.GetLangAtClient("Global_SerialLabelSchema_ConfirmRemove1"), rowView["FName"])) return;

            // Label-only fields have no counterpart in dsBaseLabelQuery, so only other fields look
            // one up.
            if (!rowView.GetValue<bool>("FIsAttchColumn"))
            {
                // Tries FRefColumnNumber, then FNumber, then FSourceColumnNumber. For example, if
                // the first lookup returns -1 and the second finds position 3, row 3 is deleted
                // and the third key is never tried.
                int browsPosition = dsBaseLabelQuery.Find("FNumber", rowView["FRefColumnNumber"]);
                if (browsPosition == -1) browsPosition = dsBaseLabelQuery.Find("FNumber", rowView["FNumber"]);
                if (browsPosition == -1) browsPosition = dsBaseLabelQuery.Find("FNumber", rowView["FSourceColumnNumber"]);
                if (browsPosition != -1)
                {
                    // Delete works on CurrentRowView, so the position has to be moved to the found
                    // row first.
                    dsBaseLabelQuery.Position = browsPosition;
                    dsBaseLabelQuery.CurrentRowView.Delete();
                }
            }
            gridView1.DeleteRow(rows[0]);
            FrameContainer.ReBuildActions();
        }

        private void gridView1_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            // FDisplayFormat's stored value is never shown; its text comes from the row flags. A
            // system field shows the system caption even when FIsAttchColumn is also set; a row
            // with neither flag shows the source caption.
            if (colFDisplayFormat == e.Column)
            {
                DataRowView rowView = (DataRowView)gridView1.GetRow(e.RowHandle);
                if (rowView == null) return;
                if (rowView.GetValue<bool>("FIsSystemColumn"))
                    e.DisplayText = fastRowCaption.GetString("Global_SerialLabelSchema_SystemColumn");
                else if (rowView.GetValue<bool>("FIsAttchColumn"))
                    e.DisplayText = fastRowCaption.GetString("Global_SerialLabelSchema_LabelColumn");
                else
                    e.DisplayText = fastRowCaption.GetString("Global_SerialLabelSchema_SourceColumn");
            }
        }

        #endregion

        #region Events

        private void CurrentTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // 属性需要重新构建动作菜单和ToolStrip按钮的时候调用
            FrameContainer.ReBuildActions();
        }

        private void dsSerialLabelSchema_PositionChanged(object sender, EventArgs e)
        {
            DataRowView currentRow = dsSerialLabelSchema.CurrentRowView;
            // Unchanged rows use their current type. Modified rows use the type they were loaded
            // with when an original version exists. Added and other states get the untyped editor.
            switch (currentRow.Row.RowState)
            {
                case DataRowState.Unchanged:
                    LabelDataTypeHelper.SetFieldSchemaEditor(rpiDataType, (LabelFieldType) currentRow["FDataType"]);
                    break;
                case DataRowState.Modified:
                    LabelFieldType newType;
                    if (currentRow.Row.HasVersion(DataRowVersion.Original))
                    {
                        newType = (LabelFieldType) currentRow.Row["FDataType", DataRowVersion.Original];
                    }
                    else
                    {
                        newType = (LabelFieldType) currentRow.Row["FDataType"];
                    }
                    LabelDataTypeHelper.SetFieldSchemaEditor(rpiDataType, newType);
                    break;
                default:
                    LabelDataTypeHelper.SetFieldSchemaEditor(rpiDataType);
                    break;
            }
            LabelFieldType dataType = (LabelFieldType)currentRow.Row["FDataType"];
            // The default value is read-only for File and Image fields, and for every system field
            // except FQty. For example, a system FQty Double field stays editable, while any other
            // system field is locked.
            rpiDefaultValue.ReadOnly = dataType == LabelFieldType.File || dataType == LabelFieldType.Image
                || (currentRow.GetValue<bool>("FIsSystemColumn") && !Equals(currentRow["FNumber"], "FQty"));
        }

        #endregion Events

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the container's components before the base class disposes the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private IContainer components;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.SimpleButton btnRemoveColumn;
        private DevExpress.XtraEditors.SimpleButton btnAddColumn;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colFNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colFName;
        private DevExpress.XtraGrid.Columns.GridColumn colFDataType;
        private DevExpress.XtraGrid.Columns.GridColumn colFDefaultValue;
        private DevExpress.XtraGrid.Columns.GridColumn colFMustInput;
        /// <summary>
        /// Not editable or focusable; its cell text comes from gridView1_CustomColumnDisplayText.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colFDisplayFormat;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiCheck;
        /// <summary>
        /// Its item list is reset from LabelDataTypeHelper each time the current schema row
        /// changes.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiDataType;
        /// <summary>
        /// Validated against the row's data type, and made read-only per row in
        /// dsSerialLabelSchema_PositionChanged.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rpiDefaultValue;

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.btnRemoveColumn = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddColumn = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFDataType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiDataType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colFDefaultValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiDefaultValue = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colFMustInput = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colFDisplayFormat = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDataType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDefaultValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheck)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.labelControl5);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(640, 37);
            this.panelControl1.TabIndex = 2;
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Font = new System.Drawing.Font("Tahoma", 16F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
            this.labelControl5.Location = new System.Drawing.Point(5, 5);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(207, 27);
            this.labelControl5.TabIndex = 0;
            this.labelControl5.Text = "流水号标签结构管理";
            // 
            // btnRemoveColumn
            // 
            this.btnRemoveColumn.Appearance.Options.UseTextOptions = true;
            this.btnRemoveColumn.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.btnRemoveColumn.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnRemoveColumn.Location = new System.Drawing.Point(71, 43);
            this.btnRemoveColumn.Name = "btnRemoveColumn";
            this.btnRemoveColumn.Size = new System.Drawing.Size(60, 24);
            this.btnRemoveColumn.TabIndex = 7;
            this.btnRemoveColumn.Text = "移除列";
            // 
            // btnAddColumn
            // 
            this.btnAddColumn.Appearance.Options.UseTextOptions = true;
            this.btnAddColumn.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.btnAddColumn.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnAddColumn.Location = new System.Drawing.Point(5, 43);
            this.btnAddColumn.Name = "btnAddColumn";
            this.btnAddColumn.Size = new System.Drawing.Size(60, 24);
            this.btnAddColumn.TabIndex = 6;
            this.btnAddColumn.Text = "添加列";
            // 
            // gridControl1
            // 
            this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl1.Location = new System.Drawing.Point(0, 73);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiCheck,
            this.rpiDataType,
            this.rpiDefaultValue});
            this.gridControl1.Size = new System.Drawing.Size(640, 407);
            this.gridControl1.TabIndex = 8;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFNumber,
            this.colFName,
            this.colFDataType,
            this.colFDefaultValue,
            this.colFMustInput,
            this.colFDisplayFormat});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // colFNumber
            // 
            this.colFNumber.Caption = "存储名称";
            this.colFNumber.FieldName = "FNumber";
            this.colFNumber.Name = "colFNumber";
            this.colFNumber.OptionsColumn.AllowEdit = false;
            this.colFNumber.OptionsColumn.ReadOnly = true;
            this.colFNumber.Visible = true;
            this.colFNumber.VisibleIndex = 5;
            this.colFNumber.Width = 108;
            // 
            // colFName
            // 
            this.colFName.Caption = "标题";
            this.colFName.FieldName = "FName";
            this.colFName.Name = "colFName";
            this.colFName.Visible = true;
            this.colFName.VisibleIndex = 1;
            this.colFName.Width = 130;
            // 
            // colFDataType
            // 
            this.colFDataType.Caption = "数据类型";
            this.colFDataType.ColumnEdit = this.rpiDataType;
            this.colFDataType.FieldName = "FDataType";
            this.colFDataType.Name = "colFDataType";
            this.colFDataType.Visible = true;
            this.colFDataType.VisibleIndex = 2;
            this.colFDataType.Width = 120;
            // 
            // rpiDataType
            // 
            this.rpiDataType.AutoHeight = false;
            this.rpiDataType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.rpiDataType.Name = "rpiDataType";
            // 
            // colFDefaultValue
            // 
            this.colFDefaultValue.Caption = "默认值";
            this.colFDefaultValue.ColumnEdit = this.rpiDefaultValue;
            this.colFDefaultValue.FieldName = "FDefaultValue";
            this.colFDefaultValue.Name = "colFDefaultValue";
            this.colFDefaultValue.Visible = true;
            this.colFDefaultValue.VisibleIndex = 3;
            this.colFDefaultValue.Width = 107;
            // 
            // rpiDefaultValue
            // 
            this.rpiDefaultValue.AutoHeight = false;
            this.rpiDefaultValue.Name = "rpiDefaultValue";
            // 
            // colFMustInput
            // 
            this.colFMustInput.Caption = "必填";
            this.colFMustInput.ColumnEdit = this.rpiCheck;
            this.colFMustInput.FieldName = "FMustInput";
            this.colFMustInput.Name = "colFMustInput";
            this.colFMustInput.Visible = true;
            this.colFMustInput.VisibleIndex = 0;
            this.colFMustInput.Width = 38;
            // 
            // rpiCheck
            // 
            this.rpiCheck.AutoHeight = false;
            this.rpiCheck.Caption = "Check";
            this.rpiCheck.Name = "rpiCheck";
            this.rpiCheck.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            // 
            // colFDisplayFormat
            // 
            this.colFDisplayFormat.Caption = "字段性质";
            this.colFDisplayFormat.FieldName = "FDisplayFormat";
            this.colFDisplayFormat.Name = "colFDisplayFormat";
            this.colFDisplayFormat.OptionsColumn.AllowEdit = false;
            this.colFDisplayFormat.OptionsColumn.AllowFocus = false;
            this.colFDisplayFormat.OptionsColumn.ReadOnly = true;
            this.colFDisplayFormat.Visible = true;
            this.colFDisplayFormat.VisibleIndex = 4;
            this.colFDisplayFormat.Width = 94;
            // 
            // SerialLabelSchemaFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.btnRemoveColumn);
            this.Controls.Add(this.btnAddColumn);
            this.Controls.Add(this.panelControl1);
            this.Name = "SerialLabelSchemaFrame";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDataType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDefaultValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheck)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

    }
}
