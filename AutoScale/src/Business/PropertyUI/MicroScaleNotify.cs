/*
 * Bindable view model holding one material name. It raises PropertyChanged on every assignment.
 */
using System;
using System.ComponentModel;

namespace AutoScale.Business.PropertyUI
{
    public class MicroScaleNotify : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The string passed must match the property name exactly, or bound views will not refresh.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private String _Name;
        /// <summary>
        /// 物料名
        /// </summary>
        public String Name
        {
            get { return _Name; }
            set { _Name = value; OnPropertyChanged("Name"); }
        }
    }
}
