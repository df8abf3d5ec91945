namespace Selvirio.UI
{
    /// <summary>
    /// The zero members are what an unset field of these enum types holds.
    /// </summary>
    public enum ViewItemDeleteMode
    {
        AlwaysDeleteOneRow = 0,
        DeleteByGroupRows,
        // The names 001's handheld screens use: each deletes the one row chosen.
        OnlyGeneral = AlwaysDeleteOneRow,
        Single = AlwaysDeleteOneRow
    }
    public enum PackageShowMode
    {
        OnlyShowHead = 0,
        ShowAllItems,
        // The names 001's handheld screens use: the packing screen lists a box as one row, the
        // physical count lists every item.
        Standard = OnlyShowHead,
        Table = ShowAllItems
    }
}
