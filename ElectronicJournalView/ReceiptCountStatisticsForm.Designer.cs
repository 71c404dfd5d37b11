namespace ElectronicJournalView
{
    partial class ReceiptCountStatisticsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReceiptCountStatisticsForm));
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.timeIndexLabel = new System.Windows.Forms.Label();
            this.timeIndexComboBox = new System.Windows.Forms.ComboBox();
            this.backgroundWorker_readStatisticsFromDb = new System.ComponentModel.BackgroundWorker();
            this.showAverageQuantityPerReceiptCheckBox = new System.Windows.Forms.CheckBox();
            this.showAverageAmountPerReceiptCheckBox = new System.Windows.Forms.CheckBox();
            this.showReceiptCountCheckBox = new System.Windows.Forms.CheckBox();
            this.showQuantityCountCheckBox = new System.Windows.Forms.CheckBox();
            this.showAmountCountCheckBox = new System.Windows.Forms.CheckBox();
            this.zedGraphControl = new ZedGraph.ZedGraphControl();
            this.absoluteValuesGroupBox = new System.Windows.Forms.GroupBox();
            this.absValuesBarOrLinesComboBox = new System.Windows.Forms.ComboBox();
            this.relativeValuesGroupBox = new System.Windows.Forms.GroupBox();
            this.relValuesBarOrLinesComboBox = new System.Windows.Forms.ComboBox();
            this.valuesSplitContainer = new System.Windows.Forms.SplitContainer();
            this.printImageButton = new System.Windows.Forms.Button();
            this.saveImageButton = new System.Windows.Forms.Button();
            this.noGraphicsHeaderLabel = new System.Windows.Forms.Label();
            this.emptyGraphicsSplitContainer = new System.Windows.Forms.SplitContainer();
            this.noGraphicsTextLabel = new System.Windows.Forms.Label();
            this.statusStrip.SuspendLayout();
            this.absoluteValuesGroupBox.SuspendLayout();
            this.relativeValuesGroupBox.SuspendLayout();
            this.valuesSplitContainer.Panel1.SuspendLayout();
            this.valuesSplitContainer.Panel2.SuspendLayout();
            this.valuesSplitContainer.SuspendLayout();
            this.emptyGraphicsSplitContainer.Panel1.SuspendLayout();
            this.emptyGraphicsSplitContainer.Panel2.SuspendLayout();
            this.emptyGraphicsSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBar});
            this.statusStrip.Location = new System.Drawing.Point(0, 744);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(992, 22);
            this.statusStrip.TabIndex = 18;
            this.statusStrip.Text = "statusStrip";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(39, 17);
            this.toolStripStatusLabel.Text = "Ready";
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.toolStripProgressBar.Visible = false;
            // 
            // timeIndexLabel
            // 
            this.timeIndexLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.timeIndexLabel.Location = new System.Drawing.Point(9, 646);
            this.timeIndexLabel.Name = "timeIndexLabel";
            this.timeIndexLabel.Size = new System.Drawing.Size(122, 18);
            this.timeIndexLabel.TabIndex = 1;
            this.timeIndexLabel.Text = "Time Index:";
            this.timeIndexLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // timeIndexComboBox
            // 
            this.timeIndexComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.timeIndexComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.timeIndexComboBox.FormattingEnabled = true;
            this.timeIndexComboBox.Location = new System.Drawing.Point(137, 643);
            this.timeIndexComboBox.Name = "timeIndexComboBox";
            this.timeIndexComboBox.Size = new System.Drawing.Size(124, 21);
            this.timeIndexComboBox.TabIndex = 2;
            this.timeIndexComboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // backgroundWorker_readStatisticsFromDb
            // 
            this.backgroundWorker_readStatisticsFromDb.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_readStatisticsFromDb_DoWork);
            this.backgroundWorker_readStatisticsFromDb.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_readStatisticsFromDb_RunWorkerCompleted);
            // 
            // showAverageQuantityPerReceiptCheckBox
            // 
            this.showAverageQuantityPerReceiptCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.showAverageQuantityPerReceiptCheckBox.AutoSize = true;
            this.showAverageQuantityPerReceiptCheckBox.Location = new System.Drawing.Point(147, 21);
            this.showAverageQuantityPerReceiptCheckBox.Name = "showAverageQuantityPerReceiptCheckBox";
            this.showAverageQuantityPerReceiptCheckBox.Size = new System.Drawing.Size(183, 17);
            this.showAverageQuantityPerReceiptCheckBox.TabIndex = 2;
            this.showAverageQuantityPerReceiptCheckBox.Text = "showAverageQuantityPerReceipt";
            this.showAverageQuantityPerReceiptCheckBox.UseVisualStyleBackColor = true;
            this.showAverageQuantityPerReceiptCheckBox.CheckedChanged += new System.EventHandler(this.showAverageQuantityPerReceiptCheckBox_CheckedChanged);
            // 
            // showAverageAmountPerReceiptCheckBox
            // 
            this.showAverageAmountPerReceiptCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.showAverageAmountPerReceiptCheckBox.AutoSize = true;
            this.showAverageAmountPerReceiptCheckBox.Location = new System.Drawing.Point(147, 43);
            this.showAverageAmountPerReceiptCheckBox.Name = "showAverageAmountPerReceiptCheckBox";
            this.showAverageAmountPerReceiptCheckBox.Size = new System.Drawing.Size(180, 17);
            this.showAverageAmountPerReceiptCheckBox.TabIndex = 3;
            this.showAverageAmountPerReceiptCheckBox.Text = "showAverageAmountPerReceipt";
            this.showAverageAmountPerReceiptCheckBox.UseVisualStyleBackColor = true;
            this.showAverageAmountPerReceiptCheckBox.CheckedChanged += new System.EventHandler(this.showAverageAmountPerReceiptCheckBox_CheckedChanged);
            // 
            // showReceiptCountCheckBox
            // 
            this.showReceiptCountCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.showReceiptCountCheckBox.AutoSize = true;
            this.showReceiptCountCheckBox.Location = new System.Drawing.Point(147, 19);
            this.showReceiptCountCheckBox.Name = "showReceiptCountCheckBox";
            this.showReceiptCountCheckBox.Size = new System.Drawing.Size(116, 17);
            this.showReceiptCountCheckBox.TabIndex = 2;
            this.showReceiptCountCheckBox.Text = "showReceiptCount";
            this.showReceiptCountCheckBox.UseVisualStyleBackColor = true;
            this.showReceiptCountCheckBox.CheckedChanged += new System.EventHandler(this.showReceiptCountCheckBox_CheckedChanged);
            // 
            // showQuantityCountCheckBox
            // 
            this.showQuantityCountCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.showQuantityCountCheckBox.AutoSize = true;
            this.showQuantityCountCheckBox.Location = new System.Drawing.Point(147, 42);
            this.showQuantityCountCheckBox.Name = "showQuantityCountCheckBox";
            this.showQuantityCountCheckBox.Size = new System.Drawing.Size(118, 17);
            this.showQuantityCountCheckBox.TabIndex = 3;
            this.showQuantityCountCheckBox.Text = "showQuantityCount";
            this.showQuantityCountCheckBox.UseVisualStyleBackColor = true;
            this.showQuantityCountCheckBox.CheckedChanged += new System.EventHandler(this.showQuantityCountCheckBox_CheckedChanged);
            // 
            // showAmountCountCheckBox
            // 
            this.showAmountCountCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.showAmountCountCheckBox.AutoSize = true;
            this.showAmountCountCheckBox.Location = new System.Drawing.Point(147, 65);
            this.showAmountCountCheckBox.Name = "showAmountCountCheckBox";
            this.showAmountCountCheckBox.Size = new System.Drawing.Size(115, 17);
            this.showAmountCountCheckBox.TabIndex = 4;
            this.showAmountCountCheckBox.Text = "showAmountCount";
            this.showAmountCountCheckBox.UseVisualStyleBackColor = true;
            this.showAmountCountCheckBox.CheckedChanged += new System.EventHandler(this.showAmountCountCheckBox_CheckedChanged);
            // 
            // zedGraphControl
            // 
            this.zedGraphControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.zedGraphControl.Location = new System.Drawing.Point(12, 12);
            this.zedGraphControl.Name = "zedGraphControl";
            this.zedGraphControl.ScrollGrace = 0D;
            this.zedGraphControl.ScrollMaxX = 0D;
            this.zedGraphControl.ScrollMaxY = 0D;
            this.zedGraphControl.ScrollMaxY2 = 0D;
            this.zedGraphControl.ScrollMinX = 0D;
            this.zedGraphControl.ScrollMinY = 0D;
            this.zedGraphControl.ScrollMinY2 = 0D;
            this.zedGraphControl.Size = new System.Drawing.Size(968, 621);
            this.zedGraphControl.TabIndex = 0;
            // 
            // absoluteValuesGroupBox
            // 
            this.absoluteValuesGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.absoluteValuesGroupBox.Controls.Add(this.absValuesBarOrLinesComboBox);
            this.absoluteValuesGroupBox.Controls.Add(this.showReceiptCountCheckBox);
            this.absoluteValuesGroupBox.Controls.Add(this.showAmountCountCheckBox);
            this.absoluteValuesGroupBox.Controls.Add(this.showQuantityCountCheckBox);
            this.absoluteValuesGroupBox.Location = new System.Drawing.Point(0, 4);
            this.absoluteValuesGroupBox.Name = "absoluteValuesGroupBox";
            this.absoluteValuesGroupBox.Size = new System.Drawing.Size(348, 95);
            this.absoluteValuesGroupBox.TabIndex = 1;
            this.absoluteValuesGroupBox.TabStop = false;
            this.absoluteValuesGroupBox.Text = "absoluteValues";
            // 
            // absValuesBarOrLinesComboBox
            // 
            this.absValuesBarOrLinesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.absValuesBarOrLinesComboBox.FormattingEnabled = true;
            this.absValuesBarOrLinesComboBox.Location = new System.Drawing.Point(6, 17);
            this.absValuesBarOrLinesComboBox.Name = "absValuesBarOrLinesComboBox";
            this.absValuesBarOrLinesComboBox.Size = new System.Drawing.Size(125, 21);
            this.absValuesBarOrLinesComboBox.TabIndex = 1;
            this.absValuesBarOrLinesComboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // relativeValuesGroupBox
            // 
            this.relativeValuesGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.relativeValuesGroupBox.Controls.Add(this.relValuesBarOrLinesComboBox);
            this.relativeValuesGroupBox.Controls.Add(this.showAverageQuantityPerReceiptCheckBox);
            this.relativeValuesGroupBox.Controls.Add(this.showAverageAmountPerReceiptCheckBox);
            this.relativeValuesGroupBox.Location = new System.Drawing.Point(3, 4);
            this.relativeValuesGroupBox.Name = "relativeValuesGroupBox";
            this.relativeValuesGroupBox.Size = new System.Drawing.Size(340, 95);
            this.relativeValuesGroupBox.TabIndex = 2;
            this.relativeValuesGroupBox.TabStop = false;
            this.relativeValuesGroupBox.Text = "relativeValues";
            // 
            // relValuesBarOrLinesComboBox
            // 
            this.relValuesBarOrLinesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.relValuesBarOrLinesComboBox.FormattingEnabled = true;
            this.relValuesBarOrLinesComboBox.Location = new System.Drawing.Point(6, 19);
            this.relValuesBarOrLinesComboBox.Name = "relValuesBarOrLinesComboBox";
            this.relValuesBarOrLinesComboBox.Size = new System.Drawing.Size(125, 21);
            this.relValuesBarOrLinesComboBox.TabIndex = 1;
            this.relValuesBarOrLinesComboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // valuesSplitContainer
            // 
            this.valuesSplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valuesSplitContainer.IsSplitterFixed = true;
            this.valuesSplitContainer.Location = new System.Drawing.Point(280, 639);
            this.valuesSplitContainer.Name = "valuesSplitContainer";
            // 
            // valuesSplitContainer.Panel1
            // 
            this.valuesSplitContainer.Panel1.Controls.Add(this.absoluteValuesGroupBox);
            // 
            // valuesSplitContainer.Panel2
            // 
            this.valuesSplitContainer.Panel2.Controls.Add(this.relativeValuesGroupBox);
            this.valuesSplitContainer.Size = new System.Drawing.Size(700, 102);
            this.valuesSplitContainer.SplitterDistance = 350;
            this.valuesSplitContainer.TabIndex = 5;
            // 
            // printImageButton
            // 
            this.printImageButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.printImageButton.Location = new System.Drawing.Point(137, 686);
            this.printImageButton.Name = "printImageButton";
            this.printImageButton.Size = new System.Drawing.Size(124, 23);
            this.printImageButton.TabIndex = 3;
            this.printImageButton.Text = "printImage...";
            this.printImageButton.UseVisualStyleBackColor = true;
            this.printImageButton.Click += new System.EventHandler(this.printImageButton_Click);
            // 
            // saveImageButton
            // 
            this.saveImageButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.saveImageButton.Location = new System.Drawing.Point(137, 715);
            this.saveImageButton.Name = "saveImageButton";
            this.saveImageButton.Size = new System.Drawing.Size(124, 23);
            this.saveImageButton.TabIndex = 4;
            this.saveImageButton.Text = "saveImage...";
            this.saveImageButton.UseVisualStyleBackColor = true;
            this.saveImageButton.Click += new System.EventHandler(this.saveImageButton_Click);
            // 
            // noGraphicsHeaderLabel
            // 
            this.noGraphicsHeaderLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.noGraphicsHeaderLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.noGraphicsHeaderLabel.Location = new System.Drawing.Point(0, 0);
            this.noGraphicsHeaderLabel.Name = "noGraphicsHeaderLabel";
            this.noGraphicsHeaderLabel.Size = new System.Drawing.Size(965, 310);
            this.noGraphicsHeaderLabel.TabIndex = 0;
            this.noGraphicsHeaderLabel.Text = "noGraphicsHeader";
            this.noGraphicsHeaderLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // emptyGraphicsSplitContainer
            // 
            this.emptyGraphicsSplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.emptyGraphicsSplitContainer.IsSplitterFixed = true;
            this.emptyGraphicsSplitContainer.Location = new System.Drawing.Point(12, 12);
            this.emptyGraphicsSplitContainer.Name = "emptyGraphicsSplitContainer";
            this.emptyGraphicsSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // emptyGraphicsSplitContainer.Panel1
            // 
            this.emptyGraphicsSplitContainer.Panel1.Controls.Add(this.noGraphicsHeaderLabel);
            // 
            // emptyGraphicsSplitContainer.Panel2
            // 
            this.emptyGraphicsSplitContainer.Panel2.Controls.Add(this.noGraphicsTextLabel);
            this.emptyGraphicsSplitContainer.Size = new System.Drawing.Size(965, 621);
            this.emptyGraphicsSplitContainer.SplitterDistance = 310;
            this.emptyGraphicsSplitContainer.SplitterWidth = 1;
            this.emptyGraphicsSplitContainer.TabIndex = 0;
            this.emptyGraphicsSplitContainer.Visible = false;
            // 
            // noGraphicsTextLabel
            // 
            this.noGraphicsTextLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.noGraphicsTextLabel.Location = new System.Drawing.Point(0, 0);
            this.noGraphicsTextLabel.Name = "noGraphicsTextLabel";
            this.noGraphicsTextLabel.Size = new System.Drawing.Size(965, 310);
            this.noGraphicsTextLabel.TabIndex = 1;
            this.noGraphicsTextLabel.Text = "noGraphicsText";
            this.noGraphicsTextLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ReceiptCountStatisticsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(992, 766);
            this.Controls.Add(this.saveImageButton);
            this.Controls.Add(this.printImageButton);
            this.Controls.Add(this.valuesSplitContainer);
            this.Controls.Add(this.timeIndexLabel);
            this.Controls.Add(this.timeIndexComboBox);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.zedGraphControl);
            this.Controls.Add(this.emptyGraphicsSplitContainer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(760, 400);
            this.Name = "ReceiptCountStatisticsForm";
            this.Text = "Receipt Count Statistics";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ReceiptCountStatisticsForm_FormClosing);
            this.Shown += new System.EventHandler(this.ReceiptCountStatisticsForm_Shown);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.absoluteValuesGroupBox.ResumeLayout(false);
            this.absoluteValuesGroupBox.PerformLayout();
            this.relativeValuesGroupBox.ResumeLayout(false);
            this.relativeValuesGroupBox.PerformLayout();
            this.valuesSplitContainer.Panel1.ResumeLayout(false);
            this.valuesSplitContainer.Panel2.ResumeLayout(false);
            this.valuesSplitContainer.ResumeLayout(false);
            this.emptyGraphicsSplitContainer.Panel1.ResumeLayout(false);
            this.emptyGraphicsSplitContainer.Panel2.ResumeLayout(false);
            this.emptyGraphicsSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ZedGraph.ZedGraphControl zedGraphControl;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private System.Windows.Forms.Label timeIndexLabel;
        private System.Windows.Forms.ComboBox timeIndexComboBox;
        private System.ComponentModel.BackgroundWorker backgroundWorker_readStatisticsFromDb;
        private System.Windows.Forms.CheckBox showAverageQuantityPerReceiptCheckBox;
        private System.Windows.Forms.CheckBox showAverageAmountPerReceiptCheckBox;
        private System.Windows.Forms.CheckBox showReceiptCountCheckBox;
        private System.Windows.Forms.CheckBox showQuantityCountCheckBox;
        private System.Windows.Forms.CheckBox showAmountCountCheckBox;
        private System.Windows.Forms.GroupBox absoluteValuesGroupBox;
        private System.Windows.Forms.ComboBox absValuesBarOrLinesComboBox;
        private System.Windows.Forms.GroupBox relativeValuesGroupBox;
        private System.Windows.Forms.SplitContainer valuesSplitContainer;
        private System.Windows.Forms.ComboBox relValuesBarOrLinesComboBox;
        private System.Windows.Forms.Button printImageButton;
        private System.Windows.Forms.Button saveImageButton;
        private System.Windows.Forms.Label noGraphicsHeaderLabel;
        private System.Windows.Forms.SplitContainer emptyGraphicsSplitContainer;
        private System.Windows.Forms.Label noGraphicsTextLabel;
    }
}
