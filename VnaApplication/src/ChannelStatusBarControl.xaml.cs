/*
 * Builds the channel status bar user control from its XAML markup; any load failure reaches the
 * caller.
 */
using System;

using System.Windows.Controls;

namespace VnaApplication
{
    /// <summary>
    /// Interaction logic for ChannelStatusBarControl.xaml
    /// </summary>
    public partial class ChannelStatusBarControl : UserControl
    {
        /// <summary>
        /// C-tor
        /// </summary>
        public ChannelStatusBarControl()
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
