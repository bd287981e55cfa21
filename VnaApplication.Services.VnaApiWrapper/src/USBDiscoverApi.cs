/*
 * Binds the unprefixed VnaApi.dll exports with the same shape as the Tcal discovery bindings,
 * using stdcall and ANSI strings. They register a discovery callback, start discovery, query the
 * connected instrument, and activate or deactivate an instrument by identifier.
 */
using System;
using System.Runtime.InteropServices;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.Services.VnaApiWrapper;

namespace VnaApplication.Services.VnaApiWrapper
{
    public class USBDiscoverApi
    {
        private const String VNA_API_DLL_NAME = "VnaApi.dll";

        /// <summary>
        /// The pointer passed here comes from a DiscoverCallback delegate, which must stay alive
        /// while callbacks can still arrive or the garbage collector may reclaim it.
        /// </summary>
        [DllImport(VNA_API_DLL_NAME, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public extern static void RegisterDiscoverCallback(IntPtr discoverCB);

        /// <summary>
        /// Receives a pointer to the instrument list, the number of instruments and the reason the
        /// connection set changed.
        /// </summary>
        public delegate void DiscoverCallback(IntPtr instrumentListPtr, Int32 numberOfInstruments, CONNECTION_UPDATE_REASON reason);

        [DllImport(VNA_API_DLL_NAME, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public extern static void DiscoverInstruments();

        [DllImport(VNA_API_DLL_NAME, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.LPStr)]
        public extern static String GetConnectedInstrument();

        [DllImport(VNA_API_DLL_NAME, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public extern static void ActivateInstrument([MarshalAs(UnmanagedType.LPStr)] String instrumentID);

        [DllImport(VNA_API_DLL_NAME, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public extern static void DeactivateInstrument([MarshalAs(UnmanagedType.LPStr)] String instrumentID);

    }
}
