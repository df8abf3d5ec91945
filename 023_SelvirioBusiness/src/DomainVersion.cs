/*
 * Tracks and migrates the schema version of each domain database. Start scans the loaded
 * assemblies and registers each concrete IDomainUpdater in the container under
 * "DomainUpdater-{version}", and ChangeDomainVersion later resolves those names one version at a
 * time. The current version lives in the FDomainVersion column of t_domains in the account-list
 * database. The migration steps run inside one transaction on the domain's own database.
 */
using Selvirio.Common;
using Selvirio.Data;
using log4net;
using Microsoft.Practices.Unity;
using System;
using System.Data.Common;
using System.Reflection;

namespace Selvirio.Business
{
    public class DomainVersion : IDomainVersion, IServiceAddin
    {
        #region base functions

        private log4net.ILog logger
        {
            get { return log4net.LogManager.GetLogger(typeof(DomainVersion)); }
        }

        public int SysCurrVersion()
        {
            // The target version is read from the "DomainVersion" global setting and converted
            // with a default of 1.
            return GlobalSetting.GetParamValue("DomainVersion").ConvertTo<int>(1);
        }

        public int GetDomainVersion(string domainNumber)
        {
            var dbAccess = Global.Instance.GetAcountListDbAccess();
            // Creates the FDomainVersion column on first use, so existing domains start at version
            // 0.
            if (dbAccess.ExecuteTable("show COLUMNS from t_domains where Field like 'FDomainVersion';").Rows.Count == 0)
            {
                dbAccess.ExecuteNonQuery("alter Table t_domains ADD COLUMN FDomainVersion int(11) DEFAULT 0;");
            }

            var dbVer = dbAccess.ExecuteScalar("select FDomainVersion from t_domains where FNumber like @num", new IgnoreCaseHashtable { { "@num", domainNumber } });
            // An unknown domain number reads as version 0.
            if (dbVer == null) return 0;
            return dbVer.ConvertTo(0);
        }

        public void ChangeDomainVersion(string domainNumber, int toVer)
        {
            var currVer = GetDomainVersion(domainNumber);
            if (currVer == toVer) return;
            var dbAccess = Global.Instance.GetInstanceAccess(domainNumber);
            using (var conn = dbAccess.CreateConnection())
            using (var tran = conn.BeginTransaction())
            {
                try
                {
                    if (currVer > toVer)
                    {
                        // A downgrade runs Rollback from the current version down to just above
                        // the target, so going from 5 to 2 rolls back 5, 4 and 3.
                        for (var verNumber = currVer; verNumber > toVer; verNumber--)
                        {
                            try
                            {
                                var updater = Global.Instance.Container.Resolve<IDomainUpdater>(string.Format("DomainUpdater-{0}", verNumber));
                                if (updater != null) updater.Rollback(tran, dbAccess, domainNumber);
                            }
                            catch (ResolutionFailedException)
                            {
                                // A version with no registered updater is logged and skipped
                                // rather than stopping the migration.
                                logger.Warn(string.Format("not found version:{0} script", verNumber));
                            }
                        }
                        tran.Commit();
                    }
                    else
                    {
                        // An upgrade runs Upgrade for each version after the current one up to the
                        // target, so going from 2 to 5 runs 3, 4 and 5.
                        for (var verNumber = currVer + 1; verNumber <= toVer; verNumber++)
                        {
                            try
                            {
                                var updater = Global.Instance.Container.Resolve<IDomainUpdater>(string.Format("DomainUpdater-{0}", verNumber));
                                if (updater != null) updater.Upgrade(tran, dbAccess, domainNumber);
                            }
                            catch (ResolutionFailedException)
                            {
                                logger.Warn(string.Format("not found version:{0} script", verNumber));
                            }
                        }
                        tran.Commit();
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    // Any failure undoes the whole migration and returns before the stored version
                    // is touched, so the domain keeps its old version number.
                    tran.Rollback();
                    return;
                }
            }

            var dbAccess2 = Global.Instance.GetAcountListDbAccess();
            // The new version is recorded only after the commit, through a separate connection to
            // the account-list database.
            dbAccess2.ExecuteNonQuery("update t_domains set FDomainVersion=@dbVer where FNumber like @num", new IgnoreCaseHashtable { { "@num", domainNumber }, { "@dbVer", toVer } });
        }

        #endregion

        #region IServiceAddin 成员

        public void Start()
        {
            var interfaceName = typeof(IDomainUpdater).FullName;
            var assembs = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var assemb in assembs)
            {
                var types = assemb.GetTypes();
                foreach (var type in types)
                {
                    if (type.IsAbstract || type.IsInterface) continue;
                    if (type.GetInterface(interfaceName) == null) continue;
                    // Each updater type needs a public parameterless constructor; the instance is
                    // created only to read its version.
                    var updater = (IDomainUpdater)Activator.CreateInstance(type);
                    var ver = updater.GetVersion();
                    // Two types that report the same version share one registration name.
                    Global.Instance.Container.RegisterType(typeof(IDomainUpdater), type, string.Format("DomainUpdater-{0}", ver));
                    logger.Info(string.Format("Register {0}, DomainUpdater-{1}", "IDomainUpdater", ver));
                }
            }
        }

        public void Stop()
        {
        }

        #endregion
    }
}
