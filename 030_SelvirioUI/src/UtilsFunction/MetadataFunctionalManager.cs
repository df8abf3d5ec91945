/*
 * Finds which functional settings refer to given metadata ids by running a single query assembled
 * from every script builder. GetMetadataFunctionItems joins the builders' scripts with UNION and
 * runs the result through the injected database access. It then maps each row to a
 * MetadataFunctionalItem by the builders' alias constants, and OwnerId and Helper are passed into
 * every script.
 */
using System;
using System.Collections.Generic;
using Furious.Data;
using Selvirio.Business;
using Furious.Common;

namespace Selvirio.UI.UtilsFunction
{
    internal class MetadataFunctionalManager
    {
        public MetadataFunctionalManager(ISingleDbAccess melnomexDbAccess, Guid ownerId, IHelper helper)
        {
            this.MelnomexDbAccess = melnomexDbAccess;
            this.OwnerId = ownerId;
            this.Helper = helper;
        }

        #region Properties
        public ISingleDbAccess MelnomexDbAccess
        {
            get;
            private set;
        }

        public Guid OwnerId
        {
            get;
            private set;
        }

        public IHelper Helper
        {
            get;
            private set;
        }
        #endregion

        /// <summary>
        /// Returns new instances on each call, and a builder must be listed here for its kind of
        /// setting to be searched.
        /// </summary>
        public static List<MetadataFunctionalScriptBuilder> GetAllBuilders()
        {
            return new List<MetadataFunctionalScriptBuilder> { new DynamicBarcodeScriptBuilder(), new ErpTerminalScriptBuilder(), new SmartSourceSettingScriptBuilder(), new RemotePrintScriptBuilder() };
        }

        #region Methods
        public List<MetadataFunctionalItem> GetMetadataFunctionItems(Guid[] metadataIds)
        {
            var builders = MetadataFunctionalManager.GetAllBuilders();
            string mainScript = string.Empty;
            foreach (var builder in builders)
            {
                // Adds a separator only before the second and later scripts, so four builders give
                // (A) UNION (B) UNION (C) UNION (D); UNION also drops rows repeated across
                // builders.
                mainScript += (string.IsNullOrEmpty(mainScript)) ? "" : " UNION ";
                mainScript += string.Format("({0})", builder.CreateScript(Helper, OwnerId, metadataIds));
            }

            var dataTable = this.MelnomexDbAccess.ExecuteDbRecords(mainScript);
            List<MetadataFunctionalItem> results = new List<MetadataFunctionalItem>();
            foreach (var row in dataTable)
            {
                MetadataFunctionalItem item = new MetadataFunctionalItem();
                // string.Concat on a single object gives empty text for null or DBNull, so a name
                // missing from the left joins becomes an empty string instead of failing.
                item.FunctionalKey = string.Concat(row[MetadataFunctionalScriptBuilder.FunctionalKeyAlia]);
                item.FunctionalName = string.Concat(row[MetadataFunctionalScriptBuilder.FunctionalNameAlia]);
                item.FunctionalLoaderName = string.Concat(row[MetadataFunctionalScriptBuilder.FunctionalLoaderNameAlia]);
                item.MetadataId = (Guid)row[MetadataFunctionalScriptBuilder.MetadataIdAlia];
                item.ItemType = (MetadataFunctionalItemType)row[MetadataFunctionalScriptBuilder.ItemTypeAlia];
                results.Add(item);
            }
            return results;
        } 
        #endregion
    }
}
