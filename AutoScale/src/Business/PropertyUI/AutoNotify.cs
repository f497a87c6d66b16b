/*
 * Holds a single AutoModel flag, starting true, for data binding; every assignment raises
 * PropertyChanged with the name "AutoModel", even when the new value equals the old one.
 */
using System;
using System.ComponentModel;

namespace AutoScale.Business.PropertyUI
{
    public class AutoNotify : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        private Boolean _AutoModel = true;
        public Boolean AutoModel
        {
            get { return _AutoModel; }
            set { _AutoModel = value; OnPropertyChanged("AutoModel"); }
        }
    }
}
