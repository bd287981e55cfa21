/*
 * Builds and wires the main window's view-model: at construction it takes the callback handler,
 * soft keys, data-entry bar, menu bar and shortcut panel from a ViewModelLocator, starts the
 * instrument API, and seeds layout, active-window and menu-enable values from the locator's state
 * store. Later updates to those values arrive as messenger messages keyed by the same state names.
 * Commands cycle the panel visibility, forward undo/redo and open the help file. The constructor
 * ends by sending a blocking layout command and then flagging the state store as initialized,
 * while Init, a separate call, starts USB and TCAL instrument discovery.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.ObjectModel;
using System.IO;
using log4net;
using VnaApplication.Model;
using VnaApplication.Properties;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.DataEntryBar;
using VnaApplication.ViewModel.GraphWindow;
using VnaApplication.ViewModel.Localization;
using VnaApplication.ViewModel.Messages;
using VnaApplication.ViewModel.SoftKeys;
using VnaApplication.ViewModel.Common;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.Services.ViewServices;
using GUI.Tools;
using System.Windows.Interop;
using RelayCommand = GalaSoft.MvvmLight.Command.RelayCommand;

namespace VnaApplication.ViewModel
{
    public class MainViewModel : ViewModelBase, ILayoutHolder
    {
        private SoftKeysViewModel _SoftKeys;
        private ApiCallbacksHandler _ApiCallbacksHandler;
        private ContainerDataEntryBarViewModel _DataEntryBar;
        private MenuBarViewModel _MenuBarViewModel;
        private ShortcutKeyPanelVM _ShortcutKeyPanel;
        private TranslatedItem _WindowTitle;
        private bool _IsEnableDisplayMenu;
        private PanelState _CurrentPanelState;
        private PanelState _NextPanelState;
        private static readonly ILog log = LogManager.GetLogger("MainViewModel");
        private ShowHelpHelper _showHelpHelper;

        #region Private Members
        private ObservableCollection<GraphWindowViewModel> _GraphWindows = new ObservableCollection<GraphWindowViewModel>();
        private PerformanceLogger _PerformanceLogger = new PerformanceLogger();

        #endregion

        #region Interface

        /// <summary>
        /// Forwards to the MultiWindowManager singleton; this view-model keeps no trace placement
        /// of its own.
        /// </summary>
        public void MoveTrace(int windowId, int traceId)
        {
            MultiWindowManager.Instance.MoveTrace(windowId, traceId);
        }

        public SoftKeysViewModel SoftKeys
        {
            get { return _SoftKeys; }
            set { _SoftKeys = value; RaisePropertyChanged("SoftKeys"); }
        }

        public ApiCallbacksHandler ApiCallbacksHandler
        {
            get { return _ApiCallbacksHandler; }
            set { _ApiCallbacksHandler = value; RaisePropertyChanged("ApiCallbacksHandler"); }
        }

        public GuiCommandsHandler GuiCommandsHandler { get; set; }

        public ContainerDataEntryBarViewModel DataEntryBar
        {
            get { return _DataEntryBar; }
            set { _DataEntryBar = value; RaisePropertyChanged("DataEntryBar"); }
        }

        public MenuBarViewModel MenuBarViewModel
        {
            get { return _MenuBarViewModel; }
            set { _MenuBarViewModel = value; RaisePropertyChanged("MenuBarViewModel"); }
        }

        public ShortcutKeyPanelVM ShortcutKeyPanel
        {
            get { return _ShortcutKeyPanel; }
            set { _ShortcutKeyPanel = value; RaisePropertyChanged("ShortcutKeyPanel"); }
        }

        public TranslatedItem WindowTitle
        {
            get { return _WindowTitle; }
            set { _WindowTitle = value; RaisePropertyChanged("WindowTitle"); }
        }

        public bool IsEnableDisplayMenu
        {
            get { return _IsEnableDisplayMenu; }
            set { _IsEnableDisplayMenu = value; RaisePropertyChanged("IsEnableDisplayMenu"); }
        }

        /// <summary>
        /// Setting a state also picks the state that PannelChangeCommand applies next, giving the
        /// cycle BasePanelAndShortcuts → BasePanelOnly → AllClosed → BasePanelAndShortcuts; for
        /// example, after setting BasePanelOnly, soft keys show, shortcuts hide, and NextPanelState
        /// becomes AllClosed.
        /// </summary>
        public PanelState CurrentPanelState
        {
            get { return _CurrentPanelState; }
            set
            {
                _CurrentPanelState = value;
                RaisePropertyChanged("CurrentPanelState");
                ViewModelLocator locator = new ViewModelLocator();
                switch (CurrentPanelState)
                {
                    // Dereferences ShortcutKeyPanel and SoftKeys, so both must already be assigned
                    // before any state is set, or this throws NullReferenceException.
                    case PanelState.AllClosed: ShortcutKeyPanel.IsVisible = false; SoftKeys.IsVisible = false; NextPanelState = PanelState.BasePanelAndShortcuts; break;
                    case PanelState.BasePanelOnly: ShortcutKeyPanel.IsVisible = false; SoftKeys.IsVisible = true; NextPanelState = PanelState.AllClosed; break;
                    case PanelState.BasePanelAndShortcuts: ShortcutKeyPanel.IsVisible = true; SoftKeys.IsVisible = true; NextPanelState = PanelState.BasePanelOnly; break;
                }
            }
        }

        /// <summary>
        /// Written by the CurrentPanelState setter; it is raised as a property too so the view can
        /// reflect which state the button switches to.
        /// </summary>
        public PanelState NextPanelState
        {
            get { return _NextPanelState; }
            set { _NextPanelState = value; RaisePropertyChanged("NextPanelState"); }
        }

        public RelayCommand PannelChangeCommand { get; private set; }
        
        public RelayCommand UndoShortCutKeyCommand { get; private set; }

        public RelayCommand RedoShortCutKeyCommand { get; private set; }

        public RelayCommand ShowHelpWindowCommand { get; set; }

        public LimitTestsFailMessageViewModel LimitTestsFailMessageVM { get; private set; }

        /// <summary>
        /// Raises both the property change and PredefineLayoutChanged on every set, including a set
        /// to the value already held.
        /// </summary>
        public DISPLAY_LAYOUT SplitToChannelsDisplayLayout
        {
            set
            {
                _SplitToChannelsDisplayLayout = value;
                RaisePropertyChanged("SplitToChannelsDisplayLayout");
                PredefineLayoutChanged?.Invoke(value);
            }
        }
        private DISPLAY_LAYOUT _SplitToChannelsDisplayLayout;
        
        /// <summary>
        /// Both layout setters raise this with just the new value, so a handler cannot tell which
        /// of the two properties changed.
        /// </summary>
        public event Action<DISPLAY_LAYOUT> PredefineLayoutChanged;

        public DISPLAY_LAYOUT SplitToTacesDisplayLayout
        {
            get { return _SplitToTacesDisplayLayout; }
            set
            {
                _SplitToTacesDisplayLayout = value;
                RaisePropertyChanged("SplitToTacesDisplayLayout");
                PredefineLayoutChanged?.Invoke(value);
            }
        }
        private DISPLAY_LAYOUT _SplitToTacesDisplayLayout;
    
        /// <summary>
        /// Changes the manager's active window only; the ActiveWindow property below is updated
        /// through the "state.ActiveWindow" message handler registered in the constructor.
        /// </summary>
        public void ChangeActiveWindow(int newWindowId)
        {
            MultiWindowManager.Instance.ActiveWindow = newWindowId;
        }

        /// <summary>
        /// Raises PropertyChanged only when the value differs, so repeated messages carrying the
        /// same window id cause no UI update.
        /// </summary>
        public int ActiveWindow
        {
            get { return _ActiveWindow; }
            set
            {
                if (_ActiveWindow != value)
                {
                    _ActiveWindow = value;
                    RaisePropertyChanged("ActiveWindow");
                }
            }
        }
        private int _ActiveWindow;

        /// <summary>
        /// Filled in the constructor with Constants.NUMBER_OF_GRAPH_WINDOWS view-models whose ids
        /// run from 0 to that count minus one.
        /// </summary>
        public ObservableCollection<GraphWindowViewModel> GraphWindows
        {
            get { return _GraphWindows; }
            set { _GraphWindows = value; RaisePropertyChanged("GraphWindows"); }
        }

        public IsBusyViewModel IsBusyVM { get; private set; } = new IsBusyViewModel();

        #region ShortcutKeys properties

        /// <summary>
        /// Fired when the user finishes dragging the layout by hand; it marks the layout on the
        /// instrument as USER_DEFINED and does not wait for the reply.
        /// </summary>
        public RelayCommand LayoutChangeEndedCommand { get; private set; } = new RelayCommand(() => 
        {
            ScpiCommand stateCmd = new ScpiCommand(":DISP:SPL");
            stateCmd.SetParameter(DISPLAY_LAYOUT.USER_DEFINED);
            stateCmd.Send().Forget();
        });

        #endregion

        #region ButtonToolTip properties

        public TranslatedItem UndoButtonToolTip { get; private set; }
            = new TranslatedItem(() => Resources.COMMAND_UNDO_T_P);
        public TranslatedItem RedoButtonToolTip { get; private set; }
            = new TranslatedItem(() => Resources.COMMAND_REDO_T_P);
        public TranslatedItem BackButtonToolTip { get; private set; }
            = new TranslatedItem(() => Resources.COMMAND_BACK_T_P);
        public TranslatedItem PanelStateButtonToolTip { get; private set; }
            = new TranslatedItem(() => Resources.COMMAND_PANEL_STATE_T_P);

        #endregion

        public UndoRedoViewModel UndoRedo { get; private set; } = new UndoRedoViewModel();

        #endregion

        /// <summary>
        /// The steps below depend on their order: the API handler is started first, the menu is
        /// built before the shortcut panel reads it, soft keys and shortcuts exist before the first
        /// panel state is set, and the state store is marked initialized only after the last
        /// command has been sent.
        /// </summary>
        public MainViewModel()
        {
            WindowTitle = new TranslatedItem(() => FormatTitle());
            // Each USB discovery message replaces the title so FormatTitle runs again and picks up
            // the newly connected instrument name.
            MessengerInstance.Register<UsbDiscoveryMessage>(this, msg => WindowTitle = new TranslatedItem(() => FormatTitle()));

            ViewModelLocator locator = new ViewModelLocator();

            // Callbacks are registered before VnaInitilize runs, and the Y-axis label is
            // registered only after it returns; the log lines bracket the initialize call.
            ApiCallbacksHandler = locator.ApiCallbacksHandler;
            ApiCallbacksHandler.RegisterCallbacks();
            log.Info("Before VnaInitilize");
            ApiCallbacksHandler.VnaInitilize();
            log.Info("After VnaInitilize");
            ApiCallbacksHandler.RegisterYaxisLabel();
            

            GuiCommandsHandler = locator.GuiCommandsHandler;

            SoftKeys = locator.SoftKeys;
            SoftKeys.Populate(locator.CommandsContainer.Header);
            DataEntryBar = locator.DataEntryBar;
            MenuBarViewModel = locator.MenuBar;
            MenuBarViewModel.BuildMenu(locator.CommandsContainer.Header);

            ShortcutKeyPanel = locator.ShortcutKeyPanel;
            // Runs after BuildMenu so the menu bar's Header tree is already built when the
            // shortcut commands are created from it.
            ShortcutKeyPanel.BuildShortcutsCommands(MenuBarViewModel);
            // Triggers the setter logic, which shows both panels and sets NextPanelState to
            // BasePanelOnly.
            CurrentPanelState = PanelState.BasePanelAndShortcuts;
            PannelChangeCommand = new RelayCommand(() =>
            {
                CurrentPanelState = NextPanelState;
            });
            UndoShortCutKeyCommand = new RelayCommand(() =>
            {
                UndoRedo.UndoCommand.Execute(null);
            });
            RedoShortCutKeyCommand = new RelayCommand(() =>
            {
                UndoRedo.RedoCommand.Execute(null);
            });

            string basePfath = AppDomain.CurrentDomain.BaseDirectory;
            // The help file is expected at Resources\help.chm under the application's base
            // directory, for example C:\App\Resources\help.chm when the base is C:\App\.
            string helpPath = Path.Combine(basePfath, "Resources", "help.chm");
            _showHelpHelper = new ShowHelpHelper(helpPath);
            ShowHelpWindowCommand = new RelayCommand(() =>
            {
                _showHelpHelper.ShowHelp();
            });
            // The state item must hold a boxed bool; any other stored type makes this unboxing
            // cast throw.
            IsEnableDisplayMenu = (bool)locator.State.GetItem("state.EnableDisplayMenu");
            // The token built from the state key limits this handler to updates of
            // "state.EnableDisplayMenu"; messages sent with other keys do not reach it.
            MessengerInstance.Register(this, UpdatePropertyMessage.GenerateToken("state.EnableDisplayMenu"), (UpdatePropertyMessage e) =>
            {
                IsEnableDisplayMenu = (bool)e.Value;
            });   

            for (int i = 0; i < Constants.NUMBER_OF_GRAPH_WINDOWS; i++)
                GraphWindows.Add(new GraphWindowViewModel(i));

            // Each layout starts from the stored state value and then follows messages for the
            // same key; both sets fire PredefineLayoutChanged.
            SplitToChannelsDisplayLayout = (DISPLAY_LAYOUT)locator.State.GetItem("state.SplitToChannelsDisplayLayout");
            MessengerInstance.Register(this, UpdatePropertyMessage.GenerateToken("state.SplitToChannelsDisplayLayout"), (UpdatePropertyMessage e) =>
            {
                SplitToChannelsDisplayLayout = (DISPLAY_LAYOUT)e.Value; // change to the setting that came from core
            });

            SplitToTacesDisplayLayout = (DISPLAY_LAYOUT)locator.State.GetItem("state.SplitToTacesDisplayLayout");
            MessengerInstance.Register(this, UpdatePropertyMessage.GenerateToken("state.SplitToTacesDisplayLayout"), (UpdatePropertyMessage e) =>
            {
                SplitToTacesDisplayLayout = (DISPLAY_LAYOUT)e.Value; // change to the setting that came from core
            });

            ActiveWindow = MultiWindowManager.Instance.ActiveWindow;
            MessengerInstance.Register(this, UpdatePropertyMessage.GenerateToken("state.ActiveWindow"), (UpdatePropertyMessage e) =>
            {
                // Convert.ToInt32 accepts any boxed numeric type, such as long or short, where a
                // direct (int) unboxing cast would throw.
                ActiveWindow = Convert.ToInt32(e.Value); // change to the setting that came from core
            });

            LimitTestsFailMessageVM = new LimitTestsFailMessageViewModel();
            LimitTestsFailMessageVM.Init();

            // Sends the same command as LayoutChangeEndedCommand but with D1, and Wait blocks the
            // constructor until the send task finishes.
            ScpiCommand stateCmd = new ScpiCommand(":DISP:SPL");
            stateCmd.SetParameter(DISPLAY_LAYOUT.D1);
            stateCmd.Send().Wait();
            // Set only after every registration and the blocking send above have completed.
            locator.State.IsInitilized = true;
        }

        /// <summary>
        /// Joins application name, version and instrument name with single spaces; with no
        /// connected instrument (null or empty name) the OFFLINE resource is used, giving e.g.
        /// "AppName 1.2 Offline".
        /// </summary>
        private string FormatTitle()
        {
            string ConnectedInstrumentName = ViewModelLocator.Instance.UsbDiscoveryManager.GetConnectedInstrumentName();
            if (string.IsNullOrEmpty(ConnectedInstrumentName)) ConnectedInstrumentName = Resources.OFFLINE;
            return string.Format("{0} {1} {2}", Resources.APPPLICATION_NAME, App.GetApplicationVersion(), ConnectedInstrumentName);
        }

        /// <summary>
        /// For each discovery manager, its callback is registered before its discovery is started.
        /// </summary>
        public void Init()
        {
            ViewModelLocator locator = new ViewModelLocator();
            locator.UsbDiscoveryManager.RegisterCallback();
            locator.UsbDiscoveryManager.DiscoverInstruments();
            locator.TcalDiscoveryManager.RegisterCallback();
            locator.TcalDiscoveryManager.DiscoverInstruments();
        }
    }
}
