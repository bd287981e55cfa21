/*
 * Gathers the dot-separated paths that name values in the instrument state tree under the state
 * root, grouped by topic. Most nest under state.Channel, state.Channel.Trace or
 * state.Channel.Trace.marker, so a path's level shows where its value sits, and others hang
 * directly under state. A few contain an empty [] segment, which leaves an index unspecified, or a
 * {0} composite-format placeholder that string.Format replaces with its argument.
 */
using VnaApplication.Model;

namespace VnaApplication.Model
{
    /// <summary>
    /// Without an access modifier this top-level class is internal, and as each member is const,
    /// its string is copied into the using code at compile time.
    /// </summary>
    static class StatePaths
    {
        /// <summary>
        /// TraceBase appends .Trace and MarkerBase appends .marker, so each base is a string prefix
        /// of the next and of the entries beneath it.
        /// </summary>
        public const string Channelbase = "state.Channel";
        public const string TraceBase = "state.Channel.Trace";
        /// <summary>
        /// The marker segment is lower case here and in every path that continues below it.
        /// </summary>
        public const string MarkerBase = "state.Channel.Trace.marker";
        /// <summary>
        /// Lies directly under state, outside any channel, while the trace count below lies inside
        /// state.Channel.
        /// </summary>
        public const string NumberOfChannels = "state.NumChannels";
        public const string NumberOfTraces = "state.Channel.NumberOfTraces";
        public const string MeasurementParameter = "state.Channel.Trace.MeasurementParameter";
        public const string MemoryMeasurementParameter = "state.Channel.Trace.MemoryMeasurementParameter";
        public const string DataFormat = "state.Channel.Trace.DataFormat";
        public const string TriggerSource = "state.TriggerSource";
        /// <summary>
        /// The constant's name and its final segment differ; the path ends in Output.
        /// </summary>
        public const string RfOutput = "state.Output";
        /// <summary>
        /// ActiveTrace sits under state.Channel, one level above the state.Channel.Trace entries.
        /// </summary>
        public const string ActiveTrace = "state.Channel.ActiveTrace";
        public const string MemoryOperation = "state.Channel.Trace.MemoryOperation";
        public const string EnableMemoryTraceDisplay = "state.Channel.Trace.EnableMemoryTraceDisplay";
        public const string EnableDataTraceDisplay = "state.Channel.Trace.EnableDataTraceDisplay";
        public const string PhaseFormat = "state.Channel.Trace.PhaseFormat";
        public const string EnableMaximizeActiveTrace = "state.Channel.EnableMaximizeActiveTrace";

        /// <summary>
        /// Power range paths under PowerSettings; the range appears both as Start and Stop and as
        /// Center and Span, the two forms SweepRangeDisplayMode names.
        /// </summary>
        public const string StartPower = "state.Channel.StimulusSettings.PowerSettings.Start";
        public const string StopPower = "state.Channel.StimulusSettings.PowerSettings.Stop";
        public const string SpanPower = "state.Channel.StimulusSettings.PowerSettings.Span";
        public const string CenterPower = "state.Channel.StimulusSettings.PowerSettings.Center";
        /// <summary>
        /// The four frequency range paths mirror the power ones, under FrequencySettings.
        /// </summary>
        public const string StartFrequncy = "state.Channel.StimulusSettings.FrequencySettings.Start";
        public const string StopFrequncy = "state.Channel.StimulusSettings.FrequencySettings.Stop";
        /// <summary>
        /// Sits directly under state.Channel, outside StimulusSettings, although declared among the
        /// frequency entries.
        /// </summary>
        public const string SweepDelay = "state.Channel.SweepDelay";
        public const string CenterFrequncy = "state.Channel.StimulusSettings.FrequencySettings.Center";
        public const string SpanFrequncy = "state.Channel.StimulusSettings.FrequencySettings.Span";
        public const string IfBW = "state.Channel.IfBandwidth";
        /// <summary>
        /// Despite its place among frequency entries, this path ends in PowerSettings.Frequency,
        /// inside the power group rather than FrequencySettings.
        /// </summary>
        public const string CW = "state.Channel.StimulusSettings.PowerSettings.Frequency";
        /// <summary>
        /// The point count lies directly under StimulusSettings, outside both range groups, as does
        /// the power level below.
        /// </summary>
        public const string NumberOfPoints = "state.Channel.StimulusSettings.NumberOfPoints";
        public const string PowerLevel = "state.Channel.StimulusSettings.PowerLevel";
        /// <summary>
        /// Requested and actual sweep time are two separate paths, both directly under
        /// state.Channel.
        /// </summary>
        public const string RequestedSweepTime = "state.Channel.RequestedSweepTime";
        public const string ActualSweepTime = "state.Channel.ActualSweepTime";
        public const string IsFactorySweepActive = "state.Channel.IsFactorySweepActive";
        public const string SegmentedSweepDescriptor = "state.Channel.StimulusSettings.SegmentedSweepDescriptor";
        /// <summary>
        /// The final segment is SweepSegments, not the constant's name.
        /// </summary>
        public const string SegmentedSweepSegments = "state.Channel.StimulusSettings.SweepSegments";

        //	Marker
        public const string ActiveMarkerIndex = "state.Channel.Trace.ActiveMarkerIndex";
        /// <summary>
        /// From here the marker paths continue MarkerBase with one more segment.
        /// </summary>
        public const string MarkerIsEnabled = "state.Channel.Trace.marker.Enabled";
        public const string MarkerIsActive = "state.Channel.Trace.marker.IsActive";
        public const string MarkerPoint = "state.Channel.Trace.marker.MarkerPoint";
        /// <summary>
        /// The final segment is Mode, not DeltaMode.
        /// </summary>
        public const string MarkerDeltaMode = "state.Channel.Trace.marker.Mode";
        public const string MarkerPeakExcursion = "state.Channel.Trace.marker.PeakExcursion";

        //  Scale
        public const string Scale_ReferencePosition = "state.Channel.Trace.ReferencePosition";
        /// <summary>
        /// Reference level and scale per division sit under state.Channel.Trace with the reference
        /// position.
        /// </summary>
        public const string Scale_ReferenceLevel = "state.Channel.Trace.ReferenceLevel";
        public const string Scale_ScalePerDivision = "state.Channel.Trace.ScalePerDivision";
        /// <summary>
        /// Unlike the other scale entries, the division count lies under state.Channel, not
        /// state.Channel.Trace.
        /// </summary>
        public const string Scale_ScaleNumberYDivisions = "state.Channel.NumberYDivisions";

        // Bandwidth Module Marker
        public const string BandwidthSearchThreshold = "state.Channel.Trace.marker.BandwidthSearchThreshold";
        /// <summary>
        /// Bandwidth result paths share the marker prefix; the notch group below repeats the
        /// threshold and three results with a Notch prefix instead.
        /// </summary>
        public const string BandwidthResultBandwidth = "state.Channel.Trace.marker.BandwidthResultBandwidth";
        public const string BandwidthResultCenterFreq = "state.Channel.Trace.marker.BandwidthResultCenterFreq";
        public const string BandwidthResultQVal = "state.Channel.Trace.marker.BandwidthResultQVal";

        // Notch Module Marker
        public const string NotchSearchThreshold = "state.Channel.Trace.marker.NotchSearchThreshold";
        /// <summary>
        /// Same layout as the bandwidth group: threshold, bandwidth, center frequency and QVal.
        /// </summary>
        public const string NotchResultBandwidth = "state.Channel.Trace.marker.NotchResultBandwidth";
        public const string NotchResultCenterFreq = "state.Channel.Trace.marker.NotchResultCenterFreq";
        public const string NotchResultQVal = "state.Channel.Trace.marker.NotchResultQVal";

        /// <summary>
        /// Both search enable flags follow the result groups and also sit under the marker segment.
        /// </summary>
        public const string BandwidthSearchEnable = "state.Channel.Trace.marker.BandwidthSearchEnable";
        public const string NotchSearchEnable = "state.Channel.Trace.marker.NotchSearchEnable";

        // Calibration//
        public const string CalibrationSelectedSubclass = "state.Channel.CalibrationState.SelectedSubclass";
        /// <summary>
        /// SelectedSubclass and ConfigSelectedSubclass are separate paths under the channel's
        /// CalibrationState.
        /// </summary>
        public const string CalibrationConfigSelectedSubclass = "state.Channel.CalibrationState.ConfigSelectedSubclass";
        public const string CalibrationKitNumber = "state.Channel.CalibrationState.KitNumber";
        public const string CalibrationMethodState = "state.Channel.CalibrationState.CalibrationMethodState";
        /// <summary>
        /// Tcal settings share the CalibrationState group with the kit number and method.
        /// </summary>
        public const string CalibrationTcalAutoOrientation = "state.Channel.CalibrationState.TcalAutoOrientation";
        public const string CalibrationTcalPath = "state.Channel.CalibrationState.TcalPath";
        public const string CalibrationTcalPortLabel = "state.Channel.CalibrationState.TcalPortLabel";

        //TCal
        public const string TcalCharacterizationID = "state.Channel.CalibrationState.TcalCharacterizationID";
        public const string TcalProgressPercent = "state.Channel.CalibrationState.TcalProgressPercent";
        public const string TcalUthru = "state.Channel.CalibrationState.TcalUthru";
        /// <summary>
        /// Unlike the Tcal entries just above, which sit under CalibrationState, this one lies at
        /// the state root, as does the warm flag below.
        /// </summary>
        public const string TcalIsTemperatureStable = "state.TcalIsTemperatureStable";

        public const string IsInstrumentWarm = "state.IsInstrumentWarm";

        //  instrument state
        public const string InstrumentMeasurementState = "state.InstrumentMeasurementState";

        /// <summary>
        /// The three reference clock paths all hang directly under state.
        /// </summary>
        public const string ReferenceClockSource = "state.ReferenceClockSource";
        public const string ReferenceClockAuto = "state.ReferenceClockAuto";
        public const string ReferenceClockLocked = "state.ReferenceClockLocked";

        public const string BarTextFontSize = "state.BarTextFontSize";

        // display menu
        public const string EnableDisplayChannelYLabel = "state.Channel.EnableDisplayChannelYLabel";
        /// <summary>
        /// These display settings lie at the root; the channel Y label flag above is the only one
        /// in this group under state.Channel.
        /// </summary>
        public const string EnableDisplayMenu = "state.EnableDisplayMenu";
        public const string DisplayColorScheme = "state.DisplayColorScheme";
        public const string EnableDisplayUpdate = "state.EnableDisplayUpdate";
        public const string EnableFrequencyDisplay = "state.EnableFrequencyDisplay";

        // Graph Windows
        public const string NumberOfGraphWindows = "state.NumberOfGraphWindows";
        /// <summary>
        /// ActiveWindow sits at the root beside the window count; the channel title flag below is
        /// channel-level.
        /// </summary>
        public const string ActiveWindow = "state.ActiveWindow";
        public const string EnableChannelTitleDisplay = "state.Channel.EnableChannelTitleDisplay";
        /// <summary>
        /// The empty brackets after GraphWindow leave the window index unspecified, and
        /// string.Format treats brackets as plain text, so the constant holds no placeholder.
        /// </summary>
        public const string GraphWindowActiveTrace = "state.GraphWindow[].ActiveTrace";
        public const string GraphWindowActiveChannel = "state.GraphWindow[].ChannelId";
        public const string WindowTitle = "state.GraphWindow[].WindowTitle";
        public const string WindowEnableWindowTitle = "state.GraphWindow[].EnableWindowTitle";

        public const string WindowChannelId = "state.GraphWindow[].ChannelId";
        /// <summary>
        /// TracesIds is another entry under the same GraphWindow[] segment.
        /// </summary>
        public const string WindowTracesIds = "state.GraphWindow[].TracesIds";
        public const string WindowEnableDisplayYLabel = "state.GraphWindow[].EnableDisplayYLabel";
        /// <summary>
        /// The image save path also sits under the GraphWindow[] segment, not at the root.
        /// </summary>
        public const string SaveImagePath = "state.GraphWindow[].SaveImagePath";

        public const string SplitToChannelsDisplayLayout = "state.SplitToChannelsDisplayLayout";
        public const string SplitToTacesDisplayLayout = "state.SplitToTacesDisplayLayout";

        // Bias Tee
        public const string BiasTeeStatus = "state.BiasTeeStatus";

        // Port LED Status
        public const string Port1LedStatus = "state.Port1LedStatus";
        public const string Port2LedStatus = "state.Port2LedStatus";
        public const string Port3LedStatus = "state.Port1LedStatus";
        public const string Port4LedStatus = "state.Port2LedStatus";

        public const string Impedance = "state.Impedance";

        public const string SimulatorNoiseFloor = "state.SimulatorNoiseFloor";

        public const string SweepType = "state.Channel.SweepType";
        /// <summary>
        /// The final segment is XSpacingMode, not the constant's name.
        /// </summary>
        public const string SegmentedSweepSpacingMode = "state.Channel.XSpacingMode";

        //PowerMeter
        public const string PowerMeterModel = "state.PowerMeterModel";
        public const string PowerMeterID = "state.PowerMeterID";

        /// <summary>
        /// These Format paths put {0} right after PortStates with no dot, so
        /// string.Format(PowerCalibrationErrorCorrectionEnableFormat, 1) gives
        /// state.Channel.CalibrationState.PowerCalibrationState.PortStates1.ErrorCorrectionEnable.
        /// </summary>
        public const string PowerCalibrationErrorCorrectionEnableFormat = "state.Channel.CalibrationState.PowerCalibrationState.PortStates{0}.ErrorCorrectionEnable";
        public const string PowerCalibrationAverageFactorFormat = "state.Channel.CalibrationState.PowerCalibrationState.PortStates{0}.AverageFactor";
        public const string PowerCalibrationLossEnableFormat = "state.Channel.CalibrationState.PowerCalibrationState.PortStates{0}.LossEnable";
        public const string PowerCalibrationToleranceFormat = "state.Channel.CalibrationState.PowerCalibrationState.PortStates{0}.Tolerance";
        /// <summary>
        /// Lies under InstrumentPowerCalibrationState at the root, outside any channel; the
        /// placeholder ends the path, so an argument of 2 gives
        /// state.InstrumentPowerCalibrationState.RCFactor2.
        /// </summary>
        public const string PowerCalibrationRcFactorFormat = "state.InstrumentPowerCalibrationState.RCFactor{0}";
        /// <summary>
        /// Holds a {0} placeholder though its name has no Format suffix, so the raw constant still
        /// contains the literal braces.
        /// </summary>
        public const string LossCompensationTable = "state.Channel.CalibrationState.PowerCalibrationState.PortStates{0}.LossCompensationTable";
        /// <summary>
        /// Also a placeholder path without the Format suffix, and root-level like RCFactor{0}.
        /// </summary>
        public const string PowerSensorTable = "state.InstrumentPowerCalibrationState.PowerSensorCalibrationTable{0}";

        // port extension

        public const string PortExtensionEnabled = "state.Channel.CalibrationState.PortExtensionEnabled";
        /// <summary>
        /// Medium, cutoff frequency and velocity factor lie directly under the channel's
        /// CalibrationState, outside the PortExtensionState[] entries below.
        /// </summary>
        public const string PortExtensionMedia = "state.Channel.CalibrationState.ElectricalDelayMedium";
        public const string PortExtensionCutoffFrequency = "state.Channel.CalibrationState.ElectricalDelayWGC";
        public const string PortExtensionVelocityFactor = "state.Channel.CalibrationState.VelocityFactor";
        /// <summary>
        /// Delay and DcLoss sit under PortExtensionState[], whose empty brackets leave the entry
        /// index open.
        /// </summary>
        public const string PortExtensionStateDelay = "state.Channel.CalibrationState.PortExtensionState[].Delay";
        public const string PortExtensionDcLoss = "state.Channel.CalibrationState.PortExtensionState[].DcLoss";
        /// <summary>
        /// Combines [] with {0}: string.Format(PortExtensionLossCorrectionEnableFormat, 2) gives
        /// state.Channel.CalibrationState.PortExtensionState[].LossCorrection2Enabled, replacing
        /// the braces and keeping the brackets.
        /// </summary>
        public const string PortExtensionLossCorrectionEnableFormat = "state.Channel.CalibrationState.PortExtensionState[].LossCorrection{0}Enabled";
        /// <summary>
        /// Same pattern: an argument of 1 yields PortExtensionState[].Loss1 here and
        /// PortExtensionState[].Freq1 in the next path.
        /// </summary>
        public const string PortExtensionLossFormat = "state.Channel.CalibrationState.PortExtensionState[].Loss{0}";
        public const string PortExtensionLossFreqFormat = "state.Channel.CalibrationState.PortExtensionState[].Freq{0}";

        // Electrical Delay in Trace
        public const string ElectricalDelayTime = "state.Channel.Trace.ElectricalDelayTime";
        /// <summary>
        /// Medium and WGC sit under the channel's CalibrationState, while the delay time and phase
        /// offset sit under state.Channel.Trace.
        /// </summary>
        public const string ElectricalDelayMedium = "state.Channel.CalibrationState.ElectricalDelayMedium";
        public const string ElectricalDelayWGC = "state.Channel.CalibrationState.ElectricalDelayWGC";
        public const string ElectricalDelayPhaseOffset = "state.Channel.Trace.ElectricalDelayPhaseOffset";

        //Averaging
        public const string AveragingCurrentCount = "state.Channel.AveragingCurrentCount";

        public const string AveragingCount = "state.Channel.AveragingCount";
        public const string AveragingEnabled = "state.Channel.AveragingEnabled";

        // trace port
        public const string TraceSourcePort = "state.Channel.Trace.SourcePort";
        public const string TraceReceivePort = "state.Channel.Trace.ReceivePort";

        public const string UserSParamsCorrectionStatus = "state.Channel.UserSParamsCorrectionStatus";
        public const string UserPowerCorrectionStatus = "state.Channel.UserPowerCorrectionStatus";

        public const string MeasurementStatus = "state.Channel.MeasurementStatus";

        /// <summary>
        /// The IsOperationBusy segment appears at the root here and under state.Channel in the next
        /// path, so the constant chosen sets the level.
        /// </summary>
        public const string InstrumentOperationBusy = "state.IsOperationBusy";
        public const string ChannelOperationBusy = "state.Channel.IsOperationBusy";
        public const string StateFileSaveAll = "state.StateFileSaveAll";
        
        /// <summary>
        /// Two empty [] segments leave both the kit index and the standard index open; the path is
        /// not under state.Channel.
        /// </summary>
        public const string CalKitDelay = "state.CalibrationKits[].Standards[].Delay";

        /// <summary>
        /// The search range bounds are marker-level, under the lower-case marker segment.
        /// </summary>
        public const string MarkerSearchRangeStart = "state.Channel.Trace.marker.SearchRangeStart";
        public const string MarkerSearchRangeStop = "state.Channel.Trace.marker.SearchRangeStop";

        public const string FatalSystemError = "state.FatalSystemError";
        /// <summary>
        /// The final segment is PortCount, not the constant's name.
        /// </summary>
        public const string NumberOfPorts = "state.PortCount";

        // limit lines
        public const string EnableDispalyLimitFailSign = "state.EnableDispalyLimitFailSign";
        /// <summary>
        /// Limit test entries are all trace-level except the fail-sign flag above, which sits at
        /// the root.
        /// </summary>
        public const string LimitTestTable = "state.Channel.Trace.LimitTestTable";
        public const string TestFailed = "state.Channel.Trace.TestFailed";
        public const string LimitTestEnable = "state.Channel.Trace.LimitTestEnable";
        public const string LimitTestEnableDisplayLines = "state.Channel.Trace.LimitTestEnableDisplayLines";
        /// <summary>
        /// Ends in an empty [] segment, leaving the display line index open; the count of these
        /// lines is a separate path.
        /// </summary>
        public const string LimitDisplayLines = "state.Channel.Trace.LimitDisplayLines[]";
        public const string LimitNumberOfDisplayLines = "state.Channel.Trace.NumLimitDisplayLines";
        public const string LimitLinesReady = "state.Channel.Trace.LimitLinesReady";

        // ripple test
        public const string RippleTestTable = "state.Channel.Trace.RippleTestTable";
        /// <summary>
        /// Ripple paths follow the limit layout: a table, enable flags, a display line list ending
        /// in [] and a separate line count.
        /// </summary>
        public const string RippleTestDisplayType = "state.Channel.Trace.RippleTestDisplayType";
        public const string RippleTestEnableDisplayLines = "state.Channel.Trace.RippleTestEnableDisplayLines";
        public const string RippleTestEnable = "state.Channel.Trace.RippleTestEnable";
        public const string RippleTestResults = "state.Channel.Trace.RippleTestResults";
        public const string RippleTestDisplayedBand = "state.Channel.Trace.RippleTestDisplayedBand";
        public const string RippleDisplayLines = "state.Channel.Trace.RippleDisplayLines[]";
        public const string RippleNumberOfDisplayLines = "state.Channel.Trace.NumRippleDisplayLines";

        // Bandwidth Test
        public const string BandwidthTestDisplayValues = "state.Channel.Trace.BandwidthTestDisplayValues";
        /// <summary>
        /// Bandwidth test paths sit directly under state.Channel.Trace, not under the marker
        /// segment used by the bandwidth search entries.
        /// </summary>
        public const string BandwidthTestEnable = "state.Channel.Trace.BandwidthTestEnable";
        public const string BandwidthTestDisplayMarker = "state.Channel.Trace.BandwidthTestDisplayMarker";
        public const string BandwidthTestResultBandwidth = "state.Channel.Trace.BandwidthTestResultBandwidth";
        public const string BandwidthTestMarker1 = "state.Channel.Trace.BandwidthTestMarker1";
        public const string BandwidthTestMarker2 = "state.Channel.Trace.BandwidthTestMarker2";
        public const string BandwidthTestMax = "state.Channel.Trace.BandwidthTestMax";
        public const string BandwidthTestMin = "state.Channel.Trace.BandwidthTestMin";

        //Options
        public const string Options = "state.Options";
        //Identification
        public const string PcHostId = "state.PcHostId";
        public const string InstrumentHostId = "state.InstrumentHostId";

        //Time Domain
        public const string TimeDomainStateEnabled = "state.Channel.Trace.TimeDomainState.TimeDomainStateEnabled";
        /// <summary>
        /// The time domain range uses the same Start, Stop, Span and Center quartet as the stimulus
        /// settings; the gate paths repeat it with Gate names.
        /// </summary>
        public const string TimeDomainStart = "state.Channel.Trace.TimeDomainState.TimeDomainStart";
        public const string TimeDomainStop = "state.Channel.Trace.TimeDomainState.TimeDomainStop";
        public const string TimeDomainSpan = "state.Channel.Trace.TimeDomainState.TimeDomainSpan";
        public const string TimeDomainCenter = "state.Channel.Trace.TimeDomainState.TimeDomainCenter";
        public const string TimeDomainDisplayUnits = "state.Channel.Trace.TimeDomainState.TimeDomainDisplayUnits";
        public const string TimeDomainTransformType = "state.Channel.Trace.TimeDomainState.TimeDomainTransformType";
        /// <summary>
        /// Gating paths share the TimeDomainState group with the time domain range.
        /// </summary>
        public const string GatingEnabled = "state.Channel.Trace.TimeDomainState.GatingEnabled";
        public const string GateStart = "state.Channel.Trace.TimeDomainState.GateStart";
        public const string GateStop = "state.Channel.Trace.TimeDomainState.GateStop";
        public const string GateSpan = "state.Channel.Trace.TimeDomainState.GateSpan";
        public const string GateCenter = "state.Channel.Trace.TimeDomainState.GateCenter";
        public const string GateType = "state.Channel.Trace.TimeDomainState.GateType";

    }

}
