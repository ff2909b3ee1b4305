/*
 * Fetches a range of Z-reports from one cash register over TCP, parses each into a Z_Info and
 * writes them as rows of an Excel workbook in the configured directory. The workbook can then be
 * uploaded to Google Drive. GetReport drives the flow: ReadReports opens the connection, sends the
 * date range and splits the reply into reports. Parse maps each ReceiptParser property onto a
 * Z_Info field. The reports are then written one row each through ExcelBuilderBase.
 */
using System;
using OfficeOpenXml;
using GoogleDocLib;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace ReportGetterApp
{
    class ReportGetter
    {
        RRO_Info RRO;
        public ReportGetter(RRO_Info RRO, DateTime dt1, DateTime dt2)
        {
            this.RRO = RRO;
        }

        /// <summary>
        /// The workbook that the last GetReport saved.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Builds the whole workbook in memory and saves it once after all rows are added, then
        /// records the file path in FileName before any upload.
        /// </summary>
        public void GetReport(RRO_Info RRO, DateTime dt1, DateTime dt2)
        {
            var log = new Log(RRO.Shop + "_" + RRO.Name);
            var reports = ReadReports(RRO, dt1, dt2);
            Directory.CreateDirectory(Config.GetDirectory());
            // The file name combines shop, register name and both dates as dd.MM.yyyy, all joined
            // by underscores.
            FileName = Path.Combine(Config.GetDirectory(), $"{RRO.Shop}_{RRO.Name}_{dt1:dd.MM.yyyy}_{dt2:dd.MM.yyyy}.xlsx");
            using (var package = new ExcelPackage())
            {
                var sheet = package.Workbook.Worksheets.Add(RRO.Name);
                ExcelBuilderBase.AddHeader(sheet);
                // Data rows start at row 2, below the header, and follow the order in which the
                // register sent the reports.
                int row = 2;
                foreach (var report in reports)
                {
                    ExcelBuilderBase.AddRow(sheet, report, row++, Config.GetShowMessage(), log);
                }
                package.SaveAs(new FileInfo(FileName));
            }
            log.Write($"Збережено звітів: {reports.Count} у {FileName}");
            // File type 1 also uploads the saved workbook under the configured Google login. Other
            // values leave it local only.
            if (Config.GetFileType() == 1)
            {
                GoogleDrive.Upload(Config.GetGoogleLogin(), FileName);
                log.Write("Завантажено для " + Config.GetGoogleLogin());
            }
        }

        /// <summary>
        /// Asks the register for the Z-reports of the dates, inclusive, and parses each of them.
        /// The register answers with the text of each report followed by one empty line.
        /// </summary>
        internal List<Z_Info> ReadReports(RRO_Info RRO, DateTime dt1, DateTime dt2)
        {
            var reports = new List<Z_Info>();
            using (var client = new TcpClient(RRO.IP, RRO.Port))
            using (var reader = new StreamReader(client.GetStream(), Encoding.UTF8))
            {
                // The request is a single line: both dates as dd.MM.yyyy, separated by a space and
                // ended by \n.
                var request = Encoding.UTF8.GetBytes($"{dt1:dd.MM.yyyy} {dt2:dd.MM.yyyy}\n");
                client.GetStream().Write(request, 0, request.Length);
                var lines = new List<string>();
                string line;
                // A report is parsed only when an empty line follows it. Repeated empty lines are
                // skipped because lines is empty at that point. The loop ends when the register
                // closes the stream.
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length > 0)
                    {
                        lines.Add(line);
                    }
                    else if (lines.Count > 0)
                    {
                        reports.Add(Parse(new ReceiptParser(lines)));
                        lines = new List<string>();
                    }
                }
            }
            return reports;
        }

        /// <summary>
        /// Each property read here runs its own search over the report lines, and the ones that can
        /// throw (Date, Number and the "last value" lookups) abort the whole ReadReports call.
        /// </summary>
        private static Z_Info Parse(ReceiptParser parser)
        {
            return new Z_Info(parser.SN)
            {
                DateTime = parser.Date,
                Number = parser.Number,
                MoneyIn = parser.MoneyIn,
                MoneyOut = parser.MoneyOut,
                TotalSum = parser.TotalSum,
                Cash = parser.CashSum,
                Card = parser.CardSum,
                Credit = parser.CreditSum,
                ReturnCash = parser.RetCashSum,
                ReturnCard = parser.RetCardSum,
                ReturnCredit = parser.RetCreditSum,
                SaleReceiptCount = parser.SaleReceiptCount,
                SaleCount = parser.SaleCount,
                SaleStornoSum = parser.StornoSale,
                SaleDiscount = parser.SaleDiscount,
                ReturnReceiptCount = parser.ReturnReceiptCount,
                ReturnArticleCount = parser.ReturnArticlesCount,
                ReturnStornoSum = parser.StornoReturn,
                ReturnDiscount = parser.ReturnDiscount,
                ReturnTax = parser.ReturnTax,
                CashInBox = parser.CashInBox,
                FN = parser.FN
            };
        }
    }
}
