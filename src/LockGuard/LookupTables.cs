/// <summary>
/// LookupTables holds two static dictionaries that Config fills on first use.
/// LockChecker.DecodeBase64Text turns Base64 into bytes and reads them as UTF-16 little-endian
/// text.
/// </summary>
internal class LookupTables {
    internal static System.Collections.Generic.Dictionary<string, int> ProviderTypeCodes;
    internal static System.Collections.Generic.Dictionary<string, int> DatabaseTypeCodes;
}
namespace LockGuard {
    internal class LockChecker {
        internal static string DecodeBase64Text(string encoded) { byte[] bytes = System.Convert.FromBase64String(encoded); string text = System.Text.Encoding.Unicode.GetString(bytes, 0, bytes.Length); return text; }
    }
}
