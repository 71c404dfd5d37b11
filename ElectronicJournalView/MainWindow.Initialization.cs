/*
 * Builds the main journal window: the constructor loads the configuration and the saved window and
 * statistics profiles, creates the register communication helper, sets up translation and the
 * language menu, and opens the database, falling back to a default database when opening fails.
 * The grid columns, the tool tip and the configuration are created before the language setup,
 * because that setup writes translated texts into them. Three static events keep their handler
 * lists in static delegate fields that are swapped with a compare-and-exchange loop, so handlers
 * added or removed from several threads at once are not lost. The Load handler then restores the
 * selected filter profile, fills the grid from the open connection and restores the auxiliary
 * windows, and the finalizer closes the connection if it is still open.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using System.Text;

using log4net;
using System.Data.SQLite;

using QTranslator;
using BriteDor;

namespace ElectronicJournalView
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// the data update delegate is being called after the table from the filter profile has been updated;
        /// this might be the case after a data import
        /// </summary>
        public static event DataUpdate onDataUpdate
        {
            // Handlers are added without a lock: the current list is read, a combined list is
            // built, and it is stored only if the field still holds the list that was read. If
            // another thread changed the field in between, the exchange fails and the loop reads
            // again, so no concurrent subscription is lost.
            add
            {
                // The value given to oldDelegate here is replaced on the first pass, because the
                // loop body reads the field again on every attempt.
                DataUpdate newDelegate, oldDelegate = dataUpdate;
                do
                {
                    oldDelegate = dataUpdate;
                    // Delegate.Combine returns a new delegate and leaves oldDelegate as it was, so
                    // comparing the field against oldDelegate shows whether another thread stored
                    // a different list in the meantime.
                    newDelegate = (DataUpdate)Delegate.Combine(oldDelegate, value);
                }
                while (Interlocked.CompareExchange(ref dataUpdate, newDelegate, oldDelegate) != oldDelegate);
            }
            // Removal uses the same retry loop. Delegate.Remove takes out the last occurrence of
            // the handler, returns the list unchanged when the handler is absent, and returns null
            // once the last handler is gone.
            remove
            {
                DataUpdate newDelegate, oldDelegate = dataUpdate;
                do
                {
                    oldDelegate = dataUpdate;
                    newDelegate = (DataUpdate)Delegate.Remove(oldDelegate, value);
                }
                while (Interlocked.CompareExchange(ref dataUpdate, newDelegate, oldDelegate) != oldDelegate);
            }
        }

        /// <summary>
        /// the language update delegate is being called after the language and therefore application language
        /// has been updated so all interested parties might clean up and handle the language update as necessary or
        /// casted aside
        /// </summary>
        public static event LanguageUpdate onLanguageChange
        {
            // This accessor uses the same lock-free retry scheme as onDataUpdate, applied to the
            // languageUpdate field.
            add
            {
                LanguageUpdate newDelegate, oldDelegate = languageUpdate;
                do
                {
                    oldDelegate = languageUpdate;
                    newDelegate = (LanguageUpdate)Delegate.Combine(oldDelegate, value);
                }
                while (Interlocked.CompareExchange(ref languageUpdate, newDelegate, oldDelegate) != oldDelegate);
            }
            // The same loop as for adding, with Delegate.Remove in place of Delegate.Combine.
            remove
            {
                LanguageUpdate newDelegate, oldDelegate = languageUpdate;
                do
                {
                    oldDelegate = languageUpdate;
                    newDelegate = (LanguageUpdate)Delegate.Remove(oldDelegate, value);
                }
                while (Interlocked.CompareExchange(ref languageUpdate, newDelegate, oldDelegate) != oldDelegate);
            }
        }

        /// <summary>
        /// the register process update delegate is being called after one newly read and transformed row
        /// has been inserted into the database, for progress displays
        /// </summary>
        private static event RegisterReadProcessUpdate onRegisterReadProcessChange
        {
            // This event uses the same compare-and-exchange scheme. Because the event is private,
            // handlers can only be attached from inside MainWindow, such as the progress handler
            // that the constructor adds.
            add
            {
                RegisterReadProcessUpdate newDelegate, oldDelegate = registerReadProcessUpdate;
                do
                {
                    oldDelegate = registerReadProcessUpdate;
                    newDelegate = (RegisterReadProcessUpdate)Delegate.Combine(oldDelegate, value);
                }
                while (Interlocked.CompareExchange(ref registerReadProcessUpdate, newDelegate, oldDelegate) != oldDelegate);
            }
            // Removal works like the other events' remove accessors, with the same retry on a
            // concurrent change.
            remove
            {
                RegisterReadProcessUpdate newDelegate, oldDelegate = registerReadProcessUpdate;
                do
                {
                    oldDelegate = registerReadProcessUpdate;
                    newDelegate = (RegisterReadProcessUpdate)Delegate.Remove(oldDelegate, value);
                }
                while (Interlocked.CompareExchange(ref registerReadProcessUpdate, newDelegate, oldDelegate) != oldDelegate);
            }
        }

        /// <summary>
        /// the encoding which shall be used for exporting csv files
        /// </summary>
        private readonly Encoding csvExportEncoding = System.Text.Encoding.UTF8;

        private Filter filter = new Filter();
        /// <summary>
        /// The statistics filter starts from whatever MiniStatisticsFilter.createDefaultFilter
        /// builds, not from an empty instance.
        /// </summary>
        private MiniStatisticsFilter miniStatisticsFilter = MiniStatisticsFilter.createDefaultFilter();

        // auxiliary windows
        private DataImportSettingsForm dataImportSettingsForm = null;
        private LoadFromRegisterForm loadFromRegisterForm = null;
        private RegisterConnectionSettingsForm registerConnectionSettingsForm = null;
        private TopsFlopsForm topsFlopForm = null;
        private ReceiptCountStatisticsForm receiptCountStatisticsForm = null;

        /// <summary>
        /// The constructor creates this handler from the status strip's progress bar and label,
        /// right after the grid columns and before any communication callback is attached.
        /// </summary>
        private StatusToolbarHandler statusToolbarHandler = null;
        /// <summary>
        /// This instance is replaced by the mapping that initWholeLanguageSystem loads from file
        /// during construction.
        /// </summary>
        private LanguageCountryMapping languageCountryMapping = new LanguageCountryMapping();
        private AboutBox aboutBox = null;
        private RegisterSerialNumberInputForm registerSerialNumberInputForm = null;
        private bool immediatelyReloadFromDb = false;

        /// <summary>
        /// the encoding which is used for reading register data
        /// </summary>
        private Encoding inputEncoding = System.Text.Encoding.Default;

        /// <summary>
        /// constructor of main window which sets up the application, loads its configuration and
        /// so one
        /// </summary>
        public MainWindow()
        {
            // The designer-created controls must exist first, because every later step writes into
            // them, from grid columns to tool tips and menu texts.
            InitializeComponent();
            // The columns are added here, before initStaticLanguageSpecificTextElements calls
            // renameColumnNames on them.
            initDataGridView();
            // we need the progress bar and the toolstriplabel to set the visiblitiy of both
            statusToolbarHandler = new StatusToolbarHandler(toolStripProgressBar, toolStripStatusLabel);

            // load configuration
            config = Configuration.loadConfiguration<ConfigurationWrapper>(AppInfo.ConfigFile);

            // create tool tip
            toolTip = new ToolTip();
            // AutoPopDelay is in milliseconds, so the configured toolTipDisplayTimeMs value is
            // passed through unchanged. The tool tip must exist before initWholeLanguageSystem
            // runs, because that method clears and refills it.
            toolTip.AutoPopDelay = config.toolTipDisplayTimeMs;

            // This replaces the Default encoding given at the field with the one getInputEncoding
            // returns. It must run before the CommunicationHelper is built, because that helper
            // receives this.inputEncoding as its last argument.
            this.inputEncoding = this.getInputEncoding();

            // load window profiles
            this.mainWindowProfiles = Configuration.loadConfiguration<MainWindowProfiles>(AppInfo.ConfigPath + WINDOW_PROFILE_SETTINGS_FILE_NAME);
            // add default profiles if missing
            this.addPredefinedProfilesIfMissing(ref this.mainWindowProfiles);

            // load statistics profile
            this.topsFlopsStatisticsWindowProfiles = Configuration.loadConfiguration<TopsFlopsForm.TopsFlopsStatisticsWindowProfiles>(AppInfo.ConfigPath + TOPS_FLOPS_STATISTICS_FORM_PROFILE_SETTINGS_FILE_NAME);
            // Both statistics profile sets are loaded here. A few steps below, after the window
            // settings are restored, they are switched to the selected profile name.
            this.receiptCountStatisticsWindowProfiles = Configuration.loadConfiguration<ReceiptCountStatisticsForm.ReceiptCountStatisticsWindowProfiles>(AppInfo.ConfigPath + RECEIPT_COUNT_STATISTICS_FORM_PROFILE_SETTINGS_FILE_NAME);

            // load form settings
            this.windowLocaleStartupSettings = Configuration.loadConfiguration<MainWindowLocaleStartupSettings>(AppInfo.ConfigPath + WINDOW_SETTINGS_FILE_NAME);
            // The stored window settings are applied to this form here. The auxiliary windows from
            // the same settings object are restored only later, in MainWindow_Load.
            this.windowLocaleStartupSettings.restoreMainWindowSettings(this);

            // Both statistics profile sets get the same selectedProfileName that MainWindow_Load
            // later uses to restore the main window profile.
            topsFlopsStatisticsWindowProfiles.changeOrUpdateProfile(config.selectedProfileName);
            receiptCountStatisticsWindowProfiles.changeOrUpdateProfile(config.selectedProfileName);

            // create communication helper
            comHelper = new CommunicationHelper(
                config.importSettings.useAutomaticRegisterSettingIfPossible,
                config.importSettings.functionNumberOnReceiptCancel,
                config.importSettings.useCommaAsDecimalSeparator ? "," : ".",
                config.importSettings.useCommaAsDecimalSeparator ? "." : ","
                , config.importSettings.registerDateFormat,
                config.importSettings.registerTimeFormat
                , this.inputEncoding);
            // set up the callback method
            comHelper.onCommunicationUpdate += new CommunicationHelper.CommunicationHelperUpdateDelegate(comCallbackUpdateAsync);
            // sets up the callback method for the new rows
            onRegisterReadProcessChange += new RegisterReadProcessUpdate(registerProgressUpdateAsync);

            // initializes the translation system and language system
            initWholeLanguageSystem();

            // sets up the database connection by openening it
            try
            {
                // this might throw exceptions
                dbConnection = DbHelper.openDbConnection(config.databaseFileName);
            }
            catch (Exception ex)
            {
                // This hides the splash screen and hands the caught exception to
                // openDefaultDatabaseAsAFallback. Every exception type thrown by openDbConnection
                // ends up on this path.
                Splash.hide(this);
                this.openDefaultDatabaseAsAFallback(ex);
            }
            // This runs after both the normal and the fallback path and reads
            // config.databaseFileName again, so the title and the last-opened entry use whatever
            // name the configuration holds at that point.
            setFormNameWithDatabaseFileNameAndLicenceInfo(config.databaseFileName);
            config.setLastOpenedFileName(config.databaseFileName);

            // recalculate filename history
            this.recalculateFileNameHistory(config.databaseFileNameHistory);

            // direct database access only for debugging and development
            dbAccessButton.Visible = config.debugAndDevelop.directDbAccess;
        }

        /// <summary>
        /// Loads the main dictionary and any additional dictionaries, then the language-to-country
        /// mapping, applies config.language and fills the language drop-down. Translated control
        /// texts are written only at the very end, after setLanguage has run.
        /// </summary>
        private void initWholeLanguageSystem()
        {
            // load translation dictionary
            string dictionaryFileName = null;
            // A dictionary in the configuration folder takes precedence. Otherwise the file path
            // beside the executable is used without checking that it exists, and only a
            // TranslatorException from loading it is caught below.
            if (File.Exists(AppInfo.ConfigPath + LANGUAGE_FILE))
                dictionaryFileName = AppInfo.ConfigPath + LANGUAGE_FILE;
            else
                dictionaryFileName = AppInfo.StartupPath + LANGUAGE_FILE;
            try
            {
                Translator.loadFromFile(dictionaryFileName ?? String.Empty, config.debugAndDevelop.overwriteExistingTranslationValuesWithTranslationFileContents);
            }
            catch (Translator.TranslatorException te)
            {
                // Only TranslatorException is caught here. After logging, the method goes on with
                // the additional dictionaries and the language setup, while any other exception
                // type leaves the method and so ends the constructor.
                logger.Error("Error while trying to load main translation file. Could not find valid translation file 'dictionary.xml' neither at '" + AppInfo.ConfigPath + "' nor at '" + AppInfo.StartupPath + "'. Switching to default values.", te);
            }

            // load additional dictionaries if given
            foreach (string dictFileName in config.debugAndDevelop.additionalDictionaryFiles)
            {
                // Additional dictionaries are looked up only in the configuration folder. A name
                // with no file there is skipped without a log entry, and a file that fails to load
                // is logged before the loop moves on to the next name.
                if (File.Exists(AppInfo.ConfigPath + dictFileName))
                {
                    try
                    {
                        Translator.loadFromFile(AppInfo.ConfigPath + dictFileName ?? String.Empty, config.debugAndDevelop.overwriteExistingTranslationValuesWithTranslationFileContents);
                    }
                    catch (Translator.TranslatorException te)
                    {
                        logger.Error("Error while trying to load additional translation file. Could not open file '" + AppInfo.ConfigPath + dictFileName + "' (it might be invalid).", te);
                    }
                }
            }

            // load language mapping dictionary
            string languageMappingFileName = null;
            // The mapping file follows the same precedence as the main dictionary: the
            // configuration folder first, otherwise the startup folder.
            if (File.Exists(AppInfo.ConfigPath + LANG_MAP))
                languageMappingFileName = AppInfo.ConfigPath + LANG_MAP;
            else
                languageMappingFileName = AppInfo.StartupPath + LANG_MAP;
            // When writeDictionaryStub is on, the configuration-folder path is passed as the
            // second argument; otherwise null is passed. The saveConfiguration call further down
            // runs only in that same mode.
            languageCountryMapping = Configuration.loadConfiguration<LanguageCountryMapping>(languageMappingFileName, config.debugAndDevelop.writeDictionaryStub ? AppInfo.ConfigPath + LANG_MAP : null);

            // The configured language is applied before the drop-down is filled and before the
            // translated texts are written at the end of this method.
            setLanguage(config.language);
            // update the language menu
            List<string> languageKeys = Translator.getAvailableLanguageKeys(true);
            // One Flags instance serves every language key in the loop below.
            Flags flags = new Flags();
            string country;
            Image flagImage;
            // Every language key gets a drop-down item, but a flag image is attached only when the
            // key maps to a country and Flags returns an image for that country. For example, a
            // key with no country in the mapping, or a country with no flag, becomes a text-only
            // item.
            foreach (string languageKey in languageKeys)
            {
                country = languageCountryMapping.getCountry(languageKey);
                if (country != null)
                {
                    flagImage = flags.getFlag(country);
                    if (flagImage != null)
                        toolStripLanguageDropDownButton.DropDownItems.Add(languageKey, flagImage);
                    else
                        toolStripLanguageDropDownButton.DropDownItems.Add(languageKey);
                }
                else
                    toolStripLanguageDropDownButton.DropDownItems.Add(languageKey);
            }
            // Stub files are written only in debug mode, after the language menu has been built,
            // and both go to the configuration folder. Any exception is only logged, so startup
            // continues.
            if (config.debugAndDevelop.writeDictionaryStub)
            {
                // write stub, no exceptions must be thrown during runtime when catching this
                try
                {
                    Translator.writeCurrentTranslationInfosToFile(AppInfo.ConfigPath + LANGUAGE_FILE, true);
                    languageCountryMapping.saveConfiguration();
                }
                catch (Exception ex)
                {
                    logger.Error("Exception while trying to save translation stub and language country mapping stub!", ex);
                }
            }

            // This runs last so that tool tips, menus and labels are filled from the dictionaries
            // and the language set above.
            initStaticLanguageSpecificTextElements();
        }

        /// <summary>
        /// Writes the current translations into the title, help file path, version label, tool
        /// tips, grid column names, filter group boxes, check boxes and menus. It relies on config,
        /// toolTip and the grid columns, which the constructor creates before this runs.
        /// </summary>
        private void initStaticLanguageSpecificTextElements()
        {
            // update form title
            setFormNameWithDatabaseFileNameAndLicenceInfo(config.databaseFileName);
            // setup help 
            if (File.Exists(AppInfo.ConfigPath + Translator.get(Trans.TX.helpFileName)))
                helpProvider.HelpNamespace = AppInfo.ConfigPath + Translator.get(Trans.TX.helpFileName);
            else if (File.Exists(AppInfo.StartupPath + Translator.get(Trans.TX.helpFileName)))
                helpProvider.HelpNamespace = AppInfo.StartupPath + Translator.get(Trans.TX.helpFileName);

            // update status toolbar with version info (there is not much space)
            // The status bar has little room, so only a short version string is shown.
            versionToolStripStatusLabel.Text = String.Format("{0} {1}", Translator.get(Trans.TX.version), AppInfo.VersionMajorMinorRevisionAddOnString);

            // tooltips
            toolTip.RemoveAll();
            // RemoveAll has just cleared every tool tip on this ToolTip. These three texts contain
            // a {0} placeholder that String.Format fills with a newline, so a translated text of
            // the form "first part{0}second part" shows on two lines.
            toolTip.SetToolTip(this.invoiceOnlyCheckBox, String.Format(Translator.get(Trans.TT.invoicesOnly), "\n"));
            toolTip.SetToolTip(this.andLinkingRadioButton, String.Format(Translator.get(Trans.TT.andLinking), "\n"));
            toolTip.SetToolTip(this.orLinkingRadioButton, String.Format(Translator.get(Trans.TT.orLinking), "\n"));
            toolTip.SetToolTip(this.applyButton, Translator.get(Trans.TT.applyFilter));
            toolTip.SetToolTip(this.resetFilterButton, Translator.get(Trans.TT.resetFilter));
            toolTip.SetToolTip(this.saveFilterProfileButton, Translator.get(Trans.TT.saveProfileSettings));
            toolTip.SetToolTip(this.addFilterProfileButton, Translator.get(Trans.TT.addProfileSettings));
            toolTip.SetToolTip(this.removeFilterProfileButton, Translator.get(Trans.TT.removeProfileSettings));
            // All seven check boxes that include a field in the mini statistics share the same
            // translated tool tip.
            toolTip.SetToolTip(this.articleNumberUsedOnStatisticsCheckBox, Translator.get(Trans.TT.includeInMiniStatistics));
            toolTip.SetToolTip(this.departmentNumberUsedOnStatisticsCheckBox, Translator.get(Trans.TT.includeInMiniStatistics));
            toolTip.SetToolTip(this.modifierNumberUsedOnStatisticsCheckBox, Translator.get(Trans.TT.includeInMiniStatistics));
            toolTip.SetToolTip(this.discountNumberUsedOnStatisticsCheckBox, Translator.get(Trans.TT.includeInMiniStatistics));
            toolTip.SetToolTip(this.correctionNumberUsedOnStatisticsCheckBox, Translator.get(Trans.TT.includeInMiniStatistics));
            toolTip.SetToolTip(this.tenderNumberUsedOnStatisticsCheckBox, Translator.get(Trans.TT.includeInMiniStatistics));
            toolTip.SetToolTip(this.poRaNumberUsedOnStatisticsCheckBox, Translator.get(Trans.TT.includeInMiniStatistics));

            // columns
            renameColumnNames();

            /// filter settings
            // x filter group box titles
            // registers
            this.registerSerialGroupBox.Text = Translator.get(Trans.TX.registerSerialFilter);
            this.registerNumberGroupBox.Text = Translator.get(Trans.TX.registerNumberFilter);
            this.TimestampGroupBox.Text = Translator.get(Trans.TX.timestampFilter);
            this.timestampFilterActive.Text = Translator.get(Trans.TX.active);
            this.receiptNumberGroupBox.Text = Translator.get(Trans.TX.receiptNumberFilter);
            this.balanceInvoiceNumberGroupBox.Text = Translator.get(Trans.TX.balanceInvoiceNumberFilter);
            // balances
            this.balanceTypeGroupBox.Text = Translator.get(Trans.TX.balanceTypeFilter);
            // These are the check box labels for the four balance types, including the entry for
            // balances with no type.
            this.balanceTypeUnknownCheckBox.Text = Translator.get(Trans.TX.noType);
            this.balanceTypeTableCheckBox.Text = Translator.get(Trans.TX.table);
            this.balanceTypeRoomCheckBox.Text = Translator.get(Trans.TX.room);
            this.balanceTypeAccountCheckBox.Text = Translator.get(Trans.TX.account);

            this.balanceNumberGroupBox.Text = Translator.get(Trans.TX.balanceNumberFilter);
            this.clerkNumberGroupBox.Text = Translator.get(Trans.TX.clerkNumberFilter);
            this.salespersonNumberGroupBox.Text = Translator.get(Trans.TX.salespersonNumberFilter);
            this.articleNumberGroupBox.Text = Translator.get(Trans.TX.articleNumberFilter);
            this.departmentNumberGroupBox.Text = Translator.get(Trans.TX.departmentNumberFilter);
            this.modifierNumberGroupBox.Text = Translator.get(Trans.TX.modifierNumberFilter);
            this.discountNumberGroupBox.Text = Translator.get(Trans.TX.discountNumberFilter);
            this.correctionNumberGroupBox.Text = Translator.get(Trans.TX.correctionNumberFilter);
            this.tenderNumberGroupBox.Text = Translator.get(Trans.TX.tenderNumberFilter);
            this.poRaNumberGroupBox.Text = Translator.get(Trans.TX.poRaNumberFilter);
            this.functionTextGroupBox.Text = Translator.get(Trans.TX.descriptionFilter);
            this.quantityGroupBox.Text = Translator.get(Trans.TX.quantityFilter);
            this.amountGroupBox.Text = Translator.get(Trans.TX.amountFilter);

            // statistics
            this.statisticsGroupBox.Text = Translator.get(Trans.TX.statistics);
            // The colon is added in code after each translated statistics label, not taken from
            // the dictionary.
            this.sumLinesLabel.Text = Translator.get(Trans.TX.lines) + ":";
            this.avgQtyLabel.Text = Translator.get(Trans.TX.avgQuantity) + ":";
            this.avgAmountLabel.Text = Translator.get(Trans.TX.avgAmount) + ":";
            this.sumReceiptsLabel.Text = Translator.get(Trans.TX.sumReceipts) + ":";
            this.avgQtyPerReceiptLabel.Text = Translator.get(Trans.TX.avgQuantityPerReceipt) + ":";
            this.avgAmountPerReceiptLabel.Text = Translator.get(Trans.TX.avgAmountPerReceipt) + ":";
            this.sumQuantityLabel.Text = Translator.get(Trans.TX.totalQuantity) + ":";
            this.sumAmountLabel.Text = Translator.get(Trans.TX.totalAmount) + ":";

            // buttons and checkbox
            this.invoiceOnlyCheckBox.Text = Translator.get(Trans.TX.invoicesOnly);
            this.filterLinkingTypeGroupBox.Text = Translator.get(Trans.TX.filterLinkingType);
            this.andLinkingRadioButton.Text = Translator.get(Trans.TX.andLinking);
            this.orLinkingRadioButton.Text = Translator.get(Trans.TX.orLinking);
            this.applyButton.Text = Translator.get(Trans.TX.applyFilter);
            this.resetFilterButton.Text = Translator.get(Trans.TX.resetFilter);

            // x visible checkbox
            // registers
            this.timestampLowDateTimePicker.CustomFormat = Translator.get(Trans.TX.dateTimeFormat);
            // Both timestamp pickers use the translated dateTimeFormat, so the date layout follows
            // the selected language. A DateTimePicker applies CustomFormat only while its Format
            // is set to Custom.
            this.timestampUpDateTimePicker.CustomFormat = Translator.get(Trans.TX.dateTimeFormat);
            // Every filter group has its own visible check box, and all of them carry the same
            // translated word.
            this.registerSerialVisibleCheckBox.Text = Translator.get(Trans.TX.visible);
            this.registerNumberVisibleCheckBox.Text = Translator.get(Trans.TX.visible);
            this.timestampVisibleCheckBox.Text = Translator.get(Trans.TX.visible);
            this.receiptNumberVisibleCheckBox.Text = Translator.get(Trans.TX.visible);
            this.balanceInvoiceNumberVisibleCheckBox.Text = Translator.get(Trans.TX.visible);
            // balance
            this.balanceTypeVisibleCheckBox.Text = Translator.get(Trans.TX.visible);
            this.balanceNumberVisibleCheckBox.Text = Translator.get(Trans.TX.visible);
            this.clerkNumberVisibleCheckBox.Text = Translator.get(Trans.TX.visible);
            this.salespersonNumberVisibleCheckBox.Text = Translator.get(Trans.TX.visible);
            this.articleNumberVisibleCheckBox.Text = Translator.get(Trans.TX.visible);
            this.departmentNumberVisibleCheckBox.Text = Translator.get(Trans.TX.visible);
            this.modifierNumberVisibleCheckBox.Text = Translator.get(Trans.TX.visible);
            this.discountNumberVisibleCheckBox.Text = Translator.get(Trans.TX.visible);
            this.correctionNumberVisibleCheckBox.Text = Translator.get(Trans.TX.visible);
            this.tenderNumberVisibleCheckBox.Text = Translator.get(Trans.TX.visible);
            this.poRaNumberVisibleCheckBox.Text = Translator.get(Trans.TX.visible);
            this.functionTextVisibleCheckBox.Text = Translator.get(Trans.TX.visible);
            this.quantityVisibleCheckBox.Text = Translator.get(Trans.TX.visible);
            this.amountVisibleCheckBox.Text = Translator.get(Trans.TX.visible);

            // x used on statistics checkbox
            this.articleNumberUsedOnStatisticsCheckBox.Text = Translator.get(Trans.TX.includeInMiniStatistics);
            this.departmentNumberUsedOnStatisticsCheckBox.Text = Translator.get(Trans.TX.includeInMiniStatistics);
            this.modifierNumberUsedOnStatisticsCheckBox.Text = Translator.get(Trans.TX.includeInMiniStatistics);
            this.discountNumberUsedOnStatisticsCheckBox.Text = Translator.get(Trans.TX.includeInMiniStatistics);
            this.correctionNumberUsedOnStatisticsCheckBox.Text = Translator.get(Trans.TX.includeInMiniStatistics);
            this.tenderNumberUsedOnStatisticsCheckBox.Text = Translator.get(Trans.TX.includeInMiniStatistics);
            this.poRaNumberUsedOnStatisticsCheckBox.Text = Translator.get(Trans.TX.includeInMiniStatistics);

            // x profile settings buttons
            this.profilesGroupBox.Text = Translator.get(Trans.TX.profiles);
            this.saveFilterProfileButton.Text = Translator.get(Trans.TX.save);

            /// menus
            // program
            this.programToolStripMenuItem.Text = Translator.get(Trans.TX.program);
            this.loadFromRegisterToolStripMenuItem.Text = Translator.get(Trans.TX.importFromRegister);
            // Menu items that open a dialog get an ellipsis appended in code after the translated
            // text.
            this.importFromFileToolStripMenuItem.Text = Translator.get(Trans.TX.importFromFile) + "...";
            this.newDatabaseToolStripMenuItem.Text = Translator.get(Trans.TX.newDatabase) + "...";
            this.changeDatabaseToolStripMenuItem.Text = Translator.get(Trans.TX.changeDatabase) + "...";
            this.lastOpenDatabaseFilesToolStripMenuItem.Text = Translator.get(Trans.TX.lastOpenedDatabaseFiles);
            this.cSVExportToolStripMenuItem.Text = Translator.get(Trans.TX.csvExport) + "...";
            this.exitToolStripMenuItem.Text = Translator.get(Trans.TX.exit);

            // statistics
            this.statisticsToolStripMenuItem.Text = Translator.get(Trans.TX.statisticsMenu);
            this.topsFlopsToolStripMenuItem.Text = Translator.get(Trans.TX.topsAndFlops);
            this.receiptCountToolStripMenuItem.Text = Translator.get(Trans.TX.receiptCount);

            // settings
            this.settingsToolStripMenuItem.Text = Translator.get(Trans.TX.settings);
            this.comSettingsToolStripMenuItem.Text = Translator.get(Trans.TX.registerCommunicationSettings) + "...";
            this.dataImportSettingsToolStripMenuItem.Text = Translator.get(Trans.TX.dataImportSettings) + "...";

            // info
            this.infoToolStripMenuItem.Text = Translator.get(Trans.TX.info);
            this.registerToolStripMenuItem.Text = Translator.get(Trans.TX.registerApplication);
            this.helpToolStripMenuItem.Text = Translator.get(Trans.TX.help);
            // The translated about text is a format string whose {0} receives the product name
            // from AppInfo.
            this.aboutToolStripMenuItem.Text = string.Format(Translator.get(Trans.TX.about), AppInfo.AssemblyProduct);
        }

        /// <summary>
        /// Builds the grid columns in code. Each column gets the same string as Name and as
        /// DataPropertyName, so a column can be found under the name of the data field it is bound
        /// to.
        /// </summary>
        private void initDataGridView()
        {
            // init datagridview
            // this makes it maintainable, i like it that way!
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            // This column is bound like the others but hidden, so its value stays in each row
            // without being displayed.
            column.Name = "invoiceType";
            column.DataPropertyName = "invoiceType";
            // this is not of any use
            column.Visible = false;
            dataGridView.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = "RegisterSerialNumber";
            column.DataPropertyName = "RegisterSerialNumber";
            dataGridView.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = "SoleRegisterNumber";
            column.DataPropertyName = "SoleRegisterNumber";
            dataGridView.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            // This column is named by the constant DEFAULT_SORT_COLUMN_NAME, so its Name and
            // DataPropertyName change together whenever that constant changes.
            column.Name = DEFAULT_SORT_COLUMN_NAME;
            column.DataPropertyName = DEFAULT_SORT_COLUMN_NAME;
            dataGridView.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = "ReceiptNumber";
            column.DataPropertyName = "ReceiptNumber";
            dataGridView.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = "BalanceInvoiceNumber";
            column.DataPropertyName = "BalanceInvoiceNumber";
            dataGridView.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = "BalanceTypeEnum";
            column.DataPropertyName = "BalanceTypeEnum";
            // The grid uses this FormatProvider when it turns the column's values into display
            // text, so balance types are shown through BalanceTypeFormatProvider rather than as
            // raw values.
            column.DefaultCellStyle.FormatProvider = new BalanceTypeFormatProvider();
            dataGridView.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = "BalanceNumber";
            column.DataPropertyName = "BalanceNumber";
            dataGridView.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = "ClerkNumber";
            column.DataPropertyName = "ClerkNumber";
            dataGridView.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = "SalespersonNumber";
            column.DataPropertyName = "SalespersonNumber";
            dataGridView.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = "ArticleNumber";
            column.DataPropertyName = "ArticleNumber";
            dataGridView.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = "DepartmentNumber";
            column.DataPropertyName = "DepartmentNumber";
            dataGridView.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = "ModifierNumber";
            column.DataPropertyName = "ModifierNumber";
            dataGridView.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = "DiscountNumber";
            column.DataPropertyName = "DiscountNumber";
            dataGridView.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = "CorrectionNumber";
            column.DataPropertyName = "CorrectionNumber";
            dataGridView.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = "TenderNumber";
            column.DataPropertyName = "TenderNumber";
            dataGridView.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = "PoRaNumber";
            column.DataPropertyName = "PoRaNumber";
            dataGridView.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = "FunctionText";
            column.DataPropertyName = "FunctionText";
            dataGridView.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = "Quantity";
            column.DataPropertyName = "Quantity";
            dataGridView.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = "Amount";
            column.DataPropertyName = "Amount";
            // Format "C" shows amounts as currency in the current culture. For example, 12.5
            // appears as 12.50 with the culture's currency symbol under a culture that uses two
            // currency decimals.
            column.DefaultCellStyle.Format = "C";
            dataGridView.Columns.Add(column);

            // Programmatic sort mode stops the grid from sorting on its own when a header is
            // clicked. Sorting, and the sort glyph, are then left to code that calls Sort.
            foreach (DataGridViewColumn col in dataGridView.Columns)
                col.SortMode = DataGridViewColumnSortMode.Programmatic;
        }

        /// <summary>
        /// The finalizer runs on the finalizer thread, not the UI thread, and only when the window
        /// is collected. Only a connection that is not already Closed gets closed, and only
        /// ObjectDisposedException is swallowed.
        /// </summary>
        ~MainWindow()
        {
            // cleanup-work
            // The connection may have been finalized before this window; then State throws, and
            // an exception on the finalizer thread would end the process.
            try
            {
                if ((dbConnection != null) && (dbConnection.State != System.Data.ConnectionState.Closed))
                    dbConnection.Close();
            }
            catch (ObjectDisposedException)
            {
            }
            dbConnection = null;
        }

        /// <summary>
        /// Runs once before the form is first shown, after the constructor has opened dbConnection.
        /// It restores the selected filter profile into the controls, then fills the grid from the
        /// database, and only after that restores the auxiliary windows.
        /// </summary>
        private void MainWindow_Load(object sender, EventArgs e)
        {
            // This uses the same config.selectedProfileName that the constructor passed to both
            // statistics profile sets.
            this.mainWindowProfiles.restore(config.selectedProfileName, this);

            // update by datagrid
            this.updateDataGridViewWithDbContent(this.dbConnection);

            // This is the counterpart of restoreMainWindowSettings in the constructor, done here
            // once the grid has been filled from the database.
            windowLocaleStartupSettings.restoreAuxiliaryWindows(this);
        }
    }
}
