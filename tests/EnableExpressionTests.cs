// J09 enable / hide keys by rules: the handler CommandBase builds for a key's EnableExpression attribute, following
// the state. The key itself (CommandBase.IsEnabled) raises CanExecuteChanged through the WPF dispatcher.
using VnaApplication.ViewModel.Commands;
using Xunit;
using static VnaApplication.Tests.ProgramState;

namespace VnaApplication.Tests
{
    [Collection("VnaApi stand-in")]
    public class EnableExpressionTests
    {
        public EnableExpressionTests() => OneWindow();

        /// <summary>EnableExpression="#MarkerExist(Any)" (the keys that need a marker): false with no marker of the active trace
        /// on; a marker switched on tells the key to re-evaluate, and the result is true.</summary>
        [Fact]
        public void MarkerExist_follows_the_markers_of_the_active_trace()
        {
            for (int marker = 0; marker < 10; marker++)
                ReportMarker("state.Channel.Trace.marker.Enabled", 0, 0, marker, false);
            var handler = CommandBase.GetBoolenExpressionInstance("#MarkerExist(Any)");
            handler.Register("#MarkerExist(Any)");
            int changes = 0;
            handler.ValueChanged += (s, e) => changes++;
            try
            {
                Assert.False(handler.GetResult());
                ReportMarker("state.Channel.Trace.marker.Enabled", 0, 0, 3, true);
                Assert.Equal(1, changes);
                Assert.True(handler.GetResult());
            }
            finally
            {
                handler.UnRegister();
            }
        }
    }
}
