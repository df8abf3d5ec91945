/*
 * A modal picker that lists records described by a SelectDataInfo, lets the user search among them
 * and returns the ones chosen. OnLoad copies the initial records and builds the list columns,
 * using widths stored in an XML config node named by SearchKey. It then fills the list and wires
 * the handlers. A search replaces the records with the handler's result and redraws the list.
 * Barcode scans fill the search box, and typed keys switch matching to "and". ShowSearchForm runs
 * the dialog and returns the chosen records, or null if none were confirmed. On close, the column
 * widths are written back to the config.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Furious.Common;
using Selvirio.Business.Terminals;
using Selvirio.Device;
using Selvirio.UI.UtilsForm;

namespace Selvirio.UI.UtilsForm
{
    using ColumnInfo = Selvirio.Business.Terminals.ColumnInfo;

    public class SearchForm : SelvirioForm
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbText;
        private Panel panel1;
        private Panel plSearch;
        private Button btnSearch;
        private TextBox txtSearch;
        private ListView lvRecords;
        private Panel panel3;
        private Button btnCancel;
        private Button btnOK;
        private Button btnClear;

        private SelectDataInfo _selectDataInfo;

        /// <summary>
        /// 选择信息
        /// </summary>
        public SelectDataInfo SelectDataInfo { get { return this._selectDataInfo; } set { this._selectDataInfo = value; } }

        /// <summary>
        /// Links each created column header to its column description, so OnClosed can store each
        /// header's current width under the column's name.
        /// </summary>
        private readonly Dictionary<ColumnHeader, ColumnInfo> headerMappings = new Dictionary<ColumnHeader, ColumnInfo>();
        /// <summary>
        /// Set to true only when OK is pressed with at least one row chosen. ShowSearchForm reads
        /// it after the dialog closes to decide between returning the records and returning null.
        /// </summary>
        private bool isSuccessed = false;

        /// <summary>
        /// These are the rows currently listed, in display order; UpdateListView rebuilds the list
        /// from this collection.
        /// </summary>
        private readonly List<IgnoreCaseHashtable> records = new List<IgnoreCaseHashtable>();
        private readonly List<IgnoreCaseHashtable> selectRecords = new List<IgnoreCaseHashtable>();

        public SearchForm(SelectDataInfo selectDataInfo)
        {
            this.SelectDataInfo = selectDataInfo;
            this.InitializeComponent();
        }

        /// <summary>
        /// 使用扫描触发模式
        /// </summary>
        public override bool UseRaiseBarcodeTrigger
        {
            get { return true; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (IsDesignMode)
            {
                return;
            }

            // The search panel is shown and enabled only when searching is allowed, and checkboxes
            // appear only in multi-select mode.
            this.plSearch.Enabled = this.plSearch.Visible = this.SelectDataInfo.CanSearchRecords;
            this.lvRecords.CheckBoxes = this.SelectDataInfo.CanMultiSelects;

            this.lbText.Text = string.Empty;
            this.lbText.Text = this.SelectDataInfo.SearchTitle;

            foreach (IgnoreCaseHashtable item in SelectDataInfo.InitializeRecords)
            {
                records.Add(item);
            }

            // The columns must exist before UpdateListView runs, because it fills one cell per
            // configured column.
            this.InitializeListViewColumns();

            this.UpdateListView();

            this.btnSearch.Click += this.SearchButtonClick;
            this.btnCancel.Click += this.BtnCancelClick;
            this.btnOK.Click += this.BtnOkClick;
            lvRecords.ItemActivate += lvRecords_ItemActivate;
            txtSearch.KeyPress += this.OnKeyPress;
            // Emptying the search box resets _isKeyInput, so the next search goes back to the
            // default condition.
            txtSearch.TextChanged += delegate(object searchSender, EventArgs searchE)
                {
                    if (string.IsNullOrEmpty(txtSearch.Text))
                    {
                        _isKeyInput = false;
                    }
                };

            btnClear.Click += delegate(object btnClearSender, EventArgs btnClearEventArgs)
                {
                    txtSearch.Text = String.Empty;
                };

            new PopupSpecialKey(txtSearch);
        }

        private void lvRecords_ItemActivate(object sender, EventArgs e)
        {
            // In single-select mode, activating a row confirms it at once. In multi-select mode,
            // the user has to tick rows and press OK.
            if (!this.SelectDataInfo.CanMultiSelects)
            {
                this.BtnOkClick(this.btnOK, EventArgs.Empty);
            }
        }

        private int[] GetCurrentSelectIndexs()
        {
            List<int> selectIndexs = new List<int>();
            // Single-select mode reads the highlighted rows. Multi-select mode reads only the
            // ticked rows, so a row that is highlighted but not ticked is not returned.
            if (!this.SelectDataInfo.CanMultiSelects)
            {
                foreach (int item in lvRecords.SelectedIndices)
                {
                    selectIndexs.Add(item);
                }
            }
            else
            {
                foreach (ListViewItem item in lvRecords.Items)
                {
                    if (item.Checked)
                    {
                        selectIndexs.Add(item.Index);
                    }
                }
            }
            return selectIndexs.ToArray();
        }

        private void BtnOkClick(object sender, EventArgs e)
        {
            // Cleared first, so pressing OK again replaces the earlier choice instead of adding to
            // it.
            this.selectRecords.Clear();
            int[] selectIndexs = this.GetCurrentSelectIndexs();
            if (selectIndexs.Length > 0)
            {
                foreach (int index in selectIndexs)
                {
                    ListViewItem item = lvRecords.Items[index];
                    // Tag holds the record stored by UpdateListView, so the caller gets the same
                    // hashtable back rather than the displayed strings.
                    IgnoreCaseHashtable record = (IgnoreCaseHashtable) item.Tag;
                    this.selectRecords.Add(record);
                }
                this.isSuccessed = true;
                Close();
            }
            else
            {
                // With nothing chosen, a message is shown and the form stays open.
                LtMessageBox.MessageInfo("尚未选择源单，请先选择源单");
            }
        }

        private void BtnCancelClick(object sender, EventArgs e)
        {
            this.isSuccessed = false;
            Close();
        }

        private void SearchButtonClick(object sender, EventArgs e)
        {
            if (this.SelectDataInfo.Handler != null)
            {
                try
                {
                    List<string> keys = new List<string>();
                    if (this.SelectDataInfo.CanMultiSelects)
                    {
                        // The box can hold several keys separated by ';'. For example, "A001;
                        // A002" gives the keys "A001" and "A002", and an empty box gives one empty
                        // key.
                        string[] searchKeys = this.txtSearch.Text.Split(new[] { ';' });
                        foreach (string searchKey in searchKeys)
                        {
                            keys.Add(searchKey.Trim());
                        }
                    }
                    else
                    {
                        keys.Add(txtSearch.Text.Trim());
                    }

                    string condition;
                    // Typed input always searches with "and". For text from scans, multi-select
                    // uses "or" so that a row matching any scanned key is found, while
                    // single-select uses "and".
                    if (_isKeyInput)
                    {
                        condition = "and";
                    }
                    else
                    {
                        condition = this.SelectDataInfo.CanMultiSelects ? "or" : "and";
                    }

                    IList<IgnoreCaseHashtable> searchRecords = this.SelectDataInfo.Handler(keys.ToArray(), condition);
                    records.Clear();
                    foreach (IgnoreCaseHashtable record in searchRecords)
                    {
                        records.Add(record);
                    }

                    this.UpdateListView();

                    // With exactly one hit, the row is selected, ticked and confirmed at once,
                    // which closes the form without another tap.
                    if (lvRecords.Items.Count == 1)
                    {
                        ListViewItem item = lvRecords.Items[0];
                        item.Focused = item.Selected = item.Checked = true;
                        this.BtnOkClick(this.btnOK, EventArgs.Empty);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception during the search, including one from the handler, is shown as
                    // an error and the form stays open.
                    LtMessageBox.MessageError(ex.Message);
                }
            }
        }

        private void InitializeListViewColumns()
        {
            // If SearchKey is set, the config node of that name is looked up; when it is missing,
            // it is created, appended and saved. The node is then made current, so the widths
            // below are read from it.
            if (!string.IsNullOrEmpty(this.SelectDataInfo.SearchKey))
            {
                System.Xml.XmlNode searchNode = this.ConfigElement.SelectSingleNode(this.SelectDataInfo.SearchKey);
                if (searchNode == null)
                {
                    searchNode = ConfigDocument.CreateElement(this.SelectDataInfo.SearchKey);
                    this.ConfigElement.AppendChild(searchNode);
                    this.SaveConfig();
                }
                this.UpdateCurrentConfigElement((System.Xml.XmlElement) searchNode);
            }

            foreach (ColumnInfo columnInfo in SelectDataInfo.ListViewColumns)
            {
                // The default width is 60. A stored Width attribute overrides it, so Width="120"
                // gives a width of 120.
                int columnWidth = 60;
                if (!string.IsNullOrEmpty(this.SelectDataInfo.SearchKey))
                {
                    System.Xml.XmlElement child = this.BuildChildNode(this.ConfigElement, columnInfo.ColumnName);
                    if (child.GetAttribute("Width") != string.Empty)
                    {
                        columnWidth = Convert.ToInt32(child.GetAttribute("Width"));
                    }
                }
                ColumnHeader columnHeader = lvRecords.Columns.Add(columnInfo.ColumnTitle, columnWidth, HorizontalAlignment.Left);
                headerMappings.Add(columnHeader, columnInfo);
            }
        }

        private void UpdateListView()
        {
            lvRecords.Items.Clear();
            if (records.Count > 0)
            {
                foreach (IgnoreCaseHashtable hashtable in records)
                {
                    string[] stringArray = new string[SelectDataInfo.ListViewColumns.Count];
                    for (int index = 0; index < SelectDataInfo.ListViewColumns.Count; index++)
                    {
                        object target = hashtable[SelectDataInfo.ListViewColumns[index].ColumnName];
                        if (target is DateTime)
                        {
                            // DateTime values are shown with the short date pattern, meaning the
                            // date without the time in the current culture. Null cells become
                            // empty strings.
                            target = string.Format("{0:d}", target);
                        }
                        stringArray[index] = target == null
                                                 ? string.Empty
                                                 : target.ToString();
                    }
                    // The source record is kept in Tag so that BtnOkClick can return it unchanged.
                    ListViewItem item = new ListViewItem(stringArray) {Tag = hashtable};
                    lvRecords.Items.Add(item);
                }
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Widths are written only when SearchKey is set, and only for columns whose config
            // node exists; the config is then saved.
            if (!string.IsNullOrEmpty(this.SelectDataInfo.SearchKey))
            {
                System.Xml.XmlNode selectConfigElement;
                foreach (KeyValuePair<ColumnHeader, ColumnInfo> item in headerMappings)
                {
                    selectConfigElement = ConfigElement.SelectSingleNode(item.Value.ColumnName);
                    if (selectConfigElement != null)
                    {
                        ((System.Xml.XmlElement) selectConfigElement).SetAttribute(
                            "Width", item.Key.Width.ToString());
                    }
                }
                this.SaveConfig();
            }
        }


        public static List<IgnoreCaseHashtable> ShowSearchForm(SelectDataInfo dataInfo)
        {
            // The form is disposed after ShowDialog returns. The returned list is the form's own
            // selectRecords instance, not a copy.
            using (SearchForm form = new SearchForm(dataInfo))
            {
                form.isSuccessed = false;
                form.ShowDialog();
                if (form.isSuccessed)
                {
                    return form.selectRecords;
                }
                return null;
            }
        }

        protected override void OnBarcodeTigger(IBarcodeDevice device, string barcode)
        {
            base.OnBarcodeTigger(device, barcode);

            // Scans are ignored when searching is disabled or the barcode is empty.
            if (!this.SelectDataInfo.CanSearchRecords){return;}
            
            if (string.IsNullOrEmpty(barcode))
            {
                return;
            }

            if (this.SelectDataInfo.CanMultiSelects)
            {
                // Multi-select mode appends with a "; " separator, so scanning "A" then "B" gives
                // "A; B", which the search splits back into two keys. Single-select mode replaces
                // the text.
                this.txtSearch.Text += (string.IsNullOrEmpty(txtSearch.Text) ? string.Empty : "; ") + barcode;
            }
            else
            {
                this.txtSearch.Text = barcode;
            }
        }

        /// <summary>
        /// _processKeyDown is set by OnKeyDown when the box is read-only, so OnKeyPress does not
        /// mark the same key again. _isKeyInput chooses the "and" condition and stays set until the
        /// box is emptied.
        /// </summary>
        private bool _processKeyDown = false;
        private bool _isKeyInput = false;

        private void ProcessKeyDown()
        {
            _isKeyInput = true;
        }

        protected void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!txtSearch.ReadOnly && !string.IsNullOrEmpty(this.Text) && e.KeyChar != (char)Keys.Back
                && _processKeyDown == false)
            {
                this.ProcessKeyDown();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Reset on every key down, so the flag only covers the key currently being pressed.
            _processKeyDown = false;
            base.OnKeyDown(e);
            if (txtSearch.ReadOnly && !string.IsNullOrEmpty(this.Text) && e.KeyCode != Keys.Back)
            {
                _processKeyDown = true;
                this.ProcessKeyDown();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchForm));
            this.lbText = new Label();
            this.panel1 = new Panel();
            this.btnClear = new Button();
            this.plSearch = new Panel();
            this.btnSearch = new Button();
            this.txtSearch = new TextBox();
            this.lvRecords = new ListView();
            this.panel3 = new Panel();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.panel1.SuspendLayout();
            this.plSearch.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbText
            // 
            resources.ApplyResources(this.lbText, "lbText");
            this.lbText.Name = "lbText";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Controls.Add(this.btnClear);
            this.panel1.Controls.Add(this.lbText);
            this.panel1.Name = "panel1";
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            // 
            // plSearch
            // 
            resources.ApplyResources(this.plSearch, "plSearch");
            this.plSearch.Controls.Add(this.btnSearch);
            this.plSearch.Controls.Add(this.txtSearch);
            this.plSearch.Name = "plSearch";
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            // 
            // txtSearch
            // 
            resources.ApplyResources(this.txtSearch, "txtSearch");
            this.txtSearch.Name = "txtSearch";
            // 
            // lvRecords
            // 
            resources.ApplyResources(this.lvRecords, "lvRecords");
            this.lvRecords.FullRowSelect = true;
            this.lvRecords.Name = "lvRecords";
            this.lvRecords.View = View.Details;
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.btnCancel);
            this.panel3.Controls.Add(this.btnOK);
            this.panel3.Name = "panel3";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            // 
            // SearchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lvRecords);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.plSearch);
            this.Controls.Add(this.panel1);
            this.Name = "SearchForm";
            this.TopMost = true;
            this.panel1.ResumeLayout(false);
            this.plSearch.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
