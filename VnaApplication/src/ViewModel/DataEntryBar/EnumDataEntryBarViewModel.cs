/*
 * Backs a data-entry bar where the user picks one value from an enum type or from true/false.
 * Assigning PropertyCmd copies the command's title, tooltip and current value, rebuilds the list
 * of choices, preselects the current value and shows the bar. Choosing an entry afterwards writes
 * it back through PropertyCmd and sends the SCPI command. The _enableScpiCommand flag is cleared
 * while the list is rebuilt, so the preselection made by code sends nothing.
 */
using Extended.Windows.Controls;
using GalaSoft.MvvmLight.CommandWpf;
using log4net;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.ViewModel.Commands;

namespace VnaApplication.ViewModel.DataEntryBar
{
    public class EnumDataEntryBarViewModel : DataEntryBarBase, DataEntryBar.IDataEntryViewModel
    {
        static readonly ILog log = LogManager.GetLogger("EnumDataEntryBarViewModel");
        private string _title;
        private string _TitleToolTip;
        private PropertyCommandViewModel _propertyCmd = null;
        private double _valueNumber;
        private EnumViewModel _selectdUnit;
        private ObservableCollection<EnumViewModel> _enumValues;

        public DataEntryButtonsToolTips ButtonsToolTips { get; set; } = new DataEntryButtonsToolTips();

        public EnumDataEntryBarViewModel()
        {
            // OnKeyDown comes from DataEntryBarBase; SelectUnitByKey below is the override it can
            // reach.
            this.KeyDownCommand = new RelayCommand<KeyEventArgs>(e => OnKeyDown(e));
            // No range check applies to a pick from a fixed list, so OK stays enabled.
            this.IsOkEnabled = true;
            if (IsInDesignModeStatic)
            {
                IsHidden = false;
                Title = "Title";
                // A bool sample takes the true/false branch of UpdateControlsFromSendValue in the
                // designer.
                SendValueObj = true;
                UpdateControlsFromSendValue();
            }
        }

        /// <summary>
        /// False only while UpdateControlsFromSendValue runs, so setting SelectedUnit there does
        /// not send a command.
        /// </summary>
        private bool _enableScpiCommand;
        public override PropertyCommandViewModel PropertyCmd
        {
            get
            {
                return _propertyCmd;
            }

            set
            {
                _propertyCmd = value;

                // PropertyCmd must be non-null here, since its Title and TitleToolTip are read at
                // once.
                Title = PropertyCmd.Title.ToString();
                TitleToolTip = this.PropertyCmd.TitleToolTip.Value;
                this.RaisePropertyChanged("PropertyCmd");

                this.SendValueObj = _propertyCmd.CurrentValue;
                // This runs while IsHidden still holds its old value.
                UpdateControlsFromSendValue();

                // Captured before the bar is shown, so it is true only if the bar was hidden when
                // this command was assigned.
                IsNeedSelectAll = IsHidden;
                IsHidden = false;
            }
        }

        private void UpdateControlsFromSendValue()
        {
            try
            {
                _enableScpiCommand = false;
                if (this.SendValueObj.GetType().IsEnum)
                {
                    // GetNames gives the names ordered by their underlying values, and each name
                    // is parsed back to its value for display.
                    var names = System.Enum.GetNames(this.SendValueObj.GetType());                    
                    var values = names.Select(s => new EnumViewModel(System.Enum.Parse(this.SendValueObj.GetType(), s)));
                    this.EnumValues = new ObservableCollection<EnumViewModel>(values);
                }
                else if (this.SendValueObj is bool)
                {
                    this.EnumValues = new ObservableCollection<EnumViewModel>
                                          { new EnumViewModel(true), new EnumViewModel(false) };
                }
                else
                {
                    // The return leaves EnumValues and SelectedUnit as they were, and the finally
                    // block still re-enables sending.
                    log.ErrorFormat("SendValue type ({0}) is unsupported", this.SendValueObj);
                    return;
                }

                var selectedValue = new EnumViewModel(this.SendValueObj);
                // Entries are matched by text, so the current value must be in the list; First
                // throws if none matches.
                this.SelectedUnit = EnumValues.Where(e => e.Value.ToString() == selectedValue.Value.ToString()).First();
            }
            finally
            {
                // In finally so that sending is re-enabled even when the selection step throws.
                _enableScpiCommand = true;
            }
        }
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                this.RaisePropertyChanged("Title");
            }
        }
        public string TitleToolTip
        {
            get { return _TitleToolTip; }
            set
            {
                _TitleToolTip = value;
                this.RaisePropertyChanged("TitleToolTip");
            }
        }

        public double ValueNumber
        {
            get
            {
                return _valueNumber;
            }

            set
            {
                _valueNumber = value;
                this.RaisePropertyChanged("ValueNumber");
            }
        }

        public EnumViewModel SelectedUnit
        {
            get
            {
                return _selectdUnit;
            }
            set
            {
                {
                    _selectdUnit = value;
                    this.RaisePropertyChanged("SelectedUnit");

                    // Sends only for a selection made outside a rebuild while the bar is visible.
                    if (_enableScpiCommand && !IsHidden && SendValueObj != null)
                    {
                        // SendValue is set before SendScpiCommand so the command carries the new
                        // choice.
                        SendValueObj = SelectedUnit.Value;                   
                        PropertyCmd.SendValue = SendValueObj;
                        PropertyCmd.SendScpiCommand();
                    }
                }
            }
        }


        /// <summary>
        /// This is the binding to the property controlling the list of values that a the different values 
        /// for each Enum Type
        /// </summary>
        public ObservableCollection<EnumViewModel> EnumValues
        {
            get
            {
                return this._enumValues;
            }
            set
            {
                this._enumValues = value;
                this.RaisePropertyChanged("EnumValues");
            }
        }

        public ICommand DataReadyCommand { get; private set; }

        /// <summary>
        /// Command attached to the "PreviewKeyDown" event in the "Data Entry Bar" user control
        /// Will invoke the OnKeyDown function
        /// </summary>
        public ICommand KeyDownCommand { get; private set; }

        protected override void SelectUnitByKey(Key key)
        {
            var converter = new System.Windows.Forms.KeysConverter();
            string keyChar = converter.ConvertToString(key);
            // Only the key text is upper-cased and the entry text is compared as is, so pressing F
            // picks the first entry whose text starts with "F"; with no match the selection is
            // kept.
            EnumViewModel selectedUnitOnKeyDown = EnumValues.Where(e => e.ToString().StartsWith(keyChar.ToUpper())).FirstOrDefault();
            if (selectedUnitOnKeyDown != null)
                SelectedUnit = selectedUnitOnKeyDown;
        }
    }
}
