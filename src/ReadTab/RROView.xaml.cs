/*
 * Read tab view; SetViewModel enables or disables it and attaches a fresh RROViewModel, resetting
 * both dates to today.
 */
using System.Windows.Controls;

namespace ReportGetterApp.ReadTab
{
    public partial class RROView : UserControl
    {
        public RROView()
        {
            InitializeComponent();
        }

        public void SetViewModel(bool isEnabled)
        {
            IsEnabled = isEnabled;
            DataContext = new RROViewModel();
        }
    }
}
