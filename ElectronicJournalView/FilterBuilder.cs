/*
 * Holds the user's filter choices for electronic journal entries and turns them into the text of
 * an SQL WHERE condition. Callers set, clear and read each criterion through paired methods. Every
 * criterion keeps its value or bounds plus an active flag, and numeric ranges also keep which
 * relation (at most, at least or between) was chosen last. getSqlWhereExpression reads all of that
 * state when it is called and writes one parenthesised clause per active criterion, in a fixed
 * order. It joins the clauses with the chosen and/or word and can put an invoice-type condition in
 * front. Within one criterion the last setter call wins.
 */
namespace ElectronicJournalView {
	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Globalization;

	/// <summary>
	/// Instances are mutable and keep their state across calls to getSqlWhereExpression. A
	/// criterion stays in the output until its clear method is called; the linking word and the
	/// invoice flag stay until their default methods or setters change them.
	/// </summary>
	internal class FilterBuilder : IFilterBuilder {
		/// <summary>
		/// Word placed between criterion clauses. AND is the initial value and the one
		/// setLogicalLinkingTypeToDefault restores. It never changes how the invoice-type prefix is
		/// attached, which is always joined with and.
		/// </summary>
		private LogicalLinking linkingType = LogicalLinking.AND;
		/// <summary>
		/// Starts as true, so a new instance with no other criterion set already yields the
		/// condition (invoiceType==0) instead of an empty string.
		/// </summary>
		private bool invoiceOnly = true;
		/// <summary>
		/// Each criterion has an Active flag plus its stored value or bounds. Clearing only lowers
		/// the flag, so the old value stays in the field but is hidden by the getters and ignored
		/// when the condition is built.
		/// </summary>
		private bool registerSerialNumberFilterActive = false;
		private string registerSerialNumberFilter;
		private bool registerNumberFilterActive = false;
		private int registerNumberFilter;
		private bool timestampFilterActive = false;
		private DateTime timestampLowerBound;
		private DateTime timestampUpperBound;
		private bool receiptNumberFilterActive = false;
		private int receiptNumberLowerBound;
		private int receiptNumberUpperBound;
		/// <summary>
		/// Relation fields start as BETWEEN and decide which bound is meaningful. The unused bound
		/// may still hold a value from an earlier call, and nothing reads it while the relation
		/// points elsewhere.
		/// </summary>
		private Relation receiptNumberRelation = Relation.BETWEEN;
		private bool balanceInvoiceNumberFilterActive = false;
		private int balanceInvoiceNumberLowerBound;
		private int balanceInvoiceNumberUpperBound;
		private Relation balanceInvoiceNumberRelation = Relation.BETWEEN;
		/// <summary>
		/// Balance types have no Active flag; an empty list means the criterion is off. The setter
		/// keeps the list free of duplicates, so each type yields at most one test.
		/// </summary>
		private List<BalanceType> balanceTypeFilter = new List<BalanceType>();
		private bool balanceNumberFilterActive = false;
		private string balanceNumberFilter;
		private bool clerkNumberFilterActive = false;
		private int clerkNumberFilter;
		private bool salespersonNumberFilterActive = false;
		private int salespersonNumberFilter;
		private bool functionNumberFilterActive = false;
		/// <summary>
		/// The long bounds below are written as plain integers in the condition; only quantity and
		/// amount use doubles.
		/// </summary>
		private long functionNumberLowerBound;
		private long functionNumberUpperBound;
		private Relation functionNumberRelation = Relation.BETWEEN;
		private bool articleNumberFilterActive = false;
		private long articleNumberLowerBound;
		private long articleNumberUpperBound;
		private Relation articleNumberRelation = Relation.BETWEEN;
		private bool departmentNumberFilterActive = false;
		private long departmentNumberLowerBound;
		private long departmentNumberUpperBound;
		private Relation departmentNumberRelation = Relation.BETWEEN;
		private bool modifierNumberFilterActive = false;
		private long modifierNumberLowerBound;
		private long modifierNumberUpperBound;
		private Relation modifierNumberRelation = Relation.BETWEEN;
		private bool discountNumberFilterActive = false;
		private long discountNumberLowerBound;
		private long discountNumberUpperBound;
		private Relation discountNumberRelation = Relation.BETWEEN;
		private bool correctionNumberFilterActive = false;
		private long correctionNumberLowerBound;
		private long correctionNumberUpperBound;
		private Relation correctionNumberRelation = Relation.BETWEEN;
		private bool tenderNumberFilterActive = false;
		private long tenderNumberLowerBound;
		private long tenderNumberUpperBound;
		private Relation tenderNumberRelation = Relation.BETWEEN;
		private bool poRaNumberFilterActive = false;
		private long poRaNumberLowerBound;
		private long poRaNumberUpperBound;
		private Relation poRaNumberRelation = Relation.BETWEEN;
		private bool functionTextFilterActive = false;
		private string functionTextFilter;
		private bool quantityFilterActive = false;
		private double quantityLowerBound;
		private double quantityUpperBound;
		private Relation quantityRelation = Relation.BETWEEN;
		private bool amountFilterActive = false;
		private double amountLowerBound;
		private double amountUpperBound;
		private Relation amountRelation = Relation.BETWEEN;

		/// <summary>
		/// Chooses the comparison a range criterion emits: GEQ uses only the lower bound, LEQ only
		/// the upper bound, and BETWEEN uses both.
		/// </summary>
		private enum Relation {
			GEQ,
			LEQ,
			BETWEEN
		}

		/// <summary>
		/// Takes effect at the next getSqlWhereExpression call and applies to every clause joined
		/// after the first, but not inside the balance-type group.
		/// </summary>
		public void setLogicalLinkingType(LogicalLinking linkingType) {
			this.linkingType = linkingType;
		}

		public void setLogicalLinkingTypeToDefault() {
			linkingType = LogicalLinking.AND;
		}

		public LogicalLinking getLogicalLinkingType() {
			return linkingType;
		}

		public void setInvoiceOnlyFilterFlag(Boolean invoiceOnly) {
			this.invoiceOnly = invoiceOnly;
		}

		public Boolean getInvoiceOnlyFilterFlag() {
			return invoiceOnly;
		}

		/// <summary>
		/// Restores the same true value the field starts with.
		/// </summary>
		public void setInvoiceOnlyFilterFlagToDefault() {
			invoiceOnly = true;
		}

		/// <summary>
		/// Stores text for a substring match on the serial number without checking it. A null value
		/// is accepted here, but getSqlWhereExpression then throws when createDbString calls
		/// Replace on it.
		/// </summary>
		public void setRegisterSerialNumberFilter(string filterValue) {
			registerSerialNumberFilter = filterValue;
			registerSerialNumberFilterActive = true;
		}

		/// <summary>
		/// Only lowers the flag. The stored text remains and is replaced by the next set call; the
		/// getter returns null until then.
		/// </summary>
		public void clearRegisterSerialNumberFilter() {
			registerSerialNumberFilterActive = false;
		}

		public string getRegisterSerialNumberFilter() {
			// Returns null both when the criterion is off and when it is on with a stored null
			// value, so null alone does not show which case applies.
			return registerSerialNumberFilterActive ? registerSerialNumberFilter : null;
		}

		public void setRegisterNumberFilter(int filterValue) {
			registerNumberFilter = filterValue;
			registerNumberFilterActive = true;
		}

		public void clearRegisterNumberFilter() {
			registerNumberFilterActive = false;
		}

		/// <summary>
		/// The nullable result separates an inactive filter (null) from an active filter on
		/// register 0.
		/// </summary>
		public int? getRegisterNumberFilter() {
			return registerNumberFilterActive ? registerNumberFilter : (int?)null;
		}

		/// <summary>
		/// Both bounds are stored together and are not compared. A lower bound later than the upper
		/// bound gives a BETWEEN that matches no row under standard SQL semantics.
		/// </summary>
		public void setTimestampFilter(DateTime lowerBound, DateTime upperBound) {
			timestampLowerBound = lowerBound;
			timestampUpperBound = upperBound;
			timestampFilterActive = true;
		}

		public void clearTimestampFilter() {
			timestampFilterActive = false;
		}

		public DateTime? getTimestampFilterLowerBound() {
			return timestampFilterActive ? timestampLowerBound : (DateTime?)null;
		}

		public DateTime? getTimestampFilterUpperBound() {
			return timestampFilterActive ? timestampUpperBound : (DateTime?)null;
		}

		/// <summary>
		/// Switches the receipt filter to BETWEEN and replaces any earlier LEQ or GEQ choice. The
		/// choices are not combined, so at most one receipt condition exists at a time.
		/// </summary>
		public void setReceiptNumberBetweenFilter(int lowerBound, int upperBound) {
			receiptNumberLowerBound = lowerBound;
			receiptNumberUpperBound = upperBound;
			receiptNumberRelation = Relation.BETWEEN;
			receiptNumberFilterActive = true;
		}

		/// <summary>
		/// Only the upper bound changes. The lower bound keeps whatever an earlier call stored, but
		/// the LEQ relation makes the getters and the condition ignore it. Example: between 10 and
		/// 20, then Leq 15, gives (ReceiptNumber&lt;=15).
		/// </summary>
		public void setReceiptNumberLeqFilter(int upperBound) {
			receiptNumberUpperBound = upperBound;
			receiptNumberRelation = Relation.LEQ;
			receiptNumberFilterActive = true;
		}

		public void setReceiptNumberGeqFilter(int lowerBound) {
			receiptNumberLowerBound = lowerBound;
			receiptNumberRelation = Relation.GEQ;
			receiptNumberFilterActive = true;
		}

		public void clearReceiptNumberFilter() {
			receiptNumberFilterActive = false;
		}

		/// <summary>
		/// At most the getters of the current relation return a value. For BETWEEN 10 to 20 this
		/// getter returns null even though the upper-bound field holds 20.
		/// </summary>
		public int? getReceiptNumberLeqFilter() {
			return receiptNumberFilterActive && receiptNumberRelation == Relation.LEQ ? receiptNumberUpperBound : (int?)null;
		}

		public int? getReceiptNumberGeqFilter() {
			return receiptNumberFilterActive && receiptNumberRelation == Relation.GEQ ? receiptNumberLowerBound : (int?)null;
		}

		/// <summary>
		/// Returns a value only while the relation is BETWEEN, and then always alongside the
		/// matching upper-bound getter.
		/// </summary>
		public int? getReceiptNumberBetweenFilterLowerBound() {
			return receiptNumberFilterActive && receiptNumberRelation == Relation.BETWEEN ? receiptNumberLowerBound : (int?)null;
		}

		public int? getReceiptNumberBetweenFilterUpperBound() {
			return receiptNumberFilterActive && receiptNumberRelation == Relation.BETWEEN ? receiptNumberUpperBound : (int?)null;
		}

		/// <summary>
		/// Emits BalanceInvoiceNumber between lower and upper. SQL BETWEEN includes both ends, so 5
		/// and 5 match exactly invoice number 5.
		/// </summary>
		public void setBalanceInvoiceNumberBetweenFilter(int lowerBound, int upperBound) {
			balanceInvoiceNumberLowerBound = lowerBound;
			balanceInvoiceNumberUpperBound = upperBound;
			balanceInvoiceNumberRelation = Relation.BETWEEN;
			balanceInvoiceNumberFilterActive = true;
		}

		public void setBalanceInvoiceNumberLeqFilter(int upperBound) {
			balanceInvoiceNumberUpperBound = upperBound;
			balanceInvoiceNumberRelation = Relation.LEQ;
			balanceInvoiceNumberFilterActive = true;
		}

		public void setBalanceInvoiceNumberGeqFilter(int lowerBound) {
			balanceInvoiceNumberLowerBound = lowerBound;
			balanceInvoiceNumberRelation = Relation.GEQ;
			balanceInvoiceNumberFilterActive = true;
		}

		public void clearBalanceInvoiceNumberFilter() {
			balanceInvoiceNumberFilterActive = false;
		}

		/// <summary>
		/// After clearBalanceInvoiceNumberFilter all four getters return null, even though the
		/// bounds and relation are still stored.
		/// </summary>
		public int? getBalanceInvoiceNumberLeqFilter() {
			return balanceInvoiceNumberFilterActive && balanceInvoiceNumberRelation == Relation.LEQ ? balanceInvoiceNumberUpperBound : (int?)null;
		}

		public int? getBalanceInvoiceNumberGeqFilter() {
			return balanceInvoiceNumberFilterActive && balanceInvoiceNumberRelation == Relation.GEQ ? balanceInvoiceNumberLowerBound : (int?)null;
		}

		public int? getBalanceInvoiceNumberBetweenFilterLowerBound() {
			return balanceInvoiceNumberFilterActive && balanceInvoiceNumberRelation == Relation.BETWEEN ? balanceInvoiceNumberLowerBound : (int?)null;
		}

		public int? getBalanceInvoiceNumberBetweenFilterUpperBound() {
			return balanceInvoiceNumberFilterActive && balanceInvoiceNumberRelation == Relation.BETWEEN ? balanceInvoiceNumberUpperBound : (int?)null;
		}

		/// <summary>
		/// Clears first, so each call replaces the whole set, and the Contains check drops repeated
		/// arguments. A call with no arguments leaves the list empty, which turns the criterion
		/// off. A null array makes the foreach throw after the list has already been cleared.
		/// </summary>
		public void setBalanceTypeFilter(params BalanceType[] balanceType) {
			balanceTypeFilter.Clear();
			foreach (BalanceType type in balanceType)
				if (!balanceTypeFilter.Contains(type))
					balanceTypeFilter.Add(type);
		}

		public void clearBalanceTypeFilter() {
			balanceTypeFilter.Clear();
		}

		public BalanceType[] getBalanceTypeFilter() {
			// ToArray returns a new array, so changing it does not alter the stored list.
			return balanceTypeFilter.ToArray();
		}


		/// <summary>
		/// Balance numbers are matched as text with a like pattern, not compared numerically.
		/// </summary>
		public void setBalanceNumberFilter(string balanceNumber) {
			balanceNumberFilter = balanceNumber;
			balanceNumberFilterActive = true;
		}

		public void clearBalanceNumberFilter() {
			balanceNumberFilterActive = false;
		}

		public string getBalanceNumberFilter() {
			return balanceNumberFilterActive ? balanceNumberFilter : null;
		}

		/// <summary>
		/// Clerk and salesperson filters are exact matches and have no relation choice.
		/// </summary>
		public void setClerkNumberFilter(int clerkNumber) {
			clerkNumberFilter = clerkNumber;
			clerkNumberFilterActive = true;
		}

		public void clearClerkNumberFilter() {
			clerkNumberFilterActive = false;
		}

		/// <summary>
		/// Null means no clerk filter; any int, including 0 or a negative number, is an active
		/// filter.
		/// </summary>
		public int? getClerkNumberFilter() {
			return clerkNumberFilterActive ? clerkNumberFilter : (int?)null;
		}

		public void setSalespersonNumberFilter(int salespersonNumber) {
			salespersonNumberFilter = salespersonNumber;
			salespersonNumberFilterActive = true;
		}

		public void clearSalespersonNumberFilter() {
			salespersonNumberFilterActive = false;
		}

		public int? getSalespersonNumberFilter() {
			return salespersonNumberFilterActive ? salespersonNumberFilter : (int?)null;
		}

		/// <summary>
		/// Function numbers use long bounds. Apart from the type, setting, clearing and the four
		/// getters behave as for receipt numbers.
		/// </summary>
		public void setFunctionNumberBetweenFilter(long lowerBound, long upperBound) {
			functionNumberLowerBound = lowerBound;
			functionNumberUpperBound = upperBound;
			functionNumberRelation = Relation.BETWEEN;
			functionNumberFilterActive = true;
		}

		public void setFunctionNumberLeqFilter(long upperBound) {
			functionNumberUpperBound = upperBound;
			functionNumberRelation = Relation.LEQ;
			functionNumberFilterActive = true;
		}

		public void setFunctionNumberGeqFilter(long lowerBound) {
			functionNumberLowerBound = lowerBound;
			functionNumberRelation = Relation.GEQ;
			functionNumberFilterActive = true;
		}

		public void clearFunctionNumberFilter() {
			functionNumberFilterActive = false;
		}

		public long? getFunctionNumberLeqFilter() {
			return functionNumberFilterActive && functionNumberRelation == Relation.LEQ ? functionNumberUpperBound : (long?)null;
		}

		public long? getFunctionNumberGeqFilter() {
			return functionNumberFilterActive && functionNumberRelation == Relation.GEQ ? functionNumberLowerBound : (long?)null;
		}

		public long? getFunctionNumberBetweenFilterLowerBound() {
			return functionNumberFilterActive && functionNumberRelation == Relation.BETWEEN ? functionNumberLowerBound : (long?)null;
		}

		public long? getFunctionNumberBetweenFilterUpperBound() {
			return functionNumberFilterActive && functionNumberRelation == Relation.BETWEEN ? functionNumberUpperBound : (long?)null;
		}

		/// <summary>
		/// Example: setArticleNumberGeqFilter(1000) stores 1000 in the lower bound and sets GEQ.
		/// getArticleNumberGeqFilter then returns 1000, both between getters return null, and the
		/// clause built is (ArticleNumber&gt;=1000).
		/// </summary>
		public void setArticleNumberBetweenFilter(long lowerBound, long upperBound) {
			articleNumberLowerBound = lowerBound;
			articleNumberUpperBound = upperBound;
			articleNumberRelation = Relation.BETWEEN;
			articleNumberFilterActive = true;
		}

		public void setArticleNumberLeqFilter(long upperBound) {
			articleNumberUpperBound = upperBound;
			articleNumberRelation = Relation.LEQ;
			articleNumberFilterActive = true;
		}

		public void setArticleNumberGeqFilter(long lowerBound) {
			articleNumberLowerBound = lowerBound;
			articleNumberRelation = Relation.GEQ;
			articleNumberFilterActive = true;
		}

		public void clearArticleNumberFilter() {
			articleNumberFilterActive = false;
		}

		public long? getArticleNumberLeqFilter() {
			return articleNumberFilterActive && articleNumberRelation == Relation.LEQ ? articleNumberUpperBound : (long?)null;
		}

		public long? getArticleNumberGeqFilter() {
			return articleNumberFilterActive && articleNumberRelation == Relation.GEQ ? articleNumberLowerBound : (long?)null;
		}

		public long? getArticleNumberBetweenFilterLowerBound() {
			return articleNumberFilterActive && articleNumberRelation == Relation.BETWEEN ? articleNumberLowerBound : (long?)null;
		}

		public long? getArticleNumberBetweenFilterUpperBound() {
			return articleNumberFilterActive && articleNumberRelation == Relation.BETWEEN ? articleNumberUpperBound : (long?)null;
		}

		public void setDepartmentNumberBetweenFilter(long lowerBound, long upperBound) {
			departmentNumberLowerBound = lowerBound;
			departmentNumberUpperBound = upperBound;
			departmentNumberRelation = Relation.BETWEEN;
			departmentNumberFilterActive = true;
		}

		/// <summary>
		/// Calling Leq after Geq replaces the relation instead of adding a second limit. Two calls
		/// therefore cannot bound department numbers from both sides; the between setter does that.
		/// </summary>
		public void setDepartmentNumberLeqFilter(long upperBound) {
			departmentNumberUpperBound = upperBound;
			departmentNumberRelation = Relation.LEQ;
			departmentNumberFilterActive = true;
		}

		public void setDepartmentNumberGeqFilter(long lowerBound) {
			departmentNumberLowerBound = lowerBound;
			departmentNumberRelation = Relation.GEQ;
			departmentNumberFilterActive = true;
		}

		public void clearDepartmentNumberFilter() {
			departmentNumberFilterActive = false;
		}

		public long? getDepartmentNumberLeqFilter() {
			return departmentNumberFilterActive && departmentNumberRelation == Relation.LEQ ? departmentNumberUpperBound : (long?)null;
		}

		public long? getDepartmentNumberGeqFilter() {
			return departmentNumberFilterActive && departmentNumberRelation == Relation.GEQ ? departmentNumberLowerBound : (long?)null;
		}

		public long? getDepartmentNumberBetweenFilterLowerBound() {
			return departmentNumberFilterActive && departmentNumberRelation == Relation.BETWEEN ? departmentNumberLowerBound : (long?)null;
		}

		public long? getDepartmentNumberBetweenFilterUpperBound() {
			return departmentNumberFilterActive && departmentNumberRelation == Relation.BETWEEN ? departmentNumberUpperBound : (long?)null;
		}

		/// <summary>
		/// Equal bounds, such as 5 and 5, give a between that matches exactly one modifier number.
		/// </summary>
		public void setModifierNumberBetweenFilter(long lowerBound, long upperBound) {
			modifierNumberLowerBound = lowerBound;
			modifierNumberUpperBound = upperBound;
			modifierNumberRelation = Relation.BETWEEN;
			modifierNumberFilterActive = true;
		}

		public void setModifierNumberLeqFilter(long upperBound) {
			modifierNumberUpperBound = upperBound;
			modifierNumberRelation = Relation.LEQ;
			modifierNumberFilterActive = true;
		}

		public void setModifierNumberGeqFilter(long lowerBound) {
			modifierNumberLowerBound = lowerBound;
			modifierNumberRelation = Relation.GEQ;
			modifierNumberFilterActive = true;
		}

		public void clearModifierNumberFilter() {
			modifierNumberFilterActive = false;
		}

		public long? getModifierNumberLeqFilter() {
			return modifierNumberFilterActive && modifierNumberRelation == Relation.LEQ ? modifierNumberUpperBound : (long?)null;
		}

		public long? getModifierNumberGeqFilter() {
			return modifierNumberFilterActive && modifierNumberRelation == Relation.GEQ ? modifierNumberLowerBound : (long?)null;
		}

		public long? getModifierNumberBetweenFilterLowerBound() {
			return modifierNumberFilterActive && modifierNumberRelation == Relation.BETWEEN ? modifierNumberLowerBound : (long?)null;
		}

		public long? getModifierNumberBetweenFilterUpperBound() {
			return modifierNumberFilterActive && modifierNumberRelation == Relation.BETWEEN ? modifierNumberUpperBound : (long?)null;
		}

		/// <summary>
		/// Switching from Leq to Between overwrites both bounds, so a value left from an earlier
		/// Geq call is not carried into the range.
		/// </summary>
		public void setDiscountNumberBetweenFilter(long lowerBound, long upperBound) {
			discountNumberLowerBound = lowerBound;
			discountNumberUpperBound = upperBound;
			discountNumberRelation = Relation.BETWEEN;
			discountNumberFilterActive = true;
		}

		public void setDiscountNumberLeqFilter(long upperBound) {
			discountNumberUpperBound = upperBound;
			discountNumberRelation = Relation.LEQ;
			discountNumberFilterActive = true;
		}

		public void setDiscountNumberGeqFilter(long lowerBound) {
			discountNumberLowerBound = lowerBound;
			discountNumberRelation = Relation.GEQ;
			discountNumberFilterActive = true;
		}

		public void clearDiscountNumberFilter() {
			discountNumberFilterActive = false;
		}

		public long? getDiscountNumberLeqFilter() {
			return discountNumberFilterActive && discountNumberRelation == Relation.LEQ ? discountNumberUpperBound : (long?)null;
		}

		public long? getDiscountNumberGeqFilter() {
			return discountNumberFilterActive && discountNumberRelation == Relation.GEQ ? discountNumberLowerBound : (long?)null;
		}

		public long? getDiscountNumberBetweenFilterLowerBound() {
			return discountNumberFilterActive && discountNumberRelation == Relation.BETWEEN ? discountNumberLowerBound : (long?)null;
		}

		public long? getDiscountNumberBetweenFilterUpperBound() {
			return discountNumberFilterActive && discountNumberRelation == Relation.BETWEEN ? discountNumberUpperBound : (long?)null;
		}

		public void setCorrectionNumberBetweenFilter(long lowerBound, long upperBound) {
			correctionNumberLowerBound = lowerBound;
			correctionNumberUpperBound = upperBound;
			correctionNumberRelation = Relation.BETWEEN;
			correctionNumberFilterActive = true;
		}

		public void setCorrectionNumberLeqFilter(long upperBound) {
			correctionNumberUpperBound = upperBound;
			correctionNumberRelation = Relation.LEQ;
			correctionNumberFilterActive = true;
		}

		public void setCorrectionNumberGeqFilter(long lowerBound) {
			correctionNumberLowerBound = lowerBound;
			correctionNumberRelation = Relation.GEQ;
			correctionNumberFilterActive = true;
		}

		public void clearCorrectionNumberFilter() {
			correctionNumberFilterActive = false;
		}

		public long? getCorrectionNumberLeqFilter() {
			return correctionNumberFilterActive && correctionNumberRelation == Relation.LEQ ? correctionNumberUpperBound : (long?)null;
		}

		public long? getCorrectionNumberGeqFilter() {
			return correctionNumberFilterActive && correctionNumberRelation == Relation.GEQ ? correctionNumberLowerBound : (long?)null;
		}

		public long? getCorrectionNumberBetweenFilterLowerBound() {
			return correctionNumberFilterActive && correctionNumberRelation == Relation.BETWEEN ? correctionNumberLowerBound : (long?)null;
		}

		public long? getCorrectionNumberBetweenFilterUpperBound() {
			return correctionNumberFilterActive && correctionNumberRelation == Relation.BETWEEN ? correctionNumberUpperBound : (long?)null;
		}

		/// <summary>
		/// Tender numbers follow the same single-relation rule: the last of the three setters
		/// decides which getters return values.
		/// </summary>
		public void setTenderNumberBetweenFilter(long lowerBound, long upperBound) {
			tenderNumberLowerBound = lowerBound;
			tenderNumberUpperBound = upperBound;
			tenderNumberRelation = Relation.BETWEEN;
			tenderNumberFilterActive = true;
		}

		public void setTenderNumberLeqFilter(long upperBound) {
			tenderNumberUpperBound = upperBound;
			tenderNumberRelation = Relation.LEQ;
			tenderNumberFilterActive = true;
		}

		public void setTenderNumberGeqFilter(long lowerBound) {
			tenderNumberLowerBound = lowerBound;
			tenderNumberRelation = Relation.GEQ;
			tenderNumberFilterActive = true;
		}

		public void clearTenderNumberFilter() {
			tenderNumberFilterActive = false;
		}

		public long? getTenderNumberLeqFilter() {
			return tenderNumberFilterActive && tenderNumberRelation == Relation.LEQ ? tenderNumberUpperBound : (long?)null;
		}

		public long? getTenderNumberGeqFilter() {
			return tenderNumberFilterActive && tenderNumberRelation == Relation.GEQ ? tenderNumberLowerBound : (long?)null;
		}

		public long? getTenderNumberBetweenFilterLowerBound() {
			return tenderNumberFilterActive && tenderNumberRelation == Relation.BETWEEN ? tenderNumberLowerBound : (long?)null;
		}

		public long? getTenderNumberBetweenFilterUpperBound() {
			return tenderNumberFilterActive && tenderNumberRelation == Relation.BETWEEN ? tenderNumberUpperBound : (long?)null;
		}

		/// <summary>
		/// The poRa bounds are written with StringBuilder.Append(long). For example, 42 and 99 give
		/// (PoRaNumber between 42 and 99).
		/// </summary>
		public void setPoRaNumberBetweenFilter(long lowerBound, long upperBound) {
			poRaNumberLowerBound = lowerBound;
			poRaNumberUpperBound = upperBound;
			poRaNumberRelation = Relation.BETWEEN;
			poRaNumberFilterActive = true;
		}

		public void setPoRaNumberLeqFilter(long upperBound) {
			poRaNumberUpperBound = upperBound;
			poRaNumberRelation = Relation.LEQ;
			poRaNumberFilterActive = true;
		}

		public void setPoRaNumberGeqFilter(long lowerBound) {
			poRaNumberLowerBound = lowerBound;
			poRaNumberRelation = Relation.GEQ;
			poRaNumberFilterActive = true;
		}

		public void clearPoRaNumberFilter() {
			poRaNumberFilterActive = false;
		}

		public long? getPoRaNumberLeqFilter() {
			return poRaNumberFilterActive && poRaNumberRelation == Relation.LEQ ? poRaNumberUpperBound : (long?)null;
		}

		public long? getPoRaNumberGeqFilter() {
			return poRaNumberFilterActive && poRaNumberRelation == Relation.GEQ ? poRaNumberLowerBound : (long?)null;
		}

		public long? getPoRaNumberBetweenFilterLowerBound() {
			return poRaNumberFilterActive && poRaNumberRelation == Relation.BETWEEN ? poRaNumberLowerBound : (long?)null;
		}

		public long? getPoRaNumberBetweenFilterUpperBound() {
			return poRaNumberFilterActive && poRaNumberRelation == Relation.BETWEEN ? poRaNumberUpperBound : (long?)null;
		}

		/// <summary>
		/// The text is matched anywhere inside FunctionText with like '%...%'. Only single quotes
		/// are altered, so percent and underscore characters keep their like meaning.
		/// </summary>
		public void setFunctionTextFilter(string filterText) {
			functionTextFilter = filterText;
			functionTextFilterActive = true;
		}

		public void clearFunctionTextFilter() {
			functionTextFilterActive = false;
		}

		public string getFunctionTextFilter() {
			return functionTextFilterActive ? functionTextFilter : null;
		}

		/// <summary>
		/// Quantity bounds are doubles, so a fractional limit such as 0.5 is kept and printed as
		/// 0.5 in the condition.
		/// </summary>
		public void setQuantityBetweenFilter(double lowerBound, double upperBound) {
			quantityLowerBound = lowerBound;
			quantityUpperBound = upperBound;
			quantityRelation = Relation.BETWEEN;
			quantityFilterActive = true;
		}

		public void setQuantityLeqFilter(double upperBound) {
			quantityUpperBound = upperBound;
			quantityRelation = Relation.LEQ;
			quantityFilterActive = true;
		}

		public void setQuantityGeqFilter(double lowerBound) {
			quantityLowerBound = lowerBound;
			quantityRelation = Relation.GEQ;
			quantityFilterActive = true;
		}

		public void clearQuantityFilter() {
			quantityFilterActive = false;
		}

		/// <summary>
		/// Returns the upper bound only while the relation is LEQ, like the integer getters, but as
		/// a nullable double.
		/// </summary>
		public double? getQuantityLeqFilter() {
			return quantityFilterActive && quantityRelation == Relation.LEQ ? quantityUpperBound : (double?)null;
		}

		public double? getQuantityGeqFilter() {
			return quantityFilterActive && quantityRelation == Relation.GEQ ? quantityLowerBound : (double?)null;
		}

		public double? getQuantityBetweenFilterLowerBound() {
			return quantityFilterActive && quantityRelation == Relation.BETWEEN ? quantityLowerBound : (double?)null;
		}

		public double? getQuantityBetweenFilterUpperBound() {
			return quantityFilterActive && quantityRelation == Relation.BETWEEN ? quantityUpperBound : (double?)null;
		}

		/// <summary>
		/// Amounts use the same double storage and en-US printing as quantities.
		/// </summary>
		public void setAmountBetweenFilter(double lowerBound, double upperBound) {
			amountLowerBound = lowerBound;
			amountUpperBound = upperBound;
			amountRelation = Relation.BETWEEN;
			amountFilterActive = true;
		}

		public void setAmountLeqFilter(double upperBound) {
			amountUpperBound = upperBound;
			amountRelation = Relation.LEQ;
			amountFilterActive = true;
		}

		public void setAmountGeqFilter(double lowerBound) {
			amountLowerBound = lowerBound;
			amountRelation = Relation.GEQ;
			amountFilterActive = true;
		}

		public void clearAmountFilter() {
			amountFilterActive = false;
		}

		public double? getAmountLeqFilter() {
			return amountFilterActive && amountRelation == Relation.LEQ ? amountUpperBound : (double?)null;
		}

		public double? getAmountGeqFilter() {
			return amountFilterActive && amountRelation == Relation.GEQ ? amountLowerBound : (double?)null;
		}

		public double? getAmountBetweenFilterLowerBound() {
			return amountFilterActive && amountRelation == Relation.BETWEEN ? amountLowerBound : (double?)null;
		}

		public double? getAmountBetweenFilterUpperBound() {
			return amountFilterActive && amountRelation == Relation.BETWEEN ? amountUpperBound : (double?)null;
		}

		/// <summary>
		/// Builds the condition from the current state and changes no field, so repeated calls give
		/// the same text. With nothing active and invoiceOnly false it returns an empty string. The
		/// result does not include the WHERE keyword.
		/// </summary>
		public string getSqlWhereExpression() {
			StringBuilder sb = new StringBuilder();
			// Skips the whole block when no criterion is active. Each inner check repeats its own
			// test, so this guard only spares working out the linking word.
			if (registerSerialNumberFilterActive || registerNumberFilterActive || receiptNumberFilterActive || balanceInvoiceNumberFilterActive
				|| balanceTypeFilter.Count > 0 || balanceNumberFilterActive || clerkNumberFilterActive || salespersonNumberFilterActive
				|| timestampFilterActive || functionNumberFilterActive || articleNumberFilterActive || departmentNumberFilterActive
				|| modifierNumberFilterActive || discountNumberFilterActive || correctionNumberFilterActive || tenderNumberFilterActive
				|| poRaNumberFilterActive || functionTextFilterActive || quantityFilterActive || amountFilterActive) {
				// Turns the enum into the SQL keyword, which is written before every clause except
				// the first.
				string sqlLinkingType = string.Empty;
				switch (linkingType) {
					case LogicalLinking.AND:
						sqlLinkingType = "and";
						break;
					case LogicalLinking.OR:
						sqlLinkingType = "or";
						break;
				}
				if (registerSerialNumberFilterActive) {
					// The buffer length shows whether a clause was already written. The first
					// clause opens with just a parenthesis and later ones with the linking word.
					// Clause order follows this method, not the order of setter calls.
					sb.Append(sb.Length > 0 ? " " + sqlLinkingType + " (" : "(");
					// Quotes in the text are doubled by createDbString. Example: the filter 12'3
					// becomes RegisterSerialNumber like '%12''3%'.
					sb.Append("RegisterSerialNumber").Append(" like '%")
						.Append(createDbString(registerSerialNumberFilter)).Append("%'");
					sb.Append(")");
				}
				if (registerNumberFilterActive) {
					sb.Append(sb.Length > 0 ? " " + sqlLinkingType + " (" : "(");
					// Compares only the last two decimal digits. With a filter of 5, register 105
					// gives 105%100 = 5 and matches, as do 5 and 205. A filter of 100 or more
					// never matches a non-negative register number.
					sb.Append("RegisterNumber").Append("%100==").Append(registerNumberFilter);
					sb.Append(")");
				}
				if (timestampFilterActive) {
					sb.Append(sb.Length > 0 ? " " + sqlLinkingType + " (" : "(");
					// Both timestamps are written as quoted text to whole seconds, so fractions
					// are dropped: an upper bound of 23:59:59.9 becomes 23:59:59. BETWEEN includes
					// both ends.
					sb.Append("Timestamp").Append(" between '")
						.Append(timestampLowerBound.ToString("yyyy-MM-dd HH:mm:ss")).Append("' and '")
						.Append(timestampUpperBound.ToString("yyyy-MM-dd HH:mm:ss")).Append("'");
					sb.Append(")");
				}
				if (receiptNumberFilterActive) {
					sb.Append(sb.Length > 0 ? " " + sqlLinkingType + " (" : "(");
					sb.Append("ReceiptNumber");
					// The stored relation picks the operator, and BETWEEN falls to the else
					// branch. Example: between 10 and 20 gives (ReceiptNumber between 10 and 20),
					// preceded by the linking word if an earlier clause exists.
					if (receiptNumberRelation == Relation.LEQ) {
						sb.Append("<=").Append(receiptNumberUpperBound);
					} else if (receiptNumberRelation == Relation.GEQ) {
						sb.Append(">=").Append(receiptNumberLowerBound);
					} else {
						sb.Append(" between ").Append(receiptNumberLowerBound).Append(" and ")
							.Append(receiptNumberUpperBound);
					}
					sb.Append(")");
				}
				if (balanceInvoiceNumberFilterActive) {
					sb.Append(sb.Length > 0 ? " " + sqlLinkingType + " (" : "(");
					sb.Append("BalanceInvoiceNumber");
					if (balanceInvoiceNumberRelation == Relation.LEQ) {
						sb.Append("<=").Append(balanceInvoiceNumberUpperBound);
					} else if (balanceInvoiceNumberRelation == Relation.GEQ) {
						sb.Append(">=").Append(balanceInvoiceNumberLowerBound);
					} else {
						sb.Append(" between ").Append(balanceInvoiceNumberLowerBound).Append(" and ")
							.Append(balanceInvoiceNumberUpperBound);
					}
					sb.Append(")");
				}
				// Each balance type becomes its own parenthesised test joined by or, whatever
				// linkingType is. The group gets one outer pair so it acts as a single clause.
				// Example with UNKNOWN and one other type: ((BalanceType is null) or
				// (BalanceType==n)), where n is that type's enum integer.
				if (balanceTypeFilter.Count > 0) {
					sb.Append(sb.Length > 0 ? " " + sqlLinkingType + " (" : "(");
					StringBuilder sbBalanceType = new StringBuilder();
					foreach (BalanceType balanceType in balanceTypeFilter) {
						sbBalanceType.Append(sbBalanceType.Length > 0 ? " or (" : "(");
						sbBalanceType.Append("BalanceType");
						// UNKNOWN is matched by a null column rather than by its numeric value.
						// Every other type is compared with its enum integer.
						if (balanceType == BalanceType.UNKNOWN) {
							sbBalanceType.Append(" is null");
						} else {
							sbBalanceType.Append("==").Append((int)balanceType);
						}
						sbBalanceType.Append(")");
					}

					sb.Append(sbBalanceType);
					sb.Append(")");
				}
				if (balanceNumberFilterActive) {
					sb.Append(sb.Length > 0 ? " " + sqlLinkingType + " (" : "(");
					// Substring match on the balance number; its quotes are doubled in the same
					// way as the serial-number text.
					sb.Append("BalanceNumber").Append(" like '%")
						.Append(createDbString(balanceNumberFilter)).Append("%'");
					sb.Append(")");
				}
				if (clerkNumberFilterActive) {
					sb.Append(sb.Length > 0 ? " " + sqlLinkingType + " (" : "(");
					// Exact match written with ==, the same operator the other equality clauses
					// use.
					sb.Append("ClerkNumber").Append("==").Append(clerkNumberFilter);
					sb.Append(")");
				}
				if (salespersonNumberFilterActive) {
					sb.Append(sb.Length > 0 ? " " + sqlLinkingType + " (" : "(");
					sb.Append("SalespersonNumber").Append("==").Append(salespersonNumberFilter);
					sb.Append(")");
				}
				if (functionNumberFilterActive) {
					sb.Append(sb.Length > 0 ? " " + sqlLinkingType + " (" : "(");
					sb.Append("FunctionNumber");
					if (functionNumberRelation == Relation.LEQ) {
						sb.Append("<=").Append(functionNumberUpperBound);
					} else if (functionNumberRelation == Relation.GEQ) {
						sb.Append(">=").Append(functionNumberLowerBound);
					} else {
						sb.Append(" between ").Append(functionNumberLowerBound).Append(" and ")
							.Append(functionNumberUpperBound);
					}
					sb.Append(")");
				}
				if (articleNumberFilterActive) {
					sb.Append(sb.Length > 0 ? " " + sqlLinkingType + " (" : "(");
					sb.Append("ArticleNumber");
					if (articleNumberRelation == Relation.LEQ) {
						sb.Append("<=").Append(articleNumberUpperBound);
					} else if (articleNumberRelation == Relation.GEQ) {
						sb.Append(">=").Append(articleNumberLowerBound);
					} else {
						sb.Append(" between ").Append(articleNumberLowerBound).Append(" and ")
							.Append(articleNumberUpperBound);
					}
					sb.Append(")");
				}
				if (departmentNumberFilterActive) {
					sb.Append(sb.Length > 0 ? " " + sqlLinkingType + " (" : "(");
					sb.Append("DepartmentNumber");
					if (departmentNumberRelation == Relation.LEQ) {
						sb.Append("<=").Append(departmentNumberUpperBound);
					} else if (departmentNumberRelation == Relation.GEQ) {
						sb.Append(">=").Append(departmentNumberLowerBound);
					} else {
						sb.Append(" between ").Append(departmentNumberLowerBound).Append(" and ")
							.Append(departmentNumberUpperBound);
					}
					sb.Append(")");
				}
				if (modifierNumberFilterActive) {
					sb.Append(sb.Length > 0 ? " " + sqlLinkingType + " (" : "(");
					sb.Append("ModifierNumber");
					if (modifierNumberRelation == Relation.LEQ) {
						sb.Append("<=").Append(modifierNumberUpperBound);
					} else if (modifierNumberRelation == Relation.GEQ) {
						sb.Append(">=").Append(modifierNumberLowerBound);
					} else {
						sb.Append(" between ").Append(modifierNumberLowerBound).Append(" and ")
							.Append(modifierNumberUpperBound);
					}
					sb.Append(")");
				}
				if (discountNumberFilterActive) {
					sb.Append(sb.Length > 0 ? " " + sqlLinkingType + " (" : "(");
					sb.Append("DiscountNumber");
					if (discountNumberRelation == Relation.LEQ) {
						sb.Append("<=").Append(discountNumberUpperBound);
					} else if (discountNumberRelation == Relation.GEQ) {
						sb.Append(">=").Append(discountNumberLowerBound);
					} else {
						sb.Append(" between ").Append(discountNumberLowerBound).Append(" and ")
							.Append(discountNumberUpperBound);
					}
					sb.Append(")");
				}
				if (correctionNumberFilterActive) {
					sb.Append(sb.Length > 0 ? " " + sqlLinkingType + " (" : "(");
					sb.Append("CorrectionNumber");
					if (correctionNumberRelation == Relation.LEQ) {
						sb.Append("<=").Append(correctionNumberUpperBound);
					} else if (correctionNumberRelation == Relation.GEQ) {
						sb.Append(">=").Append(correctionNumberLowerBound);
					} else {
						sb.Append(" between ").Append(correctionNumberLowerBound).Append(" and ")
							.Append(correctionNumberUpperBound);
					}
					sb.Append(")");
				}
				if (tenderNumberFilterActive) {
					sb.Append(sb.Length > 0 ? " " + sqlLinkingType + " (" : "(");
					sb.Append("TenderNumber");
					if (tenderNumberRelation == Relation.LEQ) {
						sb.Append("<=").Append(tenderNumberUpperBound);
					} else if (tenderNumberRelation == Relation.GEQ) {
						sb.Append(">=").Append(tenderNumberLowerBound);
					} else {
						sb.Append(" between ").Append(tenderNumberLowerBound).Append(" and ")
							.Append(tenderNumberUpperBound);
					}
					sb.Append(")");
				}
				if (poRaNumberFilterActive) {
					sb.Append(sb.Length > 0 ? " " + sqlLinkingType + " (" : "(");
					sb.Append("PoRaNumber");
					if (poRaNumberRelation == Relation.LEQ) {
						sb.Append("<=").Append(poRaNumberUpperBound);
					} else if (poRaNumberRelation == Relation.GEQ) {
						sb.Append(">=").Append(poRaNumberLowerBound);
					} else {
						sb.Append(" between ").Append(poRaNumberLowerBound).Append(" and ")
							.Append(poRaNumberUpperBound);
					}
					sb.Append(")");
				}
				if (functionTextFilterActive) {
					sb.Append(sb.Length > 0 ? " " + sqlLinkingType + " (" : "(");
					sb.Append("FunctionText").Append(" like '%")
						.Append(createDbString(functionTextFilter)).Append("%'");
					sb.Append(")");
				}
				if (quantityFilterActive) {
					sb.Append(sb.Length > 0 ? " " + sqlLinkingType + " (" : "(");
					sb.Append("Quantity");
					if (quantityRelation == Relation.LEQ) {
						// A new en-US culture fixes the decimal separator as a point. So 2.5 is
						// written 2.5 even where the current culture would write 2,5, which would
						// split the number inside the SQL text.
						sb.Append("<=").Append(quantityUpperBound.ToString(new CultureInfo("en-US")));
					} else if (quantityRelation == Relation.GEQ) {
						sb.Append(">=").Append(quantityLowerBound.ToString(new CultureInfo("en-US")));
					} else {
						sb.Append(" between ").Append(quantityLowerBound.ToString(new CultureInfo("en-US")))
							.Append(" and ")
							.Append(quantityUpperBound.ToString(new CultureInfo("en-US")));
					}
					sb.Append(")");
				}
				if (amountFilterActive) {
					sb.Append(sb.Length > 0 ? " " + sqlLinkingType + " (" : "(");
					sb.Append("Amount");
					if (amountRelation == Relation.LEQ) {
						// Same en-US formatting as quantity. Example: setAmountGeqFilter(-1.25)
						// gives (Amount>=-1.25).
						sb.Append("<=").Append(amountUpperBound.ToString(new CultureInfo("en-US")));
					} else if (amountRelation == Relation.GEQ) {
						sb.Append(">=").Append(amountLowerBound.ToString(new CultureInfo("en-US")));
					} else {
						sb.Append(" between ").Append(amountLowerBound.ToString(new CultureInfo("en-US")))
							.Append(" and ")
							.Append(amountUpperBound.ToString(new CultureInfo("en-US")));
					}
					sb.Append(")");
				}
			}
			// Runs after all other clauses, so the invoice condition always comes first in the
			// result and is always joined with and.
			if (invoiceOnly) {
				StringBuilder sbInvoiceOnly = new StringBuilder();
				if (sb.Length > 0) {
					sbInvoiceOnly.Append("(").Append("invoiceType").Append("==0")
						.Append(") and ");
					// With OR linking the other clauses are wrapped in parentheses, because and
					// binds tighter than or. Example: clerk 3 or salesperson 7 gives
					// (invoiceType==0) and ((ClerkNumber==3) or (SalespersonNumber==7)); without
					// the wrapper the invoice condition would limit only the clerk clause.
					if (linkingType == LogicalLinking.AND) {
						sbInvoiceOnly.Append(sb.ToString());
					} else {
						sbInvoiceOnly.Append("(");
						sbInvoiceOnly.Append(sb.ToString());
						sbInvoiceOnly.Append(")");
					}
					return sbInvoiceOnly.ToString();
				} else {
					// With no other clause the whole condition is just (invoiceType==0).
					sbInvoiceOnly.Append("(").Append("invoiceType").Append("==0")
						.Append(")");
					return sbInvoiceOnly.ToString();
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Doubles each single quote so the value stays inside one quoted SQL literal, and passes
		/// other characters through unchanged. It throws on a null value because Replace is called
		/// on it.
		/// </summary>
		private string createDbString(string value) {
			value = value.Replace("'", "''");
			return value;
		}
	}
}
