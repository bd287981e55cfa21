/*
 * View model for a soft-key command bound to one State property, addressed by a PropertyKey: a
 * path plus optional channel, trace and marker indexes. SetInitParameters reads the XML attributes
 * and builds the ScpiCommand, then assigns Key. Assigning Key reads the value from State and, the
 * first time, registers messenger handlers. These handlers rebuild Key when the active channel,
 * trace or marker changes, and update CurrentValue when the property is published. A change of
 * CurrentValue refreshes DisplayedValue and IsEnabled. A click opens the children or the data
 * entry bar, and OnSendScpiCommand sends the filled command through UndoRedoManager.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Xml.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using VnaApplication.Model;
using VnaApplication.Model.UndoRedo;
using VnaApplication.Properties;
using VnaApplication.ViewModel.Commands.EnableExpressionHandler;
using VnaApplication.ViewModel.DataEntryBar;
using VnaApplication.ViewModel.Messages;
using log4net;

namespace VnaApplication.ViewModel.Commands
{
    public class PropertyCommandViewModel : CommandBase
    {
        /// <summary>
        /// Parameter tokens which, when found in Param1Splited, mark the command as a file
        /// operation.
        /// </summary>
        public const string FILE_LOAD = "FileLoad";
        public const string FILE_SAVE = "FileSave";
        public const string FILE_SAVE_WITH_SAVE_ALL = "FileSaveWithSaveAll";
        public const string DIR_LOAD = "DirLoad";
        public const string DIR_SAVE = "DirSave";

        private State _State = ViewModelLocator.Instance.State;
        static readonly ILog log = LogManager.GetLogger("PropertyCommandViewModel");

        /// <summary>
        /// Set through TryGetItem. When true, messages are subscribed under the parent path, and
        /// updates re-read the value from State instead of taking the message value.
        /// </summary>
        public bool _isField;
        protected object _CurrentValue;
        string _displayedValue;
        PropertyKey _key;

        bool _CanSetToZero;
        bool _IsVisibleOnSoftKeys;
        bool _IsFileOperation;

        MultiWindowManager _MultiWindowManager = MultiWindowManager.Instance;
        bool _isRegisterd = false;

        public virtual bool IsPropertyChannelDepended
            =>(PropertyPath?.Contains(".Channel.") ?? false) || (_EnableExpressionHandelr?.IsPropertyChannelDepended ?? false);

        /// <summary>
        /// Unlike channel dependence, a non-null PropertyPath decides this alone; the enable
        /// expression handler is consulted only when PropertyPath is null. The marker check below
        /// works the same way.
        /// </summary>
        public virtual bool IsPropertyTraceDepended
            => PropertyPath?.Contains(".Trace.") ?? (_EnableExpressionHandelr?.IsPropertyTraceDepended ?? false);

        public virtual bool IsPropertyMarkerDepended
            => PropertyPath?.Contains(".marker.") ?? (_EnableExpressionHandelr?.IsPropertyMarkerDepended ?? false);

        /// <summary>
        /// A "[" in the path marks a generic vector property, which can also be read from
        /// GenericVectorsState.
        /// </summary>
        public virtual bool IsPropertyGeneric => PropertyPath?.Contains("[") ?? false;
        public bool UseGraphWindowMinMax { get; protected set; }
        public bool NoChildren { get { return Children.Count == 0; } }
        public string RegistrationPath { get; private set; }
        public object Step { get; private set; }

        public virtual object CurrentValue
        {
            get { return _CurrentValue; }
            set
            {
                // Values that are equal by CompareTo are ignored. Null and non-IComparable values
                // always go on to raise the notifications and refresh the display and enabled
                // state.
                IComparable comparable = value as IComparable;
                if (comparable != null && comparable.CompareTo(_CurrentValue) == 0) return;
                _CurrentValue = value;
                RaisePropertyChanged(nameof(CurrentValue));
                UpdateDisplayValue();
                OnUpdateIsEnabled();
            }
        }

        public object SendValue { get; set; }

        public virtual string DisplayedValue
        {
            get { return _displayedValue; }
            private set
            {
                _displayedValue = value;
                RaisePropertyChanged(nameof(DisplayedValue));
            }
        }

        public virtual PropertyKey Key
        {
            get { return _key; }
            set
            {
                _key = value;
                // With a blank path and no enable expression, the key is only stored; otherwise
                // the value is re-read, and messages are registered the first time only.
                if (string.IsNullOrWhiteSpace(Key.Path) && EnableExpression == null) return;
                UpdateValue();
                RegisterMessages();
            }
        }

        protected void UpdateValue()
        {
            object item;
            string key_path = Key.Path;
            // For generic paths the channel index, and the trace index if present, are combined
            // into the lookup path; the marker is not used.
            if (IsPropertyGeneric && Key.ChannelId != null)     //// key_path fur state.GenericVectorsState
            {
                int channel_id = Convert.ToInt32(Key.ChannelId);
                if (Key.TraceId != null)
                {
                    int trace_id = Convert.ToInt32(Key.TraceId);
                    key_path = GenericVectorsState.CombinePathWithArgs(Key.Path, new int[] { channel_id, trace_id });
                }
                else
                    key_path = GenericVectorsState.CombinePathWithArgs(Key.Path, new int[] { channel_id });
            }

            // The plain State lookup comes first, and GenericVectorsState is tried only if it
            // fails. OnKeyChanged runs only on success; on failure the value becomes null and the
            // display shows NO_VALUE.
            if (_State.TryGetItem(out item, out _isField, Key.Path, Key.ChannelId, Key.TraceId, Key.MarkerNumber) || (IsPropertyGeneric && ViewModelLocator.Instance.State.GenericVectorsState.TryGetValue(key_path, out item)))
            {
                CurrentValue = item;
                OnKeyChanged();
            }
            else
            {
                CurrentValue = null;
            }

            // Path.GetFileNameWithoutExtension drops the last dot segment, so a field at
            // "state.Channel.Power" registers under "state.Channel".
            if (_isField)
            {
                RegistrationPath = Path.GetFileNameWithoutExtension(Key.Path);
            }
            else
            {
                RegistrationPath = Key.Path;
            }
        }

        public bool CanSetToZero
        {
            get { return _CanSetToZero; }
            private set
            {
                _CanSetToZero = value;
                RaisePropertyChanged(nameof(CanSetToZero));
            }
        }

        public bool IsVisibleOnSoftKeys
        {
            get { return _IsVisibleOnSoftKeys; }
            private set
            {
                _IsVisibleOnSoftKeys = value;
                RaisePropertyChanged(nameof(IsVisibleOnSoftKeys));
                // Hiding from soft keys also hides the command, and setting this back to true does
                // not make it visible again.
                if (!IsVisibleOnSoftKeys)
                    IsVisible = false;
            }
        }

        public bool IsFileOperation
        {
            get { return _IsFileOperation; }
            set
            {
                _IsFileOperation = value;
                RaisePropertyChanged(nameof(IsFileOperation));
            }
        }

        public string DisplayFormat { get; protected set; }
        public ScpiCommand ScpiCommand { get; protected set; }
        public ICommand PopupDataEntryCommand { get; protected set; }
        public ICommand GoToChildCommand { get; private set; }

        /// <summary>
        /// true if set command requires parameter,false otherwise
        /// </summary>
        public bool AddScpiParam { get; private set; }

        /// <summary>
        /// use dispatcher to access lna
        /// </summary>
        public bool UseDispatcher { get; private set; }

        public void SendScpiCommand() => OnSendScpiCommand(); 

        public PropertyCommandViewModel()
        {
            // Entering the children is possible only when there are children; the data entry popup
            // needs the command to be both enabled and visible.
            GoToChildCommand = new RelayCommand(() => ViewModelLocator.Instance.SoftKeys.Populate(this), () => !NoChildren);
            PopupDataEntryCommand = new RelayCommand(() => OnPopupDataEntryCommand(), () => IsEnabled && IsVisible);
        }

        /// <summary>
        /// Children take precedence over the data entry popup.
        /// </summary>
        protected override void OnClickCommand()
        {
            if (GoToChildCommand.CanExecute(null))
                GoToChildCommand.Execute(null);
            else if (PopupDataEntryCommand.CanExecute(null))
                PopupDataEntryCommand.Execute(null);
        }

        protected override bool OnCanExecuteClickCommand() => GoToChildCommand.CanExecute(null) || PopupDataEntryCommand.CanExecute(null);

        protected virtual void OnPopupDataEntryCommand()
        {
            ViewModelLocator.Instance.DataEntryBar.Hide();
            ViewModelLocator.Instance.DataEntryBar.PropertyCmd = this;
        }

        public override void SetInitParameters(XElement xelement, string typeKey, string propertyPath, string scpiCmd, string undoCmd, string commandName)
        {
            base.SetInitParameters(xelement, typeKey, propertyPath, scpiCmd, undoCmd, commandName);

            // Each missing attribute falls back to the default given after ??. Text that is not a
            // valid boolean makes the cast throw a FormatException.
            UseGraphWindowMinMax = (bool?)xelement?.Attribute("UseGraphWindowMinMax") ?? false;

            IsFileOperation = Param1Splited?.Any(e => e == FILE_LOAD || e == FILE_SAVE || e == FILE_SAVE_WITH_SAVE_ALL || e == DIR_SAVE || e == DIR_LOAD) ?? false;

            DisplayFormat = (string)xelement?.Attribute("DisplayFormat");
            IsVisibleOnSoftKeys = (bool?)xelement?.Attribute("VisibleOnSoftKeys") ?? true;
            CanSetToZero = (bool?)xelement?.Attribute("CanSetToZero") ?? true;
            AddScpiParam = (bool?)xelement?.Attribute("AddScpiParam") ?? true;
            UseDispatcher = (bool?)xelement?.Attribute("UseDispatcher") ?? true;

            // Commands starting with ":GUI" are handled by GuiScpiCommand through the messenger;
            // all others, including empty ones, become a plain ScpiCommand.
            if (!string.IsNullOrEmpty(ScpiCmd) && ScpiCmd.StartsWith(":GUI"))
                ScpiCommand = new GuiScpiCommand(MessengerInstance, ScpiCmd);
            else
                ScpiCommand = new ScpiCommand(ScpiCmd);

            // Step is kept as the attribute's text. When the culture's currency decimal separator
            // is not ".", dots become that separator, so "0.1" turns into "0,1" in a comma
            // culture.
            Step = xelement?.Attribute("Step");
            if(Step != null)
            {
                Step = ((XAttribute)Step).Value;
                Step = CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator != "." ? ((string)Step).Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator) : Step;
            }

            var s = ViewModelLocator.Instance.State;
            // Key is assigned last because its setter reads the value. Through UpdateDisplayValue
            // that read may use ScpiCommand and DisplayFormat, so both must be set first. Only the
            // dependent dimensions get an active index; the others stay null.
            Key = new PropertyKey(
                PropertyPath,
                IsPropertyChannelDepended ? (int?)_MultiWindowManager.ActiveChannel : null,
                IsPropertyTraceDepended ? (int?)_MultiWindowManager.ActiveTrace : null, 
                IsPropertyMarkerDepended ? (int?)s.ActiveMarker : null);
        }

        /// <summary>
        /// The enabled state is refreshed and the command filled before sending. The result of
        /// SendScpiCmd is passed to Forget, so this method does not wait for it.
        /// </summary>
        protected virtual void OnSendScpiCommand()
        {
            log.Debug($"SoftKey:{GetFullName()}");
            OnUpdateIsEnabled();
            UpdateScpiCommand();
            ScpiCommand.UseDispatcher = UseDispatcher;
            UndoRedoManager.Instance.SendScpiCmd(ScpiCommand, UndoTemplate, PropertyPath).Forget();
        }

        protected virtual void UpdateScpiCommand()
        {
            // The command always uses the globally active indexes, not the ones in Key.
            ScpiCommand.Channel = _MultiWindowManager.ActiveChannel;
            ScpiCommand.Trace = _MultiWindowManager.ActiveTrace;
            ScpiCommand.Marker = _State.ActiveMarker;
            // Rounding to Step is skipped when Step contains a space.
            if (Step != null && !Step.ToString().Contains(" "))
                SendValue = MathHelper.RoundValueByStep(Step, SendValue);
            // When AddScpiParam is false, the command is sent without setting a parameter.
            if (AddScpiParam)
            {
                ScpiCommand.SetParameter(SendValue);
            }
        }

        protected virtual void RegisterMessages()
        {
            // Registration happens once per instance. Commands without a path skip the State
            // subscriptions but still follow culture changes and their enable expression.
            if (_isRegisterd) return;
            _isRegisterd = true;
            if (!string.IsNullOrWhiteSpace(Key.Path))
            {
                if (IsPropertyChannelDepended)
                {
                    // Each handler replaces Key, which re-reads the value for the new channel,
                    // trace or marker. A new channel brings its own active trace and marker.
                    Messenger.Default.Register<ActiveChannelChangeMessage>(this, e =>
                    {
                        Key = new PropertyKey(Key.Path
                                              , e.NewChannel
                                              , IsPropertyTraceDepended ? (int?)_MultiWindowManager.ActiveTrace : Key.TraceId
                                              , IsPropertyMarkerDepended ? (int?)_State.ActiveMarker : Key.MarkerNumber);
                    });
                }

                if (IsPropertyTraceDepended)
                {
                    Messenger.Default.Register<PropertyPathMessage>(this, "state.Channel.ActiveTrace", e =>
                    {
                        // Trace changes on other channels are ignored. Active markers are per trace, so
                        // the new trace brings its own.
                        if (e.Channel == _MultiWindowManager.ActiveChannel)
                            Key = new PropertyKey(Key.Path, Key.ChannelId, Convert.ToInt32(e.Value)
                                                  , IsPropertyMarkerDepended ? (int?)_State.GetActiveMarker(e.Channel.Value, Convert.ToInt32(e.Value)) : Key.MarkerNumber);
                    });
                }

                if (IsPropertyMarkerDepended)
                {
                    Messenger.Default.Register<PropertyPathMessage>(this, "state.Channel.Trace.ActiveMarkerIndex", e =>
                    {
                        if (e.Channel == Key.ChannelId &&
                            e.Trace == Key.TraceId)
                            Key = new PropertyKey(Key.Path, Key.ChannelId, Key.TraceId, Convert.ToInt32(e.Value));
                    });
                }

                // Only notifications whose indexes match Key update the value; a null index in Key
                // matches only a null index in the message.
                Messenger.Default.Register<PropertyPathMessage>(this, RegistrationPath,
                    e =>
                    {
                        if (e.Channel == Key.ChannelId
                            && e.Trace == Key.TraceId
                            && e.Marker == Key.MarkerNumber)
                            UpdateCurrentValue(e.Value);
                    });
            }
            MessengerInstance.Register<ChangeCaltureMessage>(this, msg => UpdateDisplayValue());
            RegisterEnableExpression();
        }

        protected void UpdateCurrentValue(object value)
        {
            // For fields the notification belongs to the parent path, so the field is looked up
            // again. On failure a warning is logged and the old value is kept.
            if(_isField)
            {
                object item;
                if (_State.TryGetItem(out item, out _isField, Key.Path, Key.ChannelId, Key.TraceId, Key.MarkerNumber))
                    CurrentValue = item;
                else
                    log.Warn($"UpdateCurrentValue Failed  (_isField = {_isField}, Key.Path = {Key.Path})");
            }
            else
            {
                CurrentValue = value;
            }
        }

        protected override bool OnUpdateIsEnabled()
        {
            bool res = base.OnUpdateIsEnabled();
            // When the base does not decide and there is no value, the command is enabled only if
            // it has children or is a file operation, and the decision is reported as made.
            if (!res && CurrentValue == null)
            {
                IsEnabled = Children.Count > 0 || IsFileOperation;
                res = true;
            }
            return res;
        }

        protected void UpdateDisplayValue()
        {
            // Without a format, enums and booleans are shown through EnumViewModel and other
            // values through ToString.
            if (string.IsNullOrWhiteSpace(DisplayFormat))
            {
                if (CurrentValue == null)
                    DisplayedValue = Resources.NO_VALUE;
                else if (CurrentValue.GetType().IsEnum || CurrentValue is bool)
                    DisplayedValue = new EnumViewModel(CurrentValue).ToString();
                else
                    DisplayedValue = CurrentValue.ToString();
            }
            else
            {
                // With a format, "Value" becomes the property path inside %...%, so "Value" gives
                // "%state.Channel.Power%", which ScpiCommand then resolves. UpdateScpiCommand
                // first sets the active indexes, and it also rounds SendValue and sets the
                // parameter.
                UpdateScpiCommand();
                DisplayedValue = ScpiCommand.ParsePropertiesString(string.Format("%{0}%", DisplayFormat.Replace("Value", PropertyPath)));
            }
            var cmd = ViewModelLocator.Instance.DataEntryBar;
            if (cmd.IsVisible && cmd.PropertyCmd == this)
            {
                // update limits if open
                cmd.PropertyCmd = this;
            }
            // Runs after every display update as well as after a successful read in UpdateValue.
            OnKeyChanged();
        }

        protected virtual void OnKeyChanged()
        {
        }

    }
}
