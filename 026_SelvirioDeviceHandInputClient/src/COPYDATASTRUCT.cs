using System;
using System.Runtime.InteropServices;

namespace Selvirio.Device.HandInputClient
{
    /// <summary>
    /// WM_COPYDATA data block: dwData at offset 0, cbData at 4, lpData at 8 (32-bit Windows CE),
    /// the layout HandInputBarcodeDevice reads.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct COPYDATASTRUCT
    {
        public int dwData;
        public int cbData;
        public IntPtr lpData;
    }
}
