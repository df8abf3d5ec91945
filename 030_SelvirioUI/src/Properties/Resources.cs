/*
 * Supplies the UI's strings and images as static read-only properties with no backing store. Every
 * string getter returns a fixed literal, and every image getter builds a new blank object on each
 * read. Nothing is cached, and no getter reads a resource manager, culture or file, so call order
 * and shared state never matter. Simg_Exit is the only member that returns an Icon; every other
 * image member returns a Bitmap. Several strings carry numbered placeholders, so a caller that
 * formats them must pass at least that many arguments.
 */
using System.Drawing;

namespace Selvirio.UI.Properties
{
    /// <summary>
    /// Written by hand: the .resx behind this resource class is not in the repository. Strings are
    /// the plainest value each name implies ({n} marks the values callers format in); images are
    /// blank placeholders.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// Each read allocates a new 1x1 Bitmap, so two reads never return the same object, and a
        /// caller that keeps one owns it. A Bitmap holds a GDI+ handle until it is disposed. The
        /// same holds for every Bitmap member below.
        /// </summary>
        public static Bitmap Accept
        {
            get { return new Bitmap(1, 1); }
        }

        /// <summary>
        /// These three editor action names differ only in the language segment of their names
        /// (FChs, FCht, FEn). Their texts differ only in that segment too, and all three are
        /// English.
        /// </summary>
        public static string BarcodeBuilderLoadAdapter_EditorActionFChsName
        {
            get { return "Editor action fchs name"; }
        }

        public static string BarcodeBuilderLoadAdapter_EditorActionFChtName
        {
            get { return "Editor action fcht name"; }
        }

        public static string BarcodeBuilderLoadAdapter_EditorActionFEnName
        {
            get { return "Editor action fen name"; }
        }

        /// <summary>
        /// The BarcodeDocument group is plain text except RuleSelectCaption, which takes one
        /// argument.
        /// </summary>
        public static string BarcodeDocument_AcceptChangesHasError
        {
            get { return "Accept changes has error"; }
        }

        public static string BarcodeDocument_AppendBarcode
        {
            get { return "Append barcode"; }
        }

        public static string BarcodeDocument_PropertiesModifyGroup
        {
            get { return "Properties modify group"; }
        }

        /// <summary>
        /// Has one placeholder. string.Format with no arguments throws FormatException, and extra
        /// arguments are ignored. For example, Format(text, "R1") gives "Rule select caption R1".
        /// </summary>
        public static string BarcodeDocument_RuleSelectCaption
        {
            get { return "Rule select caption {0}"; }
        }

        public static string BarcodeDocument_SetRuleMapping
        {
            get { return "Set rule mapping"; }
        }

        /// <summary>
        /// Status1 and Status2 are bare labels that only repeat the name's suffix. The matching
        /// images are Simg_Status1 and up.
        /// </summary>
        public static string BarcodeDocument_Status1
        {
            get { return "Status1"; }
        }

        public static string BarcodeDocument_Status2
        {
            get { return "Status2"; }
        }

        public static string BarcodeDocument_UnBindingCommonTemplateFields
        {
            get { return "Un binding common template fields"; }
        }

        /// <summary>
        /// The BarcodeReportMappingForm texts are plain and take no format arguments.
        /// </summary>
        public static string BarcodeReportMappingForm_AllType
        {
            get { return "All type"; }
        }

        public static string BarcodeReportMappingForm_BtnAccept
        {
            get { return "Btn accept"; }
        }

        public static string BarcodeReportMappingForm_BtnCancel
        {
            get { return "Btn cancel"; }
        }

        /// <summary>
        /// Returns only the last segment of the name ("No record"), not the CanNotSave part.
        /// </summary>
        public static string BarcodeReportMappingForm_CanNotSave_NoRecord
        {
            get { return "No record"; }
        }

        public static string BarcodeReportMappingForm_SmartMapping
        {
            get { return "Smart mapping"; }
        }

        /// <summary>
        /// "Source" is spelled both "Form" and "From" in these member names. Callers must use each
        /// name exactly as declared.
        /// </summary>
        public static string BarcodeSourceForm_GroupMgr_DeleteGroup
        {
            get { return "Delete group"; }
        }

        public static string BarcodeSourceFrom_GroupPropertyesCaption
        {
            get { return "Group propertyes caption"; }
        }

        /// <summary>
        /// The four BarcodeSource_Info texts below are short status words with no placeholders.
        /// </summary>
        public static string BarcodeSource_Info_CanNotClose
        {
            get { return "Can not close"; }
        }

        public static string BarcodeSource_Info_QueryEmpty
        {
            get { return "Query empty"; }
        }

        public static string BarcodeSource_Info_SourceError
        {
            get { return "Source error"; }
        }

        public static string BarcodeSource_Info_StoreEmpty
        {
            get { return "Store empty"; }
        }

        /// <summary>
        /// The NavTree texts: CanNotChangeNode returns "Can not change node", which is spelled
        /// differently from the "Cannot change node" texts further down.
        /// </summary>
        public static string BarcodeSource_NavTree_CanNotChangeNode
        {
            get { return "Can not change node"; }
        }

        public static string BarcodeSource_NavTree_QueryColumns
        {
            get { return "Query columns"; }
        }

        public static string BarcodeSource_NavTree_StoreSetting
        {
            get { return "Store setting"; }
        }

        /// <summary>
        /// One placeholder. For example, Format(text, "Main") gives "Setting form caption Main".
        /// </summary>
        public static string BarcodeSource_SettingFormCaption
        {
            get { return "Setting form caption {0}"; }
        }

        /// <summary>
        /// "faild" is kept as the name spells it, and the text follows the name.
        /// </summary>
        public static string CleanColumnForm_CleanFaild
        {
            get { return "Clean faild"; }
        }

        public static string CleanColumnForm_CleanSucceed
        {
            get { return "Clean succeed"; }
        }

        public static string CleanColumnForm_InstancesInvalid
        {
            get { return "Instances invalid"; }
        }

        /// <summary>
        /// The text is the name split into words; no instance data is inserted.
        /// </summary>
        public static string CleanColumnForm_Melnomex7SystemInstances
        {
            get { return "Melnomex7 system instances"; }
        }

        /// <summary>
        /// The CommReportCleanForm texts are eight distinct "No ..." messages. None of them takes
        /// an argument.
        /// </summary>
        public static string CommReportCleanForm_NoColumnMappingEntrys
        {
            get { return "No column mapping entrys"; }
        }

        public static string CommReportCleanForm_NoFolderReports
        {
            get { return "No folder reports"; }
        }

        public static string CommReportCleanForm_NoFunctionalMapping
        {
            get { return "No functional mapping"; }
        }

        public static string CommReportCleanForm_NoLengthReports
        {
            get { return "No length reports"; }
        }

        public static string CommReportCleanForm_NoMappingEntrys
        {
            get { return "No mapping entrys"; }
        }

        public static string CommReportCleanForm_NoSchemaEntrys
        {
            get { return "No schema entrys"; }
        }

        public static string CommReportCleanForm_NoSchemaMapping
        {
            get { return "No schema mapping"; }
        }

        public static string CommReportCleanForm_NoSchemaMappingEntrys
        {
            get { return "No schema mapping entrys"; }
        }

        /// <summary>
        /// Boolean and TypeBoolean return different texts ("Boolean" and "Type boolean"), so they
        /// are not interchangeable.
        /// </summary>
        public static string CommReportForm_Boolean
        {
            get { return "Boolean"; }
        }

        public static string CommReportForm_CleanInvalidDate
        {
            get { return "Clean invalid date"; }
        }

        public static string CommReportForm_ReportTemplateDesigner
        {
            get { return "Report template designer"; }
        }

        public static string CommReportForm_TemplateToString
        {
            get { return "Template to string"; }
        }

        public static string CommReportForm_TypeBoolean
        {
            get { return "Type boolean"; }
        }

        /// <summary>
        /// The Type* labels are text only. Nothing here maps them to System.Type or to a database
        /// type.
        /// </summary>
        public static string CommReportForm_TypeDateTime
        {
            get { return "Type date time"; }
        }

        public static string CommReportForm_TypeDouble
        {
            get { return "Type double"; }
        }

        public static string CommReportForm_TypeGuid
        {
            get { return "Type guid"; }
        }

        public static string CommReportForm_TypeInt64
        {
            get { return "Type int64"; }
        }

        public static string CommReportForm_TypeOther
        {
            get { return "Type other"; }
        }

        public static string CommReportForm_TypeString
        {
            get { return "Type string"; }
        }

        /// <summary>
        /// The Common_ images are all blank 1x1 bitmaps, so they look the same on screen.
        /// </summary>
        public static Bitmap Common_Able
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Common_Account
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Common_Append
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Common_Close
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Common_Disable
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Common_DocAppend
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Common_DocDelete
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Common_DocModify
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Common_First
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Common_Functional
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Common_FunctionalNode
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Common_FunctionalTree
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Common_Last
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Common_Left
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Common_Next
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Common_Plugin
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Common_Previous
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Common_Remove
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Common_Right
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Common_Save
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Common_Undo
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Component_SmartSource_Icon
        {
            get { return new Bitmap(1, 1); }
        }

        /// <summary>
        /// The DbInfoForm texts are plain, with no placeholders.
        /// </summary>
        public static string DbInfoForm_AddField
        {
            get { return "Add field"; }
        }

        public static string DbInfoForm_AddTable
        {
            get { return "Add table"; }
        }

        public static string DbInfoForm_CreateSchame
        {
            get { return "Create schame"; }
        }

        public static string DbInfoForm_DeleteField
        {
            get { return "Delete field"; }
        }

        /// <summary>
        /// Two delete-field failures get separate texts, one naming a relation and one naming use.
        /// </summary>
        public static string DbInfoForm_DeleteFieldFailedBecauseRelation
        {
            get { return "Delete field failed because relation"; }
        }

        public static string DbInfoForm_DeleteFieldFailedBecauseUsed
        {
            get { return "Delete field failed because used"; }
        }

        public static string DbInfoForm_DeleteFieldQuestion
        {
            get { return "Delete field question"; }
        }

        public static string DbInfoForm_DeleteTable
        {
            get { return "Delete table"; }
        }

        public static string DbInfoForm_DeleteTableFailed
        {
            get { return "Delete table failed"; }
        }

        public static string DbInfoForm_DeleteTableQuestion
        {
            get { return "Delete table question"; }
        }

        /// <summary>
        /// Returns "No name", the same literal as ReportIntelligentForm_NoName. Identical C#
        /// literals are interned, so both getters return the same string instance.
        /// </summary>
        public static string DbInfoForm_NoName
        {
            get { return "No name"; }
        }

        /// <summary>
        /// The DocumentBase group mixes text labels with two images, Card and Grid.
        /// </summary>
        public static string DocumentBase_Append
        {
            get { return "Append"; }
        }

        /// <summary>
        /// An image among DocumentBase's strings, blank like all the others.
        /// </summary>
        public static Bitmap DocumentBase_Card
        {
            get { return new Bitmap(1, 1); }
        }

        public static string DocumentBase_Close
        {
            get { return "Close"; }
        }

        public static string DocumentBase_Delete
        {
            get { return "Delete"; }
        }

        public static string DocumentBase_Disable
        {
            get { return "Disable"; }
        }

        public static string DocumentBase_Enable
        {
            get { return "Enable"; }
        }

        public static string DocumentBase_First
        {
            get { return "First"; }
        }

        public static Bitmap DocumentBase_Grid
        {
            get { return new Bitmap(1, 1); }
        }

        public static string DocumentBase_Last
        {
            get { return "Last"; }
        }

        public static string DocumentBase_Modify
        {
            get { return "Modify"; }
        }

        public static string DocumentBase_Next
        {
            get { return "Next"; }
        }

        /// <summary>
        /// OnDeleteMessage and UndoMessage are plain texts, so nothing about the record is
        /// inserted.
        /// </summary>
        public static string DocumentBase_OnDeleteMessage
        {
            get { return "On delete message"; }
        }

        public static string DocumentBase_Previous
        {
            get { return "Previous"; }
        }

        public static string DocumentBase_Print
        {
            get { return "Print"; }
        }

        public static string DocumentBase_Save
        {
            get { return "Save"; }
        }

        public static string DocumentBase_Undo
        {
            get { return "Undo"; }
        }

        public static string DocumentBase_UndoMessage
        {
            get { return "Undo message"; }
        }

        /// <summary>
        /// The DynamicBuilderForm labels below take no arguments.
        /// </summary>
        public static string DynamicBuilderForm_ChildSourceView
        {
            get { return "Child source view"; }
        }

        public static string DynamicBuilderForm_CloseLayout
        {
            get { return "Close layout"; }
        }

        public static string DynamicBuilderForm_ConfigSmartSource
        {
            get { return "Config smart source"; }
        }

        public static string DynamicBuilderForm_GridConfig
        {
            get { return "Grid config"; }
        }

        public static string DynamicBuilderForm_InfoConfig
        {
            get { return "Info config"; }
        }

        public static string DynamicBuilderForm_MasterSourceView
        {
            get { return "Master source view"; }
        }

        public static string DynamicBuilderForm_MoveDown
        {
            get { return "Move down"; }
        }

        public static string DynamicBuilderForm_MoveUp
        {
            get { return "Move up"; }
        }

        public static string DynamicBuilderForm_RemoveColumn
        {
            get { return "Remove column"; }
        }

        public static string DynamicBuilderForm_ShowLayout
        {
            get { return "Show layout"; }
        }

        /// <summary>
        /// Blue, Check and Red each take one argument. For example, Format(text, "Order") gives
        /// "Blue Order".
        /// </summary>
        public static string ErpBillLoadAdapter_GetExtendFunctionals_Blue
        {
            get { return "Blue {0}"; }
        }

        public static string ErpBillLoadAdapter_GetExtendFunctionals_Check
        {
            get { return "Check {0}"; }
        }

        public static string ErpBillLoadAdapter_GetExtendFunctionals_Red
        {
            get { return "Red {0}"; }
        }

        /// <summary>
        /// The ExecuteForm messages: every text in this group is plain, with no placeholders.
        /// </summary>
        public static string ExecuteForm_ContinueQuestion
        {
            get { return "Continue question"; }
        }

        public static string ExecuteForm_ConvertWarning
        {
            get { return "Convert warning"; }
        }

        public static string ExecuteForm_DataFieldNameInvalid
        {
            get { return "Data field name invalid"; }
        }

        public static string ExecuteForm_DataTableNameInvalid
        {
            get { return "Data table name invalid"; }
        }

        public static string ExecuteForm_DataTablehaventAnyFields
        {
            get { return "Data tablehavent any fields"; }
        }

        public static string ExecuteForm_ErrorNumber
        {
            get { return "Error number"; }
        }

        public static string ExecuteForm_ExistDataTableAndNoDrop
        {
            get { return "Exist data table and no drop"; }
        }

        public static string ExecuteForm_ExistDataTableAndWillDrop
        {
            get { return "Exist data table and will drop"; }
        }

        /// <summary>
        /// The float and string length checks each have their own "must be bigger than zero" text
        /// and their own overflow or cut text.
        /// </summary>
        public static string ExecuteForm_FieldTypeFloatLengthMustBigerThanZero
        {
            get { return "Field type float length must biger than zero"; }
        }

        public static string ExecuteForm_FieldTypeFloatWillOverFlowValue
        {
            get { return "Field type float will over flow value"; }
        }

        public static string ExecuteForm_FieldTypeStringLengthMustBigerThanZero
        {
            get { return "Field type string length must biger than zero"; }
        }

        public static string ExecuteForm_FieldTypeStringWillCutValue
        {
            get { return "Field type string will cut value"; }
        }

        public static string ExecuteForm_FoundError
        {
            get { return "Found error"; }
        }

        public static string ExecuteForm_InitializeFailed
        {
            get { return "Initialize failed"; }
        }

        public static string ExecuteForm_InitializeSchemaError
        {
            get { return "Initialize schema error"; }
        }

        public static string ExecuteForm_InstanceInvalid
        {
            get { return "Instance invalid"; }
        }

        /// <summary>
        /// Returns "Melnomex7 system instance", the singular form of
        /// CleanColumnForm_Melnomex7SystemInstances.
        /// </summary>
        public static string ExecuteForm_Melnomex7SystemInstance
        {
            get { return "Melnomex7 system instance"; }
        }

        public static string ExecuteForm_Succeed
        {
            get { return "Succeed"; }
        }

        public static string ExecuteForm_WillCreateNewAndBakOld
        {
            get { return "Will create new and bak old"; }
        }

        /// <summary>
        /// Error1 and Error2 return only their suffixes, so the two data-exchange errors differ
        /// only by that digit.
        /// </summary>
        public static string FunctionalTreeForm_DataExchange_Error1
        {
            get { return "Error1"; }
        }

        public static string FunctionalTreeForm_DataExchange_Error2
        {
            get { return "Error2"; }
        }

        /// <summary>
        /// An image member within the FunctionalTree string group.
        /// </summary>
        public static Bitmap FunctionalTree_AddGroup
        {
            get { return new Bitmap(1, 1); }
        }

        public static string FunctionalTree_AllExport
        {
            get { return "All export"; }
        }

        public static string FunctionalTree_AllImport
        {
            get { return "All import"; }
        }

        public static string FunctionalTree_AppendAction
        {
            get { return "Append action"; }
        }

        public static string FunctionalTree_AppendFunctional
        {
            get { return "Append functional"; }
        }

        public static string FunctionalTree_AppendGroup
        {
            get { return "Append group"; }
        }

        /// <summary>
        /// Same text as LogicalTableForm_CannotChangeNode and SourceTable_CannotChangeNode, so a
        /// user cannot tell from the message which form raised it.
        /// </summary>
        public static string FunctionalTree_CannotChangeNode
        {
            get { return "Cannot change node"; }
        }

        public static string FunctionalTree_DeleteAction
        {
            get { return "Delete action"; }
        }

        public static string FunctionalTree_DeleteActionConfirm
        {
            get { return "Delete action confirm"; }
        }

        public static string FunctionalTree_DeleteFunc
        {
            get { return "Delete func"; }
        }

        public static string FunctionalTree_DeleteFuncationalGroup
        {
            get { return "Delete funcational group"; }
        }

        public static string FunctionalTree_DeleteFunctionalConfirm1
        {
            get { return "Delete functional confirm1"; }
        }

        public static string FunctionalTree_DeleteGroup
        {
            get { return "Delete group"; }
        }

        public static string FunctionalTree_Down
        {
            get { return "Down"; }
        }

        public static string FunctionalTree_Export
        {
            get { return "Export"; }
        }

        public static string FunctionalTree_ExportSchema
        {
            get { return "Export schema"; }
        }

        public static string FunctionalTree_Import
        {
            get { return "Import"; }
        }

        public static string FunctionalTree_Up
        {
            get { return "Up"; }
        }

        /// <summary>
        /// A plain caption with no placeholders.
        /// </summary>
        public static string ImageSourceForm_AllImageFormat
        {
            get { return "All image format"; }
        }

        /// <summary>
        /// The Img_B_ images are numbered, and each returns an identical blank 1x1 bitmap.
        /// </summary>
        public static Bitmap Img_B_001
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_002
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_003
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_004
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_005
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_006
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_007
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_008
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_009
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_010
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_011
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_012
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_013
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_014
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_016
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_017
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_018
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_020
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_021
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_022
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_023
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_025
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_026
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_027
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_028
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_032
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_033
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_038
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_039
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_041
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_042
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_043
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_044
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_045
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_051
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_052
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_B_053
        {
            get { return new Bitmap(1, 1); }
        }

        /// <summary>
        /// Returns a blank bitmap like the Img_B_ series.
        /// </summary>
        public static Bitmap Img_M_001G
        {
            get { return new Bitmap(1, 1); }
        }

        /// <summary>
        /// The Img_S_ images are numbered like Img_B_ and are also blank 1x1 bitmaps.
        /// </summary>
        public static Bitmap Img_S_001
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_S_002
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_S_003
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_S_004
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_S_005
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_S_006
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_S_007
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_S_008
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_S_009
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Img_S_022
        {
            get { return new Bitmap(1, 1); }
        }

        /// <summary>
        /// Returns an image, not text.
        /// </summary>
        public static Bitmap ImportXls
        {
            get { return new Bitmap(1, 1); }
        }

        public static string LoadAdapter_TypeNameEmpty
        {
            get { return "Type name empty"; }
        }

        /// <summary>
        /// A single word with no placeholder, so no progress value can be formatted into it.
        /// </summary>
        public static string Loading
        {
            get { return "Loading"; }
        }

        /// <summary>
        /// The LogicalCleanForm texts name the kinds of logical entries: missing tables, columns
        /// and relations, and surplus ones.
        /// </summary>
        public static string LogicalCleanForm_NoExistMetaDataColumn
        {
            get { return "No exist meta data column"; }
        }

        public static string LogicalCleanForm_NoExistMetaDataTable
        {
            get { return "No exist meta data table"; }
        }

        public static string LogicalCleanForm_NoExistRelationColumn
        {
            get { return "No exist relation column"; }
        }

        public static string LogicalCleanForm_SurplusColumn
        {
            get { return "Surplus column"; }
        }

        public static string LogicalCleanForm_SurplusColumnRelation
        {
            get { return "Surplus column relation"; }
        }

        public static string LogicalCleanForm_SurplusTable
        {
            get { return "Surplus table"; }
        }

        public static string LogicalCleanForm_SurplusTableRelation
        {
            get { return "Surplus table relation"; }
        }

        /// <summary>
        /// RemoveError1 and RemoveError2 return only their suffixes.
        /// </summary>
        public static string LogicalColumnsFrame_RemoveError1
        {
            get { return "Remove error1"; }
        }

        public static string LogicalColumnsFrame_RemoveError2
        {
            get { return "Remove error2"; }
        }

        /// <summary>
        /// AddChild and RemoveChild are images for LogicalManagerForm, blank like the rest.
        /// </summary>
        public static Bitmap LogicalManagerForm_AddChild
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap LogicalManagerForm_RemoveChild
        {
            get { return new Bitmap(1, 1); }
        }

        public static string LogicalTableForm_AppendCatalog
        {
            get { return "Append catalog"; }
        }

        public static string LogicalTableForm_AppendTable
        {
            get { return "Append table"; }
        }

        public static string LogicalTableForm_CannotChangeNode
        {
            get { return "Cannot change node"; }
        }

        public static string LogicalTableForm_CleanLogicalFailed
        {
            get { return "Clean logical failed"; }
        }

        public static string LogicalTableForm_CleanLogicalMessage
        {
            get { return "Clean logical message"; }
        }

        public static string LogicalTableForm_CleanSource
        {
            get { return "Clean source"; }
        }

        public static string LogicalTableForm_CopyLogicalFailed
        {
            get { return "Copy logical failed"; }
        }

        public static string LogicalTableForm_CopyLogicalMessage
        {
            get { return "Copy logical message"; }
        }

        public static string LogicalTableForm_CopyLogicalQuestion
        {
            get { return "Copy logical question"; }
        }

        public static string LogicalTableForm_CopyLogicalSucceed
        {
            get { return "Copy logical succeed"; }
        }

        public static string LogicalTableForm_CopySource
        {
            get { return "Copy source"; }
        }

        /// <summary>
        /// String1 to String7 return descriptive texts ("Logical columns" and so on) that their
        /// numbered names do not carry. Changing a text here changes what that slot shows.
        /// </summary>
        public static string LogicalTableForm_String1
        {
            get { return "Logical columns"; }
        }

        public static string LogicalTableForm_String2
        {
            get { return "Relation tables"; }
        }

        public static string LogicalTableForm_String3
        {
            get { return "Add relation table"; }
        }

        public static string LogicalTableForm_String4
        {
            get { return "Delete relation table"; }
        }

        public static string LogicalTableForm_String5
        {
            get { return "Delete table"; }
        }

        /// <summary>
        /// String6 and String7 are phrased as questions ending in "?".
        /// </summary>
        public static string LogicalTableForm_String6
        {
            get { return "Delete this logical table?"; }
        }

        public static string LogicalTableForm_String7
        {
            get { return "Delete this relation table?"; }
        }

        /// <summary>
        /// Returns "Account is empty". UserNameIsEmpty returns a separate text.
        /// </summary>
        public static string LoginForm_AccountIsEmpty
        {
            get { return "Account is empty"; }
        }

        public static string LoginForm_LoginError
        {
            // A format: LoginForm shows the error's message in it.
            get { return "Login error: {0}"; }
        }

        public static string LoginForm_UserNameIsEmpty
        {
            get { return "User name is empty"; }
        }

        /// <summary>
        /// The two Lookup texts are plain.
        /// </summary>
        public static string Lookup_CanNotEmpty
        {
            get { return "Can not empty"; }
        }

        public static string Lookup_MustFound
        {
            get { return "Must found"; }
        }

        public static string MainForm_InitializeFunctions_Exit
        {
            get { return "Exit"; }
        }

        /// <summary>
        /// One placeholder. For example, Format(text, "A01") gives "Account: A01".
        /// </summary>
        public static string MainForm_LableAccount
        {
            get { return "Account: {0}"; }
        }

        /// <summary>
        /// One placeholder, filled like MainForm_LableAccount. For example, Format(text, "Li")
        /// gives "User: Li".
        /// </summary>
        public static string MainForm_LableUser
        {
            get { return "User: {0}"; }
        }

        public static string MainForm_LoadAdapter_CanNotFindAdapter
        {
            get { return "Can not find adapter"; }
        }

        public static string MainForm_TreeListAfterSelect_IsExit
        {
            get { return "Is exit"; }
        }

        /// <summary>
        /// OnlineUser and QRCode are images named without a form prefix.
        /// </summary>
        public static Bitmap OnlineUser
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap QRCode
        {
            get { return new Bitmap(1, 1); }
        }

        /// <summary>
        /// The three join labels are display text only. None of them is an SQL keyword string.
        /// </summary>
        public static string RelationColumnsFrame_JoinKeys_InnerJoin
        {
            get { return "Inner join"; }
        }

        public static string RelationColumnsFrame_JoinKeys_LeftJoin
        {
            get { return "Left join"; }
        }

        public static string RelationColumnsFrame_JoinKeys_RightJoin
        {
            get { return "Right join"; }
        }

        /// <summary>
        /// Returns "Add field", the same literal as DbInfoForm_AddField.
        /// </summary>
        public static string ReportBuilderForm_AddField
        {
            get { return "Add field"; }
        }

        public static string ReportBuilderForm_AddParam
        {
            get { return "Add param"; }
        }

        public static string ReportBuilderForm_AutoaAnalysis
        {
            get { return "Autoa analysis"; }
        }

        public static string ReportBuilderForm_DeleteReportFieldMessage
        {
            get { return "Delete report field message"; }
        }

        public static string ReportBuilderForm_DeleteReportParamMessage
        {
            get { return "Delete report param message"; }
        }

        public static string ReportBuilderForm_RemoveField
        {
            get { return "Remove field"; }
        }

        public static string ReportBuilderForm_RemoveParam
        {
            get { return "Remove param"; }
        }

        public static string ReportBuilderForm_ReportColumn
        {
            get { return "Report column"; }
        }

        public static string ReportBuilderForm_ReportParam
        {
            get { return "Report param"; }
        }

        /// <summary>
        /// CreateField, CreateParam, DeleteField and DeleteParam each take one argument. For
        /// example, Format(text, "Qty") gives "Create field Qty".
        /// </summary>
        public static string ReportIntelligentForm_CreateField
        {
            get { return "Create field {0}"; }
        }

        public static string ReportIntelligentForm_CreateParam
        {
            get { return "Create param {0}"; }
        }

        public static string ReportIntelligentForm_DeleteField
        {
            get { return "Delete field {0}"; }
        }

        public static string ReportIntelligentForm_DeleteParam
        {
            get { return "Delete param {0}"; }
        }

        public static string ReportIntelligentForm_NoName
        {
            get { return "No name"; }
        }

        /// <summary>
        /// Report_CHS and Report_CHT return short codes ("Chs", "Cht"), not language names.
        /// </summary>
        public static string Report_CHS
        {
            get { return "Chs"; }
        }

        public static string Report_CHT
        {
            get { return "Cht"; }
        }

        /// <summary>
        /// Returns the same literals as DocumentBase_Disable and DocumentBase_Enable.
        /// </summary>
        public static string RoleManagerForm_Disable
        {
            get { return "Disable"; }
        }

        public static string RoleManagerForm_Enable
        {
            get { return "Enable"; }
        }

        /// <summary>
        /// Two placeholders. Format(text, a) with a single argument throws FormatException. For
        /// example, Format(text, "K1", "Qty") gives "Not total key K1 Qty".
        /// </summary>
        public static string ScmBillForm_AppendSourceBillDetails_NotTotalKey
        {
            get { return "Not total key {0} {1}"; }
        }

        public static string ScmBillForm_CreateContainerPanel_Capacity
        {
            get { return "Capacity"; }
        }

        public static string ScmBillForm_DispatchBarcode_BcNotInSource
        {
            get { return "Bc not in source"; }
        }

        public static string ScmBillForm_DispatchBarcode_ErrFirst
        {
            get { return "Err first"; }
        }

        public static string ScmBillForm_DispatchBarcode_NotNull
        {
            get { return "Not null"; }
        }

        public static string ScmBillForm_DispatchBarcode_NotSupport
        {
            get { return "Not support"; }
        }

        public static string ScmBillForm_DispatchBarcode_NullInfo
        {
            get { return "Null info"; }
        }

        /// <summary>
        /// Returns only "Error", so nothing in the text says which lookup failed.
        /// </summary>
        public static string ScmBillForm_GetFirstTrigger_Error
        {
            get { return "Error"; }
        }

        /// <summary>
        /// The Err1 and Err2 texts here, in OnBarcodeResponseValid and in OnBarcodeTigger are
        /// identical literals. Messages from different checks read the same.
        /// </summary>
        public static string ScmBillForm_InitBarcodeRecordDefaultValue_Err1
        {
            get { return "Err1"; }
        }

        public static string ScmBillForm_InitBarcodeRecordDefaultValue_Err2
        {
            get { return "Err2"; }
        }

        public static string ScmBillForm_InitializeEditorRows_Total
        {
            get { return "Total"; }
        }

        public static string ScmBillForm_LookupLabelClick_BuffNoColumn
        {
            get { return "Buff no column"; }
        }

        public static string ScmBillForm_LookupLabelClick_QueryTips
        {
            get { return "Query tips {0}"; }
        }

        /// <summary>
        /// OnBarcodeResponseValid has Err1 to Err4, plus RepeatErr for a separate case.
        /// </summary>
        public static string ScmBillForm_OnBarcodeResponseValid_Err1
        {
            get { return "Err1"; }
        }

        public static string ScmBillForm_OnBarcodeResponseValid_Err2
        {
            get { return "Err2"; }
        }

        public static string ScmBillForm_OnBarcodeResponseValid_Err3
        {
            get { return "Err3"; }
        }

        public static string ScmBillForm_OnBarcodeResponseValid_Err4
        {
            get { return "Err4"; }
        }

        public static string ScmBillForm_OnBarcodeResponseValid_RepeatErr
        {
            get { return "Repeat err"; }
        }

        public static string ScmBillForm_OnBarcodeTigger_Err1
        {
            get { return "Err1"; }
        }

        public static string ScmBillForm_OnBarcodeTigger_Err2
        {
            get { return "Err2"; }
        }

        /// <summary>
        /// The OnCommitButtonClick texts: CallRemotePrintFailed through Submit are plain.
        /// </summary>
        public static string ScmBillForm_OnCommitButtonClick_CallRemotePrintFailed
        {
            get { return "Call remote print failed"; }
        }

        public static string ScmBillForm_OnCommitButtonClick_FailedPwd
        {
            get { return "Failed pwd"; }
        }

        public static string ScmBillForm_OnCommitButtonClick_IsSubmit
        {
            get { return "Is submit"; }
        }

        public static string ScmBillForm_OnCommitButtonClick_NoBarcodeData
        {
            get { return "No barcode data"; }
        }

        public static string ScmBillForm_OnCommitButtonClick_NullInfo
        {
            get { return "Null info"; }
        }

        public static string ScmBillForm_OnCommitButtonClick_QtyIsZero
        {
            get { return "Qty is zero"; }
        }

        public static string ScmBillForm_OnCommitButtonClick_Submit
        {
            get { return "Submit"; }
        }

        public static string ScmBillForm_OnMergeVerifyRecords_NoValidSource
        {
            get { return "No valid source"; }
        }

        public static string ScmBillForm_OnResetButtonClick_Reset
        {
            get { return "Reset"; }
        }

        /// <summary>
        /// One placeholder. For example, Format(text, "B7") gives "Append error B7".
        /// </summary>
        public static string ScmBillForm_OnSourceBillButtonClick_AppendError
        {
            get { return "Append error {0}"; }
        }

        public static string ScmBillForm_OnSourceBillButtonClick_NoSourceSelected
        {
            get { return "No source selected"; }
        }

        public static string ScmBillForm_OnSourceBillButtonClick_SourceInUse
        {
            get { return "Source in use"; }
        }

        /// <summary>
        /// One placeholder, filled like OnSourceBillButtonClick_AppendError.
        /// </summary>
        public static string ScmBillForm_OnSourceBillButtonClick_SourceTitle
        {
            get { return "Source title {0}"; }
        }

        public static string ScmBillForm_OnValidation_DataNoInSource
        {
            get { return "Data no in source"; }
        }

        public static string ScmBillForm_OnValidation_OverSource
        {
            get { return "Over source"; }
        }

        public static string ScmBillForm_OutLostFocus_QtyOver
        {
            get { return "Qty over"; }
        }

        public static string ScmBillForm_RefreshContainerInfo_CantFindInfo
        {
            get { return "Cant find info"; }
        }

        public static string ScmBillForm_ScannedCountInfo_ShowInfo
        {
            get { return "Show info"; }
        }

        public static string ScmBillForm_ScannedCountInfo_Update_Barcode
        {
            get { return "Barcode"; }
        }

        public static string ScmBillForm_ScannedCountInfo_Update_Box
        {
            get { return "Box"; }
        }

        /// <summary>
        /// Two placeholders, filled in order: Format(text, "C1", "5") gives "Update editor from
        /// record C1 5".
        /// </summary>
        public static string ScmBillForm_UpdateEditorFromRecord
        {
            get { return "Update editor from record {0} {1}"; }
        }

        public static string ScmBillForm_UpdateExpression_ExpError
        {
            get { return "Exp error"; }
        }

        /// <summary>
        /// Two placeholders, like ScmBillForm_UpdateEditorFromRecord. ExpValidMsg, below, takes
        /// none.
        /// </summary>
        public static string ScmBillForm_UpdateExpression_ExpValid
        {
            get { return "Exp valid {0} {1}"; }
        }

        public static string ScmBillForm_UpdateExpression_ExpValidMsg
        {
            get { return "Exp valid msg"; }
        }

        public static string ScmBillForm_UpdateExpression_NoColumn
        {
            get { return "No column"; }
        }

        /// <summary>
        /// SelectSmartSourceForm and SelectSourceForm both have an InstanceInvalid and a
        /// ParentSmartSourceInvalid text. Each pair returns equal literals.
        /// </summary>
        public static string SelectSmartSourceForm_Failed
        {
            get { return "Failed"; }
        }

        public static string SelectSmartSourceForm_InstanceInvalid
        {
            get { return "Instance invalid"; }
        }

        public static string SelectSmartSourceForm_ParentSmartSourceInvalid
        {
            get { return "Parent smart source invalid"; }
        }

        public static string SelectSourceForm_CanUseSmartSourceInvalid
        {
            get { return "Can use smart source invalid"; }
        }

        public static string SelectSourceForm_ConnectionStringInvalid
        {
            get { return "Connection string invalid"; }
        }

        /// <summary>
        /// Delete and New take one argument each, and Update takes two. For example, Format(Update,
        /// "S1", "S2") gives "Update S1 S2".
        /// </summary>
        public static string SelectSourceForm_Delete
        {
            get { return "Delete {0}"; }
        }

        public static string SelectSourceForm_New
        {
            get { return "New {0}"; }
        }

        public static string SelectSourceForm_OwnerInvalid
        {
            get { return "Owner invalid"; }
        }

        public static string SelectSourceForm_ParentSmartSourceConfigInvalid
        {
            get { return "Parent smart source config invalid"; }
        }

        public static string SelectSourceForm_ParentSmartSourceInvalid
        {
            get { return "Parent smart source invalid"; }
        }

        public static string SelectSourceForm_SystemMetadataInvalid
        {
            get { return "System metadata invalid"; }
        }

        public static string SelectSourceForm_Update
        {
            get { return "Update {0} {1}"; }
        }

        /// <summary>
        /// The serial texts below are plain, with no placeholders.
        /// </summary>
        public static string SerialConfig_CreateBarcodeCountError
        {
            get { return "Create barcode count error"; }
        }

        public static string SerialNumberBuilderForm_OrderByDisplay
        {
            get { return "Order by display"; }
        }

        public static string SerialNumberBuilderForm_OrderBySearch
        {
            get { return "Order by search"; }
        }

        public static string SerialNumberBuilderForm_PhysicalSourceInvalid
        {
            get { return "Physical source invalid"; }
        }

        /// <summary>
        /// The Simg_ images are all blank 1x1 bitmaps except Simg_Exit.
        /// </summary>
        public static Bitmap Simg_Acct
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_AddModel
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_AddPara
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_AlignCenter
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_AlignLeft
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_AlignRight
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Card
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_ChangeUser
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_CodeRule
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Column
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Column_Add
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Column_Clean
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Column_Delete
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Constant
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_DelModel
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_DelPara
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Down
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_EditPara
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Error
        {
            get { return new Bitmap(1, 1); }
        }

        /// <summary>
        /// The only Icon here. Each read creates a blank 16x16 bitmap, takes an icon handle from it
        /// with GetHicon, and wraps that handle with Icon.FromHandle. So it can be assigned where
        /// an Icon, not a Bitmap, is required.
        /// </summary>
        public static Icon Simg_Exit
        {
            get { return Icon.FromHandle(new Bitmap(16, 16).GetHicon()); }
        }

        public static Bitmap Simg_Export
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Eye
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Favorites
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Field
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_FilterColumn
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Folder
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Folder_Delete
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Folder_Edit
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Folder_Link
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Grid
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Group
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Import
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Info
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Layout
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Lock
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Nav
        {
            get { return new Bitmap(1, 1); }
        }

        /// <summary>
        /// These PrintSetting, Printer and RemotePrint images return new blank bitmaps like the
        /// rest.
        /// </summary>
        public static Bitmap Simg_PrintSetting_DataSources
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_PrintSetting_SmartSource
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Printer
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Printer_Add
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Printer_Remove
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Printer_Setting
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Quit
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_RemotePrint
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_RemotePrint_Add
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_RemotePrint_Remove
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Rename
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Report
        {
            get { return new Bitmap(1, 1); }
        }

        /// <summary>
        /// The ReportSystem images are blank and identical, so config, parameter and root nodes
        /// using them cannot be told apart by icon.
        /// </summary>
        public static Bitmap Simg_ReportSystem_Config
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_ReportSystem_Config_Add
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_ReportSystem_Config_Remove
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_ReportSystem_EnumParam
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_ReportSystem_MetaParam
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_ReportSystem_Param_Remove
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_ReportSystem_Root
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_ReportSystem_ScriptParam
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_ReportSystem_ValueParam
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Report_Add
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Report_Delete
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Report_Preview
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Report_Private
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Report_Properties
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Report_Public
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Report_Search
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Schema_Add
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Schema_Remove
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Search
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Sequence
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Setting
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Source_Add
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Source_Remove
        {
            get { return new Bitmap(1, 1); }
        }

        /// <summary>
        /// Simg_Status1 to Simg_Status7 are images, numbered independently of the string members
        /// BarcodeDocument_Status1 and BarcodeDocument_Status2.
        /// </summary>
        public static Bitmap Simg_Status1
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Status2
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Status3
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Status4
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Status5
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Status6
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Status7
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Table
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Table_Add
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Table_Copy
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Table_Delete
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Table_Link
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Table_QuickProfile
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Table_Setting
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_TemplateEdit
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_TemplateMapping
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_TemplatePrev
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Up
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Variable
        {
            get { return new Bitmap(1, 1); }
        }

        public static Bitmap Simg_Warning
        {
            get { return new Bitmap(1, 1); }
        }

        /// <summary>
        /// The SourceTableForm texts are plain. "faild" appears in two names and in their texts as
        /// written.
        /// </summary>
        public static string SourceTableForm_AppendCatalog
        {
            get { return "Append catalog"; }
        }

        public static string SourceTableForm_AppendSourceColumn
        {
            get { return "Append source column"; }
        }

        public static string SourceTableForm_AppendSourceTable
        {
            get { return "Append source table"; }
        }

        public static string SourceTableForm_CatalogDefaultName
        {
            get { return "Catalog default name"; }
        }

        public static string SourceTableForm_CleanNoneColumn
        {
            get { return "Clean none column"; }
        }

        public static string SourceTableForm_RemoveCatalog
        {
            get { return "Remove catalog"; }
        }

        public static string SourceTableForm_RemoveCatalogFaild
        {
            get { return "Remove catalog faild"; }
        }

        public static string SourceTableForm_RemoveSourceColumn
        {
            get { return "Remove source column"; }
        }

        public static string SourceTableForm_RemoveSourceTable
        {
            get { return "Remove source table"; }
        }

        public static string SourceTableForm_RemoveTableFaild
        {
            get { return "Remove table faild"; }
        }

        public static string SourceTable_CannotChangeNode
        {
            get { return "Cannot change node"; }
        }

        /// <summary>
        /// Phrased as a label, not a question, with no catalog name inserted.
        /// </summary>
        public static string SourceTable_ConfirmRemoveCatalog
        {
            get { return "Confirm remove catalog"; }
        }

        /// <summary>
        /// The Standard texts are plain words with no arguments.
        /// </summary>
        public static string Standard_Container
        {
            get { return "Container"; }
        }

        public static string Standard_Deductible
        {
            get { return "Deductible"; }
        }

        public static string Standard_ErrorTitle
        {
            get { return "Error title"; }
        }

        /// <summary>
        /// CustomType and SystemType return the two labels for parameter kinds.
        /// </summary>
        public static string SystemParamTypeForm_CustomType
        {
            get { return "Custom type"; }
        }

        public static string SystemParamTypeForm_SystemType
        {
            get { return "System type"; }
        }

        /// <summary>
        /// The SystemParameterForm action labels take no arguments.
        /// </summary>
        public static string SystemParameterForm_Action_AddModel
        {
            get { return "Add model"; }
        }

        public static string SystemParameterForm_Action_AddPara
        {
            get { return "Add para"; }
        }

        public static string SystemParameterForm_Action_AddRootModel
        {
            get { return "Add root model"; }
        }

        public static string SystemParameterForm_Action_DeleteModel
        {
            get { return "Delete model"; }
        }

        public static string SystemParameterForm_Action_DeletePara
        {
            get { return "Delete para"; }
        }

        public static string SystemParameterForm_Action_EditPara
        {
            get { return "Edit para"; }
        }

        public static string SystemParameterForm_CanNotChangeModel
        {
            get { return "Can not change model"; }
        }

        public static string SystemParameterForm_ConfirmDeleteModel
        {
            get { return "Confirm delete model"; }
        }

        public static string SystemParameterForm_ModelInfoFrame_CanNotChangeEditPage
        {
            get { return "Can not change edit page"; }
        }

        /// <summary>
        /// The five grid captions return the name's last segment as text ("Fcaption", "Fparameter
        /// key" and so on).
        /// </summary>
        public static string SystemParameterForm_ModelInfoFrame_Grid_FCaption
        {
            get { return "Fcaption"; }
        }

        public static string SystemParameterForm_ModelInfoFrame_Grid_FParameterKey
        {
            get { return "Fparameter key"; }
        }

        public static string SystemParameterForm_ModelInfoFrame_Grid_OwnerErp
        {
            get { return "Owner erp"; }
        }

        public static string SystemParameterForm_ModelInfoFrame_Grid_ParaTypeName
        {
            get { return "Para type name"; }
        }

        public static string SystemParameterForm_ModelInfoFrame_Grid_ValueTips
        {
            get { return "Value tips"; }
        }

        /// <summary>
        /// Returns "Tools", a name without any form prefix.
        /// </summary>
        public static string Tools
        {
            get { return "Tools"; }
        }

        /// <summary>
        /// Returns "Zh". No culture lookup happens here.
        /// </summary>
        public static string zh
        {
            get { return "Zh"; }
        }
    }
}
