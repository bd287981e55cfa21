/*
 * Backs the splash screen with a version string and the application name, and creates its view
 * bound to itself during construction. Show displays that view, and Remove hands completion to the
 * view's AppLoadingCompleted.
 */
using GalaSoft.MvvmLight;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel
{
    internal class SplashScreenViewModel : ViewModelBase
    {
        private TranslatedItem _Version;
        private string _ApplicationName;
        public TranslatedItem Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

        public string ApplicationName
        {
            get { return _ApplicationName; }
            set
            {
                // Unlike Version, this setter raises a change notification.
                _ApplicationName = value;
                RaisePropertyChanged("ApplicationName");
            }
        }

        private View.SplashScreenView _SplashScreenView = null;

        public SplashScreenViewModel()
        {
            // The version text is supplied as a delegate combining the format resource with the
            // running application's version.
            Version = new TranslatedItem(() => string.Format(Properties.Resources.SPLASH_SCREEN_VERSION_FORMAT, App.GetApplicationVersion()));
            ApplicationName = Properties.Resources.APPPLICATION_NAME;
            // The view gets its DataContext after Version is set, since Version raises no change.
            _SplashScreenView = new View.SplashScreenView() { DataContext = this };
        }

        public void Show()
        {
            _SplashScreenView.Show();
        }

        public void Remove()
        {
            _SplashScreenView.AppLoadingCompleted();
        }
    }
}
