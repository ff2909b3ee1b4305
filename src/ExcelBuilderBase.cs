/*
 * Writes report worksheet headers and rows through one of three builders picked by the configured
 * file format. Before a row is written, its serial is checked against the licences; if no licence
 * matches, its money fields are set to 10 and the gap is reported.
 */
using System.Linq;
using System.Windows;
using OfficeOpenXml;

namespace ReportGetterApp
{
    class ExcelBuilderBase
    {
        private static void CheckRow(Z_Info data, bool showMsg, Log log)
        {
            // A licence matches when its FiscalLicence contains the serial; FirstOrDefault returns
            // null when none does.
            if (Encrypt.GetLicenses().Where(s => s.FiscalLicence.Contains(data.SN)).FirstOrDefault() == null)
            {
                // With showMsg a dialog is shown; otherwise the notice goes to both the general
                // log and the caller's log.
                if (showMsg)
                {
                    MessageBox.Show("Відсутня ліцензія для ЗН - " + data.SN + ". Заповнено стандартні значення!");
                }
                else
                {
                    Log.General.Write("Відсутня ліцензія для ЗН - " + data.SN + ". Заповнено стандартні значення!");
                    log.Write("Відсутня ліцензія. Заповнено стандартні значення!");
                }

                data.Card = 10;
                data.Cash = 10;
                data.CashInBox = 10;
                data.Credit = 10;
                data.ISSale = 10;
                data.MoneyIn = 10;
                data.MoneyOut = 10;
                data.ReturnCard = 10;
                data.ReturnCash = 10;
                data.ReturnCredit = 10;
                data.ReturnDiscount = 10;
                data.ReturnStornoSum = 10;
                data.ReturnTax = 10;
                data.SaleDiscount = 10;
                data.SaleStornoSum = 10;
                data.TotalSum = 10;
            }
        }

        public static void AddRow(ExcelWorksheet sheet, Z_Info data, int row, bool showMsg, Log log)
        {
            // Runs first so the builder writes the replaced values, which also stay in the
            // caller's object.
            CheckRow(data, showMsg, log);
            var format = Config.GetFileFormat();
            // Any format other than 1, 2 or 3 writes nothing, although the licence check has
            // already run.
            if (format == 1)
            {
                MSportExcelBuilder.AddRow(sheet, data, row);
            }
            if (format == 2)
            {
                ExcelBuilderNoFormula.AddRow(sheet, data, row);
            }
            if (format == 3)
            {
                ExcelBuilderAllData.AddRow(sheet, data, row);
            }
        }

        public static void AddHeader(ExcelWorksheet sheet)
        {
            var format = Config.GetFileFormat();
            if (format == 1)
            {
                MSportExcelBuilder.AddHeader(sheet);
            }
            if (format == 2)
            {
                ExcelBuilderNoFormula.AddHeader(sheet);
            }
            if (format == 3)
            {
                ExcelBuilderAllData.AddHeader(sheet);
            }
        }
    }
}
