using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraTabbedMdi;
using Furious;
using Furious.Authentication;
using Furious.Common;
using Furious.Data;
using Furious.Proxys;
using Selvirio.Business;
using Unity;

namespace Selvirio.UI.Tests
{
    /// <summary>
    /// What the document screens need around them, as the desktop client gives it: Furious' Global with a
    /// container, a logged-in passport (ERP account 001), and a proxy factory whose services are the app
    /// server's own (BarcodeService, SmartDbAccess) over one SQLite database: 023's Schema/Selvirio.sqlite.sql,
    /// with the account's ERP tables beside it. The shell is the desktop's XtraMainForm.
    /// </summary>
    internal sealed class DocumentScreensHost : IDisposable
    {
        public const string Account = "001";
        private static readonly IUnityContainer Container = new UnityContainer();
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ui-documents-" + Guid.NewGuid().ToString("N"));
        public readonly ISingleDbAccess Db;
        public readonly Shell Host;
        public readonly Guid Erp = Guid.NewGuid();
        public readonly List<string> Messages = new List<string>();
        private readonly Timer messageCloser = new Timer { Interval = 50 };

        static DocumentScreensHost()
        {
            Global.Instance.ContainerAdapter = new UnityContainerAdapter(Container);
            Global.Instance.UnityContainer = Container;
            Container.RegisterInstance<IHelper>(new Helper());
        }

        public DocumentScreensHost()
        {
            Directory.CreateDirectory(folder);
            Db = new Furious.Data.SingleDbAccess(string.Format("Data Source={0};BinaryGUID=False;", Path.Combine(folder, "Selvirio.db3")),
                new DbAccess(new SqliteDbFactory()));
            Db.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", "Selvirio.sqlite.sql")));
            Container.RegisterInstance<ISingleDbAccess>(Db);
            Container.RegisterInstance<ISmartDbAccess>(new SmartDbAccess(Db));
            Container.RegisterInstance<IBarcodeService>(new BarcodeService(Container));
            Container.RegisterInstance<IProxyFactory>(new LocalServices());
            Global.Instance["Passport"] = new Passport(new Session(), new SelvirioAuthInfo { UserId = "admin", ErpAccountNumber = Account });

            Insert("T_Erp", new IgnoreCaseHashtable { { "FRowID", Erp }, { "FName", "ERP" } });
            Insert("T_ErpInstance", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FErpID", Erp }, { "FNumber", Account }, { "FName", "Account 001" } });

            // Every message box the screens raise is recorded and closed, as a user would answer it.
            messageCloser.Tick += (sender, e) =>
            {
                foreach (Form form in System.Windows.Forms.Application.OpenForms)
                {
                    if (form.Modal && form.GetType().Name.Contains("MessageBox"))
                    {
                        System.Reflection.FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        Messages.Add(text == null ? form.Text : (string)text.GetValue(form));
                        form.Close();
                        return;
                    }
                }
            };
            messageCloser.Start();
            Host = new Shell();
            Host.Show();
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>A T_Functional row of the ERP, with the load adapter's form type name.</summary>
        public FunctionalInfo Functional(string key, string fullTypeName)
        {
            Guid id = Guid.NewGuid();
            Insert("T_Functional", new IgnoreCaseHashtable { { "FRowID", id }, { "FOwnerID", Erp }, { "FKey", key }, { "FChsName", key },
                { "FChtName", key }, { "FEnName", key }, { "FFullTypeName", fullTypeName } });
            var info = new FunctionalInfo { Id = id, Key = key };
            info.Properties.CopyFrom(Db.ExecuteDbRecord("Select * From T_Functional Where FRowID = @FRowID", new IgnoreCaseHashtable { { "@FRowID", id } }));
            foreach (string permission in new[] { "CanOpen", "CanAdd", "CanEdit", "CanDelete" })
                info.Permissions[permission] = true;
            return info;
        }

        /// <summary>A metadata source table of the ERP with the given columns; returns (table id, column ids).</summary>
        public KeyValuePair<Guid, Guid[]> MetadataTable(string tableName, params string[] columns)
        {
            Guid table = Guid.NewGuid();
            Insert("T_Metadata_SourceTable", new IgnoreCaseHashtable { { "FRowID", table }, { "FTableType", 1 }, { "FOwnerID", Erp },
                { "FTableName", tableName }, { "FChsName", tableName }, { "FChtName", tableName }, { "FEnName", tableName }, { "FOrder", 1 } });
            var ids = new Guid[columns.Length];
            for (int i = 0; i < columns.Length; i++)
            {
                ids[i] = Guid.NewGuid();
                Insert("T_Metadata_SourceColumn", new IgnoreCaseHashtable { { "FRowID", ids[i] }, { "FOwnerID", Erp }, { "FTableID", table },
                    { "FColumnName", columns[i] }, { "FChsName", columns[i] }, { "FChtName", columns[i] }, { "FEnName", columns[i] }, { "FOrder", i } });
            }
            return new KeyValuePair<Guid, Guid[]>(table, ids);
        }

        public void Insert(string table, IgnoreCaseHashtable row)
        {
            var args = new IgnoreCaseHashtable();
            foreach (var pair in row)
                args["@" + pair.Key] = pair.Value is Guid ? pair.Value.ToString() : pair.Value ?? DBNull.Value;
            Db.ExecuteNonQuery(string.Format("Insert Into {0} ({1}) Values (@{2})", table, string.Join(",", row.Keys),
                string.Join(",@", row.Keys)), args);
        }

        public DataTable Rows(string sql)
        {
            return Db.ExecuteTable(sql);
        }

        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                System.Reflection.FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null) return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static void Call(object owner, string method, params object[] args)
        {
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>Runs an action of the screen as the shell's bar button does.</summary>
        public static void Run(IFunctional screen, string key)
        {
            screen.ActionHandlers[key](screen, new ActionEventArgs(new ActionInfo { Key = key }));
            System.Windows.Forms.Application.DoEvents();
        }

        public void Dispose()
        {
            messageCloser.Stop();
            Host.Close();
            Host.Dispose();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>The desktop shell: an MDI main form with its bar manager and tabbed MDI manager.</summary>
        internal sealed class Shell : XtraMainForm
        {
            private readonly BarManager barManager = new BarManager();
            private readonly XtraTabbedMdiManager mdiManager = new XtraTabbedMdiManager();

            public Shell()
            {
                IsMdiContainer = true;
                barManager.Form = this;
                mdiManager.MdiParent = this;
            }

            protected override BarManager CurrentBarManager { get { return barManager; } }

            protected override XtraTabbedMdiManager CurrentMdiManager { get { return mdiManager; } }
        }

        /// <summary>The client's proxy factory, with the app server's services in process instead of behind 033.</summary>
        private sealed class LocalServices : IProxyFactory
        {
            public object ResolveProxy(Type t, string serviceKey) { return Container.Resolve(t); }
            public object ResolveProxy(Type t) { return ResolveProxy(t, null); }
            public T ResolveProxy<T>(string serviceKey) { return (T)ResolveProxy(typeof(T), serviceKey); }
            public T ResolveProxy<T>() { return (T)ResolveProxy(typeof(T), null); }
        }
    }
}
