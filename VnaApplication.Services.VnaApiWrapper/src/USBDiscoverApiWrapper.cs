/*
 * Adapts the native USBDiscoverApi to the IUSBDiscoverApi interface. Discovery,
 * connected-instrument queries and activation changes pass straight through. Registration roots a
 * managed delegate and hands its function pointer to the native side, which later calls
 * OnDiscoverCallback with a packed buffer of instrument strings. The callback turns that buffer
 * into InstrumentRecord objects and forwards them, with the reason, to the stored listener.
 * Unregistering, disposing or finalizing drops the listener and releases the delegate handle.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using VnaApplication.Services.VnaApiInterface;

namespace VnaApplication.Services.VnaApiWrapper
{
    public class USBDiscoverApiWrapper : IUSBDiscoverApi, IDisposable
    {
        /// <summary>
        /// The delegate behind the native function pointer; kept in a field so the same instance is
        /// both rooted and passed out.
        /// </summary>
        private USBDiscoverApi.DiscoverCallback _discoverCallback;
        /// <summary>
        /// Keeps the delegate reachable for the garbage collector while native code holds its
        /// pointer; released in UnRegisterCallBack.
        /// </summary>
        private GCHandle _gch_discoverCallback;

        #region IDiscoverApi Members

        /// <summary>
        /// Finalizer path: reached only when Dispose was skipped, and still releases the handle.
        /// </summary>
        ~USBDiscoverApiWrapper()
        {
            Dispose(false);
        }

        public void DiscoverInstruments()
        {
            USBDiscoverApi.DiscoverInstruments();
        }

        public string GetConnectedInstrument()
        {
            return USBDiscoverApi.GetConnectedInstrument();
        }

        public IUSBDiscoverCallBack USBDiscoverCallBack { get; private set; }

        public void RegisterDiscoverCallback(IUSBDiscoverCallBack usbDiscoverCallback)
        {
            USBDiscoverCallBack = usbDiscoverCallback;

            // Assigning the method group creates the delegate instance that must stay alive for as
            // long as native code may call it.
            _discoverCallback = OnDiscoverCallback;
            _gch_discoverCallback = GCHandle.Alloc(_discoverCallback);

            USBDiscoverApi.RegisterDiscoverCallback(Marshal.GetFunctionPointerForDelegate(_discoverCallback));
        }
        
        #region Private Discover Functions

        /// <summary>
        /// Called from native code. The buffer holds consecutive null-terminated ANSI strings,
        /// fourteen per instrument in the order read below, repeated numberOfInstruments times; a
        /// count of zero yields an empty list that is still forwarded.
        /// </summary>
        private void OnDiscoverCallback(IntPtr instrumentListPtr, int numberOfInstruments, CONNECTION_UPDATE_REASON reason)
        {
            var instrumentInfoList = new List<InstrumentRecord>();
            IntPtr tmpPtr = instrumentListPtr;
            for (int i = 0; i < numberOfInstruments; i++)
            {
                var instrumentRecord = new InstrumentRecord();
                instrumentRecord.UID = Marshal.PtrToStringAnsi(tmpPtr);
                // Moves past the text plus its null byte: a 5-character UID advances 6 bytes. This
                // depends on each character taking one byte.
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
                // Text that matches neither a member name nor a number makes Enum.Parse throw, so
                // no update reaches the listener.
                instrumentRecord.ActivationStatus = (ActivationStatus)(Enum.Parse(typeof(ActivationStatus), activationstr));
                string connectedStr = Marshal.PtrToStringAnsi(tmpPtr);
                tmpPtr = tmpPtr + connectedStr.Length + 1;
                instrumentRecord.ConnectionStatus = (ConnectionStatus)(Enum.Parse(typeof(ConnectionStatus), connectedStr));

                string processStr = Marshal.PtrToStringAnsi(tmpPtr);
                tmpPtr = tmpPtr + processStr.Length + 1;
                // Decimal text; anything else makes int.Parse throw.
                instrumentRecord.ProcessId = int.Parse(processStr);
                instrumentRecord.USB_UIDs = Marshal.PtrToStringAnsi(tmpPtr);
                tmpPtr = tmpPtr + instrumentRecord.USB_UIDs.Length + 1;
                instrumentInfoList.Add(instrumentRecord);
            }

            // The null-conditional call skips delivery when no listener is set.
            USBDiscoverCallBack?.DiscoveredInstruments(instrumentInfoList, reason);
        }

        #endregion

        public void UnRegisterCallBack()
        {
            USBDiscoverCallBack = null;
            // Checking IsAllocated lets this run more than once without freeing the handle twice.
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

            // Guards against repeated disposal.
            if (disposed)
                return;
            if (disposing)
            {
            }

            // Called whether or not disposing is true, since the pinned delegate handle must be
            // released on the finalizer path as well.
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
            USBDiscoverApi.ActivateInstrument(instrumentID);
        }

        public void DeactivateInstrument(string instrumentID)
        {
            USBDiscoverApi.DeactivateInstrument(instrumentID);
        }

    }
}
