// The program's own objects for tests that run through the locator (ViewModelLocator.Instance).
// Its static constructor builds WindowService, whose fields and signatures name WPF types, and some
// view models hold a field typed with WPF's KeyEventArgs; Mono has no PresentationFramework /
// PresentationCore, so those type names (and only the names: no member) are supplied here. Code that
// calls into WPF (Application.Current, Dispatcher, Brush...) still cannot run. Test classes touch
// ProgramState in their constructor, so the names are there before a test method is compiled.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using GalaSoft.MvvmLight.Messaging;
using VnaApplication.Model;
using VnaApplication.Model.UndoRedo;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.Tests
{
    static class ProgramState
    {
        // Per WPF assembly, the type names that program classes name in fields and signatures.
        static readonly Dictionary<string, string[]> _wpfNames = new Dictionary<string, string[]>
        {
            ["PresentationFramework"] = new[] { "System.Windows.Window", "System.Windows.Controls.ContentControl",
                "System.Windows.FrameworkElement", "System.Windows.Application", "Microsoft.Win32.FileDialog",
                "Microsoft.Win32.CommonDialog", "Microsoft.Win32.OpenFileDialog", "Microsoft.Win32.SaveFileDialog" },
            ["PresentationCore"] = new[] { "System.Windows.Input.KeyEventArgs" },
        };
        static readonly Dictionary<string, Assembly> _wpfAssemblies = new Dictionary<string, Assembly>();

        static ProgramState()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                var name = new AssemblyName(e.Name).Name;
                lock (_wpfAssemblies)
                {
                    if (!_wpfNames.ContainsKey(name)) return null;
                    if (!_wpfAssemblies.TryGetValue(name, out var assembly))
                    {
                        var builder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name), AssemblyBuilderAccess.Run);
                        var module = builder.DefineDynamicModule(name);
                        foreach (var type in _wpfNames[name])
                            module.DefineType(type, TypeAttributes.Public).CreateType();
                        _wpfAssemblies[name] = assembly = builder;
                    }
                    return assembly;
                }
            };
        }

        public static State State => ViewModelLocator.Instance.State;

        public static FrequencyStruct Hz(double value) => new FrequencyStruct { value = value, unit = FrequencyUnitsEnum.HZ };

        // What ApiCallbacksHandler.PropertyUpdate does with an instrument update (it cannot run here: it
        // hands the change messages to the WPF dispatcher): the value converted and stored, the change sent.
        public static void Report(string path, object value, int? channel = null, int? trace = null, object min = null, object max = null)
        {
            var state = State;
            var converted = state.Convert(value, path, channel, trace);
            var convertedMin = state.Convert(min, path, channel, trace);
            var convertedMax = state.Convert(max, path, channel, trace);
            if (path.Contains('['))
            {
                var withArgs = UpdateGenericPropertyMessage.GenerateToken(path, channel, trace);
                if (!state.GenericVectorsState.AddItem(withArgs, converted, convertedMin, convertedMax)) return;
                var msg = new UpdateGenericPropertyMessage(withArgs, converted);
                if (path.Contains(".GraphWindow["))
                    Messenger.Default.Send(new UpdateWindowPropertyMessage(msg.Arguments.First(), msg.Value),
                        UpdateWindowPropertyMessage.GenerateToken(msg.Path, msg.Arguments.First()));
                else
                    Messenger.Default.Send(msg, msg.GenerateToken());
                Messenger.Default.Send(new PropertyPathMessage(GenericVectorsState.GetPropertyPathTemplate(path), converted, convertedMin, convertedMax, channel, trace), path);
            }
            else
            {
                var key = new StateDataItemKey(path, channel, trace);
                if (!state.Update(key, converted, convertedMin, convertedMax)) return;
                Messenger.Default.Send(new UpdatePropertyMessage { Key = key, Value = converted },
                    UpdatePropertyMessage.GenerateToken(path, key.ChannelId, key.TraceId));
                Messenger.Default.Send(new PropertyPathMessage(path, converted, convertedMin, convertedMax, channel, trace), path);
            }
        }

        // What ApiCallbacksHandler.MarkerPropertyUpdate does with a marker update.
        public static void ReportMarker(string path, int channel, int trace, int marker, object value, object min = null, object max = null)
        {
            var state = State;
            var key = new PropertyKey(path, channel, trace, marker);
            var converted = state.Convert(value, path, channel, trace);
            var convertedMin = state.Convert(min, path, channel, trace);
            var convertedMax = state.Convert(max, path, channel, trace);
            if (!state.UpdateMarker(key, converted, convertedMin, convertedMax)) return;
            Messenger.Default.Send(new UpdateMarkerPropertyMessage { Key = key, Value = converted },
                UpdateMarkerPropertyMessage.GenerateToken(path, channel, trace, marker));
            Messenger.Default.Send(new PropertyPathMessage(path, converted, convertedMin, convertedMax, channel, trace, marker), path);
        }

        // One window showing channel 1 with traces 1 and 2, trace 1 active, marker 1 active.
        public static void OneWindow()
        {
            Report("state.NumChannels", 1);
            Report("state.NumberOfGraphWindows", 1u);
            Report("state.GraphWindow[0].ChannelId", 0);
            Report("state.GraphWindow[0].TracesIds", new List<object> { 0, 1 });
            Report("state.ActiveWindow", 0);
            Report("state.Channel.NumberOfTraces", 2u, 0);
            Report("state.Channel.ActiveTrace", 0, 0);
            Report("state.Channel.Trace.ActiveMarkerIndex", 0, 0, 0);
        }

        // The commands the action handed to the sender (undo / redo), in order. The send itself
        // (ScpiCommand.Send) runs through the WPF dispatcher and fails under Mono, after the hand-over.
        public static List<UndoRedoItem> Sent(Action action)
        {
            var before = UndoRedoManager.Instance.UndoStack.ToList();
            try { action(); }
            catch (AggregateException e) when (e.InnerException is MissingMethodException) { }
            // The same, from a message handler (MvvmLight's Messenger calls handlers by reflection).
            catch (TargetInvocationException e) when (e.InnerException?.InnerException is MissingMethodException) { }
            return UndoRedoManager.Instance.UndoStack.Except(before).ToList();
        }

        // What a recorded item sends: redo, then undo.
        public static string[] Texts(UndoRedoItem item) => new[] { item.RedoCommand.ToString(), item.UndoCommand.ToString() };
    }
}
