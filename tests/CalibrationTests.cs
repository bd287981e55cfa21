// J18 S-parameter calibration, J20 receiver calibration: the parts of their paths that run without
// WPF (the wizards, soft keys and VnaDialogViewModelBase edits reach Application.Current).
using VnaApplication.Model.Calibration;
using VnaApplication.ViewModel;
using VnaApplication.ViewModel.Calibration;
using Xunit;
using static VnaApplication.Tests.ProgramState;

namespace VnaApplication.Tests
{
    [Collection("VnaApi stand-in")]
    public class CalibrationTests
    {
        public CalibrationTests() => OneWindow();

        // The status a calibration record (soft key) stores after its step and reads back: per
        // channel, per subclass, reset when the channel's calibration method changes.
        [Fact]
        public void Step_status_is_kept_per_channel_subclass_and_method()
        {
            var state = ViewModelLocator.Instance.CalibrationState;
            state.SelectedSubClass = 1;
            state.SetMethod(2, "SOLT2");
            state.SetValue(2, "Port 1", "OPEN", true);
            Assert.True(state.GetValue(2, "Port 1", "OPEN"));
            Assert.False(state.GetValue(3, "Port 1", "OPEN"));
            Assert.False(state.GetValue(2, "Port 2", "OPEN"));

            state.SelectedSubClass = 2;
            Assert.False(state.GetValue(2, "Port 1", "OPEN"));
            state.SelectedSubClass = 1;
            Assert.False(state.SetMethod(2, "SOLT2"));
            Assert.True(state.GetValue(2, "Port 1", "OPEN"));
            Assert.True(state.SetMethod(2, "TRL2"));
            Assert.False(state.GetValue(2, "Port 1", "OPEN"));
        }

        // The receiver calibration dialog offers the instrument's ports; the source port never
        // equals the receiver port.
        [Fact]
        public void Receiver_calibration_keeps_source_and_receiver_ports_apart()
        {
            Report("state.PortCount", 4u);
            var dialog = ViewModelLocator.Instance.Resolve<ReceiverCalibrationdViewModel>();
            Assert.Equal(new uint[] { 1, 2, 3, 4 }, dialog.PortItems);
            Assert.Equal(new uint[] { 1, 2 }, new[] { dialog.ReceiverPortSelectedItem, dialog.SourcePortSelectedItem });
            dialog.ReceiverPortSelectedItem = 2;
            Assert.Equal(1u, dialog.SourcePortSelectedItem);
            dialog.SourcePortSelectedItem = 2;
            Assert.Equal(1u, dialog.ReceiverPortSelectedItem);
        }
    }
}
