/*
 * Holds SCPI command headers as strings; two carry a {ch} placeholder for the channel.
 */
using VnaApplication.ViewModel;

namespace VnaApplication.Model
{
    public static class ScpiCommandsTemplates
    {
        public static string SetNumberOfChannels = ":SERV:CHAN:COUN";
        public static string SetNumberOfTraces = ":CALC{ch}:PAR:COUN";
        public static string SetActiveTrace = "SERVice:CHANnel{ch}:TRACe:ACTive";
    }
}
