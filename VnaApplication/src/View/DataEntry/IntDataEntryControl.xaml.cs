/*
 * Puts focus in the integer text box and selects all its text whenever the integer entry bar view
 * model changes IsHidden to false.
 */
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using VnaApplication.ViewModel;
using VnaApplication.ViewModel.DataEntryBar;

namespace VnaApplication.View.DataEntry
{
    public partial class IntDataEntryControl : UserControl
    {
        public IntDataEntryControl()
        {
            InitializeComponent();

            IntDataEntryBarViewModel vm = ViewModelLocator.Instance.DataEntryBar.IntDataEntryBar;
            if (vm != null) vm.PropertyChanged += (o, e) =>
            {
                if (e.PropertyName == nameof(vm.IsHidden))
                {
                    // Focus is set before SelectAll, so the selection lands in the box that now
                    // receives typed digits.
                    if (!vm.IsHidden)
                    {
                        IntTextBox.Focus();
                        IntTextBox.SelectAll();
                    }
                }
            };
        }
    }
}
