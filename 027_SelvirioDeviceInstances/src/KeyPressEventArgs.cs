/*
 * Carries a hot key's key code and modifier to DeviceKeyDown and DeviceKeyUp handlers.
 */
using System;

namespace Selvirio.Device.Instances
{
    public class KeyPressEventArgs:EventArgs
    {
        public int KeyAscii { get; set; }

        public ModifierKey ModifierKey { get; set; }
    }
}
