/*
 * Builds the SQL text that links functional settings to metadata ids, with one builder per kind of
 * setting. Each subclass fills its template through string.Format with the shared alias constants,
 * the owner id, the quoted id list from CreateIds, the current language for the name columns, and
 * its own ItemType as a number. Because of this, every script returns the same five named columns,
 * and the manager can UNION them and read them back.
 */
using System;
using Furious.Common;
using Selvirio.Business;

namespace Selvirio.UI.UtilsFunction
{
    internal abstract class MetadataFunctionalScriptBuilder
    {
        /// <summary>
        /// The manager reads rows by these names, so every template must alias its columns with
        /// exactly these values.
        /// </summary>
        public const string FunctionalKeyAlia = "FunctionalKey";
        public const string FunctionalNameAlia = "FunctionalName";
        public const string FunctionalLoaderNameAlia = "FunctionalLoaderName";
        public const string MetadataIdAlia = "MetadataId";
        public const string ItemTypeAlia = "ItemType";

        #region Methods
        /// <summary>
        /// Returns one SELECT whose rows carry the five aliased columns, limited to the given owner
        /// and metadata ids; helper supplies the language part of the name columns.
        /// </summary>
        public abstract string CreateScript(IHelper helper, Guid ownerId, Guid[] metadataIds);

        /// <summary>
        /// Produces the quoted list for an IN clause; for two ids the result looks like '{id1}',
        /// '{id2}' because format "B" wraps each Guid in braces. An empty array gives an empty
        /// string.
        /// </summary>
        protected string CreateIds(Guid[] metadataIds)
        {
            string ids = string.Empty;
            foreach (var id in metadataIds)
            {
                ids += (string.IsNullOrEmpty(ids)) ? "" : ", ";
                ids += string.Format("'{0}'", id.ToString("B"));
            }
            return ids;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Each subclass returns a fixed value that is written into its query as an integer, so
        /// every row records which kind of setting it came from.
        /// </summary>
        public abstract MetadataFunctionalItemType ItemType
        {
            get;
        }
        #endregion
    }

    #region ScriptBuilders
    internal class DynamicBarcodeScriptBuilder : MetadataFunctionalScriptBuilder
    {
        public override string CreateScript(IHelper helper, Guid ownerId, Guid[] metadataIds)
        {
            // Collects barcode sources whose store source id or query source id is among the ids,
            // with each branch reporting the matched id as MetadataId, and the outer distinct
            // drops rows repeated between branches. T_LoadAdapter is left-joined, so a functional
            // row with no adapter still appears with a null loader name.
            const string script = @"select distinct * from ((select 
                                    t1.FStoreSourceID as {0},
                                    t2.FKey as {1},
                                    t2.F{6}Name as {2},
                                    t3.F{6}Name as {3},
                                    {7} as {8}
                                    from T_BarcodeSource t1
                                    inner join T_Functional t2 on t1.FFunctionalID = t2.FRowID
                                    left join T_LoadAdapter t3 on t2.FFuncType = t3.FRowID
                                    where t2.FOwnerId = '{4}' and t1.FStoreSourceID in ({5}))
                                    union
                                (select 
                                    t1.FQuerySourceID as {0},
                                    t2.FKey as {1},
                                    t2.F{6}Name as {2},
                                    t3.F{6}Name as {3},
                                    {7} as {8}
                                    from T_BarcodeSource t1
                                    inner join T_Functional t2 on t1.FFunctionalID = t2.FRowID
                                    left join T_LoadAdapter t3 on t2.FFuncType = t3.FRowID
                                    where t2.FOwnerId = '{4}' and t1.FQuerySourceID in ({5}))) tempTable";

            // Argument order must match the placeholder numbers: {0} to {3} are aliases, {4} the
            // owner id, {5} the id list, {6} the language inside F{6}Name, {7} the type number and
            // {8} its alias.
            return string.Format(script, MetadataIdAlia, FunctionalKeyAlia, FunctionalNameAlia, FunctionalLoaderNameAlia, ownerId, CreateIds(metadataIds), helper.CurrentLanguages, (int)this.ItemType, ItemTypeAlia);
        }

        public override MetadataFunctionalItemType ItemType
        {
            get { return MetadataFunctionalItemType.BarcodeDocument; }
        }
    }

    internal class ErpTerminalScriptBuilder : MetadataFunctionalScriptBuilder
    {
        public override string CreateScript(IHelper helper, Guid ownerId, Guid[] metadataIds)
        {
            // Has the same shape as the barcode query but spans three ERP terminal tables, each
            // reaching T_Functional through its terminal setting row, so an id linked from any of
            // the three is found.
            const string script = @"
                    select distinct * from 
                    (
                        (select 
                        t1.FLinkSourceID as {0},
                        t3.FKey as {1},
                        t3.F{6}Name as {2},
                        t4.F{6}Name as {3},
                        {7} as {8}
                        from 
                        T_ErpTerminal_BufferRelationTable t1 
                        inner join T_ErpTerminal_Setting t2 on t1.FSettingID = t2.FRowID
                        inner join T_Functional t3 on t3.FRowID = t2.FFunctionalID
                        left join T_LoadAdapter t4 on t3.FFuncType = t4.FRowID
                        where t3.FOwnerId = '{4}' and t1.FLinkSourceID in ({5}))
                    union
                        (select 
                        t1.FLinkSourceID as {0},
                        t3.FKey as {1},
                        t3.F{6}Name as {2},
                        t4.F{6}Name as {3},
                        {7} as {8}
                         from 
                        T_ErpTerminal_StoreQuery t1
                        inner join T_ErpTerminal_Setting t2 on t1.FSettingID = t2.FRowID
                        inner join T_Functional t3 on t3.FRowID = t2.FFunctionalID
                        left join T_LoadAdapter t4 on t3.FFuncType = t4.FRowID
                        where t3.FOwnerId = '{4}' and t1.FLinkSourceID in ({5}))
                    union
                        (select 
                        t1.FLinkSourceID as {0},
                        t3.FKey as {1},
                        t3.F{6}Name as {2},
                        t4.F{6}Name as {3},
                        {7} as {8}
                         from 
                        T_ErpTerminal_BarcodeQuery t1
                        inner join T_ErpTerminal_Setting t2 on t1.FSettingID = t2.FRowID
                        inner join T_Functional t3 on t3.FRowID = t2.FFunctionalID
                        left join T_LoadAdapter t4 on t3.FFuncType = t4.FRowID
                        where t3.FOwnerId = '{4}' and t1.FLinkSourceID in ({5}))
                ) queryTable";

            // Keeps the same argument order as the other builders, so the shared placeholder
            // numbering stays valid.
            return string.Format(script, 
                MetadataIdAlia, 
                FunctionalKeyAlia, 
                FunctionalNameAlia, 
                FunctionalLoaderNameAlia, 
                ownerId, 
                CreateIds(metadataIds), 
                helper.CurrentLanguages, 
                (int)this.ItemType,
                ItemTypeAlia);
        }

        public override MetadataFunctionalItemType ItemType
        {
            get { return MetadataFunctionalItemType.CompactErpTerminal; }
        }
    }

    internal class SmartSourceSettingScriptBuilder : MetadataFunctionalScriptBuilder
    {
        public override string CreateScript(IHelper helper, Guid ownerId, Guid[] metadataIds)
        {
            // SmartSource rows have no functional record, so key and loader name are fixed
            // literals and only the display name comes from the language-specific column of
            // T_SmartSource.
            const string script = @"select distinct
                            t1.FLinkSourceID as {0},
                            'SmartSource Setting' as {1},
                            t1.F{6}Name as {2},
                            'SmartSource 设置' as {3},
                            {7} as {8}
                            from T_SmartSource t1
                            where t1.FOwnerId = '{4}' and t1.FLinkSourceID in ({5})";

            return string.Format(script, 
                MetadataIdAlia, 
                FunctionalKeyAlia, 
                FunctionalNameAlia, 
                FunctionalLoaderNameAlia, 
                ownerId, 
                CreateIds(metadataIds), 
                helper.CurrentLanguages, 
                (int)this.ItemType,
                ItemTypeAlia);
        }

        public override MetadataFunctionalItemType ItemType
        {
            get { return MetadataFunctionalItemType.SmartSource; }
        }
    }

    internal class RemotePrintScriptBuilder : MetadataFunctionalScriptBuilder
    {
        public override string CreateScript(IHelper helper, Guid ownerId, Guid[] metadataIds)
        {
            // Matches print config sources by FSourceID and takes owner and display name from the
            // parent T_PrintSetting_Config, with fixed literals for key and loader name as in the
            // SmartSource builder.
            const string script = @"select distinct
                            t1.FSourceID as {0},
                            'Remote Print Setting' as {1},
                            t2.F{6}Name as {2},
                            '远程打印设置' as {3},
                            {7} as {8}
                            from T_PrintSetting_Config_Source t1
                            inner join T_PrintSetting_Config t2 on t1.FConfigID = t2.FRowID
                            where t2.FOwnerId = '{4}' and t1.FSourceID in ({5})";

            return string.Format(script,
                MetadataIdAlia, 
                FunctionalKeyAlia, 
                FunctionalNameAlia, 
                FunctionalLoaderNameAlia, 
                ownerId, 
                CreateIds(metadataIds), 
                helper.CurrentLanguages, 
                (int)this.ItemType,
                ItemTypeAlia);
        }

        public override MetadataFunctionalItemType ItemType
        {
            get { return MetadataFunctionalItemType.RemotePrint; }
        }
    }
    #endregion
}
