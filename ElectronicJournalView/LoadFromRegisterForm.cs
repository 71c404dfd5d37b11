/*
 * A fixed-size progress dialog for loading data from one or more registers. The owner calls
 * resetForm, then feeds progress through setLinesValue and setRegisterNumberValue, and ends with
 * setLoadFinished, which fills the main bar, enables Ok and disables Cancel. Cancel asks for
 * confirmation and invokes the constructor's callback only when the user answers Yes. Label and
 * button texts come from the translator and are refreshed by a handler that the constructor
 * subscribes to MainWindow.onLanguageChange and FormClosing removes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Drawing;

namespace ElectronicJournalView
{
    public class LoadFromRegisterForm : Form
    {
        public delegate void CallbackOnCancel();

        private IContainer components = null;

        private ProgressBar progressBar;
        private Label linesLoadLabel;
        private int linesValue = 0;
        private Button okButton;
        private Label linesLoadTextLabel;
        private Label statusTextLabel;
        private Label statusLabel;
        private Button cancelButton;
        private CallbackOnCancel callbackOnCancel;
        /// <summary>
        /// Kept in a field so the same delegate instance can be unsubscribed on close; otherwise
        /// the static event would keep a reference to this form.
        /// </summary>
        MainWindow.LanguageUpdate languageUpdate;

        // Continuous load
        private int currentRegister = 0;
        /// <summary>
        /// setRegisterNumberValue replaces this with the caller's list by reference, so a later
        /// resetForm clears that caller-owned list.
        /// </summary>
        private List<int> registerList = new List<int>();
        private ProgressBar registerProgressBar;

        /// <summary>
        /// Registers the English defaults for the dialog texts and the abort prompt, looked up
        /// later by enum key.
        /// </summary>
        private class Trans : QTranslator.Translator
        {
            public static void init()
            {
                setDefaultLanguageKey<TX>("en");
                setDefault(TX.fromRegister, "From Register");
                setDefault(TX.received, "Received");
                setDefault(TX.status, "Status");
                setDefault(TX.receiving, "Receiving");
                setDefault(TX.ok, "Ok");
                setDefault(TX.cancel, "Cancel");

                setDefaultLanguageKey<MSG>("en");
                setDefault(MSG.abortReadingFromRegisterMsg, "Do you really want to abort loading the data from the register? Be aware: This operation can result in data loss if the dowload is set to 'delete record from register'.");
                setDefault(MSG.abortDownloadTitle, "Abort download");
            }

            public enum TX
            {
                fromRegister,
                received,
                status,
                receiving,
                ok,
                cancel
            }

            public enum MSG
            {
                abortDownloadTitle,
                abortReadingFromRegisterMsg
            }
        }

        public LoadFromRegisterForm(CallbackOnCancel callbackOnCancel)
        {
            InitializeComponent();
            this.callbackOnCancel = callbackOnCancel;
            languageUpdate = new MainWindow.LanguageUpdate(onLanguageUpdate);
            MainWindow.onLanguageChange += languageUpdate;
            // Must follow InitializeComponent, because it writes to the controls created there.
            initStaticLanguageSpecificTextElements();
            resetForm();
        }

        /** Unregister delegates before we close the form. */
        private void LoadFromRegisterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            MainWindow.onLanguageChange -= languageUpdate;
        }

        /** Set all text elements of form that do depend on the language. */
        private void initStaticLanguageSpecificTextElements() {
            this.Text = QTranslator.Translator.get(Trans.TX.fromRegister);
            linesLoadTextLabel.Text = QTranslator.Translator.get(Trans.TX.received) + ":";
            statusTextLabel.Text = QTranslator.Translator.get(Trans.TX.status) + ":";
            okButton.Text = QTranslator.Translator.get(Trans.TX.ok);
            cancelButton.Text = QTranslator.Translator.get(Trans.TX.cancel);
        }

        /** Called when selected language updated. In order to update all language specific texts in all of
          * the different languages view instances do not have to implement the LanguageListener interface!!! */
        private void onLanguageUpdate()
        {
            initStaticLanguageSpecificTextElements();
        }

        public void resetForm()
        {
            // reset all data
            linesValue = 0;
            linesLoadLabel.Text = linesValue.ToString();
            progressBar.Style = ProgressBarStyle.Marquee;
            // The status label is not part of initStaticLanguageSpecificTextElements, so a
            // language change does not retranslate it; it keeps the language of the last reset or
            // finish text.
            statusLabel.Text = QTranslator.Translator.get(Trans.TX.receiving) + "...";

            okButton.Enabled = false;
            cancelButton.Enabled = true;

            // Continuous load
            currentRegister = 0;
            registerList.Clear();
            registerProgressBar.Value = 0;
            registerProgressBar.Visible = false;
        }

        public void setLinesValue(int value)
        {
            this.linesValue = value;
            linesLoadLabel.Text = this.linesValue.ToString();
        }

        public void setRegisterNumberValue(int currentRegister, List<int> registerNumberList, bool ready)
        {
            this.currentRegister = currentRegister;
            registerList = registerNumberList;

            // One step per register; the thin bar is only shown when there is more than one
            // register to load.
            registerProgressBar.Maximum = registerList.Count;
            if (registerList.Count > 1) registerProgressBar.Visible = true;
            else registerProgressBar.Visible = false;

            int pos;

            if (registerList.Count > 1) {
                // Position of the current register within the list, used as the progress step.
                pos = registerList.FindIndex(
                    0,
                    delegate(int registerNumber) {
                        return registerNumber.Equals(currentRegister);
                    }
                     );

                // prohibit out of range
                if (pos <= registerProgressBar.Maximum) {
                    // A register that is ready counts as done. For example, with list {3, 5, 7}
                    // and current register 5, pos is 1, so the bar shows 2 of 3 when ready and 1
                    // of 3 while still loading.
                    registerProgressBar.Value = (ready ? pos + 1 : pos);
                }

            }
       
        }

        public void setLoadFinished(string finishedText)
        {
            progressBar.Style = ProgressBarStyle.Blocks;
            // With the bar's default Maximum of 100 this draws it completely full.
            progressBar.Value = 100;
            statusLabel.Text = finishedText;
            // Ok becomes usable only here, so the dialog is closed normally only after loading has
            // finished.
            okButton.Enabled = true;
            cancelButton.Enabled = false;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadFromRegisterForm));
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.linesLoadLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.linesLoadTextLabel = new System.Windows.Forms.Label();
            this.statusTextLabel = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.registerProgressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 29);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(320, 36);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 3;
            // 
            // linesLoadLabel
            // 
            this.linesLoadLabel.AutoSize = true;
            this.linesLoadLabel.Location = new System.Drawing.Point(139, 82);
            this.linesLoadLabel.Name = "linesLoadLabel";
            this.linesLoadLabel.Size = new System.Drawing.Size(13, 13);
            this.linesLoadLabel.TabIndex = 5;
            this.linesLoadLabel.Text = "0";
            // 
            // okButton
            // 
            this.okButton.Enabled = false;
            this.okButton.Location = new System.Drawing.Point(12, 124);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(223, 36);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "Ok";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // linesLoadTextLabel
            // 
            this.linesLoadTextLabel.AutoSize = true;
            this.linesLoadTextLabel.Location = new System.Drawing.Point(12, 82);
            this.linesLoadTextLabel.Name = "linesLoadTextLabel";
            this.linesLoadTextLabel.Size = new System.Drawing.Size(56, 13);
            this.linesLoadTextLabel.TabIndex = 4;
            this.linesLoadTextLabel.Text = "Received:";
            // 
            // statusTextLabel
            // 
            this.statusTextLabel.AutoSize = true;
            this.statusTextLabel.Location = new System.Drawing.Point(12, 99);
            this.statusTextLabel.Name = "statusTextLabel";
            this.statusTextLabel.Size = new System.Drawing.Size(40, 13);
            this.statusTextLabel.TabIndex = 6;
            this.statusTextLabel.Text = "Status:";
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Location = new System.Drawing.Point(139, 99);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(64, 13);
            this.statusLabel.TabIndex = 7;
            this.statusLabel.Text = "Receiving...";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(241, 124);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(91, 36);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // registerProgressBar
            // 
            this.registerProgressBar.Location = new System.Drawing.Point(12, 13);
            this.registerProgressBar.Name = "registerProgressBar";
            this.registerProgressBar.Size = new System.Drawing.Size(320, 10);
            this.registerProgressBar.TabIndex = 2;
            this.registerProgressBar.Visible = false;
            // 
            // LoadFromRegisterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 172);
            this.ControlBox = false;
            this.Controls.Add(this.registerProgressBar);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.statusTextLabel);
            this.Controls.Add(this.linesLoadTextLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.linesLoadLabel);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoadFromRegisterForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "From Register";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LoadFromRegisterForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Button2 makes No the default answer, so pressing Enter does not abort the download.
            if (MessageBox.Show(QTranslator.Translator.get(Trans.MSG.abortReadingFromRegisterMsg), QTranslator.Translator.get(Trans.MSG.abortDownloadTitle),
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                callbackOnCancel();
        }
    }
}
