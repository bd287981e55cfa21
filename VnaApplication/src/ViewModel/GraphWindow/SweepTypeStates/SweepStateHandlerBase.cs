/*
 * Base for the sweep-type handlers attached to a graph window. It owns a mode object that does the
 * per-update work, swapping between normal and single-point modes by the number of stimulus
 * points. Subclasses supply the mapping from stimulus value to axis value and the state paths for
 * start and stop. RefreshSweep replays the stimulus update with the channel's current values. The
 * file also declares ISweepStateHandler, through which modes call back into the handler.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.ViewModel.Messages;
using VnaApplication.ViewModel.Common;

namespace VnaApplication.ViewModel.GraphWindow.SweepTypeStates
{
    public abstract class SweepStateHandlerBase : VnaViewModelBase, ISweepStateHandler, ISweepState
    {

        public abstract void OnStimulusPointsUpdate(StimulusSettingUpdateMessage e);

        public GraphWindowViewModel GraphWindowViewModel { get; private set; }

        /// <summary>
        /// Starts as NotDefined, so the first UpdateMode always differs and installs a fresh mode
        /// object.
        /// </summary>
        private StateMode _Mode = StateMode.NotDefined;
        public SweepStateHandlerBase(GraphWindowViewModel graphWindowVm)
        {
            GraphWindowViewModel = graphWindowVm;
            // A normal mode exists before any update, so OnPageUpdate works even before the mode
            // has been chosen.
            ModeHandler = new StimulusBaseSweepStateMode(this);
        }

        protected SweepStateModeBase ModeHandler { get; set; }

        internal StateMode Mode
        {
            get { return _Mode; }
            private set
            {
                // Setting the same mode again keeps the existing mode object.
                if (_Mode == value)
                    return;
                _Mode = value;

                switch (value)
                {
                    case StateMode.Normal:
                        ModeHandler = new StimulusBaseSweepStateMode(this);
                        break;

                    case StateMode.SinglePoint:
                        ModeHandler = new SinglePointSweepStateMode(this);
                        break;

                    default:
                        // Only Normal and SinglePoint have modes, so assigning any other value
                        // throws.
                        throw new System.ArgumentException(string.Format("Mode ({0}) is not supported", value));
                }
            }

        }

        public void RefreshSweep()
        {
            // ToList makes a new list for the message. A channel with no stimulus values yet does
            // nothing.
            var stmuliusValues = ViewModelLocator.Instance.State.ChannelsData[GraphWindowViewModel.ChannelNumber].StimulusValues?.ToList();
            if (stmuliusValues == null)
                return;

            // Goes through the subclass override, which may also pick the mode before forwarding.
            OnStimulusPointsUpdate(new StimulusSettingUpdateMessage(GraphWindowViewModel.ChannelNumber, stmuliusValues));
        }

        public virtual void OnPageUpdate(PageUpdateMessage e)
        {
            // The constructor sets ModeHandler, so this branch runs only if a subclass has set it
            // to null.
            if (ModeHandler == null)
                UpdateMode();

            ModeHandler.OnPageUpdate(e);
        }

        private void UpdateMode()
        {
            UpdateMode(ViewModelLocator.Instance.State.ChannelsData[GraphWindowViewModel.ChannelNumber].StimulusValues);
        }

        protected void UpdateMode(IList<double> stimulusPoints)
        {
            // Exactly one point selects single-point mode. Zero or several points select normal
            // mode.
            if (stimulusPoints.Count == 1)
                Mode = StateMode.SinglePoint;
            else
                Mode = StateMode.Normal;
        }

        public virtual double StimulusToGraphValue(double v)
        {
            // ElementAtOrDefault gives null for a channel number past the list. In that case, or
            // without stimulus values, the input is returned unchanged.
            var chData = ViewModelLocator.Instance.State.ChannelsData.ElementAtOrDefault(GraphWindowViewModel.ChannelNumber);
            if (chData?.StimulusValues == null)
                return v;

            return GetNormalizedStimulusValue(v).Value;
        }

        public virtual double GraphToStimulusValue(double v)
        {
            // Cloning EndFreq carries its unit. For example, with EndFreq in GHz, v = 2.5 means
            // 2.5 GHz, which is returned in the default unit.
            var rv = (GraphWindowViewModel.EndFreq as ValueWithUnits).Clone();
            rv.Value = v;
            return rv.GetValueAsDefaultUnit();
        }

        /// <summary>
        /// Does nothing by default; handlers that use time-domain stimulus values override it.
        /// </summary>
        public virtual void OnTimeDomainStimulusValuesUpdateMessage(TimeDomainStimulusValuesUpdateMessage e)
        {
        }

        public abstract ValueWithUnits GetNormalizedStimulusValue(double stimulusValue);

        public abstract ValueWithUnits GetStartItemFromState();

        public abstract ValueWithUnits GetStopItemFromState();

    }

    public interface ISweepStateHandler : ISweepState
    {
        GraphWindowViewModel GraphWindowViewModel { get; }

        void OnPageUpdate(PageUpdateMessage e);

        double StimulusToGraphValue(double v);

        double GraphToStimulusValue(double v);

        void OnTimeDomainStimulusValuesUpdateMessage(TimeDomainStimulusValuesUpdateMessage e);

        ValueWithUnits GetNormalizedStimulusValue(double stimulusValue);

        ValueWithUnits GetStartItemFromState();

        ValueWithUnits GetStopItemFromState();

        void RefreshSweep();
    }
}
