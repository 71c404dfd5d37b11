/*
 * Holds a program's UI text translations, keyed by a numeric ID, and reads or writes them as an
 * XML file. loadTranslationFile reads through the XML and rebuilds the list. It takes program,
 * language and TLD from their elements and creates one Translation for each translation element.
 * The child elements that follow fill in that entry's texts and type. saveTranslationFile writes
 * the same element layout back, with newlines escaped as backslash-n so that loading turns them
 * back into real newlines. Lookups return the first entry whose ID matches, and load and save
 * report problems through LastError along with a false result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace BriteDor
{
    public class TranslationHandler
    {
        /// <summary>
        /// Replaced by a new list on each load, and can also be replaced through the Translations
        /// property.
        /// </summary>
        private List<TranslationHandler.Translation> _translations = new List<TranslationHandler.Translation>();
        private string _lastError = string.Empty;
        private string _programName = string.Empty;
        private string _Language = string.Empty;
        private string _TLD = string.Empty;

      
        public enum TextType
        {
            Standard,
            Menu,
            Text,
            Button,
            ToolTips,
            Error,
            Status,
            Message
        }
        /// <summary>
        /// One text entry. ID starts as int.MinValue, both texts start empty, and Type starts as
        /// Standard, the first enum value.
        /// </summary>
        public class Translation
        {
            private int _id = int.MinValue;
            private string _StandardText = string.Empty;
            private string _TranslationText = string.Empty;
            private TextType _Type;

            public int ID { get { return _id; } set { _id = value; } }
            public string StandardText { get { return _StandardText; } set { _StandardText = value; } }
            public string TranslationText { get { return _TranslationText; } set { _TranslationText = value; } }
            public TextType Type { get { return _Type; } set { _Type = value; } }
        }
        public string ProgramName { get { return _programName; } set { _programName = value; } }
        public string Language { get { return _Language; } set { _Language = value; } }
        public string TLD { get { return _TLD; } set { _TLD = value; } }
        public List<TranslationHandler.Translation> Translations { get { return _translations; } set { _translations = value; } }
        public string LastError { get { return _lastError; } }

        public TranslationHandler()
        {
        }

        public bool loadTranslationFile(string filename)
        {
            XmlTextReader xmlTextReader = null;
            try
            {
                // A failure here returns false and keeps the message in LastError.
                xmlTextReader = new XmlTextReader(filename);
            }
            catch (Exception ex)
            {
                _lastError = "Error by reading the XML-file '" + filename + "': " + ex.Message;
                return false;
            }
            // With no resolver, external DTDs and entities are not fetched while the file is read.
            xmlTextReader.XmlResolver = null;

            // Cleared before parsing, so a load that fails keeps only the entries read before the
            // error.
            _translations = new List<TranslationHandler.Translation>();
            TranslationHandler.Translation translation = null;

            string sType;
            try
            {
                while (xmlTextReader.Read())
                {
                    if (xmlTextReader.NodeType == XmlNodeType.Element)
                    {
                        // Element names are matched case-sensitively, so "TLD" matches but "tld"
                        // does not.
                        if (xmlTextReader.Name == "program")
                        {
                            if (xmlTextReader.MoveToContent() != XmlNodeType.None)
                            {
                                // ReadString takes the element's text content as the value.
                                _programName = xmlTextReader.ReadString();
                            }
                        }
                        else if (xmlTextReader.Name == "language")
                        {
                            if (xmlTextReader.MoveToContent() != XmlNodeType.None)
                            {
                                _Language = xmlTextReader.ReadString();
                            }
                        }
                        else if (xmlTextReader.Name == "TLD")
                        {
                            if (xmlTextReader.MoveToContent() != XmlNodeType.None)
                            {
                                _TLD = xmlTextReader.ReadString();
                            }
                        }
                        else if (xmlTextReader.Name == "translation")
                        {
                            // Added to the list before its children are read. The standardtext,
                            // translationtext and translationtype elements that follow all fill
                            // this same object.
                            translation = new Translation();
                            _translations.Add(translation);
                            // A missing or non-numeric id attribute throws here, and the outer
                            // catch turns that into a false result.
                            translation.ID = int.Parse(xmlTextReader.GetAttribute("id"));
                        }
                        else if (xmlTextReader.Name == "standardtext")
                        {
                            // A text element that comes before any translation element throws at
                            // this point, and the load ends with false.
                            if (xmlTextReader.MoveToContent() != XmlNodeType.None)
                            {
                                // Backslash-n sequences become real newlines here, which undoes
                                // what getFormatXMLText does when saving.
                                translation.StandardText = getFormatGUIText(xmlTextReader.ReadString());
                            }
                        }
                        else if (xmlTextReader.Name == "translationtext")
                        {
                            if (xmlTextReader.MoveToContent() != XmlNodeType.None)
                            {
                                translation.TranslationText = getFormatGUIText(xmlTextReader.ReadString());
                            }
                        }
                        else if (xmlTextReader.Name == "translationtype" && xmlTextReader.MoveToContent() != XmlNodeType.None)
                        {
                            // Lower-casing makes the match ignore case, so the "ToolTips" written
                            // by saveTranslationFile reads back as ToolTips.
                            sType = xmlTextReader.ReadString().ToLower();
                            switch (sType)
                            {
                                case "standard":
                                    translation.Type = TextType.Standard;
                                    break;
                                case "tooltips":
                                    translation.Type = TextType.ToolTips;
                                    break;
                                case "error":
                                    translation.Type = TextType.Error;
                                    break;
                                case "status":
                                    translation.Type = TextType.Status;
                                    break;
                                case "button":
                                    translation.Type = TextType.Button;
                                    break;
                                case "menu":
                                    translation.Type = TextType.Menu;
                                    break;
                                case "text":
                                    translation.Type = TextType.Text;
                                    break;
                                case "message":
                                    translation.Type = TextType.Message;
                                    break;
                                default:
                                    // An unknown type name falls back to Standard.
                                    translation.Type = TextType.Standard;
                                    break;

                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {

                _lastError = "Error by reading of the XML file '" + filename + "': " + ex.Message;

                xmlTextReader.Close();
                return false;
            }
            xmlTextReader.Close();

            // A file with no translation elements counts as a failure, even if it parsed without
            // errors.
            if (_translations.Count > 0)
            {
                return true;
            }
            else
            {
                _lastError = "Error by reading of the XML file '" + filename + "': Wrong or defect file!";
                return false;
            }
        }


        /// <summary>
        /// Returns the untranslated text of the first matching entry, or an empty string when no
        /// entry has that ID.
        /// </summary>
        public string getStandardText(int ID)
        {
            foreach (Translation translation in _translations)
            {
                if (translation.ID == ID)
                {
                    return translation.StandardText;
                }
            }

            return "";
        }

        /// <summary>
        /// Falls back to the standard text when the translation is empty. getText below gives the
        /// same result.
        /// </summary>
        public string getTranslationText(int ID)
        {
            foreach (Translation translation in _translations)
            {
                if (translation.ID == ID)
                {
                    if (translation.TranslationText != string.Empty)
                    {
                        return translation.TranslationText;
                    }
                    else
                    {
                        return translation.StandardText;
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Uses the same first-match lookup and fallback as getTranslationText. For example, an
        /// entry with StandardText "Open" and no translation returns "Open".
        /// </summary>
        public string getText(int ID)
        {
            foreach (Translation translation in _translations)
            {
                if (translation.ID == ID)
                {
                    if (translation.TranslationText != string.Empty)
                    {
                        return translation.TranslationText;
                    }
                    else
                    {
                        return translation.StandardText;
                    }
                }
            }

            return string.Empty;
        }

        public bool saveTranslationFile(string filename)
        {
            XmlTextWriter xmlTextWriter = null;
            try
            {
                // Written as UTF-16, and WriteStartDocument declares that encoding.
                xmlTextWriter = new XmlTextWriter(filename, System.Text.Encoding.GetEncoding("UTF-16"));
                xmlTextWriter.Formatting = Formatting.Indented;
                xmlTextWriter.Indentation = 3;
                xmlTextWriter.IndentChar = ' ';

                xmlTextWriter.WriteStartDocument();
                xmlTextWriter.WriteStartElement("trans");
                xmlTextWriter.WriteElementString("program", _programName);
                xmlTextWriter.WriteElementString("language", _Language);
                xmlTextWriter.WriteElementString("TLD", _TLD);

                // Each entry becomes a translation element with an id attribute and three child
                // elements, which is the layout loadTranslationFile expects.
                foreach (Translation translation in _translations)
                {
                    xmlTextWriter.WriteStartElement("translation");
                    xmlTextWriter.WriteAttributeString("id", translation.ID.ToString());
                    xmlTextWriter.WriteElementString("standardtext", getFormatXMLText(translation.StandardText));
                    xmlTextWriter.WriteElementString("translationtext", getFormatXMLText(translation.TranslationText));
                    // Writes the enum name, such as "ToolTips"; the loader lower-cases it before
                    // matching.
                    xmlTextWriter.WriteElementString("translationtype", translation.Type.ToString());
                    xmlTextWriter.WriteEndElement();
                }

                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteEndDocument();
                // Close flushes the writer and releases the file. The catch below also closes it
                // when the writer was created.
                xmlTextWriter.Close();
                return true;
            }
            catch (Exception ex)
            {
                _lastError = "Error by writing of the XML file '" + filename + "': " + ex.Message;
                if (xmlTextWriter != null)
                {
                    xmlTextWriter.Close();
                }
                return false;
            }
        }

        private string getFormatXMLText(string input)
        {
            // Only newlines are escaped, so "a\nb" is stored as a, backslash, n, b. A literal
            // backslash-n already in the text also reads back as a newline.
            return input.Replace("\n", "\\n");
        }

        private string getFormatGUIText(string input)
        {
            return input.Replace("\\n", "\n");
        }
    }
}
