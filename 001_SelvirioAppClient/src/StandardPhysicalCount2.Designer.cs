namespace Selvirio.AppClient
{
    partial class StandardPhysicalCount2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.lstPyhDetail = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.lstBarcodes = new System.Windows.Forms.ListView();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.panel6 = new System.Windows.Forms.Panel();
            this.btnCancelSelect = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnDeleteCurr = new System.Windows.Forms.Button();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.lnkStock = new System.Windows.Forms.LinkLabel();
            this.txtSP = new Selvirio.UI.TextBoxEx();
            this.txtStock = new Selvirio.UI.TextBoxEx();
            this.txtQty = new System.Windows.Forms.TextBox();
            this.txtBatchNo = new System.Windows.Forms.TextBox();
            this.txtItemName = new System.Windows.Forms.TextBox();
            this.txtItemNumber = new System.Windows.Forms.TextBox();
            this.txtBarcode = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.chkCanRepeat = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.rdoSubmitAdd = new System.Windows.Forms.RadioButton();
            this.rdoSubmitStandard = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.rdoOnLine = new System.Windows.Forms.RadioButton();
            this.rdoOffline = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.txtPhysicalNo = new Selvirio.UI.TextBoxEx();
            this.label1 = new System.Windows.Forms.Label();
            this.btnFind = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.chkNoPlate = new System.Windows.Forms.CheckBox();
            this.chkStock = new System.Windows.Forms.CheckBox();
            this.chkItem = new System.Windows.Forms.CheckBox();
            this.chkSP = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel6.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.tabControl1.Location = new System.Drawing.Point(0, 30);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(238, 191);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.lstPyhDetail);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(230, 165);
            this.tabPage1.Text = "方案";
            // 
            // lstPyhDetail
            // 
            this.lstPyhDetail.Columns.Add(this.columnHeader1);
            this.lstPyhDetail.Columns.Add(this.columnHeader2);
            this.lstPyhDetail.Columns.Add(this.columnHeader3);
            this.lstPyhDetail.Columns.Add(this.columnHeader4);
            this.lstPyhDetail.Columns.Add(this.columnHeader5);
            this.lstPyhDetail.Columns.Add(this.columnHeader6);
            this.lstPyhDetail.Columns.Add(this.columnHeader7);
            this.lstPyhDetail.Columns.Add(this.columnHeader8);
            this.lstPyhDetail.Columns.Add(this.columnHeader20);
            this.lstPyhDetail.Columns.Add(this.columnHeader21);
            this.lstPyhDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstPyhDetail.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.lstPyhDetail.FullRowSelect = true;
            this.lstPyhDetail.Location = new System.Drawing.Point(0, 0);
            this.lstPyhDetail.Name = "lstPyhDetail";
            this.lstPyhDetail.Size = new System.Drawing.Size(230, 165);
            this.lstPyhDetail.TabIndex = 0;
            this.lstPyhDetail.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "仓库";
            this.columnHeader1.Width = 60;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "仓位";
            this.columnHeader2.Width = 60;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "物料代码";
            this.columnHeader3.Width = 71;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "物料名称";
            this.columnHeader4.Width = 60;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "批次";
            this.columnHeader5.Width = 60;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "辅助属性";
            this.columnHeader6.Width = 60;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "生产采购日期";
            this.columnHeader7.Width = 80;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "保质期";
            this.columnHeader8.Width = 60;
            // 
            // columnHeader20
            // 
            this.columnHeader20.Text = "帐存数量";
            this.columnHeader20.Width = 66;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.lstBarcodes);
            this.tabPage2.Controls.Add(this.panel6);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(230, 165);
            this.tabPage2.Text = "已采集";
            // 
            // lstBarcodes
            // 
            this.lstBarcodes.Columns.Add(this.columnHeader9);
            this.lstBarcodes.Columns.Add(this.columnHeader10);
            this.lstBarcodes.Columns.Add(this.columnHeader11);
            this.lstBarcodes.Columns.Add(this.columnHeader12);
            this.lstBarcodes.Columns.Add(this.columnHeader19);
            this.lstBarcodes.Columns.Add(this.columnHeader13);
            this.lstBarcodes.Columns.Add(this.columnHeader14);
            this.lstBarcodes.Columns.Add(this.columnHeader15);
            this.lstBarcodes.Columns.Add(this.columnHeader16);
            this.lstBarcodes.Columns.Add(this.columnHeader17);
            this.lstBarcodes.Columns.Add(this.columnHeader18);
            this.lstBarcodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstBarcodes.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.lstBarcodes.FullRowSelect = true;
            this.lstBarcodes.Location = new System.Drawing.Point(0, 0);
            this.lstBarcodes.Name = "lstBarcodes";
            this.lstBarcodes.Size = new System.Drawing.Size(230, 135);
            this.lstBarcodes.TabIndex = 1;
            this.lstBarcodes.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "仓库";
            this.columnHeader9.Width = 60;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "仓位";
            this.columnHeader10.Width = 60;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "物料代码";
            this.columnHeader11.Width = 60;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "物料名称";
            this.columnHeader12.Width = 60;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "数量";
            this.columnHeader19.Width = 60;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "辅助属性";
            this.columnHeader13.Width = 60;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "批次";
            this.columnHeader14.Width = 60;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "生产采购日期";
            this.columnHeader15.Width = 60;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "保持期";
            this.columnHeader16.Width = 60;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "是否包装";
            this.columnHeader17.Width = 60;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "条形码";
            this.columnHeader18.Width = 60;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.btnCancelSelect);
            this.panel6.Controls.Add(this.btnSelectAll);
            this.panel6.Controls.Add(this.btnDeleteCurr);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel6.Location = new System.Drawing.Point(0, 135);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(230, 30);
            // 
            // btnCancelSelect
            // 
            this.btnCancelSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCancelSelect.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.btnCancelSelect.Location = new System.Drawing.Point(72, 0);
            this.btnCancelSelect.Name = "btnCancelSelect";
            this.btnCancelSelect.Size = new System.Drawing.Size(80, 30);
            this.btnCancelSelect.TabIndex = 2;
            this.btnCancelSelect.Text = "取消选中";
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnSelectAll.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.btnSelectAll.Location = new System.Drawing.Point(0, 0);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(72, 30);
            this.btnSelectAll.TabIndex = 1;
            this.btnSelectAll.Text = "全选";
            // 
            // btnDeleteCurr
            // 
            this.btnDeleteCurr.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnDeleteCurr.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.btnDeleteCurr.Location = new System.Drawing.Point(152, 0);
            this.btnDeleteCurr.Name = "btnDeleteCurr";
            this.btnDeleteCurr.Size = new System.Drawing.Size(78, 30);
            this.btnDeleteCurr.TabIndex = 0;
            this.btnDeleteCurr.Text = "删除选中";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.lnkStock);
            this.tabPage3.Controls.Add(this.txtSP);
            this.tabPage3.Controls.Add(this.txtStock);
            this.tabPage3.Controls.Add(this.txtQty);
            this.tabPage3.Controls.Add(this.txtBatchNo);
            this.tabPage3.Controls.Add(this.txtItemName);
            this.tabPage3.Controls.Add(this.txtItemNumber);
            this.tabPage3.Controls.Add(this.txtBarcode);
            this.tabPage3.Controls.Add(this.label8);
            this.tabPage3.Controls.Add(this.label6);
            this.tabPage3.Controls.Add(this.label5);
            this.tabPage3.Controls.Add(this.label4);
            this.tabPage3.Controls.Add(this.label3);
            this.tabPage3.Controls.Add(this.label2);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(230, 165);
            this.tabPage3.Text = "正操作";
            // 
            // lnkStock
            // 
            this.lnkStock.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.lnkStock.Location = new System.Drawing.Point(7, 117);
            this.lnkStock.Name = "lnkStock";
            this.lnkStock.Size = new System.Drawing.Size(41, 15);
            this.lnkStock.TabIndex = 24;
            this.lnkStock.Text = "仓库";
            // 
            // txtSP
            // 
            this.txtSP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSP.CanRaiseEnteryWithEmpty = false;
            this.txtSP.FocusCaptionKey = null;
            this.txtSP.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.txtSP.IdKey = null;
            this.txtSP.IdValue = null;
            this.txtSP.IsFocusSelectAll = false;
            this.txtSP.Location = new System.Drawing.Point(61, 138);
            this.txtSP.LostFocusCaptionKey = null;
            this.txtSP.Name = "txtSP";
            this.txtSP.ReadOnly = true;
            this.txtSP.Size = new System.Drawing.Size(163, 20);
            this.txtSP.TabIndex = 16;
            // 
            // txtStock
            // 
            this.txtStock.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStock.CanRaiseEnteryWithEmpty = false;
            this.txtStock.FocusCaptionKey = null;
            this.txtStock.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.txtStock.IdKey = null;
            this.txtStock.IdValue = null;
            this.txtStock.IsFocusSelectAll = false;
            this.txtStock.Location = new System.Drawing.Point(61, 113);
            this.txtStock.LostFocusCaptionKey = null;
            this.txtStock.Name = "txtStock";
            this.txtStock.ReadOnly = true;
            this.txtStock.Size = new System.Drawing.Size(163, 20);
            this.txtStock.TabIndex = 15;
            // 
            // txtQty
            // 
            this.txtQty.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtQty.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.txtQty.Location = new System.Drawing.Point(61, 91);
            this.txtQty.Name = "txtQty";
            this.txtQty.ReadOnly = true;
            this.txtQty.Size = new System.Drawing.Size(163, 20);
            this.txtQty.TabIndex = 7;
            // 
            // txtBatchNo
            // 
            this.txtBatchNo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBatchNo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.txtBatchNo.Location = new System.Drawing.Point(61, 69);
            this.txtBatchNo.Name = "txtBatchNo";
            this.txtBatchNo.ReadOnly = true;
            this.txtBatchNo.Size = new System.Drawing.Size(163, 20);
            this.txtBatchNo.TabIndex = 7;
            // 
            // txtItemName
            // 
            this.txtItemName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtItemName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.txtItemName.Location = new System.Drawing.Point(61, 47);
            this.txtItemName.Name = "txtItemName";
            this.txtItemName.ReadOnly = true;
            this.txtItemName.Size = new System.Drawing.Size(163, 20);
            this.txtItemName.TabIndex = 7;
            // 
            // txtItemNumber
            // 
            this.txtItemNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtItemNumber.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.txtItemNumber.Location = new System.Drawing.Point(61, 25);
            this.txtItemNumber.Name = "txtItemNumber";
            this.txtItemNumber.ReadOnly = true;
            this.txtItemNumber.Size = new System.Drawing.Size(163, 20);
            this.txtItemNumber.TabIndex = 7;
            // 
            // txtBarcode
            // 
            this.txtBarcode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBarcode.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.txtBarcode.Location = new System.Drawing.Point(61, 3);
            this.txtBarcode.Name = "txtBarcode";
            this.txtBarcode.ReadOnly = true;
            this.txtBarcode.Size = new System.Drawing.Size(163, 20);
            this.txtBarcode.TabIndex = 7;
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.label8.Location = new System.Drawing.Point(7, 142);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 15);
            this.label8.Text = "仓位";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.label6.Location = new System.Drawing.Point(7, 95);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 15);
            this.label6.Text = "数量";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(7, 74);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 15);
            this.label5.Text = "批次号";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(7, 51);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 15);
            this.label4.Text = "物料名称";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(7, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 15);
            this.label3.Text = "物料代码";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(7, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 15);
            this.label2.Text = "条形码";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.panel4);
            this.tabPage4.Controls.Add(this.panel3);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(230, 165);
            this.tabPage4.Text = "模式";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.chkCanRepeat);
            this.panel4.Controls.Add(this.label9);
            this.panel4.Controls.Add(this.rdoSubmitAdd);
            this.panel4.Controls.Add(this.rdoSubmitStandard);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 84);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(230, 81);
            // 
            // chkCanRepeat
            // 
            this.chkCanRepeat.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.chkCanRepeat.Location = new System.Drawing.Point(111, 25);
            this.chkCanRepeat.Name = "chkCanRepeat";
            this.chkCanRepeat.Size = new System.Drawing.Size(113, 20);
            this.chkCanRepeat.TabIndex = 2;
            this.chkCanRepeat.Text = "允许重复扫描";
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.label9.Location = new System.Drawing.Point(3, 7);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(100, 20);
            this.label9.Text = "提交方式:";
            // 
            // rdoSubmitAdd
            // 
            this.rdoSubmitAdd.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.rdoSubmitAdd.Location = new System.Drawing.Point(16, 50);
            this.rdoSubmitAdd.Name = "rdoSubmitAdd";
            this.rdoSubmitAdd.Size = new System.Drawing.Size(88, 21);
            this.rdoSubmitAdd.TabIndex = 1;
            this.rdoSubmitAdd.TabStop = false;
            this.rdoSubmitAdd.Text = "累加";
            // 
            // rdoSubmitStandard
            // 
            this.rdoSubmitStandard.Checked = true;
            this.rdoSubmitStandard.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.rdoSubmitStandard.Location = new System.Drawing.Point(15, 25);
            this.rdoSubmitStandard.Name = "rdoSubmitStandard";
            this.rdoSubmitStandard.Size = new System.Drawing.Size(88, 21);
            this.rdoSubmitStandard.TabIndex = 1;
            this.rdoSubmitStandard.Text = "标准替换";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label7);
            this.panel3.Controls.Add(this.rdoOnLine);
            this.panel3.Controls.Add(this.rdoOffline);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(230, 84);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.label7.Location = new System.Drawing.Point(3, 4);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 20);
            this.label7.Text = "采集方式:";
            // 
            // rdoOnLine
            // 
            this.rdoOnLine.Checked = true;
            this.rdoOnLine.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.rdoOnLine.Location = new System.Drawing.Point(14, 24);
            this.rdoOnLine.Name = "rdoOnLine";
            this.rdoOnLine.Size = new System.Drawing.Size(88, 18);
            this.rdoOnLine.TabIndex = 0;
            this.rdoOnLine.Text = "正常";
            // 
            // rdoOffline
            // 
            this.rdoOffline.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.rdoOffline.Location = new System.Drawing.Point(14, 50);
            this.rdoOffline.Name = "rdoOffline";
            this.rdoOffline.Size = new System.Drawing.Size(88, 18);
            this.rdoOffline.TabIndex = 1;
            this.rdoOffline.TabStop = false;
            this.rdoOffline.Text = "离线模式";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel7);
            this.panel2.Controls.Add(this.btnFind);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(238, 30);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.txtPhysicalNo);
            this.panel7.Controls.Add(this.label1);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(179, 30);
            // 
            // txtPhysicalNo
            // 
            this.txtPhysicalNo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPhysicalNo.CanRaiseEnteryWithEmpty = false;
            this.txtPhysicalNo.FocusCaptionKey = null;
            this.txtPhysicalNo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.txtPhysicalNo.IdKey = null;
            this.txtPhysicalNo.IdValue = null;
            this.txtPhysicalNo.IsFocusSelectAll = false;
            this.txtPhysicalNo.Location = new System.Drawing.Point(45, 3);
            this.txtPhysicalNo.LostFocusCaptionKey = null;
            this.txtPhysicalNo.Name = "txtPhysicalNo";
            this.txtPhysicalNo.Size = new System.Drawing.Size(128, 20);
            this.txtPhysicalNo.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(6, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 17);
            this.label1.Text = "方案";
            // 
            // btnFind
            // 
            this.btnFind.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnFind.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.btnFind.Location = new System.Drawing.Point(179, 0);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(59, 30);
            this.btnFind.TabIndex = 5;
            this.btnFind.Text = "查找";
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnSubmit);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 221);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(238, 49);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.chkNoPlate);
            this.panel5.Controls.Add(this.chkStock);
            this.panel5.Controls.Add(this.chkItem);
            this.panel5.Controls.Add(this.chkSP);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(128, 49);
            // 
            // chkNoPlate
            // 
            this.chkNoPlate.Location = new System.Drawing.Point(69, 27);
            this.chkNoPlate.Name = "chkNoPlate";
            this.chkNoPlate.Size = new System.Drawing.Size(59, 20);
            this.chkNoPlate.TabIndex = 10;
            this.chkNoPlate.Text = "未盘";
            // 
            // chkStock
            // 
            this.chkStock.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.chkStock.Location = new System.Drawing.Point(1, 27);
            this.chkStock.Name = "chkStock";
            this.chkStock.Size = new System.Drawing.Size(56, 18);
            this.chkStock.TabIndex = 8;
            this.chkStock.Text = "仓库";
            // 
            // chkItem
            // 
            this.chkItem.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.chkItem.Location = new System.Drawing.Point(1, 3);
            this.chkItem.Name = "chkItem";
            this.chkItem.Size = new System.Drawing.Size(56, 18);
            this.chkItem.TabIndex = 7;
            this.chkItem.Text = "物料";
            // 
            // chkSP
            // 
            this.chkSP.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.chkSP.Location = new System.Drawing.Point(69, 3);
            this.chkSP.Name = "chkSP";
            this.chkSP.Size = new System.Drawing.Size(55, 18);
            this.chkSP.TabIndex = 9;
            this.chkSP.Text = "仓位";
            // 
            // btnCancel
            // 
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.btnCancel.Location = new System.Drawing.Point(128, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(55, 49);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "取消";
            // 
            // btnSubmit
            // 
            this.btnSubmit.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSubmit.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.btnSubmit.Location = new System.Drawing.Point(183, 0);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(55, 49);
            this.btnSubmit.TabIndex = 6;
            this.btnSubmit.Text = "提交";
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "已盘数";
            this.columnHeader21.Width = 60;
            // 
            // StandardPhysicalCount2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(238, 270);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "StandardPhysicalCount";
            this.Text = "盘点";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnFind;
        private Selvirio.UI.TextBoxEx txtPhysicalNo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView lstPyhDetail;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ListView lstBarcodes;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.CheckBox chkSP;
        private System.Windows.Forms.CheckBox chkStock;
        private System.Windows.Forms.CheckBox chkItem;
        private System.Windows.Forms.TextBox txtBarcode;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtQty;
        private System.Windows.Forms.TextBox txtBatchNo;
        private System.Windows.Forms.TextBox txtItemName;
        private System.Windows.Forms.TextBox txtItemNumber;
        private Selvirio.UI.TextBoxEx txtSP;
        private Selvirio.UI.TextBoxEx txtStock;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.RadioButton rdoOffline;
        private System.Windows.Forms.RadioButton rdoOnLine;
        private System.Windows.Forms.LinkLabel lnkStock;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton rdoSubmitAdd;
        private System.Windows.Forms.RadioButton rdoSubmitStandard;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Button btnCancelSelect;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.Button btnDeleteCurr;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkCanRepeat;
        private System.Windows.Forms.CheckBox chkNoPlate;
        private System.Windows.Forms.ColumnHeader columnHeader20;
        private System.Windows.Forms.ColumnHeader columnHeader21;
    }
}
