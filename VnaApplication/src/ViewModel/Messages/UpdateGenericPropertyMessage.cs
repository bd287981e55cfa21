/*
 * Carries a value for a property that is addressed by one string with its arguments embedded.
 * Arguments and Path are recomputed from PathWithArgs through GenericVectorsState on every read.
 * The static GenerateToken overloads build the same kind of combined string from a path template
 * and numbers.
 */
using System.Collections.Generic;
using VnaApplication.Model;


namespace VnaApplication.ViewModel.Messages
{
    /// <summary>
    /// Sent when a property's Value needs updating
    /// </summary>
    public class UpdateGenericPropertyMessage
    {
        public object Value { get; set; }

        public StateDataItemKey Key { get; set; }

        public string PathWithArgs { get; set; }

        public UpdateGenericPropertyMessage(string propertyPathWithArgs, object value)
        {
            PathWithArgs = propertyPathWithArgs;
            Value = value;
        }

        public List<int> Arguments => GenericVectorsState.GetArgumentsFromPath(PathWithArgs);

        public string Path => GenericVectorsState.GetPropertyPathTemplate(PathWithArgs);


        /// <summary>
        /// The overload is chosen by which ids are present: channel and trace, channel only, or
        /// neither. For example, channel 2 with a null trace combines the path with the single
        /// argument 2.
        /// </summary>
        public static string GenerateToken(string path, int? channel, int? trace, params int[] arguments)
        {
            if (channel != null)
            {
                if (trace != null)
                    path = GenerateToken(path, channel.Value, trace.Value);
                else
                    path = GenerateToken(path, channel.Value);
            }
            else
            {
                path = GenerateToken(path);
            }
            return path;
        }

        public static string GenerateToken(string path, params int[] arguments)
        {
            return GenericVectorsState.CombinePathWithArgs(path, arguments);
        }

        /// <summary>
        /// Returns the string unchanged; the first overload lands here when no channel is given.
        /// </summary>
        public static string GenerateToken(string pathWithArgs)
        {
            return pathWithArgs;
        }

        /// <summary>
        /// Gives this message's own combined path, in the same form the static overloads produce.
        /// </summary>
        public string GenerateToken()
        {
            return PathWithArgs;
        }
    }
}
