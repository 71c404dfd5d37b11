namespace ElectronicJournalView
{
    /// <summary>
    /// This class is an abstract class that is derived by all 
    /// relative date/time types that are used by the relative 
    /// date/time axis.
    /// </summary>
    abstract class RelativeDateTimeObject : DateTimeObject
    {
        /// <summary>
        /// Adds nothing to DateTimeObject; it only groups the types that carry no calendar date.
        /// </summary>
        public RelativeDateTimeObject(object value)
            : base(value)
        { /*BLANK*/ }
    }
}
