#region File Description

//---------------------------------------------------------
// BandwidthMarkerControl.xaml.cs
//
// Interaction logic for BandwidthMarkerControl.xaml
// 
//---------------------------------------------------------
#endregion

#region Using Directives


using System.Windows;
using System.Windows.Controls;

#endregion

namespace VnaApplication.View.GraphWindow
{
    /// <summary>
    /// Interaction logic for BandwidthMarkerControl.xaml
    /// </summary>
    public partial class BandwidthMarkerControl : UserControl
    {
        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public BandwidthMarkerControl()
        {
            // Loads the layout from BandwidthMarkerControl.xaml and creates its named elements, so
            // any code that uses them must come after this call.
            InitializeComponent();
        }

        #endregion
    }
}
