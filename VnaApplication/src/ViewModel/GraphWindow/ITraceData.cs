/*
 * Exposes one trace's brush holder, observable collection of IPointData points, visibility flag
 * and data format, all read-only.
 */
using Telerik.Windows.Data;
using VnaApplication.Model;
using VnaApplication.Services.VnaApiInterface;

namespace VnaApplication.ViewModel.GraphWindow
{
    public interface ITraceData
    {
        IBrashHolder TraceColor { get; }
        RadObservableCollection<IPointData> Data { get;  }
        bool IsVisible { get;  }

        TRACE_DATA_FORMAT TraceDataFormat { get;  }
    }
}
