/*
 * Configures the two data sources: dsMaster over T_Code_Rule and dsRuleEntry over
 * T_Code_RuleEntry, each keyed by FRowID. dsRuleEntry is a child of dsMaster, linked through
 * FRuleID to the master's FRowID. Name and number columns are set to allow neither empty nor
 * existing values.
 */
namespace Selvirio.UI {
	partial class CodeRuleForm {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            // components stays null when no designer container was created, so it is disposed only
            // when present.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CodeRuleForm));
			this.dsRuleEntry = new Furious.Data.SmartSource();
			this.dsColumnFRowID = new Furious.Data.SmartColumn();
			this.dsColumnFRuleID = new Furious.Data.SmartColumn();
			this.dsColumnFChsName = new Furious.Data.SmartColumn();
			this.dsColumnFChtName = new Furious.Data.SmartColumn();
			this.dsColumnFEnName = new Furious.Data.SmartColumn();
			this.dsColumnFItemType = new Furious.Data.SmartColumn();
			this.dsColumnFExtendedType = new Furious.Data.SmartColumn();
			this.dsColumnFAlginType = new Furious.Data.SmartColumn();
			this.dsColumnFLength = new Furious.Data.SmartColumn();
			this.dsColumnFFormatString = new Furious.Data.SmartColumn();
			this.dsColumnFFillChar = new Furious.Data.SmartColumn();
			this.dsColumnFOrder = new Furious.Data.SmartColumn();
			this.dsColumnFConstValue = new Furious.Data.SmartColumn();
			this.dsMaster = new Furious.Data.SmartSource();
			this.dsColumnFRowID1 = new Furious.Data.SmartColumn();
			this.dsColumnFNumber = new Furious.Data.SmartColumn();
			this.dsColumnFChsName1 = new Furious.Data.SmartColumn();
			this.dsColumnFChtName1 = new Furious.Data.SmartColumn();
			this.dsColumnFEnName1 = new Furious.Data.SmartColumn();
			this.dsColumnFChsDescription1 = new Furious.Data.SmartColumn();
			this.dsColumnFChtDescription1 = new Furious.Data.SmartColumn();
			this.dsColumnFEnDescription1 = new Furious.Data.SmartColumn();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gpTree)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageSmall)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsRuleEntry)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsMaster)).BeginInit();
			this.SuspendLayout();
			// 
			// splitContainer
			// 
			this.splitContainer.Panel2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			this.splitContainer.Size = new System.Drawing.Size(677, 435);
			// 
			// gpTree
			// 
			this.gpTree.Size = new System.Drawing.Size(200, 435);
			this.gpTree.Text = "可使用的编码规则";
			// 
			// imageSmall
			// 
			this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
			// 
			// dsRuleEntry
			// 
			this.dsRuleEntry.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFRuleID,
            this.dsColumnFChsName,
            this.dsColumnFChtName,
            this.dsColumnFEnName,
            this.dsColumnFItemType,
            this.dsColumnFExtendedType,
            this.dsColumnFAlginType,
            this.dsColumnFLength,
            this.dsColumnFFormatString,
            this.dsColumnFFillChar,
            this.dsColumnFOrder,
            this.dsColumnFConstValue});
			this.dsRuleEntry.Key = "smartSource1";
			this.dsRuleEntry.OwnerControl = null;
			this.dsRuleEntry.ParentSource = this.dsMaster;
			this.dsRuleEntry.PrimaryColumns.Add(this.dsColumnFRowID);
			this.dsRuleEntry.Relation.CurrentColumns.Add(this.dsColumnFRuleID);
			this.dsRuleEntry.Relation.ParentColumns.Add(this.dsColumnFRowID1);
            this.dsRuleEntry.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsRuleEntry.SourceScript"), null, "FOrder");
			this.dsRuleEntry.TableCaption = "编码规则明细";
			this.dsRuleEntry.TableName = "T_Code_RuleEntry";
			// 
			// dsColumnFRowID
			// 
			this.dsColumnFRowID.FieldAlias = null;
			this.dsColumnFRowID.FieldCaption = "规则项目内码";
			this.dsColumnFRowID.FieldName = "FRowID";
			this.dsColumnFRowID.FullName = "FRowID";
			// 
			// dsColumnFRuleID
			// 
			this.dsColumnFRuleID.FieldAlias = null;
			this.dsColumnFRuleID.FieldCaption = "规则内码";
			this.dsColumnFRuleID.FieldName = "FRuleID";
			this.dsColumnFRuleID.FullName = "FRuleID";
			// 
			// dsColumnFChsName
			// 
			this.dsColumnFChsName.AllowEmpty = false;
			this.dsColumnFChsName.AllowExists = false;
			this.dsColumnFChsName.FieldAlias = null;
			this.dsColumnFChsName.FieldCaption = "规则项目名称(简体)";
			this.dsColumnFChsName.FieldName = "FChsName";
			this.dsColumnFChsName.FullName = "FChsName";
			// 
			// dsColumnFChtName
			// 
			this.dsColumnFChtName.AllowEmpty = false;
			this.dsColumnFChtName.AllowExists = false;
			this.dsColumnFChtName.FieldAlias = null;
			this.dsColumnFChtName.FieldCaption = "规则项目名称(繁体)";
			this.dsColumnFChtName.FieldName = "FChtName";
			this.dsColumnFChtName.FullName = "FChtName";
			// 
			// dsColumnFEnName
			// 
			this.dsColumnFEnName.AllowEmpty = false;
			this.dsColumnFEnName.AllowExists = false;
			this.dsColumnFEnName.FieldAlias = null;
			this.dsColumnFEnName.FieldCaption = "规则项目名称(英文)";
			this.dsColumnFEnName.FieldName = "FEnName";
			this.dsColumnFEnName.FullName = "FEnName";
			// 
			// dsColumnFItemType
			// 
			this.dsColumnFItemType.FieldAlias = null;
			this.dsColumnFItemType.FieldCaption = "规则项目类型";
			this.dsColumnFItemType.FieldName = "FItemType";
			this.dsColumnFItemType.FullName = "FItemType";
			// 
			// dsColumnFExtendedType
			// 
			this.dsColumnFExtendedType.FieldAlias = null;
			this.dsColumnFExtendedType.FieldCaption = "规则项目扩展类型";
			this.dsColumnFExtendedType.FieldName = "FExtendedType";
			this.dsColumnFExtendedType.FullName = "FExtendedType";
			// 
			// dsColumnFAlginType
			// 
			this.dsColumnFAlginType.FieldAlias = null;
			this.dsColumnFAlginType.FieldCaption = "规则项目对齐方式";
			this.dsColumnFAlginType.FieldName = "FAlginType";
			this.dsColumnFAlginType.FullName = "FAlginType";
			// 
			// dsColumnFLength
			// 
			this.dsColumnFLength.FieldAlias = null;
			this.dsColumnFLength.FieldCaption = "规则项目宽度";
			this.dsColumnFLength.FieldName = "FLength";
			this.dsColumnFLength.FullName = "FLength";
			// 
			// dsColumnFFormatString
			// 
			this.dsColumnFFormatString.FieldAlias = null;
			this.dsColumnFFormatString.FieldCaption = "格式化字符串";
			this.dsColumnFFormatString.FieldName = "FFormatString";
			this.dsColumnFFormatString.FullName = "FFormatString";
			// 
			// dsColumnFFillChar
			// 
			this.dsColumnFFillChar.FieldAlias = null;
			this.dsColumnFFillChar.FieldCaption = "填充字符串";
			this.dsColumnFFillChar.FieldName = "FFillChar";
			this.dsColumnFFillChar.FullName = "FFillChar";
			// 
			// dsColumnFOrder
			// 
			this.dsColumnFOrder.FieldAlias = null;
			this.dsColumnFOrder.FieldCaption = "规则项目顺序";
			this.dsColumnFOrder.FieldName = "FOrder";
			this.dsColumnFOrder.FullName = "FOrder";
			// 
			// dsColumnFConstValue
			// 
			this.dsColumnFConstValue.FieldAlias = null;
			this.dsColumnFConstValue.FieldCaption = "规则项目常量值";
			this.dsColumnFConstValue.FieldName = "FConstValue";
			this.dsColumnFConstValue.FullName = "FConstValue";
			// 
			// dsMaster
			// 
			this.dsMaster.Childs.AddRange(new Furious.Data.SmartSource[] {
            this.dsRuleEntry});
			this.dsMaster.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID1,
            this.dsColumnFNumber,
            this.dsColumnFChsName1,
            this.dsColumnFChtName1,
            this.dsColumnFEnName1,
            this.dsColumnFChsDescription1,
            this.dsColumnFChtDescription1,
            this.dsColumnFEnDescription1});
			this.dsMaster.Key = "dsMaster";
			this.dsMaster.OwnerControl = null;
			this.dsMaster.ParentSource = null;
			this.dsMaster.PrimaryColumns.Add(this.dsColumnFRowID1);
            this.dsMaster.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FChsName,\r\n  FChtName,\r\n  FEnName,\r\n  FChsDescription,\r\n  FChtDescripti" +
                    "on,\r\n  FEnDescription,\r\n  FNumber\r\nFROM \r\n  T_Code_Rule", null, null);
			this.dsMaster.TableCaption = "编码规则";
			this.dsMaster.TableName = "T_Code_Rule";
			// 
			// dsColumnFRowID1
			// 
			this.dsColumnFRowID1.FieldAlias = null;
			this.dsColumnFRowID1.FieldCaption = "规则内码";
			this.dsColumnFRowID1.FieldName = "FRowID";
			this.dsColumnFRowID1.FullName = "FRowID";
			// 
			// dsColumnFNumber
			// 
			this.dsColumnFNumber.AllowEmpty = false;
			this.dsColumnFNumber.AllowExists = false;
			this.dsColumnFNumber.FieldAlias = null;
			this.dsColumnFNumber.FieldCaption = "规则编码";
			this.dsColumnFNumber.FieldName = "FNumber";
			this.dsColumnFNumber.FullName = "FNumber";
			// 
			// dsColumnFChsName1
			// 
			this.dsColumnFChsName1.AllowEmpty = false;
			this.dsColumnFChsName1.AllowExists = false;
			this.dsColumnFChsName1.FieldAlias = null;
			this.dsColumnFChsName1.FieldCaption = "规则名称(简体)";
			this.dsColumnFChsName1.FieldName = "FChsName";
			this.dsColumnFChsName1.FullName = "FChsName";
			// 
			// dsColumnFChtName1
			// 
			this.dsColumnFChtName1.AllowEmpty = false;
			this.dsColumnFChtName1.AllowExists = false;
			this.dsColumnFChtName1.FieldAlias = null;
			this.dsColumnFChtName1.FieldCaption = "规则名称(繁体)";
			this.dsColumnFChtName1.FieldName = "FChtName";
			this.dsColumnFChtName1.FullName = "FChtName";
			// 
			// dsColumnFEnName1
			// 
			this.dsColumnFEnName1.AllowEmpty = false;
			this.dsColumnFEnName1.AllowExists = false;
			this.dsColumnFEnName1.FieldAlias = null;
			this.dsColumnFEnName1.FieldCaption = "规则名称(英文)";
			this.dsColumnFEnName1.FieldName = "FEnName";
			this.dsColumnFEnName1.FullName = "FEnName";
			// 
			// dsColumnFChsDescription1
			// 
			this.dsColumnFChsDescription1.FieldAlias = null;
			this.dsColumnFChsDescription1.FieldCaption = "规则描述(简体)";
			this.dsColumnFChsDescription1.FieldName = "FChsDescription";
			this.dsColumnFChsDescription1.FullName = "FChsDescription";
			// 
			// dsColumnFChtDescription1
			// 
			this.dsColumnFChtDescription1.FieldAlias = null;
			this.dsColumnFChtDescription1.FieldCaption = "规则描述(繁体)";
			this.dsColumnFChtDescription1.FieldName = "FChtDescription";
			this.dsColumnFChtDescription1.FullName = "FChtDescription";
			// 
			// dsColumnFEnDescription1
			// 
			this.dsColumnFEnDescription1.FieldAlias = null;
			this.dsColumnFEnDescription1.FieldCaption = "规则描述(英文)";
			this.dsColumnFEnDescription1.FieldName = "FEnDescription";
			this.dsColumnFEnDescription1.FullName = "FEnDescription";
			// 
			// CodeRuleForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(677, 435);
			this.Name = "CodeRuleForm";
			this.Text = "编码规则设置";
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gpTree)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsRuleEntry)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Child source whose current view follows dsMaster's position, so only the current rule's
		/// entries are visible.
		/// </summary>
		private Furious.Data.SmartSource dsRuleEntry;
		private Furious.Data.SmartColumn dsColumnFRowID;
		private Furious.Data.SmartColumn dsColumnFRuleID;
		private Furious.Data.SmartColumn dsColumnFChsName;
		private Furious.Data.SmartColumn dsColumnFChtName;
		private Furious.Data.SmartColumn dsColumnFEnName;
		private Furious.Data.SmartColumn dsColumnFItemType;
		private Furious.Data.SmartColumn dsColumnFExtendedType;
		private Furious.Data.SmartColumn dsColumnFAlginType;
		private Furious.Data.SmartColumn dsColumnFLength;
		private Furious.Data.SmartColumn dsColumnFFormatString;
		private Furious.Data.SmartColumn dsColumnFFillChar;
		private Furious.Data.SmartColumn dsColumnFOrder;
		private Furious.Data.SmartColumn dsColumnFConstValue;
		/// <summary>
		/// Parent source of dsRuleEntry, loaded by OnInitializationDataSources.
		/// </summary>
		private Furious.Data.SmartSource dsMaster;
		private Furious.Data.SmartColumn dsColumnFRowID1;
		private Furious.Data.SmartColumn dsColumnFChsName1;
		private Furious.Data.SmartColumn dsColumnFChtName1;
		private Furious.Data.SmartColumn dsColumnFEnName1;
		private Furious.Data.SmartColumn dsColumnFChsDescription1;
		private Furious.Data.SmartColumn dsColumnFChtDescription1;
		private Furious.Data.SmartColumn dsColumnFEnDescription1;
		private Furious.Data.SmartColumn dsColumnFNumber;
	}
}
