using System.Collections.Generic;

namespace VnaApplication.Model.VnaStateTypes
{
    /// <summary>
    /// ValueWithUnits subclass for Power in dB
    /// </summary>
    /// <example>
    /// PowerDb x1 = new PowerDb( 5, PowerDb.Units.dB );
    /// double powerValueInMdB = x1.Value;
    /// PowerDb x2 = x1.GetAs( PowerDb.Units.mdB );
    /// double powerValueIndB = x2.Value;
    /// </example>
    public class PowerDb : Power {
        //
        // Enum of supported units of this type
        //
        public enum Units { dB, mdB };

        //
        // Conversion factors for each unit type
        //
        static readonly Dictionary<object, double> _ConverstionTable = new Dictionary<object, double> {
			{ Units.dB,     1     },
			{ Units.mdB,    1E-3  },
		};

        /// <summary>
        /// Range is -200 to +200 dB.
        /// </summary>
        public override ValueWithUnits Min { get { return new PowerDb(-200, PowerDb.Units.dB); } }
        public override ValueWithUnits Max { get { return new PowerDb(200, PowerDb.Units.dB); } }
        /// <summary>
        /// Factor 1E-3 for mdB means 5000 mdB equals 5 dB.
        /// </summary>
        protected override Dictionary<object, double> ConversionTable { get { return _ConverstionTable; } }

        public PowerDb(double value, PowerDb.Units units) : base(value, units) {}
        /// <summary>
        /// Convenience form for values already in dB.
        /// </summary>
        public PowerDb(double valueDb) : base(valueDb, PowerDb.Units.dB) {}
        public PowerDb() : this( 0, PowerDb.Units.dB ) {}
        /// <summary>
        /// Copies DefaultUnit as well as the value and unit, so the clone formats the same way as
        /// the source.
        /// </summary>
        public override ValueWithUnits Clone() { return new PowerDb(this.Value, (Units) this.ValueUnits ) { DefaultUnit = DefaultUnit }; }
    }
}
