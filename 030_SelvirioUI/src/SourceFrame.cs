/*
 * Binds three caption boxes and a metadata-table picker to row columns. The picker is enabled only
 * for rows not yet added to a table, and the frame reports a change only when both the base and
 * SourceSource do. After changes are accepted, it writes a local caption to the owner form's
 * current node.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Selvirio.UI
{
    /// <summary>
    /// 库资源
    /// </summary>
    public partial class SourceFrame : SmartSourceBaseFrame
    {
        public SourceFrame()
        {
            InitializeComponent();
        }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            // Sets the picker's owner back to Guid.Empty after base initialization, the same value
            // the designer assigns.
            this.txtMetadataSource.OwnerId = Guid.Empty;
        }

        #region 编辑器属性的绑定
        /// <summary>
        /// 绑定属性注册窗体属性
        /// </summary>
        public override void RegisterEditors()
        {
            base.RegisterEditors();

            RegisterEditor("FChsName", "FChsName", "EditValue", this.txtChsCaption);
            RegisterEditor("FChtName", "FChtName", "EditValue", this.txtChtCaption);
            RegisterEditor("FEnName", "FEnName", "EditValue", this.txtEnCaption);
            // The picker is bound through its inner Editor, not through the wrapper control
            // itself.
            RegisterEditor("FLinkSourceID", "FLinkSourceID", "EditValue", this.txtMetadataSource.Editor); 
        }
        #endregion

        public override bool HasChanged
        {
            // If either side reports no change, the frame counts as unchanged.
            get { return base.HasChanged && SourceSource.HasChanged; }
        }

        #region 重载方法
        /// <summary>
        /// 默认显示方法
        /// </summary>
        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);
            // A Detached row has never been added to a DataTable, so only new rows can pick a link
            // source; a null row disables the picker.
            this.txtMetadataSource.Enabled = (this.CurrentRow != null) && (CurrentRow.RowState == DataRowState.Detached);
        }

        public override void AcceptChanges()
        {
            base.AcceptChanges();
            // Runs after base.AcceptChanges, so the caption is read from the row once the base has
            // accepted it.
            this.OwnerForm.CurrentNode["FCaption"] = CommonHelper.GetLocalName(this.CurrentRow);
        }
        #endregion
    }
}
