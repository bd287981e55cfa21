/*
 * Represents an angle in radians or milliradians as a ValueWithUnits, supplying the conversion
 * table, range limits and clone that the base class works with.
 */
using System.Collections.Generic;

namespace VnaApplication.Model.VnaStateTypes
{
	public class AngleRad : ValueWithUnits
    {
        //
        // Enum of supported units of this type
        //
        public enum Units { Rad, mRad };

        //
        // Conversion factors for each unit type
        //
        static readonly Dictionary<object, double> _ConversionTable = new Dictionary<object, double> {
			{ Units.Rad,     1   },
			{ Units.mRad,    1E-3 },
		};

        /// <summary>
        /// Negates Max's value of 2π (about 6.283) but keeps this instance's unit. A value held in
        /// mRad therefore gets a Min of about -6.283 mRad, not -6.283 rad.
        /// </summary>
        public override ValueWithUnits Min { get { return new AngleRad(-Max.Value, (Units) ValueUnits ); } }
        public override ValueWithUnits Max { get { return new AngleRad(2.0*System.Math.PI, Units.Rad); } }
        protected override Dictionary<object, double> ConversionTable { get { return _ConversionTable; } }

        public AngleRad(double value, AngleRad.Units units) : base(value, units) {}
        public AngleRad(double valueRad) : base(valueRad, AngleRad.Units.Rad) {}
        public AngleRad() : this(0, AngleRad.Units.Rad) {}
        /// <summary>
        /// The copy keeps the value, the unit and DefaultUnit.
        /// </summary>
        public override ValueWithUnits Clone() { return new AngleRad(Value, (Units)ValueUnits) { DefaultUnit = DefaultUnit }; }
    }
}
