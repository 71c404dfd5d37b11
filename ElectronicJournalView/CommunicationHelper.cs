/*
 * Downloads electronic journal data from a cash register over a serial port or a TCP connection
 * and turns each received line into an EJournalElement. Each loadFromRegister overload resets
 * per-download state, opens a QCommunication and runs up to three request phases in a fixed order:
 * system data for the serial number (skipped when one is given manually), optional system option
 * data from which number, date and time formats are derived, and finally the receipt data. In each
 * phase a dedicated incoming-data handler is attached, a command is sent, and the calling thread
 * polls ComLineReceiving every 100 ms until a handler sees the ACK-led end message, a timeout
 * clears the flag, or an abort is requested. Handlers and the polling thread share state through
 * lockvar, rollingDataCache and ComStatusSync, and the connection is closed in a finally block
 * however the download ends.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using log4net;
using ObviRo;
using BriteDor;
using QTranslator;

namespace ElectronicJournalView {
    internal class CommunicationHelper {
        /// <summary>
        /// Receives the running count of journal lines converted so far in the current download.
        /// </summary>
        public delegate void CommunicationHelperUpdateDelegate(int numberOfProcessedElements);
        /// <summary>
        /// Raised once for every line that converts successfully, on whichever thread delivered the
        /// data, so subscribers must marshal to their own thread if needed.
        /// </summary>
        public event CommunicationHelperUpdateDelegate onCommunicationUpdate;

        private static readonly ILog logger = LogManager.GetLogger(typeof(CommunicationHelper));

        /// <summary>
        /// Target encoding for StringTools.changeStringEncoding; every incoming string is converted
        /// from inputEncoding to this UTF-16 encoding before it is parsed.
        /// </summary>
        private readonly UnicodeEncoding unicodeEncoding = new UnicodeEncoding();

        /// <summary>
        /// Bundle of values handed to
        /// ElectronicJournalConverter.convertEJournalLineToDiscreteValues; being a struct, each
        /// assignment copies all fields, which is how the code takes snapshots of it.
        /// </summary>
        private struct ReceiptLineConverterSettings {
            public string serialNumber;
            public int functionNumberOnReceiptCancel;
            public string numberDecimalSeparator;
            public string numberGroupSeparator;
            public ElectronicJournalConverter.RegisterDateFormat registerDateFormat;
            public ElectronicJournalConverter.RegisterTimeFormat registerTimeFormat;
        }

        /// <summary>
        /// Defaults set by the constructor and the public setters; they are never overwritten with
        /// values read from the register.
        /// </summary>
        private ReceiptLineConverterSettings generalReceiptLineConverterSettings = default(ReceiptLineConverterSettings);
        /// <summary>
        /// Settings actually used for the current download: a copy of the defaults taken at its
        /// start, then overridden by the register serial number and by values derived from system
        /// options.
        /// </summary>
        private ReceiptLineConverterSettings lastUsedReceiptLineConverterSettings = default(ReceiptLineConverterSettings);
        /// <summary>
        /// Reset to zero by init, so each download's progress notifications start again at 1.
        /// </summary>
        private int numberOfProcessedElements = 0;

        /// <summary>
        /// Non-null only between its creation in loadFromRegister and closeObviRo; the handlers
        /// test it before sending anything.
        /// </summary>
        private QCommunication obviRo = null;

        /// <summary>
        /// Guards the two settings structs, useAutomaticRegisterSettingsIfPossible, elementList,
        /// systemOptions and systemCommunicationLineNumber.
        /// </summary>
        private object lockvar = new object();
        /// <summary>
        /// Replaced by init at the start of each download, so abort flags and errors from an
        /// earlier download do not carry over.
        /// </summary>
        private ComStatusSync comStatusSync = new ComStatusSync();
        /// <summary>
        /// Holds at most the last nine received lines and is used to drop lines that arrive more
        /// than once.
        /// </summary>
        private readonly List<string> rollingDataCache = new List<string>();
        /// <summary>
        /// Created by init; it stays null until the first download starts.
        /// </summary>
        private List<EJournalElement> elementList;
        //Keeps settings for functions that the register supports (type 'System options' on the register for more information).
        private Dictionary<uint, bool> systemOptions = new Dictionary<uint,bool>();

        /// <summary>
        /// Registers English default texts; the EC names match the numeric error codes that
        /// sendReplyAndFindEndMessage translates.
        /// </summary>
        private class Trans : Translator {
            public enum EC {
                ec05_unknownReport,
                ec06_invalidFunction,
                ec41_communicationErrorTimeOut,
                ec43_networkError,
                ec58_loginError
            }

            public enum MSG {
                comWithErrorCodeMsg,
                comTimeoutErrorMsg
            }

            /// <summary>
            /// The {0} placeholder in comWithErrorCodeMsg is filled with the numeric error code
            /// when the message is built.
            /// </summary>
            public static void init() {
                Translator.setDefaultLanguageKey<EC>("en");
                Translator.setDefault(EC.ec05_unknownReport, "Unknown report", true);
                Translator.setDefault(EC.ec06_invalidFunction, "Invalid function", true);
                Translator.setDefault(EC.ec41_communicationErrorTimeOut, "Communication timeout error", true);
                Translator.setDefault(EC.ec43_networkError, "Network error", true);
                Translator.setDefault(EC.ec58_loginError, "Login error", true);

                Translator.setDefaultLanguageKey<MSG>("en");
                Translator.setDefault(MSG.comWithErrorCodeMsg, "Communication ended with error code {0}", true);
                Translator.setDefault(MSG.comTimeoutErrorMsg, "Timeout while trying to access the register", true);
            }
        }

        /// <summary>
        /// All format settings go into the defaults struct; the serial number starts empty and is
        /// filled in for each download from the register or from the manual value.
        /// </summary>
        public CommunicationHelper(bool useAutomaticRegisterSettingsIfPossible, int functionNumberOnReceiptCancel, string numberDecimalSeparator, string numberGroupSeparator, ElectronicJournalConverter.RegisterDateFormat registerDateFormat, ElectronicJournalConverter.RegisterTimeFormat registerTimeFormat, Encoding inputEncoding) {
            this.useAutomaticRegisterSettingsIfPossible = useAutomaticRegisterSettingsIfPossible;
            generalReceiptLineConverterSettings.serialNumber = string.Empty;
            generalReceiptLineConverterSettings.functionNumberOnReceiptCancel = functionNumberOnReceiptCancel;
            generalReceiptLineConverterSettings.numberDecimalSeparator = numberDecimalSeparator;
            generalReceiptLineConverterSettings.numberGroupSeparator = numberGroupSeparator;
            generalReceiptLineConverterSettings.registerDateFormat = registerDateFormat;
            generalReceiptLineConverterSettings.registerTimeFormat = registerTimeFormat;
            this.inputEncoding = inputEncoding;
        }

        //When true is set for this value the communication module will try to collect information about some register specific settings and use this information when decoding received data...
        private bool useAutomaticRegisterSettingsIfPossible;
        /// <summary>
        /// Read and written under lockvar because the download thread checks this value before the
        /// option phase and again before deriving settings.
        /// </summary>
        public bool UseAutomaticRegisterSettingsIfPossible {
            get {
                bool temp;
                lock (lockvar) {
                    temp = useAutomaticRegisterSettingsIfPossible;
                }
                return temp;
            }
            set {
                lock (lockvar) {
                    useAutomaticRegisterSettingsIfPossible = value;
                }
            }
        }

        /// <summary>
        /// Copied into the per-download settings when a download starts, so a change made during a
        /// download only takes effect on the next one.
        /// </summary>
        public int FunctionNumberOnReceiptCancel {
            get {
                int temp;
                lock (lockvar) {
                    temp = generalReceiptLineConverterSettings.functionNumberOnReceiptCancel;
                }
                return temp;
            }
            set {
                lock (lockvar) {
                    generalReceiptLineConverterSettings.functionNumberOnReceiptCancel = value;
                }
            }
        }

        //These two values can be changed by user input...
        public void setSeparators(string numberDecimalSeparator, string numberGroupSeparator) {
            // Both separators are set under one lock so a download that starts at the same moment
            // copies a matching pair.
            lock (lockvar) {
                generalReceiptLineConverterSettings.numberDecimalSeparator = numberDecimalSeparator;
                generalReceiptLineConverterSettings.numberGroupSeparator = numberGroupSeparator;
            }
        }

        /// <summary>
        /// Returns the user default, not any separator derived from the register's system options.
        /// </summary>
        public string getNumberDecimalSeparator() {
            string temp;
            lock (lockvar) {
                temp = generalReceiptLineConverterSettings.numberDecimalSeparator;
            }
            return temp;
        }

        public string getNumberGroupSeparator() {
            string temp;
            lock (lockvar) {
                temp = generalReceiptLineConverterSettings.numberGroupSeparator;
            }
            return temp;
        }

        /// <summary>
        /// Fallback date format, used when system options 77 and 325 are not both reported or
        /// automatic settings are off.
        /// </summary>
        public ElectronicJournalConverter.RegisterDateFormat RegisterDateFormat {
            get {
                ElectronicJournalConverter.RegisterDateFormat temp;
                lock (lockvar) {
                    temp = generalReceiptLineConverterSettings.registerDateFormat;
                }
                return temp;
            }
            set {
                lock (lockvar) {
                    generalReceiptLineConverterSettings.registerDateFormat = value;
                }
            }
        }

        /// <summary>
        /// Fallback time format, used when system option 3 is not reported or automatic settings
        /// are off.
        /// </summary>
        public ElectronicJournalConverter.RegisterTimeFormat RegisterTimeFormat {
            get {
                ElectronicJournalConverter.RegisterTimeFormat temp;
                lock (lockvar) {
                    temp = generalReceiptLineConverterSettings.registerTimeFormat;
                }
                return temp;
            }
            set {
                lock (lockvar) {
                    generalReceiptLineConverterSettings.registerTimeFormat = value;
                }
            }
        }

        /// <summary>
        /// Encoding of the raw strings coming from the register; set only in the constructor, so it
        /// is read without a lock.
        /// </summary>
        private Encoding inputEncoding;
        public Encoding InputEncoding {
            get {
                return inputEncoding;
            }
        }

        /// <summary>
        /// Reads the current ComStatusSync; because init replaces that object, this turns false
        /// again when a new download starts.
        /// </summary>
        public bool AbortRequested {
            get {
                return comStatusSync.AbortRequested;
            }
        }

        /// <summary>
        /// Resets all per-download state; both loadFromRegister overloads call it before opening
        /// the connection.
        /// </summary>
        private void init() {
            numberOfProcessedElements = 0;

            comStatusSync = new ComStatusSync();

            lock (lockvar) {
                elementList = new List<EJournalElement>();
                // Resetting the counter makes the first system data line of the next download be
                // treated as the header again.
                systemCommunicationLineNumber = 0;
            }
            lock (rollingDataCache) {
                // Clearing the cache keeps a line from the previous download from being rejected
                // as a duplicate.
                rollingDataCache.Clear();
            }
        }

        /// <summary>
        /// Acknowledges a data block that is not the end message; send failures are logged and
        /// swallowed so the incoming-data handler keeps running.
        /// </summary>
        private void tryToSendAck() {
            if (obviRo != null) {
                try {
                    obviRo.SendCommand(new byte[] { QFrame.ACK });
                    logger.Debug("Sending ACK");
                } catch (Exception e) {
                    logger.Warn("Error while sending ACK", e);
                }
            }
            return;
        }

        /// <summary>
        /// Sent after the end message has arrived, so it is sent without waiting for an answer;
        /// failures are only logged.
        /// </summary>
        private void tryToSendFinalAck() {
            if (obviRo != null) {
                try {
                    obviRo.SendCommandWithoutAnswerWaiting(new byte[] { QFrame.ACK });
                    logger.Debug("Sending FINAL ACK");
                } catch (Exception e) {
                    logger.Warn("Error while sending FINAL ACK", e);
                }
            }
            return;
        }

        /// <summary>
        /// Returns true when the line is among the last nine received; otherwise it records the
        /// line and returns false. Example: after lines A to I, line J is added and A is dropped,
        /// so a later repeat of A is accepted again. Lines are compared untrimmed, while the
        /// receipt handler parses the trimmed text.
        /// </summary>
        private bool doubleDataSetCheck(string message) {
            //Synchronized for when some data is sent twice and comes in via different threads...
            lock (rollingDataCache) {
                //Check if message already exists...
                if (rollingDataCache.Contains(message))
                    return true;
                //If not exists add it to cache...
                rollingDataCache.Add(message);
                //If more than nine records keep nine records removing the oldest one...
                while (rollingDataCache.Count > 9)
                    rollingDataCache.RemoveAt(0);
            }
            //This message is not found in the received rolling cache list...
            return false;
        }

        /// <summary>
        /// Takes a copy of the per-download settings under the lock, then converts outside it; only
        /// lines the converter accepts are stored and reported, the rest are dropped without
        /// logging.
        /// </summary>
        private void parseElementAndAddItToInternalReceiptList(string message) {
            EJournalElement element = new EJournalElement();
            ReceiptLineConverterSettings receiptLineConverterSettingsTempCopy = new ReceiptLineConverterSettings();

            lock (lockvar) {
                receiptLineConverterSettingsTempCopy = lastUsedReceiptLineConverterSettings;
            }

            if (ElectronicJournalConverter.convertEJournalLineToDiscreteValues(message,
                    receiptLineConverterSettingsTempCopy.serialNumber,
                    receiptLineConverterSettingsTempCopy.functionNumberOnReceiptCancel,
                    receiptLineConverterSettingsTempCopy.numberDecimalSeparator,
                    receiptLineConverterSettingsTempCopy.numberGroupSeparator,
                    receiptLineConverterSettingsTempCopy.registerDateFormat,
                    receiptLineConverterSettingsTempCopy.registerTimeFormat,
                    out element)) {
                lock (lockvar) {
                    elementList.Add(element);
                }
                //if there is anyone listening on onCommunicationUpdate event we send a notification...
                CommunicationHelperUpdateDelegate updateMethod = onCommunicationUpdate;
                if (updateMethod != null) {
                    updateMethod(++numberOfProcessedElements);
                }
            }
        }

        /// <summary>
        /// Merges the flags from one line into systemOptions; a bit reported again replaces its
        /// earlier value.
        /// </summary>
        private void parseSystemOptionListPartAndAddItToInternalSystemOptionList(string message) {
            Dictionary<uint, bool> newValues = parseSystemOptionMessage(message);
            if (newValues.Count >0) {
                lock (lockvar) {
                    foreach (uint key in newValues.Keys) {
                        if (systemOptions.ContainsKey(key))
                            systemOptions.Remove(key);
                        systemOptions.Add(key, newValues[key]);
                    }
                }
            }
        }

        /// <summary>
        /// Expects lines of the form "17;part;flag;flag;...", each flag being 0 or 1. Part n covers
        /// bits starting at (n-1)*32+1: "17;2;1;0;5" gives bit 33 true and bit 34 false, and the 5
        /// is ignored. Lines with fewer than three fields or a first field other than 17 yield an
        /// empty dictionary.
        /// </summary>
        private static Dictionary<uint, bool> parseSystemOptionMessage(string message) {
            Dictionary<uint, bool> returnValue = new Dictionary<uint, bool>();
            string[] splitMessage = message.Split(';');
            if (splitMessage.Length > 2) {
                try {
                    if (uint.Parse(splitMessage[0]) == 17) {
                        //Message is a system option data set...
                        uint systemOptionPart = uint.Parse(splitMessage[1]);
                        uint startBit = ((systemOptionPart - 1) * 32) + 1;
                        for (uint i = 0; i < (splitMessage.Length - 2); i++) {
                            // A non-numeric flag throws FormatException, which is caught below;
                            // flags already added from this line are still returned.
                            int flagValue = int.Parse(splitMessage[i + 2]);
                            if (flagValue == 1)
                                returnValue.Add(i + startBit, true);
                            else if (flagValue == 0)
                                returnValue.Add(i + startBit, false);
                        }
                    }
                } catch (ArgumentNullException ae) {
                    // Parse errors are logged and the partly filled dictionary is returned, so a
                    // bad line cannot end the download.
                    logger.Error("Exception while trying to parse system options from cash register: " + ae.ToString());
                } catch (FormatException fe) {
                    logger.Error("Exception while trying to parse system options from cash register: " + fe.ToString());
                } catch (OverflowException oe) {
                    logger.Error("Exception while trying to parse system options from cash register: " + oe.ToString());
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Counts system data lines seen in the current download; incremented under lockvar, so
        /// concurrent handler calls each get a distinct index.
        /// </summary>
        private int systemCommunicationLineNumber;
        private void findSerialNumber(string message) {
            int lineNo;
            //Header and footer lines...
            lock (lockvar) {
                lineNo = systemCommunicationLineNumber++;
            }
            // Only the first line (index 0) is treated as the header; its fourth semicolon field
            // is the serial number, e.g. "a;b;c;12345" gives "12345". Later lines only advance the
            // counter.
            if (lineNo < 1) {
                //If this is the header line...
                string[] splitData = message.Split(';');
                if (splitData.Length >= 4) {
                    lock (lockvar) {
                        lastUsedReceiptLineConverterSettings.serialNumber = splitData[3];
                    }
                    logger.Debug("Register serial number found: " + splitData[3]);
                }
            }
        }

        /// <summary>
        /// Flag 2 set gives "." as decimal separator, cleared gives ","; with no flag the supplied
        /// default is returned. parseNumberGroupSeparator returns the opposite character.
        /// </summary>
        private static string parseNumberDecimalSeparator(Dictionary<uint, bool> options, string defaultValue) {
            //Flag nr. 2 is used for number representation decimal and group separator...
            if (options.ContainsKey(2))
                return options[2] ? "." : ",";
            else
                return defaultValue;
        }

        private static string parseNumberGroupSeparator(Dictionary<uint, bool> options, string defaultValue) {
            //Flag nr. 2 is used for number representation decimal and group separator...
            if (options.ContainsKey(2))
                return options[2] ? "," : ".";
            else
                return defaultValue;
        }

        /// <summary>
        /// Option 77 selects month-first over day-first and option 325 a two-digit over a
        /// four-digit year, e.g. 77 set and 325 cleared gives mm_dd_yyyy. Both must be present.
        /// </summary>
        private static ElectronicJournalConverter.RegisterDateFormat parseRegisterDateFormat(Dictionary<uint, bool> options, ElectronicJournalConverter.RegisterDateFormat defaultValue) {
            if (options.ContainsKey(77) && options.ContainsKey(325)) {
                if (options[77] == false && options[325] == false)
                    return ElectronicJournalConverter.RegisterDateFormat.dd_mm_yyyy;
                else if (options[77] == true && options[325] == false)
                    return ElectronicJournalConverter.RegisterDateFormat.mm_dd_yyyy;
                else if (options[77] == false && options[325] == true)
                    return ElectronicJournalConverter.RegisterDateFormat.dd_mm_yy;
                else if (options[77] == true && options[325] == true)
                    return ElectronicJournalConverter.RegisterDateFormat.mm_dd_yy;
            }

            // The four combinations above cover every case, so this is reached only when either
            // option is missing.
            return defaultValue;
        }

        /// <summary>
        /// Flag 3 set gives hh_dot_mm, cleared gives hh_mm_ss.
        /// </summary>
        private static ElectronicJournalConverter.RegisterTimeFormat parseRegisterTimeFormat(Dictionary<uint, bool> options, ElectronicJournalConverter.RegisterTimeFormat defaultValue) {
            //Flag nr. 3 is used for selecting format of time (hh:mm) and (hh.mm)...
            if (options.ContainsKey(3))
                return options[3] ? ElectronicJournalConverter.RegisterTimeFormat.hh_dot_mm : ElectronicJournalConverter.RegisterTimeFormat.hh_mm_ss;
            else
                return defaultValue;
        }

        /// <summary>
        /// A message of at least two characters starting with ACK marks the end of the current
        /// phase; its second character is an error code, where '\0' means no error. Clearing
        /// ComLineReceiving lets the waiting loop in tryToGetReceiptsDataFromRegister move on.
        /// </summary>
        private void sendReplyAndFindEndMessage(string message) {
            //Uses the function/feature of returning first char of data and if this is ACK (6) then useful information about data is available....
            char[] messageCharArray = message.ToCharArray();
            if (messageCharArray.Length >= 2 && messageCharArray[0] == QFrame.ACK) {
                //Function/feature is available...
                comStatusSync.ComLineReceiving = false;
                if (messageCharArray[1] != '\0') {
                    //There is an error message...
                    string errorMessageDescription;
                    // Example: ACK followed by the character with code 41 records "Communication
                    // ended with error code 41 (Communication timeout error)"; an unlisted code
                    // such as 7 records the message without the parenthesised description.
                    switch ((int)messageCharArray[1]) {
                        case 5:
                            errorMessageDescription = Translator.get(Trans.EC.ec05_unknownReport);
                            break;
                        case 6:
                            errorMessageDescription = Translator.get(Trans.EC.ec06_invalidFunction);
                            break;
                        case 41:
                            errorMessageDescription = Translator.get(Trans.EC.ec41_communicationErrorTimeOut);
                            break;
                        case 43:
                            errorMessageDescription = Translator.get(Trans.EC.ec43_networkError);
                            break;
                        case 58:
                            errorMessageDescription = Translator.get(Trans.EC.ec58_loginError);
                            break;
                        default:
                            errorMessageDescription = string.Empty;
                            break;
                    }

                    // The description is appended before formatting so that {0} receives the
                    // numeric code.
                    comStatusSync.addError(string.Format(Translator.get(Trans.MSG.comWithErrorCodeMsg)
                        + (errorMessageDescription == string.Empty ? "" : " (" + errorMessageDescription + ")"),
                        (int)messageCharArray[1]));
                }
                tryToSendFinalAck();
            } else {
                // Any other message is a data block and gets a plain ACK.
                tryToSendAck();
            }

            return;
        }

        /// <summary>
        /// Runs the request phases in order and returns the collected errors plus, unless aborted,
        /// the converted journal elements. With no open connection it returns an empty result whose
        /// element list is null. The timeout and CRC handlers stay attached for the whole run; each
        /// phase's data handler is detached after its loop, so data from a later phase is never
        /// parsed by an earlier phase's handler.
        /// </summary>
        private ComReturnValue tryToGetReceiptsDataFromRegister(bool deleteRecordOnRegister, string manualRegisterSerialNumber, string password) {
            ComReturnValue returnValue = new ComReturnValue();

            lock (lockvar) {
                // Cleared so options read from a previously connected register cannot affect this
                // download.
                systemOptions.Clear();
            }

            if (obviRo != null) {
                comStatusSync.ComLineReceiving = true;

                // Struct copy of the defaults; later overrides change only this copy.
                lastUsedReceiptLineConverterSettings = generalReceiptLineConverterSettings;

                //Adding a timeout event handler...
                QCommunication.QCommunicationTimeOutHandler timeOutHandler = new QCommunication.QCommunicationTimeOutHandler(obviRo_OnTimeOut);
                QCommunication.QCommunicationCRCErrorHandler crcErrorHandler = new QCommunication.QCommunicationCRCErrorHandler(obviRo_OnCRCError);
                obviRo.OnTimeOut += timeOutHandler;
                obviRo.OnCRCError += crcErrorHandler;

                // A password of 1 to 9 characters is sent with "LI"; any other length skips this
                // step. The 100 ms pause comes before the next command is sent.
                if (password.Length > 0 && password.Length <= 9) {
                    obviRo.SendCommand("LI" + password);
                    Thread.Sleep(100);
                }
                
                // With no manual serial number the register is asked for system data (D15) and the
                // header line supplies it; otherwise the manual value is used and D15 is not sent.
                if (manualRegisterSerialNumber == string.Empty) {
                    //Adding a incoming data event handler for incoming system data...
                    QCommunication.QCommunicationReceiveHandler receiveHandlerSystem = new QCommunication.QCommunicationReceiveHandler(obviRo_OnIncomingSystemData);
                    obviRo.OnIncomingData += receiveHandlerSystem;

                    //Ask for serial number...
                    logger.Debug("Sending request for system data (D15)...");
                    obviRo.SendCommand("D15");

                    //The new (system) thread returns when all data has been received...
                    //Wait while data is received...
                    while (comStatusSync.ComLineReceiving && !comStatusSync.AbortRequested) {
                        Thread.Sleep(100);
                    }

                    obviRo.OnIncomingData -= receiveHandlerSystem;
                } else {
                    lock (lockvar) {
                        lastUsedReceiptLineConverterSettings.serialNumber = manualRegisterSerialNumber;
                    }
                }

                // The option phase runs only when automatic settings are enabled and no abort has
                // been requested.
                if (!comStatusSync.AbortRequested && UseAutomaticRegisterSettingsIfPossible) {
                    //Adding a incoming data event handler for incoming system option data...
                    QCommunication.QCommunicationReceiveHandler receiveHandlerSystemOption = new QCommunication.QCommunicationReceiveHandler(obviRo_OnIncomingSystemOptionData);
                    obviRo.OnIncomingData += receiveHandlerSystemOption;

                    //Now if the register supports it use the function that gives us the system settings...
                    comStatusSync.ComLineReceiving = true;

                    //Ask for settings data...
                    logger.Debug("Sending request for system option data (D17)...");
                    obviRo.SendCommand("D17");

                    //The new (system) thread returns when all data has been received...
                    //Wait while data is received...
                    while (comStatusSync.ComLineReceiving && !comStatusSync.AbortRequested) {
                        Thread.Sleep(100);
                    }

                    obviRo.OnIncomingData -= receiveHandlerSystemOption;
                }

                // Each derived value falls back to the user default when the needed flags are
                // missing, for example when D17 returned no option lines or timed out.
                if (!comStatusSync.AbortRequested && UseAutomaticRegisterSettingsIfPossible) {
                    lock (lockvar) {
                        lastUsedReceiptLineConverterSettings.numberDecimalSeparator = parseNumberDecimalSeparator(systemOptions, generalReceiptLineConverterSettings.numberDecimalSeparator);
                        lastUsedReceiptLineConverterSettings.numberGroupSeparator = parseNumberGroupSeparator(systemOptions, generalReceiptLineConverterSettings.numberGroupSeparator);
                        lastUsedReceiptLineConverterSettings.registerDateFormat = parseRegisterDateFormat(systemOptions, generalReceiptLineConverterSettings.registerDateFormat);
                        lastUsedReceiptLineConverterSettings.registerTimeFormat = parseRegisterTimeFormat(systemOptions, generalReceiptLineConverterSettings.registerTimeFormat);
                    }
                }

                if (!comStatusSync.AbortRequested) {
                    //Adding a incoming data event handler for incoming data...
                    QCommunication.QCommunicationReceiveHandler receiveHandlerReceipt = new QCommunication.QCommunicationReceiveHandler(obviRo_OnIncomingData);
                    obviRo.OnIncomingData += receiveHandlerReceipt;

                    //Ask for receipt data...
                    comStatusSync.ComLineReceiving = true;
                    // deleteRecordOnRegister selects "Z" instead of "X" in the receipt request;
                    // the rest of the command is fixed.
                    string commandToSend = "RU" + (deleteRecordOnRegister ? "Z" : "X") + "103001000";
                    logger.Debug("Sending request for data (" + commandToSend + ")...");
                    obviRo.SendCommand(commandToSend);

                    //The new (system) thread returns when all data has been received...
                    //Wait while data is received...
                    while (comStatusSync.ComLineReceiving && !comStatusSync.AbortRequested) {
                        Thread.Sleep(100);
                    }

                    obviRo.OnIncomingData -= receiveHandlerReceipt;
                }

                // Errors are always returned; the element list is filled only when no abort was
                // requested, so an aborted download comes back with a null list.
                returnValue.errorMessageList = getCopyOfErrorMessagesList();
                if (!comStatusSync.AbortRequested)
                    returnValue.eJournalElementList = getCopyOfEJournalList();

                // Uses the same password length test as the start, so "LO" is sent only when "LI"
                // was sent.
                if (password.Length > 0 && password.Length <= 9) {
                    //Close the user function...
                    obviRo.SendCommand("LO");
                    Thread.Sleep(10);
                }

                //Removing the timeout event handler..
                obviRo.OnTimeOut -= timeOutHandler;
                // Detaching both handlers keeps timeout and CRC events from a closing connection
                // from touching the next download's ComStatusSync.
                obviRo.OnCRCError -= crcErrorHandler;
            }

            return returnValue;
        }

        /// <summary>
        /// The field is set to null before Close is called, so handlers that test obviRo stop
        /// sending during and after closing; errors from Close are logged, not thrown.
        /// </summary>
        private void closeObviRo() {
            try {
                if (obviRo != null) {
                    QCommunication temp = obviRo;
                    obviRo = null;
                    temp.Close();
                    temp = null;
                }
            } catch (Exception e) {
                logger.Warn("Error while trying to close communication to register.", e);
            }
            return;
        }

        private List<string> getCopyOfErrorMessagesList() {
            List<string> returnValue = new List<string>();
            foreach (string errorMessage in comStatusSync.getErrorList())
                returnValue.Add(errorMessage);
            return returnValue;
        }

        /// <summary>
        /// EJournalElement is a struct, so the returned list holds copies that later changes to
        /// elementList cannot affect.
        /// </summary>
        private List<EJournalElement> getCopyOfEJournalList() {
            List<EJournalElement> returnValue = new List<EJournalElement>();
            lock (lockvar) {
                foreach (EJournalElement element in elementList)
                    returnValue.Add(element);
            }
            return returnValue;
        }

        /// <summary>
        /// Replies with NAK and leaves ComLineReceiving unchanged, so the current phase keeps
        /// waiting for further data.
        /// </summary>
        private void obviRo_OnCRCError(object sender, EventArgs e) {
            logger.Warn("CRC Error message while accessing register.");
            if (obviRo != null) {
                try {
                    //Send NAK...
                    obviRo.SendCommand(new byte[] { QFrame.NAK });
                } catch (Exception ex) {
                    logger.Warn("Error while trying to send NAK to the register.", ex);
                }
            }
        }

        /// <summary>
        /// Records a translated timeout error and ends the current phase's wait; later phases still
        /// run unless an abort was requested.
        /// </summary>
        private void obviRo_OnTimeOut(object sender, EventArgs e) {
            logger.Warn("Timeout message while accessing the register.");
            comStatusSync.addError(Translator.get(Trans.MSG.comTimeoutErrorMsg));
            comStatusSync.ComLineReceiving = false;
        }

        /// <summary>
        /// Converts the encoding, splits the block on '\n', skips lines already seen and parses the
        /// rest, then replies based on the whole block so the end message is detected. Blocks
        /// starting with "0;0;0;0;" are also logged at info level.
        /// </summary>
        private void obviRo_OnIncomingData(object sender, TellaTraEventArgs e) {
            string message = StringTools.changeStringEncoding(inputEncoding, unicodeEncoding, e.ReceiveMessageString);
            if (message.StartsWith("0;0;0;0;"))
                logger.Info("Incoming (header/footer) data from register: " + message);
            foreach (string line in message.Split('\n')) {
                if (!doubleDataSetCheck(line))
                    parseElementAndAddItToInternalReceiptList(line.Trim());
                else
                    logger.Warn("Data set '" + line.Trim() + "' received twice (or more). Ignoring data set.");
            }
            sendReplyAndFindEndMessage(message);
        }

        /// <summary>
        /// Passes every line to findSerialNumber, which uses only the first line of the phase, then
        /// replies to the block.
        /// </summary>
        private void obviRo_OnIncomingSystemData(object sender, TellaTraEventArgs e) {
            string message = StringTools.changeStringEncoding(inputEncoding, unicodeEncoding, e.ReceiveMessageString);
            logger.Debug("Incoming system data: " + message);
            foreach (string line in message.Split('\n')) {
                findSerialNumber(line.Trim());
            }
            sendReplyAndFindEndMessage(message);
        }

        /// <summary>
        /// Merges the flags from every line into systemOptions, then replies to the block.
        /// </summary>
        private void obviRo_OnIncomingSystemOptionData(object sender, TellaTraEventArgs e) {
            string message = StringTools.changeStringEncoding(inputEncoding, unicodeEncoding, e.ReceiveMessageString);
            logger.Debug("Incoming system option data: " + message);
            foreach (string line in message.Split('\n')) {
                parseSystemOptionListPartAndAddItToInternalSystemOptionList(line.Trim());
            }
            sendReplyAndFindEndMessage(message);
        }

        /// <summary>
        /// Opens a serial connection and runs the download; the finally block closes it even when
        /// the constructor or a phase throws, and the exception still reaches the caller. If the
        /// constructor throws, obviRo stays null and closeObviRo does nothing.
        /// </summary>
        public ComReturnValue loadFromRegister(string comPortName, QCommunication.BaudRate baudRate, int timeout, bool deleteRecordOnRegister, string manualRegisterSerialNumber, string password) {
            init();
            try {
                obviRo = null;
                obviRo = new QCommunication(comPortName, baudRate, timeout);
                return tryToGetReceiptsDataFromRegister(deleteRecordOnRegister, manualRegisterSerialNumber, password);
            } finally {
                closeObviRo();
            }
        }

        /// <summary>
        /// Same sequence as the serial overload, over a TCP connection to the given address and
        /// port.
        /// </summary>
        public ComReturnValue loadFromRegister(string ipAddress, int port, int timeout, bool deleteRecordOnRegister, string manualRegisterSerialNumber, string password) {
            init();
            try {
                obviRo = null;
                obviRo = new QCommunication(ipAddress, port, timeout);
                return tryToGetReceiptsDataFromRegister(deleteRecordOnRegister, manualRegisterSerialNumber, password);
            } finally {
                closeObviRo();
            }
        }

        /// <summary>
        /// Only sets the abort flag: the polling loop notices it within about 100 ms, the remaining
        /// phases are skipped, and loadFromRegister's finally block closes the connection. It is
        /// meant to be called from another thread while a download runs.
        /// </summary>
        public void closeCommunication() {
            comStatusSync.AbortRequested = true;
        }

        /// <summary>
        /// eJournalElementList stays null when the download was aborted or no connection existed;
        /// errorMessageList is never null.
        /// </summary>
        public class ComReturnValue {
            public List<EJournalElement> eJournalElementList = null;
            public List<string> errorMessageList = new List<string>();
        }

        /// <summary>
        /// Flags and error list shared by the download thread and the event handlers, each access
        /// guarded by sync.
        /// </summary>
        private class ComStatusSync {
            private object sync = new object();

            /// <summary>
            /// True while a phase waits for its end message; cleared by the end message or a
            /// timeout.
            /// </summary>
            private bool comLineReceiving = false;
            public bool ComLineReceiving {
                get {
                    lock (sync) {
                        return comLineReceiving;
                    }
                }
                set {
                    lock (sync) {
                        comLineReceiving = value;
                    }
                }
            }

            /// <summary>
            /// Once set, it stays set until init replaces this object at the start of the next
            /// download.
            /// </summary>
            private bool abortRequested = false;
            public bool AbortRequested {
                get {
                    lock (sync) {
                        return abortRequested;
                    }
                }
                set {
                    lock (sync) {
                        abortRequested = value;
                    }
                }
            }

            private List<string> errorList = new List<string>();

            public void addError(string msg) {
                lock (sync) {
                    errorList.Add(msg);
                }
                return;
            }
            /// <summary>
            /// Returns a copy taken under the lock, so an error added meanwhile (a timeout) does not
            /// change the list while the caller walks through it.
            /// </summary>
            public List<string> getErrorList() {
                lock (sync) {
                    return new List<string>(errorList);
                }
            }
            public void clearErrorList() {
                lock (sync) {
                    errorList.Clear();
                }
            }
            public bool errorListEmpty() {
                bool ret;
                lock (sync) {
                    ret = (errorList.Count == 0);
                }
                return ret;
            }

        }

        //New functions to resolve IP address and port number problem:
        public class CommunicationHelperException : Exception {
            public CommunicationHelperException(string message) : base(message) { }
        }
        
        public static string calculateRealIpAddress(string ipAddress, int registerNumber) {
            if (registerNumber < 0 || registerNumber > 24)
                throw new CommunicationHelperException("The register number must be a value between 0 and 24, actual value: " + registerNumber.ToString());
            else if (registerNumber == 0)
                return ipAddress;
            else {
                string[] ipAddressStringArray = ipAddress.Split('.');
                if (ipAddressStringArray.Length != 4)
                    throw new CommunicationHelperException("Wrong format of the IP address (should be: ##0.##0.##0.##0). IP address value: '" + ipAddress + "'");
                int fourthAddressBlock = 0;
                if (!int.TryParse(ipAddressStringArray[3], out fourthAddressBlock))
                    throw new CommunicationHelperException("Unable to parse the last block of the IP address. IP address value: '" + ipAddress + "'");
                fourthAddressBlock += registerNumber - 1;
                // Example: a last block of 250 with register 10 gives 259, which throws.
                if (fourthAddressBlock > 255 || fourthAddressBlock < 0)
                    throw new CommunicationHelperException("IP address plus register number minus one is not between 0 and 255. Value: " + fourthAddressBlock.ToString());
                StringBuilder returnValue = new StringBuilder();
                returnValue.Append(ipAddressStringArray[0]).Append('.');
                returnValue.Append(ipAddressStringArray[1]).Append('.');
                returnValue.Append(ipAddressStringArray[2]).Append('.');
                returnValue.Append(fourthAddressBlock.ToString());
                return returnValue.ToString();
            }
        }

        /// <summary>
        /// Same offset rule as the address: port 5000 with register 3 gives 5002, and register 0 or
        /// 1 returns 5000 unchanged. The resulting port is not range-checked.
        /// </summary>
        public static int calculateRealPortNumber(int port, int registerNumber) {
            if (registerNumber < 0 || registerNumber > 24)
                throw new CommunicationHelperException("The register number must be a value between 0 and 24, actual value: " + registerNumber.ToString());
            else if (registerNumber == 0)
                return port;
            else
                return port + registerNumber - 1;
        }
    }
}
