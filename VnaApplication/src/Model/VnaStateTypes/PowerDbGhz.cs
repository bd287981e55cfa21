using System.Collections.Generic;

namespace VnaApplication.Model.VnaStateTypes
{
	/// <summary>
	/// ValueWithUnits subclass for Power in dB/GHz.
	/// </summary>
	/// <example>
	/// PowerDbGhz x1 = new PowerDbGhz( 5, PowerDbGhz.Units.dBGhz );
	/// double powerValueIndBGhz = x1.Value;
	/// </example>
    public class PowerDbGhz : Power
    {
        //
        // Enum of supported units of this type
        //
        public enum Units { dBGhz };

        //
        // Conversion factors for each unit type
        //
        static readonly Dictionary<object, double> _ConverstionTable = new Dictionary<object, double> {
			{ Units.dBGhz,      1   },
		};

        /// <summary>
        /// Range is -200 to +200 dB/GHz, in the single supported unit.
        /// </summary>
        public override ValueWithUnits Min { get { return new PowerDbGhz(-200, PowerDbGhz.Units.dBGhz); } }
        public override ValueWithUnits Max { get { return new PowerDbGhz(200, PowerDbGhz.Units.dBGhz); } }
		/// <summary>
		/// dBGhz is the only unit, with factor 1, so conversions return the stored value unchanged.
		/// </summary>
		protected override Dictionary<object, double> ConversionTable { get { return _ConverstionTable; } }

        /// <summary>
        /// Derives from Power, so code handling Power accepts this type.
        /// </summary>
        public PowerDbGhz(double value, PowerDbGhz.Units units) : base(value, units) {}
		public PowerDbGhz() : this( 0, PowerDbGhz.Units.dBGhz ) {}
        /// <summary>
        /// Copies DefaultUnit as well as the value and unit, so the clone formats the same way as
        /// the source.
        /// </summary>
        public override ValueWithUnits Clone() { return new PowerDbGhz(this.Value, (Units)this.ValueUnits) { DefaultUnit = DefaultUnit }; }
    }
}
