/*
 * Declares the metadata half of the partial ISmartDbAccess. It builds ISource and
 * SmartSourceSetting objects for a source ID by account number or owner ID, and it initializes an
 * instance's account database; SessionContextFactory sits on this half.
 */
using System;
using System.Data.Common;
using Furious;
using Furious.Common;
using Furious.Authentication;
using Furious.Data;
using Selvirio.Business.Metadata;

namespace Selvirio.Business
{
    [SessionContextFactory]
    public partial interface ISmartDbAccess
    {
        #region Metadata

        [SessionInspect]
        ISource CreateSource(Guid sourceId, string accountNumber);

        [SessionInspect]
        ISource CreateSource(Guid sourceId, Guid ownerId);

        [SessionInspect]
        SmartSourceSetting CreateSmartSourceSetting(Guid sourceId, Guid ownerId);

        [SessionInspect]
        SmartSourceSetting CreateSmartSourceSetting(Guid sourceId, string accountNumber);

        /// <summary>
        /// 初始化帐套
        /// </summary>
        /// <param name="instanceNumber"></param>
        [SessionInspect]
        void Initialize(string instanceNumber);

        /// <summary>
        /// This overload runs the metadata reads on the caller's transaction and leaves committing
        /// it to the caller; the single-argument overload opens and commits a transaction of its
        /// own.
        /// </summary>
        [SessionInspect]
        void Initialize(DbTransaction transaction, string instanceNumber);

        #endregion
    }
}
