/*
 * Maps each view-model type to the window type that ShowWindow creates for it.
 */
using System;
using System.Collections.Generic;

namespace VnaApplication.Services.ViewServices
{
    public static class Window2VmRegistrator
    {
        public static Dictionary<Type, Type> VM2Wnd { get; set; } = 
            new Dictionary<Type, Type>();
    }
}
