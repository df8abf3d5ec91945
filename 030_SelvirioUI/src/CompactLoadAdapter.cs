using System;
using Selvirio.Business;
using Furious.Data;
using Furious.Common;

namespace Selvirio.UI
{
    /// <summary>
    /// The Windows CE main window's loader (T_LoadAdapter.FAdapterType 2): every query reports no
    /// capability and every export or import call throws NotSupportedException.
    /// </summary>
    public class CompactLoadAdapter : ILoadAdapter
    {
        /// <summary>
        /// Creates the class a non-empty FFullTypeName names (as the main window's exit entry does), else
        /// the IFunctional the client registers under the function's key; it joins the main window.
        /// </summary>
        public IFunctional LoadFunctional(FunctionalInfo functionalInfo)
        {
            var container = (IFunctionalContainer)Global.Instance["MainForm"];
            var typeName = functionalInfo.Properties.ContainsKey("FFullTypeName") ? Convert.ToString(functionalInfo.Properties["FFullTypeName"]) : null;
            if (string.IsNullOrEmpty(typeName))
                return container.CreateFunctional(functionalInfo);
            var functional = (IFunctional)Activator.CreateInstance(Type.GetType(typeName, true));
            functional.Initialization(functionalInfo, container);
            return functional;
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
