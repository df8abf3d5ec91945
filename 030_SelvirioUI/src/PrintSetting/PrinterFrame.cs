/*
 * A panel for editing one printer record. RegisterEditors binds a printer-choice combo box and
 * four text boxes to record fields. UpdateEditorValues refills the combo box with printer names
 * from a remote print service. AcceptChanges commits the printer source and copies a localized
 * name into the current tree node's caption. Printers, Images and CurrentNode are looked up by key
 * from the base class's property store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Nodes;
using Furious.Data;
using Selvirio.Business.PrintService;
using Selvirio.Common;

namespace Selvirio.UI.PrintSetting
{
    public class PrinterFrame : FrameBase
    {
        private IContainer components;
        private TextEdit txtEnName;
        private LabelControl labelControl4;
        private TextEdit txtChtName;
        private LabelControl labelControl3;
        private TextEdit txtChsName;
        private LabelControl labelControl2;
        private LabelControl labelControl1;
        private ImageComboBoxEdit icbePrinter;
        private TextEdit txtNumber;
        private LabelControl labelControl5;

        public PrinterFrame()
        {
            InitializeComponent();
        }

        public SmartSource Printers
        {
            get { return GetProperitesObject<SmartSource>("Printers"); }
        }

        public ImageCollection Images
        {
            get { return GetProperitesObject<ImageCollection>("Images"); }
        }

        public TreeListNode CurrentNode
        {
            get { return GetProperitesObject<TreeListNode>("CurrentNode"); }
        }

        public int GetImageIndex(string key)
        {
            // The combo box items take an image index, not an image, so the key is turned into the
            // position of that image within the same collection used as SmallImages.
            return Images.Images.IndexOf(Images.Images[key]);
        }

        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);

            // Clearing first keeps repeated refreshes from adding the same printer names again.
            icbePrinter.Properties.Items.Clear();
            icbePrinter.Properties.SmallImages = Images;

            // The printer names come from the remote service, and each one gets the "Printer"
            // image.
            IRemotePrintService service = ProxyFactory.ResolveProxy<IRemotePrintService>();
            IList<string> list = service.GetPrinterNames();
            foreach (string printer in list)
            {
                icbePrinter.Properties.Items.Add(new ImageComboBoxItem(printer, GetImageIndex("Printer")));
            }
        }

        public override void AcceptChanges()
        {
            base.AcceptChanges();
            // The source is committed before CurrentRowView is read, so the tree caption is built
            // from the accepted values.
            Printers.AcceptChanges(true);
            CurrentNode["FCaption"] = CommonHelper.GetLocalName(Printers.CurrentRowView);
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();
            // Each call ties a data field to an editor's EditValue, so the chosen combo box text
            // is saved as FPrinterName.
            RegisterEditor("FPrinterName", "FPrinterName", "EditValue", icbePrinter);
            RegisterEditor("FPrinterNumber", "FPrinterNumber", "EditValue", txtNumber);
            RegisterEditor("FChsName", "FChsName", "EditValue", txtChsName);
            RegisterEditor("FChtName", "FChtName", "EditValue", txtChtName);
            RegisterEditor("FEnName", "FEnName", "EditValue", txtEnName);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Labels sit in a left column; editors are anchored left and right so they stretch with
        /// the panel's width.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtEnName = new TextEdit();
            this.labelControl4 = new LabelControl();
            this.txtChtName = new TextEdit();
            this.labelControl3 = new LabelControl();
            this.txtChsName = new TextEdit();
            this.labelControl2 = new LabelControl();
            this.labelControl1 = new LabelControl();
            this.icbePrinter = new ImageComboBoxEdit();
            this.txtNumber = new TextEdit();
            this.labelControl5 = new LabelControl();
            ((ISupportInitialize)(this.txtEnName.Properties)).BeginInit();
            ((ISupportInitialize)(this.txtChtName.Properties)).BeginInit();
            ((ISupportInitialize)(this.txtChsName.Properties)).BeginInit();
            ((ISupportInitialize)(this.icbePrinter.Properties)).BeginInit();
            ((ISupportInitialize)(this.txtNumber.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtEnName
            // 
            this.txtEnName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtEnName.Location = new Point(117, 122);
            this.txtEnName.Name = "txtEnName";
            this.txtEnName.Size = new Size(420, 21);
            this.txtEnName.TabIndex = 9;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new Point(17, 125);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new Size(94, 14);
            this.labelControl4.TabIndex = 8;
            this.labelControl4.Text = "打印机名称(英文)";
            // 
            // txtChtName
            // 
            this.txtChtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtChtName.Location = new Point(117, 95);
            this.txtChtName.Name = "txtChtName";
            this.txtChtName.Size = new Size(420, 21);
            this.txtChtName.TabIndex = 7;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new Point(17, 98);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new Size(94, 14);
            this.labelControl3.TabIndex = 6;
            this.labelControl3.Text = "打印机名称(繁体)";
            // 
            // txtChsName
            // 
            this.txtChsName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtChsName.Location = new Point(117, 68);
            this.txtChsName.Name = "txtChsName";
            this.txtChsName.Size = new Size(420, 21);
            this.txtChsName.TabIndex = 5;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new Point(17, 71);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(94, 14);
            this.labelControl2.TabIndex = 4;
            this.labelControl2.Text = "打印机名称(简体)";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new Point(39, 17);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(72, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "连接到打印机";
            // 
            // icbePrinter
            // 
            this.icbePrinter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.icbePrinter.Location = new Point(117, 14);
            this.icbePrinter.Name = "icbePrinter";
            this.icbePrinter.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.icbePrinter.Size = new Size(420, 21);
            this.icbePrinter.TabIndex = 1;
            // 
            // txtNumber
            // 
            this.txtNumber.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtNumber.Location = new Point(117, 41);
            this.txtNumber.Name = "txtNumber";
            this.txtNumber.Size = new Size(420, 21);
            this.txtNumber.TabIndex = 3;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new Point(51, 44);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new Size(60, 14);
            this.labelControl5.TabIndex = 2;
            this.labelControl5.Text = "打印机编码";
            // 
            // PrinterFrame
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.txtNumber);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.icbePrinter);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.txtEnName);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.txtChtName);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.txtChsName);
            this.Controls.Add(this.labelControl2);
            this.Name = "PrinterFrame";
            this.Size = new Size(552, 422);
            ((ISupportInitialize)(this.txtEnName.Properties)).EndInit();
            ((ISupportInitialize)(this.txtChtName.Properties)).EndInit();
            ((ISupportInitialize)(this.txtChsName.Properties)).EndInit();
            ((ISupportInitialize)(this.icbePrinter.Properties)).EndInit();
            ((ISupportInitialize)(this.txtNumber.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
