/*
 * NUnit UI tests that drive the real document, setting and report screens, each on a fresh
 * DocumentScreensHost. SetUp builds the host and TearDown disposes it, so each test starts with a
 * newly seeded database and an empty message log. Tests seed metadata and configuration rows with
 * SQL and host.Insert, and open a screen either directly or through its load adapter. They set
 * private editors found by reflection, run actions through their handlers, and then assert on
 * saved rows, grid data and host.Messages. SeedLabelDocument, SeedItemDocument and SetUpPrintItem
 * build shared setups. The fixture is NonParallelizable because all hosts share one static
 * container and Furious' Global.
 */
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
        /// <summary>
        /// Replaced before each test and disposed after it. No state is carried from one test to
        /// the next.
        /// </summary>
        private DocumentScreensHost host;

        [SetUp]
        public void Start()
        {
            host = new DocumentScreensHost();
        }

        [TearDown]
        public void Stop()
        {
            // Dispose also deletes the database folder, so rows written by one test never reach
            // another.
            host.Dispose();
        }

        private BarcodeSourceForm OpenBarcodeSource(FunctionalInfo functional)
        {
            // As the barcode load adapter's editor action does: the current functional record rides on the action.
            var action = new ActionInfo();
            // The functional's full record is placed on the action, the way the editor expects to
            // receive it.
            action.Properties["CurrentRecord"] = functional.Properties;
            var form = new BarcodeSourceForm(functional.Id, action);
            form.Show();
            // Lets the form's load code run and build its tree before the test focuses nodes.
            System.Windows.Forms.Application.DoEvents();
            return form;
        }

        private static T Focus<T>(BarcodeSourceForm form, params int[] path) where T : FrameBase
        {
            // Starts at the first root node and follows child indexes. An empty path focuses the
            // root itself; Focus(form, 1) focuses the root's second child.
            var tree = DocumentScreensHost.Field<TreeList>(form, "treeList");
            var node = tree.Nodes[0];
            foreach (int index in path) node = node.Nodes[index];
            tree.FocusedNode = node;
            System.Windows.Forms.Application.DoEvents();
            // Returns the frame the form shows for the focused node, read from its currentFrame
            // field. If the node shows another frame type, the cast throws.
            return DocumentScreensHost.Field<T>(form, "currentFrame");
        }

        [Test]
        public void BarcodeSourceIsDefinedAndMapped()
        {
            // An empty type name is enough here, because the source editor is opened directly and
            // not through an adapter.
            FunctionalInfo functional = host.Functional("Func_Label", "");
            Guid items = host.MetadataTable("t_Item", "FNumber", "FName").Key;
            // Three columns for the store table, of which only FNumber and FName share an alias
            // with the query table's columns.
            Guid labels = host.MetadataTable("T_Label", "FNumber", "FName", "FBarcode").Key;

            BarcodeSourceForm form = OpenBarcodeSource(functional);
            var info = Focus<BarcodeBaseInfoFrame>(form);
            DocumentScreensHost.Field<ImageComboBoxEdit>(info, "cbbQuerySource").EditValue = items;
            DocumentScreensHost.Field<ImageComboBoxEdit>(info, "cbbStoreSource").EditValue = labels;
            // OnSave is called by reflection with null sender and arguments, the way a toolbar
            // click would call it.
            DocumentScreensHost.Call(form, "OnSave", null, null);

            DataTable source = host.Rows("Select * From T_BarcodeSource");
            // One save writes one source row, plus one query column per column of the query table
            // (2) and one store column per column of the store table (3).
            Assert.AreEqual(1, source.Rows.Count);
            Assert.AreEqual(items, source.Rows[0]["FQuerySourceID"]);
            Assert.AreEqual(labels, source.Rows[0]["FStoreSourceID"]);
            Assert.AreEqual(2, host.Rows("Select * From T_BarcodeSource_QueryColumn").Rows.Count);
            Assert.AreEqual(3, host.Rows("Select * From T_BarcodeSource_StoreColumn").Rows.Count);

            // The store setting maps query columns to store columns of the same alias.
            var mapping = Focus<BarcodeSourceStoreMappingFrame>(form, 1);
            // With the shared aliases FNumber and FName, this gives two mappings; FBarcode has no
            // partner.
            DocumentScreensHost.Field<SimpleButton>(mapping, "t1_btnSmartAddMapping").PerformClick();
            DocumentScreensHost.Call(form, "OnSave", null, null);
            form.Close();

            DataTable mapped = host.Rows(@"Select q.FAlias As FQuery, s.FAlias As FStore From T_BarcodeSource_CopyMapping m
                Inner Join T_BarcodeSource_QueryColumn q On q.FRowID = m.FQueryColumnID
                Inner Join T_BarcodeSource_StoreColumn s On s.FRowID = m.FStoreColumnID Order By q.FAlias");
            // Ordered by alias, FName sorts before FNumber, so the first row is FName mapped to
            // FName.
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
            // The same table is chosen as both query and store source.
            DocumentScreensHost.Field<ImageComboBoxEdit>(info, "cbbStoreSource").EditValue = items;
            DocumentScreensHost.Call(form, "OnSave", null, null);

            // Messages are matched by containment, since the recorded text may hold more than the
            // resource string.
            Assert.That(host.Messages, Has.Some.Contains(Properties.Resources.BarcodeSource_Info_SourceError));
            // The source row is still written, but its store source is left as Guid.Empty.
            Assert.AreEqual(Guid.Empty, host.Rows("Select * From T_BarcodeSource").Rows[0]["FStoreSourceID"]);
        }

        /// <summary>
        /// A function printing labels from items: query t_Item (FNumber searched and shown, FName shown), store
        /// T_Label (both shown and appended), FNumber and FName copied.
        /// </summary>
        private FunctionalInfo SeedLabelDocument(string fullTypeName)
        {
            // Both tables are real, so the screen can query t_Item and write into T_Label. Two
            // items are seeded: 1.01 Bolt and 1.02 Nut.
            host.Db.ExecuteNonQuery("Create Table t_Item (FNumber nvarchar(50), FName nvarchar(100))");
            host.Db.ExecuteNonQuery("Create Table T_Label (FRowID GUID Not Null Primary Key, FNumber nvarchar(50), FName nvarchar(100))");
            host.Db.ExecuteNonQuery("Insert Into t_Item Values ('1.01', 'Bolt'); Insert Into t_Item Values ('1.02', 'Nut')");
            FunctionalInfo functional = host.Functional("Func_Label", fullTypeName);
            KeyValuePair<Guid, Guid[]> items = host.MetadataTable("t_Item", "FNumber", "FName");
            // The columns are passed in the order FNumber, FName, FRowID, so labels.Value[2] is
            // the FRowID column the key row below links to.
            KeyValuePair<Guid, Guid[]> labels = host.MetadataTable("T_Label", "FNumber", "FName", "FRowID");
            Guid source = Guid.NewGuid();
            // FCanAppendBarcodes is true, which the Append and AppendBarcode actions of the
            // barcode document use.
            host.Insert("T_BarcodeSource", new IgnoreCaseHashtable { { "FRowID", source }, { "FFunctionalID", functional.Id },
                { "FQuerySourceID", items.Key }, { "FStoreSourceID", labels.Key }, { "FReportType", 0 }, { "FCanAppendBarcodes", true } });
            string[] aliases = { "FNumber", "FName" };
            // For each alias, one query column (searched only for FNumber), one editable store
            // column (shown, reported and stored) and one copy mapping joining the two.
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
            // Kept as a thin wrapper so tests read like the other helpers; all the work is done by
            // the host.
            return host.OpenThroughAdapter(adapter, functional);
        }

        [Test]
        public void BarcodeDocumentAppendsQueriedItemsAsLabels()
        {
            FunctionalInfo functional = SeedLabelDocument("");
            // An empty FFullTypeName is passed; the barcode builder adapter is expected to build a
            // DynamicBarcodeForm for it.
            var form = (DynamicBarcodeForm)OpenThroughAdapter(new BarcodeBuilderLoadAdapter(), functional);

            DocumentScreensHost.Run(form, "Append");
            var querySearch = DocumentScreensHost.Field<Selvirio.UI.AdvancedQuery.SearchPanel>(form, "querySearchPanel");
            // The search panel is searched with no filter, so both t_Item rows come back.
            DocumentScreensHost.Call(querySearch, "SearchNow");
            Assert.AreEqual(2, form.QuerySource.CurrentView.Count);

            // Every queried row is selected, so AppendBarcode copies both through the FNumber and
            // FName mappings into the append view.
            form.SourceQueryView.SelectAll();
            DocumentScreensHost.Run(form, "AppendBarcode");
            Assert.AreEqual(2, ((DataView)form.StoreAppendView.GridControl.DataSource).Count);
            // Saving writes the appended rows into T_Label and empties the append view, which the
            // last check confirms.
            DocumentScreensHost.Run(form, "Save");

            DataTable labels = host.Rows("Select FNumber, FName From T_Label Order By FNumber");
            Assert.AreEqual(2, labels.Rows.Count);
            // Ordered by FNumber, 1.01 comes first, so the first label is Bolt.
            Assert.AreEqual("Bolt", labels.Rows[0]["FName"]);
            Assert.AreEqual(0, ((DataView)form.StoreAppendView.GridControl.DataSource).Count);
            Assert.IsEmpty(host.Messages);
        }

        [Test]
        public void BarcodeAdapterRefusesAFormOutsideTheBarcodeDocuments()
        {
            FunctionalInfo functional = SeedLabelDocument(typeof(DynamicDocumentForm).AssemblyQualifiedName);
            // A DynamicDocumentForm type name makes LoadFunctional throw a FuriousException whose
            // message names that form.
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
            // The smart source links to the t_Item metadata table. Its columns below link to the
            // metadata column ids in the same order.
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
                // Both query columns are shown, but only FNumber is searched.
                host.Insert("T_Dynamic_QueryColumn", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FQueryID", query },
                    { "FSmartColumnID", column }, { "FChsName", aliases[i] }, { "FChtName", aliases[i] }, { "FEnName", aliases[i] },
                    { "FAlias", aliases[i] }, { "FIsDisplayColumn", true }, { "FDisplayOrder", i }, { "FIsSearchColumn", i == 0 }, { "FSearchOrder", i } });
            }

            Guid schema = Guid.NewGuid(), mapping = Guid.NewGuid();
            // One schema with two entries, 编号 and 品名, in that order. Each entry is mapped to a
            // t_Item metadata column of the same index, through a mapping that is active for this
            // functional.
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
            // A single template owned by the schema. The preview test expects exactly one template
            // under the first tree node.
            host.Insert("T_ReportTemplate", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FOwnerID", schema }, { "FNumber", "L1" },
                { "FName", "Item label" }, { "FBytes", new byte[] { 1, 2, 3 } } });
            return functional;
        }

        [Test]
        public void DynamicDocumentPreviewsItsRowsInTheMappedTemplate()
        {
            FunctionalInfo functional = SeedItemDocument();
            var form = (DynamicDocumentForm)OpenThroughAdapter(new DynamicDefaultLoadAdapter(), functional);
            // The search panel is public on the form, so no field lookup is needed; with no filter
            // it returns both items.
            DocumentScreensHost.Call(form.searchPanel, "SearchNow");
            Assert.AreEqual(2, form.MasterSource.CurrentView.Count);

            // Every master row is selected, so the preview receives both of them.
            form.MasterGridView.SelectAll();
            // Checking chkPreview builds the preview frame and its template tree from the active
            // mapping.
            DocumentScreensHost.Field<CheckEdit>(form, "chkPreview").Checked = true;
            var preview = DocumentScreensHost.Field<PreviewFrame>(form, "previewFrame");
            var templates = DocumentScreensHost.Field<System.Windows.Forms.TreeView>(preview.TemplateFrame, "tvTemplates");
            Assert.AreEqual(1, templates.Nodes[0].Nodes.Count);
            templates.SelectedNode = templates.Nodes[0].Nodes[0];
            // Selecting a node does not load the template by itself, so OnSelectTemplate is
            // invoked directly.
            DocumentScreensHost.Call(preview, "OnSelectTemplate", null, EventArgs.Empty);

            Assert.IsEmpty(host.Messages);
            DataTable printed = preview.Report.DataSources[0];
            // The report's first data source is named by the schema fields, in entry order.
            Assert.AreEqual(new[] { "编号", "品名" }, new[] { printed.Columns[0].ColumnName, printed.Columns[1].ColumnName });
            Assert.AreEqual(2, printed.Rows.Count);
            // EquivalentTo is used because the order of the rows is not fixed.
            Assert.That(new[] { printed.Rows[0]["品名"], printed.Rows[1]["品名"] }, Is.EquivalentTo(new[] { "Bolt", "Nut" }));
        }

        [Test]
        public void PreviewAsksForAnActiveTemplateMapping()
        {
            FunctionalInfo functional = SeedItemDocument();
            // The mapping is switched off before the form opens, so the form finds no active
            // mapping for its function.
            host.Db.ExecuteNonQuery("Update T_ReportTemplate_SchemaMapping Set FIsActive = 0");
            var form = (DynamicDocumentForm)OpenThroughAdapter(new DynamicDefaultLoadAdapter(), functional);

            DocumentScreensHost.Field<CheckEdit>(form, "chkPreview").Checked = true;

            Assert.That(host.Messages, Has.Some.EqualTo(Properties.Resources.BarcodeDocument_UnBindingCommonTemplateFields));
            // Without an active mapping, the preview frame builds no template frame.
            Assert.IsNull(DocumentScreensHost.Field<PreviewFrame>(form, "previewFrame").TemplateFrame);
        }

        private static T Frame<T>(System.Windows.Forms.Form form) where T : FrameBase
        {
            // Any form that keeps its visible frame in a currentFrame field can be read this way.
            return DocumentScreensHost.Field<T>(form, "currentFrame");
        }

        /// <summary>A printer and a print item over t_Item printing on it, saved through the screen's own actions.</summary>
        private PrintSetting.PrintSettingForm SetUpPrintItem(out Guid items)
        {
            // Only metadata rows are seeded; the print item refers to the table by its metadata
            // id.
            items = host.MetadataTable("t_Item", "FNumber", "FName").Key;
            var form = host.Open(new PrintSetting.PrintSettingForm(), host.Functional("Func_PrintSetting", ""));

            DocumentScreensHost.Run(form, "AppendPrinter");
            var printer = Frame<PrintSetting.PrinterFrame>(form);
            DocumentScreensHost.Field<TextEdit>(printer, "txtNumber").EditValue = "P1";
            // The printer editor is given the value "Office", and the test later checks the saved
            // printer's number, P1.
            DocumentScreensHost.Field<ImageComboBoxEdit>(printer, "icbePrinter").EditValue = "Office";
            foreach (string name in new[] { "txtChsName", "txtChtName", "txtEnName" })
                DocumentScreensHost.Field<TextEdit>(printer, name).EditValue = "Printer 1";
            DocumentScreensHost.Run(form, "Save");

            DocumentScreensHost.Run(form, "AppendConfig");
            var config = Frame<PrintSetting.PrintConfigFrame>(form);
            DocumentScreensHost.Field<TextEdit>(config, "txtNumber").EditValue = "R1";
            foreach (string name in new[] { "txtChsName", "txtChtName", "txtEnName" })
                DocumentScreensHost.Field<TextEdit>(config, name).EditValue = "Item labels";
            DocumentScreensHost.Field<ImageComboBoxEdit>(config, "cbbOwner").EditValue = host.Erp;
            // Checks the first printer in the list, the one just saved, so the print item is
            // linked to P1.
            DocumentScreensHost.Field<System.Windows.Forms.CheckedListBox>(config, "lstPrinters").SetItemChecked(0, true);
            // This second save writes the print item and its printer link.
            DocumentScreensHost.Run(form, "Save");
            return form;
        }

        [Test]
        public void PrintItemKeepsItsPrinterSourceAndFilter()
        {
            Guid items;
            PrintSetting.PrintSettingForm form = SetUpPrintItem(out items);
            var tree = DocumentScreensHost.Field<TreeList>(form, "treeList");
            // Moves from the node focused after the last save to its first child, whose frame is
            // the meta source frame.
            tree.FocusedNode = tree.FocusedNode.Nodes[0];
            System.Windows.Forms.Application.DoEvents();
            var source = Frame<PrintSetting.MetaSourceFrame>(form);
            DocumentScreensHost.Field<ImageComboBoxEdit>(source, "cbbSource").EditValue = items;
            // Checking the first listed column, FNumber in metadata order, adds a filter for the
            // source.
            DocumentScreensHost.Field<System.Windows.Forms.CheckedListBox>(source, "lstColumns").SetItemChecked(0, true);
            DocumentScreensHost.Run(form, "Save");

            Assert.IsEmpty(host.Messages);
            DataTable printers = host.Rows(@"Select p.FPrinterNumber From T_PrintSetting_Config c
                Inner Join T_PrintSetting_Config_Printer cp On cp.FConfigID = c.FRowID Inner Join T_PrintSetting_Printer p On p.FRowID = cp.FPrinterID");
            Assert.AreEqual("P1", printers.Rows[0]["FPrinterNumber"]);
            DataTable filters = host.Rows(@"Select s.FSourceID, f.FParamName From T_PrintSetting_Config_Source s
                Inner Join T_PrintSetting_Config_Filter f On f.FSourceID = s.FRowID");
            Assert.AreEqual(1, filters.Rows.Count);
            Assert.AreEqual(items, filters.Rows[0]["FSourceID"]);
            // The filter's parameter is the column name with "@" in front.
            Assert.AreEqual("@FNumber", filters.Rows[0]["FParamName"]);
        }

        [Test]
        public void PrintItemWithPrintersIsNotDeleted()
        {
            Guid items;
            PrintSetting.PrintSettingForm form = SetUpPrintItem(out items);

            // Deleting a print item that still has printers is refused with a message, and the row
            // stays in place.
            DocumentScreensHost.Run(form, "DeleteConfig");

            // The expected text must match the recorded message exactly.
            Assert.That(host.Messages, Has.Some.EqualTo("请先取消所有配置的打印机!"));
            Assert.AreEqual(1, host.Rows("Select * From T_PrintSetting_Config").Rows.Count);
        }

        /// <summary>Runs an action of a setting window as its toolbar button does.</summary>
        private static void RunSetting(SdiContainerForm form, string key)
        {
            // ActionHandlers is not public on SdiContainerForm, so it is read by reflection.
            // Unlike DocumentScreensHost.Run, the handler gets a bare ActionInfo with only the
            // key.
            var handlers = (Furious.Common.IgnoreCaseDictionary<ActionHandler>)typeof(SdiContainerForm)
                .GetProperty("ActionHandlers", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form, null);
            handlers[key](form, new ActionEventArgs(new ActionInfo { Key = key }));
            System.Windows.Forms.Application.DoEvents();
        }

        [Test]
        public void HandheldBillSettingKeepsItsBillAndBufferColumn()
        {
            FunctionalInfo functional = host.Functional("Func_Scan", "");
            var action = new ActionInfo();
            // The setting form takes the functional's record from the action's CurrentRecord.
            action.Properties["CurrentRecord"] = functional.Properties;
            var form = new ErpTerminal.ErpTerminalSettingForm(action);
            form.Show();
            System.Windows.Forms.Application.DoEvents();

            var root = Frame<ErpTerminal.RootFrame>(form);
            // The frame keeps its editors in a dictionary keyed by column name.
            DocumentScreensHost.Field<Dictionary<string, BaseEdit>>(root, "editors")["FBillKey"].EditValue = "21";
            // The root setting is saved first, so its row exists before a buffer column is
            // appended under it.
            RunSetting(form, "Save");

            var tree = DocumentScreensHost.Field<TreeList>(form, "treeList");
            // Focuses the root's first child, so AppendBufferColumn has a place in the tree to
            // append under.
            tree.FocusedNode = tree.Nodes[0].Nodes[0];
            RunSetting(form, "AppendBufferColumn");
            var column = Frame<ErpTerminal.BufferColumnFrame>(form);
            var editors = DocumentScreensHost.Field<Dictionary<string, BaseEdit>>(column, "editors");
            editors["FColumnName"].EditValue = "FBarcode";
            foreach (string name in new[] { "FChsName", "FChtName", "FEnName" })
                editors[name].EditValue = "条码";
            // FIsHeaderColumn is never set, and the saved row is expected to hold false for it.
            editors["FIsMustInput"].EditValue = true;
            RunSetting(form, "Save");
            form.Close();

            Assert.IsEmpty(host.Messages);
            DataTable saved = host.Rows(@"Select s.FBillKey, c.FColumnName, c.FIsMustInput, c.FIsHeaderColumn From T_ErpTerminal_Setting s
                Inner Join T_ErpTerminal_BufferColumn c On c.FSettingID = s.FRowID");
            // The join gives one row, showing that a single buffer column was saved under the
            // single setting.
            Assert.AreEqual(1, saved.Rows.Count);
            Assert.AreEqual("21", saved.Rows[0]["FBillKey"]);
            Assert.AreEqual("FBarcode", saved.Rows[0]["FColumnName"]);
            Assert.AreEqual(true, saved.Rows[0]["FIsMustInput"]);
            Assert.AreEqual(false, saved.Rows[0]["FIsHeaderColumn"]);
        }

        [Test]
        public void ErpBillsOfAFunctionAreItsBillLinks()
        {
            FunctionalInfo functional = host.Functional("Func_Scan", "");
            // The handheld setting row is inserted directly, with bill key 21.
            host.Insert("T_ErpTerminal_Setting", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FFunctionalID", functional.Id }, { "FBillKey", "21" } });
            // The account's bill links (032 lists those whose bill type a function's handheld setting uses).
            Furious.Data.ISingleDbAccess account = host.StartErpService();
            // Three bill links: two with bill type 21 and one with 24. Only the two 21 links match
            // the setting.
            account.ExecuteNonQuery(@"Insert Into t_ErpBillLink Values ('21', 'Sale', '81', 'Order', 0);
                Insert Into t_ErpBillLink Values ('21', 'Sale', '0', '', 0); Insert Into t_ErpBillLink Values ('24', 'Other', '0', '', 0)");
            var auth = new SelvirioAuthInfo { UserId = "admin", ErpAccountNumber = DocumentScreensHost.Account };

            // The auth names the same account the ERP service was started with.
            FuncationalGroupInfo bills = new ErpBillLoadAdapter().GetExtendFunctionals(auth, functional);

            // The order link gives a normal and a reversing entry, the bill without source one entry.
            Assert.AreEqual(3, bills.ChildFunctionals.Count);
            // The first two entries come from the order link, with RobFlag 1 and then 2.
            Assert.AreEqual(new[] { 1, 2 }, new[] {
                ((Selvirio.Business.Terminals.BillLink)bills.ChildFunctionals[0].Properties["_BillLink_"]).RobFlag,
                ((Selvirio.Business.Terminals.BillLink)bills.ChildFunctionals[1].Properties["_BillLink_"]).RobFlag });
            // The third entry is the bill without a source.
            Assert.AreEqual("Sale", ((Selvirio.Business.Terminals.BillLink)bills.ChildFunctionals[2].Properties["_BillLink_"]).DestBillTitle);
        }

        [Test]
        public void FunctionWithoutHandheldSettingHasNoErpBills()
        {
            FunctionalInfo functional = host.Functional("Func_Scan", "");
            var auth = new SelvirioAuthInfo { UserId = "admin", ErpAccountNumber = DocumentScreensHost.Account };

            // Without a T_ErpTerminal_Setting row the adapter returns null, not an empty group,
            // and no ERP service is needed.
            Assert.IsNull(new ErpBillLoadAdapter().GetExtendFunctionals(auth, functional));
        }

        [Test]
        public void InventoryListsTheConfiguredAssetColumnsWithTheirTotal()
        {
            host.Db.ExecuteNonQuery("Create Table t_Asset (FNumber nvarchar(50), FName nvarchar(100), FDept nvarchar(50), FQty INT)");
            host.Db.ExecuteNonQuery("Insert Into t_Asset Values ('A1', 'Desk', 'IT', 2); Insert Into t_Asset Values ('A2', 'Chair', 'HR', 3)");
            // assets.Value[3] is the FQty column, given below as the quantity column.
            KeyValuePair<Guid, Guid[]> assets = host.MetadataTable("t_Asset", "FNumber", "FName", "FDept", "FQty");
            FunctionalInfo functional = host.Functional("Func_Inventory", "");

            // The inventory setting form takes the functional's record directly, with an empty
            // action.
            var form = new InventoryForm(functional.Properties, new ActionInfo());
            form.Show();
            System.Windows.Forms.Application.DoEvents();
            var info = Frame<InventoryInfoFrame>(form);
            DocumentScreensHost.Field<ImageComboBoxEdit>(info, "cbbSource").EditValue = assets.Key;
            DocumentScreensHost.Field<ImageComboBoxEdit>(info, "cbbQtyColumn").EditValue = assets.Value[3];
            // This first save writes the source and quantity column, so the tree gains a source
            // node under the root.
            RunSetting(form, "Save");
            var tree = DocumentScreensHost.Field<TreeList>(form, "treeList");
            // Focuses the root's first child, whose frame is the inventory source frame with its
            // column list.
            tree.FocusedNode = tree.Nodes[0].Nodes[0];
            System.Windows.Forms.Application.DoEvents();
            var columns = (Furious.Data.SmartSource)Frame<InventorySourceFrame>(form).Properties["ds_Column"];
            foreach (DataRowView column in columns.CurrentView)
            {
                // Every column except FDept becomes a data column, and FDept becomes the only
                // group column.
                column["FIsDataColumn"] = !Equals(column["FChsName"], "FDept");
                column["FIsGroupColumn"] = Equals(column["FChsName"], "FDept");
            }
            // This second save writes the data and group column flags just set.
            RunSetting(form, "Save");
            form.Close();
            Assert.IsEmpty(host.Messages);

            // The functional is opened through the inventory adapter after the setting form has
            // saved and closed.
            var inventory = (FaInventoryForm)OpenThroughAdapter(new InventoryLoadAdapter(), functional);
            DocumentScreensHost.Call(inventory.searchPanel, "SearchNow");

            var shown = new List<string>();
            foreach (DevExpress.XtraGrid.Columns.GridColumn column in inventory.MasterGridView.Columns)
                shown.Add(column.FieldName);
            // The group column FDept is not among the grid columns. The data columns appear in
            // metadata order.
            Assert.AreEqual(new[] { "FNumber", "FName", "FQty" }, shown.ToArray());
            Assert.AreEqual(DevExpress.Data.SummaryItemType.Sum, inventory.MasterGridView.Columns["FQty"].SummaryItem.SummaryType);
            // Chair (A2) comes first, so rows are not returned in insertion order, where Desk was
            // first.
            Assert.AreEqual("Chair", inventory.MasterSource.CurrentView[0]["FName"]);
        }

        [Test]
        public void InventoryAdapterRefusesAFormOutsideTheInventories()
        {
            FunctionalInfo functional = host.Functional("Func_Inventory", typeof(DynamicDocumentForm).AssemblyQualifiedName);
            var error = Assert.Throws<Furious.FuriousException>(() => new InventoryLoadAdapter().LoadFunctional(functional));
            // Here the message names FaInventoryForm, the form the inventory adapter expects.
            StringAssert.Contains("FaInventoryForm", error.Message);
        }

        [Test]
        public void BarcodesFormShowsTheSourceAndItsMappings()
        {
            FunctionalInfo functional = SeedLabelDocument("");
            var action = new ActionInfo();
            action.Properties["CurrentRecord"] = functional.Properties;
            // BarcodesForm takes the functional id and an action carrying the record, the same way
            // the barcode source editor does.
            var form = new BarcodesForm(functional.Id, action);
            form.Show();
            System.Windows.Forms.Application.DoEvents();

            var tree = DocumentScreensHost.Field<TreeList>(form, "treeList");
            // The path is root, its second child, then that child's first child; the frame shown
            // there is the mapping frame.
            tree.FocusedNode = tree.Nodes[0].Nodes[1].Nodes[0];
            System.Windows.Forms.Application.DoEvents();
            var mappings = (Furious.Data.SmartSource)Frame<BarcodesForm.BarcodesMappingFrame>(form).Properties["dsCopyMapping"];

            Assert.IsEmpty(host.Messages);
            // Both seeded copy mappings are listed with their query alias.
            Assert.AreEqual(2, mappings.CurrentView.Count);
            Assert.That(new[] { mappings.CurrentView[0]["FQueryAlias"], mappings.CurrentView[1]["FQueryAlias"] }, Is.EquivalentTo(new[] { "FNumber", "FName" }));
        }

        [Test]
        public void PackageViewShowsThePackedBarcodesOfTheSelectedPackage()
        {
            // The host seeds the package tables, rows and barcode source for this view type.
            FunctionalInfo functional = host.PackageView(typeof(Selvirio.UI.Functionals.StandardPackageViewForm));

            var form = (Selvirio.UI.Functionals.StandardPackageViewForm)OpenThroughAdapter(new BarcodeBuilderLoadAdapter(), functional);
            DocumentScreensHost.Call(form.searchPanel, "SearchNow");
            // PackageDetail loads the current package's entries into dsPackageEntry and shows the
            // detail tab.
            DocumentScreensHost.Run(form, "PackageDetail");

            Assert.IsEmpty(host.Messages);
            // Only one package, BOX-1, is stored, so the search returns one row.
            Assert.AreEqual(1, form.StoreSource.CurrentView.Count);
            var entries = DocumentScreensHost.Field<Furious.Data.SmartSource>(form, "dsPackageEntry");
            Assert.That(new[] { entries.CurrentView[0]["FBarcode"], entries.CurrentView[1]["FBarcode"] }, Is.EquivalentTo(new[] { "B-1", "B-2" }));
            // The item name comes from t_ICItem item 1, which both barcodes refer to.
            Assert.AreEqual("Bolt", entries.CurrentView[0]["FItemName"]);
            Assert.IsTrue(DocumentScreensHost.Field<DevExpress.XtraTab.XtraTabPage>(form, "tabpageDetail").PageVisible);
        }

        [Test]
        public void DynamicReportShowsItsReportColumns()
        {
            FunctionalInfo functional = host.Functional("Func_Report", "");
            Guid report = Guid.NewGuid();
            // The report's columns come from T_Report_Column. The screen is only opened, and no
            // search is run.
            host.Insert("T_Report", new IgnoreCaseHashtable { { "FRowID", report }, { "FFunctionalID", functional.Id }, { "FChsName", "Items" },
                { "FScript", "Select FNumber, FName From t_Item" } });
            string[] names = { "FNumber", "FName" };
            for (int i = 0; i < names.Length; i++)
                host.Insert("T_Report_Column", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FReportID", report }, { "FName", names[i] },
                    { "FChsName", names[i] }, { "FOrder", i }, { "FIsDisplayColumn", true } });

            var form = (DynamicReportForm)OpenThroughAdapter(new ReportLoadAdapter(), functional);

            Assert.IsEmpty(host.Messages);
            var grid = DocumentScreensHost.Field<DevExpress.XtraGrid.Views.Grid.GridView>(form, "gvMaster");
            // Grid columns follow FOrder: FNumber first, then FName.
            Assert.AreEqual(new[] { "FNumber", "FName" }, new[] { grid.Columns[0].FieldName, grid.Columns[1].FieldName });
        }

        [Test]
        public void SerialNumberDocumentListsItsSourceRows()
        {
            host.Db.ExecuteNonQuery("Create Table t_Item (FNumber nvarchar(50), FName nvarchar(100))");
            host.Db.ExecuteNonQuery("Insert Into t_Item Values ('1.01', 'Bolt'); Insert Into t_Item Values ('1.02', 'Nut')");
            FunctionalInfo functional = host.Functional("Func_Serial", "");
            KeyValuePair<Guid, Guid[]> items = host.MetadataTable("t_Item", "FNumber", "FName");
            Guid serial = Guid.NewGuid();
            // The serial source links to the t_Item metadata table, with FReportType 1.
            host.Insert("T_Dynamic_Serial", new IgnoreCaseHashtable { { "FRowID", serial }, { "FFunctionalID", functional.Id },
                { "FLinkSourceID", items.Key }, { "FReportType", 1 } });
            string[] aliases = { "FNumber", "FName" };
            // Both columns are shown and read-only (FCanWrite false); only FNumber is searched.
            for (int i = 0; i < aliases.Length; i++)
                host.Insert("T_Dynamic_SerialColumn", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FSerialID", serial },
                    { "FLinkColumnID", items.Value[i] }, { "FChsName", aliases[i] }, { "FAlias", aliases[i] }, { "FIsDisplayColumn", true },
                    { "FDisplayOrder", i }, { "FIsSearchColumn", i == 0 }, { "FSearchOrder", i }, { "FCanWrite", false } });

            var form = (DynamicSerialNumberForm)OpenThroughAdapter(new SerialNumberLoadAdapter(), functional);
            DocumentScreensHost.Call(form.searchPanel, "SearchNow");

            Assert.IsEmpty(host.Messages);
            // With no filter, the search lists both t_Item rows.
            Assert.AreEqual(2, form.MasterSource.CurrentView.Count);
        }

        [Test]
        public void SerialNumberSettingOfAFunctionWithoutARuleOpensOnItsNewRule()
        {
            FunctionalInfo functional = host.Functional("Func_Serial", "");
            // The setting action hands the builder the function's T_Functional record.
            var builder = new SerialNumberBuilderForm(functional.Properties);
            builder.Show();
            System.Windows.Forms.Application.DoEvents();

            Assert.IsEmpty(host.Messages);
            // With no T_Dynamic_Serial row for the function, the builder opens on a
            // DynamicSerialFrame for a new rule.
            Assert.IsInstanceOf<DynamicSerialFrame>(DocumentScreensHost.Field<FrameBase>(builder, "currentFrame"));
            builder.Close();
        }
    }
}
