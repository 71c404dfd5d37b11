namespace ElectronicJournalView
{
    /// <summary>
    /// One hour of a day (0 to 23) without a date, the value of a <see cref="HourOfDayDateTimeObject"/>.
    /// Counting on from the last hour wraps to the first one.
    /// </summary>
    struct HourOfDay
    {
        private const short HOURS_PER_DAY = 24;

        private readonly short value;

        public HourOfDay(short value)
        {
            this.value = value;
        }

        public short Value
        {
            get { return value; }
        }

        public static HourOfDay operator ++(HourOfDay hourOfDay)
        {
            return new HourOfDay((short)((hourOfDay.value + 1) % HOURS_PER_DAY));
        }

        public override bool Equals(object obj)
        {
            return obj is HourOfDay && ((HourOfDay)obj).value == value;
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        /// <summary>
        /// The label of the hour on a time axis, e.g. "8:00".
        /// </summary>
        public override string ToString()
        {
            return value + ":00";
        }
    }
}
