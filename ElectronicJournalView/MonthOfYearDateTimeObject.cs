/*
 * Wraps a Month enum value for a year-free month axis. Instances compare by the enum's CompareTo,
 * step forward with December wrapping to January, and display a translated month name. New
 * instances are made through DateTimeObjectFactory, which maps the Month type back to this class,
 * and the name strings come from the nested Trans table.
 */
using System;

namespace ElectronicJournalView
{
    /// <summary>
    /// This type overrides some functions of <see cref="DateTimeObject"/>
    /// for handling a relative month of year axis scaling. 
    /// </summary>
    class MonthOfYearDateTimeObject : RelativeDateTimeObject
    {
        public MonthOfYearDateTimeObject(Month month)
            : base(month)
        { /*BLANK*/ }

        public override bool isBefore(DateTimeObject obj)
        {
            // Comparing with a different DateTimeObject subtype throws DateTimeObjectException
            // instead of answering false, so callers must compare months only with months.
            if (!(GetType() == obj.GetType()))
                throw new DateTimeObject.DateTimeObjectException(
                    "This instance of 'DateTimeObject' contains another type "
                    + "('" + GetType().ToString() + "') than the other instance "
                    + "('" + obj.GetType().ToString() + "') to compare with.");

            // Enum CompareTo compares the underlying numbers of the two Month values; a negative
            // result means this month comes first.
            return getValue<Month>().CompareTo(
                obj.getValue<Month>()) < 0;
        }

        public override bool isAfter(DateTimeObject obj)
        {
            if (!(GetType() == obj.GetType()))
                throw new DateTimeObject.DateTimeObjectException(
                    "This instance of 'DateTimeObject' contains another type "
                    + "('" + GetType().ToString() + "') than the other instance "
                    + "('" + obj.GetType().ToString() + "') to compare with.");

            return getValue<Month>().CompareTo(
                obj.getValue<Month>()) > 0;
        }

        public override DateTimeObject increasedByOneValue()
        {
            Month month = this.getValue<Month>();
            // December has no next member, so it wraps to January; every other month is moved on
            // by ++, which adds one to the underlying number. After the wrap, January compares
            // before the December it came from.
            month = month == Month.December ? Month.January : ++month;

            return DateTimeObjectFactory.createNewDateTimeObject(month);
        }

        public override string ToString()
        {
            switch (this.getValue<Month>())
            {
                case Month.January:
                    return Trans.get(Trans.TX.january);
                case Month.February:
                    return Trans.get(Trans.TX.february);
                case Month.March:
                    return Trans.get(Trans.TX.march);
                case Month.April:
                    return Trans.get(Trans.TX.april);
                case Month.May:
                    return Trans.get(Trans.TX.may);
                case Month.June:
                    return Trans.get(Trans.TX.june);
                case Month.July:
                    return Trans.get(Trans.TX.july);
                case Month.August:
                    return Trans.get(Trans.TX.august);
                case Month.September:
                    return Trans.get(Trans.TX.september);
                case Month.October:
                    return Trans.get(Trans.TX.october);
                case Month.November:
                    return Trans.get(Trans.TX.november);
                case Month.December:
                    return Trans.get(Trans.TX.december);
                // Reached only for a Month value with no named member, such as one cast from an
                // out-of-range integer; the base class then prints the raw value.
                default:
                    return base.ToString();
            }
        }

        private class Trans : QTranslator.Translator
        {
            /// <summary>
            /// Registers English default names under the language key 'en' for all twelve TX keys
            /// that ToString looks up.
            /// </summary>
            public static void init()
            {
                setDefaultLanguageKey<TX>("en");
                setDefault(TX.january, "January",
                    true);
                setDefault(TX.february, "February",
                    true);
                setDefault(TX.march, "March",
                    true);
                setDefault(TX.april, "April",
                    true);
                setDefault(TX.may, "May",
                    true);
                setDefault(TX.june, "June",
                    true);
                setDefault(TX.july, "July",
                    true);
                setDefault(TX.august, "August",
                    true);
                setDefault(TX.september, "September",
                    true);
                setDefault(TX.october, "October",
                    true);
                setDefault(TX.november, "November",
                    true);
                setDefault(TX.december, "December",
                    true);
            }

            /// <summary>
            /// These keys are tied to Month members only through the switch in ToString, not by
            /// name or by number.
            /// </summary>
            public enum TX
            {
                january,
                february,
                march,
                april,
                may,
                june,
                july,
                august,
                september,
                october,
                november,
                december
            }
        }
    }
}
