/*
 * Tests the program's smaller windows by showing each form, finding its controls by name, setting
 * text, checks and selections, clicking its buttons and then reading the result through the form's
 * getters or properties. Buttons that open modal dialogs are clicked inside Dialogs.answer, which
 * starts a Windows Forms timer whose ticks run in the dialog's own message loop and close each
 * modal form, returning any message box texts. Those ticks rely on private fields of Mono's
 * Windows Forms classes, read by Dialogs.field, and on Mono's MWFConfig to set the file dialog's
 * start folder. Folders for written or read files come from Dialogs.newTempFolder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static ElectronicJournalView.ConfigurationWrapper;
using static ElectronicJournalView.ElectronicJournalConverter;
using static ObviRo.QCommunication;

namespace ElectronicJournalView.Tests
{
    /// <summary>
    /// The program's smaller windows under Xvfb, driven through their own controls. The modal
    /// dialogs they open are answered by Dialogs.answer, so no test waits for a user.
    /// </summary>
    public class WindowsTests
    {
        [Fact]
        public void AboutBoxShowsProductVersionAndDemoState()
        {
            using (AboutBox aboutBox = new AboutBox())
            {
                aboutBox.Show();
                // Processes pending messages so the just-shown form has finished loading before
                // its labels are read.
                Application.DoEvents();

                Assert.Equal("EJournalView", Dialogs.find(aboutBox, "productLabel").Text);
                Assert.Equal("Version " + AppInfo.VersionMajorMinorRevisionAddOnString, Dialogs.find(aboutBox, "versionLabel").Text);
                Assert.Equal("Unregistered demo version: at most 100 receipt lines are read", Dialogs.find(aboutBox, "licenceLabel").Text);
            }
        }

        [Fact]
        public void MaskedTextBoxTakesOnlyAnIpAddress()
        {
            using (MaskedTextBox.MaskedTextBox box = new MaskedTextBox.MaskedTextBox())
            {
                box.Masked = MaskedTextBox.Mask.IpAddress;
                box.Text = "192.168.";
                Assert.Equal("192.168.", box.Text);
                box.Text = "192.168.1.20";
                // 256 is out of range for an IPv4 block, so the box keeps the previous valid text,
                // as the next assertion shows.
                box.Text = "192.168.1.256";
                Assert.Equal("192.168.1.20", box.Text);
            }
        }

        [Fact]
        public void RegisterConnectionSettingsAreShownAndReturnedOnOk()
        {
            // The last enum value is used so that getBaudRate proves it returns what setData
            // received and not the first value.
            BaudRate baudRate = Enum.GetValues(typeof(BaudRate)).Cast<BaudRate>().Last();
            bool[] registerNumbers = new bool[24];
            // Numbers 0 and 2 are set; checking regNumberCheckBox08 below adds index 7, giving {
            // 0, 2, 7 } in the final assertion.
            registerNumbers[0] = registerNumbers[2] = true;
            using (RegisterConnectionSettingsForm form = new RegisterConnectionSettingsForm())
            {
                form.setData(RegisterConnectionType.LAN, "COM1", baudRate, registerNumbers, "10.0.0.5", "register.example", true, "secret");
                form.Show();
                Application.DoEvents();
                Assert.Equal("10.0.0.5", Dialogs.find(form, "ipMaskedTextBox").Text);

                // The register numbers 8 and up need a last IP block of at most 248.
                ((CheckBox)Dialogs.find(form, "regNumberCheckBox08")).Checked = true;
                Dialogs.find(form, "ipMaskedTextBox").Text = "10.0.0.250";
                // With register number 8 checked, the last block 250 is above 248, so OK shows
                // exactly one message and the form stays open.
                List<string> messages = Dialogs.answer(() => ((Button)Dialogs.find(form, "okButton")).PerformClick());
                Assert.StartsWith("The IP Address in conjunction with the Register Number is not correct.", messages.Single());
                Assert.True(form.Visible);

                // 248 is the highest last block allowed together with register number 8, so the
                // next OK succeeds.
                Dialogs.find(form, "ipMaskedTextBox").Text = "10.0.0.248";
                ((RadioButton)Dialogs.find(form, "wanRadioButton")).Checked = true;
                Dialogs.find(form, "passwordTextBox").Text = "other";
                ((Button)Dialogs.find(form, "okButton")).PerformClick();

                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(RegisterConnectionType.WAN, form.getConnectionType());
                Assert.Equal(baudRate, form.getBaudRate());
                Assert.Equal("10.0.0.248", form.getIp());
                Assert.Equal(new[] { 0, 2, 7 }, Enumerable.Range(0, 24).Where(i => form.getLanWanRegisterNumbers()[i]));
                Assert.Equal("register.example", form.getHostname());
                Assert.True(form.DeleteDataFromRegisterAfterDownload);
                Assert.Equal("other", form.getPassword());
            }

            // No IP address is needed for a serial line.
            using (RegisterConnectionSettingsForm form = new RegisterConnectionSettingsForm())
            {
                // A COM connection with an empty IP address passes OK without any message.
                form.setData(RegisterConnectionType.COM, "COM1", baudRate, registerNumbers, "", "", false, "");
                form.Show();
                Application.DoEvents();
                Assert.Empty(Dialogs.answer(() => ((Button)Dialogs.find(form, "okButton")).PerformClick()));
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
        }

        [Fact]
        public void SerialPortNamesKeepWindowsAndUnixForms()
        {
            using (RegisterConnectionSettingsForm form = new RegisterConnectionSettingsForm())
            {
                // Each pair is input and expected port name: lower case com3 becomes COM3, a Unix
                // device path is kept as it is, and LPT1 gives an empty name.
                foreach (string[] names in new[] { new[] { "com3", "COM3" }, new[] { "/dev/ttyUSB0", "/dev/ttyUSB0" }, new[] { "LPT1", "" } })
                {
                    form.setData(RegisterConnectionType.COM, names[0], BaudRate.BAUD_RATE_0, new bool[24], "", "", false, "");
                    Assert.Equal(names[1], form.getComPortName());
                }
            }
        }

        [Fact]
        public void DataImportSettingsAreReturnedOnlyWithAValidFunctionNumber()
        {
            using (DataImportSettingsForm form = new DataImportSettingsForm())
            {
                form.IgnoreDbConflicts = false;
                form.FunctionNumberOnReceiptCancel = 7;
                form.RegisterDateFormat = RegisterDateFormat.dd_mm_yyyy;
                form.RegisterTimeFormat = RegisterTimeFormat.hh_mm_ss;
                form.Show();
                Application.DoEvents();

                ((CheckBox)Dialogs.find(form, "ignoreDbConflictsCheckBox")).Checked = true;
                ((ComboBox)Dialogs.find(form, "registerDateFormatComboBox")).SelectedIndex = (int)RegisterDateFormat.mm_dd_yy;
                ((ComboBox)Dialogs.find(form, "registerTimeFormatComboBox")).SelectedIndex = (int)RegisterTimeFormat.hh_mm_ss_AM_PM;
                // "12a" is not a number, so OK shows one message and leaves IgnoreDbConflicts
                // false: the changed controls are copied to the properties only when OK succeeds.
                Dialogs.find(form, "functionNumberOnReceiptCancelTextBox").Text = "12a";
                List<string> messages = Dialogs.answer(() => ((Button)Dialogs.find(form, "okButton")).PerformClick());
                Assert.Single(messages);
                Assert.False(form.IgnoreDbConflicts);

                Dialogs.find(form, "functionNumberOnReceiptCancelTextBox").Text = "12";
                ((Button)Dialogs.find(form, "okButton")).PerformClick();

                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.True(form.IgnoreDbConflicts);
                Assert.Equal(12, form.FunctionNumberOnReceiptCancel);
                Assert.Equal(RegisterDateFormat.mm_dd_yy, form.RegisterDateFormat);
                Assert.Equal(RegisterTimeFormat.hh_mm_ss_AM_PM, form.RegisterTimeFormat);
            }
        }

        [Fact]
        public void RegisterFormWritesAnOrderFileIntoTheChosenFolder()
        {
            string folder = Dialogs.newTempFolder();
            using (RegisterForm form = showFilledRegisterForm())
            {
                // The folder dialog is answered with the temp folder; the order file's name ends
                // with the entered user name, and its first line is the product name.
                List<string> messages = Dialogs.answer(() => ((Button)Dialogs.find(form, "generateOrderfileButton")).PerformClick(), folder);

                Assert.Equal(new[] { "Order file generated." }, messages);
                string orderFile = Directory.GetFiles(folder, "*.ord").Single();
                Assert.EndsWith("_Erika Muster.ord", orderFile);
                Assert.Equal("EJournalView", File.ReadLines(orderFile).First());
            }
        }

        [Fact]
        public void RegisterFormRefusesAnInvalidLicenceFile()
        {
            string licenceFile = Path.Combine(Dialogs.newTempFolder(), "invalid.licence");
            File.WriteAllText(licenceFile, "this is no licence");
            using (RegisterForm form = showFilledRegisterForm())
            {
                // The file dialog is answered with the path of the invalid licence file.
                List<string> messages = Dialogs.answer(() => ((Button)Dialogs.find(form, "loadLicensebutton")).PerformClick(), licenceFile);

                Assert.Equal(new[] { "Licence is not valid! Either the licence file itself is not valid or the licence is not for the given user name and e-mail address." }, messages);
                // AppInfo.LicenceIsValid is global, so it must stay false after a refused licence.
                Assert.False(AppInfo.LicenceIsValid);
                Assert.True(form.Visible);
            }
        }

        /// <summary>
        /// Shows a RegisterForm and fills in all user fields; the caller owns the form and disposes
        /// it.
        /// </summary>
        private static RegisterForm showFilledRegisterForm()
        {
            RegisterForm form = new RegisterForm();
            form.Show();
            Application.DoEvents();
            Dialogs.find(form, "nameTextBox").Text = "Erika Muster";
            Dialogs.find(form, "eMailTextBox").Text = "erika@example.com";
            Dialogs.find(form, "phoneTextBox").Text = "0123 456";
            Dialogs.find(form, "streetTextBox").Text = "Hauptstr. 1";
            Dialogs.find(form, "cityTextBox").Text = "Musterstadt";
            Dialogs.find(form, "countryTextBox").Text = "Germany";
            return form;
        }
    }

    /// <summary>
    /// Helpers for driving windows under Mono's Windows Forms.
    /// </summary>
    internal static class Dialogs
    {
        public static Control find(Form form, string name)
        {
            // Searches all nested controls; Single throws when the name is missing or used twice,
            // so a renamed control fails the test at once.
            return form.Controls.Find(name, true).Single();
        }

        public static string newTempFolder()
        {
            // The "N" format gives 32 hex digits with no dashes, so every folder name is unique;
            // the folders are not deleted afterwards.
            string folder = Path.Combine(Path.GetTempPath(), "ejv-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Runs the action and answers every modal dialog it opens as a user would: a message box
        /// with its first button (its text is collected and returned), a folder or file dialog by
        /// choosing path.
        /// </summary>
        public static List<string> answer(Action action, string path = null)
        {
            List<string> messages = new List<string>();
            // Done before every run because any action may open a file dialog.
            startFileDialogsInAnExistingFolder();
            // A Windows Forms timer ticks on the UI thread, so its ticks run inside the message
            // loop of the modal dialog that action opened, while action is still blocked on it.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // ToArray takes a copy because closing a dialog changes Application.OpenForms
                // while it is being walked.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToArray())
                {
                    // Mono shows its common dialogs inside a form whose owner field holds the
                    // dialog object; a form whose owner is neither a FileDialog nor a
                    // FolderBrowserDialog is read as a message box.
                    object owner = field(dialog, "owner");
                    if (owner is FileDialog)
                    {
                        ((ComboBox)field(owner, "fileNameComboBox")).Text = path;
                        ((Button)field(owner, "openSaveButton")).PerformClick();
                        // Clicking the open or save button closes the file dialog itself, so
                        // setting DialogResult is skipped.
                        continue;
                    }
                    if (owner is FolderBrowserDialog)
                        ((FolderBrowserDialog)owner).SelectedPath = path;
                    else
                        messages.Add((string)field(dialog, "msgbox_text"));
                    // Setting DialogResult on a modal form closes it, and the waiting ShowDialog
                    // call returns OK.
                    dialog.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposing stops the timer so no later dialog in the test is answered unnoticed.
                timer.Dispose();
            }
            return messages;
        }

        /// <summary>
        /// Mono's file dialog opens in the folder it used last, kept in ~/.mono/mwf_config; when a
        /// test has removed that folder since, the dialog stops at a message that no timer tick
        /// answers. It is pointed at the temp folder before a dialog opens.
        /// </summary>
        public static void startFileDialogsInAnExistingFolder()
        {
            // MWFConfig is an internal Mono class, so it is fetched from the Windows Forms
            // assembly and its static SetValue is invoked by reflection.
            typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig")
                .GetMethod("SetValue", BindingFlags.Static | BindingFlags.Public)
                .Invoke(null, new object[] { "FileDialog", "LastFolder", Path.GetTempPath() });
        }

        /// <summary>
        /// A private field of Mono's Windows Forms classes, looked up through the base classes.
        /// </summary>
        public static object field(object target, string name)
        {
            // DeclaredOnly finds only the fields declared on one type, so the loop climbs the base
            // types until a declaring class is found.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo fieldInfo = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (fieldInfo != null)
                    return fieldInfo.GetValue(target);
            }
            // Null when no class in the chain declares a field of that name.
            return null;
        }
    }
}
