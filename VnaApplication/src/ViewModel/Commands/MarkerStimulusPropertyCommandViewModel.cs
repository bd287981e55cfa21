using System.Xml.Linq;
using VnaApplication.Model;
using VnaApplication.Services.VnaApiInterface;

namespace VnaApplication.ViewModel.Commands
{
    /// <summary>
    /// This class handles the keys for channels, traces and markers as saved in the xml
    /// Maintainig the current active channel, traces and markers in the MultiWindowManager
    /// </summary>
    public class MarkerStimulusPropertyCommandViewModel : PropertyCommandViewModel
    {
        /// <summary>
        /// Marker number taken from the first space-separated token of param1; every key set later
        /// is forced to this marker.
        /// </summary>
        public int FixedMarkerId { get; private set; }

        /// <summary>
        /// init and update on click
        /// </summary>
        public ScpiCommand InitScpiCommand { get; private set; }

        /// <summary>
        /// param1 must be "&lt;marker&gt; &lt;path&gt;", e.g. "3 some:path" gives marker 3 and path
        /// "some:path". A missing token or a non-number throws, and the element must carry an
        /// InitScpiCommand attribute.
        /// </summary>
        public override void SetInitParameters(XElement element, string typeKey, string param1, string param2, string undoTemplate, string commandname)
        {
            //Setting Marker number to fix via const number
            string[] param1Splited = param1.Split(' ');
            FixedMarkerId = int.Parse(param1Splited[0]);

            //Continue like normal
            base.SetInitParameters(element, typeKey, param1Splited[1], param2, undoTemplate, commandname);

            // The init command is a copy of the property command, so changing its template does
            // not change the main command.
            InitScpiCommand = ScpiCommand.Clone();
            InitScpiCommand.Template = element.Attribute("InitScpiCommand").Value;
        }

        protected override void OnClickCommand()
        {
            if (PopupDataEntryCommand.CanExecute(null))
            {
                int channelId = Key.ChannelId ?? 0;
                int traceId = Key.TraceId ?? 0;
                int markerId = Key.MarkerNumber ?? 0;

                InitScpiCommand.Channel = channelId;
                InitScpiCommand.Trace = traceId;
                // The init command is sent synchronously, so the marker point read next reflects
                // it; its errors are not checked.
                InitScpiCommand.Send().Wait();

                //Get the value according to the command constructed in the base constructor
                State state = ViewModelLocator.Instance.State;
                CurrentValue = state.GetMarkerPoint(channelId, traceId, markerId).StimulusValue;

                var deltaMarkerMode = (ValueModes)state.GetItem("state.Channel.Trace.marker.Mode", Key.ChannelId, Key.TraceId, Key.MarkerNumber);
                // In delta mode (ON) the value shown is relative to the reference marker, e.g. 2
                // GHz minus a 1.5 GHz reference shows 0.5 GHz; marker 9 always shows its absolute
                // value.
                if (deltaMarkerMode == ValueModes.ON && Key.MarkerNumber != 9)
                {
                    Model.VnaStateTypes.MarkerPoint marker1 = state.GetRefernceMarkerPoint(channelId, traceId);
                    Model.VnaStateTypes.ValueWithUnits value = (Model.VnaStateTypes.ValueWithUnits)CurrentValue;
                    value -= marker1.StimulusValue;
                    CurrentValue = value;
                }
                PopupDataEntryCommand.Execute(null);
            }
        }

        /// <summary>
        /// Automatically updates the marker number according to the const number
        /// </summary>
        public override PropertyKey Key
        {
            get
            {
                return base.Key;
            }

            set
            {
                //ChannelId and TraceId will remain the same,
                //MarkerId will be updated according to the const marker.
                PropertyKey key = new PropertyKey(value.Path, value.ChannelId, value.TraceId, FixedMarkerId);
                // Channel and trace come from the incoming key, but the marker is always
                // FixedMarkerId.
                base.Key = key;
            }
        }
    }
}
