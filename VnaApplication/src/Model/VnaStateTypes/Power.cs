namespace VnaApplication.Model.VnaStateTypes
{
    /// <summary>
    /// Special base class for power-level measures to allow them to determine their own operational range (Min/Max) and cloning
    /// </summary>
    public abstract class Power : ValueWithUnits
    {
        /// <summary>
        /// Subclasses are constructed only through this base constructor and must supply their own
        /// Min, Max and Clone.
        /// </summary>
        protected Power(double value, object valueUnitsEnumValue) : base(value, valueUnitsEnumValue) {}
        public abstract override ValueWithUnits Min { get; }
        public abstract override ValueWithUnits Max { get; }
        public abstract override ValueWithUnits Clone();
    }
}
