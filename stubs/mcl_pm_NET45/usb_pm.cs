// Stand-in for a device: the driver assembly mcl_pm_NET45 of a USB power sensor, which is not
// served here. It simulates one sensor plainly (fixed serial and model, a reading computed from the
// frequency, no randomness) and holds only the members that MCL_PM_Declarations (MCL_PM_TCP_Server) calls.
using System.Globalization;

namespace mcl_pm_NET45
{
    /// <summary>One simulated USB power sensor.</summary>
    public class usb_pm
    {
        /// <summary>Serial number of the one simulated sensor.</summary>
        private const string SimulatedSerial = "11900000001";
        /// <summary>Model name of the one simulated sensor.</summary>
        private const string SimulatedModel = "PWR-SIM-6G";

        private bool _open;

        /// <summary>Measurement frequency in MHz.</summary>
        public double Freq { get; set; }

        /// <summary>Averaging mode, stored as set.</summary>
        public short AVG { get; set; }

        /// <summary>Number of readings averaged, stored as set.</summary>
        public short AvgCount { get; set; } = 1;

        /// <summary>Opens the first sensor found: returns 1 (the simulated sensor is always there).</summary>
        public short Open_AnySensor()
        {
            _open = true;
            return 1;
        }

        /// <summary>Opens the sensor with this serial: 1 if it is the simulated one, else 0.</summary>
        public short Open_Sensor(ref string serial)
        {
            _open = serial == SimulatedSerial;
            return (short)(_open ? 1 : 0);
        }

        public void Close_Sensor()
        {
            _open = false;
        }

        /// <summary>Serials of the sensors present (one).</summary>
        public void Get_Available_SN_List(ref string list)
        {
            list = SimulatedSerial;
        }

        /// <summary>Model of the open sensor; empty when none is open.</summary>
        public string GetSensorModelName()
        {
            return _open ? SimulatedModel : "";
        }

        /// <summary>Serial of the open sensor; empty when none is open.</summary>
        public string GetSensorSN()
        {
            return _open ? SimulatedSerial : "";
        }

        /// <summary>Power in dBm: -10 dBm, falling 1 dB per GHz of Freq. NaN when no sensor is open.</summary>
        public double ReadPower()
        {
            if (!_open)
                return double.NaN;
            return -10.0 - Freq / 1000.0;
        }

        /// <summary>
        /// Answers ":POWER?" with the reading as text (invariant culture, 2 decimals). Any other
        /// command, or no open sensor, gives an empty answer.
        /// </summary>
        public void Send_SCPI(ref string cmd, ref string answer)
        {
            if (_open && cmd != null && cmd.Trim().ToUpperInvariant() == ":POWER?")
                answer = ReadPower().ToString("0.00", CultureInfo.InvariantCulture);
            else
                answer = "";
        }
    }
}
