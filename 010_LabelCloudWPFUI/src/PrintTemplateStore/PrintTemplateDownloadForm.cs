/*
 * Opens the print template store as a modal window and hands it the caller's functional info and
 * the OnDownloadedTemplate callback. ShowDialog returns true once the window closes. It returns
 * false, after logging, if creating or showing the window throws.
 */
using System;
using log4net;
using Selvirio.Common;

namespace LabelCloud.WPFUI.PrintTemplateStore
{
    public class PrintTemplateDownloadForm : IPrintTemplateDownloadForm
    {
        /// <summary>
        /// The logger is fetched on each access and keyed by GetType(), so a subclass logs under
        /// its own type.
        /// </summary>
        protected ILog Log => LogManager.GetLogger(GetType());

        public PrintTemplateDownloadForm()
        {
            // The default callback accepts every template, so callers need not set one.
            OnDownloadedTemplate = templateData => true;
        }

        #region IPrintTemplateDownloadForm Members

        public bool ShowDialog(IgnoreCaseHashtable functionalInfo)
        {
            try
            {
                var form = new TemplateStoreWindow
                {
                    FunctionalInfo = functionalInfo,
                    OnDownloadedTemplate = OnDownloadedTemplate
                };
                form.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                return false;
            }
        }

        public Func<PrintTemplateInfo, bool> OnDownloadedTemplate { get; set; }

        #endregion
    }
}
