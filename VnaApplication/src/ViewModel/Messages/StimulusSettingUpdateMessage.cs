using System.Collections.Generic;
using System.Linq;

namespace VnaApplication.ViewModel.Messages
{
    /// <summary>
    ///  Message to indicate that some [the channels?] stimulus settings have been changed, consumers of this message update ChannelData.StimulusValues
    /// and raise a PageUpdatempage.
    /// </summary>
    public class StimulusSettingUpdateMessage
    {
        /// <summary>
        /// Message to indicate that some [the channels?] stimulus settings have been changed, consumers of this message update ChannelData.StimulusValues
        /// and raise a PageUpdatempage.
        /// </summary>
        /// <param name="channelNumber">Channel number, this is not the window id.</param>
        /// <param name="stimulusPoints">List of stimulus values suitable for use as x values by ChannelData.StimulusValues</param>
        public StimulusSettingUpdateMessage(int channelNumber, IList<double> stimulusPoints)
        {
            ChannelNumber = channelNumber;
            StimulusValues = stimulusPoints;
        }
        
        public int ChannelNumber { get; private set; }
        public IList<double> StimulusValues { get; private set; }

        /// <summary>
        /// An empty StimulusValues list prints 0 for both ends. A null list throws.
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + string.Format(" Channel {0}", ChannelNumber) + string.Format(" Stimulus Range {0} - {1}", StimulusValues.FirstOrDefault().ToString(), StimulusValues.LastOrDefault().ToString());
        }
    }
}
