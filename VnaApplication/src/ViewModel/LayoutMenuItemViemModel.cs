/*
 * Wraps a layout property item as a menu item, passing it to the base class and copying its image
 * path into a bindable property.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Unity;
using CommonServiceLocator;
using VnaApplication.ViewModel.Messages;
using VnaApplication.ViewModel.Commands;

namespace VnaApplication.ViewModel
{
    public class LayoutMenuItemViemModel : MenuItemViemModel
    {
        private string _ImagePath;
        public string ImagePath
        {
            get
            {
                return this._ImagePath;
            }
            set
            {
                this._ImagePath = value;
                RaisePropertyChanged("ImagePath");
            }
        }

        public LayoutMenuItemViemModel(LayoutPropertyItemViewModel layoutCommandVm)
            : base(layoutCommandVm)
        {
            // Read once here; this class does not follow later changes to the source item's
            // ImagePath.
            this.ImagePath = layoutCommandVm.ImagePath;
        }
    }
}
