/*
 * Round-trips ConfigurationWrapper through Configuration.loadConfiguration and saveConfiguration
 * on a temporary XML file. It checks the first-start defaults, the stored connection and import
 * settings, the encrypted password and the last-opened file history, and that a file which cannot
 * be read survives a save.
 */
using System;
using System.IO;
using Xunit;

namespace ElectronicJournalView.Tests
{
    public class ConfigurationTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test class instance gives each test its own file, because xUnit builds
        /// one instance per test; Dispose removes the file.
        /// </summary>
        private readonly string configFile = Path.Combine(Path.GetTempPath(), "ejv-config-" + Guid.NewGuid() + ".xml");

        public void Dispose()
        {
            File.Delete(configFile);
        }

        [Fact]
        public void SettingsAreSavedAndLoadedAgainWithThePasswordEncrypted()
        {
            // No file yet: the defaults of a first start.
            ConfigurationWrapper config = Configuration.loadConfiguration<ConfigurationWrapper>(configFile);
            Assert.Equal("en", config.language);
            Assert.EndsWith("receipts.db", config.databaseFileName);

            config.registerConnectionConfig.registerConnectionType = ConfigurationWrapper.RegisterConnectionType.LAN;
            config.registerConnectionConfig.ipAddress = "127.0.0.1";
            config.registerConnectionConfig.lanWanRegisterNumbers[2] = true;
            // Stored through setAndEncryptPassword; the check after the save shows the plain text
            // never reaches the file.
            config.registerConnectionConfig.setAndEncryptPassword("secret-4711");
            config.importSettings.registerTimeFormat = ElectronicJournalConverter.RegisterTimeFormat.hh_dot_mm;
            // Trace: a.db is added, then b.db goes in front, then a.db moves back to the front
            // instead of being added twice, giving a.db, b.db.
            config.setLastOpenedFileName("a.db");
            config.setLastOpenedFileName("b.db");
            config.setLastOpenedFileName("a.db");
            config.saveConfiguration();

            Assert.DoesNotContain("secret-4711", File.ReadAllText(configFile));

            ConfigurationWrapper loaded = Configuration.loadConfiguration<ConfigurationWrapper>(configFile);
            Assert.Equal(ConfigurationWrapper.RegisterConnectionType.LAN, loaded.registerConnectionConfig.registerConnectionType);
            Assert.Equal("127.0.0.1", loaded.registerConnectionConfig.ipAddress);
            Assert.True(loaded.registerConnectionConfig.lanWanRegisterNumbers[2]);
            // The register selection still has 24 entries after loading, not only the one that was
            // set.
            Assert.Equal(24, loaded.registerConnectionConfig.lanWanRegisterNumbers.Length);
            Assert.Equal("secret-4711", loaded.registerConnectionConfig.getAndDecryptPassword());
            Assert.Equal(ElectronicJournalConverter.RegisterTimeFormat.hh_dot_mm, loaded.importSettings.registerTimeFormat);
            // The newest file first, each file once.
            Assert.Equal(new[] { "a.db", "b.db" }, loaded.databaseFileNameHistory);
        }

        [Fact]
        public void AFileThatCannotBeReadIsNotOverwrittenWithTheDefaults()
        {
            // The XML is not closed, so loading fails and the defaults come back: the language is
            // en, not the de written in the file.
            File.WriteAllText(configFile, "<ConfigurationWrapper><language>de</language>");
            ConfigurationWrapper config = Configuration.loadConfiguration<ConfigurationWrapper>(configFile);
            Assert.Equal("en", config.language);

            // Saving those defaults must not replace the unreadable file, which stays exactly as
            // written.
            config.saveConfiguration();
            Assert.Equal("<ConfigurationWrapper><language>de</language>", File.ReadAllText(configFile));
        }
    }
}
