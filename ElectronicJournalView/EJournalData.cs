/*
 * Types describing journal records that the converter produces and a download returns; nullable
 * fields in EJournalElement hold values that a record may lack.
 */
using System;
using QTranslator;

namespace ElectronicJournalView {
    public enum EJournalInvoiceType {
        INVOICE,
        CANCELED,
        PRELIMINARY,
        UNKNOWN = 99
    }

    public enum BalanceType {
        UNKNOWN = 0,
        TABLE = 249,
        ROOM = 250,
        ACCOUNT = 251
    }

    public enum BarOrLine {
        BAR,
        LINE
    }

    internal enum ActionOnContentChange {
        enabled,
        disabled
    }
    
    /// <summary>
    /// Value type, so storing or copying elements always copies all fields rather than sharing one
    /// record.
    /// </summary>
    public struct EJournalElement {
        public EJournalInvoiceType invoiceType;
        public string registerSerialNumber;
        public int recordNumber;
        public int registerNumber;
        public DateTime date;
        public int receipt;
        public int? salespersonNumber;
        public int? balanceInvoiceNumber;
        public int? balanceType;
        public string balanceNumber;
        public int clerk;
        public int functionType;
        public long functionNumber;
        public string functionText;
        public double? quantity;
        public double? amount;
    }    
}
