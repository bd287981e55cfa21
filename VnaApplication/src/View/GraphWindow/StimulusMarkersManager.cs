/*
 * Keeps one adorner for each marker of each trace on an adorner layer over a chart or markers
 * panel, and keeps that set in step with a traces view model. The constructor subscribes to the
 * view model's events, and the adorner class is chosen from the runtime type of the adorned
 * element. Added traces get adorners for their own markers only, removed traces lose the adorners
 * matched by channel and trace number, and a reset clears them all. A change to Items or
 * SelectedItem tears everything down and rebuilds it on the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using VnaApplication.ViewModel;
using VnaApplication.ViewModel.GraphWindow;
using Telerik.Windows.Controls;
using System.Collections.Specialized;
using System.Windows.Data;
using VnaApplication.View;
using VnaApplication.View.GraphWindow;

namespace VnaApplication.View.GraphWindow
{
    class StimulusMarkersManager
    {
        private AdornerLayer _AdornerLayer;
        private TracesInfoViewModel _TracesInfo;
        private UIElement _adornedElement;

        private List<StimulusMarkerAdornerBase> _StimulusMarkers = new List<StimulusMarkerAdornerBase>();
        /// <summary>
        /// Keyed by exact runtime type, so an adorned element of any other type, a subclass
        /// included, throws KeyNotFoundException when the first marker is created.
        /// </summary>
        private Dictionary<Type, Func<StimulusMarkerAdornerBase>> _StimulsMarkerFactory;
        

        public StimulusMarkersManager(AdornerLayer adornerLayer, TracesInfoViewModel tracesInfo, UIElement adornedElement)
        {
            _AdornerLayer = adornerLayer;
            _TracesInfo = tracesInfo;
            _adornedElement = adornedElement;
            
            // With no traces info there are no subscriptions, and SetStimulusMarkersAdorners below
            // is skipped.
            if (_TracesInfo != null)
            {
                _TracesInfo.PropertyChanged += _TracesInfo_PropertyChanged;
                _TracesInfo.Items.CollectionChanged += Items_CollectionChanged;
            }

            _StimulsMarkerFactory = new Dictionary<Type, Func<StimulusMarkerAdornerBase>>
            {
                { typeof(RadCartesianChart), () => new StimulusMarkerAdornerTelerik((RadCartesianChart)_adornedElement) },
                { typeof(StimulusMarkersPanel), () => new StimulusMarkerAdornerPanelItem((StimulusMarkersPanel)_adornedElement) }
            };

            if (_TracesInfo != null)
                SetStimulusMarkersAdorners();
        }

        //Event Listners
        private void _TracesInfo_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Items" || e.PropertyName == "SelectedItem")
                Application.Current.Dispatcher.BeginInvoke((Action)(() => { UpdateStimulusMarkersAdorners(); }));
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            switch (eventArgs.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (TraceInfoItemViewModel item in eventArgs.NewItems)
                        AddStimulusMarkers(item);//Update only for the new item
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (TraceInfoItemViewModel traceVm in eventArgs.OldItems)
                    {
                        // Every adorner gets a MarkerViewModel as its DataContext in
                        // AddStimulusMarkers, so the cast holds. Removing the trace with channel 1
                        // and trace 2 drops only the adorners whose markers have Channel 1 and
                        // TraceId 2. ToList takes a snapshot because the list is changed inside
                        // the loop.
                        var markersToRemove = _StimulusMarkers.Where(e => ((MarkerViewModel)e.DataContext).Channel == traceVm.ChannelNumber && ((MarkerViewModel)e.DataContext).TraceId == traceVm.TraceNumber).ToList();

                        foreach (var markerToRemove in markersToRemove)
                        {
                            markerToRemove.Dispose();
                            _StimulusMarkers.Remove(markerToRemove);
                            _AdornerLayer.Remove(markerToRemove);
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    foreach (StimulusMarkerAdornerBase markerToAdd in _StimulusMarkers)
                    {
                        markerToAdd.Dispose();
                        _AdornerLayer.Remove(markerToAdd);
                    }
                    // The list is cleared after the loop because it cannot be changed while it is
                    // being enumerated. Nothing is rebuilt here.
                    _StimulusMarkers.Clear();
                    break;
            }
        }

        //Service funcs
        private void UpdateStimulusMarkersAdorners()
        {
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                // Both steps run in one dispatcher call, so nothing else on that thread runs
                // between the removal and the rebuild.
                RemoveCurrentMarkersAdorners();
                SetStimulusMarkersAdorners();
            }));
        }

        private void RemoveCurrentMarkersAdorners()
        {
            foreach (StimulusMarkerAdornerBase markerAdorner in _StimulusMarkers)
            {
                _AdornerLayer.Remove(markerAdorner);
                markerAdorner.Dispose();
            }
            _StimulusMarkers.Clear();
        }

        private void SetStimulusMarkersAdorners()
        {
            foreach (TraceInfoItemViewModel traceVm in _TracesInfo.Items)
                AddStimulusMarkers(traceVm);
        }

        private void AddStimulusMarkers(TraceInfoItemViewModel traceVm)
        {
            foreach (MarkerViewModel item in traceVm.Markers)
            {
                StimulusMarkerAdornerBase marker = _StimulsMarkerFactory[_adornedElement.GetType()]();
                marker.DataContext = item;
                // The values are set directly first so the adorner is right before any binding
                // resolves. TraceColor is never bound, so it keeps the colour the marker had when
                // the adorner was created.
                marker.XValue = item.XValueAbsoulteDouble;
                marker.IsActive = item.IsActive;
                marker.TraceColor = item.Color;
                // These binding paths resolve against the DataContext set above, so activity,
                // visibility and X position follow the marker afterwards.
                marker.SetBinding(StimulusMarkerAdornerBase.IsActiveProperty, new Binding("IsActive"));
                marker.SetBinding(UIElement.VisibilityProperty, new Binding("IsVisible") { Converter = new Telerik.Windows.Controls.BooleanToVisibilityConverter() });
                marker.SetBinding(StimulusMarkerAdornerBase.XValueProperty, new Binding("XValueAbsoulteDouble"));

                // The list and the layer are filled together so the removal paths can find each
                // adorner in both.
                _StimulusMarkers.Add(marker);
                _AdornerLayer.Add(marker);

            }
        }
    }
}
