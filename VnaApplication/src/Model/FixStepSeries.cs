/*
 * Builds an ascending ladder of values from a few base steps repeated at each power of ten up to a
 * maximum, and moves a current value along it. Setting CurrentValue snaps the value up to the
 * nearest ladder entry, or to the top entry when above it; NextValue and PrevValue then read its
 * neighbours. Series is a lazy iterator, so each query runs CalcSeries again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VnaApplication.Model {
	public class FixStepSeries {
		private double _currentValue;
		public IEnumerable<double> Series { get; private set; }

		private bool _currentValueInRange = true;

		public FixStepSeries(IEnumerable<double> steps, double maxValue) {
			Series = CalcSeries(steps, maxValue);
		}

		public FixStepSeries(string steps, double maxValue) {
			var realSteps = steps.Split(' ').Select(e => double.Parse(e));
			Series = CalcSeries(realSteps, maxValue);
		}

		public double CurrentValue {
			get { return _currentValue; }
			set {

				_currentValueInRange = Series.Any(e => e >= value);

				// Setting 7 on the ladder 1,2,5,10,20,50 gives 10; setting 60 gives 50 and marks
				// the value as out of range.
				_currentValue = _currentValueInRange ? Series.First(e => e >= value) : Series.Last();
			}
		}

		public double NextValue {
			get {
				if (_currentValueInRange) {
					var comp = Series.Where(e => e > CurrentValue);
					// At the top entry there is no larger value, so the top entry itself is
					// returned.
					return comp.Count() != 0 ? comp.First() : Series.Last();
				} else
					return Series.Last();
			}
		}

		public double? PrevValue {
			get {
				if (_currentValueInRange) {
					var comp = Series.Where(e => e < CurrentValue).ToList();
					// At the bottom entry there is no smaller value, so null is returned.
					double? res = comp.Count() != 0 ? comp.Last() : (double?)null;
					return res;
				}
				else
					return Series.Last();
			}
		}

		/// <summary>
		/// With steps 1 2 5 and maximum 50, pass 0 yields 1, 2, 5; pass 1 yields 10, 20, 50 and
		/// stops because 50 is not below the maximum, giving 1,2,5,10,20,50. An empty steps list
		/// makes First throw.
		/// </summary>
		private static IEnumerable<double> CalcSeries(IEnumerable<double> steps, double value) {
			double nextStep = steps.First();
			for (int loopCount=0; nextStep<value; loopCount++)
				foreach (var step in steps) {
					nextStep = step*Math.Pow(10, loopCount);
					if (value >= nextStep) {
						yield return nextStep;
					}
				}
		}
	}
}
