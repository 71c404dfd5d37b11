/*
 * Static helpers for device communication: they convert between byte arrays and strings, format
 * bytes as hex, encode text into a chosen Windows code page, and turn numeric status codes into
 * German or English messages. The byte/string pair maps each byte to the char with the same
 * numeric code and back, so a round trip keeps its data only for characters up to U+00FF. The
 * code-page encoder is separate from that pair and produces code-page bytes rather than raw char
 * codes. Status lookup reads two parallel tables indexed by status code. The only shared state is
 * those tables, and there is no required call order.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ObviRo
{
    /// <summary>
    /// All members are static and independent of each other, so any method can be called at any
    /// time without setup.
    /// </summary>
    public static class CommunicationTools
    {
        /// <summary>
        /// Converts from byte array to 8bit string.
        /// </summary>
        public static string byteArrayToString(byte[] data)
        {
            // Each byte becomes the char with the same value, e.g. 0x41 gives 'A' and 0xE4 gives
            // U+00E4. Empty input returns an empty string, and a null array throws when the
            // foreach starts.
            string text = string.Empty;
            foreach (byte b in data)
            {
                text += Convert.ToChar(b);
            }
            return text;
        }

        /// <summary>
        /// Converts from single byte to 8bit string.
        /// </summary>
        public static string byteToString(byte sign)
        {
            // Same one-to-one mapping for a single byte, e.g. 0x0D gives a carriage-return string
            // of length one.
            return Convert.ToChar(sign).ToString();
        }

        /// <summary>
        /// Converts from 8bit string to single byte array.
        /// </summary>
        public static byte[] stringToByteArray(string data)
        {
            // One output byte per input char, so the array length always equals the string length.
            byte[] bytes = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                // Convert.ToByte(char) throws OverflowException for any char above U+00FF, e.g.
                // '€' (U+20AC). Strings built by byteArrayToString always convert back without
                // error.
                bytes[i] = Convert.ToByte(data[i]);
            }
            return bytes;
        }

        /// <summary>
        /// Converts from byte array to Hex string.
        /// </summary>
        public static string ByteArrayToHexString(byte[] data)
        {
            // Capacity is three chars per byte: two hex digits plus a separating space.
            StringBuilder sb = new StringBuilder(data.Length * 3);
            // Convert.ToString(b, 16) gives lowercase hex with no leading zero, e.g. 10 gives "a".
            // PadLeft turns it into "0a" and PadRight into "0a ".
            foreach (byte b in data)
                sb.Append(Convert.ToString(b, 16).PadLeft(2, '0').PadRight(3, ' '));
            // Upper-casing happens once on the whole result. For bytes {0x0A, 0xFF} the result is
            // "0A FF ", and the trailing space is kept. Empty input gives "".
            return sb.ToString().ToUpper();
        }

        /// <summary>
        /// Converts from unicode string to ASCII Array
        /// </summary>
        public static byte[] unicodeStringToASCIIByteArray(
                    string unicodeData,
                    CodePageType codepage)
        {
            // The encoding is chosen by enum value, and the numeric code page is noted beside each
            // case.
            Encoding enc;
            switch (codepage)
            {
                case CodePageType.WE:   // 1252
                    enc = System.Text.Encoding.GetEncoding("windows-1252");
                    break;
                case CodePageType.CE:   // 1250
                    enc = System.Text.Encoding.GetEncoding("windows-1250");
                    break;
                case CodePageType.ARA:  // 1256
                    enc = System.Text.Encoding.GetEncoding("windows-1256");
                    break;
                case CodePageType.BA:   // 1257
                    enc = System.Text.Encoding.GetEncoding("windows-1257");
                    break;
                case CodePageType.CYS:  // 1251
                    enc = System.Text.Encoding.GetEncoding("windows-1251");
                    break;
                case CodePageType.GR:   // 1253
                    enc = System.Text.Encoding.GetEncoding("windows-1253");
                    break;
                case CodePageType.HE:   // 1255
                    enc = System.Text.Encoding.GetEncoding("windows-1255");
                    break;
                // Any CodePageType value outside 0–6, reachable by casting an integer, falls back
                // to windows-1252, the same as WE.
                default:
                    enc = System.Text.Encoding.GetEncoding("windows-1252");
                    break;
            }
            // These are single-byte code pages, so each char yields one byte. Characters missing
            // from the chosen page are replaced by the encoding's default fallback, usually '?',
            // instead of throwing.
            return (enc.GetBytes(unicodeData));
        }

        /// <summary>
        /// Convert error code to status message
        /// </summary>
        public static string convertErrorCodeToString(int code, Language lang)
        {
            // This text is returned only when lang matches neither case below, whether or not the
            // code is in range.
            string message = "Invalid Status";
            switch (lang)
            {
                case Language.GERMAN:
                    // Fallback that keeps the raw code visible, e.g. code 95 in German gives
                    // "Unbekannter Statuscode: 95".
                    message = string.Format("Unbekannter Statuscode: {0}", code);
                    break;
                case Language.ENGLISH:
                    // English fallback, e.g. code -3 gives "Unknown status code: -3".
                    message = string.Format("Unknown status code: {0}", code);
                    break;
            }

            // 88 is the last index of both tables, so this check keeps the array lookup in range.
            // If a table grows, this bound must grow with it. Example: code 41 in English gives
            // "Communication Error Time Out", while 89 or -1 keep the fallback text.
            if (code >= 0 && code <= 88)
            {
                // An undefined Language value skips both cases, so the "Invalid Status" text from
                // above stays even for a valid code.
                switch (lang)
                {
                    case Language.GERMAN:
                        message = germanMsg[code];
                        break;
                    case Language.ENGLISH:
                        message = englishMsg[code];
                        break;
                }
            }

            return message;
        }

        /// <summary>
        /// German texts indexed by status code: the position in the array is the code, so entries
        /// must not be reordered, inserted or removed. The entries at indexes 74–81 hold English
        /// text in this table as well.
        /// </summary>
        private static string[] germanMsg = new string[]{
            /* 00 */ "OK",
            /* 01 */ "Ungültige Eingabe",
            /* 02 */ "Ungültige Zeit",
            /* 03 */ "Ungültiges Datum", 
            /* 04 */ "Ungültiger Artikel", 
            /* 05 */ "Unbekannter Bericht", 
            /* 06 */ "Ungültige Funktion", 
            /* 07 */ "Transakt. voll",
            /* 08 */ "Bon noch geöffnet", 
            /* 09 */ "Bediener Abbruch" ,
            /* 10 */ "Unterzahl.gesperrt",
            /* 11 */ "Zahlung noch offen", 
            /* 12 */ "Scanner Fehler", 
            /* 13 */ "Bediener anmelden", 
            /* 14 */ "Verkäufer anmelden", 
            /* 15 */ "Artikel nicht verk.", 
            /* 16 */ "Preis eingeben", 
            /* 17 */ "Nullpreis gesperrt", 
            /* 18 */ "Bitte Lade schließen", 
            /* 19 */ "Nur für Manager", 
            /* 20 */ "Eingabe zu groß", 
            /* 21 */ "Rabatte gesperrt", 
            /* 22 */ "Korrektur gesperrt", 
            /* 23 */ "Nur ein Rabatt möglich", 
            /* 24 */ "Anzahl eingeben", 
            /* 25 */ "El.Journal voll",
            /* 26 */ "Tisch-Nr. eingeben", 
            /* 27 */ "Ungültiger Tisch", 
            /* 28 */ "Falscher Bediener", 
            /* 29 */ "Tisch schließen", 
            /* 30 */ "Rechnung drucken",  
            /* 31 */ "Papierende Bon",
            /* 32 */ "Papierende Journal", 
            /* 33 */ "Papier einlegen", 
            /* 34 */ "Netzwerk Verbindung", 
            /* 35 */ "Fehler Küchendrucker", 
            /* 36 */ "Erst Tisch öffnen", 
            /* 37 */ "Rechnungen voll", 
            /* 38 */ "Tisch wird benutzt",  
            /* 39 */ "Artikeldatei voll",
            /* 40 */ "Artikel Re-Index", 
            /* 41 */ "COM-Port Timeout", 
            /* 42 */ "Kein Kontakt", 
            /* 43 */ "Netzwerk Fehler", 
            /* 44 */ "Tisch noch geöffnet", 
            /* 45 */ "Betrag eingeben", 
            /* 46 */ "Angehalten", 
            /* 47 */ "Waage Fehler", 
            /* 48 */ "Keine Berechtigung", 
            /* 49 */ "Auswahl Zutaten",
            /* 50 */ "Negativ gesperrt!", 
            /* 51 */ "Terminal Fehler", 
            /* 52 */ "Terminal gesperrt!",
            /* 53 */ "Zwischensumme-Zwang", 
            /* 54 */ "Gastzahl eingeben", 
            /* 55 */ "Nummer eingeben", 
            /* 56 */ "Rechnung entnehmen", 
            /* 57 */ "Fehler Schankanalage", 
            /* 58 */ "Fehler Login", 
            /* 59 */ "Zuerst Deklaration!",
            /* 60 */ "Saldo-Limit erreicht!",  
            /* 61 */ "Tara auswählen!",  
            /* 62 */ "USB Stick Fehler", 
            /* 63 */ "Keine Daten gefunden", 
            /* 64 */ "Bedienerzeit anmelden!",
            /* 65 */ "Datei Schreibfehler", 
            /* 66 */ "DalreRex Fehler", 
            /* 67 */ "Zuerst Zeit stoppen!", 
            /* 68 */ "Bestellung zu groß", 
            /* 69 */ "Artikel nicht vorh.", 
            /* 70 */ "Ebene wählen!", 
            /* 71 */ "System beschäftigt",  
            /* 72 */ "COUPON Datei voll",
            /* 73 */ "Berichtsjournal voll", 
            /* 74 */ "Fiscal Printer Error",
            // 75 - 88 
            /* 75 */ "Enter Lease Code", 
            /* 76 */ "Invalid Configuration",
            /* 77 */ "xx Closed on other MC#",
            /* 78 */ "Close Batch",
            /* 79 */ "Invalid Age",
            /* 80 */ "Only WIC Sales Allowed!",
            /* 81 */ "WIC Expired!",
            /* 82 */ "Kein Nullverkauf",
            /* 83 */ "Ungültige Karte",
            /* 84 */ "xx Ungültige Antwort",
            /* 85 */ "Gewichtsdifferenz!",
            /* 86 */ "Status 86 - Keine Bezeichnung gefunden",
            /* 87 */ "Logging Speicher beinahe voll",
            /* 88 */ "Logging Speicher voll" };


        /// <summary>
        /// English texts parallel to germanMsg, where the same index is the same status. Both
        /// tables must keep exactly 89 entries for the 0–88 check in convertErrorCodeToString to
        /// stay valid.
        /// </summary>
        private static string[] englishMsg = new string[]{
            /* 00 */ "OK",
            /* 01 */ "Invalid Entry",
            /* 02 */ "Invalid Time", 
            /* 03 */ "Invalid Date", 
            /* 04 */ "Invalid Article", 
            /* 05 */ "Unknown Report", 
            /* 06 */ "Invalid Function", 
            /* 07 */ "Transaction Buffer Full",
            /* 08 */ "Still In Transaction", 
            /* 09 */ "User Break" ,
            /* 10 */ "No Under Tender!",
            /* 11 */ "Still In Tender", 
            /* 12 */ "Scanning Error", 
            /* 13 */ "Select Clerk", 
            /* 14 */ "Select Salesperson", 
            /* 15 */ "Item Not Sold", 
            /* 16 */ "No Price Entered", 
            /* 17 */ "No Zero Price", 
            /* 18 */ "Close Drawer", 
            /* 19 */ "Manager Required", 
            /* 20 */ "Entry too High", 
            /* 21 */ "Discount Not Allowed", 
            /* 22 */ "Correction Not Allowed", 
            /* 23 */ "Already Discounted", 
            /* 24 */ "Enter Quantity", 
            /* 25 */ "Journal Full",
            /* 26 */ "Enter Balance Number", 
            /* 27 */ "Invalid Balance", 
            /* 28 */ "Wrong Clerk", 
            /* 29 */ "Close Balance", 
            /* 30 */ "Print Invoice",  
            /* 31 */ "Receipt Paper End",
            /* 32 */ "Journal Paper End", 
            /* 33 */ "Insert Slip Paper", 
            /* 34 */ "Logging Error", 
            /* 35 */ "Kitchen Printer Paper End", 
            /* 36 */ "Balance Not Open", 
            /* 37 */ "Invoice Buffer Full", 
            /* 38 */ "Balance Used",  
            /* 39 */ "PLU File Full",
            /* 40 */ "Re-Index PLU File", 
            /* 41 */ "Communication Error Time Out", 
            /* 42 */ "Retry MC-Number", 
            /* 43 */ "Network Error", 
            /* 44 */ "Balance Still Open", 
            /* 45 */ "Enter Amount", 
            /* 46 */ "Still On Hold", 
            /* 47 */ "Scale Error", 
            /* 48 */ "Not Authorized", 
            /* 49 */ "Select Condiment",
            /* 50 */ "Negative Not Allowed", 
            /* 51 */ "EFT Communication Error", 
            /* 52 */ "EFT Not Accepted",
            /* 53 */ "Subtotal First", 
            /* 54 */ "Enter Covers", 
            /* 55 */ "Enter Number", 
            /* 56 */ "Remove Slip", 
            /* 57 */ "Dispenser Error", 
            /* 58 */ "Login Error", 
            /* 59 */ "First Declaration",
            /* 60 */ "Over Balance Limit",  
            /* 61 */ "Select Tare Weight",  
            /* 62 */ "No USB Stick Found", 
            /* 63 */ "No Data Found", 
            /* 64 */ "Sing On Required",
            /* 65 */ "File Write Error", 
            /* 66 */ "Dalrerex Error", 
            /* 67 */ "Time Out First", 
            /* 68 */ "Order Too Big", 
            /* 69 */ "Article Not On Stock", 
            /* 70 */ "Select Keyboard Level", 
            /* 71 */ "System Busy, Try Again",  
            /* 72 */ "Coupon File Full",
            /* 73 */ "Report Journal Full", 
            /* 74 */ "Fiscal Printer Error",
            // 75 - 88 
            /* 75 */ "Enter Lease Code", 
            /* 76 */ "Invalid Configuration",
            /* 77 */ "xx Closed On Other MC-Number",
            /* 78 */ "Close Batch",
            /* 79 */ "Invalid Age",
            /* 80 */ "Only WIC Sales Allowed",
            /* 81 */ "WIC Expired",
            /* 82 */ "No Zero Sale Allowed",
            /* 83 */ "Invalid Or No Card",
            /* 84 */ "xx Invalid Response",
            /* 85 */ "Weight Difference Error",
            /* 86 */ "Error 86 - no Name found",
            /* 87 */ "LOG Card Almost Full",
            /* 88 */ "LOG Card Full" };

        /// <summary>
        /// The numeric values here are not code page numbers. They only select a case in
        /// unicodeStringToASCIIByteArray, and the code page each one picks is noted in that switch.
        /// </summary>
        public enum CodePageType
        {
            WE = 0,
            CE = 1,
            BA = 2,
            GR = 3,
            ARA = 4,
            CYS = 5,
            HE = 6
        }

        /// <summary>
        /// Selects which message table and fallback text convertErrorCodeToString uses. Any other
        /// value yields "Invalid Status".
        /// </summary>
        public enum Language
        {
            ENGLISH = 0,
            GERMAN = 1
        }
    }
}
