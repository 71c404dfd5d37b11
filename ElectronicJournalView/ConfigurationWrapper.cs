using System.Collections.Generic;
using BriteDor;
using ObviRo;

namespace ElectronicJournalView
{
    /// <summary>
    /// The settings of the program, kept in the file AppInfo.ConfigFile (config.xml) by XML
    /// serialization. A first start without that file gets the defaults below.
    /// </summary>
    public class ConfigurationWrapper : Configuration
    {
        /// <summary>
        /// How the program reaches the cash registers: one register on a serial port, or registers
        /// over UDP in the local network (by IP address) or in a wide area network (by host name).
        /// </summary>
        public enum RegisterConnectionType { COM, LAN, WAN }

        /// <summary>
        /// Number of database files the history of last opened files keeps.
        /// </summary>
        private const int DATABASE_FILE_NAME_HISTORY_LENGTH = 10;

        public string databaseFileName = AppInfo.ConfigPath + "receipts.db";
        /// <summary>
        /// The last opened database files, the newest first.
        /// </summary>
        public List<string> databaseFileNameHistory = new List<string>();
        public string selectedProfileName = "Default";
        public bool showHintBoxAtStartup = true;
        public int toolTipDisplayTimeMs = 10000;
        public string language = "en";

        public ImportSettings importSettings = new ImportSettings();
        public RegisterConnectionConfig registerConnectionConfig = new RegisterConnectionConfig();
        public DebugAndDevelop debugAndDevelop = new DebugAndDevelop();

        /// <summary>
        /// Puts the file at the top of the history of opened files; an older entry of the same
        /// file is removed, and the oldest entries beyond the history length are dropped.
        /// </summary>
        public void setLastOpenedFileName(string fileName)
        {
            databaseFileNameHistory.Remove(fileName);
            databaseFileNameHistory.Insert(0, fileName);
            if (databaseFileNameHistory.Count > DATABASE_FILE_NAME_HISTORY_LENGTH)
                databaseFileNameHistory.RemoveRange(DATABASE_FILE_NAME_HISTORY_LENGTH, databaseFileNameHistory.Count - DATABASE_FILE_NAME_HISTORY_LENGTH);
        }

        /// <summary>
        /// How journal data from files and registers is converted and stored.
        /// </summary>
        public class ImportSettings
        {
            public bool ignoreConflictsOnDbImport = false;
            public bool useAutomaticRegisterSettingIfPossible = true;
            public bool manualRegisterSerialNumberInput = false;
            public int functionNumberOnReceiptCancel = 0;
            public bool useCommaAsDecimalSeparator = false;
            public ElectronicJournalConverter.RegisterDateFormat registerDateFormat = ElectronicJournalConverter.RegisterDateFormat.dd_mm_yyyy;
            public ElectronicJournalConverter.RegisterTimeFormat registerTimeFormat = ElectronicJournalConverter.RegisterTimeFormat.hh_mm_ss;
            public bool useDefaultEncoding = true;
            /// <summary>
            /// Name of the encoding of journal files when the system's default is not used.
            /// </summary>
            public string useThisEncodingIfDefaultEncodingIsNotUsed = "utf-8";
        }

        /// <summary>
        /// The connection to the cash registers. The password is kept only in encrypted form.
        /// </summary>
        public class RegisterConnectionConfig
        {
            private const string PASSWORD_PASS_PHRASE = "EJV register connection";

            public RegisterConnectionType registerConnectionType = RegisterConnectionType.COM;
            public string comPortName = string.Empty;
            public QCommunication.BaudRate baudRate = QCommunication.BaudRate.BAUD_RATE_0;
            /// <summary>
            /// One flag per register number 1 to 24: whether it is read over LAN/WAN.
            /// </summary>
            public bool[] lanWanRegisterNumbers = new bool[24];
            public string ipAddress = string.Empty;
            public string hostname = string.Empty;
            public bool deleteRecordOnRegister = false;
            public string encryptedPassword = string.Empty;

            public string getAndDecryptPassword()
            {
                return (encryptedPassword.Length == 0) ? string.Empty : StringCipher.Decrypt(encryptedPassword, PASSWORD_PASS_PHRASE);
            }

            public void setAndEncryptPassword(string password)
            {
                encryptedPassword = StringCipher.Encrypt(password, PASSWORD_PASS_PHRASE);
            }
        }

        /// <summary>
        /// Settings for debugging and development, set by hand in config.xml.
        /// </summary>
        public class DebugAndDevelop
        {
            public bool directDbAccess = false;
            public bool overwriteExistingTranslationValuesWithTranslationFileContents = true;
            public List<string> additionalDictionaryFiles = new List<string>();
            public bool writeDictionaryStub = false;
            public bool showAllLines = false;
            public bool showAllParameters = false;
        }
    }
}
