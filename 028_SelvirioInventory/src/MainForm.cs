/*
 * Main window of the inventory client: a single top-docked button that opens DownLoadForm as a
 * modal dialog owned by this form.
 */
using System;
using System.Windows.Forms;
using Selvirio.UI;

namespace Selvirio.Inventory
{
	/// <summary>
	/// 盘点客户端主界面(ApplicationRun.Test 运行): 打开盘点数据的下载
	/// </summary>
	public class MainForm : SelvirioForm
	{
		private readonly Button btnDownLoad = new Button();

		public MainForm()
		{
			btnDownLoad.Text = "下载盘点数据";
			btnDownLoad.Dock = DockStyle.Top;
			btnDownLoad.Click += BtnDownLoadClick;
			Controls.Add(btnDownLoad);
			ClientSize = new System.Drawing.Size(238, 215);
			Text = "资产盘点";
		}

		private void BtnDownLoadClick(object sender, EventArgs e)
		{
			// The using block disposes the dialog after ShowDialog returns, because a closed modal
			// form is not disposed automatically.
			using (var form = new DownLoadForm())
			{
				form.ShowDialog(this);
			}
		}
	}
}
