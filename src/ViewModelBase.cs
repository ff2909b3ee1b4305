using System.ComponentModel;

namespace ReportGetterApp
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged so that bound views refresh.
    /// </summary>
    class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
