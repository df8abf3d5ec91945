/*
 * Builds barcode-printing function windows and carries their barcode settings through data
 * exchange. LoadFunctional creates a DynamicBarcodeForm, or the subclass named in the function's
 * FFullTypeName property, and initializes it against the main MDI form. EditorAction lazily builds
 * one shared action. Its handler reads FRowID from the record stored under the action's
 * CurrentRecord property and opens BarcodeSourceForm for it. ExportFunctionl writes the function's
 * database row and its barcode setting into two nodes under the document root, and ImportFunctionl
 * reads both back and saves the setting through the barcode service.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Furious;
using Furious.Data;
using Furious.Proxys;
using Furious.Common;
using Selvirio.Business;
using Selvirio.Business.Metadata;

namespace Selvirio.UI
{
    /// <summary>
    /// 条码打印机管理加载适配器，用于装载条码打印机管理的实例
    /// </summary>
    public class BarcodeBuilderLoadAdapter : ILoadAdapter
    {
        #region Private Member Variables

        private ActionInfo editorAction;

        #endregion

        #region Protected Properties

        protected XtraMainForm MdiMainForm
        {
            get
            {
                return (XtraMainForm)Global.Instance["MainForm"];
            }
        }

        #endregion

        #region ILoadAdapter 成员

        /// <summary>
        /// 通过传入的FunctionalInfo构造功能窗口实例
        /// </summary>
        /// <param name="functionalInfo">传入的FunctionalInfo</param>
        /// <returns>功能窗口实例</returns>
        public IFunctional LoadFunctional(FunctionalInfo functionalInfo)
        {
            string typeFullName = functionalInfo.Properties["FFullTypeName"].ToString();
            DynamicBarcodeForm form;
            // An empty type name falls back to a plain DynamicBarcodeForm with the function's
            // caption; a named subclass keeps whatever Text it sets itself.
            if (string.IsNullOrEmpty(typeFullName))
                form = new DynamicBarcodeForm { Text = functionalInfo.Caption };
            else
            {
                // Passing true makes an unresolvable name throw instead of returning null.
                Type type = Type.GetType(typeFullName, true);
                // Rejects types outside the DynamicBarcodeForm hierarchy so the cast below cannot
                // fail; the type still needs a public parameterless constructor for
                // Activator.CreateInstance.
                if (type != null && !typeof(DynamicBarcodeForm).IsAssignableFrom(type))
                    throw new FuriousException("'{0}' not is inherit DynamicBarcodeForm", type.Name);
                form = (DynamicBarcodeForm)Activator.CreateInstance(type);
            }

            // Both branches meet here, so every form is initialized with the function info and
            // main form before it is returned.
            form.Initialization(functionalInfo, MdiMainForm);
            return form;
        }

        public ActionInfo EditorAction
        {
            get
            {
                // Fast path that skips the lock once the action exists.
                if (this.editorAction != null)
                    return this.editorAction;

                lock (this)
                {
                    // Checked again inside the lock because another thread may have built the
                    // action while this one waited.
                    if (this.editorAction != null)
                        return this.editorAction;

                    IHelper helper = Global.Instance.ContainerAdapter.Resolve<IHelper>();
                    // Captions from resources under FChsName, FChtName and FEnName, passed to
                    // GetLocalName to get the display name.
                    IgnoreCaseHashtable hash = new IgnoreCaseHashtable(
                        new Dictionary<string, object>
                        {
                            { "FChsName", Properties.Resources.BarcodeBuilderLoadAdapter_EditorActionFChsName },
                            { "FChtName", Properties.Resources.BarcodeBuilderLoadAdapter_EditorActionFChtName },
                            { "FEnName", Properties.Resources.BarcodeBuilderLoadAdapter_EditorActionFEnName }
                        }
                    );

                    this.editorAction = new ActionInfo(
                        "BarcodeLoadEditor", helper.GetLocalName(hash), Properties.Resources.Simg_Table_Setting, Shortcut.None);
                }

                return this.editorAction;
            }
        }

        public ActionHandler EditorActionHandler
        {
            get
            {
                return new ActionHandler(
                    delegate(object sender, ActionEventArgs e)
                    {
                        // Expects the caller to have stored the current row as an
                        // IgnoreCaseHashtable under CurrentRecord with a Guid in FRowID; a missing
                        // entry or another type makes this line throw.
                        Guid funcId = (Guid)((IgnoreCaseHashtable)this.EditorAction.Properties["CurrentRecord"])["FRowID"];
                        BarcodeSourceForm form = new BarcodeSourceForm(funcId, e.ActionInfo);
                        form.ShowDialog();
                    }
                );
            }
        }

        //得到扩展功能是否有扩展功能
        public bool HasExtendFunctional
        {
            get { return false; }
        }

        //返回树状功能列表
        public FuncationalGroupInfo GetExtendFunctionals(SelvirioAuthInfo authInfo, FunctionalInfo functionalInfo)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region ILoadAdapter Members

        public bool IsSupportDataExchange
        {
            get { return true; }
        }

        public void ExportFunctionl(DataExchangeDocument xmlDoc, Guid functionalId, Guid ownerId)
        {
            // The row's FRowID becomes the FuncId attribute that ImportFunctionl later reads to
            // decide where to save the setting.
            var funcInfo = this.DbSelvirio.ExecuteDbRecord("SELECT * FROM T_Functional WHERE FRowID='{0}'", functionalId);
            var node = xmlDoc.AppendChild(xmlDoc.RootNode, "FuncInfo");
            xmlDoc.AppendAttribute(node, "FuncId", funcInfo["FRowID"].ToString());
            XmlNode funcNode;
            foreach (var item in funcInfo)
            {
                if (item.Key.Equals("FRowID") || item.Key.Equals("FNodeID"))
                    continue;

                funcNode = xmlDoc.AppendChild(node, item.Key);
                funcNode.InnerText = item.Value.ToString();
            }

            var service = this.ProxyFactory.ResolveProxy<IBarcodeService>();
            // The setting is fetched per owner, by the owner's ERP instance number rather than its
            // id.
            var ownerNumber = this.DbSelvirio.ExecuteScalar("SELECT FNumber FROM T_ErpInstance WHERE FErpID='{0}'", ownerId);
            var setting = service.GetBarcodeSetting((Guid)funcInfo["FRowID"], ownerNumber.ToString());
            // A sibling of FuncInfo under the root, where ImportFunctionl looks for it.
            var nodeSetting = xmlDoc.AppendChild(xmlDoc.RootNode, "BarcodeSetting");
            xmlDoc.AppendObject<BarcodeSetting>(nodeSetting, setting);
        }

        public void ImportFunctionl(System.Data.DataRowView parentNodeInfo, Furious.Data.SmartSource dsFunctionl, Furious.Common.DataExchangeDocument xmlDoc)
        {
            var setting = new BarcodeSetting();
            // The setting is parsed before the id is checked, so a document without FuncInfo is
            // still read but nothing is saved.
            setting.Import(xmlDoc, xmlDoc.RootNode.SelectSingleNode("BarcodeSetting"));

            //取得功能ID
            var funcInfo = xmlDoc.RootNode.SelectSingleNode("FuncInfo");
            if (funcInfo == null || 
                funcInfo.Attributes == null || 
                funcInfo.Attributes["FuncId"] == null)
                return;
            // Saved under the exported function id, not a new one; a malformed id string makes the
            // Guid constructor throw.
            var funcId = new Guid(funcInfo.Attributes["FuncId"].Value);

            var service = this.ProxyFactory.ResolveProxy<IBarcodeService>();
            service.SaveBarcodeSetting(funcId, setting);
        }

        #endregion

        protected IProxyFactory ProxyFactory
        {
            // Resolved from the container on every access instead of cached; DbSelvirio likewise
            // resolves a new data proxy each time.
            get { return Global.Instance.ContainerAdapter.Resolve<IProxyFactory>(); }
        }

        protected ISingleDbAccess DbSelvirio
        {
            get { return this.ProxyFactory.ResolveProxy<ISingleDbAccess>(); }
        }
    }
}
