// J04 SCPI commands: the text ScpiCommand renders from a key's template with the locator's State and the parameters
// as the instrument reads them (the errors returned with a send: InstrumentApiTests).
using System.Globalization;
using System.Threading;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Services.VnaApiInterface;
using Xunit;
using static VnaApplication.Tests.ProgramState;

namespace VnaApplication.Tests
{
    [Collection("VnaApi stand-in")]
    public class ScpiCommandTests
    {
        public ScpiCommandTests() => OneWindow();

        /// <summary>The active channel, trace and marker 1-based (the channel following the active window: WindowsTests),
        /// a muted mark as nothing, a %state% value of the command's channel and trace, and the parameters appended:
        /// enum token, ON / OFF, value in its default unit.</summary>
        [Fact]
        public void Template_renders_the_active_indices_state_values_and_parameters()
        {
            Report("state.Channel.ActiveTrace", 1, 0);
            Report("state.Channel.Trace.ActiveMarkerIndex", 2, 0, 1);
            Report("state.Channel.Trace.DataFormat", TRACE_DATA_FORMAT.SWR, 0, 1);
            var command = new ScpiCommand(":CALC{ch}{chm}:TRAC{tr}:MARK{ma}:FORM %state.Channel.Trace.DataFormat%;:SET",
                TRACE_DATA_FORMAT.SMITh, true, new Frequency(1.5, Frequency.Units.GHz));
            Assert.Equal(":CALC1:TRAC2:MARK3:FORM SWR;:SET SMITh,ON,1500000000", command.ToString());
        }

        /// <summary>Parameters with their own rules: times in exponent form, numbers in en-US whatever the culture
        /// of the caller (which is kept), none as nothing.</summary>
        [Fact]
        public void Parameters_render_as_the_instrument_reads_them()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("2.5E-09", ScpiCommand.ConvertToScpiParameter(new Time(2.5, Time.Units.NS)));
                Assert.Equal("0.5", ScpiCommand.ConvertToScpiParameter(0.5));
                Assert.Equal("", ScpiCommand.ConvertToScpiParameter(null));
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
