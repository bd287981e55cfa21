/*
 * Moves keyboard focus into the text box whenever the shared double entry bar view model stops
 * being hidden, and selects its whole content so typing replaces the old value.
 */
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using VnaApplication.ViewModel;
using VnaApplication.Model;
using VnaApplication.ViewModel.DataEntryBar;

namespace VnaApplication.View.DataEntry
{
    public partial class DoubleDataEntryControl : UserControl
    {
        public DoubleDataEntryControl()
        {
            InitializeComponent();

            DoubleDataEntryBarViewModel vm = ViewModelLocator.Instance.DataEntryBar.DoubleDataEntryBar;

            // If the view model is null, nothing is subscribed, so the control never takes focus
            // by itself.
            if (vm != null) vm.PropertyChanged += (o, e) =>
            {
                if (e.PropertyName == nameof(vm.IsHidden))
                {
                    if (!vm.IsHidden)
                    {
                        TextBox.Focus();
                        TextBox.SelectAll();
                    }
                }
            };
        }
    }
}
