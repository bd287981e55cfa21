/*
 * Drives a limit-test failure sign from a channel-by-trace grid of failed flags that Init reads
 * from State. A TestFailed message sets one cell, while a change in the channel or trace count
 * rebuilds the whole grid. After each change UpdateStatus notifies IsVisible and ChannelsMessage
 * so bindings read the grid again. Init must run before those properties are read, because they
 * read the grid.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.Messages;
using VnaApplication.ViewModel.Localization;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using Unity;
using CommonServiceLocator;
using VnaApplication.Model;

namespace VnaApplication.ViewModel
{   
    public class LimitTestsFailMessageViewModel : VnaViewModelBase, IInit
    {
        #region Private data members

        private State _State = ViewModelLocator.Instance.State;
        private MultiWindowManager _MultiWindowManager = MultiWindowManager.Instance;

        /// <summary>
        /// Backs EnableDispalyLimitFailSign; the sign shows only when this is true and some trace
        /// has failed.
        /// </summary>
        private bool _EnableDispalyLimitFailSign;

        /// <summary>
        /// The outer index is the channel and the inner index is the trace; true means that trace's
        /// limit test failed. It is null until Init runs.
        /// </summary>
        List<List<bool>> _LimitTestStatus;

        #endregion

        #region Construction/ Initialization
        public LimitTestsFailMessageViewModel()
            : base()
        {
            
        }

        public void Init()
        {
            // Built before the handlers are registered so the first TestFailed message has cells
            // to write into.
            BuildLimitTestStatus();
            
            // Listen to changes in the channel and traces limit test
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.TestFailed", e =>
            {
                // The message's channel and trace index the grid directly, so a number beyond the
                // built sizes throws ArgumentOutOfRangeException.
                _LimitTestStatus[e.Channel.Value][e.Trace.Value] = Convert.ToBoolean(e.Value);
                UpdateStatus();
            });

            // When a new channel added we need to rebuild the status board
            MessengerInstance.Register<PropertyPathMessage>(this, "state.NumChannels", e =>
            {
                BuildLimitTestStatus();
                UpdateStatus();
            });

            // When a new trace added we need to rebuild the status board
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.NumberOfTraces", e =>
            {
                BuildLimitTestStatus();
                UpdateStatus();
            });

            RegisterAndStartVnaStateProperties();
        }

        #endregion

        #region Properties

        #region Visibility logic
        [VnaStateProperty("state.EnableDispalyLimitFailSign")]
        public bool EnableDispalyLimitFailSign
        {
            get
            {
                return _EnableDispalyLimitFailSign;
            }
            set
            {
                _EnableDispalyLimitFailSign = value;
                // Raises IsVisible rather than this property's name, since that is the value the
                // view depends on.
                RaisePropertyChanged("IsVisible");
            }
        }

        public bool IsVisible
        {
            get
            {
                return AnyTestFaild && EnableDispalyLimitFailSign;
            }
        }

        #endregion

        #region Failed testes status logic

        public bool AnyTestFaild
        {
            get
            {
                // True as soon as any cell in any channel is true; an empty grid gives false.
                return _LimitTestStatus.Any(e => e.Any(isTraceFailed => isTraceFailed));
            }
        }

        public TranslatedItem ChannelsMessage
        {
            get
            {
                // Pairs each channel with its index, keeps the channels that have a failed trace
                // and turns their indices into one-based numbers: failures in channels 0 and 2
                // give 1 and 3.
                IEnumerable<int> channelsFailed = _LimitTestStatus
                    .Select((e, i) => new { IsChFailed = e.Any(isTraceTestsFailed => isTraceTestsFailed), i = i })
                    .Where(e => e.IsChFailed)
                    .Select(e => e.i + 1);

                // The query is lazy, so the comma-joined list, such as "1,3", is computed whenever
                // the delegate runs; with no failures the format gets an empty string.
                return new TranslatedItem(() => string.Format(Properties.Resources.LIMIT_TESTS_FAIL_MESSAGE_CH_FORMAT, string.Join(",", channelsFailed)));
            }
        }

        public TranslatedItem FailLabel
        {
            get;
            private set;
        } = new TranslatedItem(() => Properties.Resources.LIMIT_TESTS_FAIL_MESSAGE_FAIL_LABEL);

        #endregion

        #region Chart color
        public InversionColorViewModel BackgroundColor { get; private set; } = new InversionColorViewModel(Properties.Settings.Default.ChartBackgroundColor);
        public InversionColorViewModel BorderAndChannelColor { get; private set; } = new InversionColorViewModel(Properties.Settings.Default.ChartGridLinesColor);

        #endregion 
        #endregion

        #region Help Functions
        /// <summary>
        /// Update the indicator visibility and ch that contain a failed trace.
        /// </summary>
        private void UpdateStatus()
        {
            // Both are computed getters with no backing field, so this notification is what makes
            // bindings read the new grid.
            RaisePropertyChanged("IsVisible");
            RaisePropertyChanged("ChannelsMessage");
        }

        private void BuildLimitTestStatus()
        {
            _LimitTestStatus = new List<List<bool>>();

            for (int channel = 0; channel < Constants.NUMBER_OF_CHANNELS; channel++)
            {
                _LimitTestStatus.Add(new List<bool>());

                for (int trace = 0; trace < Constants.NUMBER_OF_TRACES; trace++)
                {
                    _LimitTestStatus[channel].Add((bool)_State.GetItem("state.Channel.Trace.TestFailed", channel, trace));
                }
            }
        }

        #endregion
    }
}
