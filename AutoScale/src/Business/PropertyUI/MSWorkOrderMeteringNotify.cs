/*
 * Holds one metering line of a work order as bindable text properties. Each setter stores the
 * value and raises PropertyChanged only when the new string differs from the stored one, so
 * assigning the same text again causes no UI refresh. All fields start as null, and no property
 * checks or relates to any other.
 */
using System.ComponentModel;

namespace AutoScale.Business.PropertyUI
{
    public class MSWorkOrderMeteringNotify : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private string _WorkOrderNo;
        public string WorkOrderNo
        {
            get { return _WorkOrderNo; }
            set
            {
                // String != compares content, so a different instance holding the same "12" is no
                // change, while null to "" counts as a change.
                if (_WorkOrderNo != value)
                {
                    _WorkOrderNo = value;
                    OnPropertyChanged("WorkOrderNo");
                }
            }
        }
        /// <summary>
        /// Batch is a string here, while MSWorkOrderNotify holds it as an int, so values moving
        /// between the two need converting.
        /// </summary>
        private string _Batch;
        public string Batch
        {
            get { return _Batch; }
            set
            {
                if (_Batch != value)
                {
                    _Batch = value;
                    OnPropertyChanged("Batch");
                }
            }
        }
        private string _MaterialNo;
        public string MaterialNo
        {
            get { return _MaterialNo; }
            set
            {
                if (_MaterialNo != value)
                {
                    _MaterialNo = value;
                    OnPropertyChanged("MaterialNo");
                }
            }
        }
        /// <summary>
        /// The weight is kept as text; any parsing or unit handling is up to the code that fills or
        /// reads it.
        /// </summary>
        private string _MaterialWeight;
        public string MaterialWeight
        {
            get { return _MaterialWeight; }
            set
            {
                if (_MaterialWeight != value)
                {
                    _MaterialWeight = value;
                    OnPropertyChanged("MaterialWeight");
                }
            }
        }
        /// <summary>
        /// Overproof, OverproofUp and OverproofDown are independent strings here; nothing keeps
        /// them consistent or in order.
        /// </summary>
        private string _Overproof;
        public string Overproof
        {
            get { return _Overproof; }
            set
            {
                if (_Overproof != value)
                {
                    _Overproof = value;
                    OnPropertyChanged("Overproof");
                }
            }
        }
        private string _OverproofUp;
        public string OverproofUp
        {
            get { return _OverproofUp; }
            set
            {
                if (_OverproofUp != value)
                {
                    _OverproofUp = value;
                    OnPropertyChanged("OverproofUp");
                }
            }
        }
        private string _OverproofDown;
        public string OverproofDown
        {
            get { return _OverproofDown; }
            set
            {
                if (_OverproofDown != value)
                {
                    _OverproofDown = value;
                    OnPropertyChanged("OverproofDown");
                }
            }
        }
        /// <summary>
        /// Set separately from MaterialWeight; this class computes no difference between them.
        /// </summary>
        private string _ActualWeight;
        public string ActualWeight
        {
            get { return _ActualWeight; }
            set
            {
                if (_ActualWeight != value)
                {
                    _ActualWeight = value;
                    OnPropertyChanged("ActualWeight");
                }
            }
        }
    }
}
