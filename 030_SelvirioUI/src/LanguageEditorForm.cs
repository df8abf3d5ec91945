// Written for the build from its caller (LanguageEditorCommand): edits one text of the client's language
// resources. It reads and writes through the client's language service ("LocalObj" ILangService, as
// Global.GetLangAtClient reads it): a language of GetSuportLanguages, a key, its text.
using System;
using System.Collections;
using System.Windows.Forms;
using Selvirio.Common;
using Microsoft.Practices.Unity;

namespace Selvirio.UI
{
    public class LanguageEditorForm : SelvirioForm
    {
        private readonly ComboBox cbbLanguage = new ComboBox();
        private readonly TextBox txtKey = new TextBox();
        private readonly TextBox txtText = new TextBox();

        public LanguageEditorForm()
        {
            Text = "语言编辑";
            StartPosition = FormStartPosition.CenterParent;
            Width = 480;
            Height = 320;
            cbbLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            cbbLanguage.DisplayMember = "Value";
            cbbLanguage.ValueMember = "Key";
            txtText.Multiline = true;
            txtText.Dock = DockStyle.Fill;
            foreach (Control control in new Control[] { cbbLanguage, txtKey }) control.Dock = DockStyle.Top;
            var btnRead = new Button { Text = "读取", Dock = DockStyle.Top };
            btnRead.Click += (sender, e) => ReadText();
            var btnSave = new Button { Text = "保存" };
            btnSave.Click += (sender, e) => SaveText();
            var btnClose = new Button { Text = "关闭", DialogResult = DialogResult.Cancel };
            var buttons = DialogButtons.Create(btnClose, btnSave);
            Controls.Add(txtText);
            Controls.Add(btnRead);
            Controls.Add(txtKey);
            Controls.Add(cbbLanguage);
            Controls.Add(buttons);
            CancelButton = btnClose;
        }

        private ILangService LangService
        {
            get { return Global.Instance.Container.Resolve<ILangService>("LocalObj"); }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (IsDesignMode) return;
            var languages = new ArrayList();
            foreach (var pair in LangService.GetSuportLanguages()) languages.Add(new DictionaryEntry(pair.Key, pair.Value));
            cbbLanguage.DataSource = languages;
            cbbLanguage.DisplayMember = "Value";
            cbbLanguage.ValueMember = "Key";
            cbbLanguage.SelectedValue = Global.CurrentLangCode;
        }

        private string LangCode
        {
            get { return cbbLanguage.SelectedValue as string ?? Global.CurrentLangCode; }
        }

        private void ReadText()
        {
            if (txtKey.Text.Trim().Length == 0) return;
            txtText.Text = LangService.GetStringByLang(LangCode, txtKey.Text.Trim(), false);
        }

        private void SaveText()
        {
            if (txtKey.Text.Trim().Length == 0)
            {
                LtMessageBox.MessageInfo("请输入语言项的键值!");
                return;
            }
            LangService.WriteStringByLang(LangCode, txtKey.Text.Trim(), txtText.Text);
        }
    }
}
