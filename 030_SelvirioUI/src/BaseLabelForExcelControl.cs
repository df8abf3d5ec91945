/*
 * Builds a label schema from an Excel sheet: a header row in T_BaseDataSchema (dsMaster) and one
 * field row per column in T_BaseDataSchemaEntity (dsEntity). Choosing a workbook loads up to 50
 * rows into a read-only preview grid and rebuilds the field rows from the sheet's columns; the
 * user then edits names, types, required and key flags. A caller runs ValidateSchema, then
 * SaveSchema and SaveData, while the commit handler replaces placeholder numbers with generated
 * ones and registers captions with the language service. SaveData can import the sheet's rows,
 * checking each against a DataTable built from the current field rows by CreateImportSchema.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Data;
using Selvirio.UI.Utils;
using LabelCloud.Business;
using LabelCloud.Business.DataServices;
using Microsoft.Practices.Unity;
#pragma warning disable 168
#pragma warning disable 219
#pragma warning disable 414

namespace Selvirio.UI
{
    public class BaseLabelForExcelControl : SelvirioControl, IBaseLabelSchemaEditor, IBaseLabelSchemaSelector
    {
        /// <summary>
        /// Holds the FNumber of every field row flagged FIsLogicKey; CreateImportSchema clears and
        /// refills it on each call, so it reflects only the latest build.
        /// </summary>
        private readonly IList<string> LogicKeys = new List<string>();
        public IgnoreCaseHashtable AppInstanceInfo { get; internal set; }

        /// <summary>
        /// DbAccess is set and the InitDataSource handlers are attached before InitializationSchema
        /// runs, so any TableSchemaCreated raised during it reaches the handlers that add the FName
        /// columns.
        /// </summary>
        public BaseLabelForExcelControl()
        {
            InitializeComponent();
            dsMaster.DbAccess = DbSelvirio;
            InitDataSource();
            dsMaster.InitializationSchema();

            Load += BaseLabelForExcelControl_Load;
            btnOpenFile.Click += btnOpenFile_Click;

            chkIncludeFieldname.CheckedChanged += chkIncludeFieldname_CheckedChanged;
            GridViewHelper.SetStyleByGlobal(gvPriview);
            GridViewHelper.SetOrderColumnVisible(gvPriview, true);
            btnAddColumn.Click += btnAddColumn_Click;
            btnRemoveColumn.Click += btnRemoveColumn_Click;

            dsEntity.SourceEvents.CurrentTableColumnChanged += SourceEvents_CurrentTableColumnChanged;

            rpiCheck.CheckedChanged += RpiCheck_CheckedChanged;
        }

        /// <summary>
        /// Moving focus to the next control and back takes focus off the grid's in-place check
        /// editor, so the toggled value reaches the row at once rather than when the cell is left;
        /// the previously active control gets focus again.
        /// </summary>
        private void RpiCheck_CheckedChanged(object sender, EventArgs e)
        {
            var active = this.ActiveControl;
            this.SelectNextControl(active, true, true, true, true);
            this.ActiveControl = active;
        }

        /// <summary>
        /// Reacts only to FIsLogicKey. Setting it true forces FIsNotNull true, but clearing it
        /// leaves FIsNotNull unchanged. The name comparison is ordinal and case-sensitive.
        /// </summary>
        private void SourceEvents_CurrentTableColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (!string.Equals(e.Column.ColumnName, "FIsLogicKey"))
            {
                return;
            }
            if (e.Row.GetValue<bool>("FIsLogicKey"))
            {
                e.Row["FIsNotNull"] = true;
            }
        }

        /// <summary>
        /// Does nothing when there is no current field row.
        /// </summary>
        private void btnRemoveColumn_Click(object sender, EventArgs e)
        {
            if(null == dsEntity.CurrentRowView)
                return;

            dsEntity.CurrentRowView.Delete();
        }

        /// <summary>
        /// New rows get their defaults (order, placeholder number, type) from the
        /// CurrentTableNewRow handler in InitDataSource; MoveLast then focuses the added row.
        /// </summary>
        private void btnAddColumn_Click(object sender, EventArgs e)
        {
            dsEntity.AddNew();
            gridView1.MoveLast();
        }

        /// <summary>
        /// Whether the first sheet row holds field names changes the column names, so the sheet is
        /// re-read; with no file chosen yet the toggle has no effect.
        /// </summary>
        private void chkIncludeFieldname_CheckedChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(ExcelFileName))
            {
                return;
            }
            ReadExcelTemplate();
        }

        /// <summary>
        /// Cancelling the dialog keeps the previous ExcelFileName and field rows untouched.
        /// </summary>
        void btnOpenFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog
                {
                    Filter = "Microsoft Excel files|*.xls;*.xlsx",
                };
            if (fd.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            ExcelFileName = fd.FileName;
            ReadExcelTemplate();
        }
        /// <summary>
        /// Set only by btnOpenFile_Click; while empty, ValidateSchema fails and the header checkbox
        /// does not reload.
        /// </summary>
        protected string ExcelFileName { get; private set; }
        void ReadExcelTemplate()
        {
            try
            {
                // Reads at most 50 rows, enough for the preview and for deriving one field row per
                // sheet column.
                DataTable dt = ExcelHelper.GetSheetData(ExcelFileName, includeFieldNameRow: chkIncludeFieldname.Checked, maxRows: 50);
                // Columns are cleared before rebinding so the preview view builds its columns from
                // the new table rather than keeping those of an earlier sheet.
                gvPriview.Columns.Clear();

                gcPrivew.DataSource = dt;
                foreach (GridColumn column in gvPriview.Columns)
                {
                    column.OptionsColumn.AllowEdit = false;
                    column.OptionsColumn.ReadOnly = true;
                }
                gvPriview.BestFitColumns();

                // Runs before adding rows, so a reload replaces pending field rows instead of
                // appending a second set after them.
                dsEntity.CancelChanges();
                foreach (DataColumn column in dt.Columns)
                {
                    DataRowView view = dsEntity.AddNew();
                    // With a header row, FNumber takes the column name and FName its caption;
                    // without one, both take the column name that GetSheetData assigned.
                    if (chkIncludeFieldname.Checked)
                    {
                        view["FNumber"] = column.ColumnName;
                        view["FName"] = column.Caption;
                    }
                    else
                    {
                        view["FNumber"] =
                            view["FName"] =
                            column.ColumnName;
                    }
                    // Each new row is committed before the next AddNew.
                    view.EndEdit();

                }
            }
            catch (Exception ex)
            {
                // Any read or binding failure is shown as a message; the preview and field rows
                // may already be partly replaced.
                LtMessageBox.MessageError(ex.Message);
            }
        }

        /// <summary>
        /// Creates the single header row; its defaults come from the dsMaster CurrentTableNewRow
        /// handler.
        /// </summary>
        void BaseLabelForExcelControl_Load(object sender, EventArgs e)
        {
            dsMaster.AddNew();
        }

        private void InitDataSource()
        {
            // The header SourceScript does not select FName, so a required, writable FName column
            // of at most 50 characters is added to both the DataTable and the column list when the
            // schema is created.
            dsMaster.SourceEvents.TableSchemaCreated += delegate(object sender, SourceEventArgs e)
            {
                if (!e.Source.CurrentTable.Columns.Contains("FName"))
                {
                    DataColumn column = e.Source.CurrentTable.Columns.Add("FName",typeof(string));
                    column.ReadOnly = false;
                    column.MaxLength = 50;
                    e.Source.Columns.Add(new SmartColumn() { AllowEmpty = false, AllowExists = true, FieldName = "FName", FullName = "FName", ReadOnly = false, FieldCaption = Global.GetLangAtClient("Global_BaseData_Schema_NameCaption") });
                }

            };
            // FNumber starts as a localized placeholder that the commit handler swaps for a
            // generated number; creator and time are stamped from the current passport and clock.
            dsMaster.SourceEvents.CurrentTableNewRow += delegate(object sender, DataTableNewRowEventArgs e)
            {
                e.Row["FNumber"] = Global.GetLangAtClient("Global_BaseData_Schema_NullNumber");
                e.Row["FIsEnabled"] = true;
                e.Row["FIsPublished"] = true;
                e.Row["FCreator"] = CurrPassport.Properties["UserName"];
                e.Row["FCreateTime"] = GlobalObject.GetCurrentTime();
            };

            // The field table likewise gets a required FName column (display caption) of at most
            // 50 characters.
            dsEntity.SourceEvents.TableSchemaCreated += delegate(object sender, SourceEventArgs e)
            {
                if (!e.Source.Columns.Contains("FName"))
                {
                    e.Source.Columns.Add(new SmartColumn()
                    {
                        AllowEmpty = false,
                        AllowExists = true,
                        FieldName = "FName",
                        FullName = "FName",
                        ReadOnly = false,
                        FieldCaption = Global.GetLangAtClient("Global_BaseData_Schema_FieldCaption")
                    });
                    DataColumn column = e.Source.CurrentTable.Columns.Add("FName", typeof (string));
                    column.ReadOnly = false;
                    column.MaxLength = 50;

                }
            };
            dsEntity.SourceEvents.CurrentTableNewRow += delegate(object sender, DataTableNewRowEventArgs e)
            {
                // The next order is computed from a copy of the current view, so rows added
                // earlier in this session count.
                e.Row["FOrder"] = Global.GetNextOrder(dsEntity.CurrentView.ToTable());
                // Placeholder number; rows still holding it skip the character check in
                // ValidateSchema and get a generated number at commit.
                e.Row["FNumber"] = Global.GetLangAtClient("Global_BaseData_Schema_NullFieldNumber");
                e.Row["FIsNotNull"] = false;
                e.Row["FIsLogicKey"] = false;
                e.Row["FFieldType"] = (int) LabelFieldType.String;
            };
            dsMaster.SourceEvents.Commiting += dsMaster_SourceEventsOnCommiting;
            LabelDataTypeHelper.SetFieldSchemaEditor(rpiDataType);
            gridView1.KeyUp += gridView1_KeyUp;
        }

        /// <summary>
        /// The Delete key removes the current row only when exactly one row is selected;
        /// multi-selections are ignored.
        /// </summary>
        void gridView1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && gridView1.SelectedRowsCount == 1)
            {
                dsEntity.CurrentRowView.Delete();
            }
        }

        /// <summary>
        /// Returns false, after showing a message, on any failed check or thrown exception, and
        /// always restores the previous cursor.
        /// </summary>
        public bool ValidateSchema()
        {
            Cursor currCursor = Cursor;
            try
            {
                Cursor = Cursors.WaitCursor;
                // Moving focus to the field grid and back to the previously active control makes
                // that control give up focus first, so an edit still in progress there reaches its
                // row before the checks below run.
                Control actControl = this.ActiveControl;
                gridView1.Focus();
                if (actControl != null) actControl.Focus();
                if (string.IsNullOrEmpty(ExcelFileName))
                {
                    LtMessageBox.MessageError("请选择 EXCEL 文件"); return false;
                }

                dsMaster.ValidationNow();
                if (dsEntity.CurrentView.Count == 0)
                    throw new SelvirioException("基础标签结构不允许为空");
                // The filter runs on a copy of the field rows; at least one row must be marked as
                // a key column.
                DataView view = new DataView(dsEntity.CurrentView.ToTable(), "FIsLogicKey=1", "", DataViewRowState.CurrentRows);
                if (view.Count == 0)
                    throw new SelvirioException("基础标签结构至少需要设定一个字段为关键列");


                int index = -1, i = 0;
                // Accepts only ASCII letters, digits, underscore and CJK ideographs in the range 一
                // to 龥; for example "Qty_1" passes and "Qty-1" fails.
                Regex reg = new Regex("^[A-Za-z0-9_一-龥]+$", RegexOptions.IgnoreCase);
                foreach (DataRowView view2 in dsEntity.CurrentView)
                {
                    if (string.IsNullOrEmpty(view2.GetValue<string>("FName")))
                    {
                        view2.Row.SetColumnError("FName", Global.GetLangAtClient("Global_BaseData_Schema_FieldCaption") + " 不允许空");
                    }
                    else
                    {
                        view2.Row.SetColumnError("Fname", string.Empty);
                    }

                    // The empty check is written first, then overwritten by the character check
                    // below unless the value is the placeholder.
                    string error = string.IsNullOrEmpty(view2.GetValue<string>("FNumber")) ? "存储列名不允许空" : string.Empty;
                    view2.Row.SetColumnError("FNumber", error);


                    string number = view2.GetValue<string>("FNumber");

                    if (!number.Equals(Global.GetLangAtClient("Global_BaseData_Schema_NullFieldNumber")))
                    {
                        view2.Row.SetColumnError("FNumber", reg.IsMatch(number) ? string.Empty : "存储列名不允许含有特殊符号");
                    }
                    // Remembers the first row, in view order, that carries any column error, so
                    // the grid can jump to it.
                    if (index == -1 && view2.Row.HasErrors)
                    {
                        index = i;
                    }
                    i++;
                }
                if (dsEntity.CurrentView.Table.HasErrors)
                {
                    dsEntity.Position = index;
                }

                // Valid only if the editor-level validation provider passes and no field row still
                // carries a column error.
                return dxValidationProvider1.Validate() && !dsEntity.CurrentView.Table.HasErrors;
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
                return false;
            }
            finally
            {
                Cursor = currCursor;
            }
        }

        /// <summary>
        /// The header number is written both into the update table and into dsMaster's current row
        /// because the field-number code below reads it from dsMaster; generated field numbers use
        /// the real header number only if T_BaseDataSchema comes before T_BaseDataSchemaEntity in
        /// e.Updates.Tables.
        /// </summary>
        private void dsMaster_SourceEventsOnCommiting(object sender, SourceCommitEventArgs e)
        {
            foreach (TableInfo info in e.Updates.Tables)
            {
                if (info.TableName.Equals("T_BaseDataSchema") && info.Table.Rows.Count == 1 && (info.Table.Rows[0].RowState!=DataRowState.Deleted))
                {
                    string number = info.Table.Rows[0]["FNumber"].ToString();
                    if (Equals(number, Global.GetLangAtClient("Global_BaseData_Schema_NullNumber")))
                    {
                        number = GetCurrentNumber();
                        info.Table.Rows[0]["FNumber"] = number;
                        info.Table.Rows[0].EndEdit();

                        dsMaster.CurrentRowView["FNumber"] = number;
                        dsMaster.CurrentRowView.EndEdit();
                    }
                    // Registers the header caption under its number for the current language; a
                    // blank caption falls back to the number itself.
                    string caption = info.Table.Rows[0]["FName"].ToString();
                    GlobalObject.Container.Resolve<ILangService>("LocalObj")
                        .WriteStringByLang(Global.CurrentLangCode, number, string.IsNullOrEmpty(caption) ? number : caption);
                }

                if (info.TableName.Equals("T_BaseDataSchemaEntity"))
                {
                    foreach (DataRowView view in info.Table.DefaultView)
                    {
                        if (view.Row.RowState != DataRowState.Deleted)
                        {
                            var fieldNumber = view["FNumber"].ToString();
                            if (string.Equals(fieldNumber, Global.GetLangAtClient("Global_BaseData_Schema_NullFieldNumber"), StringComparison.InvariantCulture))
                            {
                                // Header number followed by FOrder padded to four digits: header
                                // BL0007 with order 3 gives BL00070003. PadLeft never truncates,
                                // so order 12345 gives BL000712345.
                                fieldNumber = string.Format("{0}{1}", dsMaster.CurrentRowView["FNumber"], view["FOrder"].ToString().PadLeft(4, '0'));
                                view["FNumber"] = fieldNumber;
                                view.EndEdit();
                                // The generated number is mirrored into the bound field table by
                                // FRowID so the grid shows it; the lookup takes the first match.
                                var row = dsEntity.CurrentTable.Select(string.Format("FRowID='{0}'", view["FRowID"]))[0];
                                row["FNumber"] = fieldNumber;
                                row.EndEdit();
                            }
                            // Every non-deleted field row has its display name registered under
                            // its field number, whether generated or typed.
                            GlobalObject.Container.Resolve<ILangService>("LocalObj")
                                .WriteStringByLang(Global.CurrentLangCode, fieldNumber, view["FName"].ToString());
                     
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the dialog values into the header row, accepts the changes and returns the row as
        /// a hashtable.
        /// </summary>
        public IgnoreCaseHashtable SaveSchema(string labelName, string memo,string startupTag)
        {
            dsMaster.CurrentRowView["FName"] = labelName;
            dsMaster.CurrentRowView["FMemo"] = memo;
            dsMaster.CurrentRowView["FStartup"] = startupTag;

            dsMaster.AcceptChanges();
            return Global.ConvertRecord(dsMaster.CurrentRowView.Row);
        }

        /// <summary>
        /// Imports only when the checkbox is set, which it is by default. Rows are checked with
        /// CheckInvail and CheckExites and passed to SaveImportData; a false result from ImportData
        /// is turned into an exception.
        /// </summary>
        public void SaveData(string functionalKey)
        {
            if (chkImportData.Checked)
            {
                DataTable dt = CreateImportSchema();
                if (!ExcelHelperEx.ImportData(ExcelFileName, dt, CheckInvail, CheckExites, o => SaveImportData(functionalKey, o), chkIncludeFieldname.Checked))
                {
                    throw new SelvirioException("数据导入终止");
                }
            }

        }
 
        /// <summary>
        /// The table is named after the header FNumber, with one column per field row typed from
        /// FFieldType. A column admits nulls only if its row is neither required nor a key. Rows
        /// sharing an FNumber share one column, whose caption comes from the first such row and
        /// whose null rule comes from the last.
        /// </summary>
        private DataTable CreateImportSchema()
        {
            DataTable dt = new DataTable(dsMaster.CurrentRowView.GetValue<string>("FNumber"));
            LogicKeys.Clear();
            foreach (DataRowView view in dsEntity.CurrentView)
            {
                string columnName = view["FNumber"].ToString();
                string columnCaption = view["FName"].ToString();
                if (view.GetValue<bool>("FIsLogicKey"))
                {
                    LogicKeys.Add(columnName);
                }
                if (!dt.Columns.Contains(columnName))
                {
                    dt.Columns.Add(columnName, LabelFieldTypeInfo.Convert(view["FFieldType"]))
                      .Caption = columnCaption;
                }
                dt.Columns[columnName].AllowDBNull = !(view.GetValue<bool>("FIsNotNull") || view.GetValue<bool>("FIsLogicKey"));
            }
            return dt;
        }
 
        /// <summary>
        /// Returns the header row under "headInfo" and all field rows under "entityInfo".
        /// </summary>
        public IgnoreCaseHashtable GetSchema()
        {
            IgnoreCaseHashtable info = new IgnoreCaseHashtable
                {
                    {"headInfo", Global.ConvertRecord(dsMaster.CurrentRowView.Row)},
                    {"entityInfo", Global.ConvertRecords(dsEntity.CurrentTable)}
                };
            return info;
        }

        /// <summary>
        /// Rebuilds the schema for each record and looks up values by caption, falling back to the
        /// column name when the caption is empty. The record is rejected if any non-nullable column
        /// is empty; for a key captioned "Code", a record whose "Code" is blank returns false.
        /// </summary>
        private bool CheckInvail(IgnoreCaseHashtable importrecord)
        {
            DataTable table = CreateImportSchema();
            foreach (DataColumn column in table.Columns)
            {
                if (!column.AllowDBNull)
                {
                    string caption = string.IsNullOrEmpty(column.Caption) ? column.ColumnName : column.Caption;
                    if (string.IsNullOrEmpty(importrecord.GetString(caption)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Returns the incoming list unchanged.
        /// </summary>
        private IList<IgnoreCaseHashtable> CheckExites(IList<IgnoreCaseHashtable> importrow)
        {
            return importrow;
        }

        /// <summary>
        /// Pushes the imported table to the server query-source store under the current domain
        /// number and the caller's functional key.
        /// </summary>
        private void SaveImportData(string functionalKey, DataTable importdata)
        {
            GlobalObject.Container.Resolve<IQuerySourceStoreCenter>("ServerObj")
                        .PushQuerySourceAsyn(GlobalObject.GetDomainNumber(), functionalKey, importdata);
        }

        /// <summary>
        /// Proposes the next BL number and re-runs if a header with that number already exists. The
        /// LIKE pattern has no wildcards, so it works as an exact match for numbers made of BL and
        /// digits.
        /// </summary>
        private string GetCurrentNumber()
        {
            string number = GetTemplateNumber();
            ISingleDbAccess dba = DbSelvirio;
            var info = new IgnoreCaseHashtable { { "@num", number } };
            if ((long)dba.ExecuteScalar("SELECT COUNT(*) FROM T_BaseDataSchema WHERE FNumber LIKE @num", info) != 0)
            {
                return GetCurrentNumber();
            }
            return number;
        }
        /// <summary>
        /// Takes the largest FNumber starting with BL, parses what follows the first two characters
        /// and adds one, padding to four digits: BL0041 gives BL0042, BL9999 gives BL10000, and no
        /// rows gives BL0001. A non-numeric suffix makes Convert.ToInt32 throw FormatException.
        /// </summary>
        private string GetTemplateNumber()
        {
            object result = DbSelvirio.ExecuteScalar("SELECT MAX(FNumber) FROM T_BaseDataSchema WHERE FNumber LIKE 'BL%'");
            if (result == null || string.IsNullOrEmpty(result.ToString()))
            {
                return string.Format("BL{0}", "1".PadLeft(4, '0'));
            }
            int current = Convert.ToInt32(result.ToString().Substring(2));
            return string.Format("BL{0}", (current + 1).ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(4, '0'));
        }

        /// <summary>
        /// Read on each access from the global object store; the cast fails if the stored value is
        /// not a passport.
        /// </summary>
        protected Authentication.Passport CurrPassport { get { return (Authentication.Passport)GlobalObject["Passport"]; } }
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// Besides layout, this sets up dsEntity as a child of dsMaster, linking FSchemaID to the
        /// header's FRowID and loading field rows ordered by FOrder.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.chkImportData = new DevExpress.XtraEditors.CheckEdit();
            this.gcPrivew = new DevExpress.XtraGrid.GridControl();
            this.gvPriview = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.chkIncludeFieldname = new DevExpress.XtraEditors.CheckEdit();
            this.btnOpenFile = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemoveColumn = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddColumn = new DevExpress.XtraEditors.SimpleButton();
            this.dsMaster = new Selvirio.Data.SmartSource();
            this.dsEntity = new Selvirio.Data.SmartSource();
            this.smartColumn1 = new Selvirio.Data.SmartColumn();
            this.dsColumnFSchemaID = new Selvirio.Data.SmartColumn();
            this.smartColumn2 = new Selvirio.Data.SmartColumn();
            this.dsColumnFFieldType = new Selvirio.Data.SmartColumn();
            this.dsColumnFOrder = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsNotNull = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsLogicKey = new Selvirio.Data.SmartColumn();
            this.dsColumnFRowID = new Selvirio.Data.SmartColumn();
            this.dsColumnFNumber = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsEnabled = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsPublished = new Selvirio.Data.SmartColumn();
            this.dsColumnFCreator = new Selvirio.Data.SmartColumn();
            this.dsColumnFCreateTime = new Selvirio.Data.SmartColumn();
            this.dsColumnFLastModifier = new Selvirio.Data.SmartColumn();
            this.dsColumnFLastModifyTime = new Selvirio.Data.SmartColumn();
            this.dsColumnFMemo = new Selvirio.Data.SmartColumn();
            this.dsColumnFStartup = new Selvirio.Data.SmartColumn();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFRowID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFSchemaID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFFieldType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiDataType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colFOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFIsNotNull = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colFIsLogicKey = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEntityFName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.dxValidationProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkImportData.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPrivew)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPriview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeFieldname.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsEntity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDataType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.btnRemoveColumn);
            this.splitContainerControl1.Panel1.Controls.Add(this.chkImportData);
            this.splitContainerControl1.Panel1.Controls.Add(this.btnAddColumn);
            this.splitContainerControl1.Panel1.Controls.Add(this.gcPrivew);
            this.splitContainerControl1.Panel1.Controls.Add(this.chkIncludeFieldname);
            this.splitContainerControl1.Panel1.Controls.Add(this.btnOpenFile);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.gridControl1);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(690, 550);
            this.splitContainerControl1.SplitterPosition = 134;
            this.splitContainerControl1.TabIndex = 0;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // chkImportData
            // 
            this.chkImportData.EditValue = true;
            this.chkImportData.Location = new System.Drawing.Point(203, 8);
            this.chkImportData.Name = "chkImportData";
            this.chkImportData.Properties.Caption = "同时导入数据";
            this.chkImportData.Size = new System.Drawing.Size(125, 19);
            this.chkImportData.TabIndex = 2;
            // 
            // gcPrivew
            // 
            this.gcPrivew.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcPrivew.Location = new System.Drawing.Point(5, 36);
            this.gcPrivew.MainView = this.gvPriview;
            this.gcPrivew.Name = "gcPrivew";
            this.gcPrivew.Size = new System.Drawing.Size(682, 94);
            this.gcPrivew.TabIndex = 3;
            this.gcPrivew.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvPriview});
            // 
            // gvPriview
            // 
            this.gvPriview.GridControl = this.gcPrivew;
            this.gvPriview.Name = "gvPriview";
            this.gvPriview.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvPriview.OptionsView.ColumnAutoWidth = false;
            this.gvPriview.OptionsView.ShowGroupPanel = false;
            // 
            // chkIncludeFieldname
            // 
            this.chkIncludeFieldname.Location = new System.Drawing.Point(334, 8);
            this.chkIncludeFieldname.Name = "chkIncludeFieldname";
            this.chkIncludeFieldname.Properties.Caption = "表格包含存储列名";
            this.chkIncludeFieldname.Size = new System.Drawing.Size(125, 19);
            this.chkIncludeFieldname.TabIndex = 1;
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.Location = new System.Drawing.Point(5, 5);
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.Size = new System.Drawing.Size(60, 24);
            this.btnOpenFile.TabIndex = 0;
            this.btnOpenFile.Text = "选择表格";
            // 
            // btnRemoveColumn
            // 
            this.btnRemoveColumn.Location = new System.Drawing.Point(137, 5);
            this.btnRemoveColumn.Name = "btnRemoveColumn";
            this.btnRemoveColumn.Size = new System.Drawing.Size(60, 24);
            this.btnRemoveColumn.TabIndex = 4;
            this.btnRemoveColumn.Text = "移除列";
            // 
            // btnAddColumn
            // 
            this.btnAddColumn.Location = new System.Drawing.Point(71, 5);
            this.btnAddColumn.Name = "btnAddColumn";
            this.btnAddColumn.Size = new System.Drawing.Size(60, 24);
            this.btnAddColumn.TabIndex = 3;
            this.btnAddColumn.Text = "添加列";
            // 
            // dsMaster
            // 
            this.dsMaster.Childs.Add(this.dsEntity);
            this.dsMaster.Columns.AddRange(new Selvirio.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFNumber,
            this.dsColumnFIsEnabled,
            this.dsColumnFIsPublished,
            this.dsColumnFCreator,
            this.dsColumnFCreateTime,
            this.dsColumnFLastModifier,
            this.dsColumnFLastModifyTime,
            this.dsColumnFMemo,
            this.dsColumnFStartup});
            this.dsMaster.Key = "smartSource1";
            this.dsMaster.OwnerControl = this;
            this.dsMaster.ParentSource = null;
            this.dsMaster.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsMaster.SourceScript = new Selvirio.Data.SqlScript("SELECT FRowID,FNumber,FIsEnabled,FIsPublished\r\n,FCreator,FCreateTime,FLastModifier,FLastMo" +
                    "difyTime\r\n,FMemo,FStartup\r\nFROM T_BaseDataSchema");
            this.dsMaster.TableCaption = null;
            this.dsMaster.TableName = "T_BaseDataSchema";
            // 
            // dsEntity
            // 
            this.dsEntity.Columns.AddRange(new Selvirio.Data.SmartColumn[] {
            this.smartColumn1,
            this.dsColumnFSchemaID,
            this.smartColumn2,
            this.dsColumnFFieldType,
            this.dsColumnFOrder,
            this.dsColumnFIsNotNull,
            this.dsColumnFIsLogicKey});
            this.dsEntity.Key = "smartSource1";
            this.dsEntity.OwnerControl = this;
            this.dsEntity.ParentSource = this.dsMaster;
            this.dsEntity.PrimaryColumns.Add(this.smartColumn1);
            this.dsEntity.Relation.CurrentColumns.Add(this.dsColumnFSchemaID);
            this.dsEntity.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsEntity.SourceScript = new Selvirio.Data.SqlScript("SELECT FRowID,FSchemaID,FNumber,FFieldType,FOrder,FIsNotNull,FIsLogicKey\r\nFROM T_BaseDataSchemaEntity\r\n", null, "FOrder");
            this.dsEntity.TableCaption = null;
            this.dsEntity.TableName = "T_BaseDataSchemaEntity";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = null;
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";
            // 
            // dsColumnFSchemaID
            // 
            this.dsColumnFSchemaID.FieldAlias = null;
            this.dsColumnFSchemaID.FieldName = "FSchemaID";
            this.dsColumnFSchemaID.FullName = "FSchemaID";
            // 
            // smartColumn2
            // 
            this.smartColumn2.AllowEmpty = false;
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldCaption = "存储列名";
            this.smartColumn2.FieldName = "FNumber";
            this.smartColumn2.FullName = "FNumber";
            // 
            // dsColumnFFieldType
            // 
            this.dsColumnFFieldType.FieldAlias = null;
            this.dsColumnFFieldType.FieldCaption = "类型";
            this.dsColumnFFieldType.FieldName = "FFieldType";
            this.dsColumnFFieldType.FullName = "FFieldType";
            // 
            // dsColumnFOrder
            // 
            this.dsColumnFOrder.FieldAlias = null;
            this.dsColumnFOrder.FieldCaption = "序号";
            this.dsColumnFOrder.FieldName = "FOrder";
            this.dsColumnFOrder.FullName = "FOrder";
            // 
            // dsColumnFIsNotNull
            // 
            this.dsColumnFIsNotNull.FieldAlias = null;
            this.dsColumnFIsNotNull.FieldCaption = "必填";
            this.dsColumnFIsNotNull.FieldName = "FIsNotNull";
            this.dsColumnFIsNotNull.FullName = "FIsNotNull";
            // 
            // dsColumnFIsLogicKey
            // 
            this.dsColumnFIsLogicKey.FieldAlias = null;
            this.dsColumnFIsLogicKey.FieldCaption = "关键列";
            this.dsColumnFIsLogicKey.FieldName = "FIsLogicKey";
            this.dsColumnFIsLogicKey.FullName = "FIsLogicKey";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "FRowID";
            // 
            // dsColumnFNumber
            // 
            this.dsColumnFNumber.AllowEmpty = false;
            this.dsColumnFNumber.AllowExists = false;
            this.dsColumnFNumber.FieldAlias = null;
            this.dsColumnFNumber.FieldCaption = "标签功能标识";
            this.dsColumnFNumber.FieldName = "FNumber";
            this.dsColumnFNumber.FullName = "FNumber";
            // 
            // dsColumnFIsEnabled
            // 
            this.dsColumnFIsEnabled.FieldAlias = null;
            this.dsColumnFIsEnabled.FieldName = "FIsEnabled";
            this.dsColumnFIsEnabled.FullName = "FIsEnabled";
            // 
            // dsColumnFIsPublished
            // 
            this.dsColumnFIsPublished.FieldAlias = null;
            this.dsColumnFIsPublished.FieldName = "FIsPublished";
            this.dsColumnFIsPublished.FullName = "FIsPublished";
            // 
            // dsColumnFCreator
            // 
            this.dsColumnFCreator.FieldAlias = null;
            this.dsColumnFCreator.FieldName = "FCreator";
            this.dsColumnFCreator.FullName = "FCreator";
            // 
            // dsColumnFCreateTime
            // 
            this.dsColumnFCreateTime.FieldAlias = null;
            this.dsColumnFCreateTime.FieldName = "FCreateTime";
            this.dsColumnFCreateTime.FullName = "FCreateTime";
            // 
            // dsColumnFLastModifier
            // 
            this.dsColumnFLastModifier.FieldAlias = null;
            this.dsColumnFLastModifier.FieldName = "FLastModifier";
            this.dsColumnFLastModifier.FullName = "FLastModifier";
            // 
            // dsColumnFLastModifyTime
            // 
            this.dsColumnFLastModifyTime.FieldAlias = null;
            this.dsColumnFLastModifyTime.FieldName = "FLastModifyTime";
            this.dsColumnFLastModifyTime.FullName = "FLastModifyTime";
            // 
            // dsColumnFMemo
            // 
            this.dsColumnFMemo.FieldAlias = null;
            this.dsColumnFMemo.FieldName = "FMemo";
            this.dsColumnFMemo.FullName = "FMemo";
            // 
            // dsColumnFStartup
            // 
            this.dsColumnFStartup.FieldAlias = null;
            this.dsColumnFStartup.FieldName = "FStartup";
            this.dsColumnFStartup.FullName = "FStartup";
            // 
            // gridControl1
            // 
            this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl1.DataSource = this.dsEntity;
            this.gridControl1.Location = new System.Drawing.Point(5, 5);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiCheck,
            this.rpiDataType});
            this.gridControl1.Size = new System.Drawing.Size(682, 403);
            this.gridControl1.TabIndex = 5;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFRowID,
            this.colFSchemaID,
            this.colFNumber,
            this.colFFieldType,
            this.colFOrder,
            this.colFIsNotNull,
            this.colFIsLogicKey,
            this.colEntityFName});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // colFRowID
            // 
            this.colFRowID.FieldName = "FRowID";
            this.colFRowID.Name = "colFRowID";
            // 
            // colFSchemaID
            // 
            this.colFSchemaID.FieldName = "FSchemaID";
            this.colFSchemaID.Name = "colFSchemaID";
            // 
            // colFNumber
            // 
            this.colFNumber.FieldName = "FNumber";
            this.colFNumber.Name = "colFNumber";
            this.colFNumber.Visible = true;
            this.colFNumber.VisibleIndex = 3;
            this.colFNumber.Width = 118;
            // 
            // colFFieldType
            // 
            this.colFFieldType.ColumnEdit = this.rpiDataType;
            this.colFFieldType.FieldName = "FFieldType";
            this.colFFieldType.Name = "colFFieldType";
            this.colFFieldType.Visible = true;
            this.colFFieldType.VisibleIndex = 5;
            this.colFFieldType.Width = 86;
            // 
            // rpiDataType
            // 
            this.rpiDataType.AutoHeight = false;
            this.rpiDataType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.rpiDataType.Name = "rpiDataType";
            // 
            // colFOrder
            // 
            this.colFOrder.FieldName = "FOrder";
            this.colFOrder.Name = "colFOrder";
            this.colFOrder.OptionsColumn.AllowEdit = false;
            this.colFOrder.OptionsColumn.AllowFocus = false;
            this.colFOrder.OptionsColumn.ReadOnly = true;
            this.colFOrder.Visible = true;
            this.colFOrder.VisibleIndex = 0;
            this.colFOrder.Width = 43;
            // 
            // colFIsNotNull
            // 
            this.colFIsNotNull.ColumnEdit = this.rpiCheck;
            this.colFIsNotNull.FieldName = "FIsNotNull";
            this.colFIsNotNull.Name = "colFIsNotNull";
            this.colFIsNotNull.Visible = true;
            this.colFIsNotNull.VisibleIndex = 2;
            this.colFIsNotNull.Width = 40;
            // 
            // rpiCheck
            // 
            this.rpiCheck.AutoHeight = false;
            this.rpiCheck.Caption = "Check";
            this.rpiCheck.Name = "rpiCheck";
            this.rpiCheck.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            // 
            // colFIsLogicKey
            // 
            this.colFIsLogicKey.ColumnEdit = this.rpiCheck;
            this.colFIsLogicKey.FieldName = "FIsLogicKey";
            this.colFIsLogicKey.Name = "colFIsLogicKey";
            this.colFIsLogicKey.Visible = true;
            this.colFIsLogicKey.VisibleIndex = 1;
            this.colFIsLogicKey.Width = 48;
            // 
            // colEntityFName
            // 
            this.colEntityFName.Caption = "显示名称";
            this.colEntityFName.FieldName = "FName";
            this.colEntityFName.Name = "colEntityFName";
            this.colEntityFName.Visible = true;
            this.colEntityFName.VisibleIndex = 4;
            this.colEntityFName.Width = 92;
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            this.dxErrorProvider1.DataSource = this.dsMaster;
            // 
            // BaseLabelForExcelControl
            // 
            this.Appearance.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "BaseLabelForExcelControl";
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkImportData.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPrivew)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPriview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeFieldname.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsEntity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDataType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxValidationProvider1;
        /// <summary>
        /// dsMaster holds the single schema header row; its child dsEntity holds the field rows
        /// shown in gridControl1.
        /// </summary>
        private Selvirio.Data.SmartSource dsMaster;
        private Selvirio.Data.SmartColumn dsColumnFRowID;
        /// <summary>
        /// Checked by default; decides whether SaveData imports the sheet's rows.
        /// </summary>
        private CheckEdit chkImportData;
        private Selvirio.Data.SmartSource dsEntity;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colFRowID;
        private DevExpress.XtraGrid.Columns.GridColumn colFSchemaID;
        private DevExpress.XtraGrid.Columns.GridColumn colFNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colFFieldType;
        private DevExpress.XtraGrid.Columns.GridColumn colFOrder;
        private DevExpress.XtraGrid.Columns.GridColumn colFIsNotNull;
        private DevExpress.XtraGrid.Columns.GridColumn colFIsLogicKey;
        private DevExpress.XtraGrid.Columns.GridColumn colEntityFName;
        private Selvirio.Data.SmartColumn dsColumnFNumber;
        private Selvirio.Data.SmartColumn dsColumnFIsEnabled;
        private Selvirio.Data.SmartColumn dsColumnFIsPublished;
        private Selvirio.Data.SmartColumn dsColumnFCreator;
        private Selvirio.Data.SmartColumn dsColumnFCreateTime;
        private Selvirio.Data.SmartColumn dsColumnFLastModifier;
        private Selvirio.Data.SmartColumn dsColumnFLastModifyTime;
        private Selvirio.Data.SmartColumn dsColumnFMemo;
        private Selvirio.Data.SmartColumn smartColumn1;
        private Selvirio.Data.SmartColumn dsColumnFSchemaID;
        private Selvirio.Data.SmartColumn smartColumn2;
        private Selvirio.Data.SmartColumn dsColumnFFieldType;
        private Selvirio.Data.SmartColumn dsColumnFOrder;
        private Selvirio.Data.SmartColumn dsColumnFIsNotNull;
        private Selvirio.Data.SmartColumn dsColumnFIsLogicKey;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiDataType;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiCheck;
        private DevExpress.XtraGrid.GridControl gcPrivew;
        private DevExpress.XtraGrid.Views.Grid.GridView gvPriview;
        private SimpleButton btnRemoveColumn;
        private SimpleButton btnAddColumn;
        private SimpleButton btnOpenFile;
        private CheckEdit chkIncludeFieldname;
        private Selvirio.Data.SmartColumn dsColumnFStartup;
    }
}
