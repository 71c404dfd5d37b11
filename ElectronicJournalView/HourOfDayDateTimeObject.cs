/*
 * Wraps an HourOfDay value for a date-free hour axis. Instances compare by the Value property and
 * step through HourOfDay's ++ operator and DateTimeObjectFactory. With no ToString override here,
 * labels come from the base class, which prints the wrapped HourOfDay.
 */
namespace ElectronicJournalView
{
    /// <summary>
    /// This type overrides some functions of <see cref="DateTimeObject"/>
    /// for handling a relative time axis scaling. This means the time represents
    /// an value without specific date information.
    /// </summary>
    class HourOfDayDateTimeObject : RelativeDateTimeObject
    {
        public HourOfDayDateTimeObject(HourOfDay hourOfDay)
            : base(hourOfDay)
        { /*BLANK*/ }

        public override bool isBefore(DateTimeObject obj)
        {
            if (!(GetType() == obj.GetType()))
                throw new DateTimeObject.DateTimeObjectException(
                    "This instance of 'DateTimeObject' contains another type "
                    + "('" + GetType().ToString() + "') than the other instance "
                    + "('" + obj.GetType().ToString() + "') to compare with.");

            // Ordering is a plain less-than on the two Value properties, so equal values are
            // neither before nor after.
            return getValue<HourOfDay>().Value < obj.getValue<HourOfDay>().Value;
        }

        public override bool isAfter(DateTimeObject obj)
        {
            if (!(GetType() == obj.GetType()))
                throw new DateTimeObject.DateTimeObjectException(
                    "This instance of 'DateTimeObject' contains another type "
                    + "('" + GetType().ToString() + "') than the other instance "
                    + "('" + obj.GetType().ToString() + "') to compare with.");

            return getValue<HourOfDay>().Value > obj.getValue<HourOfDay>().Value;
        }

        public override DateTimeObject increasedByOneValue()
        {
            // A fresh HourOfDay is built from the current Value, so the ++ below acts on a local
            // object and not on the instance this object holds; any wrap past the last hour is
            // left to HourOfDay's operator.
            HourOfDay hourOfDay = new HourOfDay(this.getValue<HourOfDay>().Value);
            return DateTimeObjectFactory.createNewDateTimeObject(++hourOfDay);
        }
    }
}
