namespace VnaApplication.ViewModel.Messages
{
    /// <summary>
    /// Life cycle of an operation. Canceled and Failed are end states, just like Completed.
    /// </summary>
    public enum OperationState : int
    {
        /// <summary>
        /// The message not started
        /// </summary>
        NotStarted,

        /// <summary>
        /// The message has been started
        /// </summary>
        Started,
        /// <summary>
        /// The message has been completed
        /// </summary>
        Completed,

        /// <summary>
        /// The user canceled the operation
        /// </summary>
        Canceled,

        /// <summary>
        /// The operation failed
        /// </summary>
        Failed,
    }
}
