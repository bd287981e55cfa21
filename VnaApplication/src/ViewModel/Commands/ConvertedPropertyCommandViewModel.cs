namespace VnaApplication.ViewModel.Commands {
  using System;
  using GalaSoft.MvvmLight;
  using Telerik.Windows.Data;
  using Services.VnaApiInterface;
  using GUI.Tools;
  using VnaApplication.Services.VnaApiWrapper;
  using VnaApplication.ViewModel;
  using VnaApplication.ViewModel.Messages;
  using VnaApplication.Model.VnaStateTypes;
  using VnaApplication.Model;
  using VnaApplication.ViewModel.Localization;
  using VnaApplication.Model.UndoRedo;

  /// <summary>
  /// Edits the trace's electrical-delay phase offset, storing it as a degree or radian angle that
  /// follows the trace's phase format. A format change re-wraps the value in the new unit. The SCPI
  /// parameter is expressed in degrees in both formats.
  /// </summary>
  public class ConvertedPropertyCommandViewModel : PropertyCommandViewModel {

    /// <summary>
    /// Set when the phase format changes, so the next degree-mode store converts its radian input
    /// once.
    /// </summary>
    private bool _NeedToConvert;
    private TRACE_PHASE_FORMAT _PhaseOffsetDependence;

    public bool IsPhaseOffset { get { return PropertyPath == "state.Channel.Trace.ElectricalDelayPhaseOffset"; } }

    /// <summary>
    /// Any other property path is rejected here, and also in the CurrentValue setter.
    /// </summary>
    protected override void RegisterMessages() {
      base.RegisterMessages();
      if (IsPhaseOffset) {
        RegisterPhaseOffset();
      } else {
        throw new NotSupportedException(string.Format("This PropertyPath {0} NotSupported", PropertyPath));
      }
    }


    public override object CurrentValue {
      get {
        return _CurrentValue;
      }
      // The incoming value must be a boxed double. It is re-wrapped as an angle before the display
      // and enabled state refresh.
      set {
        if (IsPhaseOffset) {
          CurrentValuePhaseOffset((double)value);
        } else {
          throw new NotSupportedException(string.Format("This PropertyPath {0} NotSupported", PropertyPath));
        }
        RaisePropertyChanged("CurrentValue");
        UpdateDisplayValue();
        OnUpdateIsEnabled();

      }
    }




    protected override void UpdateScpiCommand() {
      base.UpdateScpiCommand();
      if (IsPhaseOffset) {
        UpdatePhaseOffset();
      }

    }

    #region PhaseOffsetDependence

    public TRACE_PHASE_FORMAT PhaseOffsetDependence {
      get {
        return _PhaseOffsetDependence;
      }
      // Only a real change triggers the re-wrap. The numeric part of the stored angle is fed back
      // through CurrentValue so it is re-expressed in the new format.
      set {
        if (_PhaseOffsetDependence != value) {
          _PhaseOffsetDependence = value;
          _NeedToConvert = true;
          CurrentValue = ((ValueWithUnits)CurrentValue).Value;
        }
      }
    }


    #endregion PhaseOffsetDependence

    /// <summary>
    /// In degree mode the value is taken as degrees, unless the format switch flagged it as
    /// radians. In radian mode the input is always treated as degrees and converted, so 180 becomes
    /// π rad.
    /// </summary>
    private void CurrentValuePhaseOffset(double value) {
      if (PhaseOffsetDependence == TRACE_PHASE_FORMAT.DEGrees) {
        if (_NeedToConvert) value = MathCalculations.RadianToDegree(value);
        _NeedToConvert = false;
        _CurrentValue = new AngleDeg(value, AngleDeg.Units.Deg);
        ((AngleDeg)_CurrentValue).DefaultUnit = AngleDeg.Units.Deg;
      } else {
        value = MathCalculations.DegreeToRadian(value);
        _CurrentValue = new AngleRad(value, AngleRad.Units.Rad);
        ((AngleRad)_CurrentValue).DefaultUnit = AngleRad.Units.Rad;
      }
    }

    private void UpdatePhaseOffset() {
      // A radian offset is converted back to degrees before sending. For example, π/2 rad is sent
      // as 90.
      if (PhaseOffsetDependence == TRACE_PHASE_FORMAT.DEGrees) ScpiCommand.SetParameter(SendValue); else ScpiCommand.SetParameter(MathCalculations.RadianToDegree(((AngleRad)SendValue).GetValueAs(AngleRad.Units.Rad)));
    }

    /// <summary>
    /// Remembers the subscription token so a later re-registration can drop the previous
    /// channel/trace subscription.
    /// </summary>
    private string _PhaseOffsetToken;

    private void RegisterPhaseOffset() {
      // Subscribes before reading the current format, so a change made in between is still
      // delivered. The old channel / trace's token is dropped first.
      if (_PhaseOffsetToken != null) MessengerInstance.Unregister<UpdatePropertyMessage>(this, _PhaseOffsetToken);
      // The token is scoped to this key's channel and trace, so only that trace's Y-axis label
      // changes reach the handler.
      _PhaseOffsetToken = UpdatePropertyMessage.GenerateToken("GuiState.Channel.Trace.TraceYAxisLabel", Key.ChannelId, Key.TraceId);
      MessengerInstance.Register<UpdatePropertyMessage>(this, _PhaseOffsetToken,
      (e) => PhaseOffsetDependence = ((MeasurementUnits)e.Value).TracePhaseFormat);
      // Reading the format through the property setter also converts and stores the current value
      // when the format differs.
      PhaseOffsetDependence = ((MeasurementUnits)ViewModelLocator.Instance.State.GetItem("GuiState.Channel.Trace.TraceYAxisLabel", Key.ChannelId, Key.TraceId)).TracePhaseFormat;
    }


  }
}
