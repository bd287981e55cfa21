/*
 * Gives one plotted point: stimulus in graph coordinates plus real value.
 */
namespace VnaApplication.Model
{
    public interface IPointData
    {
        double StimulusValueInGraphCoordinates { get; }
        double RealValue { get; }
    }
}
