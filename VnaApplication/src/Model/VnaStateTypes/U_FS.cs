using System.Collections.Generic;

namespace VnaApplication.Model.VnaStateTypes
{
	/// <summary>
	/// ValueWithUnits subclass for relative amplitude measures in units of full scale
	/// </summary>
	/// <example>
	/// U_FS x1 = new U_FS( 5, U_FS.Units.U_FS );
	/// double valueInU_FS = x1.Value;
	/// U_FS x2 = x1.GetAs( U_FS.Units.mU_FS );
	/// double valueInmU_FS = x2.Value;
	/// </example>
	public class U_FS : ValueWithUnits
    {
        //
        // Enum of supported units of this type
        //
        public enum Units { U_FS, mU_FS, uU_FS };

        //
        // Conversion factors for each unit type
        //
        static readonly Dictionary<object, double> _ConverstionTable = new Dictionary<object, double> {
			{ Units.U_FS,      1    },
			{ Units.mU_FS,     1E-3 },
			{ Units.uU_FS,     1E-6 },
		};

        /// <summary>
        /// Min is given in micro full scale and Max in full scale, so the two bounds use different
        /// units.
        /// </summary>
        public override ValueWithUnits Min { get { return new U_FS(-50000, U_FS.Units.uU_FS); } }
        public override ValueWithUnits Max { get { return new U_FS(50000, U_FS.Units.U_FS); } }
        /// <summary>
        /// Factors are relative to U_FS. For example, 5 U_FS equals 5000 mU_FS, which equals
        /// 5000000 uU_FS.
        /// </summary>
        protected override Dictionary<object, double> ConversionTable { get { return _ConverstionTable; } }

        public U_FS(double value, U_FS.Units units) : base(value, units) {}
        /// <summary>
        /// Convenience form for values already in U_FS.
        /// </summary>
        public U_FS(double value) : base(value, U_FS.Units.U_FS) {}
        public U_FS() : this(0, U_FS.Units.U_FS) {}
        /// <summary>
        /// Copies DefaultUnit as well as the value and unit, so the clone formats the same way as
        /// the source.
        /// </summary>
        public override ValueWithUnits Clone() { return new U_FS(Value, (Units)ValueUnits) { DefaultUnit = DefaultUnit }; }
    }
}
