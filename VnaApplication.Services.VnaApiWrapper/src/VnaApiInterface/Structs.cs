using System.Runtime.InteropServices;

namespace VnaApplication.Services.VnaApiInterface
{
    // Values read from native memory with Marshal.PtrToStructure (see PtrReaders): sequential
    // layout, enums 4 bytes, bool with the default 4-byte marshalling. Where the native field
    // order is not known, the order of the matching state class is used.

    /// <summary>
    /// One complex point (std::complex&lt;double&gt;), 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ComplexPointStruct
    {
        public double Real;
        public double Imaginary;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct FrequencyStruct
    {
        public double value;
        public FrequencyUnitsEnum unit;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TimeStruct
    {
        public double value;
        public TimeUnitsEnum unit;
    }

    /// <summary>
    /// Power in dBm.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PowerStruct
    {
        public double Value;
    }

    /// <summary>
    /// Gain in dB.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct GainStruct
    {
        public double Value;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DBPerGHzStruct
    {
        public double Value;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DBmPerHzStruct
    {
        public double Value;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct MarkerPointStruct
    {
        public double StimulusValue;
        public ComplexPointStruct ResponseValueGraph;
        public ComplexPointStruct ResponseValueFormatted;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SweepSegmentEntryStruct
    {
        public FrequencyStruct Start;
        public FrequencyStruct Stop;
        public uint NumberOfPoints;
        public FrequencyStruct IFBandwidth;
        public PowerStruct PowerLevel;
        public TimeStruct Delay;
        public SweepGeneration Mode;
        public TimeStruct SegmentTime;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SegmentedSweepDescriptorStruct
    {
        public double SegmentedTime;
        public SegmentedSweepSpanMode Mode;
        public bool IFBandwidthPerSegment;
        public bool PowerPerSegment;
        public bool DelayPerSegment;
        public bool ModePerSegment;
        public bool SweepTimePerSegment;
        public uint NumberOfSegments;
        public uint NumberOfPoints;
    }

    /// <summary>
    /// Limit line row: type, begin and end stimulus, begin and end response, as the limit table
    /// sends its rows.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LimitTableEntry : System.IComparable
    {
        public LIMIT_ENTRY_TYPE Type;
        public double BeginStimulus;
        public double EndStimulus;
        public double BeginResponse;
        public double EndResponse;

        /// <summary>State compares a reported table with the one it holds row by row (as IComparable):
        /// 0 when every field matches, else 1.</summary>
        public int CompareTo(object obj) => Equals(obj) ? 0 : 1;
    }

    /// <summary>
    /// Type is the band's on/off flag.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RippleBandStruct
    {
        public bool Type;
        public double BeginStimulus;
        public double EndStimulus;
        public double MaxRipple;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BandwidthMarkerStruct
    {
        public double StimulusValue;
        public double ResponseValue;
        public bool IsActive;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct LossCompensationDataStruct
    {
        public FrequencyStruct Freq;
        public PowerStruct Loss;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PowerSensorStruct
    {
        public FrequencyStruct Freq;
        public double CalibrationFactor;
    }

    /// <summary>
    /// Limit line point: stimulus index and value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LimitDisplayPointStruct
    {
        public int Index;
        public double Y;
    }

    /// <summary>
    /// Not read with PtrToStructure: PtrReaders.ReadStringStruct fills the public fields in
    /// declaration order, one zero-terminated ANSI string each.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LicenseInfoItemStruct
    {
        public string ActiveFeatures;
        public string ActiveIDs;
        public string AppIDs;
        public string CheckedOut;
        public string CheckedOutDateGMT;
        public string Description;
        public string ECCN;
        public string Enter;
        public string ExpirationDate;
        public string ExpirationDateGMT;
        public string Feature;
        public string HostID;
        public string ID;
        public string Meta;
        public string Model;
        public string Serial;
        public string SignatureString;
        public string Type;
        public string Vendor;
        public string VerifyString;
    }
}
