namespace CyriFen {
    /// <summary>
    /// String helpers.
    /// </summary>
    public class Utils {
        /// <summary>
        /// Cut a string to a length.
        /// </summary>
        /// <param name="text">raw string.</param>
        /// <param name="length">the most characters kept.</param>
        /// <param name="tail">appended when the text was cut.</param>
        /// <returns>the first length characters plus tail, or the text as it is when it is no longer.</returns>
        public static string SubString(string text, int length, string tail) {
            if (text.Length <= length) return text;
            return text.Substring(0, length) + tail;
        }
    }
}
