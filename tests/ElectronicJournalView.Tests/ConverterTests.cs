/*
 * Feeds semicolon-separated journal lines through
 * ElectronicJournalConverter.convertEJournalLineToDiscreteValues and checks the EJournalElement it
 * fills. The tests cover every field, the supported date and time formats, the number separators,
 * the invoice type rules and the rejection of malformed lines. The line helper builds a valid type
 * 103 line whose fields can be swapped one at a time. The convert helper passes fixed serial and
 * number arguments and lets each test override the separators and formats.
 */
using System;
using Xunit;
using static ElectronicJournalView.ElectronicJournalConverter;

namespace ElectronicJournalView.Tests
{
    public class ConverterTests
    {
        /// <summary>A type 103 journal line with its 16 fields; date, time, amounts and the
        /// balance fields can be replaced.</summary>
        private static string line(string date = "24-12-2019", string time = "18:05:30", string balanceInvoice = "12",
            string balanceType = "249", string functionType = "1", string quantity = "2", string amount = "1,234.50")
        {
            // The quoted function text holds a comma, which must survive as part of the text.
            return "103;17;1205;" + date + ";" + time + ";4711;3;" + balanceInvoice + ";" + balanceType + ";\"T5\";8;"
                + functionType + ";1100;\"Cola 0,3l\";" + quantity + ";" + amount;
        }

        private static bool convert(string eJournalLine, out EJournalElement element, string decimalSeparator = ".", string groupSeparator = ",",
            RegisterDateFormat dateFormat = RegisterDateFormat.dd_mm_yyyy, RegisterTimeFormat timeFormat = RegisterTimeFormat.hh_mm_ss)
        {
            // The serial number is passed with surrounding spaces and quotes, which the converter
            // strips down to A123.
            return convertEJournalLineToDiscreteValues(eJournalLine, " \"A123\" ", 1100, decimalSeparator, groupSeparator, dateFormat, timeFormat, out element);
        }

        [Fact]
        public void JournalLineBecomesAnElement()
        {
            EJournalElement e;
            Assert.True(convert(line(), out e));

            Assert.Equal("A123", e.registerSerialNumber);
            Assert.Equal(17, e.recordNumber);
            Assert.Equal(1205, e.registerNumber);
            Assert.Equal(new DateTime(2019, 12, 24, 18, 5, 30), e.date);
            Assert.Equal(4711, e.receipt);
            Assert.Equal(3, e.salespersonNumber);
            Assert.Equal(12, e.balanceInvoiceNumber);
            Assert.Equal(249, e.balanceType);
            Assert.Equal("T5", e.balanceNumber);
            Assert.Equal(8, e.clerk);
            Assert.Equal(1, e.functionType);
            Assert.Equal(1100L, e.functionNumber);
            Assert.Equal("Cola 0,3l", e.functionText);
            Assert.Equal(2.0, e.quantity);
            // 1,234.50, read with a comma as group separator and a point as decimal separator,
            // gives 1234.5.
            Assert.Equal(1234.5, e.amount);
            // A line with a balance invoice number and function type 1 counts as an invoice.
            Assert.Equal(EJournalInvoiceType.INVOICE, e.invoiceType);
        }

        [Theory]
        [InlineData(RegisterDateFormat.mm_dd_yyyy, RegisterTimeFormat.hh_mm_ss, "12-24-2019", "7:05", 2019, 12, 24, 7, 5, 0)]
        [InlineData(RegisterDateFormat.dd_mm_yy, RegisterTimeFormat.hh_mm_ss, " 5-01-19", "23:59:59", 2019, 1, 5, 23, 59, 59)]
        [InlineData(RegisterDateFormat.mm_dd_yy, RegisterTimeFormat.hh_mm_ss_AM_PM, "01-05-19", "12:05 AM", 2019, 1, 5, 0, 5, 0)]
        [InlineData(RegisterDateFormat.dd_mm_yyyy, RegisterTimeFormat.hh_mm_ss_AM_PM, "05-01-2019", "1:30:15pm", 2019, 1, 5, 13, 30, 15)]
        [InlineData(RegisterDateFormat.dd_mm_yyyy, RegisterTimeFormat.hh_dot_mm, "05-01-2019", "14.30", 2019, 1, 5, 14, 30, 0)]
        public void DateAndTimeFormats(RegisterDateFormat dateFormat, RegisterTimeFormat timeFormat, string date, string time,
            int year, int month, int day, int hour, int minute, int second)
        {
            EJournalElement e;
            // Cases traced: 7:05 has no seconds and gives 0. In ' 5-01-19' the leading space is
            // accepted and the two-digit year 19 becomes 2019. 12:05 AM gives hour 0. Lower-case
            // 1:30:15pm gives hour 13. 14.30 is read with a dot in hh_dot_mm.
            Assert.True(convert(line(date, time), out e, dateFormat: dateFormat, timeFormat: timeFormat));
            Assert.Equal(new DateTime(year, month, day, hour, minute, second), e.date);
        }

        [Fact]
        public void DecimalCommaEmptyValuesAndEqualSeparators()
        {
            EJournalElement e;
            // With a comma as decimal separator and a point as group separator, -1.234,5 becomes
            // -1234.5; an empty quantity field becomes null, not 0.
            Assert.True(convert(line(quantity: "", amount: "-1.234,5"), out e, ",", "."));
            Assert.Null(e.quantity);
            Assert.Equal(-1234.5, e.amount);

            // Equal decimal and group separators throw ElectronicJournalConverterException instead
            // of returning false.
            Assert.Throws<ElectronicJournalConverterException>(() => convert(line(), out e, ",", ","));
        }

        [Fact]
        public void CancelAndPreliminaryLinesGetTheirInvoiceType()
        {
            EJournalElement e;
            // Function type 1100 marks the line as canceled.
            Assert.True(convert(line(functionType: "1100"), out e));
            Assert.Equal(EJournalInvoiceType.CANCELED, e.invoiceType);

            // An empty balance invoice number becomes null; with a balance type still present, the
            // line is preliminary.
            Assert.True(convert(line(balanceInvoice: ""), out e));
            Assert.Null(e.balanceInvoiceNumber);
            Assert.Equal(EJournalInvoiceType.PRELIMINARY, e.invoiceType);
        }

        [Fact]
        public void BalanceTypesAreNamedAndOtherValuesFormattedAsUsual()
        {
            // BalanceTypeFormatProvider turns BalanceType.TABLE into Table and passes the integer,
            // the string and the double formatted as 0.00 through unchanged.
            Assert.Equal("Table 12 T5 2.50", string.Format(new BalanceTypeFormatProvider(), "{0} {1} {2} {3:0.00}", BalanceType.TABLE, 12, "T5", 2.5));
        }

        [Theory]
        [InlineData("101;17;1205;24-12-2019;18:05:30;4711;3;12;249;\"T5\";8;1;1100;\"Cola\";2;1.5")]
        [InlineData("103;17;1205;24-12-2019;18:05:30;4711;3;12;249;\"T5\";8;1;1100;\"Co;la\";2;1.5")]
        [InlineData(null)]
        public void LinesOfAnotherTypeOrFieldCountAreRejectedAndReset(string eJournalLine)
        {
            EJournalElement e;
            // A type 101 line, a line whose quoted text holds a semicolon (so it splits into 17
            // fields) and a null line all return false. The element is left at its defaults: a
            // null serial, the default date and the UNKNOWN invoice type.
            Assert.False(convert(eJournalLine, out e));
            Assert.Null(e.registerSerialNumber);
            Assert.Equal(new DateTime(), e.date);
            Assert.Equal(EJournalInvoiceType.UNKNOWN, e.invoiceType);
        }

        [Theory]
        [InlineData("31-04-2020", "10:00:00", "1.5")]
        [InlineData("30-04-2020", "25.00", "1.5")]
        [InlineData("30-04-2020", "10:00:00", "abc")]
        public void LinesWithABadValueAreRejected(string date, string time, string amount)
        {
            EJournalElement e;
            // Each case breaks one value: day 31 of a 30-day month, hour 25 in the dot format, or
            // an amount that is not a number. The time format is chosen by whether the time
            // contains a dot.
            Assert.False(convert(line(date, time, amount: amount), out e, timeFormat: time.Contains(".") ? RegisterTimeFormat.hh_dot_mm : RegisterTimeFormat.hh_mm_ss));
        }
    }
}
