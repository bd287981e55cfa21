/*
 * View model for a titled group of shortcuts. The displayed name is translated from GroupNameKey
 * whenever the key is set, and again on every ChangeCaltureMessage.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using VnaApplication.ViewModel.Localization;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.Commands.Shortcuts
{
    public class ShortcutGroupVm : ViewModelBase
    {
        string _GroupName;
        string _GroupNameKey;
        ObservableCollection<ShortcutVm> _Shortcuts;


        public string GroupName
        {
            get { return _GroupName; }
            private set
            {
                _GroupName = value;
                RaisePropertyChanged(nameof(GroupName));
            }
        }

        public string GroupNameKey
        {
            get { return _GroupNameKey; }
            set {
                _GroupNameKey = value;
                RaisePropertyChanged(nameof(GroupNameKey));
                // Setting the key translates it at once, so the name never lags behind the key.
                GroupName = ViewModelLocator.Instance.LocalizationManager.Translate(GroupNameKey);
            }
        }

        public ObservableCollection<ShortcutVm> Shortcuts
        {
            get { return _Shortcuts; }
            set
            {
                _Shortcuts = value;
                RaisePropertyChanged(nameof(Shortcuts));
            }
        }

        bool _IsSingleColumn;
        public bool IsSingleColumn
        {
            get { return _IsSingleColumn; }
            set
            {
                _IsSingleColumn = value;
                RaisePropertyChanged(nameof(IsSingleColumn));
            }
        }

        public ShortcutGroupVm()
        {
            // Registered in the constructor so that every group retranslates its name when the
            // culture changes.
            MessengerInstance.Register<ChangeCaltureMessage>(this, e =>
            {
                GroupName = ViewModelLocator.Instance.LocalizationManager.Translate(GroupNameKey);
            });
        }
    }
}
