/*
 * Base for commands bound to one standard of the calibration kit selected on the active channel.
 * PropertyPath is rebuilt from a template whose {kit} placeholder gets the zero-based kit index,
 * and the active channel's kit number is followed through messenger subscriptions that move when
 * the active channel changes. The standard index is parsed from the path. The label shows the
 * path's .Label entry from the generic vectors state and is kept current by a subscription that
 * each refresh replaces.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using VnaApplication.Model;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.Commands
{
    public class SelectedKitCommandViewModel : PropertyCommandViewModel
    {
        private const string STDID_REGEX_G = "ID";

        /// <summary>
        /// Captures the digits of a Standards[n] segment; for example "Standards[2]" gives "2".
        /// </summary>
        private static readonly Regex _findParameterRegEx = new Regex(@"Standards\[(?<ID>\d+)\]", RegexOptions.Compiled);

        public event System.EventHandler LabelChanged;

        public virtual void OnLabelChanged()
        {
            if (LabelChanged != null)
            {
                LabelChanged(this, System.EventArgs.Empty);
            }
        }

        public String PropertyPathTemplate { get; set; }

        private int _ActiveChannel;
        public int ActiveChannel
        {
            get { return _ActiveChannel; }
            set
            {
                // Drops the kit number subscription of the old channel before switching, since
                // ActiveChannel still holds the old value here, so only the new channel's kit
                // changes reach this command.
                Messenger.Default.Unregister<Messages.UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.Channel.CalibrationState.KitNumber", ActiveChannel));
                _ActiveChannel = value;
                RaisePropertyChanged("ActiveChannel");
                // Reads the new channel's kit at once, then subscribes below for later changes.
                SelectedKitId = Convert.ToInt32(ViewModelLocator.Instance.State.GetItem("state.Channel.CalibrationState.KitNumber", ActiveChannel));
                OnSelectedKitChanged();
                Messenger.Default.Register<Messages.UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.Channel.CalibrationState.KitNumber", ActiveChannel),
                e =>
                    {
                        SelectedKitId = Convert.ToInt32(e.Value);
                        OnSelectedKitChanged(); 
                    });
            }
        }

        int _SelectedKitId;
        public int SelectedKitId
        {
            get { return _SelectedKitId; }
            set
            {
                _SelectedKitId = value;
                RaisePropertyChanged("SelectedKitId");

                // Example: kit number 3 puts index 2 in place of {kit}. PropertyPathTemplate must
                // be set before this setter runs, or Replace is called on null.
                PropertyPath = PropertyPathTemplate.Replace("{kit}", (SelectedKitId - 1).ToString());
                SelectedKitIdChanged();
            }
        }

        protected virtual void SelectedKitIdChanged()
        { }

        public override void SetInitParameters(XElement element, string typeKey, string param1, string param2, string undoTemplate, string commandName)
        {
            base.SetInitParameters(element, typeKey, param1, param2, undoTemplate, commandName);

            // The template is copied before ActiveChannel is assigned, because that assignment
            // sets SelectedKitId, which rewrites PropertyPath from the template.
            PropertyPathTemplate = PropertyPath;
            ActiveChannel = VnaApplication.Model.MultiWindowManager.Instance.ActiveChannel;

            var matches = _findParameterRegEx.Matches(PropertyPath);
            var indexOfStd = (from Match m in matches select m.Groups[STDID_REGEX_G].Value).FirstOrDefault();

            // Only the first match is used. Standards[n] is zero-based in the path while
            // StandardId is one-based, so Standards[0] gives 1; with no match StandardId stays
            // null.
            if (indexOfStd != null)
                StandardId = Convert.ToInt32(indexOfStd) + 1;
            
            UpdateDisplayValue();

            
            // Each active channel change runs the ActiveChannel setter again, which moves the kit
            // number subscription to the new channel.
            Messenger.Default.Register<Messages.ActiveChannelChangeMessage>(this,
                e => 
                { 
                    ActiveChannel =Convert.ToInt32(e.NewChannel);
                });
        }

        int? _StandardId;
        public int? StandardId
        {
            get { return _StandardId; }
            set
            {
                _StandardId = value;
                RaisePropertyChanged("StandardId");
            }
        }

        string _Label = null;
        public string Label
        {
            get { return _Label; }
            set
            {
                // LabelChanged fires only on a real change, so assigning an equal value raises
                // nothing.
                if (_Label != value)
                {
                    _Label = value;
                    RaisePropertyChanged("Label");
                    OnLabelChanged();
                }
            }
        }
       
        public virtual void OnSelectedKitChanged()
        {
            UpdateDisplayValue();
        }

        private string _labelToken;

        protected void UpdateDisplayValue()
        {
            // Each call replaces the label subscription of the previous path with one for the
            // current path.
            if (_labelToken != null)
                MessengerInstance.Unregister<Messages.UpdateGenericPropertyMessage>(this, _labelToken);
            _labelToken = Messages.UpdateGenericPropertyMessage.GenerateToken(PropertyPath + ".Label");
            MessengerInstance.Register<Messages.UpdateGenericPropertyMessage>(this, _labelToken,
            e =>
            {
                Label = Convert.ToString(e.Value);
                CurrentValue = Label;
            });

            Object displayValue;
            var gteState = ViewModelLocator.Instance.State;
            if (gteState.GenericVectorsState.TryGetValue(PropertyPath + ".Label", out displayValue))
            {
                Label = displayValue.ToString();
                CurrentValue = Label;
            }

            
        }

    }
}
