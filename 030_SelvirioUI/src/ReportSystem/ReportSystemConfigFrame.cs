// Written from its caller, ReportDesignForm (the editor of its Config nodes): a report's captions and its SQL script
// (T_ReportSystem_Config FChsName/FChtName/FEnName/FScript; the script's @names are the report's query parameters).
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Selvirio.UI.ReportSystem
{
    public class ReportSystemConfigFrame : ReportSystemFrameBase
    {
        private readonly TextEdit txtChsName = new TextEdit();
        private readonly TextEdit txtChtName = new TextEdit();
        private readonly TextEdit txtEnName = new TextEdit();
        private readonly MemoEdit txtScript = new MemoEdit();

        public ReportSystemConfigFrame()
        {
            this.Text = "SQL报表";
            this.Size = new System.Drawing.Size(626, 550);
            // top is the y of the row being laid out; each caption and editor pair takes 30
            // pixels, so after the three title rows top is 12 + 3 × 30 = 102.
            int top = 12;
            foreach (var pair in new[] { new { Caption = "报表标题(简体)", Editor = (BaseEdit)this.txtChsName },
                new { Caption = "报表标题(繁体)", Editor = (BaseEdit)this.txtChtName }, new { Caption = "报表标题(英文)", Editor = (BaseEdit)this.txtEnName } })
            {
                // The label sits 3 pixels below the row's top so its text lines up with the
                // 22-pixel-high editor beside it.
                this.Controls.Add(new LabelControl { Text = pair.Caption, Location = new System.Drawing.Point(12, top + 3) });
                pair.Editor.SetBounds(110, top, 500, 22);
                pair.Editor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                this.Controls.Add(pair.Editor);
                top += 30;
            }
            this.Controls.Add(new LabelControl { Text = "报表SQL脚本", Location = new System.Drawing.Point(12, top + 3) });
            // The memo starts 24 pixels below the script label, and its height of 550 - top - 36
            // fills the rest of the 550-pixel frame. With top at 102 it runs from 126 to 538,
            // leaving a 12-pixel bottom margin.
            this.txtScript.SetBounds(12, top + 24, 598, 550 - top - 36);
            // Anchored on all four sides, the script box grows with the frame in both directions,
            // while the title editors only stretch in width.
            this.txtScript.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Controls.Add(this.txtScript);
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();
            // Each editor is registered through its EditValue under the column name it edits;
            // base.RegisterEditors runs first so the base's own registrations stay in place.
            this.RegisterEditor("FChsName", "FChsName", "EditValue", this.txtChsName);
            this.RegisterEditor("FChtName", "FChtName", "EditValue", this.txtChtName);
            this.RegisterEditor("FEnName", "FEnName", "EditValue", this.txtEnName);
            this.RegisterEditor("FScript", "FScript", "EditValue", this.txtScript);
        }

        public override void AcceptChanges()
        {
            // The base accepts the edits first, so the caption below is read after the names have
            // been taken in.
            base.AcceptChanges();
            // The tree shows the saved caption at once.
            this.CurrentNode["FCaption"] = CommonHelper.GetLocalName(this.ConfigSource.CurrentRowView);
        }
    }
}
