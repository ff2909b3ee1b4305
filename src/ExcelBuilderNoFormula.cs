using System.Linq;
using OfficeOpenXml;

namespace ReportGetterApp
{
    /// <summary>
    /// Format 2: the layout of MSportExcelBuilder with its formula cells left empty.
    /// </summary>
    class ExcelBuilderNoFormula
    {
        public static void AddRow(ExcelWorksheet sheet, Z_Info data, int row)
        {
            MSportExcelBuilder.AddRow(sheet, data, row);
            // Setting a value drops the cell's formula and keeps its style.
            foreach (var cell in sheet.Cells[row, 1, row, 31].Where(c => !string.IsNullOrEmpty(c.Formula)))
            {
                cell.Value = null;
            }
        }

        public static void AddHeader(ExcelWorksheet sheet)
        {
            MSportExcelBuilder.AddHeader(sheet);
        }
    }
}
