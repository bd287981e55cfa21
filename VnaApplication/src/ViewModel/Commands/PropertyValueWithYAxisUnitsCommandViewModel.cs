/*
 * Shows a trace property as a value typed by the trace's Y-axis unit. When messages are
 * registered, it subscribes to the Y-axis label state of its own channel and trace and applies the
 * current one at once. Each unit change wraps the current number again, and every CurrentValue
 * assignment builds the value object that matches YAxisLabelType. Scale per division takes the
 * scale-division unit; every other path takes the primary value unit.
 */
using log4net;
using System;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.Commands
{
    class PropertyValueWithYAxisUnitsCommandViewModel : PropertyCommandViewModel
    {
        private MeasurementUnit _YAxisLabelType;

        public MeasurementUnit YAxisLabelType
        {
            get { return _YAxisLabelType; }
            set
            {
                _YAxisLabelType = value;
                // After the setter below has run, the getter holds a ValueWithUnits, so this takes
                // out its number and assigns it again in the new unit. Example: a dBm value of -10
                // becomes a PowerDb of -10 when the unit changes to dB; the number is kept, not
                // converted.
                CurrentValue = ((ValueWithUnits)CurrentValue).Value; // convert type
            }
        }

        static readonly ILog log = log4net.LogManager.GetLogger("PropertyValueWithYAxisUnitsCommandViewModel");

        protected override void RegisterMessages()
        {
            base.RegisterMessages();

            // Unregistering the previous token keeps repeated registrations from stacking
            // handlers.
            if (RegisteredToken != null)
                MessengerInstance.Unregister<UpdatePropertyMessage>(this, RegisteredToken);

            // The token ties the subscription to this command's channel and trace, so label
            // changes on other traces are not received.
            RegisteredToken = UpdatePropertyMessage.GenerateToken("GuiState.Channel.Trace.TraceYAxisLabel", Key.ChannelId, Key.TraceId);

            MessengerInstance.Register<UpdatePropertyMessage>(this, RegisteredToken,
                e => SetMeasurementUnit(e.Value));

            // Applying the current state right away sets the unit before any message arrives.
            SetMeasurementUnit(ViewModelLocator.Instance.State.GetItem("GuiState.Channel.Trace.TraceYAxisLabel", Key.ChannelId, Key.TraceId));
        }


        private void SetMeasurementUnit(Object value)
        {
            // The value must be a MeasurementUnits; any other object throws InvalidCastException.
            var val = (MeasurementUnits)value;
             if (PropertyPath == "state.Channel.Trace.ScalePerDivision")
                YAxisLabelType = val.ScaleDivUnits;
             else
                YAxisLabelType = val.PrimaryValueUnit;
        }

        string RegisteredToken = null;

        public override object CurrentValue
        {
            get { return _CurrentValue; }
            set
            {
                // The incoming value must unbox as a double, so a boxed int or float throws
                // InvalidCastException. Watts are built with PowerWatt.Units.SqrtmW, and only the
                // two angle cases also set a default unit.
                switch (YAxisLabelType)
                {
                    case MeasurementUnit.Angle_deg_Value:
                        _CurrentValue = new AngleDeg((double)value, AngleDeg.Units.Deg);
                        ((AngleDeg)_CurrentValue).DefaultUnit = AngleDeg.Units.Deg;
                        break;
                    case MeasurementUnit.Angle_rad_Value:
                        _CurrentValue = new AngleRad((double)value, AngleRad.Units.Rad);
                        ((AngleRad)_CurrentValue).DefaultUnit = AngleRad.Units.Rad;
                        break;
                    case MeasurementUnit.Time_Value:
                        _CurrentValue = new Time((double)value, Time.Units.SEC);
                        break;
                    case MeasurementUnit.Power_dBm_Value:
                        _CurrentValue = new PowerDbm((double)value, PowerDbm.Units.dBm);
                        break;
                    case MeasurementUnit.Power_W_Value:
                        _CurrentValue = new PowerWatt((double)value, PowerWatt.Units.SqrtmW);
                        break;
                    case MeasurementUnit.U_FS_Value:
                        _CurrentValue = new U_FS((double)value, U_FS.Units.U_FS);
                        break;
                    case MeasurementUnit.UnitLess_Value:
                        _CurrentValue = new UnitLess((double)value, UnitLess.Units.None);
                        break;
                    case MeasurementUnit.Power_dB_Value:
                        _CurrentValue = new PowerDb((double)value, PowerDb.Units.dB);
                        break;
                    case MeasurementUnit.Conductance_Sm:
                        _CurrentValue = new Conductance((double)value, Conductance.Units.Mho);
                        break;
                    case MeasurementUnit.Resistance_Ohm:
                        _CurrentValue = new Resistance((double)value, Resistance.Units.Ohm);
                        break;
                    // Any other unit throws, so a new MeasurementUnit member needs its own case
                    // here.
                    default:
                        throw new ArgumentException(string.Format("Undefine YAxisLabelType ({0}) is undefined MeasurementUnit", YAxisLabelType));
                }
                // Notification, display refresh and the enabled-state update happen only after a
                // successful conversion.
                RaisePropertyChanged("CurrentValue");
                UpdateDisplayValue();
                OnUpdateIsEnabled();
            }
        }

    }
}
