/*
 * One-time, process-wide setup of the Stimulsoft engine and designer, reached through the Instance
 * singleton. It loads a localization, lets report code reference the custom assemblies, registers
 * the QR and barcode components, and trims the designer toolbar and dictionary panel so users edit
 * existing data rather than create new sources.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Selvirio.Business;
using Selvirio.UI;

using Selvirio.UI.ReportDesigner;
using Stimulsoft.Report;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Design.Toolbars;
using Selvirio.UI.Properties;

namespace Selvirio.UI
{
    /// <summary>
    /// 报表服务类
    /// </summary>
    internal class ReportService
    {
        private bool initReportConfiged = false;
        /// <summary>
        /// Fixed to simplified Chinese, so initialization always picks the Report_CHS resource.
        /// </summary>
        public Languages Lang
        {
            get { return Languages.HR_CHS; }
        }

        /// <summary>
        /// 报表服务实例
        /// </summary>
        public static readonly ReportService Instance = new ReportService();

        private ReportService()
        {

        }

        /// <summary>
        /// 初始化报表配置
        /// </summary>
        public void InitReportService()
        {
            // Checked outside the lock and again inside it, so concurrent first callers configure
            // the engine only once; the flag is set after the lock is released.
            if (initReportConfiged) return;

            lock (this)
            {
                if (initReportConfiged) return;

                if (Lang != Languages.HR_ENG)
                {
                    // The localization is stored as a string resource and handed to
                    // LoadLocalization as a UTF-8 stream; English skips this step.
                    var localizationStr = Lang == Languages.HR_CHS ? Resources.Report_CHS : Resources.Report_CHT;
                    using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(localizationStr)))
                    {
                        StiConfig.LoadLocalization(stream);
                    }
                }
                StiConfig.Load();

                // 注入标准引用程序集
                var ls = new List<string>(StiOptions.Engine.ReferencedAssemblies)
                {
                    "Selvirio.UI.dll",
                    "ThoughtWorks.QRCode.dll",
                    "Melnomex.StimulsoftPlug.dll"
                };
                // Existing entries are kept and the three assemblies appended, so report code
                // compiled by the engine can use types from them.
                StiOptions.Engine.ReferencedAssemblies = ls.ToArray();

                // Registering instances as services makes the QR and plugin barcode components
                // available to the designer.
                StiConfig.Services.Add(new StiQRBarcode());

                StiConfig.Services.Add(new Melnomex.StimulsoftPlug.BarcodePlug.StiBarcodePlus());

                // Hides creating, opening, saving and closing reports in the designer toolbar.
                var toolbar = StiStandardToolbarService.GetService();
                toolbar.ShowFormNew = false;
                toolbar.ShowReportNew = false;
                toolbar.ShowReportOpen = false;
                toolbar.ShowReportSave = false;
                toolbar.ShowClose = false;

                // The dictionary panel allows editing, deleting, synchronizing and viewing
                // properties of existing items. It hides creating new sources, connections,
                // relations, categories and columns, and XML dictionary import and export.
                var service = StiDictionaryPanelService.GetService();
                service.ShowDeleteButton = true;
                service.ShowDeleteMenuItem = true;
                service.ShowDictMergeMenuItem = true;
                service.ShowDictNewMenuItem = true;
                service.ShowEditButton = true;
                service.ShowEditMenuItem = true;
                service.ShowRemoveUnusedMenuItem = true;
                service.ShowSynchronizeMenuItem = true;
                service.ShowUseAliases = true;
                service.ShowPropertiesForDataColumn = true;
                service.ShowPropertiesForVariable = true;
                service.ShowPropertiesMenuItem = true;
                service.ShowActionsButton = false;
                service.ShowCategoryNewMenuItem = false;
                service.ShowColumnNewMenuItem = false;
                service.ShowConnectionNewMenuItem = false;
                service.ShowDataParameterNewMenuItem = false;
                service.ShowDataSourceNewMenuItem = false;
                service.ShowDataSourcesNewMenuItem = false;
                service.ShowDictOpenMenuItem = false;
                service.ShowDictSaveMenuItem = false;
                service.ShowDictXmlExportMenuItem = false;
                service.ShowDictXmlImportMenuItem = false;
                service.ShowDictXmlMergeMenuItem = false;
                service.ShowRelationNewMenuItem = false;
                service.ShowRelationsImportMenuItem = false;
                service.ShowPropertiesForDataConnection = false;
                service.ShowPropertiesForDataParameter = true;
                service.ShowPropertiesForDataRelation = false;
                service.ShowPropertiesForDataSource = false;
            }

            initReportConfiged = true;
        }
    }
}
