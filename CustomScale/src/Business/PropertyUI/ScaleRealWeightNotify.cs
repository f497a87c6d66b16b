/*
 * Bindable row of text and flag values that raises PropertyChanged on every assignment, even an
 * equal one, so a bound grid redraws the cell each time it is set.
 */
using System.ComponentModel;

namespace CustomScale.Business.PropertyUI
{
    /// <summary>
    /// 校秤结果的一行:秤号、实际重量、是否超差(手动模式窗口的表格)
    /// </summary>
    public class ScaleRealWeightNotify : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Before any binding subscribes the event is null and the assignment just stores the
            // value.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Defaults of empty text and false make a freshly created row display blank and not
        /// flagged.
        /// </summary>
        private string _ScaleNO = "";
        public string ScaleNO
        {
            get { return _ScaleNO; }
            set { _ScaleNO = value; OnPropertyChanged("ScaleNO"); }
        }

        private string _RealWeight = "";
        public string RealWeight
        {
            get { return _RealWeight; }
            set { _RealWeight = value; OnPropertyChanged("RealWeight"); }
        }

        private bool _IsError = false;
        public bool IsError
        {
            get { return _IsError; }
            set { _IsError = value; OnPropertyChanged("IsError"); }
        }
    }
}
