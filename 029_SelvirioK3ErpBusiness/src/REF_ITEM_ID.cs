namespace Furious.Lang.Definitions
{
    /// <summary>
    /// 流水号扩展类型 (ExtendType of the barcode sequence script)
    /// </summary>
    public enum REF_ITEM_ID
    {
        T_MELNOMEX_STMBARCODE
    }
}
