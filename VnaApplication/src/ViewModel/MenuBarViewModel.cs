/*
 * Holds the root menu item built from the command tree and keeps the menu text font size in step
 * with the "state.BarTextFontSize" state value, reading it once in BuildMenu and then following
 * its update messages.
 */
using GalaSoft.MvvmLight;
using log4net;
using VnaApplication.ViewModel.Commands;
using Telerik.Windows.Controls;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel
{
    public class MenuBarViewModel: ViewModelBase
    {
        private static readonly ILog log = LogManager.GetLogger("MenuBarViewModel");

        private MenuItemViemModel _header;
        public MenuItemViemModel Header
        {
            get { return _header; }
            set
            {
                _header = value;
                RaisePropertyChanged("Header");
            }
        }

        /// <summary>
        /// Converts the command tree recursively into menu items, then reads the current font size
        /// and subscribes to its updates.
        /// </summary>
        public void BuildMenu(MenuCommandViewModel header)
        {
            Header = MenuItemViemModel.CommandBase2MenuItem(header);
            // The state item must hold a boxed uint; a boxed int or other type makes this unboxing
            // cast throw.
            BarTextFontSize = (uint)ViewModelLocator.Instance.State.GetItem("state.BarTextFontSize");
            MessengerInstance.Register<UpdatePropertyMessage>(this, 
                UpdatePropertyMessage.GenerateToken("state.BarTextFontSize"),
                (UpdatePropertyMessage e) => { BarTextFontSize = (uint)e.Value; });
        }

        private uint _BarTextFontSize;
        public uint BarTextFontSize
        {
            get {return _BarTextFontSize; }
            set { _BarTextFontSize = value; RaisePropertyChanged("BarTextFontSize"); }
        }

        public MenuBarViewModel()
        {
        }
    }
}
