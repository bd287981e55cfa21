/*
 * A log4net appender that forwards each logging event to the Vna API's debug trace. Events are
 * dropped until the view-model locator reports both its callback handler and the Vna as
 * initialized. After that, the level name is mapped to a trace severity and the rendered message
 * is sent with "GUI:" and the logger name as its source.
 */
using System;
using VnaApplication.Services.VnaApiInterface;

namespace VnaApplication
{
    public class CoreLoggerAppender : log4net.Appender.AppenderSkeleton
    {
        protected override void Append(log4net.Core.LoggingEvent loggingEvent)
        {
            // must be called after UI-Vna initilization  is finish-up
            if (!VnaApplication.ViewModel.ViewModelLocator.Instance.IsApiCallBackHandelrInitilized
                ||
                !VnaApplication.ViewModel.ViewModelLocator.Instance.ApiCallbacksHandler.IsVnaInitilized)
                return;
    
            TRACE_SEVERITY logLevel;
            // The mapping keys on the level's display name. Any name other than these five throws
            // NotSupportedException out of Append instead of being traced.
            switch (loggingEvent.Level.DisplayName)
            {
                case "FATAL":
                    logLevel = TRACE_SEVERITY.Critical;
                    break;
                case "ERROR":
                    logLevel = TRACE_SEVERITY.Error;
                    break;
                case "WARN":
                    // WARN is sent as a warning, not as an error.
                    logLevel = TRACE_SEVERITY.Warning;
                    break;
                case "INFO":
                    logLevel = TRACE_SEVERITY.Info;
                    break;
                case "DEBUG":
                    logLevel = TRACE_SEVERITY.Verbose;
                    break;
                default:
                    throw new NotSupportedException(string.Format("This logging Level = {0} Not Supported", loggingEvent.Level.DisplayName));
            }
            // The trace source is the logger name prefixed with "GUI:". The text is the event's
            // rendered message.
            ViewModel.ViewModelLocator.Instance.VnaAPi.VnaDebugTrace(logLevel, "GUI:" + loggingEvent.LoggerName, loggingEvent.RenderedMessage);
        }


        /// <summary>
        /// Returning true makes log4net require a layout to be configured for this appender.
        /// </summary>
        protected override bool RequiresLayout
        {
            get { return true; }
        }
    }
}
