/*
 * Pairs a state path with the channel, trace and marker indices that address it. When the caller's
 * indices don't fit the path, the active channel and trace from MultiWindowManager are used
 * instead.
 */
using System.Linq;
using VnaApplication.Model;

namespace VnaApplication.ViewModel.Common
{
    public class PathWithParams
    {
        public int?[] Params { get; private set; }
        public string Path { get; private set; }

        /// <summary>
        /// ElementAtOrDefault yields null when too few indices exist, so a missing Trace or Marker
        /// reads as null.
        /// </summary>
        public int? Channel => Params?.ElementAtOrDefault(0);
        public int? Trace => Params?.ElementAtOrDefault(1);
        public int? Marker => Params?.ElementAtOrDefault(2);

        public PathWithParams(string path, params int?[] param)
        {
            Path = path;
            var activeParams = new[] { path.Contains(".Channel") ? (int?)MultiWindowManager.Instance.ActiveChannel : null, path.Contains(".Trace") ? (int?)MultiWindowManager.Instance.GetActiveTrace() : null }.Where(e=>e.HasValue).ToArray();
            // Supplied indices are kept only if their count equals the active indices plus the '['
            // count. Example: a path with .Channel and .Trace and no '[' needs exactly two; one or
            // three falls back to the active channel and trace.
            if (activeParams.Count() + path.Count(e=>e=='[') != param.Count())
                Params = activeParams;
            else
                Params = param;
        }

        public static PathWithParams GetActiveParams(string path)
        {
            var activeParams = new[] { path.Contains(".Channel") ? (int?)MultiWindowManager.Instance.ActiveChannel : null, path.Contains(".Trace") ? (int?)MultiWindowManager.Instance.GetActiveTrace() : null }.Where(e => e.HasValue).ToArray();
            return new PathWithParams(path, activeParams);
        }
    }
}
