// J24 small dialogs: the bias tee dialog, opened as OpenDialogCommandViewModel opens it, shows the instrument's
// state. An edit raises the dialog's buttons' CanExecuteChanged through the WPF dispatcher, so sending is not reached.
using VnaApplication.ViewModel;
using VnaApplication.ViewModel.PopupWindows;
using Xunit;
using static VnaApplication.Tests.ProgramState;

namespace VnaApplication.Tests
{
    [Collection("VnaApi stand-in")]
    public class SmallDialogsTests
    {
        [Fact]
        public void Bias_tee_dialog_shows_the_instruments_bias_tee_state()
        {
            OneWindow();
            Report("state.BiasTeeStatus", true);
            var dialog = ViewModelLocator.Instance.Resolve<BiasTeeWindowViewModel>();
            dialog.Init(null);
            Assert.True(dialog.DialogProperties["BIAS_TEE"].Property);
            Assert.Empty(dialog.GetCommands());
            dialog.UnRegister();
        }
    }
}
