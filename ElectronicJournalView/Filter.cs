/*
 * Turns caller-supplied text and flag values for journal filtering into settings on an
 * IFilterBuilder, and reports whether given values still match what the builder holds. For each
 * field, an update method trims and validates its input, then either sets or clears that field's
 * filter. A matching IsUpToDate method compares the same inputs against the builder's getters.
 * Range fields hand builder methods as delegates to shared int, long and double helpers, which
 * pick Leq, Geq or Between from which bounds are non-blank. All filter state lives in the builder,
 * getSqlWhereExpression reads the combined result, and invalid input throws
 * InvalidFilterArgumentException before the builder is changed.
 */
using System;
using System.Collections.Generic;

using System.Text.RegularExpressions;

namespace ElectronicJournalView
{
  /// <summary>
  /// Holds no filter values of its own; every update and check goes through the single builder
  /// instance held in filterBuilder.
  /// </summary>
  class Filter
  {
    /// <summary>
    /// The negative lookahead is needed because \w itself matches underscore; for example "Table
    /// 12" and "O'Neil, A." match, while "A_1" fails the lookahead and "a;b" fails the character
    /// class.
    /// </summary>
    private const string STRING_REG_EXP = "^(?!.*_.*)([\"'\\.,\\-\\s]|\\w)+$"; //Quotation mark, apostrophe, full stop, comma, minus, whitespace or alphanumeric character; no underscore.
    /// <summary>
    /// Assigned only in a constructor and never replaced, so every method of this instance reads
    /// and writes the same builder state.
    /// </summary>
    private IFilterBuilder filterBuilder;
    /// <summary>
    /// Returns the same builder instance rather than a copy, so changes made through it are seen by
    /// this Filter's update and check methods.
    /// </summary>
    public IFilterBuilder FilterBuilder { get { return filterBuilder; } }

    #region Delegates
    /// <summary>
    /// The getter delegates return nullable values, and the IsUpToDate helpers treat null as
    /// meaning that the variant is not set.
    /// </summary>
    private delegate System.Nullable<int> GetIntFilterValue();
    /// <summary>
    /// The setter delegates let one parsing helper per numeric type drive many different fields on
    /// the builder.
    /// </summary>
    private delegate void SetOneValueIntFilter(int value);
    private delegate void SetTwoValuesIntFilter(int lowerBound, int upperBound);
    private delegate System.Nullable<double> GetDoubleFilterValue();
    private delegate void SetOneValueDoubleFilter(double value);
    private delegate void SetTwoValuesDoubleFilter(double lowerBound, double upperBound);
    private delegate System.Nullable<long> GetLongFilterValue();
    private delegate void SetOneValueLongFilter(long value);
    private delegate void SetTwoValuesLongFilter(long lowerBound, long upperBound);
    /// <summary>
    /// Passed to the range helpers as the action to run when both bound strings are blank.
    /// </summary>
    private delegate void ClearFilter();
    #endregion
    #region Exceptions
    /// <summary>
    /// Derives from ArgumentOutOfRangeException, so handlers that catch that type or
    /// ArgumentException also catch it; it records the parameter name and the offending value.
    /// </summary>
    public class InvalidFilterArgumentException : ArgumentOutOfRangeException
    {
      public InvalidFilterArgumentException(string paramName, object actualValue, string message)
        : base(paramName, actualValue, message)
      { }
    }
    #endregion

    /// <summary>
    /// Builds a concrete FilterBuilder as the state store when no builder is supplied.
    /// </summary>
    public Filter()
    {
      this.filterBuilder = new FilterBuilder();
    }
    /// <summary>
    /// Uses the supplied builder as the sole state store, so several Filter objects can share one
    /// builder and see each other's changes.
    /// </summary>
    public Filter(IFilterBuilder filterBuilder)
    {
      this.filterBuilder = filterBuilder;
    }

    #region Global methods
    /// <summary>
    /// Reflects every update and clear call made so far, because the builder composes the
    /// expression from its current state.
    /// </summary>
    public string getSqlWhereExpression()
    {
      return this.filterBuilder.getSqlWhereExpression();
    }

    /// <summary>
    /// Resets linking type, invoice-only flag and each field filter.
    /// </summary>
    public void clearFilter()
    {
      // Resets go straight to the builder with no parsing, so this path never throws
      // InvalidFilterArgumentException; the linking type and invoice flag go back to their
      // defaults rather than being cleared.
      this.filterBuilder.setLogicalLinkingTypeToDefault();
      this.filterBuilder.setInvoiceOnlyFilterFlagToDefault();
      this.filterBuilder.clearRegisterSerialNumberFilter();
      this.filterBuilder.clearRegisterNumberFilter();
      this.filterBuilder.clearTimestampFilter();
      this.filterBuilder.clearReceiptNumberFilter();
      this.filterBuilder.clearBalanceInvoiceNumberFilter();
      this.filterBuilder.clearBalanceTypeFilter();
      this.filterBuilder.clearBalanceNumberFilter();
      this.filterBuilder.clearClerkNumberFilter();
      this.filterBuilder.clearSalespersonNumberFilter();
      this.filterBuilder.clearArticleNumberFilter();
      this.filterBuilder.clearDepartmentNumberFilter();
      this.filterBuilder.clearModifierNumberFilter();
      this.filterBuilder.clearDiscountNumberFilter();
      this.filterBuilder.clearCorrectionNumberFilter();
      this.filterBuilder.clearTenderNumberFilter();
      this.filterBuilder.clearPoRaNumberFilter();
      this.filterBuilder.clearFunctionTextFilter();
      this.filterBuilder.clearFunctionNumberFilter();
      this.filterBuilder.clearQuantityFilter();
      this.filterBuilder.clearAmountFilter();
    }
    #endregion

    #region Logical linking methods
    /// <summary>
    /// Exactly one flag must be true: (true,false) selects AND, (false,true) selects OR, and
    /// (true,true) or (false,false) throw with andLinking reported as the actual value.
    /// </summary>
    public void updateLogicalLinkingType(bool andLinking, bool orLinking)
    {
      if (andLinking && !orLinking)
        this.filterBuilder.setLogicalLinkingType(LogicalLinking.AND);
      else if (!andLinking && orLinking)
        this.filterBuilder.setLogicalLinkingType(LogicalLinking.OR);
      else
        throw new InvalidFilterArgumentException("linkingType", andLinking, "Invalid filter argument, 'andLinking' and 'orLinking' are equal");
    }

    /// <summary>
    /// Checks only the flag that matches the stored type; for example, a stored AND with
    /// (true,true) returns true, even though updateLogicalLinkingType rejects that pair.
    /// </summary>
    public bool logicalLinkingTypeIsUpToDate(bool andLinking, bool orLinking)
    {
      switch (filterBuilder.getLogicalLinkingType())
      {
        case LogicalLinking.AND:
          return andLinking;
        case LogicalLinking.OR:
          return orLinking;
        // Any other linking value never counts as up to date.
        default:
          return false;
      }
    }
    #endregion

    #region InvoiceOnly methods
    /// <summary>
    /// Reads the flag straight from the builder, so the result follows the last update or
    /// clearFilter call.
    /// </summary>
    public bool isInvoiceOnly()
    {
      return this.filterBuilder.getInvoiceOnlyFilterFlag();
    }

    /// <summary>
    /// Any bool is accepted, so unlike the text and number updates this path does no validation.
    /// </summary>
    public void updateInvoiceOnlyFilterFlag(bool invoiceOnly)
    {
      this.filterBuilder.setInvoiceOnlyFilterFlag(invoiceOnly);
    }

    /// <summary>
    /// True only when the given flag equals the stored one.
    /// </summary>
    public bool invoiceOnlyFilterFlagIsUpToDate(bool invoiceOnly)
    {
      return invoiceOnly == this.filterBuilder.getInvoiceOnlyFilterFlag();
    }
    #endregion

    #region RegisterSerialNumber methods
    /// <summary>
    /// The input must be non-null, because Trim is called on it directly; whitespace-only input
    /// clears the filter instead of being checked against the pattern.
    /// </summary>
    public void updateRegisterSerialNumberFilter(string filterValue)
    {
      filterValue = filterValue.Trim();
      if (filterValue != String.Empty)
      {
        // The trimmed text is both tested and stored; for example, "  AB-12 " stores "AB-12",
        // while "AB_12" throws and leaves the previous filter in place.
        if (Regex.IsMatch(filterValue, STRING_REG_EXP))
          this.filterBuilder.setRegisterSerialNumberFilter(filterValue);
        else
          throw new InvalidFilterArgumentException("filterValue", filterValue, "Invalid filter argument");
      }
      else
      {
        this.filterBuilder.clearRegisterSerialNumberFilter();
      }
    }

    /// <summary>
    /// Null and blank input both compare as an empty string against an unset filter (null becomes
    /// empty as well); for example, stored null with input "  " returns true.
    /// </summary>
    public bool registerSerialNumberFilterIsUpToDate(string filterValue)
    {
      filterValue = (filterValue ?? String.Empty).Trim();
      return (this.FilterBuilder.getRegisterSerialNumberFilter() ?? String.Empty) == filterValue;
    }
    #endregion

    #region RegisterNumber methods
    /// <summary>
    /// Trim is used only for the blank test; the raw string goes to TryParse, whose default integer
    /// style allows surrounding whitespace, so " 42 " sets 42.
    /// </summary>
    public void updateRegisterNumberFilter(string registerNumberFilterString)
    {
      if (registerNumberFilterString.Trim() != String.Empty)
      {
        Int32 registerNumberFilter;
        // Values outside the Int32 range, such as "3000000000", fail to parse and throw rather
        // than wrapping.
        bool parseSuccess = Int32.TryParse(registerNumberFilterString, out registerNumberFilter);
        if (!parseSuccess)
          throw new InvalidFilterArgumentException("registerNumberFilterString", registerNumberFilterString, "Invalid filter argument");
        this.filterBuilder.setRegisterNumberFilter(registerNumberFilter);
      }
      else
      {
        this.filterBuilder.clearRegisterNumberFilter();
      }
    }

    /// <summary>
    /// Nullable ToString yields an empty string when no value is set, so an unset filter matches
    /// blank input; a stored 42 matches "42" but not "042" or "+42", because the comparison is on
    /// text.
    /// </summary>
    public bool registerNumberFilterIsUpToDate(string registerNumberFilterString)
    {
      registerNumberFilterString = registerNumberFilterString ?? String.Empty;
      return this.filterBuilder.getRegisterNumberFilter().ToString() == registerNumberFilterString.Trim();
    }
    #endregion

    #region Timestamp methods
    /// <summary>
    /// When inactive, both dates are ignored and the filter is cleared; when active, the bounds are
    /// passed unchanged.
    /// </summary>
    public void updateTimestampFilter(bool timestampFilterActive, DateTime timestampLowDateTime, DateTime timestampUpDateTime)
    {
      if (timestampFilterActive)
        this.filterBuilder.setTimestampFilter(timestampLowDateTime, timestampUpDateTime);
      else
        this.filterBuilder.clearTimestampFilter();
    }

    public bool timestampFilterIsUpToDate(bool timestampFilterActive, DateTime timestampLowDateTime, DateTime timestampUpDateTime)
    {
      // Comparing a nullable getter result with a DateTime is false when the stored bound is null,
      // so an active request never matches an unset filter.
      if (
        timestampFilterActive
        && filterBuilder.getTimestampFilterLowerBound() == timestampLowDateTime
        && filterBuilder.getTimestampFilterUpperBound() == timestampUpDateTime)
        return true;
      // For the inactive case only the lower bound is checked for null; the upper bound is not
      // consulted.
      if (!timestampFilterActive && filterBuilder.getTimestampFilterLowerBound() == null)
        return true;
      return false;
    }
    #endregion

    #region ReceiptNumber methods
    /// <summary>
    /// Receipt numbers go through the Int32 helper; for example, ("", "100") sets a Leq filter of
    /// 100 and ("5", "") sets a Geq filter of 5.
    /// </summary>
    public void updateReceiptNumberFilter(string receiptNumberLowerBoundString, string receiptNumberUpperBoundString)
    {
      updateLeqGeqBetweenIntFilter(
        receiptNumberLowerBoundString
        , receiptNumberUpperBoundString
        , new SetOneValueIntFilter(this.filterBuilder.setReceiptNumberLeqFilter)
        , new SetOneValueIntFilter(this.filterBuilder.setReceiptNumberGeqFilter)
        , new SetTwoValuesIntFilter(this.filterBuilder.setReceiptNumberBetweenFilter)
        , new ClearFilter(this.filterBuilder.clearReceiptNumberFilter));
    }

    /// <summary>
    /// Checks whichever variant the two inputs imply, using the same blank rules as the update.
    /// </summary>
    public bool receiptNumberFilterIsUpToDate(string receiptNumberLowerBoundString, string receiptNumberUpperBoundString)
    {
      return intFilterIsUpToDate(
        receiptNumberLowerBoundString
        , receiptNumberUpperBoundString
        , new GetIntFilterValue(this.filterBuilder.getReceiptNumberLeqFilter)
        , new GetIntFilterValue(this.filterBuilder.getReceiptNumberGeqFilter)
        , new GetIntFilterValue(this.filterBuilder.getReceiptNumberBetweenFilterLowerBound)
        , new GetIntFilterValue(this.filterBuilder.getReceiptNumberBetweenFilterUpperBound));
    }
    #endregion

    #region BalanceInvoiceNumber methods
    /// <summary>
    /// Uses the same Int32 range logic as receipt numbers, with the balance invoice setters.
    /// </summary>
    public void updateBalanceInvoiceNumber(string balanceInvoiceNumberLowerBoundString, string balanceInvoiceNumberUpperBoundString)
    {
      updateLeqGeqBetweenIntFilter(
        balanceInvoiceNumberLowerBoundString
        , balanceInvoiceNumberUpperBoundString
        , new SetOneValueIntFilter(this.filterBuilder.setBalanceInvoiceNumberLeqFilter)
        , new SetOneValueIntFilter(this.filterBuilder.setBalanceInvoiceNumberGeqFilter)
        , new SetTwoValuesIntFilter(this.filterBuilder.setBalanceInvoiceNumberBetweenFilter)
        , new ClearFilter(this.filterBuilder.clearBalanceInvoiceNumberFilter));
    }

    /// <summary>
    /// Mirrors updateBalanceInvoiceNumber, using the Int32 comparison helper.
    /// </summary>
    public bool balanceInvoiceNumberFilterIsUpToDate(string balanceInvoiceNumberLowerBoundString, string balanceInvoiceNumberUpperBoundString)
    {
      return intFilterIsUpToDate(
        balanceInvoiceNumberLowerBoundString
        , balanceInvoiceNumberUpperBoundString
        , new GetIntFilterValue(this.filterBuilder.getBalanceInvoiceNumberLeqFilter)
        , new GetIntFilterValue(this.filterBuilder.getBalanceInvoiceNumberGeqFilter)
        , new GetIntFilterValue(this.filterBuilder.getBalanceInvoiceNumberBetweenFilterLowerBound)
        , new GetIntFilterValue(this.filterBuilder.getBalanceInvoiceNumberBetweenFilterUpperBound));
    }
    #endregion

    #region BalanceType methods
    /// <summary>
    /// With at least one box checked, builds an array in the fixed order UNKNOWN, TABLE, ROOM,
    /// ACCOUNT; with none checked, clears the filter instead of setting an empty array.
    /// </summary>
    public void updateBalanceTypeFilter(bool unknownChecked, bool tableChecked, bool roomChecked, bool accountChecked)
    {
      if (unknownChecked || tableChecked || roomChecked || accountChecked)
      {
        List<BalanceType> balanceTypeFilterArray = new List<BalanceType>();
        if (unknownChecked)
          balanceTypeFilterArray.Add(BalanceType.UNKNOWN);
        if (tableChecked)
          balanceTypeFilterArray.Add(BalanceType.TABLE);
        if (roomChecked)
          balanceTypeFilterArray.Add(BalanceType.ROOM);
        if (accountChecked)
          balanceTypeFilterArray.Add(BalanceType.ACCOUNT);
        this.filterBuilder.setBalanceTypeFilter(balanceTypeFilterArray.ToArray());
      }
      else
      {
        this.filterBuilder.clearBalanceTypeFilter();
      }
    }

    /// <summary>
    /// Tests membership only, so the order and any repeats in the stored array do not affect the
    /// result.
    /// </summary>
    public bool balanceTypeFilterIsUpToDate(bool unknownChecked, bool tableChecked, bool roomChecked, bool accountChecked)
    {
      BalanceType[] balanceTypeFilter = this.filterBuilder.getBalanceTypeFilter();
      bool unknown = Array.IndexOf(balanceTypeFilter, BalanceType.UNKNOWN) >= 0;
      bool table = Array.IndexOf(balanceTypeFilter, BalanceType.TABLE) >= 0;
      bool room = Array.IndexOf(balanceTypeFilter, BalanceType.ROOM) >= 0;
      bool account = Array.IndexOf(balanceTypeFilter, BalanceType.ACCOUNT) >= 0;
      // All four flags must agree; for example, a stored {TABLE, ROOM} with only tableChecked true
      // fails on room.
      return unknownChecked == unknown && tableChecked == table && roomChecked == room && accountChecked == account;
    }
    #endregion

    #region BalanceNumber methods
    /// <summary>
    /// Follows the same trim, blank-clears and pattern rules as the register serial number, and
    /// stores the trimmed text.
    /// </summary>
    public void updateBalanceNumberFilter(string balanceNumber)
    {
      balanceNumber = balanceNumber.Trim();
      if (balanceNumber != String.Empty)
      {
        if (Regex.IsMatch(balanceNumber, STRING_REG_EXP))
          this.filterBuilder.setBalanceNumberFilter(balanceNumber);
        else
          throw new InvalidFilterArgumentException("balanceNumber", balanceNumber, "Invalid filter argument");
      }
      else
      {
        this.filterBuilder.clearBalanceNumberFilter();
      }
    }

    /// <summary>
    /// Null and blank input both equal an unset balance number filter.
    /// </summary>
    public bool balanceNumberFilterIsUpToDate(string balanceNumber)
    {
      balanceNumber = (balanceNumber ?? String.Empty).Trim();
      return (this.FilterBuilder.getBalanceNumberFilter() ?? String.Empty) == balanceNumber;
    }
    #endregion

    #region ClerkNumber methods
    /// <summary>
    /// Same Int32 path as the register number: blank clears, unparsable text throws, and the raw
    /// string is parsed.
    /// </summary>
    public void updateClerkNumberFilter(string clerkNumberString)
    {
      if (clerkNumberString.Trim() != "")
      {
        int clerkNumber;
        bool parseSuccess = Int32.TryParse(clerkNumberString, out clerkNumber);
        if (!parseSuccess)
          throw new InvalidFilterArgumentException("clerkNumberString", clerkNumberString, "Invalid filter argument");
        filterBuilder.setClerkNumberFilter(clerkNumber);
      }
      else
      {
        filterBuilder.clearClerkNumberFilter();
      }
    }

    /// <summary>
    /// Textual comparison, so a stored 7 matches "7" and " 7 " but not "07".
    /// </summary>
    public bool clerkNumberFilterIsUpToDate(string clerkNumberString)
    {
      clerkNumberString = clerkNumberString ?? String.Empty;
      return this.filterBuilder.getClerkNumberFilter().ToString() == clerkNumberString.Trim();
    }
    #endregion

    #region SalespersonNumber methods
    /// <summary>
    /// Same single-value Int32 rules as the clerk number.
    /// </summary>
    public void updateSalespersonNumberFilter(string salespersonNumberString)
    {
      if (salespersonNumberString.Trim() != "")
      {
        int salespersonNumber;
        bool parseSuccess = Int32.TryParse(salespersonNumberString, out salespersonNumber);
        if (!parseSuccess)
          throw new InvalidFilterArgumentException("salespersonNumberString", salespersonNumberString, "Invalid filter argument");
        filterBuilder.setSalespersonNumberFilter(salespersonNumber);
      }
      else
      {
        filterBuilder.clearSalespersonNumberFilter();
      }
    }

    /// <summary>
    /// An unset filter prints as an empty string and so matches blank input.
    /// </summary>
    public bool salespersonNumberFilterIsUpToDate(string salespersonNumberString)
    {
      salespersonNumberString = salespersonNumberString ?? String.Empty;
      return filterBuilder.getSalespersonNumberFilter().ToString() == salespersonNumberString.Trim();
    }
    #endregion

    #region FunctionNumber methods
    /// <summary>
    /// Function numbers and the article, department, modifier, discount, correction, tender and
    /// PoRa numbers below use the Int64 helper, so values beyond the Int32 range are accepted.
    /// </summary>
    public void updateFunctionNumberFilter(string functionNumberLowerBoundString
                                        , string functionNumberUpperBoundString)
    {
      updateLeqGeqBetweenLongFilter(
        functionNumberLowerBoundString
        , functionNumberUpperBoundString
        , new SetOneValueLongFilter(this.filterBuilder.setFunctionNumberLeqFilter)
        , new SetOneValueLongFilter(this.filterBuilder.setFunctionNumberGeqFilter)
        , new SetTwoValuesLongFilter(this.filterBuilder.setFunctionNumberBetweenFilter)
        , new ClearFilter(this.filterBuilder.clearFunctionNumberFilter));
    }

    /// <summary>
    /// Uses the Int64 comparison helper with the function number getters.
    /// </summary>
    public bool functionNumberFilterIsUpToDate(string functionNumberLowerBoundString, string functionNumberUpperBoundString)
    {
      return longFilterIsUpToDate(
        functionNumberLowerBoundString
        , functionNumberUpperBoundString
        , new GetLongFilterValue(this.filterBuilder.getFunctionNumberLeqFilter)
        , new GetLongFilterValue(this.filterBuilder.getFunctionNumberGeqFilter)
        , new GetLongFilterValue(this.filterBuilder.getFunctionNumberBetweenFilterLowerBound)
        , new GetLongFilterValue(this.filterBuilder.getFunctionNumberBetweenFilterUpperBound));
    }
    #endregion

    #region ArticleNumber methods
    /// <summary>
    /// Same Int64 range mapping; for example, ("10", "20") sets a Between filter from 10 to 20.
    /// </summary>
    public void updateArticleNumberFilter(string articleNumberLowerBoundString
                                        , string articleNumberUpperBoundString)
    {
      updateLeqGeqBetweenLongFilter(
        articleNumberLowerBoundString
        , articleNumberUpperBoundString
        , new SetOneValueLongFilter(this.filterBuilder.setArticleNumberLeqFilter)
        , new SetOneValueLongFilter(this.filterBuilder.setArticleNumberGeqFilter)
        , new SetTwoValuesLongFilter(this.filterBuilder.setArticleNumberBetweenFilter)
        , new ClearFilter(this.filterBuilder.clearArticleNumberFilter));
    }

    /// <summary>
    /// Checks against the stored article variant that the two inputs imply.
    /// </summary>
    public bool articleNumberFilterIsUpToDate(string articleNumberLowerBoundString, string articleNumberUpperBoundString)
    {
      return longFilterIsUpToDate(
        articleNumberLowerBoundString
        , articleNumberUpperBoundString
        , new GetLongFilterValue(this.filterBuilder.getArticleNumberLeqFilter)
        , new GetLongFilterValue(this.filterBuilder.getArticleNumberGeqFilter)
        , new GetLongFilterValue(this.filterBuilder.getArticleNumberBetweenFilterLowerBound)
        , new GetLongFilterValue(this.filterBuilder.getArticleNumberBetweenFilterUpperBound));
    }
    #endregion

    #region DepartmentNumber methods
    /// <summary>
    /// Same Int64 range rules, applied to department numbers.
    /// </summary>
    public void updateDepartmentNumberFilter(string departmentNumberLowerBoundString
                                        , string departmentNumberUpperBoundString)
    {
      updateLeqGeqBetweenLongFilter(
        departmentNumberLowerBoundString
        , departmentNumberUpperBoundString
        , new SetOneValueLongFilter(this.filterBuilder.setDepartmentNumberLeqFilter)
        , new SetOneValueLongFilter(this.filterBuilder.setDepartmentNumberGeqFilter)
        , new SetTwoValuesLongFilter(this.filterBuilder.setDepartmentNumberBetweenFilter)
        , new ClearFilter(this.filterBuilder.clearDepartmentNumberFilter));
    }

    /// <summary>
    /// Uses the Int64 comparison helper with the department getters.
    /// </summary>
    public bool departmentNumberFilterIsUpToDate(string departmentNumberLowerBoundString, string departmentNumberUpperBoundString)
    {
      return longFilterIsUpToDate(
        departmentNumberLowerBoundString
        , departmentNumberUpperBoundString
        , new GetLongFilterValue(this.filterBuilder.getDepartmentNumberLeqFilter)
        , new GetLongFilterValue(this.filterBuilder.getDepartmentNumberGeqFilter)
        , new GetLongFilterValue(this.filterBuilder.getDepartmentNumberBetweenFilterLowerBound)
        , new GetLongFilterValue(this.filterBuilder.getDepartmentNumberBetweenFilterUpperBound));
    }
    #endregion

    #region ModifierNumber methods
    /// <summary>
    /// Same Int64 range rules, applied to modifier numbers.
    /// </summary>
    public void updateModifierNumberFilter(string modifierNumberLowerBoundString
                                        , string modifierNumberUpperBoundString)
    {
      updateLeqGeqBetweenLongFilter(
        modifierNumberLowerBoundString
        , modifierNumberUpperBoundString
        , new SetOneValueLongFilter(this.filterBuilder.setModifierNumberLeqFilter)
        , new SetOneValueLongFilter(this.filterBuilder.setModifierNumberGeqFilter)
        , new SetTwoValuesLongFilter(this.filterBuilder.setModifierNumberBetweenFilter)
        , new ClearFilter(this.filterBuilder.clearModifierNumberFilter));
    }

    /// <summary>
    /// Uses the Int64 comparison helper with the modifier getters.
    /// </summary>
    public bool modifierNumberFilterIsUpToDate(string modifierNumberLowerBoundString, string modifierNumberUpperBoundString)
    {
      return longFilterIsUpToDate(
        modifierNumberLowerBoundString
        , modifierNumberUpperBoundString
        , new GetLongFilterValue(this.filterBuilder.getModifierNumberLeqFilter)
        , new GetLongFilterValue(this.filterBuilder.getModifierNumberGeqFilter)
        , new GetLongFilterValue(this.filterBuilder.getModifierNumberBetweenFilterLowerBound)
        , new GetLongFilterValue(this.filterBuilder.getModifierNumberBetweenFilterUpperBound));
    }
    #endregion

    #region DiscountNumber methods
    /// <summary>
    /// Same Int64 range rules, applied to discount numbers.
    /// </summary>
    public void updateDiscountNumberFilter(string discountNumberLowerBoundString
                                        , string discountNumberUpperBoundString)
    {
      updateLeqGeqBetweenLongFilter(
        discountNumberLowerBoundString
        , discountNumberUpperBoundString
        , new SetOneValueLongFilter(this.filterBuilder.setDiscountNumberLeqFilter)
        , new SetOneValueLongFilter(this.filterBuilder.setDiscountNumberGeqFilter)
        , new SetTwoValuesLongFilter(this.filterBuilder.setDiscountNumberBetweenFilter)
        , new ClearFilter(this.filterBuilder.clearDiscountNumberFilter));
    }

    /// <summary>
    /// Uses the Int64 comparison helper with the discount getters.
    /// </summary>
    public bool discountNumberFilterIsUpToDate(string discountNumberLowerBoundString
                                        , string discountNumberUpperBoundString)
    {
      return longFilterIsUpToDate(
        discountNumberLowerBoundString
        , discountNumberUpperBoundString
        , new GetLongFilterValue(this.filterBuilder.getDiscountNumberLeqFilter)
        , new GetLongFilterValue(this.filterBuilder.getDiscountNumberGeqFilter)
        , new GetLongFilterValue(this.filterBuilder.getDiscountNumberBetweenFilterLowerBound)
        , new GetLongFilterValue(this.filterBuilder.getDiscountNumberBetweenFilterUpperBound));
    }
    #endregion

    #region CorrectionNumber methods
    /// <summary>
    /// Same Int64 range rules, applied to correction numbers.
    /// </summary>
    public void updateCorrectionNumberFilter(string correctionNumberLowerBoundString
                                        , string correctionNumberUpperBoundString)
    {
      updateLeqGeqBetweenLongFilter(
        correctionNumberLowerBoundString
        , correctionNumberUpperBoundString
        , new SetOneValueLongFilter(this.filterBuilder.setCorrectionNumberLeqFilter)
        , new SetOneValueLongFilter(this.filterBuilder.setCorrectionNumberGeqFilter)
        , new SetTwoValuesLongFilter(this.filterBuilder.setCorrectionNumberBetweenFilter)
        , new ClearFilter(this.filterBuilder.clearCorrectionNumberFilter));
    }

    /// <summary>
    /// Uses the Int64 comparison helper with the correction getters.
    /// </summary>
    public bool correctionNumberFilterIsUpToDate(string correctionNumberLowerBoundString
                                        , string correctionNumberUpperBoundString)
    {
      return longFilterIsUpToDate(
        correctionNumberLowerBoundString
        , correctionNumberUpperBoundString
        , new GetLongFilterValue(this.filterBuilder.getCorrectionNumberLeqFilter)
        , new GetLongFilterValue(this.filterBuilder.getCorrectionNumberGeqFilter)
        , new GetLongFilterValue(this.filterBuilder.getCorrectionNumberBetweenFilterLowerBound)
        , new GetLongFilterValue(this.filterBuilder.getCorrectionNumberBetweenFilterUpperBound));
    }
    #endregion

    #region TenderNumber methods
    /// <summary>
    /// Same Int64 range rules, applied to tender numbers.
    /// </summary>
    public void updateTenderNumberFilter(string tenderNumberLowerBoundString
                                        , string tenderNumberUpperBoundString)
    {
      updateLeqGeqBetweenLongFilter(
        tenderNumberLowerBoundString
        , tenderNumberUpperBoundString
        , new SetOneValueLongFilter(this.filterBuilder.setTenderNumberLeqFilter)
        , new SetOneValueLongFilter(this.filterBuilder.setTenderNumberGeqFilter)
        , new SetTwoValuesLongFilter(this.filterBuilder.setTenderNumberBetweenFilter)
        , new ClearFilter(this.filterBuilder.clearTenderNumberFilter));
    }

    /// <summary>
    /// Uses the Int64 comparison helper with the tender getters.
    /// </summary>
    public bool tenderNumberFilterIsUpToDate(string tenderNumberLowerBoundString
                                        , string tenderNumberUpperBoundString)
    {
      return longFilterIsUpToDate(
        tenderNumberLowerBoundString
        , tenderNumberUpperBoundString
        , new GetLongFilterValue(this.filterBuilder.getTenderNumberLeqFilter)
        , new GetLongFilterValue(this.filterBuilder.getTenderNumberGeqFilter)
        , new GetLongFilterValue(this.filterBuilder.getTenderNumberBetweenFilterLowerBound)
        , new GetLongFilterValue(this.filterBuilder.getTenderNumberBetweenFilterUpperBound));
    }
    #endregion

    #region PoRaNumber methods
    /// <summary>
    /// Same Int64 range rules, applied to PoRa numbers.
    /// </summary>
    public void updatePoRaNumberFilter(string poRaNumberLowerBoundString, string poRaNumberUpperBoundString)
    {
      updateLeqGeqBetweenLongFilter(
        poRaNumberLowerBoundString
        , poRaNumberUpperBoundString
        , new SetOneValueLongFilter(this.filterBuilder.setPoRaNumberLeqFilter)
        , new SetOneValueLongFilter(this.filterBuilder.setPoRaNumberGeqFilter)
        , new SetTwoValuesLongFilter(this.filterBuilder.setPoRaNumberBetweenFilter)
        , new ClearFilter(this.filterBuilder.clearPoRaNumberFilter));
    }

    /// <summary>
    /// Uses the Int64 comparison helper with the PoRa getters.
    /// </summary>
    public bool poRaNumberFilterIsUpToDate(string poRaNumberLowerBoundString, string poRaNumberUpperBoundString)
    {
      return longFilterIsUpToDate(
        poRaNumberLowerBoundString
        , poRaNumberUpperBoundString
        , new GetLongFilterValue(this.filterBuilder.getPoRaNumberLeqFilter)
        , new GetLongFilterValue(this.filterBuilder.getPoRaNumberGeqFilter)
        , new GetLongFilterValue(this.filterBuilder.getPoRaNumberBetweenFilterLowerBound)
        , new GetLongFilterValue(this.filterBuilder.getPoRaNumberBetweenFilterUpperBound));
    }
    #endregion

    #region FunctionText methods
    /// <summary>
    /// Same trim and pattern rules as the other text filters; for example, "Void item" is stored,
    /// while "Void_item" throws.
    /// </summary>
    public void updateFunctionTextFilter(string functionText)
    {
      functionText = functionText.Trim();
      if (functionText != String.Empty)
      {
        if (Regex.IsMatch(functionText, STRING_REG_EXP))
          this.filterBuilder.setFunctionTextFilter(functionText);
        else
          throw new InvalidFilterArgumentException("functionText", functionText, "Invalid filter argument");
      }
      else
      {
        this.filterBuilder.clearFunctionTextFilter();
      }
    }

    /// <summary>
    /// Null and blank input both equal an unset function text filter.
    /// </summary>
    public bool functionTextFilterIsUpToDate(string functionText)
    {
      functionText = (functionText ?? String.Empty).Trim();
      return (this.filterBuilder.getFunctionTextFilter() ?? String.Empty) == functionText;
    }
    #endregion

    #region Quantity methods
    /// <summary>
    /// Quantity and amount go through the double helper, so decimal input is parsed with the
    /// current culture's number format.
    /// </summary>
    public void updateQuantityFilter(string quantityLowerBoundString, string quantityUpperBoundString)
    {
      updateLeqGeqBetweenDoubleFilter(
        quantityLowerBoundString
        , quantityUpperBoundString
        , new SetOneValueDoubleFilter(this.filterBuilder.setQuantityLeqFilter)
        , new SetOneValueDoubleFilter(this.filterBuilder.setQuantityGeqFilter)
        , new SetTwoValuesDoubleFilter(this.filterBuilder.setQuantityBetweenFilter)
        , new ClearFilter(this.filterBuilder.clearQuantityFilter));
    }

    /// <summary>
    /// Uses the double comparison helper, which compares formatted text rather than numeric values.
    /// </summary>
    public bool quantityFilterIsUpToDate(string quantityLowerBoundString, string quantityUpperBoundString)
    {
      return doubleFilterIsUpToDate(
        quantityLowerBoundString
        , quantityUpperBoundString
        , new GetDoubleFilterValue(this.filterBuilder.getQuantityLeqFilter)
        , new GetDoubleFilterValue(this.filterBuilder.getQuantityGeqFilter)
        , new GetDoubleFilterValue(this.filterBuilder.getQuantityBetweenFilterLowerBound)
        , new GetDoubleFilterValue(this.filterBuilder.getQuantityBetweenFilterUpperBound));
    }
    #endregion

    #region Amount methods
    /// <summary>
    /// Same double range rules as quantity.
    /// </summary>
    public void updateAmountFilter(string amountLowerBoundString, string amountUpperBoundString)
    {
      updateLeqGeqBetweenDoubleFilter(
        amountLowerBoundString
        , amountUpperBoundString
        , new SetOneValueDoubleFilter(this.filterBuilder.setAmountLeqFilter)
        , new SetOneValueDoubleFilter(this.filterBuilder.setAmountGeqFilter)
        , new SetTwoValuesDoubleFilter(this.filterBuilder.setAmountBetweenFilter)
        , new ClearFilter(this.filterBuilder.clearAmountFilter));
    }

    /// <summary>
    /// Uses the double comparison helper with the amount getters.
    /// </summary>
    public bool amountFilterIsUpToDate(string amountLowerBoundString, string amountUpperBoundString)
    {
      return doubleFilterIsUpToDate(
        amountLowerBoundString
        , amountUpperBoundString
        , new GetDoubleFilterValue(this.filterBuilder.getAmountLeqFilter)
        , new GetDoubleFilterValue(this.filterBuilder.getAmountGeqFilter)
        , new GetDoubleFilterValue(this.filterBuilder.getAmountBetweenFilterLowerBound)
        , new GetDoubleFilterValue(this.filterBuilder.getAmountBetweenFilterUpperBound));
    }
    #endregion

    #region Private methods - shared functionality
    /// <summary>
    /// Chooses the variant by which bounds are non-blank, and parses both bounds before calling any
    /// setter, so a bad upper bound throws without changing the stored filter.
    /// </summary>
    private void updateLeqGeqBetweenIntFilter(string lowerBoundString
                                            , string upperBoundString
                                            , SetOneValueIntFilter setLeqFilter
                                            , SetOneValueIntFilter setGeqFilter
                                            , SetTwoValuesIntFilter setBetweenFilter
                                            , ClearFilter clearFilter)
    {
      // These zeros are only placeholders; a bound is used only when its Provided flag is set.
      Int32 filterLowerBound = 0;
      Int32 filterUpperBound = 0;
      bool lowerBoundProvided = false;
      bool upperBoundProvided = false;
      // The trimmed text decides whether a bound was given, but the untrimmed text is parsed;
      // Int32.TryParse accepts the surrounding whitespace.
      if (lowerBoundString.Trim() != "")
      {
        lowerBoundProvided = true;
        bool parseSuccess = Int32.TryParse(lowerBoundString, out filterLowerBound);
        if (!parseSuccess)
          throw new InvalidFilterArgumentException("LowerBoundString", lowerBoundString, "Invalid filter argument ('int' value required).");
      }
      if (upperBoundString.Trim() != "")
      {
        upperBoundProvided = true;
        bool parseSuccess = Int32.TryParse(upperBoundString, out filterUpperBound);
        if (!parseSuccess)
          throw new InvalidFilterArgumentException("UpperBoundString", upperBoundString, "Invalid filter argument ('int' value required).");
      }
      // Only an upper bound sets Leq, only a lower bound sets Geq, both set Between, and neither
      // clears; for example, ("", "9") gives Leq 9 and ("3", "9") gives Between 3 and 9.
      if (!lowerBoundProvided && upperBoundProvided)
        setLeqFilter(filterUpperBound);
      else if (lowerBoundProvided && !upperBoundProvided)
        setGeqFilter(filterLowerBound);
      else if (lowerBoundProvided && upperBoundProvided)
        setBetweenFilter(filterLowerBound, filterUpperBound);
      else
        clearFilter();
    }
    /// <summary>
    /// Must use the same blank rules as updateLeqGeqBetweenIntFilter, otherwise a value that was
    /// just applied would report as out of date.
    /// </summary>
    private bool intFilterIsUpToDate(string lowerBoundString
                                    , string upperBoundString
                                    , GetIntFilterValue getLeqFilter
                                    , GetIntFilterValue getGeqFilter
                                    , GetIntFilterValue getBetweenFilterLowerBound
                                    , GetIntFilterValue getBetweenFilterUpperBound)
    {
      lowerBoundString = (lowerBoundString ?? String.Empty).Trim();
      upperBoundString = (upperBoundString ?? String.Empty).Trim();
      // Mapping blank to null here lets the four branches below mirror the four cases of the
      // update helper.
      if (lowerBoundString == String.Empty)
        lowerBoundString = null;
      if (upperBoundString == String.Empty)
        upperBoundString = null;

      // With both bounds blank, the filter counts as cleared when Leq, Geq and the Between lower
      // bound are all null; the Between upper bound is not checked.
      if (lowerBoundString == null && upperBoundString == null)
        return getLeqFilter() == null && getGeqFilter() == null && getBetweenFilterLowerBound() == null;
      else if (lowerBoundString == null)
        return getLeqFilter().ToString() == upperBoundString;
      else if (upperBoundString == null)
        return getGeqFilter().ToString() == lowerBoundString;
      else
        return getBetweenFilterLowerBound().ToString() == lowerBoundString
               && getBetweenFilterUpperBound().ToString() == upperBoundString;
    }

    /// <summary>
    /// Same control flow as the Int32 helper, but parses with Int64, so "3000000000" sets a filter
    /// here where the Int32 helper would throw.
    /// </summary>
    private void updateLeqGeqBetweenLongFilter(string lowerBoundString
                                                 , string upperBoundString
                                                 , SetOneValueLongFilter setLeqFilter
                                                 , SetOneValueLongFilter setGeqFilter
                                                 , SetTwoValuesLongFilter setBetweenFilter
                                                 , ClearFilter clearFilter)
    {
      Int64 filterLowerBound = 0;
      Int64 filterUpperBound = 0;
      bool lowerBoundProvided = false;
      bool upperBoundProvided = false;
      if (lowerBoundString.Trim() != "")
      {
        lowerBoundProvided = true;
        // Parsing the raw string keeps the same whitespace tolerance as the Int32 path.
        bool parseSuccess = Int64.TryParse(lowerBoundString, out filterLowerBound);
        if (!parseSuccess)
          throw new InvalidFilterArgumentException("LowerBoundString", lowerBoundString, "Invalid filter argument ('long' value required).");
      }
      if (upperBoundString.Trim() != "")
      {
        upperBoundProvided = true;
        bool parseSuccess = Int64.TryParse(upperBoundString, out filterUpperBound);
        if (!parseSuccess)
          throw new InvalidFilterArgumentException("UpperBoundString", upperBoundString, "Invalid filter argument ('long' value required).");
      }
      // Same bound-to-variant mapping as the Int32 helper.
      if (!lowerBoundProvided && upperBoundProvided)
        setLeqFilter(filterUpperBound);
      else if (lowerBoundProvided && !upperBoundProvided)
        setGeqFilter(filterLowerBound);
      else if (lowerBoundProvided && upperBoundProvided)
        setBetweenFilter(filterLowerBound, filterUpperBound);
      else
        clearFilter();
    }
    /// <summary>
    /// Same comparison rules as intFilterIsUpToDate, applied to nullable long getters.
    /// </summary>
    private bool longFilterIsUpToDate(string lowerBoundString
                                    , string upperBoundString
                                    , GetLongFilterValue getLeqFilter
                                    , GetLongFilterValue getGeqFilter
                                    , GetLongFilterValue getBetweenFilterLowerBound
                                    , GetLongFilterValue getBetweenFilterUpperBound)
    {
      lowerBoundString = (lowerBoundString ?? String.Empty).Trim();
      upperBoundString = (upperBoundString ?? String.Empty).Trim();
      if (lowerBoundString == String.Empty)
        lowerBoundString = null;
      if (upperBoundString == String.Empty)
        upperBoundString = null;

      // Here too the Between upper bound is not consulted when both inputs are blank.
      if (lowerBoundString == null && upperBoundString == null)
        return getLeqFilter() == null && getGeqFilter() == null && getBetweenFilterLowerBound() == null;
      else if (lowerBoundString == null)
        return getLeqFilter().ToString() == upperBoundString;
      else if (upperBoundString == null)
        return getGeqFilter().ToString() == lowerBoundString;
      else
        return getBetweenFilterLowerBound().ToString() == lowerBoundString
               && getBetweenFilterUpperBound().ToString() == upperBoundString;
    }

    /// <summary>
    /// Same mapping as the integer helpers; Double.TryParse uses the current culture, so the
    /// accepted decimal separator and group separators follow that culture.
    /// </summary>
    private void updateLeqGeqBetweenDoubleFilter(string lowerBoundString
                                               , string upperBoundString
                                               , SetOneValueDoubleFilter setLeqFilter
                                               , SetOneValueDoubleFilter setGeqFilter
                                               , SetTwoValuesDoubleFilter setBetweenFilter
                                               , ClearFilter clearFilter)
    {
      double filterLowerBound = 0;
      double filterUpperBound = 0;
      bool lowerBoundProvided = false;
      bool upperBoundProvided = false;
      if (lowerBoundString.Trim() != "")
      {
        lowerBoundProvided = true;
        // Text such as "1e3" or a thousands-grouped number may parse as well, as Double.TryParse's
        // default style allows exponents and group separators.
        bool parseSuccess = Double.TryParse(lowerBoundString, out filterLowerBound);
        if (!parseSuccess)
          throw new InvalidFilterArgumentException("LowerBoundString", lowerBoundString, "Invalid filter argument ('double' value required).");
      }
      if (upperBoundString.Trim() != "")
      {
        upperBoundProvided = true;
        bool parseSuccess = Double.TryParse(upperBoundString, out filterUpperBound);
        if (!parseSuccess)
          throw new InvalidFilterArgumentException("UpperBoundString", upperBoundString, "Invalid filter argument ('double' value required).");
      }
      // For example, ("0.5", "") with a full stop as the decimal separator sets a Geq filter of
      // 0.5.
      if (!lowerBoundProvided && upperBoundProvided)
        setLeqFilter(filterUpperBound);
      else if (lowerBoundProvided && !upperBoundProvided)
        setGeqFilter(filterLowerBound);
      else if (lowerBoundProvided && upperBoundProvided)
        setBetweenFilter(filterLowerBound, filterUpperBound);
      else
        clearFilter();
    }
    /// <summary>
    /// Compares the formatted stored value with the trimmed input; for example, "1.50" is stored as
    /// 1.5, which prints as "1.5", so the same input then reports as not up to date.
    /// </summary>
    private bool doubleFilterIsUpToDate(string lowerBoundString
                                      , string upperBoundString
                                      , GetDoubleFilterValue getLeqFilter
                                      , GetDoubleFilterValue getGeqFilter
                                      , GetDoubleFilterValue getBetweenFilterLowerBound
                                      , GetDoubleFilterValue getBetweenFilterUpperBound)
    {
      lowerBoundString = (lowerBoundString ?? String.Empty).Trim();
      upperBoundString = (upperBoundString ?? String.Empty).Trim();
      if (lowerBoundString == String.Empty)
        lowerBoundString = null;
      if (upperBoundString == String.Empty)
        upperBoundString = null;

      // An all-blank input counts as cleared only when Leq, Geq and the Between lower bound are
      // all null.
      if (lowerBoundString == null && upperBoundString == null)
        return getLeqFilter() == null && getGeqFilter() == null && getBetweenFilterLowerBound() == null;
      else if (lowerBoundString == null)
        return getLeqFilter().ToString() == upperBoundString;
      else if (upperBoundString == null)
        return getGeqFilter().ToString() == lowerBoundString;
      else
        return getBetweenFilterLowerBound().ToString() == lowerBoundString
               && getBetweenFilterUpperBound().ToString() == upperBoundString;
    }
    #endregion
  }
}
