using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Selvirio.Business;
using Selvirio.Common;
using Stimulsoft.Report;
using Stimulsoft.Report.Viewer;
using System;
using System.IO;
using System.Xml;

namespace Selvirio.UI
{
    /// <summary>
    /// 本地模板
    /// </summary>
    public class LocalTemplate
    {
        /// <summary>
        /// Keeps one report template per login mail and function id. The XML index is
        /// LocalTemplate.xml, and the report bytes are separate files in the LocalTemplate folder.
        /// </summary>
        protected internal static Authentication.Passport CurrPassport { get { return Global.Instance["Passport"] as Authentication.Passport; } }

        static readonly string Path = System.IO.Path.Combine(Global.CurrentDirectory, "LocalTemplate.xml");

        static readonly string ReportDir = Global.CurrentDirectory + "/LocalTemplate";

        public static void SaveTemplate(IgnoreCaseHashtable record, Guid functionalId)
        {
            // A null record is ignored. Otherwise FBytes and FName must be present.
            if (record == null) { return; }

            byte[] reportBytes = (byte[])record["FBytes"];
            string previewName = record["FName"].ToString();

            InitializeXml(Path);
            SaveXml(previewName, reportBytes, functionalId);
        }

        /// <summary>
        /// Creates an empty configuration file only when none exists. An existing file is left
        /// unchanged.
        /// </summary>
        static void InitializeXml(string path)
        {
            if (!File.Exists(path))
            {
                var xDoc = new XmlDocument();
                XmlNode xmlDeclaration = xDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");//写入声明：
                xDoc.AppendChild(xmlDeclaration);
                XmlElement root = xDoc.CreateElement("", "configuration", ""); //创建根节点
                xDoc.AppendChild(root);
                xDoc.Save(path);
            }
        }
        static void SaveXml(string previewName, byte[] previewReport, Guid functionalId)
        {
            // Every save writes a new GUID-named file. CreateNew throws if the name already
            // exists.
            string fileName = Guid.NewGuid().ToString();
            if (!Directory.Exists(ReportDir))
            {
                Directory.CreateDirectory(ReportDir);
            }
            using (FileStream fs = new FileStream(System.IO.Path.Combine(ReportDir, fileName), FileMode.CreateNew))
            {
                fs.Write(previewReport, 0, previewReport.Length);
                fs.Flush();
            }

            var mail = CurrPassport.Properties["LoginMail"].ToString();
            XmlContainer xDoc = new XmlContainer(Path);
            var xLoginName = xDoc.GetSelectSingleNode($"configuration/LoginName[@name={XmlContainer.XPathLiteral(mail)}]");
            var xReport = xDoc.OnlyGetSelectSingleNode($"configuration/LoginName[@name={XmlContainer.XPathLiteral(mail)}]/Functional[@functionalId='{functionalId}']");
            // An existing entry for this user and function is reused, so repeated saves overwrite
            // its name and file reference.
            if (xReport == null)
            {
                xReport = xDoc.CreateXmlNode("Functional");
                xDoc.GetAttribute(xReport, "functionalId").Value = functionalId.ToString();
                xLoginName.AppendChild(xReport);
            }
            xDoc.GetAttribute(xReport, "name").Value = previewName;
            xDoc.GetAttribute(xReport, "Report").Value = fileName;
            xDoc.Save();
        }

        /// <summary>
        /// Returns without changes when there is no entry or its file is missing. Otherwise it sets
        /// the editor text, loads the report, assigns it to the viewer and refreshes the frame, in
        /// that order.
        /// </summary>
        public static void LoadTemplate(PopupContainerEdit edit, StiReport report, StiViewerControl viewer, PreviewFrame frame, Guid functionalId)
        {
            var mail = CurrPassport.Properties["LoginMail"].ToString();
            XmlContainer xDoc = new XmlContainer(Path);
            var xReport = xDoc.OnlyGetSelectSingleNode($"configuration/LoginName[@name={XmlContainer.XPathLiteral(mail)}]/Functional[@functionalId='{functionalId}']");
            if (xReport == null) { return; }

            var previewName = xDoc.GetAttribute(xReport, "name").Value;
            var fileName = xDoc.GetAttribute(xReport, "Report").Value;
            var filePath = System.IO.Path.Combine(ReportDir, fileName);
            if (File.Exists(filePath))
            {
                byte[] res;
                using (FileStream fs = new FileStream(filePath, FileMode.Open))
                {
                    res = new byte[fs.Length];
                    fs.Read(res, 0, (Int32)fs.Length);
                    fs.Flush();
                }

                edit.EditValue = new ImageComboBoxItem(previewName, null);
                report.Load(res);
                viewer.Report = report;
                frame.UpdateTemplateViewer();
            }

        }
    }

#if TEMPLATEPUBLISHER_REPEAT // the same class as 023 Selvirio.Business.PrintService.TemplatePublisher: one copy is built
    [Serializable]
    public class TemplatePublisher
    {
        /// <summary>
        /// 发布者ID
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// 发布者名称
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 发布时间
        /// </summary>
        public DateTime Time { get; set; }
    }
#endif
}
