/*
 * Compares a report's stored SQL script with its saved column and parameter rows, and lets the
 * user apply the differences. On load, the script is parsed for its output fields and scanned for
 * at-sign names. IntelligentCompare then fills four GUID-keyed dictionaries with fields and
 * parameters to add and rows to delete. InitializeUI lists one check item per entry, using the
 * same GUID as the item's value. Confirming runs IntelligentExecute for every checked item, which
 * finds the GUID in a dictionary and adds or deletes a row in the matching source table. The three
 * SmartSource entries in Properties must be set before the form loads.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Furious.Common;
using SqlParser = Selvirio.Data.SqlParser;
using SqlField = Selvirio.Data.SqlField;
using Furious.Data;
using System.Data;
using System.Windows.Forms;
using Selvirio.UI.Properties;

namespace Selvirio.UI {
    /// <summary>
    /// 报表设计时,智能识别列与参数
    /// </summary>
    public class ReportIntelligentForm : SelvirioForm {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupOrder;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        /// <summary>
        /// Each item's Value is a GUID key from one of the four pending-change dictionaries, and
        /// btnOK_Click casts it back to Guid.
        /// </summary>
        private DevExpress.XtraEditors.CheckedListBoxControl clbcOrder;
        /// <summary>
        /// 属性
        /// </summary>
        protected readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();
        /// <summary>
        /// SQL语句中字段列表
        /// </summary>
        protected readonly List<SqlField> sqlFields = new List<SqlField>();
        /// <summary>
        /// SQL语句中参数列表
        /// </summary>
        protected readonly List<string> parameters = new List<string>();

        /// <summary>
        /// 存储需要新增的列
        /// </summary>
        public Dictionary<Guid, SqlField> addFields = new Dictionary<Guid, SqlField>();
        /// <summary>
        /// 存储需要删除的列
        /// </summary>
        public Dictionary<Guid, DataRowView> removeFields = new Dictionary<Guid, DataRowView>();
        /// <summary>
        /// 存储需要新增的参数
        /// </summary>
        public Dictionary<Guid, string> addParams = new Dictionary<Guid, string>();
        /// <summary>
        /// 存储需要删除的参数
        /// </summary>
        public Dictionary<Guid, DataRowView> removeParams = new Dictionary<Guid, DataRowView>();
        /// <summary>
        /// 构造一个报表智能窗体
        /// </summary>
        public ReportIntelligentForm() { InitializeComponent(); }
        /// <summary>
        /// 对话框属性
        /// </summary>
        public IgnoreCaseHashtable Properties { get { return this.properties; } }
        /// <summary>
        /// SQL语句中字段列表
        /// </summary>
        public List<SqlField> SqlFields {
            get { return this.sqlFields; }
            set {
                // The backing list is readonly, so assignment copies the items in; a null or empty
                // list just leaves it cleared.
                this.sqlFields.Clear();
                if (value == null || value.Count <= 0) return;
                this.sqlFields.AddRange(value);
            }
        }
        /// <summary>
        /// SQL语句中参数列表
        /// </summary>
        public List<string> Parameters {
            get { return this.parameters; }
            set {
                this.parameters.Clear();
                if (value == null || value.Count <= 0) return;
                this.parameters.AddRange(value);
            }
        }
        /// <summary>
        /// 报表智能数据源
        /// </summary>
        public SmartSource ReportSource {
            // Cast from the property table. OnLoad and IntelligentExecute read this source's
            // CurrentRowView, so the entry must be present before the form loads.
            get { return (SmartSource)this.Properties["ReportSource"]; }
        }
        /// <summary>
        /// 报表智能列数据源
        /// </summary>
        public SmartSource ReportColumnSource {
            get { return (SmartSource)this.Properties["ReportColumnSource"]; }
        }
        /// <summary>
        /// 报表智能参数数据源
        /// </summary>
        public SmartSource ReportParamSource {
            get { return (SmartSource)this.Properties["ReportParamSource"]; }
        }
        /// <summary>
        /// 加载时,对智能进行处理
        /// </summary>
        /// <param name="e">数据</param>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            //报表源数据的SQL语句
            string sqlSrc = this.ReportSource.CurrentRowView["FScript"].ToString();
            //获取报表源数据SQL的字段列表
            SqlParser sqlParser = new SqlParser(sqlSrc);
            // The setter copies the parsed fields into sqlFields instead of keeping the parser's
            // list.
            this.SqlFields = sqlParser.Fields;
            //获取报表源数据SQL中的参数
            Regex regex = new Regex(@"@[\w]+");
            // The pattern takes an at sign plus the longest following run of word characters, so
            // "where FId = @Id and FName like @Name" yields @Id and @Name.
            MatchCollection ms = regex.Matches(sqlSrc);
            string value;//正则匹配项
            bool exist;//是否已存在参数列表中
            // Parameters is not cleared here, so names a caller already set stay, and new matches
            // are appended after them.
            foreach (Match m in ms) {
                value = m.Value.Trim().Replace("\r", "").Replace("\n", "");
                if (value.Length > 0) {
                    exist = false;
                    //是否存在参数列表中
                    foreach (string parm in this.Parameters) {
                        // The check ignores case, so @Id followed by @ID keeps only @Id, the first
                        // spelling seen.
                        if (value.ToLower().Trim() == parm.ToLower().Trim()) {
                            exist = true;
                            break;
                        }
                    }
                    if (!exist) this.Parameters.Add(value);
                }
            }
            //智能比较
            this.IntelligentCompare();
            this.InitializeUI();
        }
        /// <summary>
        /// 智能比较
        /// </summary>
        public void IntelligentCompare() {
            string columnName;
            #region SQL中删除了字段
            // A column row is kept when its FName equals the name or the alias of some SQL field,
            // ignoring case and spaces; otherwise it is queued for removal.
            foreach (DataRowView rowView in this.ReportColumnSource.CurrentView) {
                //判断SQL中是否存在
                columnName = rowView["FName"].ToString().Trim();
                SqlField field = this.GetSqlField(columnName);
                // A fresh GUID per entry means Add never hits a duplicate key, and the same GUID
                // later identifies the check item.
                if (field == null) this.removeFields.Add(Guid.NewGuid(), rowView);
            }
            #endregion
            #region SQL中新增了字段
            DataRowView columnObj, columnAliasObj;
            foreach (SqlField field in this.SqlFields) {
                // A field counts as present if some column row matches its alias or its name. An
                // empty alias makes GetColumnRowView return null, so then only the name decides.
                columnObj = this.GetColumnRowView(field.FieldAlias);
                columnAliasObj = this.GetColumnRowView(field.FieldName);
                //不存在列对象,则新增
                if (columnObj == null && columnAliasObj == null) this.addFields.Add(Guid.NewGuid(), field);
            }
            #endregion

            string paramName;
            #region SQL中删除了参数
            foreach (DataRowView rowView in this.ReportParamSource.CurrentView) {
                //判断SQL中是否存在
                paramName = rowView["FName"].ToString().Trim();
                // The comparison includes the leading at sign, since Parameters holds names like
                // @Id; a stored row named Id without it would be queued for removal.
                if (!this.ExistParameters(paramName)) this.removeParams.Add(Guid.NewGuid(), rowView);
            }
            #endregion
            #region SQL中新增了参数
            DataRowView paramObj;
            foreach (string param in this.Parameters) {
                paramObj = this.GetParamRowView(param);
                //不存在参数对象,则新增
                if (paramObj == null) this.addParams.Add(Guid.NewGuid(), param);
            }
            #endregion
        }
        /// <summary>
        /// 初始化UI界面
        /// </summary>
        public void InitializeUI() {
            // Additions are listed checked by default and removals unchecked, so deleting a stored
            // row takes an explicit tick from the user.
            foreach (Guid orderId in this.addFields.Keys) {
                this.clbcOrder.Items.Add(orderId, string.Format(Resources.ReportIntelligentForm_CreateField, this.addFields[orderId].FieldName), CheckState.Checked, true);
            }
            foreach (Guid orderId in this.addParams.Keys) {
                this.clbcOrder.Items.Add(orderId, string.Format(Resources.ReportIntelligentForm_CreateParam, this.addParams[orderId]), CheckState.Checked, true);
            }
            foreach (Guid orderId in this.removeFields.Keys) {
                this.clbcOrder.Items.Add(orderId, string.Format(Resources.ReportIntelligentForm_DeleteField, this.removeFields[orderId]["FName"]), CheckState.Unchecked, true);
            }
            foreach (Guid orderId in this.removeParams.Keys) {
                this.clbcOrder.Items.Add(orderId, string.Format(Resources.ReportIntelligentForm_DeleteParam, this.removeParams[orderId]["FName"]), CheckState.Unchecked, true);
            }
        }
        /// <summary>
        /// 当前列数据源中根据列名称获取数据行(忽略大小写)
        /// </summary>
        /// <param name="columnName">列名称</param>
        /// <returns>数据行</returns>
        public DataRowView GetColumnRowView(string columnName) {
            // Null or empty names return null, which IntelligentCompare relies on for fields that
            // have no alias.
            if (string.IsNullOrEmpty(columnName)) return null;
            foreach (DataRowView rowView in this.ReportColumnSource.CurrentView) {
                if (rowView["FName"] != null && rowView["FName"] != DBNull.Value) {
                    if (columnName.ToLower().Trim() == rowView["FName"].ToString().ToLower().Trim()) return rowView;
                }
            }
            return null;
        }
        /// <summary>
        /// 当前参数数据源中根据参数名获取数据行(忽略大小写)
        /// </summary>
        /// <param name="paramName">列名称</param>
        /// <returns>数据行</returns>
        public DataRowView GetParamRowView(string paramName) {
            if (string.IsNullOrEmpty(paramName)) return null;
            foreach (DataRowView rowView in this.ReportParamSource.CurrentView) {
                if (rowView["FName"] != DBNull.Value) {
                    if (paramName.ToLower().Trim() == rowView["FName"].ToString().ToLower().Trim()) return rowView;
                }
            }
            return null;
        }
        /// <summary>
        /// 获取SQL字段信息
        /// </summary>
        /// <param name="fieldName">字段名称</param>
        /// <returns>SQL字段信息</returns>
        public SqlField GetSqlField(string fieldName) {
            // Matches either the field's name or its alias, ignoring case and surrounding spaces.
            // A null name or alias is skipped, and the first matching field wins.
            foreach (SqlField item in this.SqlFields)
                if (item.FieldName != null && item.FieldName.ToLower().Trim() == fieldName.ToLower().Trim()
                    || item.FieldAlias != null && item.FieldAlias.ToLower().Trim() == fieldName.ToLower().Trim())
                    return item;
            return null;
        }
        /// <summary>
        /// 根据参数名称，判断当前参数数据源中是否存在
        /// </summary>
        /// <param name="paramName">参数名称</param>
        /// <returns>真为存在</returns>
        public bool ExistParameters(string paramName) {
            if (string.IsNullOrEmpty(paramName)) return false;
            foreach (string item in this.Parameters) {
                if (item.ToLower().Trim() == paramName.ToLower().Trim()) return true;
            }
            return false;
        }
        /// <summary>
        /// 关闭对话框前,对智能操作进行处理
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">数据</param>
        private void btnOK_Click(object sender, EventArgs e) {
            // Runs before the form closes with the DialogResult.OK set on the button; unchecked
            // items are ignored and their rows are left as they are.
            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in this.clbcOrder.Items) {
                Guid orderId = (Guid)item.Value;
                if (item.CheckState == CheckState.Checked) this.IntelligentExecute(orderId);
            }
        }
        /// <summary>
        /// 智能执行指定ID的项
        /// </summary>
        /// <param name="orderId">项Id</param>
        public void IntelligentExecute(Guid orderId) {
            #region 报表列数据操作
            // Each GUID lives in exactly one dictionary, so at most one branch runs, and each
            // branch returns early.
            if (this.addFields.ContainsKey(orderId)) {
                SqlField field = this.addFields[orderId];
                // A new view sorted by FOrder over current rows is built on every call, so rows
                // added by earlier calls count when the next order is picked.
                DataView dv = new DataView(this.ReportColumnSource.CurrentTable, string.Empty, "FOrder", DataViewRowState.CurrentRows);
                // The next order is the last sorted FOrder plus one: orders 1, 2 and 5 give 6, and
                // two fields added in one confirm get 6 then 7. An empty table, or DBNull in the
                // last row, starts at 1. FOrder must hold boxed int values for the cast to work.
                int order = dv.Count > 0 && dv[dv.Count - 1]["FOrder"] != DBNull.Value ? (int)dv[dv.Count - 1]["FOrder"] + 1 : 1;
                DataRowView dr = dv.AddNew();
                dr["FRowID"] = Guid.NewGuid();
                dr["FReportID"] = this.ReportSource.CurrentRowView["FRowID"];
                dr["FChsName"] = dr["FChtName"] = dr["FEnName"] = Resources.ReportIntelligentForm_NoName;
                // The alias is stored when present, so a later compare still matches this row
                // through the field's alias or name.
                dr["FName"] = string.IsNullOrEmpty(field.FieldAlias) ? field.FieldName : field.FieldAlias;
                dr["FOrder"] = order;
                dr["FIsDisplayColumn"] = true;
                // EndEdit commits the new row to the underlying table, which is why the next view
                // built on a later call includes it.
                dr.EndEdit();
                return;
            }
            if (this.removeFields.ContainsKey(orderId)) {
                DataRowView rowView = this.removeFields[orderId];
                // Delete acts on the very row from the column source's current view that
                // IntelligentCompare captured.
                rowView.Delete();
                return;
            }
            #endregion

            #region 报表参数数据操作
            if (this.addParams.ContainsKey(orderId)) {
                string param = this.addParams[orderId];
                DataView dv = new DataView(this.ReportParamSource.CurrentTable, string.Empty, "FOrder", DataViewRowState.CurrentRows);
                int order = dv.Count > 0 && dv[dv.Count - 1]["FOrder"] != DBNull.Value ? (int)dv[dv.Count - 1]["FOrder"] + 1 : 1;
                DataRowView dr = dv.AddNew();
                dr["FRowID"] = Guid.NewGuid();
                dr["FReportID"] = this.ReportSource.CurrentRowView["FRowID"];
                dr["FChsName"] = dr["FChtName"] = dr["FEnName"] = Resources.ReportIntelligentForm_NoName;
                // The stored name keeps the at sign as the regex matched it, so ExistParameters
                // will match this row on the next compare.
                dr["FName"] = param;
                // The enum group is cleared, and FParamDataType gets the same fixed value for
                // every parameter added here.
                dr["FParamEnumGroupID"] = DBNull.Value;
                dr["FOrder"] = order;
                dr["FParamDataType"] = 6;
                dr.EndEdit();
                return;
            }
            if (this.removeParams.ContainsKey(orderId)) {
                DataRowView rowView = this.removeParams[orderId];
                rowView.Delete();
            }
            #endregion
        }
        /// <summary>
        /// Releases the designer components before the base form does its own disposal.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a group box holding the checked list fills most of the form, with OK
        /// and Cancel below it. OK is also the accept button and Cancel the cancel button, so Enter
        /// and Escape trigger them.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupOrder = new DevExpress.XtraEditors.GroupControl();
            this.clbcOrder = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupOrder)).BeginInit();
            this.groupOrder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbcOrder)).BeginInit();
            this.SuspendLayout();
            // 
            // groupOrder
            // 
            this.groupOrder.Controls.Add(this.clbcOrder);
            this.groupOrder.Location = new System.Drawing.Point(13, 13);
            this.groupOrder.Name = "groupOrder";
            this.groupOrder.Size = new System.Drawing.Size(471, 311);
            this.groupOrder.TabIndex = 0;
            this.groupOrder.Text = "智能识别需要执行的操作";
            // 
            // clbcOrder
            // 
            this.clbcOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbcOrder.Location = new System.Drawing.Point(2, 23);
            this.clbcOrder.Name = "clbcOrder";
            this.clbcOrder.Size = new System.Drawing.Size(467, 286);
            this.clbcOrder.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(293, 330);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(103, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确认(&OK)";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(402, 330);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(82, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消(&C)";
            // 
            // ReportIntelligentForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(496, 360);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupOrder);
            this.KeyPreview = true;
            this.Name = "ReportIntelligentForm";
            this.Text = "智能处理报表设计参数信息";
            ((System.ComponentModel.ISupportInitialize)(this.groupOrder)).EndInit();
            this.groupOrder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbcOrder)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
