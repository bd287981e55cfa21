using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace VnaApplication.Services.VnaApiInterface
{
    /// <summary>
    /// One discovered instrument or calibration module. The discovery wrappers fill it from 14
    /// native strings in this order.
    /// </summary>
    public class InstrumentRecord
    {
        public string UID { get; set; }
        public string Manufacturer { get; set; }
        public string ModelID { get; set; }
        public string HWVersion { get; set; }
        public string HWRevision { get; set; }
        public string MaintenanceID { get; set; }
        public string SerialNumber { get; set; }
        public string FirmwareVersion { get; set; }
        public string Name { get; set; }
        public string Capabilities { get; set; }
        public ActivationStatus ActivationStatus { get; set; }
        public ConnectionStatus ConnectionStatus { get; set; }
        public int ProcessId { get; set; }
        public string USB_UIDs { get; set; }

        /// <summary>
        /// For the discovery log.
        /// </summary>
        public override string ToString()
        {
            return $"UID:{UID}, Name:{Name}, Model:{ModelID}, Serial:{SerialNumber}, FW:{FirmwareVersion}, {ActivationStatus}, {ConnectionStatus}, PID:{ProcessId}";
        }
    }

    /// <summary>
    /// Time and length stimulus values of a time-domain trace.
    /// </summary>
    public class TimeDomainStimulusValues
    {
        public List<double> TimeDomainValues { get; set; }
        public List<double> LengthDomainValues { get; set; }
    }

    /// <summary>
    /// Result of a ripple test for one band. A class, so that callers can test it with "as" and
    /// null; read natively with Marshal.PtrToStructure.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class RippleTestResult : System.IComparable
    {
        public double RippleValue;

        /// <summary>State compares reported results with the ones it holds one by one (as IComparable):
        /// 0 when the values match, else 1.</summary>
        public int CompareTo(object obj) => RippleValue == ((RippleTestResult)obj).RippleValue ? 0 : 1;
    }
}
