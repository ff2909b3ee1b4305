/*
 * Runs the program's jobs against a register served on the loopback by RroDevice.Program from
 * journal.txt, with a temporary report folder. xUnit builds a new Jobs for each test, so each test
 * gets its own listener on a free port and its own GUID folder, and Dispose stops the listener.
 * Most tests first write and reload a full config.xml through Configure, since the settings are
 * static and shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ReportGetterApp;
using ReportGetterApp.Exchanger;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ReportGetterApp.Tests
{
    /// <summary>
    /// The settings are static and kept in config.xml beside the tests, so the tests run one by one.
    /// </summary>
    public class Jobs : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port, read back through Port.
        /// </summary>
        private readonly TcpListener register = RroDevice.Program.Start(0, Path.Combine(AppContext.BaseDirectory, "journal.txt"));
        /// <summary>
        /// Only the path is made here; the folder appears when a report is written, which the
        /// schedule test checks.
        /// </summary>
        private readonly string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public void Dispose()
        {
            // Stopping the listener makes the accept loop throw, and its thread returns.
            register.Stop();
        }

        /// <summary>
        /// All registers share Shop1, so StartAll puts them in one controller.
        /// </summary>
        private RRO_Info Register(string name, int port, DateTime syncDate) => new RRO_Info()
        {
            Shop = "Shop1", Name = name, IP = "127.0.0.1", Port = port, IsActive = true, SyncDate = syncDate
        };

        private int Port => ((IPEndPoint)register.LocalEndpoint).Port;

        /// <summary>
        /// Binds a free port and releases it at once, so a connection to it finds no listener.
        /// </summary>
        private static int ClosedPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private GeneralSettings Settings(int fileType = 0) => new GeneralSettings()
        {
            Directory = directory, Period = 60, TimeToStart = new TimeSpan(8, 0, 0), TimeToStop = new TimeSpan(22, 0, 0),
            EmailSender = "shop@example.com", PasswordSender = "secret", EmailReceiver = "office@example.com",
            FileFormat = 1, FileType = fileType, GoogleLogin = "office", ShowMessage = false
        };

        /// <summary>
        /// Writes a whole new config.xml and requires that it loads back.
        /// </summary>
        private void Configure(GeneralSettings general, List<RRO_Info> rros)
        {
            Config.UpdateConfig(general, rros);
            Assert.True(Config.LoadDocument());
        }

        [Fact]
        public void Settings_written_come_back_through_the_getters()
        {
            var general = Settings(1);
            Configure(general, new List<RRO_Info>() { Register("Kasa1", 9100, new DateTime(2026, 3, 5)) });
            // Replaces only the RROs element, so the General values checked below still come from
            // UpdateConfig.
            Config.UpdateConfigRROs(new List<RRO_Info>() { Register("Kasa1", 9100, new DateTime(2026, 3, 5)), Register("Kasa2", 9101, new DateTime(2026, 4, 6)) });
            Assert.True(Config.LoadDocument());

            Assert.Equal(directory, Config.GetDirectory());
            Assert.Equal(60, Config.GetPeriod());
            Assert.Equal(new TimeSpan(8, 0, 0), Config.GetStartTime());
            Assert.Equal(new TimeSpan(22, 0, 0), Config.GetStopTime());
            Assert.Equal(("shop@example.com", "secret", "office@example.com"), (Config.GetSender(), Config.GetPass(), Config.GetReceiver()));
            Assert.Equal((1, 1, "office", false), (Config.GetFileFormat(), Config.GetFileType(), Config.GetGoogleLogin(), Config.GetShowMessage()));
            var rros = Config.GetRROs();
            Assert.Equal(new[] { "Kasa1", "Kasa2" }, rros.Select(r => r.Name));
            Assert.Equal(new DateTime(2026, 4, 6), rros[1].SyncDate);
            Assert.Equal(("Shop1", "127.0.0.1", 9101, true), (rros[1].Shop, rros[1].IP, rros[1].Port, rros[1].IsActive));
        }

        [Fact]
        public void A_broken_config_file_is_not_loaded()
        {
            Configure(Settings(), new List<RRO_Info>());
            var path = Path.Combine(AppContext.BaseDirectory, "config.xml");
            // Truncated XML fails in XDocument.Load.
            File.WriteAllText(path, "<Config><General><Period>60");
            Assert.False(Config.LoadDocument());
            // Well-formed, but GetPeriod's int.Parse rejects "soon" during the load.
            File.WriteAllText(path, "<Config><General><Period>soon</Period></General><RROs/></Config>");
            Assert.False(Config.LoadDocument());
        }

        [Fact]
        public void Reading_a_register_gives_the_reports_of_the_dates()
        {
            var rro = Register("Kasa1", Port, DateTime.Today);
            // The range covers two reports of journal.txt; their DateTime stays in the journal's
            // dd-MM-yyyy form.
            var reports = new ReportGetter(rro, new DateTime(2020, 3, 12), new DateTime(2020, 3, 13)).ReadReports(rro, new DateTime(2020, 3, 12), new DateTime(2020, 3, 13));

            Assert.Equal(new[] { "12-03-2020", "13-03-2020" }, reports.Select(r => r.DateTime));
            var z = reports[0];
            Assert.Equal((12, 500m, 200m, 1234.50m), (z.Number, z.MoneyIn, z.MoneyOut, z.TotalSum));
            Assert.Equal((1000m, 200m, 34.50m, 50m, 10m, 0m), (z.Cash, z.Card, z.Credit, z.ReturnCash, z.ReturnCard, z.ReturnCredit));
            Assert.Equal((15, 40, 15m, 5m, 0m), (z.SaleReceiptCount, z.SaleCount, z.SaleStornoSum, z.SaleDiscount, z.ISSale));
            Assert.Equal((2, 3, 5m, 1.50m, 10m, 1300m), (z.ReturnReceiptCount, z.ReturnArticleCount, z.ReturnStornoSum, z.ReturnDiscount, z.ReturnTax, z.CashInBox));
            Assert.Equal(("3000123456", "КП1234567"), (z.FN, z.SN));
            Assert.Equal((13, 300m), (reports[1].Number, reports[1].MoneyOut));
        }

        [Fact]
        public void A_register_that_cannot_be_reached_is_logged_and_its_shop_completes()
        {
            Configure(Settings(), new List<RRO_Info>());
            // A GUID name makes the log line unique, since the general log keeps lines from
            // earlier runs.
            var name = Guid.NewGuid().ToString();
            var shop = ShopController.StartAll(new List<RRO_Info>() { Register(name, ClosedPort(), DateTime.Today) }, r => DateTime.Today, DateTime.Today).Single();
            WaitFor(shop);

            Assert.Empty(shop.Read);
            // ShopController logs the shop and the name, separated by a space, before the error
            // message.
            Assert.Contains("Shop1 " + name, File.ReadAllText(Log.General.FilePath));
        }

        [Fact]
        public void The_report_file_is_saved_and_uploaded_with_FileType_1()
        {
            Configure(Settings(1), new List<RRO_Info>());
            // SetClientSecret copies this file; without it the upload throws.
            var secret = Path.Combine(directory, "secret.json");
            Directory.CreateDirectory(directory);
            File.WriteAllText(secret, "{}");
            GoogleDocLib.GoogleDrive.SetClientSecret(secret);
            var rro = Register("Kasa1", Port, DateTime.Today);
            var getter = new ReportGetter(rro, new DateTime(2021, 1, 1), new DateTime(2021, 1, 31));
            getter.GetReport(rro, new DateTime(2021, 1, 1), new DateTime(2021, 1, 31));

            Assert.Equal(Path.Combine(directory, "Shop1_Kasa1_01.01.2021_31.01.2021.xlsx"), getter.FileName);
            using (var package = new OfficeOpenXml.ExcelPackage(new FileInfo(getter.FileName)))
            {
                var sheet = package.Workbook.Worksheets.First();
                // Row 1 is a 31-column header running from Дата to ФН.
                Assert.Equal(("Дата", "ФН"), (sheet.Cells[1, 1].Text, sheet.Cells[1, 31].Text));
                Assert.Equal("", sheet.Cells[2, 1].Text);
            }
            // The upload lands under the GoogleLogin value, office, beside the tests.
            Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, "GoogleDrive", "office", Path.GetFileName(getter.FileName))));
        }

        [Fact]
        public void The_schedule_reads_within_its_hours_and_moves_the_sync_date_of_registers_read()
        {
            var synced = new DateTime(2026, 1, 1);
            Configure(Settings(), new List<RRO_Info>() { Register("Kasa1", Port, synced), Register("Unreachable", ClosedPort(), synced) });

            // 23:00 is past TimeToStop 22:00, so RunSchedule returns before reading: the dates
            // stay unchanged and no folder is made.
            MainWindowViewModel.RunSchedule(DateTime.Today.AddHours(23));
            Assert.All(Config.GetRROs(), r => Assert.Equal(synced, r.SyncDate));
            Assert.False(Directory.Exists(directory));

            // Noon lies within 8:00 to 22:00: Kasa1 is read and gets today, and Unreachable fails
            // and keeps its date; a failing mail is caught after the config is already saved.
            MainWindowViewModel.RunSchedule(DateTime.Today.AddHours(12));
            // Reloads from disk to show that the new dates were written to the file.
            Config.LoadDocument();
            Assert.Equal(new[] { DateTime.Today, synced }, Config.GetRROs().Select(r => r.SyncDate));
            // The file name runs from the register's SyncDate to today.
            Assert.True(File.Exists(Path.Combine(directory, $"Shop1_Kasa1_01.01.2026_{DateTime.Today:dd.MM.yyyy}.xlsx")));
        }

        private static void WaitFor(ShopController shop)
        {
            // At most 100 waits of 100 ms, ten seconds in all.
            for (int i = 0; i < 100 && !shop.Completed; i++)
                System.Threading.Thread.Sleep(100);
            Assert.True(shop.Completed);
        }
    }
}
