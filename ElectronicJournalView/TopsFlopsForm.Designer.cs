namespace ElectronicJournalView
{
    partial class TopsFlopsForm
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
            this.components = new System.ComponentModel.Container();
            this.zedGraphControl = new ZedGraph.ZedGraphControl();
            this.noGraphicsLabel = new System.Windows.Forms.Label();
            this.timeIndexLabel = new System.Windows.Forms.Label();
            this.timeIndexComboBox = new System.Windows.Forms.ComboBox();
            this.diagramTypeComboBox = new System.Windows.Forms.ComboBox();
            this.topOrFlopComboBox = new System.Windows.Forms.ComboBox();
            this.quantityOrAmountComboBox = new System.Windows.Forms.ComboBox();
            this.maxArticlesLabel = new System.Windows.Forms.Label();
            this.maxArticlesNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.settingsPanel = new System.Windows.Forms.Panel();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.backgroundWorker_readTopsFlopsFromDb = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.maxArticlesNumericUpDown)).BeginInit();
            this.settingsPanel.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // zedGraphControl
            // 
            this.zedGraphControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraphControl.Name = "zedGraphControl";
            this.zedGraphControl.TabIndex = 0;
            // 
            // noGraphicsLabel
            // 
            this.noGraphicsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.noGraphicsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
            this.noGraphicsLabel.Name = "noGraphicsLabel";
            this.noGraphicsLabel.TabIndex = 0;
            this.noGraphicsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.noGraphicsLabel.Visible = false;
            // 
            // timeIndexLabel
            // 
            this.timeIndexLabel.Location = new System.Drawing.Point(9, 13);
            this.timeIndexLabel.Name = "timeIndexLabel";
            this.timeIndexLabel.Size = new System.Drawing.Size(90, 18);
            this.timeIndexLabel.TabIndex = 1;
            this.timeIndexLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // timeIndexComboBox
            // 
            this.timeIndexComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.timeIndexComboBox.Location = new System.Drawing.Point(105, 10);
            this.timeIndexComboBox.Name = "timeIndexComboBox";
            this.timeIndexComboBox.Size = new System.Drawing.Size(124, 21);
            this.timeIndexComboBox.TabIndex = 2;
            this.timeIndexComboBox.SelectedIndexChanged += new System.EventHandler(this.settings_Changed);
            // 
            // diagramTypeComboBox
            // 
            this.diagramTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.diagramTypeComboBox.Location = new System.Drawing.Point(235, 10);
            this.diagramTypeComboBox.Name = "diagramTypeComboBox";
            this.diagramTypeComboBox.Size = new System.Drawing.Size(124, 21);
            this.diagramTypeComboBox.TabIndex = 3;
            this.diagramTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.settings_Changed);
            // 
            // topOrFlopComboBox
            // 
            this.topOrFlopComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.topOrFlopComboBox.Location = new System.Drawing.Point(105, 37);
            this.topOrFlopComboBox.Name = "topOrFlopComboBox";
            this.topOrFlopComboBox.Size = new System.Drawing.Size(124, 21);
            this.topOrFlopComboBox.TabIndex = 4;
            this.topOrFlopComboBox.SelectedIndexChanged += new System.EventHandler(this.settings_Changed);
            // 
            // quantityOrAmountComboBox
            // 
            this.quantityOrAmountComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.quantityOrAmountComboBox.Location = new System.Drawing.Point(235, 37);
            this.quantityOrAmountComboBox.Name = "quantityOrAmountComboBox";
            this.quantityOrAmountComboBox.Size = new System.Drawing.Size(124, 21);
            this.quantityOrAmountComboBox.TabIndex = 5;
            this.quantityOrAmountComboBox.SelectedIndexChanged += new System.EventHandler(this.settings_Changed);
            // 
            // maxArticlesLabel
            // 
            this.maxArticlesLabel.Location = new System.Drawing.Point(365, 40);
            this.maxArticlesLabel.Name = "maxArticlesLabel";
            this.maxArticlesLabel.Size = new System.Drawing.Size(140, 18);
            this.maxArticlesLabel.TabIndex = 6;
            this.maxArticlesLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // maxArticlesNumericUpDown
            // 
            this.maxArticlesNumericUpDown.Location = new System.Drawing.Point(511, 38);
            this.maxArticlesNumericUpDown.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.maxArticlesNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.maxArticlesNumericUpDown.Name = "maxArticlesNumericUpDown";
            this.maxArticlesNumericUpDown.Size = new System.Drawing.Size(50, 20);
            this.maxArticlesNumericUpDown.TabIndex = 7;
            this.maxArticlesNumericUpDown.Value = new decimal(new int[] { 5, 0, 0, 0 });
            this.maxArticlesNumericUpDown.ValueChanged += new System.EventHandler(this.settings_Changed);
            // 
            // settingsPanel
            // 
            this.settingsPanel.Controls.Add(this.timeIndexLabel);
            this.settingsPanel.Controls.Add(this.timeIndexComboBox);
            this.settingsPanel.Controls.Add(this.diagramTypeComboBox);
            this.settingsPanel.Controls.Add(this.topOrFlopComboBox);
            this.settingsPanel.Controls.Add(this.quantityOrAmountComboBox);
            this.settingsPanel.Controls.Add(this.maxArticlesLabel);
            this.settingsPanel.Controls.Add(this.maxArticlesNumericUpDown);
            this.settingsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.settingsPanel.Name = "settingsPanel";
            this.settingsPanel.Size = new System.Drawing.Size(784, 67);
            this.settingsPanel.TabIndex = 1;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBar});
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(784, 22);
            this.statusStrip.TabIndex = 8;
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Size = new System.Drawing.Size(100, 16);
            // 
            // backgroundWorker_readTopsFlopsFromDb
            // 
            this.backgroundWorker_readTopsFlopsFromDb.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_readTopsFlopsFromDb_DoWork);
            this.backgroundWorker_readTopsFlopsFromDb.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_readTopsFlopsFromDb_RunWorkerCompleted);
            // 
            // TopsFlopsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 571);
            this.Controls.Add(this.zedGraphControl);
            this.Controls.Add(this.noGraphicsLabel);
            this.Controls.Add(this.settingsPanel);
            this.Controls.Add(this.statusStrip);
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "TopsFlopsForm";
            this.Text = "Tops and Flops";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TopsFlopsForm_FormClosing);
            this.Shown += new System.EventHandler(this.TopsFlopsForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.maxArticlesNumericUpDown)).EndInit();
            this.settingsPanel.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ZedGraph.ZedGraphControl zedGraphControl;
        private System.Windows.Forms.Label noGraphicsLabel;
        private System.Windows.Forms.Label timeIndexLabel;
        private System.Windows.Forms.ComboBox timeIndexComboBox;
        private System.Windows.Forms.ComboBox diagramTypeComboBox;
        private System.Windows.Forms.ComboBox topOrFlopComboBox;
        private System.Windows.Forms.ComboBox quantityOrAmountComboBox;
        private System.Windows.Forms.Label maxArticlesLabel;
        private System.Windows.Forms.NumericUpDown maxArticlesNumericUpDown;
        private System.Windows.Forms.Panel settingsPanel;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private System.ComponentModel.BackgroundWorker backgroundWorker_readTopsFlopsFromDb;
    }
}
