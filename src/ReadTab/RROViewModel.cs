using System;
using System.Windows.Input;
using ReportGetterApp.Exchanger;

namespace ReportGetterApp.ReadTab
{
    /// <summary>
    /// The read tab: reads every active register for the chosen dates while ProcessingDialog waits.
    /// </summary>
    class RROViewModel : ViewModelBase
    {
        public ICommand ReadCommand { get; set; }

        public RROViewModel()
        {
            ReadCommand = new RelayCommand(s => ReadMethod());
        }

        public DateTime DateFrom { get; set; } = DateTime.Today;
        public DateTime DateTo { get; set; } = DateTime.Today;

        private void ReadMethod()
        {
            var shops = ShopController.StartAll(Config.GetRROs(), rro => DateFrom, DateTo);
            new ProcessingDialog(shops).ShowDialog();
        }
    }
}
