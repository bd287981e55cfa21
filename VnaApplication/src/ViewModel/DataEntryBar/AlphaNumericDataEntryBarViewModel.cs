/*
 * Serves as a generic data-entry bar for a comparable value of type T. Typed text becomes a stored
 * value through the abstract ConvertToSendValue, and OK is enabled only while that value lies
 * within a min/max range. Assigning PropertyCmd sets up the bar: its title, initial text and
 * range. That range comes from either the graph window or the state store. Values reach the
 * instrument through PropertyCmd.SendScpiCommand, either at once from the control's data-ready
 * event or on OK, which also hides the bar.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Extended.Windows.Controls;
using log4net;

using VnaApplication.Model;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.DataEntryBar;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;

namespace VnaApplication.ViewModel.DataEntryBar
{
    public abstract class AlphaNumericDataEntryBarViewModel<T> : DataEntryBarBase, IDataEntryViewModel where T : IComparable
    {
        private static readonly ILog log = LogManager.GetLogger("ValueWithUnitsDataEntryBarViewModel");
        public abstract T ConvertToSendValue(object value);

        /// <summary>
        /// See Extended.Windows.Controls  DataReadyCommand(object sender, DataReadyEvetArgs e)
        /// </summary>
        public ICommand DataReadyCommand { get; private set; }
        /// <summary>
        /// Unboxing a null SendValueObj throws for a value-type T, which is why UpdateIsOkEnabled
        /// tests for null first.
        /// </summary>
        public T sendValueAsT => (T)SendValueObj;

        private string _SendValueString;
        public string SendValueString
        {
            get { return _SendValueString; }
            set {
                _SendValueString = value;
                RaisePropertyChanged("SendValueString");
                // when the property is set, try to convert that to the SendValue
                try
                {
                    SendValueObj = ConvertToSendValue(SendValueString);
                    // set the OK button enabled here
                    UpdateIsOkEnabled();
                }
                catch (FormatException)
                { }
            }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set {
                _title = value;
                RaisePropertyChanged("Title");
            }
        }

        private string _TitleToolTip;
        public string TitleToolTip
        {
            get { return _TitleToolTip; }
            set
            {
                _TitleToolTip = value;
                RaisePropertyChanged("TitleToolTip");
            }
        }

        private T _MinValue;
        public T MinValue
        {
            get { return _MinValue; }
            set
            {
                _MinValue = value;                
                RaisePropertyChanged("MinValue");
            }
        }

        private T _MaxValue;
        public T MaxValue
        {
            get { return _MaxValue; }
            set
            {
                _MaxValue = value;
                RaisePropertyChanged("MaxValue");
            }
        }

        /// <summary>
        /// Set up from command settings 
        /// Scpi commands are SENDed to VNA here
        /// </summary>
        private PropertyCommandViewModel _propertyCmd = null;
        public override PropertyCommandViewModel PropertyCmd
        {
            get
            {
                return _propertyCmd;
            }
            // Order matters here. SendValueString is set before the range is loaded, so its OK
            // check runs against the old Min/Max. The check is then repeated once the new range is
            // known. If no range is found, the previous Min/Max are kept.
            set
            {
                _propertyCmd = value;

                Title = PropertyCmd.Title.ToString();
                TitleToolTip = PropertyCmd.TitleToolTip.ToString();

                SendValueString = PropertyCmd.CurrentValue.ToString();               

                MinMaxValues minMaxValue;

                if (TryeGetMinMaxValue(out minMaxValue, PropertyCmd.PropertyPath, PropertyCmd.UseGraphWindowMinMax))
                {
                    // Convert.ChangeType throws if the stored min or max cannot convert to T.
                    MinValue = (T)Convert.ChangeType(minMaxValue.Min, typeof(T));
                    MaxValue = (T)Convert.ChangeType(minMaxValue.Max, typeof(T));
                    UpdateIsOkEnabled();
                }

                RaisePropertyChanged("PropertyCmd");
                // Select-all is requested only when the bar was hidden before this command
                // arrived.
                IsNeedSelectAll = IsHidden;
                IsHidden = false;
            }
        }

        /// <summary>
        /// The graph-window range always succeeds. Otherwise the lookup uses the property path plus
        /// the command's channel and trace ids.
        /// </summary>
        private bool TryeGetMinMaxValue(out MinMaxValues minMaxValue, string minMaxPath, bool useGraphWindowMinMax)
        {
            if (useGraphWindowMinMax)
            {
                minMaxValue = MinMaxManager.GetMinMaxValues();
                return true;
            }
            else
            {
                return ViewModelLocator.Instance.State.TryGetMinMaxItem(out minMaxValue, minMaxPath, PropertyCmd.Key.ChannelId, PropertyCmd.Key.TraceId);
            }
        }

        protected virtual void UpdateIsOkEnabled()
        {
            // OK stays disabled until a value has been stored. For a value-type T the MinValue and
            // MaxValue null checks are always true, so only the inclusive range decides. For example,
            // with Min 1 and Max 10, both 1 and 10 enable OK.
            IsOkEnabled = SendValueObj != null && MinValue != null && MaxValue != null && sendValueAsT.CompareTo(MinValue) >= 0 && sendValueAsT.CompareTo(MaxValue) <= 0;
        }

        public ICommand KeyDownCommand { get; private set; }
        public DataEntryButtonsToolTips ButtonsToolTips { get; set; } = new DataEntryButtonsToolTips ();

        public AlphaNumericDataEntryBarViewModel() : base()
        {
            // Sets the actual value when the control reports its data - see Extended.Windows.Controls
            DataReadyCommand = new RelayCommand<Extended.Windows.Controls.DataReadyEvetArgs>(e => {
                SendValueObj = ConvertToSendValue(e.Data);
                PropertyCmd.SendValue = SendValueObj;
                PropertyCmd.SendScpiCommand();
            });
            KeyDownCommand = new RelayCommand<KeyEventArgs>(e => OnKeyDown(e));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {            
            // OK is re-evaluated before the base class handles the key.
            UpdateIsOkEnabled();
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Key presses select no unit in this bar; the override does nothing.
        /// </summary>
        protected override void SelectUnitByKey(Key key)
        {
            
        }

        protected override void OnOk()
        {
            // With no stored value nothing is sent and the bar stays visible.
            if (SendValueObj != null)
            {
                PropertyCmd.SendValue = SendValueObj;

                PropertyCmd.SendScpiCommand();

                IsHidden = true;                
            }

        }

    }
}
