/*
 * Holds a string produced by a callback and recomputes it on every ChangeCaltureMessage, raising a
 * property change so bindings refresh; items sort by that string.
 */
using GalaSoft.MvvmLight;
using System;

namespace VnaApplication.ViewModel.Localization
{
    public class TranslatedItem : ViewModelBase, IComparable
    {
        Func<string> _UpdateCallback;
        string _value;

        public TranslatedItem(Func<string> updateCallback = null)
        {
            // Without a callback the item never registers for messages, so Value stays null until
            // UpdateCallback is assigned.
            if (updateCallback == null) return;

            UpdateCallback = updateCallback;
            MessengerInstance.Register<Messages.ChangeCaltureMessage>(this, msg => UpdateTranslatedValue());
            UpdateTranslatedValue();
        }

        public void UpdateTranslatedValue()
        {
            if (UpdateCallback != null)
                Value = UpdateCallback();
        }

        public Func<string> UpdateCallback {
            get { return _UpdateCallback; }
            set {
                _UpdateCallback = value;
                // Assigning a callback evaluates it at once, so Value matches the new callback
                // immediately.
                UpdateTranslatedValue();
            }
        }

        public string Value
        {
            get { return _value; }
            set {
                _value = value;
                RaisePropertyChanged(nameof(Value));
            }
        }

        public override string ToString()
        {
            return Value;
        }

        public int CompareTo(object obj)
        {
            // An argument that is not a TranslatedItem becomes null, which string.CompareTo ranks
            // below any non-null Value, returning 1.
            return Value.CompareTo((obj as TranslatedItem)?.Value);
        }
    }
}
