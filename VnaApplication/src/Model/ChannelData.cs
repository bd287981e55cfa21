/*
 * Holds one channel's traces as two parallel collections, live formatted data and stored memory,
 * each filled with Constants.NUMBER_OF_TRACES entries when constructed. A frequency stimulus
 * update fans out to every trace in both collections. A time-domain update reaches only the trace
 * at the given index, again in both collections.
 */
using Telerik.Windows.Data;
using VnaApplication.Services.VnaApiInterface;
using System.Linq;
using System.Collections.Generic;

namespace VnaApplication.Model
{
    public class ChannelData
    {
        public int ChannelNumber { get; set; }

        public RadObservableCollection<TraceData> TracesFormatedData { get; set; }        

        public RadObservableCollection<TraceData> TracesFormatedMemory { get; set; }

        public int NumberOfTraces { get; set; }

        public IList<double> StimulusValues { get; private set; }

        public ChannelData()
        {
            TracesFormatedData = new RadObservableCollection<TraceData>();
            TracesFormatedMemory = new RadObservableCollection<TraceData>();
            // Index i gets a data entry and a memory entry with TraceNumber i, so
            // ElementAt(traceNumber) finds the matching trace as long as the collections are not
            // reordered.
            for (var i = 0; i < Constants.NUMBER_OF_TRACES; i++)
            {
                TracesFormatedData.Add(new TraceData { TraceNumber = i, Data = new RadObservableCollection<PointData>() });
                TracesFormatedMemory.Add(new TraceData { TraceNumber = i, Data = new RadObservableCollection<PointData>() });
            }            
        }

        internal void StimulusPointsUpdate(IList<double> stimulusValues)
        {
            // A null input leaves StimulusValues and every trace unchanged.
            if (stimulusValues == null)
                return;
            
            // ToList stores a new list, so later changes to the caller's list do not reach
            // StimulusValues, but the traces below receive the caller's list itself.
            StimulusValues = stimulusValues.ToList();

            foreach (var traceData in TracesFormatedData)
            {
                traceData.StimulusPointsUpdate(stimulusValues);                
            }

            foreach (var traceData1 in TracesFormatedMemory)
            {
                traceData1.StimulusPointsUpdate(stimulusValues);  
            }
        }

        internal void TimeDomainStimulusPointsUpdate(int traceNumber, TIME_DOMAIN_DISPLAY_UNITS updateByDisplayUnit, 
            TimeDomainStimulusValues tdStimulusValues)
        {            
            // The valid range is 0 to NUMBER_OF_TRACES - 1, and ElementAt throws outside it; the
            // data trace is updated first, so if its update throws, the memory trace is left
            // unchanged.
            TracesFormatedData.ElementAt(traceNumber).TimeDomainStimulusPointsUpdate(updateByDisplayUnit, tdStimulusValues);            
            
            TracesFormatedMemory.ElementAt(traceNumber).TimeDomainStimulusPointsUpdate(updateByDisplayUnit, tdStimulusValues);            
        }
    }

}
