using System.Windows;

namespace VnaApplication.View.GraphWindow
{
    /// <summary>
    /// Maps pixel positions on the graph to data values.
    /// </summary>
    interface IGraphCoordianteConverter
    {
        Point ConvertPointToData(Point pixelpoint);
        double GetNearestPointFrequencyInStimulusUnits(Point pos);
    }
}
