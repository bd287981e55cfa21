/*
 * Backs the bias-tee dialog: it supplies translated captions and registers one dialog property
 * that ties the "state.BiasTeeStatus" state path to the "SYST:BIAStee" SCPI command. When the base
 * dialog asks to send, the commands from GetCommands go out as one list, and closing the window
 * unregisters the view model.
 */
namespace VnaApplication.ViewModel.PopupWindows
{
    using System.Collections.Generic;

    using Common;
    using Localization;

    using VnaApplication.Model;
    using VnaApplication.Properties;

    using Resources = VnaApplication.Properties.Resources;

    public class BiasTeeWindowViewModel : VnaDialogViewModelBase
    {
        /// <summary>
        /// Each label takes a lambda instead of a string, so the resource property is read when the
        /// lambda runs and follows whatever culture Resources is set to at that moment.
        /// </summary>
        public TranslatedItem WindowCaption { get; private set; } =
            new TranslatedItem(() => Properties.Resources.COMMAND_BIAS_TEE);

        public TranslatedItem NoteLabel { get; private set; } =
            new TranslatedItem(() => Resources.BIAS_TEE_WINDOW_NOTE_LABEL);

        public TranslatedItem NoteHeaderLabel { get; private set; } =
          new TranslatedItem(() => Resources.BIAS_TEE_WINDOW_NOTE_HEADER_LABEL);

        public TranslatedItem UseBiasTeeLabel { get; private set; } =
            new TranslatedItem(() => Resources.BIAS_TEE_WINDOW_USE_BIAS_FUNCTION);

        const string BIAS_TEE = "BIAS_TEE";

        /// <summary>
        /// Initializes a new instance of the <see cref = "BiasTeeWindowViewModel" /> class.
        /// </summary>
        public BiasTeeWindowViewModel()
        {
            SetCommands();
            AddDialogProperties();
        }

        protected override void AddDialogProperties()
        {
            AddProperty(BIAS_TEE, new DialogPropertyViewModel("state.BiasTeeStatus", "SYST:BIAStee"), false);
        }
        protected override void SendScpiCommands()
        {
            List<ScpiCommand> scpiCommands = new List<ScpiCommand>(GetCommands());

            // The result of sending is handed to Forget instead of being awaited, so this method
            // does not wait for the commands to go out.
            ScpiCommand.SendListOfCommands(scpiCommands, true, true).Forget();
        }
        internal override void WindowService_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only unregisters; the close is never cancelled because e is left untouched.
            UnRegister();
        }
    }
}
