/*
 * Carries a list of discovered instrument records together with the reason for the connection
 * update. The list reference is stored as given, so later changes by the sender are visible
 * through this message.
 */
using System.Collections.Generic;
using VnaApplication.Services.VnaApiInterface;

namespace VnaApplication.ViewModel.Messages
{
    public class TcalDiscoveryMessage
    {
        public List<InstrumentRecord> DiscoverdInstruments { get; private set; }
        public CONNECTION_UPDATE_REASON Reason { get; private set; }

        public TcalDiscoveryMessage(List<InstrumentRecord> discoverdInstruments, CONNECTION_UPDATE_REASON reason)
        {
            DiscoverdInstruments = discoverdInstruments;
            Reason = reason;
        }
    }
}
