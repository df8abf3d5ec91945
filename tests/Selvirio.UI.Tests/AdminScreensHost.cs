using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Furious;
using Furious.Common;
using Furious.Data;
using Furious.Proxys;
using Selvirio.Business;
using Selvirio.UI;
using Unity;

namespace Selvirio.UI.Tests
{
    /// <summary>
    /// What the admin screens need around them, as the desktop shell gives it: Furious' Global with a container
    /// whose IProxyFactory hands out the configuration database (the SQLite SingleDbAccess the app server uses,
    /// over 023's Schema/Selvirio.sqlite.sql in a temp folder), and an MDI container the screen registers into.
    /// Global's UnityContainer is the desktop client's own Furious.Unity container (DesktopApplicationRun's), which
    /// controls such as MetadataTablePopupEdit resolve the proxy factory from.
    /// </summary>
    internal sealed class AdminScreensHost : IDisposable
    {
        private static readonly IUnityContainer Container = new UnityContainer();
        private readonly Furious.Unity.IUnityContainer clientContainer = new Furious.Unity.UnityContainer();
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ui-admin-" + Guid.NewGuid().ToString("N"));
        public readonly ISingleDbAccess Db;
        public readonly Shell Host = new Shell();
        /// <summary>The text of every modal window (message boxes, dialogs) shown meanwhile; each is answered "Yes/OK".</summary>
        public readonly System.Collections.Generic.List<string> Dialogs = new System.Collections.Generic.List<string>();
        private readonly Timer dialogWatch = new Timer { Interval = 200 };
        private readonly System.Collections.Generic.HashSet<Form> handled = new System.Collections.Generic.HashSet<Form>();
        /// <summary>What the user does in a dialog the screen opens (by its type); the dialog then closes with OK.</summary>
        public readonly System.Collections.Generic.Dictionary<Type, Action<Form>> DialogSteps = new System.Collections.Generic.Dictionary<Type, Action<Form>>();
        /// <summary>The client's language service ("LocalObj"): it answers the key and keeps what is written.</summary>
        public static readonly LangDouble Lang = new LangDouble();

        /// <summary>The LabelCloud server's domain service, as the newer screens resolve it ("ServerObj"): it keeps what it is given.</summary>
        public static readonly DomainDouble Domain = new DomainDouble();

        static AdminScreensHost()
        {
            // Local user settings (ConstantsClient) go to a temp folder, not the user's.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "ui-admin-home-" + Guid.NewGuid().ToString("N")));
            Container.RegisterInstance<IDomainService>("ServerObj", Domain);
            Container.RegisterInstance<Selvirio.Common.ILangService>("LocalObj", Lang);
            Container.RegisterInstance<IHelper>(new Helper());
        }

        public AdminScreensHost()
        {
            // Other fixtures of this process set Global's containers too: each host takes them again. The adapters
            // share one list, searched in the order added: it is emptied first, so this host's container is the only one.
            typeof(Selvirio.Common.Global).GetProperty("Container").SetValue(Selvirio.Common.Global.Instance, Container);
            new UnityContainerAdapter(Container).CleanAll();
            Global.Instance.ContainerAdapter = new UnityContainerAdapter(Container);
            Global.Instance.UnityContainer = clientContainer;
            Directory.CreateDirectory(folder);
            Db = new Furious.Data.SingleDbAccess(string.Format("Data Source={0};BinaryGUID=False;", Path.Combine(folder, "Selvirio.db3")),
                new DbAccess(new SqliteDbFactory()));
            Db.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", "Selvirio.sqlite.sql")));
            var proxyFactory = new LocalDb(Db);
            Container.RegisterInstance<IProxyFactory>(proxyFactory);
            // The server's script access reads its scripts from the configuration database it is given.
            Container.RegisterInstance<ISingleDbAccess>(Db);
            clientContainer.RegisterInstance<IProxyFactory>(proxyFactory);
            Host.Show();
            dialogWatch.Tick += (sender, e) => AnswerDialogs();
            dialogWatch.Start();
        }

        private void AnswerDialogs()
        {
            foreach (Form form in System.Windows.Forms.Application.OpenForms)
            {
                if (!form.Modal || !form.Visible || handled.Contains(form)) continue;
                Action<Form> step;
                if (DialogSteps.TryGetValue(form.GetType(), out step))
                {
                    handled.Add(form);
                    // Run from the dialog's own message loop, so the watch can answer what the step opens.
                    form.BeginInvoke(new Action(() =>
                    {
                        step(form);
                        if (form.Visible) form.DialogResult = DialogResult.OK;
                    }));
                    return;
                }
                var text = new System.Text.StringBuilder(form.Text);
                var message = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (message != null) text.Append(' ').Append(message.GetValue(form));
                AppendTexts(form, text);
                Dialogs.Add(text.ToString());
                Console.WriteLine("dialog: " + text);
                form.DialogResult = DialogResult.Yes;
                form.Close();
                return;
            }
        }

        private static void AppendTexts(Control parent, System.Text.StringBuilder text)
        {
            foreach (Control control in parent.Controls)
            {
                if (!string.IsNullOrEmpty(control.Text)) text.Append(" | ").Append(control.Text);
                AppendTexts(control, text);
            }
        }

        /// <summary>Opens a screen as the shell's load adapter does: Initialization, then shown in the MDI host.</summary>
        public T Open<T>(T screen) where T : MdiChildForm
        {
            screen.Initialization(new FunctionalInfo { Id = Guid.NewGuid(), Key = typeof(T).Name }, Host);
            screen.Show();
            System.Windows.Forms.Application.DoEvents();
            return screen;
        }

        public static void Register<TFrom, TTo>(string name) where TTo : TFrom
        {
            Container.RegisterType<TFrom, TTo>(name);
        }

        /// <summary>Runs an action as the shell's bar button does.</summary>
        public static void Run(MdiChildForm screen, string key)
        {
            screen.ActionHandlers[key](screen, new ActionEventArgs(null));
        }

        public void Insert(string table, IgnoreCaseHashtable row)
        {
            DocumentScreensHost.Insert(Db, table, row);
        }

        public DataTable Rows(string sql)
        {
            return Db.ExecuteTable(sql);
        }

        public void Dispose()
        {
            dialogWatch.Dispose();
            Host.Close();
            Host.Dispose();
            // The fixtures after this one start with no containers of this host.
            Global.Instance.ContainerAdapter.CleanAll();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        internal sealed class Shell : ContainerForm
        {
            public Shell()
            {
                IsMdiContainer = true;
            }
        }

        internal sealed class DomainDouble : IDomainService
        {
            public readonly System.Collections.Generic.Dictionary<string, Selvirio.Common.IgnoreCaseHashtable> Configs =
                new System.Collections.Generic.Dictionary<string, Selvirio.Common.IgnoreCaseHashtable>();
            public readonly System.Collections.Generic.List<string> Freebacks = new System.Collections.Generic.List<string>();
            public Selvirio.Common.IgnoreCaseHashtable GetDomainConfig(string domainNumber)
            {
                Selvirio.Common.IgnoreCaseHashtable config;
                return Configs.TryGetValue(domainNumber, out config) ? config : new Selvirio.Common.IgnoreCaseHashtable();
            }
            public void SaveDomainConfig(string domainNumber, Selvirio.Common.IgnoreCaseHashtable config) { Configs[domainNumber] = config; }
            public void PostFreeback(string freebackInfo) { Freebacks.Add(freebackInfo); }
            public Selvirio.Common.IgnoreCaseHashtable GetDomainDetailByNumber(string domainNumber) { throw new NotSupportedException(); }
            public System.Collections.Generic.IList<string> GetDomainHonor(string domainNumber) { throw new NotSupportedException(); }
            public long GetDomainLabelCount(string domainNumber) { throw new NotSupportedException(); }
            public void ConfirmInvitation(string invitationCode, string domainNumber) { throw new NotSupportedException(); }
            public string CreateDomain(Selvirio.Common.IgnoreCaseHashtable domainProperty) { throw new NotSupportedException(); }
            public byte[] GetRsaPrivateKey(string loginMail) { throw new NotSupportedException(); }
        }

        internal sealed class LangDouble : Selvirio.Common.ILangService
        {
            public readonly Selvirio.Common.IgnoreCaseHashtable Written = new Selvirio.Common.IgnoreCaseHashtable();
            public string GetStringByLang(string key) { return GetStringByLang(null, key, false); }
            public string GetStringByLang(string langCode, string key, bool throwError)
            {
                return Written.ContainsKey(langCode + "/" + key) ? (string)Written[langCode + "/" + key] : key;
            }
            public string GetStringByLang(string domainNumber, string langCode, string key, bool throwError) { return GetStringByLang(langCode, key, throwError); }
            public void WriteStringByLang(string langCode, string key, string langString) { Written[langCode + "/" + key] = langString; }
            public Selvirio.Common.IgnoreCaseHashtable GetSuportLanguages() { return new Selvirio.Common.IgnoreCaseHashtable { { "zh-CN", "简体中文" }, { "en-US", "English" } }; }
        }

        /// <summary>The client's proxy factory, with the configuration database (and the server's script access over it) in process instead of behind 033.</summary>
        private sealed class LocalDb : IProxyFactory
        {
            private readonly ISingleDbAccess db;
            public LocalDb(ISingleDbAccess db) { this.db = db; }
            public object ResolveProxy(Type t, string serviceKey) { return t == typeof(ISingleDbAccess) ? db : t == typeof(Selvirio.Business.ISmartDbAccess) ? new Selvirio.Business.SmartDbAccess(db) : null; }
            public object ResolveProxy(Type t) { return ResolveProxy(t, null); }
            public T ResolveProxy<T>(string serviceKey) { return (T)ResolveProxy(typeof(T), serviceKey); }
            public T ResolveProxy<T>() { return (T)ResolveProxy(typeof(T), null); }
        }
    }
}
