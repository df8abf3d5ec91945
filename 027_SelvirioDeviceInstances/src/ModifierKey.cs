/*
 * Mirrors the Windows CE KeyModifiers values as integers, so a cast between the two enums keeps
 * the same modifier.
 */
namespace Selvirio.Device.Instances
{
    public enum ModifierKey
    {
        None = (int)Microsoft.WindowsCE.Forms.KeyModifiers.None,

        Alt = (int)Microsoft.WindowsCE.Forms.KeyModifiers.Alt,

        Control = (int)Microsoft.WindowsCE.Forms.KeyModifiers.Control,

        Shift = (int)Microsoft.WindowsCE.Forms.KeyModifiers.Shift,

        Win = (int)Microsoft.WindowsCE.Forms.KeyModifiers.Win,
    }
}
