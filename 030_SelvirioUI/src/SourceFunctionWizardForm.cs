using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Selvirio.Business;

namespace Selvirio.UI
{
    /// <summary>
    /// Written for the build: the window of the wizards that publish a function over one of the apps' source functions
    /// (AntiFakeLabelCreateWizardForm, ShareLabelCreateWizardForm): the sources listed (funcNum, caption), the caption
    /// of the focused one to edit, and OK, which hands the focused source and the caption on when both are there.
    /// </summary>
    public abstract class SourceFunctionWizardForm : SelvirioForm
    {
        private readonly GridControl gcSources = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView gvSources = new GridView();
        private readonly TextEdit txtCaption = new TextEdit { Dock = DockStyle.Fill };
        protected readonly DataTable sources = new DataTable("Sources");

        /// <param name="buttons">buttons of the wizard's own, placed between the caption and OK</param>
        protected SourceFunctionWizardForm(string text, params Control[] buttons)
        {
            Text = text;
            Width = 520;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            sources.Columns.Add("funcNum", typeof(string));
            sources.Columns.Add("caption", typeof(string));
            gcSources.MainView = gvSources;
            gcSources.DataSource = sources;
            gvSources.OptionsBehavior.Editable = false;
            var btnOk = new SimpleButton { Dock = DockStyle.Right, Text = "确定" };
            var btnCancel = new SimpleButton { Dock = DockStyle.Right, Text = "取消", DialogResult = DialogResult.Cancel };
            var bar = new PanelControl { Dock = DockStyle.Bottom, Height = 30 };
            bar.Controls.Add(txtCaption);
            bar.Controls.AddRange(buttons);
            bar.Controls.AddRange(new Control[] { btnOk, btnCancel });
            Controls.Add(gcSources);
            Controls.Add(bar);
            CancelButton = btnCancel;
            gvSources.FocusedRowChanged += (sender, e) =>
            {
                var row = gvSources.GetFocusedDataRow();
                if (row != null) txtCaption.Text = row.GetValue<string>("caption");
            };
            btnOk.Click += (sender, e) =>
            {
                var row = gvSources.GetFocusedDataRow();
                if (row == null || string.IsNullOrEmpty(txtCaption.Text)) return;
                OnConfirm(row, txtCaption.Text);
            };
            Load += (sender, e) => { if (!IsDesignMode) LoadSources(); };
        }

        /// <summary>Fills the sources.</summary>
        protected abstract void LoadSources();

        /// <summary>Publishes the function over the chosen source under the caption.</summary>
        protected abstract void OnConfirm(DataRow source, string caption);
    }
}
