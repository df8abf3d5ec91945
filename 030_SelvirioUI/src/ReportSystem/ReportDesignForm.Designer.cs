using System.Drawing;
using System.Windows.Forms;
using Furious.Data;
using Selvirio.Business;
using Selvirio.Common;
using DevExpress.XtraTreeList;

namespace Selvirio.UI.ReportSystem
{
    public partial class ReportDesignForm
{
    #region Enum Definition

    internal enum NodeType
    {
        ValueParam = 0,
        EnumParam = 1,
        ScriptParam = 2,
        MetaParam = 3,
        Params = 4,
        Root = 6,
        Config = 5,
        Columns = 7,
        NullParam = 8
    }

    #endregion

    #region Define DataSources

    private System.ComponentModel.IContainer components;
    SmartSource dsMaster;
    SmartSource dsParam;
    SmartSource dsEnumParam;
    SmartSource dsPythonParam;
    SmartSource dsMeta;
    SmartSource dsMetaColumn;
    SmartSource dsColumn;
    SmartColumn dsColumnFRowID;
    SmartColumn dsColumnFChsName;
    SmartColumn dsColumnFChtName;
    SmartColumn dsColumnFEnName;
    SmartColumn dsColumnFScript;
    SmartColumn dsColumnFCreateUser;
    SmartColumn dsColumnFCreateTime;
    SmartColumn dsColumnFModifyUser;
    SmartColumn dsColumnFModifyTime;
    SmartColumn dsColumnFConfigID;
    SmartColumn dsColumnFParamName;
    SmartColumn dsColumnFParamType;
    SmartColumn dsColumnFValueType;
    SmartColumn dsColumnFOrder;
    SmartColumn dsColumnFValue;
    SmartColumn dsColumnFParamID;
    SmartColumn dsColumnFMetaID;
    SmartColumn dsColumnFLinkSourceID;
    SmartColumn dsColumnFLinkColumnID;
    SmartColumn dsColumnFFilter;
    SmartColumn dsColumnFColumnName;
    SmartColumn dsColumnFDisplayFormat;
    SmartColumn smartColumn1;
    SmartColumn smartColumn2;
    SmartColumn smartColumn3;
    SmartColumn smartColumn4;
    SmartColumn smartColumn5;
    SmartColumn smartColumn6;
    SmartColumn smartColumn7;
    SmartColumn smartColumn8;
    SmartColumn smartColumn9;
    SmartColumn smartColumn10;
    SmartColumn smartColumn11;
    SmartColumn smartColumn12;
    SmartColumn smartColumn13;
    SmartColumn smartColumn14;
    SmartColumn smartColumn15;
    SmartColumn smartColumn16;
    SmartColumn smartColumn17;
    SmartColumn smartColumn18;
    SmartColumn smartColumn19;
    SmartColumn smartColumn20;
    SmartColumn smartColumn21;
    SmartColumn smartColumn22;
    SmartColumn smartColumn23;
    SmartColumn smartColumn24;

    #endregion

    #region Windows Forms Designer Generated Code

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportDesignForm));
      this.dsMaster = new Furious.Data.SmartSource();
      this.dsParam = new Furious.Data.SmartSource();
      this.dsEnumParam = new Furious.Data.SmartSource();
      this.smartColumn5 = new Furious.Data.SmartColumn();
      this.dsColumnFParamID = new Furious.Data.SmartColumn();
      this.dsColumnFValue = new Furious.Data.SmartColumn();
      this.smartColumn6 = new Furious.Data.SmartColumn();
      this.smartColumn7 = new Furious.Data.SmartColumn();
      this.smartColumn8 = new Furious.Data.SmartColumn();
      this.smartColumn1 = new Furious.Data.SmartColumn();
      this.dsPythonParam = new Furious.Data.SmartSource();
      this.smartColumn9 = new Furious.Data.SmartColumn();
      this.smartColumn10 = new Furious.Data.SmartColumn();
      this.smartColumn11 = new Furious.Data.SmartColumn();
      this.dsMeta = new Furious.Data.SmartSource();
      this.dsMetaColumn = new Furious.Data.SmartSource();
      this.smartColumn14 = new Furious.Data.SmartColumn();
      this.dsColumnFMetaID = new Furious.Data.SmartColumn();
      this.smartColumn15 = new Furious.Data.SmartColumn();
      this.smartColumn16 = new Furious.Data.SmartColumn();
      this.smartColumn17 = new Furious.Data.SmartColumn();
      this.smartColumn18 = new Furious.Data.SmartColumn();
      this.smartColumn19 = new Furious.Data.SmartColumn();
      this.smartColumn12 = new Furious.Data.SmartColumn();
      this.smartColumn13 = new Furious.Data.SmartColumn();
      this.dsColumnFLinkSourceID = new Furious.Data.SmartColumn();
      this.dsColumnFLinkColumnID = new Furious.Data.SmartColumn();
      this.dsColumnFFilter = new Furious.Data.SmartColumn();
      this.dsColumnFConfigID = new Furious.Data.SmartColumn();
      this.dsColumnFParamName = new Furious.Data.SmartColumn();
      this.smartColumn2 = new Furious.Data.SmartColumn();
      this.smartColumn3 = new Furious.Data.SmartColumn();
      this.smartColumn4 = new Furious.Data.SmartColumn();
      this.dsColumnFParamType = new Furious.Data.SmartColumn();
      this.dsColumnFValueType = new Furious.Data.SmartColumn();
      this.dsColumnFOrder = new Furious.Data.SmartColumn();
      this.dsColumnFRowID = new Furious.Data.SmartColumn();
      this.dsColumn = new Furious.Data.SmartSource();
      this.smartColumn20 = new Furious.Data.SmartColumn();
      this.smartColumn21 = new Furious.Data.SmartColumn();
      this.dsColumnFColumnName = new Furious.Data.SmartColumn();
      this.smartColumn22 = new Furious.Data.SmartColumn();
      this.smartColumn23 = new Furious.Data.SmartColumn();
      this.smartColumn24 = new Furious.Data.SmartColumn();
      this.dsColumnFDisplayFormat = new Furious.Data.SmartColumn();
      this.dsColumnFChsName = new Furious.Data.SmartColumn();
      this.dsColumnFChtName = new Furious.Data.SmartColumn();
      this.dsColumnFEnName = new Furious.Data.SmartColumn();
      this.dsColumnFScript = new Furious.Data.SmartColumn();
      this.dsColumnFCreateUser = new Furious.Data.SmartColumn();
      this.dsColumnFCreateTime = new Furious.Data.SmartColumn();
      this.dsColumnFModifyUser = new Furious.Data.SmartColumn();
      this.dsColumnFModifyTime = new Furious.Data.SmartColumn();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
      this.splitContainer.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gpTree)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsParam)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsEnumParam)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsPythonParam)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsMeta)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsMetaColumn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsColumn)).BeginInit();
      this.SuspendLayout();
      // 
      // splitContainer.Panel1
      // 
      this.splitContainer.Panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
      // 
      // splitContainer.Panel2
      // 
      this.splitContainer.Panel2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
      // 
      // gpTree
      // 
      this.gpTree.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      // 
      // imageSmall.ImageCollectionStorage
      // 
      this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
      // 
      // dsMaster
      // 
      // 
      // dsMaster.Bindings
      // 
      this.dsMaster.Childs.Add(this.dsParam);
      this.dsMaster.Childs.Add(this.dsColumn);
      this.dsMaster.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFChsName,
            this.dsColumnFChtName,
            this.dsColumnFEnName,
            this.dsColumnFScript,
            this.dsColumnFCreateUser,
            this.dsColumnFCreateTime,
            this.dsColumnFModifyUser,
            this.dsColumnFModifyTime});
      // 
      // 
      // 
      this.dsMaster.Key = "dsMaster";
      this.dsMaster.OwnerControl = this;
      this.dsMaster.ParentSource = null;
      this.dsMaster.PrimaryColumns.Add(this.dsColumnFRowID);
      this.dsMaster.SourceScript = new Furious.Data.SqlScript(@"SELECT 
  FRowID,
  FChsName,
  FChtName,
  FEnName,
  FScript,
  FCreateUser,
  FCreateTime,
  FModifyUser,
  FModifyTime,
  FOrder
FROM 
  T_ReportSystem_Config", null, null);
      this.dsMaster.TableCaption = null;
      this.dsMaster.TableName = "T_ReportSystem_Config";
      // 
      // dsParam
      // 
      // 
      // dsParam.Bindings
      // 
      this.dsParam.Childs.Add(this.dsEnumParam);
      this.dsParam.Childs.Add(this.dsPythonParam);
      this.dsParam.Childs.Add(this.dsMeta);
      this.dsParam.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn1,                        this.dsColumnFConfigID,
            this.dsColumnFParamName,
            this.smartColumn2,
            this.smartColumn3,
            this.smartColumn4,
            this.dsColumnFParamType,
            this.dsColumnFValueType,
            this.dsColumnFOrder});
      this.dsParam.Fill = Furious.Data.FillMode.Current;
      // 
      // 
      // 
      this.dsParam.Key = "dsParam";
      this.dsParam.OwnerControl = this;
      this.dsParam.ParentSource = this.dsMaster;
      this.dsParam.PrimaryColumns.Add(this.smartColumn1);
      this.dsParam.Relation.CurrentColumns.Add(this.dsColumnFConfigID);
      this.dsParam.Relation.ParentColumns.Add(this.dsColumnFRowID);
      this.dsParam.SourceScript = new Furious.Data.SqlScript(@"SELECT 
  FRowID,
  FConfigID,
  FParamName,
  FChsName,
  FChtName,
  FEnName,
  FParamType,
  FValueType,
  FDefaultValue,
  FOrder
FROM 
  T_ReportSystem_Param", null, null);
      this.dsParam.TableCaption = null;
      this.dsParam.TableName = "T_ReportSystem_Param";
      // 
      // dsEnumParam
      // 
      // 
      // dsEnumParam.Bindings
      // 
      this.dsEnumParam.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn5,                        this.dsColumnFParamID,
            this.dsColumnFValue,
            this.smartColumn6,
            this.smartColumn7,
            this.smartColumn8});
      // 
      // 
      // 
      this.dsEnumParam.Key = "dsEnumParam";
      this.dsEnumParam.OwnerControl = this;
      this.dsEnumParam.ParentSource = this.dsParam;
      this.dsEnumParam.PrimaryColumns.Add(this.smartColumn5);
      this.dsEnumParam.Relation.CurrentColumns.Add(this.dsColumnFParamID);
      this.dsEnumParam.Relation.ParentColumns.Add(this.smartColumn1);
      this.dsEnumParam.SourceScript = new Furious.Data.SqlScript(@"SELECT 
  FRowID,
  FParamID,
  FValue,
  FChsName,
  FChtName,
  FEnName
FROM 
  T_ReportSystem_Param_Enum", null, null);
      this.dsEnumParam.TableCaption = null;
      this.dsEnumParam.TableName = "T_ReportSystem_Param_Enum";
      // 
      // smartColumn5
      // 
      this.smartColumn5.FieldAlias = null;
      this.smartColumn5.FieldName = "FRowID";
      this.smartColumn5.FullName = "FRowID";
      // 
      // dsColumnFParamID
      // 
      this.dsColumnFParamID.FieldAlias = null;
      this.dsColumnFParamID.FieldName = "FParamID";
      this.dsColumnFParamID.FullName = "FParamID";
      // 
      // dsColumnFValue
      // 
      this.dsColumnFValue.AllowEmpty = false;
      this.dsColumnFValue.AllowExists = false;
      this.dsColumnFValue.FieldAlias = null;
      this.dsColumnFValue.FieldCaption = "数据值";
      this.dsColumnFValue.FieldName = "FValue";
      this.dsColumnFValue.FullName = "FValue";
      // 
      // smartColumn6
      // 
      this.smartColumn6.AllowEmpty = false;
      this.smartColumn6.AllowExists = false;
      this.smartColumn6.FieldAlias = null;
      this.smartColumn6.FieldCaption = "值标题(简体)";
      this.smartColumn6.FieldName = "FChsName";
      this.smartColumn6.FullName = "FChsName";
      // 
      // smartColumn7
      // 
      this.smartColumn7.AllowEmpty = false;
      this.smartColumn7.AllowExists = false;
      this.smartColumn7.FieldAlias = null;
      this.smartColumn7.FieldCaption = "值标题(繁体)";
      this.smartColumn7.FieldName = "FChtName";
      this.smartColumn7.FullName = "FChtName";
      // 
      // smartColumn8
      // 
      this.smartColumn8.AllowEmpty = false;
      this.smartColumn8.AllowExists = false;
      this.smartColumn8.FieldAlias = null;
      this.smartColumn8.FieldCaption = "值标题(英文)";
      this.smartColumn8.FieldName = "FEnName";
      this.smartColumn8.FullName = "FEnName";
      // 
      // smartColumn1
      // 
      this.smartColumn1.FieldAlias = null;
      this.smartColumn1.FieldName = "FRowID";
      this.smartColumn1.FullName = "FRowID";
      // 
      // dsPythonParam
      // 
      // 
      // dsPythonParam.Bindings
      // 
      this.dsPythonParam.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn9,                        this.smartColumn10,
            this.smartColumn11});
      // 
      // 
      // 
      this.dsPythonParam.Key = "dsPythonParam";
      this.dsPythonParam.OwnerControl = this;
      this.dsPythonParam.ParentSource = this.dsParam;
      this.dsPythonParam.PrimaryColumns.Add(this.smartColumn9);
      this.dsPythonParam.Relation.CurrentColumns.Add(this.smartColumn10);
      this.dsPythonParam.Relation.ParentColumns.Add(this.smartColumn1);
      this.dsPythonParam.SourceScript = new Furious.Data.SqlScript(@"SELECT 
  FRowID,
  FParamID,
  FScript
FROM 
  T_ReportSystem_Param_Python", null, null);
      this.dsPythonParam.TableCaption = null;
      this.dsPythonParam.TableName = "T_ReportSystem_Param_Python";
      // 
      // smartColumn9
      // 
      this.smartColumn9.FieldAlias = null;
      this.smartColumn9.FieldName = "FRowID";
      this.smartColumn9.FullName = "FRowID";
      // 
      // smartColumn10
      // 
      this.smartColumn10.FieldAlias = null;
      this.smartColumn10.FieldName = "FParamID";
      this.smartColumn10.FullName = "FParamID";
      // 
      // smartColumn11
      // 
      this.smartColumn11.AllowEmpty = false;
      this.smartColumn11.FieldAlias = null;
      this.smartColumn11.FieldCaption = "Python 脚本";
      this.smartColumn11.FieldName = "FScript";
      this.smartColumn11.FullName = "FScript";
      // 
      // dsMeta
      // 
      // 
      // dsMeta.Bindings
      // 
      this.dsMeta.Childs.Add(this.dsMetaColumn);
      this.dsMeta.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn12,                        this.smartColumn13,
            this.dsColumnFLinkSourceID,
            this.dsColumnFLinkColumnID,
            this.dsColumnFFilter});
      // 
      // 
      // 
      this.dsMeta.Key = "dsMeta";
      this.dsMeta.OwnerControl = this;
      this.dsMeta.ParentSource = this.dsParam;
      this.dsMeta.PrimaryColumns.Add(this.smartColumn12);
      this.dsMeta.Relation.CurrentColumns.Add(this.smartColumn13);
      this.dsMeta.Relation.ParentColumns.Add(this.smartColumn1);
      this.dsMeta.SourceScript = new Furious.Data.SqlScript(@"SELECT 
  FRowID,
  FParamID,
  FLinkSourceID,
  FLinkColumnID,
  FFilter
FROM 
  T_ReportSystem_Param_Meta", null, null);
      this.dsMeta.TableCaption = null;
      this.dsMeta.TableName = "T_ReportSystem_Param_Meta";
      // 
      // dsMetaColumn
      // 
      // 
      // dsMetaColumn.Bindings
      // 
      this.dsMetaColumn.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn14,                        this.dsColumnFMetaID,
            this.smartColumn15,
            this.smartColumn16,
            this.smartColumn17,
            this.smartColumn18,
            this.smartColumn19});
      // 
      // 
      // 
      this.dsMetaColumn.Key = "dsMetaColumn";
      this.dsMetaColumn.OwnerControl = this;
      this.dsMetaColumn.ParentSource = this.dsMeta;
      this.dsMetaColumn.PrimaryColumns.Add(this.smartColumn14);
      this.dsMetaColumn.Relation.CurrentColumns.Add(this.dsColumnFMetaID);
      this.dsMetaColumn.Relation.ParentColumns.Add(this.smartColumn12);
      this.dsMetaColumn.SourceScript = new Furious.Data.SqlScript(@"SELECT 
  FRowID,
  FMetaID,
  FLinkColumnID,
  FChsName,
  FChtName,
  FEnName,
  FOrder
FROM 
  T_ReportSystem_Param_MetaColumn", null, null);
      this.dsMetaColumn.TableCaption = null;
      this.dsMetaColumn.TableName = "T_ReportSystem_Param_MetaColumn";
      // 
      // smartColumn14
      // 
      this.smartColumn14.FieldAlias = null;
      this.smartColumn14.FieldName = "FRowID";
      this.smartColumn14.FullName = "FRowID";
      // 
      // dsColumnFMetaID
      // 
      this.dsColumnFMetaID.FieldAlias = null;
      this.dsColumnFMetaID.FieldName = "FMetaID";
      this.dsColumnFMetaID.FullName = "FMetaID";
      // 
      // smartColumn15
      // 
      this.smartColumn15.FieldAlias = null;
      this.smartColumn15.FieldName = "FLinkColumnID";
      this.smartColumn15.FullName = "FLinkColumnID";
      // 
      // smartColumn16
      // 
      this.smartColumn16.FieldAlias = null;
      this.smartColumn16.FieldName = "FChsName";
      this.smartColumn16.FullName = "FChsName";
      // 
      // smartColumn17
      // 
      this.smartColumn17.FieldAlias = null;
      this.smartColumn17.FieldName = "FChtName";
      this.smartColumn17.FullName = "FChtName";
      // 
      // smartColumn18
      // 
      this.smartColumn18.FieldAlias = null;
      this.smartColumn18.FieldName = "FEnName";
      this.smartColumn18.FullName = "FEnName";
      // 
      // smartColumn19
      // 
      this.smartColumn19.FieldAlias = null;
      this.smartColumn19.FieldName = "FOrder";
      this.smartColumn19.FullName = "FOrder";
      // 
      // smartColumn12
      // 
      this.smartColumn12.FieldAlias = null;
      this.smartColumn12.FieldName = "FRowID";
      this.smartColumn12.FullName = "FRowID";
      // 
      // smartColumn13
      // 
      this.smartColumn13.FieldAlias = null;
      this.smartColumn13.FieldName = "FParamID";
      this.smartColumn13.FullName = "FParamID";
      // 
      // dsColumnFLinkSourceID
      // 
      this.dsColumnFLinkSourceID.FieldAlias = null;
      this.dsColumnFLinkSourceID.FieldName = "FLinkSourceID";
      this.dsColumnFLinkSourceID.FullName = "FLinkSourceID";
      // 
      // dsColumnFLinkColumnID
      // 
      this.dsColumnFLinkColumnID.FieldAlias = null;
      this.dsColumnFLinkColumnID.FieldName = "FLinkColumnID";
      this.dsColumnFLinkColumnID.FullName = "FLinkColumnID";
      // 
      // dsColumnFFilter
      // 
      this.dsColumnFFilter.FieldAlias = null;
      this.dsColumnFFilter.FieldName = "FFilter";
      this.dsColumnFFilter.FullName = "FFilter";
      // 
      // dsColumnFConfigID
      // 
      this.dsColumnFConfigID.FieldAlias = null;
      this.dsColumnFConfigID.FieldName = "FConfigID";
      this.dsColumnFConfigID.FullName = "FConfigID";
      // 
      // dsColumnFParamName
      // 
      this.dsColumnFParamName.AllowEmpty = false;
      this.dsColumnFParamName.AllowExists = false;
      this.dsColumnFParamName.FieldAlias = null;
      this.dsColumnFParamName.FieldCaption = "参数名称";
      this.dsColumnFParamName.FieldName = "FParamName";
      this.dsColumnFParamName.FullName = "FParamName";
      // 
      // smartColumn2
      // 
      this.smartColumn2.AllowEmpty = false;
      this.smartColumn2.AllowExists = false;
      this.smartColumn2.FieldAlias = null;
      this.smartColumn2.FieldCaption = "参数标题(简体)";
      this.smartColumn2.FieldName = "FChsName";
      this.smartColumn2.FullName = "FChsName";
      // 
      // smartColumn3
      // 
      this.smartColumn3.AllowEmpty = false;
      this.smartColumn3.AllowExists = false;
      this.smartColumn3.FieldAlias = null;
      this.smartColumn3.FieldCaption = "参数标题(繁体)";
      this.smartColumn3.FieldName = "FChtName";
      this.smartColumn3.FullName = "FChtName";
      // 
      // smartColumn4
      // 
      this.smartColumn4.AllowEmpty = false;
      this.smartColumn4.AllowExists = false;
      this.smartColumn4.FieldAlias = null;
      this.smartColumn4.FieldCaption = "参数标题(英文)";
      this.smartColumn4.FieldName = "FEnName";
      this.smartColumn4.FullName = "FEnName";
      // 
      // dsColumnFParamType
      // 
      this.dsColumnFParamType.FieldAlias = null;
      this.dsColumnFParamType.FieldName = "FParamType";
      this.dsColumnFParamType.FullName = "FParamType";
      // 
      // dsColumnFValueType
      // 
      this.dsColumnFValueType.FieldAlias = null;
      this.dsColumnFValueType.FieldName = "FValueType";
      this.dsColumnFValueType.FullName = "FValueType";
      // 
      // dsColumnFOrder
      // 
      this.dsColumnFOrder.FieldAlias = null;
      this.dsColumnFOrder.FieldName = "FOrder";
      this.dsColumnFOrder.FullName = "FOrder";
      // 
      // dsColumnFRowID
      // 
      this.dsColumnFRowID.FieldAlias = null;
      this.dsColumnFRowID.FieldName = "FRowID";
      this.dsColumnFRowID.FullName = "FRowID";
      // 
      // dsColumn
      // 
      // 
      // dsColumn.Bindings
      // 
      this.dsColumn.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn20,                        this.smartColumn21,
            this.dsColumnFColumnName,
            this.smartColumn22,
            this.smartColumn23,
            this.smartColumn24,
            this.dsColumnFDisplayFormat});
      this.dsColumn.Fill = Furious.Data.FillMode.Current;
      // 
      // 
      // 
      this.dsColumn.Key = "dsColumn";
      this.dsColumn.OwnerControl = this;
      this.dsColumn.ParentSource = this.dsMaster;
      this.dsColumn.PrimaryColumns.Add(this.smartColumn20);
      this.dsColumn.Relation.CurrentColumns.Add(this.smartColumn21);
      this.dsColumn.Relation.ParentColumns.Add(this.dsColumnFRowID);
      this.dsColumn.SourceScript = new Furious.Data.SqlScript(@"SELECT 
  FRowID,
  FConfigID,
  FColumnName,
  FChsName,
  FChtName,
  FEnName,
  FDisplayFormat,
  FOrder
FROM 
  T_ReportSystem_Column", null, null);
      this.dsColumn.TableCaption = "报表数据列";
      this.dsColumn.TableName = "T_ReportSystem_Column";
      // 
      // smartColumn20
      // 
      this.smartColumn20.FieldAlias = null;
      this.smartColumn20.FieldName = "FRowID";
      this.smartColumn20.FullName = "FRowID";
      // 
      // smartColumn21
      // 
      this.smartColumn21.FieldAlias = null;
      this.smartColumn21.FieldName = "FConfigID";
      this.smartColumn21.FullName = "FConfigID";
      // 
      // dsColumnFColumnName
      // 
      this.dsColumnFColumnName.FieldAlias = null;
      this.dsColumnFColumnName.FieldName = "FColumnName";
      this.dsColumnFColumnName.FullName = "FColumnName";
      // 
      // smartColumn22
      // 
      this.smartColumn22.FieldAlias = null;
      this.smartColumn22.FieldName = "FChsName";
      this.smartColumn22.FullName = "FChsName";
      // 
      // smartColumn23
      // 
      this.smartColumn23.FieldAlias = null;
      this.smartColumn23.FieldName = "FChtName";
      this.smartColumn23.FullName = "FChtName";
      // 
      // smartColumn24
      // 
      this.smartColumn24.FieldAlias = null;
      this.smartColumn24.FieldName = "FEnName";
      this.smartColumn24.FullName = "FEnName";
      // 
      // dsColumnFDisplayFormat
      // 
      this.dsColumnFDisplayFormat.FieldAlias = null;
      this.dsColumnFDisplayFormat.FieldName = "FDisplayFormat";
      this.dsColumnFDisplayFormat.FullName = "FDisplayFormat";
      // 
      // dsColumnFChsName
      // 
      this.dsColumnFChsName.FieldAlias = null;
      this.dsColumnFChsName.FieldName = "FChsName";
      this.dsColumnFChsName.FullName = "FChsName";
      // 
      // dsColumnFChtName
      // 
      this.dsColumnFChtName.FieldAlias = null;
      this.dsColumnFChtName.FieldName = "FChtName";
      this.dsColumnFChtName.FullName = "FChtName";
      // 
      // dsColumnFEnName
      // 
      this.dsColumnFEnName.FieldAlias = null;
      this.dsColumnFEnName.FieldName = "FEnName";
      this.dsColumnFEnName.FullName = "FEnName";
      // 
      // dsColumnFScript
      // 
      this.dsColumnFScript.FieldAlias = null;
      this.dsColumnFScript.FieldName = "FScript";
      this.dsColumnFScript.FullName = "FScript";
      // 
      // dsColumnFCreateUser
      // 
      this.dsColumnFCreateUser.FieldAlias = null;
      this.dsColumnFCreateUser.FieldName = "FCreateUser";
      this.dsColumnFCreateUser.FullName = "FCreateUser";
      // 
      // dsColumnFCreateTime
      // 
      this.dsColumnFCreateTime.FieldAlias = null;
      this.dsColumnFCreateTime.FieldName = "FCreateTime";
      this.dsColumnFCreateTime.FullName = "FCreateTime";
      // 
      // dsColumnFModifyUser
      // 
      this.dsColumnFModifyUser.FieldAlias = null;
      this.dsColumnFModifyUser.FieldName = "FModifyUser";
      this.dsColumnFModifyUser.FullName = "FModifyUser";
      // 
      // dsColumnFModifyTime
      // 
      this.dsColumnFModifyTime.FieldAlias = null;
      this.dsColumnFModifyTime.FieldName = "FModifyTime";
      this.dsColumnFModifyTime.FullName = "FModifyTime";
      // 
      // ReportDesignForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(698, 446);
      this.Name = "ReportDesignForm";
      this.Text = "ReportDesignForm";
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
      this.splitContainer.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gpTree)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsParam)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsEnumParam)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsPythonParam)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsMeta)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsMetaColumn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsColumn)).EndInit();
      this.ResumeLayout(false);
      
}
  #endregion
}
}
