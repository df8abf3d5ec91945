/*
 * A picker that lists metadata tables by catalog in a filterable grid and reports a double-clicked
 * row to its subscribers. ReloadMetadataSource reads catalogs, tables and the ERP view.
 * LoadMetadataSource then flattens them into temp, one row per table, keeping the source DataRow
 * in FObject. Typing in textEditFilter narrows temp's default view. A double-click converts the
 * row's FObject to a hashtable and passes it to the OnSelectChanged handlers. OwnerId must be set
 * before OnLoad, because it limits which tables are loaded.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using Furious.Common;
using Furious.Data;
using Furious.Proxys;
using Selvirio.Business;

namespace Selvirio.UI
{
	public partial class MetadataTableSelectFrame : DevExpress.XtraEditors.XtraUserControl
	{
		public MetadataTableSelectFrame()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// These hold the query results until the next reload. catalogs gives the order and names,
		/// tables gives the rows, and erpTable feeds the owner filter.
		/// </summary>
		private DataTable catalogs;
		private DataTable tables;
		private DataTable erpTable;
		private MetadataTableSelectChangedEventHandler selectChanged;
		private readonly IHelper helper = new Helper();

		/// <summary>
		/// Flattened rows bound to the grid through source. Its DefaultView carries the text
		/// filter.
		/// </summary>
		private DataTable temp = new DataTable("TempDataTable");
		private BindingSource source = new BindingSource();

		/// <summary>
		/// 设置或返回所属组织id
		/// </summary>
		public Guid OwnerId { get; set; }
		/// <summary>
		/// The add and remove accessors are synchronized, and the handler is stored in selectChanged so the
		/// double-click can invoke it directly.
		/// </summary>
		public event MetadataTableSelectChangedEventHandler OnSelectChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				selectChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				selectChanged -= value;
			}
		}

		
		public IProxyFactory ProxyFactory
		{
			get { return Global.Instance.ContainerAdapter.Resolve<IProxyFactory>(); }
		}

		public ISingleDbAccess SelvirioDb
		{
			get { return ProxyFactory.ResolveProxy<ISingleDbAccess>(); }
		}
		
		
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (DesignMode)
				return;
			// Each image gets a named key. LoadMetadataSource selects images by index, using
			// FTableType.
			this.imageCollection.AddImage(Selvirio.UI.Properties.Resources.Simg_Status5, "none");
			this.imageCollection.AddImage(Selvirio.UI.Properties.Resources.Simg_Status6, "logic");
			this.imageCollection.AddImage(Selvirio.UI.Properties.Resources.Simg_Status7, "physic");
			this.textEditFilter.TextChanged += textEditFilter_TextChanged;
			this.gridView1.DoubleClick += GridView1_DoubleClick;
			this.ReloadMetadataSource();
		}
		

		private void textEditFilter_TextChanged(object sender, EventArgs e)
		{
			// For example, typing 50% gives "FTableName like '%50[%]%' or …", so the percent sign
			// matches only itself. An empty box gives '%%' in each clause.
			this.temp.DefaultView.RowFilter = string.Format("FTableName like '%{0}%' or FCatalog like '%{0}%' or FChsName like '%{0}%'", EscapeLikeValue(this.textEditFilter.Text));
			this.gridView1.BestFitColumns();
		}

		/// <summary>
		/// Escapes text for a DataView LIKE pattern. The characters *, %, [ and ] become bracketed
		/// literals, and a single quote is doubled, so O'Neil becomes O''Neil inside the quoted
		/// pattern.
		/// </summary>
		private static string EscapeLikeValue(string value)
		{
			if (string.IsNullOrEmpty(value))
				return string.Empty;
			var sb = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c == '*' || c == '%' || c == '[' || c == ']')
					sb.Append('[').Append(c).Append(']');
				else if (c == '\'')
					sb.Append("''");
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		private void GridView1_DoubleClick(object sender, EventArgs e)
		{
			GridView view = (GridView)sender;
			Point pt = view.GridControl.PointToClient(MousePosition);
			var info = view.CalcHitInfo(pt);
			// Double-clicks on headers or empty space fall outside InRow and InRowCell and do
			// nothing.
			if (info.InRow || info.InRowCell)
			{
				if (selectChanged != null)
				{
					// FObject holds the original V_MetadataTable row, so subscribers get all of
					// its columns, not just the three shown.
					var record = ((DataRow)((DataRowView)this.gridView1.GetRow(info.RowHandle))["FObject"]);
					this.selectChanged(this, helper.GetHashtableByRow(record));
				}
			}
		}



		#region 加载元数据目录服务端存储数据

		public void ReloadMetadataSource()
		{
			// Catalogs come ordered by FOrder, which sets the grid's row order. The first two
			// reads use ReadUncommitted.
			catalogs = SelvirioDb.ExecuteTable("select * from T_Metadata_Catalog Order by FOrder", IsolationLevel.ReadUncommitted);
			tables = SelvirioDb.ExecuteTable("select * from V_MetadataTable", IsolationLevel.ReadUncommitted);
			erpTable = SelvirioDb.ExecuteTable("Select * From V_Erp");
			LoadMetadataSource();
		}

		/// <summary>
		/// Adds columns to temp on the first call only; later calls through ReloadMetadataSource
		/// clear the old rows and combo items first. Rows follow the catalog order set by FOrder.
		/// </summary>
		private void LoadMetadataSource()
		{
			var FCatalog = new DataColumn("FCatalog",typeof(string));
			var FChsName = new DataColumn("FChsName", typeof(string));
			var FTableName = new DataColumn("FTableName", typeof(string));
			var FObject = new DataColumn("FObject", typeof(DataRow));

			if (!temp.Columns.Contains("FCatalog"))
			{
				temp.Columns.Add(FCatalog);
				temp.Columns.Add(FChsName);
				temp.Columns.Add(FTableName);
				temp.Columns.Add(FObject);
			}
			// Rows and combo items are cleared together, so the two stay in step on reload.
			temp.Rows.Clear();
			repositoryItemImageComboBox1.Items.Clear();
            
			foreach (DataRowView row in catalogs.DefaultView)
			{      
                // When an owner is set, the helper builds an extra FOwnerID filter from erpTable,
                // which is ANDed with the catalog match. With Guid.Empty only the catalog match
                // applies, e.g. "(FCatalogID = 'X')" for catalog row X.
                string supportID = OwnerId == Guid.Empty ? string.Empty : helper.GetSupportOwnerFilter(erpTable, OwnerId, "FOwnerID");


                string filter = OwnerId == Guid.Empty
                       ? string.Format("(FCatalogID = '{0}')", row["FRowID"])
                       : string.Format("(FCatalogID = '{0}') And ({1})", row["FRowID"], supportID);
				DataRow[] rows = tables.Select(filter);
				foreach (DataRow r in rows)
				{
					var dr = temp.NewRow();
					dr["FCatalog"] = helper.GetLocalName(row);
					dr["FChsName"] = helper.GetLocalName(r);
					// The FTableName cell stores the table's FRowID. The image combo item added
					// below maps that key to the real table name and an icon.
					dr["FTableName"] = r["FRowID"].ToString();
					dr["FObject"] = r;                    

					temp.Rows.Add(dr);

					// ImageComboBoxItem takes a description, a value and an image index. The
					// FTableType text is parsed as the image index, and int.Parse throws if it is
					// not an integer.
					repositoryItemImageComboBox1.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(r["FTableName"].ToString(),r["FRowID"].ToString(),int.Parse(r["FTableType"].ToString())));
				}
			}
			// Rebinding after each load refreshes the grid, while temp stays the same object every
			// time.
			source.DataSource = temp;
			MetadataGrid.DataSource = source;
		}

		#endregion

	}
}
