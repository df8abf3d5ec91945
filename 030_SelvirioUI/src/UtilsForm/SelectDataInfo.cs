// Written for the build from its callers (SearchForm, ScmBillForm): what SearchForm lists and searches —
// the config key of its column widths, the title, the columns, the first records and the search call.
using System;
using System.Collections.Generic;
using Furious.Common;

namespace Selvirio.UI.UtilsForm
{
    public class SelectDataInfo
    {
        private readonly List<Selvirio.Business.Terminals.ColumnInfo> listViewColumns = new List<Selvirio.Business.Terminals.ColumnInfo>();
        private readonly List<IgnoreCaseHashtable> initializeRecords = new List<IgnoreCaseHashtable>();

        /// <summary>
        /// Config element name under which the column widths are kept; empty keeps none.
        /// </summary>
        public string SearchKey { get; set; }

        public string SearchTitle { get; set; }

        public bool CanSearchRecords { get; set; }

        public bool CanMultiSelects { get; set; }

        public List<Selvirio.Business.Terminals.ColumnInfo> ListViewColumns
        {
            get { return listViewColumns; }
        }

        public List<IgnoreCaseHashtable> InitializeRecords
        {
            get { return initializeRecords; }
        }

        /// <summary>
        /// Called with the typed or scanned keys and the condition that joins them ("and"/"or").
        /// </summary>
        public Func<string[], string, IList<IgnoreCaseHashtable>> Handler { get; set; }
    }
}
