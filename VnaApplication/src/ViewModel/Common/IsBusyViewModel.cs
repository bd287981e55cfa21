/*
 * Tracks whether the application is busy and why, and exposes a translated message for the current
 * reason. SetIsBusy is the way in: it sets the reason first, whose setter picks the message text,
 * and only then flips IsBusy, so a busy indicator bound to both has its text before it shows.
 */
using GalaSoft.MvvmLight;
using log4net;
using VnaApplication.Properties;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel.Common
{
    public class IsBusyViewModel : ViewModelBase
    {
        private static readonly ILog log = LogManager.GetLogger("IsBusyViewModel");

        /// <summary>
        /// The first caller to start a busy state owns it. While busy, further start requests are
        /// ignored, and only a stop with the same BusyType clears it. Example: Connecting starts; a
        /// Processing start is dropped; a Processing stop is dropped; a Connecting stop ends it.
        /// </summary>
        public void SetIsBusy(bool isBusy, BusyType busyType)
        {
            if (isBusy && !IsBusy)
            {
                CurrentBusyType = busyType;
                IsBusy = true;
            }
            else if(!isBusy && busyType == CurrentBusyType)
            {
                IsBusy = false;
                CurrentBusyType = BusyType.NotBusy;
            }
        }

        private bool _IsBusy;
        public bool IsBusy
        {
            get { return _IsBusy; }
            private set
            {
                _IsBusy = value;
                RaisePropertyChanged("IsBusy");
            }
        }

        private BusyType _CurrentBusyType;
        public BusyType CurrentBusyType
        {
            get { return _CurrentBusyType;}
            // Each reason swaps the callback BusyContent uses to fetch its text, so the message
            // follows language changes. NotBusy keeps the previous callback.
            set
            {
                _CurrentBusyType = value;
                switch (CurrentBusyType)
                {
                    case BusyType.NotBusy: break;
                    case BusyType.Processing:BusyContent.UpdateCallback = () => Resources.BUSY_CONTENT_PROCESSING; break;
                    case BusyType.Reconnecting: BusyContent.UpdateCallback = () => Resources.BUSY_CONTENT_RECONNECTING; break;
                    case BusyType.Activating: BusyContent.UpdateCallback = () => Resources.BUSY_CONTENT_ACTIVATING; break;
                    case BusyType.Connecting: BusyContent.UpdateCallback = () => Resources.BUSY_CONTENT_CONNECTING; break;
                    case BusyType.Forget: BusyContent.UpdateCallback = () => Resources.BUSY_CONTENT_FORGET; break;
                    case BusyType.Disconnecting: BusyContent.UpdateCallback = () => Resources.BUSY_CONTENT_DISCONNECTING; break;
                    case BusyType.Discovering: BusyContent.UpdateCallback = () => Resources.BUSY_CONTENT_DISCOVERING_INSRUMENTS; break;
                    case BusyType.ReconnectingFromExecption: BusyContent.UpdateCallback = () => Resources.BUSY_CONTENT_RECONNECTING_AND_PRESET; break;
                }
                RaisePropertyChanged("BusyContent");
            }
        }

        public TranslatedItem BusyContent { get; private set; } = new TranslatedItem(() => Resources.EMPTY_STRING);
    }
}
