/*
 * Tracks, per measurement channel, which calibration records are set and which calibration method
 * they belong to. Each status is keyed by subclass, port and record name. CalibrationState holds
 * one ChannelCalibrationState per zero-based channel. GetValue and SetValue build their key from
 * the current SelectedSubClass, so changing the subclass switches which statuses are read and
 * written without touching stored ones. Changing the subclass or clearing a channel raises
 * SubclassChanged with the current subclass.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using log4net;

namespace VnaApplication.Model.Calibration
{
  public class ChannelCalibrationState
  {
    /// <summary>
    /// Maps each record key to whether that record is set; absent keys read as false through
    /// CalibrationState.GetValue.
    /// </summary>
    public Dictionary<CalibrationRecordStatusKey, bool> Statuses { get; set; } = new Dictionary<CalibrationRecordStatusKey, bool>();
    public string MethodName { get; set; } = "DEADBEEF";

    /// <summary>
    /// Switching method drops every stored status; the parameterless overload below empties the
    /// statuses but keeps MethodName.
    /// </summary>
    public void Clear(string methodName) {
      MethodName = methodName;
      Statuses.Clear();
    }

    public void Clear() {
      Statuses.Clear();      
    }
  }
      
  public sealed class CalibrationState {
    private static readonly ILog _log = LogManager.GetLogger("CalibrationState");
      
    private int _SelectedSubClass;
   
    public CalibrationState() {
      RecordStatus = new List<ChannelCalibrationState>();
      // One entry per channel, so RecordStatus is indexed directly by channel number; an index
      // outside 0..NUMBER_OF_CHANNELS-1 makes the list indexer throw.
      for (int i = 0; i < Constants.NUMBER_OF_CHANNELS; i++)
        RecordStatus.Add( new ChannelCalibrationState());
    }

    public void Clear(int channel) {
      RecordStatus[channel].Clear();
      // Raised although the subclass did not change, carrying its current value.
      SubclassChanged?.Invoke(this, new SubclassChangeEventArgs(SelectedSubClass));
    }

    public bool SetMethod(int channel, string name) {
      // The same name returns false and leaves the statuses intact; a new name resets them through
      // Clear(name) and returns true.
      if (RecordStatus[channel].MethodName == name)
          return false;
      
      RecordStatus[channel].Clear(name);
      return true;
    }

    public int SelectedSubClass {
      get { return _SelectedSubClass; }
      set {
        _SelectedSubClass = value;
        // Raised on every assignment, including one that repeats the current value.
        SubclassChanged?.Invoke(this, new SubclassChangeEventArgs(SelectedSubClass));

      }
    }

    public event EventHandler<SubclassChangeEventArgs> SubclassChanged;

    public List<ChannelCalibrationState> RecordStatus { get; private set; }

    public bool GetValue(int channel, string port, string name) {
      var key = new CalibrationRecordStatusKey {
        SubClassId = SelectedSubClass,
        PortName = port,
        CalibrationRecordName = name
      };

      bool state;
      // A key never set for this subclass, port and name is reported as false.
      if (!RecordStatus[channel].Statuses.TryGetValue(key, out state)) {
        state = false;
      } 

      return state;
    }

    public void SetValue(int channel, string port, string name, bool newStatus) {
      var key = new CalibrationRecordStatusKey {
        SubClassId = SelectedSubClass,
        PortName = port,
        CalibrationRecordName = name
      };
      RecordStatus[channel].Statuses[key] = newStatus;
    }
  }


  public class CalibrationRecordStatusKey {
    public int SubClassId { get; set; }
    public string PortName { get; set; } // port1 port2
    public string CalibrationRecordName { get; set; } // DIRECTIVITY ,ISOLATION,RESPONSE_ISOLATION,SOURCE_MATCH,LOAD_MATCH,REFLECTION_TRACKING,TRANSMISSION_TRACKING

    public override bool Equals(object obj) {
      // Equal only when subclass, port name and record name all match; string Equals here is
      // ordinal and case-sensitive.
      var  item = (CalibrationRecordStatusKey) obj;
      return SubClassId.Equals(item.SubClassId) &&
        PortName.Equals(item.PortName) &&
          CalibrationRecordName.Equals(item.CalibrationRecordName);
    }
    
    public override int GetHashCode() {
      // XOR of the three hashes gives equal keys equal hashes, which the Dictionary lookups in
      // ChannelCalibrationState rely on.
      return SubClassId.GetHashCode() ^
      PortName.GetHashCode() ^
      CalibrationRecordName.GetHashCode();
    }

    public override string ToString() {
      return string.Format("subclass:{0}, PortName:{1}, CalibrationRecordName:{2}", SubClassId, PortName, CalibrationRecordName);
    }
    
  }
  public class SubclassChangeEventArgs : EventArgs
  {
    public int SbuClassId {get;set;}

    public SubclassChangeEventArgs(int subClassId)
    {
      SbuClassId = subClassId;
    }
  }
}
