namespace CyriFen {
    /// <summary>
    /// Holds the text of the last error that the library caught.
    /// </summary>
    public class Err {
        /// <summary>
        /// Set by Config.LoadConfig and AES.DESDecrypt to the exception text when they fail.
        /// </summary>
        public static string ErrString;
    }
}
