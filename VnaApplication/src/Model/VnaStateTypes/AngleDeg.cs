/*
 * Represents an angle in degrees or millidegrees as a ValueWithUnits, supplying the conversion
 * table, range limits and clone that the base class works with.
 */
using System.Collections.Generic;

namespace VnaApplication.Model.VnaStateTypes
{
	internal class AngleDeg : ValueWithUnits
    {
        //
        // Enum of supported units of this type
        //
        public enum Units { Deg, mDeg };

        //
        // Conversion factors for each unit type
        //
        static Dictionary<object, double> _ConverstionTable = new Dictionary<object, double> {
			{ Units.Deg,     1   },
			{ Units.mDeg,    1E-3 },
		};

        /// <summary>
        /// Negates Max's value of 360 but keeps this instance's unit. An angle held in mDeg
        /// therefore gets a Min of -360 mDeg, while one held in Deg gets -360 Deg.
        /// </summary>
        public override ValueWithUnits Min { get { return new AngleDeg(-Max.Value, (Units) ValueUnits ); } }
        public override ValueWithUnits Max { get { return new AngleDeg(360.0, Units.Deg); } }
        protected override Dictionary<object, double> ConversionTable { get { return _ConverstionTable; } }

        public AngleDeg(double value, AngleDeg.Units units) : base(value, units) {}
        public AngleDeg(double valueDeg) : base(valueDeg, AngleDeg.Units.Deg) {}
        public AngleDeg() : this(0, AngleDeg.Units.Deg) {}
        /// <summary>
        /// The copy keeps the value, the unit and DefaultUnit.
        /// </summary>
        public override ValueWithUnits Clone() { return new AngleDeg(Value, (Units)ValueUnits) { DefaultUnit = DefaultUnit }; }
    }
}
