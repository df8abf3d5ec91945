// Written from its caller, ReportDesignForm.OnAppendParam: asks which kind of query parameter to add; SelectValue is the
// kind as the designer stores it in FParamType and names its tree nodes (ReportDesignForm.NodeType 0 to 3).
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Selvirio.UI.ReportSystem
{
    public class SelectParamTypeForm : SelvirioForm
    {
        private readonly ImageComboBoxEdit cbbParamType = new ImageComboBoxEdit();
        private readonly SimpleButton btnOK = new SimpleButton { Text = "确定", DialogResult = DialogResult.OK };
        private readonly SimpleButton btnCancel = new SimpleButton { Text = "取消", DialogResult = DialogResult.Cancel };

        public SelectParamTypeForm()
        {
            this.Text = "选择查询参数类型";
            this.ClientSize = new System.Drawing.Size(300, 90);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            // Each item's value is the NodeType cast to int, so EditValue is the very number the
            // designer stores in FParamType; the Chinese caption is only what the user sees.
            this.cbbParamType.Properties.Items.Add(new ImageComboBoxItem("值参数", (int)ReportDesignForm.NodeType.ValueParam));
            this.cbbParamType.Properties.Items.Add(new ImageComboBoxItem("枚举参数", (int)ReportDesignForm.NodeType.EnumParam));
            this.cbbParamType.Properties.Items.Add(new ImageComboBoxItem("脚本参数", (int)ReportDesignForm.NodeType.ScriptParam));
            this.cbbParamType.Properties.Items.Add(new ImageComboBoxItem("元数据参数", (int)ReportDesignForm.NodeType.MetaParam));
            // The value kind is preselected, so pressing OK at once yields a valid kind rather
            // than an empty choice.
            this.cbbParamType.EditValue = (int)ReportDesignForm.NodeType.ValueParam;
            this.cbbParamType.SetBounds(12, 12, 276, 22);
            // Both buttons are right-aligned in the 300-pixel client area: 213 + 75 = 288 leaves
            // the same 12-pixel margin as the combo box.
            this.btnOK.SetBounds(132, 52, 75, 26);
            this.btnCancel.SetBounds(213, 52, 75, 26);
            this.Controls.AddRange(new Control[] { this.cbbParamType, this.btnOK, this.btnCancel });
            // Enter and Esc close the dialog with OK or Cancel through the buttons' DialogResult
            // values.
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
        }

        /// <summary>
        /// The chosen kind of parameter.
        /// </summary>
        public int SelectValue
        {
            // Convert.ToInt32 unboxes the chosen item's int; a null EditValue converts to 0, which
            // is the value kind.
            get { return Convert.ToInt32(this.cbbParamType.EditValue); }
            set { this.cbbParamType.EditValue = value; }
        }
    }
}
