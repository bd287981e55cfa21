/*
 * Holds one marker's raw stimulus, channel, trace and two response readings. On every read,
 * ContructToPropertyType turns the raw stimulus into a value with units.
 */
using System;

namespace VnaApplication.Model.VnaStateTypes
{
	/// <summary>
	/// (On-screen representation of one marker) Holds marker position and display values in various formats.
	/// </summary>
    public class MarkerPoint : IComparable
    {
        public double CoreStimulusValue { get; private set; }
        public ResponseValue ResponseValueGraph { get; private set; }
        public ResponseValue ResponseValueFormatted { get; private set; }
		
		public int Channel { get; private set; }

        public ValueWithUnits StimulusValue {
            // The value is converted on each access, not cached. It depends on Channel and Trace,
            // which only the constructor sets.
            get { return ContructToPropertyType.ConvertStimulusValue(CoreStimulusValue, Channel, Trace, true); }
        }
		
		public int Trace { get; private set; }

		public MarkerPoint(double coreStimulsValue, int channel, int trace, ResponseValue responseValueGraph, ResponseValue responseValueFormatted)
        {
            CoreStimulusValue = coreStimulsValue;
			Trace = trace;
			Channel = channel;
            ResponseValueGraph = responseValueGraph;
            ResponseValueFormatted = responseValueFormatted;
        }

        /// <summary>
        /// Tests for equality only. It returns 0 when the converted stimulus and both response
        /// values match, and -1 otherwise. It never returns a positive result, so it cannot give a
        /// consistent sort order.
        /// </summary>
        public int CompareTo(object obj)
        {
            MarkerPoint otherMarker = obj as MarkerPoint;
            // A null argument, or one that is not a MarkerPoint, gives -1 rather than throwing.
            if (otherMarker == null)                                return -1;
            if (StimulusValue.CompareTo(otherMarker.StimulusValue) != 0)
                return -1;
            if (ResponseValueGraph.CompareTo(otherMarker.ResponseValueGraph) != 0)
                return -1;

            if (ResponseValueFormatted.CompareTo(otherMarker.ResponseValueFormatted) != 0)
                return -1;
            return 0;
        }

        public override string ToString()
        {
            return string.Format("CoreStimulusValue:{0} StimulusValue:{1} ResponseValueGraph:{2} ResponseValueFormatted:{3}", new object[]{CoreStimulusValue, StimulusValue, ResponseValueGraph, ResponseValueFormatted});
        }
    }
}
