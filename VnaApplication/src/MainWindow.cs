/*
 * Hosts sixteen docking panes whose arrangement comes from predefined layouts stored as resource
 * strings. The constructor keeps the window hidden and minimized while it builds the main view
 * model and components. Any failure is reported in a message box and rethrown; otherwise the
 * default layout is queued. On Loaded it adjusts menu alignment and tablet press-and-hold,
 * initializes the view model, and then keeps the view model's ActiveWindow and the docking
 * control's active pane in step both ways. A flag ignores pane changes caused by loading a layout.
 * Two queued dispatcher steps then show, restore and center the window and remove the splash.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;
using VnaApplication.Properties;
using VnaApplication.Services.VnaApiInterface;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight;
using Telerik.Windows.Controls.Docking;
using VnaApplication.ViewModel.GraphWindow;
using VnaApplication.ViewModel;
using System.ComponentModel;
using System.Reflection;
using GUI;
using GUI.Tools;
using System.Windows.Interop;
using System.Windows.Controls;

namespace VnaApplication
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger( "MainWindow" );

        /// <summary>
        /// True only around radDocking.LoadLayout, so active-pane changes made by the layout load
        /// are not sent to the view model as user choices.
        /// </summary>
        bool _isLoadingLayout = false;
        /// <summary>
        /// Index i is pane i, bound to GraphWindows[i]. Vm_PropertyChanged looks panes up by
        /// ActiveWindow, so that value must be 0 to 15.
        /// </summary>
        List<RadPane> _windows;

        public MainWindow()
        {               
            try
            {               
                // The window stays hidden and minimized until the queued steps at the end of the
                // constructor show and restore it.
                Hide();
                WindowState = System.Windows.WindowState.Minimized;
                // Built here, not by a XAML binding (whose engine would swallow the exception), so a
                // failure to load VnaApi.dll reaches the catch below; and before InitializeComponent,
                // whose bindings to the locator (the status bar) read the state its start-up reports.
                var main = ViewModel.ViewModelLocator.Instance.Main;
                InitializeComponent();
                DataContext = main;
                // The order w0 to w15 fixes the index mapping. LoadLayout indexes GraphWindows up
                // to this list's count, so the view model needs at least 16 graph windows.
                _windows = new List<RadPane> { w0, w1, w2, w3, w4, w5, w6, w7, w8, w9, w10, w11, w12, w13, w14, w15 };

                var viewModel = DataContext as ILayoutHolder;
                if( viewModel != null )
                    viewModel.PredefineLayoutChanged += ( newLayout ) => LoadLayout( newLayout );
            }
            catch( Exception modEx )
            {
                // Any exception from the try block lands here. DefaultDesktopOnly shows the box on
                // the default desktop even though the owner window is hidden and minimized.
                log.Fatal( "Unable to load DLL 'VnaApi.dll'", modEx );
                MessageBox.Show( this, VnaApplication.Properties.Resources.FAIL_LOADING_VNA_API_DLL_MESSAGE,
                                 VnaApplication.Properties.Resources.APPPLICATION_NAME,
                                 MessageBoxButton.OK,
                                 MessageBoxImage.Exclamation,
                                 MessageBoxResult.None,
                                 MessageBoxOptions.DefaultDesktopOnly );
                // Rethrowing keeps the original stack and ends construction, so no layout,
                // handlers or show steps are set up.
                throw;
            }         
         
            // Default layout
            LoadLayout( DISPLAY_LAYOUT.D1 );

            // The locator is cleaned up as the window starts closing.
            Closing += ( s, e ) => ViewModel.ViewModelLocator.Cleanup();               
            // The window handle exists by Loaded, which DisablePressAndHold needs for
            // WindowInteropHelper. PropertyChanged is hooked only after Init returns, so
            // ActiveWindow changes raised inside Init do not move the pane.
            Loaded += (s,e)=>
            {
                SetMenuDropAlignmentRight(); 
                DisablePressAndHold();
                var vm = (MainViewModel)DataContext;
                vm.Init();
                vm.PropertyChanged += Vm_PropertyChanged;
                radDocking.ActivePaneChanged += RadDocking_ActivePaneChanged;                              
            };

            // The outer step runs at Loaded priority and shows the window. The inner step runs at
            // Render priority, so restoring, centering, removing the splash and activating all
            // happen after the show has been processed.
            Dispatcher.BeginInvoke( System.Windows.Threading.DispatcherPriority.Loaded , new Action(() =>
            {
                Show();
                Dispatcher.BeginInvoke( System.Windows.Threading.DispatcherPriority.Render, new Action(() =>
                {
                    WindowState = System.Windows.WindowState.Normal;
                    // The window is centered on the primary screen. For example, a 1920-wide
                    // screen with Width 1200 gives Left = 960 - 600 = 360.
                    Left = SystemParameters.PrimaryScreenWidth / 2 - Width / 2;
                    Top = SystemParameters.PrimaryScreenHeight / 2 - Height / 2;
                    App.RemoveSplash();
                    Activate();
                    
                }));
            }));   
        }

        /// <summary>
        /// Prevents tablets from right clicking instead of left clicking the whole time.
        /// </summary>
        private bool DisablePressAndHold()
        {
            ushort atom = 0;
            string atomName = "MicrosoftTabletPenServiceProperty";

            // GlobalAddAtom returns 0 on failure. In that case no window property is set and the
            // method returns false.
            atom = NativeMethods.GlobalAddAtom( atomName );
            if( atom == 0 )
            {
                return false;
            }

            else
            {
                IntPtr hWnd = new WindowInteropHelper( this ).Handle;
                // Setting the named property to 1 on this window's handle turns off the tablet's
                // press-and-hold gesture. A nonzero return means SetProp succeeded.
                uint retval = NativeMethods.SetProp( hWnd, atomName, 1u );
                return ( retval != 0 );
            }
        }

        void SetMenuDropAlignmentRight()
        {
            // When MenuDropAlignment is true, menus open to the left of their item. The method
            // writes the private static backing field through reflection and reads the property
            // again to check the result. If it is still true, only a warning is logged.
            bool a = System.Windows.SystemParameters.MenuDropAlignment;

            if( a == true )
            {

                Type t = typeof( SystemParameters );
                FieldInfo fi = t.GetField( "_menuDropAlignment", BindingFlags.NonPublic | BindingFlags.Static );
                fi.SetValue( null, false );

                a = System.Windows.SystemParameters.MenuDropAlignment;

                if( a == true )
                {
                    log.Warn( "Faild to change menu drop alignment" );
                }

            }

        }

        void Vm_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            // PropertyChanged may be raised off the UI thread, so the pane change is queued to the
            // dispatcher. Only ActiveWindow is acted on.
            Dispatcher.BeginInvoke( new Action( () =>
            {
                var vm = DataContext as MainViewModel;

                if( e.PropertyName == "ActiveWindow" )
                    radDocking.ActivePane = _windows[ vm.ActiveWindow ];

            } ) );
        }

        private void RadDocking_ActivePaneChanged( object sender, ActivePangeChangedEventArgs e )
        {
            // Re-selecting the same pane and a change to no pane are ignored.
            if( e.NewPane != e.OldPane && e.NewPane != null )
            {
                var gw = e.NewPane.DataContext as GraphWindowViewModel;
                var vm = DataContext as MainViewModel;
                // Pane changes caused by a layout load are not reported back, so the view model's
                // active window keeps its value.
                if( !_isLoadingLayout )
                    vm.ChangeActiveWindow( gw.WindowId );
            }
        }

        private void SaveLayout(string fileName)
        {
            // FileMode.Create overwrites an existing file of the same name.
            using( System.IO.FileStream stream = System.IO.File.Open( fileName, System.IO.FileMode.Create ) )
            {
                radDocking.SaveLayout( stream );
            }
        }

        private void LoadLayout( DISPLAY_LAYOUT newLayout )
        {
            // The load is queued, so a call from the constructor runs only once the dispatcher
            // processes it. After every load, each pane i is rebound to GraphWindows[i] and made
            // non-closable. A null stream returns before that rebinding.
            Dispatcher.BeginInvoke( new Action( () =>
            {
                using( Stream stream = DisplayLayoutToStream( newLayout ) )
                {
                    if( stream == null )
                        return;
                    _isLoadingLayout = true;
                    radDocking.LoadLayout( stream );
                    _isLoadingLayout = false;
                }
                
                var vm = (MainViewModel)DataContext;
                for( int i = 0; i < _windows.Count; i++ )
                {
                    _windows[i].DataContext = vm.GraphWindows[ i ];
                    _windows[ i ].CanUserClose = false;
                }
            } ) );
        }

        private Stream DisplayLayoutToStream( DISPLAY_LAYOUT newLayout )
        {

            // Each predefined layout maps to the resource string of the same name. USER_DEFINED
            // and any other value give null, which LoadLayout treats as nothing to load.
            switch( newLayout )
            {
                case DISPLAY_LAYOUT.D1:
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D1 );
                case DISPLAY_LAYOUT.D1_2:
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D1_2 );
                case DISPLAY_LAYOUT.D12:
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D12 );
                case DISPLAY_LAYOUT.D1_2_3:
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D1_2_3 );
                case DISPLAY_LAYOUT.D12_34:
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D12_34 );
                case DISPLAY_LAYOUT.D12_34_56:
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D12_34_56 );
                case DISPLAY_LAYOUT.D1_1_2:
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D1_1_2 );
                case DISPLAY_LAYOUT.D112:
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D112 );
                case DISPLAY_LAYOUT.D12_33:
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D12_33 );
                case DISPLAY_LAYOUT.D13_23:
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D13_23 );
                case DISPLAY_LAYOUT.D123:
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D123 );
                case DISPLAY_LAYOUT.D1234_5678:
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D1234_5678 );
                case DISPLAY_LAYOUT.D123_456:
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D123_456 );
                case DISPLAY_LAYOUT.D123_456_789:
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D123_456_789 );
                case DISPLAY_LAYOUT.D11_23:
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D11_23 );
                case DISPLAY_LAYOUT.D12_13: 
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D12_13 );
                case DISPLAY_LAYOUT.D1234:  
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D1234 );
                case DISPLAY_LAYOUT.D1_2_3_4:
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D1_2_3_4 );
                case DISPLAY_LAYOUT.D12_34_56_78:
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D12_34_56_78 );                
                case DISPLAY_LAYOUT.D1234__9ABC:
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D1234__9ABC );
                case DISPLAY_LAYOUT.D1234__DEFG:
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D1234__DEFG );
                case DISPLAY_LAYOUT.D123__ABC:
                    return GenerateStreamFromString( VnaApplication.Properties.Resources.D123__ABC );
                case DISPLAY_LAYOUT.USER_DEFINED:
                    break;
                default:
                    break;
            }
            return null;
        }
       

        private Stream GenerateStreamFromString( string s )
        {
            MemoryStream stream = new MemoryStream();
            // The writer is not disposed, because disposing it would also close the stream.
            // Setting Position back to 0 lets the reader start at the beginning, and the caller's
            // using block disposes the stream.
            StreamWriter writer = new StreamWriter( stream );
            writer.Write( s );
            writer.Flush();
            stream.Position = 0;
            return stream;
        }
            
    }
}
