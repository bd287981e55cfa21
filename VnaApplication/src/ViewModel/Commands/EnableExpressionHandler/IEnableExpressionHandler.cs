/*
 * Registers a boolean expression string, returns its result through GetResult, offers a
 * ValueChanged event, and reports whether it depends on channel, trace or marker.
 */
using System;
using System.Collections.Generic;

namespace VnaApplication.ViewModel.Commands.EnableExpressionHandler
{
    public interface IEnableExpressionHandler
    {
        List<string> Parameters { get; set; }
        bool GetResult();
        void Register(string booleanExperssion);
        void UnRegister();

        event EventHandler ValueChanged;
        void OnValueChanged();

        bool IsPropertyChannelDepended { get; }
        bool IsPropertyTraceDepended { get; }
        bool IsPropertyMarkerDepended { get; }

    }

}
