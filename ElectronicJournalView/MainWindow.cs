/*
 * Declares the main application form's fixed settings, its shared and per-window state, references
 * to its controls, and its disposal. The constants fix a UDP port number and a timeout for
 * registering connections. They also name XML files for window settings, for filter profiles of
 * the main window and of two statistics forms, and for a language-country map and a dictionary.
 * They set an empty default register serial number and a default sort of the Timestamp column in
 * ascending order. Static fields are shared by every MainWindow instance, while the connection,
 * helpers, settings and controls belong to one window.
 */
using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Xml.Serialization;
using log4net;


namespace ElectronicJournalView
{
    /// <summary>
    /// Represents the main window of the application.
    /// </summary>
    public partial class MainWindow : Form
    {
        #region --Constants--

        /// <summary>
        /// Number of UDP port, which is used to registration of connections.
        /// </summary>
        private const Int32 REGISTER_CONNECTION_UDP_PORT_NUMBER = 2030;

        /// <summary>
        /// Registration timeout.
        /// </summary>
        private const Int32 REGISTER_CONNECTION_TIMEOUT = 3000;

        /// <summary>
        /// Name of the window settings file.
        /// </summary>
        private const String WINDOW_SETTINGS_FILE_NAME = "mainWindowSettings.xml";

        /// <summary>
        /// Name of the filter profiles settings file.
        /// </summary>
        private const String WINDOW_PROFILE_SETTINGS_FILE_NAME = "mainWindowProfiles.xml";

        /// <summary>
        /// Name of the TopsFlops statistics form's filter profiles settings file.
        /// </summary>
        private const String TOPS_FLOPS_STATISTICS_FORM_PROFILE_SETTINGS_FILE_NAME = "topsFlopsStatisticsWindowProfiles.xml";

        /// <summary>
        /// Name of the ReceiptCount statistics form's filter profiles settings file.
        /// </summary>
        private const String RECEIPT_COUNT_STATISTICS_FORM_PROFILE_SETTINGS_FILE_NAME = "receiptCountStatisticsWindowProfiles.xml";

        /// <summary>
        /// Name of the language-country map file.
        /// </summary>
        private const String LANG_MAP = "languageCountryMap.xml";

        /// <summary>
        /// Default register serial number.
        /// </summary>
        private const String DEFAULT_REGISTER_SERIAL_NUMBER = "";

        /// <summary>
        /// Name of the language file.
        /// </summary>
        private const String LANGUAGE_FILE = "dictionary.xml";

        /// <summary>
        /// Sort column by default.
        /// </summary>
        private const String DEFAULT_SORT_COLUMN_NAME = "Timestamp";

        /// <summary>
        /// Sort order by default.
        /// </summary>
        private const SortOrder DEFAULT_SORT_ORDER = SortOrder.Ascending;

        #endregion --Constants--

        #region --Variables, Objects, Handlers--

        /// <summary>
        /// Being static, these three fields each hold a single value shared by every MainWindow
        /// instance and reachable without a window object, so assigning one from any instance
        /// changes it for all of them.
        /// </summary>
        static private DataUpdate dataUpdate;
        static private LanguageUpdate languageUpdate;
        static private RegisterReadProcessUpdate registerReadProcessUpdate;
        /// <summary>
        /// Per-window connection from System.Data.SQLite; like any reference field it is null until
        /// something assigns it.
        /// </summary>
        private SQLiteConnection dbConnection;
        private CommunicationHelper comHelper;
        private RegisterForm registerForm;
        /// <summary>
        /// Per-window holders for configuration, locale startup settings and filter profiles. The
        /// last two use types nested in the TopsFlopsForm and ReceiptCountStatisticsForm classes,
        /// matching the separate profile file names among the constants.
        /// </summary>
        private ConfigurationWrapper config;
        private MainWindowLocaleStartupSettings windowLocaleStartupSettings;
        private MainWindowProfiles mainWindowProfiles;
        private TopsFlopsForm.TopsFlopsStatisticsWindowProfiles topsFlopsStatisticsWindowProfiles;
        private ReceiptCountStatisticsForm.ReceiptCountStatisticsWindowProfiles receiptCountStatisticsWindowProfiles;
        private ToolTip toolTip;

        #endregion --Variables, Objects, Handlers--

        #region --UI elements

        /// <summary>
        /// Data grid of the window; the sort defaults above give a column by name, Timestamp, and
        /// SortOrder.Ascending, so that name must match a column name for the default to refer to
        /// it.
        /// </summary>
        private DataGridView dataGridView;
        /// <summary>
        /// Most filter groups come as a pair of Low and Up text boxes: receipt, article, quantity,
        /// amount, department, balance invoice, correction, discount, modifier, poRa and tender
        /// numbers. Clerk, register serial, register number, balance number, salesperson and
        /// function text each have a single box instead.
        /// </summary>
        private TextBox receiptNumberLowTextBox;
        private TextBox receiptNumberUpTextBox;
        private Button applyButton;
        private Button resetFilterButton;
        /// <summary>
        /// The timestamp group is the one range built from two DateTimePicker controls rather than
        /// text boxes, and it alone has an extra checkbox, timestampFilterActive, besides its
        /// visibility checkbox.
        /// </summary>
        private DateTimePicker timestampLowDateTimePicker;
        private DateTimePicker timestampUpDateTimePicker;
        private CheckBox timestampFilterActive;
        private GroupBox TimestampGroupBox;
        private GroupBox receiptNumberGroupBox;
        private TextBox clerkNumberTextBox;
        private GroupBox clerkNumberGroupBox;
        private GroupBox articleNumberGroupBox;
        private TextBox articleNumberLowTextBox;
        private TextBox articleNumberUpTextBox;
        private GroupBox functionTextGroupBox;
        private TextBox functionTextTextBox;
        private GroupBox quantityGroupBox;
        private TextBox quantityLowTextBox;
        private TextBox quantityUpTextBox;
        private GroupBox amountGroupBox;
        private TextBox amountLowTextBox;
        private TextBox amountUpTextBox;
        private GroupBox statisticsGroupBox;
        /// <summary>
        /// Together with backgroundWorker_loadFromRegister further down there are four separate
        /// BackgroundWorker fields. Each runs its DoWork handler on a thread-pool thread, so each
        /// job can run apart from the UI thread and from the others.
        /// </summary>
        private BackgroundWorker backgroundWorker_getRecordFromDb;
        private BackgroundWorker backgroundWorker_putRecordIntoDb;
        private BackgroundWorker backgroundWorker_exportRecordData;
        private ToolStripProgressBar toolStripProgressBar;
        private ToolStripStatusLabel toolStripStatusLabel;
        private StatusStrip statusStrip;
        private HelpProvider helpProvider;
        private MenuStrip mainMenuStrip;
        private ToolStripMenuItem programToolStripMenuItem;
        private ToolStripMenuItem loadFromRegisterToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem newDatabaseToolStripMenuItem;
        private ToolStripMenuItem changeDatabaseToolStripMenuItem;
        private ToolStripMenuItem importFromFileToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem cSVExportToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem comSettingsToolStripMenuItem;
        private BackgroundWorker backgroundWorker_loadFromRegister;
        private ToolStripMenuItem dataImportSettingsToolStripMenuItem;
        private ToolStripMenuItem statisticsToolStripMenuItem;
        private ToolStripMenuItem topsFlopsToolStripMenuItem;
        private Button dbAccessButton;
        private ToolStripMenuItem receiptCountToolStripMenuItem;
        private ToolStripStatusLabel versionToolStripStatusLabel;
        private ToolStripStatusLabel emptyToolStripStatusLabel;
        private ToolStripMenuItem infoToolStripMenuItem;
        private ToolStripMenuItem registerToolStripMenuItem;
        private ToolStripDropDownButton toolStripLanguageDropDownButton;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem aboutToolStripMenuItem;
        /// <summary>
        /// Each VisibleCheckBox shares its prefix with a filter group box, giving one visibility
        /// checkbox per group, from timestamp down to tender number.
        /// </summary>
        private CheckBox timestampVisibleCheckBox;
        private CheckBox receiptNumberVisibleCheckBox;
        private CheckBox clerkNumberVisibleCheckBox;
        private CheckBox articleNumberVisibleCheckBox;
        private CheckBox functionTextVisibleCheckBox;
        private CheckBox quantityVisibleCheckBox;
        private CheckBox amountVisibleCheckBox;
        private GroupBox registerSerialGroupBox;
        private CheckBox registerSerialVisibleCheckBox;
        private TextBox registerSerialFilterTextBox;
        /// <summary>
        /// Profile selection; the add and remove buttons are declared just below, and
        /// saveFilterProfileButton further down completes the set.
        /// </summary>
        private ComboBox profilesComboBox;
        private GroupBox profilesGroupBox;
        private Button removeFilterProfileButton;
        private Button addFilterProfileButton;
        private ToolStripMenuItem lastOpenDatabaseFilesToolStripMenuItem;
        private Panel panel1;
        private GroupBox departmentNumberGroupBox;
        private CheckBox departmentNumberVisibleCheckBox;
        private TextBox departmentNumberLowTextBox;
        private TextBox departmentNumberUpTextBox;
        private TableLayoutPanel statisticsTableLayoutPanel;
        private TableLayoutPanel profilesTableLayoutPanel;
        private TableLayoutPanel statisticsAndProfilesTableLayoutPanel;
        private SplitContainer mainWindowControlsSplitContainer;
        private Label sumAmountLabel;
        private TextBox sumAmountTextBox;
        private Label sumQuantityLabel;
        private Label sumLinesLabel;
        private TextBox sumQuantityTextBox;
        private TextBox sumLinesTextBox;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel secondFilterTableLayoutPanel;
        private TableLayoutPanel buttonsTableLayoutPanel;
        private GroupBox balanceInvoiceNumberGroupBox;
        private CheckBox balanceInvoiceNumberVisibleCheckBox;
        private TextBox balanceInvoiceNumberLowTextBox;
        private TextBox balanceInvoiceNumberUpTextBox;
        private GroupBox registerNumberGroupBox;
        private CheckBox registerNumberVisibleCheckBox;
        private TextBox registerNumberTextBox;
        private GroupBox balanceNumberGroupBox;
        private CheckBox balanceNumberVisibleCheckBox;
        private TextBox balanceNumberTextBox;
        private GroupBox balanceTypeGroupBox;
        private CheckBox balanceTypeVisibleCheckBox;
        /// <summary>
        /// Balance type is filtered by four checkboxes, for account, room, table and unknown,
        /// arranged in their own table layout panel rather than entered as text.
        /// </summary>
        private CheckBox balanceTypeAccountCheckBox;
        private CheckBox balanceTypeRoomCheckBox;
        private CheckBox balanceTypeTableCheckBox;
        private CheckBox balanceTypeUnknownCheckBox;
        private TableLayoutPanel balanceTypeCheckboxesTableLayoutPanel;
        private Label avgAmountLabel;
        private Label avgQtyLabel;
        private Label sumReceiptsLabel;
        private Label avgQtyPerReceiptLabel;
        private Label avgAmountPerReceiptLabel;
        private TextBox avgAmountTextBox;
        private TextBox avgQtyTextBox;
        private TextBox sumReceiptsTextBox;
        private TextBox avgQtyPerReceiptTextBox;
        private TextBox avgAmountPerReceiptTextBox;
        private GroupBox salespersonNumberGroupBox;
        private CheckBox salespersonNumberVisibleCheckBox;
        private TextBox salespersonNumberTextBox;
        private GroupBox correctionNumberGroupBox;
        private CheckBox correctionNumberVisibleCheckBox;
        private TextBox correctionNumberLowTextBox;
        private TextBox correctionNumberUpTextBox;
        private GroupBox discountNumberGroupBox;
        private CheckBox discountNumberVisibleCheckBox;
        private TextBox discountNumberLowTextBox;
        private TextBox discountNumberUpTextBox;
        private GroupBox modifierNumberGroupBox;
        private CheckBox modifierNumberVisibleCheckBox;
        private TextBox modifierNumberLowTextBox;
        private TextBox modifierNumberUpTextBox;
        private CheckBox invoiceOnlyCheckBox;
        /// <summary>
        /// Two radio buttons named for OR and AND linking of filters, with
        /// filterLinkingTypeGroupBox declared right after them.
        /// </summary>
        private RadioButton orLinkingRadioButton;
        private RadioButton andLinkingRadioButton;
        private GroupBox filterLinkingTypeGroupBox;
        private GroupBox poRaNumberGroupBox;
        private CheckBox poRaNumberVisibleCheckBox;
        private TextBox poRaNumberLowTextBox;
        private TextBox poRaNumberUpTextBox;
        private Button saveFilterProfileButton;
        private GroupBox tenderNumberGroupBox;
        private CheckBox tenderNumberVisibleCheckBox;
        private TextBox tenderNumberLowTextBox;
        private TextBox tenderNumberUpTextBox;
        /// <summary>
        /// UsedOnStatistics checkboxes exist for seven groups only: article, department, discount,
        /// modifier, poRa, tender and correction numbers; no other filter group has one.
        /// </summary>
        private CheckBox articleNumberUsedOnStatisticsCheckBox;
        private CheckBox departmentNumberUsedOnStatisticsCheckBox;
        private CheckBox discountNumberUsedOnStatisticsCheckBox;
        private CheckBox modifierNumberUsedOnStatisticsCheckBox;
        private CheckBox poRaNumberUsedOnStatisticsCheckBox;
        private CheckBox tenderNumberUsedOnStatisticsCheckBox;
        private CheckBox correctionNumberUsedOnStatisticsCheckBox;
        /// <summary>
        /// Container for components registered with it; disposing it disposes every component it
        /// holds. It may stay null, which the check in Dispose allows for.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion  --UI elements--

        #region --Methods--

        /// <summary>
        /// Standard dispose pattern: disposing is true when reached through Dispose() and false
        /// when reached from the finalizer, where other managed objects must not be touched.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            // Skipped on the finalizer path and when no components container was ever created, so
            // a null container never throws here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Runs in every case and after the container, so the Form base still releases its
            // window handle and child controls even when disposing is false or the container is
            // null.
            base.Dispose(disposing);
        }

        #endregion --Methods--
    }
}
