/*
 * Edit window for one register, which defaults to null; its view model stays in model for callers
 * to read.
 */
using System.Windows;

namespace ReportGetterApp.SettingsTab
{
    public partial class EditRROView : Window
    {
        internal EditRROViewModel model;

        public EditRROView(RRO_Info rro = null)
        {
            InitializeComponent();
            model = new EditRROViewModel(this, rro);
            DataContext = model;
        }
    }
}
