/*
 * Focuses the text box and selects all its text when the string entry bar view model is shown.
 */
using System.Windows.Controls;
using System.Windows;
using VnaApplication.ViewModel.DataEntryBar;
using VnaApplication.ViewModel;
using System.ComponentModel;

namespace VnaApplication.View.DataEntry
{
    public partial class TextDataEntryControl : UserControl
    {
        public TextDataEntryControl()
        {
            InitializeComponent();

            StringDataEntryBarViewModel vm = ViewModelLocator.Instance.DataEntryBar.StringDataEntryBar;
            // The weak event manager delivers only IsHidden changes and holds this control weakly,
            // so the view model does not keep it alive.
            if (vm != null) PropertyChangedEventManager.AddHandler(vm, Vm_PropertyChanged, nameof(vm.IsHidden));
        }
        void Vm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            StringDataEntryBarViewModel vm = ViewModelLocator.Instance.DataEntryBar.StringDataEntryBar;
            if (!vm.IsHidden)
            {
                TextBox.Focus();
                TextBox.SelectAll();
            }
        }
    }
}
