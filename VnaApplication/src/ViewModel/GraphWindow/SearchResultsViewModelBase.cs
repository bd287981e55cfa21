/*
 * Holds the search results of one marker (bandwidth, center, low and high edges, Q and loss) for a
 * given channel, trace and marker, and keeps them in step with the instrument state. Subclasses
 * pick which state entries are used by supplying the abstract path properties. After construction,
 * Init must be called: it reads the starting values from ViewModelLocator.Instance.State and then
 * registers messenger handlers keyed by tokens built from those paths and the three numbers.
 * Setting a frequency value also refreshes its formatted string. Low and High are derived from
 * Cent and Bw, and IsEnabled combines the view flag with the marker flag.
 */
using System;
using GalaSoft.MvvmLight;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.GraphWindow
{
    public abstract class SearchResultsViewModelBase : ViewModelBase
    {
        #region private fields

        private double _Bw;

        private string _BwString;

        private double _Cent;

        private string _CentString;

        private double _Low;

        private string _LowString;

        private double _High;

        private string _HighString;

        private double _Q;

        private string _QString;

        private double _Loss;

        private string _LossString;

        private string _PropString;

        /// <summary>
        /// Starts as dB power units; SetDefaultValues and the TraceYAxisLabel handler replace its
        /// Value, and its string form is the unit text in LossString.
        /// </summary>
        private EnumViewModel _LossUnits = new EnumViewModel((object)VnaApplication.Services.VnaApiInterface.MeasurementUnit.Power_dB_Value, false);

        private bool _IsEnabled;

        private bool _IstViewEnabled;

        private bool _IsMarkerEnabled;

        #endregion

        public int TraceNumber { get; set; }

        public int ChannelNumber { get; set; }

        public int MarkerNumber { get; set; }

        public MarkerViewModel Parent { get; set; }

        #region public properties
        /// <summary>
        /// These paths are read in SetDefaultValues and turned into message tokens once in
        /// RegisterMessages, so they must give the same value for the object's whole lifetime.
        /// </summary>
        public abstract string BwPath { get; }

        public abstract string CentPath { get; }

        public abstract string QPath { get; }

        public abstract string IsEnabledPath { get; }

        public abstract string Title { get; }

        public double Bw
        {
            get { return _Bw; }
            // Setting Bw refreshes BwString but not Low or High; callers run CalculateLowAndHigh
            // afterwards.
            set
            {
                _Bw = value;
                RaisePropertyChanged("Bw");
                // The raw value is taken as hertz and normalized before formatting, so BwString
                // shows a scaled frequency rather than the plain number.
                var frequency = new Frequency(Bw, Frequency.Units.Hz);
                BwString = frequency.Normalize.ToString();
            }
        }

        public string BwString
        {
            get { return _BwString; }
            set
            {
                _BwString = value;
                RaisePropertyChanged("BwString");
            }
        }

        public double Cent
        {
            get { return _Cent; }
            set
            {
                _Cent = value;
                RaisePropertyChanged("Cent");
                var frequency = new Frequency(Cent, Frequency.Units.Hz);
                CentString = frequency.Normalize.ToString();
            }
        }

        public string CentString
        {
            get { return _CentString; }
            set
            {
                _CentString = value;
                RaisePropertyChanged("CentString");
            }
        }

        public double Low
        {
            get { return _Low; }
            set
            {
                _Low = value;
                RaisePropertyChanged("Low");
                var frequency = new Frequency(Low, Frequency.Units.Hz);
                LowString = frequency.Normalize.ToString();
            }
        }

        public string LowString
        {
            get { return _LowString; }
            set
            {
                _LowString = value;
                RaisePropertyChanged("LowString");
            }
        }

        public double High
        {
            get { return _High; }
            set
            {
                _High = value;
                RaisePropertyChanged("High");

                Frequency frequency = new Frequency(High, Frequency.Units.Hz);

                HighString = frequency.Normalize.ToString();
            }
        }

        public string HighString
        {
            get { return _HighString; }
            set
            {
                _HighString = value;
                RaisePropertyChanged("HighString");
            }
        }

        public double Q
        {
            get { return _Q; }
            // Unlike the frequency properties, setting Q leaves QString unchanged; QString changes
            // only when it is assigned directly.
            set
            {
                _Q = value;
                RaisePropertyChanged("Q");
            }
        }

        public string QString
        {
            get { return _QString; }
            set
            {
                _QString = value;
                RaisePropertyChanged("QString");
            }
        }

        public double Loss
        {
            get { return _Loss; }
            set
            {
                _Loss = value;
                RaisePropertyChanged("Loss");
                // Keeps LossString in step with the new value, using whatever unit _LossUnits
                // currently holds.
                UpdateLossString();

            }
        }

        public string LossString
        {
            get { return _LossString; }
            set
            {
                _LossString = value;
                RaisePropertyChanged("LossString");
            }
        }

        public string PropString
        {
            get { return _PropString; }
            set
            {
                _PropString = value;
                RaisePropertyChanged("PropString");
            }
        }
        /// <summary>
        /// Stored rather than computed: SetDefaultValues and the two enable handlers write it as
        /// IstViewEnabled AND IsMarkerEnabled.
        /// </summary>
        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set
            {
                _IsEnabled = value;
                RaisePropertyChanged("IsEnabled");
            }
        }

        public bool IstViewEnabled
        {
            get { return _IstViewEnabled; }
            set
            {
                _IstViewEnabled = value;
                RaisePropertyChanged("IstViewEnabled");
            }
        }

        public bool IsMarkerEnabled
        {
            get { return _IsMarkerEnabled; }
            set
            {
                _IsMarkerEnabled = value;
                RaisePropertyChanged("IsMarkerEnabled");
            }
        }
        #endregion
        #region constructors

        /// <summary>
        /// Only stores the identity; nothing is read from state and no handlers exist until Init
        /// runs.
        /// </summary>
        public SearchResultsViewModelBase(int channelNumber, int traceNumber, int markerNumber, MarkerViewModel parent)
        {
            Parent = parent;
            ChannelNumber = channelNumber;
            TraceNumber = traceNumber;
            MarkerNumber = markerNumber;
        }
        #endregion

        #region public methods

        /// <summary>
        /// Defaults are read before registering, so the handlers only ever overwrite values that
        /// have already been filled in. Calling Init again repeats both the state read and the
        /// registrations.
        /// </summary>
        public void Init()
        {
            SetDefaultValues();
            RegisterMessages();
        }

        #endregion
        #region private methods

        private void SetDefaultValues()
        {
            var state = ViewModelLocator.Instance.State;

            Bw = Convert.ToDouble(state.GetItem(BwPath, ChannelNumber , TraceNumber, MarkerNumber));
            Cent = Convert.ToDouble(state.GetItem(CentPath, ChannelNumber, TraceNumber, MarkerNumber));
            Q = Convert.ToDouble(state.GetItem(QPath, ChannelNumber, TraceNumber, MarkerNumber));

            // The units are set before Loss so that the LossString built by the Loss setter
            // already carries the right unit.
            _LossUnits.Value = ((MeasurementUnits)ViewModelLocator.Instance.State.GetItem("GuiState.Channel.Trace.TraceYAxisLabel",ChannelNumber , TraceNumber)).PrimaryValueUnit;
            var markerPoint = (MarkerPoint)state.GetItem("state.Channel.Trace.marker.MarkerPoint", ChannelNumber, TraceNumber, MarkerNumber);
            // The first loss is taken unrounded, while later MarkerPoint messages round it to five
            // decimals.
            Loss = markerPoint.ResponseValueGraph.PrimaryValue;

            IstViewEnabled = Convert.ToBoolean(state.GetItem(IsEnabledPath, ChannelNumber, TraceNumber, MarkerNumber));
            IsMarkerEnabled =  Convert.ToBoolean(state.GetItem("state.Channel.Trace.marker.Enabled", ChannelNumber, TraceNumber, MarkerNumber));
            // Shows as enabled only when both the view flag and the marker flag are true.
            IsEnabled = IsMarkerEnabled && IstViewEnabled;
            // Runs last, after both Bw and Cent have been read, so Low and High use both fresh
            // values.
            CalculateLowAndHigh();
        }
        
        private void RegisterMessages()
        {
            // The token ties each handler to this channel, trace and marker, so messages for other
            // markers with the same path are not delivered here.
            MessengerInstance.Register<UpdateMarkerPropertyMessage>(this,
                UpdateMarkerPropertyMessage.GenerateToken(BwPath, ChannelNumber, TraceNumber, MarkerNumber), 
                (e) => { Bw = Convert.ToDouble(e.Value);
                // A bandwidth change moves both edges, so they are recomputed at once.
                CalculateLowAndHigh();
                });

            MessengerInstance.Register<UpdateMarkerPropertyMessage>(this,
                 UpdateMarkerPropertyMessage.GenerateToken(CentPath, ChannelNumber, TraceNumber, MarkerNumber),
                (e) => { Cent = Convert.ToDouble(e.Value);
                CalculateLowAndHigh();
                });

            MessengerInstance.Register<UpdateMarkerPropertyMessage>(this,
                 UpdateMarkerPropertyMessage.GenerateToken(QPath, ChannelNumber, TraceNumber, MarkerNumber), 
                (e) => { Q = Convert.ToDouble(e.Value); });

            // This registration uses the bare path as its token, so it receives MarkerPoint
            // updates for every marker; the check below keeps only this one.
            MessengerInstance.Register<PropertyPathMessage>(this,
                 "state.Channel.Trace.marker.MarkerPoint",
                (e) =>
                {
                    if (e.Channel == ChannelNumber && e.Trace == TraceNumber && e.Marker == MarkerNumber)
                    {
                        MarkerPoint markerPoint = (MarkerPoint)e.Value;

                        // Rounded to five decimals, for example -3.1415926 becomes -3.14159, and
                        // the setter then rebuilds LossString.
                        Loss = Math.Round(markerPoint.ResponseValueGraph.PrimaryValue, 5);
                    }
                });

            MessengerInstance.Register<UpdateMarkerPropertyMessage>(this,
                 UpdateMarkerPropertyMessage.GenerateToken(IsEnabledPath, ChannelNumber, TraceNumber, MarkerNumber), 
                (e) => { IstViewEnabled = Convert.ToBoolean(e.Value);
                // Either flag changing recomputes the combined state, so turning off the marker
                // hides the results even while the view flag stays true.
                IsEnabled = IstViewEnabled && IsMarkerEnabled;
                });

            MessengerInstance.Register<UpdateMarkerPropertyMessage>(this,
                 UpdateMarkerPropertyMessage.GenerateToken("state.Channel.Trace.marker.Enabled", ChannelNumber, TraceNumber, MarkerNumber),
                (e) => {
                    IsMarkerEnabled =  Convert.ToBoolean(e.Value);
                IsEnabled = IstViewEnabled && IsMarkerEnabled;
                });

            // A change of Y-axis label only swaps the unit; Loss keeps its number and LossString
            // is rebuilt with the new unit text.
            MessengerInstance.Register<UpdatePropertyMessage>(this,
                 UpdatePropertyMessage.GenerateToken("GuiState.Channel.Trace.TraceYAxisLabel",ChannelNumber, TraceNumber),
                (e) => { _LossUnits.Value = ((MeasurementUnits) e.Value).PrimaryValueUnit;
                UpdateLossString();                });
        }

        private void UpdateLossString()
        {
            // Number, then a space, then the unit text; for example Loss -3.5 gives "-3.5 "
            // followed by the string form of _LossUnits.
            LossString = string.Format("{0} {1}", Loss, _LossUnits);
        }
        private void CalculateLowAndHigh()
        {
            // Splits the bandwidth evenly around the center: Cent 1e9 and Bw 2e6 give Low 999e6
            // and High 1.001e9. Each assignment also refreshes its formatted string.
            Low = Cent - Bw / 2;
            High = Cent + Bw / 2;
        }
        #endregion

        #region protected fields
        /// <summary>
        /// Static and shared by all instances and subclasses; it holds whatever
        /// ViewModelLocator.Instance is when this type is first initialized.
        /// </summary>
        protected static ViewModelLocator _locator = ViewModelLocator.Instance;
        #endregion
    }
}
