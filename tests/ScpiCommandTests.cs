// J04 SCPI commands. A ScpiCommand object builds a ViewModelLocator in its field initializer, whose static
// constructor resolves the WPF WindowService, so templates (ToString) and Send run only under WPF; these tests
// take the deepest points of that path that run under Mono.
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel;
using VnaApplication.ViewModel.Messages;
using Xunit;

namespace VnaApplication.Tests
{
    public class ScpiCommandTests
    {
        /// <summary>Each parameter as ScpiCommand.ToString appends it: enums as their SCPI token, bools ON / OFF,
        /// values with units in their default unit, numbers in en-US whatever the culture of the caller.</summary>
        [Fact]
        public void Parameters_render_as_the_instrument_reads_them()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("SMITh", ScpiCommand.ConvertToScpiParameter(TRACE_DATA_FORMAT.SMITh));
                Assert.Equal("1", ScpiCommand.ConvertToScpiParameter(LOG_SEVERITY.LOG_ERROR));
                Assert.Equal("OFF", ScpiCommand.ConvertToScpiParameter(false));
                Assert.Equal("1500000000", ScpiCommand.ConvertToScpiParameter(new Frequency(1.5, Frequency.Units.GHz)));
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

        /// <summary>Send registers its own error queue around the API call; the errors ApiCallbacksHandler.AddErrorUpdate
        /// announces meanwhile are returned with the result, a clear-errors message is not an error.</summary>
        [Fact]
        public void Errors_reported_during_a_send_are_returned_with_it()
        {
            var errors = new ConcurrentQueue<int>();
            ErrorQueueManager.Instance.RegisterErrorsQueue(errors);
            Messenger.Default.Send(new ErrorMessage(-113));
            Messenger.Default.Send(new ErrorMessage());
            ErrorQueueManager.Instance.UnregisterErrorsQueue(errors);
            Messenger.Default.Send(new ErrorMessage(-222));

            Assert.Equal(new[] { -113 }, errors);
        }
    }
}
