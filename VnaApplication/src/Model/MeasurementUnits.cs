/*
 * Derives the display units for one VNA trace from its measurement parameter, data format and
 * phase format, and turns raw numbers into typed values that carry those units. The constructor
 * stores the three inputs and then computes the primary, secondary and per-division units. All
 * properties have private setters and are set only on that path, so an instance does not change
 * afterwards. Unit choice first sorts the parameter into a ratio group or a power group, then
 * switches on the data format.
 */
using System;
using VnaApplication.Services.VnaApiInterface;

namespace VnaApplication.Model
{
    public class MeasurementUnits : IComparable
    {
        /// <summary>
        /// Unit of the main value of each point, such as magnitude, phase or delay.
        /// </summary>
        public MeasurementUnit PrimaryValueUnit { get; private set; }
        /// <summary>
        /// Unit of the second value for two-value formats such as SLINear or SMITh. Single-value
        /// formats get Angle_not_applicable_Value, which the conversion methods reject.
        /// </summary>
        public MeasurementUnit SecondaryValueUnit { get; private set; }
        /// <summary>
        /// Unit for the per-division scale. It usually equals PrimaryValueUnit, except on
        /// Smith-type charts and dBm axes.
        /// </summary>
        public MeasurementUnit ScaleDivUnits { get; private set; }
        public TRACE_PHASE_FORMAT TracePhaseFormat { get; private set; }
        public TRACE_DATA_FORMAT TraceDataFormat { get; private set; }
        public MeasurementParameter MeasurementParameter { get; private set; }


        public MeasurementUnits(MeasurementParameter measurementParameter, TRACE_DATA_FORMAT dataFormat, TRACE_PHASE_FORMAT phaseFormat)
        {
            MeasurementParameter = measurementParameter;
            TraceDataFormat = dataFormat;
            TracePhaseFormat = phaseFormat;
            // The three inputs are assigned first because the calculation reads them. An
            // unsupported format or parameter throws NotSupportedException out of the constructor.
            CalculateMesurmentUnits();
        }

        /// <summary>
        /// Log formats use dB for S-parameters, which are ratios, and dBm for the others. Linear
        /// formats use unitless for S-parameters and W for the others. For example, MLOG on S21
        /// gives dB and MLOG on R1 gives dBm.
        /// </summary>
        private void CalculateMesurmentUnits()
        {            
            // The group and the phase unit are worked out before the switch so every case can pick
            // from them. IsMeasurementSParam throws on an unknown parameter even for formats like
            // SMITh that never use the group.
            var isSParam = IsMeasurementSParam();
            // Any phase format other than DEGrees yields radians.
            var phaseUnit = TracePhaseFormat == TRACE_PHASE_FORMAT.DEGrees ? MeasurementUnit.Angle_deg_Value : MeasurementUnit.Angle_rad_Value;
            // powerDbUnit is the log-scale unit of the group and powerDbmUnit is its linear one.
            // For example, MLINear on S21 gives unitless and MLINear on R1 gives W.
            var powerDbUnit = isSParam ? MeasurementUnit.Power_dB_Value : MeasurementUnit.Power_dBm_Value;
            var powerDbmUnit = isSParam ? MeasurementUnit.UnitLess_Value : MeasurementUnit.Power_W_Value;
        
            switch (TraceDataFormat)
            {
                case TRACE_DATA_FORMAT.MLOGarithmic:
                    PrimaryValueUnit = powerDbUnit;
                    SecondaryValueUnit = MeasurementUnit.Angle_not_applicable_Value;
                    break;
                case TRACE_DATA_FORMAT.PHASe:
                case TRACE_DATA_FORMAT.UPHase:
                case TRACE_DATA_FORMAT.PPHase:                                                            
                    PrimaryValueUnit = phaseUnit;
                    SecondaryValueUnit = MeasurementUnit.Angle_not_applicable_Value;
                    break;
                case TRACE_DATA_FORMAT.GDELay:
                    PrimaryValueUnit = MeasurementUnit.Time_Value;
                    SecondaryValueUnit = MeasurementUnit.Angle_not_applicable_Value;
                    break;
                // Two-value formats pair a primary unit with phaseUnit as secondary. SLOGarithmic
                // and PLOGarithmic use the group's log unit as primary instead of unitless.
                case TRACE_DATA_FORMAT.SLINear:
                    PrimaryValueUnit = MeasurementUnit.UnitLess_Value;
                    SecondaryValueUnit = phaseUnit;
                    break;
                case TRACE_DATA_FORMAT.SLOGarithmic:
                    PrimaryValueUnit = powerDbUnit;
                    SecondaryValueUnit = phaseUnit;
                    break;
                case TRACE_DATA_FORMAT.SCOMplex:
                    PrimaryValueUnit = MeasurementUnit.UnitLess_Value;
                    SecondaryValueUnit = MeasurementUnit.UnitLess_Value;
                    break;
                // SMITh gives both values as Resistance_Ohm and SADMittance gives both as
                // Conductance_Sm, whatever the parameter or phase format.
                case TRACE_DATA_FORMAT.SMITh:
                    PrimaryValueUnit = MeasurementUnit.Resistance_Ohm;
                    SecondaryValueUnit = MeasurementUnit.Resistance_Ohm;
                    break;
                case TRACE_DATA_FORMAT.SADMittance:                    
                    PrimaryValueUnit = MeasurementUnit.Conductance_Sm;
                    SecondaryValueUnit = MeasurementUnit.Conductance_Sm;                    
                    break;
                case TRACE_DATA_FORMAT.PLINear:                                        
                    PrimaryValueUnit = MeasurementUnit.UnitLess_Value;
                    SecondaryValueUnit = phaseUnit;
                    break;
                case TRACE_DATA_FORMAT.PLOGarithmic:    
                    PrimaryValueUnit = powerDbUnit;
                    SecondaryValueUnit = phaseUnit;
                    break;
                case TRACE_DATA_FORMAT.POLar:
                    PrimaryValueUnit = MeasurementUnit.UnitLess_Value;
                    SecondaryValueUnit = MeasurementUnit.UnitLess_Value;
                    break;
                case TRACE_DATA_FORMAT.MLINear:
                    PrimaryValueUnit = powerDbmUnit;
                    SecondaryValueUnit = MeasurementUnit.Angle_not_applicable_Value;
                    break;
                case TRACE_DATA_FORMAT.SWR:
                    PrimaryValueUnit = MeasurementUnit.UnitLess_Value;
                    SecondaryValueUnit = MeasurementUnit.Angle_not_applicable_Value;
                    break;
                // REAL and IMAGinary take the group's linear unit, like MLINear.
                case TRACE_DATA_FORMAT.REAL:
                    PrimaryValueUnit = powerDbmUnit;
                    SecondaryValueUnit = MeasurementUnit.Angle_not_applicable_Value;
                    break;
                case TRACE_DATA_FORMAT.IMAGinary:
                    PrimaryValueUnit = powerDbmUnit;
                    SecondaryValueUnit = MeasurementUnit.Angle_not_applicable_Value;
                    break;
                // Any format without a case throws, so a new TRACE_DATA_FORMAT value needs a case
                // here before a trace using it can be built.
                default:
                    throw new NotSupportedException($"This {TraceDataFormat} Not supported" );
            }

            // This runs after the switch because the dBm test reads PrimaryValueUnit. Smith-type
            // charts, as DataFormatToChartType classifies them, use U_FS_Value. A dBm axis is
            // scaled in dB per division, so MLOG on R1 gives a dBm primary and a dB scale. Every
            // other format reuses the primary unit, so MLOG on S21 gives dB for both.
            if (VnaStateTypes.ChartTypes.DataFormatToChartType(TraceDataFormat) == VnaStateTypes.ChartType.Smith)
            {
                ScaleDivUnits = MeasurementUnit.U_FS_Value;
            }
            else if (PrimaryValueUnit == MeasurementUnit.Power_dBm_Value)
            {
                ScaleDivUnits = MeasurementUnit.Power_dB_Value;
            }
            else
                ScaleDivUnits = PrimaryValueUnit;
        }

        /// <summary>
        /// A and B are grouped with the S-parameters, so they get dB or unitless. Sparam, Test,
        /// Referece, C, D and R1-R4 get dBm or W. Any other value throws.
        /// </summary>
        private bool IsMeasurementSParam()
        {
            switch (MeasurementParameter)
            {
                case MeasurementParameter.A:
                case MeasurementParameter.B:
                case MeasurementParameter.S11:
                case MeasurementParameter.S12:
                case MeasurementParameter.S13:
                case MeasurementParameter.S14:
                case MeasurementParameter.S21:
                case MeasurementParameter.S22:
                case MeasurementParameter.S23:
                case MeasurementParameter.S24:
                case MeasurementParameter.S31:
                case MeasurementParameter.S32:
                case MeasurementParameter.S33:
                case MeasurementParameter.S34:
                case MeasurementParameter.S41:
                case MeasurementParameter.S42:
                case MeasurementParameter.S43:
                case MeasurementParameter.S44:
                    return true;
                case MeasurementParameter.Sparam:
                case MeasurementParameter.Test:
                case MeasurementParameter.Referece:
                case MeasurementParameter.C:
                case MeasurementParameter.D:
                case MeasurementParameter.R1:
                case MeasurementParameter.R2:
                case MeasurementParameter.R3:
                case MeasurementParameter.R4:
                    return false;
                default:
                    throw new NotSupportedException($"This {MeasurementParameter} Not supported");
            }
        }

        /// <summary>
        /// Works only as an equality test over all six properties. It returns 0 when every property
        /// matches, and -1 on the first difference or when obj is null or not a MeasurementUnits.
        /// It never returns 1, so two differing instances each compare as -1 against the other.
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = obj as MeasurementUnits;

            if (other == null)
                return -1;

            if (PrimaryValueUnit != other.PrimaryValueUnit)
                return -1;

            if (SecondaryValueUnit != other.SecondaryValueUnit)
                return -1;

            if (ScaleDivUnits != other.ScaleDivUnits)
                return -1;

            if (TracePhaseFormat != other.TracePhaseFormat)
                return -1;

            if (TraceDataFormat != other.TraceDataFormat)
                return -1;

            if (MeasurementParameter != other.MeasurementParameter)
                return -1;
            return 0;
        }

        /// <summary>
        /// Wraps value in the type for PrimaryValueUnit. A secondary value must go through the
        /// static overload with SecondaryValueUnit.
        /// </summary>
        public VnaStateTypes.ValueWithUnits ConvertMeasurementUnitToValueWithUnits(double value)
        {
            return ConvertMeasurementUnitToValueWithUnits(value, PrimaryValueUnit);
        }
        
        /// <summary>
        /// Each supported unit maps to one ValueWithUnits subtype built from value.
        /// Angle_not_applicable_Value and any unit without a case throw NotSupportedException, so
        /// the secondary unit of a single-value format cannot be converted.
        /// </summary>
        public static VnaStateTypes.ValueWithUnits ConvertMeasurementUnitToValueWithUnits(double value, MeasurementUnit units)
        {
            switch (units)
            {
                case MeasurementUnit.Angle_deg_Value:
                    return new VnaStateTypes.AngleDeg(value);
                case MeasurementUnit.Power_dB_Value:
                    return new VnaStateTypes.PowerDb(value);
                case MeasurementUnit.Angle_rad_Value:
                    return new VnaStateTypes.AngleRad(value);
                case MeasurementUnit.Time_Value:
                    return new VnaStateTypes.Time(value);
                case MeasurementUnit.Power_dBm_Value:
                    return new VnaStateTypes.PowerDbm(value);
                case MeasurementUnit.Power_W_Value:
                    return new VnaStateTypes.PowerWatt(value);
                case MeasurementUnit.Conductance_Sm:
                    return new VnaStateTypes.Conductance(value);
                case MeasurementUnit.Resistance_Ohm:
                    return new VnaStateTypes.Resistance(value);
                case MeasurementUnit.U_FS_Value:
                    return new VnaStateTypes.U_FS(value);
                case MeasurementUnit.UnitLess_Value:
                    return new VnaStateTypes.UnitLess(value);
                case MeasurementUnit.Angle_not_applicable_Value:
                default:
                    throw new NotSupportedException($"YaxisUnits.PrimaryValueUnit ({units}) is not supprted");
            }
        }

    }
}
