/*
 * A dialog that creates barcode records by rule and appends them to the caller's data source.
 * Before the form loads, the caller must fill the Properties table with the keys that the typed
 * getters read. On load, the grid gets one rule-choice row for each mapped column and an editor
 * row for each other column whose setting allows writing. Every grid edit is copied into
 * currentRecord. On OK, the form validates, clones currentRecord once per requested barcode, sends
 * the clones to the barcode service and adds the returned rows to MasterSource.CurrentTable.
 */
#region
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;
using Furious;
using Furious.Authentication;
using Furious.Common;
using Furious.Data;
using FastData = DevExpress.Data;
using Selvirio.Business;
using Selvirio.Business.CodeRule;
using Selvirio.Business.Metadata;
using Selvirio.UI.AdvancedQuery;
using Selvirio.UI.Properties;
using XtraVerticalGrid = DevExpress.XtraVerticalGrid;
#endregion
namespace Selvirio.UI
{
	/// <summary>
	/// 编码规则创建器
	/// </summary>
	public class SerialConfigForm : SelvirioForm
	{
		/// <summary>
		/// Holds designer components and is disposed in Dispose when it is not null.
		/// </summary>
		IContainer components;

		/// <summary>
		/// 参数集合
		/// </summary>
		readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();

		/// <summary>
		/// 属性
		/// </summary>
		public XtraVerticalGrid.VGridControl vgProperites;

		private GroupControl groupRule;

		/// <summary>
		/// 当前记录
		/// </summary>
		readonly IgnoreCaseHashtable currentRecord = new IgnoreCaseHashtable();

		private SimpleButton btnOK;

		private SimpleButton btnCancel;
		private SpinEdit speCount;
		private LabelControl lblCount;

		/// <summary>
		/// 对象
		/// </summary>
		public SerialConfigForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 参数属性集合
		/// </summary>
		public IgnoreCaseHashtable Properties
		{
			// Filled by the caller and read by every typed property below; a missing key yields
			// null, which throws when cast to the value-type Guid in UserId.
			get { return properties; }
		}

		/// <summary>
		/// 通信帮助器
		/// </summary>
		public IHelper CommHelper
		{
			get { return (IHelper)Properties["CommHelper"]; }
		}

		/// <summary>
		/// 当前安全认证
		/// </summary>
		public SelvirioAuthInfo CurrentAuthInfo
		{
			get { return (SelvirioAuthInfo)Properties["CurrentAuthInfo"]; }
		}

		/// <summary>
		/// 条码服务
		/// </summary>
		public IBarcodeService BarcodeService
		{
			get { return (IBarcodeService)Properties["BarcodeService"]; }
		}

		/// <summary>
		/// 功能信息
		/// </summary>
		public FunctionalInfo CurrentFunctionalInfo
		{
			get { return (FunctionalInfo)Properties["CurrentFunctionalInfo"]; }
		}

		/// <summary>
		/// 数据源
		/// </summary>
		public SmartSource MasterSource
		{
			get { return (SmartSource)Properties["MasterSource"]; }
		}

		/// <summary>
		/// 动态序列设置
		/// </summary>
		public DynamicSerialSetting Setting
		{
			get { return (DynamicSerialSetting)Properties["Setting"]; }
		}

		/// <summary>
		/// 图片集合
		/// </summary>
		public ImageCollection ImageCollection
		{
			get { return (ImageCollection)Properties["ImageCollection"]; }
		}

		/// <summary>
		/// 当前用户Id
		/// </summary>
		public Guid UserId
		{
			get { return (Guid)Properties["UserId"]; }
		}

		/// <summary>
		/// 加载事件
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			InitializeProperites();
			// The handler is attached after the rows are built, so values set while building them
			// do not pass through VgProperitesRowChanged.
			vgProperites.RowChanged += VgProperitesRowChanged;
		}

		#region 属性

		/// <summary>
		/// 初始化属性
		/// </summary>
		protected virtual void InitializeProperites()
		{
			// Each mapping key is a column name of MasterSource.CurrentTable, and its list holds
			// the rules that can fill that column.
			var mappings = BarcodeService.GetMappings(CurrentFunctionalInfo.Id);
			vgProperites.Rows.Clear();
			// Gives -1 when the collection has no "CodeRuleMapping" image.
			int mappingImageIndex = GetImageIndex("CodeRuleMapping");

			//已经使用的字段列
			var usedColumns = new List<DataColumn>();
			// Starts with every column; mapped columns are removed below, so only unmapped columns
			// are left for the second category.
			foreach (DataColumn column in MasterSource.CurrentTable.Columns)
			{
				usedColumns.Add(column);
			}

			//编码规则
			var categoryRows = new CategoryRow { Properties = { Caption = TemplateResources.BarcodeDocument_RuleBuilder } };
			foreach (KeyValuePair<string, IList<Mapping>> item in mappings)
			{
				// The "__" prefix keeps the rule-choice key apart from the column's own key, so
				// currentRecord holds both: for column FCode, "__FCode" holds the chosen mapping
				// Id and "FCode" holds the column value.
				string fieldName = string.Format("__{0}", item.Key);
				var column = MasterSource.CurrentTable.Columns[item.Key];
				string caption = string.Format(Resources.BarcodeDocument_RuleSelectCaption, column.Caption);

				usedColumns.Remove(column);

				var editorRow = new EditorRow();
				editorRow.Properties.FieldName = fieldName;
				editorRow.Properties.Caption = caption;
				//录入下拉列表编辑器
				var repositoryItemImageComboBox = new RepositoryItemImageComboBox { SmallImages = ImageCollection };
				foreach (var mapping in item.Value)
				{
					repositoryItemImageComboBox.Items.Add(new ImageComboBoxItem(CommHelper.GetLocalName(mapping.Rule.Properties),
																			   mapping.Id,
																			   mappingImageIndex));
				}
				editorRow.Properties.RowEdit = repositoryItemImageComboBox;
				// With a single rule there is nothing to choose, so it is preselected and stored
				// at once.
				if (repositoryItemImageComboBox.Items.Count == 1)
				{
					editorRow.Properties.Value = repositoryItemImageComboBox.Items[0].Value;
					currentRecord[editorRow.Properties.FieldName] = editorRow.Properties.Value;
				}
				categoryRows.ChildRows.Add(editorRow);
				// These checks only fill keys still missing, so a preselected mapping Id stored
				// above is not overwritten with DBNull.
				if (!currentRecord.ContainsKey(fieldName))
				{
					currentRecord[fieldName] = DBNull.Value;
				}
				if (!currentRecord.ContainsKey(item.Key))
				{
					currentRecord[item.Key] = DBNull.Value;
				}
			}
			vgProperites.Rows.Add(categoryRows);

			//其他属性
			var otherPropertiesRows = new CategoryRow { Properties = { Caption = Resources.BarcodeDocument_PropertiesModifyGroup } };
			foreach (var column in usedColumns)
			{
				// Every unmapped column gets a key, even one that gets no editor, so each clone
				// sent to the service carries the full column set.
				currentRecord[column.ColumnName] = DBNull.Value;
				//读取序列号设置
				var columnSetting = Setting.GetColumn(column.ColumnName);
				// A column is editable only when its setting exists and FCanWrite is exactly the
				// boxed value true.
				if (columnSetting == null || !Equals(columnSetting["FCanWrite"], true))
				{
					continue;
				}

				var editorRow = new EditorRow();
				editorRow.Properties.FieldName = column.ColumnName;
				editorRow.Properties.Caption = column.Caption;
				var fieldType = new FieldTypeInfo(column.DataType);
				// Picks the editor from the column's data type through the shared EditorBuilder.
				var repositoryItem = EditorBuilder.Current.CreateRepositoryItem(fieldType.GetDataType());
				editorRow.Properties.RowEdit = repositoryItem;
				otherPropertiesRows.ChildRows.Add(editorRow);
			}
			vgProperites.Rows.Add(otherPropertiesRows);
		}

		/// <summary>
		/// 属性值变更事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void VgProperitesRowChanged(object sender, RowChangedEventArgs e)
		{
			// Only value edits are copied; changes to layout or to other row properties are
			// ignored.
			if (e.ChangeType != RowChangeTypeEnum.Value)
			{
				return;
			}
			// The current event flags are saved so the finally block can restore them even if the
			// write throws.
			bool canRaiseRowChangeEvent = MasterSource.CanRaiseRowChangeEvent;
			bool canRaiseColumnChangeEvent = MasterSource.CanRaiseColumnChangeEvent;
			var editorRow = (EditorRow)e.Row;
			try
			{
				MasterSource.CanRaiseColumnChangeEvent = false;
				MasterSource.CanRaiseRowChangeEvent = false;
				//将属性值传递到当前记录集
				currentRecord[e.Properties.FieldName] = editorRow.Properties.Value;

			}
			finally
			{
				MasterSource.CanRaiseRowChangeEvent = canRaiseRowChangeEvent;
				MasterSource.CanRaiseColumnChangeEvent = canRaiseColumnChangeEvent;
			}
		}

		#endregion

		/// <summary>
		/// 验证当前记录
		/// </summary>
		void ValidationNow()
		{
			// Clears errors left by an earlier attempt so HasErrors in btnOK_Click shows only this
			// validation pass.
			DataRow[] rows = MasterSource.CurrentTable.GetErrors();

			foreach (DataRow row in rows)
			{
				row.ClearErrors();
			}
			// Commits a value still open in the grid editor before the rows are validated.
			vgProperites.PostEditor();
			foreach (DataRowView rowView in MasterSource.CurrentView)
			{
				// Validates each row visible in CurrentView; the false argument is passed as
				// given.
				MasterSource.ValidationNow(rowView.Row, false);
			}
		}

		/// <summary>
		/// 录入保存事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOK_Click(object sender, EventArgs e)
		{
			Cursor oldCursor = Cursor;
			try
			{
				Cursor = Cursors.AppStarting;
				// Moving focus back onto the active control makes it finish its pending edit
				// before validation.
				Control focusedControl = ActiveControl;
				focusedControl.Focus();
				//校验当前记录
				ValidationNow();
				if (MasterSource.HasErrors)
				{
					throw new FuriousException(Resources.BarcodeDocument_AcceptChangesHasError);
				}

				//读取录入数量
				int number = Convert.ToInt32(speCount.EditValue);
				// The spin editor already limits input to 1 through 10000; this check rejects
				// anything else that reaches here.
				if (number <= 0)
				{
					throw new Exception(Resources.SerialConfig_CreateBarcodeCountError);
				}

				CreateBarcodeRecords(number);
				// Runs only when creation succeeds; any exception skips it and goes to the catch.
				MasterSource.AcceptChanges();
			}
			catch (Exception ex)
			{
				// Rolls back partial changes to the data source after any failure.
				MasterSource.CancelChanges();
				LtMessageBox.MessageError(ex.Message);
				// btnOK has DialogResult.OK, so this keeps the dialog open after an error instead
				// of closing it.
				DialogResult = DialogResult.None;
			}
			finally
			{
				Cursor = oldCursor;
			}

		}

		#region 方法

		/// <summary>
		/// 创建条码记录
		/// </summary>
		protected void CreateBarcodeRecords(int createCount)
		{
			// Each clone is a shallow copy of currentRecord plus its own FRowID. For a count of 3,
			// three clones with three different FRowID values are sent, and FRowID is named as
			// their key column.
			var parameters = new List<IgnoreCaseHashtable>();
			for (int i = 0; i < createCount; i++)
			{
				var record = new IgnoreCaseHashtable();
				foreach (string key in currentRecord.Keys)
				{
					record[key] = currentRecord[key];
				}
				record["FRowID"] = Guid.NewGuid();
				parameters.Add(record);
			}
			// The user name comes from the global passport, while the account number comes from
			// CurrentAuthInfo.
			var passport = (Passport)Global.Instance["Passport"];
			var result = BarcodeService.CreateCodeByRule(CurrentAuthInfo.ErpAccountNumber,
														 ((SelvirioAuthInfo)passport.AuthInfo).UserName,
														 MasterSource.TableName,
														 parameters,
														 new[] { "FRowID" });


			// Column change events are turned off while rows are added and restored in finally.
			bool currentCanRaiseColumnChangeEvent = MasterSource.CanRaiseColumnChangeEvent;
			MasterSource.CanRaiseColumnChangeEvent = false;
			try
			{
				var dataView = new DataView(MasterSource.CurrentTable);

				foreach (var record in result)
				{
					// Values are written in order: a new FRowID, then currentRecord values, then
					// the values returned by the service. A later write to the same column
					// replaces an earlier one.
					var newRow = dataView.AddNew();
					if (newRow.Row.Table.Columns.Contains("FRowID"))
					{
						//固定赋值行标识，确保vgrid switch的时候不导致记录相同
						newRow["FRowID"] = Guid.NewGuid();
					}
					CopyDataFromCurrentRecord(newRow);
					foreach (var item in record)
					{
						// The DataColumnCollection indexer returns null for an unknown name, so
						// returned keys without a matching column are skipped.
						if (newRow.Row.Table.Columns[item.Key] != null)
						{
							newRow[item.Key] = item.Value;
						}
					}
					newRow.EndEdit();
				}
				// Marks the added rows as unchanged in the table.
				MasterSource.CurrentTable.AcceptChanges();
			}
			finally
			{
				MasterSource.CanRaiseColumnChangeEvent = currentCanRaiseColumnChangeEvent;
			}

		}

		/// <summary>
		/// 从另外一条记录拷贝过来数据
		/// </summary>
		/// <param name="newRow"></param>
		protected void CopyDataFromCurrentRecord(DataRowView newRow)
		{
			// A null row is ignored without error.
			if (newRow == null)
			{
				return;
			}
			foreach (string key in currentRecord.Keys)
			{
				// Copies only keys that match a column, so the "__" rule-choice keys are never
				// written into the row.
				if (newRow.Row.Table.Columns.Contains(key))
				{
					newRow[key] = currentRecord[key];
				}

			}
		}

		/// <summary>
		/// 获取图片索引
		/// </summary>
		/// <param name="key"></param>
		protected int GetImageIndex(string key)
		{
			// An unknown key returns -1, which the combo box items above accept as their image
			// index.
			if (ImageCollection.Images[key] == null)
			{
				return -1;
			}
			return ImageCollection.Images.IndexOf(ImageCollection.Images[key]);
		}

		#endregion

		#region Component_Generated

		/// <summary>
		/// 释放所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			vgProperites = new VGridControl();
			groupRule = new GroupControl();
			btnOK = new SimpleButton();
			btnCancel = new SimpleButton();
			speCount = new SpinEdit();
			lblCount = new LabelControl();
			((System.ComponentModel.ISupportInitialize)(vgProperites)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(groupRule)).BeginInit();
			groupRule.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(speCount.Properties)).BeginInit();
			SuspendLayout();
			// 
			// vgProperites
			// 
			vgProperites.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			vgProperites.Dock = DockStyle.Fill;
			vgProperites.LayoutStyle = LayoutViewStyle.SingleRecordView;
			vgProperites.Location = new Point(2, 23);
			vgProperites.Name = "vgProperites";
			vgProperites.OptionsView.ShowButtons = false;
			vgProperites.Size = new Size(381, 224);
			vgProperites.TabIndex = 1;
			// 
			// groupRule
			// 
			groupRule.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
			groupRule.Controls.Add(vgProperites);
			groupRule.Location = new Point(12, 12);
			groupRule.Name = "groupRule";
			groupRule.Size = new Size(385, 249);
			groupRule.TabIndex = 2;
			groupRule.Text = "录入元数据";
			// 
			// btnOK
			// 
			btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new Point(244, 294);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(81, 24);
			btnOK.TabIndex = 4;
			btnOK.Text = "确认(&OK)";
			btnOK.Click += btnOK_Click;
			// 
			// btnCancel
			// 
			btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(331, 294);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(64, 24);
			btnCancel.TabIndex = 5;
			btnCancel.Text = "取消(&C)";
			// 
			// speCount
			// 
			speCount.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
						| AnchorStyles.Right)));
			speCount.EditValue = new decimal(new int[] { 1, 0, 0, 0 });
			speCount.Location = new Point(92, 267);
			speCount.Name = "speCount";
			speCount.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
			speCount.Properties.IsFloatValue = false;
			speCount.Properties.Mask.EditMask = "N00";
			speCount.Properties.MaxValue = new decimal(new int[] { 10000, 0, 0, 0 });
			speCount.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
			speCount.Size = new Size(305, 21);
			speCount.TabIndex = 6;
			// 
			// lblCount
			// 
			lblCount.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			lblCount.Location = new Point(14, 270);
			lblCount.Name = "lblCount";
			lblCount.Size = new Size(72, 14);
			lblCount.TabIndex = 7;
			lblCount.Text = "生成条码数量";
			// 
			// SerialConfigForm
			// 
			AutoScaleDimensions = new SizeF(7F, 14F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(409, 324);
			Controls.Add(lblCount);
			Controls.Add(speCount);
			Controls.Add(btnCancel);
			Controls.Add(btnOK);
			Controls.Add(groupRule);
			Name = "SerialConfigForm";
			StartPosition = FormStartPosition.CenterParent;
			Text = "数据设置";
			((System.ComponentModel.ISupportInitialize)(vgProperites)).EndInit();
			((System.ComponentModel.ISupportInitialize)(groupRule)).EndInit();
			groupRule.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(speCount.Properties)).EndInit();
			ResumeLayout(false);
			PerformLayout();

		}

		#endregion

		#endregion

	}
}
