using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using QTranslator;
using ZedGraph;

namespace ElectronicJournalView
{
    /// <summary>
    /// Shows the top or flop articles and departments by quantity or amount over a time index, for
    /// the main window's current filter. It is built like ReceiptCountStatisticsForm: its settings
    /// follow the main window's profile, the data is read in the background and it follows the
    /// main window's data and language updates.
    /// </summary>
    public partial class TopsFlopsForm : Form
    {
        private class Trans : Translator
        {
            public enum TX
            {
                topsAndFlops = 0,
                timeIndex,
                tops,
                flops,
                quantity,
                amount,
                numberOfArticles,
                timeframe,
                articleNumber,
                departmentNumber,
                noGraphicsAvailable
            }

            public enum MSG
            {
                databaseErrorTitle = 0,
                databaseLoadErrorMsg
            }

            public static void init()
            {
                setDefaultLanguageKey<TX>("en");
                setDefault(TX.topsAndFlops, "Tops and Flops", true);
                setDefault(TX.timeIndex, "Time Index", true);
                setDefault(TX.tops, "Tops", true);
                setDefault(TX.flops, "Flops", true);
                setDefault(TX.quantity, "Quantity", true);
                setDefault(TX.amount, "Amount", true);
                setDefault(TX.numberOfArticles, "Number of Articles", true);
                setDefault(TX.timeframe, "Timeframe", true);
                setDefault(TX.articleNumber, "Art.", true);
                setDefault(TX.departmentNumber, "Dep.", true);
                setDefault(TX.noGraphicsAvailable, "The filter resulted in no article or department sales for the Tops and Flops window. Note: If the 'Invoices Only' check box in the main window is NOT activated this window will always be empty.", true);

                setDefaultLanguageKey<MSG>("en");
                setDefault(MSG.databaseErrorTitle, "Tops and Flops Database Error", true);
                // {0} receives the line break and {1} the exception message.
                setDefault(MSG.databaseLoadErrorMsg, "Exception while trying to get the tops and flops from the database; the database file may be corrupt!{0}Exception message: {1}{0}Please chose another database file.", true);
            }
        }

        public class TopsFlopsWindowLocaleStartupSettings : Configuration
        {
            /// <summary>
            /// This is the window size and state used when no saved settings exist.
            /// </summary>
            public WindowPositionSettings windowPositionSettings = new WindowPositionSettings(1000, 700, FormWindowState.Normal);
        }

        public class TopsFlopsStatisticsWindowProfiles : ConfigurationProfileListType<TopsFlopsStatisticsWindowProfiles.Profile>
        {
            /// <summary>
            /// Registers the form as profile listener and provider and applies the current profile.
            /// </summary>
            public void restore(TopsFlopsForm form)
            {
                form.profiles.addProfileListenerAndProvider(form.profileChange, form.getCurrentProfileSettings);
                form.profiles.changeOrUpdateProfile(null);
            }

            public void removeAssociatedForm(TopsFlopsForm form)
            {
                form.profiles.removeProfileListenerAndProvider(form.profileChange, form.getCurrentProfileSettings);
            }

            protected override Profile getNewProfile()
            {
                return new Profile();
            }

            protected override string getProfileName(int index)
            {
                // An index past the end yields an empty name instead of an exception.
                if (profiles.Count > index)
                    return profiles[index].profileName;
                else
                    return String.Empty;
            }

            protected override string getProfileName(ref Profile profile)
            {
                return profile.profileName;
            }

            protected override void setProfileName(ref Profile profile, string key)
            {
                profile.profileName = key;
            }

            public class Profile
            {
                public string profileName = String.Empty;
                /// <summary>
                /// New profiles start from the same defaults as the form's own fields.
                /// </summary>
                public TimeIndex timeIndex = DEFAULT_TIME_INDEX;
                public TopOrFlop topOrFlop = DEFAULT_TOP_OR_FLOP;
                public QuantityOrAmount quantityOrAmount = DEFAULT_QUANTITY_OR_AMOUNT;
                public int maxArticles = DEFAULT_MAX_ARTICLES;
                public BarOrLine diagramType = DEFAULT_DIAGRAM_TYPE;
            }
        }

        #region Constants

        private const string WINDOW_SETTINGS_FILE_NAME = "topsFlopsStatisticsWindowSettings.xml";

        /// <summary>
        /// NO_INDEX is replaced by a time index guessed from the data at the first update.
        /// </summary>
        private const TimeIndex DEFAULT_TIME_INDEX = TimeIndex.NO_INDEX;
        private const TopOrFlop DEFAULT_TOP_OR_FLOP = TopOrFlop.TOP;
        private const QuantityOrAmount DEFAULT_QUANTITY_OR_AMOUNT = QuantityOrAmount.QUANTITY;
        private const int DEFAULT_MAX_ARTICLES = 5;
        private const BarOrLine DEFAULT_DIAGRAM_TYPE = BarOrLine.BAR;

        /// <summary>
        /// One color per article or department, used in turn.
        /// </summary>
        private static readonly Color[] CURVE_COLORS = { Color.Red, Color.Green, Color.Blue, Color.DarkOrange, Color.Purple, Color.SaddleBrown, Color.DarkCyan, Color.Olive, Color.DeepPink, Color.Gray };

        #endregion Constants

        #region Instance objects

        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(TopsFlopsForm));

        private TimeIndex timeIndex = DEFAULT_TIME_INDEX;
        private TopOrFlop topOrFlop = DEFAULT_TOP_OR_FLOP;
        private QuantityOrAmount quantityOrAmount = DEFAULT_QUANTITY_OR_AMOUNT;
        private int maxArticles = DEFAULT_MAX_ARTICLES;
        private BarOrLine diagramType = DEFAULT_DIAGRAM_TYPE;

        SQLiteConnection connection;
        string whereExpression;

        /// <summary>
        /// Holds the main window's invoices-only flag. Only then does the form read from the
        /// database, since the lines of cancelled and preliminary receipts are no sales.
        /// </summary>
        bool suitableFilterSetting;

        /// <summary>
        /// True if the form update should start again immediately after the running one finished.
        /// </summary>
        bool immediatelyReloadFromDb = false;

        /// <summary>
        /// Disabled while the controls are set from code, so their change handlers do not start
        /// another update.
        /// </summary>
        ActionOnContentChange actionOnContentChange = ActionOnContentChange.enabled;

        Dictionary<string, TimeIndex> timeIndexComboBoxMapper;
        Dictionary<string, BarOrLine> diagramTypeComboBoxMapper;

        MainWindow.DataUpdate dataUpdate;
        MainWindow.LanguageUpdate languageUpdate;

        /// <summary>
        /// The last read with its result, or null before the first read and after a failed one;
        /// redraws after a language change reuse it.
        /// </summary>
        BackgroundWorker_readTopsFlopsFromDb_Request lastRead;

        private StatusToolbarHandler statusToolbarHandler;
        private TopsFlopsWindowLocaleStartupSettings windowStartupSettings;
        private TopsFlopsStatisticsWindowProfiles profiles;

        #endregion Instance objects

        /// <summary>
        /// Creates a new instance of the tops and flops form.
        /// </summary>
        /// <param name="connection">Database connection.</param>
        /// <param name="whereExpression">WHERE expression of the main window's current filter.</param>
        /// <param name="invoicesOnly">The main window's invoices-only flag.</param>
        /// <param name="profiles">The profiles, kept on the main window's profile.</param>
        public TopsFlopsForm(SQLiteConnection connection, string whereExpression, bool invoicesOnly, TopsFlopsStatisticsWindowProfiles profiles)
        {
            InitializeComponent();

            this.connection = connection;
            this.whereExpression = whereExpression;
            suitableFilterSetting = invoicesOnly;
            this.profiles = profiles;

            statusToolbarHandler = new StatusToolbarHandler(toolStripProgressBar, toolStripStatusLabel);

            windowStartupSettings = Configuration.loadConfiguration<TopsFlopsWindowLocaleStartupSettings>(AppInfo.ConfigPath + WINDOW_SETTINGS_FILE_NAME);
            windowStartupSettings.windowPositionSettings.restorePositionSettings(this);
            // No placeholder chart shows before the first read finishes.
            zedGraphControl.MasterPane.PaneList.Clear();

            initStaticLanguageSpecificTextElements();
        }

        /// <summary>
        /// Sets all texts and fills the combo boxes in the current language. If the translations
        /// are changed all this must be reinitialized.
        /// </summary>
        private void initStaticLanguageSpecificTextElements()
        {
            actionOnContentChange = ActionOnContentChange.disabled;

            Text = Trans.get(Trans.TX.topsAndFlops);
            timeIndexLabel.Text = Trans.get(Trans.TX.timeIndex) + ":";
            maxArticlesLabel.Text = Trans.get(Trans.TX.numberOfArticles) + ":";
            noGraphicsLabel.Text = Trans.get(Trans.TX.noGraphicsAvailable);

            timeIndexComboBoxMapper = StatisticsHelper.initTimeIndexComboBox(timeIndexComboBox, timeIndex);
            diagramTypeComboBoxMapper = StatisticsHelper.initDiagramTypeComboBox(diagramTypeComboBox, diagramType);

            // The items follow the enum order, so the selected index is the enum value.
            topOrFlopComboBox.DataSource = new List<string> { Trans.get(Trans.TX.tops), Trans.get(Trans.TX.flops) };
            topOrFlopComboBox.SelectedIndex = (int)topOrFlop;
            quantityOrAmountComboBox.DataSource = new List<string> { Trans.get(Trans.TX.quantity), Trans.get(Trans.TX.amount) };
            quantityOrAmountComboBox.SelectedIndex = (int)quantityOrAmount;

            actionOnContentChange = ActionOnContentChange.enabled;
        }

        /// <summary>
        /// Copies the current fields into the controls without starting an update.
        /// </summary>
        private void updateGuiControls()
        {
            actionOnContentChange = ActionOnContentChange.disabled;

            StatisticsHelper.updateTimeIndexComboBoxWithTimeIndex(timeIndexComboBox, timeIndex, timeIndexComboBoxMapper);
            StatisticsHelper.updateDiagramTypeComboBoxWithDiagramType(diagramTypeComboBox, diagramType, diagramTypeComboBoxMapper);
            topOrFlopComboBox.SelectedIndex = (int)topOrFlop;
            quantityOrAmountComboBox.SelectedIndex = (int)quantityOrAmount;
            maxArticlesNumericUpDown.Value = maxArticles;

            actionOnContentChange = ActionOnContentChange.enabled;
        }

        /// <summary>
        /// Starts reading the tops or flops in the background. If a read is running, another one
        /// is started after it finished.
        /// </summary>
        private void startFormUpdate()
        {
            // Without the invoices-only filter nothing is read, and the "no graphics" text
            // explains why.
            if (!suitableFilterSetting)
            {
                lastRead = null;
                updateGraphics(lastRead);
                return;
            }
            if (connection == null)
                return;

            if (timeIndex == TimeIndex.NO_INDEX)
            {
                DateTime minimumTimestamp, maximumTimestamp;
                DbHelper.getMinimumAndMaximumTimestamp(connection, whereExpression, out minimumTimestamp, out maximumTimestamp);
                timeIndex = StatisticsHelper.makeAGoodGuessToInitTheTimeIndex(minimumTimestamp, maximumTimestamp);
                updateGuiControls();
            }

            BackgroundWorker_readTopsFlopsFromDb_Request input = new BackgroundWorker_readTopsFlopsFromDb_Request();
            // The worker gets its own clone of the connection and closes it when it finishes.
            input.connection = connection.Clone() as SQLiteConnection;
            input.whereExpression = whereExpression;
            input.timeIndex = timeIndex;
            input.topOrFlop = topOrFlop;
            input.quantityOrAmount = quantityOrAmount;
            input.maxArticles = maxArticles;

            try
            {
                backgroundWorker_readTopsFlopsFromDb.RunWorkerAsync(input);
                statusToolbarHandler.setLoading();
            }
            catch (InvalidOperationException e)
            {
                // The worker is still busy; the completed handler starts the update again.
                logger.Debug("Could not start 'readTopsFlopsFromDb' worker, trying again later.", e);
                input.connection.Close();
                immediatelyReloadFromDb = true;
            }
        }

        /// <summary>
        /// Draws one bar series or curve per article or department of the read over the time axis
        /// that spans all their entries, with the time index and the values it was read with. No
        /// read or an empty one shows the "no graphics" text instead of the chart.
        /// </summary>
        private void updateGraphics(BackgroundWorker_readTopsFlopsFromDb_Request read)
        {
            List<TopsFlops> topsFlopsList = (read != null) ? read.topsFlopsList : new List<TopsFlops>();
            DateTimeObject minTime = null;
            DateTimeObject maxTime = null;
            foreach (TopsFlops topFlop in topsFlopsList)
                for (int i = 0; i < topFlop.NumberOfEntries; i++)
                {
                    if (minTime == null || minTime.isAfter(topFlop.getDate(i)))
                        minTime = topFlop.getDate(i);
                    if (maxTime == null || maxTime.isBefore(topFlop.getDate(i)))
                        maxTime = topFlop.getDate(i);
                }

            zedGraphControl.MasterPane.PaneList.Clear();
            if (minTime != null)
            {
                GraphPane statisticGraph = new GraphPane();
                StatisticsHelper.TimeAxis timeAxis = new StatisticsHelper.TimeAxis(minTime, maxTime, read.timeIndex);

                statisticGraph.Title.IsVisible = false;
                statisticGraph.XAxis.MajorGrid.IsVisible = true;
                statisticGraph.XAxis.Type = AxisType.Text;
                statisticGraph.XAxis.Scale.TextLabels = timeAxis.TimeAxisString.ToArray();
                statisticGraph.XAxis.Title.Text = Trans.get(Trans.TX.timeframe);
                statisticGraph.YAxis.MajorGrid.IsVisible = true;
                statisticGraph.YAxis.Scale.MagAuto = false;
                statisticGraph.YAxis.Title.Text = Trans.get(read.quantityOrAmount == QuantityOrAmount.QUANTITY ? Trans.TX.quantity : Trans.TX.amount);
                // Amounts are shown in the current culture's currency format.
                if (read.quantityOrAmount == QuantityOrAmount.AMOUNT)
                    statisticGraph.YAxis.Scale.Format = "C";
                statisticGraph.IsFontsScaled = false;

                for (int article = 0; article < topsFlopsList.Count; article++)
                {
                    TopsFlops topFlop = topsFlopsList[article];
                    // Each entry is added to the axis slot it maps to, so slots without sales stay
                    // at zero.
                    double[] values = new double[timeAxis.TimeAxisDateTime.Count];
                    for (int i = 0; i < topFlop.NumberOfEntries; i++)
                    {
                        int slot = timeAxis.TimeAxisDateTime.IndexOf(StatisticsHelper.mapDateTimeToCustomTimeAxis(topFlop.getDate(i), timeAxis));
                        values[slot] += (read.quantityOrAmount == QuantityOrAmount.QUANTITY) ? topFlop.getSumQuantity(i) : topFlop.getSumAmount(i);
                    }

                    string label = string.Format("{0} ({1} {2})", topFlop.FunctionText,
                                                 Trans.get(topFlop.ArticleNumber != null ? Trans.TX.articleNumber : Trans.TX.departmentNumber),
                                                 topFlop.ArticleNumber ?? topFlop.DepartmentNumber);
                    Color color = CURVE_COLORS[article % CURVE_COLORS.Length];
                    if (diagramType == BarOrLine.BAR)
                        statisticGraph.AddBar(label, null, values, color).Bar.Fill = new Fill(color, Color.White, color);
                    else
                        statisticGraph.AddCurve(label, null, values, color, SymbolType.Circle);
                }

                zedGraphControl.MasterPane.Add(statisticGraph);
            }
            zedGraphControl.MasterPane.Margin.All = 10;
            zedGraphControl.MasterPane.Fill = new Fill(Color.LightGray);
            using (Graphics graphics = this.CreateGraphics())
                zedGraphControl.MasterPane.SetLayout(graphics, PaneLayout.SingleColumn);
            zedGraphControl.AxisChange();
            zedGraphControl.Refresh();

            zedGraphControl.Visible = minTime != null;
            noGraphicsLabel.Visible = minTime == null;
        }

        #region BackgroundWorker_readTopsFlopsFromDb

        private class BackgroundWorker_readTopsFlopsFromDb_Request
        {
            public SQLiteConnection connection;
            public string whereExpression;
            public TimeIndex timeIndex;
            public TopOrFlop topOrFlop;
            public QuantityOrAmount quantityOrAmount;
            public int maxArticles;
            /// <summary>
            /// Filled by the worker.
            /// </summary>
            public List<TopsFlops> topsFlopsList;
        }

        /// <summary>
        /// Runs on the worker thread. It must not touch controls and passes the request back with
        /// its result, so the result is drawn with the settings it was read with.
        /// </summary>
        private void backgroundWorker_readTopsFlopsFromDb_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker_readTopsFlopsFromDb_Request input = e.Argument as BackgroundWorker_readTopsFlopsFromDb_Request;
            try
            {
                input.topsFlopsList = DbHelper.getTopsOrFlops(input.connection, input.whereExpression, input.quantityOrAmount, input.topOrFlop, input.timeIndex, input.maxArticles,
                                                              AppInfo.LicenceIsValid ? null : (int?)AppInfo.DemoReceiptLinesLimit);
                e.Result = input;
            }
            finally
            {
                // close connections to avoid locks on the database
                input.connection.Close();
            }
        }

        private void backgroundWorker_readTopsFlopsFromDb_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The read can finish after the form closed; its result is dropped then.
            if (IsDisposed || Disposing)
                return;

            statusToolbarHandler.setReady();

            if (e.Error == null)
                lastRead = e.Result as BackgroundWorker_readTopsFlopsFromDb_Request;
            else if ((e.Error is SQLiteException) || (e.Error is DbHelper.DbHelperException) || (e.Error is InsufficientMemoryException))
            {
                logger.Error("Database access exception!", e.Error);
                MessageBox.Show(string.Format(Trans.get(Trans.MSG.databaseLoadErrorMsg), "\n\n", e.Error.Message),
                                Trans.get(Trans.MSG.databaseErrorTitle),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                lastRead = null;
            }
            else
                throw e.Error;

            updateGraphics(lastRead);

            // if an update was requested while an update was going on, start another one now
            if (immediatelyReloadFromDb)
            {
                immediatelyReloadFromDb = false;
                startFormUpdate();
            }
        }

        #endregion BackgroundWorker_readTopsFlopsFromDb

        #region Event handler

        private void TopsFlopsForm_Shown(object sender, EventArgs e)
        {
            // The delegates are kept in fields so FormClosing removes the same instances from the
            // static MainWindow events.
            dataUpdate = onUpdateCallback;
            MainWindow.onDataUpdate += dataUpdate;
            languageUpdate = onLanguageUpdate;
            MainWindow.onLanguageChange += languageUpdate;

            // Applying the profile first makes the first read use the profile's settings.
            profiles.restore(this);

            startFormUpdate();
        }

        private void TopsFlopsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            MainWindow.onDataUpdate -= dataUpdate;
            MainWindow.onLanguageChange -= languageUpdate;

            windowStartupSettings.windowPositionSettings.savePositionSettings(this);
            windowStartupSettings.saveConfiguration();

            profiles.removeAssociatedForm(this);
        }

        /// <summary>
        /// Shared by all setting controls: reads them all and reads the data again.
        /// </summary>
        private void settings_Changed(object sender, EventArgs e)
        {
            if (actionOnContentChange != ActionOnContentChange.enabled)
                return;

            timeIndex = timeIndexComboBoxMapper[timeIndexComboBox.SelectedValue.ToString()];
            diagramType = diagramTypeComboBoxMapper[diagramTypeComboBox.SelectedValue.ToString()];
            topOrFlop = (TopOrFlop)topOrFlopComboBox.SelectedIndex;
            quantityOrAmount = (QuantityOrAmount)quantityOrAmountComboBox.SelectedIndex;
            maxArticles = (int)maxArticlesNumericUpDown.Value;

            startFormUpdate();
        }

        private void onUpdateCallback(SQLiteConnection connection, string whereExpression, bool invoiceOnly)
        {
            // The callback may come from another thread, so the work is done on the UI thread.
            MethodInvoker delInvoker = delegate
            {
                this.connection = connection;
                this.whereExpression = whereExpression;
                suitableFilterSetting = invoiceOnly;

                startFormUpdate();
            };
            if (!IsDisposed) Invoke(delInvoker);
        }

        private void onLanguageUpdate()
        {
            MethodInvoker delInvoker = delegate
            {
                initStaticLanguageSpecificTextElements();
                updateGraphics(lastRead);
            };
            if (!IsDisposed) Invoke(delInvoker);
        }

        private delegate void InvokeProfileChange(TopsFlopsStatisticsWindowProfiles.Profile profile);
        /// <summary>
        /// Applies a profile on the UI thread. It only updates the controls; the main window's
        /// data update that follows a profile change reads the data again.
        /// </summary>
        private void profileChange(TopsFlopsStatisticsWindowProfiles.Profile theProfile)
        {
            InvokeProfileChange invoker = (profile) =>
                {
                    timeIndex = profile.timeIndex;
                    topOrFlop = profile.topOrFlop;
                    quantityOrAmount = profile.quantityOrAmount;
                    maxArticles = profile.maxArticles;
                    diagramType = profile.diagramType;

                    updateGuiControls();
                };

            if (!IsDisposed) Invoke(invoker, theProfile);
        }

        /// <summary>
        /// Supplies the current settings to the profile list, which sets the name.
        /// </summary>
        private TopsFlopsStatisticsWindowProfiles.Profile getCurrentProfileSettings()
        {
            return new TopsFlopsStatisticsWindowProfiles.Profile()
            {
                timeIndex = timeIndex,
                topOrFlop = topOrFlop,
                quantityOrAmount = quantityOrAmount,
                maxArticles = maxArticles,
                diagramType = diagramType
            };
        }

        #endregion Event handler
    }
}
