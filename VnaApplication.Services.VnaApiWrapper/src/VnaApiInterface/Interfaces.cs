using System.Collections.Generic;

namespace VnaApplication.Services.VnaApiInterface
{
    /// <summary>
    /// Commands and debug trace of the instrument API.
    /// </summary>
    public interface IVnaApi
    {
        /// <summary>
        /// Sends one command, or several separated by ';', and returns the last reply.
        /// </summary>
        string SendScpiCommand(string scpiCmd);
        void GetAllVnaErrors();
        void VnaApiInitialize();
        void VnaApiDeinitialize();
        void VnaDebugTrace(TRACE_SEVERITY severity, string funcName, string message);
        void VnaSetDebugTraceSeverity(TRACE_SEVERITY severity);
        TRACE_SEVERITY VnaGetDebugTraceSeverity();
    }

    /// <summary>
    /// Holds the one subscriber that receives the instrument notifications.
    /// </summary>
    public interface IRegisterCallBacks
    {
        void Subscribe(IVnaApiCallback vnaApiCallbacks);
        void Unsubscribe();
    }

    /// <summary>
    /// Instrument notifications; they may arrive on any thread.
    /// </summary>
    public interface IVnaApiCallback
    {
        /// <summary>
        /// A null channel or trace means the property belongs to no channel or trace.
        /// </summary>
        void PropertyUpdate(string propertyPath, int? channel, int? trace, object propertyValue, object minValue, object maxValue);
        void MarkerPropertyUpdate(string propertyPath, int channel, int trace, int marker, object propertyValue, object minValue, object maxValue);
        void PageUpdate(int channelNumber, int traceNumber, int startIndex, int stopIndex, List<ComplexPointStruct> data, DisplayDataType displayDataType);
        void StimulusPointsUpdate(int channelNumber, List<double> stimulusValues);
        void TimeDomainStimulusPointsUpdate(int channelNumber, int traceNumber, TimeDomainStimulusValues timeDomainStimulusValues);
        void AddErrorUpdate(int scpiErrorId);
        void RemoveErrorUpdate();
    }

    /// <summary>
    /// Discovery of instruments (USB) or calibration modules (T-Cal).
    /// </summary>
    public interface IUSBDiscoverApi
    {
        void DiscoverInstruments();
        /// <summary>
        /// UID of the connected instrument; empty or null when none is connected.
        /// </summary>
        string GetConnectedInstrument();
        void RegisterDiscoverCallback(IUSBDiscoverCallBack discoverCallBack);
        void UnRegisterCallBack();
        void ActivateInstrument(string instrumentID);
        void DeactivateInstrument(string instrumentID);
    }

    public interface IUSBDiscoverCallBack
    {
        /// <summary>
        /// Called with the whole list after each discovery event.
        /// </summary>
        bool DiscoveredInstruments(List<InstrumentRecord> instruments, CONNECTION_UPDATE_REASON reason);
    }
}
