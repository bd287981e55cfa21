/*
 * Wraps one loss compensation entry, a frequency and a loss in dBm, as two dialog properties with
 * units that a view can bind to; replacing either one raises a change notification under its
 * property name.
 */
namespace VnaApplication.ViewModel.Calibration
{
    using GalaSoft.MvvmLight;
    using VnaApplication.Model.VnaStateTypes;
    using VnaApplication.ViewModel.Common;

    public class LossCompensationEntryViewModel : VnaViewModelBase
    {
        /// <summary>
        /// Chains to the other constructor with a new LossCompensation, so both dialog properties
        /// start from that object's default values.
        /// </summary>
        public LossCompensationEntryViewModel()
            : this(new LossCompensation())
        {
        }

        public LossCompensationEntryViewModel(LossCompensation lossCompensation)
        {
            // Runs before the two properties are assigned, so the base state registration is done
            // first.
            this.RegisterAndStartVnaStateProperties();

            this.Frequency = new DialogPropertyWithUnitsViewModel<Frequency>(lossCompensation.Freq);
            this.Loss = new DialogPropertyWithUnitsViewModel<PowerDbm>(lossCompensation.Loss);
        }

        private DialogPropertyWithUnitsViewModel<Frequency> _frequency;
        public DialogPropertyWithUnitsViewModel<Frequency> Frequency
        {
            get
            {
                return this._frequency;
            }
            set
            {
                this._frequency = value;
                // The string must match the property name exactly, or bound views will not
                // refresh.
                this.RaisePropertyChanged("Frequency");
            }
        }

        private DialogPropertyWithUnitsViewModel<PowerDbm> _loss;

        public DialogPropertyWithUnitsViewModel<PowerDbm> Loss
        {
            get
            {
                return this._loss;
            }
            set
            {
                _loss = value;
                this.RaisePropertyChanged("Loss");
            }
        }
    }
}
