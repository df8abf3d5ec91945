// Written for the build: what the frames written from their callers share (the code rule frames, registered by
// CodeRuleForm/CodeRuleControl for a rule and its items; SourceTableForm's table and column frames) — a column of
// captioned editors, each bound to a column of the row the focused node carries. The container saves the row.
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Selvirio.UI
{
    public abstract class EditorsFrameBase : FrameBase
    {
        private readonly TableLayoutPanel layout = new TableLayoutPanel();

        protected EditorsFrameBase()
        {
            layout.Dock = DockStyle.Fill;
            layout.ColumnCount = 2;
            layout.AutoScroll = true;
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            Controls.Add(layout);
        }

        private T AddEditor<T>(string field, string caption, T editor) where T : BaseEdit
        {
            editor.Name = "txt" + field;
            editor.Dock = DockStyle.Top;
            layout.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(editor);
            RegisterEditor(field, field, "EditValue", editor);
            return editor;
        }

        protected TextEdit AddText(string field, string caption)
        {
            return AddEditor(field, caption, new TextEdit());
        }

        protected CheckEdit AddCheck(string field, string caption)
        {
            return AddEditor(field, caption, new CheckEdit { Text = caption });
        }

        protected SpinEdit AddNumber(string field, string caption)
        {
            return AddEditor(field, caption, new SpinEdit());
        }

        /// <summary>A choice among enum values, stored as their number.</summary>
        protected ImageComboBoxEdit AddChoice(string field, string caption, params object[] captionsAndValues)
        {
            var combo = AddEditor(field, caption, new ImageComboBoxEdit());
            for (int i = 0; i < captionsAndValues.Length; i += 2)
            {
                object value = captionsAndValues[i + 1] is System.Enum ? (int)captionsAndValues[i + 1] : captionsAndValues[i + 1];
                combo.Properties.Items.Add(new ImageComboBoxItem(captionsAndValues[i].ToString(), value, -1));
            }
            return combo;
        }

        /// <summary>The item's names in the three languages.</summary>
        protected void AddNames(string what)
        {
            AddText("FChsName", what + "名称(简体)");
            AddText("FChtName", what + "名称(繁体)");
            AddText("FEnName", what + "名称(英文)");
        }

        /// <summary>How an item's text is laid out: width, fill character and alignment.</summary>
        protected void AddLayout()
        {
            AddNumber("FLength", "规则项目宽度");
            AddText("FFillChar", "填充字符串").Properties.MaxLength = 1;
            AddChoice("FAlginType", "规则项目对齐方式",
                new Business.CodeRule.AlignTypeInfo(Business.CodeRule.AlignType.Left), Business.CodeRule.AlignType.Left,
                new Business.CodeRule.AlignTypeInfo(Business.CodeRule.AlignType.Right), Business.CodeRule.AlignType.Right);
        }
    }
}
