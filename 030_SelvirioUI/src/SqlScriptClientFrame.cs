/*
 * Serves as a base frame for SQL script panels: it fills its parent once loaded and offers virtual
 * hooks for building its action group and action handlers. Both hooks return null here, so a
 * subclass has to override them to supply anything. Those overrides can use RegisterActionHandler
 * to add or replace one handler per action key.
 */
using System;
using System.ComponentModel;
using Furious.Common;
using Selvirio.Business;
using System.Windows.Forms;

namespace Selvirio.UI
{
    /// <summary>
    /// SQL脚本执行控件
    /// </summary>
    public class SqlScriptClientFrame : FrameBase
    {
        private readonly Guid frameGuid;
        private IContainer components;

        /// <summary>
        /// SQL脚本执行控件启动参数
        /// </summary>
        public Guid FrameGuid
        {
            get { return frameGuid; }
        }

        public SqlScriptClientFrame()
        {
            InitializeComponent();
            // frameGuid is readonly and assigned only in this constructor, so FrameGuid always
            // returns Guid.Empty for this class.
            frameGuid = default(Guid);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // 考虑到用户可能会通过winform设计器改变Dock属性，因此手工赋值
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// 构建窗体功能区操作记录组
        /// <remarks>
        /// 使用定制的SQL脚本配置功能区生成
        /// </remarks>
        /// </summary>
        /// <returns>窗体操作记录组</returns>
        public virtual ActionInfoGroup ReBuildActions()
        {
            return null;
        }

        /// <summary>
        /// 构建窗体按钮处理令牌
        /// </summary>
        /// <returns>按钮处理令牌集合</returns>
        public virtual IgnoreCaseDictionary<ActionHandler> ReBuildHandlers()
        {
            return null;
        }

        /// <summary>
        /// 注册动作处理委托
        /// </summary>
        /// <param name="handlers">动作处理器集合</param>
        /// <param name="actionKey">动作Key</param>
        /// <param name="handler">动作处理器</param>
        protected void RegisterActionHandler(IgnoreCaseDictionary<ActionHandler> handlers, string actionKey, ActionHandler handler)
        {
            // When the key already exists, its handler is replaced instead of calling Add, so
            // registering the same key twice keeps the last handler.
            if (handlers.ContainsKey(actionKey))
            {
                handlers[actionKey] = handler;
            }
            else
            {
                handlers.Add(actionKey, handler);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates only the container that Dispose releases and sets font-based scaling; the frame
        /// has no child controls of its own.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
