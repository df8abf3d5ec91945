/*
 * Edits one report query parameter: its name, three localized captions and value type are bound to
 * editors, and a type-specific sub-frame is hosted in the lower group. UpdateEditorValues loads
 * the base editors and then calls RefrushFrame, which picks the sub-frame for the current node
 * type. The sub-frame is created on first use from the type map and cached, the previous one is
 * hidden, and the chosen one is reloaded with the row from GetEnumParamRow. HasChanged,
 * AcceptChanges and CancelChanges combine this frame's state with the active sub-frame's. The type
 * map and combo items are filled in OnInitialization, so until it runs no sub-frame can be
 * created.
 */
namespace Selvirio.UI.ReportSystem
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Controls;
    using Selvirio.Business;
    using System.Collections.Generic;
    using DevExpress.XtraGrid.Views.Layout;

    public class ReportParamContainerFrame : ReportSystemFrameBase, IFrameContainer
    {
        /// <summary>
        /// Sub-frames already created, one per node type, so returning to a type reuses the same
        /// instance.
        /// </summary>
        private readonly Dictionary<ReportDesignForm.NodeType, FrameBase> frameInstances = new Dictionary<ReportDesignForm.NodeType, FrameBase>();
        /// <summary>
        /// Node type to sub-frame class; NullParam has no entry, so that type shows no sub-frame.
        /// </summary>
        private readonly Dictionary<ReportDesignForm.NodeType, Type> frameTypes = new Dictionary<ReportDesignForm.NodeType, Type>();
        public ReportParamContainerFrame()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The item value is the field type's integer, so the combo's EditValue and the FValueType
        /// column hold that integer, not the enum.
        /// </summary>
        private void AppendFieldTypeItem(Furious.Data.FieldType fieldType)
        {
            Furious.Data.FieldTypeInfo info = new Furious.Data.FieldTypeInfo(fieldType);
            this.icbeParamType.Properties.Items.Add(new ImageComboBoxItem(info.ToString(), (int)info.FieldType, GetImageIndex("Field")));
        }

        protected override void OnInitialization()
        {
            base.OnInitialization();

            this.AppendFieldTypeItem(Furious.Data.FieldType.DateTime);
            this.AppendFieldTypeItem(Furious.Data.FieldType.Int);
            this.AppendFieldTypeItem(Furious.Data.FieldType.Decimal);
            this.AppendFieldTypeItem(Furious.Data.FieldType.Char);
            this.AppendFieldTypeItem(Furious.Data.FieldType.Bool);
            this.AppendFieldTypeItem(Furious.Data.FieldType.String);
            frameTypes.Add(ReportDesignForm.NodeType.EnumParam, typeof(EnumParamFrame));
            frameTypes.Add(ReportDesignForm.NodeType.ScriptParam, typeof(FPythonParamFrame));
            frameTypes.Add(ReportDesignForm.NodeType.ValueParam, typeof(ValueParamFrame));
            frameTypes.Add(ReportDesignForm.NodeType.MetaParam, typeof(MetaParamFrame));

            // Subscribed after the items are added, so filling the list raises no handler.
            this.icbeParamType.EditValueChanged += new EventHandler(this.IcbeParamTypeEditValueChanged);
        }

        /// <summary>
        /// Sub-frame currently shown, or null when the current type has no mapped frame.
        /// </summary>
        private FrameBase currentFrame;
        private void IcbeParamTypeEditValueChanged(object sender, EventArgs e)
        {
            if (!this.CanRaiseEditorValueChangedEvent)
                return;
            // Without a sub-frame the new type is only kept by the normal editor binding; with
            // one, it is written to the row at once and the sub-frame is reloaded so it sees the
            // new value type.
            if (currentFrame == null) return;
            ((DataRow)Current)["FValueType"] = icbeParamType.EditValue;
            currentFrame.UpdateEditorValues(currentFrame.Current);
        }

        public void ReBuildActions()
        {
            this.FrameContainer.ReBuildActions();
        }

        public override bool HasChanged
        {
            get
            {
                // Unsaved edits in the active sub-frame count as changes of this frame too.
                return base.HasChanged || (currentFrame != null && currentFrame.HasChanged);
            }
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();
            this.RegisterEditor("FChsName", "FChsName", "EditValue", this.txtChsName);
            this.RegisterEditor("FChtName", "FChtName", "EditValue", this.txtChtName);
            this.RegisterEditor("FEnName", "FEnName", "EditValue", this.txtEnName);
            this.RegisterEditor("FParamName", "FParamName", "EditValue", this.txtParamName);
            this.RegisterEditor("FValueType", "FValueType", "EditValue", this.icbeParamType);
        }

        /// <summary>
        /// Gives the row the sub-frame edits: the parameter row itself for EnumParam, NullParam and
        /// ValueParam, or the current row of PythonParam or MetaParam for the other two. When those
        /// sources have no current row a new one is added, so each call can create a row. Any other
        /// type yields null.
        /// </summary>
        private object GetEnumParamRow()
        {
            if (CurrentType == ReportDesignForm.NodeType.EnumParam)
                return Current;
            else if (CurrentType == ReportDesignForm.NodeType.NullParam)
                return Current;
            else if (CurrentType == ReportDesignForm.NodeType.ValueParam)
                return Current;
            else if (CurrentType == ReportDesignForm.NodeType.ScriptParam)
            {
                if (this.PythonParam.CurrentRowView != null)
                    return this.PythonParam.CurrentRowView.Row;
                return this.PythonParam.AddNew().Row;
            }
            else if (CurrentType == ReportDesignForm.NodeType.MetaParam)
            {
                if (MetaParam.CurrentRowView != null)
                    return MetaParam.CurrentRowView.Row;
                return MetaParam.AddNew().Row;
            }
            return null;
        }

        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);
            // The value type cannot be changed for script parameters.
            this.icbeParamType.Properties.ReadOnly = this.CurrentType == ReportDesignForm.NodeType.ScriptParam;
            RefrushFrame();
        }

        private void RefrushFrame()
        {
            FrameBase frameInstance = null;
            // First visit to a type: the class needs a parameterless constructor; Properties are
            // copied before Initialization so the new frame can use them while setting up.
            if (!frameInstances.ContainsKey(CurrentType))
            {
                if (frameTypes.ContainsKey(CurrentType))
                {
                    frameInstance = (FrameBase)Activator.CreateInstance(frameTypes[CurrentType]);
                    foreach (var item in this.Properties)
                    {
                        frameInstance.Properties[item.Key] = item.Value;
                    }
                    frameInstance.Initialization(GetEnumParamRow(), this);
                    frameInstance.Dock = DockStyle.Fill;
                    frameInstance.Parent = groupControl2;
                    groupControl2.Text = frameInstance.Text;
                    frameInstances.Add(CurrentType, frameInstance);
                }
            }
            else
                frameInstance = frameInstances[CurrentType];

            // Switching to another frame: the old one is hidden and disabled, and Properties are
            // copied again because they may have changed since the frame was created.
            if (frameInstance != null && frameInstance != currentFrame)
            {
                if (currentFrame != null)
                {
                    currentFrame.Enabled = currentFrame.Visible = false;
                }
                foreach (var item in this.Properties)
                {
                    frameInstance.Properties[item.Key] = item.Value;
                }
                groupControl2.Text = frameInstance.Text;
            }
            else if (frameInstance == null && currentFrame != null)
            {
                // Current type has no sub-frame, for example NullParam, so the previous one is
                // just hidden.
                currentFrame.Enabled = currentFrame.Visible = false;
            }
            if (frameInstance != null)
            {
                // Reloaded on every refresh, not only on a switch, because the parameter node can
                // change while its type stays the same.
                frameInstance.UpdateEditorValues(GetEnumParamRow());
                frameInstance.Visible = frameInstance.Enabled = true;
            }
            currentFrame = frameInstance;
        }

        /// <summary>
        /// Order matters: base fields, then the sub-frame, then ParamSource is committed, and only
        /// then is the tree node caption refreshed from the localized name of the committed row.
        /// </summary>
        public override void AcceptChanges()
        {
            base.AcceptChanges();
            if (this.currentFrame != null)
                this.currentFrame.AcceptChanges();
            this.ParamSource.AcceptChanges(true);
            this.CurrentNode["FCaption"] = CommonHelper.GetLocalName(ParamSource.CurrentRowView);
        }

        /// <summary>
        /// Rolls back in the same order as AcceptChanges, but leaves the node caption untouched.
        /// </summary>
        public override void CancelChanges()
        {
            base.CancelChanges();
            if (this.currentFrame != null)
                this.currentFrame.CancelChanges();
            this.ParamSource.CancelChanges();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.icbeParamType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.txtParamName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtEnName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.txtChtName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.txtChsName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl1.BeginInit();
            this.groupControl1.SuspendLayout();
            this.icbeParamType.Properties.BeginInit();
            this.txtParamName.Properties.BeginInit();
            this.txtEnName.Properties.BeginInit();
            this.txtChtName.Properties.BeginInit();
            this.txtChsName.Properties.BeginInit();
            this.groupControl2.BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.Controls.Add(this.labelControl5);
            this.groupControl1.Controls.Add(this.icbeParamType);
            this.groupControl1.Controls.Add(this.txtParamName);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.txtEnName);
            this.groupControl1.Controls.Add(this.labelControl4);
            this.groupControl1.Controls.Add(this.txtChtName);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Controls.Add(this.txtChsName);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Location = new System.Drawing.Point(10, 9);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(607, 173);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "查询参数基本信息";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(22, 62);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(72, 14);
            this.labelControl5.TabIndex = 2;
            this.labelControl5.Text = "查询参数类型";
            // 
            // icbeParamType
            // 
            this.icbeParamType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.icbeParamType.Location = new System.Drawing.Point(100, 59);
            this.icbeParamType.Name = "icbeParamType";
            this.icbeParamType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.icbeParamType.Size = new System.Drawing.Size(493, 21);
            this.icbeParamType.TabIndex = 3;
            // 
            // txtParamName
            // 
            this.txtParamName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtParamName.Location = new System.Drawing.Point(100, 32);
            this.txtParamName.Name = "txtParamName";
            this.txtParamName.Size = new System.Drawing.Size(493, 21);
            this.txtParamName.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(22, 35);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(72, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "查询参数名称";
            // 
            // txtEnName
            // 
            this.txtEnName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEnName.Location = new System.Drawing.Point(100, 140);
            this.txtEnName.Name = "txtEnName";
            this.txtEnName.Size = new System.Drawing.Size(493, 21);
            this.txtEnName.TabIndex = 9;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(12, 143);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(82, 14);
            this.labelControl4.TabIndex = 8;
            this.labelControl4.Text = "参数标题(英文)";
            // 
            // txtChtName
            // 
            this.txtChtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChtName.Location = new System.Drawing.Point(100, 113);
            this.txtChtName.Name = "txtChtName";
            this.txtChtName.Size = new System.Drawing.Size(493, 21);
            this.txtChtName.TabIndex = 7;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(12, 116);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(82, 14);
            this.labelControl3.TabIndex = 6;
            this.labelControl3.Text = "参数标题(繁体)";
            // 
            // txtChsName
            // 
            this.txtChsName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChsName.Location = new System.Drawing.Point(100, 86);
            this.txtChsName.Name = "txtChsName";
            this.txtChsName.Size = new System.Drawing.Size(493, 21);
            this.txtChsName.TabIndex = 5;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(12, 89);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(82, 14);
            this.labelControl2.TabIndex = 4;
            this.labelControl2.Text = "参数标题(简体)";
            // 
            // groupControl2
            // 
            this.groupControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl2.Location = new System.Drawing.Point(10, 188);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(607, 353);
            this.groupControl2.TabIndex = 1;
            this.groupControl2.Text = "查询参数扩展设置";
            // 
            // ReportParamContainerFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl1);
            this.Name = "ReportParamContainerFrame";
            this.Size = new System.Drawing.Size(626, 550);
            this.groupControl1.EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            this.icbeParamType.Properties.EndInit();
            this.txtParamName.Properties.EndInit();
            this.txtEnName.Properties.EndInit();
            this.txtChtName.Properties.EndInit();
            this.txtChsName.Properties.EndInit();
            this.groupControl2.EndInit();
            this.ResumeLayout(false);
        }



        /// <summary>
        /// Explicit interface member, so IFrameContainer callers get the control's actual WinForms
        /// parent.
        /// </summary>
        Control IFrameContainer.Parent
        {
            get { return base.Parent; }
        }

        private IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.TextEdit txtParamName;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit txtEnName;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.TextEdit txtChtName;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit txtChsName;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.ImageComboBoxEdit icbeParamType;
    }
}
