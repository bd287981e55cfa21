/*
 * Splits a command line at spaces into the first word as Command and the remaining words as
 * Parameters.
 */
using System.Linq;

namespace VnaApplication.ViewModel.Messages
{
    public class GuiCommandMessage
    {
        public string Command { get; private set; }
        public string Parameters { get; private set; }

        public GuiCommandMessage(string fullCmd)
        {
            string[] cmd_params = fullCmd.Split(' ');
            Command = cmd_params.FirstOrDefault();
            // Every piece after the first is rejoined with single spaces: "zoom 2 3" gives "2 3",
            // and empty pieces from repeated spaces are kept.
            Parameters = string.Join(" ", cmd_params.Skip(1));
        }
    }
}
