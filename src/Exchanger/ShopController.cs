using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ReportGetterApp.Exchanger
{
    /// <summary>
    /// Reads the registers of one shop, one after another, on a background thread. A register
    /// that fails is logged and the others go on; Completed becomes true when all are done.
    /// </summary>
    public class ShopController
    {
        private readonly List<RRO_Info> rros;
        private readonly Func<RRO_Info, DateTime> from;
        private readonly DateTime to;

        public bool Completed { get; private set; }

        /// <summary>
        /// The registers read without a failure.
        /// </summary>
        internal List<RRO_Info> Read { get; } = new List<RRO_Info>();

        /// <summary>
        /// The report files written.
        /// </summary>
        internal List<string> Files { get; } = new List<string>();

        internal ShopController(List<RRO_Info> rros, Func<RRO_Info, DateTime> from, DateTime to)
        {
            this.rros = rros;
            this.from = from;
            this.to = to;
        }

        /// <summary>
        /// Starts one controller for each shop of the active registers, reading each register
        /// from the date that from gives for it up to to.
        /// </summary>
        internal static List<ShopController> StartAll(List<RRO_Info> rros, Func<RRO_Info, DateTime> from, DateTime to)
        {
            var shops = rros.Where(r => r.IsActive).GroupBy(r => r.Shop).Select(g => new ShopController(g.ToList(), from, to)).ToList();
            shops.ForEach(s => s.Start());
            return shops;
        }

        public void Start()
        {
            new Thread(ReadAll) { IsBackground = true }.Start();
        }

        private void ReadAll()
        {
            foreach (var rro in rros)
            {
                try
                {
                    var getter = new ReportGetter(rro, from(rro), to);
                    getter.GetReport(rro, from(rro), to);
                    Read.Add(rro);
                    Files.Add(getter.FileName);
                }
                catch (Exception ex)
                {
                    Log.General.Write($"Помилка отримання звітів {rro.Shop} {rro.Name}: {ex.Message}");
                }
            }
            Completed = true;
        }
    }
}
