/*
 * Every five seconds a timer removes unreferenced Messenger subscribers. When the memory logger is
 * enabled for Info, it also logs the process's paged memory size and the number of pending
 * dispatcher operations. That count goes up for each operation posted to the application
 * dispatcher and down when one completes or is aborted. Each of two memory thresholds is reported
 * once per instance. Static reflection helpers find fields and properties by name across a type's
 * base classes.
 */
using GalaSoft.MvvmLight;
using System;
using System.Threading;
using System.Diagnostics;

using log4net;
using System.Timers;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;

namespace VnaApplication
{
    public class PerformanceLogger : ViewModelBase
    {
        private static readonly ILog _MessengerLog = LogManager.GetLogger("Performance.Messenger");
        private static readonly ILog _MemeoryLog = LogManager.GetLogger("Performance.Memory");

        private System.Timers.Timer _timer = new System.Timers.Timer();

        /// <summary>
        /// Changed by the dispatcher hooks and read on the timer's thread, so it is only touched
        /// through Interlocked.
        /// </summary>
        private long _queueLength = 0;

        private long _th1 = 1000000000; //  1GB
        private long _th2 = 1400000000; // 1.4GB

        /// <summary>
        /// Each threshold message is logged only the first time the sample exceeds it.
        /// </summary>
        private bool _th1_raised = false;
        private bool _th2_raised = false;

        /// <summary>
        /// Needs a running WPF Application, because it reads Application.Current's dispatcher. The
        /// hooks attached here are never removed.
        /// </summary>
        public PerformanceLogger()
        {
            var dp = System.Windows.Application.Current.Dispatcher;

            dp.Hooks.OperationPosted += (s, e) => Interlocked.Increment(ref _queueLength);
            dp.Hooks.OperationCompleted += (s, e) => Interlocked.Decrement(ref _queueLength);
            dp.Hooks.OperationAborted += (s, e) => Interlocked.Decrement(ref _queueLength);

            _timer.Interval = 5000;
            _timer.Elapsed += _timer_Elapsed;
            _timer.AutoReset = true;

            _timer.Start();
        }

        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping the timer during a pass keeps a slow pass from overlapping the next tick,
            // and the finally block restarts the timer even if logging throws.
            _timer.Stop();
            try
            {
                LogPerformances();
            }
            finally
            {
                _timer.Start();
            }
        }

        public void LogPerformances()
        {
            { 
                ((GalaSoft.MvvmLight.Messaging.Messenger)MessengerInstance).Cleanup(); // remove unreferenced subscribers
            }

            if (_MemeoryLog.IsInfoEnabled)
            {
                // List peak ram consumption
                {
                    // The current paged memory size is sampled each tick, and both thresholds are
                    // compared against this sample.
                    long memSize = Process.GetCurrentProcess().PagedMemorySize64;

                    // log memory information
                    _MemeoryLog.Info(String.Format("PagedMemorySize64 = {0}", memSize.ToString("#,#")));
                    if (!_th1_raised && memSize > _th1)
                    {
                        _th1_raised = true;
                        _MemeoryLog.Info(String.Format("peak memory is bigger then {0} bytes", _th1.ToString("#,#")));
                    }
                    if (!_th2_raised && memSize > _th2)
                    {
                        _th2_raised = true;
                        _MemeoryLog.Info(String.Format("peak memory is bigger then {0} bytes", _th2.ToString("#,#")));
                    }
                }
                {
                    _MemeoryLog.Info(String.Format("Dispatcher event Queue count = {0}", Interlocked.Read(ref _queueLength)));
                }
            }
        }

        /// <summary>
        /// Walks the base-type chain recursively. DeclaredOnly stops each level repeating inherited
        /// members and lets private fields of base classes be collected as well.
        /// </summary>
        public static IEnumerable<FieldInfo> GetAllFields(Type t)
        {
            if (t == null)
                return Enumerable.Empty<FieldInfo>();

            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic |
                                 BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            return t.GetFields(flags).Concat(GetAllFields(t.BaseType));
        }

        /// <summary>
        /// Returns the first field with that name from t up through its bases, so a derived
        /// declaration hides a base one. Returns null if none is found.
        /// </summary>
        public static FieldInfo GeField(Type t, string name)
        {
            if (t == null)
                return null;

            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic |
                                 BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;

            var ret = t.GetField(name, flags) ?? GeField(t.BaseType, name);
            return ret;
        }

        public static PropertyInfo GetProperty(Type t, string name)
        {
            if (t == null)
                return null;

            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic |
                                 BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            return t.GetProperty(name, flags) ?? GetProperty(t.BaseType, name);
        }

        /// <summary>
        /// Tries a field first, then a property of the same name. A field that holds null falls
        /// through to the property lookup, and null is returned if no such property exists.
        /// </summary>
        public static object GetValue(object obj, string name)
        {
            var f = GeField(obj.GetType(), name);
            var ret = f != null ? f.GetValue(obj) : null;
            if (ret != null)
                return ret;
            else
            {
                var p = GetProperty(obj.GetType(), name);
                return (p == null && f != null) ? null : p.GetValue(obj);
            }
        }
    }
}
