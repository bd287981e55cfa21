namespace GUI.Tools.ExtensionMethods
{
    public static class StringExtensions
    {
        /// <summary>
        /// Replaces the first occurrence of search only; the text is returned unchanged when search is absent.
        /// </summary>
        public static string ReplaceFirst(this string text, string search, string replace)
        {
            int pos = text.IndexOf(search);
            if (pos < 0)
                return text;
            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }
    }
}
