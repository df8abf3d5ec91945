/*
 * A Windows Forms dialog for account-set connection settings that overrides hooks of
 * KdAccountSettingBaseForm. Both account queries create the COM object "KDLogin.clsLogin", call
 * its GetAccountList method and walk the returned recordset with EOF and MoveNext. Each row's ID,
 * number, name and connection string go into a case-insensitive hashtable. One query returns these
 * rows, and the other only reports whether reading them succeeded. Exceptions are logged and
 * turned into null or false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Selvirio.Common;
using Selvirio.LabelCloudApp.KingdeeCommon;
using Microsoft.Practices.Unity;
using System.Data.SqlClient;
using System.Linq.Expressions;

namespace Selvirio.LabelCloudApp.K3WiseApp
{
    public class AccountSettingForm : KdAccountSettingBaseForm
    {
        private System.ComponentModel.IContainer components;

        public AccountSettingForm()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 单据数据源渠道名
        /// </summary>
        protected override string GetQuerySourceServiceName()
        {
            return "K3wQuerySource";
        }

        /// <summary>
        /// 帐套列表
        /// </summary>
        protected override IList<IgnoreCaseHashtable> GetComModeAccountList()
        {
            try
            {
                dynamic loginObj = ComUtils.GetComInstance("KDLogin.clsLogin");
                dynamic acList = ComUtils.ComMethodInvoke(loginObj, "GetAccountList");//Dispatch OJBECT

                List<IgnoreCaseHashtable> acctList = new List<IgnoreCaseHashtable>();
                // EOF is checked before any field is read, so an empty recordset yields an empty
                // list rather than null.
                while (!acList.EOF)
                {
                    IgnoreCaseHashtable ht = new IgnoreCaseHashtable();
                    ht["FAcctID"] = acList.Fields["FAcctID"].Value;
                    ht["FAcctNumber"] = acList.Fields["FAcctNumber"].Value;
                    ht["FAcctName"] = acList.Fields["FAcctName"].Value;
                    ht["FConnectString"] = acList.Fields["FConnectString"].Value;
                    //去除前面的"Provider=SQLOLEDB.1;"
                    string connStr = ht.GetString("FConnectString");
                    // The match is exact and case-sensitive. For example,
                    // "Provider=SQLOLEDB.1;Data Source=S" becomes "Data Source=S", which drops the
                    // OLE DB Provider keyword that SqlConnection does not accept.
                    if (!string.IsNullOrEmpty(connStr) && connStr.IndexOf("Provider=SQLOLEDB.1;") >= 0)
                    {
                        connStr = connStr.Replace("Provider=SQLOLEDB.1;", "");
                        ht["FConnectString"] = connStr;
                    }

                    acctList.Add(ht);
                    // Without this advance the loop never reaches EOF and never ends.
                    acList.MoveNext();
                }
                return acctList;
            }
            catch(Exception ex)
            {
                // Any failure, such as the COM class not being registered or a field being
                // missing, returns null, so callers must handle null separately from an empty
                // list.
                this.Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 获取帐套信息（判断是否支持COM组件）
        /// </summary>
        /// <returns></returns>
        protected override bool GetIsSuportComMode()
        {
            try
            {
                dynamic loginObj = ComUtils.GetComInstance("KDLogin.clsLogin");
                dynamic acList = ComUtils.ComMethodInvoke(loginObj, "GetAccountList");//Dispatch OJBECT

                List<IgnoreCaseHashtable> acctList = new List<IgnoreCaseHashtable>();
                // This builds the same list as the account query but discards it, so the result
                // only shows that the COM object could be created and every row read.
                while (!acList.EOF)
                {
                    IgnoreCaseHashtable ht = new IgnoreCaseHashtable();
                    ht["FAcctID"] = acList.Fields["FAcctID"].Value;
                    ht["FAcctNumber"] = acList.Fields["FAcctNumber"].Value;
                    ht["FAcctName"] = acList.Fields["FAcctName"].Value;
                    ht["FConnectString"] = acList.Fields["FConnectString"].Value;
                    //去除前面的"Provider=SQLOLEDB.1;"
                    string connStr = ht.GetString("FConnectString");
                    if (!string.IsNullOrEmpty(connStr) && connStr.IndexOf("Provider=SQLOLEDB.1;") >= 0)
                    {
                        connStr = connStr.Replace("Provider=SQLOLEDB.1;", "");
                        ht["FConnectString"] = connStr;
                    }

                    acctList.Add(ht);
                    acList.MoveNext();
                }
                return true;
            }
            catch(Exception ex)
            {
                this.Logger.Error(ex);
                // Any exception during creation or reading reports COM mode as unsupported.
                return false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is released before base disposal, and only on explicit
            // dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The container is created here so that Dispose always has an object to release.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "帐套连接设置";
        }
    }
}
