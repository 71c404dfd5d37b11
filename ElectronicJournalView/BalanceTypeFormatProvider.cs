/*
 * Turns BalanceType values into translated category names for composite formatting, and leaves
 * every other argument to its usual formatting. Format maps each known category to a key of the
 * nested Trans translator.
 */
using System;
using QTranslator;

namespace ElectronicJournalView {
    public class BalanceTypeFormatProvider : IFormatProvider, ICustomFormatter {

        /// <summary>
        /// Returning itself only for ICustomFormatter makes string.Format send each argument
        /// through Format; any other request gets null.
        /// </summary>
        public object GetFormat(Type formatType) {
            if (formatType == typeof(ICustomFormatter)) return this; else return null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider) {
            // Any other argument is formatted as it would be without this provider.
            if (!(arg is BalanceType))
                return (arg is IFormattable) ? ((IFormattable)arg).ToString(format, null) : Convert.ToString(arg);
            try{
                // A translation failure gives empty text, as for unknown categories.
                switch ((BalanceType)arg) {
                    case BalanceType.TABLE: return Translator.get(Trans.TX.table);
                    case BalanceType.ROOM: return Translator.get(Trans.TX.room);
                    case BalanceType.ACCOUNT: return Translator.get(Trans.TX.account);
                }
            }catch(Exception){}
            return string.Empty;
        }

        class Trans : Translator {
            /// <summary>
            /// Sets "en" as the default language key for TX and gives English default text for each
            /// key.
            /// </summary>
            public static void init() {
                setDefaultLanguageKey<TX>("en");
                setDefault(TX.table, "Table");
                setDefault(TX.room, "Room");
                setDefault(TX.account, "Account");
            }
            public enum TX { table, room, account };
        }
    }
}
