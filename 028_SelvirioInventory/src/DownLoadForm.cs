/*
 * Lets the user pick an ERP account, lists that account's inventory plans that are not yet stored
 * locally, and copies the checked plans into the local database. OnLoad fills the account list
 * and, when there is exactly one account, loads its plans at once; the load button does the same
 * for the focused account. RefrushPlanList stores the chosen account in accountNumber, which the
 * download handler passes to the download call and UpdateLocalDataBase writes into each header
 * row, so a plan list must be loaded before downloading. The download saves headers, master data,
 * entries and department rows in one transaction and closes the form on success.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Windows.Forms;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using Selvirio.K3ErpBusiness;
using Selvirio.UI;

namespace Selvirio.Inventory
{
	/// <summary>
	/// 系统预留的下载功能定义界面
	/// </summary>
	public class DownLoadForm : SelvirioForm
	{
		/// <summary>
		/// Account id of the most recently loaded plan list. It does not follow focus changes in
		/// lvAccounts, so a download uses the account whose plans are shown.
		/// </summary>
		private string accountNumber;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListView lvAccounts;
		private System.Windows.Forms.ListView lvPlanList;
		private System.Windows.Forms.Button btnLoadList;
		private System.Windows.Forms.Button btnDownLoad;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;

		/// <summary>
		/// 构造函数
		/// </summary>
		public DownLoadForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Form.Load"/> event.
		/// </summary>
		/// <param name="e">后事件的事件数据</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Click handlers are attached here, not in InitializeComponent.
			btnLoadList.Click += BtnLoadListClick;
			btnDownLoad.Click += BtnDownLoadClick;
			try
			{
				// Restores saved column layouts; OnClosed writes them back under the same keys.
				ListViewLayoutHelper.Create(ConfigElement, lvAccounts).ReadLayout("accountView");
				ListViewLayoutHelper.Create(ConfigElement, lvPlanList).ReadLayout("planView");
				lvAccounts.Items.Clear();
				var adapter = ContainerAdapter.Resolve<IErpAdapter>();
				var accounts = adapter.GetAvailableAccounts();
				foreach (var info in accounts)
				{
					// Tag keeps the ErpAccountInfo so BtnLoadListClick can cast it back.
					var item = new ListViewItem(new[] { info.AccountId, info.AccountName }) { ImageIndex = 0, Tag = info };
					lvAccounts.Items.Add(item);
				}
				//如果只有一套账。
				if (accounts.Count == 1)
				{
					// With a single account there is nothing to choose, so its plans are listed
					// without pressing the load button.
					RefrushPlanList(accounts[0]);
				}
			}
			catch (Exception ex)
			{
				LtMessageBox.MessageError(ex.Message);
			}
		}

		//更新本地数据库
		private void UpdateLocalDataBase(ISingleDbAccess dbAccess, DbTransaction trans, IEnumerable<InventoryInfo> inventoryInfos)
		{
			#region 生成TableSchema
			// The always-false condition returns no rows, only the column schema, giving empty
			// tables to fill and then save.
			var invTable = dbAccess.ExecuteTableSchema(trans, "Select * From T_FaInventory Where 1 = 0");
			var invEntryTable = dbAccess.ExecuteTableSchema(trans, "Select * From T_FaInventoryEntry Where 1 = 0");
			var invEntryDeptTable = dbAccess.ExecuteTableSchema(trans, "Select * From T_FaInventoryEntryAlterDept Where 1 = 0");
			var invMasterTable = dbAccess.ExecuteTableSchema(trans, "Select * From T_FaMasterData Where 1 = 0");
			#endregion
			foreach (var inventoryInfo in inventoryInfos)
			{
				#region 加载盘点表
				//加载盘点表
				var row = invTable.DefaultView.AddNew();
				row["FRowID"] = inventoryInfo.InterRecord["FRowID"];
				row["FBillNo"] = inventoryInfo.InterRecord["FBillNo"];
				row["FAccountNumber"] = accountNumber;
				row["FWorkBookName"] = inventoryInfo.InterRecord["FWorkBookName"];
				row["FCreateUserName"] = inventoryInfo.InterRecord["FCreateUserName"];
				row["FCreateTime"] = inventoryInfo.InterRecord["FCreateTime"];
				row.EndEdit();
				#endregion

				#region 加载主数据表
				//加载主数据表
				foreach (var masterData in inventoryInfo.MasterDataRecords)
				{
					var masterRow = invMasterTable.DefaultView.AddNew();
					masterRow["FRowID"] = masterData["FRowID"];
					masterRow["FInterID"] = masterData["FInterID"];
					masterRow["FType"] = masterData["FType"];
					masterRow["FItemID"] = masterData["FItemID"];
					masterRow["FItemName"] = masterData["FItemName"];
					masterRow["FItemNumber"] = masterData["FItemNumber"];
					masterRow.EndEdit();
				}
				#endregion

				#region 加载盘点单物资分录表及部门属性
				//加载盘点单物资分录表及部门属性
				foreach (var entry in inventoryInfo.EntryRecords)
				{
					var entryRow = invEntryTable.DefaultView.AddNew();
					entryRow["FRowID"] = entry["FRowID"];
					entryRow["FInterID"] = entry["FInterID"];
					entryRow["FAssetNumber"] = entry["FAssetNumber"];
					entryRow["FAssetName"] = entry["FAssetName"];
					entryRow["FLocationID"] = entry["FLocationID"];
					entryRow["FGroupID"] = entry["FGroupID"];
					entryRow["FAlterID"] = entry["FAlterID"];
					entryRow["FUnit"] = entry["FUnit"];
					entryRow["FNum"] = entry["FNum"];
					// The counted quantity starts at zero for every downloaded entry.
					entryRow["FCurNum"] = 0;
					// Copied to a local so the lambda captures this iteration's entry.
					var record = entry;
					// Counts the department rows whose FEntryID matches this entry's FRowID: two
					// matching rows give 2, none give 0. Object.Equals compares the boxed values
					// by value.
					entryRow["FLimitCount"] = inventoryInfo.DeptRecords.FindAll(col => Equals(col["FEntryID"], record["FRowID"])).Count;
					entryRow.EndEdit();
				}
				//加载盘点单部门属性
				foreach (var dept in inventoryInfo.DeptRecords)
				{
					var deptRow = invEntryDeptTable.DefaultView.AddNew();
					deptRow["FRowID"] = dept["FRowID"];
					deptRow["FInterID"] = dept["FInterID"];
					deptRow["FEntryID"] = dept["FEntryID"];
					deptRow["FAlterID"] = dept["FAlterID"];
					deptRow["FDeptID"] = dept["FDeptID"];
					deptRow["FRate"] = dept["FRate"];
					deptRow.EndEdit();
				}
				#endregion
			}

			// All four tables are saved on the caller's transaction, so its commit or rollback
			// applies to them together.
			dbAccess.SaveAndUpdate(trans, invTable, "T_FaInventory");
			dbAccess.SaveAndUpdate(trans, invEntryTable, "T_FaInventoryEntry");
			dbAccess.SaveAndUpdate(trans, invEntryDeptTable, "T_FaInventoryEntryAlterDept");
			dbAccess.SaveAndUpdate(trans, invMasterTable, "T_FaMasterData");
		}

		private void BtnDownLoadClick(object sender, EventArgs e)
		{
			var items = new List<ListViewItem>();
			foreach (ListViewItem item in lvPlanList.Items)
			{
				if (item.Checked)
				{
					items.Add(item);
				}
			}
			// Only checked plans are downloaded; a focused or selected row alone does not count.
			if (items.Count <= 0)
			{
				LtMessageBox.MessageError("请先选择需要下载到采集器的盘点计划!");
				return;
			}
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				//从ERP下载盘点数据到本地数据库。
				var inventory = ContainerAdapter.Resolve<IInventory>();
				var ids = new List<Guid>();
				foreach (var item in items)
				{
					// The tag is the plan record set by RefrushPlanList. If FRowID is not a Guid,
					// the cast throws and the error message is shown.
					var table = (IgnoreCaseHashtable)item.Tag;
					if (table != null)
					{
						ids.Add((Guid)table["FRowID"]);
					}
				}
				var inventoryInfos = inventory.DownloadInventorys(accountNumber, ids.ToArray());
				// If UpdateLocalDataBase throws, Commit is skipped and the transaction is disposed
				// without committing the partial writes.
				using (var conn = DbSelvirio.CreateConnection())
				using (var trans = conn.BeginTransaction())
				{
					UpdateLocalDataBase(DbSelvirio, trans, inventoryInfos);
					trans.Commit();
				}
				// The form closes only after a successful commit; on error it stays open.
				Close();
			}
			catch (Exception ex)
			{
				LtMessageBox.MessageError("下载盘点计划时出错:\r\n{0}", ex.Message);
			}
			finally
			{
				// Restores the cursor whether or not the download succeeded.
				Cursor.Current = Cursors.Default;
			}
		}

		private void BtnLoadListClick(object sender, EventArgs e)
		{
			// FocusedItem, not the selection, decides which account is loaded.
			if (lvAccounts.FocusedItem == null)
			{
				LtMessageBox.MessageError("请先选择需要加载盘点计划清单的账套!");
				return;
			}
			try
			{
				var info = (ErpAccountInfo)lvAccounts.FocusedItem.Tag;
				RefrushPlanList(info);
			}
			catch (Exception ex)
			{
				LtMessageBox.MessageError("加载盘点清单时出错:\r\n{0}", ex.Message);
			}
		}

		private void RefrushPlanList(ErpAccountInfo info)
		{
			lvPlanList.Items.Clear();
			var inventory = ContainerAdapter.Resolve<IInventory>();
			// Plans whose FRowID already exists in the local T_FaInventory are skipped below, so a
			// plan that was downloaded once no longer appears.
			var inventories = inventory.GetInvalidInventoryPlan(info.AccountId);
			//暂存账套编码到账套编码
			accountNumber = info.AccountId;
			// One parameter table is reused, with @FRowID overwritten on each pass.
			var ht = new IgnoreCaseHashtable();
			foreach (var table in inventories)
			{
				ht["@FRowID"] = table["FRowID"];
				if (DbSelvirio.ExecuteScalar("Select FRowID From T_FaInventory Where FRowID=@FRowID", ht) == null)
				{
					// Shows the bill number, work book and creation date as year-month-day. Tag
					// keeps the whole record for the download handler.
					var item = new ListViewItem(new[] { table["FBillNo"].ToString(), table["FWorkBookName"].ToString(), String.Format("{0:yyyy-MM-dd}", table["FCreateTime"]) }) { ImageIndex = 1, Tag = table };
					lvPlanList.Items.Add(item);
				}
			}
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Form.Closed"/> event.
		/// </summary>
		/// <param name="e">后事件的事件数据</param>
		protected override void OnClosed(EventArgs e)
		{
			ListViewLayoutHelper.Create(ConfigElement, lvAccounts).WriteLayout("accountView");
			ListViewLayoutHelper.Create(ConfigElement, lvPlanList).WriteLayout("planView");
			// Layouts are written before SaveConfig so the saved configuration includes them.
			SaveConfig();
			base.OnClosed(e);
		}

		/// <summary>
		/// 对已释放的资源执行应用程序定义的任务。
		/// </summary>
		/// <param name="disposing">指示释放非托管资源和去除托管资源是否释放的布尔变量</param>
		protected override void Dispose(bool disposing)
		{
			// components holds designer-created components and is disposed only on explicit
			// disposal.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的
		/// 内容。
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(DownLoadForm));
			this.label1 = new System.Windows.Forms.Label();
			this.lvAccounts = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList();
			this.lvPlanList = new System.Windows.Forms.ListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.btnLoadList = new System.Windows.Forms.Button();
			this.btnDownLoad = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("NSimSun", 9F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(4, 2);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(202, 20);
			this.label1.Text = "选择需要下载盘点数据的账套：";
			// 
			// lvAccounts
			// 
			this.lvAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvAccounts.Columns.Add(this.columnHeader1);
			this.lvAccounts.Columns.Add(this.columnHeader2);
			this.lvAccounts.Font = new System.Drawing.Font("NSimSun", 9F, System.Drawing.FontStyle.Regular);
			this.lvAccounts.FullRowSelect = true;
			this.lvAccounts.Location = new System.Drawing.Point(4, 16);
			this.lvAccounts.Name = "lvAccounts";
			this.lvAccounts.SmallImageList = this.imageList;
			this.lvAccounts.Size = new System.Drawing.Size(231, 70);
			this.lvAccounts.TabIndex = 0;
			this.lvAccounts.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "账套编码";
			this.columnHeader1.Width = 60;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "账套名称";
			this.columnHeader2.Width = 152;
			// 
			// imageList
			// 
			this.imageList.Images.Clear();
			this.imageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.imageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			// 
			// lvPlanList
			// 
			this.lvPlanList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvPlanList.CheckBoxes = true;
			this.lvPlanList.Columns.Add(this.columnHeader3);
			this.lvPlanList.Columns.Add(this.columnHeader4);
			this.lvPlanList.Columns.Add(this.columnHeader5);
			this.lvPlanList.Font = new System.Drawing.Font("NSimSun", 9F, System.Drawing.FontStyle.Regular);
			this.lvPlanList.FullRowSelect = true;
			this.lvPlanList.Location = new System.Drawing.Point(4, 108);
			this.lvPlanList.Name = "lvPlanList";
			this.lvPlanList.SmallImageList = this.imageList;
			this.lvPlanList.Size = new System.Drawing.Size(231, 80);
			this.lvPlanList.TabIndex = 2;
			this.lvPlanList.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "单据号";
			this.columnHeader3.Width = 87;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "账簿";
			this.columnHeader4.Width = 49;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "创建日期";
			this.columnHeader5.Width = 73;
			// 
			// btnLoadList
			// 
			this.btnLoadList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btnLoadList.Font = new System.Drawing.Font("NSimSun", 9F, System.Drawing.FontStyle.Regular);
			this.btnLoadList.Location = new System.Drawing.Point(4, 87);
			this.btnLoadList.Name = "btnLoadList";
			this.btnLoadList.Size = new System.Drawing.Size(231, 20);
			this.btnLoadList.TabIndex = 1;
			this.btnLoadList.Text = "加载盘点计划清单";
			// 
			// btnDownLoad
			// 
			this.btnDownLoad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDownLoad.Font = new System.Drawing.Font("NSimSun", 9F, System.Drawing.FontStyle.Regular);
			this.btnDownLoad.Location = new System.Drawing.Point(4, 192);
			this.btnDownLoad.Name = "btnDownLoad";
			this.btnDownLoad.Size = new System.Drawing.Size(231, 20);
			this.btnDownLoad.TabIndex = 3;
			this.btnDownLoad.Text = "下载选定的盘点数据";
			// 
			// DownLoadForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(238, 215);
			this.Controls.Add(this.btnDownLoad);
			this.Controls.Add(this.btnLoadList);
			this.Controls.Add(this.lvPlanList);
			this.Controls.Add(this.lvAccounts);
			this.Controls.Add(this.label1);
			this.Name = "DownLoadForm";
			this.Text = "下载盘点数据";
			this.ResumeLayout(false);

		}
	}
}
