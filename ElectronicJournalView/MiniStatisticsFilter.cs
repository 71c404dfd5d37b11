using System.Collections.Generic;

namespace ElectronicJournalView
{
    /// <summary>
    /// Decides which kinds of journal lines the mini statistics above the table count: a line is
    /// counted when it carries one of the numbers whose flag is set.
    /// </summary>
    public class MiniStatisticsFilter
    {
        public bool includeArticleNumbers;
        public bool includeDepartmentNumbers;
        public bool includeModifierNumbers;
        public bool includeDiscountNumbers;
        public bool includeCorrectionNumbers;
        public bool includeTenderNumbers;
        public bool includePoRaNumbers;

        /// <summary>
        /// The defaults of a profile without mini statistics settings: all numbers but tender and
        /// paid in/paid out numbers are counted.
        /// </summary>
        public static MiniStatisticsFilter createDefaultFilter()
        {
            MiniStatisticsFilter filter = new MiniStatisticsFilter();
            filter.includeArticleNumbers = true;
            filter.includeDepartmentNumbers = true;
            filter.includeModifierNumbers = true;
            filter.includeDiscountNumbers = true;
            filter.includeCorrectionNumbers = true;
            filter.includeTenderNumbers = false;
            filter.includePoRaNumbers = false;
            return filter;
        }

        /// <summary>
        /// The condition for DbHelper.getRecordFromDb: the included number columns joined by 'or'.
        /// It is empty when no flag is set, and then no line is counted.
        /// </summary>
        public string getSqlWhereExpression()
        {
            List<string> conditions = new List<string>();
            if (includeArticleNumbers) conditions.Add("(ArticleNumber not null)");
            if (includeDepartmentNumbers) conditions.Add("(DepartmentNumber not null)");
            if (includeModifierNumbers) conditions.Add("(ModifierNumber not null)");
            if (includeDiscountNumbers) conditions.Add("(DiscountNumber not null)");
            if (includeCorrectionNumbers) conditions.Add("(CorrectionNumber not null)");
            if (includeTenderNumbers) conditions.Add("(TenderNumber not null)");
            if (includePoRaNumbers) conditions.Add("(PoRaNumber not null)");
            return string.Join(" or ", conditions);
        }
    }
}
