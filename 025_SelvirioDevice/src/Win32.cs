using System.Runtime.InteropServices;

namespace Selvirio.Device
{
    /// <summary>
    /// Windows CE 声音接口
    /// </summary>
    internal static class Win32
    {
        /// <summary>
        /// Plays a sound held in memory (flag SND_MEMORY 0x4, with SND_ASYNC 0x1).
        /// </summary>
        [DllImport("coredll.dll")]
        public static extern bool sndPlaySound(byte[] soundData, int flags);
    }
}
