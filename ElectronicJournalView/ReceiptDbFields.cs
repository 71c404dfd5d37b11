using System;

namespace ElectronicJournalView
{
    /// <summary>
    /// Names of the receipt record fields in the database. Code reads and writes fields by these
    /// strings, so changing a value changes which field is used; the constant names can change
    /// freely.
    /// </summary>
    class ReceiptDbFields
    {
        /** invoice type  */
        public const string INVOICE_TYPE = "invoiceType";
        
        /** serial number  */
        public const string REGISTER_SERIAL_NUMBER = "RegisterSerialNumber";
        
        /** record number  */
        public const string RECORD_NUMBER = "RecordNumber";
        
        /** register number  */
        public const string REGISTER_NUMBER = "RegisterNumber";
        
        /** sole register number  */
        public const string SOLE_REGISTER_NUMBER = "SoleRegisterNumber";
        
        /** SQLite datetime.UtcNow.ToString("u").Replace("Z", "") */
        public const string TIMESTAMP = "Timestamp";
        
        /** seconds since begin of the day */
        public const string SECONDS_OF_DAY = "SecondsOfDay";
        
        /** number of the receipt */
        public const string RECEIPT_NUMBER = "ReceiptNumber";
        
        /** salesperson number  */
        public const string SALESPERSON_NUMBER = "SalespersonNumber";
        
        /** balance invoice number  */
        public const string BALANCE_INVOICE_NUMBER = "BalanceInvoiceNumber";
        
        /** balance type */
        public const string BALANCE_TYPE = "BalanceType";
        
        /** balance type enum */
        public const string BALANCE_TYPE_ENUM = "BalanceTypeEnum";
        
        /** balance number  */
        public const string BALANCE_NUMBER = "BalanceNumber";
        
        /** clerk number  */
        public const string CLERK_NUMBER = "ClerkNumber";
        
        /** function type */
        public const string FUNCTION_TYPE = "FunctionType";
        
        /** function number  */
        public const string FUNCTION_NUMBER = "FunctionNumber";
        
        /** article number  */
        public const string ARTICLE_NUMBER = "ArticleNumber";
        
        /** department number  */
        public const string DEPARTMENT_NUMBER = "DepartmentNumber";
        
        /** modifier number  */
        public const string MODIFIER_NUMBER = "ModifierNumber";
        
        /** discount number  */
        public const string DISCOUNT_NUMBER = "DiscountNumber";
        
        /** correction number  */
        public const string CORRECTION_NUMBER = "CorrectionNumber";
        
        /** tender number  */
        public const string TENDER_NUMBER = "TenderNumber";
        
        /** payment on running account (pfand) number  */
        public const string PORA_NUMBER = "PoRaNumber";
        
        /** function text  */
        public const string FUNCTION_TEXT = "FunctionText";
        
        /** quantity (x no) */
        public const string QUANTITY = "Quantity";
        
        /** amount  */
        public const string AMOUNT = "Amount";
    }
}
