/*
 * Turns a tree of command view-models into a tree of menu items: CommandBase2MenuItem recurses
 * through each command's children, keeps only those flagged as menu items, and gives each item a
 * title and a RelayCommand chosen by the command's type. Invoking an item first points the shared
 * soft-key panel at the command's parent and then runs the command. Each command's enabled state
 * drives the menu item's can-execute state through PropertyChanged.
 */
using System.Collections.ObjectModel;
using log4net;
using GalaSoft.MvvmLight;
using VnaApplication.Model;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.Localization;
using GUI.Tools;
using Telerik.Windows.Controls;
using System.Windows;

namespace VnaApplication.ViewModel
{
    public class MenuItemViemModel : ViewModelBase
    {
        private static readonly ILog log = LogManager.GetLogger("MenuItemViemModel");
        /// <summary>
        /// Captured once when the type is first used, so every menu item shares the same locator
        /// and its soft-key panel.
        /// </summary>
        private static ViewModelLocator _locator = ViewModelLocator.Instance;
        private ObservableCollection<MenuItemViemModel> _items = new ObservableCollection<MenuItemViemModel>();

        public MenuItemViemModel(CommandBase commandBase)
        {
            CommandBase = commandBase;
        }

        /// <summary>
        /// Layout commands get the LayoutMenuItemViemModel subclass; a null command yields a plain
        /// item with no title, children or command.
        /// </summary>
        public static MenuItemViemModel CommandBase2MenuItem(CommandBase commandBase)
        {
            MenuItemViemModel menuItem;
            if (commandBase is LayoutPropertyItemViewModel)
                menuItem = new LayoutMenuItemViemModel(commandBase as LayoutPropertyItemViewModel);
            else
                menuItem = new MenuItemViemModel(commandBase);

            if (commandBase != null)
            {
                menuItem.Title = commandBase.Title;

                // Power-sweep property commands become leaf items, so their children never appear
                // in the menu.
                if (!(menuItem.CommandBase is PowerSweepPropertyCommand))
                {
                    foreach (CommandBase cmdBase in commandBase.Children.Values)
                    {
                        if (cmdBase.IsMenuItem)
                            menuItem.Items.Add(CommandBase2MenuItem(cmdBase));
                    }
                }
                // For these two command types the title follows the command's Label, and
                // LabelChanged updates the title value whenever the label changes.
                if (menuItem.CommandBase is SpecifyStdCommandViewModel || menuItem.CommandBase is DefineStandardCommandViewModel)
                {
                    var cmdBase = menuItem.CommandBase as SelectedKitCommandViewModel;
                    menuItem.Title = new TranslatedItem(() => cmdBase.Label);
                    cmdBase.LabelChanged += (object o, System.EventArgs e) => menuItem.Title.Value = cmdBase.Label;
                }

                // The type checks run in this order and the first match decides the command; an
                // unsupported type throws ArgumentException naming the type.
                if (menuItem.CommandBase is PropertyCommandViewModel)
                {
                    var cmdBase = menuItem.CommandBase as PropertyCommandViewModel;
                    menuItem.Command = new RelayCommand(() =>
                        {
                            if (cmdBase != null)
                            {
                                // Populating the soft keys with the parent first makes the
                                // soft-key panel show the level containing this command before the
                                // click runs.
                                menuItem.SyncSoftKeyToMenu();
                                cmdBase.ClickCommand.Execute(null);
                            }
                        }, () => cmdBase.IsEnabled);
                }
                else if (menuItem.CommandBase is MenuCommandViewModel)
                {
                    menuItem.Command = new RelayCommand(() =>
                    {
                        var cmd = menuItem.CommandBase as MenuCommandViewModel;
                        // A submenu does not run anything; it just fills the soft-key panel with
                        // its own children.
                        _locator.SoftKeys.Populate(cmd);
                    }, () => menuItem.CommandBase.IsEnabled);
                }
                else if (menuItem.CommandBase is OpenDialogCommandViewModel)
                {
                    var cmdBase = menuItem.CommandBase as OpenDialogCommandViewModel;
                    menuItem.Command = new RelayCommand(() =>
                    {
                        if (cmdBase != null)
                        {
                            menuItem.SyncSoftKeyToMenu();
                            cmdBase.ClickCommand.Execute(null);
                        }
                    }, () => cmdBase.IsEnabled);
                }
                else if (menuItem.CommandBase is BackCommandViewModel)
                {
                    var cmdBase = menuItem.CommandBase as BackCommandViewModel;
                    menuItem.Command = new RelayCommand(() =>
                    {
                        if (cmdBase != null)
                        {
                            menuItem.SyncSoftKeyToMenu();
                            cmdBase.GoToPreviousCommand.Execute(null);
                        }
                    },
                    () => cmdBase.IsEnabled);
                }
                else
                    throw new System.ArgumentException(string.Format("commandBase type {0} is not supported", commandBase.GetType().ToString()), "commandBase");

                // Raising CanExecuteChanged on IsEnabled changes makes bound menu controls
                // re-query the can-execute lambdas above.
                menuItem.CommandBase.PropertyChanged += (object o, System.ComponentModel.PropertyChangedEventArgs e) =>
                {
                    if (e.PropertyName == "IsEnabled")
                        menuItem.Command.RaiseCanExecuteChanged();
                };
            }

            return menuItem;
        }

        private void SyncSoftKeyToMenu()
        {
            _locator.SoftKeys.Populate(CommandBase.Parent);
        }

        public ObservableCollection<MenuItemViemModel> Items 
        { 
            get { return _items; } 
            set 
            { 
                _items = value;
                RaisePropertyChanged("Items");
            } 
        }

        public TranslatedItem Title { get; set; }

        public CommandBase CommandBase { get; protected set; }

        public RelayCommand Command { get; private set; }

    }
}
