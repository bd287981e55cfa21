/*
 * Gives the combo box keyboard focus each time the dynamic combo box entry bar view model changes
 * IsHidden to false; that view model is read from the locator once, at construction.
 */
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using System.Windows.Media.TextFormatting;
using VnaApplication.ViewModel;
using VnaApplication.Model;
using System.Windows;
using VnaApplication.ViewModel.DataEntryBar;

namespace VnaApplication.View.DataEntry
{
    public partial class DynamicComboBoxDataEntryControl
    {
        public DynamicComboBoxDataEntryControl()
        {            
            InitializeComponent();

            DynamicComboBoxDataEntryBarViewModel vm = ViewModelLocator.Instance.DataEntryBar.DynamicComboBoxDataEntryBar;
            if (vm != null) vm.PropertyChanged += (o, e) =>
            {
                // Other property changes on the view model are ignored; only IsHidden changes can
                // move focus.
                if (e.PropertyName == nameof(vm.IsHidden))
                {
                    if (!vm.IsHidden)
                        Combo.Focus();
                }
            };
        }
    }
}
