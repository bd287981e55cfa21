/*
 * Converts structs and enums from the VnaApiInterface layer into model state types through a
 * family of Convert overloads. The argument's type picks the overload, at compile time or, in the
 * list converter, at runtime through dynamic. Identity overloads let primitives and values already
 * in model form pass through unchanged. Unit enum converters map each known member and log, then
 * throw, on anything else. ConvertStimulusValue reads the current channel and trace state from
 * ViewModelLocator to decide which unit type a raw stimulus number becomes.
 */
using System;
using System.Linq;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel;

namespace VnaApplication.Model
{
    public static class ContructToPropertyType
    {
        /// <summary>
        /// Used only by the unit enum converters, which log before throwing.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("ContructToPropertyType");

        #region Frequency converters

        /// <summary>
        /// Maps the four frequency units one to one; any other value, such as an integer cast into
        /// the enum, is logged and raises a plain Exception.
        /// </summary>
        public static VnaStateTypes.Frequency.Units Convert(FrequencyUnitsEnum e)
        {
            switch (e)
            {
                case FrequencyUnitsEnum.HZ:
                    return VnaStateTypes.Frequency.Units.Hz;
                case FrequencyUnitsEnum.KHZ:
                    return VnaStateTypes.Frequency.Units.kHz;
                case FrequencyUnitsEnum.MHZ:
                    return VnaStateTypes.Frequency.Units.MHz;
                case FrequencyUnitsEnum.GHZ:
                    return VnaStateTypes.Frequency.Units.GHz;
                default:
                    log.Error("Unable to convert" + e);
                    throw new Exception("Unable to convert" + e);
            }
        }

        public static Frequency Convert(FrequencyStruct value)
        {
            // Builds the Frequency in the struct's own unit and passes it through Normalize; the
            // `as` cast yields null if Normalize returns something other than a Frequency.
            return (new Frequency(value.value, Convert(value.unit))).Normalize as Frequency;
        }

        #endregion

        #region PowerDbm coverters

        /// <summary>
        /// The number is taken as already being in dBm, so no scaling is applied; the dB, dB/GHz
        /// and dBm/Hz converters below follow the same pattern.
        /// </summary>
        public static PowerDbm Convert(PowerStruct value)
        {
            return new PowerDbm(value.Value, PowerDbm.Units.dBm);
        }

        #endregion

        #region PowerDb coverters

        public static PowerDb Convert(GainStruct value)
        {
            return new PowerDb(value.Value, PowerDb.Units.dB);
        }

        #endregion

        #region PowerDbGhz coverters

        public static PowerDbGhz Convert(DBPerGHzStruct value)
        {
            return new PowerDbGhz(value.Value, PowerDbGhz.Units.dBGhz);
        }

        #endregion

        #region PowerDbmHz coverters

        public static PowerDbmHz Convert(DBmPerHzStruct value)
        {
            return new PowerDbmHz(value.Value, PowerDbmHz.Units.dBmHz);
        }

        #endregion

        #region SweepSegment coverters

        public static SweepSegmentEntry Convert(SweepSegmentEntryStruct value)
        {
            // Each member goes to the Convert overload matching its field type. For IFBandwidth
            // the value is converted to a Frequency, and its unit is cast across enums by
            // underlying integer, so the result takes the FrequencyKhzHz.Units member with the
            // same numeric value.
            return new SweepSegmentEntry
            {
                Delay = Convert(value.Delay),
                IFBandwidth = new FrequencyKhzHz(Convert(value.IFBandwidth).Value, 
                    (FrequencyKhzHz.Units)Convert(value.IFBandwidth).ValueUnits),
                Mode = value.Mode,
                NumberOfPoints = Convert(value.NumberOfPoints),
                PowerLevel = Convert(value.PowerLevel),
                SegmentTime = Convert(value.SegmentTime),
                Start = Convert(value.Start),
                Stop = Convert(value.Stop)                
            };
        }        

        #endregion

        #region SegmentedSweepDescriptor converters

        public static SegmentedSweepDescriptor Convert(SegmentedSweepDescriptorStruct value)
        {
            // Every member is copied as is, with no unit conversion.
            return new SegmentedSweepDescriptor
            {
                DelayPerSegment = value.DelayPerSegment,
                IFBandwidthPerSegment = value.IFBandwidthPerSegment,
                Mode =  value.Mode,
                ModePerSegment =  value.ModePerSegment,
                NumberOfPoints =  value.NumberOfPoints,
                NumberOfSegments = value.NumberOfSegments,
                PowerPerSegment = value.PowerPerSegment,
                SegmentedTime = value.SegmentedTime,
                SweepTimePerSegment = value.SweepTimePerSegment
            };
        }

        #endregion

        #region Time converters

        /// <summary>
        /// Maps the three time units; any other value is logged and throws.
        /// </summary>
        public static Time.Units Convert(TimeUnitsEnum e)
        {
            switch (e)
            {
                case TimeUnitsEnum.MS:
                    return Time.Units.MS;
                case TimeUnitsEnum.SEC:
                    return Time.Units.SEC;
                case TimeUnitsEnum.US:
                    return Time.Units.US;
                default:
                    log.Error("Unable to convert" + e);
                    throw new Exception("Unable to convert" + e);
            }
        }

        public static Time Convert(TimeStruct value)
        {
            // Same pattern as the frequency converter: build in the struct's unit, then Normalize.
            return (new Time(value.value, Convert(value.unit))).Normalize as Time;
        }

        #endregion

        #region Simple coverters

        /// <summary>
        /// Gives primitive values a matching overload, so dispatch such as the dynamic call in the
        /// list converter resolves for them and returns them unchanged.
        /// </summary>
        public static bool Convert(bool value)
        {
            return value;
        }

        public static double Convert(double value)
        {
            return value;
        }

        public static uint Convert(uint value)
        {
            return value;
        }

        public static int Convert(int value)
        {
            return value;
        }

        public static string Convert(string value)
        {
            return value;
        }


        #endregion


        /// <summary>
        /// The real part becomes PrimaryValue and the imaginary part becomes SecondaryValue.
        /// </summary>
        public static ResponseValue Convert(ComplexPointStruct value)
        {
            return new ResponseValue()
            {
                PrimaryValue = value.Real,
                SecondaryValue = value.Imaginary
            };
        }

        public static ComparableList<object> Convert(System.Collections.Generic.List<object> value)
        {
            // Casting each element to dynamic picks the overload by its runtime type, and an
            // element with no matching overload throws RuntimeBinderException. Order is preserved,
            // and results are boxed back to object.
            return new ComparableList<object>(value.Select(e => (object)ContructToPropertyType.Convert((dynamic)e)));            
        }

        public static MarkerPoint Convert(MarkerPointStruct value, int channel, int trace)
        {            
            // The stimulus value and the graph response go through the overloads matching their
            // field types; channel and trace are passed straight to MarkerPoint.
            var respVal = Convert(value.ResponseValueFormatted);
            return new MarkerPoint(Convert(value.StimulusValue), channel, trace, Convert(value.ResponseValueGraph), respVal);
        }

        /// <summary>
        /// Picks a unit type from state. In a power sweep, zero span gives Time; otherwise the flag
        /// chooses dBm or dB. Otherwise, with time domain on, the display unit gives Time or
        /// Length, and with it off, zero frequency span gives Time while any other span gives Hz.
        /// Example: 1.5e9 with nonzero span and time domain off becomes Frequency(1.5e9 Hz), then
        /// Normalize.
        /// </summary>
        public static VnaStateTypes.ValueWithUnits ConvertStimulusValue(double value, int channel, int trace, bool useDbmInPowerSweep)
        {
            var state = ViewModelLocator.Instance.State;
            var sweepType = state.GetSweepType(channel);
            if (sweepType == SweepType.POWer)
            {
                // Read per channel by key path; a stored item that is not a ValueWithUnits makes
                // the direct cast throw.
                var powerSweepSpan =
                    (VnaStateTypes.ValueWithUnits) state.GetItemOrDefault("state.Channel.StimulusSettings.PowerSettings.Span", channel);
                                                    
                // Zero span means a power sweep at one level over time, so the axis is time.
                if (powerSweepSpan.Value == 0)
                {
                    return (new Time(value)).Normalize;
                }
                else
                {
                    // Casting the first arm to the base type gives both arms of the conditional a
                    // common type.
                    return useDbmInPowerSweep ? new PowerDbm(value) as VnaStateTypes.ValueWithUnits : new PowerDb(value);
                }
            }
            
            // Read before the time-domain check but used only when time domain is off.
            var span = (VnaStateTypes.ValueWithUnits) state.GetItemOrDefault("state.Channel.StimulusSettings.FrequencySettings.Span", channel);
            // The time-domain flag is per trace, so it is looked up with both channel and trace.
            var tdSweepEnabled = (bool) state.GetItemOrDefault("state.Channel.Trace.TimeDomainState.TimeDomainStateEnabled", channel, trace);
            if (tdSweepEnabled)
            {
                var timeDomainDisplayedUnits = (TIME_DOMAIN_DISPLAY_UNITS) state.GetItemOrDefault("state.Channel.Trace.TimeDomainState.TimeDomainDisplayUnits", channel, trace);
                if (timeDomainDisplayedUnits == TIME_DOMAIN_DISPLAY_UNITS.TIME)
                {
                    return (new Time(value)).Normalize;
                }
                else
                {
                    // In distance display the raw value is taken in metres before Normalize.
                    var res = (new Length(value, Length.Units.M)).Normalize;
                    return res;
                }

            }
            else
            {
                // Zero frequency span means a time sweep at a fixed frequency, so the value
                // becomes a Time.
                if (span.Value == 0)
                {
                    return (new Time(value)).Normalize;
                }
                else
                {
                    var res = (new Frequency(value, VnaStateTypes.Frequency.Units.Hz));
                    return res.Normalize;
                }
            }           

        }

        /// <summary>
        /// More identity overloads for types already in model form, so dynamic and nested dispatch
        /// resolve for them.
        /// </summary>
        public static LimitTableEntry Convert(LimitTableEntry value)
        {
            return value;
        }

        public static RippleTestResult Convert(RippleTestResult value)
        {
            return value;
        }

        public static LimitDisplayPointStruct Convert(LimitDisplayPointStruct value)
        {
            return value;
        }

        /// <summary>
        /// IsActive is filled from the struct's Type field.
        /// </summary>
        public static RippleBand Convert(RippleBandStruct value)
        {
            return new RippleBand()
            {
                BeginStimulus = value.BeginStimulus,
                EndStimulus = value.EndStimulus,
                MaxRipple = value.MaxRipple,
                IsActive = value.Type
            };
        }

        public static BandwidthMarker Convert(BandwidthMarkerStruct value)
        {
            return new BandwidthMarker()
            {
                IsActive = value.IsActive,
                ResponseValue = value.ResponseValue,
                StimulusValue = value.StimulusValue,
            };
        }

        /// <summary>
        /// Loss and Freq each go through the overload matching their field type.
        /// </summary>
        public static LossCompensation Convert(LossCompensationDataStruct value)
        {
            return new LossCompensation
            {
                Loss = Convert(value.Loss),
                Freq = Convert(value.Freq)
            };
        }

        public static PowerSensor Convert(PowerSensorStruct value)
        {
            return new PowerSensor
            {
                CalibrationFactor = Convert(value.CalibrationFactor),
                Freq = Convert(value.Freq)
            };
        }

        public static MeasurementUnits Convert(MeasurementUnits value)
        {
            return value;
        }

        /// <summary>
        /// All license fields are copied one to one, with no conversion.
        /// </summary>
        public static LicenseInfoItem Convert(Services.VnaApiInterface.LicenseInfoItemStruct other)
        {
            return new Model.VnaStateTypes.LicenseInfoItem
                {
                    ActiveFeatures = other.ActiveFeatures,
                    ActiveIDs = other.ActiveIDs,
                    AppIDs = other.AppIDs,
                    CheckedOut = other.CheckedOut,
                    CheckedOutDateGMT = other.CheckedOutDateGMT,
                    Description = other.Description,
                    ECCN = other.ECCN,
                    Enter = other.Enter,
                    ExpirationDate = other.ExpirationDate,
                    ExpirationDateGMT = other.ExpirationDateGMT,
                    Feature = other.Feature,
                    HostID = other.HostID,
                    ID = other.ID,
                    Meta = other.Meta,
                    Model = other.Model,
                    Serial = other.Serial,
                    SignatureString = other.SignatureString,
                    Type = other.Type,
                    Vendor = other.Vendor,
                    VerifyString = other.VerifyString    
                };
        }

    }
}
