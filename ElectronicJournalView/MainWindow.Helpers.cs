using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QTranslator;

namespace ElectronicJournalView
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Back colour of the apply button and of the profile controls while their input differs
        /// from what is in use.
        /// </summary>
        private static readonly Color HIGHLIGHT_COLOR = Color.Orange;

        #region database

        /// <summary>
        /// Creates a new, empty database under the given name and switches to it. A file of that
        /// name is replaced, as the save dialog has asked the user; when it is the open database,
        /// that connection is closed first.
        /// </summary>
        private void newDatabase(string fileName)
        {
            SQLiteConnection newConnection;
            try
            {
                if (File.Exists(fileName))
                {
                    if (fileName == config.databaseFileName && dbConnection != null)
                        dbConnection.Close();
                    File.Delete(fileName);
                }
                newConnection = DbHelper.openDbConnection(fileName);
            }
            catch (Exception ex)
            {
                logger.Error("Unable to create database file '" + fileName + "'.", ex);
                MessageBox.Show(String.Format(Translator.get(Trans.MSG.unableToCreateDatabaseFileMsg), fileName, "\n\n"), Translator.get(Trans.MSG.databaseErrorTitle), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            useDatabaseConnection(newConnection, fileName);
        }

        /// <summary>
        /// Opens the given database file and switches to it; the open database stays in use when
        /// the file cannot be opened.
        /// </summary>
        private void openDatabaseFile(string fileName)
        {
            SQLiteConnection newConnection;
            try
            {
                newConnection = DbHelper.openDbConnection(fileName);
            }
            catch (Exception ex)
            {
                logger.Error("Unable to open database file '" + fileName + "'.", ex);
                MessageBox.Show(String.Format(Translator.get(Trans.MSG.unableToOpenDatabaseFileMsg), fileName, "\n\n"), Translator.get(Trans.MSG.databaseErrorTitle), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            useDatabaseConnection(newConnection, fileName);
        }

        /// <summary>
        /// Closes the current connection, takes the new one, records the file in the configuration
        /// and its history, and shows its content.
        /// </summary>
        private void useDatabaseConnection(SQLiteConnection newConnection, string fileName)
        {
            if (dbConnection != null && dbConnection.State != ConnectionState.Closed)
                dbConnection.Close();
            dbConnection = newConnection;

            config.databaseFileName = fileName;
            config.setLastOpenedFileName(fileName);
            recalculateFileNameHistory(config.databaseFileNameHistory);
            setFormNameWithDatabaseFileNameAndLicenceInfo(fileName);

            updateDataGridViewWithDbContent(dbConnection);
        }

        /// <summary>
        /// Rebuilds the menu of the last opened database files; each entry keeps its path in its
        /// Name, which databaseFileNameHistory_Click opens.
        /// </summary>
        private void recalculateFileNameHistory(List<string> fileNameHistory)
        {
            lastOpenDatabaseFilesToolStripMenuItem.DropDownItems.Clear();
            foreach (string fileName in fileNameHistory)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(fileName);
                item.Name = fileName;
                item.Click += new EventHandler(databaseFileNameHistory_Click);
                lastOpenDatabaseFilesToolStripMenuItem.DropDownItems.Add(item);
            }
            lastOpenDatabaseFilesToolStripMenuItem.Enabled = fileNameHistory.Count > 0;
        }

        /// <summary>
        /// The window title: product, database file and licence state.
        /// </summary>
        private void setFormNameWithDatabaseFileNameAndLicenceInfo(string fileName)
        {
            string licenceInfo = AppInfo.LicenceIsValid
                ? Translator.get(Trans.TX.registeredFor) + " " + AppInfo.UserNameInRegistry
                : Translator.get(Trans.TX.unregisteredDemoVersion);
            this.Text = String.Format("{0} - {1} ({2})", AppInfo.AssemblyProduct, fileName, licenceInfo);
        }

        /// <summary>
        /// Reads the journal file on the import worker into the given database, with the import
        /// settings of the configuration; the grid is reloaded when the worker has finished.
        /// </summary>
        private void putRecordIntoDbAndUpdateDataGrid(string fileName, SQLiteConnection connection, string registerSerialNumber)
        {
            BackgroundWorker_putRecordIntoDb_Input arg = new BackgroundWorker_putRecordIntoDb_Input();
            arg.fileName = fileName;
            arg.registerSerialNumber = registerSerialNumber;
            arg.functionNumberOnReceiptCancel = config.importSettings.functionNumberOnReceiptCancel;
            arg.useCommaAsDecimalSeparator = config.importSettings.useCommaAsDecimalSeparator;
            arg.registerDateFormat = config.importSettings.registerDateFormat;
            arg.registerTimeFormat = config.importSettings.registerTimeFormat;
            try
            {
                // The worker closes the connection it gets, so it works on a clone.
                arg.connection = connection.Clone() as SQLiteConnection;
                backgroundWorker_putRecordIntoDb.RunWorkerAsync(arg);
                statusToolbarHandler.setLoading();
            }
            catch (InvalidOperationException ioex)
            {
                arg.connection.Close();
                logger.Debug("Someone tried to start an import while another one is still running.", ioex);
            }
        }

        /// <summary>
        /// Reads the rows of the current filter on the read worker and raises onDataUpdate, so the
        /// statistics windows follow. A request while the worker runs is kept and started when it
        /// has finished.
        /// </summary>
        private void updateDataGridViewWithDbContent(SQLiteConnection connection)
        {
            if (connection == null)
                return;
            if (backgroundWorker_getRecordFromDb.IsBusy)
            {
                immediatelyReloadFromDb = true;
                return;
            }

            BackgroundWorker_getRecordFromDb_Input arg = new BackgroundWorker_getRecordFromDb_Input();
            // The worker closes the connection it gets: the window's own is cloned for it, any
            // other (a clone made for this read, as for the reload after a busy worker) is given
            // as it is.
            arg.connection = (connection == dbConnection) ? connection.Clone() as SQLiteConnection : connection;
            arg.filterString = filter.getSqlWhereExpression();
            arg.miniStatisticsFilterString = miniStatisticsFilter.getSqlWhereExpression();
            statusToolbarHandler.setLoading();
            backgroundWorker_getRecordFromDb.RunWorkerAsync(arg);

            DataUpdate handler = dataUpdate;
            if (handler != null)
                handler(dbConnection, arg.filterString, filter.isInvoiceOnly());
        }

        /// <summary>
        /// Stops a running register load; the worker ends after the current register.
        /// </summary>
        private void cancelLoadFromRegister()
        {
            comHelper.closeCommunication();
        }

        /// <summary>
        /// Writes the table as CSV (semicolon separated, a header line with the column names, text
        /// in double quotes) in the order of its default view, that is the order shown in the grid.
        /// </summary>
        private void exportRecordData(StreamWriter file, DataTable table)
        {
            List<string> fields = new List<string>();
            foreach (DataColumn column in table.Columns)
                fields.Add(column.ColumnName);
            file.WriteLine(String.Join(";", fields));

            foreach (DataRowView row in table.DefaultView)
            {
                fields.Clear();
                foreach (DataColumn column in table.Columns)
                {
                    object value = row[column.ColumnName];
                    if (value is string)
                        fields.Add("\"" + ((string)value).Replace("\"", "\"\"") + "\"");
                    else if (value is DateTime)
                        fields.Add(((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss"));
                    else
                        fields.Add(Convert.ToString(value));
                }
                file.WriteLine(String.Join(";", fields));
            }
        }

        #endregion database

        #region filter

        /// <summary>
        /// Takes every filter field into the filter and the mini statistics flags from their check
        /// boxes, then reloads the grid. An invalid field is reported and nothing is reloaded.
        /// </summary>
        private void activateNewFilterSettings()
        {
            if (!tryToUpdateFilter(registerSerialGroupBox, true, () => filter.updateRegisterSerialNumberFilter(registerSerialFilterTextBox.Text))
                || !tryToUpdateFilter(registerNumberGroupBox, false, () => filter.updateRegisterNumberFilter(registerNumberTextBox.Text))
                || !tryToUpdateFilter(receiptNumberGroupBox, false, () => filter.updateReceiptNumberFilter(receiptNumberLowTextBox.Text, receiptNumberUpTextBox.Text))
                || !tryToUpdateFilter(balanceInvoiceNumberGroupBox, false, () => filter.updateBalanceInvoiceNumber(balanceInvoiceNumberLowTextBox.Text, balanceInvoiceNumberUpTextBox.Text))
                || !tryToUpdateFilter(balanceNumberGroupBox, true, () => filter.updateBalanceNumberFilter(balanceNumberTextBox.Text))
                || !tryToUpdateFilter(clerkNumberGroupBox, false, () => filter.updateClerkNumberFilter(clerkNumberTextBox.Text))
                || !tryToUpdateFilter(salespersonNumberGroupBox, false, () => filter.updateSalespersonNumberFilter(salespersonNumberTextBox.Text))
                || !tryToUpdateFilter(articleNumberGroupBox, false, () => filter.updateArticleNumberFilter(articleNumberLowTextBox.Text, articleNumberUpTextBox.Text))
                || !tryToUpdateFilter(departmentNumberGroupBox, false, () => filter.updateDepartmentNumberFilter(departmentNumberLowTextBox.Text, departmentNumberUpTextBox.Text))
                || !tryToUpdateFilter(modifierNumberGroupBox, false, () => filter.updateModifierNumberFilter(modifierNumberLowTextBox.Text, modifierNumberUpTextBox.Text))
                || !tryToUpdateFilter(discountNumberGroupBox, false, () => filter.updateDiscountNumberFilter(discountNumberLowTextBox.Text, discountNumberUpTextBox.Text))
                || !tryToUpdateFilter(correctionNumberGroupBox, false, () => filter.updateCorrectionNumberFilter(correctionNumberLowTextBox.Text, correctionNumberUpTextBox.Text))
                || !tryToUpdateFilter(tenderNumberGroupBox, false, () => filter.updateTenderNumberFilter(tenderNumberLowTextBox.Text, tenderNumberUpTextBox.Text))
                || !tryToUpdateFilter(poRaNumberGroupBox, false, () => filter.updatePoRaNumberFilter(poRaNumberLowTextBox.Text, poRaNumberUpTextBox.Text))
                || !tryToUpdateFilter(functionTextGroupBox, true, () => filter.updateFunctionTextFilter(functionTextTextBox.Text))
                || !tryToUpdateFilter(quantityGroupBox, false, () => filter.updateQuantityFilter(quantityLowTextBox.Text, quantityUpTextBox.Text))
                || !tryToUpdateFilter(amountGroupBox, false, () => filter.updateAmountFilter(amountLowTextBox.Text, amountUpTextBox.Text)))
            {
                updateApplyButtonHighlighting();
                return;
            }
            filter.updateLogicalLinkingType(andLinkingRadioButton.Checked, orLinkingRadioButton.Checked);
            filter.updateInvoiceOnlyFilterFlag(invoiceOnlyCheckBox.Checked);
            filter.updateTimestampFilter(timestampFilterActive.Checked, timestampLowDateTimePicker.Value, timestampUpDateTimePicker.Value);
            filter.updateBalanceTypeFilter(balanceTypeUnknownCheckBox.Checked, balanceTypeTableCheckBox.Checked, balanceTypeRoomCheckBox.Checked, balanceTypeAccountCheckBox.Checked);

            miniStatisticsFilter.includeArticleNumbers = articleNumberUsedOnStatisticsCheckBox.Checked;
            miniStatisticsFilter.includeDepartmentNumbers = departmentNumberUsedOnStatisticsCheckBox.Checked;
            miniStatisticsFilter.includeModifierNumbers = modifierNumberUsedOnStatisticsCheckBox.Checked;
            miniStatisticsFilter.includeDiscountNumbers = discountNumberUsedOnStatisticsCheckBox.Checked;
            miniStatisticsFilter.includeCorrectionNumbers = correctionNumberUsedOnStatisticsCheckBox.Checked;
            miniStatisticsFilter.includeTenderNumbers = tenderNumberUsedOnStatisticsCheckBox.Checked;
            miniStatisticsFilter.includePoRaNumbers = poRaNumberUsedOnStatisticsCheckBox.Checked;

            updateDataGridViewWithDbContent(dbConnection);
            updateApplyButtonHighlighting();
        }

        /// <summary>
        /// Runs one filter update; an invalid input is shown with the title of its filter group,
        /// and false is returned.
        /// </summary>
        private bool tryToUpdateFilter(GroupBox filterGroupBox, bool textFilter, Action update)
        {
            try
            {
                update();
                return true;
            }
            catch (Filter.InvalidFilterArgumentException ex)
            {
                logger.Debug("Invalid filter input for '" + filterGroupBox.Text + "'.", ex);
                MessageBox.Show(String.Format(Translator.get(textFilter ? Trans.MSG.invalidTextFilterMsg : Trans.MSG.invalidFilterMsg), filterGroupBox.Text), Translator.get(Trans.MSG.invalidFilterTitle), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Highlights the apply button while any filter field differs from the filter in use.
        /// </summary>
        private void updateApplyButtonHighlighting()
        {
            bool upToDate = filter.logicalLinkingTypeIsUpToDate(andLinkingRadioButton.Checked, orLinkingRadioButton.Checked)
                && filter.invoiceOnlyFilterFlagIsUpToDate(invoiceOnlyCheckBox.Checked)
                && filter.registerSerialNumberFilterIsUpToDate(registerSerialFilterTextBox.Text)
                && filter.registerNumberFilterIsUpToDate(registerNumberTextBox.Text)
                && filter.timestampFilterIsUpToDate(timestampFilterActive.Checked, timestampLowDateTimePicker.Value, timestampUpDateTimePicker.Value)
                && filter.receiptNumberFilterIsUpToDate(receiptNumberLowTextBox.Text, receiptNumberUpTextBox.Text)
                && filter.balanceInvoiceNumberFilterIsUpToDate(balanceInvoiceNumberLowTextBox.Text, balanceInvoiceNumberUpTextBox.Text)
                && filter.balanceTypeFilterIsUpToDate(balanceTypeUnknownCheckBox.Checked, balanceTypeTableCheckBox.Checked, balanceTypeRoomCheckBox.Checked, balanceTypeAccountCheckBox.Checked)
                && filter.balanceNumberFilterIsUpToDate(balanceNumberTextBox.Text)
                && filter.clerkNumberFilterIsUpToDate(clerkNumberTextBox.Text)
                && filter.salespersonNumberFilterIsUpToDate(salespersonNumberTextBox.Text)
                && filter.articleNumberFilterIsUpToDate(articleNumberLowTextBox.Text, articleNumberUpTextBox.Text)
                && filter.departmentNumberFilterIsUpToDate(departmentNumberLowTextBox.Text, departmentNumberUpTextBox.Text)
                && filter.modifierNumberFilterIsUpToDate(modifierNumberLowTextBox.Text, modifierNumberUpTextBox.Text)
                && filter.discountNumberFilterIsUpToDate(discountNumberLowTextBox.Text, discountNumberUpTextBox.Text)
                && filter.correctionNumberFilterIsUpToDate(correctionNumberLowTextBox.Text, correctionNumberUpTextBox.Text)
                && filter.tenderNumberFilterIsUpToDate(tenderNumberLowTextBox.Text, tenderNumberUpTextBox.Text)
                && filter.poRaNumberFilterIsUpToDate(poRaNumberLowTextBox.Text, poRaNumberUpTextBox.Text)
                && filter.functionTextFilterIsUpToDate(functionTextTextBox.Text)
                && filter.quantityFilterIsUpToDate(quantityLowTextBox.Text, quantityUpTextBox.Text)
                && filter.amountFilterIsUpToDate(amountLowTextBox.Text, amountUpTextBox.Text);
            setHighlighting(applyButton, !upToDate);
        }

        /// <summary>
        /// Highlights the profile box while its text is not the profile in use, and the add button
        /// while that text names no profile yet.
        /// </summary>
        private void updateProfileHighlighting()
        {
            string typedText = profilesComboBox.Text.Trim();
            profilesComboBox.BackColor = (typedText == mainWindowProfiles.getCurrentProfileKey()) ? SystemColors.Window : HIGHLIGHT_COLOR;
            setHighlighting(addFilterProfileButton, typedText != String.Empty && !mainWindowProfiles.getProfileKeys().Contains(typedText));
        }

        private void setHighlighting(Button button, bool highlighted)
        {
            if (highlighted)
                button.BackColor = HIGHLIGHT_COLOR;
            else
            {
                button.BackColor = SystemColors.Control;
                button.UseVisualStyleBackColor = true;
            }
        }

        #endregion filter

        #region table

        /// <summary>
        /// Sort string for the default view after a click on a column header: a second click on
        /// the column sorted ascending sorts it descending, any other click sorts ascending.
        /// </summary>
        private string calculateNewSortOrder(string oldSortOrder, string columnName)
        {
            string column = "[" + columnName + "]";
            string oldOrder = (oldSortOrder ?? String.Empty).Trim();
            bool sameColumn = oldOrder.StartsWith(column) || oldOrder == columnName || oldOrder.StartsWith(columnName + " ");
            bool ascending = !oldOrder.EndsWith(" DESC", StringComparison.OrdinalIgnoreCase);
            return column + ((sameColumn && ascending) ? " DESC" : " ASC");
        }

        /// <summary>
        /// Sorts the grid by the named column; without a sorted column, by the default column and
        /// order. An unbound grid cannot be sorted and is left as it is.
        /// </summary>
        private void restoreDataGridViewSortation(SortOrder sortOrder, string sortColumnName)
        {
            if (String.IsNullOrEmpty(sortColumnName) || sortOrder == SortOrder.None || !dataGridView.Columns.Contains(sortColumnName))
            {
                sortColumnName = DEFAULT_SORT_COLUMN_NAME;
                sortOrder = DEFAULT_SORT_ORDER;
            }
            if (dataGridView.DataSource is DataTable)
                dataGridView.Sort(dataGridView.Columns[sortColumnName], (sortOrder == SortOrder.Descending) ? ListSortDirection.Descending : ListSortDirection.Ascending);
        }

        private void setTableColumnVisibilityStatus(string columnName, bool visible)
        {
            if (dataGridView.Columns.Contains(columnName))
                dataGridView.Columns[columnName].Visible = visible;
        }

        /// <summary>
        /// Sets the translated column titles.
        /// </summary>
        private void renameColumnNames()
        {
            Dictionary<string, Trans.TX> titles = new Dictionary<string, Trans.TX>();
            titles.Add("RegisterSerialNumber", Trans.TX.registerSerialNumber);
            titles.Add("SoleRegisterNumber", Trans.TX.registerNumber);
            titles.Add(DEFAULT_SORT_COLUMN_NAME, Trans.TX.timestamp);
            titles.Add("ReceiptNumber", Trans.TX.receiptNumber);
            titles.Add("BalanceInvoiceNumber", Trans.TX.balanceInvoiceNumber);
            titles.Add("BalanceTypeEnum", Trans.TX.balanceType);
            titles.Add("BalanceNumber", Trans.TX.balanceNumber);
            titles.Add("ClerkNumber", Trans.TX.clerkNumber);
            titles.Add("SalespersonNumber", Trans.TX.salespersonNumber);
            titles.Add("ArticleNumber", Trans.TX.articleNumber);
            titles.Add("DepartmentNumber", Trans.TX.departmentNumber);
            titles.Add("ModifierNumber", Trans.TX.modifierNumber);
            titles.Add("DiscountNumber", Trans.TX.discountNumber);
            titles.Add("CorrectionNumber", Trans.TX.correctionNumber);
            titles.Add("TenderNumber", Trans.TX.tenderNumber);
            titles.Add("PoRaNumber", Trans.TX.poRaNumber);
            titles.Add("FunctionText", Trans.TX.description);
            titles.Add("Quantity", Trans.TX.quantity);
            titles.Add("Amount", Trans.TX.amount);
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                if (titles.ContainsKey(column.Name))
                    column.HeaderText = Translator.get(titles[column.Name]);
            }
            // Mono does not repaint the column headers when only their texts change.
            dataGridView.Invalidate();
        }

        #endregion table

        #region language and auxiliary windows

        /// <summary>
        /// Switches the texts to the given language, keeps it in the configuration and raises
        /// onLanguageChange for the other windows.
        /// </summary>
        private void setLanguage(string language)
        {
            Translator.setLanguageKey(language);
            config.language = language;
            toolStripLanguageDropDownButton.Text = language;
            // From the mapping, as where the language menu is filled: at the start the menu is
            // still empty.
            string country = languageCountryMapping.getCountry(language);
            toolStripLanguageDropDownButton.Image = country != null ? new Flags().getFlag(country) : null;
            initStaticLanguageSpecificTextElements();

            LanguageUpdate handler = languageUpdate;
            if (handler != null)
                handler();
        }

        private void showTopsFlopsForm()
        {
            if (topsFlopForm == null || topsFlopForm.IsDisposed)
                topsFlopForm = new TopsFlopsForm(dbConnection, filter.getSqlWhereExpression(), filter.isInvoiceOnly(), topsFlopsStatisticsWindowProfiles);
            topsFlopForm.Show();
        }

        private void showReceiptCountStatisticsForm()
        {
            if (receiptCountStatisticsForm == null || receiptCountStatisticsForm.IsDisposed)
                receiptCountStatisticsForm = new ReceiptCountStatisticsForm(dbConnection, filter.getSqlWhereExpression(), filter.isInvoiceOnly(), receiptCountStatisticsWindowProfiles);
            receiptCountStatisticsForm.Show();
        }

        #endregion language and auxiliary windows
    }
}
