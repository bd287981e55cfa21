using System.Collections.Generic;

namespace VnaApplication.Model.VnaStateTypes
{
	/// <summary>
	/// ValueWithUnits subclass for Power in dBm (Decibels per milliWatt).
	/// </summary>
	/// <example>
	/// PowerDbm x1 = new PowerDbm( 5, PowerDbm.Units.dBm );
	/// double powerValueIndBm = x1.Value;
	/// PowerDbm x2 = x1.GetAs( PowerDbm.Units.mdBm );
	/// double powerValueInmdBm = x2.Value;
	/// </example>
	public class PowerDbm : Power
    {
        //
        // Enum of supported units of this type
        //
        public enum Units { dBm, mdBm };

        //
        // Conversion factors for each unit type
        //
        static readonly Dictionary<object, double> _ConverstionTable = new Dictionary<object, double> {
			{ Units.dBm,      1     },
			{ Units.mdBm,     1E-3  },
		};

        /// <summary>
        /// Range is -200 to +200 dBm. SweepSegmentEntry uses this Min as its default power level.
        /// </summary>
        public override ValueWithUnits Min { get { return new PowerDbm(-200, PowerDbm.Units.dBm); } }
        public override ValueWithUnits Max { get { return new PowerDbm(200, PowerDbm.Units.dBm); } }
		/// <summary>
		/// Factor 1E-3 for mdBm means 5000 mdBm equals 5 dBm.
		/// </summary>
		protected override Dictionary<object, double> ConversionTable { get { return _ConverstionTable; } }

        public PowerDbm(double value, PowerDbm.Units units) : base(value, units) {}
		/// <summary>
		/// Convenience form for values already in dBm.
		/// </summary>
		public PowerDbm(double valueInDbm) : base(valueInDbm, PowerDbm.Units.dBm) { }
        public PowerDbm() : this( 0, PowerDbm.Units.dBm ) {}
        /// <summary>
        /// Copies DefaultUnit as well as the value and unit, so the clone formats the same way as
        /// the source.
        /// </summary>
        public override ValueWithUnits Clone() { return new PowerDbm(this.Value, (Units) this.ValueUnits) { DefaultUnit = DefaultUnit }; }
    }
}
