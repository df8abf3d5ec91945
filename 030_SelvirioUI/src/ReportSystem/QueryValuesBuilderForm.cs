/*
 * Collects values for a list of report query parameters in a vertical grid and hands them back as
 * a case-insensitive name-to-value map. The caller fills QueryParams before the form loads. OnLoad
 * then builds one editor row per parameter and pre-fills it from the parameter's
 * Record["__CurrentValue__"]. Metadata-column rows get their value from a lookup dialog instead of
 * typing. OK, Cancel and Reset all walk the editorRows map. The "__CurrentValue__" record entry is
 * state shared with the caller, and it lets choices reappear the next time the form is shown.
 */
using System;
using DevExpress.XtraEditors;
using System.Collections.Generic;
using Selvirio.Business.ReportService;
using Furious.Common;
using DevExpress.XtraVerticalGrid.Rows;
using System.Text;
using Selvirio.Business.Metadata;
using DevExpress.Utils;
using Furious.Data;
using DevExpress.XtraEditors.Repository;

namespace Selvirio.UI.ReportSystem {
  public class QueryValuesBuilderForm : SelvirioForm {
    /// <summary>
    /// Emptied on Cancel and rebuilt on OK; a row with no value is written as DBNull.Value rather
    /// than being left out.
    /// </summary>
    private readonly IgnoreCaseHashtable result = new IgnoreCaseHashtable();
    private readonly List<QueryParam> queryParams = new List<QueryParam>();
    /// <summary>
    /// Filled only by FillEditorAndParamList, so it stays empty until the form has loaded.
    /// </summary>
    private readonly Dictionary<QueryParam, EditorRow> editorRows = new Dictionary<QueryParam, EditorRow>();
    private Furious.Data.ISingleDbAccess dbInstance;

    private System.ComponentModel.IContainer components;
    private SimpleButton btnCancel;
    private ImageCollection images;
    private SimpleButton btnOK;
    private GroupControl groupControl1;
    public DevExpress.XtraVerticalGrid.VGridControl vgProperites;
    private RepositoryItemImageComboBox repositoryItemImageComboBox1;
    private SimpleButton btnReset;

    public IgnoreCaseHashtable Result {
      get {
        return result;
      }
    }

    /// <summary>
    /// Resolved lazily from the Passport's ERP account number. A missing passport or auth info
    /// returns null without caching, so the next access tries again.
    /// </summary>
    protected Furious.Data.ISingleDbAccess DbInstance {
      get {
        if (null == dbInstance) {
          Furious.Authentication.Passport passport = GlobalObject["Passport"] as Furious.Authentication.Passport;
          if (null == passport) {
            return null;
          }
          Business.SelvirioAuthInfo authInfo = passport.AuthInfo as Business.SelvirioAuthInfo;
          if (null == authInfo) {
            return null;
          }
          dbInstance = ProxyFactory.ResolveProxy<Furious.Data.ISingleDbAccess>(authInfo.ErpAccountNumber);
        }
        return dbInstance;
      }
    }

    /// <summary>
    /// Rows are built once during load, so parameters added after OnLoad get no editor.
    /// </summary>
    public List<QueryParam> QueryParams {
      get {
        return queryParams;
      }
    }

    public QueryValuesBuilderForm() {
      InitializeComponent();
    }

    protected override void OnLoad(EventArgs e) {
      base.OnLoad(e);
      // Rows are built at load rather than in the constructor, so parameters added to QueryParams
      // after construction are included.
      FillEditorAndParamList();
      btnOK.Click += BtnOkClick;
      btnCancel.Click += BtnCancelClick;
      btnReset.Click += BtnResetClick;
    }

    /// <summary>
    /// Also drops the remembered value, so a following OK yields DBNull for every parameter.
    /// </summary>
    private void BtnResetClick(object sender, EventArgs e) {
      foreach (var editorPair in editorRows) {
        (editorPair.Value).Properties.Value = null;
        if (editorPair.Key.Record.ContainsKey("__CurrentValue__")) {
          editorPair.Key.Record.Remove("__CurrentValue__");
        }
      }
    }

    /// <summary>
    /// Leaves Result empty so the caller can tell that nothing was chosen; parameter records are
    /// not touched.
    /// </summary>
    private void BtnCancelClick(object sender, EventArgs e) {
      result.Clear();
      this.Close();
    }

    private void BtnOkClick(object sender, EventArgs e) {
      result.Clear();
      foreach (var editorPair in editorRows) {
        if (editorPair.Value.Properties.Value == null) {
          result[editorPair.Key.ParamName] = DBNull.Value;
        } else {
          // An enum row keeps the whole item in the record so it can be reselected later, but only
          // its Value goes to Result, e.g. an item whose Value is 3 gives result[name] = 3.
          if (editorPair.Key.ParamType == ParamType.Enum) {
            EnumParamItem value = (EnumParamItem)editorPair.Value.Properties.Value;
            editorPair.Key.Record["__CurrentValue__"] = value;
            result[editorPair.Key.ParamName] = value.Value;
          } else if (editorPair.Key.ParamType == ParamType.MetadataColumn) {
            // The grid only shows joined display text, so the real value is read from the row the
            // lookup saved, taking its ValueColumn field.
            IgnoreCaseHashtable bindColumns = (IgnoreCaseHashtable)editorPair.Key.Record["__CurrentValue__"];
            result[editorPair.Key.ParamName] = bindColumns[((MetadateParam)editorPair.Key).ValueColumn.Name];
          } else {
            editorPair.Key.Record["__CurrentValue__"] = editorPair.Value.Properties.Value;
            result[editorPair.Key.ParamName] = editorPair.Value.Properties.Value;
          }
        }
      }
      this.Close();
    }

    /// <summary>
    /// The editor kind follows ParamType. The Tag chain editor → row → parameter set at the end is
    /// what the lookup handler walks back through.
    /// </summary>
    private void FillEditorAndParamList() {
      foreach (QueryParam param in queryParams) {
        var editorRow = new EditorRow();
        editorRow.Properties.FieldName = param.ParamName;
        editorRow.Properties.Caption = param.ToString();
        var oldValue = param.Record["__CurrentValue__"];
        RepositoryItem editor;
        if (param.ParamType == ParamType.ReadonlyScript) {
          var textEdit = new RepositoryItemTextEdit();
          textEdit.ReadOnly = true;
          editor = textEdit;
          // The script is run again on every load, so any remembered value is ignored for this
          // kind of row.
          editorRow.Properties.Value = GlobalObject.PythonEngine.Execute(((ScriptParam)param).Script.ToString());
        } else if (param.ParamType == ParamType.Enum) {
          editor = new RepositoryItemImageComboBox();
          var enumParam = (EnumParam)param;
          foreach (var item in enumParam.Items) {
            var imgItem = new DevExpress.XtraEditors.Controls.ImageComboBoxItem(item.ToString(), item);
            ((RepositoryItemImageComboBox)editor).Items.Add(imgItem);
            // If no item equals the remembered value, the row is left empty.
            if (Object.Equals(oldValue, item)) {
              editorRow.Properties.Value = item;
            }
          }
        } else if (param.ParamType == ParamType.MetadataColumn) {
          editor = new RepositoryItemButtonEdit();
          ((RepositoryItemButtonEdit)editor).Buttons[0].Shortcut = new KeyShortcut(System.Windows.Forms.Shortcut.F7);
          editor.ReadOnly = true;
          ((RepositoryItemButtonEdit)editor).ButtonClick += QueryValuesBuilderFormButtonClick;
          if (oldValue != null) {
            StringBuilder bindText = new StringBuilder();
            // View column values are joined with '|', e.g. "A01" and "Widget" give "A01|Widget".
            foreach (var column in ((MetadateParam)param).ViewColumns) {
              if (bindText.Length > 0) {
                bindText.AppendFormat("|{0}", ((IgnoreCaseHashtable)oldValue)[column.Name]);
              } else {
                bindText.Append(((IgnoreCaseHashtable)oldValue)[column.Name]);
              }
            }
            editorRow.Properties.Value = bindText.ToString();
          }
        } else {
          // Any other parameter type gets the editor that EditorBuilder makes for its ValueType,
          // pre-filled with the remembered value.
          editor = AdvancedQuery.EditorBuilder.Current.CreateRepositoryItem(param.ValueType);
          if (oldValue != null) {
            editorRow.Properties.Value = oldValue;
          }
        }
        editor.Tag = editorRow;
        editorRow.Tag = param;
        editorRow.Properties.RowEdit = editor;
        vgProperites.Rows.Add(editorRow);
        editorRows.Add(param, editorRow);
      }
    }

    private void QueryValuesBuilderFormButtonClick(object sender, EventArgs e) {
      ButtonEdit editor = (ButtonEdit)sender;
      RepositoryItemButtonEdit repositoryItem = (RepositoryItemButtonEdit)editor.Tag;
      EditorRow editorRow = (EditorRow)repositoryItem.Tag;
      MetadateParam param = (MetadateParam)editorRow.Tag;
      // The source is built from the parameter's QuerySource and its records are reloaded before
      // the dialog shows them.
      var builder = new Business.Metadata.SourceBuilder { DbAccess = this.DbInstance, Helper = CommonHelper };
      var source = builder.CreateSmartSource(param.QuerySource, null);
      source.DbAccess = this.DbInstance;
      source.ReloadRecords();
      ColumnDisplayCollection columnDisplays = new ColumnDisplayCollection();
      var bindColumns = new List<string>();
      foreach (var column in param.ViewColumns) {
        ColumnDisplayProperties display = new ColumnDisplayProperties();
        display.ColumnName = column.Name;
        // Each lookup column takes its title from the column's "CurTitle" property.
        display.ColumnTitle = column.Properties["CurTitle"].ToString();
        columnDisplays.Add(display);
        bindColumns.Add(display.ColumnName);
      }
      using (LookupForm form = new LookupForm(source, columnDisplays, bindColumns, null)) {
        form.ShowDialog();
        // Closing the dialog without a selection leaves the previous value in place.
        if (form.Results == null || form.Results.Count <= 0) {
          return;
        }
        // This saved row is what BtnOkClick later reads the ValueColumn from.
        param.Record["__CurrentValue__"] = form.Results;
        StringBuilder bindText = new StringBuilder();
        foreach (var column in param.ViewColumns) {
          if (bindText.Length > 0) {
            bindText.AppendFormat("|{0}", form.Results[column.Name]);
          } else {
            bindText.Append(form.Results[column.Name]);
          }
        }
        // Both are set so the open editor shows the text at once and the row keeps it after
        // editing ends.
        editor.EditValue = bindText.ToString();
        editorRow.Properties.Value = bindText.ToString();
      }
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// OK and Cancel carry DialogResult values and are the Accept and Cancel buttons, so Enter and
    /// Esc close the dialog with the matching result.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QueryValuesBuilderForm));
      this.btnCancel = new SimpleButton();
      this.images = new ImageCollection(this.components);
      this.btnOK = new SimpleButton();
      this.groupControl1 = new GroupControl();
      this.vgProperites = new DevExpress.XtraVerticalGrid.VGridControl();
      this.repositoryItemImageComboBox1 = new RepositoryItemImageComboBox();
      this.btnReset = new SimpleButton();
      ((System.ComponentModel.ISupportInitialize)(this.images)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
      this.groupControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.vgProperites)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Image = Properties.Resources.Common_Undo;
      this.btnCancel.Location = new System.Drawing.Point(318, 265);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(59, 29);
      this.btnCancel.TabIndex = 3;
      this.btnCancel.Text = "取消";
      // 
      // images
      // 
      this.images.ImageStream = (ImageCollectionStreamer)resources.GetObject("images.ImageStream");
      // 
      // btnOK
      // 
      this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.Image = Properties.Resources.Accept;
      this.btnOK.Location = new System.Drawing.Point(253, 265);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(59, 29);
      this.btnOK.TabIndex = 2;
      this.btnOK.Text = "确定";
      // 
      // groupControl1
      // 
      this.groupControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                                  | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.groupControl1.Controls.Add(this.vgProperites);
      this.groupControl1.Location = new System.Drawing.Point(12, 12);
      this.groupControl1.Name = "groupControl1";
      this.groupControl1.Size = new System.Drawing.Size(365, 243);
      this.groupControl1.TabIndex = 0;
      this.groupControl1.Text = "请设置报表查询参数";
      // 
      // vgProperites
      // 
      this.vgProperites.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.vgProperites.Dock = System.Windows.Forms.DockStyle.Fill;
      this.vgProperites.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
      this.vgProperites.Location = new System.Drawing.Point(2, 23);
      this.vgProperites.Name = "vgProperites";
      this.vgProperites.RepositoryItems.AddRange(new RepositoryItem[] {
        this.repositoryItemImageComboBox1});
      this.vgProperites.Size = new System.Drawing.Size(361, 218);
      this.vgProperites.TabIndex = 1;
      // 
      // repositoryItemImageComboBox1
      // 
      this.repositoryItemImageComboBox1.AutoHeight = false;
      this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
        new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", null, -1)});
      this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
      // 
      // btnReset
      // 
      this.btnReset.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.btnReset.Image = Properties.Resources.LogicalManagerForm_RemoveChild;
      this.btnReset.Location = new System.Drawing.Point(12, 265);
      this.btnReset.Name = "btnReset";
      this.btnReset.Size = new System.Drawing.Size(88, 29);
      this.btnReset.TabIndex = 1;
      this.btnReset.Text = "复位数据";
      // 
      // QueryValuesBuilderForm
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(389, 306);
      this.Controls.Add(this.btnReset);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.groupControl1);
      this.Name = "QueryValuesBuilderForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "设置查询条件";
      ((System.ComponentModel.ISupportInitialize)(this.images)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
      this.groupControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.vgProperites)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
