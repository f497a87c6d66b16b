/*
 * Holds one barcode of a failed weighing for data binding, and raises PropertyChanged on every
 * assignment so a bound view refreshes.
 */
using System;
using System.ComponentModel;

namespace AutoScale.Business.PropertyUI
{
    /// <summary>
    /// 称量异常条码(画面最多显示 3 笔)
    /// </summary>
    public class WeighingErrorNotify : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private String _ErrorBarcode = "";
        public String ErrorBarcode
        {
            get { return _ErrorBarcode; }
            set
            {
                _ErrorBarcode = value;
                // Raised even when the new value equals the old one; with no subscribers nothing
                // is raised.
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("ErrorBarcode"));
            }
        }
    }
}
