/*
 * Flags enum: powers of two let Normal and SinglePoint combine, NotDefined being zero.
 */
using System;

namespace VnaApplication.ViewModel.GraphWindow.SweepTypeStates
{
    [Flags]
    public enum StateMode
    {
        NotDefined = 0x0,
        Normal = 0x1,
        SinglePoint = 0x2
    };
}
