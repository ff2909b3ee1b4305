using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Input;
using ReportGetterApp.Exchanger;

namespace ReportGetterApp
{
    /// <summary>
    /// Switches the tabs from the two top buttons and reads the registers on a schedule.
    /// </summary>
    class MainWindowViewModel : ViewModelBase
    {
        private MainWindow window;
        private System.Timers.Timer timer;
        private bool running;

        public event Action<Button> ChangeMenuStyle;
        public ICommand MenuCommand { get; set; }

        public MainWindowViewModel(MainWindow window)
        {
            this.window = window;
            MenuCommand = new RelayCommand(s => MenuMethod(s as Button));
            timer = new System.Timers.Timer(Config.GetPeriod() * 60000);
            timer.Elapsed += Timer_Elapsed;
            timer.Start();
        }

        int selectedTab;
        public int SelectedTab
        {
            get => selectedTab;
            set
            {
                selectedTab = value;
                OnPropertyChanged("SelectedTab");
            }
        }

        private void MenuMethod(Button button)
        {
            SelectedTab = button == window.btn0 ? 0 : 1;
            ChangeMenuStyle?.Invoke(button);
        }

        /// <summary>
        /// A tick is skipped while an earlier scheduled run is still going.
        /// </summary>
        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (running)
                return;
            running = true;
            RunSchedule(DateTime.Now);
            running = false;
        }

        /// <summary>
        /// Between TimeToStart and TimeToStop, reads every active register from its SyncDate to
        /// today; each one read without a failure gets today as SyncDate, and the files written
        /// are mailed.
        /// </summary>
        internal static void RunSchedule(DateTime now)
        {
            if (now.TimeOfDay < Config.GetStartTime() || now.TimeOfDay > Config.GetStopTime())
                return;
            try
            {
                var rros = Config.GetRROs();
                var shops = ShopController.StartAll(rros, rro => rro.SyncDate, now.Date);
                while (shops.Any(s => !s.Completed))
                {
                    Thread.Sleep(500);
                }
                shops.SelectMany(s => s.Read).ToList().ForEach(rro => rro.SyncDate = now.Date);
                Config.UpdateConfigRROs(rros);
                var files = shops.SelectMany(s => s.Files).ToList();
                if (files.Count > 0)
                {
                    SendMail(files);
                }
            }
            catch (Exception ex)
            {
                Log.General.Write("Помилка запуску за розкладом: " + ex.Message);
            }
        }

        /// <summary>
        /// The SMTP server, port and SSL come from App.config (system.net/mailSettings).
        /// </summary>
        private static void SendMail(List<string> files)
        {
            using (var client = new SmtpClient())
            using (var mail = new MailMessage(Config.GetSender(), Config.GetReceiver(), "Z-звіти " + DateTime.Today.ToString("dd.MM.yyyy"), ""))
            {
                client.Credentials = new NetworkCredential(Config.GetSender(), Config.GetPass());
                files.ForEach(f => mail.Attachments.Add(new Attachment(f)));
                client.Send(mail);
            }
            Log.General.Write("Надіслано звітів: " + files.Count);
        }
    }
}
