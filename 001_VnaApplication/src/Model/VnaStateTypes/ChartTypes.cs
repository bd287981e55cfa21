using VnaApplication.Services.VnaApiInterface;
using System;

namespace VnaApplication.Model.VnaStateTypes
{
    //
    // Converter for TRACE_DATA_FORMAT to trace style enum.
    //
    public class ChartTypes
    {
        /// <summary>
        /// Maps each trace data format to the chart it is drawn on. Several formats share a chart
        /// type.
        /// </summary>
        public static ChartType DataFormatToChartType(TRACE_DATA_FORMAT dataFormat)
        {
            switch (dataFormat)
            {
                case TRACE_DATA_FORMAT.DATA_FORMAT_MLOG:
                case TRACE_DATA_FORMAT.DATA_FORMAT_PHASE:
                case TRACE_DATA_FORMAT.DATA_FORMAT_GDELAY:
                case TRACE_DATA_FORMAT.DATA_FORMAT_SLIN:
                case TRACE_DATA_FORMAT.DATA_FORMAT_SLOG:
                case TRACE_DATA_FORMAT.DATA_FORMAT_SCOMPLEX:
                case TRACE_DATA_FORMAT.DATA_FORMAT_SMITH_R:
                case TRACE_DATA_FORMAT.DATA_FORMAT_REAL:
                case TRACE_DATA_FORMAT.DATA_FORMAT_IMAG:
                    // These are the scalar formats, plotted against stimulus on a rectangular
                    // chart.
                    return ChartType.Rectangular;
                case TRACE_DATA_FORMAT.DATA_FORMAT_SWR:
                case TRACE_DATA_FORMAT.DATA_FORMAT_IMPEDANCE:
                case TRACE_DATA_FORMAT.DATA_FORMAT_ADMITTANCE:
                case TRACE_DATA_FORMAT.DATA_FORMAT_SADMIT:
                case TRACE_DATA_FORMAT.DATA_FORMAT_SPLITC:
                    // These formats are drawn on a Smith chart.
                    return ChartType.Smith;
                case TRACE_DATA_FORMAT.DATA_FORMAT_PLINR:
                case TRACE_DATA_FORMAT.DATA_FORMAT_PLOGR:
                case TRACE_DATA_FORMAT.DATA_FORMAT_POLAR:
                    // These formats are drawn on a polar chart.
                    return ChartType.Polar;
                default:
                    // Any format not listed above throws, so adding a new TRACE_DATA_FORMAT value
                    // requires a case here.
                    throw new ArgumentException(string.Format("Unsupported dataformat Enum{0}", dataFormat));
            }
        }
    }
}
