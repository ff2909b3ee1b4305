/*
 * Lays out a 31-column EPPlus worksheet in which each data row holds one Z_Info record. AddHeader
 * writes the titles and styles into row 1 and sets every column width to 12. AddRow fills one data
 * row with text values and with formulas that refer to other columns of the same row by letter.
 * The formulas in columns 4 and 18 also read the row below, so a row's checks depend on the next
 * record being written under it. The header blocks and the cell indexes in AddRow have to stay in
 * the same column order.
 */
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Drawing;

namespace ReportGetterApp
{
    /// <summary>
    /// Holds no state of its own. Both methods write straight into the worksheet they are given, so
    /// the caller owns the package and decides when to save it.
    /// </summary>
    class MSportExcelBuilder
    {
        /// <summary>
        /// Writes one record into the given 1-based row, and each cell is centred both ways. Row 1
        /// holds AddHeader's titles, so passing 1 here overwrites them. Formula results are left
        /// for Excel to compute when the workbook is opened. On the last filled row, the references
        /// to row + 1 hit blank cells, which Excel arithmetic treats as zero.
        /// </summary>
        public static void AddRow(ExcelWorksheet sheet, Z_Info data, int row)
        {
            // EPPlus ranges are IDisposable, and each using block covers just one cell of this
            // row.
            using (var r = sheet.Cells[row, 1])
            {
                // The date comes in as a string, and every hyphen in it becomes a dot; a string
                // with no hyphens is written unchanged.
                r.Value = data.DateTime.Replace("-", ".");
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 2])
            {
                // The report number is written as text with no number format, like every other
                // value column in this method.
                r.Value = data.Number.ToString();
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 3])
            {
                // "F2" uses the current culture's decimal separator, so 1234.5 becomes "1234.50"
                // or "1234,50". The cell holds a string, and the formulas in D and F depend on
                // Excel turning that text back into a number.
                r.Value = data.MoneyIn.ToString("F2");
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 4])
            {
                // Column D reads C of the next row. For example, at row 5 with I5=100, C5=50,
                // G5=120, C6=20 and N5=5, the result is 100+50-120-20-5 = 5.
                r.Formula = $"I{row}+C{row}-G{row}-C{row + 1}-N{row}";
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 5])
            {
                // MoneyOut goes in E. F of this row subtracts it, and R of the row above also
                // subtracts it through that formula's row + 1 reference.
                r.Value = data.MoneyOut.ToString("F2");
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 6])
            {
                // Uses only this row. With I=100, C=50, N=5 and E=30, the result is 100+50-5-30 =
                // 115.
                r.Formula = $"I{row}+C{row}-N{row}-E{row}";
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 7])
            {
                // TotalSum in G is subtracted by D and added by the formula in column 19.
                r.Value = data.TotalSum.ToString("F2");
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 8])
            {
                // Cash in H feeds K (H/6) and is subtracted in Q.
                r.Value = data.Cash.ToString("F2");
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 9])
            {
                r.Value = data.Card.ToString("F2");
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 10])
            {
                // Credit in J is added in Q and in column 19.
                r.Value = data.Credit.ToString("F2");
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 11])
            {
                // The "0.00" format only controls how K is displayed. Excel still keeps the full
                // quotient.
                r.Style.Numberformat.Format = "0.00";
                // Divides the cash column by 6. For example, H=90 shows 15.00, and H=100 shows
                // 16.67 while 16.666… is stored.
                r.Formula = $"H{row}/6";
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 12])
            {
                // Adds up the cash, card and credit returns in columns M, N and O of this row.
                r.Formula = $"M{row}+N{row}+O{row}";
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 13])
            {
                // ReturnCash in M is read only by the sum in L.
                r.Value = data.ReturnCash.ToString("F2");
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 14])
            {
                // ReturnCard in N is read by L, and it is subtracted in D, F and R.
                r.Value = data.ReturnCard.ToString("F2");
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 15])
            {
                // ReturnCredit in O is read by L and is subtracted in column 19.
                r.Value = data.ReturnCredit.ToString("F2");
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 16])
            {
                // Column 16 sits under the "Примечание" title and is left without a value for manual
                // notes, so the formula in column 19 reads it as zero.
                r.Value = null;
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 17])
            {
                // With I=100, J=40 and H=130, the result is 100+40-130 = 10.
                r.Formula = $"I{row}+J{row}-H{row}";
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 18])
            {
                // Mixes this row and the next one. At row 5 with I5=100, N5=5 and E6=30, R5 =
                // 100-5-30 = 65. On the last row E is blank, so R5 is just I5-N5.
                r.Formula = $"I{row}-N{row}-E{row + 1}";
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 19])
            {
                // Check column that combines J, O, P and G of this row. P is the note column 16.
                r.Formula = $"J{row}-O{row}-P{row}+G{row}";
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 20])
            {
                // No formula in this method reads columns 20 to 31, so from here on the cells are
                // copied values only.
                r.Value = data.SaleReceiptCount.ToString();
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 21])
            {
                r.Value = data.SaleCount.ToString();
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 22])
            {
                // The same "F2" text formatting as the money columns above, so the decimal
                // separator follows the current culture.
                r.Value = data.SaleStornoSum.ToString("F2");
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 23])
            {
                r.Value = data.SaleDiscount.ToString("F2");
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 24])
            {
                // ISSale is written to column 24, under the "Продажи ИМ" title.
                r.Value = data.ISSale.ToString("F2");
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 25])
            {
                // Counts are written with plain ToString() and no decimal places.
                r.Value = data.ReturnReceiptCount.ToString();
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 26])
            {
                r.Value = data.ReturnArticleCount.ToString();
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 27])
            {
                // Columns 27 to 30 use the same "F2" text formatting.
                r.Value = data.ReturnStornoSum.ToString("F2");
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 28])
            {
                r.Value = data.ReturnDiscount.ToString("F2");
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 29])
            {
                r.Value = data.ReturnTax.ToString("F2");
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 30])
            {
                // CashInBox goes in column 30, under the four-line title about cash at the end of
                // the day.
                r.Value = data.CashInBox.ToString("F2");
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            using (var r = sheet.Cells[row, 31])
            {
                // FN is assigned as it is, without ToString or formatting, so the cell keeps
                // whatever value type the record holds.
                r.Value = data.FN;
                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
        }

        /// <summary>
        /// Writes the 31 titles into row 1, one block per column in left-to-right order. A block's
        /// position alone decides its column number, so adding, removing or moving a block shifts
        /// every later title away from the cells that AddRow writes.
        /// </summary>
        public static void AddHeader(ExcelWorksheet sheet)
        {
            // The row stays at 1 throughout. The column starts at 1 and is advanced once at the
            // end of each block.
            int r = 1;
            int c = 1;

            {
                using (var cell = sheet.Cells[r, c])
                {
                    cell.Value = "Дата";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    // Only the first two titles sit at the bottom of their cells; every later
                    // title is centred vertically.
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Bottom;
                    // The red font marks titles of columns that AddRow fills from the record,
                    // apart from 11, 12 and 16, which stay black.
                    cell.Style.Font.Color.SetColor(Color.Red);
                    cell.Style.Font.Bold = true;
                    // EPPlus needs a fill pattern before it accepts a background colour, so the
                    // pattern is set ahead of the colour in every block.
                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.Gray);
                    // The width is set while c still points at this title's column, before the
                    // increment below.
                    sheet.Column(c).Width = 12;
                    // Advancing here makes the next block write column 2. After the last block, c
                    // ends at 32 and is not used again.
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    cell.Value = "№ звіту";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Bottom;
                    cell.Style.Font.Color.SetColor(Color.Red);
                    cell.Style.Font.Bold = true;
                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.Gray);
                    sheet.Column(c).Width = 12;
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    // Wrapping is turned on so that the \r\n inside the title shows as a line
                    // break instead of one long line in a 12-wide column.
                    cell.Style.WrapText = true;
                    cell.Value = "Службове\r\nВнесення";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Font.Color.SetColor(Color.Red);
                    cell.Style.Font.Bold = true;
                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.Gray);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    cell.Style.WrapText = true;
                    // Title for column 4 (D), the formula column. Orange fill with no red font
                    // marks check columns here and in blocks 6, 17 and 18.
                    cell.Value = "Проверка\r\nВнесення";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Font.Bold = true;
                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.Orange);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    cell.Style.WrapText = true;
                    // Title for column 5 (E), which MoneyOut fills. The R formula of the row above
                    // reads this column too.
                    cell.Value = "Службова\r\nвидача";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Font.Color.SetColor(Color.Red);
                    cell.Style.Font.Bold = true;
                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.Gray);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    cell.Style.WrapText = true;
                    // Title for column 6 (F), which holds the I+C-N-E formula.
                    cell.Value = "Проверка\r\nвидачі";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Font.Bold = true;
                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.Orange);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    // Title for column 7 (G), which TotalSum fills.
                    cell.Value = "Заг.сума";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Font.Color.SetColor(Color.Red);
                    cell.Style.Font.Bold = true;
                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.Gray);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    // Title for column 8 (H), the Cash value that the K formula divides by 6.
                    cell.Value = "Готівка";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Font.Color.SetColor(Color.Red);
                    cell.Style.Font.Bold = true;
                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.Gray);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    cell.Value = "Картка";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Font.Color.SetColor(Color.Red);
                    cell.Style.Font.Bold = true;
                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.Gray);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    cell.Value = "Кредит";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Font.Color.SetColor(Color.Red);
                    cell.Style.Font.Bold = true;
                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.Gray);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    // Title for column 11 (K), which holds H/6 shown with two decimals. It is bold
                    // but not red because AddRow writes a formula there.
                    cell.Value = "НДС";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Font.Bold = true;
                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.Gray);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    // Title of column 12, which AddRow fills with the sum M+N+O.
                    cell.Value = "Возвраты";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Font.Bold = true;
                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.Gray);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    cell.Style.WrapText = true;
                    // Titles for columns 13 to 15 (M, N, O) take the three return amounts summed
                    // in L.
                    cell.Value = "Повернені\r\n(Наличка)";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Font.Color.SetColor(Color.Red);
                    cell.Style.Font.Bold = true;
                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.Gray);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    cell.Style.WrapText = true;
                    cell.Value = "Повернені\r\n(Картка)";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Font.Color.SetColor(Color.Red);
                    cell.Style.Font.Bold = true;
                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.Gray);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    cell.Style.WrapText = true;
                    cell.Value = "Повернені\r\n(Кредит)";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Font.Color.SetColor(Color.Red);
                    cell.Style.Font.Bold = true;
                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.Gray);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    // Title for column 16 (P). It is not red because AddRow leaves that cell
                    // without a value.
                    cell.Value = "Примечание";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Font.Bold = true;
                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.Gray);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    // Title for column 17 (Q), which holds I+J-H.
                    cell.Value = "Проверка";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Font.Bold = true;
                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.Orange);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    // Same title again for column 18 (R), which holds I-N minus E of the next row.
                    cell.Value = "Проверка";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Font.Bold = true;
                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.Orange);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    // Title for column 19 (S), where AddRow puts J-O-P+G. From this block to the
                    // last, the fill is light green and the font is neither bold nor red.
                    cell.Value = "Банк";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.LightGreen);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    cell.Style.WrapText = true;
                    // Title for column 20 (T), the first of the plain copied counts and sums that
                    // run through column 31.
                    cell.Value = "К-во\r\nпродажных\r\nчеков";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.LightGreen);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    cell.Style.WrapText = true;
                    cell.Value = "К-во\r\nпродаж";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.LightGreen);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    cell.Value = "Аннулировано";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.LightGreen);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    cell.Style.WrapText = true;
                    cell.Value = "Скидка\r\nот продаж";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.LightGreen);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    cell.Value = "Продажи ИМ";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.LightGreen);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    cell.Style.WrapText = true;
                    cell.Value = "К-во\r\nвозвратных\r\nчеков";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.LightGreen);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    cell.Style.WrapText = true;
                    // The width is set after the alignment in this block, but it still applies to
                    // column c because the increment only comes at the end.
                    cell.Value = "К-во\r\nартикулов\r\nпо возвратам";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                    sheet.Column(c).Width = 12;

                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.LightGreen);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    cell.Style.WrapText = true;
                    cell.Value = "Аннулировано\r\n(возвратов)";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    sheet.Column(c).Width = 12;

                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.LightGreen);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    cell.Style.WrapText = true;
                    cell.Value = "Скидка\r\nпо возвратам";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                    sheet.Column(c).Width = 12;

                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.LightGreen);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    cell.Style.WrapText = true;
                    cell.Value = "Налог\r\nпо возвратам";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                    sheet.Column(c).Width = 12;

                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.LightGreen);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    cell.Style.WrapText = true;
                    // A four-line title. With wrapping on, it may need a taller header row,
                    // because the width is fixed at 12 like all the others.
                    cell.Value = "Наличка в\r\nсейфе\r\nна конец\r\nраб. дня";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                    sheet.Column(c).Width = 12;

                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.LightGreen);
                    c++;
                }
            }
            {
                using (var cell = sheet.Cells[r, c])
                {
                    // Title for column 31 (AE), the last one, which AddRow fills with FN
                    // unformatted.
                    cell.Value = "ФН";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                    sheet.Column(c).Width = 12;

                    cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.LightGreen);
                    c++;
                }
            }
        }
    }
}
