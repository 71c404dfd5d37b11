using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using BriteDor;
using BriteDor.GUIElements;
using Xunit;

namespace ElectronicJournalView.Tests
{
    public class BriteDorTests
    {
        private static string tempDir()
        {
            // A random folder per test keeps tests from sharing files; each test deletes it
            // recursively in its finally block.
            string dir = Path.Combine(Path.GetTempPath(), "ejv_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void TranslationFileSavesAndLoadsBack()
        {
            string dir = tempDir();
            try
            {
                string file = Path.Combine(dir, "trans.xml");
                TranslationHandler handler = new TranslationHandler();
                handler.ProgramName = "EJournalView";
                handler.Language = "Deutsch";
                handler.TLD = "de";
                // The texts hold a newline so the round trip also shows that line breaks survive
                // saving and loading.
                handler.Translations.Add(new TranslationHandler.Translation { ID = 1, StandardText = "Line one\nLine two", TranslationText = "Zeile eins\nZeile zwei", Type = TranslationHandler.TextType.Menu });
                handler.Translations.Add(new TranslationHandler.Translation { ID = 2, StandardText = "Saved", Type = TranslationHandler.TextType.Message });
                // LastError is the assertion message, so a failed save or load reports its own
                // reason.
                Assert.True(handler.saveTranslationFile(file), handler.LastError);

                TranslationHandler loaded = new TranslationHandler();
                Assert.True(loaded.loadTranslationFile(file), loaded.LastError);

                Assert.Equal("EJournalView", loaded.ProgramName);
                Assert.Equal("Deutsch", loaded.Language);
                Assert.Equal("de", loaded.TLD);
                Assert.Equal("Zeile eins\nZeile zwei", loaded.getText(1));
                Assert.Equal("Line one\nLine two", loaded.getStandardText(1));
                // Without a translation the standard text is used; an unknown id gives "".
                Assert.Equal("Saved", loaded.getTranslationText(2));
                Assert.Equal("", loaded.getText(3));
                // The types must come back in the order the entries were added.
                Assert.Equal(new[] { TranslationHandler.TextType.Menu, TranslationHandler.TextType.Message }, loaded.Translations.Select(t => t.Type).ToArray());
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TranslationFileWithoutEntriesOrMissingIsRefused()
        {
            string dir = tempDir();
            try
            {
                string file = Path.Combine(dir, "empty.xml");
                // A file with a program element but no translation entries must be refused like a
                // damaged one.
                File.WriteAllText(file, "<trans><program>EJournalView</program></trans>");
                TranslationHandler handler = new TranslationHandler();
                Assert.False(handler.loadTranslationFile(file));
                Assert.Contains("Wrong or defect file", handler.LastError);
                // A missing file gives false rather than an exception.
                Assert.False(handler.loadTranslationFile(Path.Combine(dir, "missing.xml")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Writes an order file as RegisterForm does (folder path with a trailing backslash) and
        /// returns its path; the RSA key pair stands in for the program's embedded public key.
        /// </summary>
        private static string writeOrderFile(string dir, RSACryptoServiceProvider rsa, out OrderFile orderFile)
        {
            orderFile = new OrderFile("Max Muster", "max@example.com", "Muster GmbH", "0123 456", "Hauptstr. 1",
                "Berlin", "Germany", "10115", "DE123", "", "Distributor", "EJournalView", "1.2.0.0", "EJV");
            // Only the public half of the key goes to saveOrderFile; the private half stays in rsa
            // for decrypting below.
            MemoryStream publicKey = new MemoryStream(Encoding.UTF8.GetBytes(rsa.ToXmlString(false)));
            Assert.True(orderFile.saveOrderFile(dir + @"\", publicKey, typeof(OrderFile).Assembly));
            // Exactly one order file may appear in the folder.
            string[] files = Directory.GetFiles(dir, "*.ord");
            Assert.Single(files);
            return files[0];
        }

        [Fact]
        public void OrderFileHoldsTheOrderEncryptedForThePublicKey()
        {
            string dir = tempDir();
            try
            {
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024))
                {
                    OrderFile orderFile;
                    string file = writeOrderFile(dir, rsa, out orderFile);

                    // The file name is the consumer id, an underscore, the first order field and
                    // ".ord".
                    Assert.Equal(orderFile.ConsumerID + "_Max Muster.ord", Path.GetFileName(file));
                    Assert.StartsWith("EJV", orderFile.ConsumerID);
                    string[] lines = File.ReadAllLines(file);
                    Assert.Equal(new[] { "EJournalView", "----------", "----------", "----------" }, new[] { lines[0], lines[1], lines[3], lines[5] });

                    // The RSA block holds the 32 byte key and the 16 byte IV of the order data.
                    byte[] keyAndIV = rsa.Decrypt(Convert.FromBase64String(lines[2]), false);
                    Assert.Equal(48, keyAndIV.Length);
                    // RijndaelManaged defaults to 128 bit blocks, CBC and PKCS7 padding, so the
                    // order data must have been encrypted with these settings and a 32 byte key.
                    using (RijndaelManaged aes = new RijndaelManaged())
                    using (ICryptoTransform decryptor = aes.CreateDecryptor(keyAndIV.Take(32).ToArray(), keyAndIV.Skip(32).ToArray()))
                    {
                        byte[] cipher = Convert.FromBase64String(lines[4]);
                        string order = Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
                        // The order is split at ';', so a field that held a ';' would move every
                        // later index.
                        string[] fields = order.Split(';');
                        Assert.Equal(new[] { "Max Muster", "max@example.com", "Muster GmbH" }, fields.Take(3));
                        Assert.Equal(orderFile.ConsumerID, fields[10]);
                        Assert.Equal("EJournalView", fields[13]);
                        Assert.Equal("5c1f3a52-8e0d-4b7a-9f43-2d6b1e7c9a10", fields[15]);
                        Assert.Equal("1.0", fields.Last());
                    }
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void LicenceCheckRefusesFilesThatAreNoLicenceForTheUser()
        {
            string dir = tempDir();
            try
            {
                string garbage = Path.Combine(dir, "garbage.lic");
                // Each byte is i * 7 cut to one byte, e.g. i = 37 gives 259, stored as 3; the text
                // is valid Base64 but no licence.
                File.WriteAllText(garbage, Convert.ToBase64String(Enumerable.Range(0, 64).Select(i => (byte)(i * 7)).ToArray()));
                SecretFile secretFile = new SecretFile(new RijndaelManaged());
                Assert.False(secretFile.checkLicence(garbage, "Max Muster", "max@example.com", "EJournalView", typeof(SecretFile).Assembly));
                Assert.Equal(1, secretFile.LastErrorID);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ErrorLogWindowShowsTheLogFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "ejv_log_" + Path.GetRandomFileName());
            // The expected text is the whole file, CRLF line ends included, so the box must show
            // it unchanged.
            File.WriteAllText(file, "2024-01-01 ERROR first\r\n2024-01-01 ERROR second\r\n");
            try
            {
                using (ErrorLogWindow window = new ErrorLogWindow(file))
                {
                    Assert.True(window.LoadingCorrect);
                    // Find with true also searches nested controls; Single requires exactly one
                    // control named logText.
                    Assert.Equal(File.ReadAllText(file), window.Controls.Find("logText", true).Single().Text);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ErrorLogWindowReportsAMissingFile()
        {
            string shownCaption = null;
            // The missing file is reported in a modal message box (under Mono a Form nested in
            // MessageBox); the timer runs inside its message loop and closes it.
            using (Timer closer = new Timer { Interval = 200 })
            {
                closer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                        if (form.GetType().DeclaringType == typeof(MessageBox))
                        {
                            // The caption is kept before closing so it can be checked once the
                            // window is gone.
                            shownCaption = form.Text;
                            form.Close();
                        }
                };
                closer.Start();
                // The constructor returns only after the timer has closed the message box.
                using (ErrorLogWindow window = new ErrorLogWindow(Path.Combine(Path.GetTempPath(), "ejv_no_such_log.txt")))
                {
                    Assert.False(window.LoadingCorrect);
                    Assert.Equal("", window.Controls.Find("logText", true).Single().Text);
                }
            }
            Assert.Equal("File don´t exist", shownCaption);
        }
    }
}
