// Interfaces of the LabelCloud-generation label screens, written from their callers and implementers:
// label form helpers (LabelDocumentBase, GeneralLabelControlBase, BuildSerialLabelForm call them; MakingLabelControlFormHelperBase
// implements them), the schema editors/selectors of CreateSerialLabelWizardForm's pages and FindLabelFolderForm.
using System.Data;
using Selvirio.Common;

namespace Selvirio.UI
{
    /// <summary>
    /// Adds one step to the form-helper contract: turning the user's selected rows into the table
    /// that is printed.
    /// </summary>
    public interface ILabelFormHelper : IFormHelper
    {
        DataTable GetPrintTableSource(DataTable selTableData);
    }

    public interface ISerialLabelFormHelper : ILabelFormHelper
    {
        /// <summary>
        /// Every hook takes the current and the target domain and function numbers, so one helper
        /// can act differently for each pairing. The hooks return void, so any extension has to be
        /// written into the hashtable or table that is passed in.
        /// </summary>
        void ExtendFunctionalSetting(string currDomainNum, string currFuncNum, string targetDomainNum, string targetFuncNum, IgnoreCaseHashtable funcSetting);

        void ExtendQuerySourceFilter(string currDomainNum, string currFuncNum, string targetDomainNum, string targetFuncNum, IgnoreCaseHashtable queryFilter);

        /// <summary>
        /// The query result arrives as a DataTable; columns or rows the helper adds there are what
        /// the caller keeps.
        /// </summary>
        void ExtendQuerySourceResult(string currDomainNum, string currFuncNum, string targetDomainNum, string targetFuncNum, DataTable querySource);

        void ExtendBarcodeQueryFilter(string currDomainNum, string currFuncNum, string targetDomainNum, string targetFuncNum, IgnoreCaseHashtable queryFilter);

        void ExtendBarcodeResult(string currDomainNum, string currFuncNum, string targetDomainNum, string targetFuncNum, DataTable barcodeSource);

        /// <summary>
        /// Receives the name of the property that changed together with the label's row, so the
        /// helper can adjust other columns of that row.
        /// </summary>
        void OnLabelPropertyValueChanged(string currDomainNum, string currFuncNum, string targetDomainNum, string targetFuncNum, string propertyName, DataRow labelData);
    }

    public interface IBaseLabelSchemaEditor
    {
        bool ValidateSchema();

        /// <summary>
        /// Builds the schema from the given source name, memo and startup value, and returns it as
        /// a hashtable. SaveData takes only the functional key.
        /// </summary>
        IgnoreCaseHashtable SaveSchema(string sourceName, string sourceMemo, string startup);

        void SaveData(string functionalKey);
    }

    /// <summary>
    /// A selector is an editor that can also hand back an existing schema through GetSchema.
    /// </summary>
    public interface IBaseLabelSchemaSelector : IBaseLabelSchemaEditor
    {
        IgnoreCaseHashtable GetSchema();
    }

    /// <summary>
    /// Reports the folder the user chose (its number, name and memo) and whether printing should
    /// start at once.
    /// </summary>
    public interface ILabelFolderSelector
    {
        string GetFolderNumber();

        string GetFolderName();

        string GetFolderMemo();

        bool GetIsPrintNow();
    }
}
