#region File Description

//---------------------------------------------------------
// InfoOverlayControl.xaml.cs
//
// Interaction logic for InfoOverlayControl.xaml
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
    /// Interaction logic for InfoOverlayControl.xaml
    /// </summary>
    public partial class InfoOverlayControl : UserControl
    {
        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public InfoOverlayControl()
        {
            // Builds the overlay from its markup. Named child elements stay null until this
            // returns, so further constructor code belongs below it.
            InitializeComponent();
        }



        #endregion
    }
}
