/*
 * Collects a user's contact and address details, prefilled from the registry through AppInfo when
 * the form is shown, and offers two ways to register: writing an order file into a chosen folder,
 * or loading a licence file checked against the entered name and e-mail. Label, button and message
 * texts come from the nested Trans translator and replace the designer's placeholder texts on
 * Shown. Both button handlers trim the text boxes, check required fields, and close the form only
 * when their action succeeds, so the user can retry after a failure.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using log4net;
using BriteDor;
using QTranslator;

namespace ElectronicJournalView {
	public partial class RegisterForm: Form {

		#region members
		/// <summary>
		/// Shared by all instances; both button handlers log successes and failures here.
		/// </summary>
		private static readonly ILog logger = LogManager.GetLogger(typeof(RegisterForm));
		#endregion

		public RegisterForm() {
			InitializeComponent();
		}


		/// <summary>
		/// Runs from the Shown event, not the constructor, so the controls exist before they are
		/// filled. Null registry values become empty strings so the text boxes never receive null.
		/// </summary>
		private void init() {
			nameTextBox.Text = AppInfo.UserNameInRegistry ?? "";
			eMailTextBox.Text = AppInfo.UserEMailInRegistry ?? "";
			phoneTextBox.Text = AppInfo.UserPhoneInRegistry ?? "";
			streetTextBox.Text = AppInfo.UserStreetAndNumberInRegistry ?? "";
			postcodeTextBox.Text = AppInfo.UserPostcodeInRegistry ?? "";
			cityTextBox.Text = AppInfo.UserCityInRegistry ?? "";
			countryTextBox.Text = AppInfo.UserCountryInRegistry ?? "";
			companyTextBox.Text = AppInfo.UserCompanyInRegistry ?? "";
			vatRegNoTextBox.Text = AppInfo.UserVatRegNoInRegistry ?? "";
			distributorTextBox.Text = AppInfo.DistributorNameInRegistry ?? "";

			initStaticLanguageSpecificTextElements();
		}


		/// <summary>
		/// Holds the translatable texts: TX keys label controls and buttons, MSG keys titles and
		/// bodies of message boxes.
		/// </summary>
		class Trans: Translator {
			#region  member

			public enum TX {
				registerApplication,
				name,
				eMail,
				phone,
				streetAndNumber,
				postcode,
				city,
				country,
				company,
				vatRegNo,
				distributor,
				loadLicence,
				generateOrderfile,
				cancel,
				licenceFile,
				mandatoryField
			}

			public enum MSG {
				infoTitle,
				errorTitle,
				orderFileGeneratedMsg,
				orderFileGenerateFailedMsg,
				youMustEnterValidNameAndEMailMsg,
				licenceFileAcceptedMsg,
				licenceNotValidMsg,
				couldNotSaveLicenceFileMsg
			}
			#endregion

			public static void init() {
				// Each enum gets its default language key before its defaults are registered; MSG
				// repeats this below.
				setDefaultLanguageKey<TX>("en");
				// set default texts

				setDefault(TX.registerApplication, "Register Application", true);
				setDefault(TX.name, "Name", true);
				setDefault(TX.eMail, "E-Mail", true);
				setDefault(TX.phone, "Phone", true);
				// In a WinForms label "&&" shows one ampersand, because a single "&" would mark a
				// mnemonic key.
				setDefault(TX.streetAndNumber, "Street && Street No.", true);
				setDefault(TX.postcode, "Postcode", true);
				setDefault(TX.city, "City", true);
				setDefault(TX.country, "Country", true);
				setDefault(TX.company, "Company", true);
				setDefault(TX.vatRegNo, "VAT Registration No.", true);
				setDefault(TX.distributor, "Distributor", true);
				setDefault(TX.loadLicence, "Load Licence", true);
				setDefault(TX.generateOrderfile, "Generate Orderfile", true);
				setDefault(TX.cancel, "Cancel", true);
				setDefault(TX.licenceFile, "Licence File", true);
				setDefault(TX.mandatoryField, "mandatory field", true);

				setDefaultLanguageKey<MSG>("en");
				setDefault(MSG.infoTitle, "Info", true);
				setDefault(MSG.errorTitle, "Error", true);
				setDefault(MSG.orderFileGeneratedMsg, "Order file generated.", true);
				setDefault(MSG.orderFileGenerateFailedMsg, "Unable to create order file.", true);
				setDefault(MSG.youMustEnterValidNameAndEMailMsg, "You must enter a valid name, e-mail address, phone number, street and number, city and country!", true);
				setDefault(MSG.licenceFileAcceptedMsg, "Licence file accepted.", true);
				setDefault(MSG.licenceNotValidMsg, "Licence is not valid! Either the licence file itself is not valid or the licence is not for the given user name and e-mail address.", true);
				// Filled in loadLicensebutton_Click with "\n\n" as {0} and the exception message
				// as {1}.
				setDefault(MSG.couldNotSaveLicenceFileMsg, "Could not save licence file in the user application folder!{0}Message: {1}", true);

			}
		}


		/// <summary>
		/// The asterisk marks exactly the six fields that generateOrderfileButton_Click requires:
		/// name, e-mail, phone, street, city and country.
		/// </summary>
		private void initStaticLanguageSpecificTextElements() {
			this.Text = Trans.get(Trans.TX.registerApplication);
			nameLabel.Text = Trans.get(Trans.TX.name) + "*:";
			eMailLabel.Text = Trans.get(Trans.TX.eMail) + "*:";
			phoneLabel.Text = Trans.get(Trans.TX.phone) + "*:";
			streetLabel.Text = Trans.get(Trans.TX.streetAndNumber) + "*:";
			postcodeLabel.Text = Trans.get(Trans.TX.postcode) + ":";
			cityLabel.Text = Trans.get(Trans.TX.city) + "*:";
			countryLabel.Text = Trans.get(Trans.TX.country) + "*:";
			companyLabel.Text = Trans.get(Trans.TX.company) + ":";
			vatRegNoLabel.Text = Trans.get(Trans.TX.vatRegNo) + ":";
			distributorLabel.Text = Trans.get(Trans.TX.distributor) + ":";
			loadLicensebutton.Text = Trans.get(Trans.TX.loadLicence) + "...";
			generateOrderfileButton.Text = Trans.get(Trans.TX.generateOrderfile) + "...";
			cancelButton.Text = Trans.get(Trans.TX.cancel);
			mandatoryFieldLabel.Text = "*) " + Trans.get(Trans.TX.mandatoryField);
		}


		#region button events

		private void RegisterForm_Shown(object sender, EventArgs e) {
			init();
		}

		/// <summary>
		/// A field of only spaces trims to empty and counts as missing; for example phone "   "
		/// becomes "" and the info message is shown instead of any file dialog.
		/// </summary>
		private void generateOrderfileButton_Click(object sender, EventArgs e) {
			// retrieve "order". Trim the input strings:
			string name = (nameTextBox.Text ?? string.Empty).Trim();
			string eMail = (eMailTextBox.Text ?? string.Empty).Trim();
			string phone = (phoneTextBox.Text ?? string.Empty).Trim();
			string street = (streetTextBox.Text ?? string.Empty).Trim();
			string postcode = (postcodeTextBox.Text ?? string.Empty).Trim();
			string city = (cityTextBox.Text ?? string.Empty).Trim();
			string country = (countryTextBox.Text ?? string.Empty).Trim();
			string company = (companyTextBox.Text ?? string.Empty).Trim();
			string vatRegNo = (vatRegNoTextBox.Text ?? string.Empty).Trim();
			string distributor = (distributorTextBox.Text ?? string.Empty).Trim();

			if(name != string.Empty && eMail != string.Empty && phone != string.Empty && street != string.Empty && city != string.Empty && country != string.Empty) {
				// gather info about old licenceFile
				string oldLicencedVersionFound;
				string oldLicencedTo;
				string oldLicenceEMail;
				string oldLicenceFoundCombinedString = string.Empty;
				// When no old licence is found the combined string stays empty and is passed to
				// OrderFile as is.
				if(AppInfo.oldLicenceAvailable(out oldLicencedVersionFound, out oldLicencedTo, out oldLicenceEMail)) {
					oldLicenceFoundCombinedString = string.Format("Previously licensed version (v{0}) for {1} (E-Mail: {2}) found.", oldLicencedVersionFound, oldLicencedTo, oldLicenceEMail);
				}


				// save "order" to registry to be prefilled on the next run
				AppInfo.UserNameInRegistry = name;
				// These registry writes, and the version write below, happen before the folder
				// dialog, so they persist even if the user then cancels the dialog or saving
				// fails.
				AppInfo.UserEMailInRegistry = eMail;
				AppInfo.UserPhoneInRegistry = phone;
				AppInfo.UserStreetAndNumberInRegistry = street;
				AppInfo.UserPostcodeInRegistry = postcode;
				AppInfo.UserCityInRegistry = city;
				AppInfo.UserCountryInRegistry = country;
				AppInfo.UserCompanyInRegistry = company;
				AppInfo.UserVatRegNoInRegistry = vatRegNo;
				AppInfo.DistributorNameInRegistry = distributor;

				// update version info in registry
				AppInfo.LicencedAssemblyVersionInRegistry = AppInfo.AssemblyVersion.ToString();

				// create order file:
				OrderFile orderFile = new OrderFile(
					name,
					eMail,
					company,
					phone,
					street,
					city,
					country,
					postcode,
					vatRegNo,
					oldLicenceFoundCombinedString,
					distributor,
					AppInfo.AssemblyProduct,
					AppInfo.AssemblyVersion.ToString(),
					AppInfo.ProgramShortId
					);

				Assembly thisApplication = AppInfo.ExecutingAssembly;
				// The resource name must match the embedded resource's name exactly, spaces
				// included.
				Stream publickey = thisApplication.GetManifestResourceStream("ElectronicJournalView.EJournal View_publickey.xml");

				// A folder, not a file name, is chosen; saveOrderFile receives the folder path
				// with a backslash appended, e.g. "C:\Orders" becomes "C:\Orders\".
				var saveFileDialog = new FolderBrowserDialog();

				DialogResult dr = saveFileDialog.ShowDialog();
				if(dr == DialogResult.OK) {

					if(orderFile.saveOrderFile(saveFileDialog.SelectedPath + @"\", publickey, AppInfo.ExecutingAssembly)) {
						// order file generation successfull
						logger.Info(string.Format("Order file generated for user {0} (e-mail: {1}; phone: {2}; street and no.: {3}; postcode: {4}; city: {5}; country: {6}; company: {7}; VAT Reg No.: {8}; distributor: {9})", name, eMail, phone, street, postcode, city, country, company, vatRegNo, distributor));
						MessageBox.Show(Trans.get(Trans.MSG.orderFileGeneratedMsg), Trans.get(Trans.MSG.infoTitle), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						// Closing only on success keeps the entered data on screen after a
						// failure, so the user can try again.
						this.Close();
					} else {
						// order file generation failed
						logger.Error(string.Format("Unable to create order file for user {0} (e-mail: {1}; phone: {2}; street and no.: {3}; postcode: {4}; city: {5}; country: {6}; company: {7}; VAT Reg No.: {8}; distributor: {9})", name, eMail, phone, street, postcode, city, country, company, vatRegNo, distributor));
						// On failure the form stays open; the values already written to the
						// registry are kept.
						MessageBox.Show(Trans.get(Trans.MSG.orderFileGenerateFailedMsg), Trans.get(Trans.MSG.errorTitle), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			} else {
				MessageBox.Show(Trans.get(Trans.MSG.youMustEnterValidNameAndEMailMsg), Trans.get(Trans.MSG.infoTitle), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}

		}

		private void loadLicensebutton_Click(object sender, EventArgs e) {
			// retrieve "order". Trim the input strings:
			string name = (nameTextBox.Text ?? string.Empty).Trim();
			string eMail = (eMailTextBox.Text ?? string.Empty).Trim();

			// Only name and e-mail are required here, because the licence is checked against those
			// two values; the warning shown reuses the order-file message that lists more fields.
			if(name != string.Empty && eMail != string.Empty) {
				var openFileDialog = new OpenFileDialog();
				// Produces a filter such as "Licence File (*.licence)|*.licence", where the part
				// before the pipe is the translated display text.
				openFileDialog.Filter = Trans.get(Trans.TX.licenceFile) + " (*.licence)|*.licence";
				DialogResult dr = openFileDialog.ShowDialog();
				if(dr == DialogResult.OK) {
					string licenceFilename = openFileDialog.FileName;
					try {
						// A false result means the licence file itself or its owner data did not
						// match; any exception thrown by this call is reported below as a failure
						// to save the licence file.
						bool licenceFileIsValidForNameAndEMail = AppInfo.tryToSaveNewLicenceIfLicenceIsValid(licenceFilename, name, eMail);
						if(licenceFileIsValidForNameAndEMail) {
							logger.Info(string.Format("Licence file accepted for user '{0}' (e-mail: {1})", name, eMail));
							MessageBox.Show(Trans.get(Trans.MSG.licenceFileAcceptedMsg), Trans.get(Trans.MSG.infoTitle), MessageBoxButtons.OK, MessageBoxIcon.Information);
							this.Close();
						} else {
							logger.Warn("Licence is not valid! Either the licence file itself is not valid or the licence is not for the given user name and e-mail address.");
							MessageBox.Show(Trans.get(Trans.MSG.licenceNotValidMsg), Trans.get(Trans.MSG.errorTitle), MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					} catch(Exception ex) {
						// The two line breaks separate the translated sentence from the exception
						// message.
						string msg = string.Format(Trans.get(Trans.MSG.couldNotSaveLicenceFileMsg), "\n\n", ex.Message);
						logger.Error("Could not save licence file in the user application folder!", ex);
						MessageBox.Show(msg, Trans.get(Trans.MSG.errorTitle), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			} else {
				MessageBox.Show(Trans.get(Trans.MSG.youMustEnterValidNameAndEMailMsg), Trans.get(Trans.MSG.infoTitle), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// The designer also makes this the form's CancelButton, so pressing Escape triggers this
		/// handler as well.
		/// </summary>
		private void cancelButton_Click(object sender, EventArgs e) {
			this.Close();
		}

		#endregion
	}
}
