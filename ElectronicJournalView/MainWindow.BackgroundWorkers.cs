/*
 * Runs the main window's long tasks on BackgroundWorker threads and applies their results on the
 * UI thread. Each DoWork handler gets its input object, including a database connection, through
 * e.Argument, closes that connection in a finally block and passes results or errors to its
 * RunWorkerCompleted handler. The completed handlers return at once if the form is being disposed;
 * otherwise they show errors in message boxes and refresh the grid through
 * updateDataGridViewWithDbContent. The worker tasks read filtered records with statistics, import
 * a journal text file, export a table, and load journals from cash registers over WAN, LAN or a
 * COM port. Progress callbacks and profile changes are marshalled to the UI thread with
 * BeginInvoke or Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime;
using System.Text;
using System.Windows.Forms;
using log4net;
using QTranslator;
using BriteDor;
using ZedGraph;

namespace ElectronicJournalView {
    /// <summary>
    /// Main window of the app
    /// </summary>
    public partial class MainWindow : Form
    {
        /// <summary>
        /// One logger is shared by all parts of MainWindow, because it is static and keyed to the
        /// type.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(MainWindow));

        #region inner classes

        #region BackgroundWorker_getRecordFromDb

        /// <summary>
        /// Runs off the UI thread, so it touches no controls and only fills an output object for
        /// the completed handler. The connection is closed even when the query throws; the
        /// exception then reaches the completed handler through e.Error.
        /// </summary>
        private void backgroundWorker_getRecordFromDb_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            BackgroundWorker_getRecordFromDb_Input argument = e.Argument as BackgroundWorker_getRecordFromDb_Input;
            BackgroundWorker_getRecordFromDb_Output output = new BackgroundWorker_getRecordFromDb_Output();

            try
            {
                // Without a valid licence, DemoReceiptLinesLimit is passed as the row cap; with
                // one, null is passed.
                output.dataTable = DbHelper.getRecordFromDb(argument.connection, argument.filterString, argument.miniStatisticsFilterString, out output.sumLines, out output.avgQuantity, out output.avgAmount, out output.sumReceipts, out output.avgQuantityPerReceipt, out output.avgAmountPerReceipt, out output.sumQuantity, out output.sumAmount, config.debugAndDevelop.showAllLines, config.debugAndDevelop.showAllParameters, (AppInfo.LicenceIsValid) ? (int?)null : (int?)AppInfo.DemoReceiptLinesLimit);
            }
            finally
            {
                argument.connection.Close();
            }
            e.Result = output;
        }

        /// <summary>
        /// Publishes the query result: statistics text boxes first, then the grid. Sort and
        /// column-0 visibility are kept across the data source swap, and a reload requested
        /// meanwhile is started at the end.
        /// </summary>
        private void backgroundWorker_getRecordFromDb_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (this.IsDisposed || this.Disposing)
            {
                logger.Error("'GetRecordFromDb worker' completed, but meanwhile form was disposed or is disposing. Aborting worker.");
                return;
            }


            // After a handled memory or SQLite error, the text boxes and grid are filled from this
            // freshly constructed output rather than from query results. Any other error is
            // rethrown on the UI thread.
            BackgroundWorker_getRecordFromDb_Output result = new BackgroundWorker_getRecordFromDb_Output();
            if (e.Error == null)
            {
                result = e.Result as BackgroundWorker_getRecordFromDb_Output;
            }
            else if (e.Error is InsufficientMemoryException)
            {
                logger.Error("Insufficient memory exception while trying to read data from the db file.", e.Error);
                MessageBox.Show(Translator.get(Trans.MSG.insufficientMemoryErrorMsg), Translator.get(Trans.MSG.insufficientMemoryErrorTitle), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (e.Error is SQLiteException)
            {
                logger.Error("SQL exception while trying to read data from the db file.", e.Error);
                MessageBox.Show(string.Format(Translator.get(Trans.MSG.databaseErrorMsg), "\n\n", e.Error.Message), Translator.get(Trans.MSG.databaseErrorTitle), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                throw e.Error;
            }
            // A row count exactly equal to the demo cap is taken as a sign that the cap cut the
            // result, so the licence notice is shown.
            if (!AppInfo.LicenceIsValid && result.sumLines == AppInfo.DemoReceiptLinesLimit)
            {
                MessageBox.Show(Translator.get(Trans.MSG.licenceInfoLinesLimitMsg), Translator.get(Trans.MSG.licenceInfoTitle), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            sumLinesTextBox.Text = result.sumLines.ToString("#,##0");
            avgQtyTextBox.Text = result.avgQuantity.ToString("#,##0.######");
            avgAmountTextBox.Text = result.avgAmount.ToString("C");
            sumReceiptsTextBox.Text = result.sumReceipts.ToString("#,##0");
            avgQtyPerReceiptTextBox.Text = result.avgQuantityPerReceipt.ToString("#,##0.######");
            avgAmountPerReceiptTextBox.Text = result.avgAmountPerReceipt.ToString("C");
            sumQuantityTextBox.Text = result.sumQuantity.ToString("#,##0.######");
            sumAmountTextBox.Text = result.sumAmount.ToString("C");

           
            // Sort order, sorted column name and visibility of the first column are saved here so
            // they can be reapplied after a new DataTable is bound.
            SortOrder oldOrder = dataGridView.SortOrder;
            string oldColumnName = dataGridView.SortedColumn != null ? dataGridView.SortedColumn.Name : null;
            bool? columnsVisibleState = (dataGridView.Columns.Count > 0) ? (bool?)dataGridView.Columns[0].Visible : null;
            /* https://stackoverflow.com/questions/1514462/fastest-way-to-clear-a-datatable */
            DataTable dataTable = dataGridView.DataSource as DataTable;
            if (dataTable != null)
                dataTable.Clear();

            // Declared outside the try so the catch can log the estimate and the finally can
            // release the reservation.
            long estimatedMemory = 0;
            MemoryFailPoint memoryBlock = null;
            try
            {
                long amountOfBytesPerLine = (AppInfo.Is64Bit) ? 150L : 100L;
                // Bytes per line times line count, divided by bytes per megabyte, plus one. For
                // example, 1,000,000 lines on 64-bit give 150,000,000 / 1,048,576 = 143 by integer
                // division, plus 1 = 144 MB. The added 1 keeps the size above zero when there are
                // few or no lines.
                estimatedMemory = amountOfBytesPerLine * result.sumLines / 1048576 + 1;
                // MemoryFailPoint throws InsufficientMemoryException before binding if that many
                // megabytes cannot be reserved, so the grid is not bound in that case.
                memoryBlock = new MemoryFailPoint((int)estimatedMemory);

                if (result.dataTable != null) 
                    dataGridView.DataSource = result.dataTable;
            }
            catch (InsufficientMemoryException memException)
            {
                logger.Warn("Insufficient memory when loading main GUI table; estimated memory: " + estimatedMemory + " MB; exception: " + memException.ToString());
                MessageBox.Show(Translator.get(Trans.MSG.insufficientMemoryErrorMsg), Translator.get(Trans.MSG.insufficientMemoryErrorTitle), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Disposing releases the reservation once binding is done or has failed.
                if (memoryBlock != null)
                    memoryBlock.Dispose();
            }
           

            // Runs even when binding failed, so the grid keeps its previous sort and visibility
            // state.
            restoreDataGridViewSortation(oldOrder, oldColumnName);
            if (dataGridView.Columns.Count > 0)
                dataGridView.Columns[0].Visible = columnsVisibleState ?? dataGridView.Columns[0].Visible;

            statusToolbarHandler.setReady();
            // The flag is cleared before the new load starts so that only one follow-up load runs.
            // A clone is passed because the worker closes the connection it receives.
            if (immediatelyReloadFromDb)
            {
                logger.Debug("Immediate update...");
                immediatelyReloadFromDb = false;
                if (dbConnection != null)
                {
                    updateDataGridViewWithDbContent(dbConnection.Clone() as SQLiteConnection);
                }
            }
        }
        #endregion

        #region BackgroundWorker_putRecordIntoDb

        /// <summary>
        /// Reads the whole journal file into memory first and only then writes to the database. If
        /// reading throws, nothing is written and the error reaches the completed handler.
        /// </summary>
        private void backgroundWorker_putRecordIntoDb_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            BackgroundWorker_putRecordIntoDb_Input argument = e.Argument as BackgroundWorker_putRecordIntoDb_Input;
            List<EJournalElement> eJournalElementList = new List<EJournalElement>();
            EJournalElement eJournalElement;
            StreamReader file = null;

            try
            {
                // inputEncoding decides how the file's bytes are decoded into lines.
                file = new StreamReader(argument.fileName, inputEncoding);
                while (!file.EndOfStream)
                {
                    // read file line by line.
                    string ejLine = file.ReadLine();
                    eJournalElement = new EJournalElement();
                    // With the comma option, "," is the decimal separator and "." the grouping
                    // one; without it, they are swapped. Lines the converter rejects are dropped
                    // without notice.
                    if (ElectronicJournalConverter.convertEJournalLineToDiscreteValues(ejLine, argument.registerSerialNumber, argument.functionNumberOnReceiptCancel, (argument.useCommaAsDecimalSeparator) ? "," : ".", (argument.useCommaAsDecimalSeparator) ? "." : ",", argument.registerDateFormat, argument.registerTimeFormat, out eJournalElement))
                    {
                        eJournalElementList.Add(eJournalElement);
                    }
                }
            }
            finally
            {
                if (file != null)
                    file.Close();
            }

            try
            {
                // config.importSettings.ignoreConflictsOnDbImport is passed on to DbHelper, which
                // decides how rows that clash with stored data are handled.
                DbHelper.putRecordIntoDb(argument.connection, eJournalElementList, config.importSettings.ignoreConflictsOnDbImport);
            }
            finally
            {
                argument.connection.Close();
            }
        }

        /// <summary>
        /// Reports an import error if there was one, then refreshes the grid in every case.
        /// </summary>
        private void backgroundWorker_putRecordIntoDb_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (this.IsDisposed || this.Disposing)
            {
                logger.Error("'PutRecordIntoDb worker' completed, but meanwhile form was disposed or is disposing. Aborting worker.");
                return;
            }


            if (e.Error != null)
            {
                logger.Error("Execption while trying to put new data into the database.", e.Error);
                MessageBox.Show(string.Format(Translator.get(Trans.MSG.ioErrorMsg), "\n\n", e.Error.Message), Translator.get(Trans.MSG.ioErrorTitle), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Runs after a failed import as well, so the grid shows whatever the database now
            // holds.
            updateDataGridViewWithDbContent(dbConnection);
        }
        #endregion

        #region BackgroundWorker_exportRecordData

        private void backgroundWorker_exportRecordData_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            BackgroundWorker_exportRecordData_Input argument = e.Argument as BackgroundWorker_exportRecordData_Input;

            // The writer is closed even when exportRecordData throws. The error reaches the
            // completed handler through e.Error.
            using (StreamWriter file = new StreamWriter(argument.fileName, false, csvExportEncoding))
                exportRecordData(file, argument.table);
        }

        /// <summary>
        /// Shows any export error and then resets the status bar, whether or not the export
        /// succeeded.
        /// </summary>
        private void backgroundWorker_exportRecordData_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (this.IsDisposed || this.Disposing)
            {
                logger.Error("'ExportRecordData worker' completed, but meanwhile form was disposed or is disposing. Aborting worker.");
                return;
            }

            if (e.Error != null)
            {
                logger.Error("Exception while trying to export data.", e.Error);
                MessageBox.Show(string.Format(Translator.get(Trans.MSG.exportErrorMsg), "\n\n", e.Error.Message), Translator.get(Trans.MSG.exportErrorTitle), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            statusToolbarHandler.setReady();
        }
        #endregion

        #region BackgroundWorker_loadFromRegister

        /// <summary>
        /// Reads each selected register in turn, storing its journal only when the read reported no
        /// errors, and collects all error messages as the worker's result.
        /// </summary>
        private void backgroundWorker_loadFromRegister_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            BackgroundWorker_loadFromRegister_Input argument = e.Argument as BackgroundWorker_loadFromRegister_Input;

            CommunicationHelper.ComReturnValue comReturnValue = null;
            RegisterSerialNumberInputForm registerSerialNumberInputForm = null;
            string useThisRegisterSerialNumber = string.Empty;

            List<int> registerNumberList = new List<int>();
            List<string> errorMessages = new List<string>();

            // For WAN and LAN, up to 24 flags pick the registers: flag i selects register i + 1,
            // so flags [true, false, true] give registers 1 and 3. Any other connection type reads
            // the single register 0.
            if (argument.registerConnectionType == ConfigurationWrapper.RegisterConnectionType.WAN ||
                argument.registerConnectionType == ConfigurationWrapper.RegisterConnectionType.LAN)
            {
                for (int i = 0; i < 24 && argument.lanWanRegisterNumbers.Length > i; i++)
                {
                    if (argument.lanWanRegisterNumbers[i])
                        registerNumberList.Add(i + 1);
                }
            }
            else
            {
                registerNumberList.Add(0);
            }

            try
            {
                foreach (int registerNumber in registerNumberList)
                {
                    // With manual serial input, one dialog instance is reused across registers
                    // unless it has been disposed, and it is prefilled with the register number.
                    if (config.importSettings.manualRegisterSerialNumberInput)
                    {
                        if (registerSerialNumberInputForm == null
                            || registerSerialNumberInputForm.IsDisposed)
                            registerSerialNumberInputForm = new RegisterSerialNumberInputForm();
                        registerSerialNumberInputForm.RegisterSerialNumber = registerNumber.ToString();
                        // The modal dialog is shown on the UI thread, in front of the main window.
                        this.Invoke((MethodInvoker)delegate { registerSerialNumberInputForm.ShowDialog(this); });
                        // Invoke blocks this worker until the dialog closes, so DialogResult is
                        // final here. Cancelling falls back to the register number as the serial
                        // number.
                        if (registerSerialNumberInputForm.DialogResult == System.Windows.Forms.DialogResult.OK)
                            useThisRegisterSerialNumber = registerSerialNumberInputForm.RegisterSerialNumber;
                        else
                            useThisRegisterSerialNumber = registerNumber.ToString();
                    }

                    // Reports the register as started; the matching call with true after the read
                    // reports it as done.
                    registerReadProcessUpdate(registerNumber, registerNumberList, false);
                    // WAN keeps one host and derives a port per register. LAN derives an IP
                    // address per register and uses the fixed UDP port. The serial link uses the
                    // COM port name and baud rate.
                    if (argument.registerConnectionType == ConfigurationWrapper.RegisterConnectionType.WAN)
                        comReturnValue = argument.comHelper.loadFromRegister(argument.hostname, CommunicationHelper.calculateRealPortNumber(REGISTER_CONNECTION_UDP_PORT_NUMBER, registerNumber), REGISTER_CONNECTION_TIMEOUT, argument.deleteRecordOnRegister, useThisRegisterSerialNumber, argument.password);
                    else if (argument.registerConnectionType == ConfigurationWrapper.RegisterConnectionType.LAN)
                        comReturnValue = argument.comHelper.loadFromRegister(CommunicationHelper.calculateRealIpAddress(argument.ipAddress, registerNumber), REGISTER_CONNECTION_UDP_PORT_NUMBER, REGISTER_CONNECTION_TIMEOUT, argument.deleteRecordOnRegister, useThisRegisterSerialNumber, argument.password);// ethernet
                    else
                        comReturnValue = argument.comHelper.loadFromRegister(argument.comPortName, argument.baudRate, REGISTER_CONNECTION_TIMEOUT, argument.deleteRecordOnRegister, useThisRegisterSerialNumber, argument.password);// COM port

                    if (comReturnValue != null
                        && comReturnValue.eJournalElementList != null
                        && comReturnValue.eJournalElementList.Count > 0)
                    {
                        // A read that produced any error message is discarded as a whole. The
                        // details go to the log only when debug logging is on; the messages still
                        // reach the user through the result list.
                        if (comReturnValue.errorMessageList.Count == 0)
                        {
                            // no errors occured -> put into database
                            DbHelper.putRecordIntoDb(argument.connection, comReturnValue.eJournalElementList, argument.ignoreConflictsOnDbImport);
                            logger.Debug("Data from cash register " + registerNumber + " was put into the database");
                        }
                        else
                        {
                            // there were errors! do not store the data!
                            if (logger.IsDebugEnabled)
                            {
                                string errorMessage = "";
                                foreach (string error in comReturnValue.errorMessageList)
                                    errorMessage += ((errorMessage.Length > 0) ? "; " : "") + error;
                                logger.Debug("Error while trying to read data from cash register " + registerNumber + " via " + argument.registerConnectionType + ". Data was not stored. Error: " + errorMessage);
                            }
                        }
                    }
                    registerReadProcessUpdate(registerNumber, registerNumberList, true);

                    // Message stuff!!!
                    for (int i = 0; i < comReturnValue.errorMessageList.Count; i++)
                    {
                        // Each message is prefixed with the translated register label and its
                        // number, so the final list shows which register failed.
                        comReturnValue.errorMessageList[i] = Translator.get(Trans.TX.register) + " " + registerNumber + ": " + comReturnValue.errorMessageList[i];
                    }
                    errorMessages.AddRange(comReturnValue.errorMessageList);

                    // An abort takes effect only between registers; the current register's data
                    // has already been stored or discarded.
                    if (argument.comHelper.AbortRequested)
                    {
                        break;
                    }
                }
            }
            finally
            {
                argument.connection.Close();
            }
            // Set only when the loop finishes without throwing; on an exception the completed
            // handler takes the error branch instead.
            e.Result = errorMessages;
        }

        /// <summary>
        /// Refreshes the grid and shows a numbered error list on success, or one SQLite or
        /// communication error box on failure. It re-enables the register menu items in either
        /// case.
        /// </summary>
        private void backgroundWorker_loadFromRegister_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (this.IsDisposed || this.Disposing)
            {
                logger.Error("'LoadFromRegister worker' completed, but meanwhile form was disposed or is disposing. Aborting worker.");
                return;
            }

            if (e.Error == null)
            {
                updateDataGridViewWithDbContent(dbConnection);

                List<string> errorMessages = (e != null) ? e.Result as List<string> : new List<string>();
                if (errorMessages.Count == 0)
                {
                    loadFromRegisterForm.setLoadFinished(Translator.get(Trans.TX.finished));
                }
                else
                {
                    loadFromRegisterForm.setLoadFinished(Translator.get(Trans.TX.finishedWithErrors));
                    StringBuilder errorMessagesStringBuilder = new StringBuilder();
                    int n = 0;
                    foreach (string errorMessage in errorMessages)
                        errorMessagesStringBuilder.Append("\n[").Append(n++).Append("] ").Append(errorMessage);
                    MessageBox.Show(string.Format(Translator.get(Trans.MSG.registerErrorMsg), "\n\n", errorMessagesStringBuilder.ToString()), Translator.get(Trans.MSG.registerErrorTitle), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                loadFromRegisterForm.setLoadFinished(Translator.get(Trans.TX.exceptionOccurred));

                if (e.Error is SQLiteException)
                {
                    logger.Error("Database access exception!", e.Error);
                    MessageBox.Show(string.Format(Translator.get(Trans.MSG.generalDatabaseErrorMsg), e.Error.Message), Translator.get(Trans.MSG.databaseErrorTitle), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    logger.Warn("Error while trying to access the register.", e.Error);
                    MessageBox.Show(string.Format(Translator.get(Trans.MSG.communicationErrorMsg), "\n\n", e.Error.Message), Translator.get(Trans.MSG.communicationErrorTitle), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // These items are re-enabled on every path except the early return for a disposed
            // form.
            loadFromRegisterToolStripMenuItem.Enabled = true;
            comSettingsToolStripMenuItem.Enabled = true;
            dataImportSettingsToolStripMenuItem.Enabled = true;
        }
        #endregion

        #endregion

        #region register communication progess monitor code
        /// <summary>
        /// Called from the communication code off the UI thread. BeginInvoke queues the update
        /// without making the reader wait, and the call is skipped once the form is disposed.
        /// </summary>
        private void comCallbackUpdateAsync(int numberOfProcessedElements)
        {
            CommunicationHelper.CommunicationHelperUpdateDelegate updateDelegate = new CommunicationHelper.CommunicationHelperUpdateDelegate(comCallbackUpdateGuiSync);
            if (!this.IsDisposed) this.BeginInvoke(updateDelegate, new object[] { numberOfProcessedElements });
        }

        private void comCallbackUpdateGuiSync(int numberOfProcessedElements)
        {
            loadFromRegisterForm.setLinesValue(numberOfProcessedElements);
        }

        /// <summary>
        /// Queues a register progress update on the UI thread without blocking the caller, or skips
        /// it once the form is disposed.
        /// </summary>
        private void registerProgressUpdateAsync(int registerNumber, List<int> registerNumberList, bool ready)
        {
            RegisterReadProcessUpdate asyncMethod = new RegisterReadProcessUpdate(registerProgressUpdateSync);
            if (!this.IsDisposed) this.BeginInvoke(asyncMethod, new object[] { registerNumber, registerNumberList, ready });
        }

        private void registerProgressUpdateSync(int registerNumber, List<int> registerNumberList, bool ready)
        {
            loadFromRegisterForm.setRegisterNumberValue(registerNumber, registerNumberList, ready);
        }
        #endregion

        #region profile handling code
        /// <summary>
        /// Applies a saved profile on the UI thread and waits until it is done. Table settings are
        /// restored before the checkboxes are synced, because the sync reads column visibility from
        /// the grid.
        /// </summary>
        private void profileChange(MainWindowProfiles.Profile theProfile)
        {
            InvokeProfileChange invoker = new InvokeProfileChange((MainWindowProfiles.Profile profile) =>
            {
                profile.filterSettings.restoreFilterSettings(this);
                profile.miniStatisticsFilterSettings.restoreFilterSettings(this);
                profile.tableSettings.restoreTableSettings(this);
                updateColumnVisibleCheckBoxesByUsingVisibleStateOfTheDataGridView();
            });
            if (!this.IsDisposed) this.Invoke(invoker, new object[] { theProfile });
        }

        /// <summary>
        /// Captures the current filter, mini-statistics filter and table settings from this form
        /// into a new profile, in the same three parts that profileChange restores.
        /// </summary>
        private MainWindowProfiles.Profile getCurrentProfileSettings()
        {
            MainWindowProfiles.Profile result = new MainWindowProfiles.Profile();
            result.filterSettings.saveFilterSettings(this);
            result.miniStatisticsFilterSettings.saveFilterSettings(this);
            result.tableSettings.saveTableSettings(this);
            return result;
        }
        #endregion
    }
}
