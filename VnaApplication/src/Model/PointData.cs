/*
 * Holds one trace point: its stimulus position on the graph and a complex measurement whose real
 * and imaginary parts stay NaN until they are filled.
 */
namespace VnaApplication.Model {
	public class PointData : IPointData {
		public double ImaginaryValue { get; set; } = double.NaN;
		public double RealValue { get; set; } = double.NaN;

		public double StimulusValueInGraphCoordinates { get; set; } = double.NaN;

		public bool IsVisible { get; set; } = false;

		public PointData(double stimulusValue) {
			StimulusValueInGraphCoordinates = stimulusValue;
		}

		public PointData() {}

		/// <summary>
		/// Copies only the three numbers, so IsVisible on the copy is false.
		/// </summary>
		public PointData Clone() {
			var p = new PointData {RealValue = RealValue, ImaginaryValue = ImaginaryValue, StimulusValueInGraphCoordinates = StimulusValueInGraphCoordinates};
			return p;
		}
	}
}
