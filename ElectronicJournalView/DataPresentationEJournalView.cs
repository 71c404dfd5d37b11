/*
 * Declares three selector enums: quantity or amount, a time index including NO_INDEX, and top or
 * flop.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml.Serialization;
using MaskedTextBox;
using ZedGraph;

namespace ElectronicJournalView {
	public enum QuantityOrAmount { QUANTITY, AMOUNT }

	public enum TimeIndex { HOUR, DAY, WEEK, MONTH, YEAR, HOUR_OF_DAY, DAY_OF_WEEK, MONTH_OF_YEAR, NO_INDEX }

	public enum TopOrFlop{ TOP, FLOP }
}
