// J24 small dialogs: the bias tee and About dialogs, opened as OpenDialogCommandViewModel opens them, show the
// instrument's state. An edit raises the dialog's buttons' CanExecuteChanged through the WPF dispatcher, so sending is
// not reached.
using System.Collections.Generic;
using VnaApplication.Services.VnaApiInterface;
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

        // About, opened as OpenDialogCommandViewModel opens it, lists the options the instrument reports.
        [Fact]
        public void About_lists_the_options_the_instrument_reports()
        {
            Report("state.Options", new List<object>
            {
                new LicenseInfoItemStruct { Feature = "TimeDomain", ID = "1" },
                new LicenseInfoItemStruct { Feature = "MultiPort", ID = "2" },
            });
            var about = ViewModelLocator.Instance.Resolve<AboutWindowViewModel>();
            about.Init(null);
            Assert.Equal("\nTimeDomain\nMultiPort", about.InstrumentOptionsText);
            Report("state.Options", new List<object>());
        }
    }
}
