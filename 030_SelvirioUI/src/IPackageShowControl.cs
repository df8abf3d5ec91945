namespace Selvirio.UI
{
    /// <summary>
    /// The zero members are what an unset field of these enum types holds.
    /// </summary>
    public enum ViewItemDeleteMode
    {
        AlwaysDeleteOneRow = 0,
        DeleteByGroupRows
    }
    public enum PackageShowMode
    {
        OnlyShowHead = 0,
        ShowAllItems
    }
}
