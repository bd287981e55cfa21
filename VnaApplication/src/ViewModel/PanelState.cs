namespace VnaApplication.ViewModel
{
    /// <summary>
    /// Visibility states of the side panel, from fully hidden to fully shown.
    /// </summary>
    public enum PanelState
    {
        /// <summary>
        /// All panels are hidden
        /// </summary>
        AllClosed,
        /// <summary>
        /// Only the base panel which shows menu names is visible
        /// </summary>
        BasePanelOnly,
        /// <summary>
        /// The entire side bar is visible
        /// </summary>
        BasePanelAndShortcuts,
    };
}
