/*
 * Four enable-expression handlers each compute a yes/no result from the shared State. Each raises
 * ValueChanged when a message it subscribed to in Register arrives through the MVVM Light
 * messenger. A consumer sets Parameters, calls Register, calls GetResult whenever ValueChanged
 * fires, and calls UnRegister to drop the subscriptions. The three Depended flags tell whether a
 * result depends on the active channel, trace or marker. MarkerExist and AllTraceNotInTimeDomain
 * read the active channel and trace from MultiWindowManager. NumberOfItems compares an item count
 * with a limit taken from its parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.ViewModel.Messages;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel.Commands.EnableExpressionHandler
{
    /// <summary>
    /// True when the marker named by the first parameter is enabled on the active trace of the
    /// active channel; for Any, true when any marker is enabled.
    /// </summary>
    public class MarkerExist : ViewModelBase, IEnableExpressionHandler
    {
        private State _State = ViewModelLocator.Instance.State;
        bool _IsRegisterd = false;

        public bool IsPropertyChannelDepended
        {
            get { return true;}
        }

        public bool IsPropertyMarkerDepended
        {
            get { return false; }
        }

        public bool IsPropertyTraceDepended
        {
            get { return true;}
        }

        public List<string> Parameters { get; set; }

        public event EventHandler ValueChanged;

        public void Register(string booleanExperssion)
        {
            // The flag keeps a second Register call from adding the same subscriptions again.
            if (!_IsRegisterd)
            {
                // Channel switches, active-trace switches and marker enable changes can each
                // change the result.
                MessengerInstance.Register<PropertyPathMessage>(this, 
                    "GuiState.ActiveChannel",
                    e => OnValueChanged());

                MessengerInstance.Register<PropertyPathMessage>(this,
                    "state.Channel.ActiveTrace",
                    e => OnValueChanged());

                MessengerInstance.Register<PropertyPathMessage>(this,
                    "state.Channel.Trace.marker.Enabled",
                    e => OnValueChanged());
                _IsRegisterd = true;
            }
        }

        public void UnRegister()
        {
            // Removes all of this recipient's registrations and resets the flag, so Register can
            // subscribe again.
            MessengerInstance.Unregister(this);
            _IsRegisterd = false;
        }

        public bool GetResult()
        {
            // Parameters needs at least one entry, because First throws on an empty list. For Any,
            // markers are checked from index 0 upward.
            if (Parameters.First() == "Any")
            {
                for (int i = 0; i < Constants.NUMBER_OF_MARKERS; i++)
                    if (IsMarkerEnabled(i))
                        return true;
            }
            else
            {
                int value;
                // A numeric parameter is used as the marker index, so for example 2 checks marker
                // 2. Any other text gives false.
                bool isIndex = Int32.TryParse(Parameters.First(), out value);
                if (isIndex)
                {
                    return IsMarkerEnabled(value);
                }
            }

            return false;
        }

        private bool IsMarkerEnabled(int markerId)
        {
            // The stored value is unboxed to bool, so it must be a boxed bool.
            return (bool)_State.GetItem("state.Channel.Trace.marker.Enabled",
                        MultiWindowManager.Instance.ActiveChannel,
                        MultiWindowManager.Instance.GetActiveTrace(),
                        markerId);
        }

        /// <summary>
        /// Raises ValueChanged with empty args; nothing happens when there is no subscriber.
        /// </summary>
        public virtual void OnValueChanged()
        {
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// True when no trace of the active channel has time domain enabled; a channel with no traces
    /// gives true.
    /// </summary>
    public class AllTraceNotInTimeDomain : ViewModelBase, IEnableExpressionHandler
    {
        private State _State = ViewModelLocator.Instance.State;
        bool _IsRegisterd = false;

        public List<string> Parameters { get; set; }

        public bool IsPropertyChannelDepended
        {
            get { return true; }
        }

        public bool IsPropertyTraceDepended
        {
            get { return false;}
        }

        public bool IsPropertyMarkerDepended
        {
            get { return false;}
        }

        public event EventHandler ValueChanged;

        public bool GetResult()
        {
            // The trace count is read again on each loop test and unboxed as uint, so the stored
            // value must be a boxed uint. The first trace with time domain on ends the loop with
            // false.
            for(int i = 0;i < (uint)_State.GetItem("state.Channel.NumberOfTraces",
                MultiWindowManager.Instance.ActiveChannel);i++)
            {
                if ((bool)_State.GetItem("state.Channel.Trace.TimeDomainState.TimeDomainStateEnabled",
                    MultiWindowManager.Instance.ActiveChannel, i))
                    return false;
            }
            return true;
        }

        public void OnValueChanged()
        {
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        public void Register(string booleanExperssion)
        {
            if (!_IsRegisterd)
            {
                MessengerInstance.Register<PropertyPathMessage>(this, "GuiState.ActiveChannel",
                    e => OnValueChanged());

                MessengerInstance.Register<PropertyPathMessage>(this,
                    "state.Channel.Trace.TimeDomainState.TimeDomainStateEnabled",
                    e => OnValueChanged());
                _IsRegisterd = true;
            }
        }

        public void UnRegister()
        {
            // Unregisters only when subscribed, then clears the flag.
            if (_IsRegisterd)
                MessengerInstance.Unregister(this);
            _IsRegisterd = false;
        }
    }

    /// <summary>
    /// True when the current number of channels, of traces in the active channel, or of graph
    /// windows has reached the limit set in Parameters.
    /// </summary>
    public class NumberOfItems : ViewModelBase, IEnableExpressionHandler
    {
        private State _State = ViewModelLocator.Instance.State;

        private int _CurrentNumberOfItems = 0;
        private int _MaxNumberOfItems = 0;
        private NavigationObject _NavigationObject;

        public List<string> Parameters { get; set; }

        public bool IsPropertyChannelDepended
        {
            get { return false;}
        }

        public bool IsPropertyTraceDepended
        {
            get { return false; }
        }

        public bool IsPropertyMarkerDepended
        {
            get { return false; }
        }

        public event EventHandler ValueChanged;

        public bool GetResult()
        {
            switch (_NavigationObject)
            {
                case NavigationObject.Channel:
                    _CurrentNumberOfItems = Convert.ToInt32(_State.GetItem("state.NumChannels"));
                    break;
                case NavigationObject.Trace:
                    _CurrentNumberOfItems = Convert.ToInt32(_State.GetItem("state.Channel.NumberOfTraces",
                        MultiWindowManager.Instance.ActiveChannel));
                    break;
                case NavigationObject.Window:
                    _CurrentNumberOfItems = Convert.ToInt32(_State.GetItem("state.NumberOfGraphWindows"));
                    break;
                default:
                    throw new ArgumentException();
            }
            // Example: parameters Trace and 4 with four traces give 4 <= 4, which is true; three
            // traces give false.
            return _MaxNumberOfItems <= _CurrentNumberOfItems;
        }

        public void Register(string booleanExperssion)
        {
            // Parameters[0] must name a NavigationObject member, or Enum.Parse throws;
            // Parameters[1] is the limit. Both are read here, so Parameters must be set before
            // Register, and GetResult relies on the member chosen here.
            _NavigationObject = (NavigationObject)Enum.Parse(typeof(NavigationObject), Parameters[0]);
            _MaxNumberOfItems = Convert.ToInt32(Parameters[1]);

            switch (_NavigationObject)
            {
                case NavigationObject.Channel:
                    MessengerInstance.Register<UpdatePropertyMessage>(this,
                    UpdatePropertyMessage.GenerateToken("state.NumChannels"),
                        e => OnValueChanged());
                    break;
                case NavigationObject.Trace:
                    // The trace count is watched on every channel, and channel switches are
                    // watched too, since the result uses the active channel's count.
                    for (int i = 0; i < Constants.NUMBER_OF_CHANNELS; i++)
                    {
                        MessengerInstance.Register<UpdatePropertyMessage>(this,
                            UpdatePropertyMessage.GenerateToken("state.Channel.NumberOfTraces", i),
                            (e) => OnValueChanged());
                    }

                    MessengerInstance.Register<UpdatePropertyMessage>(this,
                        UpdatePropertyMessage.GenerateToken("GuiState.ActiveChannel"),
                        e => OnValueChanged());
                    break;
                case NavigationObject.Window:
                    MessengerInstance.Register<UpdatePropertyMessage>(this,
                        UpdatePropertyMessage.GenerateToken("state.NumberOfGraphWindows"),
                        (e) => OnValueChanged());
                    break;
                default:
                    // Any other member is rejected here, as it is in GetResult.
                    throw new ArgumentException();
            }
        }

        public void UnRegister()
        {
            // Only UpdatePropertyMessage registrations are removed, and those are the only kind
            // Register makes.
            MessengerInstance.Unregister<UpdatePropertyMessage>(this);
        }

        public void OnValueChanged()
        {
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);   
        }
    }

    /// <summary>
    /// Subscribes to the state.Options path and raises ValueChanged on each message there. Register
    /// and UnRegister are guarded by a flag, the same way as in AllTraceNotInTimeDomain.
    /// </summary>
    public class TimeDomainOptionInstalled : ViewModelBase, IEnableExpressionHandler
    {
        private State _State = ViewModelLocator.Instance.State;
        private bool _IsRegisterd = false;
        public List<string> Parameters { get; set; }

        public bool IsPropertyChannelDepended
        {
            get
            {
                return true;
            }
        }

        public bool IsPropertyTraceDepended
        {
            get { return false; }
        }

        public bool IsPropertyMarkerDepended
        {
            get { return false; }
        }

        public event EventHandler ValueChanged;
       
        public bool GetResult()
        {
            IEnumerable<LicenseInfoItem> options = ((List<Object>)_State.GetItem("state.Options")).Cast<LicenseInfoItem>();
            return true;
        }

        public void OnValueChanged()
        {
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        public void Register(string booleanExperssion)
        {
            if (!_IsRegisterd)
            {
                MessengerInstance.Register<PropertyPathMessage>(this,
                    "state.Options",
                    e => OnValueChanged());
                _IsRegisterd = true;
            }
        }

        public void UnRegister()
        {
            if (_IsRegisterd)
                MessengerInstance.Unregister(this);
            _IsRegisterd = false;
        }
    }
}
