/*
 * Checks the menu SelvirioService builds for a user. SetUp seeds account A01, user "admin" with
 * one role, a Desktop root node with two child nodes, and three functions that use
 * PlainLoadAdapter. The role gets mixed permission settings. The database and a
 * ServerSessionManager are then registered in the shared FuriousHost container. The tests call
 * GetFunctionalsByUser and check that functions the user may not open, groups left empty, other
 * users and other client types are trimmed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Furious.Authentication;
using Furious.Common;
using Furious.Data;
using NUnit.Framework;
using Unity;

namespace Selvirio.Business.Tests
{
    /// <summary>
    /// The menu a user gets from SelvirioService (033's ISelvirioService), trimmed by permissions and by
    /// the licence check; no License.licx exists, so the session manager's no-licence fallback applies.
    /// </summary>
    [TestFixture]
    public class SelvirioServiceTests
    {
        private ConfigDb dbs;
        /// <summary>
        /// The node and function ids are kept as fields so the assertions can match them.
        /// </summary>
        private readonly Guid root = Guid.NewGuid(), stock = Guid.NewGuid(), report = Guid.NewGuid();
        private readonly Guid barcode = Guid.NewGuid(), hidden = Guid.NewGuid(), daily = Guid.NewGuid();

        [SetUp]
        public void SetUp()
        {
            dbs = new ConfigDb();
            var db = dbs.CreateConfig();
            Guid erp = Guid.NewGuid(), instance = Guid.NewGuid(), user = Guid.NewGuid(), role = Guid.NewGuid(), adapter = Guid.NewGuid();
            ConfigDb.Insert(db, "T_Erp", new IgnoreCaseHashtable { { "FRowID", erp }, { "FName", "K3" } });
            ConfigDb.Insert(db, "T_ErpInstance", new IgnoreCaseHashtable { { "FRowID", instance }, { "FErpID", erp }, { "FNumber", "A01" } });
            ConfigDb.Insert(db, "T_User", new IgnoreCaseHashtable { { "FRowID", user }, { "FInstanceID", instance }, { "FName", "admin" } });
            ConfigDb.Insert(db, "T_Role", new IgnoreCaseHashtable { { "FRowID", role }, { "FChsName", "仓管" } });
            ConfigDb.Insert(db, "T_RoleMapping", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FRoleID", role }, { "FUserID", user } });
            // The function rows reference the adapter by its assembly-qualified type name.
            ConfigDb.Insert(db, "T_LoadAdapter", new IgnoreCaseHashtable { { "FRowID", adapter }, { "FFullTypeName", typeof(PlainLoadAdapter).AssemblyQualifiedName } });

            // Only the root carries a client type (Desktop) and has no parent; its two children
            // have type 0.
            AddNode(db, root, null, 1, (int)ClientType.Desktop);
            AddNode(db, stock, root, 1, 0);
            AddNode(db, report, root, 2, 0);

            AddFunctional(db, barcode, stock, "Barcode", adapter, 1);
            AddFunctional(db, hidden, stock, "Hidden", adapter, 2);
            AddFunctional(db, daily, report, "Daily", adapter, 1);

            // Barcode can be opened but not deleted, and Hidden cannot be opened. Daily has a
            // CanOpen schema with no setting for the role, so it is left out. That leaves the
            // report node with no functions, and it is dropped.
            Grant(db, role, barcode, "CanOpen", true);
            Grant(db, role, barcode, "Delete", false);
            Grant(db, role, hidden, "CanOpen", false);
            AddPermission(db, daily, "CanOpen");

            var container = FuriousHost.Container;
            container.RegisterInstance<ISingleDbAccess>(db);
            container.RegisterInstance<ISessionManager>(new ServerSessionManager());
        }

        [TearDown]
        public void TearDown()
        {
            dbs.Dispose();
        }

        private static void AddNode(ISingleDbAccess db, Guid id, Guid? parent, int order, int type)
        {
            // A missing parent becomes null, which Insert stores as DBNull.
            ConfigDb.Insert(db, "T_FunctionalNode", new IgnoreCaseHashtable
            {
                { "FRowID", id }, { "FParentID", parent.HasValue ? (object)parent.Value : null }, { "FType", type }, { "FOrder", order }, { "FChsName", "node" + order }
            });
        }

        private static void AddFunctional(ISingleDbAccess db, Guid id, Guid node, string key, Guid adapter, int order)
        {
            ConfigDb.Insert(db, "T_Functional", new IgnoreCaseHashtable
            {
                { "FRowID", id }, { "FNodeID", node }, { "FKey", key }, { "FFuncType", adapter }, { "FOrder", order }, { "FChsName", key }
            });
        }

        private static Guid AddPermission(ISingleDbAccess db, Guid functional, string key)
        {
            var id = Guid.NewGuid();
            ConfigDb.Insert(db, "T_Permission_Schema", new IgnoreCaseHashtable { { "FRowID", id }, { "FFunctionalID", functional }, { "FPermissionKey", key }, { "FType", 1 } });
            return id;
        }

        private static void Grant(ISingleDbAccess db, Guid role, Guid functional, string key, bool canUse)
        {
            // Each grant adds its own permission schema row, then a role setting for it.
            var schema = AddPermission(db, functional, key);
            ConfigDb.Insert(db, "T_Permission_Setting", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FSchemaID", schema }, { "FRoleID", role }, { "FCanUse", canUse } });
        }

        [Test]
        public void UserGetsOnlyTheFunctionsTheyMayOpen()
        {
            var service = new SelvirioService();
            var authInfo = new SelvirioAuthInfo { UserId = "admin", ErpAccountNumber = "A01" };

            FuncationalGroupInfo menu = service.GetFunctionalsByUser(authInfo, ClientType.Desktop);

            Assert.AreEqual(root, menu.GroupID);
            Assert.AreEqual(1, menu.ChildGroups.Count, "a group left without functions is dropped");
            var group = menu.ChildGroups[0];
            Assert.AreEqual(stock, group.GroupID);
            Assert.AreEqual(1, group.ChildFunctionals.Count);
            var functional = group.ChildFunctionals[0];
            Assert.AreEqual("Barcode", functional.Key);
            // The permission map holds both the granted and the denied key.
            Assert.IsTrue(functional.Permissions["CanOpen"]);
            Assert.IsFalse(functional.Permissions["Delete"]);
        }

        [Test]
        public void OtherUserOrClientTypeGetsNoFunctions()
        {
            var service = new SelvirioService();

            // An unknown user still gets a menu object, but with no groups or functions in it.
            var stranger = service.GetFunctionalsByUser(new SelvirioAuthInfo { UserId = "guest", ErpAccountNumber = "A01" }, ClientType.Desktop);
            Assert.AreEqual(0, stranger.ChildGroups.Count + stranger.ChildFunctionals.Count);

            // No root node has the Compact type, so the result is null rather than an empty menu.
            Assert.IsNull(service.GetFunctionalsByUser(new SelvirioAuthInfo { UserId = "admin", ErpAccountNumber = "A01" }, ClientType.Compact));
        }

        /// <summary>The load adapter a function names; it adds no functions of its own.</summary>
        public class PlainLoadAdapter : ILoadAdapter
        {
            /// <summary>
            /// Every member returns null or false, or does nothing, so the adapter adds no
            /// functions or extensions to the menu.
            /// </summary>
            public IFunctional LoadFunctional(FunctionalInfo functionalInfo) { return null; }
            public ActionInfo EditorAction { get { return null; } }
            public ActionHandler EditorActionHandler { get { return null; } }
            public bool HasExtendFunctional { get { return false; } }
            public FuncationalGroupInfo GetExtendFunctionals(SelvirioAuthInfo authInfo, FunctionalInfo functionalInfo) { return null; }
            public bool IsSupportDataExchange { get { return false; } }
            public void ExportFunctionl(DataExchangeDocument xmlDoc, Guid functionalId, Guid ownerId) { }
            public void ImportFunctionl(DataRowView parentNodeInfo, SmartSource dsFunctionl, DataExchangeDocument xmlDoc) { }
        }

        /// <summary>The app server's session manager: the framework's base with its licence rules.</summary>
        private class ServerSessionManager : SessionManagerBase
        {
            /// <summary>
            /// The passport map stays empty, and CreatePassport yields null.
            /// </summary>
            private readonly Dictionary<Guid, Passport> passports = new Dictionary<Guid, Passport>();

            protected override Passport CreatePassport(AuthenticationInfo authenticationInfo)
            {
                return null;
            }

            public override Dictionary<Guid, Passport> GetAllPassport()
            {
                return passports;
            }
        }
    }
}
