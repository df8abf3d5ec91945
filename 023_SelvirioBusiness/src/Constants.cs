/*
 * Holds the shared names and codes of the business layer: document (table) names, field names,
 * numeric type and state codes, fixed identifiers, and the maps of permission buttons to their
 * captions, keyed without regard to case. The schema methods build empty DataTables from these
 * same field constants, so a table made here and code elsewhere that uses the constants agree on
 * every column name. Only two members do work at run time. RecordLimitCount reads a global setting
 * on each access, and GetImageFile resolves a file service from the shared container and loads a
 * PNG image. All members are static, so the non-const fields, including the hashtables, are shared
 * by the whole process.
 */
using Selvirio.Common;
using Microsoft.Practices.Unity;
using System;
using System.Data;
using System.Web;

namespace Selvirio.Business
{
	/// <summary>
	/// 系统层面全局常量
	/// </summary>
	public static class Constants
	{
        /// <summary>
        /// 宿主模式
        /// </summary>
        public const int Val_ErpServiceRunMode_Host = 0;
        /// <summary>
        /// 远程调用模式
        /// </summary>
        public const int Val_ErpServiceRunMode_Client = 1;

        /// <summary>
        /// 打印模版
        /// </summary>
        public const int Key_AppGroup_PrintTemplte = 0;
        /// <summary>
        /// 基本码
        /// </summary>
        public const int Key_AppGroup_BaseLabel = 1;
        /// <summary>
        /// 序列号
        /// </summary>
        public const int Key_AppGroup_SerialLabel = 2;
        /// <summary>
        /// 客户端插件
        /// </summary>
        public const int Key_AppGroup_ClientPlug = 3;
        /// <summary>
        /// 服务端插件
        /// </summary>
        public const int Key_AppGroup_ServicesPlug = 4;
        /// <summary>
        /// 客户端二次开发
        /// </summary>
        public const int Key_AppGroup_Redevelopment = 5;


        #region 用户推送通知Action
        /// <summary>
        /// 用户推送通知Action 预留
        /// </summary>
        [Obsolete()]
        public const int Key_NotifyAction_None = 0;
        /// <summary>
        /// 用户推送通知Action 数据共享
        /// </summary>
        [Obsolete()]
        public const int Key_NotifyAction_ShareData = 1;
        /// <summary>
        /// 用户推送通知Action 新功能上架
        /// </summary>
        [Obsolete()]
        public const int Key_NotifyAction_PublicFunctional = 2;
        /// <summary>
        /// 用户推送通知Action 功能下架
        /// </summary>
        [Obsolete()]
        public const int Key_NotifyAction_RecycleFunctional = 3;
        /// <summary>
        /// 用户推送通知Action 新共享功能
        /// </summary>
        [Obsolete()]
        public const int Key_NotifyAction_PublicShareFunctional = 4;
        /// <summary>
        /// 用户推送通知Action 共享功能下架
        /// </summary>
        [Obsolete()]
        public const int Key_NotifyAction_RecycleShareFunctional = 5;
        /// <summary>
        /// 用户推送通知Action 踢下线
        /// </summary>
        [Obsolete()]
        public const int Key_NotifyAction_Kick = 6;
        /// <summary>
        /// 用户推送通知Action 合作伙伴变更通知
        /// </summary>
        [Obsolete()]
        public const int Key_NotifyAction_PartnerShip = 7;
        /// <summary>
        /// 用户推送通知Action 回话信息
        /// </summary>
        public const int Key_NotifyAction_Message = 8;
        /// <summary>
        /// 用户推送通知Action 发送广播信息
        /// </summary>
        public const int Key_NotifyAction_MessageMulticast = 9;
        #endregion 用户推送通知Action


        #region 标签云内部系统命名常量
        /// <summary>公共的配置项分组 </summary>
        public const string Key_System = "LabelCloud_System";
        /// <summary>程序发布目录 </summary>
        public const string Key_PublishStore = "publish/";
        /// <summary>安全通行证配置项分组 </summary>
        public const string Key_Passport = "Passport";
        /// <summary>云店铺功能节点组ID </summary>
        public const string Key_AppShopGroup = "FuncNode_CloudShop";
        /// <summary>基本(单品条码)码功能节点组标识符 </summary>
        [Obsolete()]
        public static readonly Guid Key_BaseLabelFuncGroup = new Guid("6289A315-7ADB-4EE6-A399-CEDB63FCCDE2");
        /// <summary>基本(单品条码)码样式内置ID </summary>
        [Obsolete()]
        public static readonly Guid Key_BaseLabelTemplate = new Guid("6289A315-7ADB-0000-A399-CEDB63FCCDE2");
        /// <summary>基本(单品条码)码功能类名称 </summary>
        public const string Key_BaseLabelFunctionClass = "Selvirio.UI.BaseLabelDocumentControl, Selvirio.UI";
        /// <summary>序列(批量条码)码功能节点组标识符 </summary>
        [Obsolete()]
        public static readonly Guid Key_SerialLabelFuncGroup = new Guid("03ACC5AA-B488-46CB-ACB4-E63C2CBD9510");
        /// <summary>序列(批量条码)码功能类名称 </summary>
        public const string Key_SerialLabelFunctionClass = "Selvirio.UI.SerialLabelDocumentControl, Selvirio.UI";
        /// <summary>收到共享标签功能节点组标识符 </summary>
        public static readonly Guid Key_MyShareLabelFuncGroup = new Guid("683B7852-39FB-423E-984C-FDCE7A5122AB");
        /// <summary>收到的共享标签功能类名称 </summary>
        public const string Key_ShareLabelFunctionClass = "Selvirio.UI.ShareLabelDocumentControl, Selvirio.UI";
        /// <summary>首页（在线动态功能分组） </summary>
        [Obsolete()]
        public static readonly Guid Key_LogoPage_GerGroup = new Guid("6289A315-1111-4EE6-A399-CEDB63FCCDE2");
        /// <summary>首页（己发列表功能分组） </summary>
        [Obsolete()]
        public static readonly Guid Key_LogoPage_ListGroup = new Guid("6289A315-2222-4EE6-A399-CEDB63FCCDE2");
        /// <summary>供应渠道分享的标签功能分组 </summary>
        public static readonly Guid Key_SupperLableGroup = new Guid("C35CBBCD-F93F-4AC8-B5F7-C6CE3EF99CEA");
        /// <summary>供应渠道分享的标签功能类名称 </summary>
        public const string Key_SupperLableFunctionClass = "Selvirio.UI.ShareLabelDocumentControl, Selvirio.UI";
        /// <summary>标签云App 1.0ID </summary>
        public static Guid Key_LabelCloudAppV1Id = new Guid("00000000-0000-0000-0000-000000000001");
        /// <summary>标签云App 2.0ID </summary>
        public static Guid Key_LabelCloudAppV2Id = new Guid("00000000-0000-0000-0000-000000000002");
        /// <summary>群组：所有人ID </summary>
        public static readonly Guid Key_EveryoneRoleId = new Guid("00000000-0000-0000-0000-000000000000");
        /// <summary>群组：管理员ID </summary>
        public static readonly Guid Key_AdministratorRoleId = new Guid("41352545-349D-4178-8B97-D70CE5D8CCBF");
        /// <summary>条码云Erp插件功能类名称 </summary>
        public const string Key_ErpPlugFunctionClass = "Selvirio.UI.ErpPlugDocumentControl, Selvirio.UI";
        /// <summary>PDA功能根节点ID </summary>
        public static readonly Guid Key_PdaFuncNode_Root = new Guid("00000000-0000-0000-0000-000000000001");
        /// <summary>PDA功能入库节点ID </summary>
        public static readonly Guid Key_PdaFuncNode_InStore = new Guid("B59E2673-648A-45CD-8C29-C22F7A1AD5D6");
        /// <summary>PDA功能出库节点ID </summary>
        public static readonly Guid Key_PdaFuncNode_OutStore = new Guid("FCC3C679-E0EE-4447-879B-48A643DA1BAD");
        /// <summary>防伪码页面 </summary>
        public static readonly Guid Key_AntiFakeLabel_Page = new Guid("73E958CD-1F05-4382-93F3-46F05780592F");
        /// <summary>防伪码功能分组 </summary>
        public static readonly Guid Key_AntiFakeLabelGroup = new Guid("9A7AC23C-FB78-4FD9-AEBF-0A1CD7493857");
        /// <summary>防伪码功能类名称 </summary>
        public const string Key_AntiFakeLabelFunctionClass = "Selvirio.UI.AntiFakeDocumentControl, Selvirio.UI";
        /// <summary>防伪码配置页面ID </summary>
        public static readonly Guid Key_AntiFakeLabelConfigGroup = new Guid("BB099D6E-E5AA-47AD-884E-EAD7ABDE7A2C");
        /// <summary>系统配置节点 </summary>
        public static readonly Guid Key_SystemConfig_Node = new Guid("65c46d16-d3d5-489e-bc54-95d237d84a69");
        /// <summary>系统配置插件 </summary>
        public static readonly Guid Key_SystemConfig_ErpPlug_Page = new Guid("F335866E-1276-457A-A07F-18EE166EAC6B");
        /// <summary>字符串值最大长度 </summary>
        public static int Val_StringValueMaxLength = 256;
        /// <summary>MEMO字段类型最大长度 </summary>
        public static int Val_MemoValueMaxLength = 1024;
        /// <summary>指定账号已经登陆在线 </summary>
        public static int ErrCode_AccountIsOnline = 301;
        #endregion



        #region 文档数据表各数据项字段常量定义
        /// <summary>
        /// These two are literal tokens in braces, not a date or a Guid. Code that looks for them
        /// must use exactly this spelling, braces included.
        /// </summary>
        public const string Const_DateTimeNow = "{GETDATE}";
        public const string Const_NewGuid = "{NEWID}";
        /// <summary>
        /// This is the primary-key field name of the document store. It is distinct from
        /// Field_LogicKey, which is the Guid row key column that each schema method below adds
        /// first.
        /// </summary>
        public const string Field_MongoPk = "_id";
        /// <summary>
        /// "FBarcode" is also the value of TABLEFIELD_HEAD_BARCODE and TABLEFIELD_DETAIL_BARCODE
        /// further down, and GetAntiFakeGlobalIndexSchema adds it as a string column. Renaming it
        /// changes every one of those tables at once.
        /// </summary>
        public const string Field_Barcode = "FBarcode";
        public const string Field_FuncKey = "FFuncKey";
        public const string Field_ShareKey = "_CLOUDKEY_";
        /// <summary>
        /// Every schema method in this class adds "__ROWID__" as its first column, typed Guid. The
        /// package tables further down instead use their own row key, "FRowID".
        /// </summary>
        public const string Field_LogicKey = "__ROWID__";
        /// <summary>
        /// The value "__PARENTID__" is repeated by TABLEFIELD_DETAIL_PARENTID. If one changes
        /// without the other, the two names no longer match.
        /// </summary>
        public const string Field_ForeignKey = "__PARENTID__";
        /// <summary>
        /// The share fields, like most system fields in this class, are wrapped in double
        /// underscores. That keeps them apart from the F-prefixed business field names.
        /// </summary>
        public const string Field_ShareDomainNumber = "__ShareDomainNumber__";
        public const string Field_ShareDomainName = "__ShareDomainName__";
        public const string Field_ShareUnreadFlag = "__ShareUnreadFlag__";
        public const string Field_ShareType = "__ShareType__";
        public const string Field_ShareTime = "__ShareTime__";
        /// <summary>
        /// The key used for offline synchronisation follows the same double-underscore pattern, but
        /// its body is in lower camel case.
        /// </summary>
        public const string Field_OfflineAsynKey = "__asynKey__";
        /// <summary>
        /// The field name holds "FOrderState" inside the underscores. It is a separate name from
        /// Field_Order_State ("FState") of the order document.
        /// </summary>
        public const string Field_BillModeState = "__FOrderState__";
        /// <summary>
        /// These six fields record the last print of a row: domain number, domain name, user, login
        /// mail, time and count. They share the "__last...__" pattern.
        /// </summary>
        public const string Field_PrintState_Domain = "__lastPrintDomain__";
        public const string Field_PrintState_DomainName = "__lastPrintDomainName__";
        public const string Field_PrintState_User = "__lastPrintUser__";
        public const string Field_PrintState_LoginMail = "__lastPrintLoginMail__";
        public const string Field_PrintState_PrintTime = "__lastPrintTime__";
        public const string Field_PrintState_PrintCount = "__lastPrintCount__";
        #endregion
        
        #region 通行证数据项常量定义
        /// <summary>
        /// These are key names for passport (token) values, not values themselves. A lookup uses
        /// the string, so the exact casing of each value matters; for example, Passport_ClientIP
        /// maps to "ClientIp".
        /// </summary>
        public const string Passport_TokenID = "TokenId";
        public const string Passport_CheckTimeout = "CheckTimeout";
        public const string Passport_TokenTimeout = "TokenTimeout";
        public const string Passport_DomainID = "DomainID";
        public const string Passport_DomainNumber = "DomainNumber";
        public const string Passport_DomainName = "DomainName";
        public const string Passport_UserID = "UserID";
        public const string Passport_UserName = "UserName";
        public const string Passport_LoginMail = "LoginMail";
        public const string Passport_IsAdmin = "IsAdmin";
        public const string Passport_IsMasterAdmin = "IsMasterAdmin";
        /// <summary>
        /// The value differs in case from the member name ("ClientIp" against ClientIP). Code that
        /// uses the constant is unaffected, but a hand-typed key has to follow the value.
        /// </summary>
        public const string Passport_ClientIP = "ClientIp";
        public const string Passport_ClientID = "ClientId";
        public const string Passport_Language = "Language";
        /// <summary>
        /// This is the key under which an RSA-related password value is passed in the passport.
        /// Only the key name is defined here.
        /// </summary>
        public const string Passport_PasswordRsaValue = "RsaPassword";
        #endregion 通行证数据项常量定义
       

        #region 标签目录及标签常量定义
        /// <summary>
        /// GetLabelFolderSchema uses this as the TableName of the folder table.
        /// </summary>
        public const string Doc_LabelFolderDocument = "LabelFolders";
        /// <summary>
        /// Despite the Doc_ prefix, GetLabelFolderSchema adds this name as a Guid column of the
        /// folder table, not as a table of its own.
        /// </summary>
        public const string Doc_LabelFolderEntityDocument = "LabelFolderEntity";
        /// <summary>
        /// These folder fields use upper-case F-prefixed names, with one exception:
        /// FCREATEDOMAINName ends in mixed case. Copy such values exactly rather than retyping
        /// them.
        /// </summary>
        public const string Field_LabelFolder_Number = "FFOLDERNUMBER";
        public const string Field_LabelFolder_Caption = "FFOLDERCAPTION";
        public const string Field_LabelFolder_Creator = "FCREATOR";
        public const string Field_LabelFolder_CreateTime = "FCREATETIME";
        public const string Field_LabelFolder_CreateDomainNumber = "FCREATEDOMAIN";
        public const string Field_LabelFolder_CreateDomainName = "FCREATEDOMAINName";
        public const string Field_LabelFolder_OwnerDomain = "FOwner";
        public const string Field_LabelFolder_Modifier = "FMODIFIER";
        public const string Field_LabelFolder_ModifyTime = "FMODIFYTIME";
        public const string Field_LabelFolder_Memo = "FMEMO";
        public const string Field_LabelFolder_State = "FSTATE";
        /// <summary>
        /// These three codes (0, 1 and 2) are the values meant for the int FSTATE column that
        /// GetLabelFolderSchema defines.
        /// </summary>
        public const int Val_LabelFolder_StateNor = 0;
        public const int Val_LabelFolder_StateAudit = 1;
        public const int Val_LabelFolder_StateInval = 2;

        /// <summary>
        /// This names the label document collection. Its system fields below mix plain names with
        /// double-underscore names.
        /// </summary>
        public const string Doc_LabelDocument = "LabelDocs";
        /// <summary>
        /// Unlike the other label fields, this name has neither an F prefix nor underscores.
        /// </summary>
        public const string Field_LabelDoc_AntiFakeNum = "AntiFakeNumber";
        public const string Field_LabelDoc_Qty = "FQty";
        /// <summary>
        /// The creation and blank-out fields of a label are double-underscore system fields. Each
        /// stands apart from the folder's F-prefixed fields of similar meaning.
        /// </summary>
        public const string Field_LabelDoc_LabelFolderNum = "__LabelFolderNumber__";
        public const string Field_LabelDoc_CreateDomainNumber = "__CreateDomainNumber__";
        public const string Field_LabelDoc_CreateDomainName = "__CreateDomainName__";
        public const string Field_LabelDoc_CreateTime = "__CreateTime__";
        public const string Field_LabelDoc_BlankOut = "__BlankOut__";
        public const string Field_LabelDoc_BlankOutTime = "__BlankOutTime__";
        public const string Field_LabelDoc_BlankOutUser = "__BlankOutUser__";
        /// <summary>
        /// This time mark uses single underscores and a prefix of its own, so it does not match the
        /// "__name__" pattern of the fields around it.
        /// </summary>
        public const string Field_LabelDoc_TimeMark = "_LC_DateMark_";
        #endregion 标签目录及标签常量定义


        #region 防伪查询索引相关常量定义
        /// <summary>内部防伪索引文档名称 </summary>
        public const string Doc_AntiFakeGlobalIndex = "AntiFakeIndex";
        /// <summary>防伪索引-防伪码 </summary>
        public const string Field_AntiFakeGI_Code = "code";
        /// <summary>防伪索引-防伪码域 </summary>
        public const string Field_AntiFakeGI_Owner = "domainNum";
        /// <summary>防伪索引-防伪码所属功能节点 </summary>
        public const string Field_AntiFakeGI_FuncKey = "funcKey";

        /// <summary>外部用户操作日志文档名称 </summary>
        public const string Doc_AntiFakeQueryRecord = "AntiFakeQueryRecord";
        /// <summary>外部用户操作日志-操作违法码 </summary>
        public const string Field_AntiFakeQueryRecord_Code = "code";
        /// <summary>外部用户操作日志-操作ip地址 </summary>
        public const string Field_AntiFakeQueryRecord_IPAddress = "ipAddress";
        /// <summary>外部用户操作日志-操作时间 </summary>
        public const string Field_AntiFakeQueryRecord_QueryTime = "queryTime";
        /// <summary>外部用户操作日志-终端类型,如手机 或 电脑 </summary>
        public const string Field_AntiFakeQueryRecord_MachineType = "machineType";
        /// <summary>外部用户操作日志-终端标识,类似imei可辨别唯一设备的标识 </summary>
        public const string Field_AntiFakeQueryRecord_MachineCode = "machineCode";
        /// <summary>外部用户操作日志-客户端自定义标识符 </summary>
        public const string Field_AntiFakeQueryRecord_UserTag = "userTag";
        /// <summary>外部用户操作日志-城市编码,根据ip地址换算得出 </summary>
        public const string Field_AntiFakeQueryRecord_City = "city";

        /// <summary>外部用户查看防伪结果UI表字段文档名称 </summary>
        public const string Doc_AntiFakeQueryView = "AntiFakeQueryView";
        /// <summary>
        /// These six names are the columns that GetAntiFakeQueryViewSchema builds, after the row
        /// key.
        /// </summary>
        public const string Field_AntiFakeQueryView_Field = "field";
        public const string Field_AntiFakeQueryView_Caption = "caption";
        public const string Field_AntiFakeQueryView_DataTypeStr = "dataTypeStr";
        public const string Field_AntiFakeQueryView_DisplayFormat = "displayFormat";
        /// <summary>
        /// This value is all lower case ("funckey"), while Field_AntiFakeGI_FuncKey is "funcKey".
        /// They are different strings wherever names are compared with case, so the two constants
        /// are not interchangeable.
        /// </summary>
        public const string Field_AntiFakeQueryView_FuncKey = "funckey";
        /// <summary>
        /// This name becomes an int column in GetAntiFakeQueryViewSchema. The other view fields are
        /// strings.
        /// </summary>
        public const string Field_AntiFakeQueryView_Count = "count";
        #endregion



        #region 用户权限体系常量定义
        /// <summary>用户标识文档名称 </summary>
        public const string Doc_UserTag = "UserTag";
        /// <summary>
        /// The value is "id", yet GetUserTagSchema and GetLoginUserTagRecordSchema both type this
        /// column as Guid.
        /// </summary>
        public const string Field_UserTag_UserTag = "id";
        public const string Field_UserTag_UserName = "userName";
        /// <summary>
        /// This column is defined as a plain string in GetUserTagSchema. This class adds no further
        /// rule for it.
        /// </summary>
        public const string Field_UserTag_Password = "password";
        public const string Field_UserTag_NickName = "nickName";
        /// <summary>
        /// GetUserTagSchema types this column as int.
        /// </summary>
        public const string Field_UserTag_Coin = "coin";
        public const string Field_UserTag_RegistTime = "registTime";

        /// <summary>独户标识登陆记录文档名称 </summary>
        public const string Doc_LoginUserTagRecord = "LoginUserTagRecord";
        /// <summary>
        /// This is the only field specific to the login record document. The login schema reuses
        /// the user tag id and user name fields.
        /// </summary>
        public const string Field_UserTag_LoginTime = "loginTime";

        /// <summary>验证码记录文档名称 </summary>
        public const string Doc_ValidationRecord = "ValidationRecord";
        /// <summary>
        /// These fields make up the validation record table with the row key. Note that "SendTime"
        /// starts with a capital letter, while its siblings are lower camel case.
        /// </summary>
        public const string Field_ValidationRecord_SessionId = "sessionId";
        public const string Field_ValidationRecord_Way = "way";
        public const string Field_ValidationRecord_Code = "code";
        public const string Field_ValidationRecord_SendTime = "SendTime";
        #endregion


        #region 全局数据表常量定义
        /// <summary>
        /// This names the global label log document. Only its name is defined here.
        /// </summary>
        public const string Doc_LabelLogsDocument = "LabelLogDocs";
        #endregion


        #region 系统版权自动生成规则常量定义
        /// <summary>
        /// These rule fields are lower camel case ("ruleId", "ruleName", "isDefaultUse").
        /// </summary>
        public const string Field_RuleInst_Id = "ruleId";
        public const string Field_RuleInst_Caption = "ruleName";
        public const string Field_RuleInst_Default = "isDefaultUse";
        #endregion


        #region 附件常量定义
        /// <summary>附件数据包大小 </summary>
        public const long Attach_PacageSize = 1024 * 512;
        /// <summary>
        /// Attach_PacageSize above evaluates to 1024 × 512 = 524,288, held as a long. The
        /// attachment fields that follow use F-prefixed Pascal-case names.
        /// </summary>
        public const string Doc_AttachDocument = "Attachment";
        public const string Field_Attach_FileName = "FFileName";
        public const string Field_Attach_FileSize = "FFileSize";
        public const string Field_Attach_CreateTime = "FCreateTime";
        public const string Field_Attach_Creator = "FCreator";
        public const string Field_Attach_CreateDomainNumber = "FCreateDomainNumber";
        public const string Field_Attach_CreateDomainName = "FCreateDomainName";
        public const string Field_Attach_FileCode = "FFileCode";
        /// <summary>
        /// The file data field sits beside FFileCode and FFileSize. This class defines no schema
        /// for the attachment document.
        /// </summary>
        public const string Field_Attach_FileData = "FFileData";
        #endregion


        #region 订单相关常量定义
        /// <summary>
        /// Order fields are short F-prefixed names. Some are abbreviated (FBaseLen, FSrvLen,
        /// FInvoLnkMan), so always use the constants rather than retyping the strings.
        /// </summary>
        public const string Doc_Order = "T_Orders";
        public const string Field_Order_OrderNumber = "FNumber";
        public const string Field_Order_OrderDomain = "FDomain";
        public const string Field_Order_OrderType = "FOrderType";
        public const string Field_Order_PayType = "FPayType";
        public const string Field_Order_State = "FState";
        public const string Field_Order_Memo = "FMemo";
        /// <summary>
        /// The order stores its base, added-user, added-space and service figures in separate
        /// fields: FBaseLen, FBasePrice, FAddUser, FUserPrice, FAddSize, FSpacePrice and FSrvLen.
        /// </summary>
        public const string Field_Order_BaseLength = "FBaseLen";
        public const string Field_Order_BasePrice = "FBasePrice";
        public const string Field_Order_AddUserCount = "FAddUser";
        public const string Field_Order_UserPrice = "FUserPrice";
        public const string Field_Order_AddSpaceSize = "FAddSize";
        public const string Field_Order_SpacePrice = "FSpacePrice";
        public const string Field_Order_ServiceLength = "FSrvLen";
        /// <summary>
        /// FAmount and FPaidAmount are separate fields. FPaidAmount sits beside the pay type and
        /// state codes below.
        /// </summary>
        public const string Field_Order_Amount = "FAmount";
        public const string Field_Order_PaidAmount = "FPaidAmount";
        /// <summary>
        /// There are three time fields for the validity period: booking (FBookTime), activation
        /// (FActiveTime) and expiry (FExpiryTime).
        /// </summary>
        public const string Field_Order_BookActiveTime = "FBookTime";
        public const string Field_Order_ActiveTime = "FActiveTime";
        public const string Field_Order_ExpiryTime = "FExpiryTime";
        public const string Field_Order_Creator = "FCreator";
        public const string Field_Order_CreateTime = "FCreateTime";
        public const string Field_Order_ConfirmTime = "FConfirmTime";
        public const string Field_Order_Confirmer = "FConfirmer";
        public const string Field_Order_VoucherInfo = "FVoucherInfo";
        /// <summary>
        /// The invoice fields follow. FInvoAddress and FInvoLnkMan are abbreviated, and FInvoceTime
        /// is spelled as shown.
        /// </summary>
        public const string Field_Order_ReqInvoice = "FReqInvoice";
        public const string Field_Order_InvoiceTitle = "FInvoiceTitle";
        public const string Field_Order_InvoiceAddress = "FInvoAddress";
        public const string Field_Order_InvoiceLinkMan = "FInvoLnkMan";
        public const string Field_Order_InvoiceLinkManTel = "FInvoLnkManTel";
        public const string Field_Order_IsInvoiced = "FIsInvoiced";
        public const string Field_Order_InvoiceNumber = "FInvoiceNumber";
        /// <summary>
        /// The stored name is "FInvoceTime" while the member is InvoiceTime. Lookups must use the
        /// value.
        /// </summary>
        public const string Field_Order_InvoiceTime = "FInvoceTime";
        public const string Field_Order_Memo2 = "FMemo2";
        public const string Field_Order_FDomainName = "FDomainName";
        public const string Field_Order_FBaseUserCount = "FBaseUserCount";
        public const string Field_Order_FBaseID = "FBaseID";
        public const string Field_Order_FPrintNumber = "FPrintNumber";
        /// <summary>功能类型 订单表字段 </summary>
        public const string Field_Order_FFuncType = "FFuncType";
        public const string Field_Order_FInterType = "FInterType";
        public const string Field_Order_FTotalUser = "FTotalUser";

        /// <summary>
        /// The order type codes run from 0 to 9 without gaps. They are meant for the FOrderType
        /// field.
        /// </summary>
        public const int Val_OrderType_Free = 0;
        public const int Val_OrderType_Trial = 1;
        public const int Val_OrderType_Base = 2;
        public const int Val_OrderType_Expend = 3;
        public const int Val_OrderType_Give = 4;
        public const int Val_OrderType_All = 5;
        public const int Val_OrderType_BuyMeal = 6;
        public const int Val_OrderType_ReNew = 7;
        public const int Val_OrderType_Change = 8;
        public const int Val_OrderType_BuyUser = 9;

        /// <summary>
        /// These are the pay type codes for FPayType: 0 for none, 1 and 2 for the two payment
        /// channels named.
        /// </summary>
        public const int Val_OrderPayType_None = 0;
        public const int Val_OrderPayType_Alipay = 1;
        public const int Val_OrderPayType_Bank = 2;

        /// <summary>
        /// The order state codes are 0 to 3 in sequence, then jump to 99 for the blank-out state. A
        /// range check that assumes codes 0 to 3 would reject 99.
        /// </summary>
        public const int Val_OrderState_None = 0;
        public const int Val_OrderState_Payed = 1;
        public const int Val_OrderState_Confirmed = 2;
        public const int Val_OrderState_Outdate = 3;
        public const int Val_OrderState_BlankOut = 99;
        #endregion 订单


        #region 权限按钮常量定义

        /// <summary>基本(单品条码)码权限按钮名称组 </summary>
        public static IgnoreCaseHashtable BaseLabel_Permission = new IgnoreCaseHashtable()
        {
            {"CanAdd","Global_BaseLabelPermission_CanAdd"}
            ,{"CanModify","Global_BaseLabelPermission_CanModify"}
            ,{"CanDelete","Global_BaseLabelPermission_CanDelete"}
            ,{"CanPrint","Global_BaseLabelPermission_CanPrint"}
            ,{"Import","Global_BaseLabelPermission_Import"}
            ,{"Export","Global_BaseLabelPermission_Export"}
        };

        /// <summary>标签云-序列(批量条码)码页权限按钮名称组 </summary>
        public static IgnoreCaseHashtable SerialLabel_Permiession = new IgnoreCaseHashtable()
        {
            {"Append","Global_SerialLabelPermission_Append"}
            ,{"CodeRule","Global_SerialLabelPermission_CodeRule"}
            ,{"LabelFolder","Global_SerialLabelPermission_LabelFolder"}
            ,{"InputSource","Global_SerialLabelPermission_InputSource"}
            ,{"ImportSource","Global_SerialLabelPermission_ImportSource"}
            ,{"ExportSource","Global_SerialLabelPermission_ExportSource"}
            ,{"DeleteSource","Global_SerialLabelPermission_DeleteSource"}
            ,{"Print","Global_SerialLabelPermission_Print"}
            ,{"ExportLable","Global_SerialLabelPermission_ExportLable"}
            ,{"BlankOutLabel","Global_SerialLabelPermission_BlankOutLabel"}
            ,{"DeleteLabel","Global_SerialLabelPermission_DeleteLabel"}
        };

        /// <summary>条码云-ERP加密插件功能页面权限按钮名称组 </summary>
        public static IgnoreCaseHashtable ErpSerialLabel_Permiession = new IgnoreCaseHashtable()
        {
            {"Append","Global_SerialLabelPermission_Append"}
            ,{"CodeRule","Global_SerialLabelPermission_CodeRule"}
            ,{"LabelFolder","Global_SerialLabelPermission_LabelFolder"}
            ,{"Print","Global_SerialLabelPermission_Print"}
            ,{"ExportLable","Global_SerialLabelPermission_ExportLable"}
            ,{"BlankOutLabel","Global_SerialLabelPermission_BlankOutLabel"}
            ,{"DeleteLabel","Global_SerialLabelPermission_DeleteLabel"}
        };

        /// <summary>标签云权限按钮名称组 </summary>
        public static IgnoreCaseHashtable ShareLabel_Permiession = new IgnoreCaseHashtable()
        {
            {"Append","Global_SerialLabelPermission_Append"}
            ,{"CodeRule","Global_SerialLabelPermission_CodeRule"}
            ,{"LabelFolder","Global_SerialLabelPermission_LabelFolder"}
            ,{"InputSource","Global_SerialLabelPermission_InputSource"}
            ,{"ImportSource","Global_SerialLabelPermission_ImportSource"}
            ,{"ExportSource","Global_SerialLabelPermission_ExportSource"}
            ,{"DeleteSource","Global_SerialLabelPermission_DeleteSource"}
            ,{"NewShareData","Global_SerialLabelPermission_ShareData"}
            ,{"UnShareData","Global_SerialLabelPermission_UnShareData"}
            ,{"Print","Global_SerialLabelPermission_Print"}
            ,{"ExportLable","Global_SerialLabelPermission_ExportLable"}
            ,{"BlankOutLabel","Global_SerialLabelPermission_BlankOutLabel"}
            ,{"DeleteLabel","Global_SerialLabelPermission_DeleteLabel"}
        };

        /// <summary>标签云-供应渠道分享的标签功能页权限按钮名称组 </summary>
        public static IgnoreCaseHashtable SupplierLabel_Permission = new IgnoreCaseHashtable()
        {
            {"Append","Global_SerialLabelPermission_Append"}
            ,{"ExportSource","Global_SerialLabelPermission_ExportSource"}
            ,{"LabelFolder","Global_SerialLabelPermission_LabelFolder"}
            ,{"ExportLable","Global_SerialLabelPermission_ExportLable"}
            ,{"BlankOutLabel","Global_SerialLabelPermission_BlankOutLabel"}
        };

        /// <summary>标签云-防伪码页权限按钮名称组 </summary>
        public static IgnoreCaseHashtable AntiFakeLabel_Permiession = new IgnoreCaseHashtable()
        {
            {"Append","Global_SerialLabelPermission_Append"}
            ,{"CodeRule","Global_SerialLabelPermission_CodeRule"}
            ,{"ExportSource","Global_SerialLabelPermission_ExportSource"}
            ,{"Print","Global_SerialLabelPermission_Print"}
            ,{"ExportLable","Global_SerialLabelPermission_ExportLable"}
            ,{"BlankOutLabel","Global_SerialLabelPermission_BlankOutLabel"}
            ,{"DeleteLabel","Global_SerialLabelPermission_DeleteLabel"}
        };

        #endregion 权限按钮常量定义


        #region 远程功能插件配置常量定义
        /// <summary>
        /// This names the plug-in app list document. GetErpPlugsSchema builds its table from the
        /// Field_ErpPlugs_ names below.
        /// </summary>
        public const string Doc_ErpPlugs = "T_AppPlugs";

        public const string Field_ErpPlugs_AppKey = "appKey";
        public const string Field_ErpPlugs_InstanceKey = "instanceKey";
        /// <summary>
        /// "appInstanceKey" is also the value of Field_PlugFunc_AppInstanceKey, so both documents
        /// use the same field name for it.
        /// </summary>
        public const string Field_ErpPlugs_AppInstanceKey = "appInstanceKey";
        public const string Field_ErpPlugs_AppInstanceName = "appInstanceName";
        public const string Field_ErpPlugs_BuyTime = "time";
        /// <summary>
        /// The member is AppInfo but the field is stored as "Config". GetErpPlugsSchema types it as
        /// a string.
        /// </summary>
        public const string Field_ErpPlugs_AppInfo = "Config";
        /// <summary>
        /// GetErpPlugsSchema types the "inited" field as bool.
        /// </summary>
        public const string Field_ErpPlugs_InitState = "inited";

        /// <summary>
        /// This names the plug-in function configuration document. This class defines field names
        /// for it but no schema method.
        /// </summary>
        public const string Doc_ErpPlugFuncs = "T_AppPlug_Configs";

        /// <summary>
        /// Each configuration row is named by app id, app instance key and function key, and
        /// carries an "enable" flag.
        /// </summary>
        public const string Field_PlugFunc_AppId = "appId";
        public const string Field_PlugFunc_AppInstanceKey = "appInstanceKey";
        public const string Field_PlugFunc_FuncKey = "funcKey";
        public const string Field_PlugFunc_Enable = "enable";


        /// <summary>
        /// The label type field holds one of the three codes that follow: 0, 1 or 2.
        /// </summary>
        public const string Field_LabelType = "FLabelType";              //唯一或序列类型
        public const int Val_GeneralLabel = 0;                 //普通
        public const int Val_ContainerLabel = 1;               //容器
        public const int Val_DeductibleLabel = 2;              //可抵扣


        #region 装箱插件常量定义
        /// <summary>
        /// The package head table and detail table are named separately. Their fields are defined
        /// just below.
        /// </summary>
        public const string DATABASE_HEADTABLENAME = "PackageDocs";              //装箱插件独有的数据表(表头) 

        /// <summary>
        /// The detail table is linked to its head through TABLEFIELD_DETAIL_PARENTID.
        /// </summary>
        public const string DATABASE_DETAILTABLENAME = "PackageDetailDocs";      //装箱插件独有的数据表(表体)

        /// <summary>
        /// The head barcode field has the same value as Field_Barcode ("FBarcode").
        /// </summary>
        public const string TABLEFIELD_HEAD_BARCODE = "FBarcode";       //装箱插件 表头 关联码字段
        public const string TABLEFIELD_HEAD_MEMO = "FMEMO";             //装箱插件 表头 备注字段
        public const string TABLEFIELD_HEAD_CREATEDATE = "FCREATEDATE"; //装箱插件 表头 装箱日期字段
        /// <summary>
        /// The package tables use "FRowID" as their row key, not "__ROWID__" as the schema methods
        /// of this class do.
        /// </summary>
        public const string TABLEFIELD_HEAD_ROWID = "FRowID";           //装箱插件 表头 RowID系统逻辑主键字段
        public const string TABLEFIELD_HEAD_FUNCKEY = "FFUNCKEY";       //装箱插件 表头 功能Key字段

        /// <summary>
        /// The detail row key uses the same name as the head row key.
        /// </summary>
        public const string TABLEFIELD_DETAIL_ROWID = "FRowID";            //装箱插件 表体 RowID系统逻辑主键字段
        public const string TABLEFIELD_DETAIL_BARCODE = "FBarcode";        //装箱插件 表体 关联码字段
        /// <summary>
        /// This has the same value as Field_ForeignKey ("__PARENTID__"), so detail rows carry the
        /// parent key under the common foreign key name.
        /// </summary>
        public const string TABLEFIELD_DETAIL_PARENTID = "__PARENTID__";   //装箱插件 表体 看板父级ID字段
        #endregion


        #endregion 远程功能插件配置常量定义



        /// <summary>
        /// 模块类型-查询模块
        /// </summary>
        public const string LabelModel_QueryProvider = "queryProvider";
        /// <summary>
        /// 模块类型-专门支系统其它模块签名存储
        /// </summary>
        public const string LabelModel_StoreProvider = "storeProvider";




        #region 内部工具函数
        /// <summary>
        /// 返回数据记录集导出记录数量
        /// </summary>
        internal static int RecordLimitCount
        {
            // The getter does its work on every access and caches nothing. A change to the setting
            // takes effect on the next read.
            get
            {
                // This reads the setting "DefaultRecordLimitCount" as a string from the global
                // settings.
                string limitStr = GlobalSetting.GetParamValue("DefaultRecordLimitCount");
                // A missing (null) or empty setting gives the fixed default of 2000.
                if (string.IsNullOrEmpty(limitStr)) return 2000;
                // int.Parse turns "5000" into 5000 and accepts surrounding white space. It throws
                // FormatException for text such as "abc" and OverflowException for values outside
                // the int range. There is no range check, so "-1" comes back as -1.
                return int.Parse(limitStr);
            }
        }
        #endregion 内部工具函数
        

        #region 操作系统常用接口

        /// <summary>
        /// This loads "&lt;fileKey&gt;.png" from the "Images" folder of the Key_System group and
        /// returns it as a System.Drawing.Image. For example, "logo" becomes "logo.png".
        /// </summary>
        public static System.Drawing.Image GetImageFile(string fileKey)
        {
            // The file service is resolved by the registration name "ServerObj" on each call.
            // Unity's Resolve throws if no type is registered under that name.
            var fileOpt = Selvirio.Common.Global.Instance.Container.Resolve<IFileServices>("ServerObj");
            // The file name is built by string concatenation, so a null fileKey turns into ".png"
            // rather than an exception at this point.
            var bytes = fileOpt.LoadFile(Key_System, "Images", fileKey + ".png");

            // A missing file comes back as null and becomes an SelvirioException naming the key, so
            // callers never get a null image.
            if (bytes == null)
            {
                throw new SelvirioException(fileKey + " 图片资源不存在");
            }

            // The stream is not disposed here. GDI+ needs the source stream of an image from
            // Image.FromStream for as long as the image is in use, so closing it early could break
            // later drawing or saving.
            System.IO.MemoryStream Buffer = new System.IO.MemoryStream(bytes);
            // Image.FromStream throws ArgumentException when the bytes are not a valid image.
            var img = System.Drawing.Image.FromStream(Buffer);
            return img;
        }

        #endregion



        #region 文档数据表结构


        /// <summary>
        /// Each call returns a new, empty table named Doc_LabelFolderDocument, with the row key
        /// first and the folder fields after it. Callers may change their copy freely.
        /// </summary>
        public static DataTable GetLabelFolderSchema()
        {
            DataTable dataTable = new DataTable() { TableName = Doc_LabelFolderDocument };
            dataTable.AddColumn(Field_LogicKey, typeof(Guid), "");
            // The folder entity name is added as a Guid column here, right after the row key.
            dataTable.AddColumn(Doc_LabelFolderEntityDocument, typeof(Guid), "");

            dataTable.AddColumn(Field_LabelFolder_Number, typeof(string), "");
            dataTable.AddColumn(Field_LabelFolder_Caption, typeof(string), "");
            dataTable.AddColumn(Field_LabelFolder_Creator, typeof(string), "");
            // The creation and modification times are the only DateTime columns. The state is an
            // int column and all the rest are strings.
            dataTable.AddColumn(Field_LabelFolder_CreateTime, typeof(DateTime), "");
            dataTable.AddColumn(Field_LabelFolder_CreateDomainNumber, typeof(string), "");
            dataTable.AddColumn(Field_LabelFolder_CreateDomainName, typeof(string), "");
            dataTable.AddColumn(Field_LabelFolder_OwnerDomain, typeof(string), "");
            dataTable.AddColumn(Field_LabelFolder_Modifier, typeof(string), "");
            dataTable.AddColumn(Field_LabelFolder_ModifyTime, typeof(DateTime), "");
            dataTable.AddColumn(Field_LabelFolder_Memo, typeof(string), "");
            // The int state column holds the Val_LabelFolder_State codes 0, 1 or 2.
            dataTable.AddColumn(Field_LabelFolder_State, typeof(int), "");
            return dataTable;
        }


        /// <summary>
        /// This builds the validation record table: row key, session id, way, code and send time.
        /// Only the send time is a DateTime; the others are strings.
        /// </summary>
        public static DataTable GetValidationRecordSchema()
        {
            DataTable dataTable = new DataTable() { TableName = Doc_ValidationRecord };
            dataTable.AddColumn(Field_LogicKey, typeof(Guid), "");
            dataTable.AddColumn(Field_ValidationRecord_SessionId, typeof(string), "");
            dataTable.AddColumn(Field_ValidationRecord_Way, typeof(string), "");
            dataTable.AddColumn(Field_ValidationRecord_Code, typeof(string), "");
            dataTable.AddColumn(Field_ValidationRecord_SendTime, typeof(DateTime), "");
            return dataTable;
        }

        /// <summary>
        /// This builds a fresh user tag table. The "id" column is Guid, coin is int, registration
        /// time is DateTime and the rest are strings.
        /// </summary>
        public static DataTable GetUserTagSchema()
        {
            DataTable dataTable = new DataTable() { TableName = Doc_UserTag };
            dataTable.AddColumn(Field_LogicKey, typeof(Guid), "");
            dataTable.AddColumn(Field_UserTag_UserTag, typeof(Guid), "");
            dataTable.AddColumn(Field_UserTag_UserName, typeof(string), "");
            dataTable.AddColumn(Field_UserTag_Password, typeof(string), "");
            dataTable.AddColumn(Field_UserTag_NickName, typeof(string), "");
            dataTable.AddColumn(Field_UserTag_Coin, typeof(int), "");
            dataTable.AddColumn(Field_UserTag_RegistTime, typeof(DateTime), "");
            return dataTable;
        }
        /// <summary>
        /// The login record table reuses the Guid id and user name columns of the user tag table
        /// and adds the login time, so the two tables share column names.
        /// </summary>
        public static DataTable GetLoginUserTagRecordSchema()
        {
            DataTable dataTable = new DataTable() { TableName = Doc_LoginUserTagRecord };
            dataTable.AddColumn(Field_LogicKey, typeof(Guid), "");
            dataTable.AddColumn(Field_UserTag_UserTag, typeof(Guid), "");
            dataTable.AddColumn(Field_UserTag_UserName, typeof(string), "");
            dataTable.AddColumn(Field_UserTag_LoginTime, typeof(DateTime), "");
            return dataTable;
        }

        /// <summary>远程防伪查询记录文档表结构定义 </summary>
        public static DataTable GetAntiFakeQueryRecordSchema()
        {
            // This builds the query record table: a Guid row key, a DateTime query time, and
            // strings for code, IP address, machine type, machine code, user tag and city.
            DataTable dataTable = new DataTable() { TableName = Doc_AntiFakeQueryRecord };
            dataTable.AddColumn(Field_LogicKey, typeof(Guid), "");
            dataTable.AddColumn(Field_AntiFakeQueryRecord_Code, typeof(string), "");
            dataTable.AddColumn(Field_AntiFakeQueryRecord_IPAddress, typeof(string), "");
            dataTable.AddColumn(Field_AntiFakeQueryRecord_QueryTime, typeof(DateTime), "");
            dataTable.AddColumn(Field_AntiFakeQueryRecord_MachineType, typeof(string), "");
            dataTable.AddColumn(Field_AntiFakeQueryRecord_MachineCode, typeof(string), "");
            dataTable.AddColumn(Field_AntiFakeQueryRecord_UserTag, typeof(string), "");
            dataTable.AddColumn(Field_AntiFakeQueryRecord_City, typeof(string), "");
            return dataTable;
        }

        /// <summary>QueryView记录文档表结构定义 </summary>
        public static DataTable GetAntiFakeQueryViewSchema()
        {
            // This builds the view table of field, caption, data type text, display format and
            // function key as strings, with an int count.
            DataTable dataTable = new DataTable() { TableName = Doc_AntiFakeQueryView };
            dataTable.AddColumn(Field_LogicKey, typeof(Guid), "");
            dataTable.AddColumn(Field_AntiFakeQueryView_Field, typeof(string), "");
            dataTable.AddColumn(Field_AntiFakeQueryView_Caption, typeof(string), "");
            dataTable.AddColumn(Field_AntiFakeQueryView_DataTypeStr, typeof(string), "");
            dataTable.AddColumn(Field_AntiFakeQueryView_DisplayFormat, typeof(string), "");
            dataTable.AddColumn(Field_AntiFakeQueryView_FuncKey, typeof(string), "");
            dataTable.AddColumn(Field_AntiFakeQueryView_Count, typeof(int), "");
            return dataTable;
        }

        /// <summary>
        /// The index table combines the common barcode field with the index fields code, domain
        /// number and function key, all typed as strings after the Guid row key.
        /// </summary>
        public static DataTable GetAntiFakeGlobalIndexSchema()
        {
            DataTable dataTable = new DataTable() { TableName = Doc_AntiFakeGlobalIndex };
            dataTable.AddColumn(Field_LogicKey, typeof(Guid), "");
            dataTable.AddColumn(Field_Barcode, typeof(string), "");
            dataTable.AddColumn(Field_AntiFakeGI_Code, typeof(string), "");
            dataTable.AddColumn(Field_AntiFakeGI_Owner, typeof(string), "");
            dataTable.AddColumn(Field_AntiFakeGI_FuncKey, typeof(string), "");
            return dataTable;
        }



        #region 远程UI插件配置表结构

        /// <summary>
        /// Erp插件App清单文档表结构
        /// </summary>
        public static DataTable GetErpPlugsSchema()
        {
            // This uses the DataTable(string) constructor, which sets TableName in the same way as
            // the object initializers in the other schema methods.
            DataTable dataTable = new DataTable(Doc_ErpPlugs);
            dataTable.AddColumn(Field_LogicKey, typeof(Guid), "");
            dataTable.AddColumn(Field_ErpPlugs_AppKey, typeof(string), "");
            dataTable.AddColumn(Field_ErpPlugs_InstanceKey, typeof(string), "");
            dataTable.AddColumn(Field_ErpPlugs_AppInstanceKey, typeof(string), "");
            dataTable.AddColumn(Field_ErpPlugs_AppInstanceName, typeof(string), "");
            dataTable.AddColumn(Field_ErpPlugs_BuyTime, typeof(DateTime), "");
            dataTable.AddColumn(Field_ErpPlugs_AppInfo, typeof(string), "");
            // The init state is the only bool column. BuyTime maps to the stored field "time" and
            // is typed DateTime.
            dataTable.AddColumn(Field_ErpPlugs_InitState, typeof(bool), "");
            return dataTable;
        }

        #endregion


        #endregion 文档数据表结构

    }
}
