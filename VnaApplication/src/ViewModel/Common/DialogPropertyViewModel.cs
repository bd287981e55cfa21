/*
 * Wraps one instrument state value for editing in a dialog. It holds the value shown to the user,
 * the last value reported by state, and a SCPI command whose parameter follows the edited value.
 * Construction builds that command for the active channel and trace, looks up min/max limits, and
 * registers a callback that copies each state update into both StateProperty and Property,
 * converting through Converter when one is given. Text typed into DisplayValue is parsed back into
 * the value's current type. Reading Error checks the value against the limits and sets IsValid,
 * which gates the SCPI update.
 */
using System;
using System.ComponentModel;
using System.Linq;
using GalaSoft.MvvmLight;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;

namespace VnaApplication.ViewModel.Common
{
    public class DialogPropertyViewModel : VnaViewModelBase, IDataErrorInfo
    {

        #region properties

        public event EventHandler PropertyValueChanged;
        public event EventHandler ValidationChanged;
        /// <summary>
        /// Created by every constructor except the parameterless one, which leaves it null so
        /// SetScpiParam does nothing.
        /// </summary>
        public ScpiCommand ScpiCommand { get; protected set; } = null;
        /// <summary>
        /// Null when no limits were found for the path; Error then always reports the value as
        /// valid.
        /// </summary>
        protected MinMaxValues PropertyMinMax { get; set; } = null;
        /// <summary>
        /// When set, state values pass through ConvertToDisplay on the way in and ConvertToScpi on
        /// the way out; when null, values are used unchanged.
        /// </summary>
        public IVnaPropertyConverter Converter = null;

        protected System.Type type;
        /// <summary>
        /// Last value received from state, after conversion; IsModify compares the edited Property
        /// against it.
        /// </summary>
        protected dynamic StateProperty;
        /// <summary>
        /// The Property setter writes this field directly rather than through DisplayValue, so
        /// setting the value never re-parses its own text.
        /// </summary>
        public string _displayValue;
        protected dynamic _Property;
        protected bool _IsValid = true;

        public bool IsFromCustomAttrib { get; internal set; }
        public string Name { get; internal set; }

        #endregion

        protected virtual void OnPropertyValueChanged()
        {
            PropertyValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnValidationChanged()
        {
            ValidationChanged?.Invoke(this, EventArgs.Empty);
        }

        public string PropertyPath
        {
            get;
            protected set;
        }

        public void SetMinMaxValue(string minMaxpropertyPath, params int?[] args)
        {
            MinMaxValues minMax;
            // Replaces any earlier limits; a failed lookup clears them to null instead of keeping
            // the old ones.
            PropertyMinMax = ViewModelLocator.Instance.State.TryGetMinMaxItem(out minMax, minMaxpropertyPath, args) ? minMax : null;
        }

        #region IVnaState implementation

        #region IsValid

        public virtual bool IsValid
        {
            get
            {
                return _IsValid;
            }
            protected set
            {
                // Events fire only on an actual change, so reading Error repeatedly does not flood
                // listeners.
                if (_IsValid != value)
                {
                    _IsValid = value;
                    RaisePropertyChanged("IsValid");
                    OnValidationChanged();
                }
            }
        }
        #endregion

        #region IsModify

        public virtual bool IsModify
        {
            get
            {
                // Before the first state update either side is null, so nothing counts as modified
                // yet.
                if(Property != null && StateProperty != null)
                {
                    if(!Property.Equals(StateProperty))
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
        }
        #endregion

        #region DisplayValue

        public string DisplayValue
        {
            get
            {
                return _displayValue;
            }
            set
            {
                if (_displayValue != value)
                {
                    // Parses first; if this assigns Property, its setter already pushes the SCPI
                    // parameter and raises PropertyValueChanged once.
                    UpdateProperty(value);
                    // Overwrites the ToString text written by the Property setter so the user's
                    // exact text is kept, e.g. typing "1.50" for a double gives Property 1.5 but
                    // the display stays "1.50".
                    _displayValue = value;
                    // IsValid here holds the result of the most recent read of Error.
                    if (IsValid)
                    {
                        OnPropertyValueChanged();
                        SetScpiParam();
                    }
                    OnValidationChanged();
                    RaisePropertyChanged("DisplayValue");
                }
            }
        }
        #endregion

        #region value

        public virtual dynamic Property
        {
            get
            {
                return _Property;
            }
            set
            {
                // An equal value returns early with no SCPI update and no events. A ValueWithUnits
                // edited in place through UpdateProperty never passes through here.
                if (_Property == value)
                {
                    return;
                }
                _Property = value;
                _displayValue = Property.ToString();

                SetScpiParam();
                OnPropertyValueChanged();
                RaisePropertyChanged("Property");
            }
        }

        public virtual void SetAndUpdateProperty(object value)
        {
            // Writes the field directly, skipping the setter's events, then lets the DisplayValue
            // setter parse the text back through UpdateProperty. That setter does nothing when the
            // text equals the current display text.
            _Property = value;
            DisplayValue = Property.ToString();
            RaisePropertyChanged("SetAndUpdateProperty");
        }

        protected virtual void SetScpiParam()
        {
            // An out-of-range value is never sent to the command.
            if (ScpiCommand != null && IsValid)
            {
                if (Converter == null)
                {
                    ScpiCommand.SetParameter(Property);
                }
                else
                {
                    ScpiCommand.SetParameter(Converter.ConvertToScpi(Property));
                }
            }
        }

        /// <summary>
        /// Chooses a conversion from the current runtime type of Property. When Property is null,
        /// the edit is not applied to it at all.
        /// </summary>
        private void UpdateProperty(string newValue)
        {
            if (Property != null)
            {
                if (Property is string)
                {
                    Property = newValue;
                }
                else if (Property is bool)
                {
                    // Text such as "True" or "false" parses; other text makes Convert.ToBoolean
                    // throw a FormatException.
                    Property = Convert.ToBoolean(newValue);
                }
                else
                {
                    double val;
                    // Text that is not a number leaves Property unchanged. Parsing follows the
                    // current culture.
                    if (double.TryParse(newValue, out val))
                    {
                        if (Property is Model.VnaStateTypes.ValueWithUnits)
                        {
                            // Updates the existing object in place, so its units are kept, e.g.
                            // "2.5" sets Value to 2.5.
                            Property.Value = val;
                        }
                        else
                        {
                            // The result is always a double, even if Property held another numeric
                            // type before.
                            Property = val;
                        }
                    }
                }
            }
        }
        #endregion

        #endregion

        #region Constructors

        protected DialogPropertyViewModel(PathWithParams pathWithParams, string scpiTemplate, IVnaPropertyConverter converter, Action<object> action, bool isPrivate)
        {
            PropertyPath = pathWithParams.Path;
            Converter = converter;
            ScpiCommand = new ScpiCommand(scpiTemplate);
            // Channel and trace are taken once here from whatever is active at construction.
            ScpiCommand.Channel = MultiWindowManager.Instance.ActiveChannel;
            ScpiCommand.Trace = MultiWindowManager.Instance.GetActiveTrace();

            // Must run after Converter is assigned, because the registered callback reads
            // Converter.
            RegisterRunActionAndTryGetMinMax(pathWithParams, action);
        }

        public DialogPropertyViewModel(PathWithParams pathWithParams, string scpiTemplate, IVnaPropertyConverter converter, Action<object> action = null) :
            this(pathWithParams, scpiTemplate, converter, action, true)
        {

        }

        public DialogPropertyViewModel(PathWithParams pathWithParams, string scpiTemplate, Action<object> action = null) :
            this(pathWithParams, scpiTemplate, null, action, true)
        {

        }

        /// <summary>
        /// The path's parameters are resolved from the currently active channel and trace.
        /// </summary>
        public DialogPropertyViewModel(string path, string scpiTemplate, Action<object> action = null) :
            this(PathWithParams.GetActiveParams(path), scpiTemplate, null, action, true)
        {

        }

        public DialogPropertyViewModel(string path, string scpiTemplate, IVnaPropertyConverter converter, Action<object> action = null) :
            this(PathWithParams.GetActiveParams(path), scpiTemplate, converter, action, true)
        {

        }

        public DialogPropertyViewModel()
        {

        }
        #endregion

        protected void RegisterRunActionAndTryGetMinMax(PathWithParams pathWithParams, Action<object> action = null)
        {
            // StateProperty is set before Property, so when the Property setter raises its events,
            // IsModify already compares against the new state value.
            Action<dynamic> basicAction = (value) =>
                {
                    if (value is Model.VnaStateTypes.ValueWithUnits)
                    {
                        if (Converter == null)
                        {
                            StateProperty = (value as Model.VnaStateTypes.ValueWithUnits).Normalize;
                            Property = (value as Model.VnaStateTypes.ValueWithUnits).Normalize;
                        }
                        else
                        {
                            // ConvertToDisplay is called separately for StateProperty and for
                            // Property.
                            StateProperty = (Converter.ConvertToDisplay(value) as Model.VnaStateTypes.ValueWithUnits).Normalize;
                            Property = (Converter.ConvertToDisplay(value) as Model.VnaStateTypes.ValueWithUnits).Normalize;
                        }
                    }
                    else
                    {
                        if (Converter == null)
                        {
                            StateProperty = value;
                            Property = value;
                        }
                        else
                        {
                            StateProperty = Converter.ConvertToDisplay(value);
                            Property = Converter.ConvertToDisplay(value);
                        }
                    }
                    OnValidationChanged();
                };

            // The caller's action runs after the view model has been updated, and it receives the
            // raw state value, not the converted one.
            Action<dynamic> wentAction = (value) => { basicAction(value); action(value); };

            // Limits are looked up before registration.
            SetMinMaxValue(pathWithParams.Path, pathWithParams.Params);
            RegisterPropertyAndStart(pathWithParams, action == null ? basicAction : wentAction);
        }

        #region IDataErrorInfo implementation

        public string Error
        {
            get
            {
                bool isNotValid;
                // Property must be IComparable against Min and Max. For example, with Min 10
                // and Max 100, a value of 150 or 5 gives the range message, while 100 passes.
                // Checked on every read, so a value back in range is valid again.
                if (PropertyMinMax != null && (((IComparable)Property).CompareTo(PropertyMinMax.Min) < 0 || ((IComparable)Property).CompareTo(PropertyMinMax.Max) > 0))
                {
                    isNotValid = true;
                }
                else
                {
                    isNotValid = false;
                }
                if (isNotValid)
                {
                    IsValid = false;
                    // The message names this property and its limits, using the format from the
                    // resources.
                    return string.Format(Properties.Resources.DATA_ERROR_MIN_MAX_FORMAT, this.Name, PropertyMinMax.Min, PropertyMinMax.Max);
                }
                IsValid = true;
                return string.Empty;
            }
        }

        public string this[string columnName]
        {
            get
            {
                // Only the "Property" column is validated; every other column reports no error.
                switch (columnName)
                {
                    case "Property":
                        return Error;
                    default:
                        return string.Empty;
                }
            }
        }
        #endregion
    }
}
