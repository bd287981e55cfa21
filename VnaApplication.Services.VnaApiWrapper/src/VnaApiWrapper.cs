/*
 * Bridges a native VNA library to managed code: commands such as SCPI strings, initialization and
 * trace-severity settings pass straight through to the VnaApi methods, while data flows back
 * through native callbacks. Subscribe stores one IVnaApiCallback subscriber, wraps each On...
 * handler in a delegate held in a field and by a GCHandle, and hands its function pointer to the
 * native side. Each handler converts raw pointers and lengths into managed values with PtrReaders
 * and forwards them to the subscriber, logging a warning instead when no subscriber is set.
 * Unsubscribe, Dispose and the finalizer unregister the native callbacks; only Unsubscribe
 * releases the handles, so it must follow a Subscribe.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using log4net;
using VnaApplication.Services.VnaApiInterface;

namespace VnaApplication.Services.VnaApiWrapper
{
    public class VnaApiWrapper : IVnaApi, IRegisterCallBacks, IDisposable
    {
        /// <summary>
        /// Each delegate field pairs with the GCHandle after it: the field keeps the delegate that
        /// produced the native function pointer reachable, and the handle keeps it alive until
        /// Unsubscribe frees it; if the delegate were collected, the native side would call into
        /// freed code.
        /// </summary>
        private VnaApi.PropertyUpdateCallback _propertyUpdateCallback;
        private GCHandle _gch_propertyUpdateCallback;
        private VnaApi.VnaPageCallback _vnaPageCallback;
        private GCHandle _gch_vnaPageCallback;
        private VnaApi.FrequenciesCallback _stimulusPointsCallback;
        private GCHandle _gch_frequenciesCallback;
        private VnaApi.TimeDomainCallback _timeDomainCallback;
        private GCHandle _gch_timeDomainCallback;
        private VnaApi.AddErrorCallback _addErrorCallback;
        private GCHandle _gch_addErrorCallback;
        private VnaApi.RemoveLastErrorCallback _removeLastErrorCallback;
        private GCHandle _gch_removeLastErrorCallback;
        /// <summary>
        /// Maps the type names the native side reports with each property to CLR types, with
        /// separate lookups for single values and for lists.
        /// </summary>
        private TypeNameToCSType _TypeNameToCSType = new TypeNameToCSType();
        
        private bool disposed = false;

        public VnaApiWrapper()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Both explicit disposal and the finalizer end up here; the disposed flag makes repeated
        /// calls a no-op, and native callbacks are unregistered in either case.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                // Dispose managed resources.
            }
            VnaApi.UnregisterAllCallbacks();
            disposed = true;
        }

        ~VnaApiWrapper()
        {
            Dispose(false);
        }

        /// <summary>
        /// Called by the native library for each property change; the value, min and max arrive as
        /// raw pointers with one shared size, and the type name string decides how they are read.
        /// </summary>
        void OnPropertyUpdateCallback(string propertyPath, Int32 channel, Int32 trace, string propertyType, IntPtr propertyValuePtr,
            IntPtr propertyMinValuePtr, IntPtr propertyMaxValuePtr, Int32 propertyValueSize)
        {
            // These two paths are dropped before any decoding and never reach the subscriber.
            if (propertyPath == "state.TouchstoneSaveFilename" ||
                propertyPath == "state.Channel.Trace.CalibrationType")
            {
                return;
            }

            if(_vnaApiCallbacks == null)
            {
                log.Warn("_vnaApiCallbacks == null");
                return;
            }

            // Single-value types are tried first; only when the name is not found there is it
            // looked up as a list type.
            Type propertyCsType = _TypeNameToCSType.GetTypeByName(propertyType);
            if (propertyCsType != null)
            {
                //handle single value property
                object value = PtrReaders.ReadStruct(propertyValuePtr, propertyValueSize, propertyCsType);
                // A zero pointer means the property has no such bound, so null is passed instead
                // of reading memory.
                object minValue = propertyMinValuePtr == IntPtr.Zero ? null : PtrReaders.ReadStruct(propertyMinValuePtr, propertyValueSize, propertyCsType);
                object maxValue = propertyMaxValuePtr == IntPtr.Zero ? null : PtrReaders.ReadStruct(propertyMaxValuePtr, propertyValueSize, propertyCsType);
                SendPropertyUpdate(propertyPath, channel, trace, value, minValue, maxValue);
            }
            else
            {
                propertyCsType = _TypeNameToCSType.GetListTypeByName(propertyType);

                if (propertyCsType != null)   //handle list property
                {
                    if (propertyMinValuePtr != IntPtr.Zero || propertyMaxValuePtr != IntPtr.Zero)
                        log.Warn("Array property contains Min / Max values");
                    // The list branch reads the whole buffer as a list of the element type, using
                    // propertyValueSize as the buffer length.
                    var values = PtrReaders.ReadList(propertyCsType, propertyValuePtr, propertyValueSize);
                    object minValue = propertyMinValuePtr == IntPtr.Zero ? null : PtrReaders.ReadStruct(propertyMinValuePtr, propertyValueSize, propertyCsType);
                    object maxValue = propertyMaxValuePtr == IntPtr.Zero ? null : PtrReaders.ReadStruct(propertyMaxValuePtr, propertyValueSize, propertyCsType);
                    
                    SendPropertyUpdate(propertyPath, channel, trace, values, minValue, maxValue);
                }
                else
                {
                    log.Warn("path : "+ propertyPath + ", " + propertyType + " is  not registered");
                }
            }
        }

        /// <summary>
        /// Routes marker paths to the marker callback and everything else to PropertyUpdate. A
        /// channel or trace of 255 becomes null for ordinary properties, while marker updates get
        /// the raw numbers. Any exception from the subscriber or from marker parsing is logged and
        /// swallowed so it does not propagate into the native caller, except under a debugger,
        /// where it is rethrown to stop at the fault.
        /// </summary>
        private void SendPropertyUpdate(string propertyPath, Int32 channel, Int32 trace, object value, object minValue, object maxValue)
        {
            try
            {
                if (IsMarkerPath(propertyPath))
                {
                    HandleMarkerPropertyUpdate(propertyPath, channel, trace, value, minValue, maxValue);
                }
                else
                {
                    _vnaApiCallbacks.PropertyUpdate(propertyPath, 
                        channel == 255 ? (int?) null : channel,
                        trace == 255 ? (int?)null : trace, 
                        value, minValue, maxValue);
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("OnPropertyUpdateCallback: propertyPath={0}", propertyPath), e);
                if (Debugger.IsAttached)
                {
                    throw;
                }
            }
        }

        private static bool IsMarkerPath(string propertyPath)
        {
            return propertyPath.StartsWith(MARKER_PATH_BASE);
        }

        /// <summary>
        /// Pulls the digits after the marker base out of the path and removes them so all markers
        /// share one path. For "state.Channel.Trace.marker3.Position" the group is "3",
        /// markerNumber is 3 and the path sent is "state.Channel.Trace.marker.Position". A path
        /// with no digits leaves an empty group, Int32.Parse throws, and SendPropertyUpdate's catch
        /// logs it.
        /// </summary>
        private void HandleMarkerPropertyUpdate(string propertyPath, Int32 channel, Int32 trace, object value, object minValue, object maxValue)
        {
            string markerNumberAsString = FindMarkerRegEx.Match(propertyPath).Groups["MarkerNumber"].Value;
            Int32 markerNumber = Int32.Parse(markerNumberAsString);
            propertyPath =  propertyPath.Replace(markerNumberAsString, "");
            _vnaApiCallbacks.MarkerPropertyUpdate(propertyPath, channel, trace, markerNumber, value, minValue, maxValue);
        }

        /// <summary>
        /// Receives one page of trace points, from startIndex to stopIndex, as dataLen
        /// ComplexPointStruct entries; the int from native is cast to DisplayDataType without a
        /// range check.
        /// </summary>
        void OnVnaPageCallbackint(Int32 channelNumber, Int32 traceNumber, Int32 startIndex, Int32 stopIndex,
            IntPtr ptr, Int32 dataLen, int displayDataTypeAsInt)
        {
            DisplayDataType displayDataType = (DisplayDataType)displayDataTypeAsInt;
            // Data is forwarded only with a subscriber and at least one point; a
            // calibration-response page that reaches the next branch is forwarded as an empty
            // list, while other pages that do not qualify here are logged and dropped.
            if (_vnaApiCallbacks != null && dataLen > 0)
            {
                var dataList = PtrReaders.ReadList<ComplexPointStruct>(ptr, dataLen);
                _vnaApiCallbacks.PageUpdate(channelNumber, traceNumber, startIndex, stopIndex, dataList, displayDataType);
            }
                else
                if (displayDataType == DisplayDataType.CALIBRATION_RESPONSE)
            {
                _vnaApiCallbacks.PageUpdate(channelNumber, traceNumber, startIndex, stopIndex, new List<ComplexPointStruct>(), displayDataType);

            }
            else
            {
                log.Warn("_vnaApiCallbacks == null");
                return;
            }
        }


        /// <summary>
        /// Receives the stimulus values of one channel, read as stimulusValuesLen doubles.
        /// </summary>
        void OnStimulusPointsCallback(Int32 channelNumber, IntPtr stimulusValuesPtr, Int32 stimulusValuesLen)
        {
            if (_vnaApiCallbacks == null)
            {
                log.Warn("_vnaApiCallbacks == null");
                return;
            }

            var stimlusPointsList = PtrReaders.ReadList<Double>(stimulusValuesPtr, stimulusValuesLen);
            _vnaApiCallbacks.StimulusPointsUpdate(channelNumber, stimlusPointsList);
        }

        /// <summary>
        /// Both arrays are read independently with their own lengths and delivered together in one
        /// TimeDomainStimulusValues object.
        /// </summary>
        void OnTimeDomainCallback(Int32 channelNumber, Int32 traceNumber, IntPtr timeDomainStimulusValues,
            Int32 timeDomainStimulusValuesLen, IntPtr lengthDomainStimulusValues, Int32 lengthDomainStimulusValuesLen)
        {
            if (_vnaApiCallbacks == null)
            {
                log.Warn("_vnaApiCallbacks == null");
                return;
            }

            var timeDomain = PtrReaders.ReadList<Double>(timeDomainStimulusValues, timeDomainStimulusValuesLen);
            var lengthDomain = PtrReaders.ReadList<Double>(lengthDomainStimulusValues, lengthDomainStimulusValuesLen);
            _vnaApiCallbacks.TimeDomainStimulusPointsUpdate(channelNumber, traceNumber, new TimeDomainStimulusValues
            {
                TimeDomainValues = timeDomain,
                LengthDomainValues = lengthDomain
            });
        }


        /// <summary>
        /// Only the error id is forwarded; message and description are not passed on.
        /// </summary>
        void OnAddErrorCallback(Int32 id, String message, String description)
        {
            if (_vnaApiCallbacks != null)
            {
                _vnaApiCallbacks.AddErrorUpdate(id);
            }
            else
            {
                log.Warn("_vnaApiCallbacks == null");
            }
        }

        void OnRemoveLastErrorCallback()
        {
            if (_vnaApiCallbacks != null)
            {
                _vnaApiCallbacks.RemoveErrorUpdate();
            }
            else
            {
                log.Warn("_vnaApiCallbacks == null");
            }
        }

        /// <summary>
        /// Replaces any previous subscriber. Each delegate is created and held by its field and
        /// GCHandle before its pointer is registered, so the native side never receives a pointer
        /// to a delegate nothing references.
        /// </summary>
        public void Subscribe(IVnaApiCallback vnaApiCallbacks)
        {
            log.Info("Subscribe");

            _vnaApiCallbacks = vnaApiCallbacks;

            // make sure the callback object is not disposed by GC
            _propertyUpdateCallback = OnPropertyUpdateCallback;
            _gch_propertyUpdateCallback = GCHandle.Alloc(_propertyUpdateCallback);
            VnaApi.RegisterPropertyUpdateCallback(Marshal.GetFunctionPointerForDelegate(_propertyUpdateCallback));
            _vnaPageCallback = OnVnaPageCallbackint;
            _gch_vnaPageCallback = GCHandle.Alloc(_vnaPageCallback);
            VnaApi.RegisterPageCallback(Marshal.GetFunctionPointerForDelegate(_vnaPageCallback));
            _stimulusPointsCallback = OnStimulusPointsCallback;
            _gch_frequenciesCallback = GCHandle.Alloc(_stimulusPointsCallback);
            VnaApi.RegisterStimulusPointsCallback(Marshal.GetFunctionPointerForDelegate(_stimulusPointsCallback));
            _timeDomainCallback = OnTimeDomainCallback;
            _gch_timeDomainCallback = GCHandle.Alloc(_timeDomainCallback);
            VnaApi.RegisterTimeDomainStimulusValuesCallback(Marshal.GetFunctionPointerForDelegate(_timeDomainCallback));

            _addErrorCallback = OnAddErrorCallback;
            _gch_addErrorCallback = GCHandle.Alloc(_addErrorCallback);
            VnaApi.RegisterAddErrorCallback(Marshal.GetFunctionPointerForDelegate(_addErrorCallback));

            _removeLastErrorCallback = OnRemoveLastErrorCallback;
            _gch_removeLastErrorCallback = GCHandle.Alloc(_removeLastErrorCallback);
            VnaApi.RegisterRemoveLastErrorCallback(Marshal.GetFunctionPointerForDelegate(_removeLastErrorCallback));
        }


        /// <summary>
        /// Native callbacks are unregistered before the subscriber is cleared and the handles are
        /// freed, so no callback can reach a freed delegate afterwards. GCHandle.Free throws
        /// InvalidOperationException on a handle that was never allocated or is already freed, so
        /// this must only follow a Subscribe and must not be called twice in a row.
        /// </summary>
        public void Unsubscribe()
        {
            log.Info("Unsubscribe");
            VnaApi.UnregisterAllCallbacks();
            _vnaApiCallbacks = null;

            _gch_propertyUpdateCallback.Free();
            _gch_vnaPageCallback.Free();
            _gch_frequenciesCallback.Free();
            _gch_timeDomainCallback.Free();
            _gch_addErrorCallback.Free();
            _gch_removeLastErrorCallback.Free();
        }

        /// <summary>
        /// Set by Subscribe and cleared by Unsubscribe; the handlers read it on every native
        /// callback.
        /// </summary>
        private IVnaApiCallback _vnaApiCallbacks = null;

        private static readonly ILog log = LogManager.GetLogger("VnaApiWrapper");

        private static readonly string MARKER_PATH_BASE = "state.Channel.Trace.marker";
        
        /// <summary>
        /// The named group captures the digits right after the marker base; \d* also matches zero
        /// digits, which yields an empty group.
        /// </summary>
        private static readonly Regex FindMarkerRegEx = new 
            Regex(MARKER_PATH_BASE+"(?<MarkerNumber>\\d*)", RegexOptions.Compiled);


        /// <summary>
        /// Splits on ';', sends each part with leading whitespace trimmed, and returns only the
        /// response to the last part. For "A; B?" it sends "A" then "B?" and returns the reply to
        /// "B?".
        /// </summary>
        public string SendScpiCommand(string scpiCmd)
        {
            string resp = "";
            foreach( string cmd in scpiCmd.Split(';'))
            {
                resp = VnaApi.SendScpiCmd(cmd.TrimStart());
            }
            return resp;
        }

        public void GetAllVnaErrors()
        {
            VnaApi.GetAllErrors();
        }

        public void VnaDebugTrace(TRACE_SEVERITY severity, string funcName, string message)
        {
            VnaApi.DebugTrace(severity, funcName, message);
        }

        public void VnaApiInitialize()
        {
            VnaApi.VnaApiInitialize();
        }

        public void VnaApiDeinitialize()
        {
            VnaApi.VnaApiDeinitialize();
        }

        public void VnaSetDebugTraceSeverity(TRACE_SEVERITY severity)
        {
            VnaApi.SetTraceSeverity(severity);
        }

        public TRACE_SEVERITY VnaGetDebugTraceSeverity()
        {
            // The native severity comes back as a number and is cast to the enum.
            return (TRACE_SEVERITY)VnaApi.GetTraceSeverity();
        }
    }
}
