/*
 * Registers handlers that do nothing for four message types, so an instance is a recipient of each
 * type but ignores every message it gets.
 */
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using VnaApplication.Services;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.Services.VnaApiWrapper;
using VnaApplication.View;
using VnaApplication.View.Common;
using VnaApplication.ViewModel.Messages;
using Unity;
using VnaApplication.Services.ViewServices;
using VnaApplication.ViewModel.Common;

namespace VnaApplication.ViewModel
{
    public class DummyRegistration : ViewModelBase
    {
        public DummyRegistration()
        {
            // Each lambda discards its message; the registration is the only effect.
            MessengerInstance.Register<UpdatePropertyMessage>(this, e => { });
            MessengerInstance.Register<PropertyPathMessage>(this, e => { });
            MessengerInstance.Register<ActiveChannelChangeMessage>(this, e => { });
            MessengerInstance.Register<ChangeCaltureMessage>(this, e => { });
        }
    }
}
