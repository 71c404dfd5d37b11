/*
 * Manages named view profiles for the journal window across three profile collections: the main
 * window's, the tops/flops statistics window's and the receipt count statistics window's. Four
 * built-in profiles are seeded into a profile collection, each only when its key is absent.
 * Switching or creating a profile applies the same name to all three collections in a fixed order
 * and records it in the config. The text typed into the profile combo box decides between
 * switching and creating. A separate routine copies the grid's column visibility onto the matching
 * checkboxes.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using QTranslator;


namespace ElectronicJournalView {
  public partial class MainWindow : Form {

    #region Profile

    /// <summary>
    /// Appends up to four built-in profiles to the given collection, skipping any whose key already
    /// exists, so a stored profile with one of these names keeps its stored settings. Additions go
    /// into profiles.profiles; the ref parameter itself is not reassigned here.
    /// </summary>
    private void addPredefinedProfilesIfMissing(
      ref MainWindowProfiles profiles)
    {
      // Keys are read once before any additions; the four keys below are distinct, so profiles
      // added in this method never affect the later presence checks.
      var profileKeys = profiles.getProfileKeys();
      
      var profileKey = String.Empty;

      // Each key is both the lookup key tested here and the profile's name passed to the Profile
      // constructor.
      profileKey = "+ PO RA";

      if(!profileKeys.Contains(profileKey)) {

        var filterSettings = new MainWindowProfiles.FilterSettings();
        // Only the PoRa number bound is set; every other filter keeps the FilterSettings defaults.
        filterSettings.poRaNumberGeqFilter = 0;

        // This is the only built-in profile with its own mini statistics settings: of the seven
        // include flags, only the PoRa numbers flag is true. The other three profiles use a
        // default MiniStatisticsFilterSettings.
        var miniStatisticsFilterSettings = new MainWindowProfiles.MiniStatisticsFilterSettings();
        miniStatisticsFilterSettings.includeArticleNumbers = false;
        miniStatisticsFilterSettings.includeDepartmentNumbers = false;
        miniStatisticsFilterSettings.includeModifierNumbers = false;
        miniStatisticsFilterSettings.includeDiscountNumbers = false;
        miniStatisticsFilterSettings.includeCorrectionNumbers = false;
        miniStatisticsFilterSettings.includeTenderNumbers = false;
        miniStatisticsFilterSettings.includePoRaNumbers = true;

        // All four profiles list the same 21 column names in the same order and differ only in the
        // boolean. The names have to match the grid's column Name values used by the switch at the
        // end of this file; invoiceType and RecordNumber have no case in that switch.
        var tableSettings = new MainWindowProfiles.TableSettings();
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("invoiceType", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("RegisterSerialNumber", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("SoleRegisterNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("Timestamp", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("ReceiptNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("BalanceInvoiceNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("BalanceNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("ClerkNumber", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("SalespersonNumber", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("ArticleNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("DepartmentNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("RecordNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("ModifierNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("DiscountNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("CorrectionNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("TenderNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("PoRaNumber", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("FunctionText", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("Quantity", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("Amount", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("BalanceTypeEnum", false));
        // All four built-in profiles sort ascending on DEFAULT_SORT_COLUMN_NAME.
        tableSettings.sortColumnName = DEFAULT_SORT_COLUMN_NAME;
        tableSettings.sortOrder = SortOrder.Ascending;

        // New profiles go to the end of the list, so built-in ones follow any profiles already
        // present, in the order added here.
        profiles.profiles.Add(new MainWindowProfiles.Profile(profileKey, filterSettings, miniStatisticsFilterSettings, tableSettings));
      }


      // The same variable is reused for each key; the blocks below do not depend on its earlier
      // value.
      profileKey = "+ Correction";

      if(!profileKeys.Contains(profileKey)) {

        // The braces after this line only group the assignments and do not limit where
        // filterSettings can be used. This is the only built-in profile that sets invoiceOnly and
        // logicalLinking; the other three keep their defaults.
        var filterSettings = new MainWindowProfiles.FilterSettings();
        {
          filterSettings.invoiceOnly = false;
          filterSettings.logicalLinking = LogicalLinking.OR;
          // With logicalLinking set to OR just above, these two bounds are combined by that
          // setting, not by the default linking.
          filterSettings.correctionNumberGeqFilter = 0;
          filterSettings.quantityLeqFilter = 0.0;
        }

        var miniStatisticsFilterSettings = new MainWindowProfiles.MiniStatisticsFilterSettings();

        var tableSettings = new MainWindowProfiles.TableSettings();
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("invoiceType", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("RegisterSerialNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("SoleRegisterNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("Timestamp", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("ReceiptNumber", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("BalanceInvoiceNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("BalanceNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("ClerkNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("SalespersonNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("ArticleNumber", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("DepartmentNumber", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("RecordNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("ModifierNumber", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("DiscountNumber", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("CorrectionNumber", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("TenderNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("PoRaNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("FunctionText", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("Quantity", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("Amount", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("BalanceTypeEnum", false));
        tableSettings.sortColumnName = DEFAULT_SORT_COLUMN_NAME;
        tableSettings.sortOrder = SortOrder.Ascending;

        profiles.profiles.Add(new MainWindowProfiles.Profile(profileKey, filterSettings, miniStatisticsFilterSettings, tableSettings));
      }


      profileKey = "+ Direct Article Sales";

      if(!profileKeys.Contains(profileKey)) {

        var filterSettings = new MainWindowProfiles.FilterSettings();
        {
          // A one-element list converted to an array gives the same array as a literal would: the
          // balance type filter holds only BalanceType.UNKNOWN.
          filterSettings.balanceTypeFilter = (new List<BalanceType>() { BalanceType.UNKNOWN }).ToArray();
          // This profile and the department one below share the balance type filter and every
          // column flag except ArticleNumber and DepartmentNumber, which are swapped; here the
          // bound is on the article number.
          filterSettings.articleNumberGeqFilter = 0;
        }

        var miniStatisticsFilterSettings = new MainWindowProfiles.MiniStatisticsFilterSettings();

        var tableSettings = new MainWindowProfiles.TableSettings();
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("invoiceType", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("RegisterSerialNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("SoleRegisterNumber", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("Timestamp", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("ReceiptNumber", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("BalanceInvoiceNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("BalanceNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("ClerkNumber", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("SalespersonNumber", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("ArticleNumber", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("DepartmentNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("RecordNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("ModifierNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("DiscountNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("CorrectionNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("TenderNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("PoRaNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("FunctionText", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("Quantity", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("Amount", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("BalanceTypeEnum", false));
        tableSettings.sortColumnName = DEFAULT_SORT_COLUMN_NAME;
        tableSettings.sortOrder = SortOrder.Ascending;

        profiles.profiles.Add(new MainWindowProfiles.Profile(profileKey, filterSettings, miniStatisticsFilterSettings, tableSettings));
      }


      profileKey = "+ Direct Department Sales";

      if(!profileKeys.Contains(profileKey)) {

        var filterSettings = new MainWindowProfiles.FilterSettings();
        {
          filterSettings.balanceTypeFilter = (new List<BalanceType>() { BalanceType.UNKNOWN }).ToArray();
          // Same as the article profile above, except that the bound is on the department number.
          filterSettings.departmentNumberGeqFilter = 0;
        }

        var miniStatisticsFilterSettings = new MainWindowProfiles.MiniStatisticsFilterSettings();

        var tableSettings = new MainWindowProfiles.TableSettings();
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("invoiceType", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("RegisterSerialNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("SoleRegisterNumber", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("Timestamp", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("ReceiptNumber", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("BalanceInvoiceNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("BalanceNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("ClerkNumber", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("SalespersonNumber", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("ArticleNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("DepartmentNumber", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("RecordNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("ModifierNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("DiscountNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("CorrectionNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("TenderNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("PoRaNumber", false));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("FunctionText", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("Quantity", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("Amount", true));
        tableSettings.columnInfos.Add(new MainWindowProfiles.TableSettings.ColumnInfo("BalanceTypeEnum", false));
        tableSettings.sortColumnName = DEFAULT_SORT_COLUMN_NAME;
        tableSettings.sortOrder = SortOrder.Ascending;

        profiles.profiles.Add(new MainWindowProfiles.Profile(profileKey, filterSettings, miniStatisticsFilterSettings, tableSettings));
      }
    }

    #endregion Profile


    #region Handle profiles ("changeProfile", "createNewProfile", etc.)

    /// <summary>
    /// Switches all three collections to an existing profile, stores the name in the config, then
    /// reapplies the filters and refreshes the highlighting. The combo box list is not rebuilt
    /// here, because the name is already among its keys when reached from the combo box handler
    /// below.
    /// </summary>
    void changeProfile(string profileName)
    {
      mainWindowProfiles.changeOrUpdateProfile(profileName);
      topsFlopsStatisticsWindowProfiles.changeOrUpdateProfile(profileName);
      receiptCountStatisticsWindowProfiles.changeOrUpdateProfile(profileName);
      config.selectedProfileName = profileName;

      activateNewFilterSettings();
      updateProfileHighlighting();
    }

    /// <summary>
    /// Stores the current settings of each collection under the new name and then switches that
    /// collection to it, one collection at a time. Unlike changeProfile, it does not call
    /// activateNewFilterSettings, since the saved settings are those already in effect.
    /// </summary>
    void createNewProfile(string newFilterProfileName)
    {
      // An empty or blank name, as the trimmed text of an empty profile box, creates no profile.
      if(newFilterProfileName == String.Empty)
        return;
      // In each pair, saving comes before changeOrUpdateProfile for the same name, so the switch
      // targets the profile just written.
      mainWindowProfiles.saveCurrentSettingToProfile(newFilterProfileName);
      mainWindowProfiles.changeOrUpdateProfile(newFilterProfileName);
      topsFlopsStatisticsWindowProfiles.saveCurrentSettingToProfile(newFilterProfileName);
      topsFlopsStatisticsWindowProfiles.changeOrUpdateProfile(newFilterProfileName);
      receiptCountStatisticsWindowProfiles.saveCurrentSettingToProfile(newFilterProfileName);
      receiptCountStatisticsWindowProfiles.changeOrUpdateProfile(newFilterProfileName);

      // Rebuilds the combo box from the main collection's keys, which now include the new name,
      // and passes that name as the one to show.
      updateTheProfilesComboBox(
        mainWindowProfiles.getProfileKeys(),
        newFilterProfileName);
      // The config is updated only after all three collections hold the profile, so the stored
      // name always refers to a profile that was saved.
      config.selectedProfileName = newFilterProfileName;

      updateProfileHighlighting();
    }

    /// <summary>
    /// Calls the parameterless save on all three collections. It does not change the config, the
    /// combo box or the highlighting.
    /// </summary>
    void saveProfile()
    {
      mainWindowProfiles.saveCurrentSettingToProfile();
      topsFlopsStatisticsWindowProfiles.saveCurrentSettingToProfile();
      receiptCountStatisticsWindowProfiles.saveCurrentSettingToProfile();
    }

    /// <summary>
    /// Routes the combo box text either to an existing profile or to a new one. Only the main
    /// collection's keys decide which route is taken.
    /// </summary>
    void returnOnProfileDropDownList()
    {
      // Trim removes only leading and trailing whitespace: " + PO RA " becomes "+ PO RA", which
      // matches the built-in key, while the inner space is kept. Blank text becomes an empty
      // string.
      var typedText = profilesComboBox.Text.Trim();

      // Example: with keys "+ PO RA" and "+ Correction", typing "+ Correction" switches to that
      // profile, while "Daily" saves the current settings as a new profile named "Daily".
      if(mainWindowProfiles.getProfileKeys().Contains(typedText)) {
        changeProfile(typedText);
      }
      else {
        // An empty string also lands here, unless an empty key exists, and createNewProfile then
        // returns without doing anything.
        createNewProfile(typedText);
      }
    }




    /// <summary>
    /// Calling this when the "DataGridView" was initialized.
    /// </summary>
    void updateColumnVisibleCheckBoxesByUsingVisibleStateOfTheDataGridView()
    {
      // set the checkboxes according to the state of the table
      foreach(DataGridViewColumn column in dataGridView.Columns) {
        // Columns are matched by their Name, the same strings that the built-in profiles use.
        // Columns without a case, such as invoiceType and RecordNumber, change no checkbox. Each
        // checkbox takes the value of the last column with its name.
        switch(column.Name) {
        case "RegisterSerialNumber":
          registerSerialVisibleCheckBox.Checked = column.Visible;
          break;
        case "SoleRegisterNumber":
          registerNumberVisibleCheckBox.Checked = column.Visible;
          break;
        case "Timestamp":
          timestampVisibleCheckBox.Checked = column.Visible;
          break;
        case "ReceiptNumber":
          receiptNumberVisibleCheckBox.Checked = column.Visible;
          break;
        case "BalanceInvoiceNumber":
          balanceInvoiceNumberVisibleCheckBox.Checked = column.Visible;
          break;
        case "BalanceTypeEnum":
          balanceTypeVisibleCheckBox.Checked = column.Visible;
          break;
        case "BalanceNumber":
          balanceNumberVisibleCheckBox.Checked = column.Visible;
          break;
        case "ClerkNumber":
          clerkNumberVisibleCheckBox.Checked = column.Visible;
          break;
        case "SalespersonNumber":
          salespersonNumberVisibleCheckBox.Checked = column.Visible;
          break;
        case "ArticleNumber":
          articleNumberVisibleCheckBox.Checked = column.Visible;
          break;
        case "DepartmentNumber":
          departmentNumberVisibleCheckBox.Checked = column.Visible;
          break;
        case "ModifierNumber":
          modifierNumberVisibleCheckBox.Checked = column.Visible;
          break;
        case "DiscountNumber":
          discountNumberVisibleCheckBox.Checked = column.Visible;
          break;
        case "CorrectionNumber":
          correctionNumberVisibleCheckBox.Checked = column.Visible;
          break;
        case "TenderNumber":
          tenderNumberVisibleCheckBox.Checked = column.Visible;
          break;
        case "PoRaNumber":
          poRaNumberVisibleCheckBox.Checked = column.Visible;
          break;
        case "FunctionText":
          functionTextVisibleCheckBox.Checked = column.Visible;
          break;
        case "Quantity":
          quantityVisibleCheckBox.Checked = column.Visible;
          break;
        case "Amount":
          amountVisibleCheckBox.Checked = column.Visible;
          break;
        }
      }
    }

    #endregion Handle profiles ("changeProfile", "createNewProfile", etc.)

  }
}
