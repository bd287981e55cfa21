/*
 * Extends ISweepState for a graph window: normalized stimulus values, start and stop items read
 * from state, mapping between stimulus and graph values both ways, sweep refresh and time-domain
 * stimulus updates.
 */
using System.Windows;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.GraphWindow.SweepTypeStates
{
    public interface ISweepStateHandler : ISweepState
    {
        GraphWindowViewModel GraphWindowViewModel { get; }
        ValueWithUnits GetNormalizedStimulusValue(double stimulusValue);
        ValueWithUnits GetStartItemFromState();
        ValueWithUnits GetStopItemFromState();
        double StimulusToGraphValue(double v);
        double GraphToStimulusValue(double v);
        void RefreshSweep();
        void OnTimeDomainStimulusValuesUpdateMessage(TimeDomainStimulusValuesUpdateMessage e);
        
    }
}
