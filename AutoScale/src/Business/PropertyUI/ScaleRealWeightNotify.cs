/*
 * Holds a scale identifier, its current weight reading as text and an error flag. Each assignment
 * is announced through PropertyChanged so that bound WPF views can refresh.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace AutoScale.Business.PropertyUI
{
    public class ScaleRealWeightNotify : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event field is null, so a setter then just stores its value
            // and raises nothing.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private string _ScaleNO;
        public string ScaleNO
        {
            get { return _ScaleNO; }
            // Raises PropertyChanged on every assignment, even when the new value equals the old
            // one.
            set { _ScaleNO = value; OnPropertyChanged("ScaleNO"); } 
        }

        private string _RealWeight;
        public string RealWeight
        {
            get { return _RealWeight; }
            set { _RealWeight = value; OnPropertyChanged("RealWeight"); } 
        }

        private bool _IsError;
        public bool IsError
        {
            get { return _IsError; }
            set { _IsError = value; OnPropertyChanged("IsError"); } 
        }
    }
}
