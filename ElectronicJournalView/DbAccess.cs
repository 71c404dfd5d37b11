/*
 * Runs whatever SQL is typed into the box as one command on the connection handed to the
 * constructor, and binds the rows it returns to the grid. The form neither opens nor closes that
 * connection; the caller supplies it and keeps it.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace ElectronicJournalView
{
    /// <summary>
    /// Debugging window: runs the SQL typed in on the open database and shows the rows it returns.
    /// The main window offers it only when config.debugAndDevelop.directDbAccess is set, so its
    /// texts are not translated.
    /// </summary>
    public class DbAccess : Form
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(DbAccess));

        private readonly SQLiteConnection connection;

        private TextBox sqlTextBox;
        private Button executeButton;
        private DataGridView resultDataGridView;
        private Label statusLabel;

        public DbAccess(SQLiteConnection connection)
        {
            InitializeComponent();
            this.connection = connection;
        }

        private void InitializeComponent()
        {
            this.sqlTextBox = new TextBox();
            this.executeButton = new Button();
            this.resultDataGridView = new DataGridView();
            this.statusLabel = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.resultDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // sqlTextBox
            // 
            this.sqlTextBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.sqlTextBox.Location = new System.Drawing.Point(12, 12);
            this.sqlTextBox.Multiline = true;
            this.sqlTextBox.Name = "sqlTextBox";
            this.sqlTextBox.ScrollBars = ScrollBars.Vertical;
            this.sqlTextBox.Size = new System.Drawing.Size(679, 80);
            this.sqlTextBox.TabIndex = 0;
            // 
            // executeButton
            // 
            this.executeButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.executeButton.Location = new System.Drawing.Point(697, 12);
            this.executeButton.Name = "executeButton";
            this.executeButton.Size = new System.Drawing.Size(75, 23);
            this.executeButton.TabIndex = 1;
            this.executeButton.Text = "Execute";
            this.executeButton.UseVisualStyleBackColor = true;
            this.executeButton.Click += new EventHandler(this.executeButton_Click);
            // 
            // resultDataGridView
            // 
            this.resultDataGridView.AllowUserToAddRows = false;
            this.resultDataGridView.AllowUserToDeleteRows = false;
            this.resultDataGridView.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.resultDataGridView.Location = new System.Drawing.Point(12, 98);
            this.resultDataGridView.Name = "resultDataGridView";
            this.resultDataGridView.ReadOnly = true;
            this.resultDataGridView.Size = new System.Drawing.Size(760, 428);
            this.resultDataGridView.TabIndex = 2;
            // 
            // statusLabel
            // 
            this.statusLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.statusLabel.Location = new System.Drawing.Point(12, 532);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(760, 20);
            this.statusLabel.TabIndex = 3;
            // 
            // DbAccess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.sqlTextBox);
            this.Controls.Add(this.executeButton);
            this.Controls.Add(this.resultDataGridView);
            this.Controls.Add(this.statusLabel);
            this.Name = "DbAccess";
            this.Text = "Direct Database Access";
            ((System.ComponentModel.ISupportInitialize)(this.resultDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// A statement that returns no rows leaves an empty table and reports the rows it changed.
        /// Errors are shown in the status line, so the statement can be corrected and run again.
        /// </summary>
        private void executeButton_Click(object sender, EventArgs e)
        {
            try
            {
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = sqlTextBox.Text;
                DataTable table = new DataTable();
                // ExecuteReader serves queries and changes alike, so one path covers SELECT,
                // UPDATE and other statements.
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    table.Load(reader);
                    resultDataGridView.DataSource = table;
                    // RecordsAffected can be negative when a statement changes nothing, so it is
                    // clamped to 0; for example, a SELECT of 5 rows reads "5 rows returned, 0 rows
                    // changed".
                    statusLabel.Text = string.Format("{0} rows returned, {1} rows changed", table.Rows.Count, Math.Max(reader.RecordsAffected, 0));
                }
            }
            catch (Exception ex)
            {
                // On failure the grid keeps the previous result, because DataSource is set only
                // after a successful load.
                logger.Warn("Direct database access failed: " + sqlTextBox.Text, ex);
                statusLabel.Text = ex.Message;
            }
        }
    }
}
