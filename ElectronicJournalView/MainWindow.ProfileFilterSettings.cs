/*
 * Copies a saved filter profile back into the main window, and copies the window's mini-statistics
 * include flags into a profile. restoreFilterSettings walks the stored criteria in a fixed order:
 * logical linking, invoice-only flag, register serial and number, timestamp range, the numeric
 * ranges, balance types, the text filters, quantity and amount. For each criterion it first sets
 * or clears it on the window's filter builder, then writes the matching control. Check boxes and
 * radio buttons get their Tag set to ActionOnContentChange.disabled around each programmatic
 * change and back to enabled afterwards. saveFilterSettings goes the other way for the mini
 * statistics: it reads the window's MiniStatisticsFilter and stores its include flags in the
 * profile.
 */
#define CONFIG_USERINTERFACE
#define CUSTOM_INSPECT_FUNCTION
#define CUSTOM_INSPECT_FUNCTION_CDN
#define CUSTOM_INSPECT_FUNCTION_TEMPLATES

#region

using System;
using System.Windows.Forms;
using System.Security;
using System.Security.Cryptography;
using QTranslator;
using BriteDor;
using log4net;

#endregion

namespace ElectronicJournalView
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        #region configuration profile items

        // configuration profile for main window
        public partial class MainWindowProfiles :
            ConfigurationProfileListType<MainWindowProfiles.Profile>
        {
            public partial class FilterSettings
            {
                /// <summary>
                /// Default linking for a fresh profile is AND; restoreFilterSettings passes it to
                /// the builder unchanged and checks the matching radio button.
                /// </summary>
                public LogicalLinking logicalLinking = LogicalLinking.AND;
                /// <summary>
                /// Nullable, but a null value is read as true when restored, so a profile without
                /// this setting behaves like the default.
                /// </summary>
                public bool? invoiceOnly = true;
                /// <summary>
                /// A null string means no register serial filter; restore then clears the builder
                /// entry and empties the text box. A non-null value, even an empty one, is passed
                /// through as a filter.
                /// </summary>
                public string registerSerialNumberFilter = null;
                /// <summary>
                /// Null means no register number filter; any stored value, including 0, is applied
                /// as a filter.
                /// </summary>
                public int? registerNumberFilter = null;
                /// <summary>
                /// The timestamp range is only applied when both borders are non-null; a single
                /// stored border is ignored and the filter is cleared.
                /// </summary>
                public DateTime? timestampLowerBorder = null;
                public DateTime? timestampUpperBorder = null;
                /// <summary>
                /// The numeric criteria come in groups of four fields: lower and upper border for a
                /// range, plus a separate Leq and Geq value. Restore uses at most one of them, in
                /// the order range, Leq, Geq, so a profile that stores both a range and a Geq value
                /// keeps only the range.
                /// </summary>
                public int? receiptNumberLowerBorder = null;
                public int? receiptNumberUpperBorder = null;
                /// <summary>
                /// Leq and Geq are one-sided bounds. On restore, a Leq value shows in the upper
                /// text box and a Geq value shows in the lower one, with the other box left empty.
                /// </summary>
                public int? receiptNumberLeqFilter = null;
                public int? receiptNumberGeqFilter = null;
                /// <summary>
                /// Balance invoice numbers share the range/Leq/Geq precedence; their Leq field sits
                /// here and their Geq field appears further down after balanceNumberFilter.
                /// </summary>
                public int? balanceInvoiceNumberLowerBorder = null;
                public int? balanceInvoiceNumberUpperBorder = null;
                public int? balanceInvoiceNumberLeqFilter = null;
                /// <summary>
                /// Defaults to an empty array rather than null, because restore calls Array.IndexOf
                /// on it, and that throws ArgumentNullException for a null array. An empty array
                /// leaves all four balance type check boxes unchecked.
                /// </summary>
                public BalanceType[] balanceTypeFilter = new BalanceType[] { };

                /// <summary>
                /// Free-text balance number filter; null clears it on restore.
                /// </summary>
                public string balanceNumberFilter = null;
                public int? balanceInvoiceNumberGeqFilter = null;
                public int? clerkNumberFilter = null;
                public int? salespersonNumberFilter = null;
                /// <summary>
                /// The article, department, modifier, discount, correction, tender and PO/RA groups
                /// use long values, while receipt and balance invoice numbers use int.
                /// </summary>
                public long? articleNumberLowerBorder = null;
                public long? articleNumberUpperBorder = null;
                public long? articleNumberLeqFilter = null;
                public long? articleNumberGeqFilter = null;
                public long? departmentNumberLowerBorder = null;
                public long? departmentNumberUpperBorder = null;
                public long? departmentNumberLeqFilter = null;
                public long? departmentNumberGeqFilter = null;
                public long? modifierNumberLowerBorder = null;
                public long? modifierNumberUpperBorder = null;
                public long? modifierNumberLeqFilter = null;
                public long? modifierNumberGeqFilter = null;
                public long? discountNumberLowerBorder = null;
                public long? discountNumberUpperBorder = null;
                public long? discountNumberLeqFilter = null;
                public long? discountNumberGeqFilter = null;
                public long? correctionNumberLowerBorder = null;
                public long? correctionNumberUpperBorder = null;
                public long? correctionNumberLeqFilter = null;
                public long? correctionNumberGeqFilter = null;
                public long? tenderNumberLowerBorder = null;
                public long? tenderNumberUpperBorder = null;
                public long? tenderNumberLeqFilter = null;
                public long? tenderNumberGeqFilter = null;
                public long? poRaNumberLowerBorder = null;
                public long? poRaNumberUpperBorder = null;
                public long? poRaNumberLeqFilter = null;
                public long? poRaNumberGeqFilter = null;
                /// <summary>
                /// Null clears the function text filter on restore; any other string is set on the
                /// builder and shown as typed.
                /// </summary>
                public string functionTextFilter = null;
                /// <summary>
                /// Quantity and amount use double values with the same four-field scheme as the
                /// integer criteria.
                /// </summary>
                public double? quantityLowerBorder = null;
                public double? quantityUpperBorder = null;
                public double? quantityLeqFilter = null;
                public double? quantityGeqFilter = null;
                /// <summary>
                /// Amount bounds; on restore they follow the same range, Leq, Geq precedence as
                /// quantity.
                /// </summary>
                public double? amountLowerBorder = null;
                public double? amountUpperBorder = null;
                public double? amountLeqFilter = null;
                public double? amountGeqFilter = null;

                /// <summary>
                /// Makes the window's filter builder and its input controls match this profile.
                /// Every criterion is either set or explicitly cleared, so nothing from the filter
                /// state before the call survives except what the builder itself keeps outside
                /// these criteria. The builder is always updated before the control for the same
                /// criterion.
                /// </summary>
                public void restoreFilterSettings(MainWindow mainWindow)
                {
                    // The builder is fetched once and used for every criterion below; it belongs
                    // to the window's filter, not to the profile.
                    IFilterBuilder filterBuilder = mainWindow.filter.FilterBuilder;

                    // The builder gets the linking type straight from the profile, independent of
                    // the radio buttons updated below.
                    filterBuilder.setLogicalLinkingType(this.logicalLinking);
                    // Both radio buttons are marked disabled before either Checked change.
                    // Checking one button unchecks the other, so the second button also changes
                    // state during this step.
                    mainWindow.andLinkingRadioButton.Tag = ActionOnContentChange.disabled;
                    mainWindow.orLinkingRadioButton.Tag = ActionOnContentChange.disabled;
                    // Only AND and OR select a button; any other value leaves both radio buttons
                    // as they were, while the builder has still received that value.
                    switch (this.logicalLinking)
                    {
                        case LogicalLinking.AND:
                            mainWindow.andLinkingRadioButton.Checked = true;
                            break;

                        case LogicalLinking.OR:
                            mainWindow.orLinkingRadioButton.Checked = true;
                            break;
                    }
                    // Markers are set back to enabled only after the Checked change, so later
                    // changes by the user carry the enabled Tag again.
                    mainWindow.andLinkingRadioButton.Tag = ActionOnContentChange.enabled;
                    mainWindow.orLinkingRadioButton.Tag = ActionOnContentChange.enabled;

                    // A null stored flag becomes true here, which matches the field's default.
                    filterBuilder.setInvoiceOnlyFilterFlag(this.invoiceOnly ?? true);
                    mainWindow.invoiceOnlyCheckBox.Tag = ActionOnContentChange.disabled;
                    // The check box is filled from the builder's getter rather than from the
                    // profile field, so it shows whatever flag the builder reports after the set
                    // call.
                    mainWindow.invoiceOnlyCheckBox.Checked = filterBuilder.getInvoiceOnlyFilterFlag();
                    mainWindow.invoiceOnlyCheckBox.Tag = ActionOnContentChange.enabled;

                    // String criteria test only for null: an empty string stored in the profile is
                    // still passed to setRegisterSerialNumberFilter.
                    if (this.registerSerialNumberFilter != null)
                    {
                        filterBuilder.setRegisterSerialNumberFilter(this.registerSerialNumberFilter);
                        mainWindow.registerSerialFilterTextBox.Text = this.registerSerialNumberFilter;
                    }
                    else
                    {
                        filterBuilder.clearRegisterSerialNumberFilter();
                        mainWindow.registerSerialFilterTextBox.Text = String.Empty;
                    }

                    if (this.registerNumberFilter != null)
                    {
                        // The null check above makes the ?? 0 fallback unreachable; it only turns
                        // int? into the int the setter takes. The same pattern recurs in every
                        // numeric branch below.
                        filterBuilder.setRegisterNumberFilter(this.registerNumberFilter ?? 0);
                        mainWindow.registerNumberTextBox.Text = this.registerNumberFilter.ToString();
                    }
                    else
                    {
                        filterBuilder.clearRegisterNumberFilter();
                        mainWindow.registerNumberTextBox.Text = String.Empty;
                    }

                    // Unlike the numeric groups, timestamps have no one-sided variant: both
                    // borders present gives a range, anything else clears the filter.
                    if ((this.timestampLowerBorder != null) && (this.timestampUpperBorder != null))
                    {
                        // Both borders are non-null inside this branch, so neither new DateTime()
                        // nor DateTime.Now is ever used as a real bound; they only unwrap the
                        // nullable values.
                        filterBuilder.setTimestampFilter(this.timestampLowerBorder ?? new DateTime(),
                            this.timestampUpperBorder ?? DateTime.Now);
                        // The active check box is toggled under the disabled Tag, the same way as
                        // the radio buttons, before the pickers are set.
                        mainWindow.timestampFilterActive.Tag = ActionOnContentChange.disabled;
                        mainWindow.timestampFilterActive.Checked = true;
                        mainWindow.timestampFilterActive.Tag = ActionOnContentChange.enabled;
                        // The pickers receive the stored borders directly. Assigning a
                        // DateTimePicker Value outside its MinDate/MaxDate range throws, so stored
                        // timestamps must lie within the pickers' limits.
                        mainWindow.timestampLowDateTimePicker.Value = this.timestampLowerBorder ?? new DateTime();
                        mainWindow.timestampUpDateTimePicker.Value = this.timestampUpperBorder ?? DateTime.Now;
                    }
                    else
                    {
                        // With no complete range, the builder filter is cleared and the active box
                        // unchecked before the pickers are reset.
                        filterBuilder.clearTimestampFilter();
                        mainWindow.timestampFilterActive.Tag = ActionOnContentChange.disabled;
                        mainWindow.timestampFilterActive.Checked = false;
                        mainWindow.timestampFilterActive.Tag = ActionOnContentChange.enabled;
                        // Both pickers show today's date when the filter is inactive, so they
                        // always hold a valid value.
                        mainWindow.timestampLowDateTimePicker.Value = DateTime.Today;
                        mainWindow.timestampUpDateTimePicker.Value = DateTime.Today;
                    }

                    // Example: lower border 100, upper border null, Leq null, Geq 50. The range
                    // test fails because the upper border is missing, Leq is skipped, and the Geq
                    // branch calls setReceiptNumberGeqFilter(50), puts "50" in the lower box and
                    // empties the upper box; the stored 100 is dropped.
                    if ((this.receiptNumberLowerBorder != null) && (this.receiptNumberUpperBorder != null))
                    {
                        filterBuilder.setReceiptNumberBetweenFilter(this.receiptNumberLowerBorder ?? 0,
                            this.receiptNumberUpperBorder ?? 0);
                        mainWindow.receiptNumberLowTextBox.Text = this.receiptNumberLowerBorder.ToString();
                        mainWindow.receiptNumberUpTextBox.Text = this.receiptNumberUpperBorder.ToString();
                    }
                    else if (this.receiptNumberLeqFilter != null)
                    {
                        // A Leq bound is shown as the upper end of the range text boxes, with the
                        // lower box emptied.
                        filterBuilder.setReceiptNumberLeqFilter(this.receiptNumberLeqFilter ?? 0);
                        mainWindow.receiptNumberLowTextBox.Text = String.Empty;
                        mainWindow.receiptNumberUpTextBox.Text = this.receiptNumberLeqFilter.ToString();
                    }
                    else if (this.receiptNumberGeqFilter != null)
                    {
                        // A Geq bound is shown as the lower end, with the upper box emptied.
                        filterBuilder.setReceiptNumberGeqFilter(this.receiptNumberGeqFilter ?? 0);
                        mainWindow.receiptNumberLowTextBox.Text = this.receiptNumberGeqFilter.ToString();
                        mainWindow.receiptNumberUpTextBox.Text = String.Empty;
                    }
                    else
                    {
                        // With none of the four fields set, the builder's receipt number filter is
                        // cleared and both boxes are emptied.
                        filterBuilder.clearReceiptNumberFilter();
                        mainWindow.receiptNumberLowTextBox.Text = String.Empty;
                        mainWindow.receiptNumberUpTextBox.Text = String.Empty;
                    }

                    // Same precedence as receipt numbers: range only when both borders are
                    // present, then Leq, then Geq, else clear.
                    if (
                        (this.balanceInvoiceNumberLowerBorder != null) &&
                        (this.balanceInvoiceNumberUpperBorder != null)
                        )
                    {
                        filterBuilder.setBalanceInvoiceNumberBetweenFilter(this.balanceInvoiceNumberLowerBorder ?? 0,
                            this.balanceInvoiceNumberUpperBorder ?? 0);
                        mainWindow.balanceInvoiceNumberLowTextBox.Text = this.balanceInvoiceNumberLowerBorder.ToString();
                        mainWindow.balanceInvoiceNumberUpTextBox.Text = this.balanceInvoiceNumberUpperBorder.ToString();
                    }
                    else if (this.balanceInvoiceNumberLeqFilter != null)
                    {
                        filterBuilder.setBalanceInvoiceNumberLeqFilter(this.balanceInvoiceNumberLeqFilter ?? 0);
                        mainWindow.balanceInvoiceNumberLowTextBox.Text = String.Empty;
                        mainWindow.balanceInvoiceNumberUpTextBox.Text = this.balanceInvoiceNumberLeqFilter.ToString();
                    }
                    else if (this.balanceInvoiceNumberGeqFilter != null)
                    {
                        filterBuilder.setBalanceInvoiceNumberGeqFilter(this.balanceInvoiceNumberGeqFilter ?? 0);
                        mainWindow.balanceInvoiceNumberLowTextBox.Text = this.balanceInvoiceNumberGeqFilter.ToString();
                        mainWindow.balanceInvoiceNumberUpTextBox.Text = String.Empty;
                    }
                    else
                    {
                        filterBuilder.clearBalanceInvoiceNumberFilter();
                        mainWindow.balanceInvoiceNumberLowTextBox.Text = String.Empty;
                        mainWindow.balanceInvoiceNumberUpTextBox.Text = String.Empty;
                    }

                    // The builder gets the stored array itself; the check boxes below are derived
                    // from it afterwards.
                    filterBuilder.setBalanceTypeFilter(balanceTypeFilter);
                    // All four balance type boxes are marked disabled before any Checked change,
                    // and enabled again only after all four are set.
                    mainWindow.balanceTypeUnknownCheckBox.Tag = ActionOnContentChange.disabled;
                    mainWindow.balanceTypeTableCheckBox.Tag = ActionOnContentChange.disabled;
                    mainWindow.balanceTypeRoomCheckBox.Tag = ActionOnContentChange.disabled;
                    mainWindow.balanceTypeAccountCheckBox.Tag = ActionOnContentChange.disabled;
                    // Each box is checked when its enum value occurs anywhere in the array;
                    // duplicates make no difference, and values other than these four select no
                    // box.
                    mainWindow.balanceTypeUnknownCheckBox.Checked = Array.IndexOf(balanceTypeFilter, BalanceType.UNKNOWN) >= 0;
                    mainWindow.balanceTypeTableCheckBox.Checked = Array.IndexOf(balanceTypeFilter, BalanceType.TABLE) >= 0;
                    mainWindow.balanceTypeRoomCheckBox.Checked = Array.IndexOf(balanceTypeFilter, BalanceType.ROOM) >= 0;
                    mainWindow.balanceTypeAccountCheckBox.Checked = Array.IndexOf(balanceTypeFilter, BalanceType.ACCOUNT) >= 0;
                    mainWindow.balanceTypeUnknownCheckBox.Tag = ActionOnContentChange.enabled;
                    mainWindow.balanceTypeTableCheckBox.Tag = ActionOnContentChange.enabled;
                    mainWindow.balanceTypeRoomCheckBox.Tag = ActionOnContentChange.enabled;
                    mainWindow.balanceTypeAccountCheckBox.Tag = ActionOnContentChange.enabled;

                    // Balance number is a plain string filter: null clears it, any other value is
                    // applied and shown.
                    if (this.balanceNumberFilter != null)
                    {
                        filterBuilder.setBalanceNumberFilter(this.balanceNumberFilter);
                        mainWindow.balanceNumberTextBox.Text = this.balanceNumberFilter;
                    }
                    else
                    {
                        filterBuilder.clearBalanceNumberFilter();
                        mainWindow.balanceNumberTextBox.Text = String.Empty;
                    }

                    // Null clears the clerk filter; otherwise the value, including 0, is applied.
                    if (this.clerkNumberFilter != null)
                    {
                        filterBuilder.setClerkNumberFilter(this.clerkNumberFilter ?? 0);
                        mainWindow.clerkNumberTextBox.Text = this.clerkNumberFilter.ToString();
                    }
                    else
                    {
                        filterBuilder.clearClerkNumberFilter();
                        mainWindow.clerkNumberTextBox.Text = String.Empty;
                    }

                    // Salesperson number follows the same null-clears rule as the clerk number.
                    if (this.salespersonNumberFilter != null)
                    {
                        filterBuilder.setSalespersonNumberFilter(this.salespersonNumberFilter ?? 0);
                        mainWindow.salespersonNumberTextBox.Text = this.salespersonNumberFilter.ToString();
                    }
                    else
                    {
                        filterBuilder.clearSalespersonNumberFilter();
                        mainWindow.salespersonNumberTextBox.Text = String.Empty;
                    }

                    // Article numbers use the long setters; the borders are applied only when both
                    // are present.
                    if (
                        (this.articleNumberLowerBorder != null) &&
                        (this.articleNumberUpperBorder != null)
                        )
                    {
                        filterBuilder.setArticleNumberBetweenFilter(this.articleNumberLowerBorder ?? 0,
                            this.articleNumberUpperBorder ?? 0);
                        mainWindow.articleNumberLowTextBox.Text = this.articleNumberLowerBorder.ToString();
                        mainWindow.articleNumberUpTextBox.Text = this.articleNumberUpperBorder.ToString();
                    }
                    else if (this.articleNumberLeqFilter != null)
                    {
                        // The 0L fallback is unreachable after the null test and only unwraps the
                        // long? value.
                        filterBuilder.setArticleNumberLeqFilter(this.articleNumberLeqFilter ?? 0L);
                        mainWindow.articleNumberLowTextBox.Text = String.Empty;
                        mainWindow.articleNumberUpTextBox.Text = this.articleNumberLeqFilter.ToString();
                    }
                    else if (this.articleNumberGeqFilter != null)
                    {
                        filterBuilder.setArticleNumberGeqFilter(this.articleNumberGeqFilter ?? 0L);
                        mainWindow.articleNumberLowTextBox.Text = this.articleNumberGeqFilter.ToString();
                        mainWindow.articleNumberUpTextBox.Text = String.Empty;
                    }
                    else
                    {
                        filterBuilder.clearArticleNumberFilter();
                        mainWindow.articleNumberLowTextBox.Text = String.Empty;
                        mainWindow.articleNumberUpTextBox.Text = String.Empty;
                    }

                    // Department numbers use the same four-way choice: range, Leq, Geq or clear.
                    if (
                        (this.departmentNumberLowerBorder != null) &&
                        (this.departmentNumberUpperBorder != null)
                        )
                    {
                        filterBuilder.setDepartmentNumberBetweenFilter(this.departmentNumberLowerBorder ?? 0,
                            this.departmentNumberUpperBorder ?? 0);
                        mainWindow.departmentNumberLowTextBox.Text = this.departmentNumberLowerBorder.ToString();
                        mainWindow.departmentNumberUpTextBox.Text = this.departmentNumberUpperBorder.ToString();
                    }
                    else if (this.departmentNumberLeqFilter != null)
                    {
                        filterBuilder.setDepartmentNumberLeqFilter(this.departmentNumberLeqFilter ?? 0);
                        mainWindow.departmentNumberLowTextBox.Text = String.Empty;
                        mainWindow.departmentNumberUpTextBox.Text = this.departmentNumberLeqFilter.ToString();
                    }
                    else if (this.departmentNumberGeqFilter != null)
                    {
                        filterBuilder.setDepartmentNumberGeqFilter(this.departmentNumberGeqFilter ?? 0);
                        mainWindow.departmentNumberLowTextBox.Text = this.departmentNumberGeqFilter.ToString();
                        mainWindow.departmentNumberUpTextBox.Text = String.Empty;
                    }
                    else
                    {
                        filterBuilder.clearDepartmentNumberFilter();
                        mainWindow.departmentNumberLowTextBox.Text = String.Empty;
                        mainWindow.departmentNumberUpTextBox.Text = String.Empty;
                    }

                    // Modifier numbers use the same four-way choice and text box layout as
                    // department numbers.
                    if (
                        (this.modifierNumberLowerBorder != null) &&
                        (this.modifierNumberUpperBorder != null)
                        )
                    {
                        filterBuilder.setModifierNumberBetweenFilter(this.modifierNumberLowerBorder ?? 0,
                            this.modifierNumberUpperBorder ?? 0);
                        mainWindow.modifierNumberLowTextBox.Text = this.modifierNumberLowerBorder.ToString();
                        mainWindow.modifierNumberUpTextBox.Text = this.modifierNumberUpperBorder.ToString();
                    }
                    else if (this.modifierNumberLeqFilter != null)
                    {
                        filterBuilder.setModifierNumberLeqFilter(this.modifierNumberLeqFilter ?? 0);
                        mainWindow.modifierNumberLowTextBox.Text = String.Empty;
                        mainWindow.modifierNumberUpTextBox.Text = this.modifierNumberLeqFilter.ToString();
                    }
                    else if (this.modifierNumberGeqFilter != null)
                    {
                        filterBuilder.setModifierNumberGeqFilter(this.modifierNumberGeqFilter ?? 0);
                        mainWindow.modifierNumberLowTextBox.Text = this.modifierNumberGeqFilter.ToString();
                        mainWindow.modifierNumberUpTextBox.Text = String.Empty;
                    }
                    else
                    {
                        filterBuilder.clearModifierNumberFilter();
                        mainWindow.modifierNumberLowTextBox.Text = String.Empty;
                        mainWindow.modifierNumberUpTextBox.Text = String.Empty;
                    }

                    // Discount numbers: range takes precedence over Leq, Leq over Geq.
                    if (
                        (this.discountNumberLowerBorder != null) &&
                        (this.discountNumberUpperBorder != null)
                        )
                    {
                        filterBuilder.setDiscountNumberBetweenFilter(this.discountNumberLowerBorder ?? 0,
                            this.discountNumberUpperBorder ?? 0);
                        mainWindow.discountNumberLowTextBox.Text = this.discountNumberLowerBorder.ToString();
                        mainWindow.discountNumberUpTextBox.Text = this.discountNumberUpperBorder.ToString();
                    }
                    else if (this.discountNumberLeqFilter != null)
                    {
                        filterBuilder.setDiscountNumberLeqFilter(this.discountNumberLeqFilter ?? 0);
                        mainWindow.discountNumberLowTextBox.Text = String.Empty;
                        mainWindow.discountNumberUpTextBox.Text = this.discountNumberLeqFilter.ToString();
                    }
                    else if (this.discountNumberGeqFilter != null)
                    {
                        filterBuilder.setDiscountNumberGeqFilter(this.discountNumberGeqFilter ?? 0);
                        mainWindow.discountNumberLowTextBox.Text = this.discountNumberGeqFilter.ToString();
                        mainWindow.discountNumberUpTextBox.Text = String.Empty;
                    }
                    else
                    {
                        filterBuilder.clearDiscountNumberFilter();
                        mainWindow.discountNumberLowTextBox.Text = String.Empty;
                        mainWindow.discountNumberUpTextBox.Text = String.Empty;
                    }

                    // Correction numbers: same precedence, with the Leq value in the upper box and
                    // the Geq value in the lower box.
                    if (
                        (this.correctionNumberLowerBorder != null) &&
                        (this.correctionNumberUpperBorder != null)
                        )
                    {
                        filterBuilder.setCorrectionNumberBetweenFilter(this.correctionNumberLowerBorder ?? 0,
                            this.correctionNumberUpperBorder ?? 0);
                        mainWindow.correctionNumberLowTextBox.Text = this.correctionNumberLowerBorder.ToString();
                        mainWindow.correctionNumberUpTextBox.Text = this.correctionNumberUpperBorder.ToString();
                    }
                    else if (this.correctionNumberLeqFilter != null)
                    {
                        filterBuilder.setCorrectionNumberLeqFilter(this.correctionNumberLeqFilter ?? 0);
                        mainWindow.correctionNumberLowTextBox.Text = String.Empty;
                        mainWindow.correctionNumberUpTextBox.Text = this.correctionNumberLeqFilter.ToString();
                    }
                    else if (this.correctionNumberGeqFilter != null)
                    {
                        filterBuilder.setCorrectionNumberGeqFilter(this.correctionNumberGeqFilter ?? 0);
                        mainWindow.correctionNumberLowTextBox.Text = this.correctionNumberGeqFilter.ToString();
                        mainWindow.correctionNumberUpTextBox.Text = String.Empty;
                    }
                    else
                    {
                        filterBuilder.clearCorrectionNumberFilter();
                        mainWindow.correctionNumberLowTextBox.Text = String.Empty;
                        mainWindow.correctionNumberUpTextBox.Text = String.Empty;
                    }

                    // Tender numbers: same four-way choice.
                    if (
                        (this.tenderNumberLowerBorder != null) &&
                        (this.tenderNumberUpperBorder != null)
                        )
                    {
                        filterBuilder.setTenderNumberBetweenFilter(this.tenderNumberLowerBorder ?? 0,
                            this.tenderNumberUpperBorder ?? 0);
                        mainWindow.tenderNumberLowTextBox.Text = this.tenderNumberLowerBorder.ToString();
                        mainWindow.tenderNumberUpTextBox.Text = this.tenderNumberUpperBorder.ToString();
                    }
                    else if (this.tenderNumberLeqFilter != null)
                    {
                        filterBuilder.setTenderNumberLeqFilter(this.tenderNumberLeqFilter ?? 0);
                        mainWindow.tenderNumberLowTextBox.Text = String.Empty;
                        mainWindow.tenderNumberUpTextBox.Text = this.tenderNumberLeqFilter.ToString();
                    }
                    else if (this.tenderNumberGeqFilter != null)
                    {
                        filterBuilder.setTenderNumberGeqFilter(this.tenderNumberGeqFilter ?? 0);
                        mainWindow.tenderNumberLowTextBox.Text = this.tenderNumberGeqFilter.ToString();
                        mainWindow.tenderNumberUpTextBox.Text = String.Empty;
                    }
                    else
                    {
                        filterBuilder.clearTenderNumberFilter();
                        mainWindow.tenderNumberLowTextBox.Text = String.Empty;
                        mainWindow.tenderNumberUpTextBox.Text = String.Empty;
                    }

                    // PO/RA numbers: the last long-valued group, same four-way choice.
                    if (
                        (this.poRaNumberLowerBorder != null) &&
                        (this.poRaNumberUpperBorder != null)
                        )
                    {
                        filterBuilder.setPoRaNumberBetweenFilter(this.poRaNumberLowerBorder ?? 0,
                            this.poRaNumberUpperBorder ?? 0);
                        mainWindow.poRaNumberLowTextBox.Text = this.poRaNumberLowerBorder.ToString();
                        mainWindow.poRaNumberUpTextBox.Text = this.poRaNumberUpperBorder.ToString();
                    }
                    else if (this.poRaNumberLeqFilter != null)
                    {
                        filterBuilder.setPoRaNumberLeqFilter(this.poRaNumberLeqFilter ?? 0);
                        mainWindow.poRaNumberLowTextBox.Text = String.Empty;
                        mainWindow.poRaNumberUpTextBox.Text = this.poRaNumberLeqFilter.ToString();
                    }
                    else if (this.poRaNumberGeqFilter != null)
                    {
                        filterBuilder.setPoRaNumberGeqFilter(this.poRaNumberGeqFilter ?? 0);
                        mainWindow.poRaNumberLowTextBox.Text = this.poRaNumberGeqFilter.ToString();
                        mainWindow.poRaNumberUpTextBox.Text = String.Empty;
                    }
                    else
                    {
                        filterBuilder.clearPoRaNumberFilter();
                        mainWindow.poRaNumberLowTextBox.Text = String.Empty;
                        mainWindow.poRaNumberUpTextBox.Text = String.Empty;
                    }

                    // Function text follows the null-clears rule of the other string filters.
                    if (this.functionTextFilter != null)
                    {
                        filterBuilder.setFunctionTextFilter(this.functionTextFilter);
                        mainWindow.functionTextTextBox.Text = this.functionTextFilter;
                    }
                    else
                    {
                        filterBuilder.clearFunctionTextFilter();
                        mainWindow.functionTextTextBox.Text = String.Empty;
                    }

                    // Quantity is double-valued but otherwise handled like the integer groups.
                    if (
                        (this.quantityLowerBorder != null) &&
                        (this.quantityUpperBorder != null)
                        )
                    {
                        filterBuilder.setQuantityBetweenFilter(this.quantityLowerBorder ?? 0,
                            this.quantityUpperBorder ?? 0);
                        // The nullable ToString uses the current culture, so for example 2.5
                        // appears as "2,5" under a culture with a decimal comma.
                        mainWindow.quantityLowTextBox.Text = this.quantityLowerBorder.ToString();
                        mainWindow.quantityUpTextBox.Text = this.quantityUpperBorder.ToString();
                    }
                    else if (this.quantityLeqFilter != null)
                    {
                        filterBuilder.setQuantityLeqFilter(this.quantityLeqFilter ?? 0);
                        mainWindow.quantityLowTextBox.Text = String.Empty;
                        mainWindow.quantityUpTextBox.Text = this.quantityLeqFilter.ToString();
                    }
                    else if (this.quantityGeqFilter != null)
                    {
                        filterBuilder.setQuantityGeqFilter(this.quantityGeqFilter ?? 0);
                        mainWindow.quantityLowTextBox.Text = this.quantityGeqFilter.ToString();
                        mainWindow.quantityUpTextBox.Text = String.Empty;
                    }
                    else
                    {
                        filterBuilder.clearQuantityFilter();
                        mainWindow.quantityLowTextBox.Text = String.Empty;
                        mainWindow.quantityUpTextBox.Text = String.Empty;
                    }

                    // Amount is the last criterion restored. Its branches write the upper box
                    // before the lower one, which only affects the order of the two Text
                    // assignments.
                    if (
                        (this.amountLowerBorder != null) &&
                        (this.amountUpperBorder != null)
                        )
                    {
                        filterBuilder.setAmountBetweenFilter(this.amountLowerBorder ?? 0,
                            this.amountUpperBorder ?? 0);
                        mainWindow.amountLowTextBox.Text = this.amountLowerBorder.ToString();
                        mainWindow.amountUpTextBox.Text = this.amountUpperBorder.ToString();
                    }
                    else if (this.amountLeqFilter != null)
                    {
                        filterBuilder.setAmountLeqFilter(this.amountLeqFilter ?? 0);
                        // For a Leq amount the bound goes into the upper box and the lower box is
                        // emptied, matching the other groups.
                        mainWindow.amountUpTextBox.Text = this.amountLeqFilter.ToString();
                        mainWindow.amountLowTextBox.Text = String.Empty;
                    }
                    else if (this.amountGeqFilter != null)
                    {
                        filterBuilder.setAmountGeqFilter(this.amountGeqFilter ?? 0);
                        mainWindow.amountUpTextBox.Text = String.Empty;
                        mainWindow.amountLowTextBox.Text = this.amountGeqFilter.ToString();
                    }
                    else
                    {
                        filterBuilder.clearAmountFilter();
                        mainWindow.amountUpTextBox.Text = String.Empty;
                        mainWindow.amountLowTextBox.Text = String.Empty;
                    }
                }
            }

            public partial class MiniStatisticsFilterSettings
            {
                /// <summary>
                /// Works in the opposite direction to restoreFilterSettings: reads the window's
                /// current mini-statistics state into this profile object and leaves the window
                /// unchanged.
                /// </summary>
                public void saveFilterSettings(MainWindow mainWindow)
                {
                    // All flags are read from this one MiniStatisticsFilter instance held by the
                    // window.
                    MiniStatisticsFilter miniStatisticsFilter = mainWindow.miniStatisticsFilter;

                    // Seven include flags are copied one by one, each into the same-named member
                    // of this profile. Each covers one number category, from article numbers down
                    // to PO/RA numbers.
                    includeArticleNumbers = miniStatisticsFilter.includeArticleNumbers;
                    includeDepartmentNumbers = miniStatisticsFilter.includeDepartmentNumbers;
                    includeModifierNumbers = miniStatisticsFilter.includeModifierNumbers;
                    includeDiscountNumbers = miniStatisticsFilter.includeDiscountNumbers;
                    includeCorrectionNumbers = miniStatisticsFilter.includeCorrectionNumbers;
                    includeTenderNumbers = miniStatisticsFilter.includeTenderNumbers;
                    includePoRaNumbers = miniStatisticsFilter.includePoRaNumbers;
                }
            }
        }

        #endregion
    }
}
