/*
 * Base class for the ERP terminal setting frames, which gives subclasses shared access to the
 * state and data sources of the settings form they are hosted in. The form is fetched by key
 * through GetProperitesObject. The images, tree node, current row, action info, functional record,
 * metadata helpers and owner id are all passed through from that form. Each SmartSource property
 * is looked up by its own string key. Nothing is cached here, so every property access repeats the
 * lookup.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraTreeList.Nodes;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using DevExpress.Utils;

namespace Selvirio.UI.ErpTerminal {
    public class ErpSettingFrameBase : FrameBase {
        private IContainer components;
        /// <summary>
        /// Every form-backed member below goes through this getter, so the "SettingForm" entry must
        /// be registered before a subclass reads any of them.
        /// </summary>
        protected ErpTerminalSettingForm SettingForm {
            get { return GetProperitesObject<ErpTerminalSettingForm>("SettingForm"); }
        }
        protected ImageCollection Images {
            get { return SettingForm.CurrentImages; }
        }
        /// <summary>
        /// Delegates to the form, so the index refers to the form's CurrentImages collection, which
        /// is the same collection the Images property returns.
        /// </summary>
        protected int GetImageIndex(string key) {
            return SettingForm.GetImageIndex(key);
        }

        protected TreeListNode CurrentNode {
            get { return SettingForm.CurrentNode; }
        }

        protected DataRow CurrentRow {
            get { return SettingForm.CurrentRow; }
        }
        protected ActionInfo CurrentActionInfo {
            get { return SettingForm.CurrentActionInfo; }
        }
        /// <summary>
        /// Each SmartSource getter passes a fixed key that matches the property name. A misspelled
        /// or unregistered key only shows up when the property is first read.
        /// </summary>
        protected SmartSource BufferColumn {
            get { return GetProperitesObject<SmartSource>("BufferColumn"); }
        }
        protected SmartSource BufferRelationColumn {
            get { return GetProperitesObject<SmartSource>("BufferRelationColumn"); }
        }
        protected SmartSource BarcodeQuery {
            get { return GetProperitesObject<SmartSource>("BarcodeQuery"); }
        }
        protected SmartSource BarcodeMapping {
            get { return GetProperitesObject<SmartSource>("BarcodeMapping"); }
        }
        protected SmartSource BufferView {
            get { return GetProperitesObject<SmartSource>("BufferView"); }
        }

        protected SmartSource LayoutSource {
            get { return GetProperitesObject<SmartSource>("LayoutSource"); }
        }
        protected SmartSource LayoutEditor {
            get { return GetProperitesObject<SmartSource>("LayoutEditor"); }
        }
        protected SmartSource StoreQuery {
            get { return GetProperitesObject<SmartSource>("StoreQuery"); }
        }
        protected SmartSource StoreMapping {
            get { return GetProperitesObject<SmartSource>("StoreMapping"); }
        }
        protected SmartSource StoreColumn {
            get { return GetProperitesObject<SmartSource>("StoreColumn"); }
        }
        protected SmartSource RemotePrint {
            get { return GetProperitesObject<SmartSource>("RemotePrint"); }
        }
        protected SmartSource PrintFilter {
            get { return GetProperitesObject<SmartSource>("PrintFilter"); }
        }

        protected IgnoreCaseHashtable FunctionalRecord {
            get { return SettingForm.FunctionalRecord; }
        }

        protected Dictionary<IgnoreCaseHashtable, List<RecordInfo>> MetadataColumns {
            get { return SettingForm.MetadataColumns; }
        }

        /// <summary>
        /// The three metadata helpers all resolve by source id through the form. GetMetadataColumn
        /// also narrows the result by column id.
        /// </summary>
        protected IgnoreCaseHashtable GetMetadataSource(Guid sourceId) {
            return SettingForm.GetMetadataSource(sourceId);
        }

        protected List<RecordInfo> GetMetadataColumns(Guid sourceId) {
            return SettingForm.GetMetadataColumns(sourceId);
        }

        protected RecordInfo GetMetadataColumn(Guid sourceId,Guid columnId) {
            return SettingForm.GetMetadataColumn(sourceId, columnId);
        }

        protected Guid OwnerId
        {
            get { return SettingForm.OwnerId; }
        }


        #region Component Designer generated code
        
        /// <summary>
        /// InitializeComponent creates the components container that Dispose releases later.
        /// </summary>
        public ErpSettingFrameBase() {
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            // Components are released only on an explicit dispose, not from a finalizer, and only
            // if InitializeComponent has created the container.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // The base dispose always runs, whether or not there was a container to release.
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
        #endregion
    }
}
