namespace VnaApplication.ViewModel.Messages
{
    /// <summary>
    ///  A message that is sent to tell other Classes wich sweep mode is chosen for trace display
    /// </summary>
    public class SweepRangeDisplayModeMessage
    {
        public SweepRangeDisplayModeMessage(SweepRangeDisplayMode displayMode, int channel)
        {
            DisplayMode = displayMode;
            Channel = channel;
        }

        public SweepRangeDisplayMode DisplayMode { get; private set; }
        public int Channel { get; private set; }
    }
}
