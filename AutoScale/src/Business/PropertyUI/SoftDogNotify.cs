/*
 * Holds on/off flags for showing a picture and a message, an initial-load flag and a login-failure
 * flag. Changes to the first three are reported through PropertyChanged. Disposing the object
 * hides the picture and the message by clearing their flags, which notifies any bound view.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace AutoScale.Business.PropertyUI
{
    public class SoftDogNotify : INotifyPropertyChanged,IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private bool _isSoftDogPicShow = false;
        public bool isSoftDogPicShow
        {
            get { return _isSoftDogPicShow; }
            set
            {
                // The guard skips both the store and the event when the value is unchanged, so
                // setting true twice in a row notifies only once.
                if (_isSoftDogPicShow != value)
                {
                    _isSoftDogPicShow = value;
                    OnPropertyChanged("isSoftDogPicShow");
                }
            }
        }

        private bool _isMsgShow = false;
        public bool isMsgShow
        {
            get { return _isMsgShow; }
            set
            {
                if (_isMsgShow != value)
                {
                    _isMsgShow = value;
                    OnPropertyChanged("isMsgShow");
                }
            }
        }

        private bool _isInitLoad = false;
        public bool isInitLoad
        {
            get { return _isInitLoad; }
            set
            {
                if (_isInitLoad != value)
                {
                    _isInitLoad = value;
                    OnPropertyChanged("isInitLoad");
                }
            }
        }

        /// <summary>
        /// Unlike the other flags, its setter only stores the value and raises no PropertyChanged,
        /// so a view bound to it is not told when it changes.
        /// </summary>
        private bool _DogLoginFail = false;

        public bool DogLoginFail
        {
            get { return _DogLoginFail; }
            set { _DogLoginFail = value; }
        }        

        /// <summary>
        /// Goes through the property setters rather than the fields, so PropertyChanged fires only
        /// for flags that were true. isInitLoad and DogLoginFail keep their values.
        /// </summary>
        public void Dispose()
        {
            this.isSoftDogPicShow = false;
            this.isMsgShow = false;
        }
    }
}
