// Written for the build from its caller (PrintSettingForm, a remote print item's node): the item's number,
// names, owner (an ERP of V_Erp), source type (0 metadata table, 1 smart source), template type (0 private,
// 1 public) and the printers it prints on (T_PrintSetting_Config_Printer rows, checked in a list).
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Nodes;
using Furious.Data;

namespace Selvirio.UI.PrintSetting
{
    public class PrintConfigFrame : FrameBase
    {
        private readonly TextEdit txtNumber = new TextEdit();
        private readonly TextEdit txtChsName = new TextEdit();
        private readonly TextEdit txtChtName = new TextEdit();
        private readonly TextEdit txtEnName = new TextEdit();
        private readonly ImageComboBoxEdit cbbOwner = new ImageComboBoxEdit();
        private readonly ImageComboBoxEdit cbbSourceType = new ImageComboBoxEdit();
        private readonly ImageComboBoxEdit cbbTemplateType = new ImageComboBoxEdit();
        private readonly CheckedListBox lstPrinters = new CheckedListBox { CheckOnClick = true, Height = 120 };
        /// <summary>
        /// This flag is set while the list is rebuilt, so checks made by filling add or delete no
        /// ConfigPrinter rows.
        /// </summary>
        private bool fillingPrinters;

        public PrintConfigFrame()
        {
            // 0 and 1 are the stored FSourceType values; -1 means the item has no image.
            cbbSourceType.Properties.Items.Add(new ImageComboBoxItem("Metadata", 0, -1));
            cbbSourceType.Properties.Items.Add(new ImageComboBoxItem("SmartSource", 1, -1));
            // 0 and 1 are the stored FTemplateType values.
            cbbTemplateType.Properties.Items.Add(new ImageComboBoxItem("Private", 0, -1));
            cbbTemplateType.Properties.Items.Add(new ImageComboBoxItem("Public", 1, -1));
            lstPrinters.ItemCheck += OnPrinterCheck;
            PropertyFrameLayout.Build(this,
                new[] { "FNumber", "FChsName", "FChtName", "FEnName", "FOwnerID", "FSourceType", "FTemplateType", "Printers" },
                new Control[] { txtNumber, txtChsName, txtChtName, txtEnName, cbbOwner, cbbSourceType, cbbTemplateType, lstPrinters });
        }

        public SmartSource Printers { get { return GetProperitesObject<SmartSource>("Printers"); } }
        public SmartSource Configs { get { return GetProperitesObject<SmartSource>("Configs"); } }
        public SmartSource ConfigPrinter { get { return GetProperitesObject<SmartSource>("ConfigPrinter"); } }
        public DataTable OwnerTable { get { return GetProperitesObject<DataTable>("OwnerTable"); } }
        public TreeListNode CurrentNode { get { return GetProperitesObject<TreeListNode>("CurrentNode"); } }

        public override bool HasChanged
        {
            // ConfigPrinter rows are edited outside the registered editors, so their changes are
            // counted separately.
            get { return base.HasChanged || ConfigPrinter.HasChanged; }
        }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            // The owners are listed once, at initialization, from OwnerTable's FName and FRowID.
            foreach (DataRow owner in OwnerTable.Rows)
                cbbOwner.Properties.Items.Add(new ImageComboBoxItem(Convert.ToString(owner["FName"]), owner["FRowID"], -1));
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();
            RegisterEditor("FNumber", "FNumber", "EditValue", txtNumber);
            RegisterEditor("FChsName", "FChsName", "EditValue", txtChsName);
            RegisterEditor("FChtName", "FChtName", "EditValue", txtChtName);
            RegisterEditor("FEnName", "FEnName", "EditValue", txtEnName);
            RegisterEditor("FOwnerID", "FOwnerID", "EditValue", cbbOwner);
            RegisterEditor("FSourceType", "FSourceType", "EditValue", cbbSourceType);
            RegisterEditor("FTemplateType", "FTemplateType", "EditValue", cbbTemplateType);
        }

        public override void UpdateEditorValues(object currentObject)
        {
            // The base runs first; the list then marks the printers that have a ConfigPrinter row.
            base.UpdateEditorValues(currentObject);
            fillingPrinters = true;
            lstPrinters.Items.Clear();
            // Every printer in Printers is listed, and it is checked when a ConfigPrinter row
            // names its FRowID.
            foreach (DataRowView printer in Printers.CurrentView)
                lstPrinters.Items.Add(new PrinterItem(printer, CommonHelper.GetLocalName(printer)), FindConfigPrinter(printer["FRowID"]) != null);
            fillingPrinters = false;
        }

        /// <summary>
        /// This returns the first ConfigPrinter row for the printer, or null when there is none.
        /// </summary>
        private DataRowView FindConfigPrinter(object printerId)
        {
            foreach (DataRowView row in ConfigPrinter.CurrentView)
                if (Equals(row["FPrinterID"], printerId)) return row;
            return null;
        }

        private void OnPrinterCheck(object sender, ItemCheckEventArgs e)
        {
            // Checks raised while filling the list are ignored.
            if (fillingPrinters) return;
            var printer = ((PrinterItem)lstPrinters.Items[e.Index]).Row;
            if (e.NewValue == CheckState.Checked)
            {
                DataRowView row = ConfigPrinter.AddNew();
                row["FRowID"] = Guid.NewGuid();
                // The new row links to the config that is current when the box is checked.
                row["FConfigID"] = Configs.CurrentRowView["FRowID"];
                row["FPrinterID"] = printer["FRowID"];
                row.EndEdit();
            }
            else
            {
                // Unchecking deletes that printer's ConfigPrinter row.
                FindConfigPrinter(printer["FRowID"]).Delete();
            }
            // The actions are rebuilt because HasChanged includes the ConfigPrinter rows.
            FrameContainer.ReBuildActions();
        }

        public override void AcceptChanges()
        {
            base.AcceptChanges();
            // After the changes are accepted, the tree node caption follows the config's local
            // name.
            CurrentNode["FCaption"] = CommonHelper.GetLocalName(Configs.CurrentRowView);
        }

        public override void CancelChanges()
        {
            base.CancelChanges();
            // ConfigPrinter rows are reverted here as well. The list is left as it is until the
            // editor values are next updated.
            ConfigPrinter.CancelChanges();
        }

        private sealed class PrinterItem
        {
            /// <summary>
            /// The list shows the local name and keeps the printer row for the check handler.
            /// </summary>
            public readonly DataRowView Row;
            private readonly string caption;
            public PrinterItem(DataRowView row, string caption) { Row = row; this.caption = caption; }
            public override string ToString() { return caption; }
        }
    }
}
