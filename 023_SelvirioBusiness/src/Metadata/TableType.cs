namespace Selvirio.Business.Metadata
{
    /// <summary>
    /// 元数据表类型(FTableType): 1 源表, 2 逻辑表
    /// </summary>
    public enum TableType : int
    {
        Source = 1,
        Logical = 2
    }
}
