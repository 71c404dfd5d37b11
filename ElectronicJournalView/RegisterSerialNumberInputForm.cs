/*
 * Asks in a fixed-size dialog for one register serial number: a caller presets
 * RegisterSerialNumber, shows the form and reads the trimmed text back after OK. The button and
 * label texts are set in the Shown handler, so they are translated when the dialog opens.
 */
using QTranslator;
using System;
using System.Windows.Forms;

namespace ElectronicJournalView
{
    /// <summary>
    /// Asks for the serial number of the register the imported data comes from. Callers set
    /// RegisterSerialNumber before ShowDialog and read it back after DialogResult.OK.
    /// </summary>
    public class RegisterSerialNumberInputForm : Form
    {
        private class Trans : Translator
        {
            public enum TX
            {
                registerSerialNumber,
                enterRegisterSerialNumber,
                ok,
                cancel
            }

            public static void init()
            {
                setDefaultLanguageKey<TX>("en");
                setDefault(TX.registerSerialNumber, "Register Serial Number", true);
                setDefault(TX.enterRegisterSerialNumber, "Please enter the serial number of the register the data comes from:", true);
                setDefault(TX.ok, "Ok", true);
                setDefault(TX.cancel, "Cancel", true);
            }
        }

        private Label serialNumberLabel;
        private TextBox serialNumberTextBox;
        private Button okButton;
        private Button cancelButton;

        public RegisterSerialNumberInputForm()
        {
            InitializeComponent();
        }

        public string RegisterSerialNumber
        {
            // Trimmed on read, so " 123 " comes back as "123"; the setter stores the value
            // unchanged.
            get { return serialNumberTextBox.Text.Trim(); }
            set { serialNumberTextBox.Text = value; }
        }

        /// <summary>
        /// AcceptButton and CancelButton make Enter close the dialog with OK and Escape close it
        /// with Cancel, each through its button's DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            this.serialNumberLabel = new Label();
            this.serialNumberTextBox = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // serialNumberLabel
            // 
            this.serialNumberLabel.Location = new System.Drawing.Point(12, 12);
            this.serialNumberLabel.Name = "serialNumberLabel";
            this.serialNumberLabel.Size = new System.Drawing.Size(320, 30);
            this.serialNumberLabel.TabIndex = 0;
            // 
            // serialNumberTextBox
            // 
            this.serialNumberTextBox.Location = new System.Drawing.Point(12, 46);
            this.serialNumberTextBox.Name = "serialNumberTextBox";
            this.serialNumberTextBox.Size = new System.Drawing.Size(320, 20);
            this.serialNumberTextBox.TabIndex = 1;
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(176, 78);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(257, 78);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // RegisterSerialNumberInputForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(344, 113);
            this.Controls.Add(this.serialNumberLabel);
            this.Controls.Add(this.serialNumberTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegisterSerialNumberInputForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Shown += new EventHandler(this.RegisterSerialNumberInputForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void RegisterSerialNumberInputForm_Shown(object sender, EventArgs e)
        {
            Text = Trans.get(Trans.TX.registerSerialNumber);
            serialNumberLabel.Text = Trans.get(Trans.TX.enterRegisterSerialNumber);
            okButton.Text = Trans.get(Trans.TX.ok);
            cancelButton.Text = Trans.get(Trans.TX.cancel);
            // Selecting the preset text lets typing replace it at once.
            serialNumberTextBox.SelectAll();
        }
    }
}
