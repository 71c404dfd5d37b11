/*
 * Nested types of MainWindow that carry state between the form, its saved profiles and its
 * background jobs. The profile classes copy the mini-statistics filter flags, and the grid's
 * column layout and sort order, between a stored profile and the live controls, with defaults
 * applied for values a profile lacks. LanguageCountryMapping pairs two lists by index. The
 * BackgroundWorker_* classes are plain field holders named for database, export and register jobs,
 * and they sit next to the delegate types used for callbacks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO.Ports;
using System.Windows.Forms;
using ObviRo;
using QTranslator;
using BriteDor;
using ZedGraph;

namespace ElectronicJournalView
{
    public partial class MainWindow : Form
    {
        #region Definition of class MainWindowProfiles
        public partial class MainWindowProfiles : ConfigurationProfileListType<MainWindowProfiles.Profile>
        {
            public partial class MiniStatisticsFilterSettings
            {
                /// <summary>
                /// Initialised to the same defaults that restoreFilterSettings falls back to: true
                /// for the first five flags, false for tender and PoRa numbers.
                /// </summary>
                public bool? includeArticleNumbers = true;
                public bool? includeDepartmentNumbers = true;
                public bool? includeModifierNumbers = true;
                public bool? includeDiscountNumbers = true;
                public bool? includeCorrectionNumbers = true;
                public bool? includeTenderNumbers = false;
                public bool? includePoRaNumbers = false;

                /// <summary>
                /// For each flag, the filter value is set first and then the matching check box.
                /// The check box's Tag is set to ActionOnContentChange.disabled while Checked is
                /// assigned and back to enabled afterwards, which marks the change as coming from
                /// code for anything that reads the Tag.
                /// </summary>
                public void restoreFilterSettings(MainWindow mainWindow)
                {
                    // 'default' values are for the case that there were no values for these fields in the profile (for example if the profile is from an old version of this program).
                    MiniStatisticsFilter miniStatistics = mainWindow.miniStatisticsFilter;

                    miniStatistics.includeArticleNumbers = this.includeArticleNumbers ?? true;
                    mainWindow.articleNumberUsedOnStatisticsCheckBox.Tag = ActionOnContentChange.disabled;
                    mainWindow.articleNumberUsedOnStatisticsCheckBox.Checked = miniStatistics.includeArticleNumbers;
                    mainWindow.articleNumberUsedOnStatisticsCheckBox.Tag = ActionOnContentChange.enabled;

                    miniStatistics.includeDepartmentNumbers = this.includeDepartmentNumbers ?? true;
                    mainWindow.departmentNumberUsedOnStatisticsCheckBox.Tag = ActionOnContentChange.disabled;
                    mainWindow.departmentNumberUsedOnStatisticsCheckBox.Checked = miniStatistics.includeDepartmentNumbers;
                    mainWindow.departmentNumberUsedOnStatisticsCheckBox.Tag = ActionOnContentChange.enabled;

                    miniStatistics.includeModifierNumbers = this.includeModifierNumbers ?? true;
                    mainWindow.modifierNumberUsedOnStatisticsCheckBox.Tag = ActionOnContentChange.disabled;
                    mainWindow.modifierNumberUsedOnStatisticsCheckBox.Checked = miniStatistics.includeModifierNumbers;
                    mainWindow.modifierNumberUsedOnStatisticsCheckBox.Tag = ActionOnContentChange.enabled;

                    miniStatistics.includeDiscountNumbers = this.includeDiscountNumbers ?? true;
                    mainWindow.discountNumberUsedOnStatisticsCheckBox.Tag = ActionOnContentChange.disabled;
                    mainWindow.discountNumberUsedOnStatisticsCheckBox.Checked = miniStatistics.includeDiscountNumbers;
                    mainWindow.discountNumberUsedOnStatisticsCheckBox.Tag = ActionOnContentChange.enabled;

                    miniStatistics.includeCorrectionNumbers = this.includeCorrectionNumbers ?? true;
                    mainWindow.correctionNumberUsedOnStatisticsCheckBox.Tag = ActionOnContentChange.disabled;
                    mainWindow.correctionNumberUsedOnStatisticsCheckBox.Checked = miniStatistics.includeCorrectionNumbers;
                    mainWindow.correctionNumberUsedOnStatisticsCheckBox.Tag = ActionOnContentChange.enabled;

                    miniStatistics.includeTenderNumbers = this.includeTenderNumbers ?? false;
                    mainWindow.tenderNumberUsedOnStatisticsCheckBox.Tag = ActionOnContentChange.disabled;
                    mainWindow.tenderNumberUsedOnStatisticsCheckBox.Checked = miniStatistics.includeTenderNumbers;
                    mainWindow.tenderNumberUsedOnStatisticsCheckBox.Tag = ActionOnContentChange.enabled;

                    miniStatistics.includePoRaNumbers = this.includePoRaNumbers ?? false;
                    mainWindow.poRaNumberUsedOnStatisticsCheckBox.Tag = ActionOnContentChange.disabled;
                    mainWindow.poRaNumberUsedOnStatisticsCheckBox.Checked = miniStatistics.includePoRaNumbers;
                    mainWindow.poRaNumberUsedOnStatisticsCheckBox.Tag = ActionOnContentChange.enabled;
                }
            }

            /// <summary>
            /// Snapshot of the DataGridView layout: the sort column and sort order, plus each
            /// column's name, fill weight and visibility. Columns are matched back by name.
            /// </summary>
            public class TableSettings
            {
                public class ColumnInfo
                {
                    public string name = String.Empty;
                    public float columnFillWeight = 100.0f; // see property 'FillWeight' of System.Windows.Forms.DataGridViewColumn
                    public bool visible = false;

                    public ColumnInfo()
                    { }

                    public ColumnInfo(string name, float columnFillWeight, bool visible)
                    {
                        this.name = name;
                        this.columnFillWeight = columnFillWeight;
                        this.visible = visible;
                    }

                    /// <summary>
                    /// Leaves the fill weight at its default of 100.
                    /// </summary>
                    public ColumnInfo(string name, bool visible)
                    {
                        this.name = name;
                        this.visible = visible;
                    }
                }

                public List<ColumnInfo> columnInfos = new List<ColumnInfo>();
                public string sortColumnName = String.Empty;
                public SortOrder sortOrder = SortOrder.None;

                public void saveTableSettings(MainWindow mainWindow)
                {
                    // Stores null when no column is sorted, even though the field's default is an
                    // empty string; restoreDataGridViewSortation receives whichever value is
                    // stored.
                    sortColumnName = mainWindow.dataGridView.SortedColumn != null ? mainWindow.dataGridView.SortedColumn.Name : null;
                    sortOrder = mainWindow.dataGridView.SortOrder;
                    // Cleared first so that repeated saves do not pile up entries.
                    columnInfos.Clear();
                    foreach (DataGridViewColumn column in mainWindow.dataGridView.Columns)
                    {
                        columnInfos.Add(new ColumnInfo(column.Name, column.FillWeight, column.Visible));
                    }
                }

                /// <summary>
                /// The sort is applied first. Then each grid column takes its visibility and weight
                /// from the saved entry with the same name. Columns with no saved entry keep their
                /// current state, saved names with no matching column are ignored, and if two
                /// entries share a name the later one wins.
                /// </summary>
                public void restoreTableSettings(MainWindow mainWindow)
                {
                    mainWindow.restoreDataGridViewSortation(sortOrder, sortColumnName);
                    foreach (DataGridViewColumn column in mainWindow.dataGridView.Columns)
                    {
                        foreach (ColumnInfo columnInfo in columnInfos)
                        {
                            if (column.Name.Equals(columnInfo.name))
                            {
                                column.Visible = columnInfo.visible;
                                // The grid can reject a fill weight by throwing. Such a value is
                                // logged and skipped, and the visibility already applied is kept.
                                try
                                {
                                    column.FillWeight = columnInfo.columnFillWeight;
                                }
                                catch (Exception ex)
                                {
                                    logger.Warn("Could not set column fill weight for column '" + column.Name + "' to " + columnInfo.columnFillWeight + ". Ignoring value.", ex);
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// languages and countries are parallel lists: countries[i] belongs to languages[i].
        /// </summary>
        public class LanguageCountryMapping : Configuration
        {
            public List<string> languages = new List<string>();
            public List<string> countries = new List<string>();

            /// <summary>
            /// Pads countries with empty strings to the length of languages, then looks up the
            /// language. A known language with an empty country gives null, and otherwise its
            /// country is returned. An unknown language is appended with an empty country and gives
            /// an empty string. For example, with languages [de, en] and countries [DE], the list
            /// is padded to [DE, ""], getCountry("en") returns null, and getCountry("fr") appends
            /// "fr" and returns "". The first call for a new language returns "", and later calls
            /// return null until a country is filled in.
            /// </summary>
            public string getCountry(string language)
            {
                while (languages.Count > countries.Count) countries.Add(string.Empty);
                int pos = languages.IndexOf(language);
                if (pos >= 0)
                {
                    string value = countries[pos];
                    if (value == string.Empty) return null;
                    return countries[pos];
                }
                languages.Add(language);
                countries.Add(string.Empty);
                return string.Empty;
            }

        }

        #region Definition of class BackgroundWorker_getRecordFromDb_Input
        private class BackgroundWorker_getRecordFromDb_Input
        {
            public SQLiteConnection connection;
            public String filterString;
            public String miniStatisticsFilterString;
        }
        #endregion

        #region Definition of class BackgroundWorker_getRecordFromDb_Output
        /// <summary>
        /// Result holder: the fetched rows plus line-level and receipt-level counts, sums and
        /// averages, all zero or null until filled.
        /// </summary>
        private class BackgroundWorker_getRecordFromDb_Output
        {
            public DataTable dataTable = null;

            public long sumLines = 0;
            public double avgQuantity = 0.0;
            public double avgAmount = 0.0;

            public int sumReceipts = 0;
            public double avgQuantityPerReceipt = 0.0;
            public double avgAmountPerReceipt = 0.0;

            public double sumQuantity = 0.0;
            public double sumAmount = 0.0;
        }
        #endregion

        #region Definition of class BackgroundWorker_putRecordIntoDb_Input
        private class BackgroundWorker_putRecordIntoDb_Input
        {
            public SQLiteConnection connection;
            public string fileName;
            public string registerSerialNumber;
            public int functionNumberOnReceiptCancel;
            public bool useCommaAsDecimalSeparator;
            public ElectronicJournalConverter.RegisterDateFormat registerDateFormat;
            public ElectronicJournalConverter.RegisterTimeFormat registerTimeFormat;
        }
        #endregion

        #region Definition of class BackgroundWorker_exportRecordData_Input
        private class BackgroundWorker_exportRecordData_Input
        {
            public string fileName;
            public DataTable table;
        }
        #endregion

        #region Definition of class BackgroundWorker_loadFromRegister_Input
        /// <summary>
        /// Holds the settings for one register read; the defaults are used for anything not set.
        /// </summary>
        private class BackgroundWorker_loadFromRegister_Input
        {
            public SQLiteConnection connection = null;
            public CommunicationHelper comHelper = null;
            public bool ignoreConflictsOnDbImport = false;
            public bool deleteRecordOnRegister = false;
            public bool manualRegisterSerialNumber = false;
            public ConfigurationWrapper.RegisterConnectionType registerConnectionType = ConfigurationWrapper.RegisterConnectionType.COM;
            public string comPortName = String.Empty;
            public ObviRo.QCommunication.BaudRate baudRate = ObviRo.QCommunication.BaudRate.BAUD_RATE_0;
            /// <summary>
            /// One flag per register number, 24 in all, each false until set.
            /// </summary>
            public bool[] lanWanRegisterNumbers = new bool[24];
            public string ipAddress = String.Empty;
            public string hostname = String.Empty;
            public string password = String.Empty;
        }
        #endregion

        #region delegates
        private delegate void RegisterReadProcessUpdate(int registerNumber, List<int> registerList, bool ready);
        public delegate void DataUpdate(SQLiteConnection connection, string whereExpression, bool invoiceOnly);
        public delegate void LanguageUpdate();
        private delegate void InvokeProfileChange(MainWindowProfiles.Profile profile);
        /// <summary>
        /// Carries the element list, the error texts and an SQLite exception in a single call, so
        /// the outcome and any failure arrive together.
        /// </summary>
        private delegate void ComCallbackFinishedGuiSync(List<EJournalElement> elementList, List<string> errorList, SQLiteException ex);
        #endregion
    }
}
