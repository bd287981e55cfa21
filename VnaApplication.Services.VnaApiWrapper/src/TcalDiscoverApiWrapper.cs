/*
 * Puts the IUSBDiscoverApi interface over a set of native discovery calls. Discovery, connection
 * queries and activation requests go straight to TcalDiscoverApi, and instrument updates come back
 * through a native callback. RegisterDiscoverCallback stores the managed listener, roots a
 * delegate with a GCHandle and gives its function pointer to native code. Each native call then
 * reaches OnDiscoverCallback, which unpacks a packed string buffer into InstrumentRecord objects
 * and passes them on with the update reason. UnRegisterCallBack clears the listener and frees the
 * handle, whether it is called directly or through Dispose or the finalizer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using VnaApplication.Services.VnaApiInterface;

namespace VnaApplication.Services.VnaApiWrapper
{
    public class TcalDiscoverApiWrapper : IUSBDiscoverApi, IDisposable
    {
        /// <summary>
        /// Holds the delegate whose function pointer is given to native code; the GCHandle below
        /// roots this same object.
        /// </summary>
        private USBDiscoverApi.DiscoverCallback _discoverCallback;
        /// <summary>
        /// Roots the delegate so the garbage collector cannot reclaim it while native code may
        /// still call through its pointer; it is freed only in UnRegisterCallBack.
        /// </summary>
        private GCHandle _gch_discoverCallback;

        #region IDiscoverApi Members

        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization; it still
        /// frees the delegate handle.
        /// </summary>
        ~TcalDiscoverApiWrapper()
        {
            Dispose(false);
        }

        public void DiscoverInstruments()
        {
            TcalDiscoverApi.Tcal_DiscoverInstruments();
        }

        public string GetConnectedInstrument()
        {
            return TcalDiscoverApi.Tcal_GetConnectedInstrument();
        }

        public IUSBDiscoverCallBack TcalDiscoverCallBack { get; private set; }

        public void RegisterDiscoverCallback(IUSBDiscoverCallBack tcalDiscoverCallBack)
        {
            TcalDiscoverCallBack = tcalDiscoverCallBack;

            // The delegate is stored and rooted before its pointer is taken, so the pointer passed
            // below refers to a live delegate.
            _discoverCallback = OnDiscoverCallback;
            _gch_discoverCallback = GCHandle.Alloc(_discoverCallback);

            TcalDiscoverApi.Tcal_RegisterDiscoverCallback(Marshal.GetFunctionPointerForDelegate(_discoverCallback));
        }
        
        #region Private Discover Functions

        /// <summary>
        /// Native callback target. instrumentListPtr points at a flat run of null-terminated ANSI
        /// strings, fourteen per instrument, in the fixed order read below; numberOfInstruments
        /// says how many records to read, and with zero an empty list is still delivered.
        /// </summary>
        private void OnDiscoverCallback(IntPtr instrumentListPtr, int numberOfInstruments, CONNECTION_UPDATE_REASON reason)
        {
            var instrumentInfoList = new List<InstrumentRecord>();
            IntPtr tmpPtr = instrumentListPtr;
            for (int i = 0; i < numberOfInstruments; i++)
            {
                var instrumentRecord = new InstrumentRecord();
                instrumentRecord.UID = Marshal.PtrToStringAnsi(tmpPtr);
                // Steps past the string and its terminator: a UID of "AB" moves the pointer 3
                // bytes. Length counts characters, so this relies on one byte per character.
                tmpPtr = tmpPtr + instrumentRecord.UID.Length + 1;
                instrumentRecord.Manufacturer = Marshal.PtrToStringAnsi(tmpPtr);
                tmpPtr = tmpPtr + instrumentRecord.Manufacturer.Length + 1;
                instrumentRecord.ModelID = Marshal.PtrToStringAnsi(tmpPtr);
                tmpPtr = tmpPtr + instrumentRecord.ModelID.Length + 1;
                instrumentRecord.HWVersion = Marshal.PtrToStringAnsi(tmpPtr);
                tmpPtr = tmpPtr + instrumentRecord.HWVersion.Length + 1;
                instrumentRecord.HWRevision = Marshal.PtrToStringAnsi(tmpPtr);
                tmpPtr = tmpPtr + instrumentRecord.HWRevision.Length + 1;
                instrumentRecord.MaintenanceID = Marshal.PtrToStringAnsi(tmpPtr);
                tmpPtr = tmpPtr + instrumentRecord.MaintenanceID.Length + 1;
                instrumentRecord.SerialNumber = Marshal.PtrToStringAnsi(tmpPtr);
                tmpPtr = tmpPtr + instrumentRecord.SerialNumber.Length + 1;
                instrumentRecord.FirmwareVersion = Marshal.PtrToStringAnsi(tmpPtr);
                tmpPtr = tmpPtr + instrumentRecord.FirmwareVersion.Length + 1;
                instrumentRecord.Name = Marshal.PtrToStringAnsi(tmpPtr);
                tmpPtr = tmpPtr + instrumentRecord.Name.Length + 1;
                instrumentRecord.Capabilities = Marshal.PtrToStringAnsi(tmpPtr);
                tmpPtr = tmpPtr + instrumentRecord.Capabilities.Length + 1;
                string activationstr = Marshal.PtrToStringAnsi(tmpPtr);
                tmpPtr = tmpPtr + activationstr.Length + 1;
                // Enum.Parse accepts a member name or its numeric text; any other text throws, and
                // the listener is not called for this update.
                instrumentRecord.ActivationStatus = (ActivationStatus)(Enum.Parse(typeof(ActivationStatus), activationstr));
                string connectedStr = Marshal.PtrToStringAnsi(tmpPtr);
                tmpPtr = tmpPtr + connectedStr.Length + 1;
                instrumentRecord.ConnectionStatus = (ConnectionStatus)(Enum.Parse(typeof(ConnectionStatus), connectedStr));

                string processStr = Marshal.PtrToStringAnsi(tmpPtr);
                tmpPtr = tmpPtr + processStr.Length + 1;
                // The process id arrives as decimal text; non-numeric text makes int.Parse throw.
                instrumentRecord.ProcessId = int.Parse(processStr);
                instrumentRecord.USB_UIDs = Marshal.PtrToStringAnsi(tmpPtr);
                tmpPtr = tmpPtr + instrumentRecord.USB_UIDs.Length + 1;
                instrumentInfoList.Add(instrumentRecord);
            }

            // With no listener registered, the parsed list is dropped.
            TcalDiscoverCallBack?.DiscoveredInstruments(instrumentInfoList, reason);
        }

        #endregion

        public void UnRegisterCallBack()
        {
            TcalDiscoverCallBack = null;
            // IsAllocated prevents a double free, so this can run after an earlier unregister or
            // on a later Dispose path.
            if (_gch_discoverCallback.IsAllocated)
                _gch_discoverCallback.Free();
        }
        #endregion
        #region IDisposable Members

        private bool disposed = false;

        /// <summary>
        /// disposable logic.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {

            // Makes Dispose idempotent: calls after the first do nothing.
            if (disposed)
                return;
            if (disposing)
            {
            }

            // Runs on both the Dispose and finalizer paths, because the GCHandle must be released
            // either way.
            UnRegisterCallBack();
            disposed = true;

        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        public void ActivateInstrument(string instrumentID)
        {
            TcalDiscoverApi.Tcal_ActivateInstrument(instrumentID);
        }

        public void DeactivateInstrument(string instrumentID)
        {
            TcalDiscoverApi.Tcal_DeactivateInstrument(instrumentID);
        }
    }
}
