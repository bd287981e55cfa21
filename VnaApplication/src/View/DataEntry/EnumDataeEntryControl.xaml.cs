/*
 * Focuses the combo box when the enum entry bar view model becomes visible, reacting only to
 * IsHidden changes that leave it false.
 */
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using VnaApplication.ViewModel;
using VnaApplication.ViewModel.DataEntryBar;

namespace VnaApplication.View.DataEntry
{
    public partial class EnumDataeEntryControl
    {
        public EnumDataeEntryControl()
        {            
            InitializeComponent();

            EnumDataEntryBarViewModel vm = ViewModelLocator.Instance.DataEntryBar.EnumDataEntryBar;
            // Without a view model the control is still built, but it never gets focus
            // automatically.
            if (vm != null) vm.PropertyChanged += (o, e) =>
            {
                if (e.PropertyName == nameof(vm.IsHidden))
                {
                    if (!vm.IsHidden)
                        Combo.Focus();
                }
            };
        }
    }
}
