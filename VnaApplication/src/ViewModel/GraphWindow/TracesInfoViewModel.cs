/*
 * Keeps a graph window's list of trace view models in step with the trace set that
 * MultiWindowManager reports for the window, and tracks which trace is selected. Messages about
 * the window's channel and trace list refill the list. Messages about the active trace move the
 * selection. Selection set from code clears a flag first, so the later SendSelectTraceCommand call
 * skips sending SetActiveTrace to the instrument and only re-arms the flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls.ChartView;
using VnaApplication.ViewModel.Messages;
using GalaSoft.MvvmLight.CommandWpf;
using VnaApplication.Model;

namespace VnaApplication.ViewModel.GraphWindow
{
    public class TracesInfoViewModel : ViewModelBase
    {
        private static ViewModelLocator _locator = ViewModelLocator.Instance;

        public int ChannelId
        {
            get { return GraphWindow.ChannelNumber; }
        }

        public int WindowId
        {
            get { return GraphWindow.WindowId; }
        }

        public GraphWindowViewModel GraphWindow { get; private set; }

        #region Items Property
        /// <summary>
        /// Cache keyed by trace number that is never pruned, so a trace removed from Items and
        /// later re-added reuses its earlier view model.
        /// </summary>
        private Dictionary<int, TraceInfoItemViewModel> _TracesInfoBasket = new Dictionary<int, TraceInfoItemViewModel>();

        private ObservableCollection<TraceInfoItemViewModel> _items = new ObservableCollection<TraceInfoItemViewModel>();
        public ObservableCollection<TraceInfoItemViewModel> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }
        #endregion

        #region SelectedItem Property
        /// <summary>
        /// When true, the next selection change is treated as user-driven and is forwarded to the
        /// instrument. Code-driven selection clears it first.
        /// </summary>
        private bool _EnableScpiCmdOnTraceChange = true;
        private object _SendScpiCommandLocker = new object();

        private TraceInfoItemViewModel _selectedItem;
        public TraceInfoItemViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // A null value falls back to the first item. If Items is empty, the previous
                // selection is kept, but the change notification is still raised.
                if (value == null)
                {
                    if ((Items != null) && (Items.Count > 0))
                    {
                        _selectedItem = Items.First();
                    }
                }
                else
                {
                    _selectedItem = value;
                }
                RaisePropertyChanged("SelectedItem");
            }
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="graphWindow">Graph Window parent of this tracesInfo list</param>
        public TracesInfoViewModel(GraphWindowViewModel graphWindow)
        {
            GraphWindow = graphWindow;
            FillItems();

            // Tokens include the window id, so only updates addressed to this window trigger a
            // refill or reselection.
            MessengerInstance.Register<UpdateWindowPropertyMessage>(this, UpdateWindowPropertyMessage.GenerateToken("state.GraphWindow[].ChannelId", WindowId), e => FillItems());
            MessengerInstance.Register<UpdateWindowPropertyMessage>(this, UpdateWindowPropertyMessage.GenerateToken("state.GraphWindow[].TracesIds", WindowId), e => FillItems());
            MessengerInstance.Register<UpdateWindowPropertyMessage>(this, UpdateWindowPropertyMessage.GenerateToken("state.GraphWindow[].ActiveTrace", GraphWindow.WindowId), e =>
            {
                this.SetSelectedItem(Convert.ToInt32(e.Value));
            });
        }

        private void FillItems()
        {
            #region Add Trace Objects
            HashSet<int> traceListOfWindow = new HashSet<int>(MultiWindowManager.Instance.GetWindowTraces(WindowId));
            // This snapshot is taken before any additions, so the removal loop below checks only
            // pre-existing items and can edit Items while iterating.
            var itemsMirror = Items.ToDictionary(e => e.TraceNumber);

            foreach (var traceNumber in traceListOfWindow)
            {
                if(!_TracesInfoBasket.ContainsKey(traceNumber))
                    _TracesInfoBasket.Add(traceNumber, new TraceInfoItemViewModel(this.GraphWindow, traceNumber));
                if (!itemsMirror.ContainsKey(traceNumber))
                {
                    Items.Add(_TracesInfoBasket[traceNumber]);
                }
            }
            #endregion

            #region Remove Trace Objects
            foreach (var item in itemsMirror)
            {
                if (!traceListOfWindow.Contains(item.Key))
                {
                    Items.Remove(item.Value);
                }
            }
            #endregion

            #region UpdateValues
            // Update the values inside each object in the list
            foreach (var item in Items)
                item.UpdateValues();
            #endregion

            // Reselects the state's active trace after the list changes. For example, if the
            // active trace is 3 and no item has number 3, FirstOrDefault yields null and the
            // setter picks the first item.
            SetSelectedItem(Convert.ToInt32(_locator.State.GetWindowItem("state.GraphWindow[].ActiveTrace", WindowId)));
            // Re-arms sending, since SetSelectedItem may have cleared the flag without any
            // SendSelectTraceCommand call following to restore it.
            _EnableScpiCmdOnTraceChange = true;
        }

        public void InvalidateMarkersStimulusValues()
        {
            foreach (var trace in Items)
            {
                foreach (var marker in trace.Markers)
                    marker.InvalidateStimulusMarker();
            }
        }

        public void SetSelectedItem(int newSelectedTraceNumber)
        {
            if(Items != null)
            {
                // This early return leaves the flag untouched, because no selection change will
                // happen.
                if (SelectedItem?.TraceNumber == newSelectedTraceNumber)
                    return;
                lock (_SendScpiCommandLocker)
                {
                    _EnableScpiCmdOnTraceChange = false;
                    SelectedItem = Items.Where(e => e.TraceNumber == newSelectedTraceNumber).FirstOrDefault();
                }
            }

        }

        /// <summary>
        /// Only the first added item is used. An empty list sends nothing.
        /// </summary>
        internal void SendSelectTraceCommand(System.Collections.IList addedItems)
        {
            if (_EnableScpiCmdOnTraceChange && addedItems.Count > 0)
            {
                var newTrace = ((TraceInfoItemViewModel)addedItems[0]);
                // send Scpi Command only when the selected item is initiliazed to the system value
                MultiWindowManager.Instance.SetActiveTrace(newTrace.TraceNumber, ChannelId);
            }
            // Re-armed in every case, so suppression lasts for exactly one call.
            _EnableScpiCmdOnTraceChange = true;
        }
    }
}
