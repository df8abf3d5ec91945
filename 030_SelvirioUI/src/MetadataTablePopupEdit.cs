/*
 * Shows a chosen metadata table as a caption with an icon, while its Guid key sits in the hidden
 * txtValue editor. Picking a row in the drop-down frame caches that record and writes its key into
 * txtValue. The change handler then turns any key back into a caption and icon, using the cache or
 * a database query. The handler is hooked on load or on first access to Editor. OwnerId must be
 * set before load, because it is copied into the frame when the popup is built.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using Furious.Common;
using Furious.Data;
using Furious.Proxys;
using Selvirio.Business;
using DevExpress.Data;
using DevExpress.XtraEditors;
using Microsoft.Practices.Unity;

namespace Selvirio.UI
{
	public partial class MetadataTablePopupEdit : XtraUserControl
	{
		#region 自定义属性

		/// <summary>
		/// Resolved from the Unity container on every read. Nothing is kept here, and DbSelvirio
		/// below resolves its proxy each time as well.
		/// </summary>
		private IProxyFactory ProxyFactory
		{
			get { return Global.Instance.UnityContainer.Resolve<IProxyFactory>(); }
		}

		private ISingleDbAccess DbSelvirio
		{
			get { return ProxyFactory.ResolveProxy<ISingleDbAccess>(); }
		}

		/// <summary>
		/// Records seen so far, keyed by FRowID. Popup selections and key lookups fill it,
		/// CurrentRecord reads it, and no entry is ever removed.
		/// </summary>
		private readonly Dictionary<Guid, IgnoreCaseHashtable> metadataSources = new Dictionary<Guid, IgnoreCaseHashtable>();

		#endregion

		#region 事件处理
		/// <summary>
		/// 事件是否触发
		/// </summary>
		private bool canRaiseEditValueChanged = true;
		#endregion

		private PopupContainerControl popupContainerControl;

		private MetadataTableSelectFrame selectorFrame;

		public MetadataTablePopupEdit()
		{
			InitializeComponent();
		}


		/// <summary>
		/// 返回文本控件
		/// </summary>
        [System.ComponentModel.Browsable(false)]
		public TextEdit Editor
		{
			get
			{
				// Hooking the handler here means callers who bind to Editor before OnLoad still
				// get caption and icon updates.
				BindingEditorEvents();
				return txtValue;
			}
		}

		/// <summary>
		/// 返回当前编辑框的内容
		/// </summary>
		public string EditorCaption
		{
            get { return pcEdit.EditValue == null ? string.Empty : pcEdit.EditValue.ToString(); }
		}

		/// <summary>
		/// 设置或返回所属组织id
		/// </summary>
		public Guid OwnerId { get; set; }

		/// <summary>
		/// Built on first read and then reused; in design mode it returns null. The frame takes
		/// OwnerId as it is at that moment, so later changes to OwnerId do not reach it.
		/// </summary>
		protected PopupContainerControl PopupContainerControl
		{
			get
			{
				if (DesignMode)
				{
					return null;
				}
				if (popupContainerControl == null)
				{
					popupContainerControl = new PopupContainerControl
					{
						Parent = this,
						Width = this.Width,
						Height = 350,
						Location = new System.Drawing.Point(this.Location.X, this.Location.Y)
					};
					
					selectorFrame = new MetadataTableSelectFrame
					{
						OwnerId = OwnerId,
						Parent = popupContainerControl,
						Dock = DockStyle.Fill
					};
					selectorFrame.OnSelectChanged += selectorFrame_OnSelectChanged;
				}
				return popupContainerControl;
			}
		}

		/// <summary>
		/// Runs when the frame reports a double-clicked row. txtValue is set last, and that raises
		/// TxtValueEditValueChanged, which finds the record already cached and sets the icon.
		/// </summary>
		void selectorFrame_OnSelectChanged(object sender, IgnoreCaseHashtable record)
		{
			if (record == null)
			{
				return;
			}
			if (!metadataSources.ContainsKey((Guid)record["FRowID"]))
				metadataSources.Add((Guid) record["FRowID"], record);

			this.pcEdit.ClosePopup();
			this.pcEdit.EditValue = new RecordInfo(record);
			this.txtValue.EditValue = record["FRowID"];
		}



		#region 重载的方法和属性
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The Site.DesignMode check keeps the popup and its database-backed frame from being
			// built inside the designer.
			if (this.Site != null && this.Site.DesignMode)
				return;
			BindingEditorEvents();
            pcEdit.Properties.PopupControl = this.PopupContainerControl;
		}

		/// <summary>
		/// Makes sure BindingEditorEvents subscribes the handler at most once, whether it is
		/// reached through Editor or OnLoad.
		/// </summary>
		private bool eventLinked;


		/// <summary>
		/// 添加控件所需的事件
		/// </summary>
		private void BindingEditorEvents()
		{
			if (eventLinked)
			{
				return;
			}
			txtValue.EditValueChanged += TxtValueEditValueChanged;
			eventLinked = true;
		}


		private void TxtValueEditValueChanged(object sender, EventArgs e)
		{
			if (!canRaiseEditValueChanged)
				return;
			var value = txtValue.EditValue;
			if (value == null || value == DBNull.Value)
			{
				this.pcEdit.EditValue = DBNull.Value;
				image.Image = null;
				return;
			}
			// Values other than null, DBNull or a Guid are ignored, and the caption and icon stay
			// as they were.
			if (value is Guid)
			{
				// The flag is saved, then restored in finally. This stops the updates below from
				// re-entering this handler, even if the query throws.
				bool protectReaise = canRaiseEditValueChanged;
				try
				{
					canRaiseEditValueChanged = false;
					Guid foreignKeyId = (Guid)value;
					if (metadataSources.ContainsKey(foreignKeyId))
						this.pcEdit.EditValue = new RecordInfo(metadataSources[foreignKeyId]);
					else
					{
						// On a cache miss, one query runs by key. The record found is cached, so
						// setting the same key again skips the database.
						IgnoreCaseHashtable record = DbSelvirio.ExecuteDbRecord(
							"Select * From V_MetadataTable Where FRowID = '{0}'",
							foreignKeyId);
						if (record != null)
						{
							metadataSources.Add((Guid)record["FRowID"], record);
							this.pcEdit.EditValue = new RecordInfo(record);
						}
					}
					// object.Equals compares the boxed values, so only an Int32 1 in FTableType
					// selects Simg_Table; anything else gets Simg_Table_Link.
					if (pcEdit.EditValue is RecordInfo)
						image.Image = object.Equals(((RecordInfo)this.pcEdit.EditValue).Record["FTableType"], 1)
						              	? Properties.Resources.Simg_Table
						              	: Properties.Resources.Simg_Table_Link;
				}
				finally
				{
					canRaiseEditValueChanged = protectReaise;
				}

			}
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			// Reading Editor also binds its events. The icon background then takes the editor's
			// back color after the change.
			Editor.Enabled = Enabled;
			image.BackColor = Editor.BackColor;
		}

		#endregion

        public IgnoreCaseHashtable CurrentRecord
        {
            get
            {
                // Reads metadataSources by the Guid in Editor. Keys get there through a popup
                // selection or through TxtValueEditValueChanged.
                if (Editor.EditValue != DBNull.Value && Editor.EditValue != null)
                    return metadataSources[(Guid)Editor.EditValue];
                return null;
            }
        }
	}
}
