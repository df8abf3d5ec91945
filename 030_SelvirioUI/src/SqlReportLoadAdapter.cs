/*
 * Loads report-system functionals for the host and expands one functional into a group of report
 * entries read from the database. LoadFunctional creates a ReportSystemForm or a configured
 * subclass and initializes it against the main MDI form. GetExtendFunctionals turns each row of
 * T_ReportSystem_Config into a child functional that inherits the parent's permissions, properties
 * and image. No editor action is offered, and every data-exchange method throws
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Selvirio.Business;
using Furious;
using Furious.Data;
using Furious.Common;
using System.Windows.Forms;
using log4net;
using System.Reflection;
using Selvirio.UI.ReportSystem;
using System.Xml;

namespace Selvirio.UI
{
    public class SqlReportLoadAdapter : ILoadAdapter
    {
        protected IContainerAdapter ContainerAdapter
        {
            get
            {
                return Furious.Common.Global.Instance.ContainerAdapter;
            }
        }

        protected ISingleDbAccess SelvirioDb
        {
            get
            {
                // Resolved from the container on each access rather than stored.
                return this.ContainerAdapter.Resolve<ISingleDbAccess>();
            }
        }

        protected XtraMainForm MdiMainForm
        {
            get
            {
                return (XtraMainForm)Global.Instance["MainForm"];
            }
        }

        public IFunctional LoadFunctional(FunctionalInfo functionalInfo)
        {
            string typeName = functionalInfo.Properties["FFullTypeName"].ToString();
            ReportSystemForm functionalForm;
            // With no FFullTypeName, the stock form is used and titled with the functional's
            // caption; a configured type gets no caption here.
            if (string.IsNullOrEmpty(typeName))
            {
                functionalForm = new ReportSystemForm() { Text = functionalInfo.Caption };
            }
            else
            {

                // throwOnError true makes an unknown type name throw. The type must derive from
                // DynamicDocumentForm, and the created instance must also be a ReportSystemForm,
                // or the cast throws.
                Type reportType = Type.GetType(typeName, true);
                if (reportType != null && !typeof(DynamicDocumentForm).IsAssignableFrom(reportType))
                {
                    throw new FuriousException("'{0}' not is inherit DynamicDocumentForm", reportType.Name);
                }
                functionalForm = (ReportSystemForm)Activator.CreateInstance(reportType);

            }
            functionalForm.Initialization(functionalInfo, MdiMainForm);
            return functionalForm;
        }

        public ActionInfo EditorAction
        {
            get
            {
                return null;
            }
        }

        public ActionHandler EditorActionHandler
        {
            get
            {
                return null;
            }
        }

        public bool HasExtendFunctional
        {
            get
            {
                return true;
            }
        }

        public FuncationalGroupInfo GetExtendFunctionals(SelvirioAuthInfo authInfo, FunctionalInfo functionalInfo)
        {
            #region 扩展功能
            // Rows come back sorted by FOrder, so children are added in that order; with no rows,
            // no group is returned.
            IList<IgnoreCaseHashtable> countList = SelvirioDb.ExecuteDbRecords("Select FRowID,FChsName,FChtName,FEnName,FOrder From T_ReportSystem_Config Order by FOrder");
            if (countList.Count <= 0)
            {
                return null;
            }

            // The group takes the parent's id, image and properties, then is marked as a system
            // functional hidden from the navigation bar.
            FuncationalGroupInfo group = new FuncationalGroupInfo();
            group.Properties.CopyFrom(functionalInfo.Properties);
            group.GlyphData = (byte[])functionalInfo.Properties["FImage"];
            group.GroupID = (Guid)functionalInfo.Properties["FRowID"];
            group.Properties["FType"] = (int)FunctionalType.System;
            group.Properties["FShowInNavBar"] = false;

            foreach (IgnoreCaseHashtable record in countList)
            {
                // For example, two config rows give a group with two children. Each child's Id and
                // FReportID are that row's FRowID, and its three names come from the row. Its
                // other properties and its permissions are copied from the parent.
                FunctionalInfo child = new FunctionalInfo();
                child.Id = (Guid)record["FRowID"];
                child.Permissions.CopyFrom(functionalInfo.Permissions);
                child.Properties.CopyFrom(functionalInfo.Properties);
                child.Properties["FChsName"] = record["FChsName"];
                child.Properties["FChtName"] = record["FChtName"];
                child.Properties["FEnName"] = record["FEnName"];
                child.Properties["FReportID"] = record["FRowID"];
                child.GlyphData = (byte[])functionalInfo.Properties["FImage"];
                group.ChildFunctionals.Add(child);
            }
            return group;
            #endregion
        }

        public bool IsSupportDataExchange
        {
            get { return false; }
        }

        /// <summary>
        /// 导出时调用
        /// </summary>
        public void ExportFunctionl(XmlDocument xmlDoc, XmlNode funcInfo)
        {
            throw new NotSupportedException();
        }

        public void ExportFunctionl(DataExchangeDocument xmlDoc, Guid functionalId, Guid ownerId)
        {
            throw new NotSupportedException();
        }

        public void ImportFunctionl(DataRowView parentNodeInfo, SmartSource dsFunctionl, DataExchangeDocument xmlDoc)
        {
            throw new NotSupportedException();
        }

        public void ImportFunctionl(DataRowView parentNodeInfo, SmartSource dsFunctionl, XmlDocument xmlDoc)
        {
            throw new NotSupportedException();
        }
    }
}
