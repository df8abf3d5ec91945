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
        CompactClient=2,
        /// <summary>The names 030's UserManagerForm uses: a client user, the developer client's administrator.</summary>
        Client=AppClient,
        Administrator=DevClient
    }
}
