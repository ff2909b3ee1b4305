/*
 * Plain holder for the figures of one Z-report as ReportGetter.Parse fills them from a
 * ReceiptParser. The serial number comes through the constructor and the rest through setters.
 */
using System;

namespace ReportGetterApp
{
    class Z_Info
    {
        public Z_Info(string sn)
        {
            SN = sn;
        }
        /// <summary>
        /// Holds the date token exactly as taken from the report text, not a parsed
        /// System.DateTime.
        /// </summary>
        public string DateTime { get; set; }
        public int Number { get; set; }
        public decimal MoneyIn { get; set; }
        public decimal MoneyOut { get; set; }
        public decimal TotalSum { get; set; }
        public decimal Cash { get; set; }
        public decimal Card { get; set; }
        public decimal Credit { get; set; }
        public decimal ReturnCash { get; set; }
        public decimal ReturnCard { get; set; }
        public decimal ReturnCredit { get; set; }
        public int SaleReceiptCount { get; set; }
        public int SaleCount { get; set; }
        public decimal SaleStornoSum { get; set; }
        public decimal SaleDiscount { get; set; }
        public decimal ISSale { get; set; }
        public int ReturnReceiptCount { get; set; }
        public int ReturnArticleCount { get; set; }
        public decimal ReturnStornoSum { get; set; }
        public decimal ReturnDiscount { get; set; }
        public decimal ReturnTax { get; set; }
        public decimal CashInBox { get; set; }
        /// <summary>
        /// FN and SN are empty strings, not null, when the report has no usable "ЗН КП" row.
        /// </summary>
        public string FN { get; set; }
        public string SN { get; set; }


    }
}
