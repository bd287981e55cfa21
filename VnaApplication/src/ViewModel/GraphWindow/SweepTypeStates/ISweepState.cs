/*
 * Reacts to two messages: a page update and a stimulus settings update.
 */
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.GraphWindow.SweepTypeStates
{
    public interface ISweepState
    {
        void OnPageUpdate(PageUpdateMessage e);
        void OnStimulusPointsUpdate(StimulusSettingUpdateMessage e);
    }
}
