/*
 * Default adapter that creates a function window from the type named in the function's
 * FFullTypeName property. It captions the window when it is an MDI child and initializes it
 * against the main MDI form. Any failure while loading is logged and rethrown. It offers no editor
 * action, no extended functions and no data exchange.
 */
using System;
using System.Xml;
using Furious;
using Furious.Common;
using Furious.Data;
using Furious.Proxys;
using log4net;
using Selvirio.Business;

namespace Selvirio.UI
{
    public class LoadAdapter : ILoadAdapter
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(LoadAdapter));
        protected IContainerAdapter ContainerAdapter
        {
            get { return Global.Instance.ContainerAdapter; }
        }
        protected IProxyFactory ProxyFactory
        {
            get { return ContainerAdapter.Resolve<IProxyFactory>(); }
        }
        protected ISingleDbAccess SelvirioDbAccess
        {
            get { return ProxyFactory.ResolveProxy<ISingleDbAccess>(); }
        }
        protected XtraMainForm MdiMainForm
        {
            get { return (XtraMainForm)Global.Instance["MainForm"]; }
        }
        /// <summary>
        /// 加载(Load)指定功能实例
        /// </summary>
        public IFunctional LoadFunctional(FunctionalInfo functionalInfo)
        {
            try
            {
                string functionalFullTypeName = functionalInfo.Properties["FFullTypeName"].ToString();
                // Unlike the barcode adapter there is no default form, so an empty name is an
                // error.
                if (String.IsNullOrEmpty(functionalFullTypeName))
                    throw new FuriousException(Properties.Resources.LoadAdapter_TypeNameEmpty);
                // An unresolvable name throws, and a type that does not implement IFunctional
                // fails the cast; both reach the catch below.
                IFunctional functional
                        = (IFunctional)Activator.CreateInstance(Type.GetType(functionalFullTypeName, true));
                // The window already carries the function's caption when Initialization runs.
                if (functional is IMdiChild)
                    (functional as IMdiChild).CurrentForm.Text = functionalInfo.Caption;
                functional.Initialization(functionalInfo, MdiMainForm);
                return functional;
            }
            catch (System.Exception err)
            {
                // After logging, throw; rethrows the same exception with its original stack trace.
                logger.Error(err);
                throw;
            }
        }

        public ActionInfo EditorAction
        {
            // No editor action; EditorActionHandler likewise returns null.
            get { return null; }
        }

        public ActionHandler EditorActionHandler
        {
            get
            {
                return null;
            }
        }

        //得到扩展功能是否有扩展功能
        public bool HasExtendFunctional
        {
            get { return false; }
        }

        public FuncationalGroupInfo GetExtendFunctionals(SelvirioAuthInfo authInfo, FunctionalInfo functionalInfo) { throw new NotSupportedException(); }

        #region ILoadAdapter Members

        /// <summary>
        /// Reports false to match ExportFunctionl and ImportFunctionl, which only throw
        /// NotSupportedException.
        /// </summary>
        public bool IsSupportDataExchange
        {
            get { return false; }
        }

        /// <summary>
        /// 导出功能信息
        /// </summary>
        public void ExportFunctionl(DataExchangeDocument xmlDoc, Guid functionalId, Guid ownerId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 导入功能信息
        /// </summary>
        public void ImportFunctionl(System.Data.DataRowView parentNodeInfo, SmartSource dsFunctionl, DataExchangeDocument xmlDoc)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
