using System.Collections.Generic;

namespace VnaApplication.Model.VnaStateTypes
{
	/// <summary>
	/// ValueWithUnits subclass for Power in dBFS
	/// </summary>
	/// <example>
	/// PowerDBFS x1 = new PowerDBFS( 5, PowerDBFS.Units.dBFS );
	/// double powerValueInMdBFS = x1.Value;
	/// PowerDBFS x2 = x1.GetAs( PowerDBFS.Units.mdBFS );
	/// double powerValueIndBFS = x2.Value;
	/// </example>
	public class PowerDBFS : Power
    {
        //
        // Enum of supported units of this type
        //
        public enum Units { dBFS, mdBFS };

        //
        // Conversion factors for each unit type
        //
        static readonly Dictionary<object, double> _ConverstionTable = new Dictionary<object, double> {
			{ Units.dBFS,      1    },
			{ Units.mdBFS,     1E-3 }
		};

        /// <summary>
        /// Range is -200 to +200 dBFS.
        /// </summary>
        public override ValueWithUnits Min { get { return new PowerDBFS(-200, PowerDBFS.Units.dBFS); } }
        public override ValueWithUnits Max { get { return new PowerDBFS(200, PowerDBFS.Units.dBFS); } }
        /// <summary>
        /// Factor 1E-3 for mdBFS means 5000 mdBFS equals 5 dBFS.
        /// </summary>
        protected override Dictionary<object, double> ConversionTable { get { return _ConverstionTable; } }

        /// <summary>
        /// Derives from Power, so code handling Power accepts this type.
        /// </summary>
        public PowerDBFS(double value, PowerDBFS.Units units) : base(value, units) {}
        public PowerDBFS() : this(0, PowerDBFS.Units.dBFS) {}
        /// <summary>
        /// Copies DefaultUnit as well as the value and unit, so the clone formats the same way as
        /// the source.
        /// </summary>
        public override ValueWithUnits Clone() { return new PowerDBFS(Value, (Units)ValueUnits) { DefaultUnit = DefaultUnit }; }
    }
}
