using System;

namespace ReportGetterApp
{
    /// <summary>
    /// One cash register: the shop it stands in, its name, its network address and the date from
    /// which the next scheduled run reads its reports.
    /// </summary>
    public class RRO_Info
    {
        public string Shop { get; set; }
        public string Name { get; set; }
        public string IP { get; set; }
        public int Port { get; set; }
        public RRO_MODEL Model { get; set; }
        public bool IsActive { get; set; }
        public DateTime SyncDate { get; set; } = DateTime.Today;
    }

    /// <summary>
    /// The kinds of register the program can read; each answers with the text of its Z-reports.
    /// </summary>
    public enum RRO_MODEL
    {
        TextJournal
    }
}
