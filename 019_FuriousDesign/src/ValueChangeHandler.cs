namespace Furious.Design
{
    /// <summary>
    /// The change a frame makes inside FrameBase.RaiseComponentChange.
    /// </summary>
    public delegate void ValueChangeHandler();
}
