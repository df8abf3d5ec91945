/*
 * Plugs the fixed-asset inventory function into the host's functional loading. LoadFunctional
 * builds either the stock FaInventoryForm or a subclass named in the functional's properties, then
 * initializes it against the main MDI form from the global registry. EditorAction lazily creates
 * one localized settings action, and EditorActionHandler opens an InventoryForm dialog for the
 * record stored in that action's properties. Extended functionals and data exchange are reported
 * as unsupported, and their methods throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Selvirio.Business;
using Furious;
using Furious.Common;
using log4net;
using Furious.Data;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using System.Windows.Forms;
using System.Data;

namespace Selvirio.UI
{
    public class InventoryLoadAdapter : ILoadAdapter
    {
        #region ILoadAdapter 成员
        protected XtraMainForm MdiMainForm
        {
            get
            {
                // Looked up from the global registry on every access, not cached; the cast throws
                // if the MainForm entry is not an XtraMainForm.
                return (XtraMainForm)Global.Instance["MainForm"];
            }
        }

        public IFunctional LoadFunctional(FunctionalInfo functionalInfo)
        {
            string typeName = functionalInfo.Properties["FFullTypeName"].ToString();
            FaInventoryForm functionalForm;
            // An empty FFullTypeName selects the stock form. Otherwise the named type is loaded
            // with throwOnError true, so an unknown name throws instead of yielding null, and a
            // type not derived from FaInventoryForm is rejected before it is instantiated.
            if (string.IsNullOrEmpty(typeName))
            {
                functionalForm = new FaInventoryForm();
            }
            else
            {
                Type reportType = Type.GetType(typeName, true);
                if (reportType != null && !typeof(FaInventoryForm).IsAssignableFrom(reportType))
                {
                    throw new FuriousException("'{0}' not is inherit FaInventoryForm", reportType.Name);
                }
                // Activator needs a public parameterless constructor on the configured type.
                functionalForm = (FaInventoryForm)Activator.CreateInstance(reportType);
            }
            // Initialization must run before the form is returned, so that it has its functional
            // info and the main form.
            functionalForm.Initialization(functionalInfo, MdiMainForm);

            return functionalForm;
        }

        private readonly ILog logger = LogManager.GetLogger(typeof(LoadAdapter));

        private ActionInfo editorAction = null;
        /// <summary>
        /// 普通功能的本地定制
        /// </summary>
        public ActionInfo EditorAction
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the action is built,
                // and the inner test stops a thread that waited on the lock from creating a second
                // ActionInfo.
                if (this.editorAction == null)
                {
                    lock (this)
                    {
                        if (this.editorAction == null)
                        {
                            IHelper helper = Global.Instance.ContainerAdapter.Resolve<IHelper>();
                            Dictionary<string, object> actionLocalName = new Dictionary<string, object>()
                            {
                                {"FChsName", "固定资产盘点设置"},
                                {"FChtName", "固定資產盤點設置"},
                                {"FEnName", "Inventory Setting" }
                            };
                            // The three language captions are wrapped in a case-insensitive table,
                            // and IHelper.GetLocalName reduces them to the single name given to
                            // the action.
                            IgnoreCaseHashtable actionLocalNameList = new IgnoreCaseHashtable(actionLocalName);
                            this.editorAction = new ActionInfo("InventoryLoadEditor",
                                helper.GetLocalName(actionLocalNameList), Properties.Resources.Simg_Table_Setting, Shortcut.None);
                        }
                    }
                }

                return this.editorAction;
            }
        }

        public ActionHandler EditorActionHandler
        {
            get
            {
                return delegate(object sender, ActionEventArgs e)
                {
                    // A new delegate is returned on each access. It reads the CurrentRecord entry
                    // of the action's properties when invoked, not when created, and shows the
                    // dialog modally.
                    IgnoreCaseHashtable record = (IgnoreCaseHashtable)this.EditorAction.Properties["CurrentRecord"];
                    InventoryForm form = new InventoryForm(record, e.ActionInfo);
                    form.ShowDialog();
                };
            }
        }

        public bool HasExtendFunctional
        {
            get
            {
                return false;
            }
        }

        public FuncationalGroupInfo GetExtendFunctionals(SelvirioAuthInfo authInfo, FunctionalInfo functionalInfo)
        {
            throw new NotSupportedException();
        }

        public bool IsSupportDataExchange
        {
            get
            {
                return false;
            }
        }

        public void ExportFunctionl(DataExchangeDocument xmlDoc, Guid functionalId, Guid ownerId)
        {
            throw new NotSupportedException();
        }

        public void ImportFunctionl(DataRowView parentNodeInfo, SmartSource dsFunctionl, DataExchangeDocument xmlDoc)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
