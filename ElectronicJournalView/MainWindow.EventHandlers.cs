/*
 * The main window's event handlers turn menu clicks, button presses, grid events and
 * filter-control changes into work on the shared state: the persisted `config`, the SQLite
 * connection `dbConnection`, the current `filter`, three profile stores and cached child forms.
 * Register loads and CSV exports run on background workers. Each worker gets a snapshot of the
 * settings and data it needs, so the UI thread keeps its own objects. Filter controls carry an
 * `ActionOnContentChange` Tag. While code sets them, the Tag is switched to disabled so their
 * change handlers don't reapply the filter. Closing the window saves all configuration and
 * releases the connection.
 */
using log4net;
using QTranslator;
using BriteDor;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;

namespace ElectronicJournalView {
    public partial class MainWindow : Form {

        /// <summary>
        /// Runs once the form is first displayed. It removes the splash screen, shows a licence
        /// notice when no valid licence is present, and may show the startup hint box.
        /// </summary>
        private void MainWindow_Shown(object sender, EventArgs e) {
            // Hide splash form
            Splash.hide( this );

            // The licence message is a format string whose first placeholder receives
            // `AppInfo.DemoReceiptLinesLimit`.
            if( !AppInfo.LicenceIsValid )
                System.Windows.Forms.MessageBox.Show( String.Format( Translator.get( Trans.MSG.licenceInfoMsg ), AppInfo.DemoReceiptLinesLimit ), Translator.get( Trans.MSG.licenceInfoTitle ), MessageBoxButtons.OK, MessageBoxIcon.Asterisk );

            if( config.showHintBoxAtStartup ) {
                // The hint form starts from the current flag. Its `ShowAgain` value is read back
                // after the modal dialog closes, so the user's choice is written into `config` and
                // saved with it in `MainWindow_FormClosing`.
                HintBoxForm hintForm = new HintBoxForm( config.showHintBoxAtStartup );
                hintForm.ShowDialog();
                config.showHintBoxAtStartup = hintForm.ShowAgain;
            }
        }

        private void dbAccessButton_Click( object sender, EventArgs e ) {
            // The access window receives the main connection object itself, not a clone, and opens
            // non-modally, so the main window stays usable while it is open.
            DbAccess dbAccess = new DbAccess( dbConnection );
            dbAccess.Show();
        }

        /// <summary>
        /// Does nothing when no database is open. Otherwise it starts
        /// `backgroundWorker_loadFromRegister` with a settings snapshot and shows the progress
        /// form.
        /// </summary>
        private void loadFromRegisterToolStripMenuItem_Click( object sender, EventArgs e ) {
            if( dbConnection != null ) {
                // Disable the corresponding ToolStripMenuItem and the other ones, since it does not make any sense to change the configuration during a data import
                loadFromRegisterToolStripMenuItem.Enabled = false;
                // Disabling the load item also keeps a second click from calling `RunWorkerAsync`
                // while the worker is busy. `RunWorkerAsync` would reject that call with an
                // `InvalidOperationException`.
                comSettingsToolStripMenuItem.Enabled = false;
                dataImportSettingsToolStripMenuItem.Enabled = false;

                BackgroundWorker_loadFromRegister_Input arg = new BackgroundWorker_loadFromRegister_Input();
                // The worker gets a separate connection object cloned from the UI's connection, so
                // the two threads do not share one `SQLiteConnection` instance.
                arg.connection = dbConnection.Clone() as SQLiteConnection;
                arg.comHelper = comHelper;
                // These values are copied at start time, so settings changed while the worker runs
                // do not affect the running import. `ignoreConflictsOnDbImport` and the
                // manual-serial flag reach the import only this way; they are not pushed to
                // `comHelper` when settings change.
                arg.ignoreConflictsOnDbImport = config.importSettings.ignoreConflictsOnDbImport;
                arg.deleteRecordOnRegister = config.registerConnectionConfig.deleteRecordOnRegister;
                arg.manualRegisterSerialNumber = config.importSettings.manualRegisterSerialNumberInput;
                // Attribute associated with serial connection
                arg.registerConnectionType = config.registerConnectionConfig.registerConnectionType;
                // Both the serial and the network attributes are always filled in.
                // `registerConnectionType` tells the worker which set to use.
                arg.comPortName = config.registerConnectionConfig.comPortName;
                arg.baudRate = config.registerConnectionConfig.baudRate;
                // Attribute associated with LAN-/WAN-connection
                arg.lanWanRegisterNumbers = config.registerConnectionConfig.lanWanRegisterNumbers;
                arg.ipAddress = config.registerConnectionConfig.ipAddress;
                arg.hostname = config.registerConnectionConfig.hostname;
                // The password is decrypted only into the worker argument. The configuration keeps
                // its encrypted form.
                arg.password = config.registerConnectionConfig.getAndDecryptPassword();
                // The worker is started before the progress form is shown or reset.
                backgroundWorker_loadFromRegister.RunWorkerAsync( arg );

                // An existing, undisposed progress form is reused and reset so the previous run's
                // state disappears. A closed one is rebuilt with `cancelLoadFromRegister` as its
                // cancel callback.
                if( loadFromRegisterForm == null || loadFromRegisterForm.IsDisposed ) loadFromRegisterForm = new LoadFromRegisterForm( cancelLoadFromRegister );
                else loadFromRegisterForm.resetForm();
                loadFromRegisterForm.Show();
            }
        }

        /// <summary>
        /// Asks for a target `.db` path and leaves the creation of the database to `newDatabase`.
        /// Cancelling the dialog changes nothing.
        /// </summary>
        private void newDatabaseToolStripMenuItem_Click( object sender, EventArgs e ) {
            FileDialog fileDialog = new SaveFileDialog();
            fileDialog.Filter = Translator.get( Trans.TX.dbFile ) + " (*.db)|*.db";
            if( fileDialog.ShowDialog() == DialogResult.OK ) {
                newDatabase( fileDialog.FileName );
            }
        }

        /// <summary>
        /// Asks for an existing `.db` file and hands the chosen path to `openDatabaseFile`.
        /// Cancelling the dialog keeps the current database.
        /// </summary>
        private void changeDatabaseToolStripMenuItem_Click( object sender, EventArgs e ) {
            FileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = Translator.get( Trans.TX.dbFile ) + " (*.db)|*.db";
            if( fileDialog.ShowDialog() == DialogResult.OK ) {
                openDatabaseFile( fileDialog.FileName );
            }
        }

        /// <summary>
        /// Imports a CSV file (or any file, through the second filter entry) into the open database
        /// and refreshes the grid.
        /// </summary>
        private void importFromFileToolStripMenuItem_Click( object sender, EventArgs e ) {
            FileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = Translator.get( Trans.TX.csvFile ) + " (*.csv)|*.csv|" + Translator.get( Trans.TX.allFiles ) + " (*.*)|*.*";
            if( fileDialog.ShowDialog() == DialogResult.OK ) {
                string file = fileDialog.FileName;

                // The serial number is asked for only when the import settings say so, as for
                // the load from a register.
                if( !config.importSettings.manualRegisterSerialNumberInput ) {
                    // Without manual input, each record imported this way is stored under
                    // `DEFAULT_REGISTER_SERIAL_NUMBER`.
                    putRecordIntoDbAndUpdateDataGrid( file, dbConnection, DEFAULT_REGISTER_SERIAL_NUMBER );
                    return;
                }
                // The input dialog is cached and recreated only after disposal. Its text is
                // cleared each time so an earlier number is not offered again.
                if( registerSerialNumberInputForm == null || registerSerialNumberInputForm.IsDisposed ) registerSerialNumberInputForm = new RegisterSerialNumberInputForm();
                registerSerialNumberInputForm.RegisterSerialNumber = String.Empty;
                registerSerialNumberInputForm.ShowDialog();
                // Any result other than OK, such as closing the dialog, skips the import of the
                // chosen file.
                if( registerSerialNumberInputForm.DialogResult == DialogResult.OK )
                    putRecordIntoDbAndUpdateDataGrid( file, dbConnection, registerSerialNumberInputForm.RegisterSerialNumber );
            }
        }

        /// <summary>
        /// Exports the grid's current table to CSV on `backgroundWorker_exportRecordData`. Nothing
        /// happens when the grid is not bound to a `DataTable`.
        /// </summary>
        private void cSVExportToolStripMenuItem_Click( object sender, EventArgs e ) {
            FileDialog fileDialog = new SaveFileDialog();
            fileDialog.Filter = Translator.get( Trans.TX.csvFile ) + " (*.csv)|*.csv";
            if( fileDialog.ShowDialog() == DialogResult.OK ) {
                string file = fileDialog.FileName;

                // The export reads the table behind the grid, so it contains whatever rows the
                // last reload put there.
                DataTable table = dataGridView.DataSource as DataTable;
                BackgroundWorker_exportRecordData_Input arg = new BackgroundWorker_exportRecordData_Input();
                if( table != null ) {
                    arg.fileName = file;
                    // The worker gets a copy so later reloads or edits on the UI thread cannot
                    // change the data it is writing. `DataTable.Copy` does not carry over the
                    // `DefaultView` sort, so the sort string is set again for the export to keep
                    // the on-screen order.
                    arg.table = table.Copy();
                    arg.table.DefaultView.Sort = table.DefaultView.Sort;
                    try {
                        // If the worker is already busy, `RunWorkerAsync` throws before
                        // `setExporting` runs. The status bar is then left unchanged and the
                        // request is only logged.
                        backgroundWorker_exportRecordData.RunWorkerAsync( arg );
                        statusToolbarHandler.setExporting();
                    } catch( InvalidOperationException ioex ) {
                        logger.Debug( "Someone tried to start a worker while another one is still running. This should not happen, but if it does it is not a serious problem...", ioex );
                    }
                }
            }
        }

        /// <summary>
        /// Closing goes through `MainWindow_FormClosing`, which saves configuration and closes the
        /// connection.
        /// </summary>
        private void exitToolStripMenuItem_Click( object sender, EventArgs e ) {
            this.Close();
        }

        /// <summary>
        /// Edits the register connection settings in a cached modal dialog. The dialog is filled
        /// from `config`, including the decrypted password.
        /// </summary>
        private void registerCommunicationSettingsToolStripMenuItem_Click( object sender, EventArgs e ) {
            if( registerConnectionSettingsForm == null || registerConnectionSettingsForm.IsDisposed ) registerConnectionSettingsForm = new RegisterConnectionSettingsForm();
            registerConnectionSettingsForm.setData(
                config.registerConnectionConfig.registerConnectionType,
                config.registerConnectionConfig.comPortName,
                config.registerConnectionConfig.baudRate,
                config.registerConnectionConfig.lanWanRegisterNumbers,
                config.registerConnectionConfig.ipAddress,
                config.registerConnectionConfig.hostname,
                config.registerConnectionConfig.deleteRecordOnRegister,
                config.registerConnectionConfig.getAndDecryptPassword()
            );
            registerConnectionSettingsForm.ShowDialog();
            // The configuration changes only on OK. Cancelling leaves every stored value as it
            // was, and the password is re-encrypted on every OK even if unchanged.
            if( registerConnectionSettingsForm.DialogResult == DialogResult.OK ) {
                config.registerConnectionConfig.registerConnectionType = registerConnectionSettingsForm.getConnectionType();
                config.registerConnectionConfig.comPortName = registerConnectionSettingsForm.getComPortName();
                config.registerConnectionConfig.baudRate = registerConnectionSettingsForm.getBaudRate();
                config.registerConnectionConfig.lanWanRegisterNumbers = registerConnectionSettingsForm.getLanWanRegisterNumbers();
                config.registerConnectionConfig.ipAddress = registerConnectionSettingsForm.getIp();
                config.registerConnectionConfig.hostname = registerConnectionSettingsForm.getHostname();
                config.registerConnectionConfig.deleteRecordOnRegister = registerConnectionSettingsForm.DeleteDataFromRegisterAfterDownload;
                // Do not forget to handle sensible password data with care... Encrypt them
                config.registerConnectionConfig.setAndEncryptPassword( registerConnectionSettingsForm.getPassword() );
            }
        }

        /// <summary>
        /// Same fill, show and write-back-on-OK pattern as the register settings, for the import
        /// settings.
        /// </summary>
        private void dataImportSettingsToolStripMenuItem_Click( object sender, EventArgs e ) {
            if( dataImportSettingsForm == null || dataImportSettingsForm.IsDisposed ) dataImportSettingsForm = new DataImportSettingsForm();
            dataImportSettingsForm.IgnoreDbConflicts = config.importSettings.ignoreConflictsOnDbImport;
            dataImportSettingsForm.UseAutomaticRegisterSettingsIfPossible = config.importSettings.useAutomaticRegisterSettingIfPossible;
            dataImportSettingsForm.UseManualRegisterSerialNumber = config.importSettings.manualRegisterSerialNumberInput;
            dataImportSettingsForm.FunctionNumberOnReceiptCancel = config.importSettings.functionNumberOnReceiptCancel;
            dataImportSettingsForm.UseCommaAsDecimalSeparator = config.importSettings.useCommaAsDecimalSeparator;
            dataImportSettingsForm.RegisterDateFormat = config.importSettings.registerDateFormat;
            dataImportSettingsForm.RegisterTimeFormat = config.importSettings.registerTimeFormat;
            dataImportSettingsForm.ShowDialog();
            // On OK every field is copied back. A cancelled dialog leaves `config` and `comHelper`
            // untouched.
            if( dataImportSettingsForm.DialogResult == DialogResult.OK ) {
                config.importSettings.ignoreConflictsOnDbImport = dataImportSettingsForm.IgnoreDbConflicts;
                config.importSettings.functionNumberOnReceiptCancel = dataImportSettingsForm.FunctionNumberOnReceiptCancel;
                config.importSettings.useAutomaticRegisterSettingIfPossible = dataImportSettingsForm.UseAutomaticRegisterSettingsIfPossible;
                config.importSettings.manualRegisterSerialNumberInput = dataImportSettingsForm.UseManualRegisterSerialNumber;
                config.importSettings.useCommaAsDecimalSeparator = dataImportSettingsForm.UseCommaAsDecimalSeparator;
                config.importSettings.registerDateFormat = dataImportSettingsForm.RegisterDateFormat;
                config.importSettings.registerTimeFormat = dataImportSettingsForm.RegisterTimeFormat;

                // Only the settings `comHelper` uses while parsing register data are pushed to it,
                // so the next register load uses them without a restart.
                if( comHelper != null ) {
                    // Do not forget to update the ComHelper if its available...
                    comHelper.UseAutomaticRegisterSettingsIfPossible = config.importSettings.useAutomaticRegisterSettingIfPossible;
                    comHelper.FunctionNumberOnReceiptCancel = config.importSettings.functionNumberOnReceiptCancel;
                    // The two arguments are always different characters: with the comma setting on
                    // they are `","` then `"."`, with it off `"."` then `","`.
                    comHelper.setSeparators( config.importSettings.useCommaAsDecimalSeparator ? "," : ".", config.importSettings.useCommaAsDecimalSeparator ? "." : "," );
                    comHelper.RegisterDateFormat = config.importSettings.registerDateFormat;
                    comHelper.RegisterTimeFormat = config.importSettings.registerTimeFormat;
                }
            }
        }

        /// <summary>
        /// Teardown order: save the main configuration and window placement, unsubscribe from
        /// profile changes, close open statistics windows, save the three profile stores, and
        /// finally close and drop the connection.
        /// </summary>
        private void MainWindow_FormClosing( object sender, FormClosingEventArgs e ) {
            // Save configurations
            config.saveConfiguration();
            windowLocaleStartupSettings.saveConfiguration( this );

            // Get rid of eventually remaining subscriptions
            mainWindowProfiles.removeProfileListenerAndProvider( this.profileChange, this.getCurrentProfileSettings );

            // Close all child windows if applicable and if still available in any form (visible, minimized or behind others)
            if( topsFlopForm != null && !topsFlopForm.IsDisposed && !topsFlopForm.Disposing ) topsFlopForm.Close();
            // A form that is already disposed or in the middle of disposal is skipped, so `Close`
            // is never called on it.
            if( receiptCountStatisticsForm != null && !receiptCountStatisticsForm.IsDisposed && !receiptCountStatisticsForm.Disposing ) receiptCountStatisticsForm.Close();

            // The profile stores are saved only after the child windows have been closed.
            mainWindowProfiles.saveConfiguration();
            topsFlopsStatisticsWindowProfiles.saveConfiguration();
            receiptCountStatisticsWindowProfiles.saveConfiguration();

            // The field is set to `null` even when the connection was already closed.
            if( dbConnection != null && dbConnection.State != System.Data.ConnectionState.Closed ) dbConnection.Close();
            dbConnection = null;
        }

        /// <summary>
        /// One button serves two roles. The role is chosen only by whether the profile combo box,
        /// or a control inside it, holds the focus when the click arrives.
        /// </summary>
        private void applyButton_Click( object sender, EventArgs e ) {
            if( profilesComboBox.ContainsFocus ) {
                // The button is used to accept selected profile activation by a user
                returnOnProfileDropDownList();
            } else {
                // The button is used to accept filter changes
                activateNewFilterSettings();
            }
        }

        /// <summary>
        /// Returns every filter control to its neutral state, clears the filter and reloads the
        /// grid once. Check boxes and radio buttons get their Tag set to disabled around each
        /// programmatic change, so their change handlers do not apply a half-reset filter at every
        /// step.
        /// </summary>
        private void resetFilterButton_Click( object sender, EventArgs e ) {
            // Set filter to delete all filters...
            invoiceOnlyCheckBox.Tag = ActionOnContentChange.disabled;
            // The neutral state of the invoice-only box is checked, not unchecked.
            invoiceOnlyCheckBox.Checked = true;
            invoiceOnlyCheckBox.Tag = ActionOnContentChange.enabled;

            andLinkingRadioButton.Tag = ActionOnContentChange.disabled;
            orLinkingRadioButton.Tag = ActionOnContentChange.disabled;
            // Both radio buttons are set explicitly while both are guarded, so neither handler
            // reacts to the intermediate state.
            andLinkingRadioButton.Checked = true;
            orLinkingRadioButton.Checked = false;
            andLinkingRadioButton.Tag = ActionOnContentChange.enabled;
            orLinkingRadioButton.Tag = ActionOnContentChange.enabled;

            registerSerialFilterTextBox.Text = "";

            registerNumberTextBox.Text = "";

            timestampFilterActive.Tag = ActionOnContentChange.disabled;
            timestampFilterActive.Checked = false;
            timestampFilterActive.Tag = ActionOnContentChange.enabled;

            receiptNumberLowTextBox.Text = "";
            receiptNumberUpTextBox.Text = "";

            balanceInvoiceNumberLowTextBox.Text = "";
            balanceInvoiceNumberUpTextBox.Text = "";

            balanceTypeUnknownCheckBox.Tag = ActionOnContentChange.disabled;
            balanceTypeTableCheckBox.Tag = ActionOnContentChange.disabled;
            balanceTypeRoomCheckBox.Tag = ActionOnContentChange.disabled;
            balanceTypeAccountCheckBox.Tag = ActionOnContentChange.disabled;
            balanceTypeUnknownCheckBox.Checked = false;
            balanceTypeTableCheckBox.Checked = false;
            balanceTypeRoomCheckBox.Checked = false;
            balanceTypeAccountCheckBox.Checked = false;
            balanceTypeUnknownCheckBox.Tag = ActionOnContentChange.enabled;
            balanceTypeTableCheckBox.Tag = ActionOnContentChange.enabled;
            balanceTypeRoomCheckBox.Tag = ActionOnContentChange.enabled;
            balanceTypeAccountCheckBox.Tag = ActionOnContentChange.enabled;

            balanceNumberTextBox.Text = "";

            clerkNumberTextBox.Text = "";

            salespersonNumberTextBox.Text = "";

            articleNumberLowTextBox.Text = "";
            articleNumberUpTextBox.Text = "";

            departmentNumberLowTextBox.Text = "";
            departmentNumberUpTextBox.Text = "";

            modifierNumberLowTextBox.Text = "";
            modifierNumberUpTextBox.Text = "";

            discountNumberLowTextBox.Text = "";
            discountNumberUpTextBox.Text = "";

            correctionNumberLowTextBox.Text = "";
            correctionNumberUpTextBox.Text = "";

            tenderNumberLowTextBox.Text = "";
            tenderNumberUpTextBox.Text = "";

            poRaNumberLowTextBox.Text = "";
            poRaNumberUpTextBox.Text = "";

            functionTextTextBox.Text = "";

            quantityLowTextBox.Text = "";
            quantityUpTextBox.Text = "";

            amountLowTextBox.Text = "";
            amountUpTextBox.Text = "";

            // The filter object is cleared only after all controls match the empty filter, then
            // the grid is reloaded from the database.
            filter.clearFilter();

            updateDataGridViewWithDbContent( dbConnection );

            // Highlighting is recomputed last, so the Apply button reflects that the controls and
            // the cleared filter now agree.
            updateApplyButtonHighlighting();
        }

        private void dataGridView_ColumnHeaderMouseClick( object sender, DataGridViewCellMouseEventArgs e ) {
            DataTable table = dataGridView.DataSource as DataTable;

            if( table != null ) {
                // Each header click computes a new sort string from the current one and the
                // clicked column. The sort is applied to the DataView, so the data itself is not
                // reordered. The grid's columns are not in the table's order (BalanceTypeEnum is
                // the table's last column), so the clicked column is found by its bound name; the
                // grid is told the sort as well, so its sort glyph, SortedColumn and SortOrder
                // (which a reload and the profiles keep) follow.
                string newSortValue = calculateNewSortOrder( table.DefaultView.Sort, dataGridView.Columns[e.ColumnIndex].DataPropertyName );
                table.DefaultView.Sort = newSortValue;
                // The direction comes from the new sort string's suffix. For example, `"Amount
                // DESC"` gives Descending, while `"Amount"` or an empty string gives Ascending.
                // The grid column is named by its `Name`, whereas the sort uses its
                // `DataPropertyName`.
                restoreDataGridViewSortation( newSortValue.EndsWith( " DESC" ) ? SortOrder.Descending : SortOrder.Ascending, dataGridView.Columns[e.ColumnIndex].Name );
            }
            
        }

        /// <summary>
        /// Shows the statistics window, creating it if needed, and raises it in case it was already
        /// open behind other windows.
        /// </summary>
        private void topsFlopsToolStripMenuItem_Click( object sender, EventArgs e ) {
            showTopsFlopsForm();
            topsFlopForm.BringToFront();
        }

        /// <summary>
        /// Same pattern as the tops/flops window, for the receipt count statistics.
        /// </summary>
        private void receiptCountToolStripMenuItem_Click( object sender, EventArgs e ) {
            showReceiptCountStatisticsForm();
            receiptCountStatisticsForm.BringToFront();
        }

        /// <summary>
        /// After the modal registration dialog closes, whatever its result, the window title (which
        /// includes licence information) and the grid content are refreshed.
        /// </summary>
        private void registerToolStripMenuItem_Click( object sender, EventArgs e ) {
            if( registerForm == null || registerForm.IsDisposed ) registerForm = new RegisterForm();
            registerForm.ShowDialog();
            setFormNameWithDatabaseFileNameAndLicenceInfo( config.databaseFileName );
            updateDataGridViewWithDbContent( dbConnection );
        }

        /// <summary>
        /// The language is chosen by the clicked item's displayed text.
        /// </summary>
        private void toolStripDropDownButton_DropDownItemClicked( object sender, ToolStripItemClickedEventArgs e ) {
            setLanguage( e.ClickedItem.Text );
        }

        private void helpToolStripMenuItem_Click( object sender, EventArgs e ) {
            Help.ShowHelp( this, helpProvider.HelpNamespace );
        }

        private void aboutToolStripMenuItem_Click( object sender, EventArgs e ) {
            if( aboutBox == null || aboutBox.IsDisposed ) aboutBox = new AboutBox();
            aboutBox.ShowDialog();
        }

        /// <summary>
        /// Text and value changes in filter fields only mark the Apply button. The filter itself
        /// changes when Apply is pressed.
        /// </summary>
        private void filterInputField_ValueChanged( object sender, EventArgs e ) {
            updateApplyButtonHighlighting();
        }

        /// <summary>
        /// Switching the logical linking applies the filter immediately. One user click raises this
        /// event for both radio buttons, one unchecking and one checking. The up-to-date test lets
        /// only the call that sees a real change reapply the filter.
        /// </summary>
        private void filterLinkingRadioButton_CheckedChanged( object sender, EventArgs e ) {
            Control c = sender as Control;
            if( c != null ) {
                object tag = c.Tag;
                if( tag != null && tag is ActionOnContentChange && (ActionOnContentChange) tag == ActionOnContentChange.enabled ) {
                    if( !filter.logicalLinkingTypeIsUpToDate( andLinkingRadioButton.Checked, orLinkingRadioButton.Checked ) ) {
                        activateNewFilterSettings();
                    }
                }
            }
        }

        /// <summary>
        /// Invoice-only, timestamp-active and balance-type boxes all share
        /// `filterCheckBox_CheckedChanged`, so they apply immediately, unlike text fields.
        /// </summary>
        private void invoiceOnlyCheckBox_CheckedChanged( object sender, EventArgs e ) {
            filterCheckBox_CheckedChanged( sender, e );
        }

        private void timestampFilterActive_CheckedChanged( object sender, EventArgs e ) {
            filterCheckBox_CheckedChanged( sender, e );
        }

        private void balanceTypeCheckBox_CheckedChanged( object sender, EventArgs e ) {
            filterCheckBox_CheckedChanged( sender, e );
        }

        /// <summary>
        /// Each visibility box shows or hides the grid column bound to the given data column name.
        /// The timestamp column is addressed through `DEFAULT_SORT_COLUMN_NAME`.
        /// </summary>
        private void registerSerialVisibleCheckBox_CheckedChanged( object sender, EventArgs e ) {
            setTableColumnVisibilityStatus( "RegisterSerialNumber", registerSerialVisibleCheckBox.Checked );
        }

        private void registerNumberVisibleCheckBox_CheckedChanged( object sender, EventArgs e ) {
            setTableColumnVisibilityStatus( "SoleRegisterNumber", registerNumberVisibleCheckBox.Checked );
        }

        private void timestampVisibleCheckBox_CheckedChanged( object sender, EventArgs e ) {
            setTableColumnVisibilityStatus( DEFAULT_SORT_COLUMN_NAME, timestampVisibleCheckBox.Checked );
        }

        private void receiptNumberVisibleCheckBox_CheckedChanged( object sender, EventArgs e ) {
            setTableColumnVisibilityStatus( "ReceiptNumber", receiptNumberVisibleCheckBox.Checked );
        }

        private void balanceInvoiceNumberVisibleCheckBox_CheckedChanged( object sender, EventArgs e ) {
            setTableColumnVisibilityStatus( "BalanceInvoiceNumber", balanceInvoiceNumberVisibleCheckBox.Checked );
        }

        private void balanceTypeVisibleCheckBox_CheckedChanged( object sender, EventArgs e ) {
            setTableColumnVisibilityStatus( "BalanceTypeEnum", balanceTypeVisibleCheckBox.Checked );
        }

        private void balanceNumberVisibleCheckBox_CheckedChanged( object sender, EventArgs e ) {
            setTableColumnVisibilityStatus( "BalanceNumber", balanceNumberVisibleCheckBox.Checked );
        }

        private void clerkNumberVisibleCheckBox_CheckedChanged( object sender, EventArgs e ) {
            setTableColumnVisibilityStatus( "ClerkNumber", clerkNumberVisibleCheckBox.Checked );
        }

        private void salespersonNumberVisibleCheckBox_CheckedChanged( object sender, EventArgs e ) {
            setTableColumnVisibilityStatus( "SalespersonNumber", salespersonNumberVisibleCheckBox.Checked );
        }

        private void articleNumberVisibleCheckBox_CheckedChanged( object sender, EventArgs e ) {
            setTableColumnVisibilityStatus( "ArticleNumber", articleNumberVisibleCheckBox.Checked );
        }

        private void departmentNumberVisibleCheckBox_CheckedChanged( object sender, EventArgs e ) {
            setTableColumnVisibilityStatus( "DepartmentNumber", departmentNumberVisibleCheckBox.Checked );
        }

        private void modifierNumberVisibleCheckBox_CheckedChanged( object sender, EventArgs e ) {
            setTableColumnVisibilityStatus( "ModifierNumber", modifierNumberVisibleCheckBox.Checked );
        }

        private void discountNumberVisibleCheckBox_CheckedChanged( object sender, EventArgs e ) {
            setTableColumnVisibilityStatus( "DiscountNumber", discountNumberVisibleCheckBox.Checked );
        }

        private void correctionNumberVisibleCheckBox_CheckedChanged( object sender, EventArgs e ) {
            setTableColumnVisibilityStatus( "CorrectionNumber", correctionNumberVisibleCheckBox.Checked );
        }

        private void tenderNumberVisibleCheckBox_CheckedChanged( object sender, EventArgs e ) {
            setTableColumnVisibilityStatus( "TenderNumber", tenderNumberVisibleCheckBox.Checked );
        }

        private void poRaNumberVisibleCheckBox_CheckedChanged( object sender, EventArgs e ) {
            setTableColumnVisibilityStatus( "PoRaNumber", poRaNumberVisibleCheckBox.Checked );
        }

        private void functionTextVisibleCheckBox_CheckedChanged( object sender, EventArgs e ) {
            setTableColumnVisibilityStatus( "FunctionText", functionTextVisibleCheckBox.Checked );
        }

        private void quantityVisibleCheckBox_CheckedChanged( object sender, EventArgs e ) {
            setTableColumnVisibilityStatus( "Quantity", quantityVisibleCheckBox.Checked );
        }

        private void amountVisibleCheckBox_CheckedChanged( object sender, EventArgs e ) {
            setTableColumnVisibilityStatus( "Amount", amountVisibleCheckBox.Checked );
        }

        /// <summary>
        /// A profile change runs only when the Tag is enabled. `updateTheProfilesComboBox` sets it
        /// to disabled while rebinding, so resetting the data source doesn't trigger a switch.
        /// </summary>
        private void profilesComboBox_SelectedIndexChanged( object sender, EventArgs e ) {
            Control c = sender as Control;
            if( c != null ) {
                object tag = c.Tag;
                if( tag != null && tag is ActionOnContentChange && (ActionOnContentChange) tag == ActionOnContentChange.enabled ) {
                    changeProfile( profilesComboBox.SelectedItem.ToString() );
                }
            }
        }

        /// <summary>
        /// Saving is allowed only under the current profile's name. The combo text is trimmed
        /// first, so `"Main "` matches a current profile `"Main"`. Any other name only produces a
        /// warning.
        /// </summary>
        private void saveFilterProfileButton_Click( object sender, EventArgs e ) {
            string currentKey = profilesComboBox.Text.Trim();
            if( mainWindowProfiles.getCurrentProfileKey() == currentKey ) {
                // Save all profile data...
                saveProfile();
            } else {
                MessageBox.Show( Translator.get( Trans.MSG.tryingToSaveProfileToNotCurrentlyUsedNameMsg ),
                                 Translator.get( Trans.MSG.profileErrorTitle ),
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Warning );
            }
            updateProfileHighlighting();
        }

        /// <summary>
        /// A profile is added only when the trimmed name is not already a key. The check uses
        /// `List&lt;string&gt;.Contains`, which is case-sensitive, so `"main"` and `"Main"` count
        /// as different names.
        /// </summary>
        private void addFilterProfileButton_Click( object sender, EventArgs e ) {
            string newKey = profilesComboBox.Text.Trim();
            if( !mainWindowProfiles.getProfileKeys().Contains( newKey ) ) {
                // Add new profile
                createNewProfile( newKey );
            } else {
                MessageBox.Show( Translator.get( Trans.MSG.tryingToAddAnAlreadyExistingProfileMsg ),
                                 Translator.get( Trans.MSG.profileErrorTitle ),
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Warning );
            }
            updateProfileHighlighting();
        }

        private void removeFilterProfileButton_Click( object sender, EventArgs e ) {
            // The message does not end the method. The `Count > 1` test below is what keeps the
            // last profile from being deleted.
            if( mainWindowProfiles.getProfileKeys().Count <= 1 ) {
                logger.Error( "Trying to delete the last profile, this should not be possible." );
                MessageBox.Show( Translator.get( Trans.MSG.tryingToDeleteTheLastProfile ),
                                 Translator.get( Trans.MSG.profileErrorTitle ),
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Stop );
            }

            string deletingKey = profilesComboBox.Text.Trim();
            // Deletion needs an existing name and at least two profiles.
            if( mainWindowProfiles.getProfileKeys().Contains( deletingKey ) && mainWindowProfiles.getProfileKeys().Count > 1 ) {
                string oldKey = mainWindowProfiles.getCurrentProfileKey();
                string newKey = oldKey;
                // When the open profile is being deleted, the first other key in list order
                // becomes the new one. For example, with keys [A, B, C] and B both current and
                // deleted, A is chosen. Deleting a profile that is not open leaves `newKey` equal
                // to `oldKey`, so no switch happens.
                if( mainWindowProfiles.getCurrentProfileKey() == deletingKey ) {
                    // Since the selection will be changed to another profile, so that the currently opened profile could be deleted, find another profile to switch to
                    foreach( string key in mainWindowProfiles.getProfileKeys() ) {
                        if( key != deletingKey ) {
                            newKey = key;
                            break;
                        }
                    }
                }
                // The key is removed from all three stores so the main window and both statistics
                // windows stay keyed by the same names.
                mainWindowProfiles.deleteProfile( deletingKey );
                topsFlopsStatisticsWindowProfiles.deleteProfile( deletingKey );
                receiptCountStatisticsWindowProfiles.deleteProfile( deletingKey );
                // All three stores switch together, then the switched-to profile's filter is
                // applied to the grid.
                if( newKey != oldKey ) {
                    mainWindowProfiles.changeOrUpdateProfile( newKey );
                    topsFlopsStatisticsWindowProfiles.changeOrUpdateProfile( newKey );
                    receiptCountStatisticsWindowProfiles.changeOrUpdateProfile( newKey );
                    activateNewFilterSettings();
                }
                // The combo box is rebound to the remaining keys, and the current key is stored in
                // `config` for the next start.
                updateTheProfilesComboBox( mainWindowProfiles.getProfileKeys(), mainWindowProfiles.getCurrentProfileKey() );
                config.selectedProfileName = mainWindowProfiles.getCurrentProfileKey();
            } else {
                MessageBox.Show( Translator.get( Trans.MSG.tryingToDeleteUnknownProfileMsg ),
                                 Translator.get( Trans.MSG.profileErrorTitle ),
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Warning );
            }
            updateProfileHighlighting();
        }

        /// <summary>
        /// Each history menu item carries the database file path in its `Name`, which is opened
        /// directly.
        /// </summary>
        private void databaseFileNameHistory_Click( object sender, EventArgs e ) {
            openDatabaseFile( (sender as ToolStripMenuItem).Name );
        }

        /// <summary>
        /// Only the button states are updated here; typing a name does not switch profiles.
        /// </summary>
        private void profilesComboBox_TextUpdate( object sender, EventArgs e ) {
            // User entered data manually, update button activation status as necessary...
            updateProfileHighlighting();
        }

        private void dataGridView_CellPainting( object sender, DataGridViewCellPaintingEventArgs e ) {
            // Header cells (`RowIndex` -1) and indexes outside the current row range are skipped.
            if( e.RowIndex >= 0 && e.RowIndex < dataGridView.Rows.Count ) {
                try {
                    // Rows with a non-zero invoiceType get muted colours. Cells with a null or
                    // database null value, or a column missing while the grid is being rebuilt or
                    // closed, throw exceptions that are caught here and leave the default style.
                    if( Convert.ToInt32( dataGridView.Rows[e.RowIndex].Cells["invoiceType"].Value.ToString() ) != 0 ) {
                        // Example: a row whose `invoiceType` text is `"2"` converts to 2, which is
                        // non-zero, so its cells get the beige background and darker text. A value
                        // of `"0"` keeps the default colours.
                        e.CellStyle.BackColor = System.Drawing.Color.FromArgb( 240, 240, 230 );
                        e.CellStyle.ForeColor = System.Drawing.Color.FromArgb( 100, 100, 80 );
                    }
                } catch( NullReferenceException ) {
                    // Not a problem to be ignored
                } catch( ArgumentException ) {
                    // Not a problem to be ignored (especially during exit...)
                } catch( FormatException ) {
                    // A database null reads as an empty text
                }
            }
        }
        /// <summary>
        /// Shared handler for filter check boxes: when the Tag allows it, a change applies the
        /// filter at once instead of waiting for Apply.
        /// </summary>
        private void filterCheckBox_CheckedChanged( object sender, EventArgs e ) {
            Control c = sender as Control;
            if( c != null ) {
                object tag = c.Tag;
                if( tag != null && tag is ActionOnContentChange && (ActionOnContentChange) tag == ActionOnContentChange.enabled ) {
                    // Use the new activate settings routine, which also activates the updated filter
                    activateNewFilterSettings();
                }
            }
        }

        /// <summary>
        /// Fallback chain after the configured database failed to open. First it tries
        /// `receipts.db` under `AppInfo.ConfigPath`. If that fails too, it asks for a file in a
        /// loop until a connection opens.
        /// </summary>
        private void openDefaultDatabaseAsAFallback( Exception ex ) {
            try {
                logger.Warn( "Unable to open database connection. Try using default file...", ex );
                config.databaseFileName = AppInfo.ConfigPath + "receipts.db";
                // The user is told about the switch before the default file is tried. `"\n\n"` is
                // passed as a format argument to break the message into paragraphs.
                System.Windows.Forms.MessageBox.Show( String.Format( Translator.get( Trans.MSG.unableToOpenDatabaseConnectionMsg ), config.databaseFileName, "\n\n" ), Translator.get( Trans.MSG.databaseErrorTitle ), MessageBoxButtons.OK, MessageBoxIcon.Error );
                dbConnection = DbHelper.openDbConnection( config.databaseFileName );
            } catch( Exception e ) {
                logger.Error( "Unable to open default database connection '" + config.databaseFileName + "'.", e );
                System.Windows.Forms.MessageBox.Show( String.Format( Translator.get( Trans.MSG.unableToOpenDefaultDatabaseConnectionMsg ), config.databaseFileName, "\n\n" ), Translator.get( Trans.MSG.databaseErrorTitle ), MessageBoxButtons.OK, MessageBoxIcon.Error );
                // Use another fallback: A file dialog
                bool success = false;
                // The loop ends only after a successful open. Cancelling the dialog simply shows
                // it again.
                while( !success ) {
                    FileDialog fileDialog = new OpenFileDialog();
                    fileDialog.CheckFileExists = false; // Allow user to enter possibility to create a new file
                    fileDialog.Filter = Translator.get( Trans.TX.dbFile ) + " (*.db)|*.db";
                    if( fileDialog.ShowDialog() == DialogResult.OK ) {
                        // Any connection from an earlier pass is closed and dropped before the new
                        // path is stored and opened.
                        if( dbConnection != null && dbConnection.State != System.Data.ConnectionState.Closed ) dbConnection.Close();
                        dbConnection = null;
                        config.databaseFileName = fileDialog.FileName;
                        try {
                            dbConnection = DbHelper.openDbConnection( config.databaseFileName );
                            success = true;
                        } catch( Exception ex2 ) {
                            logger.Error( "Unable to open new database connection.", ex2 );
                            System.Windows.Forms.MessageBox.Show( String.Format( Translator.get( Trans.MSG.unableToOpenNewDatabaseConnectionMsg ), "\n\n" ), Translator.get( Trans.MSG.databaseErrorTitle ), MessageBoxButtons.OK, MessageBoxIcon.Error );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the cell style's format provider implements `ICustomFormatter`, the value is
        /// formatted through it with the style's format string. `FormattingApplied` then stops the
        /// grid from formatting the value again. Without such a provider the grid formats as usual.
        /// </summary>
        private void dataGridView_CellFormatting( object sender, DataGridViewCellFormattingEventArgs e ) {
            System.ICustomFormatter customFormatter = e.CellStyle.FormatProvider as System.ICustomFormatter;
            if( customFormatter != null ) {
                e.Value = customFormatter.Format( e.CellStyle.Format, e.Value, e.CellStyle.FormatProvider );
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// Returns the encoding used to read import input: the system default, or the configured
        /// encoding name.
        /// </summary>
        private System.Text.Encoding getInputEncoding() {
            if( config.importSettings.useDefaultEncoding ) return System.Text.Encoding.Default;

            try {
                // `Encoding.GetEncoding` throws `ArgumentException` for an unknown name. That case
                // is logged and the default encoding is used instead.
                return System.Text.Encoding.GetEncoding( config.importSettings.useThisEncodingIfDefaultEncodingIsNotUsed );
            } catch( ArgumentException aex ) {
                logger.Warn( "Could not find encoding '" + config.importSettings.useThisEncodingIfDefaultEncodingIsNotUsed + "'; using default encoding instead.", aex );
                return System.Text.Encoding.Default;
            }
        }

        /// <summary>
        /// Rebinds the profile combo box to the given keys and selects `selectedKey`. The Tag guard
        /// keeps `profilesComboBox_SelectedIndexChanged` from switching profiles during the rebind.
        /// </summary>
        private void updateTheProfilesComboBox( System.Collections.Generic.List<string> profileKeys, string selectedKey ) {
            profilesComboBox.Tag = ActionOnContentChange.disabled;
            // Clearing `DataSource` first forces a rebind even when the same list object is passed
            // again.
            profilesComboBox.DataSource = null;
            profilesComboBox.DataSource = profileKeys;
            profilesComboBox.SelectedItem = selectedKey;
            profilesComboBox.Tag = ActionOnContentChange.enabled;
            // The remove button is enabled only with more than one profile, matching the `Count >
            // 1` rule in `removeFilterProfileButton_Click`.
            removeFilterProfileButton.Enabled = profilesComboBox.Items.Count > 1;
        }
    }
}
