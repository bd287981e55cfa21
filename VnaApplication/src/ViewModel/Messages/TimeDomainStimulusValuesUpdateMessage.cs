/*
 * Carries new time-domain stimulus values for one channel and trace. All three values are set once
 * in the constructor and can't be changed from outside.
 */
using VnaApplication.Services.VnaApiInterface;

namespace VnaApplication.ViewModel.Messages
{
    public class TimeDomainStimulusValuesUpdateMessage
    {
        public int Channel { get; private set; }
        public int Trace { get; private set; }
        public TimeDomainStimulusValues TimeDomainStimulusValues { get; private set; }

        public TimeDomainStimulusValuesUpdateMessage(int channel, int trace, TimeDomainStimulusValues timeDomainStimulusValues)
        {
            Channel = channel;
            Trace = trace;
            TimeDomainStimulusValues = timeDomainStimulusValues;
        }
    }
}
