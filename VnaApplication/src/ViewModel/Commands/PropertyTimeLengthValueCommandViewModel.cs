/*
 * A property command whose value is shown as a time in seconds or a length in meters, following
 * the trace's time-domain display units. DisplayUnits is bound to a state path through the
 * attribute, and RegisterAndStartVnaStateProperties starts it. Changing the units re-wraps the
 * current value in the new unit type.
 */
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using log4net;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Common;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Model;
using VnaApplication.ViewModel.Messages;
using VnaApplication.ViewModel.Localization;
using VnaApplication.Model.UndoRedo;

namespace VnaApplication.ViewModel.Commands
{
  class PropertyTimeLengthValueCommandViewModel : PropertyCommandViewModel {

    private static readonly ILog log = LogManager.GetLogger("PropertyTimeLengthValueCommandViewModel");

    private TIME_DOMAIN_DISPLAY_UNITS _DispalyUnits;
    [VnaStateProperty("state.Channel.Trace.TimeDomainState.TimeDomainDisplayUnits")]
    public TIME_DOMAIN_DISPLAY_UNITS DisplayUnits {
      get {
        return _DispalyUnits;
      }
      set {
        _DispalyUnits = value;
        // The number is taken in the old value's default unit and re-wrapped by the CurrentValue
        // setter under the new units.
        CurrentValue = ((ValueWithUnits)CurrentValue).GetValueAsDefaultUnit();
      }
    }

    protected override void RegisterMessages() {
      base.RegisterMessages();
      RegisterAndStartVnaStateProperties();
    }

    public override object CurrentValue {
      get {
        return _CurrentValue;
      }
      // Expects a boxed double in seconds or meters, normalised for display. For any other unit,
      // _CurrentValue is left as it was, but notifications still fire.
      set {
        switch (DisplayUnits) {
          case TIME_DOMAIN_DISPLAY_UNITS.TIME:
            _CurrentValue = new Time((double)value).Normalize;
            ((Time)_CurrentValue).DefaultUnit = Time.Units.SEC;
            break;
          case TIME_DOMAIN_DISPLAY_UNITS.LENGth:
            _CurrentValue = new Length((double)value, Length.Units.M).Normalize;
            ((Length)_CurrentValue).DefaultUnit = Length.Units.M;
            break;
        }
        RaisePropertyChanged("CurrentValue");
        UpdateDisplayValue();
        OnUpdateIsEnabled();
      }
    }

  }
}
