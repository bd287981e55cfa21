// J10 GUI commands: a :GUI key's GuiScpiCommand sends a GuiCommandMessage that GuiCommandsHandler (built at start by
// MainViewModel) acts on. The commands it knows act through ViewModelLocator / MultiWindowManager, which need WPF.
using System;
using System.Reflection;
using GalaSoft.MvvmLight.Messaging;
using VnaApplication.ViewModel;
using VnaApplication.ViewModel.Messages;
using Xunit;

namespace VnaApplication.Tests
{
    public class GuiCommandsTests
    {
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
