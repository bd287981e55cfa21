namespace VnaApplication.ViewModel.Messages
{
    /// <summary>
    /// Sent when the active channel changes
    /// </summary>
    public class ActiveChannelChangeMessage
    {
        public ActiveChannelChangeMessage(int newChannel)
        {
            NewChannel = newChannel;
        }

        public int? NewChannel { get; private set; }
    }
}
