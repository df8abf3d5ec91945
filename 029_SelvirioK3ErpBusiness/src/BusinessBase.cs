/*
 * Base class that gives derived business code the container, a per-type logger, a Selvirio
 * database handle and per-ERP-account database handles, plus measure-unit quantity conversion. ERP
 * handles come from a middle adapter when the container provides one. Otherwise they come from a
 * per-instance cache filled from the ERP adapter's account list. Conversions query t_measureUnit
 * through a handle the caller supplies. They scale the source quantity up to the group's standard
 * unit, then divide it down to the destination unit. Lazily created members are cached per
 * instance, and locks guard the logger and the ERP handle cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Furious;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using log4net;

namespace Selvirio.K3ErpBusiness
{
    public class BusinessBase
    {
        /// <summary>
        /// Holds unit query results under keys such as "5-&gt;7"; ConvertUnit reuses an entry
        /// before it queries the database.
        /// </summary>
        private readonly IgnoreCaseDictionary<IList<IgnoreCaseHashtable>> unitCache =
            new IgnoreCaseDictionary<IList<IgnoreCaseHashtable>>();

        /// <summary>
        /// Per-instance cache of database handles keyed by ERP account id, guarded by the lock in
        /// GetInstanceAccess.
        /// </summary>
        private readonly IgnoreCaseDictionary<ISingleDbAccess> erpDbAccessList =
            new IgnoreCaseDictionary<ISingleDbAccess>();

        public BusinessBase()
        { }

        private ILog logger;

        private ISingleDbAccess dbSelvirio;

        protected IContainerAdapter ContainerAdapter
        {
            get { return Global.Instance.ContainerAdapter; }
        }

        protected ILog Logger
        {
            get
            {
                if (logger == null)
                {
                    // Double-checked under a lock on this instance, so only one logger is created.
                    // The logger is named after the runtime type, so each subclass logs under its
                    // own name.
                    lock (this)
                    {
                        if (logger == null)
                            logger = LogManager.GetLogger(this.GetType());
                    }
                }
                return logger;
            }
        }

        protected ISingleDbAccess DbSelvirio
        {
            get
            {
                // Resolved once, on first use, with no lock. The cast requires the container's
                // IAdapterCreator to be an AdapterCreator; any other implementation throws
                // InvalidCastException.
                if (dbSelvirio == null)
                {
                    var exec = ContainerAdapter.Resolve<IAdapterCreator>();
                    var CreatorInstance = (AdapterCreator)exec;
                    dbSelvirio = CreatorInstance.DbSelvirio;
                }
                return dbSelvirio;
            }
        }

        private bool? _hasMiddleAdapter;

        private bool HasMiddleAdapter
        {
            get
            {
                // Probed once and cached for this instance; if the resolve throws, that counts as
                // having no middle adapter.
                if (_hasMiddleAdapter == null)
                {
                    try
                    {
                        var middleAdapter = Global.Instance.ContainerAdapter.Resolve<IMiddleAdapter>();
                        if(middleAdapter != null)
                            _hasMiddleAdapter = true;
                        else
                            _hasMiddleAdapter = false;
                    }
                    catch
                    {
                        _hasMiddleAdapter = false;
                    }
                }
                return _hasMiddleAdapter.Value;
            }
        }


        /// <summary>
        /// 得到一个Erp的访问实例
        /// </summary>
        public ISingleDbAccess GetInstanceAccess(string erpNumber)
        {
            // With a middle adapter, every call initializes the account and resolves a handle
            // named by erpNumber from the container, skipping the local cache.
            if (HasMiddleAdapter)
            {
                var middleAdapter = Global.Instance.ContainerAdapter.Resolve<IMiddleAdapter>();
                middleAdapter.InitializeAccountDbAccess(erpNumber);
                return Global.Instance.ContainerAdapter.Resolve<ISingleDbAccess>(erpNumber);
            }

            // The lock makes lookup, creation and insert one step, so concurrent callers asking
            // for the same account share one handle.
            lock (this)
            {
                if (erpDbAccessList.ContainsKey(erpNumber))
                    return erpDbAccessList[erpNumber];
                else
                {
                    var exec = ContainerAdapter.Resolve<IErpAdapter>();
                    var accountList = exec.GetAvailableAccounts();
                    ErpAccountInfo account = null;
                    foreach (ErpAccountInfo item in accountList)
                    {
                        // Accounts are matched ignoring case, and the first match wins; if nothing
                        // matches, the code below throws.
                        if (item.AccountId.Equals(erpNumber, StringComparison.InvariantCultureIgnoreCase))
                        {
                            account = item;
                            break;
                        }
                    }
                    if (account == null)
                        throw new FuriousException("没有找到:{0}的连接信息", erpNumber);

                    // The new handle pairs the account's connection string with the container's
                    // "MsSqlDbAccess" implementation and is cached for later calls.
                    erpDbAccessList[erpNumber] = new SingleDbAccess(account.ConnectionString,
                        ContainerAdapter.Resolve<IDbAccess>("MsSqlDbAccess"));
                    return erpDbAccessList[erpNumber];
                }
            }
        }

        /// <summary>
        /// Returns the rows for both unit ids plus the standard unit (FStandard=1), limited to the
        /// unit group of FUnitID.
        /// </summary>
        private const string UnitQuerySql = @"select FMeasureUnitID,FStandard,FCoefficient from t_measureUnit where (FMeasureUnitID=@FUnitID or FMeasureUnitID=@FUnitID1 or FStandard=1) and
        FUnitGroupID=(select top 1 FUnitGroupID from t_MeasureUnit where FMeasureUnitID=@FUnitID)";
        protected decimal ConvertUnit(ISingleDbAccess dbInstance, int srcUnitId, decimal srcQty, int destUnitId)
        {
            // Equal ids return the quantity unchanged and never touch the database.
            if (srcUnitId == destUnitId)
                return srcQty;
            IList<IgnoreCaseHashtable> unitDataList;
            string cacheKey = string.Format("{0}->{1}", srcUnitId, destUnitId);
            if (unitCache.ContainsKey(cacheKey))
                unitDataList = unitCache[cacheKey];
            else
            {
                IgnoreCaseHashtable unitQueryData = new IgnoreCaseHashtable();
                unitQueryData["FUnitID"] = srcUnitId;
                unitQueryData["FUnitID1"] = destUnitId;
                unitDataList = dbInstance.ExecuteDbRecords(UnitQuerySql, unitQueryData);
            }
            // Fewer than two rows is treated as units from different groups and is rejected.
            if (unitDataList.Count < 2)
                throw new Exception("计量单位不是同一个单位组,做能进行转换");
            Dictionary<int, IgnoreCaseHashtable> unitData = new Dictionary<int, IgnoreCaseHashtable>();
            foreach (IgnoreCaseHashtable item in unitDataList)
            {
                unitData[(int)item["FMeasureUnitID"]] = item;
            }
            // Converts through the standard unit: multiply into it, then divide out of it. For
            // example, 2 of a unit with FCoefficient 12 gives 24 base units, and a destination
            // with FCoefficient 6 gives 24 / 6 = 4.
            decimal baseQty = (Convert.ToInt32(unitData[srcUnitId]["FStandard"]) == 1) ?
                srcQty : (srcQty * Convert.ToDecimal(unitData[srcUnitId]["FCoefficient"]));
            // A standard destination is already in base units, so no division is needed.
            if (Convert.ToInt32(unitData[destUnitId]["FStandard"]) == 1)
                return baseQty;
            decimal destQty = baseQty / Convert.ToDecimal(unitData[destUnitId]["FCoefficient"]);
            return destQty;
        }

        /// <summary>
        /// Runs the same query with both parameters set to one id, so the rows are that unit and
        /// the group's standard unit. For example, 3 of a unit with FCoefficient 10 gives 30, while
        /// a standard unit returns the quantity as is.
        /// </summary>
        protected decimal ConvertToBaseUnit(ISingleDbAccess dbInstance, int srcUnitId, decimal srcQty)
        {
            IgnoreCaseHashtable unitQueryData = new IgnoreCaseHashtable();
            unitQueryData["FUnitID"] = srcUnitId;
            unitQueryData["FUnitID1"] = srcUnitId; //没有意义的参数,只能传同一个值

            IList<IgnoreCaseHashtable> unitDataList = dbInstance.ExecuteDbRecords(UnitQuerySql, unitQueryData);
            // No rows means the unit id was not found.
            if (unitDataList.Count < 1)
                throw new Exception("错误的计量单位");

            Dictionary<int, IgnoreCaseHashtable> unitData = new Dictionary<int, IgnoreCaseHashtable>();
            foreach (IgnoreCaseHashtable item in unitDataList)
            {
                unitData[(int)item["FMeasureUnitID"]] = item;
            }
            decimal baseQty = (Convert.ToInt32(unitData[srcUnitId]["FStandard"]) == 1) ?
                srcQty : (srcQty * Convert.ToDecimal(unitData[srcUnitId]["FCoefficient"]));
            return baseQty;
        }
    }
}
