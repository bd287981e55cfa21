#region File Description

//---------------------------------------------------------
// LimitTestsOverlay.xaml.cs
//
// Interaction logic for LimitTestsOverlay.xaml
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
    /// Interaction logic for LimitTestsOverlay.xaml
    /// </summary>
    public partial class LimitTestsOverlay : UserControl
    {
        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public LimitTestsOverlay()
        {
            // Loads the panel's markup. Keep this constructor public and parameterless so the
            // control can still be declared in XAML.
            InitializeComponent();
        }



        #endregion
    }
}
