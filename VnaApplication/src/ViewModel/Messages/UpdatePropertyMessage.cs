/*
 * Carries a state key with its new value, and builds tokens that combine a state path with
 * optional channel and trace numbers.
 */
using VnaApplication.Model;
using System;
using System.Linq;

namespace VnaApplication.ViewModel.Messages
{
    public class UpdatePropertyMessage
    {
        public StateDataItemKey Key { get; set; }
        public object Value { get; set; }

        /// <summary>
        /// A null number leaves its field empty: ("p", 1) gives "p ch:1 tr:".
        /// </summary>
        public static string GenerateToken(string path, int? channel = null, int? trace=null)
        {
            return string.Format("{0} ch:{1} tr:{2}", path, channel, trace);
        }

        /// <summary>
        /// The first argument is the channel and the second the trace; missing ones format as
        /// empty, and more than two throw.
        /// </summary>
        public static string GenerateToken(string path, params int?[] arguments)
        {
            if (arguments.Length>2)
                throw new ArgumentException("Number of argumnet is too big");
            return string.Format("{0} ch:{1} tr:{2}", path, arguments.FirstOrDefault(), arguments.Skip(1).FirstOrDefault());
        }
    }
}
