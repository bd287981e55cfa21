/*
 * Shortcut that runs a menu item's command. Its enabled state follows that command's CanExecute,
 * and change notifications are forwarded through the WPF dispatcher.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using VnaApplication.Model;
using VnaApplication.ViewModel.Localization;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.Commands.Shortcuts
{
    public class ShortcutVm : ViewModelBase
    {
        string _TitleKey;
        MenuItemViemModel _MenuItem;
        Thickness _Margin = new Thickness();
        bool _IsEnabled;

        public TranslatedItem Title { get; set; }
        public TranslatedItem TitleToolTip { get; internal set; }
        public string TitleKey
        {
            get { return _TitleKey; }
            set
            {
                _TitleKey = value;
                RaisePropertyChanged(nameof(TitleKey));
                // The title wraps a lambda that reads TitleKey, not the key's current text.
                Title = new TranslatedItem(() => ViewModelLocator.Instance.LocalizationManager.Translate(TitleKey));
            }
        }
        public MenuItemViemModel MenuItem
        {
            get { return _MenuItem; }
            set
            {
                _MenuItem = value;
                // A null menu item disables the shortcut without raising a MenuItem change.
                if (_MenuItem == null)
                    IsEnabled = false;
                else
                {
                    RaisePropertyChanged(nameof(MenuItem));
                    IsEnabled = MenuItem.Command.CanExecute(null);
                }
            }
        }

        public virtual void OnClick()
        {
            MenuItem.Command.Execute(null);
        }

        public RelayCommand ClickCommand { get; private set; }

        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set
            {
                _IsEnabled = value;
                RaisePropertyChanged(nameof(IsEnabled));
            }
        }

        public Thickness Margin
        {
            get { return _Margin; }
            set
            {
                _Margin = value;
                RaisePropertyChanged(nameof(Margin));
            }
        }

        public ShortcutVm(MenuItemViemModel menuItem)
        {
            // The constructor uses menuItem.Command directly, so menuItem must not be null.
            MenuItem = menuItem;
            ClickCommand = new RelayCommand(() => OnClick(), () => MenuItem.Command.CanExecute(null));
            // The menu command's CanExecuteChanged may be raised off the UI thread, so the
            // re-raise is queued on the application dispatcher and runs later.
            MenuItem.Command.CanExecuteChanged += (o, e) => Application.Current.Dispatcher.BeginInvoke(new Action(() => ClickCommand.RaiseCanExecuteChanged()));
            // Recomputes IsEnabled each time the click command's executability may have changed.
            ClickCommand.CanExecuteChanged += (o, e) => IsEnabled = ClickCommand.CanExecute(null);
        }
    }
}
