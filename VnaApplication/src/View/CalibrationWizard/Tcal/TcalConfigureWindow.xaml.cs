/*
 * Lets the user rename a grid entry only on request. The name column stays read-only until the
 * rename handler unlocks it, and ending any row edit locks it again. To start editing the name
 * cell, the handler finds the row container and then the cell container inside it. It scrolls the
 * grid when virtualization has not created them yet, and searches the visual tree for the row's
 * cell presenter.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using VnaApplication.View.Common;
using VnaApplication.ViewModel;

namespace VnaApplication.View.CalibrationWizard.Tcal
{
    public partial class TcalConfigureWindow : System.Windows.Window
    {
        public TcalConfigureWindow()
        {
            InitializeComponent();
            // Relocking when a row edit ends undoes the unlock done in Rename_Click, whether the
            // edit is committed or cancelled.
            _TcalGrid.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(_InstrumentsGrid_RowEditEnding);
        }

        private void _InstrumentsGrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            _NameColumn.IsReadOnly = true;
        }

        private void Rename_Click(object sender, RoutedEventArgs e)
        {
            int row_index = _TcalGrid.SelectedIndex;
            // SelectedIndex is -1 when no row is selected, so there is nothing to rename.
            if (row_index == -1)
                return;

            DataGridCell cell = GetCell(row_index, 0);
            if (cell != null)
            {
                // Focusing the cell first makes it the current cell, so BeginEdit opens the name
                // cell and not another one.
                cell.Focus();
                _NameColumn.IsReadOnly = false;
                _TcalGrid.BeginEdit();
            }
        }

        public DataGridCell GetCell(int row, int column)
        {
            DataGridRow rowContainer = GetRow(row);

            if (rowContainer != null)
            {
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
                if (cell == null)
                {
                    _TcalGrid.ScrollIntoView(rowContainer, _TcalGrid.Columns[column]);
                    cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
                }
                return cell;
            }
            return null;
        }

        public DataGridRow GetRow(int index)
        {
            DataGridRow row = (DataGridRow)_TcalGrid.ItemContainerGenerator.ContainerFromIndex(index);
            // A null container means virtualization has not realized the row; scrolling it into
            // view lets the second lookup find it.
            if (row == null)
            {
                _TcalGrid.ScrollIntoView(_TcalGrid.Items[index]);
                row = (DataGridRow)_TcalGrid.ItemContainerGenerator.ContainerFromIndex(index);
            }
            return row;
        }

        private static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            // Depth-first search: each child is tested, then its subtree, and the first match
            // stops the loop; the result stays null if nothing matches.
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }
    }
}
