/*
 * Represents one entry in an error list for data binding, with a sequence number and the message
 * text. Each setter raises PropertyChanged with its property name so that bound views refresh.
 * Dispose resets both values to empty strings through the setters, so listeners are notified of
 * the clearing.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ElmeRen.MicroScale.Business.PropertyUI
{
    public class ErrorListNotify : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The event is raised only when a handler is subscribed, and the literal name passed in
        /// must match the property name exactly for bindings to update.
        /// </summary>
        private void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        private string _NO = "";
        /// <summary>
        /// 序号
        /// </summary>
        public string NO
        {
            get { return _NO; }
            set
            {
                // The event fires on every assignment, even when the new value equals the old one.
                _NO = value;
                OnPropertyChanged("NO");
            }
        }
        private string _ErrorInfo = "";
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get { return _ErrorInfo; }
            set
            {
                _ErrorInfo = value;
                OnPropertyChanged("ErrorInfo");
            }
        }
        /// <summary>
        /// Uses the setters rather than the fields, so two PropertyChanged events fire.
        /// </summary>
        public void Dispose()
        {
            NO = "";
            ErrorInfo = "";
        }
    }
}
