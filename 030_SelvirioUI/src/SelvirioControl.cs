/*
 * Base control for the UI. It gives subclasses the global object, services resolved from its
 * container, a per-type logger, and a guarded Execute that reports exceptions in a message box. It
 * also keeps a per-user XML file, Selvirio.config, whose document is loaded once for all
 * instances. In that file each control type owns an element named after its full type name. At run
 * time OnLoad sets the menu font and then calls a hook for local language strings.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.IO;
using System.Text;
using DevExpress.XtraEditors;
using Selvirio.Common;
using Selvirio.Data;
using log4net;
using Microsoft.Practices.Unity;

namespace Selvirio.UI
{
    /// <summary>
    /// 通用控件基类，主要提供公共功能支持
    /// </summary>
    public class SelvirioControl : XtraUserControl
    {
        #region Methods

        protected static Global GlobalObject { get { return Global.Instance; } }

        /// <summary>
        /// Resolved from the container under "ServerObj" on every access; LangService uses
        /// "LocalObj".
        /// </summary>
        protected ISingleDbAccess DbSelvirio
        {
            get
            {
                return Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
            }
        }

        protected ILangService LangService
        {
            get
            {
                return Global.Instance.Container.Resolve<ILangService>("LocalObj");
            }
        }

        protected bool IsDesignMode
        {
            get
            {
                // Any control placed on a site counts as design mode here, as well as the designer
                // flag.
                return base.DesignMode || (Site != null);
            }
        }

        #region 配置文件管理

        protected void SaveConfig()
        {
            string configPath = Path.Combine(Global.CurrentUserAppDataDir, "Selvirio.config");
            // Unlike ConfigDocument, this does not create the file; a missing file throws
            // SelvirioException before anything is written.
            if (!File.Exists(configPath))
            {
                throw new SelvirioException("config file 'Selvirio.config' is not exists!");
            }

            ConfigDocument.Save(configPath);
        }

        protected XmlDocument ConfigDocument
        {
            get
            {
                // The document is loaded once and shared by all control instances, so every
                // instance saves the same in-memory document.
                if (configDocument == null)
                {
                    string configPath = Path.Combine(Global.CurrentUserAppDataDir, "Selvirio.config");

                    if (!File.Exists(configPath))
                    {
                        // A missing file is created holding only an empty configuration root,
                        // written in the system default encoding, and then loaded.
                        XmlTextWriter writer = new XmlTextWriter(configPath, Encoding.Default);
                        writer.Formatting = Formatting.Indented;
                        writer.WriteStartDocument();
                        writer.WriteStartElement("configuration");
                        writer.WriteEndDocument();
                        writer.Flush();
                        writer.Close();
                    }

                    configDocument = new XmlDocument();
                    configDocument.Load(configPath);
                }

                return configDocument;
            }
        }

        protected XmlElement ConfigElement
        {
            get
            {
                // Cached per instance; the first read searches the whole document for an element
                // named after the control's full type name.
                if (configElement == null)
                {
                    configElement = ConfigDocument.SelectSingleNode(string.Format("//{0}", this.GetType().FullName)) as XmlElement;

                    if (configElement == null)
                    {
                        // When no such element exists, it is created, appended under the root and
                        // saved at once, so it is on disk before any settings are added.
                        configElement = ConfigDocument.CreateElement(this.GetType().FullName);

                        if (ConfigDocument.DocumentElement != null)
                        {
                            ConfigDocument.DocumentElement.AppendChild(configElement);
                        }

                        string configPath = Path.Combine(Global.CurrentUserAppDataDir, "Selvirio.config");
                        ConfigDocument.Save(configPath);
                    }
                }
                return configElement;
            }
        }

        //配置文件
        private static XmlDocument configDocument = null;
        /// <summary>
        /// Per instance, unlike the static document it belongs to.
        /// </summary>
        private XmlElement configElement = null;
        #endregion

        #region Init

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // In design mode neither the font nor the language hook is applied.
            if (IsDesignMode)
            {
                return;
            }

            this.Font = System.Drawing.SystemFonts.MenuFont;
            this.OnInitLocalLangStrings();
        }

        /// <summary>
        /// Internal, so only types in this assembly can override it.
        /// </summary>
        internal virtual void OnInitLocalLangStrings()
        {

        }

        #endregion

        protected void Execute(Action func)
        {
            try
            {
                // The exception does not reach the caller; after the message box, execution
                // continues after the Execute call.
                func();
            }
            catch (Exception exception)
            {
                // SelvirioException counts as an expected message for the user and is not logged;
                // every other exception is logged before it is shown.
                if (!(exception is SelvirioException))
                {
                    Logger.Error(exception);
                }
                LtMessageBox.MessageError(exception.Message);
            }
        }
        #endregion

        #region Logging

        protected ILog Logger
        {
            get
            {
                if (logger == null)
                {
                    // Double-checked so that each instance creates the logger for its runtime type
                    // only once.
                    lock (this)
                    {
                        if (logger == null)
                        {
                            logger = LogManager.GetLogger(this.GetType());
                        }
                    }
                }
                return logger;
            }
        }

        private ILog logger = null;

        #endregion

        #region Ctor

        public SelvirioControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SelvirioControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "SelvirioControl";
            this.Size = new System.Drawing.Size(690, 550);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
