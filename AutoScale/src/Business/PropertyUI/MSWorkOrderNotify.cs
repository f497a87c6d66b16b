/*
 * Holds a work order number and a Batch value for binding, starting as empty text and 0, and
 * raises PropertyChanged only when a setter receives a value different from the stored one.
 */
using System.ComponentModel;

namespace AutoScale.Business.PropertyUI
{
    public class MSWorkOrderNotify : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private string _WorkOrderNo = "";
        public string WorkOrderNo
        {
            get { return _WorkOrderNo; }
            set
            {
                if (_WorkOrderNo != value)
                {
                    _WorkOrderNo = value;
                    OnPropertyChanged("WorkOrderNo");
                }
            }
        }
        private int _Batch = 0;
        public int Batch
        {
            get { return _Batch; }
            set
            {
                // Plain int comparison, so assigning 0 to a new instance changes nothing and
                // raises no event.
                if (_Batch != value)
                {
                    _Batch = value;
                    OnPropertyChanged("Batch");
                }
            }
        }
    }
}
