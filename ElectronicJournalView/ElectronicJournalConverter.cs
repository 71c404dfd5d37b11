using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Reflection;
using log4net;
using System.Globalization;

namespace ElectronicJournalView
{
    /// <summary>
    /// This class implements an converter for a E-Journal file
    /// to an discrete object. 
    /// </summary>
    public class ElectronicJournalConverter
    {
        #region Attributes

        // Description for logging
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(ElectronicJournalConverter));

        /// <summary>
        /// The following offset is used for converting a two digits 
        /// year value to a four digits year value
        /// </summary>
        private const int TWO_DIGITS_YEAR_OFFSET = 2000;

        /// <summary>
        /// Regular expression to verify the string for dd-mm-yyyy format.
        /// </summary>
        private static readonly Regex REGEX_DD_MM_YYYY
            = new Regex(@"^([ 0]?[1-9]|[12]\d|3[01])\-([ 0]?[1-9]|1[0-2])\-(1|2)\d{3}$");
        /// <summary>
        /// Regular expression to verify the string for mm-dd-yyyy format.
        /// </summary>
        private static readonly Regex REGEX_MM_DD_YYYY
            = new Regex(@"^([ 0]?[1-9]|1[0-2])\-([ 0]?[1-9]|[12]\d|3[01])\-(1|2)\d{3}$");
        /// <summary>
        /// Regular expression to verify the string for dd-mm-yy format.
        /// </summary>
        private static readonly Regex REGEX_DD_MM_YY
            = new Regex(@"^([ 0]?[1-9]|[12]\d|3[01])\-([ 0]?[1-9]|1[0-2])\-\d{2}$");
        /// <summary>
        /// Regular expression to verify the string for mm-dd-yy format.
        /// </summary>
        private static readonly Regex REGEX_MM_DD_YY
            = new Regex(@"^([ 0]?[1-9]|1[0-2])\-([ 0]?[1-9]|[12]\d|3[01])\-\d{2}$");
        /// <summary>
        /// Regular expression to verify the string for hh:mm(:ss) format.
        /// </summary>
        private static readonly Regex REGEX_HH_MM_SS
            = new Regex(@"^([ 01]?\d|2[0-3])(:[ 0-5]?\d){1,2}$");
        /// <summary>
        /// Regular expression to verify the string for hh:mm(:ss) AM/PM format.
        /// </summary>
        private static readonly Regex REGEX_HH_MM_SS_AM_PM
            = new Regex(@"^([ 0]?[1-9]|1[0-2])(:[ 0-5]?\d){1,2} ?(am|pm|AM|PM)$");

        #endregion

        #region Methods

        #region public

        /// <summary>
        /// Function to convert an E-Journal line to a discrete object.
        /// </summary>
        /// <param name="eJournalLine">The E-Journal as a string.</param>
        /// <param name="registerSerialNumber">The register serial number.</param>
        /// <param name="functionNumberOnReceiptCancel">
        /// The function number from line with function type 1100, 
        /// if the receipt was canceled. 
        /// </param>
        /// <param name="numberDecimalSeparator">
        /// Decimal separator for this register.
        /// </param>
        /// <param name="numberGroupSeparator">
        /// Thousand separator for this register, if used by register. 
        /// Empty string if no number group separator was used by register.
        /// </param>
        /// <param name="registerDateFormat">Date format for the input file.</param>
        /// <param name="registerTimeFormat">Time format for the input file.</param>
        /// <param name="values">Parameter to store the return discrete values in.</param>
        /// <returns>
        /// TRUE if converter succeed.
        /// FALSE in all other cases.
        /// If the output is FALSE the output argument values
        /// will not be valid!
        /// </returns>
        public static bool convertEJournalLineToDiscreteValues(
            string eJournalLine,
            string registerSerialNumber,
            int functionNumberOnReceiptCancel,
            string numberDecimalSeparator,
            string numberGroupSeparator,
            RegisterDateFormat registerDateFormat,
            RegisterTimeFormat registerTimeFormat,
            out EJournalElement values)
        {
            // The flag is only ever cleared, never set back, so every field below is still parsed
            // and logged even after an earlier one fails; the caller gets one summary line listing
            // every failure.
            bool converted = true;

            // A null line, a line of another type and a line with the wrong field count all fall
            // through to the reset block at the end, which fills every output field and returns
            // false.
            if (eJournalLine != null)
            {
                // Fields are split on every semicolon with no quote handling, so a semicolon
                // inside a quoted text field changes the field count and the line is rejected by
                // the length check below.
                string[] wordsInLine = eJournalLine.Split(';');

                if (wordsInLine.Length > 0)
                {
                    // Only type 103 lines are converted; other types skip the error log and return
                    // false silently.
                    if ((wordsInLine[0]).Trim() == "103")
                    {
                        // Exactly 16 fields are required because indices 1 to 15 are read directly
                        // below; 15 or 17 fields both fail.
                        if (wordsInLine.Length == 16)
                        {
                            // First field of the E-Journal line is only used as line type identifier
                            // To get the 'known' index numbers first index will be skipped
                            // This allows easier checking of object with E-Journal description

                            values.registerSerialNumber = registerSerialNumber == null 
                                ? null 
                                : registerSerialNumber.Trim(new char[] { '"', ' ' });

                            // Convert all fields to type from input value and measure success
                            if (!int.TryParse(wordsInLine[1], out values.recordNumber))
                            {
                                // Parsing continues after a failure so that all bad fields are
                                // logged, not just the first one.
                                converted = false;
                                logger.Error("Unable to parse record number (see next log line for entire journal line)");
                            }

                            if (!int.TryParse(wordsInLine[2], out values.registerNumber))
                            {
                                converted = false;
                                logger.Error("Unable to parse register number (see next log line for entire journal line)");
                            }

                            // Date and time sit in separate fields, 3 and 4, and are combined into
                            // one DateTime. An unknown format enum throws from here instead of
                            // returning false.
                            if (!formatDateTime(wordsInLine[3], wordsInLine[4], registerDateFormat, registerTimeFormat, out values.date))
                            {
                                converted = false;
                                logger.Error("Unable to parse date/time value (see next log line for entire journal line)");
                            }

                            if (!int.TryParse(wordsInLine[5], out values.receipt))
                            {
                                converted = false;
                                logger.Error("Unable to parse receipt number (see next log line for entire journal line)");
                            }

                            // Empty fields are allowed here and become null. The preliminary check
                            // in calculateInvoiceType depends on telling null apart from zero.
                            if (!nullableIntConverter(wordsInLine[6], out values.salespersonNumber))
                            {
                                converted = false;
                                logger.Error("Unable to parse salesperson number (see next log line for entire journal line)");
                            }

                            if (!nullableIntConverter(wordsInLine[7], out values.balanceInvoiceNumber))
                            {
                                converted = false;
                                logger.Error("Unable to parse balance invoice number (see next log line for entire journal line)");
                            }

                            if (!nullableIntConverter(wordsInLine[8], out values.balanceType))
                            {
                                converted = false;
                                logger.Error("Unable to parse balance type (see next log line for entire journal line)");
                            }

                            // Text fields are stripped of surrounding quotes and spaces and are
                            // never rejected.
                            values.balanceNumber = wordsInLine[9].Trim(new char[] { '"', ' ' });

                            if (!int.TryParse(wordsInLine[10], out values.clerk))
                            {
                                converted = false;
                                logger.Error("Unable to parse clerk number (see next log line for entire journal line)");
                            }

                            if (!int.TryParse(wordsInLine[11], out values.functionType))
                            {
                                converted = false;
                                logger.Error("Unable to parse function type (see next log line for entire journal line)");
                            }

                            // The function number is a long, so the int cancel number is widened
                            // when the two are compared in calculateInvoiceType.
                            if (!long.TryParse(wordsInLine[12], out values.functionNumber))
                            {
                                converted = false;
                                logger.Error("Unable to parse function number (see next log line for entire journal line)");
                            }

                            values.functionText = wordsInLine[13].Trim(new char[] { '"', ' ' });

                            // This can throw instead of returning false when the decimal and group
                            // separators are equal.
                            if (!nullableDoubleConverter(wordsInLine[14], numberDecimalSeparator, numberGroupSeparator, out values.quantity))
                            {
                                converted = false;
                                logger.Error("Unable to parse quantity value (see next log line for entire journal line)");
                            }

                            if (!nullableDoubleConverter(wordsInLine[15], numberDecimalSeparator, numberGroupSeparator, out values.amount))
                            {
                                converted = false;
                                logger.Error("Unable to parse amount value (see next log line for entire journal line)");
                            }

                            // Initialize value as unknown invoice type
                            values.invoiceType = EJournalInvoiceType.UNKNOWN;

                            // Calculate the correct invoice status
                            values.invoiceType = calculateInvoiceType(values, functionNumberOnReceiptCancel);

                            // The summary line repeats the formats and separators in use, because
                            // a wrong register setting is the usual reason a whole file fails.
                            if (!converted)
                                logger.Error("Invalid E-Journal line; "
                                    + "DF: " + registerDateFormat.ToString() + "; TF: " + registerTimeFormat.ToString()
                                    + "; DecSep: '" + numberDecimalSeparator + "'; GroupSep: '" + numberGroupSeparator + "'; "
                                    + "(ignoring line): " + eJournalLine);

                            // On a partial failure, values still holds whatever parsed before it;
                            // only this path returns false without resetting the fields.
                            return converted;
                        }
                        else 
                            logger.Error("Invalid E-Journal line, line contains less or more than 16 fields ("
                                + wordsInLine.Length + " fields found); ingoring line: " + eJournalLine);
                    }
                }
            }

            // unknown value or other type of line || more less fields than needed
            values.registerSerialNumber = null;
            // Every out field must be assigned before returning, so all of them get neutral
            // defaults.
            values.recordNumber = 0;
            values.registerNumber = 0;
            // new DateTime() is 0001-01-01 00:00:00, which marks a line that could not be read.
            values.date = new DateTime();
            values.receipt = 0;
            // These are nullable fields, but they are set to 0 rather than null on this path.
            values.salespersonNumber = 0;
            values.balanceInvoiceNumber = 0;
            values.balanceType = 0;
            values.balanceNumber = "";
            values.clerk = 0;
            values.functionType = 0;
            values.functionNumber = 0;
            values.functionText = "";
            values.quantity = 0.0;
            values.amount = 0.0;

            // Initialize value as unknown invoice type
            values.invoiceType = EJournalInvoiceType.UNKNOWN;

            // Reaching this point always means the line was not converted.
            return false;
        }

        /// <summary>
        /// Function to convert an integer value to an know invoice type value.
        /// <see cref="EJournalInvoiceType"/>. 
        /// </summary>
        /// <param name="invoiceTypeInteger">The integer value to convert.</param>
        /// <returns>An 'EJournalInvoiceType' value.</returns>
        public static EJournalInvoiceType eJournalInvoiceConverter(int invoiceTypeInteger)
        {
            // For using XML serialized value 'EJournalInvoiceType'
            if (Enum.IsDefined(typeof(EJournalInvoiceType), invoiceTypeInteger))
                return (EJournalInvoiceType)invoiceTypeInteger;
            else
            {
                // Unknown numbers are logged and mapped to UNKNOWN, so an out-of-range stored
                // value never becomes an undefined enum value.
                logger.Warn(
                    "Unknown invoice status for status number ("
                    + invoiceTypeInteger.ToString() + ").");
            }

            return EJournalInvoiceType.UNKNOWN;
        }

        #endregion

        #region private helper

        /// <summary>
        /// Function to format the input data to valid <see cref="DateTime"/>
        /// formatted object. It supports 4 different input formats. The
        /// allowed regular expression for this 4 formats are:
        /// "dd-mm-yyyy", "mm-dd-yyyy", "dd-mm-yy" and "mm-dd-yy".
        /// In this regular expression "d" or "m" can appear as "0d" or "0m"
        /// or "dd" or "mm". With other words single and double digits are
        /// allowed.
        /// </summary>
        /// <param name="dateString">The string containing the date.</param>
        /// <param name="timeString">The string containing the time.</param>
        /// <param name="registerDateFormat">The date format to format from.</param>
        /// <param name="registerTimeFormat">The time format to format from.</param>
        /// <param name="dateTime">
        /// Parameter to store the converted <see cref="DateTime"/> object.
        /// </param>
        /// <returns>
        /// TRUE if converter succeed.
        /// FALSE in all other cases.
        /// The output value dateTime is invalid if FALSE is returned.
        /// </returns>
        private static bool formatDateTime(
            string dateString, 
            string timeString, 
            RegisterDateFormat registerDateFormat,
            RegisterTimeFormat registerTimeFormat,
            out DateTime dateTime)
        {
            // The error result value to store a failure during format.
            dateTime = new DateTime();

            // Initialize all variable with 'true' for conjunctional value allocation.
            bool converted = true;
            // Zero stays in place for any part a parser does not fill. Month 0 or day 0 makes the
            // DateTime constructor throw, so a failed date still ends in false.
            int year = 0;
            int month = 0;
            int day = 0;
            int hour = 0;
            int minute = 0;
            int second = 0;

            // analyse the date format
            switch (registerDateFormat)
            {
                // parse the strring with right regular expression parameters
                case RegisterDateFormat.dd_mm_yyyy:
                    converted = parseDate_dd_mm_yyyy(dateString, out year, out month, out day);
                    break;
                case RegisterDateFormat.mm_dd_yyyy:
                    converted = parseDate_mm_dd_yyyy(dateString, out year, out month, out day);
                    break;
                case RegisterDateFormat.dd_mm_yy:
                    converted = parseDate_dd_mm_yy(dateString, out year, out month, out day);
                    break;
                case RegisterDateFormat.mm_dd_yy:
                    converted = parseDate_mm_dd_yy(dateString, out year, out month, out day);
                    break;
                default:
                    // An enum value outside the four handled cases is a setup error, so it throws
                    // rather than rejecting a single line.
                    throw new ElectronicJournalConverterException("RegisterDateFormat '" + registerDateFormat + "' is unknown!");
            }

            switch (registerTimeFormat)
            {
                // parse the strring with right regular expression parameters
                case RegisterTimeFormat.hh_mm_ss:
                    // This overwrites the date result, so a bad date with a good time relies on
                    // the zeroed date parts making the constructor below fail.
                    converted = parseTime_hh_mm_ss(timeString, out hour, out minute, out second);
                    break;
                case RegisterTimeFormat.hh_mm_ss_AM_PM:
                    converted = parseTime_hh_mm_ss_AM_PM(timeString, out hour, out minute, out second);
                    break;
                case RegisterTimeFormat.hh_dot_mm:
                    converted = parseTime_hh_mm_ss(timeString.Replace('.', ':'), out hour, out minute, out second);
                    break;
                default:
                    throw new ElectronicJournalConverterException("RegisterTimeFormat '" + registerTimeFormat + "' is unknown!");
            }

            // last step convert 'DateTime' to value object
            // as a kind of safety net if the transformation from string
            // to integer value is somehow invalid
            try
            {
                // The regexes accept day 31 in any month and 29 to 31 in February; the constructor
                // rejects impossible dates such as 31-04-2020.
                dateTime = new DateTime(year, month, day, hour, minute, second);
            }
            catch (ArgumentOutOfRangeException)
            {
                // date and time string is invalid/might be corrupt file/unusable input
                return false;
            }

            return converted;
        }

        private static bool parseDate_dd_mm_yyyy(string dateString, out int year, out int month, out int day)
        {
            year = 0;
            month = 0;
            day = 0;

            // Set the default value is 'true' for easier 'AND'ing of value to 'false'
            bool converted = true;

            // The regex is checked on the trimmed string, but the split below uses the untrimmed
            // one; int.TryParse accepts the surrounding spaces anyway.
            if (!REGEX_DD_MM_YYYY.IsMatch(dateString.Trim()))
                return false;

            // The regex allows a leading space or zero per part, such as " 5-12-2019" or
            // "05-12-2019"; both parse to 5.
            string[] dateArray = dateString.Split(new char[] { '-' });
            if (dateArray.Length < 3)
                return false;

            // Year is the third part in every date format. The "? converted : false" form only
            // ever clears the flag.
            converted = int.TryParse(dateArray[2], out year) ? converted : false;
            converted = int.TryParse(dateArray[1], out month) ? converted : false;
            converted = int.TryParse(dateArray[0], out day) ? converted : false;

            return converted;
        }

        private static bool parseDate_mm_dd_yyyy(string dateString, out int year, out int month, out int day)
        {
            year = 0;
            month = 0;
            day = 0;

            // Set the default value is 'true' for easier 'AND'ing of value to 'false'
            bool converted = true;

            if (!REGEX_MM_DD_YYYY.IsMatch(dateString.Trim()))
                return false;

            string[] dateArray = dateString.Split(new char[] { '-' });
            if (dateArray.Length < 3)
                return false;

            converted = int.TryParse(dateArray[2], out year) ? converted : false;
            // Month comes first and day second in this format.
            converted = int.TryParse(dateArray[0], out month) ? converted : false;
            converted = int.TryParse(dateArray[1], out day) ? converted : false;

            return converted;
        }

        private static bool parseDate_dd_mm_yy(string dateString, out int year, out int month, out int day)
        {
            year = 0;
            month = 0;
            day = 0;

            // Set the default value is 'true' for easier 'AND'ing of value to 'false'
            bool converted = true;

            if (!REGEX_DD_MM_YY.IsMatch(dateString.Trim()))
                return false;

            string[] dateArray = dateString.Split(new char[] { '-' });
            if (dateArray.Length < 3)
                return false;

            converted = int.TryParse(dateArray[2], out year) ? converted : false;
            // Two-digit years always land in 2000 to 2099, for example "19" becomes 2019.
            year = year + TWO_DIGITS_YEAR_OFFSET;
            converted = int.TryParse(dateArray[1], out month) ? converted : false;
            converted = int.TryParse(dateArray[0], out day) ? converted : false;

            return converted;
        }

        private static bool parseDate_mm_dd_yy(string dateString, out int year, out int month, out int day)
        {
            year = 0;
            month = 0;
            day = 0;

            // Set the default value is 'true' for easier 'AND'ing of value to 'false'
            bool converted = true;

            if (!REGEX_MM_DD_YY.IsMatch(dateString.Trim()))
                return false;

            string[] dateArray = dateString.Split(new char[] { '-' });
            if (dateArray.Length < 3)
                return false;

            converted = int.TryParse(dateArray[2], out year) ? converted : false;
            // The same 2000 offset applies, so "99" means 2099, not 1999.
            year = year + TWO_DIGITS_YEAR_OFFSET; 
            converted = int.TryParse(dateArray[0], out month) ? converted : false;
            converted = int.TryParse(dateArray[1], out day) ? converted : false;

            return converted;
        }

        private static bool parseTime_hh_mm_ss(string timeString, out int hour, out int minute, out int second)
        {
            hour = 0;
            minute = 0;
            second = 0;

            // Set the default value is 'true' for easier 'AND'ing of value to 'false'
            bool converted = true;

            // Hours 0 to 23 and one or two following parts are accepted: "7:05" gives seconds 0
            // and "07:05:30" gives 30.
            if (!REGEX_HH_MM_SS.IsMatch(timeString.Trim()))
                return false;

            string[] timeArray = timeString.Split(new char[] { ':' });
            // This cannot fail after the regex has matched; it only guards the index access below.
            if (timeArray.Length < 2)
                return false;

            converted = int.TryParse(timeArray[0], out hour) ? converted : false;
            converted = int.TryParse(timeArray[1], out minute) ? converted : false;
            if (timeArray.Length > 2)
                converted = int.TryParse(timeArray[2], out second) ? converted : false;

            return converted;
        }

        private static bool parseTime_hh_mm_ss_AM_PM(string timeString, out int hour, out int minute, out int second)
        {
            hour = 0;
            minute = 0;
            second = 0;

            // Set the default value is 'true' for easier 'AND'ing of value to 'false'
            bool converted = true;

            // The regex allows only hours 1 to 12, followed by am or pm with or without a space.
            if (!REGEX_HH_MM_SS_AM_PM.IsMatch(timeString.Trim()))
                return false;

            string[] timeArray = timeString.Split(new char[] { ':' });
            if (timeArray.Length < 2)
                return false;

            // The suffix sits in the last part, which is the minutes or the seconds depending on
            // how many parts there are. Upper-casing lets one check cover am, AM and the other
            // spellings the regex allows.
            timeArray[timeArray.Length - 1] = timeArray[timeArray.Length - 1].ToUpper();
            if (timeArray[timeArray.Length - 1].Contains("AM"))
            {
                converted = int.TryParse(timeArray[0], out hour) ? converted : false;
                // With the regex limiting hours to 1 to 12, only 12 AM is changed here: it becomes
                // 0, midnight.
                if (!(hour < 12))
                    hour = hour - 12;  // set to am: eg: 13 + -12 = 01 
                timeArray[timeArray.Length - 1] = timeArray[timeArray.Length - 1].Replace("AM", "");
            }
            else if (timeArray[timeArray.Length - 1].Contains("PM"))
            {
                converted = int.TryParse(timeArray[0], out hour) ? converted : false;
                // Hours 1 to 11 PM move to 13 to 23; 12 PM stays 12, noon.
                if (hour < 12)
                    hour = hour + 12;                  // set to pm: eg: 5 + 12 = 17 
                // The suffix is removed so int.TryParse below sees only digits and any space
                // before them.
                timeArray[timeArray.Length - 1] = timeArray[timeArray.Length - 1].Replace("PM", "");
            }
            else
                return false;

            // Minutes are read only after the suffix is removed, because with "hh:mm AM" the
            // suffix shares their part.
            converted = int.TryParse(timeArray[1], out minute) ? converted : false;
            if (timeArray.Length > 2)
                converted = int.TryParse(timeArray[2], out second) ? converted : false;

            return converted;
        }

        /// <summary>
        /// Converts the string to <see cref="Nullable{int}"/>. In additional 
        /// the string will be trimmed from whitespaces at start 
        /// or end position of a string.
        /// </summary>
        /// <param name="word">The input <see cref="string"/> to convert.</param>
        /// <param name="value">
        /// The output parameter to store the parsed value.
        /// </param>
        /// <returns>
        /// TRUE on successful conversion or null/empty string.
        /// FALSE on failure.
        /// </returns>
        private static bool nullableIntConverter(String word, out Nullable<int> value)
        {
            // convert null values
            if (word == null || word.Trim().Length < 1)
            {
                // A missing value counts as success and becomes null, not 0.
                value = null;
                return true;
            }

            int convertedValue = 0;
            bool result = int.TryParse(word, out convertedValue);
            // Even when parsing fails, value is set to 0 rather than null; the return value is
            // what marks the failure.
            value = convertedValue;

            return result;
        }

        /// <summary>
        /// Converts the string to <see cref="Nullable{double}"/>. In additional 
        /// the string will be trimmed from whitespaces at start 
        /// or end position of a string.
        /// </summary>
        /// <param name="word">The input <see cref="string"/> to convert.</param>
        /// <param name="numberDecimalSeparator">Decimal separator to use.</param>
        /// <param name="numberGroupSeparator">Group separator to use.</param>
        /// <param name="value">
        /// The output parameter to store the parsed value.
        /// </param>
        /// <returns>
        /// TRUE on successful conversion or null/empty string.
        /// FALSE on failure.
        /// </returns>
        private static bool nullableDoubleConverter(
            String word,
            String numberDecimalSeparator,
            String numberGroupSeparator,
            out Nullable<double> value)
        {
            // This is checked before the empty-word test, so equal separators throw even when the
            // field is empty.
            if ((numberDecimalSeparator != null)
                && (numberDecimalSeparator != string.Empty)
                && (numberDecimalSeparator == numberGroupSeparator))
            {
                // Equal separators would make a string like "1.234" ambiguous, so this is treated
                // as a configuration error.
                throw new ElectronicJournalConverterException(
                    "Number Decimal Separator and Number Group Separator "
                    + "are not allowed to be equal. "
                    + "They both contain the value '" + numberDecimalSeparator + "'");
            }

            // convert null values
            if (word == null || word.Trim().Length < 1)
            {
                value = null;
                return true;
            }

            // Declare a culture info with the right number format
            CultureInfo ci = new CultureInfo("en-US");
            if ((numberDecimalSeparator != null) && (numberDecimalSeparator != string.Empty))
                ci.NumberFormat.NumberDecimalSeparator = numberDecimalSeparator;
            // With an empty group separator, en-US "," stays in place and AllowThousands still
            // accepts it.
            if ((numberGroupSeparator != null) && (numberGroupSeparator != string.Empty))
                ci.NumberFormat.NumberGroupSeparator = numberGroupSeparator;

            double convertedValue = 0.0;

            // No currency symbol and no parentheses for negatives; a leading sign and an exponent
            // such as "1.5E2" (150) are accepted.
            bool result = double.TryParse(word, NumberStyles.AllowLeadingWhite
                | NumberStyles.AllowTrailingWhite
                | NumberStyles.AllowLeadingSign
                | NumberStyles.AllowDecimalPoint
                | NumberStyles.AllowThousands
                | NumberStyles.AllowExponent, ci, out convertedValue);

            // On failure TryParse leaves 0.0, so the value is 0 and not null; the return value
            // marks the failure.
            value = convertedValue;

            return result;
        }

        /// <summary>
        /// This function calculates the invoice status for the values.
        /// This function is used for determining the right invoice status from
        /// the values received from register, because 'preliminary' check is actual 
        /// wrong-sided.
        /// </summary>
        /// <param name="eJournalValue">The 'EJournalValue' to examine.</param>
        /// <param name="functionNumberOnReceiptCancel">
        /// The cancel function number on receipt cancel.
        /// </param>
        /// <returns>
        /// The right 'EJournalInvoiceType' for cancel/preliminary/invoice.
        /// </returns>
        private static EJournalInvoiceType calculateInvoiceType(
            EJournalElement eJournalValue, 
            int functionNumberOnReceiptCancel)
        {
            // Cancel is checked first, so a cancelling line is CANCELED even when it also meets
            // the preliminary condition.
            if (eJournalValue.functionType == DbHelper.LINE_CONTAINS_CORRECTION_NUMBER 
                && eJournalValue.functionNumber == functionNumberOnReceiptCancel)
                return EJournalInvoiceType.CANCELED;

            // A balance type with no balance invoice number means a preliminary receipt; an empty
            // field was parsed to null for this purpose.
            if ((eJournalValue.balanceType != null) 
                && (eJournalValue.balanceInvoiceNumber == null))
                return EJournalInvoiceType.PRELIMINARY;

            return EJournalInvoiceType.INVOICE;
        }

        #endregion

        #endregion

        #region Enumerations

        /// <summary>
        /// Custom Exception type E-Journal converter.
        /// </summary>
        public class ElectronicJournalConverterException : Exception
        {
            /// <summary>
            /// Thrown for configuration errors (unknown formats, equal separators) and not for bad
            /// journal data, which gives false instead.
            /// </summary>
            public ElectronicJournalConverterException(string message)
                : base(message)
            { }
        }

        /// <summary>
        /// Enumeration for supported <see cref="DateTime"/> conversion types.
        /// </summary>
        public enum RegisterDateFormat
        {
            dd_mm_yyyy,
            mm_dd_yyyy,
            dd_mm_yy,
            mm_dd_yy
        }

        /// <summary>
        /// Enumeration for supported <see cref="DateTime"/> conversion types.
        /// </summary>
        public enum RegisterTimeFormat
        {
            hh_mm_ss,
            hh_mm_ss_AM_PM,
            hh_dot_mm
        }

        #endregion
    }
}
