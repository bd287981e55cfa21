/*
 * Signals that the vector data for one channel, trace and display data type has been refreshed.
 * Instances compare by value, so two notifications for the same channel, trace and type count as
 * equal, for example in sets or dictionaries.
 */
using VnaApplication.Services.VnaApiInterface;

namespace VnaApplication.ViewModel.Messages
{
    /// <summary>
    /// This message indicat that channel vector data have been refreasehed.
    /// it set in the channel page update call back. 
    /// </summary>
    public class PageUpdateMessage
    {
        private readonly int _channelNumber;
        public int ChannelNumber
        {
            get { return _channelNumber; }
        }
        private readonly int _traceNumber;
        public int TraceNumber
        {
            get { return _traceNumber; }
        }

        public DisplayDataType DisplayDataType { get; private set; }

        public PageUpdateMessage(int channelNumber, int traceNumber, DisplayDataType displayDataType)
        {
            _channelNumber = channelNumber;
            _traceNumber = traceNumber;
            DisplayDataType = displayDataType;
        }
        /// <summary>
        /// Equal only to another PageUpdateMessage with the same channel, trace and
        /// DisplayDataType; null or any other type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            PageUpdateMessage other = obj as PageUpdateMessage;
            if (other == null)
                return false;
            return (this.ChannelNumber == other.ChannelNumber && this.TraceNumber == other.TraceNumber && this.DisplayDataType == other.DisplayDataType );
        }

        /// <summary>
        /// The hash leaves out DisplayDataType, which still agrees with Equals because equal
        /// messages share channel and trace. XOR also collides: channel 1, trace 2 and channel 2,
        /// trace 1 both hash to 3.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ChannelNumber.GetHashCode() ^ this.TraceNumber.GetHashCode();
        }

        public override string ToString()
        {
            // The text shows channel and trace but not the display data type.
            return base.ToString() + " channel " + ChannelNumber.ToString() + " trace " + TraceNumber.ToString();
        }

    }
}
