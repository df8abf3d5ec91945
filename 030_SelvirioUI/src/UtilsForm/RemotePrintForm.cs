// Written for the build from its caller (ScmBillForm.RemotePrint): the handheld's print dialog. It lists the
// printers and templates of a remote print setting and raises Printed with the chosen pair and the bill's
// values as the template's arguments; the caller sends the print to the server.
using System;
using System.Windows.Forms;
using Furious.Common;
using Selvirio.Business;
using Selvirio.Business.PrintService;

namespace Selvirio.UI.UtilsForm
{
    /// <summary>
    /// The dialog closes with OK only when a Printed handler reports success. On any other outcome
    /// it stays open for another try.
    /// </summary>
    public class RemotePrintForm : Form
    {
        private readonly ComboBox printers = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox templates = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        /// <summary>
        /// The bill values are handed on unchanged as the template's calculation arguments.
        /// </summary>
        private readonly IgnoreCaseHashtable billInfo;

        public event EventHandler<PrintClickEventArgs> Printed;

        public RemotePrintForm(RemotePrintSetting setting, IgnoreCaseHashtable billInfo)
        {
            this.billInfo = billInfo;
            Text = Properties.Resources.ScmBillForm_OnCommitButtonClick_Submit;
            foreach (RecordInfo printer in setting.Printers)
            {
                // Each printer record becomes a SimplePrinterInfo. FRowID must hold a Guid or the
                // cast throws. Templates are added as they come.
                printers.Items.Add(new SimplePrinterInfo { PrinterId = (Guid)printer.Record["FRowID"], PrinterName = Convert.ToString(printer.Record["FName"]) });
            }
            foreach (SimpleTemplateInfo template in setting.Templates)
            {
                templates.Items.Add(template);
            }
            printers.DisplayMember = "PrinterName";
            templates.DisplayMember = "Name";
            // The first printer and the first template are preselected, or -1 is used when the
            // list is empty.
            printers.SelectedIndex = printers.Items.Count > 0 ? 0 : -1;
            templates.SelectedIndex = templates.Items.Count > 0 ? 0 : -1;
            // The button carries no DialogResult, so a click alone never closes the dialog.
            Button print = new Button { Dock = DockStyle.Bottom, Text = "OK" };
            print.Click += OnPrintClick;
            Controls.Add(print);
            Controls.Add(templates);
            Controls.Add(printers);
        }

        private void OnPrintClick(object sender, EventArgs e)
        {
            // Without both selections, or with no subscriber, the click does nothing.
            if (printers.SelectedItem == null || templates.SelectedItem == null || Printed == null)
            {
                return;
            }
            PrintClickEventArgs args = new PrintClickEventArgs
            {
                SelectedPrinter = (SimplePrinterInfo)printers.SelectedItem,
                SelectedTemplate = (SimpleTemplateInfo)templates.SelectedItem,
                CalcArguments = billInfo
            };
            // The handler runs synchronously and reports its outcome in args.Success, which is
            // read straight after it returns.
            Printed(this, args);
            if (args.Success)
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
