/*
 * A DevExpress user control where the user types SQL, runs it through the supplied ISingleDbAccess
 * handle and sees the outcome below the editor. ReBuildActions and ReBuildHandlers build matching
 * action names from FrameGuid, tying a run action to OnExcuteScript and a close action to
 * OnCloseScript. OnExcuteScript picks the statement text, classifies it with GetResultType, and
 * then shows either a grid of rows or a single scalar value as text. OnCloseScript removes the
 * hosting tab page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using Selvirio.UI.Properties;

namespace Selvirio.UI
{
    /// <summary>
    /// 脚本执行窗口
    /// </summary>
    public class ExcuteScriptFrame : SqlScriptClientFrame
    {
        #region 属性

        /// <summary>
        /// Set by the constructor or the property and read on each execution, so replacing it sends
        /// later runs to another handle.
        /// </summary>
        private ISingleDbAccess singleDbAccess;

        /// <summary>
        /// 获取或设置数据库操作句柄
        /// </summary>
        public ISingleDbAccess SingleDbAccess
        {
            get { return singleDbAccess; }
            set { singleDbAccess = value; }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="singleDbAccess">数据库操作句柄</param>
        public ExcuteScriptFrame(ISingleDbAccess singleDbAccess)
        {
            // The designer method creates the controls, so it has to run before the docking and
            // visibility lines below touch them.
            InitializeComponent();

            this.singleDbAccess = singleDbAccess;

            // The designer docks txtResult left and gridResult right. Both are switched to Fill
            // because only one of them is shown at a time, and that one then takes the whole
            // group.
            this.gridResult.Dock = DockStyle.Fill;
            this.txtResult.Dock = DockStyle.Fill;

            this.gridResult.Visible = this.gridResult.Enabled = false;
            this.txtResult.Visible = this.txtResult.Enabled = false;
            // The result area stays hidden until the first execution reveals it.
            this.spcResult.Visible = this.groupResult.Visible = false;
        }
        #endregion

        #region 重置操作定义
        /// <summary>
        /// 重置操作定义
        /// </summary>
        public override ActionInfoGroup ReBuildActions()
        {
            ActionInfoGroup actionInfoGroup = new ActionInfoGroup();

            // Appending FrameGuid keeps each frame's action names distinct, and ReBuildHandlers
            // must build exactly the same strings for the handlers to be found.
            actionInfoGroup.Add(new ActionInfo(string.Format("ExcuteScript_{0}", FrameGuid),
                    "执行", SqlClientResources.Run, Shortcut.CtrlR, true));
            actionInfoGroup.Add(new ActionInfo(string.Format("CloseSearch_{0}", FrameGuid),
                    "关闭查询", SqlClientResources.UnScript, Shortcut.CtrlE, false));
            return actionInfoGroup;
        }
        #endregion

        #region 重置操作Action处理
        /// <summary>
        /// 重置操作Action处理
        /// </summary>
        public override IgnoreCaseDictionary<ActionHandler> ReBuildHandlers()
        {
            IgnoreCaseDictionary<ActionHandler> actionHandlers = new IgnoreCaseDictionary<ActionHandler>();

            RegisterActionHandler(actionHandlers,
                string.Format("ExcuteScript_{0}", FrameGuid),
                new ActionHandler(OnExcuteScript));
            RegisterActionHandler(actionHandlers,
                string.Format("CloseSearch_{0}", FrameGuid),
                new ActionHandler(OnCloseScript));
            return actionHandlers;
        }
        #endregion

        #region 操作代码
        private void OnExcuteScript(object sender, ActionEventArgs e)
        {
            // A selection runs only if it contains non-whitespace, and it runs untrimmed. For
            // example, selecting only spaces runs the whole editor text.
            string sql = this.txtScript.SelectedText.Trim().Length <= 0
                ? this.txtScript.Text
                : this.txtScript.SelectedText;

            ResultType result = this.GetResultType(sql);

            // This is done once; later runs leave the splitter and group visible.
            if (!this.spcResult.Visible)
            {
                this.spcResult.Visible = this.groupResult.Visible = true;
            }

            if (result == ResultType.Query)
            {
                DataTable resultTable = this.SingleDbAccess.ExecuteTable(sql);

                // Columns from the previous result are cleared before rebinding, and
                // BestFitColumns then sizes the new columns to the new data.
                this.gvResult.Columns.Clear();
                this.gridResult.Visible = this.gridResult.Enabled = true;
                this.txtResult.Visible = this.txtResult.Enabled = false;
                this.gridResult.DataSource = resultTable;
                this.gvResult.BestFitColumns();
            }
            else if (result == ResultType.NonQuery)
            {
                // Only the scalar's value is shown. A null result shows an empty box.
                object executeResult = this.SingleDbAccess.ExecuteScalar(sql);

                this.txtResult.Text = string.Empty;
                this.gridResult.Visible = this.gridResult.Enabled = false;
                this.txtResult.Visible = this.txtResult.Enabled = true;
                this.txtResult.Text = executeResult == null ? string.Empty : executeResult.ToString();
            }
        }
        private void OnCloseScript(object sender, ActionEventArgs e)
        {
            // The close action does nothing unless the frame sits directly in an XtraTabPage.
            if (this.Parent == null) { return; }
            if (this.Parent is DevExpress.XtraTab.XtraTabPage)
            {
                (this.Parent as DevExpress.XtraTab.XtraTabPage).TabControl.TabPages.Remove(this.Parent as DevExpress.XtraTab.XtraTabPage);
            }
        }

        private ResultType GetResultType(string sqlScript)
        {
            // This is a lower-cased substring test anywhere in the text. For example, "delete from
            // t" gives NonQuery, while "update t set x = 1 where id in (select id from u)" gives
            // Query and goes through ExecuteTable.
            if (sqlScript.ToLower().IndexOf("select") < 0) { return ResultType.NonQuery; }
            return ResultType.Query;
        }

        /// <summary>
        /// 执行Sql脚本结果类型
        /// </summary>
        public enum ResultType
        {
            /// <summary>
            /// NonQuery leads to ExecuteScalar with text output, and Query leads to ExecuteTable
            /// with grid output.
            /// </summary>
            NonQuery,
            Query
        }
        #endregion

        #region 清除组件早先使用的所有源

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on explicit disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要 
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panSqlScript = new DevExpress.XtraEditors.PanelControl();
            this.txtScript = new DevExpress.XtraEditors.MemoEdit();
            this.spcResult = new DevExpress.XtraEditors.SplitterControl();
            this.groupResult = new DevExpress.XtraEditors.GroupControl();
            this.txtResult = new DevExpress.XtraEditors.MemoEdit();
            this.gridResult = new DevExpress.XtraGrid.GridControl();
            this.gvResult = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.panSqlScript)).BeginInit();
            this.panSqlScript.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtScript.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupResult)).BeginInit();
            this.groupResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtResult.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvResult)).BeginInit();
            this.SuspendLayout();
            // 
            // panSqlScript
            // 
            this.panSqlScript.Controls.Add(this.txtScript);
            this.panSqlScript.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panSqlScript.Location = new System.Drawing.Point(0, 0);
            this.panSqlScript.Name = "panSqlScript";
            this.panSqlScript.Size = new System.Drawing.Size(822, 302);
            this.panSqlScript.TabIndex = 0;
            // 
            // txtScript
            // 
            this.txtScript.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtScript.Location = new System.Drawing.Point(5, 5);
            this.txtScript.Name = "txtScript";
            this.txtScript.Properties.Appearance.Font = new System.Drawing.Font("Consolas", 9F);
            this.txtScript.Properties.Appearance.Options.UseFont = true;
            this.txtScript.Size = new System.Drawing.Size(812, 293);
            this.txtScript.TabIndex = 0;
            // 
            // spcResult
            // 
            this.spcResult.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.spcResult.Location = new System.Drawing.Point(0, 302);
            this.spcResult.Name = "spcResult";
            this.spcResult.Size = new System.Drawing.Size(822, 6);
            this.spcResult.TabIndex = 1;
            this.spcResult.TabStop = false;
            // 
            // groupResult
            // 
            this.groupResult.CaptionImage = global::Selvirio.UI.Properties.Resources.Simg_Table_QuickProfile;
            this.groupResult.Controls.Add(this.txtResult);
            this.groupResult.Controls.Add(this.gridResult);
            this.groupResult.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupResult.Location = new System.Drawing.Point(0, 308);
            this.groupResult.Name = "groupResult";
            this.groupResult.Size = new System.Drawing.Size(822, 319);
            this.groupResult.TabIndex = 2;
            this.groupResult.Text = "执行结果";
            // 
            // txtResult
            // 
            this.txtResult.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtResult.Location = new System.Drawing.Point(2, 24);
            this.txtResult.Name = "txtResult";
            this.txtResult.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.txtResult.Properties.Appearance.Options.UseBackColor = true;
            this.txtResult.Properties.ReadOnly = true;
            this.txtResult.Size = new System.Drawing.Size(348, 293);
            this.txtResult.TabIndex = 1;
            // 
            // gridResult
            // 
            this.gridResult.Dock = System.Windows.Forms.DockStyle.Right;
            this.gridResult.Location = new System.Drawing.Point(492, 24);
            this.gridResult.MainView = this.gvResult;
            this.gridResult.Name = "gridResult";
            this.gridResult.Size = new System.Drawing.Size(328, 293);
            this.gridResult.TabIndex = 0;
            this.gridResult.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvResult});
            // 
            // gvResult
            // 
            this.gvResult.GridControl = this.gridResult;
            this.gvResult.Name = "gvResult";
            this.gvResult.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gvResult.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.gvResult.OptionsBehavior.Editable = false;
            this.gvResult.OptionsBehavior.ReadOnly = true;
            this.gvResult.OptionsSelection.MultiSelect = true;
            this.gvResult.OptionsView.ColumnAutoWidth = false;
            this.gvResult.OptionsView.ShowGroupPanel = false;
            // 
            // ExcuteScriptFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panSqlScript);
            this.Controls.Add(this.spcResult);
            this.Controls.Add(this.groupResult);
            this.Name = "ExcuteScriptFrame";
            this.Size = new System.Drawing.Size(822, 627);
            ((System.ComponentModel.ISupportInitialize)(this.panSqlScript)).EndInit();
            this.panSqlScript.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtScript.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupResult)).EndInit();
            this.groupResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtResult.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvResult)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl panSqlScript;
        private DevExpress.XtraEditors.SplitterControl spcResult;
        private DevExpress.XtraEditors.GroupControl groupResult;
        private DevExpress.XtraEditors.MemoEdit txtScript;
        private DevExpress.XtraGrid.GridControl gridResult;
        private DevExpress.XtraGrid.Views.Grid.GridView gvResult;
        private DevExpress.XtraEditors.MemoEdit txtResult;
        #endregion
    }
}
