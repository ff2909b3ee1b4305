/*
 * Tests for the receipt-text parser, the three Excel row formats, licence loading and time-input
 * filtering. The three format tests share one fixed report from Report() and each write it to row
 * 2 under a header in row 1. The licence test writes a licence file beside the test binaries and
 * deletes it in a finally block.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OfficeOpenXml;
using Xunit;

namespace ReportGetterApp.Tests
{
    public class Rules
    {
        /// <summary>
        /// A new object on every call, so no test can change the data another test sees; the serial
        /// number is passed to the constructor rather than set as a property.
        /// </summary>
        private static Z_Info Report() => new Z_Info("КП1234567")
        {
            DateTime = "12-03-2020", Number = 12, MoneyIn = 500m, MoneyOut = 200m, TotalSum = 1234.5m, Cash = 1000m,
            Card = 200m, ReturnCash = 50m, SaleCount = 40, CashInBox = 1300m, FN = "3000123456"
        };

        [Fact]
        public void A_report_without_returns_reads_its_sale_rows_through_the_whole_report()
        {
            // The lines hold sale totals, a discount, tax, the serial and fiscal numbers and the Z
            // header, but no return section.
            var parser = new ReceiptParser(new List<string>()
            {
                "ФІСКАЛЬНИЙ ЗВІТ ДІЙСНИЙ 0007", "ГОТIВКА 80,00", "ЧЕКІВ 4", "ЗНИЖКА 1 2,50", "ПОДАТОК 10,00",
                "ЗН КП7654321 ФН 3000654321", "Z-ЗВІТ 0007 01-02-2021 20:00", "ДЯКУЄМО ЗА ПОКУПКУ", "ФІСКАЛЬНИЙ ЧЕК", "ЕККА"
            });

            Assert.Equal(("01-02-2021", 7, "КП7654321"), (parser.Date, parser.Number, parser.SN));
            Assert.Equal((80m, 4, 2.5m), (parser.CashSum, parser.SaleReceiptCount, parser.SaleDiscount));
            // With no return rows in the input, every return-side value must stay at its zero
            // default.
            Assert.Equal((0m, 0, 0m, 0m), (parser.RetCashSum, parser.ReturnReceiptCount, parser.ReturnTax, parser.StornoReturn));
        }

        [Fact]
        public void Format_1_writes_amounts_as_text_and_checks_against_the_next_row()
        {
            var sheet = new ExcelPackage().Workbook.Worksheets.Add("Z");
            MSportExcelBuilder.AddHeader(sheet);
            MSportExcelBuilder.AddRow(sheet, Report(), 2);

            Assert.Equal(("12.03.2020", "12", "500.00", "3000123456"), (sheet.Cells[2, 1].Value, sheet.Cells[2, 2].Value, sheet.Cells[2, 3].Value, sheet.Cells[2, 31].Value));
            // The formula in column D reads C3 from the following row, which is empty here.
            Assert.Equal("I2+C2-G2-C3-N2", sheet.Cells[2, 4].Formula);

            sheet.Calculate();
            // Calculate evaluates the sheet's formulas, and these two cells come back as doubles:
            // 50 for ReturnCash and 1234.5 for TotalSum.
            Assert.Equal((50d, 1234.5d), (sheet.Cells[2, 12].Value, sheet.Cells[2, 19].Value));
        }

        [Fact]
        public void Format_2_writes_the_same_values_without_formulas()
        {
            var sheet = new ExcelPackage().Workbook.Worksheets.Add("Z");
            ExcelBuilderNoFormula.AddHeader(sheet);
            ExcelBuilderNoFormula.AddRow(sheet, Report(), 2);

            Assert.Equal(("Дата", "12.03.2020", "500.00", "1000.00"), (sheet.Cells[1, 1].Value, sheet.Cells[2, 1].Value, sheet.Cells[2, 3].Value, sheet.Cells[2, 8].Value));
            // EPPlus reports an empty string as the Formula of a cell that has none.
            Assert.All(sheet.Cells[2, 1, 2, 31], c => Assert.Equal("", c.Formula));
            // Column D, which holds the formula in format 1, is left blank here.
            Assert.Null(sheet.Cells[2, 4].Value);
        }

        [Fact]
        public void Format_3_writes_a_column_for_each_property()
        {
            var sheet = new ExcelPackage().Workbook.Worksheets.Add("Z");
            ExcelBuilderAllData.AddHeader(sheet);
            ExcelBuilderAllData.AddRow(sheet, Report(), 2);

            var names = typeof(Z_Info).GetProperties().Select(p => p.Name).ToList();
            // The header order must match the order in which reflection returns Z_Info's
            // properties.
            Assert.Equal(names, Enumerable.Range(1, names.Count).Select(c => sheet.Cells[1, c].Value));
            // The date keeps its dashes, and the serial number lands in the last column.
            Assert.Equal(("12-03-2020", 1234.5m, "КП1234567"), (sheet.Cells[2, 1].Value, sheet.Cells[2, names.IndexOf("TotalSum") + 1].Value, sheet.Cells[2, names.Count].Value));
        }

        [Fact]
        public void A_licence_whose_signature_does_not_verify_gives_no_licence()
        {
            var path = Path.Combine(System.AppContext.BaseDirectory, "license.lic");
            // Two lines, each a serial and a signature separated by a semicolon: the first
            // signature is valid Base64 that does not verify, the second is not Base64 at all.
            File.WriteAllText(path, "КП1234567;" + System.Convert.ToBase64String(new byte[256]) + "\nКП1234567;not a signature\n");
            try
            {
                Assert.Empty(Encrypt.GetLicenses());
            }
            finally
            {
                // Deleting the file keeps it from affecting other tests that read licences.
                File.Delete(path);
            }
        }

        [Fact]
        public void A_typed_time_keeps_only_digits_and_colons()
        {
            // Spaces and letters are dropped: " 0a8:3o0h" keeps 0, 8, :, 3 and 0, giving "08:30".
            Assert.Equal("08:30", Filter.FilterTime(" 0a8:3o0h"));
        }
    }
}
