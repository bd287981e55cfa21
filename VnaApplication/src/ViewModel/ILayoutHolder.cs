/*
 * Exposes an event that carries a DISPLAY_LAYOUT value to its subscribers.
 */
using System;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel;

namespace VnaApplication.ViewModel
{
    interface ILayoutHolder
    {
        event Action<DISPLAY_LAYOUT> PredefineLayoutChanged;
    }
}
