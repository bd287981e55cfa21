/*
 * Drags to an x value; GraphView passes true when it is in SCPI units.
 */
using VnaApplication.ViewModel.GraphWindow.Markers;

namespace VnaApplication.ViewModel.GraphWindow.Markers
{
    public interface IDragableMarker
    {
        void DragMarkerToXValue(double xAbosoluteValue,bool isValueInScpiUnits);
        TraceInfoItemViewModel TraceInfo { get; }
        int TraceId { get; }
    }
}
