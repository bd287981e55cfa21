/*
 * Edits a numeric dialog value that carries units and reports validation errors to WPF bindings
 * through IDataErrorInfo. Assigning Property refreshes the unit list, the rounded display text and
 * the SCPI parameter. Choosing a unit in Units changes the unit of the current value object in
 * place, without going through the Property setter. The allowed range comes from the base class
 * registration, from an explicit MinMaxValues, or from the value's own Min and Max. Validation
 * combines a parse and range check with an optional caller-supplied function.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.ComponentModel;
using System.Windows.Input;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;

namespace VnaApplication.ViewModel.Common
{
    public class DialogPropertyWithUnitsViewModel<T> : DialogPropertyViewModel, IDataErrorInfo where T : ValueWithUnits
    {
        public DialogPropertyWithUnitsViewModel(PathWithParams pathWithParams, string scpiTemplate, Action<object> action = null)
        {
            PropertyPath = pathWithParams.Path;

            // The command is bound to the channel and trace active at construction time, not to
            // whatever is active later.
            ScpiCommand = new ScpiCommand(scpiTemplate);
            ScpiCommand.Channel = MultiWindowManager.Instance.ActiveChannel;
            ScpiCommand.Trace = MultiWindowManager.Instance.GetActiveTrace();

            RegisterRunActionAndTryGetMinMax(pathWithParams, action);

            // The base registration may leave no range; the value's own Min and Max then act as
            // the fallback.
            if (PropertyMinMax == null)
            {
                SetMinMaxFromValueWithUnits();
            }

            // A key is marked handled only when the unit list accepts it as a unit shortcut, so
            // other keys still reach the text box.
            KeyDownCommand = new RelayCommand<KeyEventArgs>(e => e.Handled = Units.SelectValueByKey(e.Key));
        }

        public DialogPropertyWithUnitsViewModel(string propertyPath, string scpiTemplate, Action<object> action = null)
            : this(PathWithParams.GetActiveParams(propertyPath), scpiTemplate, action)
        {

        }
        /// <summary>
        /// No SCPI command is built here, so this form only suits values edited locally.
        /// </summary>
        public DialogPropertyWithUnitsViewModel(T valueWithUnits)
        {
            Property = valueWithUnits;
            SetMinMaxFromValueWithUnits();
            KeyDownCommand = new RelayCommand<KeyEventArgs>(e=> e.Handled = Units.SelectValueByKey(e.Key));
        }

        public DialogPropertyWithUnitsViewModel(T valueWithUnits, MinMaxValues minMaxValue)
        {
            Property = valueWithUnits;
            PropertyMinMax = minMaxValue;
            KeyDownCommand = new RelayCommand<KeyEventArgs>(e => e.Handled = Units.SelectValueByKey(e.Key));
        }

        protected override void OnPropertyValueChanged()
        {
            base.OnPropertyValueChanged();
        }

        /// <summary>
        /// Optional extra check; an empty string means valid, and any other text is shown as the
        /// error.
        /// </summary>
        private Func<string> ValidateFunction;

        public void SetSValidateFunction(Func<string> func)
        {
            ValidateFunction = func;
        }

        public override bool IsModify
        {
            get
            {
                return !IsEqual(Property, StateProperty);
            }
        }

        public override object Property
        {
            get
            {
                return _Property;
            }
            set
            {
                // The guard uses tolerant equality, so assigning an equivalent value in another
                // unit does nothing.
                if (!IsEqual(_Property, value))
                {
                    _Property = value;
                    Units = new EnumViewModel(ValueWithUnits.ValueUnits, true);
                    // Rounding to 12 places hides binary noise: 0.30000000000000004 is shown as
                    // 0.3.
                    DisplayValue = Math.Round(ValueWithUnits.Value, 12).ToString();

                    RaisePropertyChanged(nameof(DisplayValue));
                    OnPropertyValueChanged();
                    // SetScpiParam runs last, after listeners have seen the new value.
                    SetScpiParam();
                }
            }
        }
        private bool IsEqual(object a, object b)
        {
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }
            else if (a == null || b == null)
            {
                return false;
            }
            else if (a is ValueWithUnits && b is ValueWithUnits)
            {
                // Both sides are converted to the default unit and rounded to 13 places, so two
                // values in different units that convert to the same default value compare equal.
                return Math.Round(((ValueWithUnits)a).GetAsDefaultUnit().Value, 13) == Math.Round(((ValueWithUnits)b).GetAsDefaultUnit().Value, 13);
            }
            else if (a is IComparable && b is IComparable)
            {
                return ((IComparable)a).CompareTo(b) == 0;
            }
            else
            {
                return false;
            }
        }

        public RelayCommand<KeyEventArgs> KeyDownCommand { get; private set; }

        public override bool IsValid
        {
            get
            {
                // Both the range check and the custom function, if one is set, must return an
                // empty string.
                return ValidateMinMax() == string.Empty && (ValidateFunction == null || (ValidateFunction != null && ValidateFunction() == string.Empty));
            }
        }
        private void SetMinMaxFromValueWithUnits()
        {
            MinMaxValues minMax = new MinMaxValues()
            {
                Min = ValueWithUnits.Min,
                Max = ValueWithUnits.Max
            };

            PropertyMinMax = minMax;
        }
        private EnumViewModel _Units;
        public T ValueWithUnits
        {
            get
            {
                // Yields null when Property holds something other than T.
                return Property as T;
            }
            set
            {
                if (!object.ReferenceEquals(ValueWithUnits, value))
                    Property = value;
            }
        }
        public EnumViewModel Units
        {
            get
            {
                return _Units;
            }
            set
            {
                _Units = value;
                RaisePropertyChanged(nameof(Units));
                // Removing before adding keeps exactly one subscription even if the same instance
                // is assigned again.
                Units.PropertyChanged -= Units_PropertyChanged;
                Units.PropertyChanged += Units_PropertyChanged;
            }
        }

        private void Units_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName== "SelectedValue" )
            {
                // Units are compared by their text, so reselecting the current unit leaves
                // DisplayValue untouched.
                if (ValueWithUnits.ValueUnits.ToString() != Units.SelectedValue.Value.ToString())
                {
                    ValueWithUnits.ValueUnits = Units.SelectedValue.Value;
                    // Unlike the Property setter, this text is not rounded.
                    DisplayValue = ValueWithUnits.Value.ToString();
                }
            }
        }

        public string this[string columnName]
        {
            get
            {
                switch (columnName)
                {
                    case nameof(DisplayValue):

                        // When a custom function is set it fully replaces the range check for the
                        // binding error text, although IsValid still checks both.
                        if (ValidateFunction != null)
                            return ValidateFunction();
                        else if (ValidateMinMax() != string.Empty)
                            return ValidateMinMax();
                        break;

                    default:
                        break;
                }

                return string.Empty;
            }
        }
        private string ValidateMinMax()
        {
            double result;
            string errorString = string.Empty;


            // The text must parse, but the range test below uses the stored ValueWithUnits, not
            // the parsed text.
            if (!double.TryParse(DisplayValue, out result) || String.IsNullOrEmpty(DisplayValue))
            {
                errorString = string.Format(Properties.Resources.DATA_ERROR_MIN_MAX_FORMAT, "Value", PropertyMinMax.Min, PropertyMinMax.Max);
            }
            else if (PropertyMinMax != null && ((ValueWithUnits)ValueWithUnits < (PropertyMinMax.Min as ValueWithUnits) || (ValueWithUnits)ValueWithUnits > (PropertyMinMax.Max as ValueWithUnits)))
            {
                errorString = string.Format(Properties.Resources.DATA_ERROR_MIN_MAX_FORMAT, "Value", PropertyMinMax.Min, PropertyMinMax.Max);
            }
            else if (double.IsNaN(ValueWithUnits.Value))
            {
                errorString = string.Format(Properties.Resources.DATA_ERROR_MIN_MAX_FORMAT, "Value", PropertyMinMax.Min, PropertyMinMax.Max);
            }

            // All three failures produce the same message, naming the Min and Max of the range.
            return errorString;
        }
    }
}
