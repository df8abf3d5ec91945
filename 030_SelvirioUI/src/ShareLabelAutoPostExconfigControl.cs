namespace Selvirio.UI
{
    using DevExpress.XtraEditors;

    /// <summary>
    /// Base control for a function's auto-post configuration; every member here is a no-op, so
    /// derived controls must override LoadConfig, HasChanges and Save to do anything.
    /// </summary>
    public class ShareLabelAutoPostExconfigControl : XtraUserControl
    {

        public IFrameContainer FrameContainer { get; internal set; }
        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 日志记录
        /// </summary>
        protected log4net.ILog Logger
        {
            // Resolves the logger per call for the runtime type, so log lines carry the derived
            // class name.
            get { return log4net.LogManager.GetLogger(this.GetType()); }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ShareLabelAutoPostExconfigControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 加载功能相关的凭证自动过账配置信息
        /// </summary>
        /// <param name="funcNumber">功能编码</param>
        public virtual void LoadConfig(string funcNumber) { }

        /// <summary>
        /// Reports no changes unless a derived control overrides it.
        /// </summary>
        public virtual bool HasChanges() { return false; }

        public virtual void Save(string funcNumber, bool isEnableAutoPost) { }



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">是否销毁。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

        }

        #endregion
    }
}
