/*
 * Edits one base-label schema: a master row in T_BaseDataSchema and its field rows in
 * T_BaseDataSchemaEntity, the latter shown in a grid bound to dsEntity and linked to the master by
 * FSchemaID = FRowID. The constructor wires data access and event handlers, and Load starts a
 * fresh master row. ValidateSchema is meant to run before SaveSchema, which writes the label name,
 * memo and startup onto the master row and calls AcceptChanges(true). The Commiting handler swaps
 * placeholder codes for generated ones and writes each display name to the language service.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using DevExpress.XtraGrid.Views.Base;
using Selvirio.Data;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;

namespace Selvirio.UI
{
    /// <summary>
    /// 基础标签结构实体编辑控件
    /// 在录入界面使用该程序集
    /// </summary>
    public partial class BaseLabelForInputControl : SelvirioControl, IBaseLabelSchemaEditor
    {
        #region 构造
        /// <summary>
        /// Read from GlobalObject on every access; its UserName property fills FCreator on new
        /// master rows.
        /// </summary>
        protected Passport CurrPassport
        {
            get { return (Passport)GlobalObject["Passport"]; }
        }

        public BaseLabelForInputControl()
        {
            InitializeComponent();
            // DbAccess is set and the schema handlers are attached before InitializationSchema, so
            // they are in place when the schema is built.
            dsMaster.DbAccess = DbSelvirio;
            InitDataSource();
            dsMaster.InitializationSchema();
            this.Load += BaseLabelForInputControl_Load;
            btnAddColumn.Click += btnAddColumn_Click;
            btnRemoveColumn.Click += btnRemoveColumn_Click;
        }


        /// <summary>
        /// Deletes only the current field row; with no current row nothing happens.
        /// </summary>
        private void btnRemoveColumn_Click(object sender, EventArgs e)
        {
            if (dsEntity.CurrentRowView != null)
            {
                dsEntity.CurrentRowView.Delete();
            }
        }

        private void btnAddColumn_Click(object sender, EventArgs e)
        {
            // AddNew raises CurrentTableNewRow, where FOrder and the other defaults are filled.
            dsEntity.AddNew();
        }

        void BaseLabelForInputControl_Load(object sender, EventArgs e)
        {
            // A blank master row is added on Load, so the editor starts on a new schema.
            dsMaster.AddNew();
        }
        #endregion

        #region
        private void InitDataSource()
        {
            // FName is not in either SELECT, so it is added both as a SmartColumn and as a
            // DataColumn capped at 50 characters; the Contains check stops a second copy if the
            // schema is created again.
            dsMaster.SourceEvents.TableSchemaCreated += (sender, e) =>
            {
                if (!e.Source.CurrentTable.Columns.Contains("FName"))
                {
                    e.Source.Columns.Add(new SmartColumn
                        {
                            AllowEmpty = false,
                            AllowExists = true,
                            FieldName = "FName",
                            FullName = "FName",
                            ReadOnly = false,
                            FieldCaption = Global.GetLangAtClient("Global_BaseData_Schema_NameCaption")
                        });
                    DataColumn dc = e.Source.CurrentTable.Columns.Add("FName", typeof(string));
                    dc.ReadOnly = false;
                    dc.MaxLength = 50;
                }
            };
            dsMaster.SourceEvents.CurrentTableNewRow += (sender, e) =>
            {
                // FNumber starts as a placeholder text; the Commiting handler recognises it and
                // replaces it with a generated BL code.
                e.Row["FNumber"] = Global.GetLangAtClient("Global_BaseData_Schema_NullNumber");
                e.Row["FIsEnabled"] = true;
                e.Row["FIsPublished"] = true;
                e.Row["FCreator"] = CurrPassport.Properties["UserName"];
                e.Row["FCreateTime"] = GlobalObject.GetCurrentTime();
            };
            dsEntity.SourceEvents.TableSchemaCreated += (sender, e) =>
            {
                if (!e.Source.Columns.Contains("FName"))
                {
                    e.Source.Columns.Add(new SmartColumn
                    {
                        AllowEmpty = false,
                        AllowExists = true,
                        FieldName = "FName",
                        FullName = "FName",
                        ReadOnly = false,
                        FieldCaption = Global.GetLangAtClient("Global_BaseData_Schema_FieldCaption")
                    });
                    DataColumn dc = e.Source.CurrentTable.Columns.Add("FName", typeof(string));
                    dc.ReadOnly = false;
                    dc.MaxLength = 50;
                }
            };
            dsEntity.SourceEvents.CurrentTableNewRow += (sender, e) =>
            {
                // The order is computed from a copy of the rows currently in the view.
                e.Row["FOrder"] = Global.GetNextOrder(dsEntity.CurrentView.ToTable());
                e.Row["FNumber"] = Global.GetLangAtClient("Global_BaseData_Schema_NullFieldNumber");
                e.Row["FIsNotNull"] = false;
                e.Row["FIsLogicKey"] = false;
                // New fields default to string type, optional and not a key column.
                e.Row["FFieldType"] = (int)FieldSchemaType.StringType;
            };
            dsMaster.SourceEvents.Commiting += dsMaster_SourceEventsOnCommiting;
            LabelDataTypeHelper.SetFieldSchemaEditor(rpiDataType);
            gridView1.KeyUp += gridView1_KeyUp;
        }

        void gridView1_KeyUp(object sender, KeyEventArgs e)
        {
            // Delete removes the current row only when exactly one row is selected.
            if (e.KeyCode == Keys.Delete && gridView1.SelectedRowsCount == 1)
            {
                dsEntity.CurrentRowView.Delete();
            }
        }
        #endregion

        #region
        /// <summary>
        /// 保存前验证
        /// </summary>
        public bool ValidateSchema()
        {
            // The original cursor is kept and restored in finally, whether validation passes,
            // fails or throws.
            Cursor cursor = Cursor;
            try
            {
                Cursor = Cursors.WaitCursor;
                // Moving focus away and back lets a value still being edited in the active control
                // be posted before the checks run.
                Control c = ActiveControl;
                btnAddColumn.Focus();
                if (c != null)
                {
                    c.Focus();
                }

                dsMaster.ValidationNow(true);
                // A schema needs at least one field row, and then at least one field marked as key
                // column.
                if (dsEntity.CurrentView.Count == 0)
                {
                    throw new SelvirioException(Global.GetLangAtClient("Global_BaseLabelSchema_Error1"));
                }
                DataView dv = new DataView(dsEntity.CurrentView.ToTable(), "FIsLogicKey=1", "",
                                           DataViewRowState.CurrentRows);
                if (dv.Count == 0)
                {
                    throw new SelvirioException("基础标签结构至少需要设定一个字段为关键列");
                }
                // Storage names may hold only ASCII letters, digits and the CJK range; "Code1"
                // passes, "Code_1" fails on the underscore.
                Regex reg = new Regex(@"^[A-Za-z0-9一-龥]+$", RegexOptions.IgnoreCase);
                foreach (DataRowView rowview in dsEntity.CurrentView)
                {
                    if (string.IsNullOrEmpty(rowview.GetValue<string>("FName")))
                    {
                        // Errors are set on rows rather than thrown, so every bad row is marked in
                        // one pass; an empty string clears an earlier error.
                        rowview.Row.SetColumnError("FName", Global.GetLangAtClient("Global_BaseData_Schema_FieldCaption") + " 不允许空");
                    }
                    else
                    {
                        rowview.Row.SetColumnError("FName", string.Empty);
                    }
                    string num = rowview.GetValue<string>("FNumber");
                    // Placeholder codes skip the pattern check because they are replaced at
                    // commit.
                    if (!num.Equals(Global.GetLangAtClient("Global_BaseData_Schema_NullFieldNumber")))
                    {
                        rowview.Row.SetColumnError("FNumber", !reg.IsMatch(num) ? "存储列名不允许含有特殊符号" : string.Empty);
                    }
                }

                // True only if the validation provider passes and no row of the field table
                // carries an error; any exception above is shown in a message box and gives false.
                return dxValidationProvider1.Validate() && !dsEntity.CurrentView.Table.HasErrors;
            }
            catch (Exception e)
            {
                LtMessageBox.MessageError(e.Message);
                return false;
            }
            finally
            {
                Cursor = cursor;
            }
        }
        private void dsMaster_SourceEventsOnCommiting(object sender, SourceCommitEventArgs e)
        {
            foreach (TableInfo table in e.Updates.Tables)
            {
                // Only a single, non-deleted master row is handled.
                if (table.TableName.Equals("T_BaseDataSchema") && table.Table.Rows.Count == 1 && table.Table.Rows[0].RowState != DataRowState.Deleted)
                {
                    string num = table.Table.Rows[0]["FNumber"].ToString();
                    if (num.Equals(Global.GetLangAtClient("Global_BaseData_Schema_NullNumber")))
                    {
                        // The generated code is written both to the commit copy and to dsMaster's
                        // current row, so the screen shows it and field codes built later in this
                        // loop use it.
                        num = GetCurrentNumber();
                        table.Table.Rows[0]["FNumber"] = num;
                        table.Table.Rows[0].EndEdit();
                        dsMaster.CurrentRowView["FNumber"] = num;
                        dsMaster.CurrentRowView.EndEdit();
                    }
                    // Stores the display name under the code for the current language.
                    GlobalObject.Container.Resolve<ILangService>("LocalObj").WriteStringByLang(Global.CurrentLangCode, num, table.Table.Rows[0]["FName"].ToString());
                }
                //T_BaseDataSchemaEntity
                if (table.TableName.Equals("T_BaseDataSchemaEntity"))
                {
                    foreach (DataRowView row in table.Table.DefaultView)
                    {
                        if (row.Row.RowState != DataRowState.Deleted)
                        {
                            // Field codes use dsMaster's current FNumber, so they get the
                            // generated master code only if the master table came earlier in
                            // e.Updates.Tables.
                            string num = row["FNumber"].ToString();
                            if (string.Equals(num, Global.GetLangAtClient("Global_BaseData_Schema_NullFieldNumber"), StringComparison.InvariantCulture))
                            {
                                // Example: master code BL0003 and FOrder 5 give BL00030005.
                                num = string.Format("{0}{1}", dsMaster.CurrentRowView["FNumber"],
                                    row["FOrder"].ToString().PadLeft(4, '0'));
                                row["FNumber"] = num;
                                row.EndEdit();
                                // Finds the same row in dsEntity by FRowID so the on-screen table
                                // gets the code too; the first match is used.
                                DataRow dr = dsEntity.CurrentTable.Select(string.Format("FRowID='{0}'", row["FRowID"]))[0];
                                dr["FNumber"] = num;
                                dr.EndEdit();
                            }
                            GlobalObject.Container.Resolve<ILangService>("LocalObj").WriteStringByLang(Global.CurrentLangCode, num, row["FName"].ToString());
                        }

                    }
                }
            }
        }
        /// <summary>
        /// 保存结构
        /// </summary>
        public IgnoreCaseHashtable SaveSchema(string labelName, string memo, string startup)
        {
            dsMaster.CurrentRowView["FName"] = labelName;
            dsMaster.CurrentRowView["FMemo"] = memo;
            dsMaster.CurrentRowView["FStartup"] = startup;
            // The master row is returned as a hashtable through ConvertRecord after this commit
            // call.
            dsMaster.AcceptChanges(true);
            return dsMaster.CurrentRowView.Row.ConvertRecord();
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        public void SaveData(string functionalKey)
        {
        }

        private string GetCurrentNumber()
        {
            // Starts from the highest existing BL code plus one and steps until a code is unused;
            // if BL0007 is the highest, BL0008 is tried, then BL0009 if BL0008 exists.
            string num = GetTemplateNumber();
            // If the candidate code is already in use, the next number is tried and checked
            // again. The cast assumes ExecuteScalar returns a long for COUNT(*).
            while ((long)
                   DbSelvirio.ExecuteScalar("SELECT COUNT(*) FROM T_BaseDataSchema WHERE FNumber = @num"
                                           , new IgnoreCaseHashtable { { "@num", num } }) != 0)
            {
                // Substring(2) drops the "BL" prefix before the number is incremented and padded.
                num = String.Format("BL{0}", (Convert.ToInt32(num.Substring(2)) + 1).ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(4, '0'));
            }
            return num;
        }

        private string GetTemplateNumber()
        {
            // An empty table or a null MAX yields BL0001.
            object OBJ = DbSelvirio.ExecuteScalar("SELECT MAX(FNumber) FROM T_BaseDataSchema WHERE FNumber LIKE 'BL%'");
            if (OBJ == null || String.IsNullOrEmpty(OBJ.ToString()))
            {
                return String.Format("BL{0}", "1".PadLeft(4, '0'));
            }
            int num = Convert.ToInt32(OBJ.ToString().Substring(2));
            // PadLeft only adds zeros, so 9999 + 1 becomes BL10000.
            return String.Format("BL{0}", (num + 1).ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(4, '0'));
        }
        #endregion
    }
}
