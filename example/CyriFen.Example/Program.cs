/*
 * Dispatches a command-line verb to one of the static AES calls and prints the result on standard
 * output. A verb runs only when the argument count matches exactly; any other input prints usage
 * to standard error and exits with 2. An empty result with Err.ErrString set counts as a library
 * failure, which prints the error's first line and exits with 1.
 */
namespace CyriFen.Example {
    using System;

    /// <summary>
    /// Calls the library's public calls on text from the command line.
    /// </summary>
    internal class Program {
        private static int Main(string[] args) {
            // With no arguments the verb is empty, matches no branch and falls through to usage.
            string verb = args.Length > 0 ? args[0] : "";
            int count = args.Length;
            string result;
            if (verb == "encrypt" && count == 2) result = AES.DESEncrypt(args[1]);
            else if (verb == "encrypt" && count == 3) result = AES.DESEncrypt(args[1], args[2]);
            else if (verb == "decrypt" && count == 2) result = AES.DESDecrypt(args[1]);
            else if (verb == "decrypt" && count == 3) result = AES.DESDecrypt(args[1], args[2]);
            else if (verb == "des3encrypt" && count == 5) result = AES.DES3Encrypt(args[1], args[2], args[3], args[4]);
            else if (verb == "des3decrypt" && count == 5) result = AES.DES3Decrypt(args[1], args[2], args[3], args[4]);
            else if (verb == "md5" && count == 2) result = AES.MD5(args[1]);
            else if (verb == "sha256" && count == 2) result = AES.SHA256(args[1]);
            else {
                Console.Error.WriteLine("usage: encrypt TEXT [KEY] | decrypt TEXT [KEY] | des3encrypt TEXT K1 K2 K3 | des3decrypt TEXT K1 K2 K3 | md5 TEXT | sha256 TEXT");
                return 2;
            }
            // Both conditions must hold, so an empty result with no recorded error is printed as a
            // normal result.
            if (result == "" && Err.ErrString != null) {
                // Only the first line of the error text is shown, and TrimEnd drops the carriage
                // return that CRLF line endings leave at its end.
                Console.Error.WriteLine(Err.ErrString.Split('\n')[0].TrimEnd('\r'));
                return 1;
            }
            Console.WriteLine(result);
            return 0;
        }
    }
}
