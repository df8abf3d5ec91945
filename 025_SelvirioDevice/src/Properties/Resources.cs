namespace Selvirio.Device.Properties
{
    /// <summary>
    /// 提示音资源 (blank placeholders: the sound files are not in the repository)
    /// </summary>
    internal static class Resources
    {
        internal static byte[] Info
        {
            get { return new byte[0]; }
        }

        internal static byte[] finish
        {
            get { return new byte[0]; }
        }

        internal static byte[] error
        {
            get { return new byte[0]; }
        }

        internal static byte[] warn
        {
            get { return new byte[0]; }
        }
    }
}
