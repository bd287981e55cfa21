/*
 * Wires up the application's object graph in one static Unity container and exposes its shared
 * objects as properties. The static constructor runs once before any member is used: it configures
 * log4net, points the common ServiceLocator at the container, and registers one Lazy wrapper per
 * shared view model or service. Because each Lazy is registered as an instance, every later
 * resolve returns the same wrapper, so its Value is built on first access and then reused by all
 * callers. The static constructor also fills a string-keyed factory that command descriptions use
 * to build a fresh command view model on each request.
 */
#region

using System;
using System.IO;
using log4net;
using log4net.Config;
using CommonServiceLocator;
using Unity;
using VnaApplication.Model;
using VnaApplication.Model.Calibration;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.Services.VnaApiWrapper;
using VnaApplication.Services.View.Interfaces;
using VnaApplication.Services.View.Services;
using VnaApplication.ViewModel.Calibration;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.ConnectionManager;
using VnaApplication.ViewModel.DataEntryBar;
using VnaApplication.ViewModel.FileDialogExt;
using VnaApplication.ViewModel.Localization;
using VnaApplication.ViewModel.PopupWindows;
using VnaApplication.ViewModel.SoftKeys;

#endregion

namespace VnaApplication.ViewModel {
public class ViewModelLocator 
{
    
    /// <summary>
    /// Logger named after the class; usable only after the static constructor has loaded the
    /// log4net configuration.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger("ViewModelLocator");
    /// <summary>
    /// Maps command type keys to delegates that resolve the matching view model from the container;
    /// it is filled once in the static constructor.
    /// </summary>
    private static readonly ClassFactory<CommandBase> _CommandBaseFactory = new ClassFactory<CommandBase>();
    private static UnityContainer _unityContainer;
    /// <summary>
    /// Built with the public parameterless constructor on the first Instance read, which also
    /// triggers the static constructor if it has not run yet.
    /// </summary>
    private static Lazy<ViewModelLocator> _instance = new Lazy<ViewModelLocator>();

    public static ViewModelLocator Instance
    {
        get { return _instance.Value;  }
    }

    static ViewModelLocator() {
      

        // Loads the logging setup from the application's own .config file and reloads it when that
        // file changes on disk.
        XmlConfigurator.ConfigureAndWatch(new FileInfo(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile));
        // Fatal is the highest log4net level, so this startup line passes any configured threshold
        // short of logging turned off.
        log.Fatal("Welcome");

        _unityContainer = new UnityContainer();
        // Code that uses ServiceLocator.Current gets a UnityServiceLocator over this same
        // container, so it sees the registrations below.
        ServiceLocator.SetLocatorProvider(() => new UnityServiceLocator(_unityContainer));

        // Value is read right away, so the API wrapper is constructed here, during type
        // initialization, rather than on first use. It must be registered before the next line,
        // which resolves IVnaApi to reach the same object.
        _unityContainer.RegisterInstance<IVnaApi>(_unityContainer.Resolve<Lazy<VnaApiWrapper>>().Value);
        // The same wrapper object is exposed under a second interface by casting it, so callback
        // registration and API calls go to one instance.
        _unityContainer.RegisterInstance<IRegisterCallBacks>(_unityContainer.Resolve<IVnaApi>() as IRegisterCallBacks);
        // Resolving Lazy<State> yields a wrapper whose Value resolves State later; registering
        // that wrapper makes it the single shared State once created. Each line below follows the
        // same pattern.
        _unityContainer.RegisterInstance(_unityContainer.Resolve<Lazy<State>>());
        _unityContainer.RegisterInstance(_unityContainer.Resolve<Lazy<MainViewModel>>());
        _unityContainer.RegisterInstance(_unityContainer.Resolve<Lazy<CommandsContainer>>());
        _unityContainer.RegisterInstance(_unityContainer.Resolve<Lazy<ApiCallbacksHandler>>());
        _unityContainer.RegisterInstance(_unityContainer.Resolve<Lazy<SoftKeysViewModel>>());
        _unityContainer.RegisterInstance(_unityContainer.Resolve<Lazy<ContainerDataEntryBarViewModel>>());
        _unityContainer.RegisterInstance(_unityContainer.Resolve<Lazy<MenuBarViewModel>>());
        _unityContainer.RegisterInstance(_unityContainer.Resolve<Lazy<InstrumentStatusBarViewModel>>());
        _unityContainer.RegisterInstance(_unityContainer.Resolve<Lazy<CalibrationWizardsManagerViewModel>>());
        _unityContainer.RegisterInstance(_unityContainer.Resolve<Lazy<CalibrationState>>());
        _unityContainer.RegisterInstance(_unityContainer.Resolve<Lazy<ShortcutKeyPanelVM>>());
        _unityContainer.RegisterInstance(_unityContainer.Resolve<Lazy<LocalizationManager>>());
        _unityContainer.RegisterInstance(_unityContainer.Resolve<Lazy<GuiCommandsHandler>>());
        _unityContainer.RegisterInstance(_unityContainer.Resolve<Lazy<UsbDiscoveryManager>>());
        _unityContainer.RegisterInstance(_unityContainer.Resolve<Lazy<TcalDiscoveryManager>>());
        _unityContainer.RegisterInstance(_unityContainer.Resolve<Lazy<SaveAllFilesViewModel>>());
        // The window service is built now and registered as one shared instance, unlike the Lazy
        // entries above.
        _unityContainer.RegisterInstance<IWindowService>(_unityContainer.Resolve<WindowService>());
        

       



        // Each delegate resolves a new object per call, since these command types are not
        // registered as instances; for example, the key "Menu" gives a new MenuCommandViewModel
        // with its dependencies injected.
        _CommandBaseFactory.Register("Property",()=> _unityContainer.Resolve<PropertyCommandViewModel>());
        _CommandBaseFactory.Register("PropertyValueWithYAxisUnits", () => _unityContainer.Resolve<PropertyValueWithYAxisUnitsCommandViewModel>());
        _CommandBaseFactory.Register("PropertyTimeLength", () => _unityContainer.Resolve<PropertyTimeLengthValueCommandViewModel>());
        _CommandBaseFactory.Register("StimulusProperty", () => _unityContainer.Resolve<StimulusPropertyCommandViewModel>());
        _CommandBaseFactory.Register("Menu", () => _unityContainer.Resolve<MenuCommandViewModel>());
        _CommandBaseFactory.Register("SetLayout", () => _unityContainer.Resolve<SetLayoutCommandViewModel>());
        _CommandBaseFactory.Register("Command", () => _unityContainer.Resolve<ScpiCommandViewModel>());
        _CommandBaseFactory.Register("MarkerStimulus", () => _unityContainer.Resolve<MarkerStimulusPropertyCommandViewModel>());
        _CommandBaseFactory.Register("CalibrationWizard", () => _unityContainer.Resolve<CalibrationWizardCommandViewModel>());
        _CommandBaseFactory.Register("CalibrationRecord", () => _unityContainer.Resolve<CalibrationRecordViewModel>());
        _CommandBaseFactory.Register("DefineStd", () => _unityContainer.Resolve<DefineStandardCommandViewModel>());
        _CommandBaseFactory.Register("PropertyKit", () => _unityContainer.Resolve<PropertyKitCommandViewModel>());
        _CommandBaseFactory.Register("MemoryTraceProperty", () => _unityContainer.Resolve<MemoryTracePropertyCommandViewModel>());
        _CommandBaseFactory.Register("GuiCommand", () => _unityContainer.Resolve<GuiCommandViewModel>());
        _CommandBaseFactory.Register("OpenDialogCommand", () => _unityContainer.Resolve<OpenDialogCommandViewModel>());
        _CommandBaseFactory.Register("LayoutProperty", () => _unityContainer.Resolve<LayoutPropertyViewModel>());
        _CommandBaseFactory.Register("LayoutPropertyItem", () => _unityContainer.Resolve<LayoutPropertyItemViewModel>());
        _CommandBaseFactory.Register("SpecifyStd", () => _unityContainer.Resolve<SpecifyStdCommandViewModel>());
        _CommandBaseFactory.Register("NavigateDirection", () => _unityContainer.Resolve<NavigateDirectionCommand>());
        _CommandBaseFactory.Register("BackCommand", () => _unityContainer.Resolve<BackCommandViewModel>());
        _CommandBaseFactory.Register("DynamicComboBoxPropertyKit", () => _unityContainer.Resolve<DynamicComboBoxPropertyKitCommandViewModel>());
        _CommandBaseFactory.Register("ComboBoxProperty", () => _unityContainer.Resolve<ComboBoxPropertyCommandViewModel>());
        _CommandBaseFactory.Register("ConvertedProperty",()=> _unityContainer.Resolve<ConvertedPropertyCommandViewModel>());
        _CommandBaseFactory.Register("IteratorCommand", () => _unityContainer.Resolve<IteratorCommandViewModel>());
        _CommandBaseFactory.Register("PowerSweepProperty", () => _unityContainer.Resolve<PowerSweepPropertyCommand>());

    }

    /// <summary>
    /// Passes the key to the factory filled in the static constructor.
    /// </summary>
    public static CommandBase GenerateCommandByKey(string key)
    {
        return _CommandBaseFactory.GenerateClass(key);
    }

    public IVnaApi VnaAPi
    {
        // Returns the wrapper that was registered as an instance, so every read gives the same
        // object.
        get { return _unityContainer.Resolve<IVnaApi>(); }
    }
    public IRegisterCallBacks RegisterCallBacks
    {
        get { return _unityContainer.Resolve<IRegisterCallBacks>(); }
    }

    public ApiCallbacksHandler ApiCallbacksHandler
    {
        // Reading this property creates the callbacks handler on first use if nothing has created
        // it yet.
        get { return _unityContainer.Resolve<Lazy<ApiCallbacksHandler>>().Value; }
    }

    public UsbDiscoveryManager UsbDiscoveryManager
    {
        get { return _unityContainer.Resolve<Lazy<UsbDiscoveryManager>>().Value; }
    }

    public TcalDiscoveryManager TcalDiscoveryManager
    {
        get { return _unityContainer.Resolve<Lazy<TcalDiscoveryManager>>().Value; }
    }

    /// <summary>
    /// Reports whether the shared handler already exists without creating it, because
    /// IsValueCreated does not force Value. It gives false when the container field is null.
    /// </summary>
    public bool IsApiCallBackHandelrInitilized
    {
        get { return _unityContainer?.Resolve<Lazy<ApiCallbacksHandler>>()
            ?.IsValueCreated ?? false; }
        
    }

    public State State
    {
        get
        {
            return _unityContainer.Resolve<Lazy<State>>().Value;
        }
    }

    public CalibrationState CalibrationState
    {
        get
        {
            return _unityContainer.Resolve<Lazy<CalibrationState>>().Value;
        }
    }


    public MainViewModel Main
    {
        get { return _unityContainer.Resolve<Lazy<MainViewModel>>().Value; }
    }

    public SoftKeysViewModel SoftKeys
    {
        get { return _unityContainer.Resolve<Lazy<SoftKeysViewModel>>().Value; }
    }

    public CommandsContainer CommandsContainer
    {
        get { return _unityContainer.Resolve<Lazy<CommandsContainer>>().Value; }
    }

    public ContainerDataEntryBarViewModel DataEntryBar
    {
        get { return _unityContainer.Resolve<Lazy<ContainerDataEntryBarViewModel>>().Value; }
    }

    public MenuBarViewModel MenuBar
    {
        get { return _unityContainer.Resolve<Lazy<MenuBarViewModel>>().Value; }
    }

    public AboutWindowViewModel About
    {
        // Lazy<AboutWindowViewModel> is not among the instances registered in the static
        // constructor, unlike the wrappers behind the properties above.
        get { return _unityContainer.Resolve<Lazy<AboutWindowViewModel>>().Value;}
    }

    public OptionsWindowViewModel Options
    {
        get { return _unityContainer.Resolve<Lazy<OptionsWindowViewModel>>().Value; }
    }

    public PowerCalibrationWindowViewModel PowerMeter
    {
        get { return _unityContainer.Resolve<Lazy<PowerCalibrationWindowViewModel>>().Value; }
    }

    public InstrumentStatusBarViewModel InstrumentStatusBar
    {
        get 
        {
            return _unityContainer.Resolve<Lazy<InstrumentStatusBarViewModel>>().Value;
        }
    }

    public CalibrationWizardsManagerViewModel CalibrationWizardsManager
    {
        get { return _unityContainer.Resolve<Lazy<CalibrationWizardsManagerViewModel>>().Value; }
    }

    public ShortcutKeyPanelVM ShortcutKeyPanel
    {
        get
        {
            return _unityContainer.Resolve<Lazy<ShortcutKeyPanelVM>>().Value;
        }
    }

    public LocalizationManager LocalizationManager
    {
        get
        {
            return _unityContainer.Resolve<Lazy<LocalizationManager>>().Value;
        }
    }

    public GuiCommandsHandler GuiCommandsHandler
    {
        get
        {
            return _unityContainer.Resolve<Lazy<GuiCommandsHandler>>().Value;
        }
    }

    public SaveAllFilesViewModel SaveAllFiles
    {
        get { return _unityContainer.Resolve<Lazy<SaveAllFilesViewModel>>().Value; }
    }

    /// <summary>
    /// An ordinary stored property outside the container; it stays null until something assigns it.
    /// </summary>
    public SegmentedSweepWindowViewModel SegmentedSweepWindow { get; set; }

    /// <summary>
    /// Gives direct container access for types that have no property here, using whatever
    /// registrations the container holds.
    /// </summary>
    public T Resolve<T>()
    {
        return _unityContainer.Resolve<T>();
    }

    /// <summary>
    /// Going through Instance and the ApiCallbacksHandler property creates the handler if it does
    /// not exist yet, and only then calls its Cleanup.
    /// </summary>
    public static void Cleanup()
    {
        Instance.ApiCallbacksHandler.Cleanup();
    }
}
}
