/*
 * Presents one titled group of calibration records to the view. The records are the
 * CalibrationRecordViewModel children of a command node, and the title also sets a HasTitle flag
 * the view can bind to. It is built either from a CommandBase, as
 * SingleSectionCalibrationWizardViewModel does with its wizard command, or empty.
 */
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel.Calibration
{
    public class CalibrationSectionViewModel : ViewModelBase
    {
        private TranslatedItem _SectionTitle;
        public TranslatedItem SectionTitle
        {
            get { return _SectionTitle; }
            set
            {
                _SectionTitle = value;
                RaisePropertyChanged("SectionTitle");
                // HasTitle is recomputed on every title set, so a title whose text is empty or
                // only whitespace gives false; this setter is the only place here that changes it.
                HasTitle = !string.IsNullOrWhiteSpace(SectionTitle.ToString());
            }
        }
        private bool _HasTitle;
        public bool HasTitle
        {
            get { return _HasTitle; }
            set
            {
                _HasTitle = value;
                RaisePropertyChanged("HasTitle");
            }
        }

        private ObservableCollection<CalibrationRecordViewModel> _CalibrationRecords;
        public ObservableCollection<CalibrationRecordViewModel> CalibrationRecords
        {
            get { return _CalibrationRecords; }
            set
            {
                _CalibrationRecords = value;
                RaisePropertyChanged("CalibrationRecords");
            }
        }

        public CalibrationSectionViewModel(CommandBase sectionViewModel)
        {
            // Assigning through the property rather than the field is what computes HasTitle.
            SectionTitle = sectionViewModel.Title;
            // The as-cast turns children whose Value is not a CalibrationRecordViewModel into
            // null, and the filter drops them, so only record children remain, in the order
            // Children yields them; the query is deferred and runs once, inside the collection
            // constructor below.
            var y = sectionViewModel.Children.Select(e => e.Value as CalibrationRecordViewModel).Where(e => e != null);
            CalibrationRecords = new ObservableCollection<CalibrationRecordViewModel>(y);
        }

        public CalibrationSectionViewModel()
        {
            // The title stays unset, so HasTitle stays false and the view gets an empty list
            // rather than null.
            CalibrationRecords = new ObservableCollection<CalibrationRecordViewModel>();
        }
    }
}
