/*
 * Builds the instrument status bar user control from its XAML markup; any load failure reaches the
 * caller.
 */
using System;
using System.Windows.Controls;

namespace VnaApplication
{
    /// <summary>
    /// Interaction logic for InstrumentStatusBar.xaml
    /// </summary>
    public partial class InstrumentStatusBar : UserControl
    {
        /// <summary>
        /// C-tor
        /// </summary>
        public InstrumentStatusBar()
        {
            try
            {
                InitializeComponent();
               

            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
        }
    }
}
