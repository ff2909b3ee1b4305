using System;

namespace ReportGetterApp
{
    /// <summary>
    /// The general settings of config.xml, edited on the settings tab.
    /// </summary>
    class GeneralSettings
    {
        public string Directory { get; set; }
        /// <summary>
        /// Minutes between two ticks of the schedule.
        /// </summary>
        public int Period { get; set; }
        public TimeSpan TimeToStart { get; set; }
        public TimeSpan TimeToStop { get; set; }
        public string EmailSender { get; set; }
        public string PasswordSender { get; set; }
        public string EmailReceiver { get; set; }
        public int FileFormat { get; set; }
        public int FileType { get; set; }
        public string GoogleLogin { get; set; }
        public bool ShowMessage { get; set; }
    }
}
