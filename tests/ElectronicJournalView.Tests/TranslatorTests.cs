/*
 * Tests the process-wide Translator by writing small XML dictionaries to temp files, loading them
 * and reading texts of the nested TestTrans.Words enum in different languages. The tests check
 * that texts fall back from the chosen language to the default set in init and then to the enum
 * name, that a non-overwriting load keeps existing defaults, that written translations load back,
 * and that errors surface as TranslatorException. Translator state is global, so each test that
 * loads a file calls reset first and again in its finally block, and deletes its file there.
 */
using System.IO;
using BriteDor;
using QTranslator;
using Xunit;

namespace ElectronicJournalView.Tests
{
    /// <summary>
    /// A translation class as the program writes them: enums nested in a Translator subclass whose
    /// init sets the default texts.
    /// </summary>
    public class TestTrans : Translator
    {
        /// <summary>
        /// plain gets no default in init, so it shows the last fallback: the enum name itself.
        /// </summary>
        public enum Words { hello, bye, plain }

        public static void init()
        {
            setDefault(Words.hello, "Hello");
            setDefault(Words.bye, "Bye");
        }
    }

    public class TranslatorTests
    {
        /// <summary>
        /// The '+' is the reflection form of a nested type name, and it must match the name
        /// attribute of each object element in the dictionaries below.
        /// </summary>
        private const string TYPE_NAME = "ElectronicJournalView.Tests.TestTrans+Words";

        private static string writeDictionary(string xml)
        {
            // A random name keeps files from different tests apart; every caller deletes the file
            // in its finally block.
            string file = Path.Combine(Path.GetTempPath(), "ejv_dict_" + Path.GetRandomFileName() + ".xml");
            File.WriteAllText(file, xml);
            return file;
        }

        [Fact]
        public void LoadedDictionarySwitchesLanguageAndFallsBackToDefaults()
        {
            // Reset first so texts or a language left by an earlier test cannot change the
            // results.
            Translator.reset();
            string file = writeDictionary(
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<dict>\n  <object name=\"" + TYPE_NAME + "\">\n"
                + "    <text key=\"hello\">\n      <lang key=\"de\">Hallo</lang>\n      <lang key=\"fr\">Bonjour</lang>\n    </text>\n"
                + "  </object>\n</dict>\n");
            try
            {
                Translator.loadFromFile(file);

                // setLanguageKey returns true here because "de" occurs in the loaded dictionary;
                // for "it" below it returns false but still switches.
                Assert.True(Translator.setLanguageKey("de"));
                Assert.Equal("Hallo", Translator.get(TestTrans.Words.hello));
                // No German text for 'bye': the default text set by init is used.
                Assert.Equal("Bye", Translator.get(TestTrans.Words.bye));
                // No text at all: the enum name is used.
                Assert.Equal("plain", Translator.get(TestTrans.Words.plain));

                // An unknown language is kept as key, and every text falls back to the default.
                Assert.False(Translator.setLanguageKey("it"));
                Assert.Equal("it", Translator.getLanguageKey());
                Assert.Equal("Hello", Translator.get(TestTrans.Words.hello));
            }
            finally
            {
                File.Delete(file);
                Translator.reset();
            }
        }

        [Fact]
        public void LanguagesWrittenOnOneLineAreAllRead()
        {
            Translator.reset();
            // The whole dictionary sits on one line with no whitespace between elements, and all
            // three languages must still be read.
            string file = writeDictionary("<dict><object name=\"" + TYPE_NAME + "\"><text key=\"hello\">"
                + "<lang key=\"de\">Hallo</lang><lang key=\"fr\">Bonjour</lang><lang key=\"es\">Hola</lang></text></object></dict>");
            try
            {
                Translator.loadFromFile(file);

                Assert.Contains("fr", Translator.getAvailableLanguageKeys());
                Translator.setLanguageKey("fr");
                Assert.Equal("Bonjour", Translator.get(TestTrans.Words.hello));
            }
            finally
            {
                File.Delete(file);
                Translator.reset();
            }
        }

        [Fact]
        public void KeepsExistingTextsWhenNotOverwritingAndIgnoresUnknownKeys()
        {
            Translator.reset();
            string file = writeDictionary("<dict>\n<object name=\"" + TYPE_NAME + "\">\n"
                + "<text key=\"hello\">\n<lang key=\"default\">Hi</lang>\n<lang key=\"de\">Hallo</lang>\n</text>\n"
                + "<text key=\"nosuchword\">\n<lang key=\"de\">Nichts</lang>\n</text>\n</object>\n"
                + "<object name=\"No.Such.Type\">\n<text key=\"x\">\n<lang key=\"de\">y</lang>\n</text>\n</object>\n</dict>\n");
            try
            {
                // The second argument is false, so the dictionary's "default" text "Hi" must not
                // replace the "Hello" from init, as the next assertion shows. The unknown word
                // nosuchword and the type No.Such.Type are in the file as well and must not stop
                // the load.
                Translator.loadFromFile(file, false);

                Assert.Equal("Hello", Translator.get(TestTrans.Words.hello));
                Translator.setLanguageKey("de");
                Assert.Equal("Hallo", Translator.get(TestTrans.Words.hello));
            }
            finally
            {
                File.Delete(file);
                Translator.reset();
            }
        }

        [Fact]
        public void WrittenTranslationsLoadBack()
        {
            Translator.reset();
            string file = writeDictionary("<dict>\n<object name=\"" + TYPE_NAME + "\">\n"
                + "<text key=\"bye\">\n<lang key=\"de\">Tschüss</lang>\n</text>\n</object>\n</dict>\n");
            try
            {
                Translator.loadFromFile(file);
                // Round trip: the loaded texts are written over the same file, the state is
                // cleared, and the file is read again; the German text for bye must survive, while
                // hello still falls back to "Hello".
                Translator.writeCurrentTranslationInfosToFile(file);
                Translator.reset();
                Translator.loadFromFile(file);

                Translator.setLanguageKey("de");
                Assert.Equal("Tschüss", Translator.get(TestTrans.Words.bye));
                Assert.Equal("Hello", Translator.get(TestTrans.Words.hello));
            }
            finally
            {
                File.Delete(file);
                Translator.reset();
            }
        }

        [Fact]
        public void ErrorsComeBackAsTranslatorException()
        {
            string missing = Path.Combine(Path.GetTempPath(), "ejv_no_such_dictionary.xml");
            // A missing file, a null language key and a default for an enum from Hash each surface
            // as TranslatorException; this test loads nothing, so it does not reset.
            Assert.Throws<Translator.TranslatorException>(() => Translator.loadFromFile(missing));
            Assert.Throws<Translator.TranslatorException>(() => Translator.setLanguageKey(null));
            Assert.Throws<Translator.TranslatorException>(() => Translator.setDefault(Hash.HashType.MD5, "x"));
        }
    }
}
