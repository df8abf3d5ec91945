// The print-template store's contracts with the label template designer, which opens the store and installs what it
// downloads (written from PrintTemplateDownloadForm and PrintTemplateViewModle; the designer is not in the repository).
using System;
using Selvirio.Common;

namespace LabelCloud.WPFUI.PrintTemplateStore
{
    /// <summary>
    /// A template downloaded from the store.
    /// </summary>
    public class PrintTemplateInfo
    {
        public string Number { get; set; }

        public string Caption { get; set; }

        public byte[] TemplateData { get; set; }
    }

    public interface IPrintTemplateDownloadForm
    {
        /// <summary>
        /// Shows the store for a function; each download is handed to OnDownloadedTemplate, which returns true once installed.
        /// </summary>
        bool ShowDialog(IgnoreCaseHashtable functionalInfo);

        Func<PrintTemplateInfo, bool> OnDownloadedTemplate { get; set; }
    }
}
