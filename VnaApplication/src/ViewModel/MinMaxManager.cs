/*
 * Reads the sweep start and stop values for the active graph window from that window's sweep state
 * handler and returns them as a MinMaxValues pair.
 */
using VnaApplication.Model;
using VnaApplication.ViewModel.GraphWindow.SweepTypeStates;

namespace VnaApplication.ViewModel
{
    public class MinMaxManager
    {
        public static MinMaxValues GetMinMaxValues()
        {
            int currentWindow = MultiWindowManager.Instance.ActiveWindow;
            // The active window number indexes GraphWindows directly.
            ISweepStateHandler sweepTypeStateHandler = ViewModelLocator.Instance.Main.GraphWindows[currentWindow].SweepTypeStateHandler;

            return new MinMaxValues() 
            { 
                    Min = sweepTypeStateHandler.GetStartItemFromState(),
                    Max = sweepTypeStateHandler.GetStopItemFromState()
            };
        }
    }
}
