/*
 * Adds one toolbar action to a dynamic document form that opens a rule-mapping dialog. The base
 * group list is extended with the action, and its key is then registered to a handler, so both key
 * strings must match. On click, the handler collects the columns of the master source's current
 * table and passes them, with the functional's id, to a modal dialog that is disposed when it
 * closes.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Selvirio.UI;
using Selvirio.Business;

namespace Selvirio.UI.Functionals
{
    public class QueryPackageViewForm : DynamicDocumentForm
    {

        private IContainer components = null;

        public QueryPackageViewForm()
        {
            InitializeComponent();
        }

        protected override void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            base.OnInitializationActionGroups(actionGroups);
            // Index 2 needs the base call to have left at least two groups; with fewer,
            // List.Insert throws ArgumentOutOfRangeException.
            actionGroups.Insert(2, new ActionInfoGroup  
            {
                new ActionInfo
                {
                    Key = "SetRuleMapping",
                    Caption = "条码规则设置",
                    Glyph = Selvirio.UI.Functionals.Properties.Resources.Common_DocAppend,
                    DisplayCaptionInBar = true,
                    Shortcut = Shortcut.None
                }
            });
            // Replaces the placeholder title that InitializeComponent set with the functional's
            // caption.
            this.Text = this.CurrentFunctionalInfo.Caption;
        }

        protected override void OnInitializationActionHandlers()
        {
            base.OnInitializationActionHandlers();
            // This key must equal the ActionInfo key above, or the button has no handler.
            this.ActionHandlers.Add("SetRuleMapping", new ActionHandler(RuleMappingActionHandler));
        }

        private void RuleMappingActionHandler(object sender, ActionEventArgs actionArgs)
        {
            IList<DataColumn> cols = new List<DataColumn>();
            // The dialog receives the columns of whatever table is current at the moment of the
            // click.
            foreach (DataColumn col in this.MasterSource.CurrentTable.Columns)
            {
                cols.Add(col);
            }
            using (CodeRuleMappingForm form = new CodeRuleMappingForm(this.CurrentFunctionalInfo.Id, cols))
            {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "QueryPackageViewForm";
        }

        #endregion
    }
}
