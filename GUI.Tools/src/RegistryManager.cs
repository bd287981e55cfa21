using System;
using System.Threading;
using Microsoft.Win32;

namespace GUI.Tools
{
    /// <summary>
    /// Per-user settings of the instrument and of the T-Cal module, kept under HKEY_CURRENT_USER.
    /// </summary>
    public static class RegistryManager
    {
        private const string Root = @"Software\VnaApplication\";

        public static UsbRegistry Instrument { get; } = new UsbRegistry(Root + "Instrument");

        public static UsbRegistry Tcal { get; } = new UsbRegistry(Root + "Tcal");
    }

    /// <summary>
    /// Settings of one kind of USB device: the language, the reconnect-automatically flag, the last
    /// connected device and the names the user gave to devices (one sub key per UID).
    /// </summary>
    public class UsbRegistry
    {
        private readonly string _keyPath;
        private readonly AutoResetEvent _nameChanged = new AutoResetEvent(false);
        private readonly AutoResetEvent _reconnectChanged = new AutoResetEvent(false);

        public UsbRegistry(string keyPath)
        {
            _keyPath = keyPath;
        }

        /// <summary>Signalled when a device name changes.</summary>
        public WaitHandle NameChangedEvent => _nameChanged;

        /// <summary>Signalled when ConnectAutomatically changes.</summary>
        public WaitHandle ReconnectAutomaticlyEvent => _reconnectChanged;

        public string CurLang
        {
            get { return Read(_keyPath, "CurLang") as string ?? "en"; }
            set { Write(_keyPath, "CurLang", value ?? ""); }
        }

        public string LastConnectedInstrument
        {
            get { return Read(_keyPath, "LastConnectedInstrument") as string ?? ""; }
            set { Write(_keyPath, "LastConnectedInstrument", value ?? ""); }
        }

        public bool ConnectAutomatically
        {
            get { return Convert.ToInt32(Read(_keyPath, "ConnectAutomatically") ?? 1) != 0; }
            set
            {
                if (value == ConnectAutomatically)
                    return;
                Write(_keyPath, "ConnectAutomatically", value ? 1 : 0);
                _reconnectChanged.Set();
            }
        }

        /// <returns>the name given to the device, or null if none</returns>
        public string GetInstrumnetName(string uid)
        {
            return Read(DeviceKey(uid), "Name") as string;
        }

        public void SetInstrumnetName(string uid, string name)
        {
            Write(DeviceKey(uid), "Name", name ?? "");
            _nameChanged.Set();
        }

        public void RemoveInstrumnetKey(string uid)
        {
            Registry.CurrentUser.DeleteSubKeyTree(DeviceKey(uid), false);
            _nameChanged.Set();
        }

        private string DeviceKey(string uid) => _keyPath + @"\" + uid;

        private static object Read(string keyPath, string name)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(keyPath))
                return key?.GetValue(name);
        }

        private static void Write(string keyPath, string name, object value)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(keyPath))
                key.SetValue(name, value);
        }
    }
}
