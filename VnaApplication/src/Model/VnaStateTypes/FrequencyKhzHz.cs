/*
 * Represents a frequency that is limited to Hz and kHz, with a range of 1 Hz to 999.999 kHz. Typed
 * GetAs and arithmetic wrap the inherited ValueWithUnits operations, so results stay
 * FrequencyKhzHz.
 */
using System.Collections.Generic;

namespace VnaApplication.Model.VnaStateTypes
{
	public class FrequencyKhzHz : ValueWithUnits
    {
        //
        // Enum of supported units of this type
        //
        public enum Units { kHz = 1, Hz = 0 };

        //
        // Conversion factors for each unit type
        //
        static readonly Dictionary<object, double> _ConverstionTable = new Dictionary<object, double> {
			{ Units.Hz,       1     },
			{ Units.kHz,   1000     },
		};

        public override ValueWithUnits Min { get { return new FrequencyKhzHz(1.0, FrequencyKhzHz.Units.Hz); } }
        public override ValueWithUnits Max { get { return new FrequencyKhzHz(999.999, FrequencyKhzHz.Units.kHz); } }
        protected override Dictionary<object, double> ConversionTable { get { return _ConverstionTable; } }

        /// <summary>
        /// Sets DefaultUnit to Hz on every instance built through this constructor. Clone and GetAs
        /// build their results through it too.
        /// </summary>
        public FrequencyKhzHz(double value, FrequencyKhzHz.Units units) : base(value, units) { DefaultUnit = Units.Hz; }
        public FrequencyKhzHz() : this(0.0, FrequencyKhzHz.Units.Hz) { }
        /// <summary>
        /// Reads the value converted to kHz using the table's factors of 1 for Hz and 1000 for kHz.
        /// For example, 2500 Hz reads as 2.5.
        /// </summary>
        public double ValueInKhz { get { return GetValueAs(Units.kHz); } }

        /// <summary>
        /// Rewraps the base result in a new FrequencyKhzHz so the caller gets the typed Units back.
        /// The new object's DefaultUnit is Hz, whatever this instance held.
        /// </summary>
        public FrequencyKhzHz GetAs(Units units) { ValueWithUnits vwu = base.GetAs(units); return new FrequencyKhzHz(vwu.Value, (Units)vwu.ValueUnits); }

        public override ValueWithUnits Clone() { return new FrequencyKhzHz(Value, (Units)ValueUnits) { DefaultUnit = DefaultUnit }; }

        public static FrequencyKhzHz operator -(FrequencyKhzHz firstValue, FrequencyKhzHz secondValue)
        {
            ValueWithUnits vwu = (ValueWithUnits)firstValue - (ValueWithUnits)secondValue;
            // The cast requires the base operator to return a FrequencyKhzHz at run time; any
            // other type throws InvalidCastException. The same holds for the + operator below.
            return (FrequencyKhzHz)vwu;
        }

        public static FrequencyKhzHz operator +(FrequencyKhzHz firstValue, FrequencyKhzHz secondValue)
        {
            ValueWithUnits vwu = (ValueWithUnits)firstValue + (ValueWithUnits)secondValue;
            return (FrequencyKhzHz)vwu;
        }
    }
}
