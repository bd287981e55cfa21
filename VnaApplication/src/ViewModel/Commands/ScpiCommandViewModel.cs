/*
 * Soft key that, when clicked, hides the data entry bar and sends its SCPI command at once with an
 * empty parameter, instead of opening data entry.
 */
using log4net;

namespace VnaApplication.ViewModel.Commands
{
    public class ScpiCommandViewModel : PropertyCommandViewModel
    {
        static readonly ILog log = LogManager.GetLogger("ScpiCommandViewModel");

        public override void SetInitParameters(System.Xml.Linq.XElement xelement, string typeKey, string propertyPath, string scpiCmd, string undoCmd, string commandName)
        {
            base.SetInitParameters(xelement, typeKey, propertyPath, scpiCmd, undoCmd, commandName);
            // An empty SendValue, so the command is sent with an empty parameter.
            SendValue = "";
        }

        /// <summary>
        /// Replaces the base logic: the enable expression decides if there is one. Otherwise a path
        /// equal to NOT_IMPLEMENTED, ignoring case, disables the command and any other path enables
        /// it.
        /// </summary>
        protected override bool OnUpdateIsEnabled()
        {
            if (EnableExpression != null)
                UpdateEnableExpressionValue();
            else
            if (string.Compare(PropertyPath, NOT_IMPLEMENTED, true) == 0)
                IsEnabled = false;
            else
                IsEnabled = true;
            return true;
        }

 
        protected override void OnClickCommand()
        {
            // close keyboard
            ViewModelLocator.Instance.DataEntryBar.Hide();

            OnSendScpiCommand();
        }

        protected override bool OnCanExecuteClickCommand()
        {
            return IsEnabled;
        }
    }
}
