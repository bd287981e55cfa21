using System.Collections.Generic;

namespace VnaApplication.Model.VnaStateTypes
{
	/// <summary>
	/// ValueWithUnits subclass for Power in √mW
	/// </summary>
	/// <example>
	/// PowerWatt x1 = new PowerWatt( 5, PowerWatt.Units.SqrtmW );
	/// double powerValueInSqrtmW = x1.Value;
	/// PowerWatt x2 = x1.GetAs( PowerWatt.Units.SqrtmW );
	/// double powerValueInSqrtmW2 = x2.Value;
	/// </example>
	public class PowerWatt : ValueWithUnits
    {
        //
        // Enum of supported units of this type
        //
        public enum Units { SqrtmW };

        //
        // Conversion factors for each unit type
        //
        static readonly Dictionary<object, double> _ConverstionTable = new Dictionary<object, double> {
			{ Units.SqrtmW,      1   },
		};

        /// <summary>
        /// Range is -200 to +200 in √mW, the single supported unit.
        /// </summary>
        public override ValueWithUnits Min { get { return new PowerWatt(-200, PowerWatt.Units.SqrtmW); } }
        public override ValueWithUnits Max { get { return new PowerWatt(200, PowerWatt.Units.SqrtmW); } }
        /// <summary>
        /// SqrtmW is the only unit, with factor 1, so conversions return the stored value
        /// unchanged.
        /// </summary>
        protected override Dictionary<object, double> ConversionTable { get { return _ConverstionTable; } }

        /// <summary>
        /// Derives directly from ValueWithUnits, not from Power.
        /// </summary>
        public PowerWatt(double value, PowerWatt.Units units) : base(value, units) {}
        public PowerWatt(double value) : base(value, PowerWatt.Units.SqrtmW) {}
        /// <summary>
        /// Copies DefaultUnit as well as the value and unit, so the clone formats the same way as
        /// the source.
        /// </summary>
        public override ValueWithUnits Clone() { return new PowerWatt(Value, (Units)ValueUnits) { DefaultUnit = DefaultUnit }; }
    }
}
