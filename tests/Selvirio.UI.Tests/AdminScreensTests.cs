/*
 * Runs the admin screens through AdminScreensHost the way a user would. Each test opens a form,
 * focuses tree nodes or runs named actions with AdminScreensHost.Run, and fills editors found by
 * private field name or by a "txt"-prefixed control name. It then saves, closes, and checks the
 * rows the screens wrote with SQL through host.Rows. Dialogs a screen opens are answered by
 * DialogSteps entries keyed by the dialog's form type. host.Dialogs is counted after saves to tell
 * a refused save from an accepted one. Every test gets a new host seeded with the common owner row
 * and disposes it afterwards. Reopening a form checks that saved items load back. The fixture runs
 * on an STA thread, one test at a time.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Furious.Common;
using NUnit.Framework;
using Selvirio.UI;

namespace Selvirio.UI.Tests
{
    /// <summary>
    /// The 030 admin screens (part A) as a user runs them from the desktop shell: each opens in the MDI host,
    /// edits through its frames, saves with its own Save action, and shows the saved item when opened again.
    /// </summary>
    [TestFixture, NonParallelizable, Apartment(System.Threading.ApartmentState.STA)]
    public class AdminScreensTests
    {
        /// <summary>
        /// The owner row that the seeded metadata rows point at through FOwnerID. It is inserted
        /// into T_Erp before each test.
        /// </summary>
        private static readonly Guid CommonOwner = new Guid("00000000-0000-0000-0000-000000000001");
        private AdminScreensHost host;

        [SetUp]
        public void Start()
        {
            host = new AdminScreensHost();
            // Seeded in every SetUp because a new host is built for each test, and the
            // SeedMetadataTable rows name this row as their owner.
            host.Insert("T_Erp", new IgnoreCaseHashtable { { "FRowID", CommonOwner }, { "FName", "通用" } });
        }

        [TearDown]
        public void Stop()
        {
            host.Dispose();
        }

        /// <summary>
        /// Searches the tree depth-first. A node's own FType is compared before its children are
        /// searched, so the first match in pre-order wins. Returns null when no node has that type.
        /// </summary>
        private static TreeListNode Node(TreeListNodes nodes, string type)
        {
            foreach (TreeListNode node in nodes)
            {
                if (object.Equals(node["FType"].ToString(), type)) return node;
                TreeListNode found = Node(node.Nodes, type);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// The form switches frames when FocusedNode changes, and the frame is read back from the
        /// private currentFrame field afterwards. If the form keeps its node because of unsaved
        /// edits, the old frame comes back; the logical table test relies on this. A type with no
        /// node sets FocusedNode to null.
        /// </summary>
        private static T Focus<T>(MdiChildForm form, string type) where T : FrameBase
        {
            var tree = DocumentScreensHost.Field<TreeList>(form, "treeList");
            tree.FocusedNode = Node(tree.Nodes, type);
            return DocumentScreensHost.Field<T>(form, "currentFrame");
        }

        /// <summary>
        /// Inserts one source table named t_Item under the common owner, plus one column row per
        /// name. FOrder follows the argument order from 0: for ("FNumber", "FName"), FNumber gets 0
        /// and FName gets 1. Each call makes a new table id even though the name repeats. Returns
        /// that id.
        /// </summary>
        private Guid SeedMetadataTable(params string[] columns)
        {
            Guid table = Guid.NewGuid();
            host.Insert("T_Metadata_SourceTable", new IgnoreCaseHashtable { { "FRowID", table }, { "FOwnerID", CommonOwner },
                { "FTableName", "t_Item" }, { "FChsName", "物料" }, { "FChtName", "物料" }, { "FEnName", "Item" }, { "FOrder", 1 } });
            for (int i = 0; i < columns.Length; i++)
            {
                host.Insert("T_Metadata_SourceColumn", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FOwnerID", CommonOwner },
                    { "FTableID", table }, { "FColumnName", columns[i] }, { "FChsName", columns[i] }, { "FChtName", columns[i] },
                    { "FEnName", columns[i] }, { "FOrder", i } });
            }
            return table;
        }

        [Test]
        public void SmartSourceKeepsTwoColumnsAndItsPrimaryKey()
        {
            Guid table = SeedMetadataTable("FNumber", "FName");
            Guid source = Guid.NewGuid();
            host.Insert("T_SmartSource", new IgnoreCaseHashtable { { "FRowID", source }, { "FOwnerID", CommonOwner }, { "FLinkSourceID", table },
                { "FChsName", "物料" }, { "FChtName", "物料" }, { "FEnName", "Item" }, { "FOrder", 1 } });

            var form = host.Open(new SmartSourceForm());
            var columnsFrame = Focus<SourceColumnsFrame>(form, "Columns");
            // Add All puts every column of the linked table into the source; the two seeded ones
            // here, as the count of two at the Primarys frame shows.
            DocumentScreensHost.Field<DevExpress.XtraEditors.SimpleButton>(columnsFrame, "btnAddAll").PerformClick();
            // Unsaved edits keep the tree on their node: save before tagging the key.
            AdminScreensHost.Run(form, "Save");
            // The Primarys frame lists the source's saved columns. Checking the first item marks
            // that column as the primary key.
            var tags = DocumentScreensHost.Field<CheckedListBox>(Focus<TagColumnsFrame>(form, "Primarys"), "lstColumns");
            Assert.AreEqual(2, tags.Items.Count);
            tags.SetItemChecked(0, true);
            AdminScreensHost.Run(form, "Save");
            form.Close();
            CollectionAssert.IsEmpty(host.Dialogs);

            // Both columns are saved under this source's id. Exactly one has FIsPrimary set: the
            // one checked before the second save.
            DataTable saved = host.Rows("Select * From T_SmartSource_Column Order By FDisplayOrder");
            Assert.AreEqual(2, saved.Rows.Count);
            Assert.AreEqual(source.ToString(), saved.Rows[0]["FSourceID"].ToString());
            Assert.AreEqual(1, saved.Select("FIsPrimary = 1").Length);

            // Reopening must restore the primary tag, so exactly one item is checked.
            form = host.Open(new SmartSourceForm());
            tags = DocumentScreensHost.Field<CheckedListBox>(Focus<TagColumnsFrame>(form, "Primarys"), "lstColumns");
            Assert.AreEqual(1, tags.CheckedItems.Count);
            form.Close();
        }
    
        /// <summary>
        /// Finds the editor named "txt" plus the field anywhere among the frame's nested controls
        /// and sets its EditValue as a user edit would. The [0] throws IndexOutOfRangeException
        /// when no control has that name.
        /// </summary>
        private static void Edit(FrameBase frame, string field, object value)
        {
            ((DevExpress.XtraEditors.BaseEdit)frame.Controls.Find("txt" + field, true)[0]).EditValue = value;
        }

        [Test]
        public void CodeRuleKeepsAConstantAndASequenceItemAndRefusesAnEmptyName()
        {
            var form = host.Open(new CodeRuleForm());
            // AppendRule creates a new rule and makes its CodeRuleFrame the current frame. That
            // frame is then filled through its txt editors.
            AdminScreensHost.Run(form, "AppendRule");
            var rule = DocumentScreensHost.Field<CodeRuleFrame>(form, "currentFrame");
            Edit(rule, "FNumber", "R01");
            // Only FNumber is filled, so this save is refused. It shows one dialog and writes no
            // T_Code_Rule row.
            AdminScreensHost.Run(form, "Save");
            Assert.AreEqual(1, host.Dialogs.Count, "the empty names are refused");
            Assert.AreEqual(0, host.Rows("Select * From T_Code_Rule").Rows.Count);
            Edit(rule, "FChsName", "物料条码");
            Edit(rule, "FChtName", "物料條碼");
            Edit(rule, "FEnName", "Item code");
            // All three names are now filled, so this second save goes through without another
            // dialog.
            AdminScreensHost.Run(form, "Save");

            // A constant item with its prefix value SN, followed by a sequence item with length 4
            // and fill character 0. Each is added and saved by AppendItem.
            AppendItem(form, Selvirio.Business.CodeRule.RuleType.Constant, "前缀", item =>
            {
                Edit(item, "FExtendedType", (int)Selvirio.Business.CodeRule.ConstantExtend.ConstantPrefix);
                Edit(item, "FConstValue", "SN");
            });
            AppendItem(form, Selvirio.Business.CodeRule.RuleType.Sequence, "流水号", item =>
            {
                Edit(item, "FExtendedType", (int)Selvirio.Business.CodeRule.SequenceExtend.SequenceYear);
                Edit(item, "FLength", 4m);
                Edit(item, "FFillChar", "0");
            });
            form.Close();
            // The count is still 1 from the refused save. Neither item save nor closing the form
            // raised another dialog.
            Assert.AreEqual(1, host.Dialogs.Count);

            // Entries are joined to rule R01 and ordered by FOrder. Row 0 is the constant item
            // appended first and row 1 is the sequence item.
            DataTable entries = host.Rows("Select e.* From T_Code_RuleEntry e Inner Join T_Code_Rule r On r.FRowID = e.FRuleID Where r.FNumber = 'R01' Order By e.FOrder");
            Assert.AreEqual(2, entries.Rows.Count);
            Assert.AreEqual("SN", entries.Rows[0]["FConstValue"]);
            Assert.AreEqual((int)Selvirio.Business.CodeRule.RuleType.Sequence, Convert.ToInt32(entries.Rows[1]["FItemType"]));
            // FLength was entered as the decimal 4m. Convert.ToInt32 reads it back whatever
            // numeric type the column returns.
            Assert.AreEqual(4, Convert.ToInt32(entries.Rows[1]["FLength"]));

            form = host.Open(new CodeRuleForm());
            var tree = DocumentScreensHost.Field<TreeList>(form, "treeList");
            // Reopened, the rule's node under the first root holds its two items.
            Assert.AreEqual(2, tree.Nodes[0].Nodes.Count);
            form.Close();
        }

        /// <summary>
        /// Registers the SelectItemTypeForm step to choose the given rule type before
        /// AppendRuleItem opens that dialog. It then fills the three names every item needs, runs
        /// the caller's edit for the type's own fields, and saves. The step is replaced on each
        /// call, so every item picks its own type.
        /// </summary>
        private void AppendItem(MdiChildForm form, Selvirio.Business.CodeRule.RuleType type, string name, Action<FrameBase> edit)
        {
            host.DialogSteps[typeof(SelectItemTypeForm)] = dialog => ((SelectItemTypeForm)dialog).CurrentRuleType = type;
            AdminScreensHost.Run(form, "AppendRuleItem");
            var item = DocumentScreensHost.Field<FrameBase>(form, "currentFrame");
            Edit(item, "FChsName", name);
            Edit(item, "FChtName", name);
            Edit(item, "FEnName", name);
            edit(item);
            AdminScreensHost.Run(form, "Save");
        }
    
        /// <summary>
        /// Clicks the button with the given caption in the dialog's only FlowLayoutPanel. Single
        /// throws unless there is exactly one panel and exactly one button with that text.
        /// </summary>
        private static void Click(Form dialog, string text)
        {
            dialog.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == text).PerformClick();
        }

        [Test]
        public void SourceTableKeepsATableWithTwoColumnsAndRefusesAnEmptyName()
        {
            // The first OK with an empty table name is the refused attempt that raises one dialog.
            // The name fields are then filled and OK is clicked again.
            host.DialogSteps[typeof(AddSourceTableForm)] = dialog =>
            {
                Click(dialog, "确定");
                DocumentScreensHost.Field<TextBox>(dialog, "txtTableName").Text = "t_ICItem";
                DocumentScreensHost.Field<TextBox>(dialog, "txtChsName").Text = "物料";
                Click(dialog, "确定");
            };
            host.DialogSteps[typeof(AddSourceColumnForm)] = dialog =>
            {
                // Two rows of column name and caption are added to the dialog's private fields
                // table. OK then adds both as columns of the new table.
                var fields = DocumentScreensHost.Field<DataTable>(dialog, "fields");
                fields.Rows.Add("FNumber", "代码");
                fields.Rows.Add("FName", "名称");
                Click(dialog, "确定");
            };
            var form = host.Open(new SourceTableForm());
            AdminScreensHost.Run(form, "AppendSourceTable");
            Assert.AreEqual(1, host.Dialogs.Count, "the empty table name is refused");
            AdminScreensHost.Run(form, "AppendSourceColumn");
            // After the columns are added, the table frame is current. Its Chinese name is changed
            // before the save, and the saved FChsName is checked against that new value.
            var table = DocumentScreensHost.Field<SourceTableFrame>(form, "currentFrame");
            Edit(table, "FChsName", "物料表");
            AdminScreensHost.Run(form, "Save");
            form.Close();
            // The count is still the one dialog from the empty table name; adding columns, saving
            // and closing raised none.
            Assert.AreEqual(1, host.Dialogs.Count);

            DataTable tables = host.Rows("Select * From T_Metadata_SourceTable");
            Assert.AreEqual(1, tables.Rows.Count);
            Assert.AreEqual("物料表", tables.Rows[0]["FChsName"]);
            // A table added through the dialog lands in SourceTableForm.DefaultCatalogId.
            Assert.AreEqual(SourceTableForm.DefaultCatalogId.ToString(), tables.Rows[0]["FCatalogID"].ToString());
            // The saved table's id is spliced into the query text. V_MetadataColumn must show the
            // two columns added by the dialog step.
            Assert.AreEqual(2, host.Rows("Select * From V_MetadataColumn Where FTableID = '" + tables.Rows[0]["FRowID"] + "'").Rows.Count);

            form = host.Open(new SourceTableForm());
            var tree = DocumentScreensHost.Field<TreeList>(form, "treeList");
            // The catalog is at Nodes[0] and the saved table is its first child, with its two
            // columns below it.
            Assert.AreEqual(2, tree.Nodes[0].Nodes[0].Nodes.Count);
            form.Close();
        }
    
        [Test]
        public void ExcelImportTakesTheTextAFormulaGives()
        {
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            var book = new NPOI.XSSF.UserModel.XSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("FCode");
            // A formula that joins "A" and "-1". Evaluating it stores the cached result "A-1",
            // which the import must read instead of the formula text.
            sheet.CreateRow(1).CreateCell(0).SetCellFormula("\"A\"&\"-1\"");
            book.GetCreationHelper().CreateFormulaEvaluator().EvaluateFormulaCell(sheet.GetRow(1).GetCell(0));
            using (var stream = System.IO.File.Create(file)) book.Write(stream);
            var schema = new DataTable("BD0001");
            schema.Columns.Add("FCode", typeof(string));
            DataTable saved = null;
            // The dialog closes itself once the rows are saved; the host's answer is held off until then.
            host.DialogSteps[typeof(ExcelImportForm)] = dialog => dialog.FormClosing += (sender, e) => e.Cancel = saved == null;
            // Imports into a table named BD0001 whose one string column matches the header cell
            // FCode. The filter accepts every record, and the callback keeps the imported table in
            // saved.
            Assert.IsTrue(ExcelHelperEx.ImportData(file, schema, record => true, null, data => saved = data));
            // The row below the header arrives as the formula's text result, not as its formula.
            Assert.AreEqual("A-1", saved.Rows[0]["FCode"]);
        }

        [Test]
        public void SourceTableMovedUpAboveATableOfTheSameOrderIsListedFirstWhenOpenedAgain()
        {
            // Two tables in the default catalog with the same FOrder of 1, so FOrder alone cannot
            // tell their listing order. After MoveUp, the stored values must put the moved table
            // first.
            foreach (string name in new[] { "t_A", "t_B" })
                host.Insert("T_Metadata_SourceTable", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FOwnerID", CommonOwner },
                    { "FCatalogID", SourceTableForm.DefaultCatalogId }, { "FTableName", name }, { "FChsName", name }, { "FChtName", name },
                    { "FEnName", name }, { "FOrder", 1 }, { "FVersionID", Guid.NewGuid() } });
            var form = host.Open(new SourceTableForm());
            var tree = DocumentScreensHost.Field<TreeList>(form, "treeList");
            // The second listed table is the one moved. Its FRowID is kept so it can be found
            // after reopening.
            TreeListNode second = tree.Nodes[0].Nodes[1];
            string moved = ((DataRow)second["FObject"])["FRowID"].ToString();
            tree.FocusedNode = second;
            AdminScreensHost.Run(form, "MoveUp");
            // No Save is run before closing, so the new order must already be stored by MoveUp or
            // by the close itself.
            form.Close();

            form = host.Open(new SourceTableForm());
            tree = DocumentScreensHost.Field<TreeList>(form, "treeList");
            Assert.AreEqual(moved, ((DataRow)tree.Nodes[0].Nodes[0]["FObject"])["FRowID"].ToString());
            form.Close();
        }

        /// <summary>
        /// Unlike Edit, takes the editor's private field name as it is, for editors whose names
        /// don't follow the "txt" plus field pattern.
        /// </summary>
        private static void Set(object frame, string editor, object value)
        {
            DocumentScreensHost.Field<DevExpress.XtraEditors.BaseEdit>(frame, editor).EditValue = value;
        }

        [Test]
        public void FunctionalTreeKeepsAFunctionWithAPermissionAndANewGroupAndRefusesAFunctionWithoutKey()
        {
            Guid image = Guid.NewGuid(), adapter = Guid.NewGuid(), group = Guid.NewGuid();
            using (var bitmap = new System.Drawing.Bitmap(16, 16))
            using (var png = new System.IO.MemoryStream())
            {
                bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                // The PNG bytes of a blank 16 by 16 bitmap give the Item image row real image data
                // for the screens' image pickers.
                host.Insert("T_ImageResource", new IgnoreCaseHashtable { { "FRowID", image }, { "FImageKey", "Item" }, { "FImage", png.ToArray() } });
            }
            // An adapter row whose type is this assembly's LoadAdapter, stored by its
            // assembly-qualified name. The function's type combo later takes this row's id.
            host.Insert("T_LoadAdapter", new IgnoreCaseHashtable { { "FRowID", adapter }, { "FFullTypeName", typeof(LoadAdapter).AssemblyQualifiedName },
                { "FAdapterType", 1 }, { "FChsName", "通用" }, { "FChtName", "通用" }, { "FEnName", "General" } });
            // The installed menu: the desktop root (FunctionalTreeForm's DesktopRootId, owner 0) and a group under it.
            Guid root = new Guid("30000000-0000-0000-0000-000000000001");
            // The root has Guid.Empty as its owner and no FParentID. The installed group below has
            // the root as its parent.
            host.Insert("T_FunctionalNode", new IgnoreCaseHashtable { { "FRowID", root }, { "FOwnerID", Guid.Empty }, { "FType", 1 }, { "FImageID", image },
                { "FOrder", 1 }, { "FChsName", "桌面客户端" }, { "FChtName", "桌面客戶端" }, { "FEnName", "Desktop" } });
            host.Insert("T_FunctionalNode", new IgnoreCaseHashtable { { "FRowID", group }, { "FOwnerID", Guid.Empty }, { "FParentID", root }, { "FType", 1 },
                { "FImageID", image }, { "FOrder", 1 }, { "FChsName", "基础资料" }, { "FChtName", "基礎資料" }, { "FEnName", "Basic data" } });
            // The shell registers every T_LoadAdapter type under its row id.
            AdminScreensHost.Register<Selvirio.Business.ILoadAdapter, LoadAdapter>(adapter.ToString());

            var form = host.Open(new FunctionalTreeForm());
            var tree = DocumentScreensHost.Field<TreeList>(form, "treeList");
            // A new group beside the installed one; the function goes under it once it is saved.
            tree.FocusedNode = tree.Nodes[0];
            AdminScreensHost.Run(form, "AppendGroup");
            var group2 = DocumentScreensHost.Field<FunctionalNodeFrame>(form, "currentFrame");
            Set(group2, "txtChsName", "条码");
            Set(group2, "txtChtName", "條碼");
            Set(group2, "txtName", "Barcodes");
            Set(group2, "cbbImages", image);
            AdminScreensHost.Run(form, "Save");
            // After the save, the new group stays current, so AppendFunc adds the function under
            // it.
            AdminScreensHost.Run(form, "AppendFunc");
            var functional = DocumentScreensHost.Field<FunctionalFrame>(form, "currentFrame");
            Set(functional, "txtChsName", "物料");
            Set(functional, "txtChtName", "物料");
            Set(functional, "txtEnName", "Items");
            Set(functional, "cbbImages", image);
            AdminScreensHost.Run(form, "Save");
            // Names and image alone are refused. The key and the function type must also be
            // filled.
            Assert.AreEqual(1, host.Dialogs.Count, "a function without key and type is refused");
            Set(functional, "txtFuncKey", "Func_Items");
            // The function type combo takes the adapter row's id as its value.
            Set(functional, "cbbFuncType", adapter);
            AdminScreensHost.Run(form, "Save");

            // AppendFuncAction adds a permission to the function that is current after its save.
            AdminScreensHost.Run(form, "AppendFuncAction");
            var permission = DocumentScreensHost.Field<PermissionSchemaFrame>(form, "currentFrame");
            Edit(permission, "FPermissionKey", "CanOpen");
            Edit(permission, "FChsName", "打开");
            Edit(permission, "FChtName", "打開");
            Edit(permission, "FEnName", "Open");
            AdminScreensHost.Run(form, "Save");
            form.Close();
            Assert.AreEqual(1, host.Dialogs.Count);
            // The new group was saved with the root as its parent.
            Assert.AreEqual(1, host.Rows("Select * From T_FunctionalNode Where FChsName = '条码' And FParentID = '" + root + "'").Rows.Count);

            // Joins each function to its node and its permission. The one row links Func_Items to
            // the new group's node and to CanOpen.
            DataTable saved = host.Rows("Select f.FKey, n.FChsName, p.FPermissionKey From T_Functional f Inner Join T_FunctionalNode n On n.FRowID = f.FNodeID"
                + " Inner Join T_Permission_Schema p On p.FFunctionalID = f.FRowID");
            Assert.AreEqual(1, saved.Rows.Count);
            Assert.AreEqual("Func_Items", saved.Rows[0]["FKey"]);
            Assert.AreEqual("条码", saved.Rows[0]["FChsName"]);
            Assert.AreEqual("CanOpen", saved.Rows[0]["FPermissionKey"]);

            form = host.Open(new FunctionalTreeForm());
            tree = DocumentScreensHost.Field<TreeList>(form, "treeList");
            // Reopened, the tree runs from the root to its second child (the new group after the
            // installed one) and then to that group's first child, the function.
            Assert.AreEqual("物料", tree.Nodes[0].Nodes[1].Nodes[0]["FCaption"]);
            form.Close();
        }

        [Test]
        public void LogicalTableKeepsItsColumnsAndARelationAndHoldsTheNodeWhileEdited()
        {
            // Two tables: item with FNumber, FName and FUnitID at orders 0 to 2, and unit with
            // FUnitID and FUnitName.
            Guid item = SeedMetadataTable("FNumber", "FName", "FUnitID");
            Guid unit = SeedMetadataTable("FUnitID", "FUnitName");
            // The primary table dialog picks item and checks all three of its columns.
            host.DialogSteps[typeof(SelectPrimaryTableForm)] = dialog =>
            {
                DocumentScreensHost.Field<ComboBox>(dialog, "cbbTable").SelectedValue = item;
                var columns = DocumentScreensHost.Field<CheckedListBox>(dialog, "lstColumns");
                for (int i = 0; i < columns.Items.Count; i++) columns.SetItemChecked(i, true);
                Click(dialog, "确定");
            };
            // The relation dialog picks unit and checks its second column, FUnitName. It then
            // pairs primary column index 2 with foreign index 0. The FPrimaryColumnID check below
            // confirms that the primary side is item's FUnitID.
            host.DialogSteps[typeof(CreateRelationTableForm)] = dialog =>
            {
                DocumentScreensHost.Field<ComboBox>(dialog, "cbbTable").SelectedValue = unit;
                DocumentScreensHost.Field<CheckedListBox>(dialog, "lstColumns").SetItemChecked(1, true);
                DocumentScreensHost.Field<ComboBox>(dialog, "cbbPrimaryColumn").SelectedIndex = 2;
                DocumentScreensHost.Field<ComboBox>(dialog, "cbbForeignColumn").SelectedIndex = 0;
                Click(dialog, "确定");
            };
            var form = host.Open(new LogicalTableForm());
            // AppendPTable runs with the Catalog node focused, and AppendLinkTable with the
            // relation tables node focused.
            Focus<FrameBase>(form, "Catalog");
            AdminScreensHost.Run(form, "AppendPTable");
            Focus<FrameBase>(form, "LogicalRelationTables");
            AdminScreensHost.Run(form, "AppendLinkTable");
            // After the link table is appended, its relation columns frame is the current frame.
            Assert.IsInstanceOf<RelationColumnsFrame>(DocumentScreensHost.Field<FrameBase>(form, "currentFrame"));

            var columnsFrame = Focus<LogicalColumnsFrame>(form, "LogicalColumns");
            // Index 1 is FName. Removing it leaves FNumber, FUnitID and FUnitName, as the saved
            // aliases show.
            DocumentScreensHost.Field<DevExpress.XtraEditors.ImageListBoxControl>(columnsFrame, "ilbcSelectColumns").SelectedIndex = 1;
            DocumentScreensHost.Field<DevExpress.XtraEditors.SimpleButton>(columnsFrame, "btnRemove").PerformClick();
            // With the removal unsaved, focusing Catalog gives back the same frame, and the one
            // dialog checked next is raised for it.
            Assert.AreSame(columnsFrame, Focus<FrameBase>(form, "Catalog"), "unsaved edits hold the node");
            Assert.AreEqual(1, host.Dialogs.Count);
            AdminScreensHost.Run(form, "Save");
            form.Close();
            // Still one dialog, so the save and the close added none.
            Assert.AreEqual(1, host.Dialogs.Count);

            DataTable columnsSaved = host.Rows("Select * From T_Metadata_LogicalColumn Order By FOrder");
            // Aliases ordered by FOrder: the two kept item columns, then FUnitName from the
            // relation.
            Assert.AreEqual(new[] { "FNumber", "FUnitID", "FUnitName" }, columnsSaved.Rows.Cast<DataRow>().Select(r => r["FAlias"]).ToArray());
            DataTable relation = host.Rows("Select * From T_Metadata_LogicalTableRelation");
            Assert.AreEqual(unit.ToString(), relation.Rows[0]["FForeignTableID"].ToString());
            // Row 1 of the saved columns is FUnitID. It must be the primary side of the one saved
            // column pair.
            Assert.AreEqual(1, host.Rows("Select * From T_Metadata_LogicalColumnRelation Where FPrimaryColumnID = '" + columnsSaved.Rows[1]["FRowID"]
                + "' And FTableRelationID = '" + relation.Rows[0]["FRowID"] + "'").Rows.Count);
            // The server builds the logical table's query with its relation joined.
            var builder = new Selvirio.Business.Metadata.SourceBuilder { DbAccess = host.Db };
            // SourceBuilder reads the saved logical table through the host's database. Its
            // uppercased script must contain JOIN, which shows the relation was stored in a form
            // the server uses.
            StringAssert.Contains("JOIN", builder.CreateScript(builder.CreateSource((Guid)host.Rows("Select FRowID From T_Metadata_LogicalTable").Rows[0][0], Guid.Empty)).ToUpper());

            form = host.Open(new LogicalTableForm());
            Assert.AreEqual("物料", DocumentScreensHost.Field<TreeList>(form, "treeList").Nodes[0].Nodes[0]["FCaption"]);
            Focus<FrameBase>(form, "LogicalRelationTables");
            var relationFrame = Focus<RelationColumnsFrame>(form, "LogicalRelationTable");
            // The relation frame lists the one column pair that was saved.
            Assert.AreEqual(1, DocumentScreensHost.Field<DevExpress.XtraEditors.ImageListBoxControl>(relationFrame, "ilbcRelation").Items.Count);
            form.Close();
        }

        [Test]
        public void DbInfoKeepsATableWithAFieldAndTheirPhysicalMetadata()
        {
            var form = host.Open(new DbInfoForm());
            AdminScreensHost.Run(form, "AppendTableInfo");
            // UpdateValue fills the table name and its three captions straight into the frame,
            // without going through editors.
            DocumentScreensHost.Field<TableInfoPropertyFrame>(form, "currentFrame").UpdateValue("t_Box", "箱", "箱", "Box");
            AdminScreensHost.Run(form, "Save");
            AdminScreensHost.Run(form, "AppendFieldInfo");
            DocumentScreensHost.Field<FieldInfoPropertyFrame>(form, "currentFrame").UpdateValue("FNumber", "编号", "編號", "Number");
            AdminScreensHost.Run(form, "Save");
            form.Close();
            CollectionAssert.IsEmpty(host.Dialogs);

            DataTable field = host.Rows("Select f.FOrder, t.FTableName From T_FieldInfo f Inner Join T_TableInfo t On t.FRowID = f.FTableID Where f.FFieldName = 'FNumber'");
            Assert.AreEqual("t_Box", field.Rows[0]["FTableName"]);
            // The first field of the table is saved with FOrder 1.
            Assert.AreEqual(1, Convert.ToInt32(field.Rows[0]["FOrder"]));
            // Each saved table and field gets its physical metadata row of the same id, under the default catalog.
            Assert.AreEqual(1, host.Rows("Select * From T_Metadata_SourceTable s Inner Join T_TableInfo t On t.FRowID = s.FRowID Where s.FTableType = 1 And s.FCatalogID = '"
                + SourceTableForm.DefaultCatalogId + "'").Rows.Count);
            Assert.AreEqual(1, host.Rows("Select * From V_MetadataColumn c Inner Join T_FieldInfo f On f.FRowID = c.FRowID Where c.FColumnName = 'FNumber'").Rows.Count);

            form = host.Open(new DbInfoForm());
            var tree = DocumentScreensHost.Field<TreeList>(form, "treeList");
            // The table's caption is its Chinese name followed by the table name in brackets.
            Assert.AreEqual("箱[t_Box]", tree.Nodes[0]["FCaption"]);
            Assert.AreEqual(1, tree.Nodes[0].Nodes[0].Nodes.Count);
            // A field a logical column takes is not deleted.
            Guid logical = Guid.NewGuid();
            host.Insert("T_Metadata_LogicalTable", new IgnoreCaseHashtable { { "FRowID", logical }, { "FChsName", "箱" } });
            host.Insert("T_Metadata_LogicalColumn", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FLogicalTableID", logical },
                { "FLinkColumnID", host.Rows("Select FRowID From T_FieldInfo").Rows[0][0] } });
            // Focuses the field, which sits two levels below the table node.
            tree.FocusedNode = tree.Nodes[0].Nodes[0].Nodes[0];
            AdminScreensHost.Run(form, "DeleteFieldInfo");
            // Dialogs go from 0 to 2: a confirmation, then the refusal, because the logical column
            // inserted above links to the field through FLinkColumnID.
            Assert.AreEqual(2, host.Dialogs.Count, "asked, then refused");
            // The field's node is still there after the refusal.
            Assert.AreEqual(1, tree.Nodes[0].Nodes[0].Nodes.Count);
            form.Close();
        }

        [Test]
        public void SystemParameterKeepsAModelWithAParameterOfTheBuiltInType()
        {
            host.DialogSteps[typeof(SystemParameterValueForm)] = dialog =>
            {
                // The dialog's text boxes in their collection order take the key, a Chinese name
                // and the value "2". The order of the controls decides which box gets which value.
                var boxes = dialog.Controls.OfType<TableLayoutPanel>().Single().Controls.OfType<TextBox>().ToArray();
                boxes[0].Text = "PrintCopies";
                boxes[1].Text = "打印份数";
                boxes[2].Text = "2";
            };
            var form = host.Open(new SystemParameterForm());
            // CanAddModel adds a model, and the model frame is read from modelInfoFrame instead of
            // currentFrame.
            AdminScreensHost.Run(form, "CanAddModel");
            var frame = DocumentScreensHost.Field<ModelInfoFrame>(form, "modelInfoFrame");
            Set(frame, "t1_txtModelKey", "Print");
            Set(frame, "t1_txtChsName", "打印");
            Set(frame, "t1_txtChtName", "打印");
            Set(frame, "t1_txtEnName", "Print");
            AdminScreensHost.Run(form, "Save");
            // The parameter list is on the second tab. CanAddPara is run there and is answered by
            // the SystemParameterValueForm step.
            DocumentScreensHost.Field<DevExpress.XtraTab.XtraTabControl>(frame, "xtraTabControl1").SelectedTabPageIndex = 1;
            AdminScreensHost.Run(form, "CanAddPara");
            AdminScreensHost.Run(form, "Save");
            form.Close();
            CollectionAssert.IsEmpty(host.Dialogs);

            DataTable saved = host.Rows("Select v.FParaValue, t.FIsSystemType From T_SystemParameters_ParaValue v Inner Join T_SystemParameters_Model m On m.FRowID = v.FModelID"
                + " Inner Join T_SystemParameters_ParaType t On t.FRowID = v.FParaTypeID Where m.FModelKey = 'Print' And v.FParameterKey = 'PrintCopies'");
            Assert.AreEqual("2", saved.Rows[0]["FParaValue"]);
            // The parameter's type row has FIsSystemType true, so it is the built-in type.
            Assert.AreEqual(true, saved.Rows[0]["FIsSystemType"]);

            form = host.Open(new SystemParameterForm());
            Assert.AreEqual("打印", DocumentScreensHost.Field<TreeList>(form, "treeList1").Nodes[0]["FCaption"]);
            form.Close();
        }

        [Test]
        public void PermissionTemplateAndImageResourceAreKeptAndATemplateWithoutAllNamesIsRefused()
        {
            var form = host.Open(new SchemaTemplateForm());
            AdminScreensHost.Run(form, "Append");
            // Template fields are written straight into the master source's current row instead of
            // through editors.
            var template = DocumentScreensHost.Field<Furious.Data.SmartSource>(form, "dsMaster").CurrentRowView;
            template["FChsName"] = "基础";
            template["FDescription"] = "打开与保存";
            AdminScreensHost.Run(form, "Save");
            // Only the Chinese name and the description are set, so the first save is refused.
            Assert.AreEqual(1, host.Dialogs.Count, "the missing names are refused");
            template["FChtName"] = "基礎";
            template["FEnName"] = "Basic";
            AdminScreensHost.Run(form, "Save");
            form.Close();
            Assert.AreEqual(1, host.Dialogs.Count);
            form = host.Open(new SchemaTemplateForm());
            Assert.AreEqual("打开与保存", DocumentScreensHost.Field<Furious.Data.SmartSource>(form, "dsMaster").CurrentRowView["FDescription"]);
            form.Close();

            var images = host.Open(new ImageSourceForm());
            AdminScreensHost.Run(images, "Append");
            var image = DocumentScreensHost.Field<Furious.Data.SmartSource>(images, "dsMaster").CurrentRowView;
            image["FImageKey"] = "Box";
            // Stores the hash that CalcHashcode gives for a blank 16 by 16 bitmap. After the save,
            // the stored FHashcode must be 20 bytes long.
            using (var bitmap = new System.Drawing.Bitmap(16, 16)) image["FHashcode"] = images.CalcHashcode(bitmap);
            AdminScreensHost.Run(images, "Save");
            images.Close();
            Assert.AreEqual(1, host.Dialogs.Count);
            Assert.AreEqual(20, ((byte[])host.Rows("Select FHashcode From T_ImageResource Where FImageKey = 'Box'").Rows[0][0]).Length);
        }
    }
}
