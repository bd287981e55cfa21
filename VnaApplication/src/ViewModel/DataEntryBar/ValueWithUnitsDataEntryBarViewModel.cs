using Extended.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using log4net;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using VnaApplication.ViewModel.Commands;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Model;

namespace VnaApplication.ViewModel.DataEntryBar
{
    /// <summary>
    /// View model for a data entry bar that edits a numeric setting with selectable units, keeps it
    /// inside the allowed min/max and sends it to the VNA. SendValueObj is always treated as a
    /// ValueWithUnits here.
    /// </summary>
    public class ValueWithUnitsDataEntryBarViewModel : DataEntryBarBase, DataEntryBar.IDataEntryViewModel
    {
        #region Private Members
        static readonly ILog log = LogManager.GetLogger("ValueWithUnitsDataEntryBarViewModel");

        object _Step;
        bool _CanSetToZero;
        double _MinValue;
        ValueWithUnits _MinValueWithUnits;
        ValueWithUnits _MaxValueWithUnits;
        double _MaxValue;
        bool _IsUnitsEnabled;
        string _title;
        string _TitleToolTip;
        double _valueNumber;
        string _ValueString;
        EnumViewModel _selectdUnit;
        ObservableCollection<EnumViewModel> _Units;
        #endregion // Private Members

        #region Public Properties

        /// <summary>
        /// This is the command that will be attached to the "OnDataReady" event in the "Data Entry Bar" user control
        /// The command will be invoked once the data has finished being entered
        /// In this case the data which is eventually applied to the VNA is the SendValueASValueWithUnits
        /// After getting the data, the "SendScpiCommand" method will be invoked, which will send all relevant
        /// SCPI commands to configure the VNA with the new desired value
        /// </summary>
        public ICommand DataReadyCommand { get; private set; }

        /// <summary>
        /// This is the command that will be attached to the "PreviewKeyDown" event in the "Data Entry Bar" user control
        /// Will invoke the OnKeyDown function
        /// </summary>
        public ICommand KeyDownCommand { get; private set; }

        /// <summary>
        /// This property will convert the SendValueObj object into the sendValueAsValueWithUnits object
        /// </summary> 
        private ValueWithUnits SendValueAsValueWithUnits
        {
            // Throws InvalidCastException if SendValueObj holds anything other than a
            // ValueWithUnits, and returns null when it is null, so callers check SendValueObj
            // first.
            get { return (ValueWithUnits)this.SendValueObj; }
        }
        #endregion // Public Properties

        #region Private Methods

        /// <summary>
        /// This method is called whenever one of the data entry controls has changed
        /// this method will update the SendValue object to reflect what was entered
        /// </summary>
        private void UpdateSendValueByControls()
        {
            //update the unit and value in the current selected type in SendValueObj
            if (this.SendValueObj != null && !string.IsNullOrEmpty(this.ValueString) && this.SelectedUnit != null)
            {
                // A text that does not parse leaves the previous value and unit in SendValueObj
                // untouched, so the unit is not applied either.
                double tmpDbl;
                if (double.TryParse(ValueString, out tmpDbl))
                {
                    this.SendValueAsValueWithUnits.Value = tmpDbl;
                    this.SendValueAsValueWithUnits.ValueUnits = this.SelectedUnit.Value;
                }
            }
            else
            {
                log.Warn("UpdateSendValueByControls failed");
            }
        }

        /// <summary>
        /// Converts the stored limits into the currently selected unit so they can be compared with
        /// the typed number. For example, a 1 GHz maximum becomes 1000 when MHz is selected.
        /// </summary>
        private void UpdateMinMaxValues()
        {
            if (this.SelectedUnit != null && this._MinValueWithUnits != null && _MaxValueWithUnits != null)
            {
                var unit = this.SelectedUnit.Value;
                MinValue = this._MinValueWithUnits.GetAs(unit).Value;
                MaxValue = this._MaxValueWithUnits.GetAs(unit).Value;
            }
            else
            {
                // With no limits or no selected unit, the range is left fully open, so any parsed
                // value enables OK.
                MinValue = double.MinValue;
                MaxValue = double.MaxValue;
            }            

            // Throws if SendValueObj is null, so this must only run after SendValueObj has been
            // set.
            var val = SendValueAsValueWithUnits.Value;

            // OK is enabled only while the value, in the selected unit, lies inside the converted
            // range, ends included.
            IsOkEnabled = val >= MinValue && val <= MaxValue;
            OkCommand.RaiseCanExecuteChanged();
        }

        private void UpdateControlsBySendValue()
        {
            if (this.SendValueObj != null)
            {                
                UpdateToValueWithUnit(this.SendValueAsValueWithUnits);
            }
            else
            {
                log.Warn("UpdateControlsBySendValue : Send value is null");
                // Clears the unit list and value so a missing send value shows an empty bar
                // instead of stale data.
                this.Units = new ObservableCollection<EnumViewModel>();
                this.SelectedUnit = null;
                ValueNumber = 0;                
            }           
        }

        /// <summary>
        /// The unit list and selection come from PropertyCmd.CurrentValue, not from the argument,
        /// so the bar always shows the instrument's current value.
        /// </summary>
        private void UpdateToValueWithUnit(ValueWithUnits value)
        {
            var propertyValueWithUnits = PropertyCmd.CurrentValue as ValueWithUnits;
            if (propertyValueWithUnits != null)
            {
                var enumUnitsList = System.Enum
                                          .GetValues(propertyValueWithUnits.ValueUnits.GetType()).Cast<object>()
                                          .Select(e => new EnumViewModel(e));

                this.Units = new ObservableCollection<EnumViewModel>(enumUnitsList);
                var selectedValue = new EnumViewModel(propertyValueWithUnits.ValueUnits);

                // Setting SelectedUnit would otherwise push a command to the instrument while the
                // bar is only being filled in.
                this.IsSendScpiCommandEnabled = false;
                // First() throws if no unit matches by name. Names are compared as strings because
                // EnumViewModel instances are new objects.
                this.SelectedUnit = Units.Where(e => e.Value.ToString() == selectedValue.Value.ToString()).First();
                this.IsSendScpiCommandEnabled = true;

                // Set after the unit so the range check in ValueString uses limits in the right
                // unit.
                this.ValueNumber = propertyValueWithUnits.Value;
            }
        }
        #endregion // Private Methods

        #region Properties
        public DataEntryButtonsToolTips ButtonsToolTips { get; set; } = new DataEntryButtonsToolTips();
        #endregion // Properties

        #region CTOR
        public ValueWithUnitsDataEntryBarViewModel()
        {
            DataReadyCommand = new RelayCommand<DataReadyEvetArgs>(
                e =>
                {
                    // OK must be enabled, which means the value is in range, before anything is
                    // sent.
                    if (IsOkEnabled && SendValueObj != null)
                    {
                         UpdateSendValueByControls();                        
                         PropertyCmd.SendValue = SendValueObj;
                         {
                             SendScpiCommand();
                         }
                    }
                }
            );

            KeyDownCommand = new RelayCommand<KeyEventArgs>(e => OnKeyDown(e));

            // Fills in sample data so the XAML designer shows a populated bar.
            if (IsInDesignModeStatic)
            {
                IsHidden = false;
                Title = "Title";
                SendValueObj = new Frequency(123.321, Frequency.Units.kHz);
                this.UpdateControlsBySendValue();
            }
        }
        #endregion // CTOR

        #region PropertyCmd
        private VnaApplication.ViewModel.Commands.PropertyCommandViewModel _propertyCmd = null;
        public override VnaApplication.ViewModel.Commands.PropertyCommandViewModel PropertyCmd
        {
            get
            {
                return _propertyCmd;
            }

            // The order matters: SendValueObj and the limits must be set before
            // UpdateControlsBySendValue, which reads both. Throws if the new value is null or its
            // CurrentValue is not a ValueWithUnits.
            set
            {
                _propertyCmd = value;

                Title = PropertyCmd.Title.ToString();
                TitleToolTip = this.PropertyCmd.TitleToolTip.Value;
               
                // A clone is edited so typing does not change CurrentValue until the value is
                // sent.
                this.SendValueObj = (_propertyCmd.CurrentValue as ValueWithUnits).Clone();
                // The units selector is shown only for unit-bearing values whose unit enum has
                // more than one member.
                this.IsUnitsEnabled =
                    !(_propertyCmd.CurrentValue is UnitLess) &&                     
                    Enum.GetValues((this.SendValueObj as ValueWithUnits).UnitType).Length > 1;
                this.Step = _propertyCmd.Step;                
                this.CanSetToZero = _propertyCmd.CanSetToZero;

                MinMaxValues minMaxValue;                
                if (TryeGetMinMaxValue(out minMaxValue, PropertyCmd.PropertyPath, PropertyCmd.UseGraphWindowMinMax))
                {
                    if (minMaxValue.Min is ValueWithUnits)
                    {
                        _MinValueWithUnits = (ValueWithUnits)minMaxValue.Min;
                    }
                    else
                    {
                        // A plain number limit is taken as a value in the current value's own
                        // unit, using the clone's Min as a template. If the number does not parse,
                        // the template's value is kept.
                        _MinValueWithUnits = ((ValueWithUnits)PropertyCmd.CurrentValue).Clone().Min;
                        double tmpDbl;
                        if (double.TryParse(minMaxValue.Min.ToString(), out tmpDbl))
                        {
                            _MinValueWithUnits.Value = tmpDbl;
                        }
                    }

                    if (minMaxValue.Max is ValueWithUnits)
                    {
                        _MaxValueWithUnits = (ValueWithUnits)minMaxValue.Max;
                    }
                    else
                    {
                        _MaxValueWithUnits = ((ValueWithUnits)PropertyCmd.CurrentValue).Clone().Max;
                        double tmpDbl;
                        if (double.TryParse(minMaxValue.Max.ToString(), out tmpDbl))
                        {
                            _MaxValueWithUnits.Value = tmpDbl;
                        }
                    }
                }
                else
                {
                    _MinValueWithUnits = null;
                    _MaxValueWithUnits = null;
                }

                this.RaisePropertyChanged("PropertyCmd");                

                // The finally block re-enables sending even if filling the controls throws.
                try
                {
                    this.IsSendScpiCommandEnabled = false;
                    this.UpdateControlsBySendValue();
                }
                finally
                {
                    this.IsSendScpiCommandEnabled = true;
                }                              

                // Select-all is requested only when the bar was hidden before, which means it is
                // newly opened.
                IsNeedSelectAll = IsHidden;
                IsHidden = false;
            }
        }

        /// <summary>
        /// Graph window limits take priority. Otherwise the state is searched by path, and only the
        /// channel, trace and marker ids that the path names are passed; the others stay null.
        /// </summary>
        private bool TryeGetMinMaxValue(out MinMaxValues minMaxValue, string minMaxPath, bool useGraphWindowMinMax)
        {
            if (useGraphWindowMinMax)
            {
                minMaxValue = MinMaxManager.GetMinMaxValues();
                return true;
            }

            var state = ViewModelLocator.Instance.State;
            return state.TryGetMinMaxItem(out minMaxValue,
                                          minMaxPath,
                                          new int?[]
                                          {
                                              minMaxPath.Contains(".Channel.") ? PropertyCmd.Key.ChannelId : default(int?),
                                              minMaxPath.Contains(".Trace.") ? PropertyCmd.Key.TraceId : default(int?),
                                              minMaxPath.Contains(".marker.") ? PropertyCmd.Key.MarkerNumber : default(int?)
                                          });
        }
        #endregion PropertyCmd

        #region IDataEntryViewModel Properties

        /// <summary>
        /// This is the binding to the property controlling the Step data
        /// </summary> 
        public object Step
        {
            get
            {
                return _Step;
            }

            set
            {
                _Step = value;
                this.RaisePropertyChanged("Step");
            }
        }

        /// <summary>
        /// This is the binding to the property controlling whether the value can be set to zero
        /// </summary> 
        public bool CanSetToZero
        {
            get
            {
                return _CanSetToZero;
            }

            set
            {
                _CanSetToZero = value;
                this.RaisePropertyChanged("CanSetToZero");
            }
        }

        /// <summary>
        /// This is the binding to the property controlling the Min data
        /// </summary>
        public double MinValue
        {
            get { return _MinValue; }
            set
            {
                _MinValue = value;
                this.RaisePropertyChanged("MinValue");
            }
        }

        /// <summary>
        /// This is the binding to the property controlling the Max data
        /// </summary>
        public double MaxValue
        {
            get { return _MaxValue; }
            set
            {
                _MaxValue = value;
                this.RaisePropertyChanged("MaxValue");
            }
        }

        /// <summary>
        /// This is the binding to the property controlling the data entry tittle
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                this.RaisePropertyChanged("Title");
            }
        }

        /// <summary>
        /// This is the binding to the property controlling the data entry tittle tooltip
        /// </summary>
        public string TitleToolTip
        {
            get { return _TitleToolTip; }
            set
            {
                _TitleToolTip = value;
                this.RaisePropertyChanged("TitleToolTip");
            }
        }

        /// <summary>
        /// This is the binding to the property controlling the numeric data that enterd via the Data Entry Bar
        /// </summary>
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
                // Keeps the text in sync, which also rechecks the range through the ValueString
                // setter.
                this.ValueString = ValueNumber.ToString();
            }
        }
        /// <summary>
        /// This is the binding to the property controlling the string value entered
        /// </summary>
        public string ValueString
        {
            get
            {
                return _ValueString;
            }

            set
            {
                // Text that does not parse is stored and shown, but it leaves the send value and
                // the OK state unchanged.
                _ValueString = value;
                this.RaisePropertyChanged("ValueString");
                double tmpDbl;
                if (double.TryParse(ValueString, out tmpDbl))
                {
                    SendValueAsValueWithUnits.Value = tmpDbl;
                    UpdateMinMaxValues();
                }               
            }
        }

        /// <summary>
        /// This is the binding to the property controlling the unit atttached to the value
        /// </summary>        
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
                    // Changing the unit converts the limits and revalidates before deciding
                    // whether to send.
                    UpdateMinMaxValues();

                    // Picking a unit while the bar is visible applies it at once, but only for an
                    // in-range value.
                    if (!IsHidden && SendValueObj != null && IsOkEnabled)
                    {
                        UpdateSendValueByControls();
                        PropertyCmd.SendValue = SendValueObj;
                        SendScpiCommand();
                    }
                }
            }
        }



        /// <summary>
        /// This is the binding to the property controlling the list of units that a the different values could be tied to
        /// (for example GHz, MHz, kHz, Hz)
        /// </summary>
        public ObservableCollection<EnumViewModel> Units
        {
            get
            {
                return this._Units;
            }
            set
            {
                if (this._Units != value)
                {
                    this._Units = value;
                    this.RaisePropertyChanged("Units");
                }
            }
        }



        /// <summary>
        /// This is the binding to the property controlling whether or not the control will e hidden or viewable
        /// This is done when the user switches from Numeric to Units while he is entering data
        /// </summary>
        public bool IsUnitsEnabled
        {
            get { return _IsUnitsEnabled; }
            set
            {
                this._IsUnitsEnabled = value;
                this.RaisePropertyChanged("IsUnitsEnabled");
            }
        }


        #endregion // IDataEntryViewModel Properties

        #region Protected Methods
        protected override void SelectUnitByKey(Key key)
        {
            var converter = new System.Windows.Forms.KeysConverter();
            string keyChar = converter.ConvertToString(key);
            // Matching is case-insensitive on the unit's display text, and the first match in list
            // order wins.
            EnumViewModel selecteUnitOnKeyDown = Units.Where(e => e.ToString().ToUpper().StartsWith(keyChar.ToUpper())).FirstOrDefault();
            if (selecteUnitOnKeyDown != null) 
                SelectedUnit = selecteUnitOnKeyDown;            
        }

        protected override void OnOk()
        {
            if (SendValueObj != null)
            {
                {
                    // The controls are read back first, so the last typed text and the selected
                    // unit are in SendValueObj when it is sent.
                    UpdateSendValueByControls();
                    PropertyCmd.SendValue = SendValueObj;
                    PropertyCmd.SendScpiCommand();
                    IsHidden = true;
                }
            }
        }
        #endregion
    }
}
