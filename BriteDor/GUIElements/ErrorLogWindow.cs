using System;
using System.IO;
using System.Windows.Forms;
using BriteDor;


namespace BriteDor.GUIElements
{
    public partial class ErrorLogWindow : Form
    {
        /// <summary>
        /// Empty means no log is stored, and the delete handler then does nothing.
        /// </summary>
        private string _logfile = String.Empty;

        // The property to contain the result if the Loading is correct
        private bool _loadingCorrect;
        public bool LoadingCorrect
        {
            get
            {
                return this._loadingCorrect;
            }
        }

        /// <summary>
        /// Create an new ErrorLogWindow object
        /// </summary>
        /// <param name="logFile">The file that must be viewed</param>
        public ErrorLogWindow( string logFile )
        {
            // The controls must exist before loadLogFile writes into logText.
            InitializeComponent();
            // Load the logfile and test if it was correct
            if( !loadLogFile( logFile ) )
            {
                // Every failure path has already shown its own message box, so the caller only
                // needs to check LoadingCorrect.
                this._loadingCorrect = false;
                return;
            }
            this._loadingCorrect = true;
        }

        #region Methods

        /// <summary>
        /// Load the log file into the log widget
        /// </summary>
        /// <param name="logFile">The log file that must be viewed</param>
        /// <returns>ture if the loading was correct</returns>
        private bool loadLogFile( string logFile )
        {
            // Natif error definirung over Exception
            try
            {
                using(new CenterWinDialog(this))
                {
                    // Test if the log file exist
                    if(File.Exists(logFile))
                    {
                        // Stored before reading, so the path stays set even when the read below
                        // fails.
                        this._logfile = logFile;
                        // Write the log information into the textbox
                        String str; // temporary string
                        try
                        {
                            using(StreamReader sr = new StreamReader(logFile))
                            {
                                str = sr.ReadToEnd();
                            }
                            // The limit follows the text read, e.g. a 5000 character log gives a
                            // MaxLength of 5000.
                            this.logText.MaxLength = str.Length;
                            this.logText.Text = str;
                        }
                        catch
                        {
                            using(new CenterWinDialog(this))
                            {
                                MessageBox.Show("Error by reading the Log file.","File reading error");
                            }
                            return false;
                        }
                    }
                    else
                    {
                        using(new CenterWinDialog(this))
                        {
                            MessageBox.Show("It exist no Log File!","File don´t exist");
                        }
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                // Any failure not handled inside also returns false with a message, so it reaches
                // the caller as LoadingCorrect false.
                using(new CenterWinDialog(this))
                {
                    MessageBox.Show("Error by loading the File!","Error");
                }
                return false;
            }
        }
        #endregion

        #region Action Events

        private void button_Close_Click(object sender,EventArgs e)
        {
            this.Close();
        }

        private void button_delete_Click(object sender,EventArgs e)
        {
            if(this._logfile != String.Empty) // Only do this then the is something to delte
            {
                using(new CenterWinDialog(this))
                {
                    if(MessageBox.Show("Do you want delete the Log file?","Quetion",MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The file, the shown text and the stored path are cleared. With the path
                        // reset, a second click does nothing.
                        File.Delete(this._logfile);
                        this.logText.Clear();
                        this._logfile = String.Empty;
                    }
                }
            }
        }
        #endregion

    }
}
