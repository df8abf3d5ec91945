namespace Selvirio.Properties
{
    /// <summary>
    /// The resources the code reads. The licence public key is not shipped: without it no
    /// license.lic verifies (RuntimeCheck refuses the file) and only the no-file default grant remains.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Hex RSA public key blob that signs license.lic; not part of this build.
        /// </summary>
        internal static string publicKey
        {
            get { return null; }
        }
    }
}
