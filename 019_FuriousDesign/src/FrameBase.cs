/*
 * Base page for a SmartSourceEditorForm that binds editors to properties of the object held in a
 * tree node's Tag and reports edits to the designer's change service. Initialize stores the form,
 * services and node, then calls RegisterEditors, where derived pages bind each editor to a
 * property path. UpdateEditorValues copies object values into the editors and snapshots them. When
 * an editor loses focus, its value is compared with that snapshot and written back, wrapped in
 * change notifications if it differs. Dotted paths such as "Options.Font" are walked one property
 * at a time.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Furious.Design
{
    [ToolboxItem(false)]
    public class FrameBase : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Values last written into each editor by UpdateEditorValues, keyed like editorInfos;
        /// EditorLostFocus compares the editor's current value against these.
        /// </summary>
        private readonly Common.IgnoreCaseDictionary<object> sourceValues = new Common.IgnoreCaseDictionary<object>();
        /// <summary>
        /// Bindings added by RegisterEditor, keyed by the caller's key.
        /// </summary>
        private readonly Common.IgnoreCaseDictionary<EditorInfo> editorInfos = new Common.IgnoreCaseDictionary<EditorInfo>();
        
        private SmartSourceEditorForm currentForm;
        public SmartSourceEditorForm CurrentForm
        {
            get { return currentForm; }
        }
        
        private IComponentChangeService componentChangeService;
        private IDesignerHost designerHost;
        /// <summary>
        /// Turned off while UpdateEditorValues fills the editors, so EditorLostFocus ignores focus
        /// loss during that fill.
        /// </summary>
        private bool canRaiseEditorValueChangedEvent = true;

        private IContainer components;
        private PanelControl panelControl1;
        protected Label lbTitle;
        
        public FrameBase()
        {
            InitializeComponent();
        }

        protected bool CanRaiseEditorValueChangedEvent
        {
            get { return canRaiseEditorValueChangedEvent; }
            set { canRaiseEditorValueChangedEvent = value; }
        }
        protected Common.IgnoreCaseDictionary<object> SourceValues
        {
            get { return sourceValues; }
        }
        protected IComponentChangeService ComponentChangeService
        {
            get { return componentChangeService; }
        }
        public IDesignerHost DesignerHost
        {
            get { return designerHost; }
        }
        protected TreeNode CurrentTreeNode { get; set; }

        /// <summary>
        /// Fields are set before RegisterEditors so derived pages can use DesignerHost, CurrentForm
        /// and CurrentTreeNode there; the title comes from the node's text.
        /// </summary>
        public void Initialize(SmartSourceEditorForm form, IComponentChangeService changeService, IDesignerHost host, TreeNode treeNode)
        {
            currentForm = form;
            componentChangeService = changeService;
            designerHost = host;
            this.CurrentTreeNode = treeNode;
            lbTitle.Text = treeNode.Text;

            this.Dock = DockStyle.Fill;
            RegisterEditors();
        }
        /// <summary>
        /// Keeps the page title and the tree node's label showing the same name.
        /// </summary>
        protected void UpdateName(string newName)
        {
            lbTitle.Text = newName;
            CurrentTreeNode.Text = newName;
        }

        protected virtual void RegisterEditors()
        {
        }

        /// <summary>
        /// The EditorInfo goes into the editor's Tag so EditorLostFocus, wired here, can find the
        /// binding from the sender alone.
        /// </summary>
        protected void RegisterEditor(string key, string propertyName, string editorProperty, BaseEdit editor)
        {
            EditorInfo editor2 = new EditorInfo() { Key = key, PropertyName = propertyName, Editor = editor, EditorProperty = editorProperty };
            editorInfos.Add(key, editor2);

            editor.Tag = editor2;

            editor.LostFocus += new EventHandler(EditorLostFocus);

        }

        /// <summary>
        /// For changes not made through a registered editor: the handler runs between
        /// OnComponentChanging and OnComponentChanged inside one designer transaction named after
        /// the property.
        /// </summary>
        protected void RaiseComponentChange(string propertyName, ValueChangeHandler changeHandler)
        {
            try
            {
                object instance = CurrentTreeNode.Tag;
                // For "Options.Font" the loop sets instance to Tag.Options and propertyName to
                // "Font", so notifications name the object that owns the final property.
                var names = propertyName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                if (names.Length > 1)
                {
                    for(int i=0;i<names.Length-1;i++ )
                    {
                        instance = instance.GetType().GetProperty(names[i]).GetValue(instance,null);
                    }
                    propertyName = names[names.Length - 1];
                }

                DesignerTransaction transaction = DesignerHost.CreateTransaction(propertyName + " Changed");

                MemberDescriptor member = TypeDescriptor.GetProperties(instance)[propertyName];

                componentChangeService.OnComponentChanging(instance, member);
                if (changeHandler != null) { changeHandler(); }
                // Old and new values are passed as null because this method never reads them.
                componentChangeService.OnComponentChanged(instance, member, null, null);

                if (transaction != null)
                {
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}\r\n{1}", ex.Message, ex.StackTrace));
            }
        }

        void EditorLostFocus(object sender, EventArgs e)
        {
            try
            {
                if (!CanRaiseEditorValueChangedEvent) { return; }

                EditorInfo ei = (EditorInfo)((BaseEdit)sender).Tag;
                object oldValue = sourceValues[ei.Key];

                Type editorType = sender.GetType();
                // The value is read by reflection from the editor's concrete type, using the bound
                // EditorProperty name.
                object newValue = editorType.GetProperty(ei.EditorProperty).GetValue(((BaseEdit)sender), null);
                // Example: with a snapshot of 5 and the editor now at 7, the change service is
                // told of 5 to 7 and the object is set to 7. SourceValues is not refreshed, so a
                // later edit back to 5 matches the snapshot and is written without notification
                // until UpdateEditorValues runs again.
                if (!object.Equals(oldValue, newValue))
                {

                    object instance = CurrentTreeNode.Tag;
                    string propertyName = ei.PropertyName;
                    var names = propertyName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                    if (names.Length > 1)
                    {
                        for (int i = 0; i < names.Length - 1; i++)
                        {
                            instance = instance.GetType().GetProperty(names[i]).GetValue(instance, null);
                        }
                        propertyName = names[names.Length - 1];
                    }
                    MemberDescriptor member = TypeDescriptor.GetProperties(instance)[propertyName];

                    componentChangeService.OnComponentChanging(instance, member);
                    // ReadEditorValue gets the Tag rather than the walked instance because
                    // SetValue walks the dotted path itself.
                    ReadEditorValue(ei, CurrentTreeNode.Tag);
                    componentChangeService.OnComponentChanged(instance, member, oldValue, newValue);
                }
                else
                {
                    ReadEditorValue(ei, CurrentTreeNode.Tag);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}\r\n{1}", ex.Message, ex.StackTrace));
            }
        }
        
        /// <summary>
        /// A null intermediate value throws NullReferenceException here; SetValue instead reports
        /// the segment name in a FuriousException.
        /// </summary>
        protected object GetValue(object obj, string propertyName)
        {
            object instance = obj;
            var names = propertyName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            if (names.Length > 1)
            {
                for (int i = 0; i < names.Length - 1; i++)
                {
                    instance = instance.GetType().GetProperty(names[i]).GetValue(instance, null);
                }
                propertyName = names[names.Length - 1];
            }

            Type ObjType = instance.GetType();
            System.Reflection.PropertyInfo pinfo = ObjType.GetProperty(propertyName);
            return pinfo.GetValue(instance, null);
        }
        protected void SetValue(object obj, string propertyName, object value)
        {
            object instance = obj;
            var names = propertyName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            if (names.Length > 1)
            {
                for (int i = 0; i < names.Length - 1; i++)
                {
                    instance = instance.GetType().GetProperty(names[i]).GetValue(instance, null);
                    if (instance == null)
                    {
                        throw new FuriousException("Property Instance is Null:'{0}'", names[i]);
                    }
                }
                propertyName = names[names.Length - 1];
            }

            Type ObjType = instance.GetType();
            System.Reflection.PropertyInfo pinfo = ObjType.GetProperty(propertyName);
            pinfo.SetValue(instance, value, null);
        }
        protected internal class EditorInfo
        {
            public string Key { get; set; }
            public string PropertyName { get; set; }
            public string EditorProperty { get; set; }
            public BaseEdit Editor { get; set; }
        }
        /// <summary>
        /// Copies the editor's bound property into the object; overrides can convert the value
        /// between editor and property types.
        /// </summary>
        protected virtual object ReadEditorValue(EditorInfo editorInfo, object obj)
        {
            object newValue = GetValue(editorInfo.Editor, editorInfo.EditorProperty);
            SetValue(obj, editorInfo.PropertyName, newValue);
            return newValue;
        }

        /// <summary>
        /// Copies the object's value into the editor; the returned value is what UpdateEditorValues
        /// stores as the snapshot.
        /// </summary>
        protected virtual object WriteEditorValue(EditorInfo editorInfo, object obj)
        {
            object newValue = GetValue(obj, editorInfo.PropertyName);
            SetValue(editorInfo.Editor, editorInfo.EditorProperty, newValue);
            return newValue;
        }

        public virtual void UpdateEditorValues()
        {
            // The previous flag is restored in finally rather than forced to true, so a caller
            // that had disabled the handler keeps it disabled.
            bool oldRaiseValue = canRaiseEditorValueChangedEvent;
            canRaiseEditorValueChangedEvent = false;
            try
            {
                // If an exception occurs partway, the snapshot holds only the editors filled so
                // far, and the error is shown in a message box.
                sourceValues.Clear();
                foreach (var item in editorInfos)
                {
                    sourceValues.Add(item.Key, WriteEditorValue(item.Value, CurrentTreeNode.Tag));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}\r\n{1}", ex.Message, ex.StackTrace));
            }
            finally
            {
                canRaiseEditorValueChangedEvent = oldRaiseValue;
            }
        }

        /// <summary>
        /// Pushes every editor's value into the object with no comparison and no change
        /// notification.
        /// </summary>
        public virtual void AcceptEditorValues()
        {
            foreach (var item in editorInfos)
            {
                ReadEditorValue(item.Value, CurrentTreeNode.Tag);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a title panel docked at the top, with lbTitle filling it.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelControl1 = new PanelControl();
            this.lbTitle = new Label();
            ((ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = Color.Transparent;
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.Controls.Add(this.lbTitle);
            this.panelControl1.Dock = DockStyle.Top;
            this.panelControl1.Location = new Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new Size(484, 41);
            this.panelControl1.TabIndex = 0;
            // 
            // lbTitle
            // 
            this.lbTitle.BackColor = SystemColors.ButtonFace;
            this.lbTitle.Dock = DockStyle.Fill;
            this.lbTitle.Font = new Font("Tahoma", 15F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbTitle.Location = new Point(2, 2);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new Size(480, 37);
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "label1";
            this.lbTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // FrameBase
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelControl1);
            this.Name = "FrameBase";
            this.Size = new Size(484, 419);
            ((ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
