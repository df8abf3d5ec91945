using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using Furious.Common;
using NUnit.Framework;
using Selvirio.Business;

namespace Selvirio.UI.Tests
{
    /// <summary>
    /// The 030/031 document screens (part B) as a user runs them: barcode sources defined and mapped in their
    /// editor, barcode documents opened through their load adapter, appended and saved, and the print preview
    /// filling a common template from a function's mapping.
    /// </summary>
    [TestFixture, NonParallelizable, Apartment(System.Threading.ApartmentState.STA)]
    public class DocumentScreensTests
    {
        private DocumentScreensHost host;

        [SetUp]
        public void Start()
        {
            host = new DocumentScreensHost();
        }

        [TearDown]
        public void Stop()
        {
            host.Dispose();
        }

        private BarcodeSourceForm OpenBarcodeSource(FunctionalInfo functional)
        {
            // As the barcode load adapter's editor action does: the current functional record rides on the action.
            var action = new ActionInfo();
            action.Properties["CurrentRecord"] = functional.Properties;
            var form = new BarcodeSourceForm(functional.Id, action);
            form.Show();
            System.Windows.Forms.Application.DoEvents();
            return form;
        }

        private static T Focus<T>(BarcodeSourceForm form, params int[] path) where T : FrameBase
        {
            var tree = DocumentScreensHost.Field<TreeList>(form, "treeList");
            var node = tree.Nodes[0];
            foreach (int index in path) node = node.Nodes[index];
            tree.FocusedNode = node;
            System.Windows.Forms.Application.DoEvents();
            return DocumentScreensHost.Field<T>(form, "currentFrame");
        }

        [Test]
        public void BarcodeSourceIsDefinedAndMapped()
        {
            FunctionalInfo functional = host.Functional("Func_Label", "");
            Guid items = host.MetadataTable("t_Item", "FNumber", "FName").Key;
            Guid labels = host.MetadataTable("T_Label", "FNumber", "FName", "FBarcode").Key;

            BarcodeSourceForm form = OpenBarcodeSource(functional);
            var info = Focus<BarcodeBaseInfoFrame>(form);
            DocumentScreensHost.Field<ImageComboBoxEdit>(info, "cbbQuerySource").EditValue = items;
            DocumentScreensHost.Field<ImageComboBoxEdit>(info, "cbbStoreSource").EditValue = labels;
            DocumentScreensHost.Call(form, "OnSave", null, null);

            DataTable source = host.Rows("Select * From T_BarcodeSource");
            Assert.AreEqual(1, source.Rows.Count);
            Assert.AreEqual(items, source.Rows[0]["FQuerySourceID"]);
            Assert.AreEqual(labels, source.Rows[0]["FStoreSourceID"]);
            Assert.AreEqual(2, host.Rows("Select * From T_BarcodeSource_QueryColumn").Rows.Count);
            Assert.AreEqual(3, host.Rows("Select * From T_BarcodeSource_StoreColumn").Rows.Count);

            // The store setting maps query columns to store columns of the same alias.
            var mapping = Focus<BarcodeSourceStoreMappingFrame>(form, 1);
            DocumentScreensHost.Field<SimpleButton>(mapping, "t1_btnSmartAddMapping").PerformClick();
            DocumentScreensHost.Call(form, "OnSave", null, null);
            form.Close();

            DataTable mapped = host.Rows(@"Select q.FAlias As FQuery, s.FAlias As FStore From T_BarcodeSource_CopyMapping m
                Inner Join T_BarcodeSource_QueryColumn q On q.FRowID = m.FQueryColumnID
                Inner Join T_BarcodeSource_StoreColumn s On s.FRowID = m.FStoreColumnID Order By q.FAlias");
            Assert.AreEqual(2, mapped.Rows.Count);
            Assert.AreEqual("FName", mapped.Rows[0]["FQuery"]);
            Assert.AreEqual("FName", mapped.Rows[0]["FStore"]);
            Assert.IsEmpty(host.Messages);
        }

        [Test]
        public void BarcodeSourceRefusesOneTableForQueryAndStore()
        {
            FunctionalInfo functional = host.Functional("Func_Label", "");
            Guid items = host.MetadataTable("t_Item", "FNumber", "FName").Key;

            BarcodeSourceForm form = OpenBarcodeSource(functional);
            var info = Focus<BarcodeBaseInfoFrame>(form);
            DocumentScreensHost.Field<ImageComboBoxEdit>(info, "cbbQuerySource").EditValue = items;
            DocumentScreensHost.Field<ImageComboBoxEdit>(info, "cbbStoreSource").EditValue = items;
            DocumentScreensHost.Call(form, "OnSave", null, null);

            Assert.That(host.Messages, Has.Some.Contains(Properties.Resources.BarcodeSource_Info_SourceError));
            Assert.AreEqual(Guid.Empty, host.Rows("Select * From T_BarcodeSource").Rows[0]["FStoreSourceID"]);
        }

        /// <summary>
        /// A function printing labels from items: query t_Item (FNumber searched and shown, FName shown), store
        /// T_Label (both shown and appended), FNumber and FName copied.
        /// </summary>
        private FunctionalInfo SeedLabelDocument(string fullTypeName)
        {
            host.Db.ExecuteNonQuery("Create Table t_Item (FNumber nvarchar(50), FName nvarchar(100))");
            host.Db.ExecuteNonQuery("Create Table T_Label (FRowID GUID Not Null Primary Key, FNumber nvarchar(50), FName nvarchar(100))");
            host.Db.ExecuteNonQuery("Insert Into t_Item Values ('1.01', 'Bolt'); Insert Into t_Item Values ('1.02', 'Nut')");
            FunctionalInfo functional = host.Functional("Func_Label", fullTypeName);
            KeyValuePair<Guid, Guid[]> items = host.MetadataTable("t_Item", "FNumber", "FName");
            KeyValuePair<Guid, Guid[]> labels = host.MetadataTable("T_Label", "FNumber", "FName", "FRowID");
            Guid source = Guid.NewGuid();
            host.Insert("T_BarcodeSource", new IgnoreCaseHashtable { { "FRowID", source }, { "FFunctionalID", functional.Id },
                { "FQuerySourceID", items.Key }, { "FStoreSourceID", labels.Key }, { "FReportType", 0 }, { "FCanAppendBarcodes", true } });
            string[] aliases = { "FNumber", "FName" };
            for (int i = 0; i < aliases.Length; i++)
            {
                Guid query = Guid.NewGuid(), store = Guid.NewGuid();
                host.Insert("T_BarcodeSource_QueryColumn", new IgnoreCaseHashtable { { "FRowID", query }, { "FBarcodeSourceID", source },
                    { "FLinkColumnID", items.Value[i] }, { "FChsName", aliases[i] }, { "FAlias", aliases[i] }, { "FIsQueryColumn", i == 0 },
                    { "FQueryOrder", i }, { "FIsDisplayColumn", true }, { "FDisplayOrder", i } });
                host.Insert("T_BarcodeSource_StoreColumn", new IgnoreCaseHashtable { { "FRowID", store }, { "FBarcodeSourceID", source },
                    { "FPropertyGroupID", Guid.Empty }, { "FLinkColumnID", labels.Value[i] }, { "FChsName", aliases[i] }, { "FAlias", aliases[i] },
                    { "FIsReadonly", false }, { "FIsQueryColumn", i == 0 }, { "FQueryOrder", i }, { "FIsDisplayColumn", true }, { "FDisplayOrder", i },
                    { "FIsReportColumn", true }, { "FReportOrder", i }, { "FIsPropertyColumn", false }, { "FPropertyOrder", i },
                    { "FIsStoreColumn", true }, { "FStoreOrder", i } });
                host.Insert("T_BarcodeSource_CopyMapping", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FBarcodeSourceID", source },
                    { "FQueryColumnID", query }, { "FStoreColumnID", store } });
            }
            // The store's key, neither shown nor copied.
            host.Insert("T_BarcodeSource_StoreColumn", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FBarcodeSourceID", source },
                { "FPropertyGroupID", Guid.Empty }, { "FLinkColumnID", labels.Value[2] }, { "FChsName", "FRowID" }, { "FAlias", "FRowID" },
                { "FIsReadonly", true }, { "FIsQueryColumn", false }, { "FQueryOrder", 0 }, { "FIsDisplayColumn", false }, { "FDisplayOrder", 0 },
                { "FIsReportColumn", false }, { "FReportOrder", 0 }, { "FIsPropertyColumn", false }, { "FPropertyOrder", 0 },
                { "FIsStoreColumn", false }, { "FStoreOrder", 0 } });
            return functional;
        }

        /// <summary>Opens a function as the desktop shell's menu does: its load adapter builds the screen, the shell registers it.</summary>
        private IFunctional OpenThroughAdapter(ILoadAdapter adapter, FunctionalInfo functional)
        {
            IFunctional screen = adapter.LoadFunctional(functional);
            host.Host.Register(screen);
            host.Host.Active(functional.Id);
            System.Windows.Forms.Application.DoEvents();
            return screen;
        }

        [Test]
        public void BarcodeDocumentAppendsQueriedItemsAsLabels()
        {
            FunctionalInfo functional = SeedLabelDocument("");
            var form = (DynamicBarcodeForm)OpenThroughAdapter(new BarcodeBuilderLoadAdapter(), functional);

            DocumentScreensHost.Run(form, "Append");
            var querySearch = DocumentScreensHost.Field<Selvirio.UI.AdvancedQuery.SearchPanel>(form, "querySearchPanel");
            DocumentScreensHost.Call(querySearch, "SearchNow");
            Assert.AreEqual(2, form.QuerySource.CurrentView.Count);

            form.SourceQueryView.SelectAll();
            DocumentScreensHost.Run(form, "AppendBarcode");
            Assert.AreEqual(2, ((DataView)form.StoreAppendView.GridControl.DataSource).Count);
            DocumentScreensHost.Run(form, "Save");

            DataTable labels = host.Rows("Select FNumber, FName From T_Label Order By FNumber");
            Assert.AreEqual(2, labels.Rows.Count);
            Assert.AreEqual("Bolt", labels.Rows[0]["FName"]);
            Assert.AreEqual(0, ((DataView)form.StoreAppendView.GridControl.DataSource).Count);
            Assert.IsEmpty(host.Messages);
        }

        [Test]
        public void BarcodeAdapterRefusesAFormOutsideTheBarcodeDocuments()
        {
            FunctionalInfo functional = SeedLabelDocument(typeof(DynamicDocumentForm).AssemblyQualifiedName);
            var error = Assert.Throws<Furious.FuriousException>(() => new BarcodeBuilderLoadAdapter().LoadFunctional(functional));
            StringAssert.Contains("DynamicDocumentForm", error.Message);
        }

        /// <summary>
        /// A dynamic document over a smart source of t_Item (FNumber searched, both shown), whose function prints the
        /// common template schema "Item label" (fields 编号 = FNumber, 品名 = FName) with one template of that schema.
        /// </summary>
        private FunctionalInfo SeedItemDocument()
        {
            host.Db.ExecuteNonQuery("Create Table t_Item (FNumber nvarchar(50), FName nvarchar(100))");
            host.Db.ExecuteNonQuery("Insert Into t_Item Values ('1.01', 'Bolt'); Insert Into t_Item Values ('1.02', 'Nut')");
            FunctionalInfo functional = host.Functional("Func_Items", "");
            KeyValuePair<Guid, Guid[]> items = host.MetadataTable("t_Item", "FNumber", "FName");
            Guid smart = Guid.NewGuid(), dynamic = Guid.NewGuid(), query = Guid.NewGuid();
            host.Insert("T_SmartSource", new IgnoreCaseHashtable { { "FRowID", smart }, { "FOwnerID", host.Erp }, { "FLinkSourceID", items.Key },
                { "FChsName", "物料" }, { "FChtName", "物料" }, { "FEnName", "Item" }, { "FOrder", 1 } });
            host.Insert("T_DynamicSource", new IgnoreCaseHashtable { { "FRowID", dynamic }, { "FFunctionalID", functional.Id }, { "FReportType", 0 } });
            // The builder writes the master's layout row with an empty layout at first.
            host.Insert("T_Dynamic_LayoutControl", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FDynamicID", dynamic },
                { "FSmartSourceID", smart }, { "FLayoutStream", new byte[0] }, { "FBaseEditType", "" } });
            host.Insert("T_Dynamic_Query", new IgnoreCaseHashtable { { "FRowID", query }, { "FDynamicID", dynamic }, { "FSmartSourceID", smart },
                { "FChsName", "物料" }, { "FChtName", "物料" }, { "FEnName", "Item" }, { "FOrder", 0 } });
            string[] aliases = { "FNumber", "FName" };
            for (int i = 0; i < aliases.Length; i++)
            {
                Guid column = Guid.NewGuid();
                host.Insert("T_SmartSource_Column", new IgnoreCaseHashtable { { "FRowID", column }, { "FSourceID", smart }, { "FOwnerID", host.Erp },
                    { "FLinkColumnID", items.Value[i] }, { "FChsName", aliases[i] }, { "FChtName", aliases[i] }, { "FEnName", aliases[i] },
                    { "FIsDisplayColumn", true }, { "FDisplayOrder", i }, { "FIsSearchColumn", true }, { "FSearchOrder", i },
                    { "FIsReadOnly", false }, { "FIsPrimary", i == 0 }, { "FPrimaryOrder", i } });
                host.Insert("T_Dynamic_QueryColumn", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FQueryID", query },
                    { "FSmartColumnID", column }, { "FChsName", aliases[i] }, { "FChtName", aliases[i] }, { "FEnName", aliases[i] },
                    { "FAlias", aliases[i] }, { "FIsDisplayColumn", true }, { "FDisplayOrder", i }, { "FIsSearchColumn", i == 0 }, { "FSearchOrder", i } });
            }

            Guid schema = Guid.NewGuid(), mapping = Guid.NewGuid();
            host.Insert("T_ReportTemplate_Schema", new IgnoreCaseHashtable { { "FRowID", schema }, { "FChsName", "Item label" } });
            host.Insert("T_ReportTemplate_SchemaMapping", new IgnoreCaseHashtable { { "FRowID", mapping }, { "FSchemaID", schema },
                { "FFunctionalID", functional.Id }, { "FIsActive", true } });
            string[] fields = { "编号", "品名" };
            for (int i = 0; i < fields.Length; i++)
            {
                Guid entry = Guid.NewGuid();
                host.Insert("T_ReportTemplate_SchemaEntry", new IgnoreCaseHashtable { { "FRowID", entry }, { "FSchemaID", schema },
                    { "FChsName", fields[i] }, { "FType", 0 }, { "FOrder", i } });
                host.Insert("T_ReportTemplate_SchemaMappingEntry", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FMappingID", mapping },
                    { "FSchemaEntryID", entry }, { "FLinkColumnID", items.Value[i] } });
            }
            host.Insert("T_ReportTemplate", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FOwnerID", schema }, { "FNumber", "L1" },
                { "FName", "Item label" }, { "FBytes", new byte[] { 1, 2, 3 } } });
            return functional;
        }

        [Test]
        public void DynamicDocumentPreviewsItsRowsInTheMappedTemplate()
        {
            FunctionalInfo functional = SeedItemDocument();
            var form = (DynamicDocumentForm)OpenThroughAdapter(new DynamicDefaultLoadAdapter(), functional);
            DocumentScreensHost.Call(form.searchPanel, "SearchNow");
            Assert.AreEqual(2, form.MasterSource.CurrentView.Count);

            form.MasterGridView.SelectAll();
            DocumentScreensHost.Field<CheckEdit>(form, "chkPreview").Checked = true;
            var preview = DocumentScreensHost.Field<PreviewFrame>(form, "previewFrame");
            var templates = DocumentScreensHost.Field<System.Windows.Forms.TreeView>(preview.TemplateFrame, "tvTemplates");
            Assert.AreEqual(1, templates.Nodes[0].Nodes.Count);
            templates.SelectedNode = templates.Nodes[0].Nodes[0];
            DocumentScreensHost.Call(preview, "OnSelectTemplate", null, EventArgs.Empty);

            Assert.IsEmpty(host.Messages);
            DataTable printed = preview.Report.DataSources[0];
            Assert.AreEqual(new[] { "编号", "品名" }, new[] { printed.Columns[0].ColumnName, printed.Columns[1].ColumnName });
            Assert.AreEqual(2, printed.Rows.Count);
            Assert.That(new[] { printed.Rows[0]["品名"], printed.Rows[1]["品名"] }, Is.EquivalentTo(new[] { "Bolt", "Nut" }));
        }

        [Test]
        public void PreviewAsksForAnActiveTemplateMapping()
        {
            FunctionalInfo functional = SeedItemDocument();
            host.Db.ExecuteNonQuery("Update T_ReportTemplate_SchemaMapping Set FIsActive = 0");
            var form = (DynamicDocumentForm)OpenThroughAdapter(new DynamicDefaultLoadAdapter(), functional);

            DocumentScreensHost.Field<CheckEdit>(form, "chkPreview").Checked = true;

            Assert.That(host.Messages, Has.Some.EqualTo(Properties.Resources.BarcodeDocument_UnBindingCommonTemplateFields));
            Assert.IsNull(DocumentScreensHost.Field<PreviewFrame>(form, "previewFrame").TemplateFrame);
        }
    }
}
