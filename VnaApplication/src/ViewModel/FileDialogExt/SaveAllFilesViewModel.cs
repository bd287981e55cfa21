/*
 * Exposes one save-all option bound to a state path and an SCPI command, and sends that command
 * each time the option's value changes.
 */
using GalaSoft.MvvmLight;
using VnaApplication.Model;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.Localization;
using static VnaApplication.Properties.Resources;

namespace VnaApplication.ViewModel.FileDialogExt
{
    public class SaveAllFilesViewModel : ViewModelBase
    {
        public DialogPropertyViewModel IsSaveAll { get; set; } = new DialogPropertyViewModel("state.StateFileSaveAll", ":MMEM:STOR:SALL");

        public TranslatedItem Label { get; private set; } = new TranslatedItem(() => COMMAND_SAVE_ALL_CHANNELS_AND_TRACES);

        public SaveAllFilesViewModel()
        {
            // Forget discards the returned task, so the handler does not wait for the send to
            // finish.
            IsSaveAll.PropertyValueChanged += (s, e) => IsSaveAll.ScpiCommand.Send(true, true, false).Forget();
        }
    }
}
