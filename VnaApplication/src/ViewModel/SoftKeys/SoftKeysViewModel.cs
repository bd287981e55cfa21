/*
 * Drives the soft-key panel for one menu command at a time. Populate makes the given command the
 * Header, shows its children as Items, hides the data entry bar, refreshes the Readout with the
 * same command and re-evaluates Back and Home. Back moves to the Header's parent and Home jumps to
 * the menu bar header's command, both through Populate. Both are enabled only while the current
 * Header has a parent.
 */
namespace VnaApplication.ViewModel.SoftKeys
{
    using System.Collections.ObjectModel;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;

    using VnaApplication.ViewModel.Commands;
    using VnaApplication.ViewModel.Localization;

    using Resources = VnaApplication.Properties.Resources;

    public class SoftKeysViewModel : ViewModelBase
    {
        private CommandBase _Header;

        /// <summary>
        /// Created eagerly so that Populate can call Readout.Populate without a null check.
        /// </summary>
        private ReadoutViewModel _Readout = new ReadoutViewModel();

        ObservableCollection<CommandBase> _items;

        bool _IsVisible;

        /// <summary>
        /// Gets or sets the read only section.
        /// </summary>
        public ReadoutViewModel Readout
        {
            get => _Readout;
            set
            {
                _Readout = value;
                RaisePropertyChanged(nameof(Readout));
            }
        }

        public CommandBase Header
        {
            get => _Header;

            set
            {
                _Header = value;
                this.RaisePropertyChanged(() => Header);
            }
        }

        public ObservableCollection<CommandBase> Items
        {
            get => _items;

            set
            {
                _items = value;

                RaisePropertyChanged(nameof(Items));
            }
        }

        internal void Populate(CommandBase menuCommandViewModel)
        {
            Header = menuCommandViewModel;
            // The children are copied into a new collection, so the panel shows them as they are
            // at this moment.
            Items = new ObservableCollection<CommandBase>(Header.Children.Values);
            ViewModelLocator.Instance.DataEntryBar.Hide();

            Readout.Populate(menuCommandViewModel);
            // Needed because the enabled state depends on Header.Parent, which RelayCommand cannot
            // observe by itself; without these calls the buttons keep the state of the previous
            // menu.
            BackCommand.RaiseCanExecuteChanged();
            HomeCommand.RaiseCanExecuteChanged();
        }

        public TranslatedItem HomeButtonLabel { get; private set; } =
            new TranslatedItem(() => Resources.HOME_TITLE_LABEL);


        public RelayCommand BackCommand { get; private set; }

        public RelayCommand HomeCommand { get; private set; }

        public bool IsVisible
        {
            get => _IsVisible;
            set
            {
                _IsVisible = value;
                RaisePropertyChanged(nameof(IsVisible));
            }
        }

        public SoftKeysViewModel()
        {
            BackCommand = new RelayCommand(
                () =>
                {
                    // The Parent check repeats the CanExecute test, so running the action directly
                    // on a top-level Header does nothing.
                    if (Header.Parent != null) Populate(Header.Parent);
                },
                () => Header.Parent != null);

            HomeCommand = new RelayCommand(
                () =>
                {
                    if (Header.Parent != null)
                    {
                        // Home does not walk up the Parent chain; it repopulates from the menu bar
                        // header's command, and it does nothing when the current Header has no
                        // parent.
                        Populate(ViewModelLocator.Instance.MenuBar.Header.CommandBase);
                    }
                },
                () => Header.Parent != null);
        }
    }
}
