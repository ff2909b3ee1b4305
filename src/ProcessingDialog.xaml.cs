/*
 * Waiting window that polls the given shops every 2 seconds and closes itself as soon as none of
 * them has Completed set to false.
 */
using ReportGetterApp.Exchanger;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ReportGetterApp
{ /// <summary>
  /// Логика взаимодействия для ProcessingDialog.xaml
  /// </summary>

    public partial class ProcessingDialog : Window
    {
        private List<ShopController> shops;
        private System.Timers.Timer timer = new System.Timers.Timer();

        public ProcessingDialog(List<ShopController> shops)
        {
            InitializeComponent();
            timer.Interval = 2000;
            timer.Elapsed += Timer_Elapsed;
            // Disposing the timer when the window closes stops further Elapsed callbacks on a
            // window that is gone.
            Closed += (s, e) => timer.Dispose();
            this.shops = shops;
            timer.Start();
        }

        /// <summary>
        /// Elapsed fires off the UI thread, so Close is sent through the application dispatcher. An
        /// empty shops list closes the dialog at the first tick.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (shops.Where(s => s.Completed == false).Count() == 0)
            {
                App.Current.Dispatcher.Invoke(() => { Close(); });
            }
        }
    }
}
