// Stand-in for Stimulsoft.Report's StiReport, its dictionary, StiConfig and StiOptions: the report keeps
// the template bytes it loads and the data registered with RegData; Synchronize makes a data source of
// every registered table; Render and Print run without drawing or reaching a printer.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using Stimulsoft.Base.Services;

namespace Stimulsoft.Report
{
    public class StiReport : Component
    {
        private byte[] template;

        public StiReport()
        {
            Dictionary = new StiDictionary();
            PrinterSettings = new StiPrinterSettings();
        }

        public StiDictionary Dictionary { get; private set; }

        public Collection<DataTable> DataSources
        {
            get { return Dictionary.DataSources; }
        }

        public StiPrinterSettings PrinterSettings { get; private set; }

        public bool IsRendered { get; private set; }

        public void Load(byte[] bytes)
        {
            template = (byte[])bytes.Clone();
            IsRendered = false;
        }

        /// <summary>Keeps every table of <paramref name="dataSet"/> for the report's data sources.</summary>
        public void RegData(DataSet dataSet)
        {
            foreach (DataTable table in dataSet.Tables)
                Dictionary.DataStore.Add(table);
        }

        public void Reset()
        {
            IsRendered = false;
        }

        public void ClearAllStates()
        {
        }

        public void Render(bool showProgress)
        {
            IsRendered = true;
        }

        public void Print(bool showPrintDialog)
        {
            Print(showPrintDialog, null);
        }

        /// <summary>Renders the report if needed; nothing is sent to a printer.</summary>
        public void Print(bool showPrintDialog, PrinterSettings printerSettings)
        {
            if (!IsRendered)
                Render(false);
        }
    }

    public class StiPrinterSettings
    {
        public string PrinterName { get; set; }
    }

    public class StiDictionary
    {
        public StiDictionary()
        {
            Databases = new Collection<object>();
            DataStore = new Collection<DataTable>();
            DataSources = new Collection<DataTable>();
        }

        public Collection<object> Databases { get; private set; }

        /// <summary>The data registered with StiReport.RegData.</summary>
        public Collection<DataTable> DataStore { get; private set; }

        public Collection<DataTable> DataSources { get; private set; }

        public void Clear()
        {
            Databases.Clear();
            DataSources.Clear();
        }

        public void ClearAllStates()
        {
        }

        /// <summary>Makes a data source of every registered table not yet one.</summary>
        public void Synchronize()
        {
            foreach (DataTable table in DataStore)
                if (!DataSources.Contains(table))
                    DataSources.Add(table);
        }
    }

    public static class StiConfig
    {
        private static readonly StiServiceContainer services = new StiServiceContainer();

        public static StiServiceContainer Services
        {
            get { return services; }
        }

        public static void Load()
        {
        }

        public static void LoadLocalization(Stream stream)
        {
        }
    }

    public static class StiOptions
    {
        public static class Engine
        {
            private static string[] referencedAssemblies = { "System.dll", "System.Drawing.dll", "System.Windows.Forms.dll", "System.Data.dll", "Stimulsoft.Report.dll" };

            public static string[] ReferencedAssemblies
            {
                get { return referencedAssemblies; }
                set { referencedAssemblies = value; }
            }
        }
    }
}
