/*
 * Keeps one trace's points as an observable collection for the UI. A stimulus update rebuilds the
 * collection with one empty point per stimulus value. Page updates then fill the real and
 * imaginary parts in place by index, so the stimulus must be set before any data pages arrive. A
 * time-domain update stores the stimulus set and picks either time or length values for the axis.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using log4net;
using Telerik.Windows.Data;

namespace VnaApplication.Model
{
    using Services.VnaApiInterface;

    public class TraceData
    {
        private static readonly ILog log = LogManager.GetLogger("TraceData");

        public int TraceNumber { get; set; }

        public RadObservableCollection<PointData> Data { get; set; } = new RadObservableCollection<PointData>();

        public TimeDomainStimulusValues TimeDomainStimulusValues { get; private set; }

        internal void PageUpdate(int startIndex, int stopIndex, List<ComplexPointStruct> pageData)
        {
            // pageData holds only the page, so its entry 0 belongs to Data[startIndex]. With start
            // 100 and stop 199, entries 0 to 99 fill points 100 to 199, and any index past the end
            // of Data is skipped.
            for (int i = startIndex; i <= stopIndex && i < Data.Count; i++)
            {
                var real = pageData[i - startIndex].Real;
                var img = pageData[i - startIndex].Imaginary;

                Data[i].RealValue = real;
                Data[i].ImaginaryValue = img;
            }
        }

        internal void StimulusPointsUpdate(IList<double> stimulusValues)
        {
            var pointData = new List<PointData>();
            for (int i = 0; i < stimulusValues.Count; i++)
            {
                pointData.Add(new PointData(stimulusValues.ElementAtOrDefault(i)));
            }

            // Data gets a new collection instead of being cleared, so earlier measured values are
            // lost and anyone holding the old reference keeps the old points.
            Data = new RadObservableCollection<PointData>(pointData);
        }

        internal void TimeDomainStimulusPointsUpdate(TIME_DOMAIN_DISPLAY_UNITS updateByDisplayUnit,
            TimeDomainStimulusValues tdStimulusValues)
        {
            TimeDomainStimulusValues = tdStimulusValues;
            // Any unit other than TIME uses the length values.
            var measurementValues = (updateByDisplayUnit == TIME_DOMAIN_DISPLAY_UNITS.TIME)
                ? tdStimulusValues.TimeDomainValues
                : tdStimulusValues.LengthDomainValues;

            StimulusPointsUpdate(measurementValues);
        }
    }
}
