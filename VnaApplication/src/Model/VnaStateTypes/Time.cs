using System.Collections.Generic;
using System.Globalization;
using log4net;

namespace VnaApplication.Model.VnaStateTypes
{
	/// <summary>
	/// ValueWithUnits subclass for time measures
	/// </summary>
	/// <example>
	/// Time x1 = new Time( 5, Time.Units.GS );
	/// double timeValueInGs = x1.Value;
	/// Time x2 = x1.GetAs( Time.Units.US );
	/// double timeValueInUs = x2.Value;
	/// </example>
	public class Time : ValueWithUnits
    {
        /// <summary>
        /// This logger is shared by all Time instances.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("ValueWithUnits:Time");
//
        // Enum of supported units of this type
        //
        public enum Units { GS, MegaSec, KS, SEC, MS, US, NS, PS };
        
        //
        // Conversion factors for each unit type
        //
        static readonly Dictionary<object, double> _ConverstionTable = new Dictionary<object, double> {
			{ Units.GS,  1E9  },
			{ Units.MegaSec,  1E6  },
			{ Units.KS,  1E3  },
			{ Units.SEC, 1E0  },
			{ Units.MS,  1E-3 },
			{ Units.US,  1E-6 },
			{ Units.NS,  1E-9 },
			{ Units.PS,  1E-12 },
		};

        /// <summary>
        /// The range spans every finite double, so Min and Max place no practical limit on time.
        /// </summary>
        public override ValueWithUnits Min { get { return new Time(double.MinValue, Time.Units.SEC); } }
        public override ValueWithUnits Max { get { return new Time(double.MaxValue, Time.Units.SEC); } }
        /// <summary>
        /// Factors are relative to seconds. For example, 5 MS is 0.005 SEC, and 2 KS is 2000 SEC.
        /// </summary>
        protected override Dictionary<object, double> ConversionTable { get { return _ConverstionTable; } }

        public Time(double value, Time.Units units) : base(value, units) { DefaultUnit = Units.SEC; }
        /// <summary>
        /// Chains to the full constructor, so DefaultUnit is set to SEC here as well.
        /// </summary>
        public Time(double valueSec) : this(valueSec, Time.Units.SEC) {}
        public Time() : this(0.0, Time.Units.SEC) {}

        /// <summary>
        /// Output the value in seconds
        /// </summary>
        public override string ToScpiParameter() {
            // Converts to seconds first, so 250 MS is output as 0.25.
            ValueWithUnits vwu = GetAs(Time.Units.SEC);
            return string.Format(CultureInfo.InvariantCulture, "{0}", vwu.Value);
        }
        /// <summary>
        /// Copies DefaultUnit as well as the value and unit, so the clone formats the same way as
        /// the source.
        /// </summary>
        public override ValueWithUnits Clone() { return new Time(Value, (Time.Units)ValueUnits) { DefaultUnit = DefaultUnit }; }
    }
}
