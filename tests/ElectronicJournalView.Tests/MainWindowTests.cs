using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QTranslator;
using Xunit;

namespace ElectronicJournalView.Tests
{
    /// <summary>
    /// The jobs of the main window, built and shown as Program.Main does, with its config folder
    /// (AppInfo.ConfigPath, below XDG_DATA_HOME under Mono) in a new temporary folder. Menu entries
    /// and buttons are driven through their handlers; the dialogs they open are answered as a user
    /// would.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// Journal lines (type 103) as a register writes them: seven invoice lines, one of each kind
        /// of number, and a preliminary line (balance type, no balance invoice number) at the end.
        /// </summary>
        private static readonly string[] JOURNAL = {
            "103;1;1;01-02-2024;10:00:00;1;;;;;1;10000;11;\"Cola\";2;4.00",
            "103;2;1;01-02-2024;10:00:00;1;;;;;1;5000;2;\"Bakery\";1;3.00",
            "103;3;2;02-02-2024;11:00:00;2;5;7;249;\"T1\";2;4000;3;\"Large\";1;0.50",
            "103;4;2;02-02-2024;11:00:00;2;5;7;249;\"T1\";2;1000;4;\"Discount\";1;-1.00",
            "103;5;1;03-02-2024;12:00:00;3;;;;;3;1100;1;\"Void\";-1;-4.00",
            "103;6;1;03-02-2024;12:00:00;3;;;;;3;700;1;\"Cash\";0;10.00",
            "103;7;1;04-02-2024;13:00:00;4;;;;;1;900;2;\"Paid out\";1;-20.00",
            "103;8;1;04-02-2024;14:00:00;5;;;250;\"R9\";1;10000;12;\"Water\";3;6.00",
        };

        private static readonly string stubDir = typeof(MainWindowTests).Assembly
            .GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "FakeRegisterDir").Value;

        /// <summary>
        /// A new temporary folder per test, which Dispose deletes with all its contents.
        /// </summary>
        private readonly string folder = Dialogs.newTempFolder();
        /// <summary>
        /// The environment variable and synchronization context in force before the test, put back
        /// in Dispose.
        /// </summary>
        private readonly string oldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly SynchronizationContext oldContext = SynchronizationContext.Current;
        private readonly List<Process> processes = new List<Process>();
        private MainWindow window;

        static MainWindowTests()
        {
            // Each step of a register read waits on a pool thread (see CommunicationTests).
            ThreadPool.SetMinThreads(32, 32);
        }

        public MainWindowTests()
        {
            // This must come before the first use of AppInfo.ConfigPath below, so the config
            // folder lands under this test's temporary folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(folder, "home"));
            // The background workers report back through the Windows Forms message loop.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // The test host is not beside the program's files, so they are given as the user's
            // copies in the config folder, which the window reads first.
            string beside = AppDomain.CurrentDomain.BaseDirectory;
            // ConfigPath is joined to the file names with no separator added, so it has to end
            // with one.
            foreach (string file in new[] { "dictionary.xml", "languageCountryMap.xml", "EJournalViewHelp_en.chm" })
                File.Copy(Path.Combine(beside, file), AppInfo.ConfigPath + file);
        }

        public void Dispose()
        {
            // A test may already have closed the window, for example through Exit.
            if (window != null && !window.IsDisposed)
                window.Close();
            foreach (Process process in processes)
            {
                if (!process.HasExited)
                    process.Kill();
                process.Dispose();
            }
            // The translator keeps its language outside the window; resetting it stops a language
            // chosen in one test from reaching the next.
            Translator.reset();
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldDataHome);
            SynchronizationContext.SetSynchronizationContext(oldContext);
            // Runs last, after the processes that may hold files in the folder have been killed.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void FirstStartCreatesTheDefaultDatabaseAndShowsDemoNoticeAndHintBox()
        {
            List<string> dialogs = start();

            // The first start creates receipts.db in the config folder.
            Assert.True(File.Exists(AppInfo.ConfigPath + "receipts.db"));
            Assert.Contains("unregistered DEMO version", window.Text);
            // The licence notice comes first, then the hint box.
            Assert.Equal(new[] { "Licence Info", "Hint" }, dialogs.Select(title).ToArray());
            Assert.Equal(new[] { "en", "de" }, language().DropDownItems.Cast<ToolStripItem>().Select(item => item.Text).ToArray());
            // Only the new default database is in the history menu.
            Assert.Single(menu("lastOpenDatabaseFilesToolStripMenuItem").DropDownItems);

            // Not shown again once the user ticks its box, at the next start.
            window.Close();
            // The answer helper ticks the hint box's check box on request; that choice must
            // outlast the close, so that the third start shows only the licence notice.
            start(tickHintBox: true);
            window.Close();
            Assert.Equal(new[] { "Licence Info" }, start().Select(title).ToArray());
        }

        [Fact]
        public void ImportFromFileAsksForTheSerialNumberOnlyWhenTheSettingsSay()
        {
            start();
            // With the setting off, no serial number dialog opens and the two lines are stored
            // with an empty serial.
            Assert.Empty(import(JOURNAL.Take(2)));
            Assert.Equal(new[] { "", "" }, column("RegisterSerialNumber"));

            // Changed in the window's live configuration object, which the next import reads.
            config().importSettings.manualRegisterSerialNumberInput = true;
            // The remaining six lines, among them the preliminary Water line.
            List<string> dialogs = import(JOURNAL.Skip(2), "SN7");
            Assert.Equal(new[] { "serial" }, dialogs.Select(title).ToArray());
            // The preliminary line is not shown while only invoices are.
            Assert.Equal(5, column("RegisterSerialNumber").Count(serial => serial == "SN7"));
        }

        [Fact]
        public void NewChangeAndLastOpenedDatabases()
        {
            start();
            import(JOURNAL);
            // The default database opened at start, which now holds the imported lines.
            string first = config().databaseFileName;
            string second = Path.Combine(folder, "second.db");

            // The file dialog is answered with the new path.
            answer(() => call("newDatabaseToolStripMenuItem_Click", null, EventArgs.Empty), second);
            waitForGrid();
            Assert.True(File.Exists(second));
            Assert.Contains(second, window.Text);
            Assert.Empty(rows());
            // History entries are named by their path, newest first.
            Assert.Equal(new[] { second, first }, menu("lastOpenDatabaseFilesToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Select(item => item.Name).ToArray());

            answer(() => call("changeDatabaseToolStripMenuItem_Click", null, EventArgs.Empty), first);
            waitForGrid();
            // Back on the first database, which shows the seven invoice lines with the preliminary
            // one hidden.
            Assert.Equal(7, rows().Count);

            // After switching back, the history reads first, second, so entry 1 is the second
            // database again.
            call("databaseFileNameHistory_Click", menu("lastOpenDatabaseFilesToolStripMenuItem").DropDownItems[1], EventArgs.Empty);
            waitForGrid();
            Assert.Contains(second, window.Text);
            Assert.Empty(rows());
        }

        [Fact]
        public void LoadFromRegisterOverLanAndCom()
        {
            start();
            // A loopback address of its own: the register n is reached at the IP plus n-1, port 2030.
            string ip = "127.0." + new Random().Next(1, 250) + "." + new Random().Next(1, 250);
            // Its sample journal carries serial 20240117, which the next check counts.
            startRegister("r1.txt", "--udp " + ip + ":2030");
            ConfigurationWrapper.RegisterConnectionConfig connection = config().registerConnectionConfig;
            connection.registerConnectionType = ConfigurationWrapper.RegisterConnectionType.LAN;
            connection.ipAddress = ip;
            // Register 1, reached at the address itself.
            connection.lanWanRegisterNumbers[0] = true;

            // No messages appear, and all six lines of the sample carry its serial.
            Assert.Empty(loadFromRegister());
            Assert.Equal(6, column("RegisterSerialNumber").Count(serial => serial == "20240117"));

            // The serial number asked for in front of the main window.
            config().importSettings.manualRegisterSerialNumberInput = true;
            // The entry has no off-the-UI-thread suffix, so the dialog was created on the UI
            // thread.
            Assert.Equal(new[] { "serial: SN9" }, loadFromRegister("SN9"));
            Assert.Equal(6, column("RegisterSerialNumber").Count(serial => serial == "SN9"));
            config().importSettings.manualRegisterSerialNumberInput = false;

            string programSide = Path.Combine(folder, "ttyUSB0");
            string registerSide = Path.Combine(folder, "ttyUSB1");
            // socat joins two raw pseudo-terminals with echo off, linked into the temporary
            // folder: one end for the program and one for the register.
            processes.Add(Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + programSide + " pty,raw,echo=0,link=" + registerSide) { UseShellExecute = false }));
            // Waits up to 50 × 100 ms for both links to appear before anything opens them.
            for (int i = 0; i < 50 && !(File.Exists(programSide) && File.Exists(registerSide)); i++)
                Thread.Sleep(100);
            // With a login, which the register does not answer.
            startRegister("r2.txt", "--serial " + registerSide + " --password 1234", "20240118");
            connection.registerConnectionType = ConfigurationWrapper.RegisterConnectionType.COM;
            connection.comPortName = programSide;
            // The same password the register was started with, stored encrypted.
            connection.setAndEncryptPassword("1234");

            Assert.Empty(loadFromRegister());
            Assert.Equal(6, column("RegisterSerialNumber").Count(serial => serial == "20240118"));
        }

        [Fact]
        public void CsvExportWritesTheRowsShownInTheirOrder()
        {
            start();
            import(JOURNAL);
            string file = Path.Combine(folder, "export.csv");
            // Sorts by Amount in ascending order first, so the export follows that order.
            call("dataGridView_ColumnHeaderMouseClick", null, header("Amount"));

            answer(() => call("cSVExportToolStripMenuItem_Click", null, EventArgs.Empty), file);
            // The export runs on a background worker, and the loop waits for it to finish.
            pump(() => !worker("backgroundWorker_exportRecordData").IsBusy);

            string[] lines = File.ReadAllLines(file);
            // A header line plus the seven visible lines; the preliminary line is not exported.
            Assert.Equal(8, lines.Length);
            Assert.StartsWith("invoiceType;RegisterSerialNumber;SoleRegisterNumber;Timestamp;", lines[0]);
            // Field 16 is the function text. In ascending amounts: Paid out -20.00, Void -4.00,
            // Discount -1.00, Large 0.50.
            Assert.Equal(new[] { "\"Paid out\"", "\"Void\"", "\"Discount\"", "\"Large\"" }, lines.Skip(1).Take(4).Select(line => line.Split(';')[16]).ToArray());
            // The timestamp is written as yyyy-MM-dd HH:mm:ss.
            Assert.Contains(";2024-02-04 13:00:00;", lines[1]);
        }

        [Fact]
        public void ApplyAndResetWithEachFilterGroup()
        {
            start();
            import(JOURNAL, "SNA");
            // Each pair sets one filter group and gives the rows it must leave: Cola alone, the
            // four lines of receipts 2 and 3, the one Cash tender, the two table lines with
            // balance type 249, and the two lines of the second journal day.
            var groups = new List<Tuple<Action, int>> {
                filter(1, "functionTextTextBox", "Cola"),
                filter(4, "receiptNumberLowTextBox", "2", "receiptNumberUpTextBox", "3"),
                filter(1, "tenderNumberLowTextBox", "1"),
                Tuple.Create<Action, int>(() => control<CheckBox>("balanceTypeTableCheckBox").Checked = true, 2),
                Tuple.Create<Action, int>(() =>
                {
                    control<DateTimePicker>("timestampLowDateTimePicker").Value = new DateTime(2024, 2, 2);
                    control<DateTimePicker>("timestampUpDateTimePicker").Value = new DateTime(2024, 2, 2, 23, 59, 0);
                    control<CheckBox>("timestampFilterActive").Checked = true;
                }, 2),
            };
            foreach (Tuple<Action, int> group in groups)
            {
                // Apply, check, then reset before the next group, so each group is tested alone
                // against all seven lines.
                group.Item1();
                call("applyButton_Click", null, EventArgs.Empty);
                waitForGrid();
                Assert.Equal(group.Item2, rows().Count);

                call("resetFilterButton_Click", null, EventArgs.Empty);
                waitForGrid();
                Assert.Equal(7, rows().Count);
            }

            // Invalid input is refused with the filter's title, and nothing is filtered.
            control<TextBox>("clerkNumberTextBox").Text = "x";
            // The message box is answered and recorded as its title and text.
            List<string> messages = answer(() => call("applyButton_Click", null, EventArgs.Empty));
            Assert.Equal(new[] { "Invalid filter: Invalid filter input for 'Clerk No. Filter'!" }, messages);
        }

        [Fact]
        public void AndOrLinkingAndInvoicesOnly()
        {
            start();
            import(JOURNAL);
            // Clerk 3 and article 11 or above: clerk 3 only has Void and Cash, neither of them an
            // article, so nothing matches.
            control<TextBox>("clerkNumberTextBox").Text = "3";
            control<TextBox>("articleNumberLowTextBox").Text = "11";
            call("applyButton_Click", null, EventArgs.Empty);
            waitForGrid();
            Assert.Empty(rows());

            // Checking the radio button reloads the grid by itself; with or, Cola (article 11)
            // joins Void and Cash.
            control<RadioButton>("orLinkingRadioButton").Checked = true;
            waitForGrid();
            Assert.Equal(new[] { "Cola", "Void", "Cash" }, column("FunctionText"));

            // Water is article 12 but preliminary, so it appears once invoices-only is off.
            control<CheckBox>("invoiceOnlyCheckBox").Checked = false;
            waitForGrid();
            Assert.Equal(new[] { "Cola", "Void", "Cash", "Water" }, column("FunctionText"));

            // A receipt whose invoice type is a database null is drawn like an invoice.
            using (SQLiteCommand command = field<SQLiteConnection>("dbConnection").CreateCommand())
            {
                // Changed directly in the database through the window's own connection, without
                // going through an import.
                command.CommandText = "update receipt set invoiceType = null where ReceiptNumber = 5";
                command.ExecuteNonQuery();
            }
            call("applyButton_Click", null, EventArgs.Empty);
            waitForGrid();
            // Refresh makes the grid paint its rows, so the drawing code meets the null value.
            control<DataGridView>("dataGridView").Refresh();
            Assert.Equal(4, control<DataGridView>("dataGridView").Rows.Count);
        }

        [Fact]
        public void SortByColumnHeaderAndShowOrHideColumns()
        {
            start();
            import(JOURNAL);
            DataGridView grid = control<DataGridView>("dataGridView");

            // The first header click sorts in ascending order, so Paid out at -20 comes first.
            call("dataGridView_ColumnHeaderMouseClick", null, header("Amount"));
            Assert.Equal("-20", Convert.ToString(rows()[0]["Amount"]));
            Assert.Equal("Amount", grid.SortedColumn.Name);
            // A second click reverses the order, so Cash at 10 comes first.
            call("dataGridView_ColumnHeaderMouseClick", null, header("Amount"));
            Assert.Equal(SortOrder.Descending, grid.SortOrder);
            Assert.Equal("10", Convert.ToString(rows()[0]["Amount"]));
            // A reload keeps the order.
            call("applyButton_Click", null, EventArgs.Empty);
            waitForGrid();
            Assert.Equal("10", Convert.ToString(rows()[0]["Amount"]));

            // The check box shows or hides its column at once, with no apply needed.
            control<CheckBox>("amountVisibleCheckBox").Checked = false;
            Assert.False(grid.Columns["Amount"].Visible);
            control<CheckBox>("amountVisibleCheckBox").Checked = true;
            Assert.True(grid.Columns["Amount"].Visible);
        }

        [Fact]
        public void StatisticsPanelCountsTheLinesOfTheTickedKinds()
        {
            start();
            import(JOURNAL);
            // Articles, departments, modifiers, discounts and corrections count by default.
            Assert.Equal(new[] { "5", "3", "4" }, new[] { text("sumLinesTextBox"), text("sumReceiptsTextBox"), text("sumQuantityTextBox") });

            // Default trace: Cola 2, Bakery 1, Large 1, Discount 1 and Void -1 give 5 lines on
            // receipts 1 to 3 with quantity 4. Dropping articles removes Cola, and adding tenders
            // brings in Cash with quantity 0 on receipt 3, which gives 5 lines, 3 receipts and
            // quantity 2.
            control<CheckBox>("articleNumberUsedOnStatisticsCheckBox").Checked = false;
            control<CheckBox>("tenderNumberUsedOnStatisticsCheckBox").Checked = true;
            waitForGrid();
            Assert.Equal(new[] { "5", "3", "2" }, new[] { text("sumLinesTextBox"), text("sumReceiptsTextBox"), text("sumQuantityTextBox") });
            // These check boxes change only the statistics; the grid still holds all seven lines.
            Assert.Equal(7, rows().Count);
        }

        [Fact]
        public void FilterProfilesAddSaveSelectRemoveAndPredefined()
        {
            start();
            import(JOURNAL);
            ComboBox profiles = control<ComboBox>("profilesComboBox");
            // The window's profile store, read to see which profile is current.
            MainWindow.MainWindowProfiles windowProfiles = field<MainWindow.MainWindowProfiles>("mainWindowProfiles");

            profiles.Text = "Mine";
            // Adds a profile named by the combo box text and makes it the current one.
            call("addFilterProfileButton_Click", null, EventArgs.Empty);
            Assert.Equal("Mine", windowProfiles.getCurrentProfileKey());
            control<TextBox>("clerkNumberTextBox").Text = "3";
            control<TextBox>("tenderNumberLowTextBox").Text = "1";
            call("applyButton_Click", null, EventArgs.Empty);
            // Saves the applied filter into the current profile.
            call("saveFilterProfileButton_Click", null, EventArgs.Empty);
            waitForGrid();

            // Selecting Default empties the form and the filter.
            profiles.SelectedItem = "Default";
            waitForGrid();
            Assert.Equal(7, rows().Count);
            Assert.Equal("", control<TextBox>("clerkNumberTextBox").Text);
            Assert.Equal("", control<TextBox>("tenderNumberLowTextBox").Text);
            profiles.SelectedItem = "Mine";
            waitForGrid();
            // Clerk 3 and tender 1 together leave only Cash.
            Assert.Equal(new[] { "Cash" }, column("FunctionText"));
            Assert.Equal("3", control<TextBox>("clerkNumberTextBox").Text);
            Assert.Equal("1", control<TextBox>("tenderNumberLowTextBox").Text);

            // Removing the current profile switches to + Correction, and the configuration records
            // that choice.
            call("removeFilterProfileButton_Click", null, EventArgs.Empty);
            waitForGrid();
            Assert.DoesNotContain("Mine", windowProfiles.getProfileKeys());
            Assert.Equal("+ Correction", windowProfiles.getCurrentProfileKey());
            Assert.Equal("+ Correction", config().selectedProfileName);

            // The predefined paid out/received on account profile: its filter and columns.
            profiles.SelectedItem = "+ PO RA";
            waitForGrid();
            // + PO RA leaves only the Paid out line, hides the article column and puts 0 in the
            // lower paid-out/received-on-account bound.
            Assert.Equal(new[] { "Paid out" }, column("FunctionText"));
            Assert.False(control<DataGridView>("dataGridView").Columns["ArticleNumber"].Visible);
            Assert.Equal("0", control<TextBox>("poRaNumberLowTextBox").Text);
        }

        [Fact]
        public void LanguageButtonSwitchesTheTextsAndTellsTheOtherWindows()
        {
            start();
            // Opens Tops and Flops first, so another window is there to be told of the change.
            call("topsFlopsToolStripMenuItem_Click", null, EventArgs.Empty);
            TopsFlopsForm topsFlops = field<TopsFlopsForm>("topsFlopForm");
            int languageEvents = 0;
            // onLanguageChange is static, so the listener is removed in finally to keep later
            // tests from being counted.
            MainWindow.LanguageUpdate listener = () => languageEvents++;
            MainWindow.onLanguageChange += listener;
            try
            {
                ToolStripItem german = language().DropDownItems.Cast<ToolStripItem>().Single(item => item.Text == "de");
                // Clicks the de entry of the language drop-down, as a user would.
                call("toolStripDropDownButton_DropDownItemClicked", language(), new ToolStripItemClickedEventArgs(german));
            }
            finally
            {
                MainWindow.onLanguageChange -= listener;
            }

            // One event for one switch.
            Assert.Equal(1, languageEvents);
            Assert.Equal("&Programm", menu("programToolStripMenuItem").Text);
            Assert.Equal("Kassen-SN", control<DataGridView>("dataGridView").Columns["RegisterSerialNumber"].HeaderText);
            Assert.Equal("Filter Artikel-Nr.", control<GroupBox>("articleNumberGroupBox").Text);
            Assert.Equal("de", config().language);
            Assert.Equal("Tops und Flops", topsFlops.Text);
            topsFlops.Close();
        }

        [Fact]
        public void HelpHandsTheHelpFileToTheViewer()
        {
            start();
            string viewer = Path.Combine(folder, "viewer");
            string shown = Path.Combine(folder, "shown");
            // A shell script stands in for the help viewer and writes its first argument to the
            // shown file.
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" > \"" + shown + "\"\n");
            Process.Start("chmod", "+x \"" + viewer + "\"").WaitForExit();
            // The window starts the viewer named by MONO_HELP_VIEWER; the variable is cleared in
            // finally.
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            try
            {
                call("helpToolStripMenuItem_Click", null, EventArgs.Empty);
                // The viewer runs as its own process, so the loop waits until the file appears.
                pump(() => File.Exists(shown));
            }
            finally
            {
                Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", null);
            }

            string helpFile = File.ReadAllText(shown).Trim();
            Assert.EndsWith("EJournalViewHelp_en.chm", helpFile);
            // The viewer received the path of a file that exists, and the window stays open.
            Assert.True(File.Exists(helpFile));
            Assert.True(window.Visible);
        }

        [Fact]
        public void SettingsAreSavedAtExitAndRestoredAtTheNextStart()
        {
            start();
            string database = Path.Combine(folder, "kept.db");
            // Creates kept.db, which becomes the current database.
            answer(() => call("newDatabaseToolStripMenuItem_Click", null, EventArgs.Empty), database);
            control<ComboBox>("profilesComboBox").Text = "Mine";
            call("addFilterProfileButton_Click", null, EventArgs.Empty);
            // setLanguage is called directly with the language key.
            call("setLanguage", "de");
            window.Size = new System.Drawing.Size(900, 700);
            // Exit saves the settings and disposes the window.
            call("exitToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.True(window.IsDisposed);
            // Without this reset the old language would still be set; the next start must read de
            // from the saved settings.
            Translator.reset();

            start();
            Assert.Equal("de", Translator.getLanguageKey());
            Assert.Equal("Mine", control<ComboBox>("profilesComboBox").Text);
            Assert.Contains(database, window.Text);
            Assert.Equal(new System.Drawing.Size(900, 700), window.Size);
        }

        [Fact]
        public void DirectDatabaseAccessOnlyWhenTheConfigurationEnablesIt()
        {
            start();
            Assert.False(control<Button>("dbAccessButton").Visible);
            // Changed only in memory; closing the window saves it, so the next start shows the
            // button.
            config().debugAndDevelop.directDbAccess = true;
            window.Close();

            start();
            Button button = control<Button>("dbAccessButton");
            Assert.True(button.Visible);
            button.PerformClick();
            // The button opens exactly one DbAccess form, which is closed here.
            Form dbAccess = Application.OpenForms.Cast<Form>().Single(form => form is DbAccess);
            dbAccess.Close();
        }

        [Fact]
        public void DemoVersionReadsAtMostTheLinesLimit()
        {
            start();
            Assert.False(AppInfo.LicenceIsValid);
            // Twenty lines more than the demo limit, each one its own receipt.
            IEnumerable<string> lines = Enumerable.Range(1, AppInfo.DemoReceiptLinesLimit + 20)
                .Select(n => "103;" + n + ";1;01-02-2024;10:00:00;" + n + ";;;;;1;10000;11;\"Cola\";1;1.00");

            List<string> messages = import(lines);

            // Only as many lines as the limit allows are stored and shown.
            Assert.Equal(AppInfo.DemoReceiptLinesLimit, rows().Count);
            Assert.Contains(messages, message => message.StartsWith("Licence Info: The lines limit was reached"));
        }

        #region helpers

        /// <summary>
        /// Builds and shows the window as Program.Main does and answers the dialogs of its start
        /// (the demo notice, the hint box); returns them as "title: text".
        /// </summary>
        private List<string> start(bool tickHintBox = false)
        {
            // The field keeps the latest window for the other helpers and for Dispose.
            window = new MainWindow();
            List<string> dialogs = answer(() =>
            {
                // Show runs inside answer, because the start dialogs open while this loop pumps.
                window.Show();
                // Waits until the first read is done or the window has gone.
                pump(() => !window.Visible || !worker("backgroundWorker_getRecordFromDb").IsBusy);
                // The Shown event and its dialogs come through the message loop.
                for (int i = 0; i < 10; i++)
                    pump(() => false, 20);
            }, tickHintBox: tickHintBox);
            waitForGrid();
            return dialogs;
        }

        /// <summary>
        /// Imports the lines through the menu's Import from file; the serial number, when asked for,
        /// is answered with serial.
        /// </summary>
        private List<string> import(IEnumerable<string> lines, string serial = null)
        {
            // A unique file name per call, so several imports in one test do not collide.
            string file = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllLines(file, lines);
            // The setting is turned on only when a serial is given, with |= leaving an already set
            // flag alone, and it is put back afterwards.
            bool before = config().importSettings.manualRegisterSerialNumberInput;
            config().importSettings.manualRegisterSerialNumberInput |= serial != null;
            List<string> dialogs = answer(() =>
            {
                call("importFromFileToolStripMenuItem_Click", null, EventArgs.Empty);
                // Waits for the import worker, then for the grid reload.
                pump(() => !worker("backgroundWorker_putRecordIntoDb").IsBusy);
                waitForGrid();
            }, file, serial);
            config().importSettings.manualRegisterSerialNumberInput = before;
            return dialogs;
        }

        /// <summary>
        /// Starts the stand-in register on a copy of its sample journal, under the given serial
        /// number when one is given.
        /// </summary>
        private void startRegister(string journal, string arguments, string serial = null)
        {
            string path = Path.Combine(folder, journal);
            string sample = File.ReadAllText(stubDir + "journal.txt");
            // Only ;20240117; is replaced, so the serial changes only where it fills a whole
            // field.
            File.WriteAllText(path, serial == null ? sample : sample.Replace(";20240117;", ";" + serial + ";"));
            // Standard output is redirected so the register's first line can be read below.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + stubDir + "FakeRegister.exe\" --journal \"" + path + "\" " + arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            info.EnvironmentVariables["LD_PRELOAD"] = stubDir + "ptymodem.so";
            Process register = Process.Start(info);
            processes.Add(register);
            // Blocks until the register prints its first line, so it is listening before the
            // window connects.
            Assert.StartsWith("Listening on", register.StandardOutput.ReadLine());
        }

        /// <summary>
        /// The menu's Import from register; returns the messages shown and checks the progress
        /// window's end state.
        /// </summary>
        private List<string> loadFromRegister(string serial = null)
        {
            List<string> messages = answer(() =>
            {
                call("loadFromRegisterToolStripMenuItem_Click", null, EventArgs.Empty);
                // A register read can take long, so this wait allows 30 s.
                pump(() => !worker("backgroundWorker_loadFromRegister").IsBusy, 30000);
                waitForGrid();
            }, serial: serial);
            LoadFromRegisterForm progress = field<LoadFromRegisterForm>("loadFromRegisterForm");
            // The progress window must end showing Finished., and it is closed here as a user
            // would close it.
            Assert.Equal("Finished.", progress.Controls.Find("statusLabel", true).Single().Text);
            progress.Close();
            return messages;
        }

        /// <summary>
        /// A filter group's input (text boxes and their texts) with the rows it leaves.
        /// </summary>
        private Tuple<Action, int> filter(int expectedRows, params string[] boxesAndTexts)
        {
            return Tuple.Create<Action, int>(() =>
            {
                // Even entries are control names, and the odd entries are the texts to put in
                // them.
                for (int i = 0; i < boxesAndTexts.Length; i += 2)
                    control<TextBox>(boxesAndTexts[i]).Text = boxesAndTexts[i + 1];
            }, expectedRows);
        }

        /// <summary>
        /// Runs the action and answers the modal dialogs it opens: a file dialog with path, the
        /// serial number dialog with serial, the hint box (its box ticked on request), a message
        /// box with its first button. Returns each as "title: text".
        /// </summary>
        private List<string> answer(Action action, string path = null, string serial = null, bool tickHintBox = false)
        {
            List<string> dialogs = new List<string>();
            Dialogs.startFileDialogsInAnExistingFolder();
            // A Windows Forms timer ticks on the UI thread even inside a modal dialog's own
            // message loop, so it can answer dialogs while the action is blocked in ShowDialog.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // ToArray takes a copy, because answering a dialog closes it and changes OpenForms
                // during the loop.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToArray())
                {
                    // A file dialog appears as a form whose private owner field holds the
                    // FileDialog.
                    object owner = Dialogs.field(dialog, "owner");
                    if (owner is FileDialog)
                    {
                        ((ComboBox)Dialogs.field(owner, "fileNameComboBox")).Text = path;
                        ((Button)Dialogs.field(owner, "openSaveButton")).PerformClick();
                        // Its open or save button closes the dialog, and the dialog is not
                        // recorded.
                        continue;
                    }
                    if (dialog is RegisterSerialNumberInputForm)
                    {
                        ((RegisterSerialNumberInputForm)dialog).RegisterSerialNumber = serial;
                        // The suffix appears when the dialog was built on a different thread from
                        // the one the timer runs on.
                        dialogs.Add("serial: " + serial + (dialog.InvokeRequired ? " (off the UI thread)" : ""));
                    }
                    else if (dialog is HintBoxForm)
                    {
                        ((CheckBox)dialog.Controls.Find("doNotShowAgainCheckBox", true).Single()).Checked = tickHintBox;
                        dialogs.Add(dialog.Text + ": ");
                    }
                    else
                        dialogs.Add(dialog.Text + ": " + Dialogs.field(dialog, "msgbox_text"));
                    // Setting DialogResult ends the dialog's modal loop and closes it.
                    dialog.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposing stops the timer, so a later step's dialogs are not answered by this
                // one.
                timer.Dispose();
            }
            return dialogs;
        }

        private static string title(string dialog)
        {
            // Every recorded entry contains ': ', so IndexOf never returns -1 here.
            return dialog.Substring(0, dialog.IndexOf(':'));
        }

        /// <summary>
        /// Runs the message loop until done() holds; fails after timeoutMs (unless done never can).
        /// </summary>
        private static void pump(Func<bool> done, int timeoutMs = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // On timeout the loop just ends without an error; with done always false it pumps for
            // timeoutMs, as start does with 20 ms.
            while (!done() && watch.ElapsedMilliseconds < timeoutMs)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Waits for the read worker, including a reload asked for while it ran.
        /// </summary>
        private void waitForGrid()
        {
            // A reload asked for while the worker ran sets immediatelyReloadFromDb, so the wait
            // covers both the worker and that flag.
            pump(() => !worker("backgroundWorker_getRecordFromDb").IsBusy && !field<bool>("immediatelyReloadFromDb"));
            // Lets pending messages run so a requested reload can start before the second wait.
            Application.DoEvents();
            pump(() => !worker("backgroundWorker_getRecordFromDb").IsBusy);
        }

        private List<DataRowView> rows()
        {
            DataTable table = (DataTable)control<DataGridView>("dataGridView").DataSource;
            // DefaultView applies the grid's sort, so rows come in the order shown; with no data
            // source, the list is empty.
            return table == null ? new List<DataRowView>() : table.DefaultView.Cast<DataRowView>().ToList();
        }

        private List<string> column(string name)
        {
            return rows().Select(row => Convert.ToString(row[name])).ToList();
        }

        private DataGridViewCellMouseEventArgs header(string column)
        {
            // Row index -1 marks a column header cell.
            return new DataGridViewCellMouseEventArgs(control<DataGridView>("dataGridView").Columns[column].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        private string text(string name)
        {
            return control<TextBox>(name).Text;
        }

        private ConfigurationWrapper config()
        {
            return field<ConfigurationWrapper>("config");
        }

        private BackgroundWorker worker(string name)
        {
            return field<BackgroundWorker>(name);
        }

        private ToolStripMenuItem menu(string name)
        {
            return field<ToolStripMenuItem>(name);
        }

        private ToolStripDropDownButton language()
        {
            return field<ToolStripDropDownButton>("toolStripLanguageDropDownButton");
        }

        private T control<T>(string name) where T : Control
        {
            return field<T>(name);
        }

        private T field<T>(string name)
        {
            // GetField returns null for an unknown name, and calling GetValue on that null throws
            // a NullReferenceException.
            return (T)typeof(MainWindow).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
        }

        private object call(string method, params object[] arguments)
        {
            // Invokes a private instance method; any exception it throws arrives wrapped in a
            // TargetInvocationException.
            return typeof(MainWindow).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, arguments);
        }

        #endregion helpers
    }
}
