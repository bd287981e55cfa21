// The program's own objects for tests that run through the locator (ViewModelLocator.Instance).
// Its static constructor builds WindowService, whose fields and signatures name WPF types, and some
// view models hold a field typed with WPF's KeyEventArgs; Mono has no PresentationFramework /
// PresentationCore, so those type names are supplied here, without members except Application: a
// DispatcherObject with a static Current (null), which ApiCallbacksHandler's methods name, so they compile
// and instrument reports go through the real handler, and the OnStartup that App overrides, so App loads.
// Code that calls into WPF (Application.Current's Dispatcher, Brush...) still cannot run. Test classes
// touch ProgramState in their constructor, so the names are there before a test method is compiled.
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
            ["PresentationFramework"] = new[] { "System.Windows.StartupEventArgs", "System.Windows.Window", "System.Windows.Controls.ContentControl",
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
                            if (type == "System.Windows.Application") DefineApplication(module);
                            else module.DefineType(type, TypeAttributes.Public).CreateType();
                        _wpfAssemblies[name] = assembly = builder;
                    }
                    return assembly;
                }
            };
        }

        // The handler dispatches only once State.IsInitilized (set by MainViewModel alone) with UseDispatcher,
        // so here it never reaches Current's Dispatcher.
        static void DefineApplication(ModuleBuilder module)
        {
            var type = module.DefineType("System.Windows.Application", TypeAttributes.Public, typeof(System.Windows.Threading.DispatcherObject));
            var getter = type.DefineMethod("get_Current", MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.SpecialName, type, Type.EmptyTypes);
            var il = getter.GetILGenerator();
            il.Emit(OpCodes.Ldnull);
            il.Emit(OpCodes.Ret);
            type.DefineProperty("Current", PropertyAttributes.None, type, null).SetGetMethod(getter);
            // App overrides OnStartup: its type (whose static GetApplicationVersion About reads) loads only with it.
            type.DefineMethod("OnStartup", MethodAttributes.Family | MethodAttributes.Virtual | MethodAttributes.HideBySig, null,
                new[] { module.GetType("System.Windows.StartupEventArgs") }).GetILGenerator().Emit(OpCodes.Ret);
            type.CreateType();
        }

        public static State State => ViewModelLocator.Instance.State;

        public static FrequencyStruct Hz(double value) => new FrequencyStruct { value = value, unit = FrequencyUnitsEnum.HZ };

        // An instrument update, reported through the program's ApiCallbacksHandler as the API's callbacks report it.
        public static void Report(string path, object value, int? channel = null, int? trace = null, object min = null, object max = null) =>
            ViewModelLocator.Instance.ApiCallbacksHandler.PropertyUpdate(path, channel, trace, value, min, max);

        public static void ReportMarker(string path, int channel, int trace, int marker, object value, object min = null, object max = null) =>
            ViewModelLocator.Instance.ApiCallbacksHandler.MarkerPropertyUpdate(path, channel, trace, marker, value, min, max);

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
        // (ScpiCommand.Send) runs through the WPF dispatcher and fails under Mono (Application.Current is null), after the hand-over.
        public static List<UndoRedoItem> Sent(Action action)
        {
            var before = UndoRedoManager.Instance.UndoStack.ToList();
            try { action(); }
            catch (AggregateException e) when (e.InnerException is NullReferenceException) { }
            // The same, from a message handler (MvvmLight's Messenger calls handlers by reflection).
            catch (TargetInvocationException e) when (e.InnerException?.InnerException is NullReferenceException) { }
            return UndoRedoManager.Instance.UndoStack.Except(before).ToList();
        }

        // What a recorded item sends: redo, then undo.
        public static string[] Texts(UndoRedoItem item) => new[] { item.RedoCommand.ToString(), item.UndoCommand.ToString() };
    }
}
