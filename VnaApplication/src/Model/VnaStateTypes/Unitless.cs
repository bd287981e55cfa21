using System.Collections.Generic;

namespace VnaApplication.Model.VnaStateTypes
{
    /// <summary>
    /// ValueWithUnits subclass for values without units
    /// </summary>
	internal class UnitLess : ValueWithUnits
    {
        //
        // Enum of supported units of this type
        //
        public enum Units { None };

        //
        // Conversion factors for each unit type
        //
        static readonly Dictionary<object, double> _ConverstionTable = new Dictionary<object, double> {
			{ Units.None,      1   },
		};

        /// <summary>
        /// Range is -200 to +200. The class is internal, so it is usable only within this assembly.
        /// </summary>
        public override ValueWithUnits Min { get { return new UnitLess(-200, UnitLess.Units.None); } }
        public override ValueWithUnits Max { get { return new UnitLess(200, UnitLess.Units.None); } }
        /// <summary>
        /// None is the only unit, with factor 1, so conversions return the stored value unchanged.
        /// </summary>
        protected override Dictionary<object, double> ConversionTable { get { return _ConverstionTable; } }

        public UnitLess(double value, UnitLess.Units units) : base(value, units) {}
        /// <summary>
        /// Convenience form for values with no unit.
        /// </summary>
        public UnitLess(double value) : base(value, UnitLess.Units.None) {}
        /// <summary>
        /// Copies DefaultUnit as well as the value and unit, so the clone formats the same way as
        /// the source.
        /// </summary>
        public override ValueWithUnits Clone() { return new UnitLess(Value, (Units)ValueUnits) { DefaultUnit = DefaultUnit }; }
    }
}
