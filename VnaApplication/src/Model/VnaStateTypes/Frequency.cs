using System.Collections.Generic;

namespace VnaApplication.Model.VnaStateTypes
{
	/// <summary>
	/// ValueWithUnits subclass for frequency measures
	/// </summary>
	/// <example>
	/// Frequency x1 = new Frequency( 5, Frequency.Units.Hz );
	/// double z = x1.Value;
	/// Frequency x2 = x1.GetAs( Frequency.Units.kHz );
	/// double k = x2.Value;
	/// </example>
    public class Frequency : ValueWithUnits
    {
        //
        // Enum of supported units of this type
        //
        public enum Units { Hz, kHz, MHz, GHz };

        //
        // Conversion factors for each unit type
        //
        static readonly Dictionary<object, double> _ConverstionTable = new Dictionary<object, double> {
			{ Units.Hz,       1        },
			{ Units.kHz,      1E3      },
			{ Units.MHz,      1E6      },
			{ Units.GHz,      1E9      },
		};

        /// <summary>
        /// Operating range is 100 kHz to 6 GHz.
        /// </summary>
        public override ValueWithUnits Min { get { return new Frequency(100, Frequency.Units.kHz); } }
        public override ValueWithUnits Max { get { return new Frequency(6, Frequency.Units.GHz); } }
        /// <summary>
        /// Factors are relative to Hz. For example, 1.5 GHz is 1.5E9 Hz.
        /// </summary>
        protected override Dictionary<object, double> ConversionTable { get { return _ConverstionTable; } }

        /// <summary>
        /// DefaultUnit is forced to Hz. The one-argument form below does not set DefaultUnit
        /// itself.
        /// </summary>
        public Frequency(double value, Frequency.Units units) : base(value, units) { DefaultUnit = Units.Hz; }
        public Frequency(double valueInHz) : base(valueInHz, Frequency.Units.Hz) {}
        public Frequency() : this( 0, Frequency.Units.Hz ) {}

        public double ValueInKhz { get { return GetValueAs(Units.kHz); } }

        /// <summary>
        /// Rewraps the base conversion so callers get the Frequency type back instead of
        /// ValueWithUnits.
        /// </summary>
        public Frequency GetAs(Units units) { ValueWithUnits vwu = base.GetAs(units); return new Frequency(vwu.Value, (Units)vwu.ValueUnits); }

        /// <summary>
        /// Unlike the other Clone methods, this always sets DefaultUnit to Hz rather than copying
        /// it from the source.
        /// </summary>
        public override ValueWithUnits Clone() { return new Frequency(Value, (Units)ValueUnits) { DefaultUnit = Units.Hz }; }

        public static Frequency operator - (Frequency firstValue, Frequency secondValue)
        {
            // The casts select the base-class operator, avoiding recursion into this operator. The
            // cast back throws if the base does not return a Frequency.
            ValueWithUnits vwu = (ValueWithUnits)firstValue - (ValueWithUnits)secondValue;
            return (Frequency)vwu;
        }

        public static Frequency operator + (Frequency firstValue, Frequency secondValue)
        {
            ValueWithUnits vwu = (ValueWithUnits)firstValue + (ValueWithUnits)secondValue;
            return (Frequency)vwu;
        }

		/// <summary>
		/// Divide Frequency eg by sweep segment count to get segment width
		/// </summary>
		public static Frequency operator / (Frequency firstValue, double secondValue)
        {
			// Clones first so the operand is not modified. The result keeps the source unit. For
			// example, 1 GHz divided by 4 gives 0.25 GHz. Dividing by zero yields Infinity or NaN
			// and does not throw.
			Frequency vwu = (Frequency)firstValue.Clone();
			vwu.Value = vwu.Value / secondValue;
            return vwu;
        }
	}
}
