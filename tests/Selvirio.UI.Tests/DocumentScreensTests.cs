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
    }
}
