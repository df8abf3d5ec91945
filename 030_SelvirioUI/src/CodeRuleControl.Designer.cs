namespace Selvirio.UI
{
  partial class CodeRuleControl
  {
    /// <summary> 
    /// 必需的设计器变量。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// 清理所有正在使用的资源。
    /// </summary>
    /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region 组件设计器生成的代码

    /// <summary> 
    /// 设计器支持所需的方法 - 不要
    /// 使用代码编辑器修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Selvirio.UI.CodeRuleControl));
            this.dsRuleEntry = new Selvirio.Data.SmartSource();
            this.smartColumn1 = new Selvirio.Data.SmartColumn();
            this.dsColumnFRuleID = new Selvirio.Data.SmartColumn();
            this.smartColumn5 = new Selvirio.Data.SmartColumn();
            this.dsColumnFItemType = new Selvirio.Data.SmartColumn();
            this.dsColumnFExtendedType = new Selvirio.Data.SmartColumn();
            this.dsColumnFAlginType = new Selvirio.Data.SmartColumn();
            this.dsColumnFLength = new Selvirio.Data.SmartColumn();
            this.dsColumnFFormatString = new Selvirio.Data.SmartColumn();
            this.dsColumnFFillChar = new Selvirio.Data.SmartColumn();
            this.dsColumnFOrder = new Selvirio.Data.SmartColumn();
            this.dsColumnFConstValue = new Selvirio.Data.SmartColumn();
            this.dsMaster = new Selvirio.Data.SmartSource();
            this.dsColumnFRowID = new Selvirio.Data.SmartColumn();
            this.dsColumnFNumber = new Selvirio.Data.SmartColumn();
            this.dsColumnFName = new Selvirio.Data.SmartColumn();
            this.dsColumnFDescription = new Selvirio.Data.SmartColumn();
            this.dsColumnFOwnerApp = new Selvirio.Data.SmartColumn();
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
            this.splitContainer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.splitContainer.Size = new System.Drawing.Size(677, 435);
            // 
            // gpTree
            // 
            this.gpTree.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gpTree.Size = new System.Drawing.Size(200, 435);
            this.gpTree.Text = "可使用的编码规则";
            // 
            // imageSmall
            // 
            this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            // 
            // dsRuleEntry
            // 
            this.dsRuleEntry.Columns.AddRange(new Selvirio.Data.SmartColumn[] {
            this.smartColumn1,
            this.dsColumnFRuleID,
            this.smartColumn5,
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
            this.dsRuleEntry.PrimaryColumns.Add(this.smartColumn1);
            this.dsRuleEntry.Relation.CurrentColumns.Add(this.dsColumnFRuleID);
            this.dsRuleEntry.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsRuleEntry.SourceScript = new Selvirio.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FRuleID,\r\n  FName,\r\n  FItemType,\r\n  FExtendedType,\r\n  FAlginType,\r\n  F" +
                    "Length,\r\n  FFormatString,\r\n  FFillChar,\r\n  FOrder,\r\n  FConstValue\r\nFROM \r\n  T_Code_RuleEntry", null, "FOrder");
      this.dsRuleEntry.TableCaption = "编码规则明细";
            this.dsRuleEntry.TableName = "T_Code_RuleEntry";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = null;
            this.smartColumn1.FieldCaption = "规则项目内码";
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";
            // 
            // dsColumnFRuleID
            // 
            this.dsColumnFRuleID.FieldAlias = null;
            this.dsColumnFRuleID.FieldCaption = "规则内码";
            this.dsColumnFRuleID.FieldName = "FRuleID";
            this.dsColumnFRuleID.FullName = "FRuleID";
            // 
            // smartColumn5
            // 
            this.smartColumn5.AllowEmpty = false;
            this.smartColumn5.FieldAlias = null;
            this.smartColumn5.FieldCaption = "规则项目名称";
            this.smartColumn5.FieldName = "FName";
            this.smartColumn5.FullName = "FName";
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
            this.dsMaster.Childs.Add(this.dsRuleEntry);
            this.dsMaster.Columns.AddRange(new Selvirio.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFNumber,
            this.dsColumnFOwnerApp,
            this.dsColumnFName,
            this.dsColumnFDescription});
      this.dsMaster.Key = "dsMaster";
            this.dsMaster.OwnerControl = null;
            this.dsMaster.ParentSource = null;
            this.dsMaster.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsMaster.SourceScript = new Selvirio.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FNumber,\r\nFOwnerApp,\r\n  FName,\r\n  FDescription\r\nFROM \r\n  T_Code_Rule", null, null);
      this.dsMaster.TableCaption = "编码规则";
            this.dsMaster.TableName = "T_Code_Rule";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
      this.dsColumnFRowID.FieldCaption = "规则内码";
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "FRowID";
            // 
            // dsColumnFNumber
            // 
            this.dsColumnFNumber.AllowEmpty = false;
            this.dsColumnFNumber.AllowExists = false;
            this.dsColumnFNumber.FieldAlias = null;
      this.dsColumnFNumber.FieldCaption = "规则编码";
            this.dsColumnFNumber.FieldName = "FNumber";
            this.dsColumnFNumber.FullName = "FNumber";
            this.dsColumnFNumber.ReadOnly = true;
            // 
            // dsColumnFName
            // 
            this.dsColumnFName.AllowEmpty = false;
            this.dsColumnFName.FieldAlias = null;
      this.dsColumnFName.FieldCaption = "规则名称";
            this.dsColumnFName.FieldName = "FName";
            this.dsColumnFName.FullName = "FName";
            // 
            // dsColumnFDescription
            // 
            this.dsColumnFDescription.FieldAlias = null;
      this.dsColumnFDescription.FieldCaption = "规则描述";
            this.dsColumnFDescription.FieldName = "FDescription";
            this.dsColumnFDescription.FullName = "FDescription";
            // 
            // dsColumnFOwnerApp
            //
            this.dsColumnFOwnerApp.FieldAlias = null;
            this.dsColumnFOwnerApp.FieldName = "FOwnerApp";
            this.dsColumnFOwnerApp.FullName = "FOwnerApp";
            // 
            // CodeRuleControl
            // 
            this.Appearance.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "CodeRuleControl";
            this.Size = new System.Drawing.Size(677, 435);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gpTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsRuleEntry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
            this.ResumeLayout(false);

    }

    #endregion

    private Data.SmartSource dsRuleEntry;
    private Data.SmartColumn smartColumn1;
    private Data.SmartColumn dsColumnFRuleID;
    private Data.SmartColumn dsColumnFItemType;
    private Data.SmartColumn dsColumnFExtendedType;
    private Data.SmartColumn dsColumnFAlginType;
    private Data.SmartColumn dsColumnFLength;
    private Data.SmartColumn dsColumnFFormatString;
    private Data.SmartColumn dsColumnFFillChar;
    private Data.SmartColumn dsColumnFOrder;
    private Data.SmartColumn dsColumnFConstValue;
    private Data.SmartSource dsMaster;
    private Data.SmartColumn dsColumnFRowID;
    private Data.SmartColumn dsColumnFNumber;
    private Data.SmartColumn dsColumnFName;
    private Data.SmartColumn dsColumnFDescription;
    private Data.SmartColumn smartColumn5;
    private Data.SmartColumn dsColumnFOwnerApp;




  }
}
