/*
 * Focuses the numeric text box and selects its contents when the value-with-units entry bar view
 * model is shown, but only if the view model also asks for a select-all.
 */
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using VnaApplication.ViewModel;
using VnaApplication.Model;
using VnaApplication.ViewModel.DataEntryBar;

namespace VnaApplication.View.DataEntry
{
    public partial class ValueWithUnitsDataEntry
    {
        public ValueWithUnitsDataEntry()
        {
            InitializeComponent();

            ValueWithUnitsDataEntryBarViewModel vm = ViewModelLocator.Instance.DataEntryBar.ValueWithUnitsDataEntryBar;
            if (vm != null) vm.PropertyChanged += (o, e) =>
            {
                if (e.PropertyName == nameof(vm.IsHidden))
                {
                    // When IsNeedSelectAll is false, showing the bar leaves focus where it was.
                    if (!vm.IsHidden && vm.IsNeedSelectAll)
                    {
                        DoubleTextBox.Focus();
                        DoubleTextBox.SelectAll();
                    }
                }
            };
        }
    }
}
