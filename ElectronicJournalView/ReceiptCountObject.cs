namespace ElectronicJournalView
{
    /// <summary>
    /// The receipt count statistics of one time unit: number of receipts and the quantity and the
    /// amount summed over them.
    /// </summary>
    class ReceiptCountObject
    {
        private readonly int receiptCount;
        private readonly double quantityCount;
        private readonly double amountCount;

        public ReceiptCountObject(int receiptCount, double quantityCount, double amountCount)
        {
            this.receiptCount = receiptCount;
            this.quantityCount = quantityCount;
            this.amountCount = amountCount;
        }

        public int ReceiptCount
        {
            get { return receiptCount; }
        }

        public double QuantityCount
        {
            get { return quantityCount; }
        }

        public double AmountCount
        {
            get { return amountCount; }
        }
    }
}
