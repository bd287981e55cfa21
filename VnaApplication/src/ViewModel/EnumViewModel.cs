/*
 * Wraps an enum or bool value with a translated display text and, in combo-box mode, with the list
 * of all members of its enum and the currently selected one. Setting Value builds the resource key
 * used to translate it. In combo-box mode, setting Value also moves the selection to the matching
 * list entry. Changing the selection raises PropertyChanged and then SelectedValueChanged. The
 * generic EnumViewModel<T> wraps one non-generic instance, exposes its value as T, and forwards
 * the selection change as its own property change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel
{
	/// <summary>
	/// This class combines localization and the actual enum value.
	/// </summary>
	public class EnumViewModel : ViewModelBase
	{
 		#region Variables

		private object _Value;
		private bool _UsedInComboBox = false;
        /// <summary>
        /// This field is static, so it is read from ViewModelLocator once per type and is shared by
        /// every instance.
        /// </summary>
        private static readonly LocalizationManager _localizationManager = ViewModelLocator.Instance.LocalizationManager;
        private TranslatedItem _TranslatedValue = new TranslatedItem(null);
		private ObservableCollection<EnumViewModel> _Values = null;
		private EnumViewModel _SelectedValue = null;

		#endregion Variables

		#region Properties

		/// <summary>
		/// Enum value
		/// </summary>
		public object Value
        {
		    get { return _Value; }
            set
            {
                _Value = value;
                RaisePropertyChanged("Value");

                var valueType = Value.GetType();

                if (valueType.IsEnum)
                {
                    // Create a update callback to get the updated translated value
                    string typeName = valueType.FullName.Substring(valueType.FullName.LastIndexOf(".") + 1).Replace("+", "_").ToUpper();
                    // The callback reads Value when it runs, not when it is created, so a later
                    // translation refresh shows the current value in the current language.
                    TranslatedValue.UpdateCallback = () => _localizationManager.Translate(string.Format("ENUM_{0}_{1}", typeName, Value.ToString().ToUpper()));
                }
                else if (Value is bool)
                {
                    TranslatedValue.UpdateCallback = () => _localizationManager.Translate(string.Format("BOOL_{0}", Value.ToString().ToUpper()));
                }
                else throw new ArgumentException(string.Format("EnumValue({0}) is not an Enum nor Boolean", Value.ToString()));

                // The selection matches by ToString(). First throws if no entry in Values has the
                // same name.
                if(_UsedInComboBox)
                    SelectedValue = Values.First(e => Value.ToString() == e.Value.ToString());
            }
        }

        /// <summary>
        /// Localized value
        /// </summary>
	    public TranslatedItem TranslatedValue
	    {
	        get { return _TranslatedValue; }
	        private set
            {
                _TranslatedValue = value;
                RaisePropertyChanged("TranslatedValue");
            }
        }

        /// <summary>
        /// List of enum values
        /// </summary>
        public ObservableCollection<EnumViewModel> Values
        {
            get { return _Values; }
            private set
            {
                _Values = value;
                RaisePropertyChanged("Values");
            }
        }

        /// <summary>
        /// Selected enum value
        /// </summary>
        public EnumViewModel SelectedValue
        {
            get { return _SelectedValue; }
            set
            {
                _SelectedValue = value;
                RaisePropertyChanged("SelectedValue");
                OnSelectedValueChanged();
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Constructor to initialize this object with a specific value.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="usedInComboBox"></param>
	    public EnumViewModel(object value, bool usedInComboBox = false)
        {
            // Value is set before _UsedInComboBox. During this first assignment the flag is still
            // false, so the setter does not look up SelectedValue in Values, which is still null
            // at that point. InitValues then builds the list and makes the selection.
            Value = value;

            _UsedInComboBox = usedInComboBox;
            if(_UsedInComboBox)
                InitValues();
        }

        /// <summary>
        /// Creates a list of the Values in this enum
        /// </summary>
        public void InitValues()
        {
            // The entries are created without combo-box mode, so they do not build lists of their
            // own and their ToString returns their own translation.
            var values = Enum.GetValues(this.Value.GetType()).Cast<object>()
                .Select(e => new EnumViewModel(e));

            Values = new ObservableCollection<EnumViewModel>(values);
            SelectedValue = Values.First(e => Value.ToString() == e.Value.ToString());
        }

        public event EventHandler SelectedValueChanged;

        public void OnSelectedValueChanged()
        {
            SelectedValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Converts the key to upper-case text and cycles through the entries whose translated text
        /// starts with it. With matches at indices 1, 4 and 6 and the current selection at 4, index
        /// 6 is selected; from 6 it wraps back to 1. Returns false and keeps the selection when
        /// nothing matches. Values must already be built.
        /// </summary>
        public bool SelectValueByKey(Key key)
        {
            var converter = new System.Windows.Forms.KeysConverter();
            string keyString = converter.ConvertToString(key).ToUpper();

            List<int> matching = new List<int>();

            for (int i = 0; i < Values.Count(); i++) 
                if (Values[i].ToString().ToUpper().StartsWith(keyString))
                    matching.Add(i);

            if(matching.Count() > 0)
            {
                int currIndex = Values.FindIndex(e => e.Value == SelectedValue.Value);
                var greaterIndices = matching.Where(e => e > currIndex);

                if (greaterIndices.Count() > 0)
                    SelectedValue = Values[greaterIndices.First()];
                else
                    SelectedValue = Values[matching.First()];

                return true;
            }

            return false;
        }

        /// <summary>
        /// In combo-box mode this returns the selected entry's translation, otherwise this
        /// instance's own.
        /// </summary>
        public override string ToString()
            => _UsedInComboBox ? SelectedValue.TranslatedValue.Value : TranslatedValue.Value;

        #endregion Methods
    }

	/// <summary>
	/// Generic version of EnumViewModel used by the UI
	/// </summary>
	public class EnumViewModel<T> : ViewModelBase where T : struct, IComparable
	{
        private EnumViewModel _objectEnumVm;

        /// <summary>
        /// The struct and IComparable constraint still allows non-enum types, so the constructor
        /// checks at run time that T is an enum.
        /// </summary>
        public EnumViewModel(T value, bool usedInComboBox)
        {
            if (!value.GetType().IsEnum)
                throw new ArgumentException($"Must be an enum ({value.GetType().Name})");

            _objectEnumVm = new EnumViewModel(value, usedInComboBox);
            // Repeats the inner selection change as a property change on this wrapper, so bindings
            // to SelectedValue here update.
            _objectEnumVm.SelectedValueChanged += (sender, args) => RaisePropertyChanged("SelectedValue");
        }

        public T Value
        {
            get { return (T)_objectEnumVm.Value; }
            set
            {
                // The value is boxed for the inner instance, whose setter rebuilds the
                // translation. In combo-box mode that setter also moves the selection, which
                // reaches this wrapper through the forwarded event.
                _objectEnumVm.Value = value as object;
                RaisePropertyChanged("Value");
                RaisePropertyChanged("TranslatedValue");
            }
        }

        public string TranslatedValue => _objectEnumVm.TranslatedValue.Value;

        public override string ToString()
            => _objectEnumVm.ToString();

        #region UsedInComboBox

        public EnumViewModel SelectedValue
        {
            get { return _objectEnumVm.SelectedValue; }
            set { _objectEnumVm.SelectedValue = value; }
        }

        public ObservableCollection<EnumViewModel> Values => _objectEnumVm.Values;


        #endregion UsedInComboBox
    }
}
