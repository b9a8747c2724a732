/*
 * Reads database settings from an XML source when constructed, and keeps the server, user,
 * password and database values in encrypted form that AES.DESDecrypt turns back into text on every
 * property read. Every settings key, element name and text fragment is held as Base64 and turned
 * into text by LockChecker.DecodeBase64Text at the point of use. ProviderNamespace and
 * ConnectionString each map DatabaseType to an integer code through a dictionary built once into
 * LookupTables. They then return a provider name or assemble a connection string from the
 * decrypted parts. Instance builds a new Config on every access, so each use of it repeats the XML
 * load.
 */
namespace CyriFen {
    using System.Web.Caching;
    using System.Collections.Generic;

    public class Config {
        private string database;
        private string dataFilePath;
        private string databaseType;
        private string domain;
        private string server;
        private string userId;
        private string password;
        /// <summary>
        /// Loading happens here; LoadConfig never rethrows, so a failed load still yields an object
        /// whose fields may be null.
        /// </summary>
        public Config() { LoadConfig(); }
        /// <summary>
        /// The settings come from XmlHelper.readXmlText. When it returns null, all six fields stay
        /// null. Any exception is caught and its text stored in Err.ErrString, and fields assigned
        /// before the failure keep their values. domain is not set here.
        /// </summary>
        private void LoadConfig() { try { string rootElement = LockGuard.LockChecker.DecodeBase64Text("cgBvAG8AdAA="); var settings = XmlHelper.readXmlText(LockGuard.LockChecker.DecodeBase64Text("QwVjUO4SQwXfLFoWVaF4VV6XiBG="), rootElement, true); if (settings != null) { dataFilePath = settings[LockGuard.LockChecker.DecodeBase64Text("RABCAFAAYQB0AGgA")]; databaseType = settings[LockGuard.LockChecker.DecodeBase64Text("RABCAFQAeQBwAGUA")]; database = settings[LockGuard.LockChecker.DecodeBase64Text("RABCAE4AYQBtAGUA")]; server = settings[LockGuard.LockChecker.DecodeBase64Text("UwGkWUOSlePyJJFNYlZpXS1LRWV=")]; userId = settings[LockGuard.LockChecker.DecodeBase64Text("VQBzAGUAcgBOAGEAbQBlAA==")]; password = settings[LockGuard.LockChecker.DecodeBase64Text("VQBzAGUAcgBQAGEAcwBzAA==")]; } } catch (System.Exception ex) { Err.ErrString = ex.ToString(); } }
        /// <summary>
        /// Decrypted with the default key on each read rather than cached, so every access repeats
        /// the decryption.
        /// </summary>
        internal string Database { get { return AES.DESDecrypt(database); } }
        /// <summary>
        /// DataFilePath and DatabaseType are returned exactly as read, without decryption.
        /// </summary>
        internal string DataFilePath { get { return dataFilePath; } }
        internal string DatabaseType { get { return databaseType; } }
        public string Domain { get { return domain; } set { domain = value; } }
        /// <summary>
        /// Each read constructs and loads a fresh Config, so changes to Domain on one instance are
        /// not seen through a later Instance.
        /// </summary>
        public static Config Instance { get { return new Config(); } }
        internal string ConstantText { get { return "KEY_PLACEHOLDER"; } }

        /// <summary>
        /// A null DatabaseType, or one not in the table, falls through to the default at the end,
        /// which is the same string as code 0. Keys are matched with the dictionary's default
        /// comparer, so case must match exactly.
        /// </summary>
        internal string ProviderNamespace {
            get {
                string type = DatabaseType;
                int code;
                if (type != null) {
                    // Built only on first use and shared by every Config through a static field;
                    // later reads reuse it.
                    if (LookupTables.ProviderTypeCodes == null) {
                        var codes = new Dictionary<string, int>(8);
                        codes.Add(LockGuard.LockChecker.DecodeBase64Text("QQBDAEMARQBTAFMA"), 0);
                        codes.Add(LockGuard.LockChecker.DecodeBase64Text("UwBRAEwA"), 1);
                        codes.Add(LockGuard.LockChecker.DecodeBase64Text("UwBRAEwAMgAwADAAMAA="), 2);
                        codes.Add(LockGuard.LockChecker.DecodeBase64Text("UwBRAEwAMgAwADAANQA="), 3);
                        codes.Add(LockGuard.LockChecker.DecodeBase64Text("UwBRAEwAMgAwADAAOAA="), 4);
                        codes.Add(LockGuard.LockChecker.DecodeBase64Text("UwBRAEwASQBUAEUA"), 5);
                        codes.Add(LockGuard.LockChecker.DecodeBase64Text("TQBZAFMAUQBMAA=="), 6);
                        codes.Add(LockGuard.LockChecker.DecodeBase64Text("TwBSAEEAQwBMAEUA"), 7);
                        // Stored only after all eight entries are added, so the null check above
                        // sees either no table or a complete one.
                        LookupTables.ProviderTypeCodes = codes;
                    }
                    if (LookupTables.ProviderTypeCodes.TryGetValue(type, out code)) {
                        // Codes 1 through 4 share a single provider string.
                        switch (code) {
                            case 0: return LockGuard.LockChecker.DecodeBase64Text("UwB5AHMAdABlAG0ALgBEAGEAdABhAC4ATwBsAGUARABiAA==");
                            case 1:
                            case 2:
                            case 3:
                            case 4: return LockGuard.LockChecker.DecodeBase64Text("UwB5AHMAdABlAG0ALgBEAGEAdABhAC4AUwBxAGwAQwBsAGkAZQBuAHQA");
                            case 5: return LockGuard.LockChecker.DecodeBase64Text("UwB5AHMAdABlAG0ALgBEAGEAdABhAC4AUwBRAEwAaQB0AGUA");
                            case 6: return LockGuard.LockChecker.DecodeBase64Text("TQB5AFMAcQBsAC4ARABhAHQAYQAuAE0AeQBTAHEAbABDAGwAaQBlAG4AdAA=");
                            case 7: return LockGuard.LockChecker.DecodeBase64Text("UwB5AHMAdABlAG0ALgBEAGEAdABhAC4ATwByAGEAYwBsAGUAQwBsAGkAZQBuAHQA");
                        }
                    }
                }
                return LockGuard.LockChecker.DecodeBase64Text("UwB5AHMAdABlAG0ALgBEAGEAdABhAC4ATwBsAGUARABiAA==");
            }
        }

        /// <summary>
        /// Uses the same eight encoded keys as ProviderNamespace but numbers them in a different
        /// order, so a code here does not mean the same type as there.
        /// </summary>
        internal string ConnectionString {
            get {
                string type = DatabaseType;
                int code;
                if (type != null) {
                    // Filled once on first use, like the provider table, and kept for the life of
                    // the process.
                    if (LookupTables.DatabaseTypeCodes == null) {
                        var codes = new Dictionary<string, int>(8);
                        codes.Add(LockGuard.LockChecker.DecodeBase64Text("QQBDAEMARQBTAFMA"), 0);
                        codes.Add(LockGuard.LockChecker.DecodeBase64Text("UwBRAEwASQBUAEUA"), 1);
                        codes.Add(LockGuard.LockChecker.DecodeBase64Text("UwBRAEwAMgAwADAANQA="), 2);
                        codes.Add(LockGuard.LockChecker.DecodeBase64Text("UwBRAEwAMgAwADAAOAA="), 3);
                        codes.Add(LockGuard.LockChecker.DecodeBase64Text("UwBRAEwA"), 4);
                        codes.Add(LockGuard.LockChecker.DecodeBase64Text("UwBRAEwAMgAwADAAMAA="), 5);
                        codes.Add(LockGuard.LockChecker.DecodeBase64Text("TQBZAFMAUQBMAA=="), 6);
                        codes.Add(LockGuard.LockChecker.DecodeBase64Text("TwBSAEEAQwBMAEUA"), 7);
                        LookupTables.DatabaseTypeCodes = codes;
                    }
                    if (LookupTables.DatabaseTypeCodes.TryGetValue(type, out code)) {
                        switch (code) {
                            case 0:
                                // DataFilePath is inserted raw while Password is decrypted first;
                                // no value is escaped before concatenation.
                                return LockGuard.LockChecker.DecodeBase64Text("UAByAG8AfwDfKYTINNTjHN1YHBXbZOSNyoVyLIJRzpSuNXXSQvSRGWKTtSAyUN0IsPZjPHNZAlIvPDQPQuBoTGnBZTMpHJRCXPVkQXZMktH3KAOQGvLxMJ9IdGNRXREReFKkYAYCrVLsKAKYRuA9MN1InjS0SSbP") + DataFilePath + LockGuard.LockChecker.DecodeBase64Text("OwBKAGUAdAAgAE8ATABFAEQAQgA6AEQAYQB0AGEAYgBhAHMAZQAgAHAAYQBzAHMAdwBvAHIAZAA9AA==") + Password;
                            case 1:
                                return LockGuard.LockChecker.DecodeBase64Text("RABpLSCZNDMoQQBRyuL3XKUGNoIvND2VqHBZOYKHuIOfQOBYhQUkDPULOjN7VN3NxoW8HWfR") + DataFilePath + LockGuard.LockChecker.DecodeBase64Text("OwROYFKRmcGlFUeDhqQvJY4SXgJ4HMLSBIDyBAPBIpQvRUGMNGE2YP==") + Password + LockGuard.LockChecker.DecodeBase64Text("OwBDOK8FuDKnFHJDHWUkYCMCEKLDFZIMoXJhBCvOJgHqNKURaaWyYWTGtIGwHN0XmuWlEBZCJFZYMHAWHsC2ZC==");
                            case 2:
                            case 3:
                                // An empty or missing DataFilePath selects the server, database
                                // and credentials form; any other takes the file-attach branch that
                                // ignores Database, UserId and Password.
                                if (string.IsNullOrEmpty(DataFilePath)) {
                                    return LockGuard.LockChecker.DecodeBase64Text("RAMcVUFSCEHxAUWMjaF7QXBOZqLzJX4L") + Server + LockGuard.LockChecker.DecodeBase64Text("OwAUGV9AjYQ6YYmMXTBsIYGUHpXdCXECQQCbSN0UPeL3KW==") + Database + LockGuard.LockChecker.DecodeBase64Text("OwBVAHMAZQByACAASQBEAD0A") + UserId + LockGuard.LockChecker.DecodeBase64Text("OwBQAGEAcwBzAHcAbwByAGQAPQA=") + Password;
                                } else {
                                    // Only Server and DataFilePath come from settings in this
                                    // branch; the rest of the string is fixed text.
                                    return LockGuard.LockChecker.DecodeBase64Text("RAMcVUFSCEHxAUWMjaF7QXBOZqLzJX4L") + Server + LockGuard.LockChecker.DecodeBase64Text("OwBBAHQAdABhAGMAaABEAGIARgBpAGwAZQBuAGEAbQBlAD0AfABEAGEAdABhAEQAaQByAGUAYwB0AG8AcgB5AHwA") + DataFilePath + LockGuard.LockChecker.DecodeBase64Text("OwBJAG4AdABlAGcAcgBhAHQAZQBkACAAUwBlAGMAdQByAGkAdAB5AD0AVAByAHUAZQA7AFUAcwBlAHIAIABJAG4AcwB0AGEAbgBjAGUAPQBUAHIAdQBlAA==");
                                }
                            // Codes 4 and 5 return the same text as the fallback at the end and as
                            // the server branch for codes 2 and 3.
                            case 4:
                            case 5:
                                return LockGuard.LockChecker.DecodeBase64Text("RAMcVUFSCEHxAUWMjaF7QXBOZqLzJX4L") + Server + LockGuard.LockChecker.DecodeBase64Text("OwAUGV9AjYQ6YYmMXTBsIYGUHpXdCXECQQCbSN0UPeL3KW==") + Database + LockGuard.LockChecker.DecodeBase64Text("OwBVAHMAZQByACAASQBEAD0A") + UserId + LockGuard.LockChecker.DecodeBase64Text("OwBQAGEAcwBzAHcAbwByAGQAPQA=") + Password;
                            case 6:
                                // Same form as codes 4 and 5, with one extra fixed fragment
                                // appended.
                                return LockGuard.LockChecker.DecodeBase64Text("RAMcVUFSCEHxAUWMjaF7QXBOZqLzJX4L") + Server + LockGuard.LockChecker.DecodeBase64Text("OwAUGV9AjYQ6YYmMXTBsIYGUHpXdCXECQQCbSN0UPeL3KW==") + Database + LockGuard.LockChecker.DecodeBase64Text("OwBVAHMAZQByACAASQBEAD0A") + UserId + LockGuard.LockChecker.DecodeBase64Text("OwBQAGEAcwBzAHcAbwByAGQAPQA=") + Password + LockGuard.LockChecker.DecodeBase64Text("OwJvGWcBAPXrCMBZFBE5XG6QmCP5QZPGEWK=");
                            case 7:
                                // Database is left out of this form; only Server, UserId and
                                // Password are inserted.
                                return LockGuard.LockChecker.DecodeBase64Text("RAMcVUFSCEHxAUWMjaF7QXBOZqLzJX4L") + Server + LockGuard.LockChecker.DecodeBase64Text("OwBVAHMAZQByACAASQBEAD0A") + UserId + LockGuard.LockChecker.DecodeBase64Text("OwBQAGEAcwBzAHcAbwByAGQAPQA=") + Password + LockGuard.LockChecker.DecodeBase64Text("OwBwCOLGslYgAIqEvoL1SGZShvIqSWWTdRJkWAfSqQR9TKWWtWMvFVFOcoN2QEEPQGYnVVOKISV3MO==");
                        }
                    }
                }
                // Reached for a null DatabaseType or one with no table entry.
                return LockGuard.LockChecker.DecodeBase64Text("RAMcVUFSCEHxAUWMjaF7QXBOZqLzJX4L") + Server + LockGuard.LockChecker.DecodeBase64Text("OwAUGV9AjYQ6YYmMXTBsIYGUHpXdCXECQQCbSN0UPeL3KW==") + Database + LockGuard.LockChecker.DecodeBase64Text("OwBVAHMAZQByACAASQBEAD0A") + UserId + LockGuard.LockChecker.DecodeBase64Text("OwBQAGEAcwBzAHcAbwByAGQAPQA=") + Password;
            }
        }

        /// <summary>
        /// Server, UserId and Password each decrypt on every read. A null or undecryptable field
        /// yields an empty string, because DESDecrypt catches the exception, records it in
        /// Err.ErrString and returns its initial empty result.
        /// </summary>
        internal string Server { get { return AES.DESDecrypt(server); } }

        internal string UserId { get { return AES.DESDecrypt(userId); } }

        internal string Password { get { return AES.DESDecrypt(password); } }
    }
}
