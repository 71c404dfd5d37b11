using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ZedGraph;
using System.Runtime;
using System.Data;
using System.Text;
using System.Reflection;
using System.Data.SQLite;
using QTranslator;
using BriteDor;
using log4net;
using log4net.Config;
using log4net.Appender;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace ElectronicJournalView
{
    class DbHelper
    {
        #region member
        /// <summary>
        /// the logger for this assembly
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(DbHelper));

        /// <summary>
        /// the name of the view for each receipt line - used in each static function, where reading access to table 'receipt_line' is required
        /// </summary>
        private const string RECEIPT_LINE_VIEW_NAME = "receipt_line_view_3";

        /// <summary>
        /// the name of the view for each receipt - used in each static function, where reading access to table 'receipt' is required
        /// </summary>
        private const string RECEIPT_VIEW_NAME = "receipt_view_0";

        /// <summary>
        /// used to determine whether a 'receipt_line' entry contains a article number, see 'createNewTablesIfNotExists(...)'
        /// </summary>
        private const int LINE_CONTAINS_ARTICLE_NUMBER = 10000;

        /// <summary>
        /// used to determine whether a 'receipt_line' entry contains a department number, see 'createNewTablesIfNotExists(...)'
        /// </summary>
        private const int LINE_CONTAINS_DEPARTMENT_NUMBER = 5000;

        /// <summary>
        /// used to determine whether a 'receipt_line' entry contains a modifier, see 'createNewTablesIfNotExists(...)'
        /// </summary>
        private const int LINE_CONTAINS_MODIFIER_NUMBER = 4000;

        /// <summary>
        /// used to determine whether a 'receipt_line' entry contains a discount, see 'createNewTablesIfNotExists(...)'
        /// </summary>
        private const int LINE_CONTAINS_DISCOUNT_NUMBER = 1000;

        /// <summary>
        /// used to determine whether a 'receipt_line' entry contains a cancellation, see 'createNewTablesIfNotExists(...)'
        /// </summary>
        internal const int LINE_CONTAINS_CORRECTION_NUMBER = 1100;

        /// <summary>
        /// used to determine whether a 'receipt_line' entry contains a tender, see 'createNewTablesIfNotExists(...)'
        /// </summary>
        private const int LINE_CONTAINS_TENDER_NUMBER = 700;

        /// <summary>
        /// used to determine whether a 'receipt_line' entry contains a POS case, see 'createNewTablesIfNotExists(...)'
        /// </summary>
        private const int LINE_CONTAINS_PORA_NUMBER = 900;

        /// <summary>
        /// Helper function for correct reading process back from the database. Whenever a new enum type is added, this function stays the same.
        /// 
        /// This function adds a new column of type enum. The original database table has no enum type column, since the numeric value is written
        /// to the database. This function adds that additional column and converts the numeric value into the regarding enum type. The function can
        /// optionally remove the original database table column.
        /// </summary>
        /// <param name="table">Table with a 'BalanceType' column will be loaded from the database.</param>
        /// <param name="removeOriginalColumn">If 'true', the original not enum typed 'BalanceType' column will be removed.</param>
        private static void addBalanceTypeEnumColumnAndRemoveOriginalOnRequest(DataTable table, bool removeOriginalColumn)
        {
            //create a new column of enum type
            DataColumn newBalanceTypeColumn = new DataColumn();
            newBalanceTypeColumn.ColumnName = "BalanceTypeEnum";
            newBalanceTypeColumn.Caption = "BalanceTypeEnum";
            newBalanceTypeColumn.DataType = typeof(BalanceType);
            table.Columns.Add(newBalanceTypeColumn);
            //convert the entries of the 'BalanceType' column
            foreach (DataRow row in table.Rows)
                row[newBalanceTypeColumn] = convertNumericOrUnknownBalanceTypeToEnumBalanceType(row["BalanceType"]);
            //remove the original not enum typed 'BalanceType' column on request
            if (removeOriginalColumn)
                table.Columns.Remove("BalanceType");
        }

        /// <summary>
        /// Helper function for correct reading process back from the database. Whenever a new enum type is added, this function stays the same.
        /// 
        /// This function converts a 'balance type' available as numerical type in the database into a 'balance type' available as 'BalanceType' enum type.
        /// </summary>
        /// <param name="balanceTypeObject">Numerical or unkown value readed from the database.</param>
        /// <returns>The converted value, represented by a 'BalanceType' enum or if no valid conversion exists 'BalanceType.UNKNOWN'.</returns>
        private static BalanceType convertNumericOrUnknownBalanceTypeToEnumBalanceType(object balanceTypeObject)
        {
            // System.Data.SQLite returns integer columns as Int64. A null column arrives as DBNull
            // and fails this test.
            if (balanceTypeObject is Int64)
            {
                Int64 balanceTypeNumeric = (Int64)balanceTypeObject;
                try
                {
                    // An explicit cast to an enum does not check whether the value is a defined
                    // member, so any Int64 produces a BalanceType here. Only values that are not
                    // Int64, such as DBNull, end up as 'BalanceType.UNKNOWN'.
                    return (BalanceType)balanceTypeNumeric;
                }
                catch (Exception)
                {
                    //no return possible for conversion failure - so check this way
                }
            }
            return BalanceType.UNKNOWN;
        }

        /// <summary>
        /// exception for any DbHelper failures;
        /// in addition to the recently exceptions: .NET System.IO.InvalidDataException, System.Data.DataException or System.ArgumentException etc.
        /// </summary>
        public class DbHelperException : Exception
        {
            public DbHelperException(string message) : base(message)
            {
            }
        }

        /// <summary>
        /// Creates the required tables in a SQLite database.
        /// Attention: This function must be called before any other function used in this class.
        /// </summary>
        /// <param name="connection">Open connection to the database.</param>
        private static void createNewTablesIfNotExists(SQLiteConnection connection)
        {
            //create the new tables
            StringBuilder createStatement = new StringBuilder();
            createStatement.Append("create table if not exists receipt (");
            // With autoincrement, the ids of deleted receipts are not handed out again, so
            // receipt_line rows can never point at a reused id.
            createStatement.Append("receiptId integer primary key autoincrement,");//integer primary key aliases the 'ROWID' of each table, i.e. the first available numbers
            createStatement.Append("invoiceType").Append(" integer,");
            createStatement.Append("RegisterSerialNumber").Append(" varchar(50),");
            createStatement.Append("RegisterNumber").Append(" integer,");
            createStatement.Append("Timestamp").Append(" timestamp,");
            createStatement.Append("ReceiptNumber").Append(" integer,");
            createStatement.Append("BalanceInvoiceNumber").Append(" integer,");
            createStatement.Append("BalanceType").Append(" integer,");
            createStatement.Append("BalanceNumber").Append(" varchar(20)");
            // These three columns identify a receipt. 'putRecordIntoDb(...)' looks up the
            // receiptId by exactly this key, so a second header with the same key can never be
            // inserted.
            createStatement.Append(", unique(").Append("RegisterSerialNumber").Append(",");
            createStatement.Append("Timestamp").Append(",");
            createStatement.Append("ReceiptNumber").Append(")");
            createStatement.Append(")");
            SQLiteCommand command = connection.CreateCommand();
            command.CommandText = createStatement.ToString();
            logger.Debug("createNewTablesIfNotExists: exec SQL: " + command.CommandText);
            command.ExecuteNonQuery();

            createStatement = new StringBuilder();
            createStatement.Append("create table if not exists receipt_line (");
            createStatement.Append("receiptId integer references receipt (receiptId),");
            createStatement.Append("RecordNumber").Append(" integer,");
            createStatement.Append("SalespersonNumber").Append(" integer,");
            createStatement.Append("ClerkNumber").Append(" integer,");
            createStatement.Append("FunctionType").Append(" integer,");
            createStatement.Append("FunctionNumber").Append(" bigint,");
            createStatement.Append("FunctionText").Append(" varchar(100),");
            createStatement.Append("Quantity").Append(" double,");
            createStatement.Append("Amount").Append(" double");
            // A second import of the same line violates this constraint. With 'ignoreOnConflict'
            // the line is skipped; otherwise the insert throws and 'putRecordIntoDb(...)' rolls
            // back the whole record.
            createStatement.Append(", unique(").Append("receiptId,");
            createStatement.Append("RecordNumber").Append(")");
            createStatement.Append(")");
            command = connection.CreateCommand();
            command.CommandText = createStatement.ToString();
            logger.Debug("createNewTablesIfNotExists: exec SQL: " + command.CommandText);
            command.ExecuteNonQuery();

            //create a new view on table 'receipt'
            createStatement = new StringBuilder();
            createStatement.Append("create view if not exists ").Append(RECEIPT_VIEW_NAME).Append(" as ");
            createStatement.Append("select ");
            createStatement.Append("receiptId,");
            createStatement.Append("invoiceType,");
            createStatement.Append("RegisterSerialNumber").Append(",");
            createStatement.Append("RegisterNumber").Append(",");
            createStatement.Append("Timestamp").Append(",");
            // Seconds since midnight, e.g. '08:06:52' gives 8*3600 + 6*60 + 52 = 29212.
            createStatement.Append("cast(strftime('%H',").Append("Timestamp").Append(") as integer) * 3600 + ").Append("cast(strftime('%M',").Append("Timestamp").Append(") as integer) * 60 + ").Append("cast(strftime('%S',").Append("Timestamp").Append(") as integer) as ").Append("SecondsOfDay").Append(",");//convert '08:06:52' into integer 29212
            createStatement.Append("ReceiptNumber").Append(",");
            createStatement.Append("BalanceInvoiceNumber").Append(",");
            createStatement.Append("BalanceType").Append(",");
            createStatement.Append("BalanceNumber").Append(" ");
            createStatement.Append("from receipt");
            command = connection.CreateCommand();
            command.CommandText = createStatement.ToString();
            logger.Debug("createNewTablesIfNotExists: exec SQL: " + command.CommandText);
            command.ExecuteNonQuery();

            //create a new view on table 'receipt_line'
            createStatement = new StringBuilder();
            createStatement.Append("create view if not exists ").Append(RECEIPT_LINE_VIEW_NAME).Append(" as ");
            createStatement.Append("select ");
            createStatement.Append("receiptId,");
            createStatement.Append("RecordNumber").Append(",");
            createStatement.Append("SalespersonNumber").Append(",");
            createStatement.Append("ClerkNumber").Append(",");
            createStatement.Append("FunctionType").Append(",");
            createStatement.Append("FunctionNumber").Append(",");
            // Each FunctionType code moves FunctionNumber into exactly one named column and leaves
            // the others null. A line whose FunctionType matches none of the seven codes has all
            // seven columns null, and the reducing where expressions filter it out.
            createStatement.Append("(case when ").Append("FunctionType").Append("==").Append(LINE_CONTAINS_ARTICLE_NUMBER).Append(" then ").Append("FunctionNumber").Append(" else null end) as ").Append("ArticleNumber").Append(",");
            createStatement.Append("(case when ").Append("FunctionType").Append("==").Append(LINE_CONTAINS_DEPARTMENT_NUMBER).Append(" then ").Append("FunctionNumber").Append(" else null end) as ").Append("DepartmentNumber").Append(",");
            createStatement.Append("(case when ").Append("FunctionType").Append("==").Append(LINE_CONTAINS_MODIFIER_NUMBER).Append(" then ").Append("FunctionNumber").Append(" else null end) as ").Append("ModifierNumber").Append(",");
            createStatement.Append("(case when ").Append("FunctionType").Append("==").Append(LINE_CONTAINS_DISCOUNT_NUMBER).Append(" then ").Append("FunctionNumber").Append(" else null end) as ").Append("DiscountNumber").Append(",");
            createStatement.Append("(case when ").Append("FunctionType").Append("==").Append(LINE_CONTAINS_CORRECTION_NUMBER).Append(" then ").Append("FunctionNumber").Append(" else null end) as ").Append("CorrectionNumber").Append(",");
            createStatement.Append("(case when ").Append("FunctionType").Append("==").Append(LINE_CONTAINS_TENDER_NUMBER).Append(" then ").Append("FunctionNumber").Append(" else null end) as ").Append("TenderNumber").Append(",");
            createStatement.Append("(case when ").Append("FunctionType").Append("==").Append(LINE_CONTAINS_PORA_NUMBER).Append(" then ").Append("FunctionNumber").Append(" else null end) as ").Append("PoRaNumber").Append(",");
            createStatement.Append("FunctionText").Append(",");
            createStatement.Append("Quantity").Append(",");
            createStatement.Append("Amount").Append(" ");
            createStatement.Append("from receipt_line");
            command = connection.CreateCommand();
            command.CommandText = createStatement.ToString();
            logger.Debug("createNewTablesIfNotExists: exec SQL: " + command.CommandText);
            command.ExecuteNonQuery();

            // Runs on every open, after the tables and views exist.
            tryToInsertFirstCreateAccessTimestampIntoDatabase(connection);
        }

        /// <summary>
        /// Helper function as counterpart to the 'Enum' of the 'System.DayOfWeek'.
        /// 
        /// Converts a right aligned 'TI_DAY_OF_WEEK' into 'System.DayOfWeek'. The database returns this value without a leading '0'. AND
        /// the 'Enum' of the 'System.DayOfWeek' starts with 'Sunday = 0'.
        /// </summary>
        /// <param name="dayOfWeekDb">The value 'TI_DAY_OF_WEEK' from the database.</param>
        /// <returns>The converted value.</returns>
        private static System.DayOfWeek convertDbDayOfWeekToDayOfWeekType(string dayOfWeekDb)
        {
            try
            {
                // The '%w' value, e.g. '3', casts directly to Wednesday. Non-numeric input is
                // logged and rethrown.
                return (System.DayOfWeek)int.Parse(dayOfWeekDb);
            }
            catch
            {
                logger.Error("Could not convert database 'Day of Week' to type 'DayOfWeek'! Database value: " + dayOfWeekDb);
                throw;
            }
        }

        /// <summary>
        /// Helper function as counterpart to the 'HourOfDay'.
        /// 
        /// Converts the hour string from the database into 'HourOfDay' via 'string->short' conversion.
        /// </summary>
        /// <param name="hourOfDayDb">The hour value from the database.</param>
        /// <returns>The converted value.</returns>
        private static HourOfDay convertDbHourToHourOfDay(string hourOfDayDb)
        {
            try
            {
                // short.Parse accepts the leading zero of '%H', e.g. '08' gives 8.
                return new HourOfDay(short.Parse(hourOfDayDb));
            }
            catch
            {
                logger.Error("Could not convert database 'Hour of Day' to type 'HourOfDay'! Database value: " + hourOfDayDb);
                throw;
            }
        }

        /// <summary>
        /// Helper function as counterpart to the 'Enum' of the 'Month'.
        /// 
        /// Converts the month string from the database into 'Month' via 'string->int' and explicit 'int->Month' conversion.
        /// </summary>
        /// <param name="monthDb">The month value from the database.</param>
        /// <returns>The converted value.</returns>
        private static Month convertDbMonthToMonth(string monthDb)
        {
            try
            {
                // '%m' yields '01' to '12', e.g. '03' gives 3.
                return (Month)int.Parse(monthDb);
            }
            catch
            {
                logger.Error("Could not convert database 'Month' to type 'Month'! Database value: " + monthDb);
                throw;
            }
        }

        /// <summary>
        /// Helper function to convert the 'TimeIndex' enum entries into SQLite date&time strftime mask.
        /// </summary>
        /// <param name="timeIndex">An appropriate entry of the 'TimeIndex' enum.</param>
        /// <returns>String, containing the regarding strftime mask.</returns>
        private static string getStrftimeMask(TimeIndex timeIndex)
        {
            string strftimeMask = String.Empty;
            switch (timeIndex)
            {
                case TimeIndex.HOUR:
                    //the 'Year-Month-Day Hour' are selected and for this group all other information will be summed up
                    strftimeMask = "%Y-%m-%d %H:00:00";
                    break;
                case TimeIndex.DAY:
                    //the 'Year-Month-Day' are selected and for this group all other information will be summed up
                    strftimeMask = "%Y-%m-%d 00:00:00";
                    break;
                case TimeIndex.WEEK:
                    //the 'Year-Week' are selected and for this group all other information will be summed up
                    strftimeMask = "%Y-W%W";
                    // '%W' counts weeks with Monday as first day, from '00' to '53'. Days before
                    // the first Monday fall into week '00'. The result, e.g. '2010-W05', is no
                    // timestamp, so callers must parse it with
                    // 'parseDateTimeStringWithWeekToWeekAndYear(...)' instead of 'GetDateTime'.
                    break;
                case TimeIndex.MONTH:
                    //the 'Year-Month' are selected and for this group all other information will be summed up
                    strftimeMask = "%Y-%m-01 00:00:00";
                    break;
                case TimeIndex.YEAR:
                    //only the 'Year' is selected and for this group all other information will be summed up
                    strftimeMask = "%Y-01-01 00:00:00";
                    break;
                case TimeIndex.HOUR_OF_DAY:
                    //only the 'Hour' is selected and for this group all other information will be summed up for any day
                    strftimeMask = "%H";
                    break;
                case TimeIndex.DAY_OF_WEEK:
                    //only the 'Day' is selected and for this group all other information will be summed up for any month and year
                    strftimeMask = "%w";
                    break;
                case TimeIndex.MONTH_OF_YEAR:
                    //only the 'Month' is selected and for this group all other information will be summed up for any day and year
                    strftimeMask = "%m";
                    break;
                default:
                    // Unknown indices keep the full second, so no grouping takes place.
                    strftimeMask = "%Y-%m-%d %H:%M:%S";
                    break;
            }
            return strftimeMask;
        }

        /// <summary>
        /// Helper function creating the general where expression, which is responsible to exclude all statistic, prepare, welcome messages.
        /// Such entries only contain 'Text' and no 'ArticleNumber', 'DepartmentNumber' etc.
        /// </summary>
        /// <param name="whereExpressionList">Additional conditions separated in 'String' objects, may be 'null' or '0' length.</param>
        /// <returns>The final where expression.</returns>
        private static string createGeneralReducingWhereExpression(List<string> whereExpressionList)
        {
            StringBuilder whereExpressionFunctionTypeAvailable = new StringBuilder();
            // This drops lines carrying only text, i.e. those whose FunctionType matched none of
            // the seven codes in the view.
            whereExpressionFunctionTypeAvailable.Append("where ((").Append("ArticleNumber").Append(" not null)");
            whereExpressionFunctionTypeAvailable.Append(" or (").Append("DepartmentNumber").Append(" not null)");
            whereExpressionFunctionTypeAvailable.Append(" or (").Append("ModifierNumber").Append(" not null)");
            whereExpressionFunctionTypeAvailable.Append(" or (").Append("DiscountNumber").Append(" not null)");
            whereExpressionFunctionTypeAvailable.Append(" or (").Append("CorrectionNumber").Append(" not null)");
            whereExpressionFunctionTypeAvailable.Append(" or (").Append("TenderNumber").Append(" not null)");
            whereExpressionFunctionTypeAvailable.Append(" or (").Append("PoRaNumber").Append(" not null))");
            // Null or empty entries are skipped, but the list itself must not be null.
            foreach (string whereExpressionEntry in whereExpressionList)
            {
                if (whereExpressionEntry != null && whereExpressionEntry.Length > 0)
                    whereExpressionFunctionTypeAvailable.Append(" and (").Append(whereExpressionEntry).Append(")");
            }

            return whereExpressionFunctionTypeAvailable.ToString();
        }

        /// <summary>
        /// Helper function creating more specific expression filtering only all entries with 'Quantity' and 'Amount' and one of 'ArticleNumber' or 'DepartmentNumber'.
        /// </summary>
        /// <param name="whereExpression">Condition, may be 'null' or '0' length.</param>
        /// <returns>The final where expression.</returns>
        private static string createArticleDepartmentOnInvoiceReducingWhereExpression(string whereExpression)
        {
            StringBuilder whereExpressionArticleDepartmentOnInvoice = new StringBuilder();
            // Only article and department lines with both quantity and amount take part. Tenders,
            // discounts and the like are excluded.
            whereExpressionArticleDepartmentOnInvoice.Append("where ((").Append("ArticleNumber").Append(" not null)");
            whereExpressionArticleDepartmentOnInvoice.Append(" or (").Append("DepartmentNumber").Append(" not null))");
            whereExpressionArticleDepartmentOnInvoice.Append(" and ").Append("Quantity").Append(" not null");
            whereExpressionArticleDepartmentOnInvoice.Append(" and ").Append("Amount").Append(" not null");
            if (whereExpression != null && whereExpression.Length > 0)
                whereExpressionArticleDepartmentOnInvoice.Append(" and (").Append(whereExpression).Append(")");

            return whereExpressionArticleDepartmentOnInvoice.ToString();
        }

        /// <summary>
        /// Creates the SELECT statement for 'getTopsOrFlops(...)' database requests.
        /// </summary>
        /// <param name="whereExpression">Is the 'whereExpression' generated in 'MainWindow::onUpdateStatistics(...)' and can contain complex SQLite statements or 'null'/'length==0'.</param>
        /// <param name="quantityOrAmount">If 'QuantityOrAmount = QuantityOrAmount::QUANTITY' the Top is calculated by using '(quantity)'. Otherwise '(amount)' is taken.</param>
        /// <param name="topOrFlop">Whether to query top or flop article numbers up to 'maxArticles'.</param>
        /// <param name="timeIndex">The time index for top or flop articles within 'maxArticles'.</param>
        /// <param name="maxArticles">Requested top/flop maximum articles.</param>
        /// <param name="limit">Limitation of database elements before calculation itself, may be 'null'.</param>
        /// <returns>The complete SQL SELECT statement.</returns>
        private static string createSelectStatementForGetTopsOrFlopsRequest(string whereExpression, QuantityOrAmount quantityOrAmount, TopOrFlop topOrFlop, TimeIndex timeIndex, int maxArticles, int? limit = null)
        {
            //create the 'where' expression
            string whereExpressionArticleDepartmentOnInvoice = createArticleDepartmentOnInvoiceReducingWhereExpression(whereExpression);

            //build the tops/flops table - as sub table
            StringBuilder selectStatement = new StringBuilder();
            selectStatement.Append("(select ");
            selectStatement.Append("ArticleNumber").Append(" as 'innerArticleNumber',");
            selectStatement.Append("DepartmentNumber").Append(" as 'innerDepartmentNumber',");
            selectStatement.Append("sum(").Append((quantityOrAmount == QuantityOrAmount.QUANTITY) ? "Quantity" : "Amount").Append(") as 'total' ");
            // With a limit, the filter is applied before 'limit', so the cap counts matching lines
            // only, not all lines of the database.
            if (limit != null)
            {
                selectStatement.Append(" from (select * from ").Append(RECEIPT_VIEW_NAME).Append(" natural join ").Append(RECEIPT_LINE_VIEW_NAME);
                selectStatement.Append(" ").Append(whereExpressionArticleDepartmentOnInvoice);
                selectStatement.Append(" limit ").Append(limit).Append(") as allReceipts");
            }
            else
            {
                selectStatement.Append(" from (").Append(RECEIPT_VIEW_NAME).Append(" natural join ").Append(RECEIPT_LINE_VIEW_NAME).Append(") as allReceipts");
            }
            selectStatement.Append(" ");
            selectStatement.Append(whereExpressionArticleDepartmentOnInvoice);
            selectStatement.Append(" group by ");
            selectStatement.Append("ArticleNumber").Append(", ").Append("DepartmentNumber");
            selectStatement.Append(" order by total ");
            // Within equal totals, the article and department numbers decide which pairs fall
            // inside 'maxArticles', so the selection is stable between calls.
            selectStatement.Append((topOrFlop == TopOrFlop.TOP) ? "desc" : "asc"); //'desc' - highest value first, 'asc' - lowest value first
            selectStatement.Append(", innerArticleNumber asc");
            selectStatement.Append(", innerDepartmentNumber asc");
            // Only the first 'maxArticles' pairs survive; the outer join then returns the
            // per-time-unit rows of just these pairs.
            selectStatement.Append(" limit ").Append(maxArticles);
            selectStatement.Append(") as topFlopTable");
            string topFlopTableStatement = selectStatement.ToString();

            //build the final query
            selectStatement = new StringBuilder();
            selectStatement.Append("select ");
            // The mask decides the grouping, e.g. with the DAY mask all lines of one day share the
            // same string '... 00:00:00'.
            selectStatement.Append("strftime('").Append(getStrftimeMask(timeIndex)).Append("',").Append("Timestamp").Append(")").Append(" as ").Append("Timestamp").Append(", ");
            selectStatement.Append("allReceipts.").Append("ArticleNumber").Append(" as ").Append("ArticleNumber").Append(", ");
            selectStatement.Append("allReceipts.").Append("DepartmentNumber").Append(" as ").Append("DepartmentNumber").Append(", ");
            selectStatement.Append("FunctionText").Append(" as '").Append("FunctionText").Append("', ");
            selectStatement.Append("sum(").Append("Quantity").Append("*1000)/1000 as 'sum ").Append("Quantity").Append("', "); //original value would be like 12.000000000000019
            selectStatement.Append("sum(").Append("Amount").Append("*1000)/1000 as 'sum ").Append("Amount").Append("', ");
            selectStatement.Append("total as total");
            if (limit != null)
            {
                // The same limited subquery as in the inner table is used, so the per-time rows
                // and the totals are computed over the same set of lines.
                selectStatement.Append(" from (select * from ").Append(RECEIPT_VIEW_NAME).Append(" natural join ").Append(RECEIPT_LINE_VIEW_NAME);
                selectStatement.Append(" ").Append(whereExpressionArticleDepartmentOnInvoice);
                selectStatement.Append(" limit ").Append(limit).Append(") as allReceipts");
            }
            else
            {
                selectStatement.Append(" from (").Append(RECEIPT_VIEW_NAME).Append(" natural join ").Append(RECEIPT_LINE_VIEW_NAME).Append(") as allReceipts");
            }
            //internal join with tops/flops
            selectStatement.Append(" inner join ").Append(topFlopTableStatement).Append(" on (").Append("(topFlopTable.innerArticleNumber").Append("==").Append("allReceipts.").Append("ArticleNumber").Append(" or (topFlopTable.innerArticleNumber is null and allReceipts.").Append("ArticleNumber").Append(" is null))").Append(" and ").Append("(topFlopTable.innerDepartmentNumber").Append("==").Append("allReceipts.").Append("DepartmentNumber").Append(" or (topFlopTable.innerDepartmentNumber is null and allReceipts.").Append("DepartmentNumber").Append(" is null))").Append(")");
            selectStatement.Append(" ");
            selectStatement.Append(whereExpressionArticleDepartmentOnInvoice);
            selectStatement.Append(" group by ");
            selectStatement.Append("allReceipts.").Append("ArticleNumber").Append(",").Append("allReceipts.").Append("DepartmentNumber").Append(",");
            selectStatement.Append("strftime('").Append(getStrftimeMask(timeIndex)).Append("',").Append("Timestamp").Append(")");
            // The ties on total are broken by ArticleNumber, DepartmentNumber and Timestamp. This
            // keeps all rows of one article or department next to each other and sorted by time.
            // 'getTopsOrFlops(...)' relies on this to group consecutive rows into one entry and to
            // merge week '0' into the preceding week.
            selectStatement.Append(" order by total ");
            selectStatement.Append((topOrFlop == TopOrFlop.TOP) ? "desc" : "asc"); //'desc' - highest value first, 'asc' - lowest value first
            selectStatement.Append(", ").Append("ArticleNumber").Append(" asc, ").Append("DepartmentNumber").Append(" asc, ").Append("Timestamp").Append(" asc");

            return selectStatement.ToString();
        }

        /// <summary>
        /// Parses strings containing 'yyyy-Www' into 'yyyy' and 'Www', whereby the 'Www' is zero based.
        /// </summary>
        /// <param name="dateTimeString">DateTime string containing 'yyyy-Www'.</param>
        /// <param name="year">'yyyy'</param>
        /// <param name="week">'Www', zero based, caused by the 'strftime' SQLite helper function.</param>
        private static void parseDateTimeStringWithWeekToWeekAndYear(string dateTimeString, out int year, out int week)
        {
            // '2010-W05' splits into '2010' and '05', giving year 2010 and week 5. Any other shape
            // throws 'DbHelperException'.
            string[] seperation = dateTimeString.Split(new string[] { "-W" }, StringSplitOptions.None);
            if (seperation.Length == 2)
            {
                if (!int.TryParse(seperation[0], out year))
                    throw new DbHelperException("Unable to parse date string, format 'yyyy-Www' required, actual string: '" + dateTimeString + "'");
                if (!int.TryParse(seperation[1], out week))
                    throw new DbHelperException("Unable to parse date string, format 'yyyy-Www' required, actual string: '" + dateTimeString + "'");
            }
            else
                throw new DbHelperException("Unable to parse date string, format 'yyyy-Www' required, actual string: '" + dateTimeString + "'");
        }

        /// <summary>
        /// Receives a week description like '2010-W01' '2010-W02' and adds the entry with the first day of that week as 'DateTime'.
        /// 
        /// The days of a year before its first Monday belong to week '0' of that year. Week '0' is mapped onto the same first day as the last
        /// week of the previous year, so an entry of week '0' that matches the date of the last entry is summed up into that last entry.
        /// 
        /// In case whenever 'Top/Flop' calculations relate to 'yyyy-Www', the users should watch out especially for the first days of 'yyyy' years
        /// as they can fall into the last week of 'yyyy-1'.
        /// </summary>
        /// <param name="currentArticle">The top/flop the entry is added to.</param>
        /// <param name="dateTimeString">Week string in the format 'yyyy-Www'.</param>
        /// <param name="sumQuantity">The summed up quantity of the week.</param>
        /// <param name="sumAmount">The summed up amount of the week.</param>
        private static void addEntryToCurrentArticleWithSpecificWeekCalculation(TopsFlops currentArticle, string dateTimeString, double sumQuantity, double sumAmount)
        {
            int year, week;
            // Throws 'DbHelperException' if the string is not in the 'yyyy-Www' form.
            parseDateTimeStringWithWeekToWeekAndYear(dateTimeString, out year, out week);
            //add the first day of each 'week' element, also if 'week' is '0'
            DateTimeObject dateTimeObject = DateTimeObjectFactory.createNewDateTimeObject(getDateOfFirstDayOfWeek(year, week));
            // Week '0' and the last week of the previous year can map onto the same Monday. The
            // merge only happens when that entry is the last one added, which the ascending
            // Timestamp order within one article guarantees.
            if (week == 0)
            {
                //at first try to locate elements inside the list, setup by the previous 'SELECT' statement
                if (currentArticle.NumberOfEntries > 0)
                {
                    DateTimeObject dateTimeObjectLast = currentArticle.getDate(currentArticle.NumberOfEntries - 1);
                    if (dateTimeObjectLast.Equals(dateTimeObject))
                    {
                        sumQuantity += currentArticle.getSumQuantity(currentArticle.NumberOfEntries - 1);
                        sumAmount += currentArticle.getSumAmount(currentArticle.NumberOfEntries - 1);
                        // The merged sums replace the last entry instead of adding a second entry
                        // for the same Monday.
                        currentArticle.setEntry(currentArticle.NumberOfEntries - 1, dateTimeObject, sumQuantity, sumAmount);
                    }
                    else
                        currentArticle.addEntry(dateTimeObject, sumQuantity, sumAmount);
                }
                else
                    currentArticle.addEntry(dateTimeObject, sumQuantity, sumAmount);
            }
            else
                currentArticle.addEntry(dateTimeObject, sumQuantity, sumAmount);
        }

        /// <summary>
        /// Returns the 'DateTime' of the first day (Monday) within the requested week,
        /// NOT following the regular 'System.DayOfWeek' Enum declarations 'Sunday = 0'.
        /// </summary>
        /// <param name="year">The requested year.</param>
        /// <param name="week">The requested week.</param>
        /// <returns>The first day 'DateTime' of the requested week.</returns>
        private static System.DateTime getDateOfFirstDayOfWeek(int year, int week)
        {
            // Week '1' starts on the first Monday of the year and week '0' seven days earlier. For
            // a year starting on a Friday, the first Monday is day 4, week '2' starts on day 11,
            // and week '0' starts three days before the year begins.
            System.DateTime jan1 = new System.DateTime(year, 1, 1);
            while (jan1.DayOfWeek != System.DayOfWeek.Monday)
                jan1 = jan1.AddDays(1);
            jan1 = jan1.AddDays((week - 1) * 7);
            return jan1;
        }

        /// <summary>
        /// Creates a database structure containing the application version which was used to open a file. The function writes the version
        /// as well as a timestamp together with a unique constraint in the database.
        /// </summary>
        /// <param name="connection">'SQLite' open connection.</param>
        private static void tryToInsertFirstCreateAccessTimestampIntoDatabase(SQLiteConnection connection)
        {
            //create a table for access timestamps, so it can be evaluated at which time the database has been accessed at the first time
            //by each application version; the initial timestamp will never be updated
            StringBuilder createStatement = new StringBuilder();
            createStatement.Append("create table if not exists first_create_access (");
            createStatement.Append("name varchar(100),");
            createStatement.Append("majorVersion integer,");
            createStatement.Append("minorVersion integer,");
            createStatement.Append("revisionVersion integer,");
            createStatement.Append("buildVersion integer,");
            createStatement.Append("firstCreateAccess timestamp,"); //the function 'CURRENT_TIMESTAMP' will be used to initialize this value as stated below
            createStatement.Append("unique(name, majorVersion, minorVersion, revisionVersion, buildVersion))");
            SQLiteCommand command = connection.CreateCommand();
            command.CommandText = createStatement.ToString();
            logger.Debug("tryToInsertFirstCreateAccessTimestampIntoDatabase: exec SQL: " + command.CommandText);
            command.ExecuteNonQuery();

            //update the database entry
            command = connection.CreateCommand();
            // Because of the unique constraint, 'insert or ignore' writes the timestamp only at
            // the first open per product and version. Later opens leave it untouched.
            command.CommandText = "insert or ignore into first_create_access (name, majorVersion, minorVersion, revisionVersion, buildVersion, firstCreateAccess) values(@Name, @MajorVersion, @MinorVersion, @RevisionVersion, @BuildVersion, CURRENT_TIMESTAMP)";
            command.Parameters.AddWithValue("@Name", AppInfo.AssemblyProduct);
            command.Parameters.AddWithValue("@MajorVersion", AppInfo.AssemblyVersion.Major);
            command.Parameters.AddWithValue("@MinorVersion", AppInfo.AssemblyVersion.Minor);
            command.Parameters.AddWithValue("@RevisionVersion", AppInfo.AssemblyVersion.Revision);
            command.Parameters.AddWithValue("@BuildVersion", AppInfo.AssemblyVersion.Build);
            logger.Debug("tryToInsertFirstCreateAccessTimestampIntoDatabase: exec SQL: " + command.CommandText);
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Creates the flag specific aggregated table out of the same code, was used in more than one interface. The code might be limited
        /// with optional demo limit check.
        /// </summary>
        /// <param name="limit">Additional condition, may be 'null'.</param>
        /// <param name="completeWhereExpression">Where expression.</param>
        /// <returns>The aggregated table on request, including demo limit, as single 'from clause'.</returns>
        private static string createDemoFlagSpecificAggregatedTable(int? limit, string completeWhereExpression)
        {
            StringBuilder selectStatement = new StringBuilder();
            if (limit != null)
            {
                selectStatement.Append("(select * from ").Append(RECEIPT_VIEW_NAME).Append(" natural join ").Append(RECEIPT_LINE_VIEW_NAME);
                selectStatement.Append(" ").Append(completeWhereExpression);
                selectStatement.Append(" limit ").Append(limit).Append(")");
            }
            else
            {
                selectStatement.Append(RECEIPT_VIEW_NAME).Append(" natural join ").Append(RECEIPT_LINE_VIEW_NAME);
            }
            return selectStatement.ToString();
        }
        #endregion

        #region interface
        /// <summary>
        /// Opens the database and creates the required tables if not existing.
        /// </summary>
        /// <param name="dataSource">Database storage location.</param>
        /// <returns>Open database connection.</returns>
        public static SQLiteConnection openDbConnection(string dataSource)
        {
            SQLiteConnection connection = new SQLiteConnection();
            connection.ConnectionString = "Data Source=" + dataSource;
            connection.Open();

            // The schema must exist before any other function of this class is used, so it is
            // created here before the connection is handed out.
            createNewTablesIfNotExists(connection);

            return connection;
        }

        /// <summary>
        /// Simple read operation creating the list of application versions, by which the database has been accessed.
        /// </summary>
        /// <param name="connection">'SQLite' open connection.</param>
        /// <returns>List containing already created Access executable Version/DateTime pairs.</returns>
        public static List<CreateAccessVersion> getCreateAccessVersions(SQLiteConnection connection)
        {
            List<CreateAccessVersion> createAccessVersionList = new List<CreateAccessVersion>();
            SQLiteCommand command = connection.CreateCommand();
            command.CommandText = "select name, majorVersion, minorVersion, revisionVersion, buildVersion, firstCreateAccess from first_create_access";

            SQLiteDataReader reader = null;
            try
            {
                logger.Debug("getCreateAccessVersions: exec SQL: " + command.CommandText);
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        CreateAccessVersion createAccessVersion = new CreateAccessVersion();
                        createAccessVersion.name = reader.GetString(0);
                        createAccessVersion.majorVersion = reader.GetInt32(1);
                        createAccessVersion.minorVersion = reader.GetInt32(2);
                        createAccessVersion.revisionVersion = reader.GetInt32(3);
                        createAccessVersion.buildVersion = reader.GetInt32(4);
                        createAccessVersion.timestamp = reader.GetDateTime(5);
                        createAccessVersionList.Add(createAccessVersion);
                    }
                }
            }
            finally
            {
                // The reader is closed even when reading a row fails.
                if (reader != null && !reader.IsClosed)
                    reader.Close();
            }

            return createAccessVersionList;
        }

        /// <summary>
        /// Inserts the read receipt lines into the database within a single transaction.
        /// 
        /// * For each line the 'receiptId' is determined by 'RegisterSerialNumber', 'Timestamp' and 'ReceiptNumber'; if the receipt does not
        /// exist yet, the receipt header is inserted first.
        /// * If the invoice type of the line differs from the one stored for the receipt, the receipt is updated.
        /// * On any failure the transaction is rolled back and the exception is passed on.
        /// </summary>
        /// <param name="connection">Opened database connection to the current database.</param>
        /// <param name="record">The read receipt line(s), collected into a list.</param>
        /// <param name="ignoreOnConflict">Whether lines already existing in the database are ignored instead of causing a failure.</param>
        public static void putRecordIntoDb(SQLiteConnection connection, List<EJournalElement> record, bool ignoreOnConflict)
        {
            //open transaction, so that everything will be written as fast as possible
            SQLiteCommand beginStatement = connection.CreateCommand();
            // All lines of one record are written in one transaction, so a failure leaves none of
            // them in the database.
            beginStatement.CommandText = "begin transaction";

            //close transaction, so that everything will be written as fast as possible
            SQLiteCommand commitStatement = connection.CreateCommand();
            commitStatement.CommandText = "commit transaction";

            //as SQL can only compare single values, we use the following helper statement, retrieving the 'receiptId' upon request
            SQLiteCommand selectReceiptIdStatement = connection.CreateCommand();
            StringBuilder selectReceiptIdString = new StringBuilder();
            selectReceiptIdString.Append("select receiptId as 'receiptId', invoiceType as 'invoiceType' from receipt where ");
            selectReceiptIdString.Append("RegisterSerialNumber").Append("==@RegisterSerialNumber and ");
            selectReceiptIdString.Append("Timestamp").Append("==@Date and ");
            selectReceiptIdString.Append("ReceiptNumber").Append("==@ReceiptNumber");
            selectReceiptIdStatement.CommandText = selectReceiptIdString.ToString();
            logger.Debug("putRecordIntoDb: prepare SQL: " + selectReceiptIdStatement.CommandText);
            SQLiteParameter selectReceiptIdRegisterSerialNumberParameter = selectReceiptIdStatement.Parameters.Add("@RegisterSerialNumber", DbType.String);
            SQLiteParameter selectReceiptIdDateParameter = selectReceiptIdStatement.Parameters.Add("@Date", DbType.DateTime);
            SQLiteParameter selectReceiptIdReceiptNumberParameter = selectReceiptIdStatement.Parameters.Add("@ReceiptNumber", DbType.Int32);

            //as SQL can only compare single values, we use the following helper statement, inserting the receipt header from the lines including data from several of them
            SQLiteCommand insertReceiptStatement = connection.CreateCommand();
            insertReceiptStatement.CommandText = "insert into receipt values(null, @InvoiceType, @RegisterSerialNumber, @RegisterNumber, @Date, @ReceiptNumber, @BalanceInvoiceNumber, @BalanceType, @BalanceNumber)";
            logger.Debug("putRecordIntoDb: prepare SQL: " + insertReceiptStatement.CommandText);
            SQLiteParameter insertReceiptInvoiceTypeParameter = insertReceiptStatement.Parameters.Add("@InvoiceType", DbType.Int16);
            SQLiteParameter insertReceiptRegisterSerialNumberParameter = insertReceiptStatement.Parameters.Add("@RegisterSerialNumber", DbType.String);
            SQLiteParameter insertReceiptRegisterNumberParameter = insertReceiptStatement.Parameters.Add("@RegisterNumber", DbType.Int64);
            SQLiteParameter insertReceiptDateParameter = insertReceiptStatement.Parameters.Add("@Date", DbType.DateTime);
            SQLiteParameter insertReceiptReceiptNumberParameter = insertReceiptStatement.Parameters.Add("@ReceiptNumber", DbType.Int32);
            SQLiteParameter insertReceiptBalanceInvoiceNumberParameter = insertReceiptStatement.Parameters.Add("@BalanceInvoiceNumber", DbType.Int32);
            SQLiteParameter insertReceiptBalanceTypeParameter = insertReceiptStatement.Parameters.Add("@BalanceType", DbType.Int16);
            SQLiteParameter insertReceiptBalanceNumberParameter = insertReceiptStatement.Parameters.Add("@BalanceNumber", DbType.String);

            //as SQL can only compare single values, we use the following helper statement, inserting the receipt lines
            SQLiteCommand insertReceiptLinesStatement = connection.CreateCommand();
            StringBuilder insertReceiptLinesString = new StringBuilder();
            insertReceiptLinesString.Append("insert ");
            if (ignoreOnConflict)
                insertReceiptLinesString.Append("or ignore ");
            insertReceiptLinesString.Append("into receipt_line values(@ReceiptId, @RecordNumber, @SalespersonNumber, @ClerkNumber, @FunctionType, @FunctionNumber, @FunctionText, @Quantity, @Amount)");
            insertReceiptLinesStatement.CommandText = insertReceiptLinesString.ToString();
            logger.Debug("putRecordIntoDb: prepare SQL: " + insertReceiptLinesStatement.CommandText);
            SQLiteParameter insertReceiptLineReceiptIdParameter = insertReceiptLinesStatement.Parameters.Add("@ReceiptId", DbType.Int64);
            SQLiteParameter insertReceiptLineRecordNumberParameter = insertReceiptLinesStatement.Parameters.Add("@RecordNumber", DbType.Int64);
            SQLiteParameter insertReceiptLineSalespersonNumberParameter = insertReceiptLinesStatement.Parameters.Add("@SalespersonNumber", DbType.Int16);
            SQLiteParameter insertReceiptLineClerkParameter = insertReceiptLinesStatement.Parameters.Add("@ClerkNumber", DbType.Int16);
            SQLiteParameter insertReceiptLineFunctionTypeParameter = insertReceiptLinesStatement.Parameters.Add("@FunctionType", DbType.Int32);
            SQLiteParameter insertReceiptLineFunctionNumberParameter = insertReceiptLinesStatement.Parameters.Add("@FunctionNumber", DbType.Int64);
            SQLiteParameter insertReceiptLineFunctionTextParameter = insertReceiptLinesStatement.Parameters.Add("@FunctionText", DbType.String);
            SQLiteParameter insertReceiptLineQuantityParameter = insertReceiptLinesStatement.Parameters.Add("@Quantity", DbType.Double);
            SQLiteParameter insertReceiptLineAmountParameter = insertReceiptLinesStatement.Parameters.Add("@Amount", DbType.Double);

            //as SQL can only compare single values, we use the following helper statement, updating the receipt (header) values
            SQLiteCommand updateReceiptStatement = connection.CreateCommand();
            updateReceiptStatement.CommandText = "update receipt set invoiceType=@InvoiceType where receiptId==@ReceiptId";
            logger.Debug("putRecordIntoDb: prepare SQL: " + updateReceiptStatement.CommandText);
            SQLiteParameter updateReceiptInvoiceTypeParameter = updateReceiptStatement.Parameters.Add("@InvoiceType", DbType.Int16);
            SQLiteParameter updateReceiptReceiptIdParameter = updateReceiptStatement.Parameters.Add("@ReceiptId", DbType.Int64);

            try
            {
                logger.Debug("putRecordIntoDb: exec SQL (inserts, updates etc. itself are NOT logged): " + beginStatement.CommandText);
                beginStatement.ExecuteNonQuery();

                //write all the lines
                foreach (EJournalElement line in record)
                {
                    //firstly try to determine the 'receiptId'
                    selectReceiptIdRegisterSerialNumberParameter.Value = line.registerSerialNumber;
                    selectReceiptIdDateParameter.Value = line.date;
                    selectReceiptIdReceiptNumberParameter.Value = line.receipt;
                    SQLiteDataReader reader = null;
                    // Stays 0 only until the lookup or the insert below succeeds. Otherwise an
                    // exception leaves the loop.
                    Int64 receiptId = 0;
                    int readInvoiceType;
                    try
                    {
                        reader = selectReceiptIdStatement.ExecuteReader();
                        if (reader.Read())
                        {
                            receiptId = reader.GetInt64(0);
                            // The stored invoice type is compared below with the type of the
                            // current line.
                            readInvoiceType = reader.GetInt16(1);
                        }
                        else
                        {
                            //the receipt was not in the database before, insert the header now
                            insertReceiptInvoiceTypeParameter.Value = line.invoiceType;
                            insertReceiptRegisterSerialNumberParameter.Value = line.registerSerialNumber;
                            insertReceiptRegisterNumberParameter.Value = line.registerNumber;
                            insertReceiptDateParameter.Value = line.date;
                            insertReceiptReceiptNumberParameter.Value = line.receipt;
                            insertReceiptBalanceInvoiceNumberParameter.Value = line.balanceInvoiceNumber;
                            insertReceiptBalanceTypeParameter.Value = line.balanceType;
                            insertReceiptBalanceNumberParameter.Value = line.balanceNumber;
                            // The header is built from the first line of a receipt that is not yet
                            // stored. Later lines of the same receipt only update its invoice
                            // type.
                            insertReceiptStatement.ExecuteNonQuery();

                            //try to determine the auto generated receiptId for our receipt - close the open reader before
                            reader.Close();
                            reader = selectReceiptIdStatement.ExecuteReader();
                            if (reader.Read())
                            {
                                receiptId = reader.GetInt64(0);
                                readInvoiceType = reader.GetInt16(1);
                            }
                            else
                            {
                                // Thrown inside the transaction, so the catch below rolls back
                                // everything written so far.
                                throw new Exception("Could not find the receipt id in the database, even so it should be there.");
                            }
                        }
                    }
                    finally
                    {
                        //close any previously opened reader
                        if (reader != null)
                            reader.Close();
                    }

                    //secondly insert the read line
                    insertReceiptLineReceiptIdParameter.Value = receiptId;
                    insertReceiptLineRecordNumberParameter.Value = line.recordNumber;
                    insertReceiptLineSalespersonNumberParameter.Value = line.salespersonNumber;
                    insertReceiptLineClerkParameter.Value = line.clerk;
                    insertReceiptLineFunctionTypeParameter.Value = line.functionType;
                    insertReceiptLineFunctionNumberParameter.Value = line.functionNumber;
                    insertReceiptLineFunctionTextParameter.Value = line.functionText;
                    insertReceiptLineQuantityParameter.Value = line.quantity;
                    insertReceiptLineAmountParameter.Value = line.amount;

                    //update the receipt invoice type if necessary
                    if ((int)line.invoiceType != readInvoiceType)
                    {
                        updateReceiptInvoiceTypeParameter.Value = line.invoiceType;
                        updateReceiptReceiptIdParameter.Value = receiptId;
                        updateReceiptStatement.ExecuteNonQuery();
                    }

                    // The line is inserted only after the receiptId is known and the header
                    // exists, which the foreign key reference requires.
                    insertReceiptLinesStatement.ExecuteNonQuery();
                }

                logger.Debug("putRecordIntoDb: exec SQL: " + commitStatement.CommandText);
                commitStatement.ExecuteNonQuery();
            }
            catch (Exception )
            {
                // The transaction is rolled back before the exception is passed on. If the
                // rollback itself fails, its exception replaces the original one.
                SQLiteCommand rollBackStatement = connection.CreateCommand();
                rollBackStatement.CommandText = "rollback transaction";
                logger.Debug("putRecordIntoDb: exec SQL: " + rollBackStatement.CommandText);
                rollBackStatement.ExecuteNonQuery();
                throw;
            }
        }

        /// <summary>
        /// Queries the database for the appropriate data.
        /// </summary>
        /// <param name="connection">Opened database connection to the current database.</param>
        /// <param name="whereExpression">Is the 'whereExpression' generated in 'MainWindow::onUpdateStatistics(...)' and can contain complex SQLite statements or 'null'/'length==0'.</param>
        /// <param name="miniStatisticsWhereExpression">Applies generated in 'MainWindow::onUpdateStatistics(...)'.</param>
        /// <param name="sumLines">Returns the number of received lines from the database matching the 'whereExpression' and 'miniStatisticsWhereExpression'.</param>
        /// <param name="avgQuantity">Returns the average quantity value of all lines from the database matching the 'whereExpression' and 'miniStatisticsWhereExpression'.</param>
        /// <param name="avgAmount">Returns the average amount value of all lines from the database matching the 'whereExpression' and 'miniStatisticsWhereExpression'.</param>
        /// <param name="sumReceipts">Returns the number of receipts, constructed from the received lines from the database matching the 'whereExpression' and 'miniStatisticsWhereExpression'.</param>
        /// <param name="avgQuantityPerReceipt">Returns the average quantity/receipt of the receipts constructed from the received lines from the database matching the 'whereExpression' and 'miniStatisticsWhereExpression'.</param>
        /// <param name="avgAmountPerReceipt">Returns the average amount/receipt of the receipts constructed from the received lines from the database matching the 'whereExpression' and 'miniStatisticsWhereExpression'.</param>
        /// <param name="sumQuantity">Returns the 'quantity summarization' of all lines from the database matching the 'whereExpression' and 'miniStatisticsWhereExpression'.</param>
        /// <param name="sumAmount">Returns the 'amount summarization' of all lines from the database matching the 'whereExpression' and 'miniStatisticsWhereExpression'.</param>
        /// <param name="showAllLines">Whether to show all lines (true) or just lines containing function numbers (false). See 'createGeneralReducingWhereExpression(...)' for further details.</param>
        /// <param name="showAllParameters">Whether to minimize the columns presented in the grid (false) or to ignore column reduction (true) as sample to show 'INVOICE TYPE'.</param>
        /// <param name="limit">Limitation of database elements before calculation itself, may be 'null'.</param>
        /// <returns>Completely filled 'DataTable' within limit if assigned and matching the 'whereExpression'.</returns>
        public static DataTable getRecordFromDb(SQLiteConnection connection, string whereExpression, string miniStatisticsWhereExpression, out long sumLines, out double avgQuantity, out double avgAmount, out int sumReceipts, out double avgQuantityPerReceipt, out double avgAmountPerReceipt, out double sumQuantity, out double sumAmount, bool showAllLines = false, bool showAllParameters = false, int? limit = null)
        {
            //open transaction, so that everything will be as fast as possible
            SQLiteCommand beginStatement = connection.CreateCommand();
            beginStatement.CommandText = "begin transaction";

            //close transaction, so that everything will be as fast as possible
            SQLiteCommand endStatement = connection.CreateCommand();
            endStatement.CommandText = "commit transaction";

            sumLines = 0;
            avgQuantity = 0.0;
            avgAmount = 0.0;
            sumReceipts = 0;
            avgQuantityPerReceipt = 0.0; 
            avgAmountPerReceipt = 0.0;
            sumQuantity = 0.0;
            sumAmount = 0.0;

            //prepare the return table
            DataTable table = new DataTable();

            //prepare the 'where' expressions for the main and the mini statistics below
            StringBuilder whereExpressionBuilder = new StringBuilder();
            // With 'showAllLines', only the caller's condition filters. Otherwise text-only lines
            // are removed as well.
            if (showAllLines)
            {
                if (whereExpression != null && whereExpression.Length > 0)
                    whereExpressionBuilder.Append("where (").Append(whereExpression).Append(")");
            }
            else
            {
                List<string> whereExpressionList = new List<string>();
                whereExpressionList.Add(whereExpression);
                whereExpressionBuilder.Append(createGeneralReducingWhereExpression(whereExpressionList));
            }
            string whereExpressionFunctionTypeAvailable = whereExpressionBuilder.ToString();

            whereExpressionBuilder = new StringBuilder();
            // 'miniStatisticsWhereExpression' must not be null, since its Length is read directly.
            if (showAllLines && miniStatisticsWhereExpression.Length == 0)
            {
                if (whereExpression != null && whereExpression.Length > 0)
                    whereExpressionBuilder.Append("where (").Append(whereExpression).Append(")");
            }
            else
            {
                List<string> whereExpressionList = new List<string>();
                // With no mini statistics expression, the condition '0' is added. Then no row
                // matches, and every mini statistics value stays at zero. The exception is
                // 'showAllLines', which takes the branch above instead.
                whereExpressionList.Add((miniStatisticsWhereExpression.Length > 0) ? (miniStatisticsWhereExpression) : "0");
                whereExpressionList.Add(whereExpression);
                whereExpressionBuilder.Append(createGeneralReducingWhereExpression(whereExpressionList));
            }
            string whereExpressionFunctionTypeAvailableWithMiniStatistics = whereExpressionBuilder.ToString();

            //the main query statement containing the main table
            StringBuilder queryStatement = new StringBuilder();
            queryStatement.Append("select ");
            queryStatement.Append("invoiceType").Append(", ");
            queryStatement.Append("RegisterSerialNumber").Append(" as '").Append("RegisterSerialNumber").Append("', ");
            // Keeps the last two digits, e.g. 1203 gives 3.
            queryStatement.Append("RegisterNumber").Append(" % 100 as '").Append("SoleRegisterNumber").Append("', ");
            queryStatement.Append("Timestamp").Append(" as '").Append("Timestamp").Append("', ");
            queryStatement.Append("ReceiptNumber").Append(" as '").Append("ReceiptNumber").Append("', ");
            queryStatement.Append("BalanceInvoiceNumber").Append(" as '").Append("BalanceInvoiceNumber").Append("', ");
            queryStatement.Append("BalanceType").Append(" as '").Append("BalanceType").Append("', ");
            queryStatement.Append("BalanceNumber").Append(" as '").Append("BalanceNumber").Append("', ");
            queryStatement.Append("ClerkNumber").Append(" as '").Append("ClerkNumber").Append("', ");
            queryStatement.Append("SalespersonNumber").Append(" as '").Append("SalespersonNumber").Append("', ");
            queryStatement.Append("ArticleNumber").Append(", ");
            queryStatement.Append("DepartmentNumber").Append(", ");
            queryStatement.Append("ModifierNumber").Append(", ");
            queryStatement.Append("DiscountNumber").Append(", ");
            queryStatement.Append("CorrectionNumber").Append(", ");
            queryStatement.Append("TenderNumber").Append(", ");
            queryStatement.Append("PoRaNumber").Append(", ");
            queryStatement.Append("FunctionText").Append(" as '").Append("FunctionText").Append("', ");
            queryStatement.Append("Quantity").Append(" as '").Append("Quantity").Append("', ");
            queryStatement.Append("Amount").Append(" as '").Append("Amount").Append("' ");
            if (showAllParameters)
            {
                //visualize more parameters as well
                queryStatement.Append(", ");
                queryStatement.Append("invoiceType").Append(" as 'INVOICE TYPE', ");
                queryStatement.Append("RecordNumber").Append(" as '").Append("RecordNumber").Append("', ");
                queryStatement.Append("RegisterNumber").Append(" as '").Append("RegisterNumber").Append("', ");
                queryStatement.Append("SecondsOfDay").Append(" as '").Append("SecondsOfDay").Append("', ");
                queryStatement.Append("FunctionType").Append(" as '").Append("FunctionType").Append("', ");
                queryStatement.Append("FunctionNumber").Append(" as '").Append("FunctionNumber").Append("' ");
            }
            // With a limit, the where expression is applied inside the limited subquery and again
            // outside. Without a limit, it is applied only outside.
            queryStatement.Append(" from ").Append(createDemoFlagSpecificAggregatedTable(limit, whereExpressionFunctionTypeAvailable));
            queryStatement.Append(" ");
            queryStatement.Append(whereExpressionFunctionTypeAvailable);
            string queryStatementFinal = queryStatement.ToString();

            //the main query statement containing the mini statistics above the main table
            queryStatement = new StringBuilder();
            queryStatement.Append("select count(*), sum(");
            // Quantities are scaled by 1000 before summing and divided back afterwards.
            queryStatement.Append("Quantity").Append("*1000)/1000 as 'sumQuantity'"); //original value would be like 12.000000000000019
            queryStatement.Append(", sum(");
            queryStatement.Append("Amount").Append("*1000)/1000 as 'sumAmount'");
            queryStatement.Append(", count(distinct ");
            // Receipts are counted by their id, so equal numbers from different registers or
            // times count apart.
            queryStatement.Append("receiptId").Append(" ) as 'sumReceipts'");
            queryStatement.Append(", avg(");
            queryStatement.Append("Quantity").Append("*1000)/1000 as 'avgQty'");
            queryStatement.Append(", avg(");
            queryStatement.Append("Amount").Append("*1000)/1000 as 'avgArticles'");
            queryStatement.Append(" from ").Append(createDemoFlagSpecificAggregatedTable(limit, whereExpressionFunctionTypeAvailable));
            queryStatement.Append(" ");
            queryStatement.Append(whereExpressionFunctionTypeAvailableWithMiniStatistics);
            string queryStatementFinalWithMiniStatistics = queryStatement.ToString();

            long estimatedMemoryMb = 0;
            bool transactionBegun = false;
            try
            {
                //query the mini statistics
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = queryStatementFinalWithMiniStatistics;
                logger.Debug("getRecordFromDb: exec SQL: " + command.CommandText);
                SQLiteDataReader readerMiniStatistics = command.ExecuteReader();
                if (readerMiniStatistics.Read())
                {
                    // count(*) is always returned, even for zero rows, so this read always finds a
                    // row.
                    sumLines = readerMiniStatistics.GetInt32(0);
                    avgQuantity = 0.0;
                    avgAmount = 0.0;
                    sumReceipts = 0;
                    avgQuantityPerReceipt = 0.0;
                    avgAmountPerReceipt = 0.0;
                    sumQuantity = 0.0;
                    sumAmount = 0.0;

                    /* Fill the variables with the given data. Value remain at their 'initial' value until overwritten by information
                    from database as described. These are taken or calculated in order to match user requests. E.g. in order to avoid cases
                    like a division by '0'. */
                    if (sumLines > 0)
                    {
                        //prerequisite for any other read action is at least 1 line plus the requirement that NOT all values are empty e.g. 'DBNull'

                        //read the 'sum of all quantities'
                        if (!readerMiniStatistics.IsDBNull(1))
                            sumQuantity = readerMiniStatistics.GetDouble(1);

                        //read the 'sum of all amounts'
                        if (!readerMiniStatistics.IsDBNull(2))
                            sumAmount = readerMiniStatistics.GetDouble(2);

                        //read the 'sum of all receipts'
                        if (!readerMiniStatistics.IsDBNull(3))
                            sumReceipts = readerMiniStatistics.GetInt32(3);

                        //read the 'average of all quantities'
                        if (!readerMiniStatistics.IsDBNull(4))
                            avgQuantity = readerMiniStatistics.GetDouble(4);

                        //read the 'average of all amounts'
                        if (!readerMiniStatistics.IsDBNull(5))
                            avgAmount = readerMiniStatistics.GetDouble(5);

                        //calculate the factual 'average of all quantities/amounts per receipt'
                        if (sumReceipts > 0)
                        {
                            // This is the average per receipt, not per line, e.g. 30 pieces on 4
                            // receipts gives 7.5.
                            avgQuantityPerReceipt = (sumQuantity / sumReceipts);
                            avgAmountPerReceipt = (sumAmount / sumReceipts);
                        }
                    }
                }
                // A reader left open keeps its statement, and with it a read lock on the file,
                // after the connection is closed; later writes would find the database locked.
                readerMiniStatistics.Close();

                //prepare a new command for the main table
                command = connection.CreateCommand();
                command.CommandText = queryStatementFinal;

                //finally load the main data table
                logger.Debug("getRecordFromDb: exec SQL: " + beginStatement.CommandText);
                // The transaction covers only the main table load; the finally block below commits
                // it.
                beginStatement.ExecuteNonQuery();
                transactionBegun = true;
                logger.Debug("getRecordFromDb: exec SQL: " + command.CommandText);
                SQLiteDataReader readerMainTable = command.ExecuteReader();

                //give an estimated memory consumption per record
                long bytePerRecord = AppInfo.Is64Bit ? 1000 : 800; //byte
                // This is an estimate of memory per record. With 2,000,000 lines on 64 bit, 1000 *
                // 2000000 / 1048576 + 1 = 1908 MB. The '+1' keeps the request at least 1 MB.
                estimatedMemoryMb = (bytePerRecord * sumLines / 1048576) + 1;
                // Above 512 MB a full collection is forced before reserving memory.
                if (estimatedMemoryMb > 512)
                {
                    //give a manual hint to free memory
                    GC.Collect();
                }
                // 'MemoryFailPoint' throws 'InsufficientMemoryException' before loading if the
                // estimated size cannot be reserved. The outer catch logs the estimate.
                using (new MemoryFailPoint((int)estimatedMemoryMb))
                {
                    try
                    {
                        table.Load(readerMainTable);

                        //the information available as Int64 should now be converted into the 'BalanceType' enum values
                        addBalanceTypeEnumColumnAndRemoveOriginalOnRequest(table, !showAllParameters);
                    }
                    catch (OutOfMemoryException exception)
                    {
                        logger.Error("Out of memory while attempting to load main table; exception: " + exception.ToString());
                        throw exception;
                    }
                }
            }
            catch (InsufficientMemoryException exception)
            {
                logger.Warn("Insufficient memory when loading main table; estimated memory: " + estimatedMemoryMb + " MB; exception: " + exception.ToString());
                throw exception;
            }
            finally
            {
                // A mini statistics query that failed left no transaction to commit.
                if (transactionBegun)
                {
                    logger.Debug("getRecordFromDb: exec SQL: " + endStatement.CommandText);
                    endStatement.ExecuteNonQuery();
                }
            }

            return table;
        }

        /// <summary>
        /// Queries the database for Top/Flop articles depending on the request.
        /// </summary>
        /// <param name="connection">Opened database connection to the current database.</param>
        /// <param name="whereExpression">Is the 'whereExpression' generated in 'MainWindow::onUpdateStatistics(...)' and can contain complex SQLite statements or 'null'/'length==0'.</param>
        /// <param name="quantityOrAmount">If 'QuantityOrAmount = QuantityOrAmount::QUANTITY' the Top is calculated by using '(quantity)'. Otherwise '(amount)' is taken.</param>
        /// <param name="topOrFlop">Whether to query top or flop article numbers up to 'maxArticles'.</param>
        /// <param name="timeIndex">The time index for top or flop articles within 'maxArticles'.</param>
        /// <param name="maxArticles">Requested top/flop maximum articles.</param>
        /// <param name="limit">Limitation of database elements before calculation itself, may be 'null'.</param>
        /// <returns>List of the tops/flops, each containing its entries over the time index.</returns>
        public static List<TopsFlops> getTopsOrFlops(SQLiteConnection connection, string whereExpression, QuantityOrAmount quantityOrAmount, TopOrFlop topOrFlop, TimeIndex timeIndex, int maxArticles, int? limit = null)
        {
            //open transaction, so that everything will be as fast as possible
            SQLiteCommand beginStatement = connection.CreateCommand();
            beginStatement.CommandText = "begin transaction";

            //close transaction, so that everything will be as fast as possible
            SQLiteCommand endStatement = connection.CreateCommand();
            endStatement.CommandText = "commit transaction";

            //prepare the return list
            List<TopsFlops> topsFlopsList = new List<TopsFlops>();

            //prepare the query statement
            SQLiteCommand command = connection.CreateCommand();
            string selectStringFinal = createSelectStatementForGetTopsOrFlopsRequest(whereExpression, quantityOrAmount, topOrFlop, timeIndex, maxArticles, limit);
            // Counting the rows of the same query first gives the size for the memory reservation.
            string selectStringFinalCount = "select count(*) from (" + selectStringFinal + ")"; //used to determine the result size; also used to calculate how much memory should be allocated
            MemoryFailPoint selectMemoryFailPoint = null;
            try
            {
                logger.Debug("getRecordFromDb: exec SQL: " + beginStatement.CommandText);
                beginStatement.ExecuteNonQuery();
                logger.Debug("getRecordFromDb: exec SQL: " + command.CommandText);
                command.CommandText = selectStringFinalCount;
                Int64 countRows = (Int64)command.ExecuteScalar();

                int bytePerRow = 300; //estimated memory per result row
                // 300 bytes per row, e.g. 1,000,000 rows give 300000000 / 1048576 + 1 = 287 MB.
                long estimatedMemoryMb = (bytePerRow * countRows / 1048576) + 1;
                selectMemoryFailPoint = new MemoryFailPoint((int)estimatedMemoryMb);

                command.CommandText = selectStringFinal;
                logger.Debug("getTopsOrFlops: exec SQL: " + command.CommandText);
                SQLiteDataReader reader = command.ExecuteReader();

                TopsFlops currentArticle = null;
                try
                {
                    while (reader.Read())
                    {
                        //read the current entry
                        long? actualArticleNumber = null;
                        if (!reader.IsDBNull(1))
                            actualArticleNumber = reader.GetInt64(1);

                        long? actualDepartmentNumber = null;
                        if (!reader.IsDBNull(2))
                            actualDepartmentNumber = reader.GetInt64(2);

                        // Grouping works only because the query returns rows of one
                        // article/department pair next to each other. Comparing two nullable longs
                        // treats null==null as equal, so department-only rows with a null article
                        // number still group together.
                        if (currentArticle != null &&
                            currentArticle.ArticleNumber == actualArticleNumber &&
                            currentArticle.DepartmentNumber == actualDepartmentNumber)
                        {
                            // nothing to do, another entry of the same top/flop
                        }
                        else
                        {
                            //add the finished top/flop to the list
                            if (currentArticle != null)
                                topsFlopsList.Add(currentArticle);

                            //create a new top/flop
                            currentArticle = new TopsFlops(actualArticleNumber, actualDepartmentNumber, (!reader.IsDBNull(3)) ? (reader.GetString(3)) : (String.Empty));
                        }

                        //now add all entries to the created top/flop
                        if (!(reader.IsDBNull(0) || reader.IsDBNull(4) || reader.IsDBNull(5)))
                        {
                            if (timeIndex == TimeIndex.WEEK)
                            {
                                //see 'addEntryToCurrentArticleWithSpecificWeekCalculation(...)'
                                addEntryToCurrentArticleWithSpecificWeekCalculation(currentArticle, reader.GetString(0), reader.GetDouble(4), reader.GetDouble(5));
                            }
                            else if (timeIndex == TimeIndex.HOUR_OF_DAY)
                            {
                                //x-axis has exactly '24' entries, e.g. 0:00-23:00 unit hours
                                HourOfDay hour = convertDbHourToHourOfDay(reader.GetString(0));
                                currentArticle.addEntry(DateTimeObjectFactory.createNewDateTimeObject(hour), reader.GetDouble(4), reader.GetDouble(5));
                            }
                            else if (timeIndex == TimeIndex.DAY_OF_WEEK)
                            {
                                //x-axis has exactly '7' entries, e.g. System.DayOfWeek.Monday - System.DayOfWeek.Sunday
                                System.DayOfWeek day = convertDbDayOfWeekToDayOfWeekType(reader.GetString(0));
                                currentArticle.addEntry(DateTimeObjectFactory.createNewDateTimeObject(day), reader.GetDouble(4), reader.GetDouble(5));
                            }
                            else if (timeIndex == TimeIndex.MONTH_OF_YEAR)
                            {
                                //x-axis has exactly '12' entries, e.g. Month.January - Month.December
                                Month month = convertDbMonthToMonth(reader.GetString(0));
                                currentArticle.addEntry(DateTimeObjectFactory.createNewDateTimeObject(month), reader.GetDouble(4), reader.GetDouble(5));
                            }
                            else
                            {
                                //just glue all entries together
                                currentArticle.addEntry(DateTimeObjectFactory.createNewDateTimeObject(reader.GetDateTime(0)), reader.GetDouble(4), reader.GetDouble(5));
                            }
                        }
                    }
                }
                catch (InsufficientMemoryException exception)
                {
                    logger.Warn("Out of memory when loading tops/flops table; estimated memory " + estimatedMemoryMb + " MB; exception: " + exception.ToString());
                    throw exception;
                }
                finally
                {
                    //close any previously opened reader
                    if (reader != null && !reader.IsClosed)
                        reader.Close();
                }
                //add the last top/flop
                if (currentArticle != null)
                    topsFlopsList.Add(currentArticle);
            }
            finally
            {
                // The memory reservation is released whether the read succeeded or failed.
                if (selectMemoryFailPoint != null)
                    selectMemoryFailPoint.Dispose();
                logger.Debug("getRecordFromDb: exec SQL: " + endStatement.CommandText);
                endStatement.ExecuteNonQuery();
            }

            return topsFlopsList;
        }

        /// <summary>
        /// Queries the database for the receipt count, item count and amount.
        /// </summary>
        /// <param name="connection">Open connection to the database.</param>
        /// <param name="whereExpression">Is the 'whereExpression' generated in 'MainWindow::onUpdateStatistics(...)' and can contain complex SQLite statements or 'null'/'length==0'.</param>
        /// <param name="timeIndex">The time index for receipt count statistics.</param>
        /// <param name="limit">Limitation of database elements before calculation itself, may be 'null'.</param>
        /// <returns>Completely filled list containing 'DateTimeObjectPair's containing 'ReceiptCountObject's.</returns>
        public static List<DateTimeObjectPair<ReceiptCountObject>> getReceiptCountStatistics(SQLiteConnection connection, string whereExpression, TimeIndex timeIndex, int? limit = null)
        {
            //open transaction, so that everything will be as fast as possible
            SQLiteCommand beginStatement = connection.CreateCommand();
            beginStatement.CommandText = "begin transaction";

            //close transaction, so that everything will be as fast as possible
            SQLiteCommand endStatement = connection.CreateCommand();
            endStatement.CommandText = "commit transaction";

            //prepare the return list
            List<DateTimeObjectPair<ReceiptCountObject>> receiptCountDateTimeList = new List<DateTimeObjectPair<ReceiptCountObject>>();

            //prepare a similar yet different 'whereExpression' as that one already generated for presenting all the information header and stuff
            string whereExpressionArticleDepartmentOnInvoice = createArticleDepartmentOnInvoiceReducingWhereExpression(whereExpression);

            StringBuilder queryStatement = new StringBuilder();
            queryStatement.Append("select ");
            queryStatement.Append("Timestamp").Append(" as ").Append("Timestamp").Append(",");
            queryStatement.Append("count(*) as receiptCount, ");
            queryStatement.Append("sum(sumQuantity) as quantityCount, ");
            queryStatement.Append("sum(sumAmount) as amountCount ");
            queryStatement.Append("from (");
            // The inner query yields one row per receipt with its summed quantity and amount, so
            // the outer count(*) counts receipts, not lines.
            queryStatement.Append("select distinct receiptId as receiptId, ");//using 'distinct' to avoid double counting quantity and amount
            queryStatement.Append("strftime('").Append(getStrftimeMask(timeIndex)).Append("',").Append("Timestamp").Append(")").Append(" as ").Append("Timestamp").Append(",");
            queryStatement.Append("sum(").Append("Quantity").Append(") as sumQuantity, ");
            queryStatement.Append("sum(").Append("Amount").Append(") as sumAmount ");
            if (limit != null)
            {
                queryStatement.Append(" from (select * from ").Append(RECEIPT_LINE_VIEW_NAME).Append(" natural join ").Append(RECEIPT_VIEW_NAME);
                queryStatement.Append(" ").Append(whereExpressionArticleDepartmentOnInvoice);
                queryStatement.Append(" limit ").Append(limit).Append(")");
            }
            else
            {
                queryStatement.Append(" from (").Append(RECEIPT_LINE_VIEW_NAME).Append(" natural join ").Append(RECEIPT_VIEW_NAME).Append(")");
            }
            queryStatement.Append(whereExpressionArticleDepartmentOnInvoice);
            queryStatement.Append(" group by receiptId");
            queryStatement.Append(") as receiptList");
            // Receipts are grouped by the time unit of their header timestamp.
            queryStatement.Append(" group by ").Append("Timestamp");
            queryStatement.Append(" order by ").Append("Timestamp");
            queryStatement.Append(" asc");
            SQLiteCommand command = connection.CreateCommand();
            string selectStringFinal = queryStatement.ToString();
            string selectStringFinalCount = "select count(*) from (" + selectStringFinal + ")"; //used to determine the result size; also used to calculate how much memory should be allocated
            MemoryFailPoint selectMemoryFailPoint = null;
            try
            {
                logger.Debug("getRecordFromDb: exec SQL: " + beginStatement.CommandText);
                beginStatement.ExecuteNonQuery();
                logger.Debug("getRecordFromDb: exec SQL: " + command.CommandText);
                command.CommandText = selectStringFinalCount;
                Int64 countRows = (Int64)command.ExecuteScalar();

                int bytePerRow = 200; //estimated memory per result row
                // 200 bytes per row, e.g. 1,000,000 rows give 191 + 1 = 192 MB.
                long estimatedMemoryMb = (bytePerRow * countRows / 1048576) + 1;
                selectMemoryFailPoint = new MemoryFailPoint((int)estimatedMemoryMb);

                command.CommandText = selectStringFinal;
                logger.Debug("getReceiptCountStatistics: exec SQL: " + command.CommandText);
                SQLiteDataReader reader = command.ExecuteReader();

                try
                {
                    while (reader.Read())
                    {
                        if (!(reader.IsDBNull(0) || reader.IsDBNull(1) || reader.IsDBNull(2) || reader.IsDBNull(3)))
                        {
                            ReceiptCountObject actual = new ReceiptCountObject(reader.GetInt32(1), reader.GetDouble(2), reader.GetDouble(3));
                            if (timeIndex == TimeIndex.WEEK)
                            {
                                int year;
                                int week;
                                parseDateTimeStringWithWeekToWeekAndYear(reader.GetString(0), out year, out week);
                                System.DateTime dayOfFirstWeek = getDateOfFirstDayOfWeek(year, week);
                                // This is the same week '0' merge as for tops/flops. It relies on
                                // the ascending Timestamp order.
                                if (week == 0 && receiptCountDateTimeList.Count > 0 && receiptCountDateTimeList[receiptCountDateTimeList.Count - 1].DateTimeObjectValue.getValue<System.DateTime>().Equals(dayOfFirstWeek))
                                {
                                    DateTimeObjectPair<ReceiptCountObject> last = receiptCountDateTimeList[receiptCountDateTimeList.Count - 1];
                                    receiptCountDateTimeList.RemoveAt(receiptCountDateTimeList.Count - 1);
                                    // The pair is replaced with summed counts rather than changed
                                    // in place.
                                    receiptCountDateTimeList.Add(new DateTimeObjectPair<ReceiptCountObject>(DateTimeObjectFactory.createNewDateTimeObject(dayOfFirstWeek), new ReceiptCountObject(last.ObjValue.ReceiptCount + actual.ReceiptCount, last.ObjValue.QuantityCount + actual.QuantityCount, last.ObjValue.AmountCount + actual.AmountCount)));
                                }
                                else
                                    receiptCountDateTimeList.Add(new DateTimeObjectPair<ReceiptCountObject>(DateTimeObjectFactory.createNewDateTimeObject(dayOfFirstWeek), actual));
                            }
                            else if (timeIndex == TimeIndex.HOUR_OF_DAY)
                            {
                                //x-axis has exactly '24' entries, e.g. 0:00-23:00 unit hours
                                HourOfDay hour = convertDbHourToHourOfDay(reader.GetString(0));
                                receiptCountDateTimeList.Add(new DateTimeObjectPair<ReceiptCountObject>(DateTimeObjectFactory.createNewDateTimeObject(hour), actual));
                            }
                            else if (timeIndex == TimeIndex.DAY_OF_WEEK)
                            {
                                //x-axis has exactly '7' entries, e.g. System.DayOfWeek.Monday - System.DayOfWeek.Sunday
                                System.DayOfWeek day = convertDbDayOfWeekToDayOfWeekType(reader.GetString(0));
                                receiptCountDateTimeList.Add(new DateTimeObjectPair<ReceiptCountObject>(DateTimeObjectFactory.createNewDateTimeObject(day), actual));
                            }
                            else if (timeIndex == TimeIndex.MONTH_OF_YEAR)
                            {
                                //x-axis has exactly '12' entries, e.g. Month.January - Month.December
                                Month month = convertDbMonthToMonth(reader.GetString(0));
                                receiptCountDateTimeList.Add(new DateTimeObjectPair<ReceiptCountObject>(DateTimeObjectFactory.createNewDateTimeObject(month), actual));
                            }
                            else
                            {
                                //just glue all entries together
                                receiptCountDateTimeList.Add(new DateTimeObjectPair<ReceiptCountObject>(DateTimeObjectFactory.createNewDateTimeObject(reader.GetDateTime(0)), actual));
                            }
                        }
                    }
                }
                catch (InsufficientMemoryException exception)
                {
                    logger.Warn("Out of memory when loading tops/flops table; estimated memory " + estimatedMemoryMb + " MB; exception: " + exception.ToString());
                    // On failure, no partial result stays in the list.
                    receiptCountDateTimeList.Clear();
                    throw exception;
                }
                finally
                {
                    if (selectMemoryFailPoint != null)
                        selectMemoryFailPoint.Dispose();
                    if (reader != null && !reader.IsClosed)
                        reader.Close();
                }
            }
            finally
            {
                logger.Debug("getRecordFromDb: exec SQL: " + endStatement.CommandText);
                endStatement.ExecuteNonQuery();
            }
            
            return receiptCountDateTimeList;
        }

        /// <summary>
        /// Queries the minimum and maximum timestamp of all DB entries satisfing the 'whereExpression'. 
        /// </summary>
        /// <param name="connection">Open connection to the database.</param>
        /// <param name="whereExpression">Is the 'whereExpression' generated in 'MainWindow::onUpdateStatistics(...)' and can contain complex SQLite statements or 'null'/'length==0'.</param>
        /// <param name="minimumTimestamp">Out of all 'timestamps' the minimum value satisfing the 'whereExpression'.</param>
        /// <param name="maximumTimestamp">Out of all 'timestamps' the maximum value satisfing the 'whereExpression'.</param>
        /// <returns>'true' if minimum and maximum were found. Otherwise 'false', indicating that both values are empty and can't be interpreted as timestamp.</returns>
        public static bool getMinimumAndMaximumTimestamp(SQLiteConnection connection, string whereExpression, out DateTime minimumTimestamp, out DateTime maximumTimestamp)
        {
            // These values are returned only together with 'false'.
            minimumTimestamp = new DateTime(0);
            maximumTimestamp = new DateTime(0);

            //prepare a similar yet different 'whereExpression' as that one already generated for presenting all the information header and stuff
            string whereExpressionArticleDepartmentOnInvoice = createArticleDepartmentOnInvoiceReducingWhereExpression(whereExpression);

            StringBuilder queryStatement = new StringBuilder();
            queryStatement.Append("select ");
            queryStatement.Append("min(").Append("Timestamp").Append(") as minTimestamp,");
            queryStatement.Append("max(").Append("Timestamp").Append(") as maxTimestamp");
            queryStatement.Append(" from (").Append(RECEIPT_LINE_VIEW_NAME).Append(" natural join ").Append(RECEIPT_VIEW_NAME).Append(")");
            queryStatement.Append(whereExpressionArticleDepartmentOnInvoice);
            SQLiteCommand command = connection.CreateCommand();
            command.CommandText = queryStatement.ToString();
            logger.Debug("getMinimumAndMaximumTimestamp: exec SQL: " + command.CommandText);
            SQLiteDataReader reader = command.ExecuteReader();
            try
            {
                if (reader.Read())
                {
                    // min/max over no rows return null, which is not reported as string, so an
                    // empty result returns 'false'. Timestamps stored as text arrive as string.
                    if (reader.GetFieldType(0).Equals(typeof(string)) && reader.GetFieldType(1).Equals(typeof(string)))
                    {
                        minimumTimestamp = reader.GetDateTime(0);
                        maximumTimestamp = reader.GetDateTime(1);
                        return true;
                    }
                }
            }
            finally
            {
                // The reader is closed on every path, including the early return.
                if (reader != null && !reader.IsClosed)
                    reader.Close();
            }

            return false;
        }

        /// <summary>
        /// Simple struct containing the name, major, minor, revision, build version and first access timestamp read from the database.
        /// </summary>
        public struct CreateAccessVersion
        {
            /// <summary>
            /// Product (application) name.
            /// </summary>
            public string name;

            /// <summary>
            /// e.g. application version number 1.*.*.*.
            /// </summary>
            public int majorVersion;

            /// <summary>
            /// e.g. application version number *.1.*.*.
            /// </summary>
            public int minorVersion;

            /// <summary>
            /// e.g. application version number *.*.1.*.
            /// </summary>
            public int revisionVersion;

            /// <summary>
            /// e.g. application version number *.*.*.1.
            /// </summary>
            public int buildVersion;

            /// <summary>
            /// 'DateTime' object read from the database figuring out the first access and creation date respectively.
            /// </summary>
            public DateTime timestamp;
        }
        #endregion
    }
}
