/*
 * Compares string lists by their non-null, non-empty elements in order, so ["a", "", "b"] equals
 * ["a", "b"].
 */
using System.Collections.Generic;
using System.Linq;

namespace VnaApplication.ViewModel.Commands.Shortcuts
{
    class ListEqualityComparer : EqualityComparer<List<string>>
    {
        public override bool Equals(List<string> x, List<string> y)
        {
            if (x == null && y == null)
                return true;
            if (x == null || y == null)
                return false;

            x = x.Where(e => !string.IsNullOrEmpty(e)).ToList();
            y = y.Where(e => !string.IsNullOrEmpty(e)).ToList();
            return x.SequenceEqual(y);
        }

        public override int GetHashCode(List<string> key)
        {
            // XOR of the element hashes ignores order and empty entries, which keeps it consistent
            // with Equals. ["a","b"] and ["b","a"] share a hash but are not equal.
            return key
                .Where(e => !string.IsNullOrEmpty(e))
                .Aggregate(0, (a, b) => (a ^ b.GetHashCode()));
        }
    }
}
