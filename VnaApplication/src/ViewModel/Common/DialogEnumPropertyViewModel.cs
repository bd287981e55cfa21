/*
 * Presents an enum-typed dialog property to a view as a list of selectable items, and keeps the
 * raw enum value and the selected item in step. The first assignment to Property builds one item
 * per value of that enum type and selects the matching item. Later assignments select the item
 * whose text equals the new value. Selecting an item writes its value back into Property, which
 * raises notifications and calls SetScpiParam. A key press can also pick an item by its first
 * letters, and IDataErrorInfo reports a range message when bounds are set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using VnaApplication.Properties;

namespace VnaApplication.ViewModel.Common
{
    internal class DialogEnumPropertyViewModel : DialogPropertyViewModel, IDataErrorInfo
    {
        private ObservableCollection<EnumViewModel> _Values = null;
        private EnumViewModel _SelectedValue = null;

        public DialogEnumPropertyViewModel(PathWithParams pathWithParams, string scpiTemplate, Action<object> action = null)
            : base(pathWithParams, scpiTemplate, action)
        {
        }

        public DialogEnumPropertyViewModel(string path, string scpiTemplate, Action<object> action = null)
            : base(path, scpiTemplate, action)
        {
        }

        public DialogEnumPropertyViewModel()
        {
        }

        public override bool IsValid
        {
            get
            {
                return true;
            }
            protected set
            {
                throw new InvalidOperationException("DialogEnumProperty Is always valid Something is wrong...");
            }
        }

        public override dynamic Property
        {
            get
            {
                return _Property;
            }
            set
            {
                // The null check separates the first assignment from later ones. Only the first
                // fixes the enum type and builds Values, so a later value of another enum type
                // finds no match and First throws.
                if (_Property == null)
                {
                    _Property = value;
                    InitValues(value);
                }
                else
                {
                    _Property = value;
                    // Items are matched by their ToString text, not by value equality.
                    SelectedValue = Values.First(e => value.ToString() == e.Value.ToString());
                }
                RaisePropertyChanged("Property");
                SetScpiParam();
                OnPropertyValueChanged();
            }
        }

        public void InitValues(object initEnum)
        {
            Values = new ObservableCollection<EnumViewModel>();
            foreach (object enumValue in Enum.GetValues(initEnum.GetType()))
            {
                EnumViewModel item = new EnumViewModel(enumValue, false);
                // A change signalled by any single item also triggers OnPropertyValueChanged for
                // the whole property.
                item.SelectedValueChanged += (s, e) => OnPropertyValueChanged();
                Values.Add(item);
            }
            SelectedValue = Values.First(e => initEnum.ToString() == e.Value.ToString());
        }

        public ObservableCollection<EnumViewModel> Values
        {
            get
            {
                return _Values;
            }
            private set
            {
                _Values = value;
                RaisePropertyChanged("Values");
            }
        }

        public EnumViewModel SelectedValue
        {
            get
            {
                return _SelectedValue;
            }
            set
            {
                // This check ends the round trip with the Property setter. That setter looks up
                // the same item again, finds it unchanged and stops.
                if (_SelectedValue != value)
                {
                    _SelectedValue = value;
                    Property = value.Value;
                    RaisePropertyChanged("SelectedValue");
                }
            }
        }

        public bool SelectValueByKey(Key key)
        {
            KeysConverter keysConverter = new KeysConverter();
            string keyText = keysConverter.ConvertToString(key).ToUpper();
            List<int> matchingIndexes = new List<int>();
            for (int i = 0; i < Values.Count(); i++)
            {
                // Uppercase item text is compared with the key's name. For example, key S matches
                // items Start and Stop.
                if (Values[i].ToString().ToUpper().StartsWith(keyText))
                    matchingIndexes.Add(i);
            }

            if (matchingIndexes.Count() > 0)
            {
                int currIndex = Values.FindIndex(e => e.Value == SelectedValue.Value);
                // Picks the next match after the current item and wraps to the first. With matches
                // at 1 and 4, current 1 selects 4 and current 4 selects 1.
                IEnumerable<int> following = matchingIndexes.Where(e => e > currIndex);
                if (following.Count() > 0)
                    SelectedValue = Values[following.First()];
                else
                    SelectedValue = Values[matchingIndexes.First()];
                return true;
            }
            // False tells the caller that no item starts with that key, and the selection is left
            // unchanged.
            return false;
        }

        public string this[string columnName]
        {
            get
            {
                switch (columnName)
                {
                    case "Property":
                        // The value and the bounds are compared dynamically, after Min and Max are
                        // converted to the value's runtime type.
                        if (!IsValid
                            || (PropertyMinMax != null
                                && (Property < Convert.ChangeType(PropertyMinMax.Min, Property.GetType())
                                    || Property > Convert.ChangeType(PropertyMinMax.Max, Property.GetType()))))
                        {
                            // IsValid is not set: this property is always valid and its setter throws.
                            return string.Format(Resources.DATA_ERROR_MIN_MAX_FORMAT, "Value", PropertyMinMax.Min, PropertyMinMax.Max);
                        }
                        break;
                }
                // An empty string means no error, as IDataErrorInfo expects.
                return string.Empty;
            }
        }
    }
}
