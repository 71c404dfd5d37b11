namespace ElectronicJournalView
{
    partial class MainWindow
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.programToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadFromRegisterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.newDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lastOpenDatabaseFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importFromFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cSVExportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.topsFlopsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.receiptCountToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.comSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataImportSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.infoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.emptyToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.versionToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripLanguageDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.mainWindowControlsSplitContainer = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.registerSerialFilterTextBox = new System.Windows.Forms.TextBox();
            this.registerSerialVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.registerSerialGroupBox = new System.Windows.Forms.GroupBox();
            this.registerNumberTextBox = new System.Windows.Forms.TextBox();
            this.registerNumberVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.registerNumberGroupBox = new System.Windows.Forms.GroupBox();
            this.timestampLowDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.timestampUpDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.timestampFilterActive = new System.Windows.Forms.CheckBox();
            this.timestampVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.TimestampGroupBox = new System.Windows.Forms.GroupBox();
            this.receiptNumberLowTextBox = new System.Windows.Forms.TextBox();
            this.receiptNumberUpTextBox = new System.Windows.Forms.TextBox();
            this.receiptNumberVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.receiptNumberGroupBox = new System.Windows.Forms.GroupBox();
            this.balanceInvoiceNumberLowTextBox = new System.Windows.Forms.TextBox();
            this.balanceInvoiceNumberUpTextBox = new System.Windows.Forms.TextBox();
            this.balanceInvoiceNumberVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.balanceInvoiceNumberGroupBox = new System.Windows.Forms.GroupBox();
            this.balanceTypeCheckboxesTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.balanceTypeUnknownCheckBox = new System.Windows.Forms.CheckBox();
            this.balanceTypeTableCheckBox = new System.Windows.Forms.CheckBox();
            this.balanceTypeRoomCheckBox = new System.Windows.Forms.CheckBox();
            this.balanceTypeAccountCheckBox = new System.Windows.Forms.CheckBox();
            this.balanceTypeVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.balanceTypeGroupBox = new System.Windows.Forms.GroupBox();
            this.balanceNumberTextBox = new System.Windows.Forms.TextBox();
            this.balanceNumberVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.balanceNumberGroupBox = new System.Windows.Forms.GroupBox();
            this.clerkNumberTextBox = new System.Windows.Forms.TextBox();
            this.clerkNumberVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.clerkNumberGroupBox = new System.Windows.Forms.GroupBox();
            this.salespersonNumberTextBox = new System.Windows.Forms.TextBox();
            this.salespersonNumberVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.salespersonNumberGroupBox = new System.Windows.Forms.GroupBox();
            this.functionTextTextBox = new System.Windows.Forms.TextBox();
            this.functionTextVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.functionTextGroupBox = new System.Windows.Forms.GroupBox();
            this.articleNumberLowTextBox = new System.Windows.Forms.TextBox();
            this.articleNumberUpTextBox = new System.Windows.Forms.TextBox();
            this.articleNumberVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.articleNumberUsedOnStatisticsCheckBox = new System.Windows.Forms.CheckBox();
            this.articleNumberGroupBox = new System.Windows.Forms.GroupBox();
            this.departmentNumberLowTextBox = new System.Windows.Forms.TextBox();
            this.departmentNumberUpTextBox = new System.Windows.Forms.TextBox();
            this.departmentNumberVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.departmentNumberUsedOnStatisticsCheckBox = new System.Windows.Forms.CheckBox();
            this.departmentNumberGroupBox = new System.Windows.Forms.GroupBox();
            this.modifierNumberLowTextBox = new System.Windows.Forms.TextBox();
            this.modifierNumberUpTextBox = new System.Windows.Forms.TextBox();
            this.modifierNumberVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.modifierNumberUsedOnStatisticsCheckBox = new System.Windows.Forms.CheckBox();
            this.modifierNumberGroupBox = new System.Windows.Forms.GroupBox();
            this.discountNumberLowTextBox = new System.Windows.Forms.TextBox();
            this.discountNumberUpTextBox = new System.Windows.Forms.TextBox();
            this.discountNumberVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.discountNumberUsedOnStatisticsCheckBox = new System.Windows.Forms.CheckBox();
            this.discountNumberGroupBox = new System.Windows.Forms.GroupBox();
            this.correctionNumberLowTextBox = new System.Windows.Forms.TextBox();
            this.correctionNumberUpTextBox = new System.Windows.Forms.TextBox();
            this.correctionNumberVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.correctionNumberUsedOnStatisticsCheckBox = new System.Windows.Forms.CheckBox();
            this.correctionNumberGroupBox = new System.Windows.Forms.GroupBox();
            this.tenderNumberLowTextBox = new System.Windows.Forms.TextBox();
            this.tenderNumberUpTextBox = new System.Windows.Forms.TextBox();
            this.tenderNumberVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.tenderNumberUsedOnStatisticsCheckBox = new System.Windows.Forms.CheckBox();
            this.tenderNumberGroupBox = new System.Windows.Forms.GroupBox();
            this.poRaNumberLowTextBox = new System.Windows.Forms.TextBox();
            this.poRaNumberUpTextBox = new System.Windows.Forms.TextBox();
            this.poRaNumberVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.poRaNumberUsedOnStatisticsCheckBox = new System.Windows.Forms.CheckBox();
            this.poRaNumberGroupBox = new System.Windows.Forms.GroupBox();
            this.quantityLowTextBox = new System.Windows.Forms.TextBox();
            this.quantityUpTextBox = new System.Windows.Forms.TextBox();
            this.quantityVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.quantityGroupBox = new System.Windows.Forms.GroupBox();
            this.amountLowTextBox = new System.Windows.Forms.TextBox();
            this.amountUpTextBox = new System.Windows.Forms.TextBox();
            this.amountVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.amountGroupBox = new System.Windows.Forms.GroupBox();
            this.secondFilterTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.invoiceOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.filterLinkingTypeGroupBox = new System.Windows.Forms.GroupBox();
            this.andLinkingRadioButton = new System.Windows.Forms.RadioButton();
            this.orLinkingRadioButton = new System.Windows.Forms.RadioButton();
            this.buttonsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.applyButton = new System.Windows.Forms.Button();
            this.resetFilterButton = new System.Windows.Forms.Button();
            this.dbAccessButton = new System.Windows.Forms.Button();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.statisticsAndProfilesTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.statisticsGroupBox = new System.Windows.Forms.GroupBox();
            this.statisticsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.sumLinesLabel = new System.Windows.Forms.Label();
            this.sumLinesTextBox = new System.Windows.Forms.TextBox();
            this.sumReceiptsLabel = new System.Windows.Forms.Label();
            this.sumReceiptsTextBox = new System.Windows.Forms.TextBox();
            this.sumQuantityLabel = new System.Windows.Forms.Label();
            this.sumQuantityTextBox = new System.Windows.Forms.TextBox();
            this.sumAmountLabel = new System.Windows.Forms.Label();
            this.sumAmountTextBox = new System.Windows.Forms.TextBox();
            this.avgQtyLabel = new System.Windows.Forms.Label();
            this.avgQtyTextBox = new System.Windows.Forms.TextBox();
            this.avgAmountLabel = new System.Windows.Forms.Label();
            this.avgAmountTextBox = new System.Windows.Forms.TextBox();
            this.avgQtyPerReceiptLabel = new System.Windows.Forms.Label();
            this.avgQtyPerReceiptTextBox = new System.Windows.Forms.TextBox();
            this.avgAmountPerReceiptLabel = new System.Windows.Forms.Label();
            this.avgAmountPerReceiptTextBox = new System.Windows.Forms.TextBox();
            this.profilesGroupBox = new System.Windows.Forms.GroupBox();
            this.profilesTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.profilesComboBox = new System.Windows.Forms.ComboBox();
            this.saveFilterProfileButton = new System.Windows.Forms.Button();
            this.addFilterProfileButton = new System.Windows.Forms.Button();
            this.removeFilterProfileButton = new System.Windows.Forms.Button();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.backgroundWorker_getRecordFromDb = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker_putRecordIntoDb = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker_exportRecordData = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker_loadFromRegister = new System.ComponentModel.BackgroundWorker();
            this.mainMenuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.registerSerialGroupBox.SuspendLayout();
            this.registerNumberGroupBox.SuspendLayout();
            this.TimestampGroupBox.SuspendLayout();
            this.receiptNumberGroupBox.SuspendLayout();
            this.balanceInvoiceNumberGroupBox.SuspendLayout();
            this.balanceTypeCheckboxesTableLayoutPanel.SuspendLayout();
            this.balanceTypeGroupBox.SuspendLayout();
            this.balanceNumberGroupBox.SuspendLayout();
            this.clerkNumberGroupBox.SuspendLayout();
            this.salespersonNumberGroupBox.SuspendLayout();
            this.functionTextGroupBox.SuspendLayout();
            this.articleNumberGroupBox.SuspendLayout();
            this.departmentNumberGroupBox.SuspendLayout();
            this.modifierNumberGroupBox.SuspendLayout();
            this.discountNumberGroupBox.SuspendLayout();
            this.correctionNumberGroupBox.SuspendLayout();
            this.tenderNumberGroupBox.SuspendLayout();
            this.poRaNumberGroupBox.SuspendLayout();
            this.quantityGroupBox.SuspendLayout();
            this.amountGroupBox.SuspendLayout();
            this.secondFilterTableLayoutPanel.SuspendLayout();
            this.filterLinkingTypeGroupBox.SuspendLayout();
            this.buttonsTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.statisticsAndProfilesTableLayoutPanel.SuspendLayout();
            this.statisticsGroupBox.SuspendLayout();
            this.statisticsTableLayoutPanel.SuspendLayout();
            this.profilesGroupBox.SuspendLayout();
            this.profilesTableLayoutPanel.SuspendLayout();
            this.mainWindowControlsSplitContainer.Panel1.SuspendLayout();
            this.mainWindowControlsSplitContainer.Panel2.SuspendLayout();
            this.mainWindowControlsSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.programToolStripMenuItem,
            this.statisticsToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.infoToolStripMenuItem});
            this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.mainMenuStrip.Size = new System.Drawing.Size(984, 24);
            this.mainMenuStrip.TabIndex = 0;
            this.mainMenuStrip.Text = "mainMenuStrip";
            // 
            // programToolStripMenuItem
            // 
            this.programToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadFromRegisterToolStripMenuItem,
            this.toolStripSeparator1,
            this.newDatabaseToolStripMenuItem,
            this.changeDatabaseToolStripMenuItem,
            this.lastOpenDatabaseFilesToolStripMenuItem,
            this.importFromFileToolStripMenuItem,
            this.toolStripSeparator2,
            this.cSVExportToolStripMenuItem,
            this.toolStripSeparator3,
            this.exitToolStripMenuItem});
            this.programToolStripMenuItem.Name = "programToolStripMenuItem";
            this.programToolStripMenuItem.Text = "&Program";
            // 
            // loadFromRegisterToolStripMenuItem
            // 
            this.loadFromRegisterToolStripMenuItem.Name = "loadFromRegisterToolStripMenuItem";
            this.loadFromRegisterToolStripMenuItem.Text = "Import from &Register";
            this.loadFromRegisterToolStripMenuItem.Click += new System.EventHandler(this.loadFromRegisterToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // newDatabaseToolStripMenuItem
            // 
            this.newDatabaseToolStripMenuItem.Name = "newDatabaseToolStripMenuItem";
            this.newDatabaseToolStripMenuItem.Text = "&New Database...";
            this.newDatabaseToolStripMenuItem.Click += new System.EventHandler(this.newDatabaseToolStripMenuItem_Click);
            // 
            // changeDatabaseToolStripMenuItem
            // 
            this.changeDatabaseToolStripMenuItem.Name = "changeDatabaseToolStripMenuItem";
            this.changeDatabaseToolStripMenuItem.Text = "&Change Database...";
            this.changeDatabaseToolStripMenuItem.Click += new System.EventHandler(this.changeDatabaseToolStripMenuItem_Click);
            // 
            // lastOpenDatabaseFilesToolStripMenuItem
            // 
            this.lastOpenDatabaseFilesToolStripMenuItem.Name = "lastOpenDatabaseFilesToolStripMenuItem";
            this.lastOpenDatabaseFilesToolStripMenuItem.Text = "&Last opened Database Files";
            // 
            // importFromFileToolStripMenuItem
            // 
            this.importFromFileToolStripMenuItem.Name = "importFromFileToolStripMenuItem";
            this.importFromFileToolStripMenuItem.Text = "Import from &File...";
            this.importFromFileToolStripMenuItem.Click += new System.EventHandler(this.importFromFileToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // cSVExportToolStripMenuItem
            // 
            this.cSVExportToolStripMenuItem.Name = "cSVExportToolStripMenuItem";
            this.cSVExportToolStripMenuItem.Text = "CSV &Export...";
            this.cSVExportToolStripMenuItem.Click += new System.EventHandler(this.cSVExportToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // statisticsToolStripMenuItem
            // 
            this.statisticsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.topsFlopsToolStripMenuItem,
            this.receiptCountToolStripMenuItem});
            this.statisticsToolStripMenuItem.Name = "statisticsToolStripMenuItem";
            this.statisticsToolStripMenuItem.Text = "&Statistics";
            // 
            // topsFlopsToolStripMenuItem
            // 
            this.topsFlopsToolStripMenuItem.Name = "topsFlopsToolStripMenuItem";
            this.topsFlopsToolStripMenuItem.Text = "&Tops && Flops";
            this.topsFlopsToolStripMenuItem.Click += new System.EventHandler(this.topsFlopsToolStripMenuItem_Click);
            // 
            // receiptCountToolStripMenuItem
            // 
            this.receiptCountToolStripMenuItem.Name = "receiptCountToolStripMenuItem";
            this.receiptCountToolStripMenuItem.Text = "&Receipt Count";
            this.receiptCountToolStripMenuItem.Click += new System.EventHandler(this.receiptCountToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.comSettingsToolStripMenuItem,
            this.dataImportSettingsToolStripMenuItem});
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Text = "S&ettings";
            // 
            // comSettingsToolStripMenuItem
            // 
            this.comSettingsToolStripMenuItem.Name = "comSettingsToolStripMenuItem";
            this.comSettingsToolStripMenuItem.Text = "Register &Communication Settings...";
            this.comSettingsToolStripMenuItem.Click += new System.EventHandler(this.registerCommunicationSettingsToolStripMenuItem_Click);
            // 
            // dataImportSettingsToolStripMenuItem
            // 
            this.dataImportSettingsToolStripMenuItem.Name = "dataImportSettingsToolStripMenuItem";
            this.dataImportSettingsToolStripMenuItem.Text = "Data &Import Settings...";
            this.dataImportSettingsToolStripMenuItem.Click += new System.EventHandler(this.dataImportSettingsToolStripMenuItem_Click);
            // 
            // infoToolStripMenuItem
            // 
            this.infoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.registerToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.toolStripSeparator5,
            this.aboutToolStripMenuItem});
            this.infoToolStripMenuItem.Name = "infoToolStripMenuItem";
            this.infoToolStripMenuItem.Text = "&Info";
            // 
            // registerToolStripMenuItem
            // 
            this.registerToolStripMenuItem.Name = "registerToolStripMenuItem";
            this.registerToolStripMenuItem.Text = "&Register Application";
            this.registerToolStripMenuItem.Click += new System.EventHandler(this.registerToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "&Help";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar,
            this.toolStripStatusLabel,
            this.emptyToolStripStatusLabel,
            this.versionToolStripStatusLabel,
            this.toolStripLanguageDropDownButton});
            this.statusStrip.Location = new System.Drawing.Point(0, 739);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(984, 22);
            this.statusStrip.TabIndex = 1;
            this.statusStrip.Text = "statusStrip";
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Text = "Ready";
            // 
            // emptyToolStripStatusLabel
            // 
            this.emptyToolStripStatusLabel.Name = "emptyToolStripStatusLabel";
            this.emptyToolStripStatusLabel.Spring = true;
            // 
            // versionToolStripStatusLabel
            // 
            this.versionToolStripStatusLabel.Name = "versionToolStripStatusLabel";
            this.versionToolStripStatusLabel.Text = "Version";
            // 
            // toolStripLanguageDropDownButton
            // 
            this.toolStripLanguageDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.toolStripLanguageDropDownButton.Name = "toolStripLanguageDropDownButton";
            this.toolStripLanguageDropDownButton.Text = "Language";
            this.toolStripLanguageDropDownButton.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripDropDownButton_DropDownItemClicked);
            // 
            // mainWindowControlsSplitContainer
            // 
            this.mainWindowControlsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainWindowControlsSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.mainWindowControlsSplitContainer.Location = new System.Drawing.Point(0, 24);
            this.mainWindowControlsSplitContainer.Name = "mainWindowControlsSplitContainer";
            this.mainWindowControlsSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // mainWindowControlsSplitContainer.Panel1
            // 
            this.mainWindowControlsSplitContainer.Panel1.Controls.Add(this.panel1);
            // 
            // mainWindowControlsSplitContainer.Panel2
            // 
            this.mainWindowControlsSplitContainer.Panel2.Controls.Add(this.dataGridView);
            this.mainWindowControlsSplitContainer.Panel2.Controls.Add(this.statisticsAndProfilesTableLayoutPanel);
            this.mainWindowControlsSplitContainer.Size = new System.Drawing.Size(984, 715);
            this.mainWindowControlsSplitContainer.SplitterDistance = 410;
            this.mainWindowControlsSplitContainer.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(984, 410);
            this.panel1.TabIndex = 3;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.registerSerialGroupBox, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.registerNumberGroupBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.receiptNumberGroupBox, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.balanceInvoiceNumberGroupBox, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.balanceNumberGroupBox, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.TimestampGroupBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.balanceTypeGroupBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.clerkNumberGroupBox, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.salespersonNumberGroupBox, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.secondFilterTableLayoutPanel, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.functionTextGroupBox, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.articleNumberGroupBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.departmentNumberGroupBox, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.modifierNumberGroupBox, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.discountNumberGroupBox, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.quantityGroupBox, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.amountGroupBox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.correctionNumberGroupBox, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.tenderNumberGroupBox, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.poRaNumberGroupBox, 4, 3);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(810, 369);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // registerSerialFilterTextBox
            // 
            this.registerSerialFilterTextBox.Location = new System.Drawing.Point(6, 19);
            this.registerSerialFilterTextBox.Name = "registerSerialFilterTextBox";
            this.registerSerialFilterTextBox.Size = new System.Drawing.Size(144, 20);
            this.registerSerialFilterTextBox.TabIndex = 5;
            this.registerSerialFilterTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // registerSerialVisibleCheckBox
            // 
            this.registerSerialVisibleCheckBox.AutoSize = true;
            this.registerSerialVisibleCheckBox.Checked = true;
            this.registerSerialVisibleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.registerSerialVisibleCheckBox.Location = new System.Drawing.Point(6, 45);
            this.registerSerialVisibleCheckBox.Name = "registerSerialVisibleCheckBox";
            this.registerSerialVisibleCheckBox.TabIndex = 6;
            this.registerSerialVisibleCheckBox.Text = "Visible";
            this.registerSerialVisibleCheckBox.UseVisualStyleBackColor = true;
            this.registerSerialVisibleCheckBox.CheckedChanged += new System.EventHandler(this.registerSerialVisibleCheckBox_CheckedChanged);
            // 
            // registerSerialGroupBox
            // 
            this.registerSerialGroupBox.Controls.Add(this.registerSerialFilterTextBox);
            this.registerSerialGroupBox.Controls.Add(this.registerSerialVisibleCheckBox);
            this.registerSerialGroupBox.Location = new System.Drawing.Point(3, 3);
            this.registerSerialGroupBox.Name = "registerSerialGroupBox";
            this.registerSerialGroupBox.Size = new System.Drawing.Size(156, 66);
            this.registerSerialGroupBox.TabIndex = 7;
            this.registerSerialGroupBox.TabStop = false;
            this.registerSerialGroupBox.Text = "Register SN Filter";
            // 
            // registerNumberTextBox
            // 
            this.registerNumberTextBox.Location = new System.Drawing.Point(6, 19);
            this.registerNumberTextBox.Name = "registerNumberTextBox";
            this.registerNumberTextBox.Size = new System.Drawing.Size(144, 20);
            this.registerNumberTextBox.TabIndex = 8;
            this.registerNumberTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // registerNumberVisibleCheckBox
            // 
            this.registerNumberVisibleCheckBox.AutoSize = true;
            this.registerNumberVisibleCheckBox.Checked = true;
            this.registerNumberVisibleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.registerNumberVisibleCheckBox.Location = new System.Drawing.Point(6, 45);
            this.registerNumberVisibleCheckBox.Name = "registerNumberVisibleCheckBox";
            this.registerNumberVisibleCheckBox.TabIndex = 9;
            this.registerNumberVisibleCheckBox.Text = "Visible";
            this.registerNumberVisibleCheckBox.UseVisualStyleBackColor = true;
            this.registerNumberVisibleCheckBox.CheckedChanged += new System.EventHandler(this.registerNumberVisibleCheckBox_CheckedChanged);
            // 
            // registerNumberGroupBox
            // 
            this.registerNumberGroupBox.Controls.Add(this.registerNumberTextBox);
            this.registerNumberGroupBox.Controls.Add(this.registerNumberVisibleCheckBox);
            this.registerNumberGroupBox.Location = new System.Drawing.Point(165, 3);
            this.registerNumberGroupBox.Name = "registerNumberGroupBox";
            this.registerNumberGroupBox.Size = new System.Drawing.Size(156, 66);
            this.registerNumberGroupBox.TabIndex = 10;
            this.registerNumberGroupBox.TabStop = false;
            this.registerNumberGroupBox.Text = "Register No. Filter";
            // 
            // timestampLowDateTimePicker
            // 
            this.timestampLowDateTimePicker.CustomFormat = "yyyy-MM-dd HH:mm";
            this.timestampLowDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timestampLowDateTimePicker.Location = new System.Drawing.Point(6, 19);
            this.timestampLowDateTimePicker.Name = "timestampLowDateTimePicker";
            this.timestampLowDateTimePicker.Size = new System.Drawing.Size(144, 20);
            this.timestampLowDateTimePicker.TabIndex = 11;
            this.timestampLowDateTimePicker.ValueChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // timestampUpDateTimePicker
            // 
            this.timestampUpDateTimePicker.CustomFormat = "yyyy-MM-dd HH:mm";
            this.timestampUpDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timestampUpDateTimePicker.Location = new System.Drawing.Point(6, 41);
            this.timestampUpDateTimePicker.Name = "timestampUpDateTimePicker";
            this.timestampUpDateTimePicker.Size = new System.Drawing.Size(144, 20);
            this.timestampUpDateTimePicker.TabIndex = 12;
            this.timestampUpDateTimePicker.ValueChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // timestampFilterActive
            // 
            this.timestampFilterActive.AutoSize = true;
            this.timestampFilterActive.Location = new System.Drawing.Point(6, 64);
            this.timestampFilterActive.Name = "timestampFilterActive";
            this.timestampFilterActive.TabIndex = 13;
            this.timestampFilterActive.Text = "active";
            this.timestampFilterActive.UseVisualStyleBackColor = true;
            this.timestampFilterActive.CheckedChanged += new System.EventHandler(this.timestampFilterActive_CheckedChanged);
            // 
            // timestampVisibleCheckBox
            // 
            this.timestampVisibleCheckBox.AutoSize = true;
            this.timestampVisibleCheckBox.Checked = true;
            this.timestampVisibleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.timestampVisibleCheckBox.Location = new System.Drawing.Point(6, 82);
            this.timestampVisibleCheckBox.Name = "timestampVisibleCheckBox";
            this.timestampVisibleCheckBox.TabIndex = 14;
            this.timestampVisibleCheckBox.Text = "Visible";
            this.timestampVisibleCheckBox.UseVisualStyleBackColor = true;
            this.timestampVisibleCheckBox.CheckedChanged += new System.EventHandler(this.timestampVisibleCheckBox_CheckedChanged);
            // 
            // TimestampGroupBox
            // 
            this.TimestampGroupBox.Controls.Add(this.timestampLowDateTimePicker);
            this.TimestampGroupBox.Controls.Add(this.timestampUpDateTimePicker);
            this.TimestampGroupBox.Controls.Add(this.timestampFilterActive);
            this.TimestampGroupBox.Controls.Add(this.timestampVisibleCheckBox);
            this.TimestampGroupBox.Location = new System.Drawing.Point(3, 75);
            this.TimestampGroupBox.Name = "TimestampGroupBox";
            this.TimestampGroupBox.Size = new System.Drawing.Size(156, 104);
            this.TimestampGroupBox.TabIndex = 15;
            this.TimestampGroupBox.TabStop = false;
            this.TimestampGroupBox.Text = "Timestamp Filter";
            // 
            // receiptNumberLowTextBox
            // 
            this.receiptNumberLowTextBox.Location = new System.Drawing.Point(6, 19);
            this.receiptNumberLowTextBox.Name = "receiptNumberLowTextBox";
            this.receiptNumberLowTextBox.Size = new System.Drawing.Size(69, 20);
            this.receiptNumberLowTextBox.TabIndex = 16;
            this.receiptNumberLowTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // receiptNumberUpTextBox
            // 
            this.receiptNumberUpTextBox.Location = new System.Drawing.Point(81, 19);
            this.receiptNumberUpTextBox.Name = "receiptNumberUpTextBox";
            this.receiptNumberUpTextBox.Size = new System.Drawing.Size(69, 20);
            this.receiptNumberUpTextBox.TabIndex = 17;
            this.receiptNumberUpTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // receiptNumberVisibleCheckBox
            // 
            this.receiptNumberVisibleCheckBox.AutoSize = true;
            this.receiptNumberVisibleCheckBox.Checked = true;
            this.receiptNumberVisibleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.receiptNumberVisibleCheckBox.Location = new System.Drawing.Point(6, 45);
            this.receiptNumberVisibleCheckBox.Name = "receiptNumberVisibleCheckBox";
            this.receiptNumberVisibleCheckBox.TabIndex = 18;
            this.receiptNumberVisibleCheckBox.Text = "Visible";
            this.receiptNumberVisibleCheckBox.UseVisualStyleBackColor = true;
            this.receiptNumberVisibleCheckBox.CheckedChanged += new System.EventHandler(this.receiptNumberVisibleCheckBox_CheckedChanged);
            // 
            // receiptNumberGroupBox
            // 
            this.receiptNumberGroupBox.Controls.Add(this.receiptNumberLowTextBox);
            this.receiptNumberGroupBox.Controls.Add(this.receiptNumberUpTextBox);
            this.receiptNumberGroupBox.Controls.Add(this.receiptNumberVisibleCheckBox);
            this.receiptNumberGroupBox.Location = new System.Drawing.Point(327, 3);
            this.receiptNumberGroupBox.Name = "receiptNumberGroupBox";
            this.receiptNumberGroupBox.Size = new System.Drawing.Size(156, 66);
            this.receiptNumberGroupBox.TabIndex = 19;
            this.receiptNumberGroupBox.TabStop = false;
            this.receiptNumberGroupBox.Text = "Receipt No. Filter";
            // 
            // balanceInvoiceNumberLowTextBox
            // 
            this.balanceInvoiceNumberLowTextBox.Location = new System.Drawing.Point(6, 19);
            this.balanceInvoiceNumberLowTextBox.Name = "balanceInvoiceNumberLowTextBox";
            this.balanceInvoiceNumberLowTextBox.Size = new System.Drawing.Size(69, 20);
            this.balanceInvoiceNumberLowTextBox.TabIndex = 20;
            this.balanceInvoiceNumberLowTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // balanceInvoiceNumberUpTextBox
            // 
            this.balanceInvoiceNumberUpTextBox.Location = new System.Drawing.Point(81, 19);
            this.balanceInvoiceNumberUpTextBox.Name = "balanceInvoiceNumberUpTextBox";
            this.balanceInvoiceNumberUpTextBox.Size = new System.Drawing.Size(69, 20);
            this.balanceInvoiceNumberUpTextBox.TabIndex = 21;
            this.balanceInvoiceNumberUpTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // balanceInvoiceNumberVisibleCheckBox
            // 
            this.balanceInvoiceNumberVisibleCheckBox.AutoSize = true;
            this.balanceInvoiceNumberVisibleCheckBox.Checked = true;
            this.balanceInvoiceNumberVisibleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.balanceInvoiceNumberVisibleCheckBox.Location = new System.Drawing.Point(6, 45);
            this.balanceInvoiceNumberVisibleCheckBox.Name = "balanceInvoiceNumberVisibleCheckBox";
            this.balanceInvoiceNumberVisibleCheckBox.TabIndex = 22;
            this.balanceInvoiceNumberVisibleCheckBox.Text = "Visible";
            this.balanceInvoiceNumberVisibleCheckBox.UseVisualStyleBackColor = true;
            this.balanceInvoiceNumberVisibleCheckBox.CheckedChanged += new System.EventHandler(this.balanceInvoiceNumberVisibleCheckBox_CheckedChanged);
            // 
            // balanceInvoiceNumberGroupBox
            // 
            this.balanceInvoiceNumberGroupBox.Controls.Add(this.balanceInvoiceNumberLowTextBox);
            this.balanceInvoiceNumberGroupBox.Controls.Add(this.balanceInvoiceNumberUpTextBox);
            this.balanceInvoiceNumberGroupBox.Controls.Add(this.balanceInvoiceNumberVisibleCheckBox);
            this.balanceInvoiceNumberGroupBox.Location = new System.Drawing.Point(489, 3);
            this.balanceInvoiceNumberGroupBox.Name = "balanceInvoiceNumberGroupBox";
            this.balanceInvoiceNumberGroupBox.Size = new System.Drawing.Size(156, 66);
            this.balanceInvoiceNumberGroupBox.TabIndex = 23;
            this.balanceInvoiceNumberGroupBox.TabStop = false;
            this.balanceInvoiceNumberGroupBox.Text = "Balance Invoice No. Filter";
            // 
            // balanceTypeCheckboxesTableLayoutPanel
            // 
            this.balanceTypeCheckboxesTableLayoutPanel.ColumnCount = 2;
            this.balanceTypeCheckboxesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.balanceTypeCheckboxesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.balanceTypeCheckboxesTableLayoutPanel.Controls.Add(this.balanceTypeUnknownCheckBox, 0, 0);
            this.balanceTypeCheckboxesTableLayoutPanel.Controls.Add(this.balanceTypeTableCheckBox, 1, 0);
            this.balanceTypeCheckboxesTableLayoutPanel.Controls.Add(this.balanceTypeRoomCheckBox, 0, 1);
            this.balanceTypeCheckboxesTableLayoutPanel.Controls.Add(this.balanceTypeAccountCheckBox, 1, 1);
            this.balanceTypeCheckboxesTableLayoutPanel.Location = new System.Drawing.Point(3, 16);
            this.balanceTypeCheckboxesTableLayoutPanel.Name = "balanceTypeCheckboxesTableLayoutPanel";
            this.balanceTypeCheckboxesTableLayoutPanel.RowCount = 2;
            this.balanceTypeCheckboxesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.balanceTypeCheckboxesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.balanceTypeCheckboxesTableLayoutPanel.Size = new System.Drawing.Size(150, 44);
            this.balanceTypeCheckboxesTableLayoutPanel.TabIndex = 24;
            // 
            // balanceTypeUnknownCheckBox
            // 
            this.balanceTypeUnknownCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.balanceTypeUnknownCheckBox.Name = "balanceTypeUnknownCheckBox";
            this.balanceTypeUnknownCheckBox.TabIndex = 25;
            this.balanceTypeUnknownCheckBox.Text = "No Type";
            this.balanceTypeUnknownCheckBox.UseVisualStyleBackColor = true;
            this.balanceTypeUnknownCheckBox.CheckedChanged += new System.EventHandler(this.balanceTypeCheckBox_CheckedChanged);
            // 
            // balanceTypeTableCheckBox
            // 
            this.balanceTypeTableCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.balanceTypeTableCheckBox.Name = "balanceTypeTableCheckBox";
            this.balanceTypeTableCheckBox.TabIndex = 26;
            this.balanceTypeTableCheckBox.Text = "Table";
            this.balanceTypeTableCheckBox.UseVisualStyleBackColor = true;
            this.balanceTypeTableCheckBox.CheckedChanged += new System.EventHandler(this.balanceTypeCheckBox_CheckedChanged);
            // 
            // balanceTypeRoomCheckBox
            // 
            this.balanceTypeRoomCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.balanceTypeRoomCheckBox.Name = "balanceTypeRoomCheckBox";
            this.balanceTypeRoomCheckBox.TabIndex = 27;
            this.balanceTypeRoomCheckBox.Text = "Room";
            this.balanceTypeRoomCheckBox.UseVisualStyleBackColor = true;
            this.balanceTypeRoomCheckBox.CheckedChanged += new System.EventHandler(this.balanceTypeCheckBox_CheckedChanged);
            // 
            // balanceTypeAccountCheckBox
            // 
            this.balanceTypeAccountCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.balanceTypeAccountCheckBox.Name = "balanceTypeAccountCheckBox";
            this.balanceTypeAccountCheckBox.TabIndex = 28;
            this.balanceTypeAccountCheckBox.Text = "Account";
            this.balanceTypeAccountCheckBox.UseVisualStyleBackColor = true;
            this.balanceTypeAccountCheckBox.CheckedChanged += new System.EventHandler(this.balanceTypeCheckBox_CheckedChanged);
            // 
            // balanceTypeVisibleCheckBox
            // 
            this.balanceTypeVisibleCheckBox.AutoSize = true;
            this.balanceTypeVisibleCheckBox.Checked = true;
            this.balanceTypeVisibleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.balanceTypeVisibleCheckBox.Location = new System.Drawing.Point(6, 64);
            this.balanceTypeVisibleCheckBox.Name = "balanceTypeVisibleCheckBox";
            this.balanceTypeVisibleCheckBox.TabIndex = 29;
            this.balanceTypeVisibleCheckBox.Text = "Visible";
            this.balanceTypeVisibleCheckBox.UseVisualStyleBackColor = true;
            this.balanceTypeVisibleCheckBox.CheckedChanged += new System.EventHandler(this.balanceTypeVisibleCheckBox_CheckedChanged);
            // 
            // balanceTypeGroupBox
            // 
            this.balanceTypeGroupBox.Controls.Add(this.balanceTypeCheckboxesTableLayoutPanel);
            this.balanceTypeGroupBox.Controls.Add(this.balanceTypeVisibleCheckBox);
            this.balanceTypeGroupBox.Location = new System.Drawing.Point(165, 75);
            this.balanceTypeGroupBox.Name = "balanceTypeGroupBox";
            this.balanceTypeGroupBox.Size = new System.Drawing.Size(156, 86);
            this.balanceTypeGroupBox.TabIndex = 30;
            this.balanceTypeGroupBox.TabStop = false;
            this.balanceTypeGroupBox.Text = "Balance Type Filter";
            // 
            // balanceNumberTextBox
            // 
            this.balanceNumberTextBox.Location = new System.Drawing.Point(6, 19);
            this.balanceNumberTextBox.Name = "balanceNumberTextBox";
            this.balanceNumberTextBox.Size = new System.Drawing.Size(144, 20);
            this.balanceNumberTextBox.TabIndex = 31;
            this.balanceNumberTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // balanceNumberVisibleCheckBox
            // 
            this.balanceNumberVisibleCheckBox.AutoSize = true;
            this.balanceNumberVisibleCheckBox.Checked = true;
            this.balanceNumberVisibleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.balanceNumberVisibleCheckBox.Location = new System.Drawing.Point(6, 45);
            this.balanceNumberVisibleCheckBox.Name = "balanceNumberVisibleCheckBox";
            this.balanceNumberVisibleCheckBox.TabIndex = 32;
            this.balanceNumberVisibleCheckBox.Text = "Visible";
            this.balanceNumberVisibleCheckBox.UseVisualStyleBackColor = true;
            this.balanceNumberVisibleCheckBox.CheckedChanged += new System.EventHandler(this.balanceNumberVisibleCheckBox_CheckedChanged);
            // 
            // balanceNumberGroupBox
            // 
            this.balanceNumberGroupBox.Controls.Add(this.balanceNumberTextBox);
            this.balanceNumberGroupBox.Controls.Add(this.balanceNumberVisibleCheckBox);
            this.balanceNumberGroupBox.Location = new System.Drawing.Point(651, 3);
            this.balanceNumberGroupBox.Name = "balanceNumberGroupBox";
            this.balanceNumberGroupBox.Size = new System.Drawing.Size(156, 66);
            this.balanceNumberGroupBox.TabIndex = 33;
            this.balanceNumberGroupBox.TabStop = false;
            this.balanceNumberGroupBox.Text = "Balance No. Filter";
            // 
            // clerkNumberTextBox
            // 
            this.clerkNumberTextBox.Location = new System.Drawing.Point(6, 19);
            this.clerkNumberTextBox.Name = "clerkNumberTextBox";
            this.clerkNumberTextBox.Size = new System.Drawing.Size(144, 20);
            this.clerkNumberTextBox.TabIndex = 34;
            this.clerkNumberTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // clerkNumberVisibleCheckBox
            // 
            this.clerkNumberVisibleCheckBox.AutoSize = true;
            this.clerkNumberVisibleCheckBox.Checked = true;
            this.clerkNumberVisibleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.clerkNumberVisibleCheckBox.Location = new System.Drawing.Point(6, 45);
            this.clerkNumberVisibleCheckBox.Name = "clerkNumberVisibleCheckBox";
            this.clerkNumberVisibleCheckBox.TabIndex = 35;
            this.clerkNumberVisibleCheckBox.Text = "Visible";
            this.clerkNumberVisibleCheckBox.UseVisualStyleBackColor = true;
            this.clerkNumberVisibleCheckBox.CheckedChanged += new System.EventHandler(this.clerkNumberVisibleCheckBox_CheckedChanged);
            // 
            // clerkNumberGroupBox
            // 
            this.clerkNumberGroupBox.Controls.Add(this.clerkNumberTextBox);
            this.clerkNumberGroupBox.Controls.Add(this.clerkNumberVisibleCheckBox);
            this.clerkNumberGroupBox.Location = new System.Drawing.Point(327, 75);
            this.clerkNumberGroupBox.Name = "clerkNumberGroupBox";
            this.clerkNumberGroupBox.Size = new System.Drawing.Size(156, 66);
            this.clerkNumberGroupBox.TabIndex = 36;
            this.clerkNumberGroupBox.TabStop = false;
            this.clerkNumberGroupBox.Text = "Clerk No. Filter";
            // 
            // salespersonNumberTextBox
            // 
            this.salespersonNumberTextBox.Location = new System.Drawing.Point(6, 19);
            this.salespersonNumberTextBox.Name = "salespersonNumberTextBox";
            this.salespersonNumberTextBox.Size = new System.Drawing.Size(144, 20);
            this.salespersonNumberTextBox.TabIndex = 37;
            this.salespersonNumberTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // salespersonNumberVisibleCheckBox
            // 
            this.salespersonNumberVisibleCheckBox.AutoSize = true;
            this.salespersonNumberVisibleCheckBox.Checked = true;
            this.salespersonNumberVisibleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.salespersonNumberVisibleCheckBox.Location = new System.Drawing.Point(6, 45);
            this.salespersonNumberVisibleCheckBox.Name = "salespersonNumberVisibleCheckBox";
            this.salespersonNumberVisibleCheckBox.TabIndex = 38;
            this.salespersonNumberVisibleCheckBox.Text = "Visible";
            this.salespersonNumberVisibleCheckBox.UseVisualStyleBackColor = true;
            this.salespersonNumberVisibleCheckBox.CheckedChanged += new System.EventHandler(this.salespersonNumberVisibleCheckBox_CheckedChanged);
            // 
            // salespersonNumberGroupBox
            // 
            this.salespersonNumberGroupBox.Controls.Add(this.salespersonNumberTextBox);
            this.salespersonNumberGroupBox.Controls.Add(this.salespersonNumberVisibleCheckBox);
            this.salespersonNumberGroupBox.Location = new System.Drawing.Point(489, 75);
            this.salespersonNumberGroupBox.Name = "salespersonNumberGroupBox";
            this.salespersonNumberGroupBox.Size = new System.Drawing.Size(156, 66);
            this.salespersonNumberGroupBox.TabIndex = 39;
            this.salespersonNumberGroupBox.TabStop = false;
            this.salespersonNumberGroupBox.Text = "Salesperson No. Filter";
            // 
            // functionTextTextBox
            // 
            this.functionTextTextBox.Location = new System.Drawing.Point(6, 19);
            this.functionTextTextBox.Name = "functionTextTextBox";
            this.functionTextTextBox.Size = new System.Drawing.Size(144, 20);
            this.functionTextTextBox.TabIndex = 40;
            this.functionTextTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // functionTextVisibleCheckBox
            // 
            this.functionTextVisibleCheckBox.AutoSize = true;
            this.functionTextVisibleCheckBox.Checked = true;
            this.functionTextVisibleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.functionTextVisibleCheckBox.Location = new System.Drawing.Point(6, 45);
            this.functionTextVisibleCheckBox.Name = "functionTextVisibleCheckBox";
            this.functionTextVisibleCheckBox.TabIndex = 41;
            this.functionTextVisibleCheckBox.Text = "Visible";
            this.functionTextVisibleCheckBox.UseVisualStyleBackColor = true;
            this.functionTextVisibleCheckBox.CheckedChanged += new System.EventHandler(this.functionTextVisibleCheckBox_CheckedChanged);
            // 
            // functionTextGroupBox
            // 
            this.functionTextGroupBox.Controls.Add(this.functionTextTextBox);
            this.functionTextGroupBox.Controls.Add(this.functionTextVisibleCheckBox);
            this.functionTextGroupBox.Location = new System.Drawing.Point(3, 185);
            this.functionTextGroupBox.Name = "functionTextGroupBox";
            this.functionTextGroupBox.Size = new System.Drawing.Size(156, 66);
            this.functionTextGroupBox.TabIndex = 42;
            this.functionTextGroupBox.TabStop = false;
            this.functionTextGroupBox.Text = "Description Filter";
            // 
            // articleNumberLowTextBox
            // 
            this.articleNumberLowTextBox.Location = new System.Drawing.Point(6, 19);
            this.articleNumberLowTextBox.Name = "articleNumberLowTextBox";
            this.articleNumberLowTextBox.Size = new System.Drawing.Size(69, 20);
            this.articleNumberLowTextBox.TabIndex = 43;
            this.articleNumberLowTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // articleNumberUpTextBox
            // 
            this.articleNumberUpTextBox.Location = new System.Drawing.Point(81, 19);
            this.articleNumberUpTextBox.Name = "articleNumberUpTextBox";
            this.articleNumberUpTextBox.Size = new System.Drawing.Size(69, 20);
            this.articleNumberUpTextBox.TabIndex = 44;
            this.articleNumberUpTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // articleNumberVisibleCheckBox
            // 
            this.articleNumberVisibleCheckBox.AutoSize = true;
            this.articleNumberVisibleCheckBox.Checked = true;
            this.articleNumberVisibleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.articleNumberVisibleCheckBox.Location = new System.Drawing.Point(6, 45);
            this.articleNumberVisibleCheckBox.Name = "articleNumberVisibleCheckBox";
            this.articleNumberVisibleCheckBox.TabIndex = 45;
            this.articleNumberVisibleCheckBox.Text = "Visible";
            this.articleNumberVisibleCheckBox.UseVisualStyleBackColor = true;
            this.articleNumberVisibleCheckBox.CheckedChanged += new System.EventHandler(this.articleNumberVisibleCheckBox_CheckedChanged);
            // 
            // articleNumberUsedOnStatisticsCheckBox
            // 
            this.articleNumberUsedOnStatisticsCheckBox.AutoSize = true;
            this.articleNumberUsedOnStatisticsCheckBox.Checked = true;
            this.articleNumberUsedOnStatisticsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.articleNumberUsedOnStatisticsCheckBox.Location = new System.Drawing.Point(6, 64);
            this.articleNumberUsedOnStatisticsCheckBox.Name = "articleNumberUsedOnStatisticsCheckBox";
            this.articleNumberUsedOnStatisticsCheckBox.TabIndex = 46;
            this.articleNumberUsedOnStatisticsCheckBox.Text = "Statistics";
            this.articleNumberUsedOnStatisticsCheckBox.UseVisualStyleBackColor = true;
            this.articleNumberUsedOnStatisticsCheckBox.CheckedChanged += new System.EventHandler(this.filterCheckBox_CheckedChanged);
            // 
            // articleNumberGroupBox
            // 
            this.articleNumberGroupBox.Controls.Add(this.articleNumberLowTextBox);
            this.articleNumberGroupBox.Controls.Add(this.articleNumberUpTextBox);
            this.articleNumberGroupBox.Controls.Add(this.articleNumberVisibleCheckBox);
            this.articleNumberGroupBox.Controls.Add(this.articleNumberUsedOnStatisticsCheckBox);
            this.articleNumberGroupBox.Location = new System.Drawing.Point(165, 185);
            this.articleNumberGroupBox.Name = "articleNumberGroupBox";
            this.articleNumberGroupBox.Size = new System.Drawing.Size(156, 86);
            this.articleNumberGroupBox.TabIndex = 47;
            this.articleNumberGroupBox.TabStop = false;
            this.articleNumberGroupBox.Text = "Article No. Filter";
            // 
            // departmentNumberLowTextBox
            // 
            this.departmentNumberLowTextBox.Location = new System.Drawing.Point(6, 19);
            this.departmentNumberLowTextBox.Name = "departmentNumberLowTextBox";
            this.departmentNumberLowTextBox.Size = new System.Drawing.Size(69, 20);
            this.departmentNumberLowTextBox.TabIndex = 48;
            this.departmentNumberLowTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // departmentNumberUpTextBox
            // 
            this.departmentNumberUpTextBox.Location = new System.Drawing.Point(81, 19);
            this.departmentNumberUpTextBox.Name = "departmentNumberUpTextBox";
            this.departmentNumberUpTextBox.Size = new System.Drawing.Size(69, 20);
            this.departmentNumberUpTextBox.TabIndex = 49;
            this.departmentNumberUpTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // departmentNumberVisibleCheckBox
            // 
            this.departmentNumberVisibleCheckBox.AutoSize = true;
            this.departmentNumberVisibleCheckBox.Checked = true;
            this.departmentNumberVisibleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.departmentNumberVisibleCheckBox.Location = new System.Drawing.Point(6, 45);
            this.departmentNumberVisibleCheckBox.Name = "departmentNumberVisibleCheckBox";
            this.departmentNumberVisibleCheckBox.TabIndex = 50;
            this.departmentNumberVisibleCheckBox.Text = "Visible";
            this.departmentNumberVisibleCheckBox.UseVisualStyleBackColor = true;
            this.departmentNumberVisibleCheckBox.CheckedChanged += new System.EventHandler(this.departmentNumberVisibleCheckBox_CheckedChanged);
            // 
            // departmentNumberUsedOnStatisticsCheckBox
            // 
            this.departmentNumberUsedOnStatisticsCheckBox.AutoSize = true;
            this.departmentNumberUsedOnStatisticsCheckBox.Checked = true;
            this.departmentNumberUsedOnStatisticsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.departmentNumberUsedOnStatisticsCheckBox.Location = new System.Drawing.Point(6, 64);
            this.departmentNumberUsedOnStatisticsCheckBox.Name = "departmentNumberUsedOnStatisticsCheckBox";
            this.departmentNumberUsedOnStatisticsCheckBox.TabIndex = 51;
            this.departmentNumberUsedOnStatisticsCheckBox.Text = "Statistics";
            this.departmentNumberUsedOnStatisticsCheckBox.UseVisualStyleBackColor = true;
            this.departmentNumberUsedOnStatisticsCheckBox.CheckedChanged += new System.EventHandler(this.filterCheckBox_CheckedChanged);
            // 
            // departmentNumberGroupBox
            // 
            this.departmentNumberGroupBox.Controls.Add(this.departmentNumberLowTextBox);
            this.departmentNumberGroupBox.Controls.Add(this.departmentNumberUpTextBox);
            this.departmentNumberGroupBox.Controls.Add(this.departmentNumberVisibleCheckBox);
            this.departmentNumberGroupBox.Controls.Add(this.departmentNumberUsedOnStatisticsCheckBox);
            this.departmentNumberGroupBox.Location = new System.Drawing.Point(327, 185);
            this.departmentNumberGroupBox.Name = "departmentNumberGroupBox";
            this.departmentNumberGroupBox.Size = new System.Drawing.Size(156, 86);
            this.departmentNumberGroupBox.TabIndex = 52;
            this.departmentNumberGroupBox.TabStop = false;
            this.departmentNumberGroupBox.Text = "Department No. Filter";
            // 
            // modifierNumberLowTextBox
            // 
            this.modifierNumberLowTextBox.Location = new System.Drawing.Point(6, 19);
            this.modifierNumberLowTextBox.Name = "modifierNumberLowTextBox";
            this.modifierNumberLowTextBox.Size = new System.Drawing.Size(69, 20);
            this.modifierNumberLowTextBox.TabIndex = 53;
            this.modifierNumberLowTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // modifierNumberUpTextBox
            // 
            this.modifierNumberUpTextBox.Location = new System.Drawing.Point(81, 19);
            this.modifierNumberUpTextBox.Name = "modifierNumberUpTextBox";
            this.modifierNumberUpTextBox.Size = new System.Drawing.Size(69, 20);
            this.modifierNumberUpTextBox.TabIndex = 54;
            this.modifierNumberUpTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // modifierNumberVisibleCheckBox
            // 
            this.modifierNumberVisibleCheckBox.AutoSize = true;
            this.modifierNumberVisibleCheckBox.Checked = true;
            this.modifierNumberVisibleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.modifierNumberVisibleCheckBox.Location = new System.Drawing.Point(6, 45);
            this.modifierNumberVisibleCheckBox.Name = "modifierNumberVisibleCheckBox";
            this.modifierNumberVisibleCheckBox.TabIndex = 55;
            this.modifierNumberVisibleCheckBox.Text = "Visible";
            this.modifierNumberVisibleCheckBox.UseVisualStyleBackColor = true;
            this.modifierNumberVisibleCheckBox.CheckedChanged += new System.EventHandler(this.modifierNumberVisibleCheckBox_CheckedChanged);
            // 
            // modifierNumberUsedOnStatisticsCheckBox
            // 
            this.modifierNumberUsedOnStatisticsCheckBox.AutoSize = true;
            this.modifierNumberUsedOnStatisticsCheckBox.Checked = true;
            this.modifierNumberUsedOnStatisticsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.modifierNumberUsedOnStatisticsCheckBox.Location = new System.Drawing.Point(6, 64);
            this.modifierNumberUsedOnStatisticsCheckBox.Name = "modifierNumberUsedOnStatisticsCheckBox";
            this.modifierNumberUsedOnStatisticsCheckBox.TabIndex = 56;
            this.modifierNumberUsedOnStatisticsCheckBox.Text = "Statistics";
            this.modifierNumberUsedOnStatisticsCheckBox.UseVisualStyleBackColor = true;
            this.modifierNumberUsedOnStatisticsCheckBox.CheckedChanged += new System.EventHandler(this.filterCheckBox_CheckedChanged);
            // 
            // modifierNumberGroupBox
            // 
            this.modifierNumberGroupBox.Controls.Add(this.modifierNumberLowTextBox);
            this.modifierNumberGroupBox.Controls.Add(this.modifierNumberUpTextBox);
            this.modifierNumberGroupBox.Controls.Add(this.modifierNumberVisibleCheckBox);
            this.modifierNumberGroupBox.Controls.Add(this.modifierNumberUsedOnStatisticsCheckBox);
            this.modifierNumberGroupBox.Location = new System.Drawing.Point(489, 185);
            this.modifierNumberGroupBox.Name = "modifierNumberGroupBox";
            this.modifierNumberGroupBox.Size = new System.Drawing.Size(156, 86);
            this.modifierNumberGroupBox.TabIndex = 57;
            this.modifierNumberGroupBox.TabStop = false;
            this.modifierNumberGroupBox.Text = "Modifier No. Filter";
            // 
            // discountNumberLowTextBox
            // 
            this.discountNumberLowTextBox.Location = new System.Drawing.Point(6, 19);
            this.discountNumberLowTextBox.Name = "discountNumberLowTextBox";
            this.discountNumberLowTextBox.Size = new System.Drawing.Size(69, 20);
            this.discountNumberLowTextBox.TabIndex = 58;
            this.discountNumberLowTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // discountNumberUpTextBox
            // 
            this.discountNumberUpTextBox.Location = new System.Drawing.Point(81, 19);
            this.discountNumberUpTextBox.Name = "discountNumberUpTextBox";
            this.discountNumberUpTextBox.Size = new System.Drawing.Size(69, 20);
            this.discountNumberUpTextBox.TabIndex = 59;
            this.discountNumberUpTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // discountNumberVisibleCheckBox
            // 
            this.discountNumberVisibleCheckBox.AutoSize = true;
            this.discountNumberVisibleCheckBox.Checked = true;
            this.discountNumberVisibleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.discountNumberVisibleCheckBox.Location = new System.Drawing.Point(6, 45);
            this.discountNumberVisibleCheckBox.Name = "discountNumberVisibleCheckBox";
            this.discountNumberVisibleCheckBox.TabIndex = 60;
            this.discountNumberVisibleCheckBox.Text = "Visible";
            this.discountNumberVisibleCheckBox.UseVisualStyleBackColor = true;
            this.discountNumberVisibleCheckBox.CheckedChanged += new System.EventHandler(this.discountNumberVisibleCheckBox_CheckedChanged);
            // 
            // discountNumberUsedOnStatisticsCheckBox
            // 
            this.discountNumberUsedOnStatisticsCheckBox.AutoSize = true;
            this.discountNumberUsedOnStatisticsCheckBox.Checked = true;
            this.discountNumberUsedOnStatisticsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.discountNumberUsedOnStatisticsCheckBox.Location = new System.Drawing.Point(6, 64);
            this.discountNumberUsedOnStatisticsCheckBox.Name = "discountNumberUsedOnStatisticsCheckBox";
            this.discountNumberUsedOnStatisticsCheckBox.TabIndex = 61;
            this.discountNumberUsedOnStatisticsCheckBox.Text = "Statistics";
            this.discountNumberUsedOnStatisticsCheckBox.UseVisualStyleBackColor = true;
            this.discountNumberUsedOnStatisticsCheckBox.CheckedChanged += new System.EventHandler(this.filterCheckBox_CheckedChanged);
            // 
            // discountNumberGroupBox
            // 
            this.discountNumberGroupBox.Controls.Add(this.discountNumberLowTextBox);
            this.discountNumberGroupBox.Controls.Add(this.discountNumberUpTextBox);
            this.discountNumberGroupBox.Controls.Add(this.discountNumberVisibleCheckBox);
            this.discountNumberGroupBox.Controls.Add(this.discountNumberUsedOnStatisticsCheckBox);
            this.discountNumberGroupBox.Location = new System.Drawing.Point(651, 185);
            this.discountNumberGroupBox.Name = "discountNumberGroupBox";
            this.discountNumberGroupBox.Size = new System.Drawing.Size(156, 86);
            this.discountNumberGroupBox.TabIndex = 62;
            this.discountNumberGroupBox.TabStop = false;
            this.discountNumberGroupBox.Text = "Discount No. Filter";
            // 
            // correctionNumberLowTextBox
            // 
            this.correctionNumberLowTextBox.Location = new System.Drawing.Point(6, 19);
            this.correctionNumberLowTextBox.Name = "correctionNumberLowTextBox";
            this.correctionNumberLowTextBox.Size = new System.Drawing.Size(69, 20);
            this.correctionNumberLowTextBox.TabIndex = 63;
            this.correctionNumberLowTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // correctionNumberUpTextBox
            // 
            this.correctionNumberUpTextBox.Location = new System.Drawing.Point(81, 19);
            this.correctionNumberUpTextBox.Name = "correctionNumberUpTextBox";
            this.correctionNumberUpTextBox.Size = new System.Drawing.Size(69, 20);
            this.correctionNumberUpTextBox.TabIndex = 64;
            this.correctionNumberUpTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // correctionNumberVisibleCheckBox
            // 
            this.correctionNumberVisibleCheckBox.AutoSize = true;
            this.correctionNumberVisibleCheckBox.Checked = true;
            this.correctionNumberVisibleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.correctionNumberVisibleCheckBox.Location = new System.Drawing.Point(6, 45);
            this.correctionNumberVisibleCheckBox.Name = "correctionNumberVisibleCheckBox";
            this.correctionNumberVisibleCheckBox.TabIndex = 65;
            this.correctionNumberVisibleCheckBox.Text = "Visible";
            this.correctionNumberVisibleCheckBox.UseVisualStyleBackColor = true;
            this.correctionNumberVisibleCheckBox.CheckedChanged += new System.EventHandler(this.correctionNumberVisibleCheckBox_CheckedChanged);
            // 
            // correctionNumberUsedOnStatisticsCheckBox
            // 
            this.correctionNumberUsedOnStatisticsCheckBox.AutoSize = true;
            this.correctionNumberUsedOnStatisticsCheckBox.Checked = true;
            this.correctionNumberUsedOnStatisticsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.correctionNumberUsedOnStatisticsCheckBox.Location = new System.Drawing.Point(6, 64);
            this.correctionNumberUsedOnStatisticsCheckBox.Name = "correctionNumberUsedOnStatisticsCheckBox";
            this.correctionNumberUsedOnStatisticsCheckBox.TabIndex = 66;
            this.correctionNumberUsedOnStatisticsCheckBox.Text = "Statistics";
            this.correctionNumberUsedOnStatisticsCheckBox.UseVisualStyleBackColor = true;
            this.correctionNumberUsedOnStatisticsCheckBox.CheckedChanged += new System.EventHandler(this.filterCheckBox_CheckedChanged);
            // 
            // correctionNumberGroupBox
            // 
            this.correctionNumberGroupBox.Controls.Add(this.correctionNumberLowTextBox);
            this.correctionNumberGroupBox.Controls.Add(this.correctionNumberUpTextBox);
            this.correctionNumberGroupBox.Controls.Add(this.correctionNumberVisibleCheckBox);
            this.correctionNumberGroupBox.Controls.Add(this.correctionNumberUsedOnStatisticsCheckBox);
            this.correctionNumberGroupBox.Location = new System.Drawing.Point(327, 277);
            this.correctionNumberGroupBox.Name = "correctionNumberGroupBox";
            this.correctionNumberGroupBox.Size = new System.Drawing.Size(156, 86);
            this.correctionNumberGroupBox.TabIndex = 67;
            this.correctionNumberGroupBox.TabStop = false;
            this.correctionNumberGroupBox.Text = "Correction No. Filter";
            // 
            // tenderNumberLowTextBox
            // 
            this.tenderNumberLowTextBox.Location = new System.Drawing.Point(6, 19);
            this.tenderNumberLowTextBox.Name = "tenderNumberLowTextBox";
            this.tenderNumberLowTextBox.Size = new System.Drawing.Size(69, 20);
            this.tenderNumberLowTextBox.TabIndex = 68;
            this.tenderNumberLowTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // tenderNumberUpTextBox
            // 
            this.tenderNumberUpTextBox.Location = new System.Drawing.Point(81, 19);
            this.tenderNumberUpTextBox.Name = "tenderNumberUpTextBox";
            this.tenderNumberUpTextBox.Size = new System.Drawing.Size(69, 20);
            this.tenderNumberUpTextBox.TabIndex = 69;
            this.tenderNumberUpTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // tenderNumberVisibleCheckBox
            // 
            this.tenderNumberVisibleCheckBox.AutoSize = true;
            this.tenderNumberVisibleCheckBox.Checked = true;
            this.tenderNumberVisibleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tenderNumberVisibleCheckBox.Location = new System.Drawing.Point(6, 45);
            this.tenderNumberVisibleCheckBox.Name = "tenderNumberVisibleCheckBox";
            this.tenderNumberVisibleCheckBox.TabIndex = 70;
            this.tenderNumberVisibleCheckBox.Text = "Visible";
            this.tenderNumberVisibleCheckBox.UseVisualStyleBackColor = true;
            this.tenderNumberVisibleCheckBox.CheckedChanged += new System.EventHandler(this.tenderNumberVisibleCheckBox_CheckedChanged);
            // 
            // tenderNumberUsedOnStatisticsCheckBox
            // 
            this.tenderNumberUsedOnStatisticsCheckBox.AutoSize = true;
            this.tenderNumberUsedOnStatisticsCheckBox.Location = new System.Drawing.Point(6, 64);
            this.tenderNumberUsedOnStatisticsCheckBox.Name = "tenderNumberUsedOnStatisticsCheckBox";
            this.tenderNumberUsedOnStatisticsCheckBox.TabIndex = 71;
            this.tenderNumberUsedOnStatisticsCheckBox.Text = "Statistics";
            this.tenderNumberUsedOnStatisticsCheckBox.UseVisualStyleBackColor = true;
            this.tenderNumberUsedOnStatisticsCheckBox.CheckedChanged += new System.EventHandler(this.filterCheckBox_CheckedChanged);
            // 
            // tenderNumberGroupBox
            // 
            this.tenderNumberGroupBox.Controls.Add(this.tenderNumberLowTextBox);
            this.tenderNumberGroupBox.Controls.Add(this.tenderNumberUpTextBox);
            this.tenderNumberGroupBox.Controls.Add(this.tenderNumberVisibleCheckBox);
            this.tenderNumberGroupBox.Controls.Add(this.tenderNumberUsedOnStatisticsCheckBox);
            this.tenderNumberGroupBox.Location = new System.Drawing.Point(489, 277);
            this.tenderNumberGroupBox.Name = "tenderNumberGroupBox";
            this.tenderNumberGroupBox.Size = new System.Drawing.Size(156, 86);
            this.tenderNumberGroupBox.TabIndex = 72;
            this.tenderNumberGroupBox.TabStop = false;
            this.tenderNumberGroupBox.Text = "Tender No. Filter";
            // 
            // poRaNumberLowTextBox
            // 
            this.poRaNumberLowTextBox.Location = new System.Drawing.Point(6, 19);
            this.poRaNumberLowTextBox.Name = "poRaNumberLowTextBox";
            this.poRaNumberLowTextBox.Size = new System.Drawing.Size(69, 20);
            this.poRaNumberLowTextBox.TabIndex = 73;
            this.poRaNumberLowTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // poRaNumberUpTextBox
            // 
            this.poRaNumberUpTextBox.Location = new System.Drawing.Point(81, 19);
            this.poRaNumberUpTextBox.Name = "poRaNumberUpTextBox";
            this.poRaNumberUpTextBox.Size = new System.Drawing.Size(69, 20);
            this.poRaNumberUpTextBox.TabIndex = 74;
            this.poRaNumberUpTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // poRaNumberVisibleCheckBox
            // 
            this.poRaNumberVisibleCheckBox.AutoSize = true;
            this.poRaNumberVisibleCheckBox.Checked = true;
            this.poRaNumberVisibleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.poRaNumberVisibleCheckBox.Location = new System.Drawing.Point(6, 45);
            this.poRaNumberVisibleCheckBox.Name = "poRaNumberVisibleCheckBox";
            this.poRaNumberVisibleCheckBox.TabIndex = 75;
            this.poRaNumberVisibleCheckBox.Text = "Visible";
            this.poRaNumberVisibleCheckBox.UseVisualStyleBackColor = true;
            this.poRaNumberVisibleCheckBox.CheckedChanged += new System.EventHandler(this.poRaNumberVisibleCheckBox_CheckedChanged);
            // 
            // poRaNumberUsedOnStatisticsCheckBox
            // 
            this.poRaNumberUsedOnStatisticsCheckBox.AutoSize = true;
            this.poRaNumberUsedOnStatisticsCheckBox.Location = new System.Drawing.Point(6, 64);
            this.poRaNumberUsedOnStatisticsCheckBox.Name = "poRaNumberUsedOnStatisticsCheckBox";
            this.poRaNumberUsedOnStatisticsCheckBox.TabIndex = 76;
            this.poRaNumberUsedOnStatisticsCheckBox.Text = "Statistics";
            this.poRaNumberUsedOnStatisticsCheckBox.UseVisualStyleBackColor = true;
            this.poRaNumberUsedOnStatisticsCheckBox.CheckedChanged += new System.EventHandler(this.filterCheckBox_CheckedChanged);
            // 
            // poRaNumberGroupBox
            // 
            this.poRaNumberGroupBox.Controls.Add(this.poRaNumberLowTextBox);
            this.poRaNumberGroupBox.Controls.Add(this.poRaNumberUpTextBox);
            this.poRaNumberGroupBox.Controls.Add(this.poRaNumberVisibleCheckBox);
            this.poRaNumberGroupBox.Controls.Add(this.poRaNumberUsedOnStatisticsCheckBox);
            this.poRaNumberGroupBox.Location = new System.Drawing.Point(651, 277);
            this.poRaNumberGroupBox.Name = "poRaNumberGroupBox";
            this.poRaNumberGroupBox.Size = new System.Drawing.Size(156, 86);
            this.poRaNumberGroupBox.TabIndex = 77;
            this.poRaNumberGroupBox.TabStop = false;
            this.poRaNumberGroupBox.Text = "PO RA No. Filter";
            // 
            // quantityLowTextBox
            // 
            this.quantityLowTextBox.Location = new System.Drawing.Point(6, 19);
            this.quantityLowTextBox.Name = "quantityLowTextBox";
            this.quantityLowTextBox.Size = new System.Drawing.Size(69, 20);
            this.quantityLowTextBox.TabIndex = 78;
            this.quantityLowTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // quantityUpTextBox
            // 
            this.quantityUpTextBox.Location = new System.Drawing.Point(81, 19);
            this.quantityUpTextBox.Name = "quantityUpTextBox";
            this.quantityUpTextBox.Size = new System.Drawing.Size(69, 20);
            this.quantityUpTextBox.TabIndex = 79;
            this.quantityUpTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // quantityVisibleCheckBox
            // 
            this.quantityVisibleCheckBox.AutoSize = true;
            this.quantityVisibleCheckBox.Checked = true;
            this.quantityVisibleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.quantityVisibleCheckBox.Location = new System.Drawing.Point(6, 45);
            this.quantityVisibleCheckBox.Name = "quantityVisibleCheckBox";
            this.quantityVisibleCheckBox.TabIndex = 80;
            this.quantityVisibleCheckBox.Text = "Visible";
            this.quantityVisibleCheckBox.UseVisualStyleBackColor = true;
            this.quantityVisibleCheckBox.CheckedChanged += new System.EventHandler(this.quantityVisibleCheckBox_CheckedChanged);
            // 
            // quantityGroupBox
            // 
            this.quantityGroupBox.Controls.Add(this.quantityLowTextBox);
            this.quantityGroupBox.Controls.Add(this.quantityUpTextBox);
            this.quantityGroupBox.Controls.Add(this.quantityVisibleCheckBox);
            this.quantityGroupBox.Location = new System.Drawing.Point(3, 277);
            this.quantityGroupBox.Name = "quantityGroupBox";
            this.quantityGroupBox.Size = new System.Drawing.Size(156, 66);
            this.quantityGroupBox.TabIndex = 81;
            this.quantityGroupBox.TabStop = false;
            this.quantityGroupBox.Text = "Quantity Filter";
            // 
            // amountLowTextBox
            // 
            this.amountLowTextBox.Location = new System.Drawing.Point(6, 19);
            this.amountLowTextBox.Name = "amountLowTextBox";
            this.amountLowTextBox.Size = new System.Drawing.Size(69, 20);
            this.amountLowTextBox.TabIndex = 82;
            this.amountLowTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // amountUpTextBox
            // 
            this.amountUpTextBox.Location = new System.Drawing.Point(81, 19);
            this.amountUpTextBox.Name = "amountUpTextBox";
            this.amountUpTextBox.Size = new System.Drawing.Size(69, 20);
            this.amountUpTextBox.TabIndex = 83;
            this.amountUpTextBox.TextChanged += new System.EventHandler(this.filterInputField_ValueChanged);
            // 
            // amountVisibleCheckBox
            // 
            this.amountVisibleCheckBox.AutoSize = true;
            this.amountVisibleCheckBox.Checked = true;
            this.amountVisibleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.amountVisibleCheckBox.Location = new System.Drawing.Point(6, 45);
            this.amountVisibleCheckBox.Name = "amountVisibleCheckBox";
            this.amountVisibleCheckBox.TabIndex = 84;
            this.amountVisibleCheckBox.Text = "Visible";
            this.amountVisibleCheckBox.UseVisualStyleBackColor = true;
            this.amountVisibleCheckBox.CheckedChanged += new System.EventHandler(this.amountVisibleCheckBox_CheckedChanged);
            // 
            // amountGroupBox
            // 
            this.amountGroupBox.Controls.Add(this.amountLowTextBox);
            this.amountGroupBox.Controls.Add(this.amountUpTextBox);
            this.amountGroupBox.Controls.Add(this.amountVisibleCheckBox);
            this.amountGroupBox.Location = new System.Drawing.Point(165, 277);
            this.amountGroupBox.Name = "amountGroupBox";
            this.amountGroupBox.Size = new System.Drawing.Size(156, 66);
            this.amountGroupBox.TabIndex = 85;
            this.amountGroupBox.TabStop = false;
            this.amountGroupBox.Text = "Amount Filter";
            // 
            // secondFilterTableLayoutPanel
            // 
            this.secondFilterTableLayoutPanel.ColumnCount = 1;
            this.secondFilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.secondFilterTableLayoutPanel.Controls.Add(this.invoiceOnlyCheckBox, 0, 0);
            this.secondFilterTableLayoutPanel.Controls.Add(this.filterLinkingTypeGroupBox, 0, 1);
            this.secondFilterTableLayoutPanel.Controls.Add(this.buttonsTableLayoutPanel, 0, 2);
            this.secondFilterTableLayoutPanel.Location = new System.Drawing.Point(651, 75);
            this.secondFilterTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.secondFilterTableLayoutPanel.Name = "secondFilterTableLayoutPanel";
            this.secondFilterTableLayoutPanel.RowCount = 3;
            this.secondFilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.secondFilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 54F));
            this.secondFilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.secondFilterTableLayoutPanel.Size = new System.Drawing.Size(156, 104);
            this.secondFilterTableLayoutPanel.TabIndex = 86;
            // 
            // invoiceOnlyCheckBox
            // 
            this.invoiceOnlyCheckBox.AutoSize = true;
            this.invoiceOnlyCheckBox.Checked = true;
            this.invoiceOnlyCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.invoiceOnlyCheckBox.Location = new System.Drawing.Point(3, 3);
            this.invoiceOnlyCheckBox.Name = "invoiceOnlyCheckBox";
            this.invoiceOnlyCheckBox.TabIndex = 87;
            this.invoiceOnlyCheckBox.Text = "Invoices Only";
            this.invoiceOnlyCheckBox.UseVisualStyleBackColor = true;
            this.invoiceOnlyCheckBox.CheckedChanged += new System.EventHandler(this.invoiceOnlyCheckBox_CheckedChanged);
            // 
            // andLinkingRadioButton
            // 
            this.andLinkingRadioButton.AutoSize = true;
            this.andLinkingRadioButton.Checked = true;
            this.andLinkingRadioButton.Location = new System.Drawing.Point(6, 14);
            this.andLinkingRadioButton.Name = "andLinkingRadioButton";
            this.andLinkingRadioButton.TabIndex = 88;
            this.andLinkingRadioButton.TabStop = true;
            this.andLinkingRadioButton.Text = "AND linking";
            this.andLinkingRadioButton.UseVisualStyleBackColor = true;
            this.andLinkingRadioButton.CheckedChanged += new System.EventHandler(this.filterLinkingRadioButton_CheckedChanged);
            // 
            // orLinkingRadioButton
            // 
            this.orLinkingRadioButton.AutoSize = true;
            this.orLinkingRadioButton.Location = new System.Drawing.Point(6, 32);
            this.orLinkingRadioButton.Name = "orLinkingRadioButton";
            this.orLinkingRadioButton.TabIndex = 89;
            this.orLinkingRadioButton.Text = "OR linking";
            this.orLinkingRadioButton.UseVisualStyleBackColor = true;
            this.orLinkingRadioButton.CheckedChanged += new System.EventHandler(this.filterLinkingRadioButton_CheckedChanged);
            // 
            // filterLinkingTypeGroupBox
            // 
            this.filterLinkingTypeGroupBox.Controls.Add(this.andLinkingRadioButton);
            this.filterLinkingTypeGroupBox.Controls.Add(this.orLinkingRadioButton);
            this.filterLinkingTypeGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterLinkingTypeGroupBox.Margin = new System.Windows.Forms.Padding(0);
            this.filterLinkingTypeGroupBox.Name = "filterLinkingTypeGroupBox";
            this.filterLinkingTypeGroupBox.TabIndex = 90;
            this.filterLinkingTypeGroupBox.TabStop = false;
            this.filterLinkingTypeGroupBox.Text = "Filter Linking Type";
            // 
            // buttonsTableLayoutPanel
            // 
            this.buttonsTableLayoutPanel.ColumnCount = 3;
            this.buttonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.buttonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.buttonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.buttonsTableLayoutPanel.Controls.Add(this.applyButton, 0, 0);
            this.buttonsTableLayoutPanel.Controls.Add(this.resetFilterButton, 1, 0);
            this.buttonsTableLayoutPanel.Controls.Add(this.dbAccessButton, 2, 0);
            this.buttonsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonsTableLayoutPanel.Name = "buttonsTableLayoutPanel";
            this.buttonsTableLayoutPanel.RowCount = 1;
            this.buttonsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.buttonsTableLayoutPanel.TabIndex = 91;
            // 
            // applyButton
            // 
            this.applyButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.applyButton.Name = "applyButton";
            this.applyButton.TabIndex = 92;
            this.applyButton.Text = "Apply Filter";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // resetFilterButton
            // 
            this.resetFilterButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resetFilterButton.Name = "resetFilterButton";
            this.resetFilterButton.TabIndex = 93;
            this.resetFilterButton.Text = "Reset Filter";
            this.resetFilterButton.UseVisualStyleBackColor = true;
            this.resetFilterButton.Click += new System.EventHandler(this.resetFilterButton_Click);
            // 
            // dbAccessButton
            // 
            this.dbAccessButton.AutoSize = true;
            this.dbAccessButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dbAccessButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbAccessButton.Name = "dbAccessButton";
            this.dbAccessButton.TabIndex = 94;
            this.dbAccessButton.Text = "DB";
            this.dbAccessButton.UseVisualStyleBackColor = true;
            this.dbAccessButton.Visible = false;
            this.dbAccessButton.Click += new System.EventHandler(this.dbAccessButton_Click);
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Size = new System.Drawing.Size(744, 281);
            this.dataGridView.TabIndex = 95;
            this.dataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView_CellFormatting);
            this.dataGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView_CellPainting);
            this.dataGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_ColumnHeaderMouseClick);
            // 
            // statisticsAndProfilesTableLayoutPanel
            // 
            this.statisticsAndProfilesTableLayoutPanel.AutoScroll = true;
            this.statisticsAndProfilesTableLayoutPanel.ColumnCount = 1;
            this.statisticsAndProfilesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.statisticsAndProfilesTableLayoutPanel.Controls.Add(this.statisticsGroupBox, 0, 0);
            this.statisticsAndProfilesTableLayoutPanel.Controls.Add(this.profilesGroupBox, 0, 1);
            this.statisticsAndProfilesTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.statisticsAndProfilesTableLayoutPanel.Location = new System.Drawing.Point(744, 0);
            this.statisticsAndProfilesTableLayoutPanel.Name = "statisticsAndProfilesTableLayoutPanel";
            this.statisticsAndProfilesTableLayoutPanel.RowCount = 2;
            this.statisticsAndProfilesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 190F));
            this.statisticsAndProfilesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 62F));
            this.statisticsAndProfilesTableLayoutPanel.Size = new System.Drawing.Size(240, 281);
            this.statisticsAndProfilesTableLayoutPanel.TabIndex = 96;
            // 
            // statisticsGroupBox
            // 
            this.statisticsGroupBox.Controls.Add(this.statisticsTableLayoutPanel);
            this.statisticsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statisticsGroupBox.Name = "statisticsGroupBox";
            this.statisticsGroupBox.TabIndex = 97;
            this.statisticsGroupBox.TabStop = false;
            this.statisticsGroupBox.Text = "Statistics";
            // 
            // statisticsTableLayoutPanel
            // 
            this.statisticsTableLayoutPanel.ColumnCount = 2;
            this.statisticsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.statisticsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.statisticsTableLayoutPanel.Controls.Add(this.sumLinesLabel, 0, 0);
            this.statisticsTableLayoutPanel.Controls.Add(this.sumLinesTextBox, 1, 0);
            this.statisticsTableLayoutPanel.Controls.Add(this.sumReceiptsLabel, 0, 1);
            this.statisticsTableLayoutPanel.Controls.Add(this.sumReceiptsTextBox, 1, 1);
            this.statisticsTableLayoutPanel.Controls.Add(this.sumQuantityLabel, 0, 2);
            this.statisticsTableLayoutPanel.Controls.Add(this.sumQuantityTextBox, 1, 2);
            this.statisticsTableLayoutPanel.Controls.Add(this.sumAmountLabel, 0, 3);
            this.statisticsTableLayoutPanel.Controls.Add(this.sumAmountTextBox, 1, 3);
            this.statisticsTableLayoutPanel.Controls.Add(this.avgQtyLabel, 0, 4);
            this.statisticsTableLayoutPanel.Controls.Add(this.avgQtyTextBox, 1, 4);
            this.statisticsTableLayoutPanel.Controls.Add(this.avgAmountLabel, 0, 5);
            this.statisticsTableLayoutPanel.Controls.Add(this.avgAmountTextBox, 1, 5);
            this.statisticsTableLayoutPanel.Controls.Add(this.avgQtyPerReceiptLabel, 0, 6);
            this.statisticsTableLayoutPanel.Controls.Add(this.avgQtyPerReceiptTextBox, 1, 6);
            this.statisticsTableLayoutPanel.Controls.Add(this.avgAmountPerReceiptLabel, 0, 7);
            this.statisticsTableLayoutPanel.Controls.Add(this.avgAmountPerReceiptTextBox, 1, 7);
            this.statisticsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statisticsTableLayoutPanel.Name = "statisticsTableLayoutPanel";
            this.statisticsTableLayoutPanel.RowCount = 8;
            this.statisticsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.statisticsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.statisticsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.statisticsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.statisticsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.statisticsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.statisticsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.statisticsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.statisticsTableLayoutPanel.TabIndex = 98;
            // 
            // sumLinesLabel
            // 
            this.sumLinesLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.sumLinesLabel.AutoSize = true;
            this.sumLinesLabel.Name = "sumLinesLabel";
            this.sumLinesLabel.TabIndex = 99;
            this.sumLinesLabel.Text = "Lines:";
            // 
            // sumLinesTextBox
            // 
            this.sumLinesTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sumLinesTextBox.Name = "sumLinesTextBox";
            this.sumLinesTextBox.ReadOnly = true;
            this.sumLinesTextBox.TabIndex = 100;
            this.sumLinesTextBox.TabStop = false;
            this.sumLinesTextBox.Text = "0";
            this.sumLinesTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // sumReceiptsLabel
            // 
            this.sumReceiptsLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.sumReceiptsLabel.AutoSize = true;
            this.sumReceiptsLabel.Name = "sumReceiptsLabel";
            this.sumReceiptsLabel.TabIndex = 101;
            this.sumReceiptsLabel.Text = "Receipts:";
            // 
            // sumReceiptsTextBox
            // 
            this.sumReceiptsTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sumReceiptsTextBox.Name = "sumReceiptsTextBox";
            this.sumReceiptsTextBox.ReadOnly = true;
            this.sumReceiptsTextBox.TabIndex = 102;
            this.sumReceiptsTextBox.TabStop = false;
            this.sumReceiptsTextBox.Text = "0";
            this.sumReceiptsTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // sumQuantityLabel
            // 
            this.sumQuantityLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.sumQuantityLabel.AutoSize = true;
            this.sumQuantityLabel.Name = "sumQuantityLabel";
            this.sumQuantityLabel.TabIndex = 103;
            this.sumQuantityLabel.Text = "Total Quantity:";
            // 
            // sumQuantityTextBox
            // 
            this.sumQuantityTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sumQuantityTextBox.Name = "sumQuantityTextBox";
            this.sumQuantityTextBox.ReadOnly = true;
            this.sumQuantityTextBox.TabIndex = 104;
            this.sumQuantityTextBox.TabStop = false;
            this.sumQuantityTextBox.Text = "0";
            this.sumQuantityTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // sumAmountLabel
            // 
            this.sumAmountLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.sumAmountLabel.AutoSize = true;
            this.sumAmountLabel.Name = "sumAmountLabel";
            this.sumAmountLabel.TabIndex = 105;
            this.sumAmountLabel.Text = "Total Amount:";
            // 
            // sumAmountTextBox
            // 
            this.sumAmountTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sumAmountTextBox.Name = "sumAmountTextBox";
            this.sumAmountTextBox.ReadOnly = true;
            this.sumAmountTextBox.TabIndex = 106;
            this.sumAmountTextBox.TabStop = false;
            this.sumAmountTextBox.Text = "0";
            this.sumAmountTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // avgQtyLabel
            // 
            this.avgQtyLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.avgQtyLabel.AutoSize = true;
            this.avgQtyLabel.Name = "avgQtyLabel";
            this.avgQtyLabel.TabIndex = 107;
            this.avgQtyLabel.Text = "Avg. Quantity:";
            // 
            // avgQtyTextBox
            // 
            this.avgQtyTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avgQtyTextBox.Name = "avgQtyTextBox";
            this.avgQtyTextBox.ReadOnly = true;
            this.avgQtyTextBox.TabIndex = 108;
            this.avgQtyTextBox.TabStop = false;
            this.avgQtyTextBox.Text = "0";
            this.avgQtyTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // avgAmountLabel
            // 
            this.avgAmountLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.avgAmountLabel.AutoSize = true;
            this.avgAmountLabel.Name = "avgAmountLabel";
            this.avgAmountLabel.TabIndex = 109;
            this.avgAmountLabel.Text = "Avg. Amount:";
            // 
            // avgAmountTextBox
            // 
            this.avgAmountTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avgAmountTextBox.Name = "avgAmountTextBox";
            this.avgAmountTextBox.ReadOnly = true;
            this.avgAmountTextBox.TabIndex = 110;
            this.avgAmountTextBox.TabStop = false;
            this.avgAmountTextBox.Text = "0";
            this.avgAmountTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // avgQtyPerReceiptLabel
            // 
            this.avgQtyPerReceiptLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.avgQtyPerReceiptLabel.AutoSize = true;
            this.avgQtyPerReceiptLabel.Name = "avgQtyPerReceiptLabel";
            this.avgQtyPerReceiptLabel.TabIndex = 111;
            this.avgQtyPerReceiptLabel.Text = "Quantity. p. Receipt:";
            // 
            // avgQtyPerReceiptTextBox
            // 
            this.avgQtyPerReceiptTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avgQtyPerReceiptTextBox.Name = "avgQtyPerReceiptTextBox";
            this.avgQtyPerReceiptTextBox.ReadOnly = true;
            this.avgQtyPerReceiptTextBox.TabIndex = 112;
            this.avgQtyPerReceiptTextBox.TabStop = false;
            this.avgQtyPerReceiptTextBox.Text = "0";
            this.avgQtyPerReceiptTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // avgAmountPerReceiptLabel
            // 
            this.avgAmountPerReceiptLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.avgAmountPerReceiptLabel.AutoSize = true;
            this.avgAmountPerReceiptLabel.Name = "avgAmountPerReceiptLabel";
            this.avgAmountPerReceiptLabel.TabIndex = 113;
            this.avgAmountPerReceiptLabel.Text = "Amount p. Receipt:";
            // 
            // avgAmountPerReceiptTextBox
            // 
            this.avgAmountPerReceiptTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avgAmountPerReceiptTextBox.Name = "avgAmountPerReceiptTextBox";
            this.avgAmountPerReceiptTextBox.ReadOnly = true;
            this.avgAmountPerReceiptTextBox.TabIndex = 114;
            this.avgAmountPerReceiptTextBox.TabStop = false;
            this.avgAmountPerReceiptTextBox.Text = "0";
            this.avgAmountPerReceiptTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // profilesGroupBox
            // 
            this.profilesGroupBox.Controls.Add(this.profilesTableLayoutPanel);
            this.profilesGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profilesGroupBox.Name = "profilesGroupBox";
            this.profilesGroupBox.TabIndex = 115;
            this.profilesGroupBox.TabStop = false;
            this.profilesGroupBox.Text = "Profiles";
            // 
            // profilesTableLayoutPanel
            // 
            this.profilesTableLayoutPanel.ColumnCount = 3;
            this.profilesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.profilesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.profilesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.profilesTableLayoutPanel.Controls.Add(this.profilesComboBox, 0, 0);
            this.profilesTableLayoutPanel.Controls.Add(this.saveFilterProfileButton, 0, 1);
            this.profilesTableLayoutPanel.Controls.Add(this.addFilterProfileButton, 1, 1);
            this.profilesTableLayoutPanel.Controls.Add(this.removeFilterProfileButton, 2, 1);
            this.profilesTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profilesTableLayoutPanel.Name = "profilesTableLayoutPanel";
            this.profilesTableLayoutPanel.RowCount = 2;
            this.profilesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.profilesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.profilesTableLayoutPanel.TabIndex = 116;
            // 
            // profilesComboBox
            // 
            this.profilesTableLayoutPanel.SetColumnSpan(this.profilesComboBox, 3);
            this.profilesComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profilesComboBox.FormattingEnabled = true;
            this.profilesComboBox.Name = "profilesComboBox";
            this.profilesComboBox.TabIndex = 117;
            this.profilesComboBox.SelectedIndexChanged += new System.EventHandler(this.profilesComboBox_SelectedIndexChanged);
            this.profilesComboBox.TextUpdate += new System.EventHandler(this.profilesComboBox_TextUpdate);
            // 
            // saveFilterProfileButton
            // 
            this.saveFilterProfileButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.saveFilterProfileButton.Name = "saveFilterProfileButton";
            this.saveFilterProfileButton.TabIndex = 118;
            this.saveFilterProfileButton.Text = "Save";
            this.saveFilterProfileButton.UseVisualStyleBackColor = true;
            this.saveFilterProfileButton.Click += new System.EventHandler(this.saveFilterProfileButton_Click);
            // 
            // addFilterProfileButton
            // 
            this.addFilterProfileButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.addFilterProfileButton.Name = "addFilterProfileButton";
            this.addFilterProfileButton.TabIndex = 119;
            this.addFilterProfileButton.Text = "+";
            this.addFilterProfileButton.UseVisualStyleBackColor = true;
            this.addFilterProfileButton.Click += new System.EventHandler(this.addFilterProfileButton_Click);
            // 
            // removeFilterProfileButton
            // 
            this.removeFilterProfileButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.removeFilterProfileButton.Name = "removeFilterProfileButton";
            this.removeFilterProfileButton.TabIndex = 120;
            this.removeFilterProfileButton.Text = "-";
            this.removeFilterProfileButton.UseVisualStyleBackColor = true;
            this.removeFilterProfileButton.Click += new System.EventHandler(this.removeFilterProfileButton_Click);
            // 
            // backgroundWorker_getRecordFromDb
            // 
            this.backgroundWorker_getRecordFromDb.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_getRecordFromDb_DoWork);
            this.backgroundWorker_getRecordFromDb.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_getRecordFromDb_RunWorkerCompleted);
            // 
            // backgroundWorker_putRecordIntoDb
            // 
            this.backgroundWorker_putRecordIntoDb.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_putRecordIntoDb_DoWork);
            this.backgroundWorker_putRecordIntoDb.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_putRecordIntoDb_RunWorkerCompleted);
            // 
            // backgroundWorker_exportRecordData
            // 
            this.backgroundWorker_exportRecordData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_exportRecordData_DoWork);
            this.backgroundWorker_exportRecordData.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_exportRecordData_RunWorkerCompleted);
            // 
            // backgroundWorker_loadFromRegister
            // 
            this.backgroundWorker_loadFromRegister.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_loadFromRegister_DoWork);
            this.backgroundWorker_loadFromRegister.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_loadFromRegister_RunWorkerCompleted);
            // 
            // MainWindow
            // 
            this.AcceptButton = this.applyButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 761);
            this.Controls.Add(this.mainWindowControlsSplitContainer);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.mainMenuStrip);
            this.MainMenuStrip = this.mainMenuStrip;
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "MainWindow";
            this.Text = "Electronic Journal View";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this.Shown += new System.EventHandler(this.MainWindow_Shown);
            this.profilesTableLayoutPanel.ResumeLayout(false);
            this.profilesGroupBox.ResumeLayout(false);
            this.profilesGroupBox.PerformLayout();
            this.statisticsTableLayoutPanel.ResumeLayout(false);
            this.statisticsGroupBox.ResumeLayout(false);
            this.statisticsGroupBox.PerformLayout();
            this.statisticsAndProfilesTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.buttonsTableLayoutPanel.ResumeLayout(false);
            this.filterLinkingTypeGroupBox.ResumeLayout(false);
            this.filterLinkingTypeGroupBox.PerformLayout();
            this.secondFilterTableLayoutPanel.ResumeLayout(false);
            this.amountGroupBox.ResumeLayout(false);
            this.amountGroupBox.PerformLayout();
            this.quantityGroupBox.ResumeLayout(false);
            this.quantityGroupBox.PerformLayout();
            this.poRaNumberGroupBox.ResumeLayout(false);
            this.poRaNumberGroupBox.PerformLayout();
            this.tenderNumberGroupBox.ResumeLayout(false);
            this.tenderNumberGroupBox.PerformLayout();
            this.correctionNumberGroupBox.ResumeLayout(false);
            this.correctionNumberGroupBox.PerformLayout();
            this.discountNumberGroupBox.ResumeLayout(false);
            this.discountNumberGroupBox.PerformLayout();
            this.modifierNumberGroupBox.ResumeLayout(false);
            this.modifierNumberGroupBox.PerformLayout();
            this.departmentNumberGroupBox.ResumeLayout(false);
            this.departmentNumberGroupBox.PerformLayout();
            this.articleNumberGroupBox.ResumeLayout(false);
            this.articleNumberGroupBox.PerformLayout();
            this.functionTextGroupBox.ResumeLayout(false);
            this.functionTextGroupBox.PerformLayout();
            this.salespersonNumberGroupBox.ResumeLayout(false);
            this.salespersonNumberGroupBox.PerformLayout();
            this.clerkNumberGroupBox.ResumeLayout(false);
            this.clerkNumberGroupBox.PerformLayout();
            this.balanceNumberGroupBox.ResumeLayout(false);
            this.balanceNumberGroupBox.PerformLayout();
            this.balanceTypeGroupBox.ResumeLayout(false);
            this.balanceTypeGroupBox.PerformLayout();
            this.balanceTypeCheckboxesTableLayoutPanel.ResumeLayout(false);
            this.balanceInvoiceNumberGroupBox.ResumeLayout(false);
            this.balanceInvoiceNumberGroupBox.PerformLayout();
            this.receiptNumberGroupBox.ResumeLayout(false);
            this.receiptNumberGroupBox.PerformLayout();
            this.TimestampGroupBox.ResumeLayout(false);
            this.TimestampGroupBox.PerformLayout();
            this.registerNumberGroupBox.ResumeLayout(false);
            this.registerNumberGroupBox.PerformLayout();
            this.registerSerialGroupBox.ResumeLayout(false);
            this.registerSerialGroupBox.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.mainWindowControlsSplitContainer.Panel1.ResumeLayout(false);
            this.mainWindowControlsSplitContainer.Panel2.ResumeLayout(false);
            this.mainWindowControlsSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
