/*
 * Loads functional modules from their FunctionalInfo. It also exposes an editor action with its
 * handler, extended functionals behind a HasExtendFunctional flag, and export and import through a
 * DataExchangeDocument behind IsSupportDataExchange.
 */
using System;
using Selvirio.Business;
using Furious.Common;
using Furious.Data;
using System.Data;

namespace Selvirio.Business
{
    public interface ILoadAdapter
    {
        //根据功能模块类型信息加载相应的功能模块
        IFunctional LoadFunctional(FunctionalInfo functionalInfo);

        ActionInfo EditorAction { get; }

        ActionHandler EditorActionHandler { get; }

        bool HasExtendFunctional { get; }

        FuncationalGroupInfo GetExtendFunctionals(SelvirioAuthInfo authInfo, FunctionalInfo functionalInfo);

        bool IsSupportDataExchange { get; }

        /// <summary>
        /// Export addresses the functional and its owner by Guid, while import works from a parent
        /// node row and a SmartSource.
        /// </summary>
        void ExportFunctionl(DataExchangeDocument xmlDoc, Guid functionalId, Guid ownerId);

        void ImportFunctionl(DataRowView parentNodeInfo, SmartSource dsFunctionl, DataExchangeDocument xmlDoc);
    }  
}
