using GalaSoft.MvvmLight.Messaging;
using log4net;
using System.Windows;
using System.Windows.Annotations;
using System.Windows.Controls;
using VnaApplication.Model;
using VnaApplication.ViewModel.GraphWindow;

namespace VnaApplication.View.GraphWindow
{
    /// <summary>
    /// Interaction logic for StimulusMarkersPanel.xaml
    /// </summary>
    public partial class StimulusMarkersPanel : UserControl, IGraphCoordianteConverter
    {
        #region Properties

        internal StimulusMarkersManager StimulusMarkersManager { get; set; }
        #endregion properties

        #region Constructors

        public StimulusMarkersPanel()
        {
            InitializeComponent();

        } 
        #endregion Constructors

        #region Methods

        //Converts a stimulus value to a point at the top of the panel
        public Point XDataToTopPoint(double fx)
        {
            // The DataContext must be a GraphWindowViewModel, otherwise the cast throws.
            GraphWindowViewModel vm = (GraphWindowViewModel)this.DataContext;
            double start = vm.StartValue;
            double end = vm.EndValue;
            //fx is in Hz units and returns an X Pixel position
            double fxpos = (fx - start) * (this._canvas.ActualWidth / (end - start));
            // Canvas coordinates are converted to panel coordinates, because the canvas may be
            // offset inside the grid.
            return this._canvas.TranslatePoint(new Point(fxpos, 0), this);
        }


        public Point ConvertPointToData(Point pixelpoint)
        {
            // Panel coordinates are converted to canvas coordinates first, the inverse of
            // XDataToTopPoint.
            pixelpoint = this.TranslatePoint(pixelpoint, this._canvas);
            GraphWindowViewModel vm = (GraphWindowViewModel)this.DataContext;
            double start = vm.StartValue;
            double end = vm.EndValue;

            // Example: 200 px on a 400-wide canvas with 1e6–3e6 gives 2e6. A zero canvas width
            // yields a non-finite value. Y is always returned as 0.
            double fx = ((end - start) * (pixelpoint.X / this._canvas.ActualWidth)) + start;
            return new Point(fx, 0);
        }

        public double GetNearestPointFrequencyInStimulusUnits(Point pos)
        {
            // The panel drags markers by graph units (ConvertPointToData).
            throw new System.NotSupportedException();
        }
        #endregion Methods
    }
}
