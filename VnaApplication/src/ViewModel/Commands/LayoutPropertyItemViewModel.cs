/*
 * One button of the layout choice menu: a SCPI command view model that adds a bindable image path,
 * raising change notification on every assignment even when the value is the same.
 */
using VnaApplication.Model;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel.Commands
{
    public class LayoutPropertyItemViewModel : ScpiCommandViewModel
    {
        string _ImagePath;
        public string ImagePath
        {
            get
            {
                return _ImagePath; 

            }
            set
            {
                _ImagePath = value;
                RaisePropertyChanged("ImagePath");

            }
        }
    }
}
