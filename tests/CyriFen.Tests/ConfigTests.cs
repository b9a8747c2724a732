/*
 * Tests Config by writing an XML file at FilePath with LINQ to XML, then constructing a Config and
 * checking its settings, connection string and provider namespace. Three settings are stored as
 * AES.DESEncrypt output under the default key, so the expected plain values show that Config
 * decrypts them. The type and the data file path are stored as plain text. xUnit creates a fresh
 * instance for each test and calls Dispose afterwards, which deletes the shared file.
 */
namespace CyriFen.Tests {
    using System;
    using System.IO;
    using System.Xml.Linq;
    using LockGuard;
    using Xunit;

    /// <summary>
    /// Config reads the one file in the base directory and shares LookupTables and Err, so its
    /// tests stay in one class and one collection.
    /// </summary>
    [Collection("Err")]
    public class ConfigTests : IDisposable {
        /// <summary>
        /// Built once when the type loads and combined with the base directory, so every test in
        /// the class writes and deletes the same file.
        /// </summary>
        private static readonly string FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LockChecker.DecodeBase64Text("QwNlTY4AHsEoMDkGKnI9FI1VhXA="));

        /// <summary>
        /// Writes the config file with the given type and data file path (left out when null),
        /// then loads it.
        /// </summary>
        private static Config Load(string databaseType, string dataFilePath) {
            var root = new XElement(LockChecker.DecodeBase64Text("cgBvAG8AdAA="),
                new XElement(LockChecker.DecodeBase64Text("RABCAE4AYQBtAGUA"), AES.DESEncrypt("salesdb")),
                new XElement(LockChecker.DecodeBase64Text("VQBzAGUAcgBOAGEAbQBlAA=="), AES.DESEncrypt("clerk")),
                new XElement(LockChecker.DecodeBase64Text("VQBzAGUAcgBQAGEAcwBzAA=="), AES.DESEncrypt("s3cret!")));
            // Leaving an element out when its argument is null lets a test tell a missing setting
            // apart from an empty one.
            if (databaseType != null) root.Add(new XElement(LockChecker.DecodeBase64Text("RABCAFQAeQBwAGUA"), databaseType));
            if (dataFilePath != null) root.Add(new XElement(LockChecker.DecodeBase64Text("RABCAFAAYQB0AGgA"), dataFilePath));
            // Save overwrites the file from any earlier call, so one test can load several
            // configurations in turn.
            new XDocument(root).Save(FilePath);
            return new Config();
        }

        public void Dispose() { File.Delete(FilePath); }

        [Fact]
        public void LoadsAndDecryptsTheSettings() {
            Config config = Load("SOMETYPE", "data/sales.mdf");
            Assert.Equal("salesdb", config.Database);
            Assert.Equal("clerk", config.UserId);
            Assert.Equal("s3cret!", config.Password);
            Assert.Equal("data/sales.mdf", config.DataFilePath);
            Assert.Equal("SOMETYPE", config.DatabaseType);
        }

        [Fact]
        public void MissingFileLeavesFieldsNullAndSetsErr() {
            // File.Delete does not throw when the file is absent, so this call and Dispose are
            // both harmless when no file exists.
            File.Delete(FilePath);
            Err.ErrString = null;
            Config config = new Config();
            Assert.Null(config.DataFilePath);
            Assert.Null(config.DatabaseType);
            Assert.NotNull(Err.ErrString);
        }

        [Fact]
        public void ConnectionStringChoosesServerOrFileFormAndFallback() {
            string serverType = LockChecker.DecodeBase64Text("UwBRAEwAMgAwADAANQA=");
            string serverForm = Load(serverType, "").ConnectionString;
            Assert.Contains("salesdb", serverForm);
            Assert.Contains("clerk", serverForm);
            Assert.Contains("s3cret!", serverForm);
            string fileForm = Load(serverType, "data/sales.mdf").ConnectionString;
            Assert.Contains("data/sales.mdf", fileForm);
            Assert.DoesNotContain("salesdb", fileForm);
            // A null path leaves the element out and must still produce the same server form as an
            // empty path.
            Assert.Equal(serverForm, Load(serverType, null).ConnectionString);
            string fallback = Load(LockChecker.DecodeBase64Text("UwBRAEwA"), "").ConnectionString;
            // An unrecognized type must produce the same string as the fallback type.
            Assert.Equal(fallback, Load("UNKNOWN", "").ConnectionString);
        }

        [Fact]
        public void ProviderNamespaceSharesCodes1To4AndFallsBackToCode0() {
            string shared = Load(LockChecker.DecodeBase64Text("UwBRAEwA"), "").ProviderNamespace;
            Assert.Equal(shared, Load(LockChecker.DecodeBase64Text("UwBRAEwAMgAwADAAMAA="), "").ProviderNamespace);
            Assert.Equal(shared, Load(LockChecker.DecodeBase64Text("UwBRAEwAMgAwADAANQA="), "").ProviderNamespace);
            Assert.Equal(shared, Load(LockChecker.DecodeBase64Text("UwBRAEwAMgAwADAAOAA="), "").ProviderNamespace);
            string code0 = Load(LockChecker.DecodeBase64Text("QQBDAEMARQBTAFMA"), "").ProviderNamespace;
            Assert.NotEqual(shared, code0);
            Assert.Equal(code0, Load("UNKNOWN", "").ProviderNamespace);
            // A null type leaves the type element out, and that case also falls back to code 0's
            // namespace.
            Assert.Equal(code0, Load(null, "").ProviderNamespace);
        }
    }
}
