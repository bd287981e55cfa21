/*
 * Internal contract for objects that offer a parameterless Init method.
 */
using VnaApplication.ViewModel;

namespace VnaApplication.ViewModel
{
    interface IInit
    {
        void Init();
    }
}
