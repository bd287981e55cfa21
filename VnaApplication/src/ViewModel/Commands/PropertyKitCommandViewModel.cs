/*
 * A kit command whose label shows the raw value stored under the kit's property path in the
 * generic vectors state, not the path's .Label entry used by the base class. It keeps the SCPI
 * command's kit index in step with the selected kit, which is one-based while the command's index
 * is zero-based, and reads the value again whenever the kit changes.
 */
using System;
using System.Xml.Linq;
using VnaApplication.Model;

namespace VnaApplication.ViewModel.Commands
{
    public class PropertyKitCommandViewModel : SelectedKitCommandViewModel
    {
        private string _displayValueToken;
        

        public override void SetInitParameters(XElement elelemt, string typeKey, string param1, string param2, string undoTemplate, string commandName)
        {
            base.SetInitParameters(elelemt, typeKey, param1, param2, undoTemplate, commandName);

            // Example: selected kit 1 gives Kit 0.
            ScpiCommand.Kit = SelectedKitId - 1;
            UpdateCurrentValue();
            UpdateDisplayValue();
        }

        public override void OnSelectedKitChanged()
        {
            UpdateCurrentValue();
            ScpiCommand.Kit = SelectedKitId - 1;
        }

        void UpdateCurrentValue()
        {
            Object val;
            var gteState = ViewModelLocator.Instance.State;
            
            // A missing key leaves the current value and label as they were.
            if (gteState.GenericVectorsState.TryGetValue(PropertyPath, out val))
            {
                CurrentValue = val;
                Label = Convert.ToString(val);
            }
            UpdateDisplayValue();
        }

        /// <summary>
        /// Hides the base method of the same name, so it watches PropertyPath itself rather than
        /// PropertyPath + ".Label". Every call replaces the previous registration.
        /// </summary>
        protected void UpdateDisplayValue()
        {
            if (_displayValueToken != null)
                MessengerInstance.Unregister<Messages.UpdateGenericPropertyMessage>(this, _displayValueToken);
            _displayValueToken = Messages.UpdateGenericPropertyMessage.GenerateToken(PropertyPath);
            MessengerInstance.Register<Messages.UpdateGenericPropertyMessage>(this, _displayValueToken,
            e =>
            {
                Label = Convert.ToString(e.Value);
                // CurrentValue gets the string form, not the raw message value.
                CurrentValue = Label;
            });


            Object displayValue;
            var gteState = ViewModelLocator.Instance.State;
            if (gteState.GenericVectorsState.TryGetValue(PropertyPath, out displayValue))
            {
                Label = displayValue.ToString();
                CurrentValue = Label;
            }
        }

        /// <summary>
        /// Because UpdateDisplayValue hides the base method rather than overriding it, calls made
        /// inside the base class still run the base version; this override makes kit changes run
        /// the version above.
        /// </summary>
        protected override void SelectedKitIdChanged()
        {
            UpdateDisplayValue();
        }
        
    }
}
