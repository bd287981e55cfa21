/*
 * A SCPI command whose Send does not call the base Send: it publishes its ToString text as a
 * GuiCommandMessage for GUI listeners and completes with an empty result.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Threading.Tasks;
using VnaApplication.Model;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.Commands
{
    public class GuiScpiCommand : ScpiCommand
    {
        public IMessenger Messanger { get; set; }
        
        public GuiScpiCommand(IMessenger messaenger, string template)
            : base(template)
        {
            Messanger = messaenger;
        }

        public async override Task<ScpiCommandResult> Send(bool clearStatusBar = true, bool suppressUi = true, bool sendImmediate = false)
        {
            // With no messenger set, nothing is published, but Send still completes normally.
            if (Messanger != null)
                Messanger.Send(new GuiCommandMessage(ToString()));
            // The result is created on a task-pool task and awaited without resuming on the
            // caller's context; it carries no instrument response, and the three send flags have
            // no effect.
            var res = await Task.Factory.StartNew(() => new ScpiCommandResult()).ConfigureAwait(false);
            return res;
        }

    }
}
