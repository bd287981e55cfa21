/*
 * Backs a dialog that chooses which of a channel's traces appear in the active graph window. Init
 * picks the active window's view model, and assigning it does several things: it subscribes to
 * channel, window and trace-count state, builds one row per possible trace, fills the rows from
 * MultiWindowManager and only then creates the commands. A row is marked allocated when its index
 * is below the channel's trace count, and checked when the window already shows that trace. Ok and
 * Apply write the checked indexes back for ActiveWindow, and the channel combo reads and writes
 * MultiWindowManager's active channel.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using Unity;
using Telerik.Windows.Data;
using VnaApplication.Model;
using VnaApplication.Services.View.Interfaces;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.Intrfaces;
using VnaApplication.ViewModel.Localization;
using VnaApplication.ViewModel.Messages;
using static VnaApplication.Properties.Resources;

namespace VnaApplication.ViewModel.GraphWindow.AllocateTraces
{
    public class AllocateTracesWindowViewModel : VnaViewModelBase, IPopupDialogVM
    {
        public RelayCommand OkCommand { get; private set; }
        public RelayCommand ApplyCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }

        private IWindowService _WindowService;

        /// <summary>
        /// Injected by Unity; each assignment adds another Closed handler that unregisters the
        /// state subscriptions when the dialog window closes.
        /// </summary>
        [Dependency]
        public IWindowService WindowService
        {
            get { return _WindowService; }
            set
            {
                _WindowService = value;
                RaisePropertyChanged(nameof(WindowService));
                _WindowService.Closed += (o, e) => UnRegister();
            }
        }



        private uint _ActiveWindow;
        public uint ActiveWindow
        {
            get { return _ActiveWindow; }
            set
            {
                _ActiveWindow = value;
                RaisePropertyChanged(nameof(ActiveWindow));
            }
        }

        private int _ActiveChannel;
        public int ActiveChannel
        {
            get { return _ActiveChannel; }
            set
            {
                _ActiveChannel = value;
                RaisePropertyChanged(nameof(ActiveChannel));
            }
        }

        private uint _NumberOfTraces;
        public uint NumberOfTraces
        {
            get { return _NumberOfTraces; }
            set
            {
                _NumberOfTraces = value;
                RaisePropertyChanged(nameof(NumberOfTraces));
                // A new trace count changes which rows count as allocated, so the rows are
                // re-evaluated.
                LoadChannelTraces();
            }
        }
        private RadObservableCollection<AllocateTraceItemViewModel> _Traces;
        public RadObservableCollection<AllocateTraceItemViewModel> Traces
        {
            get { return _Traces; }
            set
            {
                _Traces = value;
                RaisePropertyChanged(nameof(Traces));
            }
        }

        private GraphWindowViewModel _GraphWindow;
        public GraphWindowViewModel GraphWindow
        {
            get { return _GraphWindow; }
            set
            {
                _GraphWindow = value;
                // Assigning null leaves any earlier subscriptions and rows as they were.
                if (_GraphWindow != null)
                {
                    LoadWindowProperties();
                }
            }
        }

        /// <summary>
        /// Ok sends and then closes, Apply sends and keeps the dialog open, and Cancel closes
        /// without sending, so checkbox changes that were never applied are dropped.
        /// </summary>
        private void SetCommands()
        {
            OkCommand = new RelayCommand(() =>
            {
                SendScpiCommand();
                WindowService.CloseCurrentWindow();
            });
            ApplyCommand = new RelayCommand(() => SendScpiCommand());
            CancelCommand = new RelayCommand(() => WindowService.CloseCurrentWindow());
        }

        /// <summary>
        /// Rows are rebuilt from scratch with one entry for each of the Constants.NUMBER_OF_TRACES
        /// indexes, counted from 0, whatever number of traces the channel currently allocates.
        /// </summary>
        private void LoadWindowProperties()
        {
            RegisterPropertyAndStart("state.NumChannels", value =>
                 NumberOfChannels = Convert.ToUInt32(value));
            RegisterPropertyAndStart("GuiState.ActiveChannel", value =>
                ActiveChannel = Convert.ToInt32(value));
            RegisterPropertyAndStart("state.ActiveWindow", value =>
                ActiveWindow = Convert.ToUInt32(value));
            RegisterPropertyAndStart("state.Channel.NumberOfTraces", value =>
                NumberOfTraces = Convert.ToUInt32(value));
            Traces = new RadObservableCollection<AllocateTraceItemViewModel>();
            for (int i = 0; i < Constants.NUMBER_OF_TRACES; i++)
            {
                // Each row keeps a back reference to this dialog, which its TraceInfo property
                // uses to read ActiveChannel.
                Traces.Add(new AllocateTraceItemViewModel(this) { TraceIndex = i });
            }
            LoadChannelTraces();
            // The commands exist only after this point, so they are null until a non-null
            // GraphWindow has been assigned.
            SetCommands();
        }

        private void LoadChannelTraces()
        {
            // Guards against calls made before LoadWindowProperties builds the rows, such as a
            // NumberOfTraces update.
            if (Traces == null)
                return;
            var numberOfTraces = MultiWindowManager.Instance.GetNumberOfTraces();
            var windowsTraces = MultiWindowManager.Instance.GetWindowTraces();
            
            var channelTracesIds = MultiWindowManager.Instance.GetAllTracesIdsOfChannel();
            foreach (var traceVm in Traces)
            {
                // For example, with 3 allocated traces, rows 0, 1 and 2 are allocated and the rest
                // are not.
                traceVm.IsAllocated = traceVm.TraceIndex < numberOfTraces;
                traceVm.IsInCurrentWindow = windowsTraces.Contains(traceVm.TraceIndex);
                if(traceVm.IsAllocated)
                {
                    // Searches the graph windows keyed by the ids from GetAllTracesIdsOfChannel
                    // for trace info with this row's number, and the first match wins; unallocated
                    // rows keep whatever TraceInfoVM they had.
                    foreach (var traceId in channelTracesIds)
                    {
                        var window = ViewModelLocator.Instance.Main.GraphWindows[traceId];
                        var traceInfo = window.TracesInfo.Items.FirstOrDefault(t=>t.TraceNumber== traceVm.TraceIndex);
                        if(traceInfo!=null)
                        {
                            traceVm.TraceInfoVM = traceInfo;
                            break;
                        }
                    }
                }
              
            }
        }
        private uint _NumberOfChannels = 0;
        public uint NumberOfChannels
        {
            get { return _NumberOfChannels; }
            set
            {
                _NumberOfChannels = value;
                RaisePropertyChanged(nameof(NumberOfChannels));
                // The list is rebuilt on every count change; for 3 channels the items get ids 0, 1
                // and 2 and labels from COMMAND_N1 to COMMAND_N3.
                ChannelsItems = new ObservableCollection<ComboItem>();
                for (uint channelIndex = 1; channelIndex <= NumberOfChannels; ++channelIndex)
                {
                    // Copied on each pass because the for variable is shared by all iterations,
                    // while the lambda runs later, when the label is translated.
                    var idx = channelIndex;
                    ChannelsItems.Add(
                        new ComboItem(
                            channelIndex - 1,
                            new TranslatedItem(() => ViewModelLocator.Instance.LocalizationManager.Translate($"COMMAND_N{idx}")))
                        );
                }
                // Selects the item whose id equals MultiWindowManager's active channel; if none
                // matches, the previous selection stays.
                var selectedChannelIndex = ChannelsItems.FindIndex(c => c.Id == Convert.ToUInt32(MultiWindowManager.Instance.ActiveChannel));
                if (selectedChannelIndex != -1)
                {
                    // Written to the field rather than the property, so picking the current
                    // channel does not write it back to MultiWindowManager.
                    _SelectedChannel = ChannelsItems[selectedChannelIndex];
                    RaisePropertyChanged(nameof(SelectedChannel));
                }
            }
        }

        private ComboItem _SelectedChannel;
        public ComboItem SelectedChannel
        {
            get { return _SelectedChannel; }
            set
            {
                _SelectedChannel = value;
                RaisePropertyChanged(nameof(SelectedChannel));
                // A null selection is shown but not pushed to MultiWindowManager.
                if (SelectedChannel != null)
                    MultiWindowManager.Instance.ActiveChannel = Convert.ToInt32(SelectedChannel.Id);
            }
        }

        private ObservableCollection<ComboItem> _ChannelsItems = new ObservableCollection<ComboItem>();
        public ObservableCollection<ComboItem> ChannelsItems
        {
            get { return _ChannelsItems; }
            set
            {
                _ChannelsItems = value;
                RaisePropertyChanged(nameof(ChannelsItems));
            }
        }

        private void SendScpiCommand()
        {
            // Keeps row order, so with rows 0 and 2 checked the window is given [0, 2]; unchecked
            // rows are left out whether or not they are allocated.
            var traces = Traces.Where(trVm => trVm.IsInCurrentWindow).Select(trVM=>trVM.TraceIndex).ToList();
            MultiWindowManager.Instance.SetWindowTraces(ActiveWindow,traces);

        }
        /// <summary>
        /// A fixed text that is not looked up in the resources.
        /// </summary>
        public TranslatedItem TraceIdLabel { get; set; } = new TranslatedItem(null) { Value = "#" };
        public TranslatedItem ActiveLabel { get; set; } = new TranslatedItem(() => COMMAND_ACTIVE);
        public TranslatedItem TraceInfoLabel { get; set; } = new TranslatedItem(() => WINDOW_SETUP_ACTIVE_TRACE_TRACE_INFO);
        public TranslatedItem OkLabel { get; set; } = new TranslatedItem(() => COMMAND_OK);
        public TranslatedItem CancelLabel { get; set; } = new TranslatedItem(() => COMMAND_CANCEL);
        public TranslatedItem ApplyLabel { get; set; } = new TranslatedItem(() => APPLY);


        /// <summary>
        /// Ignores its argument, because assigning GraphWindow triggers all of the loading.
        /// </summary>
        public void Init(CommandBase commandBase)
        {
            GraphWindow = ViewModelLocator.Instance.Main.GraphWindows[MultiWindowManager.Instance.ActiveWindow];
        }
    }

    public class AllocateTraceItemViewModel : ViewModelBase
    {
        public AllocateTracesWindowViewModel Parent { get; private set; }
        public TraceInfoItemViewModel TraceInfoVM { get; set; }

        public AllocateTraceItemViewModel(AllocateTracesWindowViewModel parent)
        {
            Parent = parent;
            // The format is applied when the item is translated and shows the index plus one, so
            // index 0 is listed as trace 1.
            TraceName = new TranslatedItem(() =>
                string.Format(VnaApplication.Properties.Resources.ALLOCATE_TRACES_TRACE_FORMAT, TraceIndex + 1));
        }

        public bool IsStub = false;

        private bool _IsVisible;
        public bool IsInCurrentWindow
        {
            get { return _IsVisible; }
            set
            {
                _IsVisible = value;
                RaisePropertyChanged(nameof(IsInCurrentWindow));
            }
        }
        /// <summary>
        /// A one-based number for display, while TraceIndex stays the index used with
        /// MultiWindowManager.
        /// </summary>
        public int TraceId { get { return TraceIndex + 1; } }
        private int _TraceIndex;
        public int TraceIndex
        {
            get { return _TraceIndex; }
            set
            {
                _TraceIndex = value;
                RaisePropertyChanged(nameof(TraceIndex));
                // The name was translated in the constructor, before the index was set.
                TraceName.UpdateTranslatedValue();
                RaisePropertyChanged(nameof(TraceName));
            }
        }
        public TranslatedItem TraceName { get; private set; }
        private bool _IsAllocated;

        public bool IsAllocated
        {
            get
            {
                return _IsAllocated;
            }
            set
            {
                _IsAllocated = value;
                RaisePropertyChanged(nameof(IsAllocated));
            }
        }

        /// <summary>
        /// The dialog's ActiveChannel is GuiState's, counted from 1; GetTraceInfo takes it from 0.
        /// </summary>
        public string TraceInfo
        {
            get => MultiWindowManager.Instance.GetTraceInfo(Parent.ActiveChannel - 1, TraceIndex);
        }
    }
}
