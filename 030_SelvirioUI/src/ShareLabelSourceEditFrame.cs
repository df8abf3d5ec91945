/*
 * Editor frame for one function row, the current DataRow with FNumber, FRowID and FExtConfig. It
 * edits two things. The first is an enableSourceEdit flag kept as an attribute of
 * /funcExt/shareLabel inside the row's FExtConfig XML. The second is an ordered list of extension
 * fields, each a name plus a .NET type name, held in a local DataTable bound to the grid. The
 * container calls UpdateEditorValues, and ReloadData then rebuilds the XML, the check box and the
 * table from the row and the IQuerySourceEditService. AcceptChanges writes the flag to the row,
 * the database and the service, then sends the field list; CancelChanges simply reloads. Edits to
 * the check box or the table call FrameContainer.ReBuildActions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Selvirio.Business;
using Selvirio.Data;
using Selvirio.Common;
using Selvirio.UI.Utils;
using LabelCloud.Business.LabelServices;
using Microsoft.Practices.Unity;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace Selvirio.UI
{
    public class ShareLabelSourceEditFrame : FrameBase
    {

        #region Fields

        /// <summary>
        /// Parsed in ReloadData, so AcceptChanges assumes a reload has happened first.
        /// </summary>
        private XmlDocument extConfig;
        private System.ComponentModel.IContainer components;
        private PanelControl panelControl1;
        private LabelControl labelControl5;
        private CheckEdit chkIsEnable;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private SimpleButton btnAddColumn;
        private SimpleButton btnRemoveColumn;
        private RepositoryItemImageComboBox cbiType;
        private RepositoryItemTextEdit rpiText;

        #endregion

        #region Properties

        /// <summary>
        /// GetChanges returns null when no row is added, modified or deleted, so field edits alone
        /// also count as changes.
        /// </summary>
        public override bool HasChanged
        {
            get { return base.HasChanged || this.expendSource.GetChanges() != null; }
        }

        /// <summary>
        /// The frame's T_Functional row, which the container hands in as its current object.
        /// </summary>
        public new DataRow Current
        {
            get { return (DataRow)base.Current; }
        }

        /// <summary>
        /// The LabelCloud server's database (FrameBase's is the older server's).
        /// </summary>
        protected new Selvirio.Data.ISingleDbAccess DbSelvirio
        {
            get { return Global.Instance.Container.Resolve<Selvirio.Data.ISingleDbAccess>("ServerObj"); }
        }

        protected IQuerySourceEditService QueryEditSvr
        {
            get { return this.GlobalObject.Container.Resolve<IQuerySourceEditService>("ServerObj"); }
        }

        /// <summary>
        /// The function number passed as the key to every service call.
        /// </summary>
        protected string CurrSettingFuncKey
        {
            get
            {
                return Current.GetValue<string>("FNumber");
            }
        }
        #endregion

        #region Constructors

        public ShareLabelSourceEditFrame()
        {
            this.InitializeComponent();

            // The check box handler is attached after InitializeComponent, so the designer's own
            // setup does not trigger it.
            this.Load += ShareLabelSourceEditFrame_Load;
            this.btnAddColumn.Click += BtnAddColumn_Click;
            this.btnRemoveColumn.Click += BtnRemoveColumn_Click;
            this.chkIsEnable.EditValueChanged += ChkIsEnable_EditValueChanged;
        }

        /// <summary>
        /// Columns and grid binding are added lazily on the first ReloadData.
        /// </summary>
        private readonly DataTable expendSource = new DataTable();

        #endregion

        #region Event Handlers

        /// <summary>
        /// 是否启用编辑按钮改变
        /// </summary>
        private void ChkIsEnable_EditValueChanged(object sender, EventArgs e)
        {
            // Sets the base flag that ReloadData clears, then asks the container to recompute its
            // actions.
            this.hasUnDefaultAction = true;
            this.FrameContainer.ReBuildActions();
        }

        #endregion

        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);

            this.ReloadData();
        }

        #region Button Events

        /// <summary>
        /// 添加列
        /// </summary>
        private void BtnAddColumn_Click(object sender, EventArgs e)
        {
            var dr = this.expendSource.NewRow();
            // The default name numbers on from the table's row count: with two rows the new one is
            // "备注3". The type defaults to "System.String", which matches the first type combo
            // item.
            dr["FieldName"] = string.Format("备注{0}", this.expendSource.Rows.Count + 1);
            dr["FieldType"] = typeof(string).FullName;
            this.expendSource.Rows.Add(dr);

            this.FrameContainer.ReBuildActions();
        }

        /// <summary>
        /// 删除列
        /// </summary>
        private void BtnRemoveColumn_Click(object sender, EventArgs e)
        {
            var idxs = this.gridView1.GetSelectedRows();
            foreach (var idx in idxs)
            {
                var dv = this.gridView1.GetRow(idx) as DataRowView;
                // Delete marks the row as Deleted, so AcceptChanges can skip it and HasChanged
                // sees the removal.
                dv?.Row.Delete();
            }

            this.FrameContainer.ReBuildActions();
        }

        #endregion

        public override void AcceptChanges()
        {
            // Any row error stops the whole save, including base.AcceptChanges, so the frame stays
            // changed.
            if (this.expendSource.GetErrors().Length > 0)
            {
                return;
            }

            var enable = this.chkIsEnable.Checked;

            #region 保存扩展配置

            var dicExt = new IgnoreCaseHashtable()
            {
                {  "enableSourceEdit" , enable }
            };
            // Only the enable attribute under /funcExt/shareLabel is written; the rest of the XML
            // stays as loaded.
            this.extConfig.SetAttributes("/funcExt/shareLabel", dicExt);

            // The in-memory row is updated as well as the database so a later reload reads the
            // same XML.
            Current["FExtConfig"] = this.extConfig.OuterXml;
            Current.EndEdit();

            DbSelvirio.ExecuteNonQuery("update t_functional set FExtConfig=@extCnf where FRowID=@rid", new IgnoreCaseHashtable()
            {
                { "@extCnf" , this.extConfig.OuterXml },
                { "@rid" , Current["FRowID"] }
            });

            // The service is told the new state on every save, whether or not the check box
            // changed.
            if (enable)
            {
                this.QueryEditSvr.EnableQuerySourceEdit(GlobalObject.GetDomainNumber(), this.CurrSettingFuncKey);
            }
            else
            {
                this.QueryEditSvr.DisableQuerySourceEdit(GlobalObject.GetDomainNumber(), this.CurrSettingFuncKey);
            }

            #endregion

            #region 保存列表信息

            // The whole list of remaining rows is sent, not just the changed ones. FOrder follows
            // current table order from 0, so rows A, deleted B and C are sent as A = 0 and C = 1.
            if (this.expendSource.GetChanges() != null)
            {
                // 向服务端更新数据

                var list = new List<IgnoreCaseHashtable>();
                var idx = 0;
                foreach (DataRow row in this.expendSource.Rows)
                {
                    if (row.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    list.Add(new IgnoreCaseHashtable()
                    {
                        { "FieldName" , row["FieldName"] },
                        { "FieldType" , row["FieldType"] },
                        { "FOrder" , idx }
                    });
                    idx++;
                }

                QueryEditSvr.UpdateExpendFields(GlobalObject.GetDomainNumber(), this.CurrSettingFuncKey, list);

                // Clearing row states here lets HasChanged turn false once the base save also
                // succeeds.
                expendSource.AcceptChanges();
            }
            #endregion

            base.AcceptChanges();
        }

        public override void CancelChanges()
        {
            // Reloading first discards table and check box edits before the base class resets its
            // own state.
            this.ReloadData();

            base.CancelChanges();
        }

        #region Helper Methods

        /// <summary>
        /// 重新加载数据
        /// </summary>
        private void ReloadData()
        {
            if (this.expendSource.Columns.Count == 0)
            {
                // FieldName rejects DBNull; FieldType has no such rule.
                this.expendSource.AddColumn("FieldName", typeof(string), "").AllowDBNull = false;
                this.expendSource.AddColumn("FieldType", typeof(string), "");

                // Any cell edit in the table makes the container recompute its actions.
                this.expendSource.ColumnChanged += (s, e) => this.FrameContainer.ReBuildActions();

                this.gridControl1.DataSource = this.expendSource;
            }


            var strExtConfig = Current.GetValue<string>("FExtConfig");

            // A row with no config gets an XML document with just an empty funcExt root, so the
            // load and attribute reads below have a document to work on.
            if (string.IsNullOrEmpty(strExtConfig))
            {
                using (var msExt = new MemoryStream())
                {
                    var xtExt = new XmlTextWriter(msExt, System.Text.Encoding.UTF8) { Formatting = Formatting.Indented };
                    xtExt.WriteStartDocument();
                    xtExt.WriteStartElement("funcExt");
                    xtExt.WriteEndDocument();
                    xtExt.Flush();
                    xtExt.Close();
                    strExtConfig = Encoding.UTF8.GetString(msExt.ToArray());
                }
            }

            this.extConfig = new XmlDocument();
            this.extConfig.Load(new MemoryStream(UTF8Encoding.UTF8.GetBytes(strExtConfig)));

            var dicExtCnf = this.extConfig.GetAttributies("/funcExt/shareLabel", false);

            // The check box shows the stored enableSourceEdit attribute read as a bool.
            this.chkIsEnable.EditValue = dicExtCnf.GetValue<bool>("enableSourceEdit");

            var list = this.QueryEditSvr.GetExpendFields(this.GlobalObject.GetDomainNumber(), this.CurrSettingFuncKey);
            // Rows are cleared and refilled from the service on every reload; a null list leaves
            // the table empty.
            this.expendSource.Rows.Clear();
            if (list != null)
            {
                foreach (var item in list)
                {
                    var row = this.expendSource.NewRow();
                    row["FieldName"] = item.GetString("FieldName");
                    row["FieldType"] = item.GetString("FieldType");
                    this.expendSource.Rows.Add(row);
                }
            }
            // Loaded rows are accepted so they count as unchanged, and only later user edits show
            // in HasChanged.
            this.expendSource.AcceptChanges();

            this.hasUnDefaultAction = false;

            this.FrameContainer.ReBuildActions();

        }

        #endregion

        private void ShareLabelSourceEditFrame_Load(object sender, EventArgs e)
        {
            // The captions are shown, but the stored value is the .NET type's full name, such as
            // "System.Int32".
            this.cbiType.Items.Add(new ImageComboBoxItem("字符串", typeof(string).FullName));
            this.cbiType.Items.Add(new ImageComboBoxItem("整数型", typeof(int).FullName));
            this.cbiType.Items.Add(new ImageComboBoxItem("数值型", typeof(double).FullName));

            this.cbiType.EditValueChanged += (s, e1) =>
            {
                // Posting on every change pushes the editor value into the DataTable at once, so
                // ColumnChanged fires and actions update while the user is still editing.
                this.gridView1.PostEditor();
            };

            this.rpiText.EditValueChanged += (s, e1) =>
            {
                this.gridView1.PostEditor();
            };
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion


        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.chkIsEnable = new DevExpress.XtraEditors.CheckEdit();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiText = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cbiType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.btnAddColumn = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemoveColumn = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsEnable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbiType)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.labelControl5);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(490, 37);
            this.panelControl1.TabIndex = 8;
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Font = new System.Drawing.Font("Tahoma", 16F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
            this.labelControl5.Location = new System.Drawing.Point(5, 5);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(207, 27);
            this.labelControl5.TabIndex = 0;
            this.labelControl5.Text = "协作数据源编辑扩展";
            // 
            // chkIsEnable
            // 
            this.chkIsEnable.Location = new System.Drawing.Point(3, 46);
            this.chkIsEnable.Name = "chkIsEnable";
            this.chkIsEnable.Properties.Caption = "启用协作数据源编辑功能";
            this.chkIsEnable.Size = new System.Drawing.Size(185, 19);
            this.chkIsEnable.TabIndex = 9;
            // 
            // gridControl1
            // 
            this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl1.Location = new System.Drawing.Point(3, 103);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.cbiType,
            this.rpiText});
            this.gridControl1.Size = new System.Drawing.Size(484, 316);
            this.gridControl1.TabIndex = 10;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "字段名称";
            this.gridColumn1.ColumnEdit = this.rpiText;
            this.gridColumn1.FieldName = "FieldName";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            // 
            // rpiText
            // 
            this.rpiText.AutoHeight = false;
            this.rpiText.Name = "rpiText";
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "字段类型";
            this.gridColumn2.ColumnEdit = this.cbiType;
            this.gridColumn2.FieldName = "FieldType";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 1;
            // 
            // cbiType
            // 
            this.cbiType.AutoHeight = false;
            this.cbiType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbiType.Name = "cbiType";
            // 
            // btnAddColumn
            // 
            this.btnAddColumn.Location = new System.Drawing.Point(5, 73);
            this.btnAddColumn.Name = "btnAddColumn";
            this.btnAddColumn.Size = new System.Drawing.Size(60, 24);
            this.btnAddColumn.TabIndex = 11;
            this.btnAddColumn.Text = "添加列";
            // 
            // btnRemoveColumn
            // 
            this.btnRemoveColumn.Location = new System.Drawing.Point(71, 73);
            this.btnRemoveColumn.Name = "btnRemoveColumn";
            this.btnRemoveColumn.Size = new System.Drawing.Size(60, 24);
            this.btnRemoveColumn.TabIndex = 12;
            this.btnRemoveColumn.Text = "移除列";
            // 
            // ShareLabelSourceEditFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnRemoveColumn);
            this.Controls.Add(this.btnAddColumn);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.chkIsEnable);
            this.Controls.Add(this.panelControl1);
            this.Name = "ShareLabelSourceEditFrame";
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsEnable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbiType)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
