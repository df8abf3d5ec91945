namespace Selvirio.UI {
    /// <summary>
    /// 超类调用其自类的状态
    /// </summary>
    public enum UpdateStatus {
        /// <summary>
        /// The on initialization
        /// </summary>
        OnInitialization,

        /// <summary>
        /// The on edit mode
        /// </summary>
        OnEditMode,

        /// <summary>
        /// The names the dynamic forms use for the initial (view-mode) set-up of grids and columns
        /// </summary>
        Prepare = OnInitialization,
        View = OnInitialization
    };
}
