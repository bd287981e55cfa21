/*
 * Builds one editable row from a ripple band and checks it against that band. The constructor
 * copies the active flag and wraps both stimuli and the maximum ripple in field view models.
 * IsValid needs all three fields to pass. IsEqualToCore compares the flag, and each value
 * converted to default units, with the unchanged band.
 */
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.ViewModel.Common;

namespace VnaApplication.ViewModel.LimitTests
{
    /// <summary>
    /// One editable row of the ripple limit table, wrapping a RippleBand: stimulus in Hz, maximum
    /// ripple in dB. Edits stay here until sent.
    /// </summary>
    public class RippleTableEntryViewModel : VnaViewModelBase
    {
        /// <summary>
        /// Kept unchanged as the baseline for IsEqualToCore.
        /// </summary>
        private readonly RippleBand _RippleBand;

        public RippleTableEntryViewModel(RippleBand rippleBand)
        {
            _RippleBand = rippleBand;
            IsActive = rippleBand.IsActive;
            BeginStimulus = new DialogPropertyWithUnitsViewModel<ValueWithUnits>(new Frequency(rippleBand.BeginStimulus).Normalize);
            EndStimulus = new DialogPropertyWithUnitsViewModel<ValueWithUnits>(new Frequency(rippleBand.EndStimulus).Normalize);
            // Unlike the stimuli, the ripple is wrapped as a PowerDb value rather than a
            // normalised frequency.
            MaximumRipple = new DialogPropertyWithUnitsViewModel<PowerDb>(new PowerDb(rippleBand.MaxRipple));
        }

        private bool _IsActive;
        public bool IsActive
        {
            get { return _IsActive; }
            set
            {
                // There is no equality check, so every set notifies. The flag is compared in
                // IsEqualToCore but never validated by IsValid.
                _IsActive = value;
                RaisePropertyChanged(nameof(IsActive));
            }
        }

        public DialogPropertyWithUnitsViewModel<ValueWithUnits> BeginStimulus { get; private set; }
        public DialogPropertyWithUnitsViewModel<ValueWithUnits> EndStimulus { get; private set; }
        public DialogPropertyWithUnitsViewModel<PowerDb> MaximumRipple { get; private set; }

        public bool IsValid => BeginStimulus.IsValid && EndStimulus.IsValid && MaximumRipple.IsValid;

        /// <summary>True when no field differs from the wrapped band (values compared in default units).</summary>
        public bool IsEqualToCore => IsActive == _RippleBand.IsActive &&
                                     BeginStimulus.ValueWithUnits.GetValueAsDefaultUnit().Equals(_RippleBand.BeginStimulus) &&
                                     EndStimulus.ValueWithUnits.GetValueAsDefaultUnit().Equals(_RippleBand.EndStimulus) &&
                                     MaximumRipple.ValueWithUnits.GetValueAsDefaultUnit().Equals(_RippleBand.MaxRipple);
    }
}
