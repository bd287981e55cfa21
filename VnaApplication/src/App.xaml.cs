using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Reflection;
using VnaApplication.ViewModel;
using VnaApplication.Services.ViewServices;
using VnaApplication.ViewModel.Calibration;
using VnaApplication.ViewModel.ConnectionManager;
using VnaApplication.View.CalibrationWizard;
using VnaApplication.View.ConnectionManager;
using GalaSoft.MvvmLight.Threading;
using System.IO;
using System.Xml.Linq;
using VnaApplication.View;
using VnaApplication.ViewModel.GraphWindow.AllocateTraces;
using VnaApplication.View.GraphWindow.AllocateTraces;
using VnaApplication.View.PopupWindows;
using VnaApplication.ViewModel.PopupWindows;
using Telerik.Windows.Controls;
using VnaApplication.ViewModel.LimitTests;
using VnaApplication.ViewModel.Calibration.Tcal;
using VnaApplication.View.CalibrationWizard.Tcal;

namespace VnaApplication
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {

        /// <summary>
        /// Starts unsignaled and is set only by the splash thread once the splash is shown, so
        /// startup blocks until then.
        /// </summary>
        static ManualResetEvent _SplashCreated = null;
        /// <summary>
        /// static splash drawing thread
        /// </summary>
        static Thread _SplashThread = null;
        /// <summary>
        /// static splash control view model
        /// </summary>
        private static SplashScreenViewModel _AppSplashScreenVM = null;

        /// <summary>
        /// Holds the instance created at startup, before any window-to-view-model registration.
        /// </summary>
        DummyRegistration _DummyRegistration;

        /// <summary>
        /// startup and perform init tasks
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStartup(StartupEventArgs e)
        {
            //because there is no compile-time check, all the view using the viewmodel window2vmregistrator will use
            //the clas if the view model is not exists. this mechanism invokes the classed and thehs, call the constroctors
            //by doing that, the windows registred wiill mae sure to override the mock class if had been called already.
            _DummyRegistration = new DummyRegistration();

            //register window 2 view models
            RegisterWindows2ViewModels();
            

            //initilaize the DispatcherHelper of the mvvmlight
            //this helps to call the functions on the UI Thread pert MVVM architecture
            DispatcherHelper.Initialize();

            // Runs after DispatcherHelper.Initialize so the main UI dispatcher is captured before
            // the splash thread starts its own dispatcher.
            StartSplashScreenAndWaitForSignal();

            // Runs only after the splash has signaled, so the main window loads while the splash
            // is already visible.
            base.OnStartup(e);
        }


        /// <summary>
        /// Each view model type may be registered only once, because a second Add for the same key
        /// throws. Different view models may share a window, as the 2-port SOLT and TRL entries do.
        /// </summary>
        private void RegisterWindows2ViewModels()
        {
            //calibration wizards windows and view models
            Window2VmRegistrator.VM2Wnd.Add(typeof(SingleSectionCalibrationWizardViewModel),typeof(SingleSectionsCalibrationWizardWindow));

            //calibration wizard define std
            Window2VmRegistrator.VM2Wnd.Add(typeof(DefineStandardsViewModel), typeof(DefineStandardsWindow));

            //connection manager
            Window2VmRegistrator.VM2Wnd.Add(typeof(ConnectionManagerWindowViewModel), typeof(ConnectionManagerWindow));

            //sepecify sub-case calibration wizard
            Window2VmRegistrator.VM2Wnd.Add(typeof(SpecifySubClassWizardViewModel), typeof(SpecifySubClassWizardWindow));

            //about dialog
            Window2VmRegistrator.VM2Wnd.Add(typeof(AboutWindowViewModel), typeof(View.AboutWindow));

            // register power calibration Window
            Window2VmRegistrator.VM2Wnd.Add(typeof(PowerCalibrationWindowViewModel), typeof(PowerCalibrationWindow));

             // register port extension Window
            Window2VmRegistrator.VM2Wnd.Add(typeof(PortExtensionWindowViewModel), typeof(PortExtensionWindow));

            // register electrical delay Window
            Window2VmRegistrator.VM2Wnd.Add(typeof(ElectricalDelayWizardViewModel), typeof(ElectricalDelayWizard));

            //receiver calibration
            Window2VmRegistrator.VM2Wnd.Add(typeof(ReceiverCalibrationdViewModel), typeof(View.CalibrationWizard.ReceiverCalibrationdWizard));

            //trace allocation window
            Window2VmRegistrator.VM2Wnd.Add(typeof(AllocateTracesWindowViewModel), typeof(AllocateTracesWindow));

            // register bias tee window
            Window2VmRegistrator.VM2Wnd.Add(typeof(BiasTeeWindowViewModel), typeof(View.PopupWindows.BiasTeeWindow));

            // register sego sweep window
            Window2VmRegistrator.VM2Wnd.Add(typeof(SegmentedSweepWindowViewModel), typeof(SegmentedSweepWindow));

            //SOLT 2Port cal
            Window2VmRegistrator.VM2Wnd.Add(typeof(Solt2PortsViewModel), typeof(SoltTrl2PortsWindow));

            //SOLT 3Port cal
            Window2VmRegistrator.VM2Wnd.Add(typeof(Solt3PortsViewModel), typeof(Solt3PortsWindow));

            //SOLT 4Port cal
            Window2VmRegistrator.VM2Wnd.Add(typeof(Solt4PortsViewModel), typeof(Solt4PortsWindow));

            //TRL 2Port cal
            Window2VmRegistrator.VM2Wnd.Add(typeof(Trl2PortsViewModel), typeof(SoltTrl2PortsWindow));

            //TRL 3Port cal
            Window2VmRegistrator.VM2Wnd.Add(typeof(Trl3PortsViewModel), typeof(Trl3PortsWindow));

            //TRL 4Port cal
            Window2VmRegistrator.VM2Wnd.Add(typeof(Trl4PortsViewModel), typeof(Trl4PortsWindow));

            //limit test 
            Window2VmRegistrator.VM2Wnd.Add(typeof(LimitTestWindowViewModel), typeof(LimitTestWindow));

            //ripple test 
            Window2VmRegistrator.VM2Wnd.Add(typeof(RippleTestWindowViewModel), typeof(RippleTestWindow));

            //TCAL 2Port
            Window2VmRegistrator.VM2Wnd.Add(typeof(Tcal2PortsViewModel), typeof(Tcal2PortsWindow));

            //TCAL configuration
            Window2VmRegistrator.VM2Wnd.Add(typeof(TcalConfigureViewModel), typeof(TcalConfigureWindow));

            // The options dialog is registered like the others; any new dialog must also be added
            // here before its view model is shown.
            Window2VmRegistrator.VM2Wnd.Add(typeof(OptionsWindowViewModel), typeof(OptionsWindow));
            

        }


        /// <summary>
        /// All this this routine is doing, is calling a blocking static method and waits for a signal from dfferent thread.
        /// </summary>
        private void StartSplashScreenAndWaitForSignal()
        {
            // Created before the thread starts, so the splash thread never sees a null event when
            // it calls Set.
            _SplashCreated = new ManualResetEvent(false); 

            // create a new thread and wait until the CreateSplash thread invoke the Set 
            _SplashThread = new Thread(() =>
            {
                // The splash view model and its window are created on this thread, so they belong
                // to its dispatcher and not the main UI thread.
                _AppSplashScreenVM = new SplashScreenViewModel();
                _AppSplashScreenVM.Show();
                // Signals only after Show returns, so the waiting startup thread resumes once the
                // splash is on screen.
                _SplashCreated.Set(); 
                // Without this message loop the splash window would never render or respond, and
                // the thread would exit.
                Dispatcher.Run();
            });


            // make the splash screen as background thread
            _SplashThread.SetApartmentState(ApartmentState.STA);
            // As a background thread it does not keep the process alive after the main application
            // exits.
            _SplashThread.IsBackground = true;
            _SplashThread.Name = "Splash Screen";
            _SplashThread.Start();
            // Blocks the main thread until the splash thread calls Set; if the splash constructor
            // or Show throws, the signal is never sent.
            _SplashCreated.WaitOne();
        }

        /// <summary>
        /// close the splash screen
        /// </summary>
        internal static void RemoveSplash()
        {
            // Does nothing if the splash was never created.
            if (_AppSplashScreenVM != null) _AppSplashScreenVM.Remove();

        }

        /// <summary>
        /// Extract the version of the application
        /// </summary>
        /// <returns></returns>
        internal static string GetApplicationVersion()
        {
            string res = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            return (res.Remove(res.Count() - 2));
        }



        /// <summary>
        /// Generate commands xml file into CSV for easy localization
        /// </summary>
        private void CreateSoftKeysCSVFiles()
        {
            // The path is derived from the working directory, so this works only when the program
            // is started from a bin\Release folder in the source tree.
            string applicationPath = Directory.GetCurrentDirectory();
            applicationPath = applicationPath.Replace(@"bin\Release", @"Resources\Commands.xml");

            string source = File.ReadAllText(applicationPath);

            var xDoc = XDocument.Parse(source);
            var root = xDoc.Element("Menu");

            // One CSV file is written per language code, and the builder is cleared between
            // languages.
            var languages = new[] { "en", "zh", "ja", "ko", "vi", "zh-tw" };
            var sb = new StringBuilder();
            foreach (var lang in languages)
            {
                // Parse xml and fill builder
                sb.Append(",,,,,,,,,,,Translation,ToolTip,,,UID");
                // Each file starts with a header row; the first data row follows on the same line
                // because no newline is appended after the header.
                ParseCommandRec(root, 0, lang, sb);
                File.WriteAllText(string.Format(@"C:\Users\Miretor\Desktop\app_{0}.csv", lang), sb.ToString());
                sb.Clear();
            }
        }
        /// <summary>
        /// Recursively parse commands XML
        /// </summary>
        /// <param name="element">Current element</param>
        /// <param name="col">Column to fill</param>
        /// <param name="lang">Language</param>
        /// <param name="sb">Output buffer</param>
        private void ParseCommandRec(XElement element, int col, string lang, StringBuilder sb)
        {
            // calibration records and standards are skipped
            if (element.Name == "CalibrationRecord" ||
                element.Name == "DefineStd" ||
                element.Name == "CalibrationRecordParent" ||
                element.Name == "SpecifyStd")
                return;

            // Leading commas indent each command into a column matching its depth in the menu
            // tree.
            for (int i = 0; i < col; i++)
                sb.Append(',');

            // Get UID from current command
            var uid = (string)element.Attribute("CommandName");
            // The English text always sits in the depth column, and the translation appears in the
            // fixed Translation column.
            var enTranslation = ViewModelLocator.Instance.LocalizationManager.Translate(uid, "en");
            sb.Append(enTranslation);

            // Align
            for (int i = col; i < 11; i++)
                sb.Append(',');

            // Extract string from localizer
            var translation = ViewModelLocator.Instance.LocalizationManager.Translate(uid, lang);
            // A missing translation is written as "No Value" so the gap is visible in the
            // spreadsheet.
            if (translation != null)
                sb.Append(translation + ","); // Translation column
            else
                sb.Append("No Value,"); // No translation column
            // Tooltips are looked up under the command name with "_T_P" appended; a null result
            // leaves an empty cell.
            var tooltip = ViewModelLocator.Instance.LocalizationManager.Translate(uid + "_T_P", lang);
            sb.Append(tooltip + ","); // ToolTip column
            // The two extra commas line the UID up under the UID header column.
            sb.Append(",," + uid);

            var propPath = (string)element.Attribute("PropertyPath");
            // Only this exact text is copied to the row; any other property path is left out.
            if (propPath == "Not implemented")
                sb.Append("," + propPath);

            // next line
            sb.Append("\n");

            // Add child commands
            if (element.HasElements)
            {
                // Children are written one column to the right of their parent. With 11 alignment
                // columns, this nesting fits only up to depth 11.
                col++;
                foreach (var childElement in element.Elements())
                    ParseCommandRec(childElement, col, lang, sb);
            }
        }

    }
}
