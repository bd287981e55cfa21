/*
 * Runs the port extension dialog. It holds channel-wide settings (enable, velocity factor, media,
 * waveguide cutoff frequency) and one item view model per port, and it checks, detects changes in
 * and sends those settings as one dialog. Two display-only flags, IS_COAX and IS_WAVEGUID, mirror
 * the MEDIA property in both directions. The constructor must run AddDialogProperties before
 * AddDisplyProperties, because the flags read MEDIA when they are created.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel.Calibration
{
    internal class PortExtensionWindowViewModel : VnaDialogViewModelBase
    {
        #region Constants

        /// <summary>
        /// These are keys into DialogProperties; IS_WAVEGUID and IS_COAX name display-only entries
        /// that have no state path or SCPI command.
        /// </summary>
        public const string MEDIA = "Media";
        public const string VELOCITY_FACTOR = "VelocityFactor";
        public const string CUTOFF_FREQUENCY = "CutoffFrequency";
        public const string IS_WAVEGUID = "IsWaveguid";
        public const string IS_COAX = "IsCoax";
        public const string PORT_EXTENSION_ENABLED = "PortExtensionEnabled";

        #endregion

        #region Fields

        private int _PortIndex;
        private PortExtensionItemViewModel _SelectedItem;
        private ObservableCollection<PortExtensionItemViewModel> _PortExtensionTabItems;

        #endregion

        #region Public Properties
        public DialogPropertyViewModel VelocityFactor { get { return DialogProperties[VELOCITY_FACTOR]; } }
        /// <summary>
        /// Valid only when the dialog's own properties and every port item are valid; with no port
        /// items, All returns true, so only the base check counts.
        /// </summary>
        public override bool AreAllPropertiesValid() => base.AreAllPropertiesValid() && PortExtensionItems.All(d => d.AreAllPropertiesValid());
        /// <summary>
        /// Changed when either the dialog's own properties or any port item changed; with no port
        /// items, only the base check counts.
        /// </summary>
        public override bool AreAnyPropertiesChanged() => base.AreAnyPropertiesChanged() || PortExtensionItems.Any(d => d.AreAnyPropertiesChanged());

        public int PortIndex
        {
            get { return _PortIndex; }
            set
            {
                // The setter indexes PortExtensionItems directly, so the value must lie in 0 to
                // Count-1 and the collection must already exist; SelectedItem is updated before
                // PortIndex change is raised.
                _PortIndex = value;
                SelectedItem = PortExtensionItems[PortIndex];
                RaisePropertyChanged("PortIndex");
            }
        }

        public PortExtensionItemViewModel SelectedItem
        {
            get { return _SelectedItem; }
            set
            {
                _SelectedItem = value;
                RaisePropertyChanged("SelectedItem");
            }
        }

        public ObservableCollection<PortExtensionItemViewModel>
            PortExtensionItems
        {
            get { return _PortExtensionTabItems; }
            set
            {
                _PortExtensionTabItems = value;
                RaisePropertyChanged("PortExtensionItems");
            }
        }

        #region Bindable item Text

        public TranslatedItem Title { get; set; } = new TranslatedItem(()=>Properties.Resources.PORT_EXTENSION_WINDOW_TITLE);

        public TranslatedItem VelocityFactorLabel { get; set; } = new TranslatedItem(() => Properties.Resources.PORT_EXTENSION_VELOCITY_FACTOR_LABEL);
        public TranslatedItem MediaLabel { get; set; } = new TranslatedItem(() => Properties.Resources.PORT_EXTENSION_MEDIA_LABEL);
        public TranslatedItem CoaxLabel { get; set; } = new TranslatedItem(() => Properties.Resources.PORT_EXTENSION_COAX_LABEL);
        public TranslatedItem WaveguideLabel { get; set; } = new TranslatedItem(() => Properties.Resources.PORT_EXTENSION_WAVEGUIDE_LABEL);
        public TranslatedItem CutoffFrequencyLabel { get; set; } = new TranslatedItem(() => Properties.Resources.PORT_EXTENSION_CUTOFF_FREQUNCY_LABEL); 
        public TranslatedItem EnablePortExtensionLabel { get; set; } = new TranslatedItem(() => Properties.Resources.COMMAND_ENABLE_PORT_EXTENSION);

        #endregion
        #endregion

        #region Constructor
        public PortExtensionWindowViewModel()
        {
            // Set the dialog commands
            SetCommands();

            // Build the dialog child view models
            AddDialogProperties();

            //This properties are pseuodo-properties
            //As VNA cannot provide us with the media type, we will apply whichever property the use has set
            AddDisplyProperties();
        }



        #endregion



        #region Subroutines


        protected override void SendScpiCommands()
        {
            // Orders commands with the dialog's own first, then each port item's in port order;
            // with two ports this gives the dialog commands, then port 0's, then port 1's.
            var PortExtensionValues = new List<ScpiCommand>(GetCommands());
            PortExtensionValues.AddRange(PortExtensionItems.ToList().SelectMany(p => p.GetCommands()));
            // The returned task is passed to Forget instead of being awaited, so this method does
            // not wait for the send to finish.
            ScpiCommand.SendListOfCommands(PortExtensionValues, true, true).Forget();
        }

        protected override void AddDialogProperties()
        {
            AddProperty(
                PORT_EXTENSION_ENABLED,
                new DialogPropertyViewModel(
                    "state.Channel.CalibrationState.PortExtensionEnabled",
                    ":SENSe{ch}:CORRection:EXTension",
                    null), false);

            AddProperty(
                VELOCITY_FACTOR,
                new DialogPropertyViewModel(
                    "state.Channel.CalibrationState.VelocityFactor",
                    ":SENSe{ch}:CORRection:RVELocity:COAX",
                    null), false);

            AddProperty(
                MEDIA,
                new DialogPropertyViewModel(
                    "state.Channel.CalibrationState.ElectricalDelayMedium",
                    ":CALC{ch}:CORR:EDEL:MED",
                    value =>
                    {
                        // The flags are only added later by AddDisplyProperties, so this check
                        // skips the update whenever the media callback fires before they exist.
                        if (DialogProperties.ContainsKey(IS_COAX) && DialogProperties.ContainsKey(IS_WAVEGUID))
                        {
                            // Each flag becomes true only for its matching medium, so one media
                            // change clears the other flag; a medium that is neither coax nor
                            // waveguide clears both.
                            DialogProperties[IS_COAX].Property = Equals(value, ELECTRICAL_DELAY_MEDIUM.COAX);
                            DialogProperties[IS_WAVEGUID].Property = Equals(value, ELECTRICAL_DELAY_MEDIUM.WAV);
                        }
                    }), false);

            AddProperty(
                CUTOFF_FREQUENCY,
                new DialogPropertyWithUnitsViewModel<Frequency>(
                    "state.Channel.CalibrationState.ElectricalDelayWGC",
                    ":CALC{ch}:CORR:EDEL:WGC",
                    null), false);

            // One item is built per port reported by the shared state, and item i receives index
            // i.
            var listNumberOfNonSwitchedPorts = ViewModelLocator.Instance.State.NumberOfPorts;

            PortExtensionItems = new ObservableCollection<PortExtensionItemViewModel>();
           
            for (var i = 0; i < listNumberOfNonSwitchedPorts; i++)
            { 
                PortExtensionItems.Add(
                    new PortExtensionItemViewModel(this, i)
                    );
            }

            // Going through the PortIndex setter also makes the first port the SelectedItem.
            PortIndex = 0;

        }
        private void AddDisplyProperties()
        {

            AddProperty(IS_WAVEGUID, new DialogPropertyViewModel(), false);
            AddProperty(IS_COAX, new DialogPropertyViewModel(), false);

            // The flags start from the current MEDIA value, so they are consistent before any user
            // change.
            var isWaveguideProperty = DialogProperties[IS_WAVEGUID];
            isWaveguideProperty.Property =
                DialogProperties[MEDIA].Property == ELECTRICAL_DELAY_MEDIUM.WAV;

            var isCoaxProperty = DialogProperties[IS_COAX];
            isCoaxProperty.Property =
                DialogProperties[MEDIA].Property == ELECTRICAL_DELAY_MEDIUM.COAX;

            // Only a flag turning true writes MEDIA; clearing a flag leaves the medium unchanged.
            // The MEDIA callback then resets both flags, so choosing waveguide also sets IS_COAX
            // false.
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

        }
        /// <summary>
        /// Closing unregisters this dialog first and then forwards the same sender and arguments to
        /// every port item, so each item can run its own closing handling.
        /// </summary>
        internal override void WindowService_Closing(object sender, CancelEventArgs e)
        {
            UnRegister();
            PortExtensionItems.ToList().ForEach(p=>p.WindowService_Closing(sender,e));
        }

        #endregion
    }
}
