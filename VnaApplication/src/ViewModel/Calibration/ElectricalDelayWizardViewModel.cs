/*
 * Dialog view model for electrical delay settings. Velocity factor, medium, waveguide cutoff and
 * delay time are tied to instrument state paths and SCPI commands. Init then adds a local delay
 * length and two media flags. Handlers keep the flags in step with the medium and the length in
 * step with the delay time, through the velocity factor. On apply, the dialog's commands are sent
 * with a trailing *OPC? query, without waiting for the result.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using VnaApplication.ViewModel.Common;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Localization;
using System.ComponentModel;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Properties;

namespace VnaApplication.ViewModel.Calibration
{
    class ElectricalDelayWizardViewModel : VnaDialogViewModelBase
    {
        #region Properties
        public TranslatedItem Title { get; set; } = new TranslatedItem(() => Resources.COMMAND_ELECTRICAL_DELAY);
        public TranslatedItem DelayLengthLabel { get; set; } = new TranslatedItem(() => Resources.PORT_EXTENSION_DELAY_LENGTH_LABEL);
        public TranslatedItem DelayLabel { get; set; } = new TranslatedItem(() => Resources.PORT_EXTENSION_DELAY_LABEL);
        public TranslatedItem DelayTimeLabel { get; set; } = new TranslatedItem(() => Resources.PORT_EXTENSION_DELAY_TIME_LABEL);
        public TranslatedItem VelocityFactorLabel { get; set; } = new TranslatedItem(() => Resources.PORT_EXTENSION_VELOCITY_FACTOR_LABEL);
        public TranslatedItem MediaLabel { get; set; } = new TranslatedItem(() => Resources.COMMAND_MEDIA);
        public TranslatedItem CoaxLabel { get; set; } = new TranslatedItem(() => Resources.PORT_EXTENSION_COAX_LABEL);
        public TranslatedItem WaveguideLabel { get; set; } = new TranslatedItem(() => Resources.PORT_EXTENSION_WAVEGUIDE_LABEL);
        public TranslatedItem CutoffFrequencyLabel { get; set; } = new TranslatedItem(() => Resources.PORT_EXTENSION_CUTOFF_FREQUNCY_LABEL);

        /// <summary>
        /// Keys into DialogProperties; the handlers below look up every value through these
        /// strings, so a renamed key must match in all lookups.
        /// </summary>
        public const string MEDIA = "Media";
        public const string DELAY_LENGTH = "DelayLength";
        public const string DELAY_TIME = "DelayTime";
        public const string VELOCITY_FACTOR = "VelocityFactor";
        public const string CUTOFF_FREQUENCY = "CutoffFrequency";
        public const string IS_WAVEGUID = "IsWaveguid";
        public const string IS_COAX = "IsCoax";
        #endregion

        /// <summary>
        /// Order matters: the display properties read MEDIA, DELAY_TIME and VELOCITY_FACTOR, which
        /// are created by AddDialogProperties in the base Init. Built here, once, not in the
        /// constructor: the dialog's opener runs Init, which would build the properties again
        /// without the length handlers.
        /// </summary>
        public override void Init(Commands.CommandBase commandBase)
        {
            base.Init(commandBase);
            AddDisplyProperties();
        }

        /// <summary>
        /// Only unregisters. The event args are left untouched, so this handler never cancels the
        /// close.
        /// </summary>
        internal override void WindowService_Closing(object sender, CancelEventArgs e)
        {
            UnRegister();
        }

        private void AddDisplyProperties()
        {
            // The length starts at 0 m and, unlike the properties in AddDialogProperties, gets no
            // state path or SCPI command; it is only derived from time and velocity factor.
            AddProperty(DELAY_LENGTH, new DialogPropertyWithUnitsViewModel<Length>(new Length(0, Length.Units.M)), false);
            AddProperty(IS_WAVEGUID, new DialogPropertyViewModel(), false);
            AddProperty(IS_COAX, new DialogPropertyViewModel(), false);

            // convert to waveguid
            DialogProperties[IS_WAVEGUID].Property = DialogProperties[MEDIA].Property == ELECTRICAL_DELAY_MEDIUM.WAV;

            // convert to coax
            DialogProperties[IS_COAX].Property = DialogProperties[MEDIA].Property == ELECTRICAL_DELAY_MEDIUM.COAX;

            // A flag set to true writes its medium into MEDIA. A flag set to false does nothing,
            // so unchecking alone never changes the medium. The MEDIA callback then sets both
            // flags from the new value.
            DialogProperties[IS_WAVEGUID].PropertyValueChanged += (s, e) =>
            {
                if (DialogProperties[IS_WAVEGUID].Property)
                    DialogProperties[MEDIA].SetAndUpdateProperty(ELECTRICAL_DELAY_MEDIUM.WAV);
            };

            DialogProperties[IS_COAX].PropertyValueChanged += (s, e) =>
            {
                if (DialogProperties[IS_COAX].Property)
                    DialogProperties[MEDIA].SetAndUpdateProperty(ELECTRICAL_DELAY_MEDIUM.COAX);
            };

            // The length is time in seconds × velocity factor × 3e8 m/s. For example, 1 ns at a
            // factor of 0.66 gives 1e-9 × 0.66 × 3e8 = 0.198 m.
            EventHandler handlerCalculateLengthFromTime = (s, e) =>
            {
                try
                {
                    double delayTimeInSec = ((Time)DialogProperties[DELAY_TIME].Property).GetAs(Time.Units.SEC).Value;
                    Length delayLengthObject = new Length(delayTimeInSec * (double)DialogProperties[VELOCITY_FACTOR].Property * 3e8, Length.Units.M);

                    // Values are compared in default units so that a differently normalized unit
                    // does not count as a change. Writing only on a real difference is what stops
                    // the time and length handlers from retriggering each other endlessly.
                    if (((Length)DialogProperties[DELAY_LENGTH].Property).GetAsDefaultUnit().Value != delayLengthObject.GetAsDefaultUnit().Value)
                    {
                        DialogProperties[DELAY_LENGTH].Property = (Length)delayLengthObject.Normalize;
                    }
                }
                catch { }
            };

            DialogProperties[VELOCITY_FACTOR].PropertyValueChanged += handlerCalculateLengthFromTime;
            // Runs once now so that the length matches the delay time and velocity factor as
            // loaded, before the user edits anything.
            handlerCalculateLengthFromTime(this, EventArgs.Empty);
            
            EventHandler handerCalculateTimeFromLength = (s, e) =>
            {
                try
                {
                    double delayLengthInM = ((Length)DialogProperties[DELAY_LENGTH].Property).GetAs(Length.Units.M).Value;
                    // This is the inverse of the length formula: 0.198 m / (0.66 × 3e8) gives 1e-9
                    // s. The variable holds seconds despite its name.
                    double delayTimeInM = (delayLengthInM / ((double)DialogProperties[VELOCITY_FACTOR].Property * 3e8));
                    Time delayTimeObject = new Time(delayTimeInM, Time.Units.SEC);

                    if (((Time)DialogProperties[DELAY_TIME].Property).GetAsDefaultUnit().Value != delayTimeObject.GetAsDefaultUnit().Value)
                    {
                        DialogProperties[DELAY_TIME].Property = (Time)delayTimeObject.Normalize;
                    }
                }
                catch { }
            };

            // With this handler and the one below, editing the length sets the time. That fires
            // the time handler, which recomputes the length and writes it only if it differs.
            DialogProperties[DELAY_LENGTH].PropertyValueChanged += handerCalculateTimeFromLength;

            // ... chain the property changed events together
            DialogProperties[DELAY_TIME].PropertyValueChanged += handlerCalculateLengthFromTime;
        }

        protected override void AddDialogProperties()
        {
            AddProperty(VELOCITY_FACTOR, new DialogPropertyViewModel("state.Channel.CalibrationState.VelocityFactor", ":SENSe{ch}:CORRection:RVELocity:COAX"), false);
            AddProperty(MEDIA, new DialogPropertyViewModel("state.Channel.CalibrationState.ElectricalDelayMedium", ":CALC{ch}:CORR:EDEL:MED", (value) =>
            {
                // The flags are created later, in AddDisplyProperties. Until then this callback
                // leaves them alone.
                if (DialogProperties.ContainsKey(IS_COAX) && DialogProperties.ContainsKey(IS_WAVEGUID))
                {
                    DialogProperties[IS_COAX].Property = Equals(value, ELECTRICAL_DELAY_MEDIUM.COAX);
                    DialogProperties[IS_WAVEGUID].Property = Equals(value, ELECTRICAL_DELAY_MEDIUM.WAV);
                }
            }), false);
            AddProperty(CUTOFF_FREQUENCY, new DialogPropertyWithUnitsViewModel<Frequency>("state.Channel.CalibrationState.ElectricalDelayWGC", ":CALC{ch}:CORR:EDEL:WGC"), false);
            AddProperty(DELAY_TIME, new DialogPropertyWithUnitsViewModel<Time>("state.Channel.Trace.ElectricalDelayTime", ":CALC{ch}:CORR:EDEL:TIME"), false);
        }

        protected override void SendScpiCommands()
        {
            // The command list is copied so that *OPC? can be appended as the last command sent.
            List<ScpiCommand> scpiCommands = new List<ScpiCommand>(GetCommands());

            ScpiCommand opcCommand = new ScpiCommand("*OPC?");
            scpiCommands.Add(opcCommand);

            // The task is discarded, so the dialog returns without waiting for the instrument to
            // finish or to answer the *OPC? query.
            TaskExtensions.Forget(ScpiCommand.SendListOfCommands(scpiCommands, true, true));
        }
    }
}
