/*
 * Maps a trace data format to the chart kind used to draw it. Magnitude, phase, delay, SWR and
 * real/imaginary formats map to a rectangular chart, the S-prefixed and Smith formats to a Smith
 * chart, and the P-prefixed and polar formats to a polar chart.
 */
using VnaApplication.Services.VnaApiInterface;
using System;

namespace VnaApplication.Model.VnaStateTypes
{
    //
    // Converter for TRACE_DATA_FORMAT to trace style enum.
    //
    public class ChartTypes
    {
        public static ChartType DataFormatToChartType(TRACE_DATA_FORMAT dataFormat)
        {
            switch (dataFormat)
            {
                case TRACE_DATA_FORMAT.MLOGarithmic:
                case TRACE_DATA_FORMAT.PHASe:
                case TRACE_DATA_FORMAT.GDELay:
                case TRACE_DATA_FORMAT.MLINear:
                case TRACE_DATA_FORMAT.SWR:
                case TRACE_DATA_FORMAT.UPHase:
                case TRACE_DATA_FORMAT.PPHase:
                case TRACE_DATA_FORMAT.REAL:
                case TRACE_DATA_FORMAT.IMAGinary:
                    return ChartType.Rectangular;
                case TRACE_DATA_FORMAT.SLINear:
                case TRACE_DATA_FORMAT.SMITh:
                case TRACE_DATA_FORMAT.SLOGarithmic:
                case TRACE_DATA_FORMAT.SADMittance:
                case TRACE_DATA_FORMAT.SCOMplex:
                    return ChartType.Smith;
                case TRACE_DATA_FORMAT.PLINear:
                case TRACE_DATA_FORMAT.PLOGarithmic:
                case TRACE_DATA_FORMAT.POLar:
                    return ChartType.Polar;
                // Any format not listed above ends here and throws ArgumentException. A new
                // TRACE_DATA_FORMAT member needs its own case before callers can use it.
                default:
                    throw new ArgumentException(string.Format("Unsupported dataformat Enum{0}", dataFormat));
            }
        }
    }
}
