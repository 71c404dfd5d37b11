using System;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using log4net;
using BriteDor;
using QTranslator;

namespace ElectronicJournalView
{
    /// <summary>
    /// Represents the main view of the application, which can handle a database of receipt data. Besides the menu and filter
    /// options the table of the receipt data is shown, which can be sorted in both directions.
    /// </summary>
    public partial class MainWindow : Form
    {
        #region subclasses
        /// <summary>
        /// Subclass containing the locale values and (translation) strings used by this window.
        /// </summary>
        private class Trans : Translator
        {
            #region enums
            /// <summary>
            /// Used by the Trans localizing class (TX) to handle text-with-variables.
            /// </summary>
            public enum TX
            {
                /// <summary>
                /// Each member here needs a default text in init; the order of the members does not
                /// matter to that lookup.
                /// </summary>
                registeredFor,
                unregisteredDemoVersion,
                version,
                registerSerialFilter,
                registerNumberFilter,
                timestampFilter,
                active,
                receiptNumberFilter,
                balanceInvoiceNumberFilter,
                balanceTypeFilter,
                noType,
                table,
                room,
                account,
                balanceNumberFilter,
                clerkNumberFilter,
                salespersonNumberFilter,
                articleNumberFilter,
                departmentNumberFilter,
                modifierNumberFilter,
                discountNumberFilter,
                correctionNumberFilter,
                tenderNumberFilter,
                poRaNumberFilter,
                descriptionFilter,
                quantityFilter,
                amountFilter,
                statistics,
                lines,
                avgQuantity,
                avgAmount,
                sumReceipts,
                avgQuantityPerReceipt,
                avgAmountPerReceipt,
                totalQuantity,
                totalAmount,
                invoicesOnly,
                filterLinkingType,
                andLinking,
                orLinking,
                applyFilter,
                resetFilter,
                registerSerialNumber,
                registerNumber,
                timestamp,
                receiptNumber,
                balanceInvoiceNumber,
                balanceType,
                balanceNumber,
                clerkNumber,
                salespersonNumber,
                articleNumber,
                departmentNumber,
                modifierNumber,
                discountNumber,
                correctionNumber,
                tenderNumber,
                poRaNumber,
                description,
                quantity,
                amount,
                visible,
                includeInMiniStatistics,
                program,
                importFromRegister,
                importFromFile,
                newDatabase,
                changeDatabase,
                lastOpenedDatabaseFiles,
                csvExport,
                exit,
                statisticsMenu,
                topsAndFlops,
                receiptCount,
                settings,
                registerCommunicationSettings,
                dataImportSettings,
                info,
                registerApplication,
                help,
                about,
                finished,
                finishedWithErrors,
                exceptionOccurred,
                dbFile,
                csvFile,
                allFiles,
                dateTimeFormat,
                profiles,
                save,
                register,
                helpFileName
            }

            /// <summary>
            /// Used by the Trans localizing class (MSG) to handle text-with-variables.
            /// </summary>
            public enum MSG
            {
                /// <summary>
                /// Text of licence info dialog title
                /// </summary>
                licenceInfoTitle,

                /// <summary>
                /// Text of licence info dialog content (app is unregistered)
                /// </summary>
                licenceInfoMsg,

                /// <summary>
                /// Licence info text (lines limit reached)
                /// </summary>
                licenceInfoLinesLimitMsg,

                /// <summary>
                /// Invalid filter input dialog title
                /// </summary>
                invalidFilterTitle,

                /// <summary>
                /// Common invalid filter input error message; variables: filter name
                /// </summary>
                invalidFilterMsg,
                /// <summary>
                /// Used when a description filter holds characters other than the allowed ones; the
                /// variable is the filter name.
                /// </summary>
                invalidTextFilterMsg,

                /// <summary>
                /// "Out of memory" error dialog title
                /// </summary>
                insufficientMemoryErrorTitle,

                /// <summary>
                /// Memory overload title error message
                /// </summary>
                insufficientMemoryErrorMsg,

                /// <summary>
                /// "Database error" error dialog title
                /// </summary>
                databaseErrorTitle,

                /// <summary>
                /// Common database error message; variables: linefeed, exception message
                /// </summary>
                databaseErrorMsg,

                /// <summary>
                /// General database error message; variables: exception message
                /// </summary>
                generalDatabaseErrorMsg,

                /// <summary>
                /// IO error during database access (read / write); variables: lineFeed, exception message
                /// </summary>
                unableToOpenDatabaseFileMsg,
                /// <summary>
                /// Variables: file name and line feed, matching the open-file message.
                /// </summary>
                unableToCreateDatabaseFileMsg,
                /// <summary>
                /// The fallback messages cover three stages: the chosen file, a new file and the
                /// default file.
                /// </summary>
                unableToOpenDatabaseConnectionMsg, unableToOpenNewDatabaseConnectionMsg, unableToOpenDefaultDatabaseConnectionMsg,
                
                /// <summary>
                /// "I/O error" error dialog title
                /// </summary>
                ioErrorTitle,

                /// <summary>
                /// IO error during database file / csv file / settings file access (read / write); variables: lineFeed, exception message
                /// </summary>
                ioErrorMsg,

                /// <summary>
                /// "Export error" error dialog title
                /// </summary>
                exportErrorTitle,

                /// <summary>
                /// Export error; variables: lineFeed, exception message
                /// </summary>
                exportErrorMsg,

                /// <summary>
                /// "Register error" error dialog title
                /// </summary>
                registerErrorTitle,

                /// <summary>
                /// Register error; variables: lineFeed, exception message
                /// </summary>
                registerErrorMsg,

                /// <summary>
                /// "Communication error" error dialog title
                /// </summary>
                communicationErrorTitle,

                /// <summary>
                /// Communication error; variables: lineFeed, exception message
                /// </summary>
                communicationErrorMsg,

                /// <summary>
                /// "Profile error" error dialog title
                /// </summary>
                profileErrorTitle,
                /// <summary>
                /// Profile messages have no variables; they refuse adding a duplicate name,
                /// deleting an unknown profile and deleting the last profile.
                /// </summary>
                tryingToAddAnAlreadyExistingProfileMsg, tryingToDeleteUnknownProfileMsg, tryingToDeleteTheLastProfile,
                /// <summary>
                /// Saving works only into the current profile; a new name has to go through adding
                /// a profile.
                /// </summary>
                tryingToSaveProfileToNotCurrentlyUsedNameMsg
            }

            /// <summary>
            /// Used by the Trans localizing class (TX) to handle action names of tool trip text etc.
            /// </summary>
            public enum TT
            {
                /// <summary>
                /// These keys give tooltip texts; the shared names with TX are separate entries in
                /// another enum.
                /// </summary>
                invoicesOnly,
                andLinking, orLinking, applyFilter, resetFilter,
                /// <summary>
                /// Tooltips for the save, add and remove profile buttons.
                /// </summary>
                saveProfileSettings, addProfileSettings, removeProfileSettings,
                includeInMiniStatistics
            }
            #endregion

            /// <summary>
            /// Initializes the Trans class.
            /// </summary>
            public static void init()
            {
                // handling default language text tokens for enums used as tokens for locale-specific strings
                Translator.setDefaultLanguageKey<TX>("en");
                // The third argument is true for every default in this method; its meaning is set
                // by the Translator class.
                Translator.setDefault(TX.registeredFor, "registered for", true);
                Translator.setDefault(TX.unregisteredDemoVersion, "unregistered DEMO version", true);
                Translator.setDefault(TX.version, "Version", true);
                Translator.setDefault(TX.registerSerialFilter, "Register SN Filter", true);
                Translator.setDefault(TX.registerNumberFilter, "Register No. Filter", true);
                Translator.setDefault(TX.timestampFilter, "Timestamp Filter", true);
                Translator.setDefault(TX.active, "active", true);
                Translator.setDefault(TX.receiptNumberFilter, "Receipt No. Filter", true);
                Translator.setDefault(TX.balanceInvoiceNumberFilter, "Balance Invoice No. Filter", true);
                Translator.setDefault(TX.balanceTypeFilter, "Balance Type Filter", true);
                Translator.setDefault(TX.noType, "No Type", true);
                Translator.setDefault(TX.table, "Table", true);
                Translator.setDefault(TX.room, "Room", true);
                Translator.setDefault(TX.account, "Account", true);
                Translator.setDefault(TX.balanceNumberFilter, "Balance No. Filter", true);
                Translator.setDefault(TX.clerkNumberFilter, "Clerk No. Filter", true);
                Translator.setDefault(TX.salespersonNumberFilter, "Salesperson No. Filter", true);
                Translator.setDefault(TX.articleNumberFilter, "Article No. Filter", true);
                Translator.setDefault(TX.departmentNumberFilter, "Department No. Filter", true);
                Translator.setDefault(TX.modifierNumberFilter, "Modifier No. Filter", true);
                Translator.setDefault(TX.discountNumberFilter, "Discount No. Filter", true);
                Translator.setDefault(TX.correctionNumberFilter, "Correction No. Filter", true);
                Translator.setDefault(TX.tenderNumberFilter, "Tender No. Filter", true);
                Translator.setDefault(TX.poRaNumberFilter, "PO RA No. Filter", true);
                Translator.setDefault(TX.descriptionFilter, "Description Filter", true);
                Translator.setDefault(TX.quantityFilter, "Quantity Filter", true);
                Translator.setDefault(TX.amountFilter, "Amount Filter", true);
                Translator.setDefault(TX.statistics, "Statistics", true);
                Translator.setDefault(TX.lines, "Lines", true);
                Translator.setDefault(TX.avgQuantity, "Avg. Quantity", true);
                Translator.setDefault(TX.avgAmount, "Avg. Amount", true);
                Translator.setDefault(TX.sumReceipts, "Receipts", true);
                Translator.setDefault(TX.avgAmountPerReceipt, "Amount p. Receipt", true);
                Translator.setDefault(TX.avgQuantityPerReceipt, "Quantity. p. Receipt", true);
                Translator.setDefault(TX.totalQuantity, "Total Quantity", true);
                Translator.setDefault(TX.totalAmount, "Total Amount", true);
                Translator.setDefault(TX.invoicesOnly, "Invoices Only", true);
                Translator.setDefault(TX.filterLinkingType, "Filter Linking Type", true);
                Translator.setDefault(TX.andLinking, "AND linking", true);
                Translator.setDefault(TX.orLinking, "OR linking", true);
                Translator.setDefault(TX.applyFilter, "Apply Filter", true);
                Translator.setDefault(TX.resetFilter, "Reset Filter", true);
                Translator.setDefault(TX.registerSerialNumber, "Register SN", true);
                Translator.setDefault(TX.registerNumber, "Register Number", true);
                // The timestamp column title reuses the default sort column name, so the two keep
                // the same English text.
                Translator.setDefault(TX.timestamp, DEFAULT_SORT_COLUMN_NAME, true);
                Translator.setDefault(TX.receiptNumber, "Receipt No.", true);
                Translator.setDefault(TX.balanceInvoiceNumber, "Balance Invoice Number", true);
                Translator.setDefault(TX.balanceType, "Balance Type", true);
                Translator.setDefault(TX.balanceNumber, "Balance Number", true);
                Translator.setDefault(TX.clerkNumber, "Clerk No.", true);
                Translator.setDefault(TX.salespersonNumber, "Salesperson No.", true);
                Translator.setDefault(TX.articleNumber, "Article No.", true);
                Translator.setDefault(TX.departmentNumber, "Department No.", true);
                Translator.setDefault(TX.modifierNumber, "Modifier No.", true);
                Translator.setDefault(TX.discountNumber, "Discount No.", true);
                Translator.setDefault(TX.correctionNumber, "Correction No.", true);
                Translator.setDefault(TX.tenderNumber, "Tender No.", true);
                Translator.setDefault(TX.poRaNumber, "PO RA No.", true);
                Translator.setDefault(TX.description, "Description", true);
                Translator.setDefault(TX.quantity, "Quantity", true);
                Translator.setDefault(TX.amount, "Amount", true);
                Translator.setDefault(TX.visible, "Visible", true);
                Translator.setDefault(TX.includeInMiniStatistics, "Statistics", true);
                // An ampersand marks the menu access key; a doubled one, as in the tops and flops
                // entry, shows a literal ampersand.
                Translator.setDefault(TX.program, "&Program", true);
                Translator.setDefault(TX.importFromRegister, "Import from &Register", true);
                Translator.setDefault(TX.importFromFile, "Import from &File", true);
                Translator.setDefault(TX.newDatabase, "&New Database", true);
                Translator.setDefault(TX.changeDatabase, "&Change Database", true);
                Translator.setDefault(TX.lastOpenedDatabaseFiles, "&Last opened Database Files", true);
                Translator.setDefault(TX.csvExport, "CSV &Export", true);
                Translator.setDefault(TX.exit, "E&xit", true);
                Translator.setDefault(TX.statisticsMenu, "&Statistics", true);
                Translator.setDefault(TX.topsAndFlops, "&Tops && Flops", true);
                Translator.setDefault(TX.receiptCount, "&Receipt Count", true);
                Translator.setDefault(TX.settings, "S&ettings", true);
                Translator.setDefault(TX.registerCommunicationSettings, "Register &Communication Settings", true);
                Translator.setDefault(TX.dataImportSettings, "Data &Import Settings", true);
                Translator.setDefault(TX.info, "&Info", true);
                Translator.setDefault(TX.registerApplication, "&Register Application", true);
                Translator.setDefault(TX.help, "&Help", true);
                // The placeholder takes a value at display time, going by the name most likely the
                // application name.
                Translator.setDefault(TX.about, "&About {0}", true);
                Translator.setDefault(TX.finished, "Finished.", true);
                Translator.setDefault(TX.finishedWithErrors, "Finished with errors.", true);
                Translator.setDefault(TX.exceptionOccurred, "Exception occurred.", true);
                Translator.setDefault(TX.dbFile, "DB-File", true);
                Translator.setDefault(TX.csvFile, "CSV-File", true);
                Translator.setDefault(TX.allFiles, "All Files", true);
                // This format string is itself translatable, so each language can show timestamps
                // in its own layout.
                Translator.setDefault(TX.dateTimeFormat, "yyyy-MM-dd HH:mm", true);
                Translator.setDefault(TX.profiles, "Profiles", true);
                Translator.setDefault(TX.save, "Save", true);
                Translator.setDefault(TX.register, "Register", true);
                // The help file name is localized, so each language can point to its own help
                // file.
                Translator.setDefault(TX.helpFileName, "EJournalViewHelp_en.chm", true);
                // Every enum gets its own default language key before its defaults are set, so
                // this call has to come before the MSG defaults.
                Translator.setDefaultLanguageKey<MSG>("en");
                Translator.setDefault(MSG.licenceInfoTitle, "Licence Info", true);
                // The placeholder receives the limit of accessible receipt lines for the
                // unregistered version.
                Translator.setDefault(MSG.licenceInfoMsg, "The application is not registered, therefore there are restrictions for the database access. The maximum number of accessible receipt lines is set to {0}. Get a full licence to turn off this restriction. Create an order file (Main menu -> Info -> Register Application) and send it to ZenteTia to get your personal licence.", true);
                Translator.setDefault(MSG.licenceInfoLinesLimitMsg, "The lines limit was reached for this unregistered version of the application. There may be more lines in the database, which are not shown. Get the full version to remove this restriction.", true);
                Translator.setDefault(MSG.invalidFilterTitle, "Invalid filter", true);
                Translator.setDefault(MSG.invalidFilterMsg, "Invalid filter input for '{0}'!", true);
                Translator.setDefault(MSG.invalidTextFilterMsg, "Invalid filter input for '{0}', only letters, numbers, dots, commas, hyphens and single/double quotes are allowed.", true);
                Translator.setDefault(MSG.insufficientMemoryErrorTitle, "Out of Memory Error", true);
                Translator.setDefault(MSG.insufficientMemoryErrorMsg, "The application cannot obtain enough memory. Please decrease the size of the result set by using one or more of the filters or select another database file.", true);
                Translator.setDefault(MSG.databaseErrorTitle, "Database Error", true);
                // In the database messages the first placeholder is a line feed and the second the
                // exception text, as the enum comments state.
                Translator.setDefault(MSG.databaseErrorMsg, "Exception while trying to get record from database; the database file may be corrupt!{0}Exception message: {1}{0}Please chose another database file.", true);
                Translator.setDefault(MSG.generalDatabaseErrorMsg, "Database access exception: {0}", true);
                // Here the first placeholder is the file name and the second a line feed.
                Translator.setDefault(MSG.unableToOpenDatabaseFileMsg, "Could not open database file '{0}'.{1}Note: You need read and write permissions on the file.", true);
                Translator.setDefault(MSG.unableToCreateDatabaseFileMsg, "Could not create database file '{0}'.{1}Note: You need read and write permissions on the file.", true);
                // The first placeholder is the default database file name tried next.
                Translator.setDefault(MSG.unableToOpenDatabaseConnectionMsg, "Unable to open database connection, trying to use default database file ({0}).{1}Note: You need read and write permissions on the file.", true);
                // This text has only a line feed placeholder and no file name.
                Translator.setDefault(MSG.unableToOpenNewDatabaseConnectionMsg, "Unable to open new database connection. Use other file.{0}Note: You need read and write permissions on the file.", true);
                Translator.setDefault(MSG.unableToOpenDefaultDatabaseConnectionMsg, "Unable to open fallback default database connection ({0}). Trying to create/open a file manually...{1}Note: You need read and write permissions on the file.", true);
                Translator.setDefault(MSG.ioErrorTitle, "IO-Error", true);
                Translator.setDefault(MSG.ioErrorMsg, "Exception while trying to open file or accessing database.{0}Exception message: {1}", true);
                Translator.setDefault(MSG.exportErrorTitle, "Export Error", true);
                Translator.setDefault(MSG.exportErrorMsg, "Error while trying to export data.{0}Cause: {1}", true);
                Translator.setDefault(MSG.registerErrorTitle, "Register Error", true);
                Translator.setDefault(MSG.registerErrorMsg, "Data from one or more registers not loaded due to error(s) while accessing the register(s).{0}Message(s): {1}", true);
                Translator.setDefault(MSG.communicationErrorTitle, "Communication error", true);
                Translator.setDefault(MSG.communicationErrorMsg, "Error while trying to access the register.{0}Error message: {1}", true);
                Translator.setDefault(MSG.profileErrorTitle, "Profile Error", true);
                Translator.setDefault(MSG.tryingToAddAnAlreadyExistingProfileMsg, "You are trying to add an already existing profile. Please use another name.", true);
                Translator.setDefault(MSG.tryingToDeleteUnknownProfileMsg, "You are trying to delete an unknown profile. This is not possible.", true);
                Translator.setDefault(MSG.tryingToDeleteTheLastProfile, "You are trying to delete the last profile. This is not possible.", true);
                Translator.setDefault(MSG.tryingToSaveProfileToNotCurrentlyUsedNameMsg, "It is not possible to use the 'Save' button to save the filter settings to another profile but the current one. You might use the '+' button if you want to create a new profile.", true);
                // The tooltip texts follow the same order: the language key first, then the
                // defaults.
                Translator.setDefaultLanguageKey<TT>("en");
                // The placeholder in the tooltips is expected to be filled with a line break.
                Translator.setDefault(TT.invoicesOnly, "Use only invoice data and discard other lines (e.g. preliminary invoices, open tables, etc.){0}Note: the additional statistic windows are inactive if this check box is deactivated", true);
                Translator.setDefault(TT.applyFilter, "Apply the selected filter settings", true);
                Translator.setDefault(TT.resetFilter, "Deactivate/reset all filters and set the linking type to 'default'", true);
                Translator.setDefault(TT.andLinking, "Use logical 'AND' to connect the single filter elements{0}Since every single constraint has to be satisfied adding a new element tends to reduce the number of lines in the result", true);
                Translator.setDefault(TT.orLinking, "Use logical 'OR' to connect the single filter elements{0}Since only one of the constraints has to be satisfied for every line in the result adding a new element tends to increase the number of them", true);
                Translator.setDefault(TT.saveProfileSettings, "Save the current filter settings to the current profile", true);
                Translator.setDefault(TT.addProfileSettings, "Add a new profile with the given name with the current filter settings", true);
                Translator.setDefault(TT.removeProfileSettings, "Delete the currently selected profile; the application will switch to another profile", true);
                Translator.setDefault(TT.includeInMiniStatistics, "Include data in the statistics section", true);
            }
        }
        
        /// <summary>
        /// Used for controlling the main-window-specific locale-dependent startup settings.
        /// </summary>
        public class MainWindowLocaleStartupSettings : Configuration
        {
            /// <summary>
            /// Position and size settings of the main window.
            /// </summary>
            public WindowPositionSettings windowPositionSettings = new WindowPositionSettings(1000, 800, FormWindowState.Normal);

            /// <summary>
            /// Indicator if the window with the tops and flops statistics has to be shown after the start of the application.
            /// </summary>
            public bool topsFlopsStatisticsWindowVisible = false;

            /// <summary>
            /// Indicator if the window with the receipt count statistics has to be shown after the start of the application.
            /// </summary>
            public bool receiptCountStatisticsWindowVisible = false;

            /// <summary>
            /// Restores the locale-dependent startup settings of the given main window.
            /// </summary>
            /// <param name="mainWindow">Main window which locale-dependent startup settings have to be restored.</param>
            public void restoreMainWindowSettings(MainWindow mainWindow)
            {
                // Only position and size are restored here; auxiliary windows are shown by a
                // separate call, so the caller decides when they appear.
                windowPositionSettings.restorePositionSettings(mainWindow);
            }

            /// <summary>
            /// Displays the auxiliary windows (statistics) of the given main window to be shown.
            /// </summary>
            /// <param name="mainWindow">Main window which locale-dependent auxiliary window settings have to be restored.</param>
            public void restoreAuxiliaryWindows(MainWindow mainWindow)
            {
                // Each window is reopened only if its flag was set when the previous session's
                // configuration was saved; both flags default to false, so a fresh configuration
                // opens neither.
                if (topsFlopsStatisticsWindowVisible) mainWindow.showTopsFlopsForm();
                if (receiptCountStatisticsWindowVisible) mainWindow.showReceiptCountStatisticsForm();
            }

            /// <summary>
            /// Saves the configuration of the given main window.
            /// </summary>
            /// <param name="mainWindow">Main window which locale-dependent settings have to be saved.</param>
            public void saveConfiguration(MainWindow mainWindow)
            {
                // The position is captured here, before the visibility flags are computed and the
                // file is saved.
                windowPositionSettings.savePositionSettings(mainWindow);
                // A form that was closed stays referenced but is disposed, so the null check alone
                // would record it as open; only a live form counts as visible for the next start.
                topsFlopsStatisticsWindowVisible = mainWindow.topsFlopForm != null && !mainWindow.topsFlopForm.IsDisposed && !mainWindow.topsFlopForm.Disposing;
                // The same liveness rule as for the tops and flops window applies, so a closed
                // statistics window is not reopened at the next start.
                receiptCountStatisticsWindowVisible = mainWindow.receiptCountStatisticsForm != null && !mainWindow.receiptCountStatisticsForm.IsDisposed && !mainWindow.receiptCountStatisticsForm.Disposing;
                // The fields are filled first and only then written, so the stored file holds the
                // state of the current session rather than the previous one.
                saveConfiguration();
            }
        }

        /// <summary>
        /// Represents all the configuration profiles, which can be used to create different profiles of filter settings.
        /// </summary>
        public partial class MainWindowProfiles : ConfigurationProfileListType<MainWindowProfiles.Profile>
        {
            #region inner classes
            /// <summary>
            /// Represents a named profile of the settings of the main window.
            /// </summary>
            public class Profile
            {
                #region fields
                /// <summary>
                /// Name of the profile (case sensitive); should be unique
                /// </summary>
                public string profileName = String.Empty;

                /// <summary>
                /// Actual filter settings
                /// </summary>
                public FilterSettings filterSettings = new FilterSettings();

                /// <summary>
                /// Actual mini statistics filter settings
                /// </summary>
                public MiniStatisticsFilterSettings miniStatisticsFilterSettings = new MiniStatisticsFilterSettings();

                /// <summary>
                /// Actual visible table columns
                /// </summary>
                public TableSettings tableSettings = new TableSettings();
                #endregion fields

                #region constructors
                /// <summary>
                /// Initializes a new profile object with no settings.
                /// </summary>
                public Profile() {}

                /// <summary>
                /// Initializes a new profile object with the settings of the given parameters (e.g. filter
                /// settings, mini statistics settings, visible table columns).
                /// </summary>
                /// <param name="profileName">Name of the profile</param>
                /// <param name="filterSettings">Filter settings</param>
                /// <param name="miniStatisticsFilterSettings">Mini statistics filter settings</param>
                /// <param name="tableSettings">Visible table columns</param>
                public Profile(string profileName, FilterSettings filterSettings, MiniStatisticsFilterSettings miniStatisticsFilterSettings, TableSettings tableSettings)
                {
                    // The given objects are stored by reference, so later changes made through the
                    // caller's references also show up in this profile.
                    this.profileName = profileName;
                    this.filterSettings = filterSettings;
                    this.miniStatisticsFilterSettings = miniStatisticsFilterSettings;
                    this.tableSettings = tableSettings;
                }
                #endregion constructors
            }

            /// <summary>
            /// Represents the profile settings of the filters of the main window.
            /// </summary>
            public partial class FilterSettings
            {
                #region methods
                /// <summary>
                /// Saves filter settings of the given main window.
                /// </summary>
                /// <param name="mainWindow">The main window to be worked with.</param>
                public void saveFilterSettings(MainWindow mainWindow)
                {
                    // Every filter value is read from the builder that the window's filter
                    // currently holds, so the profile captures what is set in the builder, whether
                    // or not it has been applied to the table.
                    IFilterBuilder filterBuilder = mainWindow.filter.FilterBuilder;
                    // The linking type is stored with the bounds because the same set of filters
                    // yields a different result under AND than under OR.
                    logicalLinking = filterBuilder.getLogicalLinkingType();
                    // The invoice-only flag is stored alongside the other filters; the tooltip
                    // text notes that the extra statistics windows are inactive while it is off.
                    invoiceOnly = filterBuilder.getInvoiceOnlyFilterFlag();
                    registerSerialNumberFilter = filterBuilder.getRegisterSerialNumberFilter();
                    registerNumberFilter = filterBuilder.getRegisterNumberFilter();
                    // Both timestamp bounds are stored separately, so a range that is open on one
                    // side survives a save and restore.
                    timestampLowerBorder = filterBuilder.getTimestampFilterLowerBound();
                    timestampUpperBorder = filterBuilder.getTimestampFilterUpperBound();
                    // Number filters keep the between bounds and the less-or-equal and
                    // greater-or-equal values as separate fields, so each form is restored on its
                    // own.
                    receiptNumberLowerBorder = filterBuilder.getReceiptNumberBetweenFilterLowerBound();
                    receiptNumberUpperBorder = filterBuilder.getReceiptNumberBetweenFilterUpperBound();
                    receiptNumberLeqFilter = filterBuilder.getReceiptNumberLeqFilter();
                    receiptNumberGeqFilter = filterBuilder.getReceiptNumberGeqFilter();
                    balanceInvoiceNumberLowerBorder = filterBuilder.getBalanceInvoiceNumberBetweenFilterLowerBound();
                    balanceInvoiceNumberUpperBorder = filterBuilder.getBalanceInvoiceNumberBetweenFilterUpperBound();
                    balanceInvoiceNumberLeqFilter = filterBuilder.getBalanceInvoiceNumberLeqFilter();
                    balanceInvoiceNumberGeqFilter = filterBuilder.getBalanceInvoiceNumberGeqFilter();
                    balanceTypeFilter = filterBuilder.getBalanceTypeFilter();
                    balanceNumberFilter = filterBuilder.getBalanceNumberFilter();
                    clerkNumberFilter = filterBuilder.getClerkNumberFilter();
                    salespersonNumberFilter = filterBuilder.getSalespersonNumberFilter();
                    articleNumberLowerBorder = filterBuilder.getArticleNumberBetweenFilterLowerBound();
                    articleNumberUpperBorder = filterBuilder.getArticleNumberBetweenFilterUpperBound();
                    articleNumberLeqFilter = filterBuilder.getArticleNumberLeqFilter();
                    articleNumberGeqFilter = filterBuilder.getArticleNumberGeqFilter();
                    departmentNumberLowerBorder = filterBuilder.getDepartmentNumberBetweenFilterLowerBound();
                    departmentNumberUpperBorder = filterBuilder.getDepartmentNumberBetweenFilterUpperBound();
                    departmentNumberLeqFilter = filterBuilder.getDepartmentNumberLeqFilter();
                    departmentNumberGeqFilter = filterBuilder.getDepartmentNumberGeqFilter();
                    modifierNumberLowerBorder = filterBuilder.getModifierNumberBetweenFilterLowerBound();
                    modifierNumberUpperBorder = filterBuilder.getModifierNumberBetweenFilterUpperBound();
                    modifierNumberLeqFilter = filterBuilder.getModifierNumberLeqFilter();
                    modifierNumberGeqFilter = filterBuilder.getModifierNumberGeqFilter();
                    discountNumberLowerBorder = filterBuilder.getDiscountNumberBetweenFilterLowerBound();
                    discountNumberUpperBorder = filterBuilder.getDiscountNumberBetweenFilterUpperBound();
                    discountNumberLeqFilter = filterBuilder.getDiscountNumberLeqFilter();
                    discountNumberGeqFilter = filterBuilder.getDiscountNumberGeqFilter();
                    correctionNumberLowerBorder = filterBuilder.getCorrectionNumberBetweenFilterLowerBound();
                    correctionNumberUpperBorder = filterBuilder.getCorrectionNumberBetweenFilterUpperBound();
                    correctionNumberLeqFilter = filterBuilder.getCorrectionNumberLeqFilter();
                    correctionNumberGeqFilter = filterBuilder.getCorrectionNumberGeqFilter();
                    tenderNumberLowerBorder = filterBuilder.getTenderNumberBetweenFilterLowerBound();
                    tenderNumberUpperBorder = filterBuilder.getTenderNumberBetweenFilterUpperBound();
                    tenderNumberLeqFilter = filterBuilder.getTenderNumberLeqFilter();
                    tenderNumberGeqFilter = filterBuilder.getTenderNumberGeqFilter();
                    poRaNumberLowerBorder = filterBuilder.getPoRaNumberBetweenFilterLowerBound();
                    poRaNumberUpperBorder = filterBuilder.getPoRaNumberBetweenFilterUpperBound();
                    poRaNumberLeqFilter = filterBuilder.getPoRaNumberLeqFilter();
                    poRaNumberGeqFilter = filterBuilder.getPoRaNumberGeqFilter();
                    // Only the description column has a text filter; its allowed characters are
                    // set out in the invalid text filter message.
                    functionTextFilter = filterBuilder.getFunctionTextFilter();
                    quantityLowerBorder = filterBuilder.getQuantityBetweenFilterLowerBound();
                    quantityUpperBorder = filterBuilder.getQuantityBetweenFilterUpperBound();
                    quantityLeqFilter = filterBuilder.getQuantityLeqFilter();
                    quantityGeqFilter = filterBuilder.getQuantityGeqFilter();
                    amountLowerBorder = filterBuilder.getAmountBetweenFilterLowerBound();
                    amountUpperBorder = filterBuilder.getAmountBetweenFilterUpperBound();
                    amountLeqFilter = filterBuilder.getAmountLeqFilter();
                    amountGeqFilter = filterBuilder.getAmountGeqFilter();
                }
                #endregion methods
            }
            #endregion inner classes

            #region methods
            /// <summary>
            /// Initializes the profiles with the correct updater listener.
            /// Changes the Profile and updates the profile selector combobox afterwards.
            /// </summary>
            /// <param name="selectedProfileName">Profile to be changed to.</param>
            /// <param name="mainWindow">Window containing the profiles selector etc.</param>
            public void restore(string selectedProfileName, MainWindow mainWindow)
            {
                // add the listener methods for the profile change and the profile creation
                mainWindow.mainWindowProfiles.addProfileListenerAndProvider(new ConfigurationProfile<Profile>.ProfileChange(mainWindow.profileChange), new ConfigurationProfile<Profile>.GetCurrentProfileSettings(mainWindow.getCurrentProfileSettings));

                // The name passed here is also the one preselected in the combo box below, so both
                // show the same profile once this method returns.
                mainWindow.mainWindowProfiles.changeOrUpdateProfile(selectedProfileName);
                // The combo box is filled only after the switch or update, so its key list already
                // holds any profile that the call may have added.
                mainWindow.updateTheProfilesComboBox(mainWindow.mainWindowProfiles.getProfileKeys(), selectedProfileName);
            }

            /// <summary>
            /// Returns an empty profile.
            /// </summary>
            protected override Profile getNewProfile()
            {
                // New profiles start from the field initializers, with an empty name and default
                // filter, statistics and table settings.
                return new Profile();
            }

            /// <summary>
            /// Returns the name of the profile on the given index.
            /// </summary>
            /// <param name="index">Index of the profile which name should be returned.</param>
            protected override string getProfileName(int index)
            {
                // An index at or past the end yields an empty name instead of throwing; a negative
                // index is not caught by this check and still reaches the list indexer.
                if (profiles.Count > index) return profiles[index].profileName;
                else return String.Empty;
            }

            /// <summary>
            /// Returns the name of the profile.
            /// </summary>
            /// <param name="profile">Profile which name should be returned.</param>
            protected override string getProfileName(ref Profile profile)
            {
                // The name is read directly, so an empty name is returned as it is and is not
                // treated as a missing profile.
                return profile.profileName;
            }

            /// <summary>
            /// Sets the name of the profile, which is represented by the key value.
            /// </summary>
            /// <param name="profile">Profile to set the name of.</param>
            /// <param name="key">New name of the profile.</param>
            protected override void setProfileName(ref Profile profile, string key)
            {
                // Only the stored name changes; keeping names unique is left to the caller, as the
                // field itself does not enforce it.
                profile.profileName = key;
            }
            #endregion methods
        }
        #endregion
    }
}
