using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ADODB;
using Furious;
using Furious.Common;
using Furious.Data;
using Newtonsoft.Json;
using Selvirio.Business;
using Selvirio.Business.Metadata;
using Selvirio.Business.Terminals;
using SqlParser = Selvirio.Data.SqlParser;

namespace Selvirio.ErpService
{
    /// <summary>
    /// The ERP adapter the server registers (Core.config): PreErpAdapterPlugin's account lists, the sign-in, which the
    /// ERP's login component checks against the users the account holds, and the handheld screens' calls, worked on
    /// the account's database (the connection string the account list gives) and on the functions' handheld bill
    /// settings in the MELNOMEX database (T_ErpTerminal_*, 030 ErpTerminalSettingForm).
    /// </summary>
    public class ErpAdapterPlugin : PreErpAdapterPlugin
    {
        /// <summary>The separator of a query script ("sql__##__column__##__column") and its key columns.</summary>
        private const string ScriptSeparator = "__##__";

        /// <summary>A stock place's label: CK, the stock's number, |CW and the place's number ("*" none).</summary>
        private static readonly Regex StockPlaceBarcode = new Regex("CK(?<CK>.+)\\|CW(?<CW>.+)", RegexOptions.IgnoreCase);

        private readonly IgnoreCaseDictionary<ISingleDbAccess> accountDbs = new IgnoreCaseDictionary<ISingleDbAccess>();
        private readonly IgnoreCaseDictionary<ScmBillSetting> billSettings = new IgnoreCaseDictionary<ScmBillSetting>();

        /// <summary>
        /// Refuses a user the account does not hold or a wrong password; otherwise returns the login component's answer.
        /// </summary>
        public override object LoginSystem(SelvirioAuthInfo authInfo)
        {
            object objLogin = ComUtils.GetComInstance("KDLogin.clsLogin");
            object result = ComUtils.ComMethodInvoke(objLogin, "Login", authInfo.ErpAccountNumber, authInfo.UserId, authInfo.Password);
            if (!true.Equals(result))
            {
                throw new FuriousException("Invalid user name or password of ERP account '{0}'", authInfo.ErpAccountNumber);
            }
            return result;
        }

        /// <summary>The user names the ERP's login component holds for the account.</summary>
        public override IList<string> GetAccountUsers(string accountNumber)
        {
            var records = (Recordset)ComUtils.ComMethodInvoke(ComUtils.GetComInstance("KDLogin.clsLogin"), "GetUserList", accountNumber);
            var result = new List<string>();
            for (; !records.EOF; records.MoveNext())
            {
                result.Add(records.Fields["FName"].Value.ToString());
            }
            return result;
        }

        #region the account's database and the settings

        private static ISingleDbAccess DbSelvirio
        {
            get { return Global.Instance.ContainerAdapter.Resolve<ISingleDbAccess>("MELNOMEX"); }
        }

        private ErpAccountInfo Account(string accountNumber)
        {
            ErpAccountInfo account = GetAvailableAccounts().FirstOrDefault(a => string.Equals(a.AccountId, accountNumber, StringComparison.OrdinalIgnoreCase));
            if (account == null)
            {
                throw new FuriousException("Invalid Erp AcctNumber:{0}", accountNumber);
            }
            return account;
        }

        /// <summary>The account's database, opened as 023 MiddleAdapter opens it (the server's IDbAccess).</summary>
        protected ISingleDbAccess AccountDb(string accountNumber)
        {
            lock (accountDbs)
            {
                if (!accountDbs.ContainsKey(accountNumber))
                {
                    accountDbs[accountNumber] = new SingleDbAccess(Account(accountNumber).ConnectionString,
                        Global.Instance.ContainerAdapter.Resolve<IDbAccess>());
                }
                return accountDbs[accountNumber];
            }
        }

        /// <summary>The handheld bill setting of a bill type: of the function when given, else the first set up.</summary>
        private static IgnoreCaseHashtable SettingRow(string billKey, object functionalId)
        {
            return DbSelvirio.ExecuteDbRecords("Select * From T_ErpTerminal_Setting Where FBillKey = @FBillKey",
                    new IgnoreCaseHashtable { { "@FBillKey", billKey } })
                .OrderBy(row => Equals(row["FFunctionalID"], functionalId) ? 0 : 1).FirstOrDefault();
        }

        /// <summary>Clears the bill settings and account databases the plug-in keeps.</summary>
        public override void CleanServiceSettingBuffer()
        {
            lock (billSettings)
            {
                billSettings.Clear();
            }
            lock (accountDbs)
            {
                accountDbs.Clear();
            }
        }

        #endregion

        #region bill links

        private static BillLink ReadBillLink(IgnoreCaseHashtable row)
        {
            return new BillLink
            {
                DestBillKey = Convert.ToString(row["FDestBillKey"]),
                DestBillTitle = Convert.ToString(row["FDestBillTitle"]),
                SourceBillKey = Convert.ToString(row["FSourceBillKey"]),
                SourceBillTitle = Convert.ToString(row["FSourceBillTitle"]),
                RobFlag = row["FRobFlag"] is DBNull ? 0 : Convert.ToInt32(row["FRobFlag"])
            };
        }

        /// <summary>Every bill link the ERP account offers (t_ErpBillLink).</summary>
        public override List<BillLink> GetAllBillLinks(SelvirioAuthInfo authInfo)
        {
            return AccountDb(authInfo.ErpAccountNumber).ExecuteDbRecords("Select * From t_ErpBillLink")
                .Select(ReadBillLink).ToList();
        }

        /// <summary>The bill links whose bill type a function's handheld setting uses (T_ErpTerminal_Setting.FBillKey).</summary>
        public override List<BillLink> GetUsedBillLinks(SelvirioAuthInfo authInfo)
        {
            var used = new HashSet<string>(DbSelvirio.ExecuteDbRecords("Select Distinct FBillKey From T_ErpTerminal_Setting")
                .Select(row => Convert.ToString(row["FBillKey"])), StringComparer.OrdinalIgnoreCase);
            return GetAllBillLinks(authInfo).FindAll(link => used.Contains(link.DestBillKey));
        }

        #endregion

        #region bill setting

        /// <summary>
        /// The handheld bill setting of the link's bill type, from the tables ErpTerminalSettingForm saves: the buffer's
        /// columns (the bill's entries grouped or summed by the match columns, as their FSummaryType says), the list view, the layout's editors (header or record), the
        /// source bill's key column (FInterID of the ERP's bills). Records not in a source bill may be added when the
        /// link has no source bill.
        /// </summary>
        public override ScmBillSetting GetScmBillSetting(SelvirioAuthInfo authInfo, BillLink billLink)
        {
            string key = string.Format("{0}|{1}|{2}", authInfo.ErpAccountNumber, billLink.DestBillKey, billLink.SourceBillKey);
            lock (billSettings)
            {
                if (billSettings.ContainsKey(key))
                {
                    return billSettings[key];
                }
            }
            IgnoreCaseHashtable settingRow = SettingRow(billLink.DestBillKey, null);
            if (settingRow == null)
            {
                throw new FuriousException("No handheld setting for bill type {0}", billLink.DestBillKey);
            }
            var setting = new ScmBillSetting
            {
                CurrentLink = billLink,
                CurrentBillType = settingRow["FBillType"] is DBNull ? 0 : Convert.ToInt32(settingRow["FBillType"]),
                CanAppendNotInSourceBillRecord = string.IsNullOrEmpty(billLink.SourceBillKey) || billLink.SourceBillKey == "0",
                SourceBillPrimaryColumn = "FInterID"
            };
            var arguments = new IgnoreCaseHashtable { { "@FSettingID", settingRow["FRowID"] } };
            var columns = new Dictionary<Guid, BufferColumn>();
            IList<IgnoreCaseHashtable> columnRows = DbSelvirio.ExecuteDbRecords("Select * From T_ErpTerminal_BufferColumn Where FSettingID = @FSettingID Order By FOrder", arguments);
            foreach (IgnoreCaseHashtable row in columnRows)
            {
                var column = new BufferColumn
                {
                    Id = (Guid)row["FRowID"],
                    ColumnName = Convert.ToString(row["FColumnName"]),
                    ColumnTitle = Convert.ToString(row["FChsName"]),
                    Summary = row["FSummaryType"] is DBNull ? SummaryType.None : (SummaryType)Convert.ToInt32(row["FSummaryType"]),
                    IsCommit = Flag(row, "FIsCommit"),
                    IsTriggerNew = Flag(row, "FIsNewTriggerColumn"),
                    CanInhertedValue = Flag(row, "FCanInhertedValue"),
                    MustInput = Flag(row, "FIsMustInput"),
                    IsHeader = Flag(row, "FIsHeaderColumn"),
                    IsMatchColumn = Flag(row, "FIsMatchColumn"),
                    ModifyExpression = row["FExpressionOnChanged"] as string,
                    CanBatchModifyInPackage = Flag(row, "FCanBatchModifyInPackage"),
                    CanModifyContainerBarcode = Flag(row, "FCanModifyContainerBarcode"),
                    CanModifyDeductedBarcode = Flag(row, "FCanModifyDeductedBarcode")
                };
                column.Properites.CopyFrom(row);
                columns[column.Id] = column;
                setting.BufferColumns.Add(column);
                if (column.IsMatchColumn)
                {
                    setting.SummaryColumns.Add(new SummaryColumn { BufferColumnName = column.ColumnName, SummaryColumnName = column.ColumnName, SummaryType = column.Summary });
                }
            }
            foreach (IgnoreCaseHashtable row in columnRows)
            {
                if (row["FMasterBufferColumnID"] is Guid && columns.ContainsKey((Guid)row["FMasterBufferColumnID"]))
                {
                    columns[(Guid)row["FRowID"]].MasterColumn = columns[(Guid)row["FMasterBufferColumnID"]];
                }
            }
            foreach (IgnoreCaseHashtable row in DbSelvirio.ExecuteDbRecords("Select FBufferColumnID From T_ErpTerminal_BufferView Where FSettingID = @FSettingID Order By FOrder", arguments))
            {
                setting.BufferListViewColumns.Add(columns[(Guid)row["FBufferColumnID"]]);
            }
            foreach (IgnoreCaseHashtable row in DbSelvirio.ExecuteDbRecords(@"Select e.* From T_ErpTerminal_Layout_Editor e Inner Join T_ErpTerminal_Layout l On l.FRowID = e.FLayoutID
                Where l.FSettingID = @FSettingID Order By e.FOrder", arguments))
            {
                var editor = new EditorInfo
                {
                    EditorKey = Convert.ToString(row["FEditorKey"]),
                    ValueColumn = row["FValueBufferColumnID"] is Guid ? columns[(Guid)row["FValueBufferColumnID"]] : null,
                    DisplayColumn = row["FDisplayBufferColumnID"] is Guid ? columns[(Guid)row["FDisplayBufferColumnID"]] : null,
                    InputType = row["FInputType"] is DBNull ? default(InputType) : (InputType)Convert.ToInt32(row["FInputType"]),
                    ScaleLength = row["FInputScaleLength"] is DBNull ? 0 : Convert.ToInt32(row["FInputScaleLength"])
                };
                editor.Properties.CopyFrom(row);
                editor.Properties["FIsReadOnly"] = Flag(row, "FIsReadOnly");
                (Flag(row, "FIsHeaderColumn") ? setting.HeaderEditorInfos : setting.RecordEditorInfos).Add(editor);
            }
            foreach (string name in new[] { "FInterID", "FBillNo", "FDate", "FBillerName" })
            {
                var column = new ColumnInfo { ColumnName = name, ColumnTitle = name };
                column.Properites["FFieldAlias"] = name;
                setting.SourceBillListViewColumns.Add(column);
                setting.SourceBillSelectColumns.Add(column);
            }
            lock (billSettings)
            {
                billSettings[key] = setting;
            }
            return setting;
        }

        private static bool Flag(IgnoreCaseHashtable row, string name)
        {
            return row[name] != null && !(row[name] is DBNull) && Convert.ToBoolean(row[name]);
        }

        #endregion

        #region source bills

        private const string BillHeaderSql = "Select FInterID, FBillNo, FDate, FBillerName From t_ErpBill Where FTranType = @FTranType";

        /// <summary>
        /// The ERP's bills of the link's source type; filter is a part of the bill number, or, after "#", a criteria
        /// over the listed columns (ScmBillForm's search).
        /// </summary>
        public override IList<IgnoreCaseHashtable> GetScmSourceBillHeaderList(SelvirioAuthInfo authInfo, BillLink billLink, string filter)
        {
            var arguments = new IgnoreCaseHashtable { { "@FTranType", billLink.SourceBillKey } };
            var parser = new SqlParser(BillHeaderSql);
            if (!string.IsNullOrEmpty(filter) && filter.StartsWith("#"))
            {
                parser.AddWhere(filter.Substring(1));
            }
            else if (!string.IsNullOrEmpty(filter))
            {
                parser.AddWhere("FBillNo Like @FBillNo");
                arguments["@FBillNo"] = "%" + filter + "%";
            }
            return AccountDb(authInfo.ErpAccountNumber).ExecuteDbRecords(parser.CurrentSql + " Order By FInterID", arguments);
        }

        /// <summary>The entries of the chosen source bills (one id or a list of them), each with its bill's id and number.</summary>
        public override List<IgnoreCaseHashtable> GetScmSourceBillDetailList(SelvirioAuthInfo authInfo, BillLink billLink, object primaryValue,
            IgnoreCaseHashtable selectColumnValues, List<string> summaryColumns)
        {
            var ids = primaryValue is System.Collections.IList ? ((System.Collections.IList)primaryValue).Cast<object>().ToList() : new List<object> { primaryValue };
            var result = new List<IgnoreCaseHashtable>();
            ISingleDbAccess db = AccountDb(authInfo.ErpAccountNumber);
            foreach (object id in ids)
            {
                foreach (IgnoreCaseHashtable row in db.ExecuteDbRecords(@"Select b.FInterID, b.FBillNo, e.FEntryID, e.FValues From t_ErpBillEntry e
                    Inner Join t_ErpBill b On b.FInterID = e.FInterID Where b.FInterID = @FInterID Order By e.FEntryID", new IgnoreCaseHashtable { { "@FInterID", id } }))
                {
                    var detail = new IgnoreCaseHashtable();
                    foreach (KeyValuePair<string, object> value in JsonConvert.DeserializeObject<Dictionary<string, object>>((string)row["FValues"]))
                    {
                        detail[value.Key] = value.Value;
                    }
                    detail["FInterID"] = row["FInterID"];
                    detail["FBillNo"] = row["FBillNo"];
                    detail["FEntryID"] = row["FEntryID"];
                    result.Add(detail);
                }
            }
            return result;
        }

        #endregion

        #region query

        /// <summary>
        /// A scanned barcode: a box (Package_QueryScriptValue) as a package, with what it holds when Package_ExpandDeep
        /// asks; a stock place's label without a script of its two numbers as the stock or the place; a bill screen's
        /// scan (BillLink, no script) through the bill setting's barcode queries; else the request's script
        /// (QueryScriptValue) in the category it names. An unknown barcode is answered with ErrorCode -1.
        /// </summary>
        public override OperationResponse Query(SelvirioAuthInfo authInfo, BarcodeRequest request)
        {
            ISingleDbAccess db = AccountDb(authInfo.ErpAccountNumber);
            var response = new OperationResponse { Barcode = request.Barcode, ScanBarcode = request.Barcode };
            IgnoreCaseHashtable arguments = request.Arguments;
            string script = arguments["QueryScriptValue"] as string;
            Match place = StockPlaceBarcode.Match(request.Barcode);
            IList<IgnoreCaseHashtable> rows;
            if (arguments["Package_QueryScriptValue"] is string)
            {
                rows = Run(db, (string)arguments["Package_QueryScriptValue"], request.Barcode);
                if (rows.Count > 0)
                {
                    response.Category = BarcodeCategory.Package;
                    response.HelperRecord.CopyFrom(rows[0]);
                    response.HelperRecord["FIsPackage"] = true;
                    if (arguments.ContainsKey("Package_ExpandDeep"))
                    {
                        response.PrimaryRecords.AddRange(PackageEntries(db, rows[0]["FRowID"]));
                    }
                }
            }
            else if (place.Success && (script == null || Regex.Split(script, ScriptSeparator).Length < 3))
            {
                rows = QueryStockPlace(db, place.Groups["CK"].Value, place.Groups["CW"].Value, response);
            }
            else if (script == null && arguments["BillLink"] is BillLink)
            {
                rows = QueryBill(db, authInfo, (BillLink)arguments["BillLink"], arguments["FunctionalId"], request.Barcode);
                response.Category = BarcodeCategory.StandardBarcode;
                response.PrimaryRecords.AddRange(rows);
            }
            else if (script != null)
            {
                rows = place.Success ? Run(db, script, place.Groups["CK"].Value, place.Groups["CW"].Value) : Run(db, script, request.Barcode);
                response.Category = arguments.ContainsKey("QueryScriptCategory") ? Convert.ToInt32(arguments["QueryScriptCategory"]) : BarcodeCategory.StandardBarcode;
                response.PrimaryRecords.AddRange(rows);
            }
            else
            {
                throw new FuriousException("No query script for barcode {0}", request.Barcode);
            }
            if (rows.Count == 0)
            {
                response.Category = 0;
                response.PrimaryRecords.Clear();
                response.ErrorCode = -1;
                response.ErrorMessage = string.Format("条形码:{0} 不存在", request.Barcode);
            }
            return response;
        }

        /// <summary>
        /// Runs a query script: its SQL, each key column after "__##__" equal to the value of the same place (the last
        /// value for the columns beyond them).
        /// </summary>
        private static IList<IgnoreCaseHashtable> Run(ISingleDbAccess db, string script, params string[] values)
        {
            string[] parts = Regex.Split(script, ScriptSeparator);
            var parser = new SqlParser(parts[0]);
            var arguments = new IgnoreCaseHashtable();
            for (int i = 1; i < parts.Length; i++)
            {
                parser.AddWhere(string.Format("{0} = @Value{1}", parts[i].Trim(), i));
                arguments["@Value" + i] = values[Math.Min(i, values.Length) - 1];
            }
            return db.ExecuteDbRecords(parser.CurrentSql, arguments);
        }

        /// <summary>What a box holds: item labels with their item, boxes as packages (FIsPackage).</summary>
        private static IEnumerable<IgnoreCaseHashtable> PackageEntries(ISingleDbAccess db, object packageId)
        {
            var arguments = new IgnoreCaseHashtable { { "@FParentID", packageId } };
            foreach (IgnoreCaseHashtable row in db.ExecuteDbRecords(@"Select b.*, i.FName As FItemName, i.FNumber As FItemNumber From T_MELNOMEX_PACKAGEENTRY e
                Inner Join T_MELNOMEX_BARCODE b On b.FRowID = e.FBarcodeID Left Join t_ICItem i On i.FItemID = b.FItemID
                Where e.FParentID = @FParentID And (e.FIsPackage Is Null Or e.FIsPackage = 0)", arguments))
            {
                row["FIsPackage"] = false;
                yield return row;
            }
            foreach (IgnoreCaseHashtable row in db.ExecuteDbRecords(@"Select p.* From T_MELNOMEX_PACKAGEENTRY e
                Inner Join T_MELNOMEX_PACKAGE p On p.FRowID = e.FBarcodeID Where e.FParentID = @FParentID And e.FIsPackage = 1", arguments))
            {
                row["FIsPackage"] = true;
                yield return row;
            }
        }

        /// <summary>A stock ("*" place, or a stock kept without places) or one of its places, by their numbers.</summary>
        private static IList<IgnoreCaseHashtable> QueryStockPlace(ISingleDbAccess db, string stockNumber, string placeNumber, OperationResponse response)
        {
            var arguments = new IgnoreCaseHashtable { { "@FStockNumber", stockNumber }, { "@FSPNumber", placeNumber } };
            if (placeNumber == "*")
            {
                response.Category = BarcodeCategory.StockFromStockManager;
                response.PrimaryRecords.AddRange(db.ExecuteDbRecords(@"Select FItemID As FStockID, FNumber As FStockNumber, FName As FStockName, FIsStockMgr
                    From t_Stock Where FNumber = @FStockNumber", arguments));
            }
            else
            {
                response.Category = BarcodeCategory.StockPlace;
                response.PrimaryRecords.AddRange(db.ExecuteDbRecords(@"Select s.FItemID As FStockID, s.FNumber As FStockNumber, s.FName As FStockName, s.FIsStockMgr,
                    p.FSPID, p.FNumber As FSPNumber, p.FName As FSPName From t_Stock s Inner Join t_StockPlace p On p.FSPGroupID = s.FSPGroupID
                    Where s.FNumber = @FStockNumber And p.FNumber = @FSPNumber", arguments));
            }
            return response.PrimaryRecords;
        }

        /// <summary>
        /// A bill screen's scan: the first of the setting's barcode queries (T_ErpTerminal_BarcodeQuery: a metadata source,
        /// the column the barcode matches, a filter) that finds the barcode, each row's columns put into the buffer columns
        /// T_ErpTerminal_BarcodeMapping names.
        /// </summary>
        private static IList<IgnoreCaseHashtable> QueryBill(ISingleDbAccess db, SelvirioAuthInfo authInfo, BillLink billLink, object functionalId, string barcode)
        {
            var result = new List<IgnoreCaseHashtable>();
            IgnoreCaseHashtable settingRow = SettingRow(billLink.DestBillKey, functionalId);
            if (settingRow == null)
            {
                throw new FuriousException("No handheld setting for bill type {0}", billLink.DestBillKey);
            }
            foreach (IgnoreCaseHashtable query in DbSelvirio.ExecuteDbRecords("Select * From T_ErpTerminal_BarcodeQuery Where FSettingID = @FSettingID",
                new IgnoreCaseHashtable { { "@FSettingID", settingRow["FRowID"] } }))
            {
                var builder = new SourceBuilder { DbAccess = DbSelvirio, Helper = new Helper() };
                ISource source = builder.CreateSource((Guid)query["FLinkSourceID"], authInfo.ErpAccountNumber);
                var parser = new SqlParser(builder.CreateScript(source));
                parser.AddWhere(SourceBuilder.GetColumnSelectScript(source.FindColumn((Guid)query["FQueryLinkColumnID"])) + " = @FBarcode");
                if (!string.IsNullOrEmpty(query["FFilter"] as string))
                {
                    parser.AddWhere((string)query["FFilter"]);
                }
                IList<IgnoreCaseHashtable> mappings = DbSelvirio.ExecuteDbRecords(@"Select m.FLinkColumnID, c.FColumnName From T_ErpTerminal_BarcodeMapping m
                    Inner Join T_ErpTerminal_BufferColumn c On c.FRowID = m.FBufferColumnID Where m.FQueryID = @FQueryID", new IgnoreCaseHashtable { { "@FQueryID", query["FRowID"] } });
                foreach (IgnoreCaseHashtable row in db.ExecuteDbRecords(parser.CurrentSql, new IgnoreCaseHashtable { { "@FBarcode", barcode } }))
                {
                    var record = new IgnoreCaseHashtable();
                    foreach (IgnoreCaseHashtable mapping in mappings)
                    {
                        record[(string)mapping["FColumnName"]] = row[source.FindColumn((Guid)mapping["FLinkColumnID"]).Alias];
                    }
                    result.Add(record);
                }
                if (result.Count > 0)
                {
                    break;
                }
            }
            return result;
        }

        #endregion

        #region commit

        /// <summary>
        /// Hands the bill to the ERP's posting (the ERP-side barcode service's CommitBill): the link's bill type, its
        /// header (the request's first helper record, with its arguments) and its entries (the primary records).
        /// Answers the bill made (FBillNo, FTranType) as the screens read it.
        /// </summary>
        public override OperationResponse Commit(SelvirioAuthInfo authInfo, BillLink billLink, CommitRequest commitRequest)
        {
            var header = new IgnoreCaseHashtable();
            header.CopyFrom(commitRequest.Arguments);
            if (commitRequest.HelperRecords.Count > 0)
            {
                header.CopyFrom(commitRequest.HelperRecords[0]);
            }
            object service = ComUtils.GetComInstance("K3MELNOMEXBarcodeService.PublicInterface");
            string billNo = (string)ComUtils.ComMethodInvoke(service, "CommitBill", Account(authInfo.ErpAccountNumber).ConnectionString,
                billLink.DestBillKey, billLink.SourceBillKey, billLink.RobFlag, authInfo.UserId, JsonConvert.SerializeObject(header),
                commitRequest.PrimaryRecords.Select(record => JsonConvert.SerializeObject(record)).ToArray());
            var response = new OperationResponse { Category = 0 };
            response.PrimaryRecords.Add(new IgnoreCaseHashtable { { "FBillNo", billNo }, { "FTranType", billLink.DestBillKey } });
            return response;
        }

        #endregion
    }
}
