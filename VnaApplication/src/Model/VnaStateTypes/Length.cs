using System.Collections.Generic;
using System.Globalization;

namespace VnaApplication.Model.VnaStateTypes
{
	/// <summary>
	/// ValueWithUnits subclass for length measures
	/// </summary>
	/// <example>
	/// Length x1 = new Length( 5, Length.Units.KM );
	/// double lengthValueInKm = x1.Value;
	/// Length x2 = x1.GetAs( Length.Units.MM );
	/// double lengthValueInMm = x2.Value;
	/// </example>
    public class Length : ValueWithUnits
    {
        //
        // Enum of supported units of this type
        //
        public enum Units { KM, M, CM, MM, UM, NM, PM, FM };

        //
        // Conversion factors for each unit type to common normalized units (millimetres).
        //
        static readonly Dictionary<object, double> _ConverstionTable = new Dictionary<object, double> {
			{ Units.FM,  1E-12 },
			{ Units.PM,  1E-09 },
			{ Units.NM,  1E-06 },
			{ Units.UM,  0.001 },
			{ Units.MM,  1E0 },
			{ Units.CM,  1E1 },
			{ Units.M,   1E3 },
			{ Units.KM,  1E6 },
		};

        /// <summary>
        /// Max is double.MaxValue in kilometers.
        /// </summary>
        public override ValueWithUnits Max { get { return new Length(double.MaxValue, Length.Units.KM); } }
        /// <summary>
        /// Min mirrors Max, giving the negated value in the same unit as Max.
        /// </summary>
        public override ValueWithUnits Min { get { return new Length(-Max.Value, (Units) Max.ValueUnits); } }
        /// <summary>
        /// Factors are relative to millimeters. For example, 2 M is 2000 MM, and 5 KM is 5E6 MM.
        /// </summary>
        protected override Dictionary<object, double> ConversionTable { get { return _ConverstionTable; } }

        /// <summary>
        /// Units defaults to meters when omitted. DefaultUnit is always set to M.
        /// </summary>
        public Length(double value, Length.Units units = Length.Units.M) : base(value, units) { DefaultUnit = Units.M; }
        public Length() : this(0.0, Length.Units.M) {}

        /// <summary>
        /// Output the value in meters
        /// </summary>
        public override string ToScpiParameter() {
            // Converts to meters first, so a value of 150 CM is output as 1.5.
            ValueWithUnits vwu = GetAs(Units.M);
            return string.Format(CultureInfo.InvariantCulture, "{0}", vwu.Value);
        }
        /// <summary>
        /// Copies DefaultUnit as well as the value and unit, so the clone formats the same way as
        /// the source.
        /// </summary>
        public override ValueWithUnits Clone() { return new Length(Value, (Units)ValueUnits) { DefaultUnit = DefaultUnit }; }
    }
}
