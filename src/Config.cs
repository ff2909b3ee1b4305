/*
 * Holds config.xml as an XDocument in memory: LoadDocument parses the file and also parses every
 * typed setting, so a bad value fails the load instead of a later getter, and the getters then
 * re-read that cached document on each call. UpdateConfig builds a whole new document and
 * UpdateConfigRROs swaps only the RROs element; both go through Save, which writes the file and
 * then replaces the cache.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ReportGetterApp
{
    /// <summary>
    /// The settings in config.xml beside the exe: the general settings and the registers.
    /// LoadDocument reads the file; the getters read what was loaded last.
    /// </summary>
    static class Config
    {
        /// <summary>
        /// Shared by RROsElement and GetRROs so a written SyncDate parses back; a date in another
        /// order or with other separators fails ParseExact.
        /// </summary>
        private const string DateFormat = "dd.MM.yyyy";
        private static readonly string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.xml");
        /// <summary>
        /// Guards Save and UpdateConfigRROs; the lock is re-entrant, so Save can take it again
        /// inside UpdateConfigRROs.
        /// </summary>
        private static readonly object sync = new object();
        /// <summary>
        /// Null until LoadDocument or Save succeeds; every getter throws before then.
        /// </summary>
        private static XDocument document;

        /// <summary>
        /// Reads config.xml and every setting in it; a missing or broken file keeps what was
        /// loaded before and gives false.
        /// </summary>
        public static bool LoadDocument()
        {
            var previous = document;
            try
            {
                // The values returned below are thrown away; each call only proves its setting
                // parses, e.g. a Period of "soon" makes int.Parse throw and the load fails.
                document = XDocument.Load(path);
                GetRROs();
                GetPeriod();
                GetStartTime();
                GetStopTime();
                GetFileFormat();
                GetFileType();
                GetShowMessage();
                return true;
            }
            catch (Exception ex)
            {
                document = previous;
                Log.General.Write("Помилка завантаження налаштувань: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// A missing General child gives an empty string, which the numeric, time and bool getters
        /// then reject with a FormatException.
        /// </summary>
        private static string Get(string name) => document.Root.Element("General").Element(name)?.Value ?? "";

        public static string GetDirectory() => Get("Directory");
        public static int GetPeriod() => int.Parse(Get("Period"));
        public static TimeSpan GetStartTime() => TimeSpan.Parse(Get("TimeToStart"));
        public static TimeSpan GetStopTime() => TimeSpan.Parse(Get("TimeToStop"));
        public static string GetSender() => Get("EmailSender");
        public static string GetPass() => Get("PasswordSender");
        public static string GetReceiver() => Get("EmailReceiver");
        public static int GetFileFormat() => int.Parse(Get("FileFormat"));
        public static int GetFileType() => int.Parse(Get("FileType"));
        public static string GetGoogleLogin() => Get("GoogleLogin");
        public static bool GetShowMessage() => bool.Parse(Get("ShowMessage"));

        /// <summary>
        /// Builds new RRO_Info objects on every call, so changing them leaves the document as it is
        /// until UpdateConfigRROs; a missing Port, IsActive or Model attribute throws.
        /// </summary>
        public static List<RRO_Info> GetRROs()
        {
            return document.Root.Element("RROs").Elements("RRO").Select(e => new RRO_Info()
            {
                Shop = (string)e.Attribute("Shop"),
                Name = (string)e.Attribute("Name"),
                IP = (string)e.Attribute("IP"),
                Port = (int)e.Attribute("Port"),
                Model = (RRO_MODEL)Enum.Parse(typeof(RRO_MODEL), (string)e.Attribute("Model")),
                IsActive = (bool)e.Attribute("IsActive"),
                SyncDate = DateTime.ParseExact((string)e.Attribute("SyncDate"), DateFormat, CultureInfo.InvariantCulture)
            }).ToList();
        }

        public static void UpdateConfig(GeneralSettings general, List<RRO_Info> rros)
        {
            // TimeSpan.ToString writes the hh:mm:ss form that TimeSpan.Parse reads back, and the
            // bool is written as true or false, which bool.Parse accepts.
            var settings = new XElement("General",
                new XElement("Directory", general.Directory),
                new XElement("Period", general.Period),
                new XElement("TimeToStart", general.TimeToStart.ToString()),
                new XElement("TimeToStop", general.TimeToStop.ToString()),
                new XElement("EmailSender", general.EmailSender),
                new XElement("PasswordSender", general.PasswordSender),
                new XElement("EmailReceiver", general.EmailReceiver),
                new XElement("FileFormat", general.FileFormat),
                new XElement("FileType", general.FileType),
                new XElement("GoogleLogin", general.GoogleLogin),
                new XElement("ShowMessage", general.ShowMessage));
            // Replaces the whole file, so anything else in config.xml is lost.
            Save(new XDocument(new XElement("Config", settings, RROsElement(rros))));
        }

        public static void UpdateConfigRROs(List<RRO_Info> rros)
        {
            lock (sync)
            {
                // Edits the cached document in place and keeps General as loaded; needs a loaded
                // document that has an RROs element.
                document.Root.Element("RROs").ReplaceWith(RROsElement(rros));
                Save(document);
            }
        }

        private static XElement RROsElement(List<RRO_Info> rros)
        {
            // Model is written by its enum name, which Enum.Parse in GetRROs reads back.
            return new XElement("RROs", rros.Select(r => new XElement("RRO",
                new XAttribute("Shop", r.Shop),
                new XAttribute("Name", r.Name),
                new XAttribute("IP", r.IP),
                new XAttribute("Port", r.Port),
                new XAttribute("Model", r.Model),
                new XAttribute("IsActive", r.IsActive),
                new XAttribute("SyncDate", r.SyncDate.ToString(DateFormat, CultureInfo.InvariantCulture)))));
        }

        private static void Save(XDocument changed)
        {
            lock (sync)
            {
                // The cache is replaced only after the write returns, so a failed write keeps a
                // new document from UpdateConfig out of memory.
                changed.Save(path);
                document = changed;
            }
        }
    }
}
