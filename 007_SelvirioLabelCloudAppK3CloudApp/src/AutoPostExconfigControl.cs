/*
 * Lets the user pick how many days back auto-posted bills reach, and stores that choice as a date
 * filter inside the shared auto.xml file of the app instance. LoadConfig and Save take the same
 * path: look up the function row and its instance key, load the function's own config XML for the
 * query source name and timestamp column, then load or create configs/auto.xml. LoadConfig reads
 * the day count back from the filter text with a regex. Save rewrites that text, stores the file
 * and restarts the query service. The daySpan field is the baseline that HasChanges and the change
 * handler compare the combo box against.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors.Repository;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.DomainContainer;
using log4net;
using Selvirio.Authentication;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.Data;
using Selvirio.UI;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;

namespace Selvirio.LabelCloudApp.K3CloudApp
{
    public partial class AutoPostExconfigControl : ShareLabelAutoPostExconfigControl
    {
        protected Passport CurrPassport => (Passport)Global.Instance["Passport"];

        /// <summary>
        /// Resolved from the Unity container on each access under the name "ServerObj", so nothing
        /// is cached in this control.
        /// </summary>
        protected ISingleDbAccess DbAccess
        {
            get
            {
                return Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
            }
        }

        protected IAppServicePortal AppInstanceMgr
        {
            get
            {
                return Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
            }
        }

        /// <summary>
        /// Day count last loaded or saved. The default of 7 equals the value of the "一周内单据" item,
        /// so the combo box opens on that entry.
        /// </summary>
        private int daySpan = 7;


        public AutoPostExconfigControl()
        {
            InitializeComponent();
            ccbBillRange.Properties.Items.Clear();
            // Each item's value is a whole number of days, from 1 to 365. Every handler casts
            // EditValue to int on that basis.
            ccbBillRange.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("24小时内单据", 1));
            ccbBillRange.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("3天内单据", 3));
            ccbBillRange.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("一周内单据", 7));
            ccbBillRange.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("30天内单据", 30));
            ccbBillRange.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("90天内单据", 90));
            ccbBillRange.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("180天内单据", 180));
            ccbBillRange.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("一年内单据", 365));
            ccbBillRange.EditValue = daySpan;

            // The handler is attached only after the initial EditValue is set, so the default
            // selection does not trigger ReBuildActions.
            this.ccbBillRange.SelectedValueChanged += this.CcbBillRange_SelectedValueChanged;
        }

        private void CcbBillRange_SelectedValueChanged(object sender, EventArgs e)
        {
            // Only a value that differs from the stored baseline asks the frame to rebuild its
            // actions. Picking the saved value again does nothing.
            if ((int)ccbBillRange.EditValue != daySpan)
            {
                base.FrameContainer?.ReBuildActions();
            }
        }

        public override bool HasChanges()
        {
            return !((int)ccbBillRange.EditValue == daySpan);
        }

        public override void LoadConfig(string funcNumber)
        {
            // The default is reset first, so any early return below leaves the control showing 7
            // days.
            daySpan = 7;
            ccbBillRange.EditValue = daySpan;

            var dbAccess = DbAccess;
            // The left join still returns a function row when it has no app instance. FInstanceKey
            // is then empty and the method returns at the next check.
            const string queryText = @"select t1.*, t2.FInstanceKey from t_functional t1 left join t_appinstances t2 on (t1.FInstanceId = t2.FRowId) where t1.FNumber like @fnum";
            var queryParam = new IgnoreCaseHashtable
            {
                {"fnum", funcNumber}
            };
            var funcInfo = dbAccess.ExecuteDbRecord(queryText, queryParam);
            var appInstanceKey = funcInfo?.GetString("FInstanceKey");

            if (string.IsNullOrEmpty(appInstanceKey))
            {
                return;
            }

            var serverClient = AppInstanceMgr;
            var domainNumber = GlobalExtensions.GetDomainNumber(Global.Instance);
            // The converted type table supplies the "configFile" path and the "funcNum" value read
            // below.
            var funcType = Global.ConvertClassType(funcInfo.GetValue<string>("FFullTypeName"));
            var rawConfigData = serverClient.LoadFileData(domainNumber, appInstanceKey, funcType.GetString("configFile"));
            XmlDocument funcConfig = new XmlDocument();
            funcConfig.Load(new MemoryStream(rawConfigData));
            string querySourceName = funcConfig.SelectSingleNode("serialNumberLabel/dataSource/querySource")?.Attributes?["interfaceTag"]?.Value;
            if (string.IsNullOrEmpty(querySourceName))
            {
                LtMessageBox.MessageError("配置错误，请联系我司客服。\r\n错误原因：dataSource/querySource");
                return;
            }

            // A missing or empty auto.xml is created here and written back to the server with one
            // item whose enable is "false". Merely loading the settings therefore creates the
            // file.
            var rawData = serverClient.LoadFileData(domainNumber, appInstanceKey, "configs/auto.xml");
            if (rawData == null || rawData.Length == 0)
            {
                var settings = new XmlWriterSettings
                {
                    Indent = true,
                    Encoding = Encoding.UTF8,
                    NewLineChars = Environment.NewLine
                };
                using (var ms = new MemoryStream())
                {
                    using (var writer = XmlWriter.Create(ms, settings))
                    {
                        writer.WriteStartDocument(false);
                        writer.WriteStartElement("autoSetting");
                        writer.WriteStartElement("item");
                        writer.WriteAttributeString("key", querySourceName);
                        writer.WriteAttributeString("funcNum", funcType.GetString("funcNum"));
                        writer.WriteAttributeString("enable", "false");
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                        writer.WriteEndDocument();
                    }
                    rawData = ms.ToArray();
                    serverClient.SaveFileData(domainNumber, appInstanceKey, "configs/auto.xml", rawData);
                }
            }
            
            XmlDocument xmlConfig = new XmlDocument();
            xmlConfig.Load(new MemoryStream(rawData));
            // The query source name is placed directly into the XPath. The item's inner text holds
            // the filter condition that the regex below parses.
            var content = xmlConfig.SelectSingleNode($"autoSetting/item[@key='{querySourceName}']")?.InnerText;
            if (string.IsNullOrEmpty(content))
            {
                return;
            }
            
            // Only parentheses in the date field are escaped. For example, with field FDate and
            // content "FDate >= dateadd(DAY, -1*30, getdate())", the single capture group is "30".
            Regex pattern = new Regex(GetDateField(funcNumber, funcConfig).Replace("(", @"\(").Replace(")", @"\)") + @" >= dateadd\(DAY, -1\*(\d*), getdate\(\)\)",
                RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.Multiline);
            if (!pattern.IsMatch(content))
            {
                return;
            }

            var match = pattern.Match(content);
            // With one capture group, the last group is that group. In the example above, daySpan
            // becomes 30 and the combo box shows the 30-day item.
            daySpan = int.Parse(match.Groups[match.Groups.Count - 1].Value);
            ccbBillRange.EditValue = daySpan;
        }

        /// <summary>
        /// Picks the column marked isTimeStamp='true' and prefers its interfaceTag over its name.
        /// If no column is marked, it logs a warning and returns "getdate()". If a column is marked
        /// but has neither attribute, it throws. It is virtual so derived controls can choose the
        /// field another way.
        /// </summary>
        protected virtual string GetDateField(string funcNumber, XmlDocument funcConfig)
        {
            var node = funcConfig.SelectSingleNode($"serialNumberLabel/dataSource/querySource/column[@isTimeStamp='true']");
            if (node == null)
            {
                Logger.Warn("配置问题，请联系我司客服\r\n错误：isTimeStamp not define");
                return "getdate()";
            }
            var value = node.Attributes?["interfaceTag"]?.Value;
            if (string.IsNullOrEmpty(value))
            {
                value = node.Attributes?["name"]?.Value;
            }

            if (string.IsNullOrEmpty(value))
            {
                throw new SelvirioException("isTimeStamp 没配置字段名称");
            }

            return value;
        }

        /// <summary>
        /// Repeats LoadConfig's lookup. When auto.xml is missing, the new default item takes its
        /// enable value from isEnableAutoPost instead of "false".
        /// </summary>
        public override void Save(string funcNumber, bool isEnableAutoPost)
        {
            var dbAccess = DbAccess;
            var queryText = @"select t1.*, t2.FInstanceKey from t_functional t1 left join t_appinstances t2 on (t1.FInstanceId = t2.FRowId) where t1.FNumber like @fnum";
            var queryParam = new IgnoreCaseHashtable
                {
                    {"fnum", funcNumber}
                };
            var funcInfo = dbAccess.ExecuteDbRecord(queryText, queryParam);
            var appInstanceKey = funcInfo?.GetString("FInstanceKey");

            if (string.IsNullOrEmpty(appInstanceKey))
            {
                return;
            }

            var serverClient = AppInstanceMgr;
            var domainNumber = GlobalExtensions.GetDomainNumber(Global.Instance);
            var funcType = Global.ConvertClassType(funcInfo.GetValue<string>("FFullTypeName"));
            var rawConfigData = serverClient.LoadFileData(domainNumber, appInstanceKey, funcType.GetString("configFile"));
            XmlDocument funcConfig = new XmlDocument();
            funcConfig.Load(new MemoryStream(rawConfigData));
            string querySourceName = funcConfig.SelectSingleNode("serialNumberLabel/dataSource/querySource")?.Attributes?["interfaceTag"]?.Value;
            if (string.IsNullOrEmpty(querySourceName))
            {
                LtMessageBox.MessageError("配置错误，请联系我司客服。\r\n错误原因：dataSource/querySource");
                return;
            }

            var rawData = serverClient.LoadFileData(domainNumber, appInstanceKey, "configs/auto.xml");
            if (rawData == null || rawData.Length == 0)
            {
                var settings = new XmlWriterSettings
                {
                    Indent = true,
                    Encoding = Encoding.UTF8,
                    NewLineChars = Environment.NewLine
                };
                using (var ms = new MemoryStream())
                {
                    using (var writer = XmlWriter.Create(ms, settings))
                    {
                        writer.WriteStartDocument(false);
                        writer.WriteStartElement("autoSetting");
                        writer.WriteStartElement("item");
                        writer.WriteAttributeString("key", querySourceName);
                        writer.WriteAttributeString("funcNum", funcType.GetString("funcNum"));
                        writer.WriteAttributeString("enable", isEnableAutoPost ? "true" : "false");
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                        writer.WriteEndDocument();
                    }
                    rawData = ms.ToArray();
                    serverClient.SaveFileData(domainNumber, appInstanceKey, "configs/auto.xml", rawData);
                }
            }

            XmlDocument xmlConfig = new XmlDocument();
            xmlConfig.Load(new MemoryStream(rawData));
            XmlNode itemNode = xmlConfig.SelectSingleNode($"autoSetting/item[@key='{querySourceName}']");
            // An item for this query source is added to an existing file when none matches. Only
            // key is filled here; funcNum and enable are set just below for new and existing items
            // alike.
            if (itemNode == null)
            {
                var root = xmlConfig.DocumentElement;
                if (root == null)
                {
                    root = xmlConfig.CreateElement("autoSetting");
                    xmlConfig.AppendChild(root);
                }
                itemNode = xmlConfig.CreateElement("item");
                itemNode.Attributes.Append(xmlConfig.CreateAttribute("key"));
                itemNode.Attributes.Append(xmlConfig.CreateAttribute("enable"));
                itemNode.Attributes.Append(xmlConfig.CreateAttribute("funcNum"));

                itemNode.Attributes["key"].Value = querySourceName;
                root.AppendChild(itemNode);
            }

            itemNode.Attributes["funcNum"].Value = funcType.GetString("funcNum");
            itemNode.Attributes["enable"].Value = isEnableAutoPost ? "true": "false";

            var content = itemNode.InnerText;
            var dateField = GetDateField(funcNumber, funcConfig);
            
            // This capture accepts one character of any kind before the digits, so it matches a
            // wider set of texts than LoadConfig's pattern.
            Regex pattern = new Regex(dateField.Replace("(", @"\(").Replace(")", @"\)") + @" >= dateadd\(DAY, -1\*(.\d*), getdate\(\)\)", 
                RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.Multiline);
            if (pattern.IsMatch(content))
            {
                // Every match is replaced with the current selection. For example, choosing 90
                // produces "FDate >= dateadd(DAY, -1*90, getdate())".
                itemNode.InnerText = pattern.Replace(content, $"{dateField} >= dateadd(DAY, -1*{ccbBillRange.EditValue}, getdate())");
            }
            else
            {
                // Any other condition is kept and ANDed with the date clause. For example,
                // "FStatus='C'" becomes "(FStatus='C') and (FDate >= dateadd(DAY, -1*7,
                // getdate()))".
                itemNode.InnerText = string.IsNullOrEmpty(content) 
                    ? $"{dateField} >= dateadd(DAY, -1*{ccbBillRange.EditValue}, getdate())"
                    : $"({content}) and ({dateField} >= dateadd(DAY, -1*{ccbBillRange.EditValue}, getdate()))";
            }
            using (var s = new MemoryStream())
            {
                xmlConfig.Save(s);
                s.Flush();
                var data = s.ToArray();
                serverClient.SaveFileData(domainNumber, appInstanceKey, "configs/auto.xml", data);
            }

            // The baseline moves only after the file is stored, so HasChanges then returns false.
            daySpan = (int)ccbBillRange.EditValue;

            // Restarts the query service so it reads the new filter. An SelvirioException is only
            // logged, because the settings are already stored.
            try
            {
                // The container is looked up by the name from GetQueryServicesName. The control
                // proxy at "ContainerObj" then starts the service for this instance.
                var containerName = serverClient.GetServiceContainer(domainNumber, appInstanceKey, GetQueryServicesName(funcNumber));
                Global.Instance.Container.Resolve<ProxyFactory>().Forward<LabelCloud.Business.DomainContainer.IContainerControl>(containerName, "ContainerObj", null).StartService(appInstanceKey);
            }
            catch (SelvirioException ex)
            {
                Logger.Warn(ex);
            }
        }

        /// <summary>
        /// Virtual hook. This default ignores funcName and returns the same service name that
        /// K3cQueryDataProvider queries.
        /// </summary>
        protected virtual string GetQueryServicesName(string funcName)
        {
            return "K3cQuerySource";
        }
    }
}
