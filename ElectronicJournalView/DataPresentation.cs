/*
 * Declares shared enums and a filter-builder contract whose result is read as a String from
 * getSqlWhereExpression. Most filtered fields have set, clear and get members. Many numeric fields
 * can be set as a between range or as a one-sided leq or geq bound. The interface itself imposes
 * no order on these calls.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml.Serialization;
using MaskedTextBox;
using ZedGraph;

namespace ElectronicJournalView
{
	/// <summary>
	/// Starting January at 1 makes the other members 2 through 12, so a month number maps directly:
	/// (Month)12 is December and (int)Month.March is 3, while 0 has no named member.
	/// </summary>
	internal enum Month {
		January = 1, February, March, April, May, June, July, August, September, October, November, December }

	/// <summary>
	/// AND has the value 0 and OR the value 1, so default(LogicalLinking) and an unassigned field
	/// of this type are AND.
	/// </summary>
	public enum LogicalLinking{ AND, OR }

	/// <summary>
	/// Getters for optional numeric and date filters return nullable types, so callers must handle
	/// the case with no value.
	/// </summary>
	public interface IFilterBuilder {
		void setLogicalLinkingType(LogicalLinking linkingType);
		void setLogicalLinkingTypeToDefault();
		LogicalLinking getLogicalLinkingType();
		/// <summary>
		/// The invoice-only flag is a plain Boolean that is reset to a default rather than cleared,
		/// so its getter always yields true or false.
		/// </summary>
		void setInvoiceOnlyFilterFlag(Boolean invoiceOnly);
		Boolean getInvoiceOnlyFilterFlag();
		void setInvoiceOnlyFilterFlagToDefault();
		void setRegisterSerialNumberFilter(String filterValue);
		void clearRegisterSerialNumberFilter();
		String getRegisterSerialNumberFilter();
		/// <summary>
		/// The setter takes a plain Int32 while the getter returns Int32?, which leaves room for a
		/// filter that is not set.
		/// </summary>
		void setRegisterNumberFilter(Int32 filterValue);
		void clearRegisterNumberFilter();
		Int32? getRegisterNumberFilter();
		/// <summary>
		/// Both timestamp bounds are passed in one call and read back through separate nullable
		/// getters.
		/// </summary>
		void setTimestampFilter(DateTime lowerBound, DateTime upperBound);
		void clearTimestampFilter();
		DateTime? getTimestampFilterLowerBound();
		DateTime? getTimestampFilterUpperBound();
		/// <summary>
		/// Receipt numbers accept three forms (between, leq and geq), each with its own getter, and
		/// one clear member covers all three.
		/// </summary>
		void setReceiptNumberBetweenFilter(Int32 lowerBound, Int32 upperBound);
		void setReceiptNumberLeqFilter(Int32 upperBound);
		void setReceiptNumberGeqFilter(Int32 lowerBound);
		void clearReceiptNumberFilter();
		Int32? getReceiptNumberLeqFilter();
		Int32? getReceiptNumberGeqFilter();
		Int32? getReceiptNumberBetweenFilterLowerBound();
		Int32? getReceiptNumberBetweenFilterUpperBound();
		void setBalanceInvoiceNumberBetweenFilter(Int32 lowerBound, Int32 upperBound);
		void setBalanceInvoiceNumberLeqFilter(Int32 upperBound);
		void setBalanceInvoiceNumberGeqFilter(Int32 lowerBound);
		void clearBalanceInvoiceNumberFilter();
		Int32? getBalanceInvoiceNumberLeqFilter();
		Int32? getBalanceInvoiceNumberGeqFilter();
		Int32? getBalanceInvoiceNumberBetweenFilterLowerBound();
		Int32? getBalanceInvoiceNumberBetweenFilterUpperBound();
		/// <summary>
		/// The params array lets callers pass any number of BalanceType values, or an existing
		/// array; a call with no arguments passes an empty array.
		/// </summary>
		void setBalanceTypeFilter(params BalanceType[] balanceType);
		void clearBalanceTypeFilter();
		BalanceType[] getBalanceTypeFilter();
		/// <summary>
		/// Balance numbers are filtered as text, unlike the numeric invoice and receipt numbers.
		/// </summary>
		void setBalanceNumberFilter(String balanceNumber);
		void clearBalanceNumberFilter();
		String getBalanceNumberFilter();
		void setClerkNumberFilter(Int32 clerkNumber);
		void clearClerkNumberFilter();
		Int32? getClerkNumberFilter();
		void setSalespersonNumberFilter(Int32 clerkNumber);
		void clearSalespersonNumberFilter();
		Int32? getSalespersonNumberFilter();
		/// <summary>
		/// From here the range pattern uses Int64 bounds and repeats for article, department,
		/// modifier, discount, correction, tender and PoRa numbers.
		/// </summary>
		void setFunctionNumberBetweenFilter(Int64 lowerBound, Int64 upperBound);
		void setFunctionNumberLeqFilter(Int64 upperBound);
		void setFunctionNumberGeqFilter(Int64 lowerBound);
		void clearFunctionNumberFilter();
		Int64? getFunctionNumberLeqFilter();
		Int64? getFunctionNumberGeqFilter();
		Int64? getFunctionNumberBetweenFilterLowerBound();
		Int64? getFunctionNumberBetweenFilterUpperBound();
		void setArticleNumberBetweenFilter(Int64 lowerBound, Int64 upperBound);
		void setArticleNumberLeqFilter(Int64 upperBound);
		void setArticleNumberGeqFilter(Int64 lowerBound);
		void clearArticleNumberFilter();
		Int64? getArticleNumberLeqFilter();
		Int64? getArticleNumberGeqFilter();
		Int64? getArticleNumberBetweenFilterLowerBound();
		Int64? getArticleNumberBetweenFilterUpperBound();
		void setDepartmentNumberBetweenFilter(Int64 lowerBound, Int64 upperBound);
		void setDepartmentNumberLeqFilter(Int64 upperBound);
		void setDepartmentNumberGeqFilter(Int64 lowerBound);
		void clearDepartmentNumberFilter();
		Int64? getDepartmentNumberLeqFilter();
		Int64? getDepartmentNumberGeqFilter();
		Int64? getDepartmentNumberBetweenFilterLowerBound();
		Int64? getDepartmentNumberBetweenFilterUpperBound();
		void setModifierNumberBetweenFilter(Int64 lowerBound, Int64 upperBound);
		void setModifierNumberLeqFilter(Int64 upperBound);
		void setModifierNumberGeqFilter(Int64 lowerBound);
		void clearModifierNumberFilter();
		Int64? getModifierNumberLeqFilter();
		Int64? getModifierNumberGeqFilter();
		Int64? getModifierNumberBetweenFilterLowerBound();
		Int64? getModifierNumberBetweenFilterUpperBound();
		void setDiscountNumberBetweenFilter(Int64 lowerBound, Int64 upperBound);
		void setDiscountNumberLeqFilter(Int64 upperBound);
		void setDiscountNumberGeqFilter(Int64 lowerBound);
		void clearDiscountNumberFilter();
		Int64? getDiscountNumberLeqFilter();
		Int64? getDiscountNumberGeqFilter();
		Int64? getDiscountNumberBetweenFilterLowerBound();
		Int64? getDiscountNumberBetweenFilterUpperBound();
		void setCorrectionNumberBetweenFilter(Int64 lowerBound, Int64 upperBound);
		void setCorrectionNumberLeqFilter(Int64 upperBound);
		void setCorrectionNumberGeqFilter(Int64 lowerBound);
		void clearCorrectionNumberFilter();
		Int64? getCorrectionNumberLeqFilter();
		Int64? getCorrectionNumberGeqFilter();
		Int64? getCorrectionNumberBetweenFilterLowerBound();
		Int64? getCorrectionNumberBetweenFilterUpperBound();
		void setTenderNumberBetweenFilter(Int64 lowerBound, Int64 upperBound);
		void setTenderNumberLeqFilter(Int64 upperBound);
		void setTenderNumberGeqFilter(Int64 lowerBound);
		void clearTenderNumberFilter();
		Int64? getTenderNumberLeqFilter();
		Int64? getTenderNumberGeqFilter();
		Int64? getTenderNumberBetweenFilterLowerBound();
		Int64? getTenderNumberBetweenFilterUpperBound();
		void setPoRaNumberBetweenFilter(Int64 lowerBound, Int64 upperBound);
		void setPoRaNumberLeqFilter(Int64 upperBound);
		void setPoRaNumberGeqFilter(Int64 lowerBound);
		void clearPoRaNumberFilter();
		Int64? getPoRaNumberLeqFilter();
		Int64? getPoRaNumberGeqFilter();
		Int64? getPoRaNumberBetweenFilterLowerBound();
		Int64? getPoRaNumberBetweenFilterUpperBound();
		void setFunctionTextFilter(String filterText);
		void clearFunctionTextFilter();
		String getFunctionTextFilter();
		/// <summary>
		/// Quantity and amount use Double bounds, so fractional limits such as 0.5 are accepted.
		/// </summary>
		void setQuantityBetweenFilter(Double lowerBound, Double upperBound);
		void setQuantityLeqFilter(Double upperBound);
		void setQuantityGeqFilter(Double lowerBound);
		void clearQuantityFilter();
		Double? getQuantityLeqFilter();
		Double? getQuantityGeqFilter();
		Double? getQuantityBetweenFilterLowerBound();
		Double? getQuantityBetweenFilterUpperBound();
		void setAmountBetweenFilter(Double lowerBound, Double upperBound);
		void setAmountLeqFilter(Double upperBound);
		void setAmountGeqFilter(Double lowerBound);
		void clearAmountFilter();
		Double? getAmountLeqFilter();
		Double? getAmountGeqFilter();
		Double? getAmountBetweenFilterLowerBound();
		Double? getAmountBetweenFilterUpperBound();
		/// <summary>
		/// Of the members shown, only this one returns the assembled condition, as a String.
		/// </summary>
		String getSqlWhereExpression();
	}
}

// mask prohibits input of forbitten symbols and /or predefines some part of string
namespace MaskedTextBox {
	/// <summary>
	/// None is the first member and so has the value 0, which is the default for an unassigned
	/// Mask.
	/// </summary>
	public enum Mask {
		None, DateOnly, PhoneWithArea, IpAddress, SSN, Decimal, Digit
	}
}
