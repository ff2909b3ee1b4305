/*
 * Backs the dialog that creates or edits one RRO_Info entry. Each bound property writes straight
 * through to _rro, so the object the caller passed in changes as soon as a field is set. The save
 * command checks the fields and closes with DialogResult true. The cancel command only closes,
 * which the caller's ShowDialog sees as a false result.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ReportGetterApp.SettingsTab
{
    class EditRROViewModel : ViewModelBase
    {
        private EditRROView window;
        public ICommand SaveCommand { get; set; }
        public ICommand CancelCommand { get; set; }

        /// <summary>
        /// This is the entry being edited, which the caller reads back after the dialog returns
        /// true; a blank one is created when none is passed.
        /// </summary>
        internal RRO_Info _rro { get; set; }

        public EditRROViewModel(EditRROView window, RRO_Info rro = null)
        {
            this.window = window;
            if (rro == null) _rro = new RRO_Info();
            else _rro = rro;

            SaveCommand = new RelayCommand((s) => SaveMethod());
            CancelCommand = new RelayCommand((s) => CancelMethod());
        }

        private void SaveMethod()
        {
            // All text fields must be non-empty, Model non-negative and Port non-zero before the
            // IP shape is checked.
            if ((string.IsNullOrEmpty(Name) || string.IsNullOrEmpty(Shop) || string.IsNullOrEmpty(IP) || Model < 0 || Port == 0))
            {
                MessageBox.Show("Заповніть всі поля!");
            }
            else if (IP.Where(s => s == '.').Count() != 3)
            {
                MessageBox.Show("Не корректна IP-адреса!");
            }

            else if (IP.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries).Count() != 4)
            {
                MessageBox.Show("Не корректна IP-адреса!");
            }
            else
            {
                window.DialogResult = true;
                window.Close();
            }
        }

        private void CancelMethod()
        {
            window.Close();
        }

        public string Shop
        {
            get => _rro.Shop;
            set
            {
                _rro.Shop = value;
                OnPropertyChanged("Shop");
            }
        }

        public string Name
        {
            get => _rro.Name;
            set
            {
                _rro.Name = value;
                OnPropertyChanged("Name");
            }
        }

        public string IP
        {
            get => _rro.IP;
            set
            {
                _rro.IP = value;
                OnPropertyChanged("IP");
            }
        }

        public int Port
        {
            get => _rro.Port;
            set
            {
                _rro.Port = value;
                OnPropertyChanged("Port");
            }
        }

        public int Model
        {
            // Model is cast to and from the RRO_MODEL enum on every get and set.
            get => (int)_rro.Model;
            set
            {
                _rro.Model = (RRO_MODEL)value;
                OnPropertyChanged("Model");
            }
        }

        public bool IsActive
        {
            get => _rro.IsActive;
            set
            {
                _rro.IsActive = value;
                OnPropertyChanged("IsActive");
            }
        }
    }
}
