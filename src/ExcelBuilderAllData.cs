/*
 * Writes Z_Info records to a worksheet by reflection: row 1 holds the property names and each data
 * row the values, one property per column, with every cell centred.
 */
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace ReportGetterApp
{
    /// <summary>
    /// Format 3: one column for each Z_Info property, in declaration order, titled with its name.
    /// </summary>
    class ExcelBuilderAllData
    {
        public static void AddRow(ExcelWorksheet sheet, Z_Info data, int row)
        {
            // Column c holds property c-1, the same index AddHeader uses for the name, so each
            // value sits under its name.
            var properties = typeof(Z_Info).GetProperties();
            for (int c = 1; c <= properties.Length; c++)
            {
                SetCell(sheet.Cells[row, c], properties[c - 1].GetValue(data));
            }
        }

        public static void AddHeader(ExcelWorksheet sheet)
        {
            var properties = typeof(Z_Info).GetProperties();
            for (int c = 1; c <= properties.Length; c++)
            {
                SetCell(sheet.Cells[1, c], properties[c - 1].Name);
                sheet.Column(c).Width = 12;
            }
        }

        private static void SetCell(ExcelRange cell, object value)
        {
            cell.Value = value;
            cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
        }
    }
}
