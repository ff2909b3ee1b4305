/*
 * Settings tab view; when isEnabled is false, WPF disables all of its child controls too.
 */
using System.Windows.Controls;

namespace ReportGetterApp.SettingsTab
{
    public partial class SettingsView : UserControl
    {
        public SettingsView(bool isEnabled)
        {
            InitializeComponent();
            IsEnabled = isEnabled;
            DataContext = new SettingsViewModel(this);
        }
    }
}
