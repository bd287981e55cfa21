/*
 * Declares the managed bindings to the native VnaApi.dll: delegate types for the callbacks the
 * library invokes, imports that register those callbacks as raw function pointers, and entry
 * points for SCPI commands, error retrieval, trace severity, debug tracing and library setup and
 * teardown. Callers turn each delegate into a pointer before registering it. Callers must also
 * keep the delegate referenced for as long as native code may call it.
 */
using System;
using System.Runtime.InteropServices;
using VnaApplication.Services.VnaApiInterface;

namespace VnaApplication.Services.VnaApiWrapper
{
    public class VnaApi
    {
        private const string VNA_API_DLL_NAME = "VnaApi.dll";

        #region Delegate Definitions
        /// <summary>
        /// Both text arguments arrive as ANSI char pointers and are converted to managed strings
        /// for the handler.
        /// </summary>
        public delegate void AddErrorCallback(Int32 Id, [MarshalAs(UnmanagedType.LPStr)] String Message, [MarshalAs(UnmanagedType.LPStr)] String Description);
        public delegate void DeserializeCallback(String propertyStateXml);
        /// <summary>
        /// The stimulus values arrive only as an unmanaged pointer plus a length. The handler must
        /// read them out, for example with Marshal.Copy, using the element type the native side
        /// writes.
        /// </summary>
        public delegate void FrequenciesCallback(Int32 channelNumber, IntPtr stimulusValues, Int32 stimulusValuesLen);
        /// <summary>
        /// The value, minimum and maximum come as three pointers that share one size, and the
        /// propertyType string is the only hint to how to read them.
        /// </summary>
        public delegate void PropertyUpdateCallback([MarshalAs(UnmanagedType.LPStr)] string propertyPath, int channel, int trace, [MarshalAs(UnmanagedType.LPStr)] String propertyType, IntPtr propertyValue, IntPtr minValue, IntPtr maxValue, Int32 propertyValueSize);
        public delegate void RemoveLastErrorCallback();
        public delegate void TimeDomainCallback(Int32 channelNumber, Int32 traceNumber, IntPtr timeDomainStimulusValues, Int32 timeDomainStimulusValuesLen, IntPtr lengthDomainStimulusValues, Int32 lengthDomainStimulusValuesLen);
        public delegate void VnaPageCallback(Int32 channelNumber, Int32 traceNumber, Int32 startIndex, Int32 stopIndex, IntPtr data, Int32 dataLen, Int32 displayDataType);
        #endregion

        [DllImport("VnaApi.dll", EntryPoint = "UnregisterAllCallbacks")]
        public static extern void UnregisterAllCallbacks();

        /// <summary>
        /// Takes an IntPtr, such as one from Marshal.GetFunctionPointerForDelegate, rather than a
        /// delegate. The marshaller therefore keeps nothing alive, and a collected delegate would
        /// leave a dangling pointer.
        /// </summary>
        [DllImport("VnaApi.dll", EntryPoint = "RegisterDeserializeCallback")]
        public static extern void RegisterDeserializeCallback(IntPtr cb);

        [DllImport("VnaApi.dll", EntryPoint = "RegisterPropertyUpdateCallback")]
        public static extern void RegisterPropertyUpdateCallback(IntPtr cb);

        [DllImport("VnaApi.dll", EntryPoint = "RegisterPageCallback")]
        public static extern void RegisterPageCallback(IntPtr vnaPageCallback);

        [DllImport("VnaApi.dll", EntryPoint = "RegisterStimulusPointsCallback")]
        public static extern void RegisterStimulusPointsCallback(IntPtr stimulusPointsCallback);

        [DllImport("VnaApi.dll", EntryPoint = "RegisterTimeDomainStimulusValuesCallback")]
        public static extern void RegisterTimeDomainStimulusValuesCallback(IntPtr timeDomainValuesCallback);

        [DllImport("VnaApi.dll", EntryPoint = "RegisterAddErrorCallback")]
        public static extern void RegisterAddErrorCallback(IntPtr cb);

        [DllImport("VnaApi.dll", EntryPoint = "RegisterRemoveLastErrorCallback")]
        public static extern void RegisterRemoveLastErrorCallback(IntPtr cb);

        /// <summary>
        /// The returned char* is copied into a managed string, and the marshaller then frees the
        /// native buffer with CoTaskMemFree.
        /// </summary>
        [DllImport("VnaApi.dll", EntryPoint = "SendScpiCmd", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.LPStr)]
        public static extern string SendScpiCmd([MarshalAs(UnmanagedType.LPStr)] string commandId);

        [DllImport("VnaApi.dll", EntryPoint = "GetAllErrors")]
        public static extern void GetAllErrors();

        /// <summary>
        /// TRACE_SEVERITY crosses the boundary as its underlying integer value.
        /// </summary>
        [DllImport("VnaApi.dll", EntryPoint = "GetTraceSeverity")]
        public static extern TRACE_SEVERITY GetTraceSeverity();

        [DllImport("VnaApi.dll", EntryPoint = "SetTraceSeverity")]
        public static extern void SetTraceSeverity(TRACE_SEVERITY severity);

        [DllImport("VnaApi.dll", EntryPoint = "DebugTrace")]
        public static extern void DebugTrace(TRACE_SEVERITY severity, [MarshalAs(UnmanagedType.LPStr)] String funcName, [MarshalAs(UnmanagedType.LPStr)] String message);

        [DllImport("VnaApi.dll", EntryPoint = "VnaApiInitialize")]
        public static extern void VnaApiInitialize();

        [DllImport("VnaApi.dll", EntryPoint = "VnaApiDeinitialize")]
        public static extern void VnaApiDeinitialize();
    }
}
