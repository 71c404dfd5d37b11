namespace ElectronicJournalView {
    partial class RegisterForm {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button loadLicensebutton;
        private System.Windows.Forms.Button generateOrderfileButton;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.TextBox eMailTextBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label eMailLabel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TextBox distributorTextBox;
        private System.Windows.Forms.Label distributorLabel;
        private System.Windows.Forms.Label streetLabel;
        private System.Windows.Forms.TextBox streetTextBox;
        private System.Windows.Forms.TextBox phoneTextBox;
        private System.Windows.Forms.Label phoneLabel;
        private System.Windows.Forms.TextBox postcodeTextBox;
        private System.Windows.Forms.Label postcodeLabel;
        private System.Windows.Forms.TextBox countryTextBox;
        private System.Windows.Forms.Label countryLabel;
        private System.Windows.Forms.TextBox cityTextBox;
        private System.Windows.Forms.Label cityLabel;
        private System.Windows.Forms.TextBox companyTextBox;
        private System.Windows.Forms.Label companyLabel;
        private System.Windows.Forms.Label mandatoryFieldLabel;
        private System.Windows.Forms.Label vatRegNoLabel;
        private System.Windows.Forms.TextBox vatRegNoTextBox;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; ansonsten False.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegisterForm));
            this.loadLicensebutton = new System.Windows.Forms.Button();
            this.generateOrderfileButton = new System.Windows.Forms.Button();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.eMailTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.eMailLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.distributorTextBox = new System.Windows.Forms.TextBox();
            this.distributorLabel = new System.Windows.Forms.Label();
            this.streetLabel = new System.Windows.Forms.Label();
            this.streetTextBox = new System.Windows.Forms.TextBox();
            this.phoneTextBox = new System.Windows.Forms.TextBox();
            this.phoneLabel = new System.Windows.Forms.Label();
            this.postcodeTextBox = new System.Windows.Forms.TextBox();
            this.postcodeLabel = new System.Windows.Forms.Label();
            this.countryTextBox = new System.Windows.Forms.TextBox();
            this.countryLabel = new System.Windows.Forms.Label();
            this.cityTextBox = new System.Windows.Forms.TextBox();
            this.cityLabel = new System.Windows.Forms.Label();
            this.companyTextBox = new System.Windows.Forms.TextBox();
            this.companyLabel = new System.Windows.Forms.Label();
            this.mandatoryFieldLabel = new System.Windows.Forms.Label();
            this.vatRegNoLabel = new System.Windows.Forms.Label();
            this.vatRegNoTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // loadLicensebutton
            // 
            this.loadLicensebutton.Location = new System.Drawing.Point(396, 231);
            this.loadLicensebutton.Name = "loadLicensebutton";
            this.loadLicensebutton.Size = new System.Drawing.Size(130, 43);
            this.loadLicensebutton.TabIndex = 22;
            this.loadLicensebutton.Text = "Load License...";
            this.loadLicensebutton.UseVisualStyleBackColor = true;
            this.loadLicensebutton.Click += new System.EventHandler(this.loadLicensebutton_Click);
            // 
            // generateOrderfileButton
            // 
            this.generateOrderfileButton.Location = new System.Drawing.Point(260, 231);
            this.generateOrderfileButton.Name = "generateOrderfileButton";
            this.generateOrderfileButton.Size = new System.Drawing.Size(130, 43);
            this.generateOrderfileButton.TabIndex = 21;
            this.generateOrderfileButton.Text = "Generate Orderfile...";
            this.generateOrderfileButton.UseVisualStyleBackColor = true;
            this.generateOrderfileButton.Click += new System.EventHandler(this.generateOrderfileButton_Click);
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(135, 12);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(527, 20);
            this.nameTextBox.TabIndex = 1;
            // 
            // eMailTextBox
            // 
            this.eMailTextBox.Location = new System.Drawing.Point(135, 38);
            this.eMailTextBox.Name = "eMailTextBox";
            this.eMailTextBox.Size = new System.Drawing.Size(200, 20);
            this.eMailTextBox.TabIndex = 3;
            // 
            // nameLabel
            // 
            this.nameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nameLabel.Location = new System.Drawing.Point(12, 15);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(117, 17);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = "Name:";
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // eMailLabel
            // 
            this.eMailLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.eMailLabel.Location = new System.Drawing.Point(12, 41);
            this.eMailLabel.Name = "eMailLabel";
            this.eMailLabel.Size = new System.Drawing.Size(117, 13);
            this.eMailLabel.TabIndex = 2;
            this.eMailLabel.Text = "E-Mail:";
            this.eMailLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(532, 231);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(130, 43);
            this.cancelButton.TabIndex = 23;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // distributorTextBox
            // 
            this.distributorTextBox.Location = new System.Drawing.Point(135, 183);
            this.distributorTextBox.Name = "distributorTextBox";
            this.distributorTextBox.Size = new System.Drawing.Size(527, 20);
            this.distributorTextBox.TabIndex = 19;
            // 
            // distributorLabel
            // 
            this.distributorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.distributorLabel.Location = new System.Drawing.Point(12, 186);
            this.distributorLabel.Name = "distributorLabel";
            this.distributorLabel.Size = new System.Drawing.Size(117, 17);
            this.distributorLabel.TabIndex = 18;
            this.distributorLabel.Text = "distributor:";
            this.distributorLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // streetLabel
            // 
            this.streetLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.streetLabel.Location = new System.Drawing.Point(12, 67);
            this.streetLabel.Name = "streetLabel";
            this.streetLabel.Size = new System.Drawing.Size(117, 13);
            this.streetLabel.TabIndex = 6;
            this.streetLabel.Text = "street:";
            this.streetLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // streetTextBox
            // 
            this.streetTextBox.Location = new System.Drawing.Point(135, 64);
            this.streetTextBox.Name = "streetTextBox";
            this.streetTextBox.Size = new System.Drawing.Size(200, 20);
            this.streetTextBox.TabIndex = 7;
            // 
            // phoneTextBox
            // 
            this.phoneTextBox.Location = new System.Drawing.Point(462, 38);
            this.phoneTextBox.Name = "phoneTextBox";
            this.phoneTextBox.Size = new System.Drawing.Size(200, 20);
            this.phoneTextBox.TabIndex = 5;
            // 
            // phoneLabel
            // 
            this.phoneLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.phoneLabel.Location = new System.Drawing.Point(341, 41);
            this.phoneLabel.Name = "phoneLabel";
            this.phoneLabel.Size = new System.Drawing.Size(116, 13);
            this.phoneLabel.TabIndex = 4;
            this.phoneLabel.Text = "phone:";
            this.phoneLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // postcodeTextBox
            // 
            this.postcodeTextBox.Location = new System.Drawing.Point(135, 90);
            this.postcodeTextBox.Name = "postcodeTextBox";
            this.postcodeTextBox.Size = new System.Drawing.Size(200, 20);
            this.postcodeTextBox.TabIndex = 9;
            // 
            // postcodeLabel
            // 
            this.postcodeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.postcodeLabel.Location = new System.Drawing.Point(12, 93);
            this.postcodeLabel.Name = "postcodeLabel";
            this.postcodeLabel.Size = new System.Drawing.Size(117, 13);
            this.postcodeLabel.TabIndex = 8;
            this.postcodeLabel.Text = "postcode:";
            this.postcodeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // countryTextBox
            // 
            this.countryTextBox.Location = new System.Drawing.Point(135, 116);
            this.countryTextBox.Name = "countryTextBox";
            this.countryTextBox.Size = new System.Drawing.Size(200, 20);
            this.countryTextBox.TabIndex = 13;
            // 
            // countryLabel
            // 
            this.countryLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.countryLabel.Location = new System.Drawing.Point(12, 119);
            this.countryLabel.Name = "countryLabel";
            this.countryLabel.Size = new System.Drawing.Size(117, 17);
            this.countryLabel.TabIndex = 12;
            this.countryLabel.Text = "country:";
            this.countryLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cityTextBox
            // 
            this.cityTextBox.Location = new System.Drawing.Point(462, 90);
            this.cityTextBox.Name = "cityTextBox";
            this.cityTextBox.Size = new System.Drawing.Size(200, 20);
            this.cityTextBox.TabIndex = 11;
            // 
            // cityLabel
            // 
            this.cityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cityLabel.Location = new System.Drawing.Point(341, 93);
            this.cityLabel.Name = "cityLabel";
            this.cityLabel.Size = new System.Drawing.Size(115, 13);
            this.cityLabel.TabIndex = 10;
            this.cityLabel.Text = "city:";
            this.cityLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // companyTextBox
            // 
            this.companyTextBox.Location = new System.Drawing.Point(135, 142);
            this.companyTextBox.Name = "companyTextBox";
            this.companyTextBox.Size = new System.Drawing.Size(200, 20);
            this.companyTextBox.TabIndex = 15;
            // 
            // companyLabel
            // 
            this.companyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.companyLabel.Location = new System.Drawing.Point(12, 145);
            this.companyLabel.Name = "companyLabel";
            this.companyLabel.Size = new System.Drawing.Size(117, 13);
            this.companyLabel.TabIndex = 14;
            this.companyLabel.Text = "company:";
            this.companyLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // mandatoryFieldLabel
            // 
            this.mandatoryFieldLabel.AutoSize = true;
            this.mandatoryFieldLabel.Location = new System.Drawing.Point(12, 264);
            this.mandatoryFieldLabel.Name = "mandatoryFieldLabel";
            this.mandatoryFieldLabel.Size = new System.Drawing.Size(78, 13);
            this.mandatoryFieldLabel.TabIndex = 20;
            this.mandatoryFieldLabel.Text = "mandatoryField";
            // 
            // vatRegNoLabel
            // 
            this.vatRegNoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vatRegNoLabel.Location = new System.Drawing.Point(339, 145);
            this.vatRegNoLabel.Name = "vatRegNoLabel";
            this.vatRegNoLabel.Size = new System.Drawing.Size(117, 17);
            this.vatRegNoLabel.TabIndex = 16;
            this.vatRegNoLabel.Text = "vatRegNo:";
            this.vatRegNoLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // vatRegNoTextBox
            // 
            this.vatRegNoTextBox.Location = new System.Drawing.Point(462, 142);
            this.vatRegNoTextBox.Name = "vatRegNoTextBox";
            this.vatRegNoTextBox.Size = new System.Drawing.Size(200, 20);
            this.vatRegNoTextBox.TabIndex = 17;
            // 
            // RegisterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(674, 286);
            this.Controls.Add(this.vatRegNoLabel);
            this.Controls.Add(this.vatRegNoTextBox);
            this.Controls.Add(this.mandatoryFieldLabel);
            this.Controls.Add(this.companyLabel);
            this.Controls.Add(this.companyTextBox);
            this.Controls.Add(this.cityLabel);
            this.Controls.Add(this.cityTextBox);
            this.Controls.Add(this.countryLabel);
            this.Controls.Add(this.countryTextBox);
            this.Controls.Add(this.postcodeLabel);
            this.Controls.Add(this.postcodeTextBox);
            this.Controls.Add(this.phoneLabel);
            this.Controls.Add(this.phoneTextBox);
            this.Controls.Add(this.streetLabel);
            this.Controls.Add(this.streetTextBox);
            this.Controls.Add(this.distributorLabel);
            this.Controls.Add(this.distributorTextBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.eMailLabel);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.eMailTextBox);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.generateOrderfileButton);
            this.Controls.Add(this.loadLicensebutton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegisterForm";
            this.Text = "Register Application";
            this.Shown += new System.EventHandler(this.RegisterForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
