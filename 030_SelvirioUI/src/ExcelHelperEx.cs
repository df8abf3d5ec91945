/*
 * Checks that a file exists and ends in .xls or .xlsx, then opens a modal ExcelImportForm that is
 * handed the storage schema, the three callbacks and the includeFieldName flag, and reports
 * whether that dialog ended with OK.
 */
using System;
using System.Data;
using System.IO;
using Selvirio.Common;
using Selvirio.Data;
using System.Windows.Forms;

namespace Selvirio.UI
{
    public static class ExcelHelperEx
    {
        /// <summary>
        /// ÂØºÂÖ•Excel
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="storeSchema"></param>
        /// <param name="checkInvailCallbackHandler"></param>
        /// <param name="checkExitesHandler"></param>
        /// <param name="dataCallbackHandler"></param>
        /// <param name="includeFieldName"></param>
        public static bool ImportData(string filePath, DataTable storeSchema, CheckRecordInvailCallback checkInvailCallbackHandler, LoadExitesRecordCallback checkExitesHandler, SaveImportDataCallback dataCallbackHandler, bool includeFieldName = false)
        {
            var finfo = new FileInfo(filePath);
            // A missing file raises a SelvirioException with a localized message before any form
            // is created.
            if (!finfo.Exists)
            {
                throw new SelvirioException(Global.GetLangAtClient("Global_ExcelImport_FileNotExists"));
            }

            // The extension comparison ignores case, so "REPORT.XLSX" passes; any other extension,
            // or none at all, is rejected.
            if (!finfo.Extension.Equals(".xls", StringComparison.InvariantCultureIgnoreCase) && !finfo.Extension.Equals(".xlsx", StringComparison.InvariantCultureIgnoreCase))
            {
                throw new SelvirioException(Global.GetLangAtClient("Global_ExcelImport_FileNotMatch"));
            }

            var form = new ExcelImportForm(filePath,storeSchema, checkInvailCallbackHandler, checkExitesHandler, dataCallbackHandler, includeFieldName);
            // The workbook is loaded before the dialog is shown; the result is true only for
            // DialogResult.OK and false for any other way the dialog closes.
            form.InitWorkbook();
            return form.ShowDialog() == DialogResult.OK ? true : false;
        }
    }
}
