using System;
using Selvirio.Business;
using Furious.Data;
using Furious.Common;

namespace Selvirio.UI
{
    /// <summary>
    /// Implements ILoadAdapter as a loader that supplies nothing: every query reports no capability
    /// and every load, export or import call throws NotSupportedException.
    /// </summary>
    public class CompactLoadAdapter : ILoadAdapter
    {
        public IFunctional LoadFunctional(FunctionalInfo functionalInfo)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reported as false, so callers checking this first will not reach GetExtendFunctionals.
        /// </summary>
        public bool HasExtendFunctional
        {
            get { return false; }
        }

        /// <summary>
        /// Returns null rather than an empty group, so callers must check for null.
        /// </summary>
        public FuncationalGroupInfo GetExtendFunctionals(SelvirioAuthInfo authInfo, FunctionalInfo functionalInfo)
        {
            return null;
        }

        public ActionInfo EditorAction
        {
            get { return null; }
        }

        public ActionHandler EditorActionHandler
        {
            get { return null; }
        }

        /// <summary>
        /// Reported as false, so the export and import overloads below are not reached when callers
        /// check it first.
        /// </summary>
        public bool IsSupportDataExchange
        {
            get { return false; }
        }

        public void ExportFunctionl(System.Xml.XmlDocument xmlDoc, System.Xml.XmlNode funcInfo)
        {
            throw new NotSupportedException();
        }

        public void ExportFunctionl(DataExchangeDocument xmlDoc, Guid functionalId, Guid ownerId)
        {
            throw new NotSupportedException();
        }

        public void ImportFunctionl(System.Data.DataRowView parentNodeInfo, SmartSource dsFunctionl, DataExchangeDocument xmlDoc)
        {
            throw new NotSupportedException();
        }

        public void ImportFunctionl(System.Data.DataRowView parentNodeInfo, SmartSource dsFunctionl, System.Xml.XmlDocument xmlDoc)
        {
            throw new NotSupportedException();
        }
    }
}
