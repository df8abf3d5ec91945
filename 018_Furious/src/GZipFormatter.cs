namespace Furious
{
    /// <summary>
    /// The gzip formatter of Selvirio.Formatter, offered under this framework's
    /// <see cref="IFormatter"/> (key "GZipFormatter").
    /// </summary>
    public class GZipFormatter : Selvirio.Formatter.GZipFormatter, IFormatter
    {
    }
}
