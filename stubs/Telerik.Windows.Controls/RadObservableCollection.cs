// Stand-in for the outside library Telerik UI for WPF (not served here): RadObservableCollection<T>.
// The project uses it only as an ObservableCollection<T> (constructors, Add, Insert, indexer, Count, LINQ).
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Telerik.Windows.Data
{
    public class RadObservableCollection<T> : ObservableCollection<T>
    {
        public RadObservableCollection()
        {
        }

        public RadObservableCollection(IEnumerable<T> collection) : base(collection)
        {
        }
    }
}
