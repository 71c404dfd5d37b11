/*
 * Keeps one record, identified by an optional article number, an optional department number and a
 * text, with an ordered list of dated quantity and amount entries and running totals of both sums.
 * addEntry appends an entry and setEntry replaces one, and each adjusts the totals by the amounts
 * it adds or removes. Because the list is private and only these two methods change it, the totals
 * track the sums over the list. Entries are read back by position through the get methods and
 * NumberOfEntries. Equals, GetHashCode and ToString let instances be compared and printed while
 * held in an ArrayList.
 */
using System;
using System.Collections;
using System.Text;

namespace ElectronicJournalView
{
    /// <summary>
    /// A class encapsulating a list of <see cref="TopsFlops.Entry"/> instances.
    /// </summary>
    internal class TopsFlops
    {
        /// <summary>
        /// A struct, so each value stored in the ArrayList is boxed and every cast reads back a
        /// copy. Changing a field of that copy would not change the stored entry, which is why
        /// setEntry replaces the whole element.
        /// </summary>
        private struct Entry
        {
            public DateTimeObject dateTime;
            public double sumQuantity;
            public double sumAmount;
        }

        private long? articleNumber = null;
        private long? departmentNumber = null;
        private string functionText = String.Empty;
        private double totalSumQuantity = 0;
        private double totalSumAmount = 0;
        /// <summary>
        /// Positions in this list are the pos indexes used by the get methods and setEntry, and
        /// they run from 0 to NumberOfEntries-1.
        /// </summary>
        private ArrayList entryList = new ArrayList(); // an instance of class 'TopsFlops.Entry'

        public TopsFlops(long? articleNumber, long? departmentNumber, string functionText)
        {
            this.articleNumber = articleNumber;
            this.departmentNumber = departmentNumber;
            this.functionText = functionText;
        }

        // Display:-

        public DateTimeObject getDate(int pos)
        {
            // An index outside 0..NumberOfEntries-1 makes the ArrayList indexer throw
            // ArgumentOutOfRangeException.
            return ((Entry)entryList[pos]).dateTime;
        }

        public double getSumQuantity(int pos)
        {
            return ((Entry)entryList[pos]).sumQuantity;
        }

        public double getSumAmount(int pos)
        {
            return ((Entry)entryList[pos]).sumAmount;
        }

        public int NumberOfEntries
        {
            get { return entryList.Count; }
        }

        public long? ArticleNumber
        {
            get { return articleNumber; }
        }

        public long? DepartmentNumber
        {
            get { return departmentNumber; }
        }

        public string FunctionText
        {
            get { return functionText; }
        }

        public double TotalSumQuantity
        {
            get { return totalSumQuantity; }
        }

        public double TotalSumAmount
        {
            get { return totalSumAmount; }
        }

        /// <summary>
        /// Replace entry at <em>pos</em> with the given parameters.
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="dateTime"></param>
        /// <param name="sumQuantity"></param>
        /// <param name="sumAmount"></param>
        /// <remarks>
        /// <para>Prerequisites:
        /// <list type="bullet">
        /// <item><description><c>entryList.Count&gt;0</c></description></item>
        /// <item><description><c>pos&lt;entryList.Count</c></description></item>
        /// </list>
        /// </para>
        /// </remarks>
        public void setEntry(int pos, DateTimeObject dateTime, double sumQuantity, double sumAmount)
        {
            // The old values are taken out of the totals before the entry is removed. For example,
            // a quantity total of 10 that holds an entry of 4, replaced with 6, becomes 10-4+6=12.
            totalSumQuantity -= ((Entry)entryList[pos]).sumQuantity;
            totalSumAmount -= ((Entry)entryList[pos]).sumAmount;

            // Removing and then inserting at the same pos leaves every other entry at its old
            // position.
            entryList.RemoveAt(pos);

            Entry e = new Entry();
            e.dateTime = dateTime;
            e.sumQuantity = sumQuantity;
            e.sumAmount = sumAmount;

            totalSumQuantity += sumQuantity;
            totalSumAmount += sumAmount;

            entryList.Insert(pos, e);
        }

        /// <summary>
        /// Returns the same instance, so calls can be chained, as in new TopsFlops(a, d,
        /// t).addEntry(x, 1, 2).addEntry(y, 3, 4).
        /// </summary>
        public TopsFlops addEntry(DateTimeObject dateTime, double sumQuantity, double sumAmount)
        {
            // Create and add new entry:
            Entry e = new Entry();
            e.dateTime = dateTime;
            e.sumQuantity = sumQuantity;
            e.sumAmount = sumAmount;
            entryList.Add(e);

            totalSumQuantity += e.sumQuantity;
            totalSumAmount += e.sumAmount;

            return this;
        }

        #region Functions needed by 'ArrayList':

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (GetType() != obj.GetType())
                return false;
            if (this==obj)
                return true;
            // The type check above guarantees that tf is not null here.
            TopsFlops tf = obj as TopsFlops;
            if (NumberOfEntries!=tf.NumberOfEntries)
                return false;
            // Entries are compared pairwise in order, so two records with the same entries in a
            // different order are not equal.
            for (int i=0;i<NumberOfEntries;i++) {
                if (!getDate(i).Equals(tf.getDate(i)))
                    return false;
                if (!getSumQuantity(i).Equals(tf.getSumQuantity(i)))
                    return false;
                if (!getSumAmount(i).Equals(tf.getSumAmount(i)))
                    return false;
            }

            return articleNumber.Equals(tf.articleNumber) && departmentNumber.Equals(tf.departmentNumber)
                && functionText.Equals(tf.functionText)
                && totalSumQuantity.Equals(tf.totalSumQuantity) && totalSumAmount.Equals(tf.totalSumAmount);
        }

        /// <summary>
        /// Individual entries are not hashed; only their count and the totals are. Records with
        /// equal totals but different entries therefore share hash codes while still comparing
        /// unequal.
        /// </summary>
        public override int GetHashCode()
        {
            // Built only from what Equals compares, so equal records get equal hash codes.
            return NumberOfEntries.GetHashCode()
                ^(articleNumber!=null ? articleNumber.GetHashCode() : 0)
                ^(departmentNumber != null ? departmentNumber.GetHashCode() : 0)
                ^functionText.GetHashCode()
                ^totalSumQuantity.GetHashCode()
                ^totalSumAmount.GetHashCode();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // A null article or department number appends nothing, so it shows as an empty field,
            // for example "(art.no.: , dep.no.: 3)".
            sb.Append("'").Append(functionText).Append("' (art.no.: ").Append(articleNumber).Append(", dep.no.: ").Append(departmentNumber).Append(")");
            sb.Append(", totalSumQuantity==").Append(totalSumQuantity);
            sb.Append(", totalSumAmount==").Append(totalSumAmount);
            sb.Append(", entries:");
            // Each entry is written as one bracketed group, in list order.
            foreach (Entry e in entryList) {
                sb.Append(" [date==").Append(e.dateTime);
                sb.Append(", quantity==").Append(e.sumQuantity);
                sb.Append(", amount==").Append(e.sumAmount).Append("]");
            }

            return sb.ToString();
        }
        #endregion // Functions needed by 'ArrayList'
    }
}
