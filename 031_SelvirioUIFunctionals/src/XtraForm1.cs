/*
 * A DevExpress WinForms form whose designer setup builds one data source over table
 * ZPStockBillEntry, filtered to rows where t3.FTranType = 6 and t3.FCancellation = 0. The source
 * gets 13 plain columns and 39 lookup columns. Each lookup runs its own SQL query and copies the
 * picked row's fields back into source columns. The connection string comes from the
 * SELVIRIO_CONNECTION_STRING environment variable, or is empty if that variable is unset.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Selvirio.UI.Functionals
{
    public class XtraForm1 : XtraForm
    {
        #region # MyRegion
        /// <summary>
        /// Container released by Dispose; when it is null, Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;

       
        /// <summary>
        /// Holds the connection string only; the data source is configured separately.
        /// </summary>
        private SmartSourceManager smartSourceManager1;
        /// <summary>
        /// Receives all 52 columns in one AddRange call, in declaration order; its setup sits
        /// between BeginInit and EndInit.
        /// </summary>
        private Furious.Data.SmartSource smartSource1;
        /// <summary>
        /// Plain columns expose t1 fields under the same alias.
        /// </summary>
        private Furious.Data.SmartColumn smartColumn1;
        private Furious.Data.SmartColumn smartColumn2;
        private Furious.Data.SmartColumn smartColumn3;
        private Furious.Data.SmartColumn smartColumn4;
        private Furious.Data.SmartColumn smartColumn5;
        private Furious.Data.SmartColumn smartColumn6;
        private Furious.Data.SmartColumn smartColumn7;
        private Furious.Data.SmartColumn smartColumn8;
        private Furious.Data.SmartColumn smartColumn9;
        private Furious.Data.SmartColumn smartColumn10;
        private Furious.Data.SmartColumn smartColumn11;
        private Furious.Data.SmartColumn smartColumn12;
        private Furious.Data.SmartColumn smartColumn13;
        /// <summary>
        /// Lookups come in groups with identical mappings: 1–2 stock, 3–4 stock place, 5–6 aux
        /// property, 7–17 material, 18–39 bill header. A pick in any column of a group writes every
        /// mapped field. For example, choosing a stock in lookupColumn2 sets FDCStockID from
        /// FItemID, plus FStockNumber and FStockName.
        /// </summary>
        private Furious.Data.LookupColumn lookupColumn1;
        private Furious.Data.LookupColumn lookupColumn2;
        private Furious.Data.LookupColumn lookupColumn3;
        private Furious.Data.LookupColumn lookupColumn4;
        private Furious.Data.LookupColumn lookupColumn5;
        private Furious.Data.LookupColumn lookupColumn6;
        private Furious.Data.LookupColumn lookupColumn7;
        private Furious.Data.LookupColumn lookupColumn8;
        private Furious.Data.LookupColumn lookupColumn9;
        private Furious.Data.LookupColumn lookupColumn10;
        private Furious.Data.LookupColumn lookupColumn11;
        private Furious.Data.LookupColumn lookupColumn12;
        private Furious.Data.LookupColumn lookupColumn13;
        private Furious.Data.LookupColumn lookupColumn14;
        private Furious.Data.LookupColumn lookupColumn15;
        private Furious.Data.LookupColumn lookupColumn16;
        private Furious.Data.LookupColumn lookupColumn17;
        private Furious.Data.LookupColumn lookupColumn18;
        private Furious.Data.LookupColumn lookupColumn19;
        private Furious.Data.LookupColumn lookupColumn20;
        private Furious.Data.LookupColumn lookupColumn21;
        private Furious.Data.LookupColumn lookupColumn22;
        private Furious.Data.LookupColumn lookupColumn23;
        private Furious.Data.LookupColumn lookupColumn24;
        private Furious.Data.LookupColumn lookupColumn25;
        private Furious.Data.LookupColumn lookupColumn26;
        private Furious.Data.LookupColumn lookupColumn27;
        private Furious.Data.LookupColumn lookupColumn28;
        private Furious.Data.LookupColumn lookupColumn29;
        private Furious.Data.LookupColumn lookupColumn30;
        private Furious.Data.LookupColumn lookupColumn31;
        private Furious.Data.LookupColumn lookupColumn32;
        private Furious.Data.LookupColumn lookupColumn33;
        private Furious.Data.LookupColumn lookupColumn34;
        private Furious.Data.LookupColumn lookupColumn35;
        private Furious.Data.LookupColumn lookupColumn36;
        private Furious.Data.LookupColumn lookupColumn37;
        private Furious.Data.LookupColumn lookupColumn38;
        private Furious.Data.LookupColumn lookupColumn39;
        #endregion

        public XtraForm1()
        {
            // Every column and script is created here, so the form has no data setup until this
            // returns.
            InitializeComponent();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, the call comes from finalization, so managed components are
            // left alone.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs in both paths so the base form always releases its own handles.
            base.Dispose(disposing);
        }

      

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XtraForm1));
            this.smartSourceManager1 = new SmartSourceManager();
            this.smartSource1 = new Furious.Data.SmartSource();
            this.smartColumn1 = new Furious.Data.SmartColumn();
            this.smartColumn2 = new Furious.Data.SmartColumn();
            this.smartColumn3 = new Furious.Data.SmartColumn();
            this.smartColumn4 = new Furious.Data.SmartColumn();
            this.smartColumn5 = new Furious.Data.SmartColumn();
            this.smartColumn6 = new Furious.Data.SmartColumn();
            this.smartColumn7 = new Furious.Data.SmartColumn();
            this.smartColumn8 = new Furious.Data.SmartColumn();
            this.smartColumn9 = new Furious.Data.SmartColumn();
            this.smartColumn10 = new Furious.Data.SmartColumn();
            this.smartColumn11 = new Furious.Data.SmartColumn();
            this.smartColumn12 = new Furious.Data.SmartColumn();
            this.smartColumn13 = new Furious.Data.SmartColumn();
            this.lookupColumn1 = new Furious.Data.LookupColumn();
            this.lookupColumn2 = new Furious.Data.LookupColumn();
            this.lookupColumn3 = new Furious.Data.LookupColumn();
            this.lookupColumn4 = new Furious.Data.LookupColumn();
            this.lookupColumn5 = new Furious.Data.LookupColumn();
            this.lookupColumn6 = new Furious.Data.LookupColumn();
            this.lookupColumn7 = new Furious.Data.LookupColumn();
            this.lookupColumn8 = new Furious.Data.LookupColumn();
            this.lookupColumn9 = new Furious.Data.LookupColumn();
            this.lookupColumn10 = new Furious.Data.LookupColumn();
            this.lookupColumn11 = new Furious.Data.LookupColumn();
            this.lookupColumn12 = new Furious.Data.LookupColumn();
            this.lookupColumn13 = new Furious.Data.LookupColumn();
            this.lookupColumn14 = new Furious.Data.LookupColumn();
            this.lookupColumn15 = new Furious.Data.LookupColumn();
            this.lookupColumn16 = new Furious.Data.LookupColumn();
            this.lookupColumn17 = new Furious.Data.LookupColumn();
            this.lookupColumn18 = new Furious.Data.LookupColumn();
            this.lookupColumn19 = new Furious.Data.LookupColumn();
            this.lookupColumn20 = new Furious.Data.LookupColumn();
            this.lookupColumn21 = new Furious.Data.LookupColumn();
            this.lookupColumn22 = new Furious.Data.LookupColumn();
            this.lookupColumn23 = new Furious.Data.LookupColumn();
            this.lookupColumn24 = new Furious.Data.LookupColumn();
            this.lookupColumn25 = new Furious.Data.LookupColumn();
            this.lookupColumn26 = new Furious.Data.LookupColumn();
            this.lookupColumn27 = new Furious.Data.LookupColumn();
            this.lookupColumn28 = new Furious.Data.LookupColumn();
            this.lookupColumn29 = new Furious.Data.LookupColumn();
            this.lookupColumn30 = new Furious.Data.LookupColumn();
            this.lookupColumn31 = new Furious.Data.LookupColumn();
            this.lookupColumn32 = new Furious.Data.LookupColumn();
            this.lookupColumn33 = new Furious.Data.LookupColumn();
            this.lookupColumn34 = new Furious.Data.LookupColumn();
            this.lookupColumn35 = new Furious.Data.LookupColumn();
            this.lookupColumn36 = new Furious.Data.LookupColumn();
            this.lookupColumn37 = new Furious.Data.LookupColumn();
            this.lookupColumn38 = new Furious.Data.LookupColumn();
            this.lookupColumn39 = new Furious.Data.LookupColumn();
            ((System.ComponentModel.ISupportInitialize)(this.smartSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // smartSourceManager1
            // 
            this.smartSourceManager1.ConnectionString = System.Environment.GetEnvironmentVariable("SELVIRIO_CONNECTION_STRING") ?? string.Empty;
            // 
            // smartSource1
            // 
            this.smartSource1.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn1,
            this.smartColumn2,
            this.smartColumn3,
            this.smartColumn4,
            this.smartColumn5,
            this.smartColumn6,
            this.smartColumn7,
            this.smartColumn8,
            this.smartColumn9,
            this.smartColumn10,
            this.smartColumn11,
            this.smartColumn12,
            this.smartColumn13,
            this.lookupColumn1,
            this.lookupColumn2,
            this.lookupColumn3,
            this.lookupColumn4,
            this.lookupColumn5,
            this.lookupColumn6,
            this.lookupColumn7,
            this.lookupColumn8,
            this.lookupColumn9,
            this.lookupColumn10,
            this.lookupColumn11,
            this.lookupColumn12,
            this.lookupColumn13,
            this.lookupColumn14,
            this.lookupColumn15,
            this.lookupColumn16,
            this.lookupColumn17,
            this.lookupColumn18,
            this.lookupColumn19,
            this.lookupColumn20,
            this.lookupColumn21,
            this.lookupColumn22,
            this.lookupColumn23,
            this.lookupColumn24,
            this.lookupColumn25,
            this.lookupColumn26,
            this.lookupColumn27,
            this.lookupColumn28,
            this.lookupColumn29,
            this.lookupColumn30,
            this.lookupColumn31,
            this.lookupColumn32,
            this.lookupColumn33,
            this.lookupColumn34,
            this.lookupColumn35,
            this.lookupColumn36,
            this.lookupColumn37,
            this.lookupColumn38,
            this.lookupColumn39});
            this.smartSource1.Key = "smartSource1";
            this.smartSource1.OwnerControl = null;
            this.smartSource1.ParentSource = null;
            this.smartSource1.SourceScript = new Furious.Data.SqlScript(resources.GetString("smartSource1.SourceScript"), " (t3.FTranType = 6) \r\n    AND  (t3.FCancellation = 0) \r\n", "");
            this.smartSource1.TableCaption = "[虚仓入库单]";
            this.smartSource1.TableName = "ZPStockBillEntry";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = "FRelateBillID";
            this.smartColumn1.FieldCaption = "单据内码";
            this.smartColumn1.FieldName = "FRelateBillID";
            this.smartColumn1.FullName = "t1.FInterID";
            // 
            // smartColumn2
            // 
            this.smartColumn2.FieldAlias = "FRelateBillEntryID";
            this.smartColumn2.FieldCaption = "分录内码";
            this.smartColumn2.FieldName = "FRelateBillEntryID";
            this.smartColumn2.FullName = "t1.FEntryID";
            // 
            // smartColumn3
            // 
            this.smartColumn3.FieldAlias = "FItemID";
            this.smartColumn3.FieldCaption = "物料内码";
            this.smartColumn3.FieldName = "FItemID";
            this.smartColumn3.FullName = "t1.FItemID";
            // 
            // smartColumn4
            // 
            this.smartColumn4.FieldAlias = "FBatchNo";
            this.smartColumn4.FieldCaption = "批次号";
            this.smartColumn4.FieldName = "FBatchNo";
            this.smartColumn4.FullName = "t1.FBatchNo";
            // 
            // smartColumn5
            // 
            this.smartColumn5.FieldAlias = "FQty";
            this.smartColumn5.FieldCaption = "基本单位数量";
            this.smartColumn5.FieldName = "FQty";
            this.smartColumn5.FullName = "t1.FQty";
            // 
            // smartColumn6
            // 
            this.smartColumn6.FieldAlias = "FAuxCommitQty";
            this.smartColumn6.FieldCaption = "辅助属性提交数量";
            this.smartColumn6.FieldName = "FAuxCommitQty";
            this.smartColumn6.FullName = "t1.FAuxCommitQty";
            // 
            // smartColumn7
            // 
            this.smartColumn7.FieldAlias = "FAuxQty";
            this.smartColumn7.FieldCaption = "数量";
            this.smartColumn7.FieldName = "FAuxQty";
            this.smartColumn7.FullName = "t1.FAuxQty";
            // 
            // smartColumn8
            // 
            this.smartColumn8.FieldAlias = "FDCStockID";
            this.smartColumn8.FieldCaption = "调入仓库";
            this.smartColumn8.FieldName = "FDCStockID";
            this.smartColumn8.FullName = "t1.FDCStockID";
            // 
            // smartColumn9
            // 
            this.smartColumn9.FieldAlias = "FDCSPID";
            this.smartColumn9.FieldCaption = "调入仓位";
            this.smartColumn9.FieldName = "FDCSPID";
            this.smartColumn9.FullName = "t1.FDCSPID";
            // 
            // smartColumn10
            // 
            this.smartColumn10.FieldAlias = "FAuxPropID";
            this.smartColumn10.FieldCaption = "辅助属性";
            this.smartColumn10.FieldName = "FAuxPropID";
            this.smartColumn10.FullName = "t1.FAuxPropID";
            // 
            // smartColumn11
            // 
            this.smartColumn11.FieldAlias = "FKFDate";
            this.smartColumn11.FieldCaption = "生产/采购日期";
            this.smartColumn11.FieldName = "FKFDate";
            this.smartColumn11.FullName = "t1.FKFDate";
            // 
            // smartColumn12
            // 
            this.smartColumn12.FieldAlias = "FKFPeriod";
            this.smartColumn12.FieldCaption = "保质期";
            this.smartColumn12.FieldName = "FKFPeriod";
            this.smartColumn12.FullName = "t1.FKFPeriod";
            // 
            // smartColumn13
            // 
            this.smartColumn13.FieldAlias = "FNote";
            this.smartColumn13.FieldCaption = "备注";
            this.smartColumn13.FieldName = "FNote";
            this.smartColumn13.FullName = "t1.FNote";
            // 
            // lookupColumn1
            // 
            this.lookupColumn1.FieldAlias = "FStockNumber";
            this.lookupColumn1.FieldCaption = "库房代码";
            this.lookupColumn1.FieldName = "FStockNumber";
            this.lookupColumn1.FullName = "t12.FNumber";
            this.lookupColumn1.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FNumber", "仓库代码"),
            new Furious.Data.ColumnDisplayProperties("FName", "仓库名称")});
            this.lookupColumn1.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FDCStockID", "FItemID"),
            new Furious.Data.LookupMappingProperties("FStockNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FStockName", "FName")});
            this.lookupColumn1.LookupProperties.Script = new Furious.Data.SqlScript("SELECT t12.FItemID,\r\n    t12.FName,\r\n    t12.FNumber,\r\n    t12.FHelperCode,\r\n    t12.FShortNumber,\r\n    t12.FDeleted,\r\n    t12.FIsStockMgr,\r\n    t12.FStockGroupID\r\nFROM t_Stock t12", "", "");
            this.lookupColumn1.LookupProperties.SearchFields.Add("FNumber");
            this.lookupColumn1.LookupProperties.SearchFields.Add("FName");
            // 
            // lookupColumn2
            // 
            this.lookupColumn2.FieldAlias = "FStockName";
            this.lookupColumn2.FieldCaption = "库房名称";
            this.lookupColumn2.FieldName = "FStockName";
            this.lookupColumn2.FullName = "t12.FName";
            this.lookupColumn2.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FNumber", "仓库代码"),
            new Furious.Data.ColumnDisplayProperties("FName", "仓库名称")});
            this.lookupColumn2.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FDCStockID", "FItemID"),
            new Furious.Data.LookupMappingProperties("FStockNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FStockName", "FName")});
            this.lookupColumn2.LookupProperties.Script = new Furious.Data.SqlScript("SELECT t12.FItemID,\r\n    t12.FName,\r\n    t12.FNumber,\r\n    t12.FHelperCode,\r\n    t12.FShortNumber,\r\n    t12.FDeleted,\r\n    t12.FIsStockMgr,\r\n    t12.FStockGroupID\r\nFROM t_Stock t12", "", "");
            this.lookupColumn2.LookupProperties.SearchFields.Add("FNumber");
            this.lookupColumn2.LookupProperties.SearchFields.Add("FName");
            // 
            // lookupColumn3
            // 
            this.lookupColumn3.FieldAlias = "FSPNumber";
            this.lookupColumn3.FieldCaption = "仓位代码";
            this.lookupColumn3.FieldName = "FSPNumber";
            this.lookupColumn3.FullName = "t13.FNumber";
            this.lookupColumn3.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FNumber", "仓位代码"),
            new Furious.Data.ColumnDisplayProperties("FName", "仓位名称")});
            this.lookupColumn3.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FDCSPID", "FSPID"),
            new Furious.Data.LookupMappingProperties("FSPNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSPName", "FName")});
            this.lookupColumn3.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn3.LookupProperties.Script"), "", "");
            this.lookupColumn3.LookupProperties.SearchFields.Add("FNumber");
            this.lookupColumn3.LookupProperties.SearchFields.Add("FName");
            // 
            // lookupColumn4
            // 
            this.lookupColumn4.FieldAlias = "FSPName";
            this.lookupColumn4.FieldCaption = "仓位名称";
            this.lookupColumn4.FieldName = "FSPName";
            this.lookupColumn4.FullName = "t13.FName";
            this.lookupColumn4.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FNumber", "仓位代码"),
            new Furious.Data.ColumnDisplayProperties("FName", "仓位名称")});
            this.lookupColumn4.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FDCSPID", "FSPID"),
            new Furious.Data.LookupMappingProperties("FSPNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSPName", "FName")});
            this.lookupColumn4.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn4.LookupProperties.Script"), "", "");
            this.lookupColumn4.LookupProperties.SearchFields.Add("FNumber");
            this.lookupColumn4.LookupProperties.SearchFields.Add("FName");
            // 
            // lookupColumn5
            // 
            this.lookupColumn5.FieldAlias = "FAuxPropNumber";
            this.lookupColumn5.FieldCaption = "辅助属性编码";
            this.lookupColumn5.FieldName = "FAuxPropNumber";
            this.lookupColumn5.FullName = "t2.FNumber";
            this.lookupColumn5.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FNumber", "辅助属性代码"),
            new Furious.Data.ColumnDisplayProperties("FName", "辅助属性名称")});
            this.lookupColumn5.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FAuxPropID", "FItemID"),
            new Furious.Data.LookupMappingProperties("FAuxPropNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FAuxPropName", "FName")});
            this.lookupColumn5.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn5.LookupProperties.Script"), "", "");
            this.lookupColumn5.LookupProperties.SearchFields.Add("FNumber");
            this.lookupColumn5.LookupProperties.SearchFields.Add("FName");
            // 
            // lookupColumn6
            // 
            this.lookupColumn6.FieldAlias = "FAuxPropName";
            this.lookupColumn6.FieldCaption = "辅助属性名称";
            this.lookupColumn6.FieldName = "FAuxPropName";
            this.lookupColumn6.FullName = "t2.FName";
            this.lookupColumn6.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FNumber", "辅助属性代码"),
            new Furious.Data.ColumnDisplayProperties("FName", "辅助属性名称")});
            this.lookupColumn6.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FAuxPropID", "FItemID"),
            new Furious.Data.LookupMappingProperties("FAuxPropNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FAuxPropName", "FName")});
            this.lookupColumn6.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn6.LookupProperties.Script"), "", "");
            this.lookupColumn6.LookupProperties.SearchFields.Add("FNumber");
            this.lookupColumn6.LookupProperties.SearchFields.Add("FName");
            // 
            // lookupColumn7
            // 
            this.lookupColumn7.FieldAlias = "FNumber";
            this.lookupColumn7.FieldCaption = "物料编码";
            this.lookupColumn7.FieldName = "FNumber";
            this.lookupColumn7.FullName = "t10.FNumber";
            this.lookupColumn7.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FNumber", "物料编码"),
            new Furious.Data.ColumnDisplayProperties("FHelpCode", "物料助记码"),
            new Furious.Data.ColumnDisplayProperties("FName", "物料名称"),
            new Furious.Data.ColumnDisplayProperties("FShortNumber", "物料短代码"),
            new Furious.Data.ColumnDisplayProperties("FModel", "规格型号"),
            new Furious.Data.ColumnDisplayProperties("FBatchManager", "是否启用批次管理"),
            new Furious.Data.ColumnDisplayProperties("FISKFPeriod", "是否启用保质期管理"),
            new Furious.Data.ColumnDisplayProperties("FAuxClassID", "辅助属性类别")});
            this.lookupColumn7.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FItemID", "FItemID"),
            new Furious.Data.LookupMappingProperties("FNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FHelpCode", "FHelpCode"),
            new Furious.Data.LookupMappingProperties("FName", "FName"),
            new Furious.Data.LookupMappingProperties("FShortNumber", "FShortNumber"),
            new Furious.Data.LookupMappingProperties("FModel", "FModel"),
            new Furious.Data.LookupMappingProperties("FBatchManager", "FBatchManager"),
            new Furious.Data.LookupMappingProperties("FISKFPeriod", "FISKFPeriod"),
            new Furious.Data.LookupMappingProperties("FAuxClassID", "FAuxClassID"),
            new Furious.Data.LookupMappingProperties("FUnitID", "FUnitID"),
            new Furious.Data.LookupMappingProperties("FUnitName", "FUnitName"),
            new Furious.Data.LookupMappingProperties("FUnitNumber", "FUnitNumber")});
            this.lookupColumn7.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn7.LookupProperties.Script"), "", "");
            this.lookupColumn7.LookupProperties.SearchFields.Add("FNumber");
            this.lookupColumn7.LookupProperties.SearchFields.Add("FHelpCode");
            this.lookupColumn7.LookupProperties.SearchFields.Add("FName");
            this.lookupColumn7.LookupProperties.SearchFields.Add("FShortNumber");
            this.lookupColumn7.LookupProperties.SearchFields.Add("FModel");
            this.lookupColumn7.LookupProperties.SearchFields.Add("FBatchManager");
            this.lookupColumn7.LookupProperties.SearchFields.Add("FISKFPeriod");
            this.lookupColumn7.LookupProperties.SearchFields.Add("FAuxClassID");
            // 
            // lookupColumn8
            // 
            this.lookupColumn8.FieldAlias = "FHelpCode";
            this.lookupColumn8.FieldCaption = "物料助记码";
            this.lookupColumn8.FieldName = "FHelpCode";
            this.lookupColumn8.FullName = "t10.FHelpCode";
            this.lookupColumn8.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FNumber", "物料编码"),
            new Furious.Data.ColumnDisplayProperties("FHelpCode", "物料助记码"),
            new Furious.Data.ColumnDisplayProperties("FName", "物料名称"),
            new Furious.Data.ColumnDisplayProperties("FShortNumber", "物料短代码"),
            new Furious.Data.ColumnDisplayProperties("FModel", "规格型号"),
            new Furious.Data.ColumnDisplayProperties("FBatchManager", "是否启用批次管理"),
            new Furious.Data.ColumnDisplayProperties("FISKFPeriod", "是否启用保质期管理"),
            new Furious.Data.ColumnDisplayProperties("FAuxClassID", "辅助属性类别")});
            this.lookupColumn8.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FItemID", "FItemID"),
            new Furious.Data.LookupMappingProperties("FNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FHelpCode", "FHelpCode"),
            new Furious.Data.LookupMappingProperties("FName", "FName"),
            new Furious.Data.LookupMappingProperties("FShortNumber", "FShortNumber"),
            new Furious.Data.LookupMappingProperties("FModel", "FModel"),
            new Furious.Data.LookupMappingProperties("FBatchManager", "FBatchManager"),
            new Furious.Data.LookupMappingProperties("FISKFPeriod", "FISKFPeriod"),
            new Furious.Data.LookupMappingProperties("FAuxClassID", "FAuxClassID"),
            new Furious.Data.LookupMappingProperties("FUnitID", "FUnitID"),
            new Furious.Data.LookupMappingProperties("FUnitName", "FUnitName"),
            new Furious.Data.LookupMappingProperties("FUnitNumber", "FUnitNumber")});
            this.lookupColumn8.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn8.LookupProperties.Script"), "", "");
            this.lookupColumn8.LookupProperties.SearchFields.Add("FNumber");
            this.lookupColumn8.LookupProperties.SearchFields.Add("FHelpCode");
            this.lookupColumn8.LookupProperties.SearchFields.Add("FName");
            this.lookupColumn8.LookupProperties.SearchFields.Add("FShortNumber");
            this.lookupColumn8.LookupProperties.SearchFields.Add("FModel");
            this.lookupColumn8.LookupProperties.SearchFields.Add("FBatchManager");
            this.lookupColumn8.LookupProperties.SearchFields.Add("FISKFPeriod");
            this.lookupColumn8.LookupProperties.SearchFields.Add("FAuxClassID");
            // 
            // lookupColumn9
            // 
            this.lookupColumn9.FieldAlias = "FName";
            this.lookupColumn9.FieldCaption = "物料名称";
            this.lookupColumn9.FieldName = "FName";
            this.lookupColumn9.FullName = "t10.FName";
            this.lookupColumn9.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FNumber", "物料编码"),
            new Furious.Data.ColumnDisplayProperties("FHelpCode", "物料助记码"),
            new Furious.Data.ColumnDisplayProperties("FName", "物料名称"),
            new Furious.Data.ColumnDisplayProperties("FShortNumber", "物料短代码"),
            new Furious.Data.ColumnDisplayProperties("FModel", "规格型号"),
            new Furious.Data.ColumnDisplayProperties("FBatchManager", "是否启用批次管理"),
            new Furious.Data.ColumnDisplayProperties("FISKFPeriod", "是否启用保质期管理"),
            new Furious.Data.ColumnDisplayProperties("FAuxClassID", "辅助属性类别")});
            this.lookupColumn9.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FItemID", "FItemID"),
            new Furious.Data.LookupMappingProperties("FNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FHelpCode", "FHelpCode"),
            new Furious.Data.LookupMappingProperties("FName", "FName"),
            new Furious.Data.LookupMappingProperties("FShortNumber", "FShortNumber"),
            new Furious.Data.LookupMappingProperties("FModel", "FModel"),
            new Furious.Data.LookupMappingProperties("FBatchManager", "FBatchManager"),
            new Furious.Data.LookupMappingProperties("FISKFPeriod", "FISKFPeriod"),
            new Furious.Data.LookupMappingProperties("FAuxClassID", "FAuxClassID"),
            new Furious.Data.LookupMappingProperties("FUnitID", "FUnitID"),
            new Furious.Data.LookupMappingProperties("FUnitName", "FUnitName"),
            new Furious.Data.LookupMappingProperties("FUnitNumber", "FUnitNumber")});
            this.lookupColumn9.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn9.LookupProperties.Script"), "", "");
            this.lookupColumn9.LookupProperties.SearchFields.Add("FNumber");
            this.lookupColumn9.LookupProperties.SearchFields.Add("FHelpCode");
            this.lookupColumn9.LookupProperties.SearchFields.Add("FName");
            this.lookupColumn9.LookupProperties.SearchFields.Add("FShortNumber");
            this.lookupColumn9.LookupProperties.SearchFields.Add("FModel");
            this.lookupColumn9.LookupProperties.SearchFields.Add("FBatchManager");
            this.lookupColumn9.LookupProperties.SearchFields.Add("FISKFPeriod");
            this.lookupColumn9.LookupProperties.SearchFields.Add("FAuxClassID");
            // 
            // lookupColumn10
            // 
            this.lookupColumn10.FieldAlias = "FShortNumber";
            this.lookupColumn10.FieldCaption = "物料短代码";
            this.lookupColumn10.FieldName = "FShortNumber";
            this.lookupColumn10.FullName = "t10.FShortNumber";
            this.lookupColumn10.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FNumber", "物料编码"),
            new Furious.Data.ColumnDisplayProperties("FHelpCode", "物料助记码"),
            new Furious.Data.ColumnDisplayProperties("FName", "物料名称"),
            new Furious.Data.ColumnDisplayProperties("FShortNumber", "物料短代码"),
            new Furious.Data.ColumnDisplayProperties("FModel", "规格型号"),
            new Furious.Data.ColumnDisplayProperties("FBatchManager", "是否启用批次管理"),
            new Furious.Data.ColumnDisplayProperties("FISKFPeriod", "是否启用保质期管理"),
            new Furious.Data.ColumnDisplayProperties("FAuxClassID", "辅助属性类别")});
            this.lookupColumn10.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FItemID", "FItemID"),
            new Furious.Data.LookupMappingProperties("FNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FHelpCode", "FHelpCode"),
            new Furious.Data.LookupMappingProperties("FName", "FName"),
            new Furious.Data.LookupMappingProperties("FShortNumber", "FShortNumber"),
            new Furious.Data.LookupMappingProperties("FModel", "FModel"),
            new Furious.Data.LookupMappingProperties("FBatchManager", "FBatchManager"),
            new Furious.Data.LookupMappingProperties("FISKFPeriod", "FISKFPeriod"),
            new Furious.Data.LookupMappingProperties("FAuxClassID", "FAuxClassID"),
            new Furious.Data.LookupMappingProperties("FUnitID", "FUnitID"),
            new Furious.Data.LookupMappingProperties("FUnitName", "FUnitName"),
            new Furious.Data.LookupMappingProperties("FUnitNumber", "FUnitNumber")});
            this.lookupColumn10.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn10.LookupProperties.Script"), "", "");
            this.lookupColumn10.LookupProperties.SearchFields.Add("FNumber");
            this.lookupColumn10.LookupProperties.SearchFields.Add("FHelpCode");
            this.lookupColumn10.LookupProperties.SearchFields.Add("FName");
            this.lookupColumn10.LookupProperties.SearchFields.Add("FShortNumber");
            this.lookupColumn10.LookupProperties.SearchFields.Add("FModel");
            this.lookupColumn10.LookupProperties.SearchFields.Add("FBatchManager");
            this.lookupColumn10.LookupProperties.SearchFields.Add("FISKFPeriod");
            this.lookupColumn10.LookupProperties.SearchFields.Add("FAuxClassID");
            // 
            // lookupColumn11
            // 
            this.lookupColumn11.FieldAlias = "FModel";
            this.lookupColumn11.FieldCaption = "规格型号";
            this.lookupColumn11.FieldName = "FModel";
            this.lookupColumn11.FullName = "t10.FModel";
            this.lookupColumn11.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FNumber", "物料编码"),
            new Furious.Data.ColumnDisplayProperties("FHelpCode", "物料助记码"),
            new Furious.Data.ColumnDisplayProperties("FName", "物料名称"),
            new Furious.Data.ColumnDisplayProperties("FShortNumber", "物料短代码"),
            new Furious.Data.ColumnDisplayProperties("FModel", "规格型号"),
            new Furious.Data.ColumnDisplayProperties("FBatchManager", "是否启用批次管理"),
            new Furious.Data.ColumnDisplayProperties("FISKFPeriod", "是否启用保质期管理"),
            new Furious.Data.ColumnDisplayProperties("FAuxClassID", "辅助属性类别")});
            this.lookupColumn11.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FItemID", "FItemID"),
            new Furious.Data.LookupMappingProperties("FNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FHelpCode", "FHelpCode"),
            new Furious.Data.LookupMappingProperties("FName", "FName"),
            new Furious.Data.LookupMappingProperties("FShortNumber", "FShortNumber"),
            new Furious.Data.LookupMappingProperties("FModel", "FModel"),
            new Furious.Data.LookupMappingProperties("FBatchManager", "FBatchManager"),
            new Furious.Data.LookupMappingProperties("FISKFPeriod", "FISKFPeriod"),
            new Furious.Data.LookupMappingProperties("FAuxClassID", "FAuxClassID"),
            new Furious.Data.LookupMappingProperties("FUnitID", "FUnitID"),
            new Furious.Data.LookupMappingProperties("FUnitName", "FUnitName"),
            new Furious.Data.LookupMappingProperties("FUnitNumber", "FUnitNumber")});
            this.lookupColumn11.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn11.LookupProperties.Script"), "", "");
            this.lookupColumn11.LookupProperties.SearchFields.Add("FNumber");
            this.lookupColumn11.LookupProperties.SearchFields.Add("FHelpCode");
            this.lookupColumn11.LookupProperties.SearchFields.Add("FName");
            this.lookupColumn11.LookupProperties.SearchFields.Add("FShortNumber");
            this.lookupColumn11.LookupProperties.SearchFields.Add("FModel");
            this.lookupColumn11.LookupProperties.SearchFields.Add("FBatchManager");
            this.lookupColumn11.LookupProperties.SearchFields.Add("FISKFPeriod");
            this.lookupColumn11.LookupProperties.SearchFields.Add("FAuxClassID");
            // 
            // lookupColumn12
            // 
            this.lookupColumn12.FieldAlias = "FBatchManager";
            this.lookupColumn12.FieldCaption = "是否启用批次管理";
            this.lookupColumn12.FieldName = "FBatchManager";
            this.lookupColumn12.FullName = "t10.FBatchManager";
            this.lookupColumn12.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FNumber", "物料编码"),
            new Furious.Data.ColumnDisplayProperties("FHelpCode", "物料助记码"),
            new Furious.Data.ColumnDisplayProperties("FName", "物料名称"),
            new Furious.Data.ColumnDisplayProperties("FShortNumber", "物料短代码"),
            new Furious.Data.ColumnDisplayProperties("FModel", "规格型号"),
            new Furious.Data.ColumnDisplayProperties("FBatchManager", "是否启用批次管理"),
            new Furious.Data.ColumnDisplayProperties("FISKFPeriod", "是否启用保质期管理"),
            new Furious.Data.ColumnDisplayProperties("FAuxClassID", "辅助属性类别")});
            this.lookupColumn12.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FItemID", "FItemID"),
            new Furious.Data.LookupMappingProperties("FNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FHelpCode", "FHelpCode"),
            new Furious.Data.LookupMappingProperties("FName", "FName"),
            new Furious.Data.LookupMappingProperties("FShortNumber", "FShortNumber"),
            new Furious.Data.LookupMappingProperties("FModel", "FModel"),
            new Furious.Data.LookupMappingProperties("FBatchManager", "FBatchManager"),
            new Furious.Data.LookupMappingProperties("FISKFPeriod", "FISKFPeriod"),
            new Furious.Data.LookupMappingProperties("FAuxClassID", "FAuxClassID"),
            new Furious.Data.LookupMappingProperties("FUnitID", "FUnitID"),
            new Furious.Data.LookupMappingProperties("FUnitName", "FUnitName"),
            new Furious.Data.LookupMappingProperties("FUnitNumber", "FUnitNumber")});
            this.lookupColumn12.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn12.LookupProperties.Script"), "", "");
            this.lookupColumn12.LookupProperties.SearchFields.Add("FNumber");
            this.lookupColumn12.LookupProperties.SearchFields.Add("FHelpCode");
            this.lookupColumn12.LookupProperties.SearchFields.Add("FName");
            this.lookupColumn12.LookupProperties.SearchFields.Add("FShortNumber");
            this.lookupColumn12.LookupProperties.SearchFields.Add("FModel");
            this.lookupColumn12.LookupProperties.SearchFields.Add("FBatchManager");
            this.lookupColumn12.LookupProperties.SearchFields.Add("FISKFPeriod");
            this.lookupColumn12.LookupProperties.SearchFields.Add("FAuxClassID");
            // 
            // lookupColumn13
            // 
            this.lookupColumn13.FieldAlias = "FISKFPeriod";
            this.lookupColumn13.FieldCaption = "是否启用保质期管理";
            this.lookupColumn13.FieldName = "FISKFPeriod";
            this.lookupColumn13.FullName = "t10.FISKFPeriod";
            this.lookupColumn13.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FNumber", "物料编码"),
            new Furious.Data.ColumnDisplayProperties("FHelpCode", "物料助记码"),
            new Furious.Data.ColumnDisplayProperties("FName", "物料名称"),
            new Furious.Data.ColumnDisplayProperties("FShortNumber", "物料短代码"),
            new Furious.Data.ColumnDisplayProperties("FModel", "规格型号"),
            new Furious.Data.ColumnDisplayProperties("FBatchManager", "是否启用批次管理"),
            new Furious.Data.ColumnDisplayProperties("FISKFPeriod", "是否启用保质期管理"),
            new Furious.Data.ColumnDisplayProperties("FAuxClassID", "辅助属性类别")});
            this.lookupColumn13.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FItemID", "FItemID"),
            new Furious.Data.LookupMappingProperties("FNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FHelpCode", "FHelpCode"),
            new Furious.Data.LookupMappingProperties("FName", "FName"),
            new Furious.Data.LookupMappingProperties("FShortNumber", "FShortNumber"),
            new Furious.Data.LookupMappingProperties("FModel", "FModel"),
            new Furious.Data.LookupMappingProperties("FBatchManager", "FBatchManager"),
            new Furious.Data.LookupMappingProperties("FISKFPeriod", "FISKFPeriod"),
            new Furious.Data.LookupMappingProperties("FAuxClassID", "FAuxClassID"),
            new Furious.Data.LookupMappingProperties("FUnitID", "FUnitID"),
            new Furious.Data.LookupMappingProperties("FUnitName", "FUnitName"),
            new Furious.Data.LookupMappingProperties("FUnitNumber", "FUnitNumber")});
            this.lookupColumn13.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn13.LookupProperties.Script"), "", "");
            this.lookupColumn13.LookupProperties.SearchFields.Add("FNumber");
            this.lookupColumn13.LookupProperties.SearchFields.Add("FHelpCode");
            this.lookupColumn13.LookupProperties.SearchFields.Add("FName");
            this.lookupColumn13.LookupProperties.SearchFields.Add("FShortNumber");
            this.lookupColumn13.LookupProperties.SearchFields.Add("FModel");
            this.lookupColumn13.LookupProperties.SearchFields.Add("FBatchManager");
            this.lookupColumn13.LookupProperties.SearchFields.Add("FISKFPeriod");
            this.lookupColumn13.LookupProperties.SearchFields.Add("FAuxClassID");
            // 
            // lookupColumn14
            // 
            this.lookupColumn14.FieldAlias = "FAuxClassID";
            this.lookupColumn14.FieldCaption = "辅助属性类别";
            this.lookupColumn14.FieldName = "FAuxClassID";
            this.lookupColumn14.FullName = "t10.FAuxClassID";
            this.lookupColumn14.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FNumber", "物料编码"),
            new Furious.Data.ColumnDisplayProperties("FHelpCode", "物料助记码"),
            new Furious.Data.ColumnDisplayProperties("FName", "物料名称"),
            new Furious.Data.ColumnDisplayProperties("FShortNumber", "物料短代码"),
            new Furious.Data.ColumnDisplayProperties("FModel", "规格型号"),
            new Furious.Data.ColumnDisplayProperties("FBatchManager", "是否启用批次管理"),
            new Furious.Data.ColumnDisplayProperties("FISKFPeriod", "是否启用保质期管理"),
            new Furious.Data.ColumnDisplayProperties("FAuxClassID", "辅助属性类别")});
            this.lookupColumn14.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FItemID", "FItemID"),
            new Furious.Data.LookupMappingProperties("FNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FHelpCode", "FHelpCode"),
            new Furious.Data.LookupMappingProperties("FName", "FName"),
            new Furious.Data.LookupMappingProperties("FShortNumber", "FShortNumber"),
            new Furious.Data.LookupMappingProperties("FModel", "FModel"),
            new Furious.Data.LookupMappingProperties("FBatchManager", "FBatchManager"),
            new Furious.Data.LookupMappingProperties("FISKFPeriod", "FISKFPeriod"),
            new Furious.Data.LookupMappingProperties("FAuxClassID", "FAuxClassID"),
            new Furious.Data.LookupMappingProperties("FUnitID", "FUnitID"),
            new Furious.Data.LookupMappingProperties("FUnitName", "FUnitName"),
            new Furious.Data.LookupMappingProperties("FUnitNumber", "FUnitNumber")});
            this.lookupColumn14.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn14.LookupProperties.Script"), "", "");
            this.lookupColumn14.LookupProperties.SearchFields.Add("FNumber");
            this.lookupColumn14.LookupProperties.SearchFields.Add("FHelpCode");
            this.lookupColumn14.LookupProperties.SearchFields.Add("FName");
            this.lookupColumn14.LookupProperties.SearchFields.Add("FShortNumber");
            this.lookupColumn14.LookupProperties.SearchFields.Add("FModel");
            this.lookupColumn14.LookupProperties.SearchFields.Add("FBatchManager");
            this.lookupColumn14.LookupProperties.SearchFields.Add("FISKFPeriod");
            this.lookupColumn14.LookupProperties.SearchFields.Add("FAuxClassID");
            // 
            // lookupColumn15
            // 
            this.lookupColumn15.FieldAlias = "FUnitID";
            this.lookupColumn15.FieldCaption = "计量单位内码";
            this.lookupColumn15.FieldName = "FUnitID";
            this.lookupColumn15.FullName = "t10.FUnitID";
            this.lookupColumn15.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FNumber", "物料编码"),
            new Furious.Data.ColumnDisplayProperties("FHelpCode", "物料助记码"),
            new Furious.Data.ColumnDisplayProperties("FName", "物料名称"),
            new Furious.Data.ColumnDisplayProperties("FShortNumber", "物料短代码"),
            new Furious.Data.ColumnDisplayProperties("FModel", "规格型号"),
            new Furious.Data.ColumnDisplayProperties("FBatchManager", "是否启用批次管理"),
            new Furious.Data.ColumnDisplayProperties("FISKFPeriod", "是否启用保质期管理"),
            new Furious.Data.ColumnDisplayProperties("FAuxClassID", "辅助属性类别")});
            this.lookupColumn15.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FItemID", "FItemID"),
            new Furious.Data.LookupMappingProperties("FNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FHelpCode", "FHelpCode"),
            new Furious.Data.LookupMappingProperties("FName", "FName"),
            new Furious.Data.LookupMappingProperties("FShortNumber", "FShortNumber"),
            new Furious.Data.LookupMappingProperties("FModel", "FModel"),
            new Furious.Data.LookupMappingProperties("FBatchManager", "FBatchManager"),
            new Furious.Data.LookupMappingProperties("FISKFPeriod", "FISKFPeriod"),
            new Furious.Data.LookupMappingProperties("FAuxClassID", "FAuxClassID"),
            new Furious.Data.LookupMappingProperties("FUnitID", "FUnitID"),
            new Furious.Data.LookupMappingProperties("FUnitName", "FUnitName"),
            new Furious.Data.LookupMappingProperties("FUnitNumber", "FUnitNumber")});
            this.lookupColumn15.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn15.LookupProperties.Script"), "", "");
            this.lookupColumn15.LookupProperties.SearchFields.Add("FNumber");
            this.lookupColumn15.LookupProperties.SearchFields.Add("FHelpCode");
            this.lookupColumn15.LookupProperties.SearchFields.Add("FName");
            this.lookupColumn15.LookupProperties.SearchFields.Add("FShortNumber");
            this.lookupColumn15.LookupProperties.SearchFields.Add("FModel");
            this.lookupColumn15.LookupProperties.SearchFields.Add("FBatchManager");
            this.lookupColumn15.LookupProperties.SearchFields.Add("FISKFPeriod");
            this.lookupColumn15.LookupProperties.SearchFields.Add("FAuxClassID");
            // 
            // lookupColumn16
            // 
            this.lookupColumn16.FieldAlias = "FUnitName";
            this.lookupColumn16.FieldCaption = "计量单位名称";
            this.lookupColumn16.FieldName = "FUnitName";
            this.lookupColumn16.FullName = "t11.FName";
            this.lookupColumn16.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FNumber", "物料编码"),
            new Furious.Data.ColumnDisplayProperties("FHelpCode", "物料助记码"),
            new Furious.Data.ColumnDisplayProperties("FName", "物料名称"),
            new Furious.Data.ColumnDisplayProperties("FShortNumber", "物料短代码"),
            new Furious.Data.ColumnDisplayProperties("FModel", "规格型号"),
            new Furious.Data.ColumnDisplayProperties("FBatchManager", "是否启用批次管理"),
            new Furious.Data.ColumnDisplayProperties("FISKFPeriod", "是否启用保质期管理"),
            new Furious.Data.ColumnDisplayProperties("FAuxClassID", "辅助属性类别")});
            this.lookupColumn16.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FItemID", "FItemID"),
            new Furious.Data.LookupMappingProperties("FNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FHelpCode", "FHelpCode"),
            new Furious.Data.LookupMappingProperties("FName", "FName"),
            new Furious.Data.LookupMappingProperties("FShortNumber", "FShortNumber"),
            new Furious.Data.LookupMappingProperties("FModel", "FModel"),
            new Furious.Data.LookupMappingProperties("FBatchManager", "FBatchManager"),
            new Furious.Data.LookupMappingProperties("FISKFPeriod", "FISKFPeriod"),
            new Furious.Data.LookupMappingProperties("FAuxClassID", "FAuxClassID"),
            new Furious.Data.LookupMappingProperties("FUnitID", "FUnitID"),
            new Furious.Data.LookupMappingProperties("FUnitName", "FUnitName"),
            new Furious.Data.LookupMappingProperties("FUnitNumber", "FUnitNumber")});
            this.lookupColumn16.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn16.LookupProperties.Script"), "", "");
            this.lookupColumn16.LookupProperties.SearchFields.Add("FNumber");
            this.lookupColumn16.LookupProperties.SearchFields.Add("FHelpCode");
            this.lookupColumn16.LookupProperties.SearchFields.Add("FName");
            this.lookupColumn16.LookupProperties.SearchFields.Add("FShortNumber");
            this.lookupColumn16.LookupProperties.SearchFields.Add("FModel");
            this.lookupColumn16.LookupProperties.SearchFields.Add("FBatchManager");
            this.lookupColumn16.LookupProperties.SearchFields.Add("FISKFPeriod");
            this.lookupColumn16.LookupProperties.SearchFields.Add("FAuxClassID");
            // 
            // lookupColumn17
            // 
            this.lookupColumn17.FieldAlias = "FUnitNumber";
            this.lookupColumn17.FieldCaption = "计量单位代码";
            this.lookupColumn17.FieldName = "FUnitNumber";
            this.lookupColumn17.FullName = "t11.FNumber";
            this.lookupColumn17.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FNumber", "物料编码"),
            new Furious.Data.ColumnDisplayProperties("FHelpCode", "物料助记码"),
            new Furious.Data.ColumnDisplayProperties("FName", "物料名称"),
            new Furious.Data.ColumnDisplayProperties("FShortNumber", "物料短代码"),
            new Furious.Data.ColumnDisplayProperties("FModel", "规格型号"),
            new Furious.Data.ColumnDisplayProperties("FBatchManager", "是否启用批次管理"),
            new Furious.Data.ColumnDisplayProperties("FISKFPeriod", "是否启用保质期管理"),
            new Furious.Data.ColumnDisplayProperties("FAuxClassID", "辅助属性类别")});
            this.lookupColumn17.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FItemID", "FItemID"),
            new Furious.Data.LookupMappingProperties("FNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FHelpCode", "FHelpCode"),
            new Furious.Data.LookupMappingProperties("FName", "FName"),
            new Furious.Data.LookupMappingProperties("FShortNumber", "FShortNumber"),
            new Furious.Data.LookupMappingProperties("FModel", "FModel"),
            new Furious.Data.LookupMappingProperties("FBatchManager", "FBatchManager"),
            new Furious.Data.LookupMappingProperties("FISKFPeriod", "FISKFPeriod"),
            new Furious.Data.LookupMappingProperties("FAuxClassID", "FAuxClassID"),
            new Furious.Data.LookupMappingProperties("FUnitID", "FUnitID"),
            new Furious.Data.LookupMappingProperties("FUnitName", "FUnitName"),
            new Furious.Data.LookupMappingProperties("FUnitNumber", "FUnitNumber")});
            this.lookupColumn17.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn17.LookupProperties.Script"), "", "");
            this.lookupColumn17.LookupProperties.SearchFields.Add("FNumber");
            this.lookupColumn17.LookupProperties.SearchFields.Add("FHelpCode");
            this.lookupColumn17.LookupProperties.SearchFields.Add("FName");
            this.lookupColumn17.LookupProperties.SearchFields.Add("FShortNumber");
            this.lookupColumn17.LookupProperties.SearchFields.Add("FModel");
            this.lookupColumn17.LookupProperties.SearchFields.Add("FBatchManager");
            this.lookupColumn17.LookupProperties.SearchFields.Add("FISKFPeriod");
            this.lookupColumn17.LookupProperties.SearchFields.Add("FAuxClassID");
            // 
            // lookupColumn18
            // 
            this.lookupColumn18.FieldAlias = "FInterID";
            this.lookupColumn18.FieldCaption = "单据内码";
            this.lookupColumn18.FieldName = "FInterID";
            this.lookupColumn18.FullName = "t3.FInterID";
            this.lookupColumn18.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn18.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn18.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn18.LookupProperties.Script"), "", "");
            this.lookupColumn18.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn18.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn18.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn18.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn18.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // lookupColumn19
            // 
            this.lookupColumn19.FieldAlias = "FBillNo";
            this.lookupColumn19.FieldCaption = "单据编号";
            this.lookupColumn19.FieldName = "FBillNo";
            this.lookupColumn19.FullName = "t3.FBillNo";
            this.lookupColumn19.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn19.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn19.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn19.LookupProperties.Script"), "", "");
            this.lookupColumn19.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn19.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn19.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn19.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn19.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // lookupColumn20
            // 
            this.lookupColumn20.FieldAlias = "FCheckerID";
            this.lookupColumn20.FieldCaption = "审核人内码";
            this.lookupColumn20.FieldName = "FCheckerID";
            this.lookupColumn20.FullName = "t3.FCheckerID";
            this.lookupColumn20.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn20.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn20.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn20.LookupProperties.Script"), "", "");
            this.lookupColumn20.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn20.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn20.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn20.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn20.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // lookupColumn21
            // 
            this.lookupColumn21.FieldAlias = "FBillerID";
            this.lookupColumn21.FieldCaption = "制单人内码";
            this.lookupColumn21.FieldName = "FBillerID";
            this.lookupColumn21.FullName = "t3.FBillerID";
            this.lookupColumn21.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn21.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn21.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn21.LookupProperties.Script"), "", "");
            this.lookupColumn21.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn21.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn21.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn21.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn21.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // lookupColumn22
            // 
            this.lookupColumn22.FieldAlias = "FCheckDate";
            this.lookupColumn22.FieldCaption = "审核日期";
            this.lookupColumn22.FieldName = "FCheckDate";
            this.lookupColumn22.FullName = "t3.FCheckDate";
            this.lookupColumn22.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn22.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn22.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn22.LookupProperties.Script"), "", "");
            this.lookupColumn22.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn22.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn22.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn22.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn22.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // lookupColumn23
            // 
            this.lookupColumn23.FieldAlias = "FFManagerID";
            this.lookupColumn23.FieldCaption = "验收员内码";
            this.lookupColumn23.FieldName = "FFManagerID";
            this.lookupColumn23.FullName = "t3.FFManagerID";
            this.lookupColumn23.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn23.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn23.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn23.LookupProperties.Script"), "", "");
            this.lookupColumn23.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn23.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn23.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn23.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn23.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // lookupColumn24
            // 
            this.lookupColumn24.FieldAlias = "FRelateBillType";
            this.lookupColumn24.FieldCaption = "事务类型";
            this.lookupColumn24.FieldName = "FRelateBillType";
            this.lookupColumn24.FullName = "t3.FTranType";
            this.lookupColumn24.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn24.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn24.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn24.LookupProperties.Script"), "", "");
            this.lookupColumn24.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn24.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn24.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn24.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn24.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // lookupColumn25
            // 
            this.lookupColumn25.FieldAlias = "FDeptName";
            this.lookupColumn25.FieldCaption = "部门名称";
            this.lookupColumn25.FieldName = "FDeptName";
            this.lookupColumn25.FullName = "t5.FName";
            this.lookupColumn25.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn25.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn25.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn25.LookupProperties.Script"), "", "");
            this.lookupColumn25.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn25.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn25.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn25.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn25.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // lookupColumn26
            // 
            this.lookupColumn26.FieldAlias = "FDate";
            this.lookupColumn26.FieldCaption = "日期";
            this.lookupColumn26.FieldName = "FDate";
            this.lookupColumn26.FullName = "t3.FDate";
            this.lookupColumn26.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn26.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn26.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn26.LookupProperties.Script"), "", "");
            this.lookupColumn26.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn26.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn26.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn26.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn26.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // lookupColumn27
            // 
            this.lookupColumn27.FieldAlias = "FSupplyID";
            this.lookupColumn27.FieldCaption = "供应商内码";
            this.lookupColumn27.FieldName = "FSupplyID";
            this.lookupColumn27.FullName = "t3.FSupplyID";
            this.lookupColumn27.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn27.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn27.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn27.LookupProperties.Script"), "", "");
            this.lookupColumn27.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn27.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn27.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn27.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn27.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // lookupColumn28
            // 
            this.lookupColumn28.FieldAlias = "FDeptNumber";
            this.lookupColumn28.FieldCaption = "部门代码";
            this.lookupColumn28.FieldName = "FDeptNumber";
            this.lookupColumn28.FullName = "t5.FNumber";
            this.lookupColumn28.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn28.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn28.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn28.LookupProperties.Script"), "", "");
            this.lookupColumn28.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn28.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn28.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn28.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn28.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // lookupColumn29
            // 
            this.lookupColumn29.FieldAlias = "FFManagerName";
            this.lookupColumn29.FieldCaption = "验收员名称";
            this.lookupColumn29.FieldName = "FFManagerName";
            this.lookupColumn29.FullName = "t8.FName";
            this.lookupColumn29.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn29.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn29.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn29.LookupProperties.Script"), "", "");
            this.lookupColumn29.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn29.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn29.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn29.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn29.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // lookupColumn30
            // 
            this.lookupColumn30.FieldAlias = "FDeptID";
            this.lookupColumn30.FieldCaption = "部门内码";
            this.lookupColumn30.FieldName = "FDeptID";
            this.lookupColumn30.FullName = "t3.FDeptID";
            this.lookupColumn30.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn30.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn30.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn30.LookupProperties.Script"), "", "");
            this.lookupColumn30.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn30.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn30.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn30.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn30.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // lookupColumn31
            // 
            this.lookupColumn31.FieldAlias = "FCheckerName";
            this.lookupColumn31.FieldCaption = "审核人名称";
            this.lookupColumn31.FieldName = "FCheckerName";
            this.lookupColumn31.FullName = "t6.FName";
            this.lookupColumn31.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn31.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn31.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn31.LookupProperties.Script"), "", "");
            this.lookupColumn31.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn31.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn31.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn31.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn31.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // lookupColumn32
            // 
            this.lookupColumn32.FieldAlias = "FSManagerName";
            this.lookupColumn32.FieldCaption = "保管员名称";
            this.lookupColumn32.FieldName = "FSManagerName";
            this.lookupColumn32.FullName = "t4.FName";
            this.lookupColumn32.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn32.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn32.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn32.LookupProperties.Script"), "", "");
            this.lookupColumn32.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn32.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn32.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn32.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn32.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // lookupColumn33
            // 
            this.lookupColumn33.FieldAlias = "FBillerUserName";
            this.lookupColumn33.FieldCaption = "制单人名称";
            this.lookupColumn33.FieldName = "FBillerUserName";
            this.lookupColumn33.FullName = "t7.FName";
            this.lookupColumn33.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn33.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn33.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn33.LookupProperties.Script"), "", "");
            this.lookupColumn33.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn33.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn33.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn33.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn33.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // lookupColumn34
            // 
            this.lookupColumn34.FieldAlias = "FSManagerID";
            this.lookupColumn34.FieldCaption = "保管员内码";
            this.lookupColumn34.FieldName = "FSManagerID";
            this.lookupColumn34.FullName = "t3.FSManagerID";
            this.lookupColumn34.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn34.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn34.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn34.LookupProperties.Script"), "", "");
            this.lookupColumn34.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn34.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn34.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn34.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn34.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // lookupColumn35
            // 
            this.lookupColumn35.FieldAlias = "FCancellation";
            this.lookupColumn35.FieldCaption = "作废标志";
            this.lookupColumn35.FieldName = "FCancellation";
            this.lookupColumn35.FullName = "t3.FCancellation";
            this.lookupColumn35.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn35.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn35.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn35.LookupProperties.Script"), "", "");
            this.lookupColumn35.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn35.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn35.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn35.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn35.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // lookupColumn36
            // 
            this.lookupColumn36.FieldAlias = "FSupplyName";
            this.lookupColumn36.FieldCaption = "供应商名称";
            this.lookupColumn36.FieldName = "FSupplyName";
            this.lookupColumn36.FullName = "t9.FName";
            this.lookupColumn36.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn36.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn36.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn36.LookupProperties.Script"), "", "");
            this.lookupColumn36.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn36.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn36.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn36.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn36.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // lookupColumn37
            // 
            this.lookupColumn37.FieldAlias = "FSupplyNumber";
            this.lookupColumn37.FieldCaption = "供应商代码";
            this.lookupColumn37.FieldName = "FSupplyNumber";
            this.lookupColumn37.FullName = "t9.FNumber";
            this.lookupColumn37.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn37.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn37.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn37.LookupProperties.Script"), "", "");
            this.lookupColumn37.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn37.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn37.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn37.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn37.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // lookupColumn38
            // 
            this.lookupColumn38.FieldAlias = "FSupplyShortName";
            this.lookupColumn38.FieldCaption = "供应商简称";
            this.lookupColumn38.FieldName = "FSupplyShortName";
            this.lookupColumn38.FullName = "t9.FShortName";
            this.lookupColumn38.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn38.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn38.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn38.LookupProperties.Script"), "", "");
            this.lookupColumn38.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn38.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn38.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn38.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn38.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // lookupColumn39
            // 
            this.lookupColumn39.FieldAlias = "FSupplyShortNumber";
            this.lookupColumn39.FieldCaption = "供应商简码";
            this.lookupColumn39.FieldName = "FSupplyShortNumber";
            this.lookupColumn39.FullName = "t9.FShortNumber";
            this.lookupColumn39.LookupProperties.Displays.AddRange(new Furious.Data.ColumnDisplayProperties[] {
            new Furious.Data.ColumnDisplayProperties("FBillNo", "单据编号"),
            new Furious.Data.ColumnDisplayProperties("FCheckDate", "审核日期"),
            new Furious.Data.ColumnDisplayProperties("FDate", "日期"),
            new Furious.Data.ColumnDisplayProperties("FCancellation", "作废标志"),
            new Furious.Data.ColumnDisplayProperties("FRelateBillType", "事务类型")});
            this.lookupColumn39.LookupProperties.Mappings.AddRange(new Furious.Data.LookupMappingProperties[] {
            new Furious.Data.LookupMappingProperties("FRelateBillID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FInterID", "FInterID"),
            new Furious.Data.LookupMappingProperties("FBillNo", "FBillNo"),
            new Furious.Data.LookupMappingProperties("FCheckerID", "FCheckerID"),
            new Furious.Data.LookupMappingProperties("FBillerID", "FBillerID"),
            new Furious.Data.LookupMappingProperties("FCheckDate", "FCheckDate"),
            new Furious.Data.LookupMappingProperties("FFManagerID", "FFManagerID"),
            new Furious.Data.LookupMappingProperties("FRelateBillType", "FRelateBillType"),
            new Furious.Data.LookupMappingProperties("FDeptName", "FDeptName"),
            new Furious.Data.LookupMappingProperties("FDate", "FDate"),
            new Furious.Data.LookupMappingProperties("FSupplyID", "FSupplyID"),
            new Furious.Data.LookupMappingProperties("FDeptNumber", "FDeptNumber"),
            new Furious.Data.LookupMappingProperties("FFManagerName", "FFManagerName"),
            new Furious.Data.LookupMappingProperties("FDeptID", "FDeptID"),
            new Furious.Data.LookupMappingProperties("FCheckerName", "FCheckerName"),
            new Furious.Data.LookupMappingProperties("FSManagerName", "FSManagerName"),
            new Furious.Data.LookupMappingProperties("FBillerUserName", "FBillerUserName"),
            new Furious.Data.LookupMappingProperties("FSManagerID", "FSManagerID"),
            new Furious.Data.LookupMappingProperties("FCancellation", "FCancellation"),
            new Furious.Data.LookupMappingProperties("FSupplyName", "FName"),
            new Furious.Data.LookupMappingProperties("FSupplyNumber", "FNumber"),
            new Furious.Data.LookupMappingProperties("FSupplyShortName", "FShortName"),
            new Furious.Data.LookupMappingProperties("FSupplyShortNumber", "FShortNumber")});
            this.lookupColumn39.LookupProperties.Script = new Furious.Data.SqlScript(resources.GetString("lookupColumn39.LookupProperties.Script"), "", "");
            this.lookupColumn39.LookupProperties.SearchFields.Add("FBillNo");
            this.lookupColumn39.LookupProperties.SearchFields.Add("FCheckDate");
            this.lookupColumn39.LookupProperties.SearchFields.Add("FDate");
            this.lookupColumn39.LookupProperties.SearchFields.Add("FCancellation");
            this.lookupColumn39.LookupProperties.SearchFields.Add("FRelateBillType");
            // 
            // XtraForm1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Name = "XtraForm1";
            this.Text = "XtraForm1";
            ((System.ComponentModel.ISupportInitialize)(this.smartSource1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
