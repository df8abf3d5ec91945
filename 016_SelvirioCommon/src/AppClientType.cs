namespace Selvirio.Common
{
    /// <summary>
    /// Which client application the shared library is running under.
    /// </summary>
    public enum AppClientType
    {
        /// <summary>
        /// Numbers are explicit; keep them unchanged wherever they are stored as integers.
        /// </summary>
        AppClient=0,
        DevClient=1,
        CompactClient=2
    }
}
