/*
 * Hosts the main window. Once the window has loaded and the settings have been read, it wires up
 * the read tab, the settings tab and a view model. The view model's ChangeMenuStyle event restyles
 * the top menu buttons. If the settings fail to load, the user is warned and the window closes.
 */
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Windows.Media;
using System.Net.Mail;
using System.Windows.Media.Animation;
using System.Timers;

namespace ReportGetterApp
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    /// 

    public partial class MainWindow : Window
    {

        MainWindowViewModel model;
        public MainWindow()
        {
            InitializeComponent();
            Log.General.Write("Запуск програми!");
        }



        /// <summary>
        /// The tabs and the view model are built only after Config.LoadDocument succeeds. On
        /// failure, model stays null and the window closes.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (Config.LoadDocument())
            {
                (syncTab.Content as ReportGetterApp.ReadTab.RROView).SetViewModel(true);
                setTab.Content = new ReportGetterApp.SettingsTab.SettingsView(true);
                model = new MainWindowViewModel(this);
                this.DataContext = model;
                model.ChangeMenuStyle += (Button btn) => clearTopBtnsStyle(btn);
            }
            else
            {
                MessageBox.Show("Помилка завантаження налаштувань!\n Не можливо продовжувати роботу!", "Увага", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                this.Close();
            }

        }

        
        /// <summary>
        /// Resets every button in the given button's DockPanel to lightgray at height 40, then
        /// marks the given one with #89a3c6 at height 42. The foreach casts each child to Button,
        /// so the panel must hold only buttons.
        /// </summary>
        private void clearTopBtnsStyle(Button button)
        {
            if(button != null)
            {
                if(button.Parent is DockPanel)
                {
                    foreach(Button btn in (button.Parent as DockPanel).Children)
                    {
                        btn.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("lightgray");
                        btn.Height = 40;
                    }
                }
            }
            // A null button skips the reset above and reaches this block, where the empty catch
            // swallows the NullReferenceException, so the call does nothing.
            try
            {
                button.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#89a3c6");
                button.Height = 42;
            }
            catch
            {

            }
        }

       
    }
}
