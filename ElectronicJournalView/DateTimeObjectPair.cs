namespace ElectronicJournalView
{
    /// <summary>
    /// A value of the statistics together with the point of the time axis it belongs to.
    /// </summary>
    /// <typeparam name="T">Type of the value, e.g. <see cref="ReceiptCountObject"/>.</typeparam>
    class DateTimeObjectPair<T>
    {
        private readonly DateTimeObject dateTimeObjectValue;
        private readonly T objValue;

        public DateTimeObjectPair(DateTimeObject dateTimeObjectValue, T objValue)
        {
            this.dateTimeObjectValue = dateTimeObjectValue;
            this.objValue = objValue;
        }

        public DateTimeObject DateTimeObjectValue
        {
            get { return dateTimeObjectValue; }
        }

        public T ObjValue
        {
            get { return objValue; }
        }
    }
}
