/*
 * Drives the settings tab: it loads the general settings and the list of RRO entries from Config
 * and exposes them as bindable properties. Adding, copying, editing and deleting an entry open the
 * edit dialog where needed, and each one writes the RRO list to Config.UpdateConfigRROs straight
 * away. The general settings are stored only by the save command, which also stores the list and
 * then calls Config.LoadDocument. The password is moved by hand between the view's pwd box and
 * PasswordSender, once at construction and again at save.
 */
using GoogleDocLib;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ReportGetterApp.SettingsTab
{
    class SettingsViewModel : ViewModelBase
    {
        private SettingsView view;
        public ICommand AddItemCommand { get; set; }
        public ICommand CopyItemCommand { get; set; }
        public ICommand EditItemCommand { get; set; }
        public ICommand DeleteItemCommand { get; set; }
        public ICommand SaveCommand { get; set; }
        public ICommand SelectDirectoryCommand { get; set; }
        public ICommand SelectClientSecretCommand { get; set; }
        /// <summary>
        /// This is the working copy of all general settings; the properties below read and write
        /// it, and none of it reaches Config until SaveMethod runs.
        /// </summary>
        private GeneralSettings general { get; set; }

        /// <summary>
        /// This is the master list of entries; RROLst hands out references to these same objects.
        /// </summary>
        private List<RRO_Info> RRO_s { get; set; }

        public SettingsViewModel(SettingsView view)
        {
            this.view = view;
            AddItemCommand = new RelayCommand(s => AddItemMethod());
            CopyItemCommand = new RelayCommand(s => CopyItemMethod());
            EditItemCommand = new RelayCommand(s => EditItemMethod());
            DeleteItemCommand = new RelayCommand(s => DeleteItemMethod());
            SaveCommand = new RelayCommand(s => SaveMethod());
            SelectDirectoryCommand = new RelayCommand(s => SelectDirectoryMethod());
            SelectClientSecretCommand = new RelayCommand(s => SelectClientSecretMethod());
            general = new GeneralSettings()
            {
                Directory = Config.GetDirectory(),
                Period = Config.GetPeriod(),
                TimeToStart = Config.GetStartTime(),
                TimeToStop = Config.GetStopTime(),
                EmailSender = Config.GetSender(),
                EmailReceiver = Config.GetReceiver(),
                PasswordSender = Config.GetPass(),
                FileFormat = Config.GetFileFormat(),
                GoogleLogin = Config.GetGoogleLogin(),
                FileType = Config.GetFileType(),
                ShowMessage = Config.GetShowMessage()
            };
            RRO_s = Config.GetRROs();
            // These are assigned through the setters so the shown text is filtered and the
            // TimeSpan is parsed back in, just as for typed input.
            StartTime = general.TimeToStart.ToString();
            StopTime = general.TimeToStop.ToString();
            // The password box is set directly on the view rather than through a binding, and
            // SaveMethod reads it back the same way.
            view.pwd.Password = PasswordSender;
        }

        public RRO_Info SelectedRro { get; set; }

        /// <summary>
        /// Each get builds a fresh collection over the same RRO_Info objects, so raising RROLst
        /// makes the bound list show the current contents of RRO_s.
        /// </summary>
        public ObservableCollection<RRO_Info> RROLst
        {
            get => new ObservableCollection<RRO_Info>(RRO_s);
            set => RRO_s = value.ToList();
        }

        private void AddItemMethod()
        {
            EditRROView window = new EditRROView();
            // ShowDialog gives true only when the dialog's save passed its checks; a cancelled
            // dialog adds nothing, though the list is still rewritten to Config below.
            if (window.ShowDialog().Value)
            {
                RRO_s.Add(window.model._rro);
            }
            Config.UpdateConfigRROs(RROLst.ToList());
            OnPropertyChanged("RROLst");
        }

        private void CopyItemMethod()
        {
            if (SelectedRro != null)
            {
                RRO_Info rro = new RRO_Info()
                {
                    IP = SelectedRro.IP,
                    IsActive = SelectedRro.IsActive,
                    Name = SelectedRro.Name,
                    Port = SelectedRro.Port,
                    Shop = SelectedRro.Shop,
                    Model = SelectedRro.Model,
                    SyncDate = SelectedRro.SyncDate
                };

                // The dialog edits a copy of the selected entry, so the copy is added as a new
                // entry and the original stays as it was.
                EditRROView window = new EditRROView(rro);
                if (window.ShowDialog().Value)
                {
                    RRO_s.Add(window.model._rro);
                }
                Config.UpdateConfigRROs(RROLst.ToList());
                OnPropertyChanged("RROLst");
            }
        }

        private void EditItemMethod()
        {
            if (SelectedRro != null)
            {
                RRO_Info rro = new RRO_Info()
                {
                    IP = SelectedRro.IP,
                    IsActive = SelectedRro.IsActive,
                    Name = SelectedRro.Name,
                    Port = SelectedRro.Port,
                    Shop = SelectedRro.Shop,
                    SyncDate = SelectedRro.SyncDate,
                    Model = SelectedRro.Model
                };

                // The dialog edits this copy, so a cancelled edit leaves SelectedRro untouched.
                EditRROView window = new EditRROView(rro);
                if (window.ShowDialog().Value)
                {
                    // The fields are copied back onto the existing object instead of replacing it,
                    // so the same instance stays in RRO_s.
                    SelectedRro.IP = rro.IP;
                    SelectedRro.IsActive = rro.IsActive;
                    SelectedRro.Name = rro.Name;
                    SelectedRro.Port = rro.Port;
                    SelectedRro.Shop = rro.Shop;
                    SelectedRro.Model = rro.Model;
                    SelectedRro.SyncDate = rro.SyncDate;
                }
                Config.UpdateConfigRROs(RROLst.ToList());
                OnPropertyChanged("RROLst");
            }
        }

        private void DeleteItemMethod()
        {
            if (SelectedRro != null)
            {
                // Removing by reference works when SelectedRro is one of the objects handed out by
                // RROLst, since those are the same instances held in RRO_s.
                RRO_s.Remove(SelectedRro);

                Config.UpdateConfigRROs(RROLst.ToList());
                OnPropertyChanged("RROLst");
            }
        }

        private void SaveMethod()
        {
            // A blank report directory blocks the whole save, including the RRO list and the
            // password.
            if(string.IsNullOrEmpty(Directory))
            {
                MessageBox.Show("Вкажіть шлях для збереження звітів!");
            }
            else
            {
                // The password is taken from the view first so that the general settings written
                // just after include it.
                PasswordSender = view.pwd.Password;
                Config.UpdateConfig(general, RRO_s);
                Config.LoadDocument();
                // An empty property name signals that every property changed, so all bindings
                // re-read their values after the save.
                OnPropertyChanged("");
                MessageBox.Show("Збережено!");
            }
            
        }

        private void SelectDirectoryMethod()
        {
            // The WinForms folder dialog is disposed by the using block, and Directory changes
            // only when the user picks OK.
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Directory = dialog.SelectedPath;
                }
            }
        }

        private void SelectClientSecretMethod()
        {
            OpenFileDialog dialog = new OpenFileDialog() { Filter = "JSON|*.json" };
            if (dialog.ShowDialog() == true)
            {
                // Only the chosen file path is passed on, and nothing happens if the dialog is
                // cancelled.
                GoogleDrive.SetClientSecret(dialog.FileName);
            }
        }

        public string Directory
        {
            get => general.Directory;
            set
            {
                general.Directory = value;
                OnPropertyChanged("Directory");
            }
        }

        public bool ShowMessage
        {
            get => general.ShowMessage;
            set
            {
                general.ShowMessage = value;
                OnPropertyChanged("ShowMessage");
            }
        }

        public int FileType
        {
            get => general.FileType;
            set
            {
                general.FileType = value;
                OnPropertyChanged("FileType");
                // GoogleVis and LocalVis are derived from FileType, so they are raised here to
                // update whatever binds to them.
                OnPropertyChanged("GoogleVis");
                OnPropertyChanged("LocalVis");
            }
        }

        public string GoogleLogin
        {
            get => general.GoogleLogin;
            set
            {
                general.GoogleLogin = value;
                OnPropertyChanged("GoogleLogin");
            }
        }

        public int Period
        {
            get => general.Period;
            set
            {
                general.Period = value;
                OnPropertyChanged("Period");
            }
        }

        /// <summary>
        /// startTime holds the filtered text for display. TimeToStart changes only when that text
        /// parses, so a partial entry keeps the last valid TimeSpan.
        /// </summary>
        string startTime = "";
        public string StartTime
        {
            get => startTime;
            set
            {
                startTime = Filter.FilterTime(value);
                try
                {
                    general.TimeToStart = TimeSpan.Parse(startTime);
                }
                catch
                {

                }
                OnPropertyChanged("StartTime");
            }
        }

        string stopTime = "";
        public string StopTime
        {
            get => stopTime;
            set
            {
                // This follows the same scheme as StartTime: a failed parse leaves TimeToStop at
                // its last valid value.
                stopTime = Filter.FilterTime(value);
                try
                {
                    general.TimeToStop = TimeSpan.Parse(stopTime);
                }
                catch
                {

                }
                OnPropertyChanged("StopTime");
            }
        }

        public string EmailReceiver
        {
            get => general.EmailReceiver;
            set
            {
                general.EmailReceiver = value;
                OnPropertyChanged("EmailReceiver");
            }
        }

        public string EmailSender
        {
            get => general.EmailSender;
            set
            {
                general.EmailSender = value;
                OnPropertyChanged("EmailSender");
            }
        }

        public string PasswordSender
        {
            get => general.PasswordSender;
            set
            {
                general.PasswordSender = value;
                OnPropertyChanged("PasswordSender");
            }
        }

        public Visibility GoogleVis
        {
            // FileType 1 makes GoogleVis Visible and FileType 0 makes LocalVis Visible; any other
            // value leaves both Collapsed.
            get => FileType == 1 ? Visibility.Visible : Visibility.Collapsed;
        }

        public Visibility LocalVis
        {
            get => FileType == 0 ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
