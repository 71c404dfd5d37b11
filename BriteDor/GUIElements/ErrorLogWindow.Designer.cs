namespace BriteDor.GUIElements
{
    partial class ErrorLogWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            button_Close = new System.Windows.Forms.Button();
            logText = new System.Windows.Forms.TextBox();
            button_delete = new System.Windows.Forms.Button();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            tableLayoutPanel1.Controls.Add(button_Close, 1, 1);
            tableLayoutPanel1.Controls.Add(logText, 0, 0);
            tableLayoutPanel1.Controls.Add(button_delete, 0, 1);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tableLayoutPanel1.Size = new System.Drawing.Size(466, 298);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // button_Close
            // 
            button_Close.Location = new System.Drawing.Point(379, 261);
            button_Close.Name = "button_Close";
            button_Close.Size = new System.Drawing.Size(75, 23);
            button_Close.TabIndex = 0;
            button_Close.Text = "Close";
            button_Close.UseVisualStyleBackColor = true;
            button_Close.Click += new System.EventHandler(button_Close_Click);
            // 
            // logText
            // 
            logText.AcceptsReturn = true;
            logText.AcceptsTab = true;
            tableLayoutPanel1.SetColumnSpan(logText, 2);
            logText.Dock = System.Windows.Forms.DockStyle.Fill;
            logText.Location = new System.Drawing.Point(3, 3);
            logText.Multiline = true;
            logText.Name = "logText";
            logText.ReadOnly = true;
            logText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            logText.Size = new System.Drawing.Size(460, 252);
            logText.TabIndex = 1;
            // 
            // button_delete
            // 
            button_delete.Location = new System.Drawing.Point(3, 261);
            button_delete.Name = "button_delete";
            button_delete.Size = new System.Drawing.Size(75, 23);
            button_delete.TabIndex = 2;
            button_delete.Text = "Delete Log";
            button_delete.UseVisualStyleBackColor = true;
            button_delete.Visible = false;
            button_delete.Click += new System.EventHandler(button_delete_Click);
            // 
            // ErrorLogWindow
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoScroll = true;
            ClientSize = new System.Drawing.Size(466, 298);
            Controls.Add(tableLayoutPanel1);
            Name = "ErrorLogWindow";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Error Log";
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button button_Close;
        private System.Windows.Forms.TextBox logText;
        private System.Windows.Forms.Button button_delete;
    }
}
