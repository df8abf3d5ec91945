/*
 * Gives data-entry frames a base that links editors to fields of a current record, which may be a
 * DataRow, a DataRowView, a hashtable or a plain object, and tracks which fields the user has
 * changed. Initialization stores the record and container, runs the OnInitialization and
 * RegisterEditors hooks, then UpdateEditorValues fills each registered editor from the record and
 * snapshots those values in SourceValues. When an editor's value changes, WriteMemberValue copies
 * it back into the record and compares it with the snapshot to keep ModifiedValues and HasChanged
 * current, asking the container to rebuild its actions when the state flips. AcceptChanges makes
 * the edited values the new snapshot, while CancelChanges writes the snapshot back into the record
 * and its editors.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using Furious;
using Furious.Common;
using Furious.Data;
using Furious.Proxys;
using Furious.Authentication;
using Selvirio.Business;
using log4net;

namespace Selvirio.UI
{
    [ToolboxItem(false)]
    public class FrameBase : DevExpress.XtraEditors.XtraUserControl
    {
        #region 内部类

        /// <summary>
        /// 字段编辑器
        /// </summary>
        internal protected class EditorInfo
        {
            /// <summary>
            /// 关键字
            /// </summary>
            public string Key { set; get; }

            /// <summary>
            /// 成员名
            /// </summary>
            public string MemberName { set; get; }

            /// <summary>
            /// 编辑器属性
            /// </summary>
            public string EditorProperty { set; get; }

            /// <summary>
            /// 编辑器
            /// </summary>
            public DevExpress.XtraEditors.BaseEdit Editor { set; get; }
        }
        #endregion
        /// <summary>
        /// 用于保存原始记录对应字段值
        /// </summary>
        private readonly IgnoreCaseDictionary<object> sourceValues = new IgnoreCaseDictionary<object>();
        /// <summary>
        /// 已经使用的编辑器
        /// </summary>
        private readonly IgnoreCaseDictionary<EditorInfo> editorInfos = new IgnoreCaseDictionary<EditorInfo>();
        /// <summary>
        /// 保存已改变的字段
        /// </summary>
        private readonly IgnoreCaseDictionary<object> modifiedValues = new IgnoreCaseDictionary<object>();
        /// <summary>
        /// 保存对象属性，使用字典类型
        /// </summary>
        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();
        /// <summary>
        /// 通用帮助对象
        /// </summary>
        private readonly Selvirio.Business.IHelper commonHelper = new Selvirio.Business.Helper();

        private IContainer components;

        public FrameBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 获取指定关键字的属性值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <returns></returns>
        protected T GetProperitesObject<T>(string key)
        {
            // A missing key yields default(T), so callers can't tell a missing key from a stored
            // null or zero.
            if (!Properties.ContainsKey(key))
            {
                return default(T);
            }
            // A stored value that is not a T makes this cast throw.
            return (T)Properties[key];
        }

        /// <summary>
        /// 通用帮助对象
        /// </summary>
        public Selvirio.Business.IHelper CommonHelper
        {
            get { return commonHelper; }
        }

        /// <summary>
        /// 提交更改，成功保存数据后调用
        /// </summary>
        public virtual void AcceptChanges()
        {
            // Snapshot is moved forward, so a later edit back to the value just saved counts as
            // unchanged.
            foreach (var modifiedValue in ModifiedValues)
            {//保存原始值, 以便再次检查数据改变时使用
                sourceValues[modifiedValue.Key] = modifiedValue.Value;
            }
            //数据绑定后必须有此语句
            if (Current is DataRow)
            {
                ((DataRow)Current).EndEdit();
            }

            // hasUnDefaultAction is cleared too, so the container reports no pending change after
            // a save.
            hasChanged = hasUnDefaultAction = false;
            ModifiedValues.Clear();
        }

        /// <summary>
        /// 自己当前记录全部值还原初始值
        /// </summary>
        public virtual void CancelChanges()
        {
            //重置已经被修改了的值
            foreach (var editorInfo in EditorInfos)
            {
                // Only fields that differ from the snapshot are restored: the snapshot value is
                // written into Current, then read back into the editor.
                if (ModifiedValues.ContainsKey(editorInfo.Key))
                {
                    SetMemberValue(editorInfo.Value.MemberName, sourceValues[editorInfo.Key]);
                    WriteEditorValue(editorInfo.Value);
                }
            }
            //当前对象为空则退出
            if (Current == null)
            {
                // With no current object the method stops here, so both flags and ModifiedValues
                // keep their values.
                return;
            }
            //数据绑定后必须有此语句
            if (Current is DataRow)
            {
                ((DataRow)Current).CancelEdit();
            }

            hasChanged = hasUnDefaultAction = false;
            ModifiedValues.Clear();
        }

        /// <summary>
        /// 当前值，可能是DataRow等对象
        /// </summary>
        public virtual object Current { protected set; get; }

        bool hasChanged;
        /// <summary>
        /// Set by a frame whose change no registered editor sees (the LabelCloud generation's name).
        /// </summary>
        protected bool hasUnDefaultAction;
        /// <summary>
        /// True when any registered editor holds a value that differs from its snapshot, or when
        /// the frame has set hasUnDefaultAction itself.
        /// </summary>
        public virtual bool HasChanged
        {
            get { return hasChanged || hasUnDefaultAction; }
        }

        /// <summary>
        /// 保存当前窗体的容器
        /// </summary>
        IFrameContainer frameContainer;

        protected Selvirio.Common.Global GlobalObject
        {
            get { return Selvirio.Common.Global.Instance; }
        }

        /// <summary>
        /// The record of the function whose container shows the frame (LabelCloud generation; MdiContainerControl sets it).
        /// </summary>
        public Selvirio.Common.IgnoreCaseHashtable FunctionalInfo { get; set; }

        protected Furious.IContainerAdapter ContainerAdapter
        {
            get { return Furious.Common.Global.Instance.ContainerAdapter; }
        }

        protected Furious.Proxys.IProxyFactory ProxyFactory
        {
            get { return ContainerAdapter.Resolve<Furious.Proxys.IProxyFactory>(); }
        }

        protected IFrameContainer FrameContainer
        {
            get { return frameContainer; }
        }


        protected IgnoreCaseDictionary<object> SourceValues
        {
            get { return sourceValues; }
        }

        protected IgnoreCaseDictionary<EditorInfo> EditorInfos
        {
            get { return editorInfos; }
        }


        /// <summary>
        /// Resolves a fresh proxy from the factory on every access, with no account argument.
        /// </summary>
        protected Furious.Data.ISingleDbAccess DbSelvirio
        {
            get { return ProxyFactory.ResolveProxy<Furious.Data.ISingleDbAccess>(); }
        }

        Furious.Data.ISingleDbAccess dbInstance;
        protected Furious.Data.ISingleDbAccess DbInstance
        {
            get
            {
                // The proxy is cached only after it resolves, so while no Passport is stored or
                // its AuthInfo is not a SelvirioAuthInfo, each access returns null and tries again
                // later.
                if (dbInstance == null)
                {
                    Furious.Authentication.Passport passport = GlobalObject["Passport"] as Furious.Authentication.Passport;
                    if (passport == null)
                    {
                        return null;
                    }
                    Selvirio.Business.SelvirioAuthInfo authInfo = passport.AuthInfo as Selvirio.Business.SelvirioAuthInfo;
                    if (authInfo == null)
                    {
                        return null;
                    }
                    // The proxy is picked by the signed-in user's ErpAccountNumber, so each frame
                    // instance is tied to the account active on first use.
                    dbInstance = ProxyFactory.ResolveProxy<Furious.Data.ISingleDbAccess>(authInfo.ErpAccountNumber);
                }
                return dbInstance;
            }
        }

        /// <summary>
        /// 已改变的值
        /// </summary>
        public IgnoreCaseDictionary<object> ModifiedValues
        {
            get { return modifiedValues; }
        }

        /// <summary>
        /// 保存动态属性
        /// </summary>
        public IgnoreCaseHashtable Properties
        {
            get { return properties; }
        }

        ILog logger;

        protected ILog Logger
        {
            get
            {
                // Checked again inside the lock so two threads can't both create the logger;
                // GetType gives the runtime type, so subclasses log under their own names.
                if (logger == null)
                {
                    lock (this)
                    {
                        if (logger == null)
                        {
                            logger = LogManager.GetLogger(GetType());
                        }
                    }
                }
                return logger;
            }
        }

        protected bool CanRaiseEditorValueChangedEvent { set; get; }

        protected virtual void OnInitialization() { }

        /// <summary>
        /// 初始化函数，页面初始化时调用
        /// </summary>
        ///<param name="currentObject">当前绑定的对象</param>
        ///<param name="container">对应的页面容器</param>
        public void Initialization(object currentObject, IFrameContainer container)
        {
            // Places the frame in the container's own parent control.
            Initialization(currentObject, container, container.Parent);
        }

        public void Initialization(object currentObject, IFrameContainer container, Control parent)
        {
            Current = currentObject;
            frameContainer = container;

            // The hook runs before RegisterEditors, so a subclass can prepare state that its
            // editor registration depends on.
            OnInitialization();
            RegisterEditors();
            // Editors must already be registered here, otherwise no snapshot is taken and no edit
            // is tracked.
            UpdateEditorValues(currentObject);

            CanRaiseEditorValueChangedEvent = true;

            Parent = parent;
            Dock = DockStyle.Fill;
            // Called last so the container builds its actions against the fully loaded frame.
            frameContainer.ReBuildActions();
        }

        public virtual void RegisterEditors()
        {
        }

        protected bool IsUpdating { get; private set; }

        /// <summary>
        /// Lays editors out one a row beside their captions (language keys) at the top of the frame.
        /// </summary>
        protected void AddEditorRows(string[] captionKeys, params Control[] editors)
        {
            // Each row is 35 pixels high, so three editors make a 105-pixel panel; captionKeys
            // needs at least as many entries as editors, or the index below throws.
            var layout = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, Height = 35 * editors.Length };
            for (int i = 0; i < editors.Length; i++)
            {
                layout.Controls.Add(new DevExpress.XtraEditors.LabelControl { Text = Selvirio.Common.Global.GetLangAtClient(captionKeys[i]) }, 0, i);
                editors[i].Width = 300;
                layout.Controls.Add(editors[i], 1, i);
            }
            Controls.Add(layout);
        }

        protected void RegisterEditor(string key, string memberName, string editorProperty, DevExpress.XtraEditors.BaseEdit editor)
        {
            var info = new EditorInfo { Key = key, MemberName = memberName, Editor = editor, EditorProperty = editorProperty };
            // Add rejects a key that is already registered, so each key can be registered once.
            EditorInfos.Add(key, info);
            // Tag carries the info so EditValueChanged can find the field from the sender alone.
            editor.Tag = info;
            editor.EditValueChanged += EditValueChanged;
        }

        #region readEditorValue

        /// <summary>
        /// 按"."分隔的多级属性名，取得最终对象类型,反射最后一个属性并且读取值
        /// </summary>
        /// <param name="obj">待获取的对象，包含多级属性名对象</param>
        /// <param name="propertyName">多级属性名:如order.customer.name</param>
        /// <returns></returns>
        protected object GetObjectValue(object obj, string propertyName)
        {
            var current = obj;
            // For "order.customer.name" the loop reads order, then customer, and the last step
            // reads name from that object; empty segments are dropped, so "a..b" acts like "a.b".
            var pros = propertyName.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            if (pros.Length > 1)
            {
                for (int i = 0; i < (pros.Length - 1); i++)//先取得反射的对象
                {
                    // A null link in the chain makes the next GetType call throw a
                    // NullReferenceException, unlike SetObjectValue, which throws a
                    // FuriousException naming the segment.
                    current = current.GetType().GetProperty(pros[i]).GetValue(current, null);
                }
                //现在current为对象实例或者Hashtable(字典)类型
                propertyName = pros[pros.Length - 1];
            }

            var tmpType = current.GetType();
            var val= tmpType.GetProperty(propertyName).GetValue(current, null);
            return val;
        }

        /// <summary>
        /// 按"."分隔的多级属性名，取得最终对象类型,反射最后一个属性并且设值
        /// </summary>
        /// <param name="obj">待获取的对象，包含多级属性名对象</param>
        /// <param name="propertyName">多级属性名:如order.customer.name</param>
        /// <param name="value">属性设置值</param>
        protected void SetObjectValue(object obj, string propertyName, object value)
        {
            var current = obj;
            var pros = propertyName.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            if (pros.Length > 1)
            {
                for (int i = 0; i < (pros.Length - 1); i++)//先取得反射的对象
                {
                    current = current.GetType().GetProperty(pros[i]).GetValue(current, null);
                    if (current == null)
                    {
                        throw new FuriousException("Property Instance is Null:'{0}'", pros[i]);
                    }
                }
                //现在current为对象实例或者Hashtable(字典)类型
                propertyName = pros[pros.Length - 1];
            }

            var tmpType = current.GetType();
            tmpType.GetProperty(propertyName).SetValue(current, value, null);
        }

        #endregion

        #region 获取值
        /// <summary>
        /// 获得当前记录的指定字段的值
        /// </summary>
        /// <param name="memberName">字段名</param>
        /// <returns></returns>
        protected virtual object GetMemberValue(string memberName)
        {
            // A DataRowView is swapped for its DataRow and Current keeps the row, so later calls
            // take the DataRow branch.
            if (Current is DataRowView)
            {
                Current = ((DataRowView)Current).Row;
            }
            if (Current is DataRow)
            {
                try
                {
                    return ((DataRow)Current)[memberName];
                }
                catch (RowNotInTableException)
                {
                    return null;
                }
            }
            if (Current is IgnoreCaseHashtable)
            {
                return ((IgnoreCaseHashtable)Current)[memberName];
            }
            // Any other object is read by reflection, so MemberName may be a dotted path.
            return GetObjectValue(Current, memberName);
        }

        /// <summary>
        /// 保存值至指定字段
        /// </summary>
        /// <param name="memberName"> </param>
        /// <param name="value"> </param>
        protected virtual void SetMemberValue(string memberName, object value)
        {
            if (Current is DataRowView)
            {
                Current = ((DataRowView)Current).Row;
            }
            if (Current is DataRow)
            {
                try
                {
                    ((DataRow)Current)[memberName] = value;
                }
                catch (Exception e)
                {
                    // Writes to a row that has left its table are dropped silently; any other
                    // error is shown in a message box and not rethrown.
                    if (e is RowNotInTableException)
                    {
                        return;
                    }
                    LtMessageBox.MessageError("{0}\r\n{1}", e.Message, e.StackTrace);
                }
            }
            else if (Current is Furious.Common.IgnoreCaseHashtable)
            {
                ((Furious.Common.IgnoreCaseHashtable)Current)[memberName] = value;
            }
            else
            {
                SetObjectValue(Current, memberName, value);
            }
        }

        #endregion

        #region WriteEditorValue/WriteMemberValue

        protected virtual void OnWriteMemberValue(EditorInfo editorInfo, object oldValue, object newValue) { }

        protected virtual void OnWriteEditorValue(EditorInfo editorInfo, object value) { }

        protected virtual object WriteEditorValue(EditorInfo editorInfo)
        {
            // Reads the field from Current and writes it into the editor property; the value is
            // returned so UpdateEditorValues can keep it as the snapshot.
            object value = GetMemberValue(editorInfo.MemberName);
            SetObjectValue(editorInfo.Editor, editorInfo.EditorProperty, value);
            OnWriteEditorValue(editorInfo, value);
            return value;
        }

        protected virtual object WriteMemberValue(EditorInfo editorInfo)
        {
            // Works the other way from WriteEditorValue: the editor's property is read and stored
            // into Current before the change check.
            object newValue = GetObjectValue(editorInfo.Editor, editorInfo.EditorProperty);
            // The snapshot comes from the last UpdateEditorValues or AcceptChanges; for a boxed
            // int 5 in the snapshot and 5 in the editor, Equals is true and the key leaves
            // ModifiedValues.
            object oldValue = SourceValues[editorInfo.Key];
            SetMemberValue(editorInfo.MemberName, newValue);
            OnWriteMemberValue(editorInfo, oldValue, newValue);

            // object.Equals compares by value, but null and DBNull.Value count as different, so
            // clearing a field can still count as a change.
            if (Equals(newValue, oldValue))
            {//如果是等于原始值，删除。等于原始值则认为无更改
                if (ModifiedValues.ContainsKey(editorInfo.Key))
                {
                    ModifiedValues.Remove(editorInfo.Key);
                }
            }
            else if (ModifiedValues.ContainsKey(editorInfo.Key))
            {
                ModifiedValues[editorInfo.Key] = newValue;
            }
            else
            {
                ModifiedValues.Add(editorInfo.Key, newValue);
            }

            // The container rebuilds its actions only on a flip: the first edited field turns
            // hasChanged true, and a second edited field causes no rebuild.
            var newStatus = ModifiedValues.Count > 0;
            if (!Equals(newStatus, hasChanged))
            {
                hasChanged = newStatus;
                ((IFrameContainer)FrameContainer).ReBuildActions();
            }
            return newValue;
        }
        #endregion

        /// <summary>
        /// 重新将当前对象的值，绑定显示至编辑器
        /// </summary>
        /// <param name="currentObject">要绑定的对象</param>
        public virtual void UpdateEditorValues(object currentObject)
        {
            //清除已编辑的状态
            var oldIsUpdating = IsUpdating;
            // IsUpdating is saved and restored instead of being reset to false, so a nested call
            // does not end an outer update early.
            try
            {
                // While IsUpdating is true, EditValueChanged ignores the changes caused by filling
                // the editors, so loading is never counted as an edit.
                IsUpdating = true;
                Current = currentObject;
                hasChanged = hasUnDefaultAction = false;
                ModifiedValues.Clear();

                var oldRaiseEditorValueChangedEvent = CanRaiseEditorValueChangedEvent;
                CanRaiseEditorValueChangedEvent = false;
                try
                {
                    //先保存以前的内容，然后再清除
                    SourceValues.Clear();

                    // If an editor throws, the loop stops, later editors keep no snapshot, and the
                    // error is only shown.
                    foreach (var editorInfo in EditorInfos)
                    {
                        //保存现有值
                        SourceValues.Add(editorInfo.Key, WriteEditorValue(editorInfo.Value));
                    }
                }
                catch (Exception err)
                {
                    LtMessageBox.MessageError(string.Format("{0}\r\n{1}", err.Message, err.StackTrace));
                }
                finally
                {
                    CanRaiseEditorValueChangedEvent = oldRaiseEditorValueChangedEvent;
                }
            }
            finally
            {
                IsUpdating = oldIsUpdating;
            }
        }


        #region 编辑器值改变事件处理

        private void EditValueChanged(object sender, EventArgs e)
        {
            // Skips changes raised while UpdateEditorValues is filling editors.
            if (IsUpdating) return;

            var editorInfo = (EditorInfo)((DevExpress.XtraEditors.BaseEdit)sender).Tag;
            WriteMemberValue(editorInfo);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "FrameBase";
            Size = new System.Drawing.Size(490, 422);
            ResumeLayout(false);
        }
    }
}
