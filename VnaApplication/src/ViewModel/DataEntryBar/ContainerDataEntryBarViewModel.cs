/*
 * Routes a chosen property command either to an action taken at once or to one matching data-entry
 * bar, then may broadcast how the sweep range should be shown. Setting PropertyCmd looks at the
 * runtime type of CurrentValue. File operations open a dialog through FileDataEntryBar and send
 * the SCPI command only when the dialog is confirmed. Booleans are flipped and sent with no bar
 * shown. Every other supported type picks one bar from DateEntryBars and hides the rest. Hide and
 * IsVisible act on that same list.
 */
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using log4net;
using Unity;

namespace VnaApplication.ViewModel.DataEntryBar
{
    public class ContainerDataEntryBarViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        public FileDataEntryBarViewModel FileDataEntryBar { get; set; }
        public EnumDataEntryBarViewModel EnumDataEntryBar  { get; set; } = new EnumDataEntryBarViewModel();
        public IntDataEntryBarViewModel IntDataEntryBar  { get; set; } = new IntDataEntryBarViewModel();
        public DoubleDataEntryBarViewModel DoubleDataEntryBar  { get; set; } = new DoubleDataEntryBarViewModel();
        public ValueWithUnitsDataEntryBarViewModel ValueWithUnitsDataEntryBar  { get; set; } = new ValueWithUnitsDataEntryBarViewModel();
        public StringDataEntryBarViewModel StringDataEntryBar  { get; set; } = new StringDataEntryBarViewModel();
        public DynamicComboBoxDataEntryBarViewModel DynamicComboBoxDataEntryBar  { get; set; } = new DynamicComboBoxDataEntryBarViewModel();


        /// <summary>
        /// Holds the six bars that SetEntryBar chooses from. FileDataEntryBar is not in this list,
        /// so Hide and IsVisible never look at it.
        /// </summary>
        private List<IDataEntryViewModel> DateEntryBars { get; set; }

        private static readonly ILog log = LogManager.GetLogger("ContainerDataEntryBarViewModel");

         PropertyCommandViewModel _propertyCmd = null;
         /// <summary>
         /// The setter does the whole dispatch. Assigning the same command again repeats it, so a
         /// bool would flip and be sent a second time.
         /// </summary>
         public PropertyCommandViewModel PropertyCmd  // property
         {
             get { return _propertyCmd; }
             set
             {
                 _propertyCmd = value;

                // File operations are checked before the null check, so they run even when
                // CurrentValue is null.
                if (PropertyCmd.IsFileOperation)
                {
                    // The dialog reads the command from its own PropertyCmd, so that must be set
                    // before ShowDialog.
                    FileDataEntryBar.PropertyCmd = value;
                    var result = FileDataEntryBar.ShowDialog();
                    
                    if (result == true)
                    {
                        PropertyCmd.SendScpiCommand();
                    }
                }

                else if (PropertyCmd.CurrentValue == null)
                    log.Error("PropertyCmd.CurrentValue == null");

                else if (PropertyCmd.CurrentValue is bool)
                {
                    // Example: a CurrentValue of true is sent as false. No entry bar takes part in
                    // this path.
                    PropertyCmd.SendValue = !(bool)PropertyCmd.CurrentValue;
                    PropertyCmd.SendScpiCommand();
                }
                else if (PropertyCmd.CurrentValue.GetType().IsEnum)
                    SetEntryBar(typeof(EnumDataEntryBarViewModel), value);

                else if (PropertyCmd.CurrentValue is ValueWithUnits)
                    SetEntryBar(typeof(ValueWithUnitsDataEntryBarViewModel), value);

                else if (PropertyCmd.CurrentValue is int || PropertyCmd.CurrentValue is uint)
                {
                    if (value is ComboBoxPropertyCommandViewModel) // For ability to select File modes displayed in AdvSettings "Export Settings"
                        SetEntryBar(typeof(DynamicComboBoxDataEntryBarViewModel), value); // For ability to select FreqPoints and PowerPoints
                    else
                        SetEntryBar(typeof(IntDataEntryBarViewModel), value);
                    }
                else if (PropertyCmd.CurrentValue is double)
                    SetEntryBar(typeof(DoubleDataEntryBarViewModel), value);

                else if (PropertyCmd.CurrentValue is string)
                {
                    if (value is DynamicComboBoxPropertyKitCommandViewModel) // For ability to select Active calibration
                        SetEntryBar(typeof(DynamicComboBoxDataEntryBarViewModel), value);
                    else 
                        SetEntryBar(typeof(StringDataEntryBarViewModel), value); // For ability to set any string value (Limit file path / Filename)
                }
                else 
                {
                    log.Warn(string.Format("unsupported PropertyCmd.CurrentValue  value:{0} type:{1}", PropertyCmd.CurrentValue, PropertyCmd.CurrentValue.GetType()));
                }

                // This runs after every branch, including file dialogs, bool toggles, null values
                // and unsupported types.
                NotifyPreviewChange();
            }
        }

        /// <summary>
        /// Hands the command to the bar whose exact runtime type equals entryBarVmType and sets
        /// IsHidden on all the others.
        /// </summary>
        private void SetEntryBar(Type entryBarVmType, PropertyCommandViewModel value)
        {
            // Matching uses exact type equality, so a subclass of a bar type would not match.
            // First needs one matching bar in the list.
            IDataEntryViewModel dataEntryBar = DateEntryBars.Where(e => e.GetType() == entryBarVmType).First();
            IEnumerable<IDataEntryViewModel> otherEntryBars = DateEntryBars.Where(e => e.GetType() != entryBarVmType);

            dataEntryBar.PropertyCmd = value;

            foreach (var otherEntryBar in otherEntryBars)
                otherEntryBar.IsHidden = true;
        }

        public void Hide()
        {
            foreach(var entryBar in DateEntryBars)
                entryBar.IsHidden = true;

        }

        /// <summary>
        /// True while at least one listed bar has IsHidden false. The file dialog bar is not
        /// counted.
        /// </summary>
        public bool IsVisible { get {return DateEntryBars.Any(e => e.IsHidden == false); } }

        private static ViewModelLocator _locator = ViewModelLocator.Instance;
        public ContainerDataEntryBarViewModel()
        {
            // Resolved through the locator rather than created with new, so Unity can fill its
            // [Dependency] WindowService.
            FileDataEntryBar = ViewModelLocator.Instance.Resolve<FileDataEntryBarViewModel>();
            // The list must hold one instance of each type that SetEntryBar is given, because
            // lookup is by type.
            DateEntryBars = new List<IDataEntryViewModel> { EnumDataEntryBar, IntDataEntryBar, DoubleDataEntryBar, ValueWithUnitsDataEntryBar, StringDataEntryBar, DynamicComboBoxDataEntryBar};
        }

        private void NotifyPreviewChange()
        {
            // Stays StartStop only as a default. Nothing is sent unless a listed path matches.
            SweepRangeDisplayMode sweepRangeMode = SweepRangeDisplayMode.StartStop;
            bool shouldNotify = false;

            // Example: editing FrequencySettings.Stop sends StartStop, editing
            // PowerSettings.Center sends CenterSpan, and any other path sends nothing.
            if ((PropertyCmd.PropertyPath == "state.Channel.StimulusSettings.FrequencySettings.Start" 
                || PropertyCmd.PropertyPath == "state.Channel.StimulusSettings.FrequencySettings.Stop"
                || PropertyCmd.PropertyPath == "state.Channel.StimulusSettings.PowerSettings.Start"
                || PropertyCmd.PropertyPath == "state.Channel.StimulusSettings.PowerSettings.Stop"
                || PropertyCmd.PropertyPath == "state.Channel.Trace.TimeDomainState.TimeDomainStart"
                || PropertyCmd.PropertyPath == "state.Channel.Trace.TimeDomainState.TimeDomainStop"))
            {
                sweepRangeMode = SweepRangeDisplayMode.StartStop;
                shouldNotify = true;
            }
            else if ((PropertyCmd.PropertyPath == "state.Channel.StimulusSettings.FrequencySettings.Span" 
                || PropertyCmd.PropertyPath == "state.Channel.StimulusSettings.FrequencySettings.Center"
                || PropertyCmd.PropertyPath == "state.Channel.StimulusSettings.PowerSettings.Span"
                || PropertyCmd.PropertyPath == "state.Channel.StimulusSettings.PowerSettings.Center"
                || PropertyCmd.PropertyPath == "state.Channel.Trace.TimeDomainState.TimeDomainSpan"
                || PropertyCmd.PropertyPath == "state.Channel.Trace.TimeDomainState.TimeDomainCenter"))
            {
                sweepRangeMode = SweepRangeDisplayMode.CenterSpan;
                shouldNotify = true;
            }

            if (shouldNotify)
            {
                // The message pairs the display mode with the channel that MultiWindowManager
                // currently reports as active.
                var n = new SweepRangeDisplayModeMessage(sweepRangeMode, MultiWindowManager.Instance.ActiveChannel);
                MessengerInstance.Send(n);
            }
        }
    }
}
