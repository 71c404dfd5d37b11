/*
 * Shows the product name, the version and either the licence holder or the demo limit in a fixed
 * dialog. The nested Trans class registers English defaults for the five texts. The Shown handler
 * reads those texts through Trans.get together with the values from AppInfo, so nothing is filled
 * in until the box is displayed.
 */
using QTranslator;
using System;
using System.Windows.Forms;

namespace ElectronicJournalView
{
    /// <summary>
    /// Shows the product, its version and the licence state, all read from AppInfo when the box is
    /// shown.
    /// </summary>
    public class AboutBox : Form
    {
        private class Trans : Translator
        {
            public enum TX
            {
                about,
                version,
                licensedTo,
                unregisteredDemoVersion,
                ok
            }

            /// <summary>
            /// Registers the default texts under the language key "en"; Trans.get reads them in the
            /// Shown handler.
            /// </summary>
            public static void init()
            {
                setDefaultLanguageKey<TX>("en");
                setDefault(TX.about, "About", true);
                setDefault(TX.version, "Version", true);
                // {0} receives the user name and {1} the e-mail address stored with the licence.
                setDefault(TX.licensedTo, "Licensed to {0} ({1})", true);
                // {0} receives AppInfo.DemoReceiptLinesLimit.
                setDefault(TX.unregisteredDemoVersion, "Unregistered demo version: at most {0} receipt lines are read", true);
                setDefault(TX.ok, "Ok", true);
            }
        }

        private Label productLabel;
        private Label versionLabel;
        private Label licenceLabel;
        private Button okButton;

        public AboutBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The Ok button is both AcceptButton and CancelButton, so Enter, Escape and a click all
        /// close the box with DialogResult.OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.productLabel = new Label();
            this.versionLabel = new Label();
            this.licenceLabel = new Label();
            this.okButton = new Button();
            this.SuspendLayout();
            // 
            // productLabel
            // 
            this.productLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.productLabel.Location = new System.Drawing.Point(12, 12);
            this.productLabel.Name = "productLabel";
            this.productLabel.Size = new System.Drawing.Size(360, 24);
            this.productLabel.TabIndex = 0;
            // 
            // versionLabel
            // 
            this.versionLabel.Location = new System.Drawing.Point(12, 44);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(360, 18);
            this.versionLabel.TabIndex = 1;
            // 
            // licenceLabel
            // 
            this.licenceLabel.Location = new System.Drawing.Point(12, 68);
            this.licenceLabel.Name = "licenceLabel";
            this.licenceLabel.Size = new System.Drawing.Size(360, 36);
            this.licenceLabel.TabIndex = 2;
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(297, 112);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // AboutBox
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(384, 147);
            this.Controls.Add(this.productLabel);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.licenceLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Shown += new EventHandler(this.AboutBox_Shown);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The texts are set on every Shown, so a box kept by the caller shows the current language
        /// and a licence registered since it was created.
        /// </summary>
        private void AboutBox_Shown(object sender, EventArgs e)
        {
            Text = Trans.get(Trans.TX.about) + " " + AppInfo.AssemblyProduct;
            productLabel.Text = AppInfo.AssemblyProduct;
            versionLabel.Text = Trans.get(Trans.TX.version) + " " + AppInfo.VersionMajorMinorRevisionAddOnString;
            // A valid licence shows the stored user name and e-mail address; otherwise the demo
            // text shows the receipt line limit.
            licenceLabel.Text = AppInfo.LicenceIsValid
                ? string.Format(Trans.get(Trans.TX.licensedTo), AppInfo.UserNameInRegistry, AppInfo.UserEMailInRegistry)
                : string.Format(Trans.get(Trans.TX.unregisteredDemoVersion), AppInfo.DemoReceiptLinesLimit);
            okButton.Text = Trans.get(Trans.TX.ok);
        }
    }
}
