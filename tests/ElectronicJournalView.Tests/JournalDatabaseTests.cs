/*
 * Runs converted journal lines through the program's SQLite layer. DbHelper.putRecordIntoDb stores
 * them, and getRecordFromDb, getReceiptCountStatistics and getMinimumAndMaximumTimestamp read them
 * back under where conditions from Filter and MiniStatisticsFilter. Each test gets its own
 * database file and open connection, built in the constructor and removed in Dispose. The fixed
 * journal is small enough that every expected sum can be traced by hand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Xunit;

namespace ElectronicJournalView.Tests
{
    /// <summary>
    /// Journal lines converted by ElectronicJournalConverter and stored and read back through
    /// DbHelper, as the program's import and statistics do.
    /// </summary>
    public class JournalDatabaseTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per test instance, so no two tests share a database.
        /// </summary>
        private readonly string dbFile = Path.Combine(Path.GetTempPath(), "ejv-db-" + Guid.NewGuid() + ".db");
        private readonly SQLiteConnection connection;

        public JournalDatabaseTests()
        {
            connection = DbHelper.openDbConnection(dbFile);
        }

        public void Dispose()
        {
            connection.Close();
            // Pooled connections can keep the file open; clearing the pools lets the delete
            // succeed.
            SQLiteConnection.ClearAllPools();
            File.Delete(dbFile);
        }

        /// <summary>
        /// One journal line: 103;record;register;date;time;receipt;salesperson;balance invoice;
        /// balance type;balance number;clerk;function type;function number;text;quantity;amount.
        /// </summary>
        private static string line(int record, string date, string time, int receipt, int functionType, long functionNumber, string text, string quantity, string amount)
        {
            // Register, salesperson and clerk are fixed at 1, 1 and 2, and all three balance
            // fields are left empty.
            return string.Join(";", "103", record.ToString(), "1", date, time, receipt.ToString(), "1", "", "", "", "2", functionType.ToString(), functionNumber.ToString(), "\"" + text + "\"", quantity, amount);
        }

        private static List<EJournalElement> convert(params string[] lines)
        {
            List<EJournalElement> elements = new List<EJournalElement>();
            foreach (string journalLine in lines)
            {
                EJournalElement element;
                // Every line must convert; the serial is SN-1, with a point as decimal separator
                // and a comma as group separator.
                Assert.True(ElectronicJournalConverter.convertEJournalLineToDiscreteValues(journalLine, "SN-1", 0, ".", ",",
                    ElectronicJournalConverter.RegisterDateFormat.dd_mm_yyyy, ElectronicJournalConverter.RegisterTimeFormat.hh_mm_ss, out element));
                elements.Add(element);
            }
            return elements;
        }

        /// <summary>
        /// Three receipts on two days, the first and the last with the same number: article 10
        /// twice, article 20 once, department 5 once and a tender line on each receipt.
        /// </summary>
        private static readonly string[] journal = {
            line(1, "01-03-2024", "09:15:00", 1, 10000, 10, "Bread", "2", "5.00"),
            line(2, "01-03-2024", "09:15:00", 1, 10000, 20, "Milk", "1", "1.20"),
            line(3, "01-03-2024", "09:15:00", 1, 700, 1, "Cash", "", "6.20"),
            line(4, "01-03-2024", "14:40:00", 2, 10000, 10, "Bread", "3", "7.50"),
            line(5, "01-03-2024", "14:40:00", 2, 700, 1, "Cash", "", "7.50"),
            line(6, "02-03-2024", "10:05:00", 1, 5000, 5, "Fruit", "4", "2.00"),
            line(7, "02-03-2024", "10:05:00", 1, 700, 1, "Cash", "", "2.00"),
        };

        /// <summary>
        /// Wraps getRecordFromDb and discards the three averages no test here checks. It passes the
        /// mini statistics as their SQL condition and hands the two false flags and the limit on
        /// unchanged.
        /// </summary>
        private DataTable read(string whereExpression, MiniStatisticsFilter miniStatisticsFilter, int? limit, out long sumLines, out int sumReceipts, out double sumQuantity, out double sumAmount, out double avgAmountPerReceipt)
        {
            double avgQuantity, avgAmount, avgQuantityPerReceipt;
            return DbHelper.getRecordFromDb(connection, whereExpression, miniStatisticsFilter.getSqlWhereExpression(), out sumLines, out avgQuantity, out avgAmount,
                out sumReceipts, out avgQuantityPerReceipt, out avgAmountPerReceipt, out sumQuantity, out sumAmount, false, false, limit);
        }

        [Fact]
        public void ImportedLinesAreReadBackWithTheMiniStatistics()
        {
            // With the last argument false, a repeated line is an error, as
            // RepeatedImportFailsUnlessConflictsAreIgnored shows.
            DbHelper.putRecordIntoDb(connection, convert(journal), false);

            long sumLines; int sumReceipts; double sumQuantity, sumAmount, avgAmountPerReceipt;
            DataTable table = read("", MiniStatisticsFilter.createDefaultFilter(), null, out sumLines, out sumReceipts, out sumQuantity, out sumAmount, out avgAmountPerReceipt);

            Assert.Equal(7, table.Rows.Count);
            // The default mini statistics leave the tender lines out.
            Assert.Equal(4, sumLines);
            // Receipt 1 appears on both days and is counted on each, so there are 3 receipts in
            // all.
            Assert.Equal(3, sumReceipts);
            // Sales lines only: quantities 2+1+3+4 = 10 and amounts 5.00+1.20+7.50+2.00 = 15.70,
            // which over 3 receipts is about 5.233 per receipt.
            Assert.Equal(10.0, sumQuantity, 3);
            Assert.Equal(15.7, sumAmount, 3);
            Assert.Equal(15.7 / 3, avgAmountPerReceipt, 3);
        }

        [Fact]
        public void FilterConditionAndMiniStatisticsFlagsNarrowTheResult()
        {
            DbHelper.putRecordIntoDb(connection, convert(journal), false);
            Filter filter = new Filter();
            // Article 10 exactly: the two Bread lines, with quantities 2 and 3 summing to 5.
            filter.updateArticleNumberFilter("10", "10");

            long sumLines; int sumReceipts; double sumQuantity, sumAmount, avgAmountPerReceipt;
            DataTable table = read(filter.getSqlWhereExpression(), MiniStatisticsFilter.createDefaultFilter(), null, out sumLines, out sumReceipts, out sumQuantity, out sumAmount, out avgAmountPerReceipt);
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(5.0, sumQuantity, 3);

            // With no kind of line included, the mini statistics count nothing.
            MiniStatisticsFilter none = new MiniStatisticsFilter();
            read("", none, null, out sumLines, out sumReceipts, out sumQuantity, out sumAmount, out avgAmountPerReceipt);
            Assert.Equal(0, sumLines);

            // Tender lines only.
            MiniStatisticsFilter tenders = new MiniStatisticsFilter();
            tenders.includeTenderNumbers = true;
            read("", tenders, null, out sumLines, out sumReceipts, out sumQuantity, out sumAmount, out avgAmountPerReceipt);
            // The three Cash lines: 6.20+7.50+2.00 = 15.70, the same total as the sales.
            Assert.Equal(3, sumLines);
            Assert.Equal(15.7, sumAmount, 3);

            // All lines shown, with no condition at all.
            double avgQuantity, avgAmount, avgQuantityPerReceipt;
            // A null where expression together with an empty statistics condition returns all 7
            // rows.
            table = DbHelper.getRecordFromDb(connection, null, "", out sumLines, out avgQuantity, out avgAmount,
                out sumReceipts, out avgQuantityPerReceipt, out avgAmountPerReceipt, out sumQuantity, out sumAmount, true, false, null);
            Assert.Equal(7, table.Rows.Count);
        }

        [Fact]
        public void RepeatedImportFailsUnlessConflictsAreIgnored()
        {
            DbHelper.putRecordIntoDb(connection, convert(journal), false);

            // Importing the same lines again throws an SQLiteException. With the flag true, the
            // same import passes and adds no rows, leaving 7.
            Assert.ThrowsAny<SQLiteException>(() => DbHelper.putRecordIntoDb(connection, convert(journal), false));
            DbHelper.putRecordIntoDb(connection, convert(journal), true);

            long sumLines; int sumReceipts; double sumQuantity, sumAmount, avgAmountPerReceipt;
            DataTable table = read("", MiniStatisticsFilter.createDefaultFilter(), null, out sumLines, out sumReceipts, out sumQuantity, out sumAmount, out avgAmountPerReceipt);
            Assert.Equal(7, table.Rows.Count);
        }

        [Fact]
        public void ReceiptCountStatisticsGroupReceiptsByEachTimeIndex()
        {
            DbHelper.putRecordIntoDb(connection, convert(journal), false);

            List<DateTimeObjectPair<ReceiptCountObject>> byHour = DbHelper.getReceiptCountStatistics(connection, "", TimeIndex.HOUR_OF_DAY);
            // The three receipts start at 09:15, 14:40 and 10:05, so the hours come back sorted as
            // 9, 10, 14.
            Assert.Equal(new short[] { 9, 10, 14 }, byHour.Select(p => p.DateTimeObjectValue.getValue<HourOfDay>().Value));

            List<DateTimeObjectPair<ReceiptCountObject>> byWeekday = DbHelper.getReceiptCountStatistics(connection, "", TimeIndex.DAY_OF_WEEK);
            // The journal's first day is a Friday and its second a Saturday.
            Assert.Equal(new[] { DayOfWeek.Friday, DayOfWeek.Saturday }, byWeekday.Select(p => p.DateTimeObjectValue.getValue<DayOfWeek>()).ToArray());

            // Whatever the grouping, the counts add up to the 3 receipts.
            foreach (TimeIndex timeIndex in new[] { TimeIndex.HOUR, TimeIndex.WEEK, TimeIndex.MONTH, TimeIndex.YEAR, TimeIndex.MONTH_OF_YEAR, TimeIndex.NO_INDEX })
                Assert.Equal(3, DbHelper.getReceiptCountStatistics(connection, "", timeIndex).Sum(p => p.ObjValue.ReceiptCount));
        }

        [Fact]
        public void MinimumAndMaximumTimestampSpanTheSalesLines()
        {
            DateTime min, max;
            // With the table still empty, the call returns false.
            Assert.False(DbHelper.getMinimumAndMaximumTimestamp(connection, "", out min, out max));

            DbHelper.putRecordIntoDb(connection, convert(journal), false);
            Assert.True(DbHelper.getMinimumAndMaximumTimestamp(connection, "", out min, out max));
            // The earliest line is 09:15 on the first day and the latest 10:05 on the second.
            Assert.Equal(new DateTime(2024, 3, 1, 9, 15, 0), min);
            Assert.Equal(new DateTime(2024, 3, 2, 10, 5, 0), max);
        }
    }
}
