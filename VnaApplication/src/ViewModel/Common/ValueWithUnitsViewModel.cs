/*
 * Wraps a ValueWithUnits model for binding by splitting it into a numeric Value and a Units
 * selector. Assigning the model rebuilds the selector and copies the value. Edits to either then
 * write straight back into the same model object and raise ValueWithUnits, so bindings to the
 * whole model refresh.
 */
using GalaSoft.MvvmLight;
using System.ComponentModel;
using VnaApplication.Model.VnaStateTypes;

namespace VnaApplication.ViewModel.Common
{
    public class ValueWithUnitsViewModel<T> : ViewModelBase where T : ValueWithUnits, new()
    {
        private T _ValueWithUnits;

        public ValueWithUnitsViewModel(T valueWithUnits)
        {
            ValueWithUnits = valueWithUnits;
        }
        public ValueWithUnitsViewModel()
        {
            // The parameterless constructor reaches the setter with a new T; a null value there
            // would fail when Units is built from it.
            ValueWithUnits = new T();
        }

        public T ValueWithUnits
        {
            set
            {
                // This compares references, so reassigning the same instance does nothing, while a
                // new instance with equal contents still rebuilds Units.
                if ((object)_ValueWithUnits != (object)value)
                {
                    _ValueWithUnits = value;
                    RaisePropertyChanged("ValueWithUnits");
                    Units = new EnumViewModel(_ValueWithUnits.ValueUnits,true); 
                    // The model is already stored, so the Value setter finds the values equal and
                    // doesn't write back.
                    Value = _ValueWithUnits.Value;
                }
            }
            get
            {
                return _ValueWithUnits;
            }
        }

        private EnumViewModel _Units;
        public EnumViewModel Units
        {
            get => _Units;
            set
            {
                _Units = value;
                RaisePropertyChanged("Units");
                // Removing before adding keeps a single subscription when the same selector
                // instance is assigned again.
                Units.PropertyChanged -= Units_PropertyChanged;
                Units.PropertyChanged += Units_PropertyChanged;
            }
        }

        private void Units_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "SelectedValue")
            {
                // Units are compared by their text form, so reselecting the current unit neither
                // touches the model nor raises a change.
                if (ValueWithUnits.ValueUnits.ToString() != Units.SelectedValue.Value.ToString())
                {
                    ValueWithUnits.ValueUnits = Units.SelectedValue.Value;
                    RaisePropertyChanged("ValueWithUnits");
                }
            }
        }

        private double _Value;
        public double Value
        {
            get => _Value;
            set
            {
                _Value = value;
                RaisePropertyChanged("Value");
                if (ValueWithUnits.Value != Value)
                {
                    _ValueWithUnits.Value = Value;
                    RaisePropertyChanged("ValueWithUnits");
                }
            }
        }
    }
}
