/*
 * Wraps a System.DayOfWeek so a weekday axis can compare, step and label weekdays without any
 * date. Comparisons follow the enum's own numbering, Sunday (0) through Saturday (6), so Sunday
 * sorts first. Stepping goes through DateTimeObjectFactory, which maps a DayOfWeek value back to
 * this type, and labels come from the nested Trans lookup table.
 */
using System;

namespace ElectronicJournalView
{
    /// <summary>
    /// This type overrides some functions of <see cref="DateTimeObject"/>
    /// for handling a relative weekday axis scaling. 
    /// From type <see cref="Enum.GetName(System.Type, object)"/> only
    /// weekday information will be shown and transferred.
    /// </summary>
    class DayOfWeekDateTimeObject : RelativeDateTimeObject
    {

        public DayOfWeekDateTimeObject(DayOfWeek dayOfWeek)
            : base(dayOfWeek)
        { /*BLANK*/ }

        public override bool isBefore(DateTimeObject obj)
        {
            // Both operands must be the very same runtime type; comparing with another
            // DateTimeObject subtype, such as an AbsoluteDateTimeObject, throws
            // DateTimeObjectException instead of returning false.
            if (!(GetType() == obj.GetType()))
                throw new DateTimeObject.DateTimeObjectException(
                    "This instance of 'DateTimeObject' contains another type "
                    + "('" + GetType().ToString() + "') than the other instance "
                    + "('" + obj.GetType().ToString() + "') to compare with.");

            // Enum CompareTo uses the underlying numbers: Monday (1) against Friday (5) gives a
            // negative result, so Monday is before Friday.
            return getValue<DayOfWeek>().CompareTo(
                obj.getValue<DayOfWeek>()) < 0;
        }

        public override bool isAfter(DateTimeObject obj)
        {
            if (!(GetType() == obj.GetType()))
                throw new DateTimeObject.DateTimeObjectException(
                    "This instance of 'DateTimeObject' contains another type "
                    + "('" + GetType().ToString() + "') than the other instance "
                    + "('" + obj.GetType().ToString() + "') to compare with.");

            return getValue<DayOfWeek>().CompareTo(
                obj.getValue<DayOfWeek>()) > 0;
        }

        public override DateTimeObject increasedByOneValue()
        {
            DayOfWeek dayOfWeek = this.getValue<DayOfWeek>();
            // Saturday wraps to Sunday instead of incrementing to 7, which is not a named weekday;
            // after the wrap, the new Sunday compares before the Saturday it came from.
            dayOfWeek = dayOfWeek == DayOfWeek.Saturday ? DayOfWeek.Sunday : ++dayOfWeek;

            return DateTimeObjectFactory.createNewDateTimeObject(dayOfWeek);
        }

        public override string ToString()
        {
            switch (this.getValue<DayOfWeek>())
            {
                case DayOfWeek.Monday:
                    return Trans.get(Trans.TX.monday);
                case DayOfWeek.Tuesday:
                    return Trans.get(Trans.TX.tuesday);
                case DayOfWeek.Wednesday:
                    return Trans.get(Trans.TX.wednesday);
                case DayOfWeek.Thursday:
                    return Trans.get(Trans.TX.thursday);
                case DayOfWeek.Friday:
                    return Trans.get(Trans.TX.friday);
                case DayOfWeek.Saturday:
                    return Trans.get(Trans.TX.saturday);
                case DayOfWeek.Sunday:
                    return Trans.get(Trans.TX.sunday);
                // Reached only for a DayOfWeek outside 0 to 6, which a cast integer can produce;
                // the base class then prints the raw enum value.
                default:
                    return base.ToString();
            }
        }

        private class Trans : QTranslator.Translator
        {
            /// <summary>
            /// Registers English defaults under the language key 'en' for every TX key, one per
            /// weekday; ToString reads these keys through Trans.get.
            /// </summary>
            public static void init()
            {
                setDefaultLanguageKey<TX>("en");
                setDefault(TX.monday, "Monday",
                    true);
                setDefault(TX.tuesday, "Tuesday",
                    true);
                setDefault(TX.wednesday, "Wednesday",
                    true);
                setDefault(TX.thursday, "Thursday",
                    true);
                setDefault(TX.friday, "Friday",
                    true);
                setDefault(TX.saturday, "Saturday",
                    true);
                setDefault(TX.sunday, "Sunday",
                    true);
            }

            public enum TX
            {
                monday,
                tuesday,
                wednesday,
                thursday,
                friday,
                saturday,
                sunday
            }
        }
    }
}
