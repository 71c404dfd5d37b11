using System;

namespace ElectronicJournalView
{
    /// <summary>
    /// This type overrides some functions of <see cref="DateTimeObject"/>
    /// for handling a absolute time axis scaling. This means the time represents
    /// clear time values at every 'stop'. Implementation resolution is in seconds
    /// for advanced up or down scrolling.
    /// </summary>
    class AbsoluteDateTimeObject : DateTimeObject
    {
        public AbsoluteDateTimeObject(DateTime dateTime)
            : base(dateTime)
        {
            /*BLANK*/
        }

        public override bool isBefore(DateTimeObject obj)
        {
            // Comparing with another derived type throws instead of returning false, so mixed axes
            // show up as errors.
            if (!(GetType() == obj.GetType()))
                throw new DateTimeObject.DateTimeObjectException(
                    "This instance of 'DateTimeObject' contains another type "
                    + "('" + GetType().ToString() + "') than the other instance "
                    + "('" + obj.GetType().ToString() + "') to compare with.");

            return getValue<DateTime>().CompareTo(
                obj.getValue<DateTime>()) < 0;
        }

        public override bool isAfter(DateTimeObject obj)
        {
            if (!(GetType() == obj.GetType()))
                throw new DateTimeObject.DateTimeObjectException(
                    "This instance of 'DateTimeObject' contains another type "
                    + "('" + GetType().ToString() + "') than the other instance "
                    + "('" + obj.GetType().ToString() + "') to compare with.");

            return getValue<DateTime>().CompareTo(
                obj.getValue<DateTime>()) > 0;
        }

        public override DateTimeObject increasedByOneValue()
        {
            // Make a new local variable for increase via DateTime.Ticks instead of property for better
            // distribution.
            DateTime dateTime = new DateTime(getValue<DateTime>().Ticks);
            // Resolution is seconds!
            dateTime = dateTime.AddSeconds(1.0);

            return DateTimeObjectFactory.createNewDateTimeObject(dateTime);
        }

        public override string ToString()
        {
            // The label keeps the seconds, the resolution of increasedByOneValue.
            return getValue<DateTime>().ToString(
                Trans.get(Trans.TX.dateTimeFormat));
        }

        private class Trans : QTranslator.Translator
        {
            public static void init()
            {
                setDefaultLanguageKey<TX>("en");
                setDefault(TX.dateTimeFormat, "yyyy-MM-dd HH:mm:ss",
                    true);
            }

            public enum TX
            {
                dateTimeFormat
            }
        }
    }
}
