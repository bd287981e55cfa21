using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VnaApplication.ViewModel;
using VnaApplication.ViewModel.GraphWindow;

namespace VnaApplication.View.GraphWindow
{
    /// <summary>
    /// Maps pixel positions on the graph to data values.
    /// </summary>
    interface IGraphCoordianteConverter
    {
        Point ConvertPointToData(Point pixelpoint);
        double GetNearestPointFrequencyInStimulusUnits(Point pos);
    }

    /// <summary>
    /// Interaction logic for GraphView.xaml: the content of one graph window.
    /// </summary>
    public partial class GraphView : UserControl
    {
        public GraphView()
        {
            InitializeComponent();
        }

        private GraphWindowViewModel ViewModel => DataContext as GraphWindowViewModel;

        /// <summary>
        /// A trace picked in the list becomes the active trace.
        /// </summary>
        private void TracesList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModel?.TracesInfo.SendSelectTraceCommand(e.AddedItems);
        }

        /// <summary>
        /// The picked (active) trace dragged from the list onto another window moves there.
        /// </summary>
        private void TracesList_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && TracesList.SelectedItem is TraceInfoItemViewModel trace)
                DragDrop.DoDragDrop(TracesList, trace.TraceNumber, DragDropEffects.Move);
        }

        private void GraphView_Drop(object sender, DragEventArgs e)
        {
            if (ViewModel != null && e.Data.GetDataPresent(typeof(int)))
                ViewModelLocator.Instance.Main.MoveTrace(ViewModel.WindowId, (int)e.Data.GetData(typeof(int)));
        }

        /// <summary>
        /// Moves the marker pressed on a chart (the window's DraggedMarker) to the mouse: the
        /// rectangular chart gives graph units, the polar and Smith charts the nearest point's
        /// stimulus in SCPI units.
        /// </summary>
        private void Charts_MouseMove(object sender, MouseEventArgs e)
        {
            var marker = ViewModel?.DraggedMarker;
            if (marker == null || e.LeftButton != MouseButtonState.Pressed)
                return;
            if (Rectangular.IsVisible)
                marker.DragMarkerToXValue(Rectangular.ConvertPointToData(e.GetPosition(Rectangular)).X, false);
            else if (Polar.IsVisible)
                marker.DragMarkerToXValue(Polar.GetNearestPointFrequencyInStimulusUnits(e.GetPosition(Polar)), true);
            else if (Smith.IsVisible)
                marker.DragMarkerToXValue(Smith.GetNearestPointFrequencyInStimulusUnits(e.GetPosition(Smith)), true);
        }

        /// <summary>
        /// Ends a drag; the polar and Smith charts read their trace points again on the next one.
        /// </summary>
        private void Charts_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var viewModel = ViewModel;
            if (viewModel != null)
                viewModel.DraggedMarker = null;
            Polar.lastTraceData = null;
            Smith.lastTraceData = null;
        }
    }
}
