// J10 GUI commands: a :GUI key's GuiScpiCommand sends a GuiCommandMessage that GuiCommandsHandler (built at start by
// MainViewModel) acts on, through ViewModelLocator / MultiWindowManager.
using System;
using System.Reflection;
using GalaSoft.MvvmLight.Messaging;
using VnaApplication.ViewModel;
using VnaApplication.ViewModel.Messages;
using Xunit;
using static VnaApplication.Tests.ProgramState;

namespace VnaApplication.Tests
{
    [Collection("VnaApi stand-in")]
    public class GuiCommandsTests
    {
        // :GUI:SET:ACTIVE:CHANNEL 2 (1-based) makes the window showing channel 2 active, as the window keys do.
        [Fact]
        public void Set_active_channel_activates_the_window_showing_it()
        {
            OneWindow();
            Report("state.NumChannels", 2);
            Report("state.NumberOfGraphWindows", 2u);
            Report("state.GraphWindow[1].ChannelId", 1);
            Report("state.GraphWindow[1].TracesIds", new System.Collections.Generic.List<object> { 0 });
            var handler = new GuiCommandsHandler();
            try
            {
                var item = Assert.Single(Sent(() => Messenger.Default.Send(new GuiCommandMessage(":GUI:SET:ACTIVE:CHANNEL 2"))));
                Assert.Equal(new[] { ":DISP:GRAP2", ":DISP:GRAP1" }, Texts(item));
            }
            finally
            {
                Messenger.Default.Unregister(handler);
            }
        }

        [Fact]
        public void Handler_refuses_a_gui_command_it_does_not_know()
        {
            var handler = new GuiCommandsHandler();
            var e = Record.Exception(() => Messenger.Default.Send(new GuiCommandMessage(":GUI:UNKNOWN 1")));
            Messenger.Default.Unregister(handler);

            // MvvmLight's Messenger calls the handler by reflection.
            var refused = Assert.IsType<NotSupportedException>(Assert.IsType<TargetInvocationException>(e).InnerException);
            Assert.Contains(":GUI:UNKNOWN", refused.Message);
        }
    }
}
