/*
 * Builds the soft key list control from XAML and scrolls its list back to the top whenever the
 * current item changes.
 */
using System;
using System.Windows.Controls;

namespace VnaApplication
{

    public partial class SoftKeys : UserControl
    {
        public SoftKeys()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
                throw;
            }

            //always scroll to the first item
            this.SoftKeysListBox.Items.CurrentChanged += (o, e) =>
            {
                // An empty list has no item zero, so the scroll is skipped.
                if (this.SoftKeysListBox.Items.Count > 0)
                    this.SoftKeysListBox.ScrollIntoView(this.SoftKeysListBox.Items[0]);
            };

        }
    }
}
