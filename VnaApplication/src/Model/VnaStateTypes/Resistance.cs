using System.Collections.Generic;

namespace VnaApplication.Model.VnaStateTypes
{
	/// <summary>
	/// ValueWithUnits subclass for Resistance in Ohm
	/// </summary>
	/// <example>
	/// Resistance x1 = new Resistance( 5, Resistance.Units.Ohm );
	/// double resistanceValueInOhm = x1.Value;
	/// </example>
	public class Resistance : ValueWithUnits
    {
        //
        // Enum of supported units of this type
        //
        public enum Units { Ohm };

        //
        // Conversion factors for each unit type
        //
        static readonly Dictionary<object, double> _ConverstionTable = new Dictionary<object, double> {
            { Units.Ohm,      1   },
        };

        /// <summary>
        /// The range spans every finite double, so Min and Max place no practical limit on
        /// resistance.
        /// </summary>
        public override ValueWithUnits Min { get { return new Resistance(double.MinValue, Resistance.Units.Ohm); } }
        public override ValueWithUnits Max { get { return new Resistance(double.MaxValue, Resistance.Units.Ohm); } }
        /// <summary>
        /// Ohm is the only unit, with factor 1, so every conversion returns the stored value
        /// unchanged.
        /// </summary>
        protected override Dictionary<object, double> ConversionTable { get { return _ConverstionTable; } }

        public Resistance(double value, Resistance.Units units) : base(value, units) {}
        /// <summary>
        /// Convenience form for values already in Ohm.
        /// </summary>
        public Resistance(double valueOhm) : base(valueOhm, Resistance.Units.Ohm) { }
        public Resistance() : this(0, Resistance.Units.Ohm) { }
        /// <summary>
        /// Copies DefaultUnit as well as the value and unit, so the clone formats the same way as
        /// the source.
        /// </summary>
        public override ValueWithUnits Clone() { return new Resistance(this.Value, (Units)this.ValueUnits) { DefaultUnit = DefaultUnit }; }
    }
}
