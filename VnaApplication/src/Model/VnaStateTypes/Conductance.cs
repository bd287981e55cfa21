/*
 * Conductance value on ValueWithUnits whose only unit is the mho, with a conversion factor of 1,
 * so values convert unchanged.
 */
using System;
using System.Collections.Generic;


namespace VnaApplication.Model.VnaStateTypes
{
    public class Conductance : ValueWithUnits
    {
        private static readonly Dictionary<object, double> _ConverstionTable = new Dictionary<object, double>() { 
                { Units.Mho, 1 } 
                };


    

        public enum Units { Mho }

        /// <summary>
        /// Min and Max span the whole double range.
        /// </summary>
        public override ValueWithUnits Min {
            get
            {
                return new Conductance(Double.MinValue, Units.Mho); 
            }
        }

        public override ValueWithUnits Max
        {
            get
            {
                return new Conductance(Double.MaxValue, Units.Mho);
            }
        }

        protected override Dictionary<object, double> ConversionTable
        {
            get { return _ConverstionTable; }
        }


        public Conductance(double value, Units units) : base(value, units)
        {
        }

        public Conductance(double valueMho) : this(valueMho, Units.Mho)
        {
        }
        public Conductance() : this( 0, Units.Mho)
        { 
        }

        public override  ValueWithUnits Clone() {
          // The copy keeps value, unit and DefaultUnit.
          return new Conductance(Value, (Units)ValueUnits) { DefaultUnit = this.DefaultUnit };
        }
    }
}
