using System;
using System.Collections.Generic;
using System.Globalization;
using log4net;
using System.Linq;
using System.Reflection;
using System.Windows;
using VnaApplication.ViewModel;

namespace VnaApplication.Model.VnaStateTypes
{
    /// <summary>
    /// Base for a number tagged with a unit enum value. Conversions go through ConversionTable, and
    /// arithmetic returns results in the left operand's unit.
    /// </summary>
    public abstract class ValueWithUnits : IScpiParam, IComparable
    {
        #region Fields

        /// <summary>
        /// Logger object
        /// </summary>
        private static readonly ILog log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueWithUnits"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="valueUnitsEnumValue">Unit of the value.</param>
        public ValueWithUnits(double value, object valueUnitsEnumValue)
        {
            // The unit is an enum value passed as object. Code below casts it to int, so it must
            // be an enum whose underlying type is int.
            ValueUnits = valueUnitsEnumValue;
            Value = value;
            // The default unit is always the first value the enum declares. Reordering the enum
            // changes the SCPI output and Equals.
            DefaultUnit = Enum.GetValues(valueUnitsEnumValue.GetType()).GetValue(0);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the unit of the value.
        /// </summary>    
        public object ValueUnits { get; set; }

        /// <summary>
        /// Gets or sets the value with out the units.
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// Holds each unit's size relative to a common base, and needs an entry for every unit that
        /// is converted. A missing unit throws KeyNotFoundException.
        /// </summary>
        protected abstract Dictionary<object, double> ConversionTable { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Gets the instance of value with units in specific units.
        /// </summary>
        /// <param name="destUnits">Destination units.</param>
        /// <returns>Value with units.</returns>
        public virtual ValueWithUnits GetAs(object destUnits)
        {
            // Clone keeps the concrete subtype, so the result is the same kind of value in the new
            // unit.
            return Clone(GetValueAs(destUnits), destUnits);
        }

        /// <summary>
        /// Gets the value as.
        /// </summary>
        /// <param name="destUnits">The dest units.</param>
        /// <returns>Value with units in specific units. </returns>
        public virtual double GetValueAs(object destUnits)
        {

            // Units are compared by their int value, so the same unit skips the table lookup and
            // returns Value unchanged.
            if ((int)destUnits != (int)ValueUnits)
            {

                double destUnitValue = ConversionTable[destUnits];
                double sourceUnitValue = ConversionTable[ValueUnits];


                // The value goes to the base unit and then into the destination. For example, 2.5
                // in a unit worth 1e6 becomes 2500 in a unit worth 1e3.
                return (Value * sourceUnitValue) / destUnitValue;
            }
            else
            {
                return Value;
            }
        }

        /// <summary>
        /// Gets the instance of the value with units in it's default units.
        /// </summary>
        /// <returns></returns>
        public ValueWithUnits GetAsDefaultUnit()
        {
            return GetAs(DefaultUnit);
        }

        /// <summary>
        /// Gets the underline value value in it's default units.
        /// </summary>
        /// <returns></returns>
        public double GetValueAsDefaultUnit()
        {
            return GetValueAs(DefaultUnit);
        }

        /// <summary>
        /// Gets or sets the default unit.
        /// </summary>
        /// <value>
        /// The default unit.
        /// </value>
        public object DefaultUnit { get; set; }

        /// <summary>
        /// Adds the specified second value int units of the first.
        /// </summary>
        /// <param name="firstValue">The first value.</param>
        /// <param name="secondValue">The second value.</param>
        /// <returns>The result instance of value with units</returns>
        public static ValueWithUnits operator +(ValueWithUnits firstValue, ValueWithUnits secondValue)
        {
            // Both operands are brought into the first operand's unit, so the result carries that
            // unit. GetAs also returns a copy, which leaves the inputs unchanged.
            ValueWithUnits firstGetAs = firstValue.GetAs(firstValue.ValueUnits);
            ValueWithUnits secondGetAs = secondValue.GetAs(firstValue.ValueUnits);

            // Decimal arithmetic avoids binary rounding residue, so 0.1 + 0.2 gives exactly 0.3.
            firstGetAs.Value = DecimalAdd(firstGetAs.Value, secondGetAs.Value);
            ValueWithUnits retval = firstGetAs.GetAs(firstGetAs.ValueUnits);
            return retval;
        }

        /// <summary>
        /// Subs the specified second value int units of the first.
        /// </summary>
        /// <param name="firstValue">The first value.</param>
        /// <param name="secondValue">The second value.</param>
        /// <returns>The result instance of value with units</returns>
        public static ValueWithUnits operator -(ValueWithUnits firstValue, ValueWithUnits secondValue)
        {
            // Both operands are brought into the first operand's unit, and the copies leave the
            // inputs unchanged.
            ValueWithUnits firstGetAs = firstValue.GetAs(firstValue.ValueUnits);
            ValueWithUnits secondGetAs = secondValue.GetAs(firstValue.ValueUnits);

            firstGetAs.Value = DecimalSub(firstGetAs.Value, secondGetAs.Value);
            ValueWithUnits retval = firstGetAs.GetAs(firstGetAs.ValueUnits);
            return retval;
        }

        /// <summary>
        /// Subtracts through decimal to avoid binary rounding residue. Beyond decimal's range of
        /// about ±7.9e28, the cast throws OverflowException and plain double subtraction is used
        /// instead.
        /// </summary>
        public static double DecimalSub(double d1, double d2)
        {
            double retval=0;
            try
            {
                retval= (double)((decimal)d1 - (decimal)d2);
            }
            catch (System.OverflowException)
            {
                retval = d1 - d2;
                return retval;
            }
            catch (Exception)
            {
                throw;
            }
            
            return retval;
        }


        /// <summary>
        /// Adds through decimal, with the same overflow fallback to double addition as DecimalSub.
        /// </summary>
        public static double DecimalAdd(double d1, double d2)
        {
            double retval = 0;
            try
            {
                retval = (double)((decimal)d1 + (decimal)d2);
            }
            catch (System.OverflowException)
            {
                retval = d1 + d2;
                return retval;
            }
            catch (Exception)
            {
                throw;
            }

            return retval;
        }


        /// <summary>
        /// Multiply the specified second value int units of the first.
        /// </summary>
        /// <param name="firstValue">The first value.</param>
        /// <param name="secondValue">The second value.</param>
        /// <returns>The result instance of value with units</returns>
        public static ValueWithUnits operator *(ValueWithUnits firstValue, ValueWithUnits secondValue)
        {
            // The second operand is converted to the first operand's unit, and only the numbers
            // are multiplied. The unit of the result stays the first operand's unit and is not
            // squared.
            ValueWithUnits firstGetAs = firstValue.GetAs(firstValue.ValueUnits);
            ValueWithUnits secondGetAs = secondValue.GetAs(firstValue.ValueUnits);

            firstGetAs.Value *= secondGetAs.Value;
            ValueWithUnits retval = firstGetAs.GetAs(firstGetAs.ValueUnits);
            return retval;
        }

        /// <summary>
        /// Divide the specified second value int units of the first.
        /// </summary>
        /// <param name="firstValue">The first value.</param>
        /// <param name="secondValue">The second value.</param>
        /// <returns>The result instance of value with units</returns>
        public static ValueWithUnits operator /(ValueWithUnits firstValue, ValueWithUnits secondValue)
        {
            ValueWithUnits firstGetAs = firstValue.GetAs(firstValue.ValueUnits);
            ValueWithUnits secondGetAs = secondValue.GetAs(firstValue.ValueUnits);

            // Dividing by a zero value gives infinity or NaN and does not throw.
            firstGetAs.Value /= secondGetAs.Value;
            ValueWithUnits retval = firstGetAs.GetAs(firstGetAs.ValueUnits);
            return retval;
        }

        /// <summary>
        /// The first operand's raw Value is compared with the second operand converted into the
        /// first operand's unit.
        /// </summary>
        public static bool operator <(ValueWithUnits firstValue, ValueWithUnits secondValue)
        {
            double firstGetAs = firstValue.Value;
            double secondGetAs = secondValue.GetAs(firstValue.ValueUnits).Value;
            return (firstGetAs < secondGetAs);
        }

        public static bool operator >(ValueWithUnits firstValue, ValueWithUnits secondValue)
        {
            double firstGetAs = firstValue.Value;
            double secondGetAs = secondValue.GetAs(firstValue.ValueUnits).Value;
            return (firstGetAs > secondGetAs);
        }

        /// <summary>
        /// Scaling by a plain number keeps the unit and works on a clone, so the operand is
        /// unchanged.
        /// </summary>
        public static ValueWithUnits operator *(ValueWithUnits firstValue, double d)
        {
            var retVal = firstValue.Clone();
            retVal.Value *= d;
            return retVal;
        }

        public static ValueWithUnits operator /(ValueWithUnits firstValue, double d)
        {
            var retVal = firstValue.Clone();
            retVal.Value /= d;
            return retVal;
        }

        /// <summary>
        /// Convert to string.
        /// </summary>
        /// <returns>string value in format Value + " " + Unit Name</returns>
        public override string ToString()
        {
            // The unit is shown through EnumViewModel, not through the raw enum name.
            return string.Format("{0} {1}", Value, new EnumViewModel(ValueUnits));
        }

        public virtual string ToScpiParameter()
        {
            // SCPI parameters are always sent in the default unit, which is the enum's first
            // value.
            double val = GetValueAsDefaultUnit();
            return string.Format(CultureInfo.InvariantCulture, "{0}", val);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ValueWithUnits))
                return false;
            ValueWithUnits valueWithUnits = (ValueWithUnits)obj;
            // Both sides are converted to their default units before exact double equality is
            // checked. Rounding in the conversion can make values that should be equal compare as
            // unequal.
            ValueWithUnits defaultUnitValue = valueWithUnits.GetAs(valueWithUnits.DefaultUnit);
            ValueWithUnits thisDefaultUnitValue = GetAs(DefaultUnit);
            return ((defaultUnitValue.Value == thisDefaultUnitValue.Value) && ((int)defaultUnitValue.ValueUnits == (int)thisDefaultUnitValue.ValueUnits));
        }

        public override int GetHashCode()
        {
            // The hash uses the default-unit form that Equals compares.
            return GetValueAsDefaultUnit().GetHashCode() ^ ((int)DefaultUnit).GetHashCode();
        }

        public Type UnitType
        {
            get { return ValueUnits.GetType(); }
        }



        #region WaveformSetup

        protected ValueWithUnits GetBestUnit(ValueWithUnits t)
        {
            try
            {
                // Walks the units in enum declaration order and picks the first in which the
                // magnitude lies in [1, 1000). For example, 2500 in a unit worth 1 with a later
                // unit worth 1e3 gives 2.5.
                Array units = Enum.GetValues(UnitType);
                foreach (object unit in units)
                {
                    ValueWithUnits flt = t.GetAs(unit);

                    if (Math.Abs(flt.Value) >= 1 && Math.Abs(flt.Value) < 1000)
                        return flt;
                }
                // When no unit gives [1, 1000), the first unit is used if its value exceeds 1.
                // Otherwise the last declared unit is used.
                ValueWithUnits retVal = t.GetAs(units.GetValue(0));

                if (retVal.Value > 1)
                    return retVal;

                return t.GetAs(units.GetValue(units.Length - 1));
            }
            catch (Exception e)
            {
                // A failed conversion is logged, and the input is returned unchanged.
                log.Warn(String.Format("GetBestUnit throw Exception = {0}", e.Message));
                return t;
            }
        }

        public virtual ValueWithUnits Normalize
        {
            get
            {
                if (Value == 0)
                {
                    // Zero has no best magnitude, so the unit with the smallest conversion factor
                    // is used.
                    Object minUnit = ConversionTable.OrderBy(e => e.Value).First().Key;
                    return GetAs(minUnit);
                }
                return GetBestUnit(this);
            }
        }

        /// <summary>
        /// Round the value
        /// </summary>
        /// <param name="decimals"></param>
        /// <returns></returns>
        public virtual ValueWithUnits Round(int decimals)
        {
            var val = Math.Round(Value,decimals);
            return Clone(val, ValueUnits);
        }

        abstract public ValueWithUnits Clone();

        virtual public ValueWithUnits Clone(double value, object valueUnitsEnumValue)
        {
            ValueWithUnits retVal = Clone();
            retVal.Value = value;
            retVal.ValueUnits = valueUnitsEnumValue;
            return retVal;
        }

        #endregion WaveformSetup

        #endregion Methods


        abstract public ValueWithUnits Min
        {
            get;
        }

        abstract public ValueWithUnits Max
        {
            get;
        }

        /// <summary>
        /// Compares to.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // A non-ValueWithUnits argument, null included, sorts before this value.
            if (!(obj is ValueWithUnits))
                return 1;
            // The comparison is done in default units, so values held in different units order
            // correctly.
            double vThis = GetAsDefaultUnit().Value;
            double vObj = ((ValueWithUnits)obj).GetAsDefaultUnit().Value;
            return vThis.CompareTo(vObj);
        }
    }
}
