/*
 * Shows the memory-trace mode of one channel and trace by folding two boolean state flags, data
 * display and memory display, into one localized CurrentValue. SetInitParameters reads both flags
 * for the current Key, derives the mode, then subscribes to change messages for each flag. Each
 * message updates one flag and derives the mode again from both. Assigning a new Key moves the
 * subscriptions and flag values to the new channel and trace, then refreshes the enabled state.
 */
using System;
using System.Xml.Linq;
using VnaApplication.Model;
using VnaApplication.ViewModel.Messages;
using VnaApplication.ViewModel.Common;

namespace VnaApplication.ViewModel.Commands
{
    /// <summary>
    /// Soft-key that shows the memory-trace mode built from two trace flags: data display and
    /// memory display.
    /// </summary>
    internal class MemoryTracePropertyCommandViewModel : PropertyCommandViewModel
    {
        /// <summary>
        /// Backing fields for the two flags. In this class they are written only through their
        /// property setters, so bindings always get a change notification.
        /// </summary>
        bool _EnableDataTraceDisplay;
        bool _EnableMemoryTraceDisplay;

        /// <summary>
        /// Both overrides make the property follow the selected channel and trace.
        /// </summary>
        public override bool IsPropertyChannelDepended
        {
            get { return true; }
        }

        public override bool IsPropertyTraceDepended
        {
            get { return true; }
        }

        /// <summary>
        /// The setter notifies even when the value is unchanged. It does not derive the mode
        /// itself, so every caller follows it with UpdateMemeoryDisplay.
        /// </summary>
        public bool EnableDataTraceDisplay
        {
            get { return _EnableDataTraceDisplay; }
            set
            {
                _EnableDataTraceDisplay = value;
                RaisePropertyChanged("EnableDataTraceDisplay");
            }
        }

        public bool EnableMemoryTraceDisplay
        {
            get { return _EnableMemoryTraceDisplay; }
            set
            {
                _EnableMemoryTraceDisplay = value;
                RaisePropertyChanged("EnableMemoryTraceDisplay");
            }
        }


        public override void SetInitParameters(XElement element, string typeKey, string param1, string param2, string undoTemplate, string commandName)
        {
            base.SetInitParameters(element, typeKey, param1, param2, undoTemplate, commandName);
            var viewModelLocator = ViewModelLocator.Instance;
            // These casts throw if the state holds no bool for this channel and trace.
            EnableDataTraceDisplay = (bool)viewModelLocator.State.GetItem("state.Channel.Trace.EnableDataTraceDisplay", Key.ChannelId, Key.TraceId);
            EnableMemoryTraceDisplay = (bool)viewModelLocator.State.GetItem("state.Channel.Trace.EnableMemoryTraceDisplay", Key.ChannelId, Key.TraceId);
            // The mode is derived only once both flags hold the values for this channel and trace,
            // because UpdateMemeoryDisplay reads them together.
            UpdateMemeoryDisplay();
            RegisterMessages();
        }

        void RegisterMessages()
        {
            // Registrations use the current Key; the Key setter drops the old key's tokens first.
            MessengerInstance.Register<Messages.UpdatePropertyMessage>(this, 
                UpdatePropertyMessage.GenerateToken("state.Channel.Trace.EnableDataTraceDisplay", Key.ChannelId, Key.TraceId),
                e => 
                {
                    // Convert.ToBoolean accepts a boxed bool or a "True"/"False" string. Only the
                    // changed flag is updated, so the mode pairs it with the other flag's last
                    // known value.
                    EnableDataTraceDisplay = Convert.ToBoolean(e.Value); 
                    UpdateMemeoryDisplay();
                });

            MessengerInstance.Register<Messages.UpdatePropertyMessage>(this,
                UpdatePropertyMessage.GenerateToken("state.Channel.Trace.EnableMemoryTraceDisplay", Key.ChannelId, Key.TraceId),
                e =>
                {
                    EnableMemoryTraceDisplay = Convert.ToBoolean(e.Value); 
                    UpdateMemeoryDisplay();
                });
        }

        public override PropertyKey Key
        {
            get
            {
                return base.Key;
            }
            set
            {
                // The old key's flag subscriptions go; the flags are read again for the new key.
                if (base.Key != null)
                {
                    // These tokens are built from Key before base.Key is replaced, so they match
                    // the ones RegisterMessages created for the old channel and trace.
                    MessengerInstance.Unregister<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.Channel.Trace.EnableDataTraceDisplay", Key.ChannelId, Key.TraceId));
                    MessengerInstance.Unregister<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.Channel.Trace.EnableMemoryTraceDisplay", Key.ChannelId, Key.TraceId));
                }
                base.Key = value;
                // Unlike the hard casts in SetInitParameters, Convert.ToBoolean turns a null
                // result into false instead of throwing.
                EnableDataTraceDisplay = Convert.ToBoolean(ViewModelLocator.Instance.State.GetItemOrDefault("state.Channel.Trace.EnableDataTraceDisplay", Key.ChannelId, Key.TraceId));
                EnableMemoryTraceDisplay = Convert.ToBoolean(ViewModelLocator.Instance.State.GetItemOrDefault("state.Channel.Trace.EnableMemoryTraceDisplay", Key.ChannelId, Key.TraceId));
                UpdateMemeoryDisplay();
                RegisterMessages();
                // Enabled state is refreshed last, after the value for the new channel and trace
                // is in place.
                OnUpdateIsEnabled();
            }
        }

        void UpdateMemeoryDisplay()
        {
            // Maps (data, memory) to a mode: (F,F) off, (F,T) memory only, (T,F) data only, (T,T)
            // both.
            var state = Tuple.Create(EnableDataTraceDisplay, EnableMemoryTraceDisplay);
            // Tuple equality compares the items by value, so each branch matches exactly one flag
            // pair. Together the four branches cover every combination, for example data on and
            // memory off gives (true, false), which maps to MEMORY_DATA.
            if (state.Equals(Tuple.Create(false, false)))
            {
                CurrentValue = Properties.Resources.MEMORY_OFF;
            } else if (state.Equals(Tuple.Create(false, true)))
            {
                CurrentValue = Properties.Resources.MEMORY_MEMORY;
            }
            else if (state.Equals(Tuple.Create(true, false)))
            {
                CurrentValue = Properties.Resources.MEMORY_DATA;
            }
            else if (state.Equals(Tuple.Create(true, true)))
            {
                CurrentValue = Properties.Resources.MEMORY_DATA_AND_MEMORY;
            }

        }
    }
}
