/*
 * Builds dynamic child menu entries for ERP bill-link functions and provides the settings editor
 * for them. GetExtendFunctionals reads the function's ERP bill key from T_ErpTerminal_Setting and
 * gets the bill links the user may use through FindUsedBillLinks. It then turns each matching link
 * into one or more copied FunctionalInfo children that carry the link under "_BillLink_". Bill
 * links are cached per thread, ERP account and user in BillLinkCache, which a background thread
 * started by the constructor prunes, so both sides lock that dictionary. Direct loading and
 * import/export throw NotSupportedException.
 */
#region using

using System;
using System.Data;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Selvirio.Business;
using Furious;
using Furious.Common;
using Furious.Data;
using Furious.Proxys;
using System.Threading;
using log4net;
using System.Windows.Forms;
using System.Xml;
using Selvirio.Business.Terminals;
using Selvirio.UI.ErpTerminal;
using Selvirio.UI.Properties;

#endregion

namespace Selvirio.UI
{
    public class ErpBillLoadAdapter : ILoadAdapter
    {
        #region Private & LifeCycle

        /// <summary>
        /// Each instance starts its own pruning thread, which loops for the life of the process;
        /// marking it as a background thread keeps it from holding the process open at exit.
        /// </summary>
        public ErpBillLoadAdapter()
        {
            Thread t = new Thread(BillLinkCacheLifeTimeHandler);
            t.IsBackground = true;
            t.Start();
        }

        private readonly ILog logger = LogManager.GetLogger(typeof(ErpBillLoadAdapter));
        /// <summary>
        /// Cache lifetime in seconds, added to the creation time by BillLinkLifeTimeInfo; the
        /// default of 90 means an entry created at 10:00:00 expires at 10:01:30.
        /// </summary>
        private int _billLinkCacheLifeTime = 90;

        public ILog Logger
        {
            get { return logger; }
        }

        protected IContainerAdapter ContainerAdapter
        {
            get { return Global.Instance.ContainerAdapter; }
        }

        protected IProxyFactory ProxyFactory
        {
            // Resolved again on every access rather than held in a field, as are SelvirioDbAccess
            // and MdiMainForm.
            get { return ContainerAdapter.Resolve<IProxyFactory>(); }
        }

        protected ISingleDbAccess SelvirioDbAccess
        {
            get { return ProxyFactory.ResolveProxy<ISingleDbAccess>(); }
        }

        protected XtraMainForm MdiMainForm
        {
            get { return ((XtraMainForm)Global.Instance["MainForm"]); }
        }

        #endregion

        #region ILoadAdapter 成员

        /// <summary>
        /// ILoadAdapter会被缓存，这里不支持直接加载功能。
        /// </summary>
        public IFunctional LoadFunctional(FunctionalInfo functionalInfo)
        {
            // Always throws, so hosts reach this adapter only through GetExtendFunctionals.
            throw new NotSupportedException();
        }

        public bool HasExtendFunctional
        {
            // Returning true tells the host to ask GetExtendFunctionals for child entries.
            get { return true; }
        }

        /// <summary>
        /// Copies fields into a new FunctionalInfo and copies Permissions and Properties into the
        /// copy's own collections, so setting "FFullTypeName" or "_BillLink_" on the copy leaves
        /// the source's dictionary alone. The cast requires Properties to be an
        /// IgnoreCaseDictionary&lt;object&gt;.
        /// </summary>
        private FunctionalInfo CopyFunctionalInfo(FunctionalInfo functionalInfo)
        {
            FunctionalInfo result = new FunctionalInfo();
            result.GlyphData = functionalInfo.GlyphData;
            result.Id = functionalInfo.Id;
            result.Key = functionalInfo.Key;
            result.Caption = functionalInfo.Caption;
            result.Permissions.CopyFrom(functionalInfo.Permissions);
            ((Selvirio.Common.IgnoreCaseDictionary<object>)result.Properties).CopyFrom(functionalInfo.Properties);
            return result;
        }

        private IHelper _helper;

        private IHelper Helper
        {
            // Resolved lazily on first use and then reused, without locking.
            get { return _helper ?? (_helper = Global.Instance.ContainerAdapter.Resolve<IHelper>()); }
        }

        /// <summary>
        /// Picks a localized name from a comma-separated list of "language:name" entries. For
        /// "a:X,b:Y" with CurrentLanguages "b", it returns "Y". A single entry is returned whole,
        /// prefix included. If no prefix matches, the whole first entry is returned. An empty or
        /// all-comma input leaves no entries, so the final index throws.
        /// </summary>
        private string ExplanTypeName(string fullName)
        {
            string[] ts = fullName.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (ts.Length == 1)
                return ts[0];
            foreach (string item in ts)
            {
                string langPrefix = String.Format("{0}:", Helper.CurrentLanguages);
                if (item.StartsWith(langPrefix, StringComparison.CurrentCultureIgnoreCase))
                    return item.Substring(langPrefix.Length);
            }
            return ts[0];
        }

        /// <summary>
        /// Splits a '|'-separated FFullTypeName into one copy per type name. A missing or empty
        /// value yields a single plain copy, and a value made only of separators yields none.
        /// </summary>
        private FunctionalInfo[] TrySplitFunctionInfo(FunctionalInfo functionalInfo)
        {
            List<FunctionalInfo> result = new List<FunctionalInfo>();
            if (String.IsNullOrEmpty((String.Format("{0}", functionalInfo.Properties["FFullTypeName"]))))
            {
                FunctionalInfo fi = CopyFunctionalInfo(functionalInfo);
                fi.Caption = functionalInfo.Caption;
                result.Add(fi);
            }
            else
            {
                string[] ss =
                    (String.Format("{0}", functionalInfo.Properties["FFullTypeName"])).Split("|".ToCharArray(),
                                                                                              StringSplitOptions.
                                                                                                  RemoveEmptyEntries);
                // A name ending in "[...]" has that bracket removed from the type name, and the
                // bracket content, localized by ExplanTypeName, is appended to the caption.
                // Because .+ is greedy, the last bracket pair is the one captured.
                Regex btypeName = new Regex(@".+\[(?<Name>.+)\]", RegexOptions.IgnoreCase);
                // Counts only entries without a bracket. With caption "Bill" and "A|B[x]|C", the
                // results are "Bill" for A, "Bill[x]" for B and "Bill_1" for C.
                int ccc = 0;
                foreach (string s in ss)
                {
                    FunctionalInfo fi = CopyFunctionalInfo(functionalInfo);
                    Match m = btypeName.Match(s);
                    fi.Caption = functionalInfo.Caption;
                    if (m.Success)
                    {
                        fi.Properties["FFullTypeName"] = s.Replace(String.Format("[{0}]", m.Groups["Name"].Value), "");
                        fi.Caption = String.Format("{0}[{1}]", functionalInfo.Caption, ExplanTypeName(m.Groups["Name"].Value));
                    }
                    else
                    {
                        fi.Properties["FFullTypeName"] = s;
                        if (ccc > 0)
                            fi.Caption = String.Format("{0}_{1}", functionalInfo.Caption, ccc);
                        ccc++;
                    }
                    result.Add(fi);
                }
            }
            return result.ToArray();
        }

        private void SmartFillFunctionGroup(FuncationalGroupInfo groupInfo, FunctionalInfo functionalInfo)
        {
            FunctionalInfo[] fis = TrySplitFunctionInfo(functionalInfo);
            foreach (FunctionalInfo fi in fis)
                groupInfo.ChildFunctionals.Add(fi);
        }

        /// <summary>
        /// ERP的单据联查列表可以通过FunctionalInfo.Key区分服务器、帐套，登录用户组合不能区分同一个终端下的不同登录用户，
        /// 因为ERP终端只有在单据队列里安装工具条的程序触发下才会刷新，所以导致同一用户在不同计算机上登录后无法及时更新
        /// 配置。
        /// 因为无法保证ProductFunctionRuntimeHelper.NotifyProductFunctionChanged合理使用（也无法保证ExtendFunctionChanged的合
        /// 理触发），本着谁影响谁日谁的原则，本接口自行维护缓存，不再依赖ExtendFunctionChanged事件。
        /// </summary>
        public int BillLinkCacheLifeTime
        {
            get { return _billLinkCacheLifeTime; }
            set { _billLinkCacheLifeTime = value; }
        }

        /// <summary>
        /// Cache keyed by "threadId-accountNumber", with one entry per user in each list. The
        /// dictionary also serves as the lock shared with the pruning thread.
        /// </summary>
        private readonly Dictionary<string, List<BillLinkLifeTimeInfo>> BillLinkCache = new Dictionary<string, List<BillLinkLifeTimeInfo>>();

        /// <summary>
        /// Removes expired entries and then keys whose lists are empty. Keys are collected first
        /// because a Dictionary cannot be changed while it is being enumerated. The thread sleeps
        /// outside the lock, 3 seconds when the cache holds data and 0.5 seconds when empty, so an
        /// entry may outlive its DisposeTime by about three seconds.
        /// </summary>
        private void BillLinkCacheLifeTimeHandler()
        {
            while (true)
            {
                int sleepVal;
                lock (BillLinkCache)
                {
                if (BillLinkCache.Count > 0)
                {
                    List<string> toDelKeys = new List<string>();
                    foreach (KeyValuePair<string, List<BillLinkLifeTimeInfo>> item in BillLinkCache)
                    {
                        for (int i = 0; i < item.Value.Count; i++)
                        {
                            BillLinkLifeTimeInfo info = item.Value[i];
                            // An entry is kept while its DisposeTime is not yet past. Removing at
                            // index i and then decrementing i keeps the next element from being
                            // skipped.
                            if (info.DisposeTime >= DateTime.Now) continue;
                            item.Value.RemoveAt(i);
                            i--;
                        }
                        if (item.Value.Count == 0)
                            toDelKeys.Add(item.Key);
                    }
                    foreach (string item in toDelKeys)
                        BillLinkCache.Remove(item);
                    sleepVal = 3000;
                }
                else
                    sleepVal = 500;
                }
                Thread.Sleep(sleepVal);
            }
        }

        private List<BillLink> FindUsedBillLinks(SelvirioAuthInfo authInfo)
        {
            List<BillLinkLifeTimeInfo> bls = null;
            // The managed thread id is part of the key, so the same account and user on different
            // threads get separate cache entries.
            string key = string.Format("{0}-{1}", Thread.CurrentThread.ManagedThreadId, authInfo.ErpAccountNumber);
            lock (BillLinkCache)
            {
            // On a miss, an empty list is registered so that the fetched result has a place to be
            // appended.
            if (BillLinkCache.ContainsKey(key))
                bls = BillLinkCache[key];
            else
            {
                bls = new List<BillLinkLifeTimeInfo>();
                BillLinkCache.Add(key, bls);
            }
            bool haveData = false;
            List<BillLink> llData = null;
            foreach (BillLinkLifeTimeInfo blLifeTimeInfo in bls)
            {
                // The user match ignores case, and the first matching entry wins.
                if (!blLifeTimeInfo.UserId.Equals(authInfo.UserId, StringComparison.CurrentCultureIgnoreCase)) continue;
                haveData = true;
                llData = blLifeTimeInfo.BillLink;
                break;
            }
            if (haveData) return llData;
            }
            // The remote fetch runs outside the lock so the pruning thread is not blocked while it
            // waits. The lifetime is fixed when the entry is created, so changing
            // BillLinkCacheLifeTime affects only new entries.
            BillLinkLifeTimeInfo blLifeTimeInfo2 = new BillLinkLifeTimeInfo(DateTime.Now, BillLinkCacheLifeTime);
            IErpAdapter erpAdapter = Global.Instance.ContainerAdapter.Resolve<IErpAdapter>();
            blLifeTimeInfo2.BillLink = erpAdapter.GetUsedBillLinks(authInfo);
            blLifeTimeInfo2.UserId = authInfo.UserId;
            lock (BillLinkCache)
                bls.Add(blLifeTimeInfo2);
            return blLifeTimeInfo2.BillLink;
        }

        /// <summary>
        /// 枚举子功能接口，通常用于业务动态菜单的动态构建
        /// </summary>
        /// <param name="authInfo">认证信息</param>
        /// <param name="functionalInfo">功能信息</param>
        /// <returns>扩展功能列表</returns>
        public FuncationalGroupInfo GetExtendFunctionals(SelvirioAuthInfo authInfo, FunctionalInfo functionalInfo)
        {
            // Returns null when no setting row exists for this function's id, when the user has no
            // bill links, or when none target this bill key.
            ISingleDbAccess selvirioDbAccess = ContainerAdapter.Resolve<ISingleDbAccess>();
            object erpKey =
                selvirioDbAccess.ExecuteScalar(
                    string.Format("select FBillKey from T_ErpTerminal_Setting where FFunctionalID='{0}'", functionalInfo.Id),
                    new object[0]);
            if (erpKey == null) return null;
            List<BillLink> blAllData = FindUsedBillLinks(authInfo);
            if (blAllData.Count <= 0) return null;
            // Keeps links whose destination bill key matches the configured key, ignoring case.
            List<BillLink> blData =
                blAllData.FindAll(delegate(BillLink col)
                                      {
                                          return String.Equals(erpKey.ToString(), col.DestBillKey,
                                                               StringComparison.CurrentCultureIgnoreCase);
                                      });
            if (blData.Count <= 0) return null;
            FuncationalGroupInfo groupInfo = new FuncationalGroupInfo();
            ((Selvirio.Common.IgnoreCaseDictionary<object>)groupInfo.Properties).CopyFrom(functionalInfo.Properties);
            groupInfo.Glyph = Resources.Simg_Folder;
            foreach (BillLink bl in blData)
            {
                // A SourceBillKey of "0" marks a check entry for the destination bill itself. It
                // gets the Check caption, an empty FFullTypeName and exactly one child, added
                // without splitting.
                if (bl.SourceBillKey != "0")
                {
                    // For RobFlag 1 or 2, one entry is made with the Blue or Red caption, and the
                    // cached link itself is stored in it.
                    if (bl.RobFlag == 1 || bl.RobFlag == 2)
                    {
                        FunctionalInfo fi = CopyFunctionalInfo(functionalInfo);
                        fi.Caption = string.Format(bl.RobFlag == 1 ? Resources.ErpBillLoadAdapter_GetExtendFunctionals_Blue : Resources.ErpBillLoadAdapter_GetExtendFunctionals_Red, bl.SourceBillTitle);
                        fi.Properties["_BillLink_"] = bl;
                        SmartFillFunctionGroup(groupInfo, fi);
                    }
                    else
                    {
                        // For any other RobFlag value, two entries are made, each holding a clone
                        // flagged 1 or 2. Cloning leaves the cached BillLink's own flag unchanged.
                        FunctionalInfo fi = CopyFunctionalInfo(functionalInfo);
                        fi.Caption = string.Format(Resources.ErpBillLoadAdapter_GetExtendFunctionals_Blue, bl.SourceBillTitle);
                        BillLink blClone = bl.Clone();
                        blClone.RobFlag = 1;
                        fi.Properties["_BillLink_"] = blClone;
                        SmartFillFunctionGroup(groupInfo, fi);
                        fi = CopyFunctionalInfo(functionalInfo);
                        fi.Caption = string.Format(Resources.ErpBillLoadAdapter_GetExtendFunctionals_Red, bl.SourceBillTitle);
                        blClone = bl.Clone();
                        blClone.RobFlag = 2;
                        fi.Properties["_BillLink_"] = blClone;
                        SmartFillFunctionGroup(groupInfo, fi);
                    }
                }
                else
                {
                    FunctionalInfo fi = CopyFunctionalInfo(functionalInfo);
                    fi.Caption = string.Format(Resources.ErpBillLoadAdapter_GetExtendFunctionals_Check, bl.DestBillTitle);
                    BillLink blClone = bl.Clone();
                    fi.Properties["_BillLink_"] = blClone;
                    fi.Properties["FFullTypeName"] = "";
                    groupInfo.ChildFunctionals.Add(fi);
                }
            }
            return groupInfo;
        }

        public bool IsSupportDataExchange
        {
            // False, matching the import and export methods, which all throw.
            get { return false; }
        }

        public void ExportFunctionl(XmlDocument xmlDoc, XmlNode funcInfo)
        {
            throw new NotSupportedException();
        }

        public void ExportFunctionl(DataExchangeDocument xmlDoc, Guid functionalId, Guid ownerId)
        {
            throw new NotSupportedException();
        }

        public void ImportFunctionl(DataRowView parentNodeInfo, SmartSource dsFunctionl, DataExchangeDocument xmlDoc)
        {
            throw new NotSupportedException();
        }

        public void ImportFunctionl(DataRowView parentNodeInfo, SmartSource dsFunctionl, XmlDocument xmlDoc)
        {
            throw new NotSupportedException();
        }

        private class BillLinkLifeTimeInfo
        {
            public BillLinkLifeTimeInfo(DateTime createTime, int lifeTime)
            {
                CreateTime = createTime;
                DisposeTime = createTime.AddSeconds(lifeTime);
            }

            public DateTime CreateTime { get; set; }

            public DateTime DisposeTime { get; private set; }

            public List<BillLink> BillLink { get; set; }

            public String UserId { get; set; }
        }

        private ActionInfo editorAction;

        /// <summary>
        /// Created once under a lock on the instance, with a second null check inside the lock. Its
        /// caption is localized by IHelper.GetLocalName from the names stored under FChsName,
        /// FChtName and FEnName.
        /// </summary>
        public ActionInfo EditorAction
        {
            get
            {
                if (editorAction == null)
                    lock (this)
                        if (editorAction == null)
                        {
                            IHelper helper = Global.Instance.ContainerAdapter.Resolve<IHelper>();
                            Dictionary<String, Object> dict =
                                new Dictionary<string, object>{
            {"FChsName", Resources.BarcodeBuilderLoadAdapter_EditorActionFChsName },
            {"FChtName", Resources.BarcodeBuilderLoadAdapter_EditorActionFChtName},
            {"FEnName", Resources.BarcodeBuilderLoadAdapter_EditorActionFEnName }
            };
                            IgnoreCaseHashtable locNames = new IgnoreCaseHashtable(dict);
                            editorAction = new ActionInfo("ErpBillLoadEditor",
                                                          helper.GetLocalName(locNames),
                                                          SourceResources.Common_SettingSmartSource,
                                                          Shortcut.None);
                        }
                return editorAction;
            }
        }

        public ActionHandler EditorActionHandler
        {
            get
            {
                // A new delegate is returned on each access, and the proxy is resolved on each
                // invocation.
                return delegate(object sender, ActionEventArgs e)
                           {

                               IErpAdapter erpAdapter =
                                   Global.Instance.ContainerAdapter.Resolve<IProxyFactory>().ResolveProxy<IErpAdapter>();
                               // Without stored auth info, the ERP login dialog is shown, and only
                               // Cancel stops the handler; any other result continues.
                               if (!Global.Instance.ContainsKey("SelvirioAuthInfo") &&
                                   new ErpLoginForm().ShowDialog() == DialogResult.Cancel)
                                   return;
                               // All bill links are fetched once and kept in Global.Instance for
                               // later invocations and the settings form.
                               if (!Global.Instance.ContainsKey("ErpBillLinks"))
                                   Global.Instance["ErpBillLinks"] =
                                       erpAdapter.GetAllBillLinks((SelvirioAuthInfo)Global.Instance["SelvirioAuthInfo"]);
                               new ErpTerminalSettingForm(EditorAction).ShowDialog();
                               // Runs after the modal settings form closes. This adapter's
                               // BillLinkCache is not cleared here, so menus pick up changes only
                               // as their entries expire.
                               erpAdapter.CleanServiceSettingBuffer();
                           };
            }
        }
        #endregion
    }
}
