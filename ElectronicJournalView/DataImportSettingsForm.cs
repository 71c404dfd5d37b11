/*
 * Shows a fixed-size modal settings dialog for data import, covering duplicate database entries,
 * converter options and register formats. A caller sets the public properties. Each setter stores
 * its value and mirrors it into its control, and the user then edits the controls. Clicking Ok
 * parses the receipt-cancel function number and, if it is an integer, copies every control back
 * into the backing fields and closes with DialogResult.OK. Cancel closes without copying.
 * Translated texts and the two format lists are applied when the form is first displayed, and each
 * list is rebuilt while keeping its selected position.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static ElectronicJournalView.ElectronicJournalConverter;
using QTranslator;
using System.Collections.Generic;

namespace ElectronicJournalView
{
    public class DataImportSettingsForm : Form
    {
        /// <summary>
        /// Holds the translation keys this dialog uses, grouped in four enums, and registers their
        /// English default texts in init.
        /// </summary>
        private class Trans : Translator
        {
            /// <summary>
            /// Keys for the dialog title, the group box captions, the control labels and the button
            /// texts; initStaticLanguageSpecificTextElements reads each one.
            /// </summary>
            public enum TX
            {
                dataImportSettings,
                databaseSettings,
                skipDuplicateDatabaseEntriesSilently,
                converterSettings,
                useAutomaticRegisterSettingsIfPossible,
                useManualRegisterSerialNumber,
                registerSettings,
                functionNumberOnReceiptCancel,
                useCommaAsDecimalSeparator,
                registerDateFormat,
                registerTimeFormat,
                automaticOverrideHint,
                ok,
                cancel
            }

            /// <summary>
            /// Keys for the error message box that okButton_Click shows when the function number
            /// does not parse.
            /// </summary>
            public enum MSG
            {
                invalidInputTitle,
                functionNumberOnReceiptCancelMustBeANumberMsg
            }

            /// <summary>
            /// The declared order gives the numeric values 0 to 3, which must match the order of
            /// entries added in initRegisterDateFormatComboBox. okButton_Click casts the selected
            /// index straight back to this enum, so index 2 gives dd_mm_yy.
            /// </summary>
            public enum DATE_FORMAT_TX
            {
                dd_mm_yyyy,
                mm_dd_yyyy,
                dd_mm_yy,
                mm_dd_yy
            }
            
            /// <summary>
            /// Follows the same index rule as DATE_FORMAT_TX, so index 1 casts to hh_mm_ss_am_pm.
            /// </summary>
            public enum TIME_FORMAT_TX
            {
                hh_mm_ss,
                hh_mm_ss_am_pm
            }

            /// <summary>
            /// Registers the English defaults group by group, selecting each enum with
            /// setDefaultLanguageKey before its entries. Two texts carry a {0} placeholder, which
            /// the form later fills with a line break.
            /// </summary>
            public static void init()
            {
                setDefaultLanguageKey<TX>("en");
                setDefault(TX.dataImportSettings, "Data Import Settings", true);
                setDefault(TX.databaseSettings, "Database Settings", true);
                setDefault(TX.skipDuplicateDatabaseEntriesSilently, "Skip duplicate database entries silently", true);
                setDefault(TX.converterSettings, "Converter Settings", true);
                setDefault(TX.useAutomaticRegisterSettingsIfPossible, "Try to determine some register settings automatically. This works ONLY on direct connection and only for the{0}'Decimal Separator Setting', the 'Date Format Setting' and the 'Time Format Setting'.", true);
                setDefault(TX.useManualRegisterSerialNumber, "Do not try to read the serial number of the register and input it manually instead", true);
                setDefault(TX.registerSettings, "Register Settings", true);
                setDefault(TX.functionNumberOnReceiptCancel, "Function number for the 'receipt cancel' function", true);
                setDefault(TX.useCommaAsDecimalSeparator, "Use a comma as decimal separator (default: dot)", true);
                setDefault(TX.registerDateFormat, "Date format of the register", true);
                setDefault(TX.registerTimeFormat, "Time format of the register", true);
                setDefault(TX.automaticOverrideHint, "These values might be overridden by automatically determined cash register settings{0}which where read directly from the register.", true);
                setDefault(TX.ok, "Ok", true);
                setDefault(TX.cancel, "Cancel", true);

                setDefaultLanguageKey<MSG>("en");
                setDefault(MSG.invalidInputTitle, "Invalid Input", true);
                setDefault(MSG.functionNumberOnReceiptCancelMustBeANumberMsg, "Function number for the 'receipt cancel' function must be a number!", true);

                setDefaultLanguageKey<DATE_FORMAT_TX>("en");
                setDefault(DATE_FORMAT_TX.dd_mm_yyyy, "DD-MM-YYYY", true);
                setDefault(DATE_FORMAT_TX.mm_dd_yyyy, "MM-DD-YYYY", true);
                setDefault(DATE_FORMAT_TX.dd_mm_yy, "DD-MM-YY", true);
                setDefault(DATE_FORMAT_TX.mm_dd_yy, "MM-DD-YY", true);

                setDefaultLanguageKey<TIME_FORMAT_TX>("en");
                setDefault(TIME_FORMAT_TX.hh_mm_ss, "HH:MM:SS", true);
                setDefault(TIME_FORMAT_TX.hh_mm_ss_am_pm, "HH:MM:SS AM/PM", true);
            }
        }

        private CheckBox ignoreDbConflictsCheckBox;
        private Button okButton;
        private Button cancelButton;
        private Label functionNumberOnReceiptCancelLabel;
        private TextBox functionNumberOnReceiptCancelTextBox;
        private CheckBox useCommaAsDecimalSeparatorCheckBox;
        private GroupBox databaseSettingGroupBox;
        private GroupBox registerSettingGroupBox;
        private ComboBox registerTimeFormatComboBox;
        private Label registerTimeFormatLabel;
        private ComboBox registerDateFormatComboBox;
        private Label registerDateFormatLabel;
        private GroupBox converterSettingGroupBox;
        private CheckBox manualRegisterSerialNumberCheckBox;
        private CheckBox useAutomaticRegisterSettingIfPossibleCheckBox;
        private Label automaticOverrideHintLabel;

        /// <summary>
        /// Backing values returned by the public getters. They change only through the setters or a
        /// successful Ok, never while the user edits the controls.
        /// </summary>
        private bool ignoreDbConflicts;
        private bool useAutomaticRegisterSettingsIfPossible;
        private bool useManualRegisterSerialNumber;
        private int functionNumberOnReceiptCancel;
        private bool useCommaAsDecimalSeparator;
        private RegisterDateFormat registerDateFormat;
        private RegisterTimeFormat registerTimeFormat;

        private IContainer components = null;

        /// <summary>
        /// Map a list key, recovered from a combo box index, to the converter's format enum; the
        /// constructor fills them.
        /// </summary>
        private Dictionary<Trans.DATE_FORMAT_TX, RegisterDateFormat> dateFormatMap = new Dictionary<Trans.DATE_FORMAT_TX, RegisterDateFormat>();
        private Dictionary<Trans.TIME_FORMAT_TX, RegisterTimeFormat> timeFormatMap = new Dictionary<Trans.TIME_FORMAT_TX, RegisterTimeFormat>();

        /// <summary>
        /// Releases the component container when disposing managed resources, then lets the base
        /// form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree with placeholder texts, which
        /// initStaticLanguageSpecificTextElements replaces when the form is shown. Ok is the
        /// AcceptButton and Cancel the CancelButton, so Enter runs okButton_Click with its
        /// validation and Esc closes with DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DataImportSettingsForm));
            ignoreDbConflictsCheckBox = new CheckBox();
            okButton = new Button();
            cancelButton = new Button();
            functionNumberOnReceiptCancelLabel = new Label();
            functionNumberOnReceiptCancelTextBox = new TextBox();
            useCommaAsDecimalSeparatorCheckBox = new CheckBox();
            databaseSettingGroupBox = new GroupBox();
            registerSettingGroupBox = new GroupBox();
            registerTimeFormatComboBox = new ComboBox();
            registerTimeFormatLabel = new Label();
            registerDateFormatComboBox = new ComboBox();
            registerDateFormatLabel = new Label();
            converterSettingGroupBox = new GroupBox();
            manualRegisterSerialNumberCheckBox = new CheckBox();
            useAutomaticRegisterSettingIfPossibleCheckBox = new CheckBox();
            automaticOverrideHintLabel = new Label();
            databaseSettingGroupBox.SuspendLayout();
            registerSettingGroupBox.SuspendLayout();
            converterSettingGroupBox.SuspendLayout();
            this.SuspendLayout();

            ignoreDbConflictsCheckBox.AutoSize = true;
            ignoreDbConflictsCheckBox.Location = new Point(14, 19);
            ignoreDbConflictsCheckBox.Name = "ignoreDbConflictsCheckBox";
            ignoreDbConflictsCheckBox.Size = new Size(208, 17);
            ignoreDbConflictsCheckBox.TabIndex = 0;
            ignoreDbConflictsCheckBox.Text = "Skip duplicate database entries silently";
            ignoreDbConflictsCheckBox.UseVisualStyleBackColor = true;

            okButton.Location = new Point(469, 337);
            okButton.Name = "okButton";
            okButton.Size = new Size(72, 23);
            okButton.TabIndex = 0;
            okButton.Text = "Ok";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(okButton_Click);

            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(550, 337);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(72, 23);
            cancelButton.TabIndex = 1;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new EventHandler(cancelButton_Click);

            functionNumberOnReceiptCancelLabel.AutoSize = true;
            functionNumberOnReceiptCancelLabel.Location = new Point(18, 22);
            functionNumberOnReceiptCancelLabel.Name = "functionNumberOnReceiptCancelLabel";
            functionNumberOnReceiptCancelLabel.Size = new Size(166, 13);
            functionNumberOnReceiptCancelLabel.TabIndex = 0;
            functionNumberOnReceiptCancelLabel.Text = "functionNumberOnReceiptCancel";

            functionNumberOnReceiptCancelTextBox.Location = new Point(486, 19);
            functionNumberOnReceiptCancelTextBox.Name = "functionNumberOnReceiptCancelTextBox";
            functionNumberOnReceiptCancelTextBox.Size = new Size(121, 20);
            functionNumberOnReceiptCancelTextBox.TabIndex = 1;

            useCommaAsDecimalSeparatorCheckBox.AutoSize = true;
            useCommaAsDecimalSeparatorCheckBox.Location = new Point(14, 47);
            useCommaAsDecimalSeparatorCheckBox.Name = "useCommaAsDecimalSeparatorCheckBox";
            useCommaAsDecimalSeparatorCheckBox.Size = new Size(174, 17);
            useCommaAsDecimalSeparatorCheckBox.TabIndex = 2;
            useCommaAsDecimalSeparatorCheckBox.Text = "useCommaAsDecimalSeparator";
            useCommaAsDecimalSeparatorCheckBox.UseVisualStyleBackColor = true;

            databaseSettingGroupBox.Controls.Add(ignoreDbConflictsCheckBox);
            databaseSettingGroupBox.Location = new Point(9, 12);
            databaseSettingGroupBox.Name = "databaseSettingGroupBox";
            databaseSettingGroupBox.Size = new Size(613, 42);
            databaseSettingGroupBox.TabIndex = 2;
            databaseSettingGroupBox.TabStop = false;
            databaseSettingGroupBox.Text = "databaseSetting";

            registerSettingGroupBox.Controls.Add(registerTimeFormatComboBox);
            registerSettingGroupBox.Controls.Add(registerTimeFormatLabel);
            registerSettingGroupBox.Controls.Add(registerDateFormatComboBox);
            registerSettingGroupBox.Controls.Add(registerDateFormatLabel);
            registerSettingGroupBox.Controls.Add(functionNumberOnReceiptCancelLabel);
            registerSettingGroupBox.Controls.Add(functionNumberOnReceiptCancelTextBox);
            registerSettingGroupBox.Controls.Add(useCommaAsDecimalSeparatorCheckBox);
            registerSettingGroupBox.Location = new Point(9, 173);
            registerSettingGroupBox.Name = "registerSettingGroupBox";
            registerSettingGroupBox.Size = new Size(613, 133);
            registerSettingGroupBox.TabIndex = 4;
            registerSettingGroupBox.TabStop = false;
            registerSettingGroupBox.Text = "registerSetting";

            registerTimeFormatComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            registerTimeFormatComboBox.FormattingEnabled = true;
            registerTimeFormatComboBox.Location = new Point(486, 99);
            registerTimeFormatComboBox.Name = "registerTimeFormatComboBox";
            registerTimeFormatComboBox.Size = new Size(121, 21);
            registerTimeFormatComboBox.TabIndex = 6;

            registerTimeFormatLabel.AutoSize = true;
            registerTimeFormatLabel.Location = new Point(18, 102);
            registerTimeFormatLabel.Name = "registerTimeFormatLabel";
            registerTimeFormatLabel.Size = new Size(96, 13);
            registerTimeFormatLabel.TabIndex = 5;
            registerTimeFormatLabel.Text = "registerTimeFormat";

            registerDateFormatComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            registerDateFormatComboBox.FormattingEnabled = true;
            registerDateFormatComboBox.Location = new Point(486, 73);
            registerDateFormatComboBox.Name = "registerDateFormatComboBox";
            registerDateFormatComboBox.Size = new Size(121, 21);
            registerDateFormatComboBox.TabIndex = 4;

            registerDateFormatLabel.AutoSize = true;
            registerDateFormatLabel.Location = new Point(18, 76);
            registerDateFormatLabel.Name = "registerDateFormatLabel";
            registerDateFormatLabel.Size = new Size(96, 13);
            registerDateFormatLabel.TabIndex = 3;
            registerDateFormatLabel.Text = "registerDateFormat";

            converterSettingGroupBox.Controls.Add(manualRegisterSerialNumberCheckBox);
            converterSettingGroupBox.Controls.Add(useAutomaticRegisterSettingIfPossibleCheckBox);
            converterSettingGroupBox.Location = new Point(9, 60);
            converterSettingGroupBox.Name = "converterSettingGroupBox";
            converterSettingGroupBox.Size = new Size(613, 107);
            converterSettingGroupBox.TabIndex = 3;
            converterSettingGroupBox.TabStop = false;
            converterSettingGroupBox.Text = "converterSetting";

            manualRegisterSerialNumberCheckBox.AutoSize = true;
            manualRegisterSerialNumberCheckBox.Location = new Point(14, 79);
            manualRegisterSerialNumberCheckBox.Name = "manualRegisterSerialNumberCheckBox";
            manualRegisterSerialNumberCheckBox.Size = new Size(162, 17);
            manualRegisterSerialNumberCheckBox.TabIndex = 1;
            manualRegisterSerialNumberCheckBox.Text = "manualRegisterSerialNumber";
            manualRegisterSerialNumberCheckBox.UseVisualStyleBackColor = true;

            useAutomaticRegisterSettingIfPossibleCheckBox.AutoSize = true;
            useAutomaticRegisterSettingIfPossibleCheckBox.CheckAlign = ContentAlignment.TopLeft;
            useAutomaticRegisterSettingIfPossibleCheckBox.Location = new Point(14, 20);
            useAutomaticRegisterSettingIfPossibleCheckBox.Name = "useAutomaticRegisterSettingIfPossibleCheckBox";
            useAutomaticRegisterSettingIfPossibleCheckBox.Size = new Size(207, 17);
            useAutomaticRegisterSettingIfPossibleCheckBox.TabIndex = 0;
            useAutomaticRegisterSettingIfPossibleCheckBox.Text = "useAutomaticRegisterSettingIfPossible";
            useAutomaticRegisterSettingIfPossibleCheckBox.TextAlign = ContentAlignment.TopLeft;
            useAutomaticRegisterSettingIfPossibleCheckBox.UseVisualStyleBackColor = true;

            automaticOverrideHintLabel.AutoSize = true;
            automaticOverrideHintLabel.Location = new Point(23, 312);
            automaticOverrideHintLabel.Name = "automaticOverrideHintLabel";
            automaticOverrideHintLabel.Size = new Size(389, 13);
            automaticOverrideHintLabel.TabIndex = 5;
            automaticOverrideHintLabel.Text = "TheseValuesMightBeOverriddenByAutomaticallyDeterminedCashRegisterSettings";

            this.AcceptButton = okButton;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = cancelButton;
            this.ClientSize = new Size(634, 372);
            this.Controls.Add(automaticOverrideHintLabel);
            this.Controls.Add(converterSettingGroupBox);
            this.Controls.Add(registerSettingGroupBox);
            this.Controls.Add(databaseSettingGroupBox);
            this.Controls.Add(cancelButton);
            this.Controls.Add(okButton);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataImportSettingsForm";
            this.Text = "Data Import Settings";
            this.Shown += new EventHandler(DataImportSettingsForm_Shown);
            databaseSettingGroupBox.ResumeLayout(false);
            databaseSettingGroupBox.PerformLayout();
            registerSettingGroupBox.ResumeLayout(false);
            registerSettingGroupBox.PerformLayout();
            converterSettingGroupBox.ResumeLayout(false);
            converterSettingGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Builds the controls, then fills both format lists and both maps. The maps are filled
        /// after the lists, which works because only okButton_Click reads them.
        /// </summary>
        public DataImportSettingsForm()
        {
            InitializeComponent();

            // On this first call neither combo box has a selection, so the saved index is -1 and
            // the list stays unselected until a format property is assigned.
            initRegisterDateFormatComboBox();
            initRegisterTimeFormatComboBox();

            dateFormatMap.Add(Trans.DATE_FORMAT_TX.dd_mm_yyyy, RegisterDateFormat.dd_mm_yyyy);
            dateFormatMap.Add(Trans.DATE_FORMAT_TX.mm_dd_yyyy, RegisterDateFormat.mm_dd_yyyy);
            dateFormatMap.Add(Trans.DATE_FORMAT_TX.dd_mm_yy, RegisterDateFormat.dd_mm_yy);
            dateFormatMap.Add(Trans.DATE_FORMAT_TX.mm_dd_yy, RegisterDateFormat.mm_dd_yy);

            timeFormatMap.Add(Trans.TIME_FORMAT_TX.hh_mm_ss, RegisterTimeFormat.hh_mm_ss);
            timeFormatMap.Add(Trans.TIME_FORMAT_TX.hh_mm_ss_am_pm, RegisterTimeFormat.hh_mm_ss_AM_PM);

        }

        /// <summary>
        /// Replaces every placeholder text with its translation. The three settings marked with an
        /// asterisk are the ones that the hint label says automatic register settings may override.
        /// </summary>
        private void initStaticLanguageSpecificTextElements()
        {
            this.Text = Trans.get(Trans.TX.dataImportSettings);

            databaseSettingGroupBox.Text = Trans.get(Trans.TX.databaseSettings);
            ignoreDbConflictsCheckBox.Text = Trans.get(Trans.TX.skipDuplicateDatabaseEntriesSilently);

            converterSettingGroupBox.Text = Trans.get(Trans.TX.converterSettings);
            // The text's {0} is filled with a line break, so this long label spans two lines.
            useAutomaticRegisterSettingIfPossibleCheckBox.Text = String.Format(Trans.get(Trans.TX.useAutomaticRegisterSettingsIfPossible), '\n');
            manualRegisterSerialNumberCheckBox.Text = Trans.get(Trans.TX.useManualRegisterSerialNumber);

            registerSettingGroupBox.Text = Trans.get(Trans.TX.registerSettings);
            functionNumberOnReceiptCancelLabel.Text = Trans.get(Trans.TX.functionNumberOnReceiptCancel);
            useCommaAsDecimalSeparatorCheckBox.Text = Trans.get(Trans.TX.useCommaAsDecimalSeparator) + "*";
            registerDateFormatLabel.Text = Trans.get(Trans.TX.registerDateFormat) + "*";
            registerTimeFormatLabel.Text = Trans.get(Trans.TX.registerTimeFormat) + "*";
            
            automaticOverrideHintLabel.Text = "* ";
            // The placeholder is filled only if the translated text contains {0}; a translation
            // without it is used as it stands.
            automaticOverrideHintLabel.Text += Trans.get(Trans.TX.automaticOverrideHint).Contains("{0}") ? String.Format(Trans.get(Trans.TX.automaticOverrideHint), '\n') : Trans.get(Trans.TX.automaticOverrideHint);

            okButton.Text = Trans.get(Trans.TX.ok);
            cancelButton.Text = Trans.get(Trans.TX.cancel);
        }

        /// <summary>
        /// Rebuilds the date list from the current translations in DATE_FORMAT_TX order, then
        /// restores the previous position, so a rebuild on Shown keeps the format a caller
        /// assigned.
        /// </summary>
        private void initRegisterDateFormatComboBox()
        {
            int currentIndex = registerDateFormatComboBox.SelectedIndex;

            List<string> combobox_dateFormats = new List<string>(4);
            combobox_dateFormats.Add(Trans.get(Trans.DATE_FORMAT_TX.dd_mm_yyyy));
            combobox_dateFormats.Add(Trans.get(Trans.DATE_FORMAT_TX.mm_dd_yyyy));
            combobox_dateFormats.Add(Trans.get(Trans.DATE_FORMAT_TX.dd_mm_yy));
            combobox_dateFormats.Add(Trans.get(Trans.DATE_FORMAT_TX.mm_dd_yy));
            registerDateFormatComboBox.DataSource = combobox_dateFormats;

            registerDateFormatComboBox.SelectedIndex = currentIndex; // reset selection if available
        }

        /// <summary>
        /// Time counterpart of initRegisterDateFormatComboBox, with two entries in TIME_FORMAT_TX
        /// order.
        /// </summary>
        private void initRegisterTimeFormatComboBox()
        {
            int currentIndex = registerTimeFormatComboBox.SelectedIndex;

            List<string> combobox_timeFormats = new List<string>(2);
            combobox_timeFormats.Add(Trans.get(Trans.TIME_FORMAT_TX.hh_mm_ss));
            combobox_timeFormats.Add(Trans.get(Trans.TIME_FORMAT_TX.hh_mm_ss_am_pm));
            registerTimeFormatComboBox.DataSource = combobox_timeFormats;

            registerTimeFormatComboBox.SelectedIndex = currentIndex; // reset selection if available
        }

        /// <summary>
        /// Each setter stores the value and mirrors it into its control. The getter returns the
        /// stored value, which picks up user edits only after Ok.
        /// </summary>
        public bool IgnoreDbConflicts
        {
            get { return ignoreDbConflicts; }
            set { ignoreDbConflicts = value; ignoreDbConflictsCheckBox.Checked = ignoreDbConflicts; }
        }

        public bool UseAutomaticRegisterSettingsIfPossible
        {
            get { return useAutomaticRegisterSettingsIfPossible; }
            set { useAutomaticRegisterSettingsIfPossible = value; useAutomaticRegisterSettingIfPossibleCheckBox.Checked = useAutomaticRegisterSettingsIfPossible; }
        }

        public bool UseManualRegisterSerialNumber
        {
            get { return useManualRegisterSerialNumber; }
            set { useManualRegisterSerialNumber = value; manualRegisterSerialNumberCheckBox.Checked = useManualRegisterSerialNumber; }
        }

        /// <summary>
        /// The setter writes the number as text and okButton_Click parses it back, so the user can
        /// type any text but only an Int32 is accepted.
        /// </summary>
        public int FunctionNumberOnReceiptCancel
        {
            get { return functionNumberOnReceiptCancel; }
            set { functionNumberOnReceiptCancel = value; functionNumberOnReceiptCancelTextBox.Text = functionNumberOnReceiptCancel.ToString(); }
        }

        public bool UseCommaAsDecimalSeparator
        {
            get { return useCommaAsDecimalSeparator; }
            set { useCommaAsDecimalSeparator = value; useCommaAsDecimalSeparatorCheckBox.Checked = useCommaAsDecimalSeparator; }
        }

        /// <summary>
        /// The enum's numeric value is used as the list position, so value n selects entry n of the
        /// list built in initRegisterDateFormatComboBox, and the Shown rebuild restores that
        /// position.
        /// </summary>
        public RegisterDateFormat RegisterDateFormat
        {
            get { return registerDateFormat; }
            set { registerDateFormat = value; registerDateFormatComboBox.SelectedIndex = (int)registerDateFormat; }
        }

        /// <summary>
        /// Uses the same position rule as RegisterDateFormat, over the two time entries.
        /// </summary>
        public RegisterTimeFormat RegisterTimeFormat
        {
            get { return registerTimeFormat; }
            set { registerTimeFormat = value; registerTimeFormatComboBox.SelectedIndex = (int)registerTimeFormat; }
        }

        /// <summary>
        /// Sets the result and closes without touching the backing fields, so the getters keep the
        /// caller's values.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // On failure the dialog stays open and the field keeps its value; the settings are only
            // copied back after a valid number, e.g. "12" gives 12 and "12a" shows the error.
            int functionNumber;
            if (!Int32.TryParse(functionNumberOnReceiptCancelTextBox.Text, out functionNumber))
            {
                MessageBox.Show(Trans.get(Trans.MSG.functionNumberOnReceiptCancelMustBeANumberMsg),Trans.get(Trans.MSG.invalidInputTitle),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // The values are copied from the controls only on Ok, so after Cancel the getters
                // still return what the caller set.
                functionNumberOnReceiptCancel = functionNumber;
                useCommaAsDecimalSeparator = useCommaAsDecimalSeparatorCheckBox.Checked;
                ignoreDbConflicts = ignoreDbConflictsCheckBox.Checked;
                useAutomaticRegisterSettingsIfPossible = useAutomaticRegisterSettingIfPossibleCheckBox.Checked;
                useManualRegisterSerialNumber = manualRegisterSerialNumberCheckBox.Checked;
                // No selection (index -1) falls back to index 0, the DD-MM-YYYY entry. Any other
                // index is cast to the list key and mapped, so 1 gives
                // RegisterDateFormat.mm_dd_yyyy.
                dateFormatMap.TryGetValue((Trans.DATE_FORMAT_TX)(registerDateFormatComboBox.SelectedIndex < 0 ? 0 : registerDateFormatComboBox.SelectedIndex), out registerDateFormat);
                // Same rule for time: -1 becomes 0 (HH:MM:SS), and 1 gives
                // RegisterTimeFormat.hh_mm_ss_AM_PM.
                timeFormatMap.TryGetValue((Trans.TIME_FORMAT_TX)(registerTimeFormatComboBox.SelectedIndex < 0 ? 0 : registerTimeFormatComboBox.SelectedIndex), out registerTimeFormat);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Runs when the form is first displayed. It applies the translated texts and rebuilds both
        /// lists so their entries use the current translations, keeping each selected position set
        /// through the properties before showing.
        /// </summary>
        private void DataImportSettingsForm_Shown(object sender, EventArgs e)
        {
            initStaticLanguageSpecificTextElements();
            initRegisterDateFormatComboBox();
            initRegisterTimeFormatComboBox();
        }
    }
}
