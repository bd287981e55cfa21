/*
 * Gives a calibration wizard one index-based view of its port slots, reading and writing them
 * through getter and setter delegates. It also offers a list of port items numbered 1 to N, where
 * N is the state's port count. Pair enumeration supplies the wizards' Thru and Line records.
 * ValidateAndSetDupToOld keeps the slots distinct by swapping: when one slot takes a value that
 * another slot already holds, the other slot gets the old value back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VnaApplication.ViewModel.Localization;
using System.Collections.ObjectModel;
using VnaApplication.Properties;
using VnaApplication.ViewModel.Commands;
using GalaSoft.MvvmLight;

namespace VnaApplication.ViewModel.Calibration
{
    public class PortSelectionManager : ViewModelBase
    {
        /// <summary>
        /// Read once, when the manager is built; a port count of zero gives an empty PortItems
        /// list.
        /// </summary>
        private int NumberOfPorts { get; set; } = Convert.ToInt32(ViewModelLocator.Instance.State.NumberOfPorts);

        private readonly int _numberOfItems;

        private List<Func<int>> Getters { get; set; } = new List<Func<int>>();
        private List<Action<int>> Setters { get; set; } = new List<Action<int>>();

        public PortSelectionManager(List<Func<int>> getters, List<Action<int>> setters)
        {
            _numberOfItems = getters.Count();
            this.Getters = getters;
            this.Setters = setters;

            // Checked after assignment; the indexer needs a setter at every index that has a
            // getter.
            if(Getters.Count() != Setters.Count())
                throw new ArgumentException(String.Format(
                    "number of geters ({0}) not equal to number of setters ({1})",
                    Getters.Count(), Setters.Count()));

            PortItems = new ObservableCollection<Port>(Enumerable.Range(1, NumberOfPorts).Select(e => new Port(e)));
        }

        private ObservableCollection<Port> _PortItems;

        public ObservableCollection<Port> PortItems
        {
            get { return _PortItems; }
            private set { _PortItems = value; RaisePropertyChanged("PortItems"); }
        }

        public int this[int i]
        {
            get { return Getters[i](); }
            set { Setters[i](value); }
        }

        /// <summary>
        /// iter on all of the setted ports 
        /// </summary>
        /// <returns></returns>
        public IEnumerable<T> GetGropusFuncs<T>(Func<int, int, T> func)
        {
            // Yields func over every unordered pair of slots i<j, in slot order, reading the
            // current values lazily. Three slots give (0,1),(0,2),(1,2); four slots give six
            // pairs.
            for (int i = 0; i < _numberOfItems - 1; i++)
            {
                for (int j = i + 1; j < _numberOfItems; j++)
                {
                    yield return func(this[i], this[j]);
                }
            }
        }
        public void ValidateAndSetDupToOld(int changePortIndx, int oldValue)
        {
            int newVal = this[changePortIndx];
            // All is true on an empty sequence, so fewer than two slots return here.
            bool allportUniq = GetGropusFuncs(new Func<int, int, bool>((a, b) => a != b)).All(e => e);
            if (allportUniq)
                return;

            int? repeatableIndex = null;
            // Example: the slots hold 1,2,3 and slot 0 changes from 1 to 2. Slot 1 matches the new
            // value and is set to 1, giving 2,1,3.
            for (int i = 0; i < _numberOfItems; i++)
            {
                if (changePortIndx == i)
                    continue;
                if (this[i] == newVal)
                {
                    repeatableIndex = i;
                    break;
                }
            }
            if (repeatableIndex == null)
                return;
            this[repeatableIndex.Value] = oldValue;
        }
    }
}
