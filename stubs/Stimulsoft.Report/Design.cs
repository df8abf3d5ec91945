// Stand-in for Stimulsoft.Report.Design's toolbar and dictionary panel services: the switches the program
// sets to hide designer commands. There is no designer here; the switches are kept, not used.
namespace Stimulsoft.Report.Design.Toolbars
{
    public class StiStandardToolbarService
    {
        private static readonly StiStandardToolbarService service = new StiStandardToolbarService();

        /// <summary>
        /// GetService gives a static instance of this stub's own; Stimulsoft looks the service up
        /// among those registered in StiConfig.Services.
        /// </summary>
        public static StiStandardToolbarService GetService()
        {
            return service;
        }

        public bool ShowFormNew { get; set; }
        public bool ShowReportNew { get; set; }
        public bool ShowReportOpen { get; set; }
        public bool ShowReportSave { get; set; }
        public bool ShowClose { get; set; }
    }
}

namespace Stimulsoft.Report.Design.Panels
{
    public class StiDictionaryPanelService
    {
        private static readonly StiDictionaryPanelService service = new StiDictionaryPanelService();

        public static StiDictionaryPanelService GetService()
        {
            return service;
        }

        /// <summary>
        /// Every switch here starts false, so a command counts as hidden until set true; in
        /// Stimulsoft the designer shows these commands by default.
        /// </summary>
        public bool ShowDeleteButton { get; set; }
        public bool ShowDeleteMenuItem { get; set; }
        public bool ShowDictMergeMenuItem { get; set; }
        public bool ShowDictNewMenuItem { get; set; }
        public bool ShowEditButton { get; set; }
        public bool ShowEditMenuItem { get; set; }
        public bool ShowRemoveUnusedMenuItem { get; set; }
        public bool ShowSynchronizeMenuItem { get; set; }
        public bool ShowUseAliases { get; set; }
        public bool ShowPropertiesForDataColumn { get; set; }
        public bool ShowPropertiesForVariable { get; set; }
        public bool ShowPropertiesMenuItem { get; set; }
        public bool ShowActionsButton { get; set; }
        public bool ShowCategoryNewMenuItem { get; set; }
        public bool ShowColumnNewMenuItem { get; set; }
        public bool ShowConnectionNewMenuItem { get; set; }
        public bool ShowDataParameterNewMenuItem { get; set; }
        public bool ShowDataSourceNewMenuItem { get; set; }
        public bool ShowDataSourcesNewMenuItem { get; set; }
        public bool ShowDictOpenMenuItem { get; set; }
        public bool ShowDictSaveMenuItem { get; set; }
        public bool ShowDictXmlExportMenuItem { get; set; }
        public bool ShowDictXmlImportMenuItem { get; set; }
        public bool ShowDictXmlMergeMenuItem { get; set; }
        public bool ShowRelationNewMenuItem { get; set; }
        public bool ShowRelationsImportMenuItem { get; set; }
        public bool ShowPropertiesForDataConnection { get; set; }
        public bool ShowPropertiesForDataParameter { get; set; }
        public bool ShowPropertiesForDataRelation { get; set; }
        public bool ShowPropertiesForDataSource { get; set; }
    }
}
