/*
 * Builds a readout list from a menu command: Populate keeps only the child commands whose types
 * belong to a fixed set of property-style command types. It then replaces Items with them, which
 * raises a change notification.
 */
namespace VnaApplication.ViewModel.SoftKeys
{
    using System.Linq;
    using System.Collections.ObjectModel;

    using GalaSoft.MvvmLight;

    using VnaApplication.ViewModel.Commands;

    public class ReadoutViewModel : ViewModelBase
    {
        ObservableCollection<CommandBase> _Items;

        public ObservableCollection<CommandBase> Items
        {
            get => _Items;
            set
            {
                _Items = value;
                RaisePropertyChanged("Items");
            }
        }

        public void Populate(CommandBase menuCommandViewModel)
        {
            // The type tests differ: two types are matched by simple name, so a type of that name
            // in any namespace qualifies. PropertyKitCommandViewModel uses is and so also accepts
            // derived types, and the rest need the exact runtime type, which excludes subclasses.
            // && binds tighter than ||, so each IsFileOperation exclusion applies only to its own
            // type test. Order follows the enumeration of Children.
            var items = menuCommandViewModel.Children.Where(e =>
                    e.Value.GetType().Name == "PropertyCommandViewModel" && !((PropertyCommandViewModel)e.Value).IsFileOperation ||
                    e.Value is PropertyKitCommandViewModel && !((PropertyKitCommandViewModel)e.Value).IsFileOperation ||
                    e.Value.GetType().Name == "MemoryTracePropertyCommandViewModel" ||
                    e.Value.GetType() == typeof(PropertyValueWithYAxisUnitsCommandViewModel) ||
                    e.Value.GetType() == typeof(PropertyTimeLengthValueCommandViewModel) ||
                    e.Value.GetType() == typeof(StimulusPropertyCommandViewModel) ||
                    e.Value.GetType() == typeof(ConvertedPropertyCommandViewModel) ||
                    e.Value.GetType() == typeof(ComboBoxPropertyCommandViewModel) ||
                    e.Value.GetType() == typeof(PowerSweepPropertyCommand))
                 .Select(e => e.Value);
            // A new collection is created on each call instead of clearing the old one, so the
            // setter raises the Items change.
            Items = new ObservableCollection<CommandBase>(items);
        }
    }
}
