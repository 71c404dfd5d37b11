/*
 * Runs a modal dialog for choosing how the program reaches a register: a serial COM port with a
 * baud rate, LAN by IP address, or WAN by hostname, together with 24 register-number checkboxes, a
 * password and a flag for deleting receipt data after download. The caller fills the dialog
 * through setData, shows it, and after DialogResult.OK reads the result through the getters. The
 * backing fields change only in setData and okButton_Click, except connectionType, which the
 * radio-button handlers update as soon as the user picks a link. Each radio handler enables only
 * the controls its link uses. The serial-port list is read again from the system on construction,
 * in setData, and on drop-down and selection change, and the designer's English labels are
 * replaced with translated text when the form is first shown.
 */
using System.Collections.Generic;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static ElectronicJournalView.ConfigurationWrapper;
using static ObviRo.QCommunication;
using QTranslator;

namespace ElectronicJournalView
{
    public class RegisterConnectionSettingsForm : Form
    {
        /// <summary>
        /// Translation keys for this form. TX holds the labels of the controls and MSG holds the
        /// two strings of the LAN error box. Each key gets an English default text through
        /// setDefault.
        /// </summary>
        private class Trans : Translator
        {
            public enum TX
            {
                registerCommunicationSettings,
                ok,
                cancel,
                behavior,
                deleteReceiptDataAfterDownloadFromRegister,
                connection,
                comLink,
                comPortName,
                baudRate,
                lan,
                wan,
                ip,
                hostname,
                registerNumber,
                password
            }

            public enum MSG
            {
                lanSettingsErrorTitle,
                lanSettingsIncorrectMsg
            }

            public static void init()
            {
                setDefaultLanguageKey<TX>("en");

                setDefault(TX.registerCommunicationSettings, "Register Communication Settings", true);
                setDefault(TX.ok, "Ok", true);
                setDefault(TX.cancel, "Cancel", true);
                setDefault(TX.behavior, "Behavior", true);
                setDefault(TX.deleteReceiptDataAfterDownloadFromRegister, "Delete receipt data after download from register", true);
                setDefault(TX.connection, "Connection", true);
                setDefault(TX.comLink, "COM link", true);
                setDefault(TX.comPortName, "Port Name", true);
                setDefault(TX.baudRate, "Baud Rate", true);
                setDefault(TX.lan, "LAN", true);
                setDefault(TX.wan, "WAN", true);
                setDefault(TX.ip, "IP", true);
                setDefault(TX.hostname, "Hostname", true);
                setDefault(TX.registerNumber, "Register Number", true);
                setDefault(TX.password, "Password", true);

                setDefaultLanguageKey<MSG>("en");

                setDefault(MSG.lanSettingsErrorTitle, "LAN Settings Error", true);
                // This text describes the rule that ipAddressIsValid enforces. If the check
                // changes, this message has to change with it.
                setDefault(MSG.lanSettingsIncorrectMsg, "The IP Address in conjunction with the Register Number is not correct. It should have the format ##0.##0.##0.##0, every block has to be between 0 and 255 and, in case the Register Number is not zero, the Register Number plus the last block minus one is not allowed to exceed 255.", true);
            }
        }

        /// <summary>
        /// A name matches if "COM" and digits appear anywhere in it, or if it starts with
        /// "/dev/tty". For example, "COM12" and "/dev/ttyS0" match, while "/dev/serial0" does not.
        /// </summary>
        private const string COM_PORT_NAME_PATTERN = @"COM\d+|^/dev/tty";

        /// <summary>
        /// Starts as COM. The radio-button handlers and setData overwrite it, and okButton_Click
        /// reads it to decide whether the IP check applies.
        /// </summary>
        private RegisterConnectionType connectionType = RegisterConnectionType.COM;
        /// <summary>
        /// The sorted port list that is currently bound to the combo box. It is null until the
        /// first refresh, so the first comparison always fails and the list is always bound once.
        /// </summary>
        private string[] availableComPorts = null;
        private string comPortName;
        private BaudRate baudRate;
        private string ipAddress;
        /// <summary>
        /// One flag per checkbox, where index 0 is "0/1" and index 23 is "24". It is null until
        /// setData or OK assigns it.
        /// </summary>
        private bool[] lanWanRegisterNumbers;
        public string hostname;
        private bool deleteDataOnRegisterAfterDownload;
        private string password = string.Empty;

        private System.ComponentModel.IContainer components = null;
        private RadioButton serialConnectionRadioButton;
        private RadioButton lanRadioButton;
        private ComboBox comPortNameComboBox;
        private ComboBox baudRateComboBox;
        private Label comPortNameLabel;
        private Label baudRateLabel;
        private Label ipAddressLabel;
        private Button cancelButton;
        private Button okButton;
        private Panel panel1;
        private Panel panel2;
        private MaskedTextBox.MaskedTextBox ipMaskedTextBox;
        private GroupBox connectionGroupBox;
        private GroupBox behaviorGroupBox;
        private CheckBox deleteDataAfterDownloadCheckBox;
        private Label lanWanRegisterNumberLabel;
        private RadioButton wanRadioButton;
        private Panel panel3;
        private TextBox hostnameTextBox;
        private Label hostnameLabel;
        private Panel panel4;
        private CheckBox regNumberCheckBox24;
        private CheckBox regNumberCheckBox23;
        private CheckBox regNumberCheckBox22;
        private CheckBox regNumberCheckBox21;
        private CheckBox regNumberCheckBox20;
        private CheckBox regNumberCheckBox19;
        private CheckBox regNumberCheckBox18;
        private CheckBox regNumberCheckBox17;
        private CheckBox regNumberCheckBox16;
        private CheckBox regNumberCheckBox15;
        private CheckBox regNumberCheckBox14;
        private CheckBox regNumberCheckBox13;
        private CheckBox regNumberCheckBox12;
        private CheckBox regNumberCheckBox11;
        private CheckBox regNumberCheckBox10;
        private CheckBox regNumberCheckBox09;
        private CheckBox regNumberCheckBox08;
        private CheckBox regNumberCheckBox07;
        private CheckBox regNumberCheckBox06;
        private CheckBox regNumberCheckBox05;
        private CheckBox regNumberCheckBox04;
        private CheckBox regNumberCheckBox03;
        private CheckBox regNumberCheckBox02;
        private CheckBox regNumberCheckBox01;
        private Panel passwordPanel;
        private TextBox passwordTextBox;
        private Label passwordLabel;

        public RegisterConnectionSettingsForm()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it binds data to combo boxes and
            // disables checkboxes that only exist from that point on.
            init();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegisterConnectionSettingsForm));
            this.serialConnectionRadioButton = new RadioButton();
            this.lanRadioButton = new RadioButton();
            this.comPortNameComboBox = new ComboBox();
            this.baudRateComboBox = new ComboBox();
            this.comPortNameLabel = new Label();
            this.baudRateLabel = new Label();
            this.ipAddressLabel = new Label();
            this.cancelButton = new Button();
            this.okButton = new Button();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.ipMaskedTextBox = new MaskedTextBox.MaskedTextBox();
            this.lanWanRegisterNumberLabel = new Label();
            this.connectionGroupBox = new GroupBox();
            this.passwordPanel = new Panel();
            this.passwordTextBox = new TextBox();
            this.passwordLabel = new Label();
            this.panel4 = new Panel();
            this.regNumberCheckBox24 = new CheckBox();
            this.regNumberCheckBox23 = new CheckBox();
            this.regNumberCheckBox22 = new CheckBox();
            this.regNumberCheckBox21 = new CheckBox();
            this.regNumberCheckBox20 = new CheckBox();
            this.regNumberCheckBox19 = new CheckBox();
            this.regNumberCheckBox18 = new CheckBox();
            this.regNumberCheckBox17 = new CheckBox();
            this.regNumberCheckBox16 = new CheckBox();
            this.regNumberCheckBox15 = new CheckBox();
            this.regNumberCheckBox14 = new CheckBox();
            this.regNumberCheckBox13 = new CheckBox();
            this.regNumberCheckBox12 = new CheckBox();
            this.regNumberCheckBox11 = new CheckBox();
            this.regNumberCheckBox10 = new CheckBox();
            this.regNumberCheckBox09 = new CheckBox();
            this.regNumberCheckBox08 = new CheckBox();
            this.regNumberCheckBox07 = new CheckBox();
            this.regNumberCheckBox06 = new CheckBox();
            this.regNumberCheckBox05 = new CheckBox();
            this.regNumberCheckBox04 = new CheckBox();
            this.regNumberCheckBox03 = new CheckBox();
            this.regNumberCheckBox02 = new CheckBox();
            this.regNumberCheckBox01 = new CheckBox();
            this.wanRadioButton = new RadioButton();
            this.panel3 = new Panel();
            this.hostnameTextBox = new TextBox();
            this.hostnameLabel = new Label();
            this.behaviorGroupBox = new GroupBox();
            this.deleteDataAfterDownloadCheckBox = new CheckBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.connectionGroupBox.SuspendLayout();
            this.passwordPanel.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.behaviorGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // serialConnectionRadioButton
            // 
            this.serialConnectionRadioButton.AutoSize = true;
            this.serialConnectionRadioButton.Location = new System.Drawing.Point(13, 29);
            this.serialConnectionRadioButton.Name = "serialConnectionRadioButton";
            this.serialConnectionRadioButton.Size = new System.Drawing.Size(68, 17);
            this.serialConnectionRadioButton.TabIndex = 0;
            this.serialConnectionRadioButton.TabStop = true;
            this.serialConnectionRadioButton.Text = "COM link";
            this.serialConnectionRadioButton.UseVisualStyleBackColor = true;
            this.serialConnectionRadioButton.CheckedChanged += new System.EventHandler(this.serialConnectionRadioButton_CheckedChanged);
            // 
            // lanRadioButton
            // 
            this.lanRadioButton.AutoSize = true;
            this.lanRadioButton.Location = new System.Drawing.Point(13, 61);
            this.lanRadioButton.Name = "lanRadioButton";
            this.lanRadioButton.Size = new System.Drawing.Size(46, 17);
            this.lanRadioButton.TabIndex = 2;
            this.lanRadioButton.TabStop = true;
            this.lanRadioButton.Text = "LAN";
            this.lanRadioButton.UseVisualStyleBackColor = true;
            this.lanRadioButton.CheckedChanged += new System.EventHandler(this.lanRadioButton_CheckedChanged);
            // 
            // comPortNameComboBox
            // 
            this.comPortNameComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comPortNameComboBox.FormattingEnabled = true;
            this.comPortNameComboBox.Location = new System.Drawing.Point(107, 7);
            this.comPortNameComboBox.Name = "comPortNameComboBox";
            this.comPortNameComboBox.Size = new System.Drawing.Size(131, 21);
            this.comPortNameComboBox.TabIndex = 0;
            this.comPortNameComboBox.DropDown += new System.EventHandler(this.comPortNameComboBox_DropDown);
            this.comPortNameComboBox.SelectedIndexChanged += new System.EventHandler(this.comPortNameComboBox_SelectedIndexChanged);
            // 
            // baudRateComboBox
            // 
            this.baudRateComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.baudRateComboBox.FormattingEnabled = true;
            this.baudRateComboBox.Location = new System.Drawing.Point(475, 7);
            this.baudRateComboBox.Name = "baudRateComboBox";
            this.baudRateComboBox.Size = new System.Drawing.Size(99, 21);
            this.baudRateComboBox.TabIndex = 1;
            // 
            // comPortNameLabel
            // 
            this.comPortNameLabel.Location = new System.Drawing.Point(3, 10);
            this.comPortNameLabel.Name = "comPortNameLabel";
            this.comPortNameLabel.Size = new System.Drawing.Size(98, 18);
            this.comPortNameLabel.TabIndex = 0;
            this.comPortNameLabel.Text = "Port Name";
            this.comPortNameLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // baudRateLabel
            // 
            this.baudRateLabel.Location = new System.Drawing.Point(270, 10);
            this.baudRateLabel.Name = "baudRateLabel";
            this.baudRateLabel.Size = new System.Drawing.Size(190, 15);
            this.baudRateLabel.TabIndex = 1;
            this.baudRateLabel.Text = "Baud Rate";
            this.baudRateLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ipAddressLabel
            // 
            this.ipAddressLabel.Location = new System.Drawing.Point(3, 10);
            this.ipAddressLabel.Name = "ipAddressLabel";
            this.ipAddressLabel.Size = new System.Drawing.Size(98, 13);
            this.ipAddressLabel.TabIndex = 0;
            this.ipAddressLabel.Text = "IP";
            this.ipAddressLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(657, 272);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(576, 272);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "Ok";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.baudRateLabel);
            this.panel1.Controls.Add(this.baudRateComboBox);
            this.panel1.Controls.Add(this.comPortNameComboBox);
            this.panel1.Controls.Add(this.comPortNameLabel);
            this.panel1.Location = new System.Drawing.Point(126, 21);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(583, 33);
            this.panel1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ipMaskedTextBox);
            this.panel2.Controls.Add(this.ipAddressLabel);
            this.panel2.Location = new System.Drawing.Point(126, 53);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(250, 33);
            this.panel2.TabIndex = 3;
            // 
            // ipMaskedTextBox
            // 
            this.ipMaskedTextBox.Location = new System.Drawing.Point(107, 7);
            this.ipMaskedTextBox.Masked = MaskedTextBox.Mask.IpAddress;
            this.ipMaskedTextBox.Name = "ipMaskedTextBox";
            this.ipMaskedTextBox.Size = new System.Drawing.Size(131, 20);
            this.ipMaskedTextBox.TabIndex = 0;
            // 
            // lanWanRegisterNumberLabel
            // 
            this.lanWanRegisterNumberLabel.AutoSize = true;
            this.lanWanRegisterNumberLabel.Location = new System.Drawing.Point(11, 8);
            this.lanWanRegisterNumberLabel.Name = "lanWanRegisterNumberLabel";
            this.lanWanRegisterNumberLabel.Size = new System.Drawing.Size(78, 13);
            this.lanWanRegisterNumberLabel.TabIndex = 0;
            this.lanWanRegisterNumberLabel.Text = "registerNumber";
            // 
            // connectionGroupBox
            // 
            this.connectionGroupBox.Controls.Add(this.passwordPanel);
            this.connectionGroupBox.Controls.Add(this.panel4);
            this.connectionGroupBox.Controls.Add(this.wanRadioButton);
            this.connectionGroupBox.Controls.Add(this.panel3);
            this.connectionGroupBox.Controls.Add(this.panel1);
            this.connectionGroupBox.Controls.Add(this.panel2);
            this.connectionGroupBox.Controls.Add(this.serialConnectionRadioButton);
            this.connectionGroupBox.Controls.Add(this.lanRadioButton);
            this.connectionGroupBox.Location = new System.Drawing.Point(12, 66);
            this.connectionGroupBox.Name = "connectionGroupBox";
            this.connectionGroupBox.Size = new System.Drawing.Size(720, 200);
            this.connectionGroupBox.TabIndex = 3;
            this.connectionGroupBox.TabStop = false;
            this.connectionGroupBox.Text = "Connection";
            // 
            // passwordPanel
            // 
            this.passwordPanel.Controls.Add(this.passwordTextBox);
            this.passwordPanel.Controls.Add(this.passwordLabel);
            this.passwordPanel.Location = new System.Drawing.Point(13, 161);
            this.passwordPanel.Name = "passwordPanel";
            this.passwordPanel.Size = new System.Drawing.Size(363, 33);
            this.passwordPanel.TabIndex = 7;
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Location = new System.Drawing.Point(201, 7);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.Size = new System.Drawing.Size(150, 20);
            this.passwordTextBox.TabIndex = 0;
            // 
            // passwordLabel
            // 
            this.passwordLabel.Location = new System.Drawing.Point(3, 10);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(192, 13);
            this.passwordLabel.TabIndex = 0;
            this.passwordLabel.Text = "password";
            this.passwordLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.regNumberCheckBox24);
            this.panel4.Controls.Add(this.regNumberCheckBox23);
            this.panel4.Controls.Add(this.regNumberCheckBox22);
            this.panel4.Controls.Add(this.regNumberCheckBox21);
            this.panel4.Controls.Add(this.regNumberCheckBox20);
            this.panel4.Controls.Add(this.regNumberCheckBox19);
            this.panel4.Controls.Add(this.regNumberCheckBox18);
            this.panel4.Controls.Add(this.regNumberCheckBox17);
            this.panel4.Controls.Add(this.regNumberCheckBox16);
            this.panel4.Controls.Add(this.regNumberCheckBox15);
            this.panel4.Controls.Add(this.regNumberCheckBox14);
            this.panel4.Controls.Add(this.regNumberCheckBox13);
            this.panel4.Controls.Add(this.regNumberCheckBox12);
            this.panel4.Controls.Add(this.regNumberCheckBox11);
            this.panel4.Controls.Add(this.regNumberCheckBox10);
            this.panel4.Controls.Add(this.regNumberCheckBox09);
            this.panel4.Controls.Add(this.regNumberCheckBox08);
            this.panel4.Controls.Add(this.regNumberCheckBox07);
            this.panel4.Controls.Add(this.regNumberCheckBox06);
            this.panel4.Controls.Add(this.regNumberCheckBox05);
            this.panel4.Controls.Add(this.regNumberCheckBox04);
            this.panel4.Controls.Add(this.regNumberCheckBox03);
            this.panel4.Controls.Add(this.regNumberCheckBox02);
            this.panel4.Controls.Add(this.lanWanRegisterNumberLabel);
            this.panel4.Controls.Add(this.regNumberCheckBox01);
            this.panel4.Location = new System.Drawing.Point(382, 55);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(327, 103);
            this.panel4.TabIndex = 6;
            // 
            // regNumberCheckBox24
            // 
            this.regNumberCheckBox24.AutoSize = true;
            this.regNumberCheckBox24.Location = new System.Drawing.Point(280, 77);
            this.regNumberCheckBox24.Name = "regNumberCheckBox24";
            this.regNumberCheckBox24.Size = new System.Drawing.Size(38, 17);
            this.regNumberCheckBox24.TabIndex = 24;
            this.regNumberCheckBox24.Text = "24";
            this.regNumberCheckBox24.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox23
            // 
            this.regNumberCheckBox23.AutoSize = true;
            this.regNumberCheckBox23.Location = new System.Drawing.Point(242, 77);
            this.regNumberCheckBox23.Name = "regNumberCheckBox23";
            this.regNumberCheckBox23.Size = new System.Drawing.Size(38, 17);
            this.regNumberCheckBox23.TabIndex = 23;
            this.regNumberCheckBox23.Text = "23";
            this.regNumberCheckBox23.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox22
            // 
            this.regNumberCheckBox22.AutoSize = true;
            this.regNumberCheckBox22.Location = new System.Drawing.Point(204, 77);
            this.regNumberCheckBox22.Name = "regNumberCheckBox22";
            this.regNumberCheckBox22.Size = new System.Drawing.Size(38, 17);
            this.regNumberCheckBox22.TabIndex = 22;
            this.regNumberCheckBox22.Text = "22";
            this.regNumberCheckBox22.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox21
            // 
            this.regNumberCheckBox21.AutoSize = true;
            this.regNumberCheckBox21.Location = new System.Drawing.Point(166, 77);
            this.regNumberCheckBox21.Name = "regNumberCheckBox21";
            this.regNumberCheckBox21.Size = new System.Drawing.Size(38, 17);
            this.regNumberCheckBox21.TabIndex = 21;
            this.regNumberCheckBox21.Text = "21";
            this.regNumberCheckBox21.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox20
            // 
            this.regNumberCheckBox20.AutoSize = true;
            this.regNumberCheckBox20.Location = new System.Drawing.Point(128, 77);
            this.regNumberCheckBox20.Name = "regNumberCheckBox20";
            this.regNumberCheckBox20.Size = new System.Drawing.Size(38, 17);
            this.regNumberCheckBox20.TabIndex = 20;
            this.regNumberCheckBox20.Text = "20";
            this.regNumberCheckBox20.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox19
            // 
            this.regNumberCheckBox19.AutoSize = true;
            this.regNumberCheckBox19.Location = new System.Drawing.Point(90, 77);
            this.regNumberCheckBox19.Name = "regNumberCheckBox19";
            this.regNumberCheckBox19.Size = new System.Drawing.Size(38, 17);
            this.regNumberCheckBox19.TabIndex = 19;
            this.regNumberCheckBox19.Text = "19";
            this.regNumberCheckBox19.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox18
            // 
            this.regNumberCheckBox18.AutoSize = true;
            this.regNumberCheckBox18.Location = new System.Drawing.Point(52, 77);
            this.regNumberCheckBox18.Name = "regNumberCheckBox18";
            this.regNumberCheckBox18.Size = new System.Drawing.Size(38, 17);
            this.regNumberCheckBox18.TabIndex = 18;
            this.regNumberCheckBox18.Text = "18";
            this.regNumberCheckBox18.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox17
            // 
            this.regNumberCheckBox17.AutoSize = true;
            this.regNumberCheckBox17.Location = new System.Drawing.Point(14, 77);
            this.regNumberCheckBox17.Name = "regNumberCheckBox17";
            this.regNumberCheckBox17.Size = new System.Drawing.Size(38, 17);
            this.regNumberCheckBox17.TabIndex = 17;
            this.regNumberCheckBox17.Text = "17";
            this.regNumberCheckBox17.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox16
            // 
            this.regNumberCheckBox16.AutoSize = true;
            this.regNumberCheckBox16.Location = new System.Drawing.Point(280, 54);
            this.regNumberCheckBox16.Name = "regNumberCheckBox16";
            this.regNumberCheckBox16.Size = new System.Drawing.Size(38, 17);
            this.regNumberCheckBox16.TabIndex = 16;
            this.regNumberCheckBox16.Text = "16";
            this.regNumberCheckBox16.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox15
            // 
            this.regNumberCheckBox15.AutoSize = true;
            this.regNumberCheckBox15.Location = new System.Drawing.Point(242, 54);
            this.regNumberCheckBox15.Name = "regNumberCheckBox15";
            this.regNumberCheckBox15.Size = new System.Drawing.Size(38, 17);
            this.regNumberCheckBox15.TabIndex = 15;
            this.regNumberCheckBox15.Text = "15";
            this.regNumberCheckBox15.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox14
            // 
            this.regNumberCheckBox14.AutoSize = true;
            this.regNumberCheckBox14.Location = new System.Drawing.Point(204, 54);
            this.regNumberCheckBox14.Name = "regNumberCheckBox14";
            this.regNumberCheckBox14.Size = new System.Drawing.Size(38, 17);
            this.regNumberCheckBox14.TabIndex = 14;
            this.regNumberCheckBox14.Text = "14";
            this.regNumberCheckBox14.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox13
            // 
            this.regNumberCheckBox13.AutoSize = true;
            this.regNumberCheckBox13.Location = new System.Drawing.Point(166, 54);
            this.regNumberCheckBox13.Name = "regNumberCheckBox13";
            this.regNumberCheckBox13.Size = new System.Drawing.Size(38, 17);
            this.regNumberCheckBox13.TabIndex = 13;
            this.regNumberCheckBox13.Text = "13";
            this.regNumberCheckBox13.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox12
            // 
            this.regNumberCheckBox12.AutoSize = true;
            this.regNumberCheckBox12.Location = new System.Drawing.Point(128, 54);
            this.regNumberCheckBox12.Name = "regNumberCheckBox12";
            this.regNumberCheckBox12.Size = new System.Drawing.Size(38, 17);
            this.regNumberCheckBox12.TabIndex = 12;
            this.regNumberCheckBox12.Text = "12";
            this.regNumberCheckBox12.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox11
            // 
            this.regNumberCheckBox11.AutoSize = true;
            this.regNumberCheckBox11.Location = new System.Drawing.Point(90, 54);
            this.regNumberCheckBox11.Name = "regNumberCheckBox11";
            this.regNumberCheckBox11.Size = new System.Drawing.Size(38, 17);
            this.regNumberCheckBox11.TabIndex = 11;
            this.regNumberCheckBox11.Text = "11";
            this.regNumberCheckBox11.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox10
            // 
            this.regNumberCheckBox10.AutoSize = true;
            this.regNumberCheckBox10.Location = new System.Drawing.Point(52, 54);
            this.regNumberCheckBox10.Name = "regNumberCheckBox10";
            this.regNumberCheckBox10.Size = new System.Drawing.Size(38, 17);
            this.regNumberCheckBox10.TabIndex = 10;
            this.regNumberCheckBox10.Text = "10";
            this.regNumberCheckBox10.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox09
            // 
            this.regNumberCheckBox09.AutoSize = true;
            this.regNumberCheckBox09.Location = new System.Drawing.Point(14, 54);
            this.regNumberCheckBox09.Name = "regNumberCheckBox09";
            this.regNumberCheckBox09.Size = new System.Drawing.Size(32, 17);
            this.regNumberCheckBox09.TabIndex = 9;
            this.regNumberCheckBox09.Text = "9";
            this.regNumberCheckBox09.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox08
            // 
            this.regNumberCheckBox08.AutoSize = true;
            this.regNumberCheckBox08.Location = new System.Drawing.Point(280, 31);
            this.regNumberCheckBox08.Name = "regNumberCheckBox08";
            this.regNumberCheckBox08.Size = new System.Drawing.Size(32, 17);
            this.regNumberCheckBox08.TabIndex = 8;
            this.regNumberCheckBox08.Text = "8";
            this.regNumberCheckBox08.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox07
            // 
            this.regNumberCheckBox07.AutoSize = true;
            this.regNumberCheckBox07.Location = new System.Drawing.Point(242, 31);
            this.regNumberCheckBox07.Name = "regNumberCheckBox07";
            this.regNumberCheckBox07.Size = new System.Drawing.Size(32, 17);
            this.regNumberCheckBox07.TabIndex = 7;
            this.regNumberCheckBox07.Text = "7";
            this.regNumberCheckBox07.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox06
            // 
            this.regNumberCheckBox06.AutoSize = true;
            this.regNumberCheckBox06.Location = new System.Drawing.Point(204, 31);
            this.regNumberCheckBox06.Name = "regNumberCheckBox06";
            this.regNumberCheckBox06.Size = new System.Drawing.Size(32, 17);
            this.regNumberCheckBox06.TabIndex = 6;
            this.regNumberCheckBox06.Text = "6";
            this.regNumberCheckBox06.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox05
            // 
            this.regNumberCheckBox05.AutoSize = true;
            this.regNumberCheckBox05.Location = new System.Drawing.Point(166, 31);
            this.regNumberCheckBox05.Name = "regNumberCheckBox05";
            this.regNumberCheckBox05.Size = new System.Drawing.Size(32, 17);
            this.regNumberCheckBox05.TabIndex = 5;
            this.regNumberCheckBox05.Text = "5";
            this.regNumberCheckBox05.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox04
            // 
            this.regNumberCheckBox04.AutoSize = true;
            this.regNumberCheckBox04.Location = new System.Drawing.Point(128, 31);
            this.regNumberCheckBox04.Name = "regNumberCheckBox04";
            this.regNumberCheckBox04.Size = new System.Drawing.Size(32, 17);
            this.regNumberCheckBox04.TabIndex = 4;
            this.regNumberCheckBox04.Text = "4";
            this.regNumberCheckBox04.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox03
            // 
            this.regNumberCheckBox03.AutoSize = true;
            this.regNumberCheckBox03.Location = new System.Drawing.Point(90, 31);
            this.regNumberCheckBox03.Name = "regNumberCheckBox03";
            this.regNumberCheckBox03.Size = new System.Drawing.Size(32, 17);
            this.regNumberCheckBox03.TabIndex = 3;
            this.regNumberCheckBox03.Text = "3";
            this.regNumberCheckBox03.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox02
            // 
            this.regNumberCheckBox02.AutoSize = true;
            this.regNumberCheckBox02.Location = new System.Drawing.Point(52, 31);
            this.regNumberCheckBox02.Name = "regNumberCheckBox02";
            this.regNumberCheckBox02.Size = new System.Drawing.Size(32, 17);
            this.regNumberCheckBox02.TabIndex = 2;
            this.regNumberCheckBox02.Text = "2";
            this.regNumberCheckBox02.UseVisualStyleBackColor = true;
            // 
            // regNumberCheckBox01
            // 
            this.regNumberCheckBox01.AutoSize = true;
            this.regNumberCheckBox01.Location = new System.Drawing.Point(14, 31);
            this.regNumberCheckBox01.Name = "regNumberCheckBox01";
            this.regNumberCheckBox01.Size = new System.Drawing.Size(43, 17);
            this.regNumberCheckBox01.TabIndex = 1;
            this.regNumberCheckBox01.Text = "0/1";
            this.regNumberCheckBox01.UseVisualStyleBackColor = true;
            // 
            // wanRadioButton
            // 
            this.wanRadioButton.AutoSize = true;
            this.wanRadioButton.Location = new System.Drawing.Point(13, 93);
            this.wanRadioButton.Name = "wanRadioButton";
            this.wanRadioButton.Size = new System.Drawing.Size(51, 17);
            this.wanRadioButton.TabIndex = 4;
            this.wanRadioButton.TabStop = true;
            this.wanRadioButton.Text = "WAN";
            this.wanRadioButton.UseVisualStyleBackColor = true;
            this.wanRadioButton.CheckedChanged += new System.EventHandler(this.wanRadioButton_CheckedChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.hostnameTextBox);
            this.panel3.Controls.Add(this.hostnameLabel);
            this.panel3.Location = new System.Drawing.Point(126, 86);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(250, 33);
            this.panel3.TabIndex = 5;
            // 
            // hostnameTextBox
            // 
            this.hostnameTextBox.Location = new System.Drawing.Point(107, 7);
            this.hostnameTextBox.Name = "hostnameTextBox";
            this.hostnameTextBox.Size = new System.Drawing.Size(131, 20);
            this.hostnameTextBox.TabIndex = 0;
            // 
            // hostnameLabel
            // 
            this.hostnameLabel.Location = new System.Drawing.Point(3, 10);
            this.hostnameLabel.Name = "hostnameLabel";
            this.hostnameLabel.Size = new System.Drawing.Size(98, 13);
            this.hostnameLabel.TabIndex = 0;
            this.hostnameLabel.Text = "hostname";
            this.hostnameLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // behaviorGroupBox
            // 
            this.behaviorGroupBox.Controls.Add(this.deleteDataAfterDownloadCheckBox);
            this.behaviorGroupBox.Location = new System.Drawing.Point(12, 12);
            this.behaviorGroupBox.Name = "behaviorGroupBox";
            this.behaviorGroupBox.Size = new System.Drawing.Size(720, 48);
            this.behaviorGroupBox.TabIndex = 2;
            this.behaviorGroupBox.TabStop = false;
            this.behaviorGroupBox.Text = "Behavior";
            // 
            // deleteDataAfterDownloadCheckBox
            // 
            this.deleteDataAfterDownloadCheckBox.AutoSize = true;
            this.deleteDataAfterDownloadCheckBox.Location = new System.Drawing.Point(13, 19);
            this.deleteDataAfterDownloadCheckBox.Name = "deleteDataAfterDownloadCheckBox";
            this.deleteDataAfterDownloadCheckBox.Size = new System.Drawing.Size(249, 17);
            this.deleteDataAfterDownloadCheckBox.TabIndex = 0;
            this.deleteDataAfterDownloadCheckBox.Text = "Delete receipt data after download from register";
            this.deleteDataAfterDownloadCheckBox.UseVisualStyleBackColor = true;
            // 
            // RegisterConnectionSettingsForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(744, 307);
            this.Controls.Add(this.behaviorGroupBox);
            this.Controls.Add(this.connectionGroupBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegisterConnectionSettingsForm";
            this.Text = "Register Communication Settings";
            this.Shown += new System.EventHandler(this.RegisterConnectionSettingsForm_Shown);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.connectionGroupBox.ResumeLayout(false);
            this.connectionGroupBox.PerformLayout();
            this.passwordPanel.ResumeLayout(false);
            this.passwordPanel.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.behaviorGroupBox.ResumeLayout(false);
            this.behaviorGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        private void init()
        {
            recalculateAvailableComPorts();

            // Binding the enum values lets setData select a BaudRate directly and lets
            // okButton_Click cast SelectedItem back to BaudRate.
            baudRateComboBox.DataSource = System.Enum.GetValues(typeof(BaudRate));
            // The checkboxes start disabled, which matches the COM default of connectionType,
            // until setData or a radio button enables them.
            setRegNumberCheckBoxActivation(false);
        }

        /// <summary>
        /// Called from the Shown handler, so the translated texts replace the designer's literal
        /// labels before the user sees the form. The colon is appended here and is not part of the
        /// translations.
        /// </summary>
        private void initStaticLanguageSpecificTextElements()
        {
            Text = Trans.get(Trans.TX.registerCommunicationSettings);
            okButton.Text = Trans.get(Trans.TX.ok);
            cancelButton.Text = Trans.get(Trans.TX.cancel);
            behaviorGroupBox.Text = Trans.get(Trans.TX.behavior);
            deleteDataAfterDownloadCheckBox.Text = Trans.get(Trans.TX.deleteReceiptDataAfterDownloadFromRegister);
            connectionGroupBox.Text = Trans.get(Trans.TX.connection);
            serialConnectionRadioButton.Text = Trans.get(Trans.TX.comLink);
            comPortNameLabel.Text = Trans.get(Trans.TX.comPortName) + ":";
            baudRateLabel.Text = Trans.get(Trans.TX.baudRate) + ":";
            lanRadioButton.Text = Trans.get(Trans.TX.lan);
            ipAddressLabel.Text = Trans.get(Trans.TX.ip) + ":";
            lanWanRegisterNumberLabel.Text = Trans.get(Trans.TX.registerNumber) + ":";
            wanRadioButton.Text = Trans.get(Trans.TX.wan);
            hostnameLabel.Text = Trans.get(Trans.TX.hostname) + ":";
            passwordLabel.Text = Trans.get(Trans.TX.password) + ":";
        }

        public RegisterConnectionType getConnectionType()
        {
            return connectionType;
        }

        public string getComPortName()
        {
            // The name is normalized on read as well, so a value taken from the combo box in
            // okButton_Click is returned in the same form that setData would store.
            return normalizeComPortName(comPortName);
        }

        public BaudRate getBaudRate()
        {
            return baudRate;
        }

        public string getIp()
        {
            return ipAddress;
        }

        public bool[] getLanWanRegisterNumbers()
        {
            return lanWanRegisterNumbers;
        }

        public string getHostname()
        {
            return hostname;
        }

        public bool DeleteDataFromRegisterAfterDownload
        {
            get
            {
                return deleteDataOnRegisterAfterDownload;
            }
        }

        public string getPassword()
        {
            return password;
        }

        /// <summary>
        /// Windows port names are upper-cased ("COM3"); a device path as Mono lists the serial
        /// ports on Unix ("/dev/ttyUSB0") is case-sensitive and stays as it is.
        /// </summary>
        private static string normalizeComPortName(string comPortName)
        {
            return comPortName.StartsWith("/dev/") ? comPortName : comPortName.ToUpper();
        }

        /// <summary>
        /// Must be called before the dialog is shown, since the form itself has no other way to get
        /// values. It stores every value, then mirrors each one into its control.
        /// </summary>
        public void setData(RegisterConnectionType connType, string comPortName, BaudRate baudRate, bool[] lanWanRegisterNumbers, string ipAddress, string hostname, bool deleteDataAfterDownload, string password)
        {
            this.connectionType = connType;

            // Normalization comes first, so the pattern check and the combo-box lookup both see
            // the uppercased Windows form, for example "com3" becomes "COM3".
            string tempComPortName = normalizeComPortName(comPortName);
            this.baudRate = baudRate;
            this.lanWanRegisterNumbers = lanWanRegisterNumbers;
            this.ipAddress = ipAddress;
            this.hostname = hostname;
            this.deleteDataOnRegisterAfterDownload = deleteDataAfterDownload;
            this.password = password;

            // Only names containing "COM" followed by digits, or a tty device path, are kept;
            // anything else becomes empty, which getComPortName returns as "". The COM part has no
            // anchors, so "XCOM3" also matches.
            if (Regex.IsMatch(tempComPortName, COM_PORT_NAME_PATTERN))
                this.comPortName = tempComPortName;
            else
                this.comPortName = "";

            // The list is refreshed before the lookup, so a port plugged in since construction can
            // still be preselected.
            recalculateAvailableComPorts();

            // The uppercased field is looked up, as the ports are listed in that form.
            if(comPortNameComboBox.Items.Contains(this.comPortName))
                comPortNameComboBox.SelectedItem = this.comPortName;

            // This works because the combo box is bound to the BaudRate enum values in init.
            baudRateComboBox.SelectedItem = baudRate;

            // An array shorter than 24 leaves the remaining checkboxes unchecked, and entries past
            // 23 are ignored.
            this.setRegNumberCheckBoxValues(lanWanRegisterNumbers);

            this.ipMaskedTextBox.Text = ipAddress;
            this.hostnameTextBox.Text = hostname;

            // Checking the radio button raises its CheckedChanged handler, which also sets
            // connectionType and the enabled fields. The explicit activate call covers the case
            // where that button was already checked, because then no event fires.
            if (connType == RegisterConnectionType.WAN)
            {
                this.wanRadioButton.Checked = true;
                activateWanLinkFields();
            }
            else if (connType == RegisterConnectionType.LAN)
            {
                this.lanRadioButton.Checked = true;
                activateLanLinkFields();
            }
            else
            {
                this.serialConnectionRadioButton.Checked = true;
                activateComLinkFields();
            }

            this.deleteDataAfterDownloadCheckBox.Checked = deleteDataAfterDownload;
            this.passwordTextBox.Text = password;
        }

        /// <summary>
        /// Copies the flags positionally, so values[0] goes to "0/1" and values[23] goes to "24".
        /// Missing entries count as false.
        /// </summary>
        private void setRegNumberCheckBoxValues(bool[] values)
        {
            regNumberCheckBox01.Checked = (values.Length > 0) ? values[0] : false;
            regNumberCheckBox02.Checked = (values.Length > 1) ? values[1] : false;
            regNumberCheckBox03.Checked = (values.Length > 2) ? values[2] : false;
            regNumberCheckBox04.Checked = (values.Length > 3) ? values[3] : false;
            regNumberCheckBox05.Checked = (values.Length > 4) ? values[4] : false;
            regNumberCheckBox06.Checked = (values.Length > 5) ? values[5] : false;
            regNumberCheckBox07.Checked = (values.Length > 6) ? values[6] : false;
            regNumberCheckBox08.Checked = (values.Length > 7) ? values[7] : false;
            regNumberCheckBox09.Checked = (values.Length > 8) ? values[8] : false;
            regNumberCheckBox10.Checked = (values.Length > 9) ? values[9] : false;
            regNumberCheckBox11.Checked = (values.Length > 10) ? values[10] : false;
            regNumberCheckBox12.Checked = (values.Length > 11) ? values[11] : false;
            regNumberCheckBox13.Checked = (values.Length > 12) ? values[12] : false;
            regNumberCheckBox14.Checked = (values.Length > 13) ? values[13] : false;
            regNumberCheckBox15.Checked = (values.Length > 14) ? values[14] : false;
            regNumberCheckBox16.Checked = (values.Length > 15) ? values[15] : false;
            regNumberCheckBox17.Checked = (values.Length > 16) ? values[16] : false;
            regNumberCheckBox18.Checked = (values.Length > 17) ? values[17] : false;
            regNumberCheckBox19.Checked = (values.Length > 18) ? values[18] : false;
            regNumberCheckBox20.Checked = (values.Length > 19) ? values[19] : false;
            regNumberCheckBox21.Checked = (values.Length > 20) ? values[20] : false;
            regNumberCheckBox22.Checked = (values.Length > 21) ? values[21] : false;
            regNumberCheckBox23.Checked = (values.Length > 22) ? values[22] : false;
            regNumberCheckBox24.Checked = (values.Length > 23) ? values[23] : false;
        }

        /// <summary>
        /// Always returns exactly 24 flags in checkbox order, which is the length
        /// registerNumberIsValid requires.
        /// </summary>
        private bool[] getRegNumberCheckBoxValues()
        {
            bool[] values = {
                regNumberCheckBox01.Checked,
                regNumberCheckBox02.Checked,
                regNumberCheckBox03.Checked,
                regNumberCheckBox04.Checked,
                regNumberCheckBox05.Checked,
                regNumberCheckBox06.Checked,
                regNumberCheckBox07.Checked,
                regNumberCheckBox08.Checked,
                regNumberCheckBox09.Checked,
                regNumberCheckBox10.Checked,
                regNumberCheckBox11.Checked,
                regNumberCheckBox12.Checked,
                regNumberCheckBox13.Checked,
                regNumberCheckBox14.Checked,
                regNumberCheckBox15.Checked,
                regNumberCheckBox16.Checked,
                regNumberCheckBox17.Checked,
                regNumberCheckBox18.Checked,
                regNumberCheckBox19.Checked,
                regNumberCheckBox20.Checked,
                regNumberCheckBox21.Checked,
                regNumberCheckBox22.Checked,
                regNumberCheckBox23.Checked,
                regNumberCheckBox24.Checked
            };

            return values;
        }

        /// <summary>
        /// Used by the three activate methods and by init. The checkboxes are enabled for LAN and
        /// WAN and disabled for COM.
        /// </summary>
        private void setRegNumberCheckBoxActivation(bool active)
        {
            regNumberCheckBox01.Enabled = active;
            regNumberCheckBox02.Enabled = active;
            regNumberCheckBox03.Enabled = active;
            regNumberCheckBox04.Enabled = active;
            regNumberCheckBox05.Enabled = active;
            regNumberCheckBox06.Enabled = active;
            regNumberCheckBox07.Enabled = active;
            regNumberCheckBox08.Enabled = active;
            regNumberCheckBox09.Enabled = active;
            regNumberCheckBox10.Enabled = active;
            regNumberCheckBox11.Enabled = active;
            regNumberCheckBox12.Enabled = active;
            regNumberCheckBox13.Enabled = active;
            regNumberCheckBox14.Enabled = active;
            regNumberCheckBox15.Enabled = active;
            regNumberCheckBox16.Enabled = active;
            regNumberCheckBox17.Enabled = active;
            regNumberCheckBox18.Enabled = active;
            regNumberCheckBox19.Enabled = active;
            regNumberCheckBox20.Enabled = active;
            regNumberCheckBox21.Enabled = active;
            regNumberCheckBox22.Enabled = active;
            regNumberCheckBox23.Enabled = active;
            regNumberCheckBox24.Enabled = active;
        }

        /// <summary>
        /// Each activate method sets all five input groups, so switching links never leaves a field
        /// from the previous choice enabled. The password and delete checkbox stay enabled in every
        /// mode.
        /// </summary>
        private void activateComLinkFields()
        {
            comPortNameComboBox.Enabled = true;
            baudRateComboBox.Enabled = true;
            ipMaskedTextBox.Enabled = false;
            setRegNumberCheckBoxActivation(false);
            hostnameTextBox.Enabled = false;
        }

        private void activateLanLinkFields()
        {
            comPortNameComboBox.Enabled = false;
            baudRateComboBox.Enabled = false;
            ipMaskedTextBox.Enabled = true;
            setRegNumberCheckBoxActivation(true);
            hostnameTextBox.Enabled = false;
        }

        private void activateWanLinkFields()
        {
            comPortNameComboBox.Enabled = false;
            baudRateComboBox.Enabled = false;
            ipMaskedTextBox.Enabled = false;
            setRegNumberCheckBoxActivation(true);
            hostnameTextBox.Enabled = true;
        }

        private static bool ipAddressIsValid(string ipAddress, bool[] registerNumbers)
        {
            if (ipAddress == null)
                return false;

            // Scans backwards for the highest checked index. If nothing is checked, the index ends
            // at -1.
            int lastRegIndex = registerNumbers.Length - 1;
            for (; lastRegIndex >= 0; lastRegIndex--)
                if (registerNumbers[lastRegIndex])
                    break;

            // An index maps to register number index+1, so "0/1" counts as 1. No check, or an
            // index beyond the 24 boxes, yields 0, which skips the range test below.
            int highestRegisterNumber = (lastRegIndex < 0 || lastRegIndex >= 24) ? 0 : lastRegIndex + 1;

            // Text such as "10.0.0" or "10.0.0.1.5" gives a block count other than four and is
            // rejected.
            string[] blockSplit = ipAddress.Split('.');
            if (blockSplit.Length != 4)
                return false;

            // The variable is declared outside the loop, so after the loop it still holds the last
            // block, which the range test below uses.
            int blockValue = 0;
            foreach (string block in blockSplit)
            {
                // An empty block, for example from "10..0.1", fails to parse and rejects the
                // address.
                if (!int.TryParse(block, out blockValue))
                    return false;

                if (blockValue < 0 || blockValue > 255)
                    return false;
            }

            // Only the last block is combined with the register number. The earlier blocks only
            // have to be in 0..255.
            if (highestRegisterNumber != 0 && blockValue + highestRegisterNumber - 1 > 255)
                return false;

            return true;
        }

        /// <summary>
        /// Returns true only for an array of exactly 24 flags with at least one set. An empty
        /// selection or a wrong length returns false, and okButton_Click then substitutes "0/1"
        /// alone.
        /// </summary>
        private static bool registerNumberIsValid(bool[] registerNumbers)
        {
            if (registerNumbers.Length == 24)
            {
                for (int i = 0; i < 24; i++)
                {
                    if (registerNumbers[i])
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Re-reads the system's port names and rebinds the combo box only when the sorted list
        /// differs from the bound one, which keeps the user's selection stable otherwise.
        /// </summary>
        private void recalculateAvailableComPorts()
        {
            string[] newAvailableComPorts = SerialPort.GetPortNames();
            List<string> newAvailableComPortsWithList = new List<string>(newAvailableComPorts);
            // Sorting makes a mere change in the order that GetPortNames returns not count as a
            // change, and gives the user a stable order.
            newAvailableComPortsWithList.Sort();

            if (!stringArraysAreEqualAndNotNull(availableComPorts, newAvailableComPortsWithList.ToArray()))
            {
                availableComPorts = newAvailableComPortsWithList.ToArray();
                // The selection is taken as a string before rebinding, because setting DataSource
                // resets it. It is then reapplied by value to the new list.
                string oldSelectedItem = (comPortNameComboBox.SelectedItem ?? "").ToString();
                // If rebinding raises SelectedIndexChanged, the nested refresh finds
                // availableComPorts already equal to the system list and returns, so the handler
                // does not loop.
                comPortNameComboBox.DataSource = availableComPorts;
                comPortNameComboBox.SelectedItem = oldSelectedItem;
            }
        }

        /// <summary>
        /// Compares element by element with ordinal string equality. Any null array or null element
        /// counts as unequal, which forces a rebind.
        /// </summary>
        private static bool stringArraysAreEqualAndNotNull(string[] firstArray, string[] secondArray)
        {
            if (firstArray == null || secondArray == null)
                return false;

            if (firstArray.Length != secondArray.Length)
                return false;

            for (int i = 0; i < firstArray.Length; i++)
            {
                if (firstArray[i] == null || secondArray[i] == null)
                    return false;

                if (!firstArray[i].Equals(secondArray[i]))
                    return false;
            }

            return true;
        }

        private void RegisterConnectionSettingsForm_Shown(object sender, System.EventArgs e)
        {
            initStaticLanguageSpecificTextElements();
        }

        #region events and so on

        /// <summary>
        /// Runs for the OK button and also for Enter, since okButton is the form's AcceptButton. It
        /// copies every control into the fields first and validates afterwards.
        /// </summary>
        private void okButton_Click(object sender, System.EventArgs e)
        {
            // With no port selected, the stored name becomes "".
            this.comPortName = (comPortNameComboBox.SelectedItem ?? "").ToString();
            // The combo box is bound to BaudRate values, so the boxed item unboxes directly to the
            // enum.
            this.baudRate = (BaudRate)baudRateComboBox.SelectedItem;
            this.lanWanRegisterNumbers = getRegNumberCheckBoxValues();
            // Only surrounding spaces are trimmed. Whatever the masked box's Text yields is then
            // split on dots by the validation below.
            this.ipAddress = ipMaskedTextBox.Text.Trim();
            this.hostname = hostnameTextBox.Text.Trim();
            this.deleteDataOnRegisterAfterDownload = this.deleteDataAfterDownloadCheckBox.Checked;
            this.password = this.passwordTextBox.Text;

            // If no register number is checked, the stored flags fall back to 24 entries with only
            // "0/1" set. The checkboxes themselves keep showing the empty selection.
            if (!registerNumberIsValid(this.lanWanRegisterNumbers))
            {
                this.lanWanRegisterNumbers = new bool[24];
                this.lanWanRegisterNumbers[0] = true;
            }

            // Only LAN uses the IP address, so only there an invalid IP text blocks OK. This happens
            // after the fields above are already stored; when the check fails, the stored values
            // stay changed while the dialog remains open.
            if (connectionType != RegisterConnectionType.LAN || ipAddressIsValid(ipAddress, lanWanRegisterNumbers))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
                MessageBox.Show(Trans.get(Trans.MSG.lanSettingsIncorrectMsg), Trans.get(Trans.MSG.lanSettingsErrorTitle), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// CheckedChanged fires both for the button being checked and for it being unchecked. The
        /// Checked test lets only the newly selected button act.
        /// </summary>
        private void wanRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (wanRadioButton.Checked)
            {
                connectionType = RegisterConnectionType.WAN;
                activateWanLinkFields();
            }
        }

        private void lanRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (lanRadioButton.Checked)
            {
                connectionType = RegisterConnectionType.LAN;
                activateLanLinkFields();
            }
        }

        private void serialConnectionRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (serialConnectionRadioButton.Checked)
            {
                connectionType = RegisterConnectionType.COM;
                activateComLinkFields();
            }
        }

        /// <summary>
        /// Closes with Cancel and leaves every field as setData left it, apart from connectionType
        /// if a radio button was clicked. Escape routes here, since this is the form's
        /// CancelButton.
        /// </summary>
        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Refreshing on drop-down lets a port that was plugged in while the dialog was open show
        /// up in the list.
        /// </summary>
        private void comPortNameComboBox_DropDown(object sender, System.EventArgs e)
        {
            recalculateAvailableComPorts();
        }

        /// <summary>
        /// A selection change also triggers a refresh, so the list reflects the system each time
        /// the user picks a port.
        /// </summary>
        private void comPortNameComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            recalculateAvailableComPorts();
        }
        #endregion
    }
}
