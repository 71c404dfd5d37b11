/*
 * Drives Filter through its update methods, as the main window's form does, and checks the SQL
 * where expression from getSqlWhereExpression. It also checks the IsUpToDate methods, which tell
 * whether the form input still matches the stored filter. Each condition is put in parentheses and
 * the conditions are joined with and in a fixed order, with the invoice-only condition first while
 * that flag is set.
 */
using System;
using System.Globalization;
using System.Threading;
using Xunit;

namespace ElectronicJournalView.Tests
{
    public class FilterTests
    {
        [Fact]
        public void FormInputBecomesTheWhereCondition()
        {
            Filter filter = new Filter();
            filter.updateRegisterNumberFilter("5");
            filter.updateReceiptNumberFilter("1", "10");
            filter.updateClerkNumberFilter(" 7 ");

            // The register number is compared modulo 100 and the clerk input ' 7 ' is trimmed; two
            // receipt bounds give a between.
            Assert.Equal("(invoiceType==0) and (RegisterNumber%100==5) and (ReceiptNumber between 1 and 10) and (ClerkNumber==7)",
                filter.getSqlWhereExpression());
        }

        [Fact]
        public void NoFilterGivesTheInvoiceConditionOrNothing()
        {
            Filter filter = new Filter();
            // A new Filter has the invoice-only flag set; clearing that flag with no other
            // condition gives an empty string.
            Assert.Equal("(invoiceType==0)", filter.getSqlWhereExpression());
            filter.updateInvoiceOnlyFilterFlag(false);
            Assert.Equal("", filter.getSqlWhereExpression());
        }

        [Fact]
        public void AmountAndQuantityRangesAreWrittenWithADecimalPoint()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under a German culture 2,5 is read as two and a half, yet the expression must still
            // use a decimal point. The old culture is restored in finally, so other tests keep
            // theirs.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Filter filter = new Filter();
                filter.updateInvoiceOnlyFilterFlag(false);
                filter.updateAmountFilter("2,5", "");
                filter.updateQuantityFilter("-1", "10,25");
                // Quantity comes before Amount whatever the call order, and an empty upper bound
                // leaves only >=.
                Assert.Equal("(Quantity between -1 and 10.25) and (Amount>=2.5)", filter.getSqlWhereExpression());
                // The check compares trimmed text, not numbers: a blank bound matches an empty
                // one, but 2,50 counts as changed against 2,5.
                Assert.True(filter.amountFilterIsUpToDate("2,5", " "));
                Assert.False(filter.amountFilterIsUpToDate("2,50", ""));

                filter.updateAmountFilter("", "");
                Assert.Equal("(Quantity between -1 and 10.25)", filter.getSqlWhereExpression());
                // A bad bound throws and the earlier quantity range stays in place, as the next
                // line confirms.
                Assert.Throws<Filter.InvalidFilterArgumentException>(() => filter.updateQuantityFilter("1", "x"));
                Assert.True(filter.quantityFilterIsUpToDate("-1", "10,25"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TextFiltersMatchSubstringsWithQuotesDoubledAndRefuseUnderscores()
        {
            Filter filter = new Filter();
            filter.updateInvoiceOnlyFilterFlag(false);
            filter.updateRegisterSerialNumberFilter(" AB-12 ");
            filter.updateBalanceNumberFilter("T5");
            filter.updateFunctionTextFilter("O'Neil's");

            // Text filters are trimmed and wrapped in % for a substring like, and single quotes
            // are doubled.
            Assert.Equal("(RegisterSerialNumber like '%AB-12%') and (BalanceNumber like '%T5%') and (FunctionText like '%O''Neil''s%')",
                filter.getSqlWhereExpression());
            // An underscore, which is a one-character wildcard in like, is refused with an
            // exception, and the earlier function text stays.
            Assert.Throws<Filter.InvalidFilterArgumentException>(() => filter.updateFunctionTextFilter("a_b"));
            Assert.True(filter.functionTextFilterIsUpToDate("O'Neil's"));
            Assert.True(filter.registerSerialNumberFilterIsUpToDate("AB-12"));
        }

        [Fact]
        public void TimestampAndBalanceTypeGroups()
        {
            Filter filter = new Filter();
            filter.updateInvoiceOnlyFilterFlag(false);
            DateTime low = new DateTime(2024, 1, 2, 14, 0, 0), up = new DateTime(2024, 1, 3, 9, 30, 15);
            // The timestamp bounds are written as yyyy-MM-dd HH:mm:ss strings inside a between.
            filter.updateTimestampFilter(true, low, up);
            filter.updateBalanceTypeFilter(true, true, false, true);

            // Balance type flags: the first adds is null, the second 249 and the fourth 251. The
            // third is false and adds nothing, and the chosen conditions are joined with or inside
            // one group.
            Assert.Equal("(Timestamp between '2024-01-02 14:00:00' and '2024-01-03 09:30:15') and "
                + "((BalanceType is null) or (BalanceType==249) or (BalanceType==251))", filter.getSqlWhereExpression());
            Assert.True(filter.timestampFilterIsUpToDate(true, low, up));
            Assert.True(filter.balanceTypeFilterIsUpToDate(true, true, false, true));
            Assert.False(filter.balanceTypeFilterIsUpToDate(true, false, false, true));
        }

        [Fact]
        public void NumberRangesPickLeqGeqOrBetweenAndBadInputKeepsTheOldFilter()
        {
            Filter filter = new Filter();
            filter.updateInvoiceOnlyFilterFlag(false);
            filter.updateDepartmentNumberFilter("4", "");
            filter.updateBalanceInvoiceNumber("", "20");
            // A lower bound alone gives >= and an upper bound alone gives <=.
            Assert.Equal("(BalanceInvoiceNumber<=20) and (DepartmentNumber>=4)", filter.getSqlWhereExpression());

            // A bound of 9999999999 is refused, and so is a register number that is not a number;
            // after both failures the earlier filters remain.
            Assert.Throws<Filter.InvalidFilterArgumentException>(() => filter.updateBalanceInvoiceNumber("1", "9999999999"));
            Assert.Throws<Filter.InvalidFilterArgumentException>(() => filter.updateRegisterNumberFilter("x"));
            Assert.True(filter.balanceInvoiceNumberFilterIsUpToDate("", "20"));
            // 04 differs from the stored 4 as text, so the form counts as changed.
            Assert.False(filter.departmentNumberFilterIsUpToDate("04", ""));
            Assert.True(filter.registerNumberFilterIsUpToDate(""));
        }

        [Fact]
        public void ClearFilterResetsLinkingInvoiceFlagAndTheFormFilters()
        {
            Filter filter = new Filter();
            filter.updateLogicalLinkingType(false, true);
            filter.updateInvoiceOnlyFilterFlag(false);
            filter.updateModifierNumberFilter("1", "2");
            filter.updateDiscountNumberFilter("3", "");
            filter.updateCorrectionNumberFilter("", "4");
            filter.updatePoRaNumberFilter("5", "5");
            filter.updateTenderNumberFilter("1", "");
            filter.updateFunctionNumberFilter("", "700");
            filter.updateBalanceTypeFilter(false, false, true, false);

            // clearFilter restores the linking (true, false) and the invoice-only flag, and drops
            // every number and balance type condition set above.
            filter.clearFilter();

            Assert.Equal("(invoiceType==0)", filter.getSqlWhereExpression());
            Assert.True(filter.logicalLinkingTypeIsUpToDate(true, false));
            Assert.True(filter.invoiceOnlyFilterFlagIsUpToDate(true));
        }
    }
}
