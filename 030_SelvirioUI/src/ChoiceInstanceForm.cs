/*
 * Shows a modal dialog that lets the user pick an instance entry and hands the choice back as an
 * IgnoreCaseHashtable. On load the form fetches rows through the resolved ISmartDbAccess proxy and
 * appends one fixed row with an empty FNumber. It then fills the image combo box with one item per
 * row, and each item carries its DataRow as its value. Clicking OK turns the selected row into
 * instanceRecord via CommHelper, and GetInstance reads that field after the dialog closes.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Furious.Common;
using Selvirio.Business;
using Selvirio.UI.Properties;

#endregion

namespace Selvirio.UI
{
    /// <summary>
    /// 选择账套窗体
    /// </summary>
    public class ChoiceInstanceForm : SelvirioForm
    {
        /// <summary>
        /// 实例记录
        /// </summary>
        protected IgnoreCaseHashtable instanceRecord;
        private IHelper commHelper;

        private IContainer components;
        private ImageComboBoxEdit icbErpInstance;
        private LabelControl labelInstance;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private GroupControl groupInstance;
        private ImageCollection imageSmall;

        public ChoiceInstanceForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 通用方法
        /// </summary>
        public IHelper CommHelper
        {
            // Created on first access and reused for the form's lifetime.
            get { return commHelper ?? (commHelper = new Helper()); }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // 这里需要生成图标集合，否则图片不能显示
            imageSmall.AddImage(Resources.Simg_Acct, "Instance");
            icbErpInstance.Properties.SmallImages = imageSmall;
            // 默认认为所有者可以使用平台上所有
            Guid ownerId = new Guid("00000000-0000-0000-0000-000000000001");

            // ownerId is sent to the stored query as its @FRowID parameter.
            InitializationInstance(icbErpInstance, ownerId);
        }

        private void InitializationInstance(ImageComboBoxEdit imageComboBox, Guid ownerId)
        {
            var param = new IgnoreCaseHashtable();
            param["@FRowID"] = ownerId;
            DataTable dataTable = ProxyFactory.ResolveProxy<ISmartDbAccess>().
                ExecuteTable("AppClient_SourceTable_ErpInstance", param);

            // 默认在最后一行添加【Melnomex7账套】
            DataRow dr = dataTable.NewRow();
            // Only FName and FNumber are filled in; the other columns of this appended row keep
            // the table's default values.
            dr["FName"] = "Melnomex7 系统账套";
            dr["FNumber"] = string.Empty;
            dataTable.Rows.Add(dr);

            imageComboBox.Properties.Items.Clear();
            foreach (DataRow dataRow in dataTable.Rows)
            {
                // Each item shows FName and stores the whole DataRow as its value, which
                // BtnOKClick later reads back through EditValue; the image index is looked up by
                // the Instance key added in OnLoad.
                imageComboBox.Properties.Items.Add(
                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem(dataRow["FName"].ToString(),
                        dataRow, imageSmall.Images.IndexOf(imageSmall.Images["Instance"])));
            }
            // The fixed row is always appended, so the list has at least one item; the first
            // fetched row is preselected, or the fixed row if the query returned nothing.
            if (imageComboBox.Properties.Items.Count > 0)
            {
                imageComboBox.SelectedIndex = 0;
            }
        }

        private void BtnOKClick(object sender, EventArgs e)
        {
            if (icbErpInstance.SelectedItem == null)
            {
                LtMessageBox.MessageInfo("数据库账套无效，请选择有效的数据库账套！");
                icbErpInstance.Focus();
                // Resetting DialogResult to None stops the close that btnOK's DialogResult.OK
                // would otherwise trigger, so the dialog stays open.
                DialogResult = DialogResult.None;
                return;
            }
            // If EditValue is not a DataRow, instanceRecord keeps its previous value, which is
            // null on a fresh form.
            var dataRow = icbErpInstance.EditValue as DataRow;
            if (dataRow != null)
            {
                instanceRecord = CommHelper.GetHashtableByRow(dataRow);
            }
        }

        public static IgnoreCaseHashtable GetInstance()
        {
            var frm = new ChoiceInstanceForm();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // OK yields the chosen record, or an empty hashtable if none was set; any other
                // result, such as Cancel, yields null, so callers can tell a cancel apart from an
                // empty pick.
                return frm.instanceRecord ?? new IgnoreCaseHashtable();
            }
            else
            {
                return null;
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
        /// Binding btnOK and btnCancel as AcceptButton and CancelButton makes Enter and Esc act
        /// like them, and the equal minimum and maximum sizes keep the dialog at a fixed size.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(ChoiceInstanceForm));
            icbErpInstance = new ImageComboBoxEdit();
            labelInstance = new LabelControl();
            btnOK = new SimpleButton();
            btnCancel = new SimpleButton();
            groupInstance = new GroupControl();
            imageSmall = new ImageCollection(components);
            ((ISupportInitialize)icbErpInstance.Properties).BeginInit();
            ((ISupportInitialize)groupInstance).BeginInit();
            groupInstance.SuspendLayout();
            ((ISupportInitialize)imageSmall).BeginInit();
            SuspendLayout();
            // 
            // icbErpInstance
            // 
            icbErpInstance.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            icbErpInstance.Location = new Point(69, 33);
            icbErpInstance.Name = "icbErpInstance";
            icbErpInstance.Properties.Buttons.AddRange(new[]
            {
                new EditorButton(ButtonPredefines.Combo)
            });
            icbErpInstance.Size = new Size(274, 21);
            icbErpInstance.TabIndex = 149;
            // 
            // labelInstance
            // 
            labelInstance.Location = new Point(12, 36);
            labelInstance.Name = "labelInstance";
            labelInstance.Size = new Size(48, 14);
            labelInstance.TabIndex = 148;
            labelInstance.Text = "实例账套";
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(204, 86);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(95, 23);
            btnOK.TabIndex = 150;
            btnOK.Text = "链接(&OK)";
            btnOK.Click += BtnOKClick;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(305, 86);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(65, 23);
            btnCancel.TabIndex = 151;
            btnCancel.Text = "取消(&C)";
            // 
            // groupInstance
            // 
            groupInstance.Controls.Add(icbErpInstance);
            groupInstance.Controls.Add(labelInstance);
            groupInstance.Location = new Point(13, 12);
            groupInstance.Name = "groupInstance";
            groupInstance.Size = new Size(356, 66);
            groupInstance.TabIndex = 152;
            groupInstance.Text = "请选择要链接的实例账套";
            // 
            // imageSmall
            // 
            imageSmall.ImageStream = (ImageCollectionStreamer)resources.GetObject("imageSmall.ImageStream");
            imageSmall.Images.SetKeyName(0, "QueryColumnNode");
            imageSmall.Images.SetKeyName(1, "StoreColumnNode");
            imageSmall.Images.SetKeyName(2, "MoveUp");
            imageSmall.Images.SetKeyName(3, "MoveDown");
            imageSmall.Images.SetKeyName(4, "Save");
            imageSmall.Images.SetKeyName(5, "Undo");
            imageSmall.Images.SetKeyName(6, "Exit");
            imageSmall.Images.SetKeyName(7, "ConfigSmartSource");
            imageSmall.Images.SetKeyName(8, "Layout");
            imageSmall.Images.SetKeyName(9, "DeleteColumn");
            // 
            // ChoiceInstanceForm
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(382, 116);
            Controls.Add(groupInstance);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            KeyPreview = true;
            MaximizeBox = false;
            MaximumSize = new Size(390, 145);
            MinimizeBox = false;
            MinimumSize = new Size(390, 145);
            Name = "ChoiceInstanceForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "链接到账套";
            ((ISupportInitialize)icbErpInstance.Properties).EndInit();
            ((ISupportInitialize)groupInstance).EndInit();
            groupInstance.ResumeLayout(false);
            groupInstance.PerformLayout();
            ((ISupportInitialize)imageSmall).EndInit();
            ResumeLayout(false);
        }
    }
}
