/*
 * Values combine a base kind, Compact 0x1 or Desktop 0x2, with 0x1000 or 0x2000, so GeneralDesktop
 * 0x1002 is Desktop plus 0x1000.
 */
namespace Furious.Authentication
{
    public enum ClientProgramType
    {
        None = 0x0,
        Compact = 0x1,
        Desktop = 0x2,
        GeneralDesktop = 0x1002,
        RunTimeDesign = 0x2002,
        GenrealCompact = Compact | 0x1000,
        FixedAssetsCompact = Compact | 0x2000,
        ErpPocketPC = GenrealCompact,
        InventoryClient = FixedAssetsCompact,
    }
}
