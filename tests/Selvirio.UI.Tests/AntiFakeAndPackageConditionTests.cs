/*
 * Tests two settings that are saved and then read back. The first is the anti-fake query view,
 * stored as documents in the server's document store under its function key. The second is a
 * package print function's packing conditions, written to system config by
 * AdvancePackageConditionForm and parsed by PackageConditionBuilder. A server host starts once per
 * process, and its store is taken from the global container. Each test gets a new
 * DocumentScreensHost and a request context for the domain on the current thread. Forms a test
 * opens by itself go into a static list that TearDown disposes.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using Selvirio.AppClient;
using Selvirio.Communication;
using Selvirio.Data;
using Selvirio.UI.Functionals;
using Unity;
using Constants = Selvirio.Business.Constants;
using FunctionalInfo = Selvirio.Business.FunctionalInfo;
using LcHashtable = Selvirio.Common.IgnoreCaseHashtable;

namespace Selvirio.UI.Tests
{
    /// <summary>
    /// The anti-fake query view saved and read back through the LabelCloud server stand-in's document store, and a
    /// package print function's packing limits saved by AdvancePackageConditionForm and read by PackageConditionBuilder.
    /// </summary>
    [TestFixture]
    public class AntiFakeAndPackageConditionTests
    {
        /// <summary>
        /// The domain the request context names; every document count below is queried under this
        /// domain.
        /// </summary>
        private const string Domain = "90000003";
        /// <summary>
        /// Static, so OneTimeSetUp in a later fixture instance of the same process finds it set and
        /// starts no second server.
        /// </summary>
        private static LabelCloud.Server.ServerHost server;
        private static MongoAccessBase store;
        private DocumentScreensHost host;
        private ServicePortal portal;
        /// <summary>
        /// Forms built by the tests themselves rather than by the host; TearDown disposes and
        /// empties the list after each test.
        /// </summary>
        private static readonly System.Collections.Generic.List<Form> opened = new System.Collections.Generic.List<Form>();

        [OneTimeSetUp]
        public void StartServer()
        {
            // The LabelCloud server stand-in in this process; MongoAccess binds to its document store once per process.
            if (server != null)
                return;
            // A free port and a data folder named with a new GUID give the server an endpoint and
            // storage of its own.
            server = new LabelCloud.Server.ServerHost("ServiceCenter", "127.0.0.1", Selvirio.Tests.ServerHost.FreePort(),
                Path.Combine(Path.GetTempPath(), "lcserver-" + Guid.NewGuid().ToString("N")));
            server.Start();
            // Taken from the global container after Start, and kept for the assertions that count
            // stored view documents.
            store = Selvirio.Common.Global.Instance.Container.Resolve<MongoAccessBase>();
        }

        [SetUp]
        public void Start()
        {
            host = new DocumentScreensHost();
            // The screen's calls run as the server runs a request of a client signed in to the domain.
            var request = new Request();
            // Request's private contextInfo is set through reflection, with the domain number as
            // its only entry.
            typeof(Request).GetField("contextInfo", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(request, new LcHashtable { { "DomainNumber", Domain } });
            portal = new ServicePortal(Selvirio.Common.Global.Instance.Container);
            // Binds the request to this thread, the one the screens run on; TearDown removes it
            // before anything else is disposed.
            portal.AppendCurrentThreadRequest(request);
        }

        [TearDown]
        public void Stop()
        {
            portal.RemoveCurrentThreadRequest();
            // Forms are disposed before the host, and the list is cleared so the next test starts
            // with none.
            opened.ForEach(form => form.Dispose());
            opened.Clear();
            host.Dispose();
        }

        /// <summary>
        /// Both constructor arguments get the same function key. The form is shown and pending
        /// messages are pumped before its private antiFakeViewSettingCtl is read through
        /// DocumentScreensHost.Field.
        /// </summary>
        private static AntiFakeViewSettingControl OpenView(string funcKey)
        {
            var form = new AntiFakeViewSettingForm(funcKey, funcKey) { FunctionalInfo = new LcHashtable { { "FInstanceKey", "print-1" } } };
            opened.Add(form);
            form.Show();
            System.Windows.Forms.Application.DoEvents();
            return DocumentScreensHost.Field<AntiFakeViewSettingControl>(form, "antiFakeViewSettingCtl");
        }

        /// <summary>
        /// Only the field and caption columns are set. The data type column is left empty here, yet
        /// the read-back at 301 finds it filled.
        /// </summary>
        private static void AddField(DataTable view, string field, string caption)
        {
            DataRow row = view.NewRow();
            row[Constants.Field_AntiFakeQueryView_Field] = field;
            row[Constants.Field_AntiFakeQueryView_Caption] = caption;
            view.Rows.Add(row);
        }

        [Test]
        public void AntiFakeQueryViewIsSavedAndReadBackForItsFunctionOnly()
        {
            // A key with nothing stored yet, so the view opens with no rows.
            AntiFakeViewSettingControl view = OpenView("Bolts_AntiFake");
            Assert.AreEqual(0, view.ViewTable.Rows.Count);
            AddField(view.ViewTable, "FItemName", "品名");
            AddField(view.ViewTable, "FBatchNo", "批号");
            view.SaveQueryView();

            // A new form reads the view back from the store, not from the table just edited.
            DataTable again = OpenView("Bolts_AntiFake").ViewTable;
            Assert.That(again.Rows.Cast<DataRow>().Select(r => r[Constants.Field_AntiFakeQueryView_Caption]), Is.EquivalentTo(new[] { "品名", "批号" }));
            Assert.AreEqual(typeof(string).FullName, again.Rows[0][Constants.Field_AntiFakeQueryView_DataTypeStr]);
            // Two documents for the key means one per row saved.
            Assert.AreEqual(2, store.GetDocumentCount(Domain, Constants.Doc_AntiFakeQueryView,
                new LcHashtable { { Constants.Field_AntiFakeQueryView_FuncKey, "Bolts_AntiFake" } }));
            // Another function key sees none of them, so views are kept per function.
            Assert.AreEqual(0, OpenView("Nuts_AntiFake").ViewTable.Rows.Count);
        }

        [Test]
        public void AntiFakeQueryViewWithAFieldLessRowIsNotSaved()
        {
            AntiFakeViewSettingControl view = OpenView("Washers_AntiFake");
            AddField(view.ViewTable, "FItemName", "品名");
            AddField(view.ViewTable, "", "无字段");

            // The save fails as a whole: the valid "FItemName" row is not stored either, so the
            // count for the key stays 0.
            Assert.Throws<Selvirio.Common.SelvirioException>(view.SaveQueryView);
            Assert.AreEqual(0, store.GetDocumentCount(Domain, Constants.Doc_AntiFakeQueryView,
                new LcHashtable { { Constants.Field_AntiFakeQueryView_FuncKey, "Washers_AntiFake" } }));
        }

        [Test]
        public void PackageConditionSavedFromThePackageViewIsWhatThePackingScreenReads()
        {
            FunctionalInfo functional = host.PackageView(typeof(AdvancePackageBarcodeForm));
            // Opened the way the shell opens it, through BarcodeBuilderLoadAdapter with the
            // functional built for the package view.
            var form = (AdvancePackageBarcodeForm)host.OpenThroughAdapter(new BarcodeBuilderLoadAdapter(), functional);
            // The condition window is modal: the user fills it in while it is shown.
            var user = new Timer { Interval = 100 };
            user.Tick += (sender, e) =>
            {
                var dialog = System.Windows.Forms.Application.OpenForms.OfType<AdvancePackageConditionForm>().FirstOrDefault();
                if (dialog == null)
                    return;
                user.Stop();
                dialog.UseCondition = true;
                // The columns are compare key, caption, valid type and value key, matching the
                // order checked at 348. The second row has no caption.
                dialog.Conditions.Rows.Add("FItemID", "物料", 1, "FConditionItemID");
                dialog.Conditions.Rows.Add("FAuxQty", null, 3, "FConditionQty");
                // The OK button is the SimpleButton whose text starts with "确定", inside the
                // dialog's only PanelControl.
                dialog.Controls.OfType<DevExpress.XtraEditors.PanelControl>().Single().Controls
                    .OfType<DevExpress.XtraEditors.SimpleButton>().First(b => b.Text.StartsWith("确定")).PerformClick();
            };
            user.Start();
            // Fires the "PackageCondition" action handler, which shows the condition dialog
            // modally.
            DocumentScreensHost.Run(form, "PackageCondition");

            // Exactly one message, the success text, is shown for the save.
            Assert.That(host.Messages, Is.EqualTo(new[] { "保存高级包装条件成功" }));
            // As StandardPackageForm reads the limits of its condition function.
            Assert.AreEqual(true, host.Settings.GetSystemConfig(functional.Key, "UseCondition") as bool?);
            var builder = new PackageConditionBuilder();
            // ConditionContent comes back as a Furious IgnoreCaseHashtable, which is what
            // CreateCondition takes.
            builder.CreateCondition((Furious.Common.IgnoreCaseHashtable)host.Settings.GetSystemConfig(functional.Key, "ConditionContent"));
            var item = builder.Conditions.Single(c => c.CompareKey == "FItemID");
            var qty = builder.Conditions.Single(c => c.CompareKey == "FAuxQty");
            Assert.AreEqual(new object[] { "物料", 1, "FConditionItemID" }, new object[] { item.Caption, item.ValidType, item.ValueKey });
            // The row saved without a caption reads back with its compare key "FAuxQty" as the
            // caption.
            Assert.AreEqual(new object[] { "FAuxQty", 3, "FConditionQty" }, new object[] { qty.Caption, qty.ValidType, qty.ValueKey });

            // A new dialog over the same functional and the barcode form's MasterSource loads both
            // stored rows and the UseCondition flag.
            var reopened = new AdvancePackageConditionForm { CurrentFunctional = functional, SettingDataSource = form.MasterSource };
            opened.Add(reopened);
            reopened.Show();
            System.Windows.Forms.Application.DoEvents();
            Assert.AreEqual(2, reopened.Conditions.Rows.Count);
            Assert.IsTrue(reopened.UseCondition);
        }

        [Test]
        public void PackageConditionWithoutItsBoxFieldIsNotSaved()
        {
            FunctionalInfo functional = host.Functional("Func_Desktop_Package_Print", "");
            var dialog = new AdvancePackageConditionForm { CurrentFunctional = functional };
            opened.Add(dialog);
            dialog.Show();
            System.Windows.Forms.Application.DoEvents();
            dialog.UseCondition = true;
            // The value key is null, the box field this row needs.
            dialog.Conditions.Rows.Add("FItemID", "物料", 1, null);

            // SaveCondition throws ArgumentException, and neither setting is written; UseCondition
            // is not stored ahead of the content.
            Assert.Throws<ArgumentException>(dialog.SaveCondition);
            Assert.IsNull(host.Settings.GetSystemConfig(functional.Key, "ConditionContent"));
            Assert.IsNull(host.Settings.GetSystemConfig(functional.Key, "UseCondition"));
        }
    }
}
