/*
 * Carries one error entry, a NO string and an ErrorInfo text, for binding; both start empty and
 * each assignment raises PropertyChanged. Dispose only sets both back to empty, which raises two
 * notifications, and the object stays usable afterwards.
 */
using System;
using System.ComponentModel;

namespace AutoScale.Business.PropertyUI
{
    public class ErrorListNotify : INotifyPropertyChanged,IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        private String _NO = "";
        public String NO
        {
            get { return _NO; }
            set { _NO = value; OnPropertyChanged("NO"); }
        }
        private String _ErrorInfo = "";
        public String ErrorInfo
        {
            get { return _ErrorInfo; }
            set { _ErrorInfo = value; OnPropertyChanged("ErrorInfo"); }
        }

        #region IDisposable 成员

        public void Dispose()
        {
            NO = "";
            ErrorInfo = "";
        }
        #endregion
    }
}
