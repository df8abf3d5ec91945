/*
 * Runs a designer wizard that binds a SmartSource component to either a metadata table or a stored
 * SmartSource configuration. The first page takes a connection string and loads owner rows from
 * V_Erp. The create-mode radio then swaps in one of two page branches, each with a new-or-modify
 * choice, a component pick and a source pick. The case-insensitive `properties` table is the state
 * shared with the caller and between pages: ConnString, OwnerID, MetadataMode, IsNew,
 * SmartSourceComponent and SmartSourceConfig go in, and ErpTable and SourceId come out on Finish.
 * Each branch's last Next call fills the commit page with a preview of New, Update and Delete
 * operations on components.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Furious;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using Selvirio.UI.Properties;
using DevExpress.XtraWizard;
using Component = System.ComponentModel.Component;

namespace Selvirio.UI
{
    public partial class SelectSourceForm : XtraForm
    {
        /// <summary>
        /// Shared with the caller through Properties; every page handler reads from it and writes
        /// back to it.
        /// </summary>
        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();
        public IgnoreCaseHashtable Properties { get { return properties; } }
        /// <summary>
        /// Yields null until the caller stores a "DesignerHost" entry, so that entry must be
        /// present before either NewOrModify page's Next enumerates designer components.
        /// </summary>
        public IDesignerHost DesignerHost { get { return (IDesignerHost)properties["DesignerHost"]; } }

        /// <summary>
        /// Created in OnLoad, so SingleDbAccess must not be read before the form has loaded.
        /// </summary>
        private IDbAccess dbAccess;
        private readonly IDbFactory dbFactory = new SqlDbFactory();
        private readonly IHelper helper = new Helper();

        /// <summary>
        /// Cached per connection string; OnConnectionStringNext sets it to null so that the next
        /// read builds it again from the newly entered string.
        /// </summary>
        private ISingleDbAccess access;
        public ISingleDbAccess SingleDbAccess
        {
            // If properties has no ConnString, ToString throws here.
            get { return access ?? (access = new SingleDbAccess(properties["ConnString"].ToString(), dbAccess)); }
        }

        /// <summary>
        /// Rows of V_Erp loaded on the first page; used to derive owner filters and handed back to
        /// the caller as ErpTable on Finish.
        /// </summary>
        private DataTable erpTable;
        /// <summary>
        /// Created only by OnMetaNewOrModifyNext, and WizardFinishClick reads it in metadata mode.
        /// </summary>
        private BindingSource bindingSource;
        private DataTable sourceTable;
        /// <summary>
        /// A filter that is always true, so configuration rows are not filtered until
        /// OnCreateModeSelectNext replaces it with the filter for the chosen owner.
        /// </summary>
        private string ownerFilter = " 1 = 1 ";

        public SelectSourceForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Trims the designer's full list of nine pages down to the branch that matches
            // rgCreateMode's initial value of 1, which is the metadata pages.
            RgCreateModeSelectedIndexChanged(rgCreateMode, e);

            dbAccess = new DbAccess(dbFactory);

            // The ToolboxBitmap image is added without a key; all later lookups use the keyed
            // images added below.
            var toolboxBitmapAttribute = TypeDescriptor.GetAttributes(typeof(SmartSource))[typeof(ToolboxBitmapAttribute)] as ToolboxBitmapAttribute;
            if (toolboxBitmapAttribute != null)
            {
                imageSmall.AddImage(toolboxBitmapAttribute.GetImage(typeof(SmartSource)));
            }

            imageSmall.AddImage(Resources.Component_SmartSource_Icon, "ComponentIcon");
            imageSmall.AddImage(Resources.Simg_Column, "Owner");
            imageSmall.AddImage(Resources.Simg_Field, "Field");
            imageSmall.AddImage(Resources.Simg_Table, "Table");
            imageSmall.AddImage(SourceResources.Common_SmartSource, "SmartSource");
            imageSmall.AddImage(SourceResources.Common_ParentSmartSource, "ParentSmartSource");

            // Defaults that match the initial EditValue of 1 on the create-mode and new-or-modify
            // radio groups.
            properties["MetadataMode"] = true;
            properties["IsNew"] = true;
        }

        /// <summary>
        /// Copies a ConnString the caller has already stored into the text box;
        /// OnConnectionStringNext reads the value back from the box.
        /// </summary>
        public void Initialization()
        {
            if (properties["ConnString"] != null)
            {
                txtConnString.Text = properties["ConnString"].ToString();
            }
        }

        /// <summary>
        /// In metadata mode a grid row must be current; otherwise Finish is cancelled and
        /// DialogResult is set to None, which keeps the dialog open. SourceId is the FRowID of the
        /// chosen metadata row or of the chosen configuration row.
        /// </summary>
        protected void WizardFinishClick(object sender, CancelEventArgs e)
        {
            if ((bool)properties["MetadataMode"])
            {
                if (bindingSource.Current == null)
                {
                    e.Cancel = true;
                    DialogResult = DialogResult.None;
                    LtMessageBox.MessageExclamation(Resources.SelectSourceForm_SystemMetadataInvalid);
                    return;
                }
                properties["ErpTable"] = erpTable;
                properties["SourceId"] = ((DataRowView)bindingSource.Current)["FRowID"];
                return;
            }

            properties["ErpTable"] = erpTable;
            // SmartSourceConfig is only stored by SmartSourceComponentCommit on the configuration
            // branch, so this line relies on OnSourceConfigNext having run.
            properties["SourceId"] = ((DataRowView)Properties["SmartSourceConfig"])["FRowID"];
        }

        protected void WizardPrevClick(object sender, WizardCommandButtonClickEventArgs e)
        {
        }

        /// <summary>
        /// Sends each page's Next to its validator and loader. At most one of the page checks
        /// matches, because e.Page is a single page.
        /// </summary>
        protected void WizardNextClick(object sender, WizardCommandButtonClickEventArgs e)
        {
            try
            {
                // 连接字符创建页
                if (e.Page == wpConnectionString)
                {
                    OnConnectionStringNext();
                }
                // 组件方式选择页
                if (e.Page == wpCreateMode)
                {
                    OnCreateModeSelectNext();
                }
                // New Or Modify 页
                if (e.Page == wpConfigNewOrModify)
                {
                    OnConfigNewOrModifyNext();
                }
                // SmartSource Component Select
                if (e.Page == wpConfigSourceComponent)
                {
                    OnConfigSourceComponentNext();
                }
                // 配置方式加载源
                if (e.Page == wpSelectSourceConfig)
                {
                    OnSourceConfigNext();
                }
                // New Or Modify 页
                if (e.Page == wpMetaNewOrModify)
                {
                    OnMetaNewOrModifyNext();
                }
                // SmartSource Component Select
                if (e.Page == wpMetaSourceComponent)
                {
                    OnMetaSourceComponentNext();
                }
                // 加载选中源
                if (e.Page == wpSelectMetaSource)
                {
                    OnSelectMetaSourceNext();
                }
            }
            catch (Exception exp)
            {
                // Handled stops the wizard from moving on, so the user stays on the page that
                // failed and sees the message; for an EditorValueException the offending editor
                // also gets focus.
                e.Handled = true;
                if (exp is EditorValueException)
                {
                    ((EditorValueException)exp).Editor.Focus();
                }
                LtMessageBox.MessageExclamation(exp.Message);
            }
        }

        private void OnConnectionStringNext()	// 连接字符创建页
        {
            // The text is trimmed and then checked, so a string made only of whitespace is
            // rejected like an empty one.
            var connString = txtConnString.Text == null ? string.Empty : txtConnString.Text.Trim();
            if (string.IsNullOrEmpty(connString))
            {
                throw new EditorValueException(txtConnString, Resources.SelectSourceForm_ConnectionStringInvalid);
            }

            properties["ConnString"] = connString;
            // Dropping the cached access makes the query below use the string just entered, not
            // one entered on an earlier pass.
            access = null;
            // 加载企业账套
            erpTable = SingleDbAccess.ExecuteTable("Select * From V_Erp");
            ilbcOwner.Items.Clear();
            foreach (DataRow rowView in erpTable.Rows)
            {
                // Each owner item shows FName and carries FRowID as its value;
                // OnCreateModeSelectNext later casts that value to Guid.
                ilbcOwner.Items.Add(new ImageComboBoxItem(rowView["FName"].ToString(), rowView["FRowID"]), imageSmall.Images.IndexOf(imageSmall.Images["Field"]));
            }
        }
        /// <summary>
        /// Requires an owner to be selected, and records its id and its owner filter. It also
        /// prepares the commit page's owner box and rebuilds the rest of the active branch.
        /// </summary>
        private void OnCreateModeSelectNext()	// 组件方式选择页
        {
            if (ilbcOwner.SelectedValue == null)
            {
                throw new FuriousException(Resources.SelectSourceForm_OwnerInvalid);
            }
            // 指定Owner
            var comboBoxItem = (ImageComboBoxItem)ilbcOwner.SelectedValue;
            // SelectedValue is the ImageComboBoxItem itself, so the owner id is read from its
            // Value.
            properties["OwnerID"] = comboBoxItem.Value;
            // 获取Owner对应的 OwnerFilter
            ownerFilter = helper.GetAvailableOwnerFilter(erpTable, (Guid)properties["OwnerID"], "FOwnerID");

            // 初始化可用的公司级别
            icbeCommitFOwner.Properties.Items.Clear();
            // The read-only owner box on the commit page holds exactly this one item; setting
            // SelectedIndex to Count - 1 selects it at index 0.
            icbeCommitFOwner.Properties.Items.Add(new ImageComboBoxItem(comboBoxItem.Description, comboBoxItem.Value, imageSmall.Images.IndexOf(imageSmall.Images["Field"])));
            icbeCommitFOwner.SelectedIndex = icbeCommitFOwner.Properties.Items.Count - 1;

            // 进入下个页面
            if (wizard.Pages.IndexOf(wpMetaNewOrModify) >= 0)
            {
                RgMetaNewOrModifySelectedIndexChanged(rgMetaNewOrModify, null);
            }
            if (wizard.Pages.IndexOf(wpConfigNewOrModify) >= 0)
            {
                RgConfigNewOrModifySelectedIndexChanged(rgConfigNewOrModify, null);
            }
        }
        /// <summary>
        /// Only components whose ParentSource is null start a tree; CreateSourceComponentNode adds
        /// their descendants below them. The configuration tree is also loaded here, whether new or
        /// modify was chosen, so that it is ready for the source-config page.
        /// </summary>
        private void OnConfigNewOrModifyNext()	// 配置 New Or Modify 页
        {
            treeListComponent.Nodes.Clear();
            foreach (Component component in DesignerHost.RootComponent.Site.Container.Components)
            {
                if (component is SmartSource && ((SmartSource)component).ParentSource == null)
                {
                    CreateSourceComponentNode((SmartSource)component, null, imageSmall.Images.IndexOf(imageSmall.Images["ComponentIcon"]), imageSmall.Images.IndexOf(imageSmall.Images["ComponentIcon"]));
                }
            }

            InitializaSmartSource(SingleDbAccess);
        }
        private void OnConfigSourceComponentNext()	// 配置 SourceComponent 页
        {
            // The selection must be a top-level node. Child nodes carry
            // SelectedNodeType.ChildSource and are rejected, and an empty tree or empty selection
            // is rejected too.
            if (treeListComponent.Nodes.Count <= 0 || treeListComponent.Selection == null ||
                treeListComponent.Selection.Count <= 0 || (SelectedNodeType)treeListComponent.Selection[0]["FType"] == SelectedNodeType.ChildSource)
            {
                throw new Exception(Resources.SelectSourceForm_ParentSmartSourceInvalid);
            }
            // FObject holds the SmartSource that CreateSourceComponentNode stored in the node.
            properties["SmartSourceComponent"] = (SmartSource)treeListComponent.Selection[0]["FObject"];
        }
        private void OnSourceConfigNext()	// 配置加载数据源页
        {
            // The same top-level rule applies to configuration rows, because GetSmartSourceNodes
            // pairs a root row with a root component.
            if (treeListConfig.Nodes.Count <= 0 || treeListConfig.Selection == null ||
                treeListConfig.Selection.Count <= 0 || (SelectedNodeType)treeListConfig.Selection[0]["FType"] == SelectedNodeType.ChildSource)
            {
                throw new Exception(Resources.SelectSourceForm_ParentSmartSourceConfigInvalid);
            }
            SmartSourceComponentCommit(false, (bool)properties["IsNew"]);
        }
        /// <summary>
        /// Unlike the configuration branch, this list includes child components as well as
        /// top-level ones.
        /// </summary>
        private void OnMetaNewOrModifyNext()	// 元数据 New Or Modify 页
        {
            ilbcSmartSources.Items.Clear();
            foreach (Component component in DesignerHost.RootComponent.Site.Container.Components)
            {
                if (component is SmartSource)
                {
                    ilbcSmartSources.Items.Add(component, imageSmall.Images.IndexOf(imageSmall.Images["ComponentIcon"]));
                }
            }

            // This uses GetSupportOwnerFilter, not the GetAvailableOwnerFilter result kept in
            // ownerFilter; its result is placed directly after WHERE.
            var filter = string.Format("Select * From V_MetadataTable Where {0}", helper.GetSupportOwnerFilter(erpTable, (Guid)properties["OwnerID"], "FOwnerID"));
            sourceTable = SingleDbAccess.ExecuteTable(filter);
            // A fresh BindingSource replaces any earlier one each time this page is passed, so
            // Current points into the latest query result.
            bindingSource = new BindingSource { DataSource = sourceTable };
            gridSourceTable.DataSource = bindingSource;
        }
        private void OnMetaSourceComponentNext()	// 元数据 SourceComponent 页
        {
            if (ilbcSmartSources.SelectedValue == null)
            {
                throw new FuriousException(Resources.SelectSourceForm_CanUseSmartSourceInvalid);
            }
            properties["SmartSourceComponent"] = (SmartSource)ilbcSmartSources.SelectedValue;
        }
        private void OnSelectMetaSourceNext()	// 元数据选择项页
        {
            if (bindingSource.Current == null)
            {
                throw new FuriousException(Resources.SelectSourceForm_SystemMetadataInvalid);
            }
            SmartSourceComponentCommit(true, (bool)properties["IsNew"]);
        }

        /// <summary>
        /// Pairs configuration rows with components by position: child i of a node goes with
        /// Childs[i] of the component, and recursion walks both trees together. A node without a
        /// matching component maps to null, which SmartSourceComponentCommit shows as New.
        /// Components left over past the node's child count, along with their descendants, are
        /// added to removeComponent and shown as Delete. Example: a node with 1 child under a
        /// component with 3 children maps child 0 to Childs[0], and adds Childs[1], Childs[2] and
        /// all their descendants to removeComponent.
        /// </summary>
        public Dictionary<DataRowView, SmartSource> GetSmartSourceNodes(TreeListNode parentNode, SmartSource componentSource, ref List<SmartSource> removeComponent)
        {
            var result = new Dictionary<DataRowView, SmartSource>();
            var rowView = (DataRowView)parentNode["FObject"];
            if (result.ContainsKey(rowView))
            {
                result[rowView] = componentSource;
            }
            else
            {
                result.Add(rowView, componentSource);
            }
            for (var i = 0; i < parentNode.Nodes.Count; i++)
            {
                var childNode = parentNode.Nodes[i];
                // A null component, or one with too few children, sends the child down the null
                // path, so that child's whole subtree maps to null.
                if (componentSource != null && componentSource.Childs.Count > i)
                {
                    var childDic = GetSmartSourceNodes(childNode, componentSource.Childs[i], ref removeComponent);
                    foreach (var key in childDic.Keys)
                    {
                        // Keys are DataRowView instances; if a key repeats, the later value
                        // replaces the earlier one.
                        if (result.ContainsKey(key))
                        {
                            result[key] = childDic[key];
                        }
                        else
                        {
                            result.Add(key, childDic[key]);
                        }
                    }
                    // Skips the null-pairing path below for a child that has already been paired.
                    continue;
                }
                var tempDic = GetSmartSourceNodes(childNode, null, ref removeComponent);
                foreach (var key in tempDic.Keys)
                {
                    if (result.ContainsKey(key))
                    {
                        result[key] = tempDic[key];
                    }
                    else
                    {
                        result.Add(key, tempDic[key]);
                    }
                }
            }
            // 如果当前的 Component Child 超过对应节点,对应节点全部需要添加到移除列中
            if (componentSource != null && parentNode.Nodes.Count < componentSource.Childs.Count)
            {
                for (var i = parentNode.Nodes.Count; i < componentSource.Childs.Count; i++)
                {
                    var smartSource = componentSource.Childs[i];
                    removeComponent.Add(smartSource);
                    var lst = GetAllLevelChilds(smartSource);
                    removeComponent.AddRange(lst);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the descendants depth first, with each child followed at once by its own
        /// descendants. A null source, or one with no children, gives an empty list.
        /// </summary>
        public List<SmartSource> GetAllLevelChilds(SmartSource parentSource)
        {
            var result = new List<SmartSource>();
            // 获取当前 SourceComponnet 的 Childs 并转为列表,或是获取字段结构的 子字段 
            if (parentSource != null && parentSource.Childs.Count > 0)
            {
                foreach (var source in parentSource.Childs)
                {
                    result.Add(source);
                    result.AddRange(GetAllLevelChilds(source));
                }
            }

            return result;
        }

        /// <summary>
        /// Both data sources must get the access object before ReloadRecords. Only root rows, those
        /// with a null FParentSourceID, that pass ownerFilter become top-level nodes, ordered by
        /// FOrder.
        /// </summary>
        public void InitializaSmartSource(ISingleDbAccess initDbAccess)
        {
            dsSmartSource.DbAccess = initDbAccess;
            dsSmartRelation.DbAccess = initDbAccess;
            dsSmartSource.ReloadRecords();
            treeListConfig.Nodes.Clear();
            // ownerFilter is wrapped in parentheses so that any OR inside it cannot escape the And
            // with the parent test.
            var dataView = new DataView(dsSmartSource.CurrentTable, string.Format("FParentSourceID is Null And ({0}) ", ownerFilter), "FOrder", DataViewRowState.CurrentRows);
            foreach (DataRowView rowView in dataView)
            {
                CreateSourceNode(rowView, null, imageSmall.Images.IndexOf(imageSmall.Images["ParentSmartSource"]), imageSmall.Images.IndexOf(imageSmall.Images["SmartSource"]));
            }
        }
        /// <summary>
        /// The value array fills the FType, FCaption and FObject columns in that order. Recursion
        /// adds the rows whose FParentSourceID equals this row's FRowID and that also pass
        /// ownerFilter, so a child outside the owner filter is left out along with its subtree.
        /// </summary>
        public TreeListNode CreateSourceNode(DataRowView rowView, TreeListNode parentNode, int parentImageIndex, int childImageIndex)
        {
            var treeListNode = treeListConfig.AppendNode(new object[] { parentNode == null ? SelectedNodeType.ParentSource : SelectedNodeType.ChildSource, GetSmartSourceName(rowView), rowView }, parentNode);
            // Nodes at the top level take parentImageIndex and every deeper node takes
            // childImageIndex.
            treeListNode.ImageIndex = treeListNode.SelectImageIndex = parentNode == null ? parentImageIndex : childImageIndex;

            // The (Guid) cast requires FRowID to hold a Guid; the value is quoted so that the
            // DataView filter compares it as a GUID literal.
            var filter = string.Format("FParentSourceID = '{0}' And ({1})", (Guid)rowView["FRowID"], ownerFilter);
            var dataView = new DataView(dsSmartSource.CurrentTable, filter, "FOrder", DataViewRowState.CurrentRows);
            foreach (DataRowView row in dataView)
            {
                CreateSourceNode(row, treeListNode, parentImageIndex, childImageIndex);
            }
            return treeListNode;
        }
        /// <summary>
        /// Builds the component tree the same way. Children are found by scanning the whole
        /// designer container for components whose ParentSource is this one, so siblings appear in
        /// container order.
        /// </summary>
        public TreeListNode CreateSourceComponentNode(SmartSource smartSourceComponent, TreeListNode parentNode, int parentImageIndex, int childImageIndex)
        {
            var treeListNode = treeListComponent.AppendNode(new object[] { parentNode == null ? SelectedNodeType.ParentSource : SelectedNodeType.ChildSource, smartSourceComponent.ToString(), smartSourceComponent }, parentNode);
            treeListNode.ImageIndex = treeListNode.SelectImageIndex = parentNode == null ? parentImageIndex : childImageIndex;

            foreach (Component component in DesignerHost.RootComponent.Site.Container.Components)
            {
                if (component is SmartSource && ((SmartSource)component).ParentSource == smartSourceComponent)
                {
                    CreateSourceComponentNode((SmartSource)component, treeListNode, parentImageIndex, childImageIndex);
                }
            }
            return treeListNode;
        }

        private void RgCreateModeSelectedIndexChanged(object sender, EventArgs e)
        {
            // The current page is saved and then restored after the rebuild; BeginUpdate and
            // EndUpdate batch the page changes.
            var selectedPage = wizard.SelectedPage;

            wizard.BeginUpdate();
            // Every branch page and the commit page are removed first, so re-adding them puts them
            // after the two fixed pages in the order listed below.
            wizard.Pages.Remove(wpConfigNewOrModify);
            wizard.Pages.Remove(wpConfigSourceComponent);
            wizard.Pages.Remove(wpSelectSourceConfig);

            wizard.Pages.Remove(wpMetaNewOrModify);
            wizard.Pages.Remove(wpMetaSourceComponent);
            wizard.Pages.Remove(wpSelectMetaSource);

            wizard.Pages.Remove(wpCommit);
            // EditValue 1 stands for the metadata item and 2 for the standard-configuration item,
            // as defined in rgCreateMode's items.
            properties["MetadataMode"] = Equals(1, ((RadioGroup)sender).EditValue);
            if (Equals(1, ((RadioGroup)sender).EditValue))
            {
                // 加入系统管理页面
                wizard.Pages.Add(wpMetaNewOrModify);
                wizard.Pages.Add(wpMetaSourceComponent);
                wizard.Pages.Add(wpSelectMetaSource);
                wizard.Pages.Add(wpCommit);
                wizard.SelectedPage = selectedPage;
            }
            else
            {
                wizard.Pages.Add(wpConfigNewOrModify);
                wizard.Pages.Add(wpConfigSourceComponent);
                wizard.Pages.Add(wpSelectSourceConfig);
                wizard.Pages.Add(wpCommit);
                wizard.SelectedPage = selectedPage;
            }
            wizard.EndUpdate();
        }

        /// <summary>
        /// Choosing new (1) leaves out the page for picking an existing component; choosing modify
        /// (2) puts it back in front of the source page.
        /// </summary>
        private void RgMetaNewOrModifySelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedPage = wizard.SelectedPage;

            wizard.BeginUpdate();
            wizard.Pages.Remove(wpMetaSourceComponent);
            wizard.Pages.Remove(wpSelectMetaSource);
            wizard.Pages.Remove(wpCommit);
            properties["IsNew"] = Equals(1, ((RadioGroup)sender).EditValue);
            if (Equals(1, ((RadioGroup)sender).EditValue))
            {
                wizard.Pages.Add(wpSelectMetaSource);
                wizard.Pages.Add(wpCommit);
                wizard.SelectedPage = selectedPage;
            }
            else
            {
                wizard.Pages.Add(wpMetaSourceComponent);
                wizard.Pages.Add(wpSelectMetaSource);
                wizard.Pages.Add(wpCommit);
                wizard.SelectedPage = selectedPage;
            }
            wizard.EndUpdate();
        }

        /// <summary>
        /// Same rebuild for the configuration branch.
        /// </summary>
        private void RgConfigNewOrModifySelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedPage = wizard.SelectedPage;

            wizard.BeginUpdate();
            wizard.Pages.Remove(wpConfigSourceComponent);
            wizard.Pages.Remove(wpSelectSourceConfig);
            wizard.Pages.Remove(wpCommit);
            properties["IsNew"] = Equals(1, ((RadioGroup)sender).EditValue);
            if (Equals(1, ((RadioGroup)sender).EditValue))
            {
                // Clearing the component sends GetSmartSourceNodes down its null path, so every
                // configuration row is previewed as New.
                properties["SmartSourceComponent"] = null;
                wizard.Pages.Add(wpSelectSourceConfig);
                wizard.Pages.Add(wpCommit);
                wizard.SelectedPage = selectedPage;
            }
            else
            {
                wizard.Pages.Add(wpConfigSourceComponent);
                wizard.Pages.Add(wpSelectSourceConfig);
                wizard.Pages.Add(wpCommit);
                wizard.SelectedPage = selectedPage;
            }
            wizard.EndUpdate();
        }

        /// <summary>
        /// Builds the display name from the helper's local name and FTableName: both give
        /// "name[table]", only one gives that value, and neither gives "SmartSource". Example: a
        /// local name of Orders and a table of T_Order give "Orders[T_Order]".
        /// </summary>
        public string GetSmartSourceName(DataRowView sourceRowView)
        {
            var localName = helper.GetLocalName(sourceRowView);
            if (localName != null && sourceRowView["FTableName"] != DBNull.Value)
            {
                return string.Format("{0}[{1}]", localName, sourceRowView["FTableName"]);
            }
            if (localName != null)
            {
                return string.Format("{0}", localName);
            }
            if (sourceRowView["FTableName"] != DBNull.Value)
            {
                return string.Format("{0}", sourceRowView["FTableName"]);
            }
            return "SmartSource";
        }

        /// <summary>
        /// Fills the commit page. In metadata mode it shows one New or Update line for the chosen
        /// grid row. In configuration mode it records the chosen row for Finish and lists one line
        /// per paired row, followed by a Delete line for each component in removeComponent.
        /// </summary>
        private void SmartSourceComponentCommit(bool isMeta, bool isNew)
        {
            if (isMeta)
            {
                var rowView = (DataRowView)bindingSource.Current;
                LtMessageBox.MessageInfo(GetSmartSourceName(rowView));
                icbeCommitSource.Properties.Items.Clear();
                icbeCommitSource.Properties.Items.Add(new ImageComboBoxItem(GetSmartSourceName(rowView), imageSmall.Images.IndexOf(imageSmall.Images["Table"])));
                icbeCommitSource.SelectedIndex = icbeCommitSource.Properties.Items.Count - 1;

                var text = string.Format(Resources.SelectSourceForm_New, GetSmartSourceName(rowView));
                // Update lines name the component chosen on the component page together with the
                // row's display name.
                if (!isNew)
                {
                    text = string.Format(Resources.SelectSourceForm_Update, properties["SmartSourceComponent"], GetSmartSourceName(rowView));
                }
                ilbcCommitSmartSource.Items.Clear();
                ilbcCommitSmartSource.Items.Add(text, imageSmall.Images.IndexOf(imageSmall.Images["ComponentIcon"]));

                return;
            }
            var sourceRowView = (DataRowView)treeListConfig.Selection[0]["FObject"];
            // Stored so that WizardFinishClick can read FRowID from it.
            Properties["SmartSourceConfig"] = sourceRowView;

            icbeCommitSource.Properties.Items.Clear();
            icbeCommitSource.Properties.Items.Add(new ImageComboBoxItem(GetSmartSourceName(sourceRowView), imageSmall.Images.IndexOf(imageSmall.Images["ParentSmartSource"])));
            icbeCommitSource.SelectedIndex = icbeCommitSource.Properties.Items.Count - 1;

            var treeListNode = treeListConfig.Selection[0];
            var removeComponent = new List<SmartSource>();
            // The selected node must be a root node (OnSourceConfigNext enforces this), so it is
            // paired with the component chosen at the top level.
            var result = GetSmartSourceNodes(treeListNode, (SmartSource)properties["SmartSourceComponent"], ref removeComponent);

            ilbcCommitSmartSource.Items.Clear();
            foreach (var key in result.Keys)
            {
                var text = string.Format(Resources.SelectSourceForm_New, GetSmartSourceName(key));
                if (result[key] != null)
                {
                    text = string.Format(Resources.SelectSourceForm_Update, result[key], GetSmartSourceName(key));
                }
                ilbcCommitSmartSource.Items.Add(text, imageSmall.Images.IndexOf(imageSmall.Images["ComponentIcon"]));
            }

            foreach (var component in removeComponent)
            {
                var text = string.Format(Resources.SelectSourceForm_Delete, component);
                ilbcCommitSmartSource.Items.Add(text, imageSmall.Images.IndexOf(imageSmall.Images["ComponentIcon"]));
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraWizard.WizardControl wizard;
        private DevExpress.XtraWizard.WelcomeWizardPage wpConnectionString;
        private DevExpress.XtraWizard.WizardPage wpMetaNewOrModify;
        private DevExpress.XtraWizard.CompletionWizardPage wpCommit;
        private DevExpress.XtraEditors.MemoEdit txtConnString;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        /// <summary>
        /// Its EditValue 1 means new and 2 means modify.
        /// </summary>
        RadioGroup rgMetaNewOrModify;
        private DevExpress.XtraWizard.WizardPage wpMetaSourceComponent;
        /// <summary>
        /// Images are looked up by the keys added in OnLoad, and their indexes are passed to the
        /// lists and tree nodes.
        /// </summary>
        private DevExpress.Utils.ImageCollection imageSmall;
        private ImageListBoxControl ilbcSmartSources;
        private LabelControl labelControl2;
        private RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraWizard.WizardPage wpCreateMode;
        private LabelControl labelControl4;
        private RadioGroup rgCreateMode;
        /// <summary>
        /// An offline source over T_SmartSource that holds the configuration rows; dsSmartRelation
        /// is its child, related on FChildSourceID = FRowID. Both get their access object in
        /// InitializaSmartSource.
        /// </summary>
        private SmartSource dsSmartSource;
        private Furious.Data.SmartSource dsSmartRelation;
        private SmartColumn smartColumn6;
        private SmartColumn dsColumnFParentLinkColumnID;
        private SmartColumn dsColumnFChildLinkColumnID;
        private DevExpress.XtraWizard.WizardPage wpSelectSourceConfig;
        private DevExpress.XtraWizard.WizardPage wpSelectMetaSource;
        private GridControl gridSourceTable;
        private GridView gvSourceTable;
        private GridColumn colFTableType;
        private GridColumn colFName;
        private GridColumn colFChsName;
        private SmartColumn dsColumnFOwnerID;
        private SmartColumn dsColumnFLinkSourceID;
        private SmartColumn dsColumnFParentSourceID;
        private SmartColumn dsColumnFChsName;
        private SmartColumn dsColumnFChtName;
        private SmartColumn dsColumnFEnName;
        private SmartColumn dsColumnFOrder;
        private SmartColumn dsColumnFTableName;
        private SmartColumn dsColumnFChildSourceID;
        /// <summary>
        /// Its FType, FCaption and FObject columns take the value arrays in CreateSourceNode; only
        /// the caption is visible.
        /// </summary>
        private TreeList treeListConfig;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCaption;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcObject;
        private LabelControl labelControl10;
        private ImageComboBoxEdit icbeCommitSource;
        private GroupControl groupControl4;
        private ImageListBoxControl ilbcCommitSmartSource;
        private LabelControl labelControl9;
        private ImageComboBoxEdit icbeCommitFOwner;
        private ImageListBoxControl ilbcOwner;
        private LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private RadioGroup rgConfigNewOrModify;
        private SmartColumn dsColumnFRowID;
        private WizardPage wpConfigNewOrModify;
        private WizardPage wpConfigSourceComponent;
        /// <summary>
        /// Same column layout as treeListConfig, filled by CreateSourceComponentNode.
        /// </summary>
        private TreeList treeListComponent;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcFType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcFCaption;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcFObject;

        /// <summary>
        /// Disposes the designer's components container, which also owns imageSmall.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectSourceForm));
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.wizard = new DevExpress.XtraWizard.WizardControl();
            this.wpConnectionString = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.txtConnString = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.wpMetaNewOrModify = new DevExpress.XtraWizard.WizardPage();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.rgMetaNewOrModify = new DevExpress.XtraEditors.RadioGroup();
            this.wpCommit = new DevExpress.XtraWizard.CompletionWizardPage();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.icbeCommitSource = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.imageSmall = new DevExpress.Utils.ImageCollection(this.components);
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.ilbcCommitSmartSource = new DevExpress.XtraEditors.ImageListBoxControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.icbeCommitFOwner = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.wpMetaSourceComponent = new DevExpress.XtraWizard.WizardPage();
            this.ilbcSmartSources = new DevExpress.XtraEditors.ImageListBoxControl();
            this.wpCreateMode = new DevExpress.XtraWizard.WizardPage();
            this.ilbcOwner = new DevExpress.XtraEditors.ImageListBoxControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.rgCreateMode = new DevExpress.XtraEditors.RadioGroup();
            this.wpSelectSourceConfig = new DevExpress.XtraWizard.WizardPage();
            this.treeListConfig = new DevExpress.XtraTreeList.TreeList();
            this.tlcType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCaption = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.wpSelectMetaSource = new DevExpress.XtraWizard.WizardPage();
            this.gridSourceTable = new DevExpress.XtraGrid.GridControl();
            this.gvSourceTable = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFTableType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFChsName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.wpConfigNewOrModify = new DevExpress.XtraWizard.WizardPage();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.rgConfigNewOrModify = new DevExpress.XtraEditors.RadioGroup();
            this.wpConfigSourceComponent = new DevExpress.XtraWizard.WizardPage();
            this.treeListComponent = new DevExpress.XtraTreeList.TreeList();
            this.tlcFType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcFCaption = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcFObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.dsSmartSource = new Furious.Data.SmartSource();
            this.dsSmartRelation = new Furious.Data.SmartSource();
            this.smartColumn6 = new Furious.Data.SmartColumn();
            this.dsColumnFChildSourceID = new Furious.Data.SmartColumn();
            this.dsColumnFParentLinkColumnID = new Furious.Data.SmartColumn();
            this.dsColumnFChildLinkColumnID = new Furious.Data.SmartColumn();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsColumnFOwnerID = new Furious.Data.SmartColumn();
            this.dsColumnFLinkSourceID = new Furious.Data.SmartColumn();
            this.dsColumnFParentSourceID = new Furious.Data.SmartColumn();
            this.dsColumnFChsName = new Furious.Data.SmartColumn();
            this.dsColumnFChtName = new Furious.Data.SmartColumn();
            this.dsColumnFEnName = new Furious.Data.SmartColumn();
            this.dsColumnFOrder = new Furious.Data.SmartColumn();
            this.dsColumnFTableName = new Furious.Data.SmartColumn();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizard)).BeginInit();
            this.wizard.SuspendLayout();
            this.wpConnectionString.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtConnString.Properties)).BeginInit();
            this.wpMetaNewOrModify.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgMetaNewOrModify.Properties)).BeginInit();
            this.wpCommit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icbeCommitSource.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ilbcCommitSmartSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icbeCommitFOwner.Properties)).BeginInit();
            this.wpMetaSourceComponent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ilbcSmartSources)).BeginInit();
            this.wpCreateMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ilbcOwner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgCreateMode.Properties)).BeginInit();
            this.wpSelectSourceConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListConfig)).BeginInit();
            this.wpSelectMetaSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSourceTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSourceTable)).BeginInit();
            this.wpConfigNewOrModify.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgConfigNewOrModify.Properties)).BeginInit();
            this.wpConfigSourceComponent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListComponent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSmartSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSmartRelation)).BeginInit();
            this.SuspendLayout();
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.AutoHeight = false;
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("物理数据源", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("逻辑数据源", 2, -1)});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            // 
            // wizard
            // 
            this.wizard.CancelText = "取消(&C)";
            this.wizard.Controls.Add(this.wpConnectionString);
            this.wizard.Controls.Add(this.wpMetaNewOrModify);
            this.wizard.Controls.Add(this.wpCommit);
            this.wizard.Controls.Add(this.wpMetaSourceComponent);
            this.wizard.Controls.Add(this.wpCreateMode);
            this.wizard.Controls.Add(this.wpSelectSourceConfig);
            this.wizard.Controls.Add(this.wpSelectMetaSource);
            this.wizard.Controls.Add(this.wpConfigNewOrModify);
            this.wizard.Controls.Add(this.wpConfigSourceComponent);
            this.wizard.Dock = DockStyle.Fill;
            this.wizard.FinishText = "完成(&F)";
            this.wizard.Location = new System.Drawing.Point(0, 0);
            this.wizard.Name = "wizard";
            this.wizard.NextText = "下一步(&N)";
            this.wizard.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.wpConnectionString,
            this.wpCreateMode,
            this.wpConfigNewOrModify,
            this.wpConfigSourceComponent,
            this.wpSelectSourceConfig,
            this.wpMetaNewOrModify,
            this.wpMetaSourceComponent,
            this.wpSelectMetaSource,
            this.wpCommit});
            this.wizard.PreviousText = "上一步(&B)";
            this.wizard.Size = new System.Drawing.Size(515, 367);
            this.wizard.Text = "从元数据中创建或同步数据源";
            this.wizard.WizardStyle = DevExpress.XtraWizard.WizardStyle.WizardAero;
            this.wizard.PrevClick += new DevExpress.XtraWizard.WizardCommandButtonClickEventHandler(this.WizardPrevClick);
            this.wizard.NextClick += new DevExpress.XtraWizard.WizardCommandButtonClickEventHandler(this.WizardNextClick);
            this.wizard.FinishClick += new System.ComponentModel.CancelEventHandler(this.WizardFinishClick);
            // 
            // wpConnectionString
            // 
            this.wpConnectionString.Controls.Add(this.txtConnString);
            this.wpConnectionString.Controls.Add(this.labelControl1);
            this.wpConnectionString.Name = "wpConnectionString";
            this.wpConnectionString.Size = new System.Drawing.Size(455, 205);
            this.wpConnectionString.Text = "数据库连接设置";
            // 
            // txtConnString
            // 
            this.txtConnString.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right));
            this.txtConnString.Location = new System.Drawing.Point(16, 42);
            this.txtConnString.Name = "txtConnString";
            this.txtConnString.Size = new System.Drawing.Size(426, 146);
            this.txtConnString.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(16, 17);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(96, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "数据库连接字符串";
            // 
            // wpMetaNewOrModify
            // 
            this.wpMetaNewOrModify.Controls.Add(this.labelControl2);
            this.wpMetaNewOrModify.Controls.Add(this.rgMetaNewOrModify);
            this.wpMetaNewOrModify.Name = "wpMetaNewOrModify";
            this.wpMetaNewOrModify.Size = new System.Drawing.Size(455, 205);
            this.wpMetaNewOrModify.Text = "选择 SmartSource 组件";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(19, 9);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(218, 14);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "创建新的 SmartSource组件，或是修改？";
            // 
            // rgMetaNewOrModify
            // 
            this.rgMetaNewOrModify.EditValue = 1;
            this.rgMetaNewOrModify.Location = new System.Drawing.Point(62, 29);
            this.rgMetaNewOrModify.Name = "rgMetaNewOrModify";
            this.rgMetaNewOrModify.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgMetaNewOrModify.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "创建新的 SmartSource组件"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "编辑现有的 SmartSource组件")});
            this.rgMetaNewOrModify.Size = new System.Drawing.Size(286, 57);
            this.rgMetaNewOrModify.TabIndex = 1;
            this.rgMetaNewOrModify.SelectedIndexChanged += new System.EventHandler(this.RgMetaNewOrModifySelectedIndexChanged);
            // 
            // wpCommit
            // 
            this.wpCommit.Controls.Add(this.labelControl10);
            this.wpCommit.Controls.Add(this.icbeCommitSource);
            this.wpCommit.Controls.Add(this.groupControl4);
            this.wpCommit.Controls.Add(this.labelControl9);
            this.wpCommit.Controls.Add(this.icbeCommitFOwner);
            this.wpCommit.Name = "wpCommit";
            this.wpCommit.Size = new System.Drawing.Size(455, 205);
            this.wpCommit.Text = "选择需要进行同步的数据源";
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(19, 33);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(48, 14);
            this.labelControl10.TabIndex = 27;
            this.labelControl10.Text = "数 据  源";
            // 
            // icbeCommitSource
            // 
            this.icbeCommitSource.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.icbeCommitSource.Location = new System.Drawing.Point(78, 30);
            this.icbeCommitSource.Name = "icbeCommitSource";
            this.icbeCommitSource.Properties.LargeImages = this.imageSmall;
            this.icbeCommitSource.Properties.ReadOnly = true;
            this.icbeCommitSource.Properties.SmallImages = this.imageSmall;
            this.icbeCommitSource.Size = new System.Drawing.Size(360, 21);
            this.icbeCommitSource.TabIndex = 26;
            // 
            // imageSmall
            // 
            this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            // 
            // groupControl4
            // 
            this.groupControl4.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.groupControl4.Controls.Add(this.ilbcCommitSmartSource);
            this.groupControl4.Location = new System.Drawing.Point(19, 57);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(419, 145);
            this.groupControl4.TabIndex = 25;
            this.groupControl4.Text = "将会对 SmartSource组件 的操作";
            // 
            // ilbcCommitSmartSource
            // 
            this.ilbcCommitSmartSource.Dock = DockStyle.Fill;
            this.ilbcCommitSmartSource.ImageList = this.imageSmall;
            this.ilbcCommitSmartSource.Location = new System.Drawing.Point(2, 23);
            this.ilbcCommitSmartSource.Name = "ilbcCommitSmartSource";
            this.ilbcCommitSmartSource.Size = new System.Drawing.Size(415, 120);
            this.ilbcCommitSmartSource.TabIndex = 1;
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(19, 6);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(48, 14);
            this.labelControl9.TabIndex = 23;
            this.labelControl9.Text = "所属级别";
            // 
            // icbeCommitFOwner
            // 
            this.icbeCommitFOwner.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.icbeCommitFOwner.Location = new System.Drawing.Point(78, 3);
            this.icbeCommitFOwner.Name = "icbeCommitFOwner";
            this.icbeCommitFOwner.Properties.LargeImages = this.imageSmall;
            this.icbeCommitFOwner.Properties.ReadOnly = true;
            this.icbeCommitFOwner.Properties.SmallImages = this.imageSmall;
            this.icbeCommitFOwner.Size = new System.Drawing.Size(360, 21);
            this.icbeCommitFOwner.TabIndex = 21;
            // 
            // wpMetaSourceComponent
            // 
            this.wpMetaSourceComponent.Controls.Add(this.ilbcSmartSources);
            this.wpMetaSourceComponent.Name = "wpMetaSourceComponent";
            this.wpMetaSourceComponent.Size = new System.Drawing.Size(455, 205);
            this.wpMetaSourceComponent.Text = "选择需要编辑的 SmartSource 组件";
            // 
            // ilbcSmartSources
            // 
            this.ilbcSmartSources.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.ilbcSmartSources.ImageList = this.imageSmall;
            this.ilbcSmartSources.Location = new System.Drawing.Point(9, 7);
            this.ilbcSmartSources.Name = "ilbcSmartSources";
            this.ilbcSmartSources.Size = new System.Drawing.Size(438, 191);
            this.ilbcSmartSources.TabIndex = 0;
            // 
            // wpCreateMode
            // 
            this.wpCreateMode.Controls.Add(this.ilbcOwner);
            this.wpCreateMode.Controls.Add(this.labelControl3);
            this.wpCreateMode.Controls.Add(this.labelControl4);
            this.wpCreateMode.Controls.Add(this.rgCreateMode);
            this.wpCreateMode.Name = "wpCreateMode";
            this.wpCreateMode.Size = new System.Drawing.Size(455, 205);
            this.wpCreateMode.Text = "选择 SmartSource 创建模式";
            // 
            // ilbcOwner
            // 
            this.ilbcOwner.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.ilbcOwner.ImageList = this.imageSmall;
            this.ilbcOwner.Location = new System.Drawing.Point(62, 112);
            this.ilbcOwner.Name = "ilbcOwner";
            this.ilbcOwner.Size = new System.Drawing.Size(377, 86);
            this.ilbcOwner.TabIndex = 6;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(19, 92);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(162, 14);
            this.labelControl3.TabIndex = 5;
            this.labelControl3.Text = "设置 SmartSource 的所属级别";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(19, 9);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(204, 14);
            this.labelControl4.TabIndex = 4;
            this.labelControl4.Text = "需要选择哪种 SmartSource 创建模式?";
            // 
            // rgCreateMode
            // 
            this.rgCreateMode.EditValue = 1;
            this.rgCreateMode.Location = new System.Drawing.Point(62, 29);
            this.rgCreateMode.Name = "rgCreateMode";
            this.rgCreateMode.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgCreateMode.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "从元数据创建 SmartSource"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "从标准配置创建 SmartSource")});
            this.rgCreateMode.Size = new System.Drawing.Size(286, 57);
            this.rgCreateMode.TabIndex = 3;
            this.rgCreateMode.SelectedIndexChanged += new System.EventHandler(this.RgCreateModeSelectedIndexChanged);
            // 
            // wpSelectSourceConfig
            // 
            this.wpSelectSourceConfig.Controls.Add(this.treeListConfig);
            this.wpSelectSourceConfig.Name = "wpSelectSourceConfig";
            this.wpSelectSourceConfig.Size = new System.Drawing.Size(455, 205);
            this.wpSelectSourceConfig.Text = "请选择 SmartSource 配置";
            // 
            // treeListConfig
            // 
            this.treeListConfig.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.treeListConfig.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcType,
            this.tlcCaption,
            this.tlcObject});
            this.treeListConfig.ColumnsImageList = this.imageSmall;
            this.treeListConfig.Location = new System.Drawing.Point(9, 7);
            this.treeListConfig.Name = "treeListConfig";
            this.treeListConfig.OptionsBehavior.Editable = false;
            this.treeListConfig.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeListConfig.OptionsView.ShowColumns = false;
            this.treeListConfig.OptionsView.ShowHorzLines = false;
            this.treeListConfig.OptionsView.ShowIndentAsRowStyle = true;
            this.treeListConfig.OptionsView.ShowIndicator = false;
            this.treeListConfig.OptionsView.ShowVertLines = false;
            this.treeListConfig.SelectImageList = this.imageSmall;
            this.treeListConfig.Size = new System.Drawing.Size(438, 191);
            this.treeListConfig.TabIndex = 1;
            this.treeListConfig.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            // 
            // tlcType
            // 
            this.tlcType.FieldName = "FType";
            this.tlcType.MinWidth = 10;
            this.tlcType.Name = "tlcType";
            // 
            // tlcCaption
            // 
            this.tlcCaption.FieldName = "FCaption";
            this.tlcCaption.MinWidth = 35;
            this.tlcCaption.Name = "tlcCaption";
            this.tlcCaption.Visible = true;
            this.tlcCaption.VisibleIndex = 0;
            this.tlcCaption.Width = 700;
            // 
            // tlcObject
            // 
            this.tlcObject.FieldName = "FObject";
            this.tlcObject.Name = "tlcObject";
            // 
            // wpSelectMetaSource
            // 
            this.wpSelectMetaSource.Controls.Add(this.gridSourceTable);
            this.wpSelectMetaSource.Name = "wpSelectMetaSource";
            this.wpSelectMetaSource.Size = new System.Drawing.Size(455, 205);
            this.wpSelectMetaSource.Text = "选择需要进行同步的数据源";
            // 
            // gridSourceTable
            // 
            this.gridSourceTable.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.gridSourceTable.Location = new System.Drawing.Point(8, 9);
            this.gridSourceTable.MainView = this.gvSourceTable;
            this.gridSourceTable.Name = "gridSourceTable";
            this.gridSourceTable.Size = new System.Drawing.Size(439, 188);
            this.gridSourceTable.TabIndex = 6;
            this.gridSourceTable.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSourceTable});
            // 
            // gvSourceTable
            // 
            this.gvSourceTable.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFTableType,
            this.colFName,
            this.colFChsName});
            this.gvSourceTable.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvSourceTable.GridControl = this.gridSourceTable;
            this.gvSourceTable.Name = "gvSourceTable";
            this.gvSourceTable.OptionsBehavior.Editable = false;
            this.gvSourceTable.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvSourceTable.OptionsView.ShowAutoFilterRow = true;
            this.gvSourceTable.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gvSourceTable.OptionsView.ShowGroupPanel = false;
            // 
            // colFTableType
            // 
            this.colFTableType.Caption = "数据源类型";
            this.colFTableType.ColumnEdit = this.repositoryItemImageComboBox1;
            this.colFTableType.FieldName = "FTableType";
            this.colFTableType.Name = "colFTableType";
            this.colFTableType.Visible = true;
            this.colFTableType.VisibleIndex = 0;
            this.colFTableType.Width = 114;
            // 
            // colFName
            // 
            this.colFName.Caption = "数据源名称";
            this.colFName.FieldName = "FTableName";
            this.colFName.Name = "colFName";
            this.colFName.Visible = true;
            this.colFName.VisibleIndex = 1;
            this.colFName.Width = 160;
            // 
            // colFChsName
            // 
            this.colFChsName.Caption = "数据源别名";
            this.colFChsName.FieldName = "FChsName";
            this.colFChsName.Name = "colFChsName";
            this.colFChsName.Visible = true;
            this.colFChsName.VisibleIndex = 2;
            this.colFChsName.Width = 163;
            // 
            // wpConfigNewOrModify
            // 
            this.wpConfigNewOrModify.Controls.Add(this.labelControl5);
            this.wpConfigNewOrModify.Controls.Add(this.rgConfigNewOrModify);
            this.wpConfigNewOrModify.Name = "wpConfigNewOrModify";
            this.wpConfigNewOrModify.Size = new System.Drawing.Size(455, 205);
            this.wpConfigNewOrModify.Text = "选择 SmartSource 组件";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(19, 9);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(218, 14);
            this.labelControl5.TabIndex = 4;
            this.labelControl5.Text = "创建新的 SmartSource组件，或是修改？";
            // 
            // rgConfigNewOrModify
            // 
            this.rgConfigNewOrModify.EditValue = 1;
            this.rgConfigNewOrModify.Location = new System.Drawing.Point(62, 29);
            this.rgConfigNewOrModify.Name = "rgConfigNewOrModify";
            this.rgConfigNewOrModify.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgConfigNewOrModify.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "创建新的 SmartSource组件"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "编辑现有的 SmartSource组件")});
            this.rgConfigNewOrModify.Size = new System.Drawing.Size(286, 57);
            this.rgConfigNewOrModify.TabIndex = 3;
            this.rgConfigNewOrModify.SelectedIndexChanged += new System.EventHandler(this.RgConfigNewOrModifySelectedIndexChanged);
            // 
            // wpConfigSourceComponent
            // 
            this.wpConfigSourceComponent.Controls.Add(this.treeListComponent);
            this.wpConfigSourceComponent.Name = "wpConfigSourceComponent";
            this.wpConfigSourceComponent.Size = new System.Drawing.Size(455, 205);
            this.wpConfigSourceComponent.Text = "选择需要编辑的 SmartSource 组件";
            // 
            // treeListComponent
            // 
            this.treeListComponent.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.treeListComponent.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcFType,
            this.tlcFCaption,
            this.tlcFObject});
            this.treeListComponent.ColumnsImageList = this.imageSmall;
            this.treeListComponent.Location = new System.Drawing.Point(8, 7);
            this.treeListComponent.Name = "treeListComponent";
            this.treeListComponent.OptionsBehavior.Editable = false;
            this.treeListComponent.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeListComponent.OptionsView.ShowColumns = false;
            this.treeListComponent.OptionsView.ShowHorzLines = false;
            this.treeListComponent.OptionsView.ShowIndentAsRowStyle = true;
            this.treeListComponent.OptionsView.ShowIndicator = false;
            this.treeListComponent.OptionsView.ShowVertLines = false;
            this.treeListComponent.SelectImageList = this.imageSmall;
            this.treeListComponent.Size = new System.Drawing.Size(438, 191);
            this.treeListComponent.TabIndex = 2;
            this.treeListComponent.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            // 
            // tlcFType
            // 
            this.tlcFType.FieldName = "FType";
            this.tlcFType.Name = "tlcFType";
            this.tlcFType.Width = 92;
            // 
            // tlcFCaption
            // 
            this.tlcFCaption.FieldName = "FCaption";
            this.tlcFCaption.Name = "tlcFCaption";
            this.tlcFCaption.Visible = true;
            this.tlcFCaption.VisibleIndex = 0;
            // 
            // tlcFObject
            // 
            this.tlcFObject.FieldName = "FObject";
            this.tlcFObject.Name = "tlcFObject";
            // 
            // dsSmartSource
            // 
            this.dsSmartSource.Childs.Add(this.dsSmartRelation);
            this.dsSmartSource.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFOwnerID,
            this.dsColumnFLinkSourceID,
            this.dsColumnFParentSourceID,
            this.dsColumnFChsName,
            this.dsColumnFChtName,
            this.dsColumnFEnName,
            this.dsColumnFOrder,
            this.dsColumnFTableName});
            this.dsSmartSource.IsOffline = true;
            this.dsSmartSource.Key = "dsSmartSource";
            this.dsSmartSource.LimitLoadRecords = ((long)(20000));
            this.dsSmartSource.OwnerControl = this;
            this.dsSmartSource.ParentSource = null;
            this.dsSmartSource.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsSmartSource.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsSmartSource.SourceScript"), null, "FOrder");
            this.dsSmartSource.TableCaption = "T_SmartSource";
            this.dsSmartSource.TableName = "T_SmartSource";
            // 
            // dsSmartRelation
            // 
            this.dsSmartRelation.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn6,
            this.dsColumnFChildSourceID,
            this.dsColumnFParentLinkColumnID,
            this.dsColumnFChildLinkColumnID});
            this.dsSmartRelation.IsOffline = true;
            this.dsSmartRelation.Key = "dsSmartRelation";
            this.dsSmartRelation.LimitLoadRecords = ((long)(200000));
            this.dsSmartRelation.OwnerControl = this;
            this.dsSmartRelation.ParentSource = this.dsSmartSource;
            this.dsSmartRelation.PrimaryColumns.Add(this.smartColumn6);
            this.dsSmartRelation.Relation.CurrentColumns.Add(this.dsColumnFChildSourceID);
            this.dsSmartRelation.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsSmartRelation.SourceScript = new Furious.Data.SqlScript("SELECT \r\n      FRowID,\r\n      FChildSourceID,\r\n      FParentLinkColumnID,\r\n      FChildLinkColumnID\r\n  FROM T_SmartSource_Relation", null, null);
            this.dsSmartRelation.TableCaption = "T_SmartSource_Relation";
            this.dsSmartRelation.TableName = "T_SmartSource_Relation";
            // 
            // smartColumn6
            // 
            this.smartColumn6.FieldAlias = null;
            this.smartColumn6.FieldName = "FRowID";
            this.smartColumn6.FullName = "FRowID";
            // 
            // dsColumnFChildSourceID
            // 
            this.dsColumnFChildSourceID.FieldAlias = null;
            this.dsColumnFChildSourceID.FieldName = "FChildSourceID";
            this.dsColumnFChildSourceID.FullName = "FChildSourceID";
            // 
            // dsColumnFParentLinkColumnID
            // 
            this.dsColumnFParentLinkColumnID.FieldAlias = null;
            this.dsColumnFParentLinkColumnID.FieldName = "FParentLinkColumnID";
            this.dsColumnFParentLinkColumnID.FullName = "FParentLinkColumnID";
            // 
            // dsColumnFChildLinkColumnID
            // 
            this.dsColumnFChildLinkColumnID.FieldAlias = null;
            this.dsColumnFChildLinkColumnID.FieldName = "FChildLinkColumnID";
            this.dsColumnFChildLinkColumnID.FullName = "FChildLinkColumnID";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = "FRowID";
            this.dsColumnFRowID.FieldName = "FRowID";
            // 
            // dsColumnFOwnerID
            // 
            this.dsColumnFOwnerID.FieldAlias = null;
            this.dsColumnFOwnerID.FieldName = "FOwnerID";
            this.dsColumnFOwnerID.FullName = "T_SmartSource.FOwnerID";
            // 
            // dsColumnFLinkSourceID
            // 
            this.dsColumnFLinkSourceID.FieldAlias = null;
            this.dsColumnFLinkSourceID.FieldName = "FLinkSourceID";
            this.dsColumnFLinkSourceID.FullName = "T_SmartSource.FLinkSourceID";
            // 
            // dsColumnFParentSourceID
            // 
            this.dsColumnFParentSourceID.FieldAlias = null;
            this.dsColumnFParentSourceID.FieldName = "FParentSourceID";
            this.dsColumnFParentSourceID.FullName = "T_SmartSource.FParentSourceID";
            // 
            // dsColumnFChsName
            // 
            this.dsColumnFChsName.FieldAlias = null;
            this.dsColumnFChsName.FieldName = "FChsName";
            this.dsColumnFChsName.FullName = "T_SmartSource.FChsName";
            // 
            // dsColumnFChtName
            // 
            this.dsColumnFChtName.FieldAlias = null;
            this.dsColumnFChtName.FieldName = "FChtName";
            this.dsColumnFChtName.FullName = "T_SmartSource.FChtName";
            // 
            // dsColumnFEnName
            // 
            this.dsColumnFEnName.FieldAlias = null;
            this.dsColumnFEnName.FieldName = "FEnName";
            this.dsColumnFEnName.FullName = "T_SmartSource.FEnName";
            // 
            // dsColumnFOrder
            // 
            this.dsColumnFOrder.FieldAlias = null;
            this.dsColumnFOrder.FieldName = "FOrder";
            this.dsColumnFOrder.FullName = "T_SmartSource.FOrder";
            // 
            // dsColumnFTableName
            // 
            this.dsColumnFTableName.FieldAlias = null;
            this.dsColumnFTableName.FieldName = "FTableName";
            this.dsColumnFTableName.FullName = "V_MetadataTable.FTableName";
            // 
            // SelectSourceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(515, 367);
            this.Controls.Add(this.wizard);
            this.Name = "SelectSourceForm";
            this.Text = "SmartSourceManager 组件设计器";
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizard)).EndInit();
            this.wizard.ResumeLayout(false);
            this.wpConnectionString.ResumeLayout(false);
            this.wpConnectionString.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtConnString.Properties)).EndInit();
            this.wpMetaNewOrModify.ResumeLayout(false);
            this.wpMetaNewOrModify.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgMetaNewOrModify.Properties)).EndInit();
            this.wpCommit.ResumeLayout(false);
            this.wpCommit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icbeCommitSource.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ilbcCommitSmartSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icbeCommitFOwner.Properties)).EndInit();
            this.wpMetaSourceComponent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ilbcSmartSources)).EndInit();
            this.wpCreateMode.ResumeLayout(false);
            this.wpCreateMode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ilbcOwner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgCreateMode.Properties)).EndInit();
            this.wpSelectSourceConfig.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListConfig)).EndInit();
            this.wpSelectMetaSource.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSourceTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSourceTable)).EndInit();
            this.wpConfigNewOrModify.ResumeLayout(false);
            this.wpConfigNewOrModify.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgConfigNewOrModify.Properties)).EndInit();
            this.wpConfigSourceComponent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListComponent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSmartSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSmartRelation)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
