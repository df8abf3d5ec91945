// Stand-in for AsGoodAsItGets' FormatterAssemblyStyle: whether type names are written with the assembly's
// full identity or only its simple name.
namespace AsGoodAsItGets.System.Runtime.Serialization.Formatters
{
    public enum FormatterAssemblyStyle
    {
        Simple = 0,
        Full = 1
    }
}
