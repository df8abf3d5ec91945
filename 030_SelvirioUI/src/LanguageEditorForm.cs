// Written from its caller, LanguageEditorCommand (a LabelCloud command, open mode 6): edits one text key of the client's
// language resources in every language the client offers, through the client's language service (ILangService "LocalObj":
// GetSuportLanguages, GetStringByLang, WriteStringByLang).
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Selvirio.Common;

namespace Selvirio.UI
{
    public class LanguageEditorForm : SelvirioForm
    {
        /// <summary>
        /// Holds one row per language the client offers. The code and name are read-only, and
        /// FLangString is the editable text for the current key.
        /// </summary>
        private readonly DataTable strings = new DataTable("LangStrings");
        private readonly TextEdit txtKey = new TextEdit();
        private readonly SimpleButton btnLoad = new SimpleButton { Text = "读取" };
        private readonly GridControl gridStrings = new GridControl();
        private readonly GridView gvStrings = new GridView();
        private readonly SimpleButton btnSave = new SimpleButton { Text = "保存" };
        /// <summary>
        /// Because this button has DialogResult.Cancel and is also the CancelButton, both a click
        /// and the Esc key close the form.
        /// </summary>
        private readonly SimpleButton btnClose = new SimpleButton { Text = "关闭", DialogResult = DialogResult.Cancel };

        public LanguageEditorForm()
        {
            this.Text = "多语言编辑";
            this.ClientSize = new System.Drawing.Size(520, 360);
            this.StartPosition = FormStartPosition.CenterParent;
            this.strings.Columns.Add("FLangCode", typeof(string)).ReadOnly = true;
            this.strings.Columns.Add("FLangName", typeof(string)).ReadOnly = true;
            this.strings.Columns.Add("FLangString", typeof(string));
            this.txtKey.SetBounds(12, 12, 410, 22);
            this.btnLoad.SetBounds(433, 10, 75, 26);
            this.gridStrings.SetBounds(12, 44, 496, 270);
            this.gridStrings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridStrings.MainView = this.gvStrings;
            this.gvStrings.GridControl = this.gridStrings;
            this.gridStrings.DataSource = this.strings;
            this.btnSave.SetBounds(348, 322, 75, 26);
            this.btnClose.SetBounds(433, 322, 75, 26);
            this.btnSave.Anchor = this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.Controls.AddRange(new Control[] { this.txtKey, this.btnLoad, this.gridStrings, this.btnSave, this.btnClose });
            this.CancelButton = this.btnClose;
            // Neither handler is called directly; both run through Execute.
            this.btnLoad.Click += (s, e) => this.Execute(this.LoadStrings);
            this.btnSave.Click += (s, e) => this.Execute(this.SaveStrings);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In design mode the language service is not called, so the grid starts with no rows.
            if (this.IsDesignMode)
            {
                return;
            }
            // Rows are added once, on load, and FLangString stays empty until a key is read.
            foreach (var language in Lang.GetSuportLanguages())
            {
                this.strings.Rows.Add(language.Key, language.Value);
            }
        }

        private string Key
        {
            get
            {
                // Formatting through "{0}" turns a null EditValue into "", so an empty box and
                // whitespace alike raise the exception. For example, "  title  " becomes "title".
                string key = string.Format("{0}", this.txtKey.EditValue).Trim();
                if (key.Length == 0)
                {
                    throw new SelvirioException("请输入多语言键值。");
                }
                return key;
            }
        }

        private void LoadStrings()
        {
            // The key is read before the loop, so an empty key throws before any row is changed.
            string key = this.Key;
            foreach (DataRow row in this.strings.Rows)
            {
                row["FLangString"] = Lang.GetStringByLang((string)row["FLangCode"], key, false);
            }
        }

        private void SaveStrings()
        {
            string key = this.Key;
            // PostEditor commits the cell still being edited, so its text is in the table before
            // the rows are read.
            this.gvStrings.PostEditor();
            foreach (DataRow row in this.strings.Rows)
            {
                // Null or empty strings are skipped, so clearing a cell writes nothing for that
                // language and leaves its stored text as it was.
                if (!string.IsNullOrEmpty(row["FLangString"] as string))
                {
                    Lang.WriteStringByLang((string)row["FLangCode"], key, (string)row["FLangString"]);
                }
            }
            // The message appears only after every write has returned without an exception.
            LtMessageBox.MessageInfo("保存成功。");
        }
    }
}
