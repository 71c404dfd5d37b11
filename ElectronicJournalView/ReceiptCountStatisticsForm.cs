/*
 * Shows receipt statistics per time bucket as a ZedGraph chart, with receipt, quantity and amount
 * counts on left Y axes and average quantity and amount per receipt on right Y2 axes, each group
 * drawn as bars or as lines. When the form is shown it subscribes to MainWindow's data and
 * language events, applies the current profile and starts an update. An update first checks the
 * time index against the database timestamp range, then runs a BackgroundWorker that queries
 * DbHelper on a cloned connection and hands the list back to the UI thread for drawing. The check
 * boxes only redraw from the cached list, while combo box changes reload from the database.
 * Programmatic control changes are wrapped by setting the control's Tag to
 * ActionOnContentChange.disabled so the change handlers skip them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QTranslator;
using ZedGraph;
using System.Data.SQLite;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime;
using BriteDor;

namespace ElectronicJournalView
{
    public partial class ReceiptCountStatisticsForm : Form
    {
        /// <summary>
        /// Translate class
        /// This class provides some static translated strings that are defined individually for each class
        /// </summary>
        private class Trans : Translator
        {
            /// <summary>
            /// Keys for the translatable UI texts; each key gets its English default in init, and
            /// the first key is pinned to 0 so the numbering starts from zero.
            /// </summary>
            public enum TX
            {
                // Following strings are used in this file
                receiptCountStatistics = 0,
                /// <summary>
                /// Values after the first take consecutive numbers, so inserting a key in the
                /// middle shifts every later key by one.
                /// </summary>
                timeIndex,
                showAverageQuantityPerReceipt,
                showAverageAmountPerReceipt,
                showReceiptCount,
                showQuantityCount,
                showAmountCount,
                timeframe,
                amountCount,
                quantityCount,
                receiptCount,
                averageQuantityPerReceipt,
                averageAmountPerReceipt,
                absoluteValues,
                relativeValues,
                printImage,
                saveImage,
                noGraphicsAvailable
            }

            /// <summary>
            /// Keys for the message box texts and the empty-chart explanation, kept apart from TX
            /// and given their own default language key in init.
            /// </summary>
            public enum MSG
            {
                // Following strings are used in this file
                insufficientMemoryErrorTitle = 0,
                insufficientMemoryErrorMsg,
                databaseErrorTitle,
                databaseLoadErrorMsg,
                tooManyDataSamplesTitle,
                tooManyDataSamplesMsg,
                noGraphicsAvailableMsg
            }

            /// <summary>
            /// Registers the English default for every TX and MSG key; Trans.get on these keys
            /// relies on these defaults being present.
            /// </summary>
            public static void init()
            {
                // The default language key is set per enum type, so TX and MSG each need this call
                // before their setDefault calls.
                setDefaultLanguageKey<TX>("en");
                // TX
                setDefault(TX.receiptCountStatistics, "Receipt Count Statistics", true);
                // Labels whose text is later built from this key add their own suffix, for example
                // a colon after the time index label or "..." after the button texts.
                setDefault(TX.timeIndex, "Time Index", true);
                setDefault(TX.showAverageQuantityPerReceipt, "Show average Quantity per Receipt", true);
                setDefault(TX.showAverageAmountPerReceipt, "Show average Amount per Receipt", true);
                setDefault(TX.showReceiptCount, "Show Receipt count", true);
                setDefault(TX.showQuantityCount, "Show Quantity count", true);
                setDefault(TX.showAmountCount, "Show Amount count", true);
                setDefault(TX.timeframe, "Timeframe", true);
                setDefault(TX.amountCount, "Amount Count", true);
                setDefault(TX.quantityCount, "Quantity Count", true);
                setDefault(TX.receiptCount, "Receipt Count", true);
                setDefault(TX.averageQuantityPerReceipt, "Average Quantity per Receipt", true);
                setDefault(TX.averageAmountPerReceipt, "Average Amount per Receipt", true);
                setDefault(TX.absoluteValues, "Absolute Values", true);
                setDefault(TX.relativeValues, "Relative Values", true);
                setDefault(TX.printImage, "Print Image", true);
                setDefault(TX.saveImage, "Save Image", true);
                setDefault(TX.noGraphicsAvailable, "Receipt Count statistics diagram not available", true);

                setDefaultLanguageKey<MSG>("en");
                // MSG
                setDefault(MSG.insufficientMemoryErrorTitle, "Out of Memory Error", true);
                // The out-of-memory text shown both when the chart cannot reserve memory and when
                // the worker fails with InsufficientMemoryException.
                setDefault(MSG.insufficientMemoryErrorMsg, "The application cannot obtain enough memory. Please decrease the size of the result set by using one or more of the filters, select another database file or deactivate the Receipt Count Statistics window.", true);
                setDefault(MSG.databaseErrorTitle, "Receipt Count Statistics Database Error", true);
                // Format string with {0} as the line break placeholder and {1} as the exception
                // message; the caller passes "\n\n" for {0}.
                setDefault(MSG.databaseLoadErrorMsg, "Exception while trying to get receipt count statistics record from database; the database file may be corrupt!{0}Exception message: {1}{0}Please chose another database file.", true);
                setDefault(MSG.tooManyDataSamplesTitle, "Too many data samples in the Receipt Count Statistics window", true);
                setDefault(MSG.tooManyDataSamplesMsg, "The current time index setting of the Receipt Count Statistics window may result in a data set with too many data samples to be of much use. Furthermore the computation and creation of the graphics view of this window may take a very long time or even fail. Do you want to use an auto generated time index value instead of the currently selected one?", true);
                // Text for the panel shown instead of the chart when the data list is empty,
                // including the case where the invoices-only filter is off and no query is run at
                // all.
                setDefault(MSG.noGraphicsAvailableMsg, "The filter resulted in an empty data set for the Receipt Count Statistics form. Note: If the 'Invoices Only' check box in the main window is NOT activated this statistics form will always be empty.", true);
            }
        }

        /// <summary>
        /// Per-machine window settings, loaded from an XML file under AppInfo.ConfigPath in the
        /// constructor and written back when the form closes.
        /// </summary>
        public class ReceiptCountStatisticsWindowLocaleStartupSettings : Configuration
        {
            /// <summary>
            /// Applies the stored position and size to the form; called from the constructor right
            /// after the settings are loaded.
            /// </summary>
            public void restore(ReceiptCountStatisticsForm receiptCountStatisticsForm)
            {
                windowPositionSettings.restorePositionSettings(receiptCountStatisticsForm);
            }

            /// <summary>
            /// Captures the form's current position into windowPositionSettings first and only then
            /// persists, so the saved file holds the state at close time.
            /// </summary>
            public void saveConfiguration(ReceiptCountStatisticsForm receiptCountStatisticsForm)
            {
                windowPositionSettings.savePositionSettings(receiptCountStatisticsForm);

                saveConfiguration();
            }

            /// <summary>
            /// Defaults used when no settings file exists yet: 1200 and 800 with a normal window
            /// state.
            /// </summary>
            public WindowPositionSettings windowPositionSettings = new WindowPositionSettings(1200, 800, FormWindowState.Normal);
        }

        /// <summary>
        /// Named sets of chart settings shared through the profile list; the form registers itself
        /// as both listener (profileChange) and provider (getCurrentProfileSettings).
        /// </summary>
        public class ReceiptCountStatisticsWindowProfiles : ConfigurationProfileListType<ReceiptCountStatisticsWindowProfiles.Profile>
        {
            /// <summary>
            /// Registers the form as profile listener and provider and applies the current profile.
            /// </summary>
            public void restore(ReceiptCountStatisticsForm form)
            {
                // Registers the same delegate pair that removeAssociatedForm later removes, so
                // both sides must keep passing form.profileChange and
                // form.getCurrentProfileSettings.
                form.profiles.addProfileListenerAndProvider(form.profileChange, form.getCurrentProfileSettings);
                // Applies the current profile right away with a null argument, so the form's
                // fields and controls are set before the first update starts.
                form.profiles.changeOrUpdateProfile(null);
            }

            /// <summary>
            /// Must be called before the form goes away so the profile list stops calling into a
            /// closed form.
            /// </summary>
            public void removeAssociatedForm(ReceiptCountStatisticsForm form)
            {
                // Unregisters the delegate pair added in restore.
                form.profiles.removeProfileListenerAndProvider(form.profileChange, form.getCurrentProfileSettings);
            }

            /// <summary>
            /// Supplies a profile with all settings at the form's default constants.
            /// </summary>
            protected override Profile getNewProfile()
            {
                return new Profile();
            }

            /// <summary>
            /// Returns an empty name instead of throwing when index is at or past the end of the
            /// list, for example index 3 on a list of 3 profiles.
            /// </summary>
            protected override string getProfileName(int index)
            {
                // A valid index yields that profile's stored name.
                if (profiles.Count > index)
                    return profiles[index].profileName;
                else
                    return String.Empty;
            }
            /// <summary>
            /// Reads the name straight from the given profile.
            /// </summary>
            protected override string getProfileName(ref Profile profile)
            {
                return profile.profileName;
            }

            /// <summary>
            /// Stores the key as the profile's name.
            /// </summary>
            protected override void setProfileName(ref Profile profile, string key)
            {
                profile.profileName = key;
            }

            /// <summary>
            /// One saved set of the form's chart settings, filled by getCurrentProfileSettings and
            /// applied by profileChange.
            /// </summary>
            public class Profile
            {
                /// <summary>
                /// getCurrentProfileSettings does not set this, so a freshly captured profile
                /// carries an empty name until setProfileName assigns one.
                /// </summary>
                public string profileName = String.Empty;
                /// <summary>
                /// Field defaults come from the form's constants, so a new profile matches a form
                /// that has never been changed.
                /// </summary>
                public TimeIndex timeIndex = DEFAULT_TIME_INDEX;
                public BarOrLine absValuesDiagramType = DEFAULT_ABS_VALUES_DIAGRAM_TYPE;
                public BarOrLine relValuesDiagramType = DEFAULT_REL_VALUES_DIAGRAM_TYPE;
                public bool showAverageQuantityPerReceipt = SHOW_AVERAGE_QUANTITY_PER_RECEIPT;
                public bool showAverageAmountPerReceipt = SHOW_AVERAGE_AMOUNT_PER_RECEIPT;
                public bool showReceiptCount = SHOW_RECEIPT_COUNT;
                public bool showQuantityCount = SHOW_QUANTITY_COUNT;
                public bool showAmountCount = SHOW_AMOUNT_COUNT;
            }
        }

        /// <summary>
        /// Loaded in the constructor and saved in FormClosing; holds only window position settings.
        /// </summary>
        ReceiptCountStatisticsWindowLocaleStartupSettings windowStartupSettings;

        #region Const Strings

        /// <summary>
        /// File name appended to AppInfo.ConfigPath when loading the window settings.
        /// </summary>
        private const string WINDOW_SETTINGS_FILE_NAME = "receiptCountStatisticsWindowSettings.xml";

        #endregion Const Strings

        #region Logger

        /// <summary>
        /// Shared by all instances of the form.
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(ReceiptCountStatisticsForm));

        #endregion Logger

        #region Constructor

        /// <summary>
        /// Creates a new instance of the receipt count statistics form.
        /// </summary>
        /// <param name="connection">Database connection.</param>
        /// <param name="whereExpression">WHERE expression for SQL database queries.</param>
        public ReceiptCountStatisticsForm(SQLiteConnection connection, string whereExpression, bool invoicesOnly, ReceiptCountStatisticsWindowProfiles profiles)
        {
            // Controls must exist before anything below touches them, so the designer setup comes
            // first.
            InitializeComponent();

            // Kept for the Shown and FormClosing handlers, which register and unregister this form
            // with the profile list.
            this.profiles = profiles;

            // Drives the status strip's label and marquee bar between loading and ready while the
            // worker runs.
            statusToolbarHandler = new StatusToolbarHandler(toolStripProgressBar, toolStripStatusLabel);

            // Reads the stored window position, or gets defaults when there is none, and applies
            // it to this form.
            windowStartupSettings = Configuration.loadConfiguration<ReceiptCountStatisticsWindowLocaleStartupSettings>(AppInfo.ConfigPath + WINDOW_SETTINGS_FILE_NAME);
            windowStartupSettings.restore(this);
            // Removes all panes from the chart and repaints, so nothing is drawn until the first
            // update finishes.
            zedGraphControl.MasterPane.PaneList.Clear(); // update display
            zedGraphControl.Refresh();

            // The connection is not queried here; the first database access happens in
            // startFormUpdate from the Shown handler.
            this.connection = connection;
            this.whereExpression = whereExpression;

            // When false, startFormUpdate skips the database and shows the empty-chart panel.
            suitableFilterSetting = invoicesOnly;

            // Hover tooltips on the chart get their text from onPointValueRequested.
            zedGraphControl.PointValueEvent += onPointValueRequested;
            zedGraphControl.IsShowPointValues = true;

            // language specific initializations
            initStaticLanguageSpecificTextElements();
        }

        /// <summary>
        /// Initializes all the static language specific text elements, that can
        /// not set be the resource file. If the translations are changed all
        /// this must be reinitialized.
        /// Here also all language specific drop down menu tags are set.
        /// </summary>
        private void initStaticLanguageSpecificTextElements()
        {
            // title and labels
            Text = Trans.get(Trans.TX.receiptCountStatistics);
            // Sets every translated caption and refills the three combo boxes; called from the
            // constructor and again on each language change.
            timeIndexLabel.Text = Trans.get(Trans.TX.timeIndex) + ":";

            showAverageQuantityPerReceiptCheckBox.Text = Trans.get(Trans.TX.showAverageQuantityPerReceipt);
            showAverageAmountPerReceiptCheckBox.Text = Trans.get(Trans.TX.showAverageAmountPerReceipt);
            showReceiptCountCheckBox.Text = Trans.get(Trans.TX.showReceiptCount);
            showQuantityCountCheckBox.Text = Trans.get(Trans.TX.showQuantityCount);
            showAmountCountCheckBox.Text = Trans.get(Trans.TX.showAmountCount);

            // Filling the combo box raises SelectedIndexChanged; with the Tag disabled the handler
            // ignores it, which matters because the mapper field below is assigned only after the
            // fill returns.
            timeIndexComboBox.Tag = ActionOnContentChange.disabled;
            // fill combo box
            timeIndexComboBoxMapper = StatisticsHelper.initTimeIndexComboBox(timeIndexComboBox, timeIndex);
            // Re-enabled only after the mapper is stored, so later user selections can be looked
            // up.
            timeIndexComboBox.Tag = ActionOnContentChange.enabled;

            // Same guard as for the time index combo box, for the absolute values diagram type.
            absValuesBarOrLinesComboBox.Tag = ActionOnContentChange.disabled;
            // fill combo box
            absDiagramTypeComboBoxMapper = StatisticsHelper.initDiagramTypeComboBox(absValuesBarOrLinesComboBox, absValuesDiagramType);
            absValuesBarOrLinesComboBox.Tag = ActionOnContentChange.enabled;

            // Same guard again, for the relative values diagram type.
            relValuesBarOrLinesComboBox.Tag = ActionOnContentChange.disabled;
            // fill combo box
            relDiagramTypeComboBoxMapper = StatisticsHelper.initDiagramTypeComboBox(relValuesBarOrLinesComboBox, relValuesDiagramType);
            relValuesBarOrLinesComboBox.Tag = ActionOnContentChange.enabled;

            absoluteValuesGroupBox.Text = Trans.get(Trans.TX.absoluteValues);
            relativeValuesGroupBox.Text = Trans.get(Trans.TX.relativeValues);

            // The "..." suffix marks that the buttons open a dialog.
            printImageButton.Text = Trans.get(Trans.TX.printImage)+"...";
            saveImageButton.Text = Trans.get(Trans.TX.saveImage)+"...";

            // Header and body text of the panel shown when no chart can be drawn.
            noGraphicsHeaderLabel.Text = Trans.get(Trans.TX.noGraphicsAvailable);
            noGraphicsTextLabel.Text = Trans.get(Trans.MSG.noGraphicsAvailableMsg);
        }

        #endregion Constructor

        #region Constants used in this window only

        /// <summary>
        /// Time index used at the program start.
        /// </summary>
        private const TimeIndex DEFAULT_TIME_INDEX = TimeIndex.NO_INDEX;

        /// <summary>
        /// Absolute series start as bars and relative series as lines; this pairing also decides
        /// the default colors in updateGraphics.
        /// </summary>
        private const BarOrLine DEFAULT_ABS_VALUES_DIAGRAM_TYPE = BarOrLine.BAR;
        private const BarOrLine DEFAULT_REL_VALUES_DIAGRAM_TYPE = BarOrLine.LINE;

        /// <summary>
        /// DEfines what diagrams to show from the beginning.
        /// </summary>
        private const bool SHOW_AVERAGE_QUANTITY_PER_RECEIPT = true;
        /// <summary>
        /// All five series are shown by default, and profiles start from the same values.
        /// </summary>
        private const bool SHOW_AVERAGE_AMOUNT_PER_RECEIPT = true;
        private const bool SHOW_RECEIPT_COUNT = true;
        private const bool SHOW_QUANTITY_COUNT = true;
        private const bool SHOW_AMOUNT_COUNT = true;

        /// <summary>
        /// Number of maximum data samples
        /// </summary>
        private const int MAX_DATA_SAMPLES = 100;

        #endregion Constants used in this window only

        #region Instance objects

        /// <summary>
        /// Starts as NO_INDEX, which makes the first checkForSuitableTimeIndex call always pick a
        /// time index from the data's timestamp range.
        /// </summary>
        private TimeIndex timeIndex = DEFAULT_TIME_INDEX;

        /// <summary>
        /// Defines which objects to display.
        /// </summary>
        private bool showAverageQuantityPerReceipt = SHOW_AVERAGE_QUANTITY_PER_RECEIPT;
        /// <summary>
        /// These flags only filter what updateGraphics draws; changing them never requires a
        /// database reload.
        /// </summary>
        private bool showAverageAmountPerReceipt = SHOW_AVERAGE_AMOUNT_PER_RECEIPT;
        private bool showReceiptCount = SHOW_RECEIPT_COUNT;
        private bool showQuantityCount = SHOW_QUANTITY_COUNT;
        private bool showAmountCount = SHOW_AMOUNT_COUNT;

        /// <summary>
        /// Diagram types for the left-axis series and the right-axis series, each either bar or
        /// line.
        /// </summary>
        private BarOrLine absValuesDiagramType = DEFAULT_ABS_VALUES_DIAGRAM_TYPE;
        private BarOrLine relValuesDiagramType = DEFAULT_REL_VALUES_DIAGRAM_TYPE;

        /// <summary>
        /// True if the form update loop should start again immediately after the last one finished.
        /// </summary>
        bool immediatelyReloadFromDb = false;

        /// <summary>
        /// Created in the constructor; set to loading before the worker starts and back to ready
        /// when it completes.
        /// </summary>
        private StatusToolbarHandler statusToolbarHandler = null;

        /// <summary>
        /// Current database connection.
        /// </summary>
        SQLiteConnection connection;

        /// <summary>
        /// Current SQLite select where expression.
        /// </summary>
        string whereExpression;

        /// <summary>
        /// Mirrors the main window's invoices-only setting; when false, no database query is run
        /// and the chart stays empty.
        /// </summary>
        bool suitableFilterSetting;

        /// <summary>
        /// HashMap that maps the combo box string- to an enumeration value.
        /// </summary>
        Dictionary<string, TimeIndex> timeIndexComboBoxMapper;
        /// <summary>
        /// Map the combo boxes' displayed strings back to diagram type values; filled when the
        /// combo boxes are initialized and replaced on each language change.
        /// </summary>
        Dictionary<string, BarOrLine> absDiagramTypeComboBoxMapper;
        Dictionary<string, BarOrLine> relDiagramTypeComboBoxMapper;

        /// <summary>
        /// Kept in fields so FormClosing can remove exactly the delegate instances that Shown added
        /// to MainWindow's static events.
        /// </summary>
        MainWindow.DataUpdate dataUpdate;
        MainWindow.LanguageUpdate languageUpdate;

        /// <summary>
        /// The list from the last completed load, reused by check box and language changes to
        /// redraw without a query; null until the first load completes, which updateWindow treats
        /// as empty.
        /// </summary>
        List<DateTimeObjectPair<ReceiptCountObject>> receiptCountList;

        /// <summary>
        /// The profile list this form registers with in Shown and leaves in FormClosing.
        /// </summary>
        ReceiptCountStatisticsWindowProfiles profiles;

        #endregion Instance objects

        #region Functions

        /// <summary>
        /// Replaces the time index with one StatisticsHelper derives from the timestamp range and
        /// shows it in the combo box without triggering the change handler.
        /// </summary>
        public void reinitTheTimeIndex(DateTime minimumTimestamp, DateTime maximumTimestamp)
        {
            // Only the field and combo box change here; the caller's ongoing update uses the new
            // value.
            timeIndex = StatisticsHelper.makeAGoodGuessToInitTheTimeIndex(minimumTimestamp, maximumTimestamp);

            // default time index is NO_INDEX, so check a help index instead
            timeIndexComboBox.Tag = ActionOnContentChange.disabled;
            // The disabled Tag keeps this programmatic selection from calling
            // updateFormIfFormSettingsChanged, which would start a second update.
            StatisticsHelper.updateTimeIndexComboBoxWithTimeIndex(timeIndexComboBox, timeIndex, timeIndexComboBoxMapper);
            timeIndexComboBox.Tag = ActionOnContentChange.enabled;
        }

        /// <summary>
        /// Copies the form's setting fields into all eight controls; every control's Tag is
        /// disabled first so none of the change handlers redraw or reload while the controls are
        /// being set.
        /// </summary>
        private void updateGuiControls()
        {
            // These Tags start out null from the designer, so the check box handlers ignore
            // changes until this method has run once.
            timeIndexComboBox.Tag = ActionOnContentChange.disabled;
            showAverageQuantityPerReceiptCheckBox.Tag = ActionOnContentChange.disabled;
            showAverageAmountPerReceiptCheckBox.Tag = ActionOnContentChange.disabled;
            showReceiptCountCheckBox.Tag = ActionOnContentChange.disabled;
            showQuantityCountCheckBox.Tag = ActionOnContentChange.disabled;
            showAmountCountCheckBox.Tag = ActionOnContentChange.disabled;
            absValuesBarOrLinesComboBox.Tag = ActionOnContentChange.disabled;
            relValuesBarOrLinesComboBox.Tag = ActionOnContentChange.disabled;

            // Selects the combo box entry matching the timeIndex field through the string-to-value
            // mapper.
            StatisticsHelper.updateTimeIndexComboBoxWithTimeIndex(timeIndexComboBox, timeIndex, timeIndexComboBoxMapper);

            // Setting Checked raises CheckedChanged, which the disabled Tags turn into a no-op.
            showAverageQuantityPerReceiptCheckBox.Checked = showAverageQuantityPerReceipt;
            showAverageAmountPerReceiptCheckBox.Checked = showAverageAmountPerReceipt;
            showReceiptCountCheckBox.Checked = showReceiptCount;
            showQuantityCountCheckBox.Checked = showQuantityCount;
            showAmountCountCheckBox.Checked = showAmountCount;

            StatisticsHelper.updateDiagramTypeComboBoxWithDiagramType(absValuesBarOrLinesComboBox, absValuesDiagramType, absDiagramTypeComboBoxMapper);
            StatisticsHelper.updateDiagramTypeComboBoxWithDiagramType(relValuesBarOrLinesComboBox, relValuesDiagramType, relDiagramTypeComboBoxMapper);

            // All Tags are switched back only after every control holds its new value, so user
            // edits are handled again from here on.
            timeIndexComboBox.Tag = ActionOnContentChange.enabled;
            showAverageQuantityPerReceiptCheckBox.Tag = ActionOnContentChange.enabled;
            showAverageAmountPerReceiptCheckBox.Tag = ActionOnContentChange.enabled;
            showReceiptCountCheckBox.Tag = ActionOnContentChange.enabled;
            showQuantityCountCheckBox.Tag = ActionOnContentChange.enabled;
            showAmountCountCheckBox.Tag = ActionOnContentChange.enabled;
            absValuesBarOrLinesComboBox.Tag = ActionOnContentChange.enabled;
            relValuesBarOrLinesComboBox.Tag = ActionOnContentChange.enabled;
        }

        /// <summary>
        /// Updates the Diagram.
        /// </summary>
        private void updateWindow(List<DateTimeObjectPair<ReceiptCountObject>> receiptCountList, TimeIndex timeIndex)
        {
            // Estimates memory for drawing at 2000 bytes per entry, rounded down to whole MB plus
            // one; for example 1000 entries give 2,000,000 / 1,048,576 = 1, plus 1 = 2 MB, and a
            // null or empty list gives 1 MB.
            int itemCount = (receiptCountList != null) ? receiptCountList.Count : 0;
            long memoryPerEntry = 2000;
            int estimatedMemoryInMb = (int)(memoryPerEntry * itemCount / (1024 * 1024) + 1);

            // If the reservation fails, the chart is left as it was and the user gets the
            // out-of-memory message.
            try
            {
                // reserve memory required for graph painting
                MemoryFailPoint memFailPoint = new MemoryFailPoint(estimatedMemoryInMb);

                // update graphics
                updateGraphics(receiptCountList, timeIndex);

                // Releases the reservation once drawing is done.
                memFailPoint.Dispose();
            }
            catch (InsufficientMemoryException e)
            {
                // Logged as a warning together with the estimate that could not be reserved.
                logger.Warn("Insufficient memory when loading tops flops window; estimated memory: " + estimatedMemoryInMb + " MB; exception: " + e.ToString());
                MessageBox.Show(Trans.get(Trans.MSG.insufficientMemoryErrorMsg),
                                Trans.get(Trans.MSG.insufficientMemoryErrorTitle),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds a new GraphPane from the list and replaces the chart's contents; for a null or
        /// empty list no pane is built and the empty-chart panel is shown instead.
        /// </summary>
        private void updateGraphics(List<DateTimeObjectPair<ReceiptCountObject>> receiptCountList, TimeIndex timeIndex)
        {
            // graphics
            GraphPane statisticGraph = null;

            // The time axis below reads the first and last entries, so the list must not be empty
            // and is expected in ascending time order.
            if ((receiptCountList != null) && (receiptCountList.Count > 0))
            {
                // A new pane each time, so axes and curves from a previous draw never carry over.
                statisticGraph = new GraphPane();
                // Builds the time axis from the earliest to the latest entry at the given index;
                // its labels and elements drive the fill loop below.
                StatisticsHelper.TimeAxis timeAxisAssembler = new StatisticsHelper.TimeAxis(receiptCountList[0].DateTimeObjectValue, receiptCountList[receiptCountList.Count - 1].DateTimeObjectValue, timeIndex);

                // prepare x axis for time display
                statisticGraph.XAxis.MajorGrid.IsVisible = true;
                // Both grids on the time axis help line up bars and points with the text labels.
                statisticGraph.XAxis.MinorGrid.IsVisible = true;
                // A text axis places each point by its position in the list and shows the matching
                // label, so the points' X values of 0 below are not used for placement.
                statisticGraph.XAxis.Type = AxisType.Text;
                // One label per time axis element; the fill loop adds at most one point per
                // element so points and labels stay aligned.
                statisticGraph.XAxis.Scale.TextLabels = timeAxisAssembler.TimeAxisString.ToArray();
                statisticGraph.XAxis.Title.Text = Trans.get(Trans.TX.timeframe);

                // settings for first pane
                statisticGraph.YAxis.MajorGrid.IsVisible = true;

                // yaxis locations starting from the left
                int yaxisReceiptCountLocation = 0;
                // Index of each series' axis within YAxisList or Y2AxisList; the curves are tied
                // to their axes through these indexes further down.
                int yaxisAverageQuantityPerReceiptLocation = 0;
                int yaxisAverageAmountPerReceiptLocation = 0;
                int yaxisQuantityCountLocation = 0;
                int yaxisAmountCountLocation = 0;

                // Next free slot on the left and right axis lists.
                int yaxisLocation = 0;
                int y2axisLocation = 0;

                // display absolute values
                if (!showReceiptCount && !showQuantityCount && !showAmountCount)
                    statisticGraph.YAxis.IsVisible = false;

                // captions with units
                Color receiptCountColor = Color.Black;
                // Colors start black and are replaced below according to the diagram types.
                Color quantityCountColor = Color.Black;
                Color amountCountColor = Color.Black;

                // captions with units
                Color averageQuantityPerReceiptColor = Color.Black;
                Color averageAmountPerReceiptColor = Color.Black;

                // For absolute bars receipt, quantity and amount get red, green and blue; for
                // lines they get red, saddle brown and dark goldenrod.
                if (absValuesDiagramType == BarOrLine.BAR)
                {
                    receiptCountColor = Color.Red;
                    quantityCountColor = Color.Green;
                    amountCountColor = Color.Blue;
                }
                else if (absValuesDiagramType == BarOrLine.LINE)
                {
                    receiptCountColor = Color.Red;
                    quantityCountColor = Color.SaddleBrown;
                    amountCountColor = Color.DarkGoldenrod;
                }

                // Relative lines use green and blue, relative bars saddle brown and dark
                // goldenrod. With the defaults (absolute bars, relative lines) quantity count and
                // its average share green and amount count and its average share blue; when both
                // groups have the same type the hues differ.
                if (relValuesDiagramType == BarOrLine.LINE)
                {
                    averageQuantityPerReceiptColor = Color.Green;
                    averageAmountPerReceiptColor = Color.Blue;
                }
                else if (relValuesDiagramType == BarOrLine.BAR)
                {
                    averageQuantityPerReceiptColor = Color.SaddleBrown;
                    averageAmountPerReceiptColor = Color.DarkGoldenrod;
                }

                // Inital receipt count y axis.
                if (showReceiptCount)
                {
                    // The receipt count, when shown, always takes the pane's built-in Y axis at
                    // index 0.
                    statisticGraph.YAxis.Title.Text = Trans.get(Trans.TX.receiptCount);
                    // Magnitude scaling is turned off so the axis labels show full values.
                    statisticGraph.YAxisList[yaxisLocation].Scale.MagAuto = false;
                    statisticGraph.YAxisList[yaxisLocation].Scale.FontSpec.FontColor = receiptCountColor;
                    statisticGraph.YAxisList[yaxisLocation].Title.FontSpec.FontColor = receiptCountColor;

                    yaxisReceiptCountLocation = yaxisLocation;
                    yaxisLocation++;
                }

                // Extra quantity count y axis.
                if (showQuantityCount)
                {
                    // The first shown absolute series reuses the built-in Y axis and later ones
                    // get added axes; for example with receipt count hidden, the quantity count
                    // sits at index 0 and the amount count at index 1.
                    if (yaxisLocation > 0)
                        statisticGraph.AddYAxis(Trans.get(Trans.TX.quantityCount));
                    else
                        statisticGraph.YAxis.Title.Text = Trans.get(Trans.TX.quantityCount);

                    statisticGraph.YAxisList[yaxisLocation].Scale.MagAuto = false;
                    statisticGraph.YAxisList[yaxisLocation].Scale.FontSpec.FontColor = quantityCountColor;
                    statisticGraph.YAxisList[yaxisLocation].Title.FontSpec.FontColor = quantityCountColor;

                    yaxisQuantityCountLocation = yaxisLocation;
                    yaxisLocation++;
                }

                // Extra amount count y axis.
                if (showAmountCount)
                {
                    // Same placement rule for the amount count: it gets a new axis only when an
                    // earlier absolute series already took one.
                    if (yaxisLocation > 0)
                        statisticGraph.AddYAxis(Trans.get(Trans.TX.amountCount));
                    else
                        statisticGraph.YAxis.Title.Text = Trans.get(Trans.TX.amountCount);

                    // Amounts are labelled in currency format; onPointValueRequested uses this
                    // same format for the tooltip values.
                    statisticGraph.YAxisList[yaxisLocation].Scale.MagAuto = false;
                    // "C" formats the scale labels as currency in the current culture.
                    statisticGraph.YAxisList[yaxisLocation].Scale.Format = "C";
                    statisticGraph.YAxisList[yaxisLocation].Scale.FontSpec.FontColor = amountCountColor;
                    statisticGraph.YAxisList[yaxisLocation].Title.FontSpec.FontColor = amountCountColor;

                    // The location counter is not advanced after this, since no further left axis
                    // is added.
                    yaxisAmountCountLocation = yaxisLocation;
                }

                // display relative values
                // Average quantity per receipt Y2-Axix entry
                if (showAverageQuantityPerReceipt)
                {
                    // The average quantity, when shown, uses the built-in Y2 axis at index 0 and
                    // makes it visible.
                    statisticGraph.Y2Axis.Title.Text = Trans.get(Trans.TX.averageQuantityPerReceipt);
                    // The right axis is only shown when at least one relative series is drawn.
                    statisticGraph.Y2Axis.IsVisible = true;
                    statisticGraph.Y2AxisList[y2axisLocation].Scale.MagAuto = false;
                    statisticGraph.Y2AxisList[y2axisLocation].Scale.FontSpec.FontColor = averageQuantityPerReceiptColor;
                    statisticGraph.Y2AxisList[y2axisLocation].Title.FontSpec.FontColor = averageQuantityPerReceiptColor;

                    yaxisAverageQuantityPerReceiptLocation = y2axisLocation;
                    y2axisLocation++;
                }

                // Average amount per receipt 2nd Y-Axis entry
                if (showAverageAmountPerReceipt)
                {
                    // With the average quantity present the average amount gets its own added Y2
                    // axis at index 1; otherwise it takes over the built-in Y2 axis at index 0.
                    if (y2axisLocation > 0)
                    {
                        // A new right axis carrying the average amount title, visible from the
                        // start.
                        Y2Axis averageAmountPerReceiptAxis = new Y2Axis(Trans.get(Trans.TX.averageAmountPerReceipt));
                        averageAmountPerReceiptAxis.IsVisible = true;
                        statisticGraph.Y2AxisList.Add(averageAmountPerReceiptAxis);
                    }
                    else
                    {
                        statisticGraph.Y2Axis.Title.Text = Trans.get(Trans.TX.averageAmountPerReceipt);
                        statisticGraph.Y2Axis.IsVisible = true;
                    }

                    // Styled through the list index so the same code works for the built-in and
                    // the added axis.
                    statisticGraph.Y2AxisList[y2axisLocation].Scale.MagAuto = false;
                    // Average amount per receipt is a money value, so it is labelled as currency
                    // like the amount count.
                    statisticGraph.Y2AxisList[y2axisLocation].Scale.Format = "C";
                    statisticGraph.Y2AxisList[y2axisLocation].Scale.FontSpec.FontColor = averageAmountPerReceiptColor;
                    statisticGraph.Y2AxisList[y2axisLocation].Title.FontSpec.FontColor = averageAmountPerReceiptColor;

                    yaxisAverageAmountPerReceiptLocation = y2axisLocation;
                }

                // Fixed font sizes keep text from shrinking or growing when the window is resized.
                statisticGraph.IsFontsScaled = false;
                statisticGraph.Legend.IsVisible = false;
                // Aligns the grid ticks of the several Y axes so the lines match across scales.
                statisticGraph.IsAlignGrids = true;

                // Create PointPairLists with as much elements as time axis elements are present.
                PointPairList amountPointPairList = new PointPairList();
                // One list per series, filled only when its series is shown; each visible list
                // ends up with one point per processed time axis element.
                PointPairList quantityPointPairList = new PointPairList();
                PointPairList receiptCountPointPairList = new PointPairList();
                PointPairList averageQuantityPerReceiptPointPairList = new PointPairList();
                PointPairList averageAmountPerReceiptPointPairList = new PointPairList();

                // Use the time axis buildup as base for filling the PointPairLists, in order to have
                // values for all time axis elements.
                int currentIndex = 0;
                // Walks the time axis and the sorted data list together, with currentIndex
                // pointing at the next data entry to place.
                foreach (DateTimeObject currentTimeAxisElement in timeAxisAssembler.TimeAxisDateTime)
                {
                    // A data entry whose bucket matches the current axis element supplies the
                    // values and advances the index; for example data in buckets 1 and 3 on a
                    // 3-element axis give value, zero, value.
                    if (StatisticsHelper.mapDateTimeToCustomTimeAxis(receiptCountList[currentIndex].DateTimeObjectValue, timeAxisAssembler).Equals(currentTimeAxisElement))
                    {
                        // Fill value, because actual element found.
                        if (showReceiptCount)
                            receiptCountPointPairList.Add(new PointPair(0, receiptCountList[currentIndex].ObjValue.ReceiptCount));
                        // Each shown series takes its value from the same entry, so all visible
                        // lists grow together.
                        if (showQuantityCount)
                            quantityPointPairList.Add(new PointPair(0, receiptCountList[currentIndex].ObjValue.QuantityCount));
                        if (showAmountCount)
                            amountPointPairList.Add(new PointPair(0, receiptCountList[currentIndex].ObjValue.AmountCount));

                        // The averages divide by the entry's receipt count; for example a quantity
                        // count of 30 over 10 receipts gives 3.
                        if (showAverageQuantityPerReceipt)
                            averageQuantityPerReceiptPointPairList.Add(new PointPair(0, receiptCountList[currentIndex].ObjValue.QuantityCount / receiptCountList[currentIndex].ObjValue.ReceiptCount));
                        if (showAverageAmountPerReceipt)
                            averageAmountPerReceiptPointPairList.Add(new PointPair(0, receiptCountList[currentIndex].ObjValue.AmountCount / receiptCountList[currentIndex].ObjValue.ReceiptCount));

                        // Moves to the next data entry only after a match, so gaps on the axis do
                        // not consume data.
                        ++currentIndex;
                    }
                    else if (StatisticsHelper.mapDateTimeToCustomTimeAxis(receiptCountList[currentIndex].DateTimeObjectValue, timeAxisAssembler).isAfter(currentTimeAxisElement))
                    {
                        // Fill empty elements with 0 values and increment current time axis elements.
                        if (showReceiptCount)
                            receiptCountPointPairList.Add(new PointPair(0, 0));
                        // When the entry's bucket lies after the current axis element there is no
                        // data for that element, so every shown series gets a zero there and the
                        // index stays put.
                        if (showQuantityCount)
                            quantityPointPairList.Add(new PointPair(0, 0));
                        if (showAmountCount)
                            amountPointPairList.Add(new PointPair(0, 0));
                        if (showAverageQuantityPerReceipt)
                            averageQuantityPerReceiptPointPairList.Add(new PointPair(0, 0));
                        if (showAverageAmountPerReceipt)
                            averageAmountPerReceiptPointPairList.Add(new PointPair(0, 0));
                    }
                    else
                        // The time axis buildup should guarantee, that for all time stamps in the statistic list,
                        // there is an index in the time axis buildup.
                        // This means, that the first if() statement should be true at some point for each time stamp
                        // in the statistic list.
                        // If this else code block is entered, this is not the case, the graphic shows wrong data.
                        logger.Error("Loosing top flop values in the TopFlop graphics view! TopFlop time value (" + receiptCountList[currentIndex].DateTimeObjectValue.ToString() + ") maps to (" + StatisticsHelper.mapDateTimeToCustomTimeAxis(receiptCountList[currentIndex].DateTimeObjectValue, timeAxisAssembler) + "), which is BEFORE current time axis value (" + currentTimeAxisElement.ToString() + "). This should never happen!");

                    // End of statistics list reached.
                    if (currentIndex > receiptCountList.Count - 1)
                    {
                        // Stops once all entries are placed; the time axis ends at the last
                        // entry's timestamp, so no labels should be left without points.
                        break;
                    }
                }

                // Relative series are added to the pane before the absolute ones and are bound to
                // their Y2 axes.
                if (showAverageQuantityPerReceipt)
                {
                    // The bar is created with black and then gets a gradient fill from the series
                    // color through white.
                    if (relValuesDiagramType == BarOrLine.BAR)
                    {
                        // The returned item is kept to set its fill and its axis binding.
                        BarItem averageQuantityPerReceiptBar = statisticGraph.AddBar(Trans.get(Trans.TX.averageQuantityPerReceipt), averageQuantityPerReceiptPointPairList, Color.Black);
                        // The fill replaces the plain black the bar was created with.
                        averageQuantityPerReceiptBar.Bar.Fill = new Fill(averageQuantityPerReceiptColor, Color.White, averageQuantityPerReceiptColor);
                        averageQuantityPerReceiptBar.IsY2Axis = true;
                        averageQuantityPerReceiptBar.YAxisIndex = yaxisAverageQuantityPerReceiptLocation;

                    }
                    else if (relValuesDiagramType == BarOrLine.LINE)
                    {
                        // Line variant: a triangle-marked curve in the series color.
                        LineItem averageQuantityPerReceiptCurve = statisticGraph.AddCurve(Trans.get(Trans.TX.averageQuantityPerReceipt), averageQuantityPerReceiptPointPairList, averageQuantityPerReceiptColor, SymbolType.Triangle);
                        // An alpha of 50 tints the area under the line lightly in the series
                        // color.
                        averageQuantityPerReceiptCurve.Line.Fill = new Fill(System.Drawing.Color.FromArgb(50, averageQuantityPerReceiptColor));
                        // Large white-filled markers keep single points visible on short ranges.
                        averageQuantityPerReceiptCurve.Symbol.Size = 15;
                        averageQuantityPerReceiptCurve.Symbol.Fill = new Fill(System.Drawing.Color.White);
                        averageQuantityPerReceiptCurve.IsY2Axis = true;
                        averageQuantityPerReceiptCurve.YAxisIndex = yaxisAverageQuantityPerReceiptLocation;
                    }
                }

                if (showAverageAmountPerReceipt)
                {
                    if (relValuesDiagramType == BarOrLine.BAR)
                    {
                        BarItem averageAmountPerReceiptBar = statisticGraph.AddBar(Trans.get(Trans.TX.averageAmountPerReceipt), averageAmountPerReceiptPointPairList, Color.Black);
                        averageAmountPerReceiptBar.Bar.Fill = new Fill(averageAmountPerReceiptColor, Color.White, averageAmountPerReceiptColor);
                        averageAmountPerReceiptBar.IsY2Axis = true;
                        averageAmountPerReceiptBar.YAxisIndex = yaxisAverageAmountPerReceiptLocation;

                    }
                    else if (relValuesDiagramType == BarOrLine.LINE)
                    {
                        LineItem averageAmountPerReceiptCurve = statisticGraph.AddCurve(Trans.get(Trans.TX.averageAmountPerReceipt), averageAmountPerReceiptPointPairList, averageAmountPerReceiptColor, SymbolType.Circle);
                        averageAmountPerReceiptCurve.Line.Fill = new Fill(System.Drawing.Color.FromArgb(50, averageAmountPerReceiptColor));
                        averageAmountPerReceiptCurve.Symbol.Size = 15;
                        averageAmountPerReceiptCurve.Symbol.Fill = new Fill(System.Drawing.Color.White);
                        averageAmountPerReceiptCurve.IsY2Axis = true;
                        averageAmountPerReceiptCurve.YAxisIndex = yaxisAverageAmountPerReceiptLocation;
                    }
                }

                // Absolute series follow the same bar and line styling and sit on the left axes
                // through the locations found above; they keep the default left-axis binding.
                if (showReceiptCount)
                {
                    if (absValuesDiagramType == BarOrLine.BAR)
                    {
                        // Each absolute series has its own marker shape in line mode: cross for
                        // receipts, plus for quantity, star for amount.
                        BarItem receiptCountBar = statisticGraph.AddBar(Trans.get(Trans.TX.receiptCount), receiptCountPointPairList, Color.Black);
                        receiptCountBar.Bar.Fill = new Fill(receiptCountColor, Color.White, receiptCountColor);
                        receiptCountBar.YAxisIndex = yaxisReceiptCountLocation;
                    }
                    else if (absValuesDiagramType == BarOrLine.LINE)
                    {
                        LineItem receiptCountCurve = statisticGraph.AddCurve(Trans.get(Trans.TX.receiptCount), receiptCountPointPairList, receiptCountColor, SymbolType.XCross);
                        receiptCountCurve.Line.Fill = new Fill(System.Drawing.Color.FromArgb(50, receiptCountColor));
                        receiptCountCurve.Symbol.Size = 15;
                        receiptCountCurve.Symbol.Fill = new Fill(System.Drawing.Color.White);
                        receiptCountCurve.YAxisIndex = yaxisReceiptCountLocation;
                    }
                }

                if (showQuantityCount)
                {
                    if (absValuesDiagramType == BarOrLine.BAR)
                    {
                        BarItem quantityCountBar = statisticGraph.AddBar(Trans.get(Trans.TX.quantityCount), quantityPointPairList, Color.Black);
                        quantityCountBar.Bar.Fill = new Fill(quantityCountColor, Color.White, quantityCountColor);
                        quantityCountBar.YAxisIndex = yaxisQuantityCountLocation;
                    }
                    else if (absValuesDiagramType == BarOrLine.LINE)
                    {
                        LineItem quantityCountCurve = statisticGraph.AddCurve(Trans.get(Trans.TX.quantityCount), quantityPointPairList, quantityCountColor, SymbolType.Plus);
                        quantityCountCurve.Line.Fill = new Fill(System.Drawing.Color.FromArgb(50, quantityCountColor));
                        quantityCountCurve.Symbol.Size = 15;
                        quantityCountCurve.Symbol.Fill = new Fill(System.Drawing.Color.White);
                        quantityCountCurve.YAxisIndex = yaxisQuantityCountLocation;
                    }
                }

                if (showAmountCount)
                {
                    if (absValuesDiagramType == BarOrLine.BAR)
                    {
                        BarItem amountCountBar = statisticGraph.AddBar(Trans.get(Trans.TX.amountCount), amountPointPairList, Color.Black);
                        amountCountBar.Bar.Fill = new Fill(amountCountColor, Color.White, amountCountColor);
                        amountCountBar.YAxisIndex = yaxisAmountCountLocation;
                    }
                    else if (absValuesDiagramType == BarOrLine.LINE)
                    {
                        LineItem amountCountCurve = statisticGraph.AddCurve(Trans.get(Trans.TX.amountCount), amountPointPairList, amountCountColor, SymbolType.Star);
                        amountCountCurve.Line.Fill = new Fill(System.Drawing.Color.FromArgb(50, amountCountColor));
                        amountCountCurve.Symbol.Size = 15;
                        amountCountCurve.Symbol.Fill = new Fill(System.Drawing.Color.White);
                        amountCountCurve.YAxisIndex = yaxisAmountCountLocation;
                    }
                }
            }

            // Clears the chart first so an empty list leaves no old pane on screen.
            zedGraphControl.MasterPane.PaneList.Clear();
            // Adds the pane only when one was built above.
            if (statisticGraph != null)
                zedGraphControl.MasterPane.Add(statisticGraph);
            // Master pane styling is applied on every update, whether or not a pane was added.
            zedGraphControl.MasterPane.IsUniformLegendEntries = true;
            zedGraphControl.MasterPane.Legend.IsVisible = true;
            zedGraphControl.MasterPane.Legend.Position = LegendPos.TopCenter;
            zedGraphControl.MasterPane.Margin.All = 10;
            zedGraphControl.MasterPane.Fill = new Fill(Color.LightGray);
            zedGraphControl.MasterPane.IsFontsScaled = false;

            // The layout step needs a Graphics object to measure with; the using block disposes it
            // right after.
            using (Graphics graphics = this.CreateGraphics())
                zedGraphControl.MasterPane.SetLayout(graphics, PaneLayout.ExplicitCol12);

            // Recomputes all axis ranges from the new data; without it the scales would still
            // reflect the previous draw.
            zedGraphControl.AxisChange(); // update axes
            zedGraphControl.Refresh();

            // Swaps the chart for the empty-chart panel when there is no data; both occupy the
            // same area.
            if ((receiptCountList != null) && (receiptCountList.Count > 0))
            {
                emptyGraphicsSplitContainer.Visible = false;
                zedGraphControl.Visible = true;
            }
            else
            {
                emptyGraphicsSplitContainer.Visible = true;
                zedGraphControl.Visible = false;
            }
        }

        /// <summary>
        /// Starts an update to the form information. If an update is currently in progress,
        /// another one is started after it finished.
        /// </summary>
        private void startFormUpdate()
        {
            // Without the invoices-only filter the query is skipped and an empty list is drawn.
            if (suitableFilterSetting)
            {
                // May show a dialog and may change the time index before the query arguments are
                // taken below.
                checkForSuitableTimeIndex();

                // Reselects the diagram type entries from the fields without triggering the combo
                // box handler.
                absValuesBarOrLinesComboBox.Tag = ActionOnContentChange.disabled;
                StatisticsHelper.updateDiagramTypeComboBoxWithDiagramType(absValuesBarOrLinesComboBox, absValuesDiagramType, absDiagramTypeComboBoxMapper);
                absValuesBarOrLinesComboBox.Tag = ActionOnContentChange.enabled;

                relValuesBarOrLinesComboBox.Tag = ActionOnContentChange.disabled;
                StatisticsHelper.updateDiagramTypeComboBoxWithDiagramType(relValuesBarOrLinesComboBox, relValuesDiagramType, relDiagramTypeComboBoxMapper);
                relValuesBarOrLinesComboBox.Tag = ActionOnContentChange.enabled;

                // With no connection nothing is loaded and the chart keeps its current content.
                if (connection != null)
                {
                    // Shows the loading state; the completion handler switches it back to ready.
                    statusToolbarHandler.setLoading();

                    // The worker gets its own copy of the query inputs, so changes made on the UI
                    // thread during the query do not affect it.
                    BackgroundWorker_readStatisticsFromDb_Input bw_inputArgument = new BackgroundWorker_readStatisticsFromDb_Input();
                    // A cloned connection for the worker thread; the worker closes it when done.
                    bw_inputArgument.connection = connection.Clone() as SQLiteConnection;
                    bw_inputArgument.whereExpression = whereExpression;
                    bw_inputArgument.timeIndex = timeIndex;

                    // RunWorkerAsync throws when the worker is still busy; this is caught below.
                    try
                    {
                        // Starts the query on a worker thread; completion returns to the UI thread
                        // through the completed handler.
                        backgroundWorker_readStatisticsFromDb.RunWorkerAsync(bw_inputArgument);
                    }
                    catch (Exception e)
                    {
                        // if worker is already busy an exception is raised, but this should not happen
                        logger.Debug("Could not start 'readStatisticsFromDb' worker (maybe it is still running, trying again later)!", e);
                        // Marks that a reload is needed; the completed handler then starts another
                        // update after the running one finishes, so repeated requests collapse
                        // into one.
                        immediatelyReloadFromDb = true;
                    }
                }
            }
            else
            {
                // Replaces the cached list with an empty one so later check box toggles also show
                // the empty panel.
                receiptCountList = new List<DateTimeObjectPair<ReceiptCountObject>>();
                updateWindow(receiptCountList, timeIndex);
            }
        }

        /// <summary>
        /// Checks if the current time index setting would result in an unacceptably high number
        /// of data samples.
        /// If this is true an option dialog will appear and ask to auto select another time index.
        /// </summary>
        private void checkForSuitableTimeIndex()
        {
            // Without a connection both timestamps stay at tick 0, giving a span of zero.
            DateTime minimumTimestamp = new DateTime(0);
            DateTime maximumTimestamp = new DateTime(0);
            // Reads the earliest and latest timestamps that match the current filter.
            if (connection != null)
            {
                DbHelper.getMinimumAndMaximumTimestamp(connection, whereExpression, out minimumTimestamp, out maximumTimestamp);
            }

            // NO_INDEX always gets a derived index without asking, which is what happens on the
            // first update.
            if (timeIndex != TimeIndex.NO_INDEX)
            {
                // Span between the first and last matching records; the checks below turn it into
                // a sample count per index.
                TimeSpan timeSpan = maximumTimestamp - minimumTimestamp;

                // Too many samples means more than 100 buckets: over 100 hours for HOUR, over 100
                // days for DAY, over 700 days for WEEK and over 3000 days for MONTH; for example 5
                // days at HOUR is 120 buckets and triggers the question, and any other index value
                // always passes.
                if (!(((timeIndex == TimeIndex.HOUR) && (timeSpan.TotalHours > MAX_DATA_SAMPLES)) ||
                      ((timeIndex == TimeIndex.DAY) && (timeSpan.TotalDays > MAX_DATA_SAMPLES)) ||
                      ((timeIndex == TimeIndex.WEEK) && ((timeSpan.TotalDays / 7) > MAX_DATA_SAMPLES)) ||
                      ((timeIndex == TimeIndex.MONTH) && ((timeSpan.TotalDays / 30) > MAX_DATA_SAMPLES))))
                {
                    // amount of data samples is OK
                }
                else
                {
                    // Asks whether to replace the chosen index with a derived one.
                    DialogResult autoGenTimeIndex = MessageBox.Show(Trans.get(Trans.MSG.tooManyDataSamplesMsg),
                                                                    Trans.get(Trans.MSG.tooManyDataSamplesTitle),
                                                                    MessageBoxButtons.YesNo,
                                                                    MessageBoxIcon.Warning);

                    // On No the chosen index is kept even though it yields many samples.
                    if (autoGenTimeIndex == DialogResult.Yes)
                        reinitTheTimeIndex(minimumTimestamp, maximumTimestamp);
                }
            }
            else
            {
                // The derived index also updates the combo box with its Tag guard, so no second
                // update starts.
                reinitTheTimeIndex(minimumTimestamp, maximumTimestamp);
            }
        }

        /// <summary>
        /// Checks if the input content has changed and updates the form content if so.
        /// </summary>
        private void updateFormIfFormSettingsChanged()
        {
            // Looks up the enum value for each combo box's current text; on a failed lookup the
            // error is logged and the out value is used as it stands.
            TimeIndex currentSelectedTimeIndex = timeIndex;
            // The lookup goes through the mapper because the combo boxes hold display strings, not
            // enum values.
            if (!timeIndexComboBoxMapper.TryGetValue(timeIndexComboBox.SelectedValue.ToString(), out currentSelectedTimeIndex))
                logger.Error("Could not find selected 'TimeIndex' value!");

            // Same lookup for the absolute values diagram type.
            BarOrLine currentSelectedAbsDiagramType = absValuesDiagramType;
            if (!absDiagramTypeComboBoxMapper.TryGetValue(absValuesBarOrLinesComboBox.SelectedValue.ToString(), out currentSelectedAbsDiagramType))
                logger.Error("Could not find selected 'BarOrLine' value!");

            // Same lookup for the relative values diagram type.
            BarOrLine currentSelectedRelDiagramType = relValuesDiagramType;
            if (!relDiagramTypeComboBoxMapper.TryGetValue(relValuesBarOrLinesComboBox.SelectedValue.ToString(), out currentSelectedRelDiagramType))
                logger.Error("Could not find selected 'BarOrLine' value!");

            // React on only on Changes
            if (currentSelectedTimeIndex != timeIndex
                || currentSelectedRelDiagramType != relValuesDiagramType
                || currentSelectedAbsDiagramType != absValuesDiagramType)
            {
                // Save new settings.
                timeIndex = currentSelectedTimeIndex;
                // The fields are updated before the reload so startFormUpdate and the query use
                // the new values.
                absValuesDiagramType = currentSelectedAbsDiagramType;
                relValuesDiagramType = currentSelectedRelDiagramType;

                // Update Form.
                startFormUpdate();
            }
        }

        #endregion Functions

        #region BackgroundWorker_readStatisticsFromDb

        /// <summary>
        /// Query inputs handed to the worker thread: its own connection, the filter and the time
        /// index.
        /// </summary>
        private class BackgroundWorker_readStatisticsFromDb_Input
        {
            public SQLiteConnection connection;
            public string whereExpression;
            public TimeIndex timeIndex;
        }

        /// <summary>
        /// Result handed back to the UI thread together with the time index the query used.
        /// </summary>
        private class BackgroundWorker_readStatisticsFromDb_Output
        {
            public List<DateTimeObjectPair<ReceiptCountObject>> receiptCountList;
            public TimeIndex timeIndex;
        }

        /// <summary>
        /// Runs on the worker thread: loads the statistics and closes the cloned connection whether
        /// the query succeeds or throws.
        /// </summary>
        private void backgroundWorker_readStatisticsFromDb_DoWork(object sender, DoWorkEventArgs e)
        {
            // The argument built in startFormUpdate.
            BackgroundWorker_readStatisticsFromDb_Input input = e.Argument as BackgroundWorker_readStatisticsFromDb_Input;

            // Starts empty; if the query throws, the exception reaches the completed handler
            // through e.Error instead.
            List<DateTimeObjectPair<ReceiptCountObject>> receiptCountStatistics = new List<DateTimeObjectPair<ReceiptCountObject>>();

            // try/finally lets the exception propagate after the connection is closed.
            try
            {
                // Licensed runs pass no limit; otherwise AppInfo.DemoReceiptLinesLimit is passed
                // as the last argument.
                receiptCountStatistics = DbHelper.getReceiptCountStatistics(input.connection,
                                                                            input.whereExpression,
                                                                            input.timeIndex,
                                                                            AppInfo.LicenceIsValid ? null : (int?)AppInfo.DemoReceiptLinesLimit);
            }
            finally
            {
                // close connections to avoid locks on the database
                input.connection.Close();
            }

            // assemble answer for callback
            BackgroundWorker_readStatisticsFromDb_Output output = new BackgroundWorker_readStatisticsFromDb_Output();
            // Packs the list for the completed handler.
            output.receiptCountList = receiptCountStatistics;
            // Returns the index the query used, so the chart is drawn with the index that matches
            // the data even if the field has changed since.
            output.timeIndex = input.timeIndex;
            // Only set when the query succeeded.
            e.Result = output;
        }

        /// <summary>
        /// Runs on the UI thread after the worker finishes, draws the result or reports the error,
        /// and then starts any reload requested meanwhile.
        /// </summary>
        private void backgroundWorker_readStatisticsFromDb_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The form may have closed while the query ran; returning here avoids touching
            // disposed controls.
            if (IsDisposed || Disposing)
            {
                logger.Error("'ReadStatisticsFromDb worker' completed, but meanwhile form was disposed or is disposing. Aborting worker.");
                return;
            }

            // Clears the loading state for success and for every error.
            statusToolbarHandler.setReady();

            // Success: draw and cache the list.
            if (e.Error == null)
            {
                // The output built at the end of DoWork.
                BackgroundWorker_readStatisticsFromDb_Output output = e.Result as BackgroundWorker_readStatisticsFromDb_Output;

                // Drawn with the time index the data was queried with.
                updateWindow(output.receiptCountList, output.timeIndex);
                // Cached only after drawing, for later redraws by check box and language changes.
                receiptCountList = output.receiptCountList;
            }
            else if (e.Error is InsufficientMemoryException)
            {
                // The memory error is reported, and the chart and cached list stay as they were.
                logger.Error("Insufficient memory exception while trying to read data from the db file.", e.Error);
                MessageBox.Show(Trans.get(Trans.MSG.insufficientMemoryErrorMsg),
                                Trans.get(Trans.MSG.insufficientMemoryErrorTitle),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
            else if (((e.Error is SQLiteException) || (e.Error is DbHelper.DbHelperException)))
            {
                // Database errors are reported with the exception text and the chart is cleared.
                logger.Error("Database access exception!", e.Error);
                // "\n\n" fills the {0} placeholder of the message text, putting blank lines around
                // the exception message.
                MessageBox.Show(string.Format(Trans.get(Trans.MSG.databaseLoadErrorMsg), "\n\n", e.Error.Message),
                                Trans.get(Trans.MSG.databaseErrorTitle),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

                // Caches an empty list so check box toggles keep showing the empty panel.
                receiptCountList = new List<DateTimeObjectPair<ReceiptCountObject>>();
                updateWindow(receiptCountList, timeIndex);
            }
            else
                throw e.Error;

            // if some update request was requested while an update was going on, start another update immediately!!!
            if (immediatelyReloadFromDb)
            {
                // Reached after any handled outcome, so a request made during a failed load is
                // still honored.
                logger.Debug("Immediate update...");

                // Cleared before restarting; startFormUpdate sets it again if the worker cannot
                // start.
                immediatelyReloadFromDb = false;
                // Starts again with the current settings.
                startFormUpdate();
            }
        }
        #endregion BackgroundWorker_readStatisticsFromDb

        #region Event handler

        /// <summary>
        /// Update
        /// </summary>
        private void ReceiptCountStatisticsForm_Shown(object sender, EventArgs e)
        {
            // Hooks into MainWindow's static events only once the form is shown; FormClosing
            // removes the same delegate instances.
            dataUpdate = onUpdateCallback;
            // Static events hold a reference to this form, so the unsubscribe in FormClosing is
            // required.
            MainWindow.onDataUpdate += dataUpdate;
            languageUpdate = onLanguageUpdate;
            MainWindow.onLanguageChange += languageUpdate;

            // Applies the current profile before the first update, so the query uses the profile's
            // settings.
            profiles.restore(this);

            // First data load for this form.
            startFormUpdate();
        }

        /// <summary>
        /// Form inputs changed.
        /// </summary>
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shared by all three combo boxes; acts only when the sender's Tag is enabled, which
            // skips fills and programmatic selections and also skips a null Tag.
            if ((sender is Control)
                && ((sender as Control).Tag is ActionOnContentChange)
                && ((ActionOnContentChange)((sender as Control).Tag) == ActionOnContentChange.enabled))
            {
                // Reloads only if the time index or a diagram type actually changed.
                updateFormIfFormSettingsChanged();
            }
        }

        /// <summary>
        /// Undoes what the Shown handler and constructor set up: event subscriptions, window
        /// settings and the profile registration.
        /// </summary>
        private void ReceiptCountStatisticsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Removes the delegates stored in Shown.
            MainWindow.onDataUpdate -= dataUpdate;
            MainWindow.onLanguageChange -= languageUpdate;

            // Saves the current window position to the settings file.
            windowStartupSettings.saveConfiguration(this);

            // Detaches from the profile list so profile changes no longer reach this form.
            profiles.removeAssociatedForm(this);
        }

        /// <summary>
        /// Same Tag guard as the combo boxes; a toggle only redraws from the cached list without a
        /// query.
        /// </summary>
        private void showAverageQuantityPerReceiptCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender is Control)
                && ((sender as Control).Tag is ActionOnContentChange)
                && ((ActionOnContentChange)((sender as Control).Tag) == ActionOnContentChange.enabled))
            {
                // Stores the new flag first, because updateGraphics reads the field rather than
                // the check box.
                showAverageQuantityPerReceipt = showAverageQuantityPerReceiptCheckBox.Checked;
                // Redraws with the cached list; before the first load this list is null and the
                // empty panel is shown.
                updateWindow(receiptCountList, timeIndex);
            }
        }

        /// <summary>
        /// Same pattern for the average amount series.
        /// </summary>
        private void showAverageAmountPerReceiptCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender is Control)
                && ((sender as Control).Tag is ActionOnContentChange)
                && ((ActionOnContentChange)((sender as Control).Tag) == ActionOnContentChange.enabled))
            {
                showAverageAmountPerReceipt = showAverageAmountPerReceiptCheckBox.Checked;
                updateWindow(receiptCountList, timeIndex);
            }
        }

        /// <summary>
        /// Same pattern for the receipt count series.
        /// </summary>
        private void showReceiptCountCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender is Control)
                && ((sender as Control).Tag is ActionOnContentChange)
                && ((ActionOnContentChange)((sender as Control).Tag) == ActionOnContentChange.enabled))
            {
                showReceiptCount = showReceiptCountCheckBox.Checked;
                updateWindow(receiptCountList, timeIndex);
            }
        }

        /// <summary>
        /// Same pattern for the quantity count series.
        /// </summary>
        private void showQuantityCountCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender is Control)
                && ((sender as Control).Tag is ActionOnContentChange)
                && ((ActionOnContentChange)((sender as Control).Tag) == ActionOnContentChange.enabled))
            {
                showQuantityCount = showQuantityCountCheckBox.Checked;
                updateWindow(receiptCountList, timeIndex);
            }
        }

        /// <summary>
        /// Same pattern for the amount count series.
        /// </summary>
        private void showAmountCountCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender is Control)
                && ((sender as Control).Tag is ActionOnContentChange)
                && ((ActionOnContentChange)((sender as Control).Tag) == ActionOnContentChange.enabled))
            {
                showAmountCount = showAmountCountCheckBox.Checked;
                updateWindow(receiptCountList, timeIndex);
            }
        }

        /// <summary>
        /// Hands printing of the current chart to ZedGraph's own print routine.
        /// </summary>
        private void printImageButton_Click(object sender, EventArgs e)
        {
            zedGraphControl.DoPrint();
        }

        /// <summary>
        /// Hands saving of the current chart image to ZedGraph's own save routine.
        /// </summary>
        private void saveImageButton_Click(object sender, EventArgs e)
        {
            zedGraphControl.SaveAsBitmap();
        }

        /// <summary>
        /// Called from MainWindow's data update event, possibly off the UI thread; the work is
        /// marshalled to the UI thread with Invoke.
        /// </summary>
        private void onUpdateCallback(SQLiteConnection connection, string whereExpression, bool invoiceOnly)
        {
            // Replaces the connection, filter and invoices-only flag, then starts an update with
            // them.
            MethodInvoker delInvoker = delegate
            {
                // The new values are read by the next startFormUpdate and by any reload it
                // triggers.
                this.connection = connection;
                this.whereExpression = whereExpression;
                suitableFilterSetting = invoiceOnly;

                startFormUpdate();
            };
            // Invoke blocks the caller until the update has been started on the UI thread; a
            // disposed form is skipped.
            if (!IsDisposed) Invoke(delInvoker);
        }

        /// <summary>
        /// Called from MainWindow's language event; retranslates the captions and redraws from the
        /// cached list without a query.
        /// </summary>
        private void onLanguageUpdate()
        {
            // Runs on the UI thread through Invoke, like onUpdateCallback.
            MethodInvoker delInvoker = delegate
            {
                // Refills the combo boxes with translated entries and new mappers.
                initStaticLanguageSpecificTextElements();
                // re-paint
                updateWindow(receiptCountList, timeIndex);
            };
            // Skipped for a disposed form.
            if (!IsDisposed) Invoke(delInvoker);
        }

        /// <summary>
        /// Delegate type that lets Invoke pass the profile to the lambda below.
        /// </summary>
        private delegate void InvokeProfileChange(ReceiptCountStatisticsWindowProfiles.Profile profile);
        /// <summary>
        /// Profile listener: copies every setting of the profile into the fields and controls on
        /// the UI thread; it does not reload or redraw by itself.
        /// </summary>
        private void profileChange(ReceiptCountStatisticsWindowProfiles.Profile theProfile)
        {
            // The lambda receives the profile as its argument from Invoke.
            InvokeProfileChange invoker = (profile) =>
                {
                    // The time index is taken as stored; the check for too many samples runs only
                    // in the next startFormUpdate.
                    timeIndex = profile.timeIndex;

                    showAverageQuantityPerReceipt = profile.showAverageQuantityPerReceipt;
                    showAverageAmountPerReceipt = profile.showAverageAmountPerReceipt;
                    showReceiptCount = profile.showReceiptCount;
                    showQuantityCount = profile.showQuantityCount;
                    showAmountCount = profile.showAmountCount;
                    absValuesDiagramType = profile.absValuesDiagramType;
                    relValuesDiagramType = profile.relValuesDiagramType;

                    // Syncs the controls with the new fields while their change handlers are
                    // muted.
                    updateGuiControls();
                };

            // Marshals to the UI thread and waits until done; a disposed form is skipped.
            if (!IsDisposed) Invoke(invoker, theProfile);
        }

        /// <summary>
        /// Profile provider: returns a snapshot of the current settings, with profileName left at
        /// its empty default.
        /// </summary>
        private ReceiptCountStatisticsWindowProfiles.Profile getCurrentProfileSettings()
        {
            // A new object each call, so the caller can keep it without later form changes
            // affecting it.
            return new ReceiptCountStatisticsWindowProfiles.Profile()
            {
                timeIndex = timeIndex,
                showAverageQuantityPerReceipt = showAverageQuantityPerReceipt,
                showAverageAmountPerReceipt = showAverageAmountPerReceipt,
                showReceiptCount = showReceiptCount,
                showQuantityCount = showQuantityCount,
                showAmountCount = showAmountCount,
                absValuesDiagramType = absValuesDiagramType,
                relValuesDiagramType = relValuesDiagramType
            };
        }

        /// <summary>
        /// Builds the hover tooltip for bars and lines as "axis title: (time label; value)",
        /// formatting the value with the axis scale format; for example an amount of 12.5 on a "C"
        /// axis is shown as currency. Other curve kinds get an empty string.
        /// </summary>
        private string onPointValueRequested(object sender, GraphPane pane, CurveItem curve, int pointIndex)
        {
            // bar and line have point values
            if (curve.IsBar || curve.IsLine)
            {
                // Skips indexes past the curve's points.
                if (curve.Points.Count > pointIndex)
                {
                    // The X text comes from the time axis labels at the same index, since the text
                    // axis places points by position.
                    return string.Format("{0}: ({1}; {2})",
                                            curve.ValueAxis(pane).Title.Text,
                                            curve.GetXAxis(pane).Scale.TextLabels.GetValue(pointIndex).ToString(),
                                            string.Format("{0:" + curve.GetYAxis(pane).Scale.Format + "}", curve[pointIndex].Y));
                }
            }

            // An empty string shows no tooltip for that point.
            return string.Empty;
        }

        #endregion Event handler
    }
}
