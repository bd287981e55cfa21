/*
 * View model for a license options dialog. It receives the raw option list and two host IDs
 * through properties tagged with state keys, copies the options into LicenseInfoItem objects for
 * the list view, and expands the selected option into translated name/value rows. Install and
 * return each open a file dialog, then send a SCPI command on a worker task while IsBusyVM shows a
 * busy state. The constructor calls RegisterAndStartVnaStateProperties and closing the window
 * calls UnRegister, so this registration is paired with the window's lifetime.
 */
using GalaSoft.MvvmLight.Command;
using log4net;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Services;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel
{
    public class OptionsWindowViewModel : VnaDialogViewModelBase
    {
        public RelayCommand InstallCommand { get; protected set; }
        public RelayCommand ReturnCommand { get; protected set; }

        /// <summary>
        /// Holds one of the copies in OptionsList, not an element of CoreOptionList.
        /// </summary>
        LicenseInfoItem _SelectedOption;

        public LicenseInfoItem SelectedOption
        {
            get { return _SelectedOption; }
            // The setter uses ReturnCommand, so SelectedOption must not be assigned before
            // SetCommands has created it.
            set
            {
                _SelectedOption = value;
                RaisePropertyChanged("SelectedOption");
                // ReturnCommand can run only when a selection exists, so its enabled state has to
                // be re-queried on every change.
                ReturnCommand.RaiseCanExecuteChanged();
                SetLiceneInfoAttribute();
            }
        }

        /// <summary>
        /// Clears and refills the rows, so a new selection replaces the old rows instead of adding
        /// to them. A null selection leaves the list empty. Otherwise it adds 20 rows in a fixed
        /// order, each pairing a label with one string field of the selected option.
        /// </summary>
        private void SetLiceneInfoAttribute()
        {
            LicenseInfoAttributes.Clear();
            if (SelectedOption != null)
            {
                // Each label is built from a lambda over the resource property rather than from a
                // fixed string.
                LicenseInfoAttributes.Add(new KeyValuePair<TranslatedItem, string>(new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_ACTIVE_FEATURES), SelectedOption.ActiveFeatures));
                LicenseInfoAttributes.Add(new KeyValuePair<TranslatedItem, string>(new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_ACTIVE_IDS), SelectedOption.ActiveIDs));
                LicenseInfoAttributes.Add(new KeyValuePair<TranslatedItem, string>(new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_APP_IDS), SelectedOption.AppIDs));
                LicenseInfoAttributes.Add(new KeyValuePair<TranslatedItem, string>(new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_CHECKED_OUT), SelectedOption.CheckedOut));
                LicenseInfoAttributes.Add(new KeyValuePair<TranslatedItem, string>(new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_CHECKED_OUTDATE_GMT), SelectedOption.CheckedOutDateGMT));
                LicenseInfoAttributes.Add(new KeyValuePair<TranslatedItem, string>(new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_DESCRIPTION), SelectedOption.Description));
                LicenseInfoAttributes.Add(new KeyValuePair<TranslatedItem, string>(new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_ECCN), SelectedOption.ECCN));
                LicenseInfoAttributes.Add(new KeyValuePair<TranslatedItem, string>(new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_ENTER), SelectedOption.Enter));
                LicenseInfoAttributes.Add(new KeyValuePair<TranslatedItem, string>(new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_EXPIRATION_DATE), SelectedOption.ExpirationDate));
                LicenseInfoAttributes.Add(new KeyValuePair<TranslatedItem, string>(new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_EXPIRATION_DATE_GMT), SelectedOption.ExpirationDateGMT));
                LicenseInfoAttributes.Add(new KeyValuePair<TranslatedItem, string>(new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_FEATURE), SelectedOption.Feature));
                LicenseInfoAttributes.Add(new KeyValuePair<TranslatedItem, string>(new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_HOST_ID), SelectedOption.HostID));
                LicenseInfoAttributes.Add(new KeyValuePair<TranslatedItem, string>(new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_ID), SelectedOption.ID));
                LicenseInfoAttributes.Add(new KeyValuePair<TranslatedItem, string>(new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_META), SelectedOption.Meta));
                LicenseInfoAttributes.Add(new KeyValuePair<TranslatedItem, string>(new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_MODEL), SelectedOption.Model));
                LicenseInfoAttributes.Add(new KeyValuePair<TranslatedItem, string>(new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_SERIAL), SelectedOption.Serial));
                LicenseInfoAttributes.Add(new KeyValuePair<TranslatedItem, string>(new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_SIGNATURE_STRING), SelectedOption.SignatureString));
                LicenseInfoAttributes.Add(new KeyValuePair<TranslatedItem, string>(new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_TYPE), SelectedOption.Type));
                LicenseInfoAttributes.Add(new KeyValuePair<TranslatedItem, string>(new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_VENDOR), SelectedOption.Vendor));
                LicenseInfoAttributes.Add(new KeyValuePair<TranslatedItem, string>(new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_VERIFY_STRING), SelectedOption.VerifyString));
            }
            // Sent once after the rebuild, in addition to the per-item notifications the
            // collection raises on Clear and Add.
            RaisePropertyChanged("LicenseInfoAttributes");
        }

        ObservableCollection<LicenseInfoItem> _OptionsList;
        public ObservableCollection<LicenseInfoItem> OptionsList
        {
            get { return _OptionsList; }
            set
            {
                _OptionsList = value;
                RaisePropertyChanged("OptionsList");
            }
        }

        List<object> _CoreOptionList;
        /// <summary>
        /// The attribute ties this property to the "state.Options" key; PcHostID and
        /// InstrumentHostID use their own keys the same way.
        /// </summary>
        [VnaStateProperty("state.Options")]
        public List<object> CoreOptionList
        {
            get
            {
                return _CoreOptionList;
            }
            set
            {
                _CoreOptionList = value;
                // Each element is cast to LicenseInfoItem, which throws if an element has another
                // type, and copied through the LicenseInfoItem constructor. Assigning OptionsList
                // raises its change notification. CoreOptionList itself raises none, and a null
                // value makes Select throw. SelectedOption is not reset, so it can keep pointing
                // at a copy from the previous list.
                OptionsList = new ObservableCollection<LicenseInfoItem>(_CoreOptionList.Select(e => new LicenseInfoItem((LicenseInfoItem)e)));
            }
        }
        string _PcHostID;
        [VnaStateProperty("state.PcHostId")]
        public string PcHostID
        {
            get
            {
                return _PcHostID;
            }
            set
            {
                _PcHostID = value;
                RaisePropertyChanged("PcHostID");
            }
        }
        string _InstrumentHostID;
        [VnaStateProperty("state.InstrumentHostId")]
        public string InstrumentHostID
        {
            get
            {
                return _InstrumentHostID;
            }
            set
            {
                _InstrumentHostID = value;
                RaisePropertyChanged("InstrumentHostID");
            }
        }

        public TranslatedItem NameLabel { get; set; } = new TranslatedItem(() => Properties.Resources.OPTION_LABEL_NAME);
        public TranslatedItem ValueLabel { get; set; } = new TranslatedItem(() => Properties.Resources.OPTION_LABEL_VALUE);
        public TranslatedItem PcHostIDLabel { get; set; } = new TranslatedItem(() => Properties.Resources.OPTION_PC_HOST_ID_LABEL);
        public TranslatedItem InstrumentHostIDLabel { get; set; } = new TranslatedItem(() => Properties.Resources.OPTION_INSTRUMENT_HOST_ID_LABEL);
        public TranslatedItem InstallInformationLabel { get; set; } = new TranslatedItem(() => Properties.Resources.OPTION_INTALL_INFORMATION);
        public TranslatedItem ReturnLicenseLabel { get; set; } = new TranslatedItem(() => Properties.Resources.OPTION_RETURN_LICENSE);
        public TranslatedItem InstallLicenseLabel { get; set; } = new TranslatedItem(() => Properties.Resources.OPTION_INSTALL_LICENSE);
        public TranslatedItem LicenseLabel { get; set; } = new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_FEATURE);
        public TranslatedItem DescriptionLabel { get; set; } = new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_DESCRIPTION);
        public TranslatedItem TypeLabel { get; set; } = new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_TYPE);
        public TranslatedItem ExpirationLabel { get; set; } = new TranslatedItem(() => Properties.Resources.OPTION_ATTRIBUTE_EXPIRATION);

        /// <summary>
        /// Rebuilt by SetLiceneInfoAttribute. It is never replaced, so bindings keep the same
        /// collection instance.
        /// </summary>
        public ObservableCollection<KeyValuePair<TranslatedItem, string>> LicenseInfoAttributes { get; set; } = new ObservableCollection<KeyValuePair<TranslatedItem, string>>();

        /// <summary>
        /// Disables both license commands when true. It raises no change notification, and changing
        /// it later does not re-query either command by itself.
        /// </summary>
        public bool Is4ports { get; set; } = false;
        public IsBusyViewModel IsBusyVM { get; private set; } = new IsBusyViewModel();

        /// <summary>
        /// Does not set e.Cancel, so the window still closes after unregistering.
        /// </summary>
        internal override void WindowService_Closing(object sender, CancelEventArgs e)
        {
            UnRegister();
        }

        public OptionsWindowViewModel()
        {
            RegisterAndStartVnaStateProperties();
        }

        protected override void SetCommands()
        {
            // Return needs a selection because it sends the selected option's ID.
            ReturnCommand = new RelayCommand(() => ReturnOption(), () => !Is4ports&& SelectedOption != null);
            InstallCommand = new RelayCommand(() => InstallOption(), () => !Is4ports);
            // OK only closes the window and sends nothing to the instrument.
            OkCommand = new RelayCommand(() => WindowService.CloseCurrentWindow());
        }
        /// <summary>
        /// Runs only when the open dialog returns true. A result of false or null cancels silently.
        /// </summary>
        private void InstallOption()
        {
            string path;
            string FilterLic = Properties.Resources.FILTER_LIC;
            if (WindowService.ShowLoadFileDialog(FilterLic, out path) == true)
            {
                 // The command is sent on a thread-pool thread, so the UI thread is not blocked.
                 // The busy state is set and cleared inside that task.
                 Task.Run(() =>
                {
                    IsBusyVM.SetIsBusy(true, BusyType.Processing);
                    // Wait blocks the worker until Send's task completes, so the busy state stays
                    // on for the whole exchange. The chosen file path is passed as the command's
                    // argument.
                    new Model.ScpiCommand(":SYStem:OPTion:INStall", path).Send(true, true, false).Wait();
                    IsBusyVM.SetIsBusy(false, BusyType.Processing);
                });
            }
        }
        /// <summary>
        /// Mirrors InstallOption but uses a save dialog. The chosen path is where the returned
        /// license is to be written.
        /// </summary>
        private void ReturnOption()
        {
            string path;
            string FilterLic = Properties.Resources.FILTER_LIC;
            if (WindowService.ShowSaveFileDialog(FilterLic, out path) == true)
            {
                 Task.Run(() =>
                {
                    IsBusyVM.SetIsBusy(true, BusyType.Processing);
                    // SelectedOption is read when the task runs, not when the command was invoked,
                    // so the ID sent is the one selected at that moment.
                    new Model.ScpiCommand(":SYStem:OPTion:REMove ", SelectedOption.ID, path).Send(true, true, false).Wait();
                    IsBusyVM.SetIsBusy(false, BusyType.Processing);
                });
            }
        }
    }
}
