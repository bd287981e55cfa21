/*
 * Supplies start and stop frequencies for a factory-calibration sweep. Once a stimulus update has
 * arrived, they are the first and last stimulus values; before any update, the base frequency
 * handler's values are used.
 */
using System.Collections.Generic;
using System.Linq;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.GraphWindow.SweepTypeStates.SweepHandlers
{
    public class FactoryCalibrationSweepTypeHandler : FrequencySweepTypeHandler
    {
        private IList<double> stimulusPoints = null;
        public FactoryCalibrationSweepTypeHandler(GraphWindowViewModel context) : base(context)
        {
        }
        public override void OnStimulusPointsUpdate(StimulusSettingUpdateMessage e)
        {
            // Keep the latest stimulus list before the base class handles the update, so start and
            // stop reads made during or after that update see the new points.
            stimulusPoints = e.StimulusValues;
            base.OnStimulusPointsUpdate(e);
        }

        public override ValueWithUnits GetStartItemFromState()
        {
            // A null list means no stimulus update has arrived yet.
            if (stimulusPoints == null) return base.GetStartItemFromState();

            // For example, stimulus values [1e6, 2e6, 3e6] give a start of Frequency(1e6) and a
            // stop of Frequency(3e6).
            return new Frequency(stimulusPoints.First());
        }

        public override ValueWithUnits GetStopItemFromState()
        {
            if (stimulusPoints == null) return base.GetStopItemFromState();

            return new Frequency(stimulusPoints.Last());
        }
    }
}
