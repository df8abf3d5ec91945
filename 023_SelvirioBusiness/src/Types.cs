using System;
using System.Linq;

namespace Selvirio.Business
{
    /// <summary>
    /// Client is 0x1 and Supplier is 0x10, so the bits do not overlap and a partner can be both,
    /// for example 0x11; test membership with a bitwise AND rather than equality.
    /// </summary>
    [Flags]
    public enum PartnerType
    {
        /// <summary>
        /// 客户
        /// </summary>
        Client = 0x1,
        /// <summary>
        /// 供应商
        /// </summary>
        Supplier = 0x10
    }

    /// <summary>
    /// Lable设计器支持的字段数据类型
    /// </summary>
    [Serializable]
    public enum LabelFieldType
    {
       /// <summary>
       /// Values are numbered by position from Boolean = 0; inserting or reordering members changes
       /// the number of every later member.
       /// </summary>
       Boolean,Text,Int,Double,Date,Time,DateTime,Memo,Attachment,Lookup,Guid,
       // The types the LabelCloud label screens add, then the names they give the values above.
       Float,Image,ImageLink,VectorDiagram,Bignumber,
       Bool = Boolean,String = Text,MemoString = Memo,Integer = Int,Int32 = Int,Numeric = Double,Decimal = Double,Money = Double,
       SimpleDate = Date,SimpleTime = Time,SimpleDateTime = DateTime,File = Attachment,SubQuery = Lookup
    }

    /// <summary>
    /// 通知委托
    /// </summary>
    /// <param name="arguments">事件关联的数据集</param>
    public delegate void NotifyHandler(Common.IgnoreCaseHashtable arguments);

}
