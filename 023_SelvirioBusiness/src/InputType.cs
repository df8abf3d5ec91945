using System;

namespace Selvirio.Business
{
    /// <summary>
    /// ReadOnly sits at -1, below the editable types, which start at zero.
    /// </summary>
    public enum InputType : int
    {
        ReadOnly = -1,
        String = 0,
        Float = 1,
        Int = 2,
        Lookup = 3,
        DateTime = 4,

        // The handheld screens' names for the same inputs.
        TextBox = String,
        Number = Float,
        FindText = Lookup,
        Date = DateTime
    }
}
