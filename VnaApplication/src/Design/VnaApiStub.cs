/*
 * Stands in for the VNA API by pushing fixed values and random trace data through the subscribed
 * IVnaApiCallback. VnaApiInitialize pushes property and marker values for 16 channels of 16 traces
 * each. It then sends channel 0's stimulus frequency list and starts a dispatcher timer that feeds
 * a fresh data page on every tick. The callback reference is shared by Subscribe, Unsubscribe and
 * the pushes, all guarded by one lock object. Subscribe must come before VnaApiInitialize: without
 * a callback, AddProperties skips everything, and SetFrequecies calls the callback with no null
 * check.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using VnaApplication.Services.VnaApiInterface;

namespace VnaApplication.Design
{
    public sealed class VnaApiStub : IVnaApi, IRegisterCallBacks
    {
        /// <summary>
        /// Null until Subscribe sets it and again after Unsubscribe. It is read and written under
        /// _callbackRegister, except in SetFrequecies.
        /// </summary>
        private IVnaApiCallback _IVnaApiCallback;
        /// <summary>
        /// Sets how many points each data page and the frequency list hold. The constructor sets it
        /// to 101, and both loops read it on every pass.
        /// </summary>
        public int NumberOfPoints
        {
            get;
            set;
        }

        /// <summary>
        /// AddProperties pushes these first three paths for every trace, setting reference position
        /// 0, reference level 0 and 20 per division.
        /// </summary>
        public const string Scale_ReferencePosition = "state.Channel.Trace.ReferencePosition";
        public const string Scale_ReferenceLevel = "state.Channel.Trace.ReferenceLevel";
        public const string Scale_ScalePerDivision = "state.Channel.Trace.ScalePerDivision";
        public const string ElectricDelayPath = "";
        public const string SmoothingPath = "";
        public const string RefernceLevel = "state.Channel.Trace.ReferanceLevel";

        /// <summary>
        /// A DispatcherTimer raises Tick on the dispatcher of the thread that created it, so
        /// AddSomeData runs on that thread.
        /// </summary>
        DispatcherTimer timer = new DispatcherTimer();
        Random _random = new Random();

        public VnaApiStub()
        {
            NumberOfPoints = 101;
        }

        string IVnaApi.SendScpiCommand( string scpiCmd )
        {
            return "";
        }

        void IVnaApi.GetAllVnaErrors()
        {
        }

        void IVnaApi.VnaApiInitialize()
        {
            // Properties go first, then frequencies, then the timer, so the receiver knows
            // channels and traces before any data page arrives.
            AddProperties();
            SetFrequecies();
            StartTimer();
        }

        private void StartTimer()
        {
            // At 0.02 s the timer fires about 50 times a second, each time sending a full page of
            // NumberOfPoints values.
            timer.Interval = TimeSpan.FromSeconds( 0.02 );
            timer.Tick += timer_Tick;
            timer.Start();
        }

        private void timer_Tick( object sender, EventArgs e )
        {
            AddSomeData();
        }
        private void AddSomeData()
        {
            // A new list is built on each tick, so a list already handed to the callback is never
            // changed later by this class.
            List<ComplexPointStruct> data = new List<ComplexPointStruct>();
            for( int i = 0; i < NumberOfPoints; ++i )
            {
                // NextDouble is in [0, 1), so Real falls in [-40, -38) and the trace jitters
                // within 2 units. Imaginary is always NaN.
                data.Add( new ComplexPointStruct() { Imaginary = double.NaN, Real = -40 + _random.NextDouble() * 2 } );
            }
            // Only channel 0, trace 0 is fed, with points 0 to NumberOfPoints - 1, so 0 to 100 by
            // default. After Unsubscribe the timer keeps ticking but nothing is sent.
            lock( _callbackRegister )
            {
                if( _IVnaApiCallback != null )
                    _IVnaApiCallback.PageUpdate( 0, 0, 0, NumberOfPoints - 1, data, DisplayDataType.DATA );
            }
        }

        private void SetFrequecies()
        {
            double start = 9e6;
            double stop = 1e9;
            List<double> freqs = new List<double>();
            for( int i = 0; i < NumberOfPoints; ++i )
            {
                // The step divides by NumberOfPoints, not NumberOfPoints - 1. With 101 points the
                // step is 991e6 / 101 ≈ 9.81e6, so the last value (i = 100) is about 9.902e8.
                freqs.Add( start + i * ( ( stop - start ) / NumberOfPoints ) );
            }
            // Only channel 0 gets a frequency list. The call runs outside the lock and needs a
            // subscribed callback.
            _IVnaApiCallback.StimulusPointsUpdate( 0, freqs );
        }

        void IVnaApi.VnaApiDeinitialize()
        {
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this object exists before any
        /// method can lock it, even though it is declared after them.
        /// </summary>
        private object _callbackRegister = new object();

        #region IRegisterCallBacks Members

        /// <summary>
        /// Only one callback is held; a second Subscribe replaces the first.
        /// </summary>
        void IRegisterCallBacks.Subscribe( IVnaApiCallback vnaApiCallbacks )
        {
            lock( _callbackRegister )
            {
                _IVnaApiCallback = vnaApiCallbacks;
            }
        }

        private void AddProperties()
        {
            lock( _callbackRegister )
            {
                if( _IVnaApiCallback != null )
                {
                    // The channel count is announced before any per-channel value is pushed.
                    _IVnaApiCallback.PropertyUpdate( "state.NumChannels", null, null, 16, null, null );

                    for( int ch = 0; ch < 16; ++ch )
                    {
                        // Channel ch covers ch*100 to ch*100 + 99 Hz. For channel 2, start is 200
                        // and stop is 299, so span is 99 and the center is half of 99 above 200.
                        FrequencyStruct start = new FrequencyStruct() { unit = FrequencyUnitsEnum.HZ, value = ch * 100 };
                        FrequencyStruct stop = new FrequencyStruct() { unit = FrequencyUnitsEnum.HZ, value = ch * 100 + 99 };
                        FrequencyStruct span = new FrequencyStruct() { unit = FrequencyUnitsEnum.HZ, value = stop.value - start.value };
                        FrequencyStruct center = new FrequencyStruct() { unit = FrequencyUnitsEnum.HZ, value = span.value / 2 + start.value };
                        _IVnaApiCallback.PropertyUpdate( "state.Channel.StimulusSettings.FrequencySettings.Start", ch, null, start, null, null );
                        _IVnaApiCallback.PropertyUpdate( "state.Channel.StimulusSettings.FrequencySettings.Stop", ch, null, stop, null, null );
                        _IVnaApiCallback.PropertyUpdate( "state.Channel.StimulusSettings.FrequencySettings.Span", ch, null, span, null, null );
                        _IVnaApiCallback.PropertyUpdate( "state.Channel.StimulusSettings.FrequencySettings.Center", ch, null, center, null, null );
                        _IVnaApiCallback.PropertyUpdate( "state.Channel.SweepDelay", ch, null, new TimeStruct { unit = TimeUnitsEnum.SEC, value = 10 }, null, null );
                        // Titles are 1-based, so channel index 0 is titled "Channel 1" and index
                        // 15 "Channel 16".
                        _IVnaApiCallback.PropertyUpdate( "state.GraphWindow[].WindowTitle", ch, null, string.Format( "Channel {0}", ch + 1 ), null, null );
                        _IVnaApiCallback.PropertyUpdate( "state.Channel.EnableChannelTitleDisplay", ch, null, true, null, null );
                        _IVnaApiCallback.PropertyUpdate( "state.Channel.NumberOfTraces", ch, null, 16, null, null );

                        for( int tr = 0; tr < 16; ++tr )
                        {
                            _IVnaApiCallback.PropertyUpdate( "state.Channel.Trace.MeasurementParameter", ch, tr, MeasurementParameter.S21, null, null );
                            _IVnaApiCallback.PropertyUpdate( "state.Channel.Trace.DataFormat", ch, tr, TRACE_DATA_FORMAT.MLOGarithmic, null, null );
                            _IVnaApiCallback.PropertyUpdate( "state.Channel.Trace.MemoryOperation", ch, tr, MEMORY_OPERATION.NORMal, null, null );

                            _IVnaApiCallback.PropertyUpdate( "state.Channel.Trace.ActiveMarkerIndex", ch, tr, 1, null, null );

                            // Each trace gets ten markers, indices 0 to 9. All are disabled and
                            // placed at the channel's center frequency, with a response of -40 in
                            // both the formatted and graph values.
                            for( int m = 0; m < 10; m++ )
                            {
                                _IVnaApiCallback.MarkerPropertyUpdate( "state.Channel.Trace.marker.Enabled", ch, tr, m, false, null, null );
                                _IVnaApiCallback.MarkerPropertyUpdate( "state.Channel.Trace.marker.MarkerPoint", ch, tr, m,
                                                      new MarkerPointStruct() { StimulusValue = center.value, ResponseValueFormatted = new ComplexPointStruct() { Imaginary = 0, Real = -40 }, ResponseValueGraph = new ComplexPointStruct() { Imaginary = 0, Real = -40 } }, null, null );
                            }

                            _IVnaApiCallback.PropertyUpdate( Scale_ReferencePosition, ch, tr, 0 , null, null);
                            _IVnaApiCallback.PropertyUpdate( Scale_ReferenceLevel, ch, tr, 0, null, null );
                            _IVnaApiCallback.PropertyUpdate( Scale_ScalePerDivision, ch, tr, 20, null, null );
                        }
                    }
                    // After the loops, window 0 is made active and shows channel 0. Only channel 0
                    // gets an active trace (0) and six Y divisions here.
                    _IVnaApiCallback.PropertyUpdate( "state.ActiveWindow", null, null, (int)0, null, null );                   
                    _IVnaApiCallback.PropertyUpdate( "state.GraphWindow[0].ChannelId", null, null, (int)0, null, null );                   
                    _IVnaApiCallback.PropertyUpdate( "state.Channel.ActiveTrace", 0, null, 0, null, null );
                    _IVnaApiCallback.PropertyUpdate( "state.Channel.NumberYDivisions", 0, null, 6, null, null );                  
                }

            }
        }

        void IRegisterCallBacks.Unsubscribe()
        {
            // Clearing under the same lock means a tick in progress either finishes its PageUpdate
            // before the field is cleared or sees null and sends nothing.
            lock( _callbackRegister )
            {
                _IVnaApiCallback = null;
            }
        }
        #endregion


        /// <summary>
        /// The debug-trace members do nothing, and the severity getter always returns the enum's
        /// default value.
        /// </summary>
        public void VnaDebugTrace( TRACE_SEVERITY severity, string funcName, string message )
        {
        }

        public void VnaSetDebugTraceSeverity( TRACE_SEVERITY severity )
        {
        }

        public TRACE_SEVERITY VnaGetDebugTraceSeverity()
        {
            return default( TRACE_SEVERITY );
        }
    }
}
