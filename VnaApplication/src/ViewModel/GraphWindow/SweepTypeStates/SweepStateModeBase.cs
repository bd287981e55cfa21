/*
 * Base for sweep modes. Each mode holds the handler that created it and reaches the graph window
 * through that handler. It provides the shared tick calculation, which picks a major step from a
 * static 1-2-5 table so that the visible span holds just over four steps. The step and the first
 * tick are written straight to the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using VnaApplication.Services.ViewServices;
using VnaApplication.ViewModel.Messages;
using VnaApplication.Model.VnaStateTypes;

namespace VnaApplication.ViewModel.GraphWindow.SweepTypeStates
{
    public abstract class SweepStateModeBase : ISweepState
    {

        protected ISweepStateHandler Context { get; private set; }
        private static readonly ILog _log = LogManager.GetLogger("SweepStateModeBase");

        protected GraphWindowViewModel GraphWindowViewModel => Context.GraphWindowViewModel;

        static readonly List<double> _steps;

        public SweepStateModeBase(ISweepStateHandler context)
        {
            Context = context;
        }

        /// <summary>
        /// Pn^10 * L => [1,2,5]
        /// </summary>
        static SweepStateModeBase()
        {
            var factor = new[] {1.0,2.0,5.0};
            _steps = new List<double>();
            // Three steps per decade, starting at 1e-12 and stopping below 1e12.
            for (var i = 1e-12; i < 1e12; i *= 10)
            {
                _steps.AddRange(factor.Select(s => i * s));
            }
        }

        protected void CalcluateHorizentalStep(IList<double> stimulusPoints)
        {
            var span = GraphWindowViewModel.EndValue - GraphWindowViewModel.StartValue;

            // Keeps steps giving more than four intervals and takes the fewest. For span 100,
            // steps below 25 qualify and 20 wins, with 5 intervals.
            var rates =
                _steps
                    .Select(e => Tuple.Create(e, span / e))
                    .Where(e => e.Item2 > 4)
                    .OrderBy(e=>e.Item2);


            double step, tickOrigin;
            // No step qualifies for a zero, negative or NaN span, so the step becomes 0.
            if (rates.Count() > 0)
            {
                var bestStep = rates.First();
                step = bestStep.Item1;
                // The first tick is one step past the truncated start. Start 3 with step 20 gives
                // 20, and start 0 also gives 20. Truncation toward zero makes start -30 give (-1 +
                // 1) * 20 = 0.
                tickOrigin = ((int)(GraphWindowViewModel.StartValue/step) + 1)*step;
            }
            else
            {
                step = 0;
                tickOrigin = GraphWindowViewModel.StartValue;
            }
            GraphWindowViewModel.TickOrigin = tickOrigin;
            GraphWindowViewModel.MajorStep = step;
        }

        public abstract void OnPageUpdate(PageUpdateMessage e);

        public abstract void OnStimulusPointsUpdate(StimulusSettingUpdateMessage e);

        public abstract ValueWithUnits GetStartItemFromState();

        public abstract ValueWithUnits GetStopItemFromState();
    }
}
