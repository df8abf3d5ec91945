/*
 * Base form that gives its subclasses shared services and settings. Properties resolve the global
 * containers, proxies, helper and logger on demand. Each form type keeps its settings in its own
 * XML element inside one config file in the application's base directory. On load, outside the
 * designer, the form applies a globally stored icon and then calls OnInitLocalLangStrings. Execute
 * wraps an action so that a failure ends in an error message box.
 */
using System;
using System.IO;
using System.Xml;
using DevExpress.XtraEditors;
using Furious;
using Furious.Common;
using Furious.Data;
using Furious.Proxys;
using Selvirio.Business;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;
using log4net;
using ILog = log4net.ILog;

namespace Selvirio.UI
{
    public partial class SelvirioForm : XtraForm
    {
        /// <summary>
        /// Loaded once from the application's base directory and shared by SaveConfig and
        /// ConfigElement of every form, so each save writes the same document; edits stay in memory
        /// until a save.
        /// </summary>
        private static XmlDocument configDocument;
        /// <summary>
        /// Cached per instance once ConfigElement finds or creates the element named after the
        /// runtime type.
        /// </summary>
        private XmlElement configElement;
        private ILog logger;

        /// <summary>
        /// Selvirio.Common.Global is a different type from the unqualified Global used by
        /// ContainerAdapter and OnLoad.
        /// </summary>
        protected Selvirio.Common.Global GlobalObject
        {
            get
            {
                return Selvirio.Common.Global.Instance;
            }
        }

        /// <summary>
        /// The client's language service (LabelCloud generation; as SelvirioControl.LangService).
        /// </summary>
        protected static Selvirio.Common.ILangService Lang
        {
            get
            {
                // Resolved under the name LocalObj on every access; nothing is cached.
                return Selvirio.Common.Global.Instance.Container.Resolve<Selvirio.Common.ILangService>("LocalObj");
            }
        }

        /// <summary>
        /// The record of the function that opened the form (LabelCloud generation; set by its opener).
        /// </summary>
        public Selvirio.Common.IgnoreCaseHashtable FunctionalInfo { get; set; }

        /// <summary>
        /// The app instance that FunctionalInfo belongs to, as MdiChildControl.AppInstanceInfo finds it.
        /// </summary>
        public Selvirio.Common.IgnoreCaseHashtable AppInstanceInfo
        {
            get
            {
                // A found result is cached. A null FunctionalInfo returns null without caching,
                // and a null lookup result is fetched again on the next access.
                if (this.appInstanceInfo != null)
                {
                    return this.appInstanceInfo;
                }
                if (this.FunctionalInfo == null)
                {
                    return null;
                }
                // The app is looked up by the current domain number and the function's FNumber
                // entry.
                var appStore = this.GlobalObject.Container.Resolve<LabelCloud.Business.AppPlugs.IAppStore>("ServerObj");
                this.appInstanceInfo = appStore.GetAppDetailByFunctional(this.GlobalObject.GetDomainNumber(),
                    this.FunctionalInfo.GetString("FNumber"));
                return this.appInstanceInfo;
            }
        }

        private Selvirio.Common.IgnoreCaseHashtable appInstanceInfo;

        protected IContainerAdapter ContainerAdapter
        {
            get
            {
                return Global.Instance.ContainerAdapter;
            }
        }

        protected IProxyFactory ProxyFactory
        {
            get
            {
                // Every access resolves again, so DbSelvirio and CommonHelper get whatever the
                // container supplies at that moment.
                return this.ContainerAdapter.Resolve<IProxyFactory>();
            }
        }

        protected ISingleDbAccess DbSelvirio
        {
            get
            {
                return this.ProxyFactory.ResolveProxy<ISingleDbAccess>();
            }
        }

        protected IHelper CommonHelper
        {
            get
            {
                return this.ContainerAdapter.Resolve<IHelper>();
            }
        }

        protected bool IsDesignMode
        {
            get
            {
                // Also true at run time whenever the form has any Site, not only when DesignMode
                // is set.
                return base.DesignMode || this.Site != null;
            }
        }

        /// <summary>
        /// Writes the in-memory settings over Selvirio.config; it throws rather than create the
        /// file, so ConfigDocument must have been read first.
        /// </summary>
        protected void SaveConfig()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Selvirio.config");
            if (!File.Exists(path))
            {
                throw new FuriousException("config file 'Selvirio.config' is not exists!");
            }
            // Writes the whole shared document, so unsaved edits that other forms made through
            // ConfigElement are written as well.
            this.ConfigDocument.Save(path);
        }

        protected XmlDocument ConfigDocument
        {
            get
            {
                // The document is loaded once per process into the static field, and later changes
                // to the file on disk are not reread.
                if (configDocument == null)
                {
                    string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Selvirio.config");
                    if (!File.Exists(path))
                    {
                        // A missing file is first created with only an empty configuration root,
                        // written in the system default encoding, so the Load below has a
                        // document.
                        XmlTextWriter textWriter = new XmlTextWriter(path, System.Text.Encoding.Default) { Formatting = Formatting.Indented };
                        textWriter.WriteStartDocument();
                        textWriter.WriteStartElement("configuration");
                        textWriter.WriteEndDocument();
                        textWriter.Flush();
                        textWriter.Close();
                    }
                    configDocument = new XmlDocument();
                    // With no resolver, external references such as a DTD are not fetched during
                    // Load.
                    configDocument.XmlResolver = null;
                    configDocument.Load(path);
                }
                return configDocument;
            }
        }

        protected XmlElement ConfigElement
        {
            get
            {
                if (this.configElement == null)
                {
                    // Searches the whole document for an element named after the runtime type's
                    // full name. For example, a subclass Selvirio.UI.X looks for //Selvirio.UI.X,
                    // so each subclass has its own settings.
                    this.configElement = this.ConfigDocument.SelectSingleNode(string.Format("//{0}", this.GetType().FullName)) as XmlElement;
                    if (this.configElement == null)
                    {
                        this.configElement = this.ConfigDocument.CreateElement(this.GetType().FullName);
                        if (this.ConfigDocument.DocumentElement != null)
                        {
                            this.ConfigDocument.DocumentElement.AppendChild(this.configElement);
                        }
                        // The file is saved as soon as the element is created, so the empty
                        // element is on disk even if SaveConfig is never called.
                        this.ConfigDocument.Save(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Selvirio.config"));
                    }
                }
                return this.configElement;
            }
        }

        protected ILog Logger
        {
            get
            {
                if (this.logger == null)
                {
                    // Double-checked so the logger is created once; it is named after the runtime
                    // type, so messages from a subclass carry the subclass name.
                    lock (this)
                    {
                        if (this.logger == null)
                        {
                            this.logger = LogManager.GetLogger(this.GetType());
                        }
                    }
                }
                return this.logger;
            }
        }
        /// <summary>
        /// Runs an action of the form and shows its failure (LabelCloud generation; as SelvirioControl.Execute).
        /// </summary>
        protected void Execute(Action func)
        {
            try
            {
                func();
            }
            catch (Exception exception)
            {
                // A SelvirioException is shown without logging, while any other exception is
                // logged first. Neither is rethrown, and both reach the user only through the
                // message box.
                if (!(exception is Selvirio.Common.SelvirioException))
                {
                    this.Logger.Error(exception);
                }
                LtMessageBox.MessageError(exception.Message);
            }
        }

        public SelvirioForm()
        {
            this.InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad raises Load first, so Load handlers run before the icon and texts are
            // set.
            base.OnLoad(e);
            if (!this.IsDesignMode && Global.Instance["Icon"] != null)
            {
                // The stored value is cast directly, so whatever is kept under this key must be an
                // Icon.
                this.Icon = (System.Drawing.Icon)Global.Instance["Icon"];
            }
            if (!this.IsDesignMode)
            {
                this.OnInitLocalLangStrings();
            }
        }

        /// <summary>
        /// The newer forms set their texts in the client's language here (as SelvirioControl's), after Load.
        /// </summary>
        protected virtual void OnInitLocalLangStrings()
        {
        }
    }
}
