/*
 * Code-behind for the shortcuts panel user control. The constructor only loads the XAML through
 * InitializeComponent and rethrows any exception from it unchanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using GalaSoft.MvvmLight.CommandWpf;
using VnaApplication.ViewModel;

namespace VnaApplication
{
    /// <summary>
    /// Interaction logic for ShortcutsPanelControl.xaml
    /// </summary>
    public partial class ShortcutsPanelControl : UserControl
    {
        public ShortcutsPanelControl()
        {
            try
            {
                InitializeComponent(); 
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
