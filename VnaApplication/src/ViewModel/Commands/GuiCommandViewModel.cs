/*
 * After the base setup, swaps the SCPI command for one that only posts its text on the messenger,
 * built from the same command string, and clears the send value.
 */
using System.Xml.Linq;
using VnaApplication.Model;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel.Commands
{
    public class GuiCommandViewModel : ScpiCommandViewModel
    {

        public override void SetInitParameters(XElement elelemnt, string typeKey, string param1, string param2, string undoTemplate, string commandName)
        {
            base.SetInitParameters(elelemnt, typeKey, param1, param2, undoTemplate, commandName);
            ScpiCommand = new GuiScpiCommand(MessengerInstance, ScpiCmd);


            SendValue = "";
        }
    }
}
