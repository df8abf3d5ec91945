/*
 * Lists ERP accounts through COM. Both list methods create a login object and an interface object
 * by ProgID and walk the account recordset from GetAccountList. Each row becomes an ErpAccountInfo
 * whose properties hold the raw fields, a connection string with the SQLOLEDB provider removed,
 * and an ERP type from the interface's Version call. GetAvailableAccounts keeps only accounts
 * whose number appears in T_ErpInstance of the "MELNOMEX" database, while
 * GetAllErpAccountsInSystem keeps every row. Any exception ends the walk, is logged, and the
 * accounts gathered so far are returned. Every other IErpAdapter member is virtual and throws
 * NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using Selvirio.Business.Terminals;
using ADODB;
using log4net;
using log4net.Config;
using log4net.Repository.Hierarchy;

namespace Selvirio.ErpService
{
    public class PreErpAdapterPlugin : IErpAdapter
    {
        ILog logger = LogManager.GetLogger(typeof(PreErpAdapterPlugin));

        public IList<ErpAccountInfo> GetAvailableAccounts()
        {
            IList<ErpAccountInfo> result = new List<ErpAccountInfo>();
            try
            {
                // Created once before the loop and reused for every account's Version call.
                object objInstance = ComUtils.GetComInstance("K3MELNOMEXBarcodeService.PublicInterface");
                object objLogin = ComUtils.GetComInstance("KDLogin.clsLogin");
                // The cast requires GetAccountList to return an ADODB Recordset; any other result
                // throws, and the method returns an empty list.
                var records = (Recordset)ComUtils.ComMethodInvoke(objLogin, "GetAccountList");
                // Account numbers already set up in the MELNOMEX database; only these accounts are
                // returned.
                var selectedAccountNumbers =
                    Global.Instance.ContainerAdapter.Resolve<ISingleDbAccess>("MELNOMEX")
                        .ExecuteDbRecords("select distinct FNumber from T_ErpInstance");
                // Holds the configured account numbers as strings; a null FNumber formats to an
                // empty string.
                List<string> numbers = new List<string>();
                foreach (IgnoreCaseHashtable row in selectedAccountNumbers)
                {
                    numbers.Add(string.Format("{0}", row["FNumber"]) ?? "");
                }
                // Forward walk of the recordset: each path through the loop body must call
                // MoveNext, or EOF is never reached.
                while (!records.EOF)
                {
                    // Exact, case-sensitive string match on the field's ToString; for example, a
                    // row with FAcctNumber 001 is kept only if T_ErpInstance holds 001.
                    if (!numbers.Contains(records.Fields["FAcctNumber"].Value.ToString()))
                    {
                        records.MoveNext();
                        continue;
                    }
                    // Raw fields are gathered under case-insensitive keys and later copied whole
                    // into AccountProperts.
                    IgnoreCaseHashtable h = new IgnoreCaseHashtable();
                    h["FAcctID"] = records.Fields["FAcctID"].Value;
                    h["FAcctNumber"] = records.Fields["FAcctNumber"].Value;
                    h["FAcctName"] = records.Fields["FAcctName"].Value;
                    h["FConnectString"] = records.Fields["FConnectString"].Value;
                    string connectStringEx = records.Fields["FConnectString"].Value.ToString();
                    // Only the exact text with its trailing semicolon is removed; for example,
                    // "Provider=SQLOLEDB.1;Data Source=x" becomes "Data Source=x".
                    int obj = connectStringEx.IndexOf("Provider=SQLOLEDB.1;");
                    if (obj >= 0)
                    {
                        connectStringEx = connectStringEx.Replace("Provider=SQLOLEDB.1;", "");
                    }
                    h["FConnectStringEx"] = connectStringEx;
                    // The unmodified connection string, provider included, goes into
                    // ConnectString; {0} is the field value, and {1} and {2} place the opening and
                    // closing braces around it.
                    string strArgs =
                        string.Format(
                            "ConnectString={1}{0}{2};UserName=administrator;UserID=16394;DBMS Name=Microsoft SQL Server;DBMS Version=2000/2005;SubID=super;AcctType=gy;Setuptype=Industry;Language=chs;IP=.;K3Version=KEE;MachineName=K3_RISE;UUID=59A4F751-4B7E-4261-BC67-2239C6E5FC04",
                            records.Fields["FConnectString"].Value, "{", "}");
                    // A null result from Version would throw on ToString, ending the walk through
                    // the catch.
                    var FErpType = ComUtils.ComMethodInvoke(objInstance, "Version", strArgs).ToString();
                    // An empty version string falls back to the type "wise".
                    h["FErpType"] = string.IsNullOrEmpty(FErpType) ? "wise" : FErpType;

                    // AccountId carries the account number, ConnectionString the provider-free
                    // string, and ErpConnectParam the account ID.
                    var item = new ErpAccountInfo
                    {
                        AccountId = h["FAcctNumber"].ToString(),
                        AccountName = h["FAcctName"].ToString(),
                        ConnectionString = h["FConnectStringEx"].ToString(),
                        ErpConnectParam = h["FAcctID"].ToString()
                    };
                    // AccountProperts receives every key in h, including FConnectString,
                    // FConnectStringEx and FErpType.
                    item.AccountProperts.CopyFrom(h);
                    result.Add(item);
                    records.MoveNext();
                }
               
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so callers cannot tell a failure from a
                // recordset that simply ended.
                logger.ErrorFormat(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Same row conversion as GetAvailableAccounts, but without the T_ErpInstance filter, so
        /// every account in the recordset is returned.
        /// </summary>
        public IList<ErpAccountInfo> GetAllErpAccountsInSystem()
        {
            IList<ErpAccountInfo> result = new List<ErpAccountInfo>();
            try
            {
                object objInstance = ComUtils.GetComInstance("K3MELNOMEXBarcodeService.PublicInterface");
                object objLogin = ComUtils.GetComInstance("KDLogin.clsLogin");
                var records = (Recordset)ComUtils.ComMethodInvoke(objLogin, "GetAccountList");
                while (!records.EOF)
                {
                    IgnoreCaseHashtable h = new IgnoreCaseHashtable();
                    h["FAcctID"] = records.Fields["FAcctID"].Value;
                    h["FAcctNumber"] = records.Fields["FAcctNumber"].Value;
                    h["FAcctName"] = records.Fields["FAcctName"].Value;
                    h["FConnectString"] = records.Fields["FConnectString"].Value;
                    string connectStringEx = records.Fields["FConnectString"].Value.ToString();
                    int obj = connectStringEx.IndexOf("Provider=SQLOLEDB.1;");
                    if (obj >= 0)
                    {
                        connectStringEx = connectStringEx.Replace("Provider=SQLOLEDB.1;", "");
                    }
                    h["FConnectStringEx"] = connectStringEx;
                    string strArgs =
                        string.Format(
                            "ConnectString={1}{0}{2};UserName=administrator;UserID=16394;DBMS Name=Microsoft SQL Server;DBMS Version=2000/2005;SubID=super;AcctType=gy;Setuptype=Industry;Language=chs;IP=.;K3Version=KEE;MachineName=K3_RISE;UUID=59A4F751-4B7E-4261-BC67-2239C6E5FC04",
                            records.Fields["FConnectString"].Value, "{", "}");
                    var FErpType = ComUtils.ComMethodInvoke(objInstance, "Version", strArgs).ToString();
                    h["FErpType"] = string.IsNullOrEmpty(FErpType) ? "wise" : FErpType;

                    var item = new ErpAccountInfo
                    {
                        AccountId = h["FAcctNumber"].ToString(),
                        AccountName = h["FAcctName"].ToString(),
                        ConnectionString = h["FConnectStringEx"].ToString(),
                        ErpConnectParam = h["FAcctID"].ToString()
                    };
                    item.AccountProperts.CopyFrom(h);
                    result.Add(item);
                    records.MoveNext();
                }

            }
            catch (Exception ex)
            {
                logger.ErrorFormat(ex.Message);
            }
            return result;
        }

        #region IErpAdapter 成员

        /// <summary>
        /// This and every later member throw NotSupportedException here; being virtual, a derived
        /// adapter can override the ones it supports.
        /// </summary>
        public virtual object LoginSystem(SelvirioAuthInfo authInfo)
        {
            throw new NotSupportedException();
        }

        public virtual IList<string> GetAccountUsers(string accountNumber)
        {
            throw new NotSupportedException();
        }

        public virtual List<BillLink> GetAllBillLinks(SelvirioAuthInfo authInfo)
        {
            throw new NotSupportedException();
        }

        public virtual List<BillLink> GetUsedBillLinks(SelvirioAuthInfo authInfo)
        {
            throw new NotSupportedException();
        }

        public virtual ScmBillSetting GetScmBillSetting(SelvirioAuthInfo authInfo, BillLink billLink)
        {
            throw new NotSupportedException();
        }

        public virtual IList<IgnoreCaseHashtable> GetScmSourceBillHeaderList(SelvirioAuthInfo authInfo, BillLink billLink, string filter)
        {
            throw new NotSupportedException();
        }

        public virtual List<IgnoreCaseHashtable> GetScmSourceBillDetailList(SelvirioAuthInfo authInfo, BillLink billLink,
                                                                    object primaryValue,
                                                                    IgnoreCaseHashtable selectColumnValues,
                                                                    List<string> summaryColumns)
        {
            throw new NotSupportedException();
        }

        public virtual OperationResponse Query(SelvirioAuthInfo authInfo, BarcodeRequest request)
        {
            throw new NotSupportedException();
        }

        public virtual OperationResponse Commit(SelvirioAuthInfo authInfo, BillLink billLink, CommitRequest commitRequest)
        {
            throw new NotSupportedException();
        }

        public virtual void CleanServiceSettingBuffer()
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
