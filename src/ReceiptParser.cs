/*
 * Extracts the figures of one Z-report from its text lines. Each property finds a row by its
 * leading label and strips the label and the spaces from it. Each label is tried as given and also
 * with Cyrillic і/І swapped for Latin i/I. The first row containing ПОВЕРНЕН splits the report
 * into a sale part before it and a return part from it on, and the sale and return lookups search
 * only their own part. For the properties built on ToInt or ToDecimal, a missing row or unparsable
 * text gives 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;



namespace ReportGetterApp
{
    class ReceiptParser
    {
        private List<string> Receipt { get; set; }
        
        public ReceiptParser(List<string> receipt)
        {
            Receipt = receipt;
        }
        
        /// <summary>
        /// Searches the whole report for the first row that starts with the label, then removes the
        /// label in both spellings and every space. For example, "ЗАГ. СУМА 1 234,50" gives
        /// "1234,50". Returns "" when no row matches.
        /// </summary>
        private string GetFirstRowValue(string name)
        {
            var row = Receipt.Where(s => s.StartsWith(name) || s.StartsWith(name.Replace("і", "i").Replace("І", "I"))).FirstOrDefault();
            if (row == null)
                return "";

            string val = row.Replace(name, "");
            val = val.Replace(name.Replace("і", "i").Replace("І", "I"), "");
            val = val.Replace(" ", "");

            return val;
        }

        /// <summary>
        /// Same as GetFirstRowValue, but looks only at rows before the first ПОВЕРНЕН row, or at
        /// all rows when there is none.
        /// </summary>
        private string GetSaleRowValue(string name)
        {
            int maxIndex = Receipt.IndexOf(Receipt.Where(s => s.Contains("ПОВЕРНЕН")).FirstOrDefault());
            if (maxIndex == -1)
                maxIndex = Receipt.Count;

            for (int i = 0; i < maxIndex; i++)
            {
                if (Receipt[i].StartsWith(name) || Receipt[i].StartsWith(name.Replace("і", "i").Replace("І", "I")))
                    return Receipt[i].Replace(name, "").Replace(name.Replace("і", "i").Replace("І", "I"), "").Replace(" ", "");
            }

            return "";
        }
        /// <summary>
        /// Like GetSaleRowValue, but keeps the spaces and returns the second space-separated token
        /// left after the label is removed. For example, "АНУЛЬОВАНО 3 45,00" gives "45,00". A
        /// matching row with fewer than two tokens throws IndexOutOfRangeException to the caller.
        /// </summary>
        private string GetSaleRowLastValue(string name)
        {
            int maxIndex = Receipt.IndexOf(Receipt.Where(s => s.Contains("ПОВЕРНЕН")).FirstOrDefault());
            if (maxIndex == -1)
                maxIndex = Receipt.Count;

            for (int i = 0; i < maxIndex; i++)
            {
                if (Receipt[i].StartsWith(name) || Receipt[i].StartsWith(name.Replace("і", "i").Replace("І", "I")))
                    return Receipt[i].Replace(name, "").Replace(name.Replace("і", "i").Replace("І", "I"), "").Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries)[1];
            }

            return "";
        }
        /// <summary>
        /// Return-part counterpart of GetSaleRowLastValue. It searches from the ПОВЕРНЕН row to the
        /// end and gives "" when the report has no such row.
        /// </summary>
        private string GetReturnRowLastValue(string name)
        {
            int maxIndex = Receipt.IndexOf(Receipt.Where(s => s.Contains("ПОВЕРНЕН")).FirstOrDefault());
            if (maxIndex == -1)
                return "";

            for (int i = maxIndex; i < Receipt.Count; i++)
            {
                if (Receipt[i].StartsWith(name) || Receipt[i].StartsWith(name.Replace("і", "i").Replace("І", "I")))
                    return Receipt[i].Replace(name, "").Replace(name.Replace("і", "i").Replace("І", "I"), "").Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries)[1];
            }

            return "";
        }
        /// <summary>
        /// Return-part counterpart of GetSaleRowValue, searching from the ПОВЕРНЕН row itself to
        /// the end. No such row gives "".
        /// </summary>
        private string GetReturnRowValue(string name)
        {
            int maxIndex = Receipt.IndexOf(Receipt.Where(s => s.Contains("ПОВЕРНЕН")).FirstOrDefault());
            if (maxIndex == -1)
                return "";

            for (int i = maxIndex; i < Receipt.Count; i++)
            {
                if (Receipt[i].StartsWith(name) || Receipt[i].StartsWith(name.Replace("і", "i").Replace("І", "I")))
                    return Receipt[i].Replace(name, "").Replace(name.Replace("і", "i").Replace("І", "I"), "").Replace(" ", "");
            }

            return "";
        }

        /// <summary>
        /// Takes the fourth row from the end and returns its third space-separated token. A report
        /// shorter than four rows, or fewer than three tokens on that row, throws.
        /// </summary>
        public string Date => Receipt[Receipt.Count - 4].Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries)[2];

        /// <summary>
        /// Converts directly rather than through ToInt, so a missing row ("") or non-numeric text
        /// throws FormatException instead of giving 0.
        /// </summary>
        public int Number => Convert.ToInt32(GetFirstRowValue("ФІСКАЛЬНИЙ ЗВІТ ДІЙСНИЙ "));

        public decimal MoneyIn => ToDecimal(GetFirstRowValue("СЛУЖБОВЕ ВНЕСЕННЯ "));

        public decimal MoneyOut => ToDecimal(GetFirstRowValue("СЛУЖБОВА ВИДАЧА "));

        public decimal TotalSum => ToDecimal(GetFirstRowValue("ЗАГ. СУМА "));

        public decimal CashSum => ToDecimal(GetSaleRowValue("ГОТIВКА "));

        public decimal CardSum => ToDecimal(GetSaleRowValue("КАРТКА "));

        public decimal CreditSum => ToDecimal(GetSaleRowValue("КРЕДИТ "));

        /// <summary>
        /// The return labels end in several spaces, so they match only rows with at least that much
        /// spacing after the word.
        /// </summary>
        public decimal RetCashSum => ToDecimal(GetReturnRowValue("ГОТIВКА     "));

        public decimal RetCardSum => ToDecimal(GetReturnRowValue("КАРТКА     "));

        public decimal RetCreditSum => ToDecimal(GetReturnRowValue("КРЕДИТ     "));

        public int SaleReceiptCount => ToInt(GetSaleRowValue("ЧЕКІВ "));

        public int SaleCount => ToInt(GetSaleRowValue("ПРОДАЖІ "));

        public decimal StornoSale => ToDecimal(GetSaleRowLastValue("АНУЛЬОВАНО "));

        public decimal SaleDiscount { 
            get {
                return ToDecimal(GetSaleRowLastValue("ЗНИЖКА "));
            }
        }

        public int ReturnReceiptCount => ToInt(GetReturnRowValue("ЧЕКІВ "));

        public int ReturnArticlesCount => ToInt(GetReturnRowValue("ПОВЕРН. АРТ. "));

        public decimal StornoReturn => ToDecimal(GetReturnRowLastValue("АНУЛЬОВАНО "));

        public decimal ReturnDiscount => ToDecimal(GetReturnRowLastValue("ЗНИЖКА "));

        public decimal ReturnTax => ToDecimal(GetReturnRowValue("ПОДАТОК "));

        /// <summary>
        /// Read from the return part, so a report without a ПОВЕРНЕН row gives 0 here.
        /// </summary>
        public decimal CashInBox => ToDecimal(GetReturnRowValue("ГОТІВКА У СЕЙФІ "));

        /// <summary>
        /// Returns the text after " ФН " in the first row starting with "ЗН КП", with spaces
        /// removed. A missing row gives "", and a row without " ФН " also gives "" because the
        /// index exception is caught.
        /// </summary>
        public string FN { get {
                try
                {
                    var row = Receipt.Where(s => s.StartsWith("ЗН КП")).FirstOrDefault();

                    if (string.IsNullOrEmpty(row))
                        return "";

                    return row.Split(new string[] { " ФН " }, StringSplitOptions.RemoveEmptyEntries)[1].Replace(" ", "");
                }
                catch
                {
                    return "";
                }
        } }
        /// <summary>
        /// The serial number: the text between "ЗН " and " ФН " in the "ЗН КП" row.
        /// </summary>
        public string SN { get {
                var row = Receipt.Where(s => s.StartsWith("ЗН КП")).FirstOrDefault() ?? "";
                // Example: "ЗН КП123 ФН 456" puts " ФН " at index 8, so Substring(3, 5) gives
                // "КП123". A missing marker gives -1 and therefore "".
                int end = row.IndexOf(" ФН ");
                return end < 3 ? "" : row.Substring(3, end - 3);
        } }
        /// <summary>
        /// Returns 0 for null, empty, or any text Convert.ToInt32 rejects, such as "12,0".
        /// </summary>
        private int ToInt(string value)
        {
            try
            {
                if (string.IsNullOrEmpty(value))
                    return 0;
                return Convert.ToInt32(value);
            }
            catch
            {
                return 0;
            }
        }
        private decimal ToDecimal(string value)
        {
            try
            {
                if (string.IsNullOrEmpty(value))
                    return 0;
                // Both comma and point are replaced with the current culture's decimal separator
                // before converting, so "1234,50" and "1234.50" parse to the same value in any
                // culture.
                return Convert.ToDecimal(value.Replace(",", System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator));
            }
            catch
            {
                return 0;
            }
        }
        
    }
}
