/*
 * A fixed-size dialog shows one translated hint with a "do not show again" checkbox and an OK
 * button. The caller passes whether the hint should keep appearing and reads ShowAgain after the
 * dialog closes. The checkbox starts as the inverse of that flag. The flag is recomputed from the
 * checkbox only in the FormClosing handler. Display texts come from Translator lookups whose
 * English defaults are registered in the nested Trans class.
 */
using QTranslator;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElectronicJournalView
{
    public class HintBoxForm : Form
    {
        public HintBoxForm(bool showAgain)
        {
            // This must run first, because it creates the label, checkbox and button that the
            // following lines write to.
            InitializeComponent();

            this.showAgain = showAgain;
            // The checkbox is the inverse of the flag, so passing true leaves it unchecked.
            doNotShowAgainCheckBox.Checked = !showAgain;

            // This replaces the designer placeholder texts such as "hint..." with translated ones.
            this.initStaticLanguageSpecificTextElements();
        }

        private void initStaticLanguageSpecificTextElements()
        {
            this.Text = Translator.get(Trans.TX.hint);
            this.hintLabel.Text = Translator.get(Trans.MSG.hintText);
            this.doNotShowAgainCheckBox.Text = Translator.get(Trans.TX.doNotShowThisFormAgain);
            this.okButton.Text = Translator.get(Trans.TX.ok);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        #endregion
        private System.Windows.Forms.Label hintLabel;
        private System.Windows.Forms.CheckBox doNotShowAgainCheckBox;
        private System.Windows.Forms.Button okButton;
        private bool showAgain;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HintBoxForm));
            this.hintLabel = new System.Windows.Forms.Label();
            this.doNotShowAgainCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // hintLabel
            // 
            this.hintLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hintLabel.Location = new System.Drawing.Point(12, 9);
            this.hintLabel.MaximumSize = new System.Drawing.Size(410, 0);
            this.hintLabel.Name = "hintLabel";
            this.hintLabel.Size = new System.Drawing.Size(410, 90);
            this.hintLabel.TabIndex = 0;
            this.hintLabel.Text = "hint...";
            // 
            // doNotShowAgainCheckBox
            // 
            this.doNotShowAgainCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.doNotShowAgainCheckBox.AutoSize = true;
            this.doNotShowAgainCheckBox.Location = new System.Drawing.Point(12, 119);
            this.doNotShowAgainCheckBox.Name = "doNotShowAgainCheckBox";
            this.doNotShowAgainCheckBox.Size = new System.Drawing.Size(109, 17);
            this.doNotShowAgainCheckBox.TabIndex = 1;
            this.doNotShowAgainCheckBox.Text = "doNotShowAgain";
            this.doNotShowAgainCheckBox.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.okButton.Location = new System.Drawing.Point(357, 104);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 32);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "ok";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // HintBoxForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(444, 148);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.doNotShowAgainCheckBox);
            this.Controls.Add(this.hintLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HintBoxForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "HintBoxForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HintBoxForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        // interfaces

        public bool ShowAgain
        {
            // Until the form closes this returns the constructor value; afterwards it reflects the
            // checkbox.
            get
            {
                return showAgain;
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Reading the checkbox here catches every way of closing the form, including Enter, Escape
        /// (okButton is both AcceptButton and CancelButton) and the title-bar close button.
        /// </summary>
        private void HintBoxForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            showAgain = !doNotShowAgainCheckBox.Checked;
        }

        private class Trans : Translator
        {
            /// <summary>
            /// Found by its name and run by the Translator when it scans the assembly.
            /// </summary>
            public static void init()
            {
                // The default language key is set for each enum before that enum's defaults are
                // registered.
                setDefaultLanguageKey<TX>("en");
                setDefault(TX.hint, "Hint", true);
                setDefault(TX.doNotShowThisFormAgain, "Do not show this form again", true);
                setDefault(TX.ok, "Ok", true);

                setDefaultLanguageKey<MSG>("en");
                setDefault(MSG.hintText, "It is very important to make sure, that ALL data import settings are correct (they must correspond to the register settings) BEFORE importing any data, otherwise the database may become erroneous. You can find the data import settings in the menu by clicking on Settings -> Data Import Settings.", true);
            }

            public enum TX
            {
                hint,
                doNotShowThisFormAgain,
                ok
            }

            public enum MSG
            {
                hintText
            }
        }

    }
}
