using System.Collections.Generic;

namespace VnaApplication.Model.VnaStateTypes
{
	/// <summary>
	/// ValueWithUnits subclass for Power density in dBm/Hz.
	/// </summary>
	/// <example>
	/// PowerDbmHz x1 = new PowerDbmHz( 5, PowerDbmHz.Units.dBmHz );
	/// double powerValueIndBmHz = x1.Value;
	/// </example>
	public class PowerDbmHz : Power
    {
        //
        // Enum of supported units of this type
        //
        public enum Units { dBmHz };

        //
        // Conversion factors for each unit type
        //
        static readonly Dictionary<object, double> _ConverstionTable = new Dictionary<object, double> {
			{ Units.dBmHz,      1     },
		};

        /// <summary>
        /// Range is -200 to +200 dBm/Hz, in the single supported unit.
        /// </summary>
        public override ValueWithUnits Min { get { return new PowerDbmHz(-200, PowerDbmHz.Units.dBmHz); } }
        public override ValueWithUnits Max { get { return new PowerDbmHz(200, PowerDbmHz.Units.dBmHz); } }
        /// <summary>
        /// dBmHz is the only unit, with factor 1, so conversions return the stored value unchanged.
        /// </summary>
        protected override Dictionary<object, double> ConversionTable { get { return _ConverstionTable; } }

        /// <summary>
        /// Derives from Power, so code handling Power accepts this type.
        /// </summary>
        public PowerDbmHz(double value, PowerDbmHz.Units units) : base(value, units) {}
        public PowerDbmHz() : this( 0, PowerDbmHz.Units.dBmHz ) {}
        /// <summary>
        /// Copies DefaultUnit as well as the value and unit, so the clone formats the same way as
        /// the source.
        /// </summary>
        public override ValueWithUnits Clone() { return new PowerDbmHz(this.Value, (Units)this.ValueUnits) { DefaultUnit = DefaultUnit }; }
    }
}
