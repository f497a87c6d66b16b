/*
 * Holds one work-order material row for a WPF view and raises PropertyChanged so that bound
 * controls refresh. Most properties share one pattern: a backing field with an initial value, and
 * a setter that stores and notifies only when the new value differs. SerialNo, workOrderEnd,
 * isComplete and the border and colour properties never notify, so a view bound to them will not
 * pick up later changes by itself. Dispose resets a subset of the notifying properties through
 * their setters, so listeners hear each reset that actually changes a value.
 */
using System;
using System.Windows.Media;

namespace ElmeRen.MicroScale.Business.CustomModel
{
    public partial class SWSWorkOrderModel : System.ComponentModel.INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Dispose does not remove subscribers, so a disposed instance keeps notifying them when
        /// its properties change later.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event with this instance as sender and does nothing when no handler is
        /// attached. The name passed in must match the property name exactly, or bindings to that
        /// property will not refresh.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Plain auto-property: assigning it raises no notification.
        /// </summary>
        public int SerialNo {get;set;}
        /// <summary>
        /// The string fields start as empty strings. Assigning "" therefore raises nothing, but
        /// assigning null counts as a change and notifies.
        /// </summary>
        private string _WorkOrderNo ="";
        public string WorkOrderNo
        {
            get
            {
                return _WorkOrderNo;
            }
            set
            {
                // String != compares contents, so assigning an equal string, even a separate
                // instance, stores nothing and raises nothing. Setting "WO1" twice in a row gives
                // one notification, not two.
                if (_WorkOrderNo != value)
                {
                    _WorkOrderNo = value;
                    OnPropertyChanged("WorkOrderNo");
                }  
            }
        }

        private string _FormulaNo = "";
        public string FormulaNo
        {
            get
            {
                return _FormulaNo;
            }
            set
            {
                if (_FormulaNo != value)
                {
                    _FormulaNo = value;
                    OnPropertyChanged("FormulaNo");
                }
            }
        }
        private int _MachineID = 0;
        public int MachineID
        {
            get
            {
                return _MachineID;
            }
            set
            {
                if (_MachineID != value)
                {
                    _MachineID = value;
                    OnPropertyChanged("MachineID");
                }
            }
        }

        /// <summary>
        /// The int fields start at 0. For example, with Batch at 5, assigning 5 raises nothing and
        /// assigning 6 raises "Batch" once.
        /// </summary>
        private int _Batch = 0;
        public int Batch
        {
            get
            {
                return _Batch;
            }
            set
            {
                if (_Batch != value)
                {
                    _Batch = value;
                    OnPropertyChanged("Batch");
                }
            }
        }

        private int _StartBatch = 0;
        public int StartBatch
        {
            get
            {
                return _StartBatch;
            }
            set
            {
                if (_StartBatch != value)
                {
                    _StartBatch = value;
                    OnPropertyChanged("StartBatch");
                }
            }
        }

        private int _CurrentBatch = 0;
        public int CurrentBatch
        {
            get
            {
                return _CurrentBatch;
            }
            set
            {
                if (_CurrentBatch != value)
                {
                    _CurrentBatch = value;
                    OnPropertyChanged("CurrentBatch");
                }
            }
        }

        private int _OrderState = 0;
        public int OrderState
        {
            get
            {
                return _OrderState;
            }
            set
            {
                if (_OrderState != value)
                {
                    _OrderState = value;
                    OnPropertyChanged("OrderState");
                }
            }
        }

        private int _ChannelNoSort = 0;
        public int ChannelNoSort
        {
            get
            {
                return _ChannelNoSort;
            }
            set
            {
                if (_ChannelNoSort != value)
                {
                    _ChannelNoSort = value;
                    OnPropertyChanged("ChannelNoSort");
                }
            }
        }

        private string _ChannelNo ="";
        public string ChannelNo
        {
            get
            {
                return _ChannelNo;
            }
            set
            {
                if (_ChannelNo != value)
                {
                    _ChannelNo = value;
                    OnPropertyChanged("ChannelNo");
                }
            }
        }

        private string _MaterialNo = "";
        public string MaterialNo
        {
            get
            {
                return _MaterialNo;
            }
            set
            {
                if (_MaterialNo != value)
                {
                    _MaterialNo = value;
                    OnPropertyChanged("MaterialNo");
                }
            }
        }

        private string _MaterialName = "";
        public string MaterialName
        {
            get
            {
                return _MaterialName;
            }
            set
            {
                if (_MaterialName != value)
                {
                    _MaterialName = value;
                    OnPropertyChanged("MaterialName");
                }
            }
        }

        private decimal _MaterialStock = 0;
        public decimal MaterialStock
        {
            get
            {
                return _MaterialStock;
            }
            set
            {
                // Decimal equality ignores trailing zeros. With MaterialStock at 1.0, assigning
                // 1.00 counts as equal, so no event fires and the stored value keeps the old
                // scale, which shows if the display formats the raw decimal.
                if (_MaterialStock != value)
                {
                    _MaterialStock = value;
                    OnPropertyChanged("MaterialStock");
                }
            }
        }

        private decimal _SetValue = 0;
        public decimal SetValue
        {
            get
            {
                return _SetValue;
            }
            set
            {
                if (_SetValue != value)
                {
                    _SetValue = value;
                    OnPropertyChanged("SetValue");
                }
            }
        }

        private decimal _Tolerance = 0;
        public decimal Tolerance
        {
            get
            {
                return _Tolerance;
            }
            set
            {
                if (_Tolerance != value)
                {
                    _Tolerance = value;
                    OnPropertyChanged("Tolerance");
                }
            }
        }

        private decimal _WeighingValue = 0;
        public decimal WeighingValue
        {
            get
            {
                return _WeighingValue;
            }
            set
            {
                if (_WeighingValue != value)
                {
                    _WeighingValue = value;
                    OnPropertyChanged("WeighingValue");
                }
            }
        }

        private decimal _RealScaleValue = 0;
        public decimal RealScaleValue
        {
            get
            {
                return _RealScaleValue;
            }
            set
            {
                if (_RealScaleValue != value)
                {
                    _RealScaleValue = value;
                    OnPropertyChanged("RealScaleValue");
                }
            }
        }

        private bool _Metering = false;
        public bool Metering
        {
            get
            {
                return _Metering;
            }
            set
            {
                if (_Metering != value)
                {
                    _Metering = value;
                    OnPropertyChanged("Metering");
                }
            }
        }
        /// <summary>
        /// 换仓锁定
        /// </summary>
        private bool _BucketLocking = false;
        /// <summary>
        /// Notifies like the other properties, but Dispose does not clear it.
        /// </summary>
        public bool BucketLocking
        {
            get
            {
                return _BucketLocking;
            }
            set
            {
                if (_BucketLocking != value)
                {
                    _BucketLocking = value;
                    OnPropertyChanged("BucketLocking");
                }
            }
        }

        /// <summary>
        /// The Thickness arguments are left, top, right, bottom, so by default only the top edge
        /// has a width of 1.
        /// </summary>
        private System.Windows.Thickness _BorderThickness
            = new System.Windows.Thickness(0, 1, 0, 0);
        public System.Windows.Thickness BorderThickness
        {
            get
            {
                return _BorderThickness;
            }
            // Stores the value without comparing or notifying, so a bound control keeps the old
            // thickness until the binding reads the property again.
            set
            {
                _BorderThickness = value;
            }
        }

        /// <summary>
        /// Each instance builds its own white SolidColorBrush, so changing the colour of one row's
        /// brush leaves other rows unaffected.
        /// </summary>
        private Brush _BorderColor 
            = new SolidColorBrush(System.Windows.Media.Colors.White);
        public Brush BorderColor
        {
            get
            {
                return _BorderColor;
            }
            // As with BorderThickness, this setter raises no PropertyChanged.
            set
            {
                _BorderColor = value;
            }
        }
        /// <summary>
        /// Same default and same non-notifying setter as BorderColor.
        /// </summary>
        private Brush _ForegroundColor
            = new SolidColorBrush(System.Windows.Media.Colors.White);
        public Brush ForegroundColor
        {
            get
            {
                return _ForegroundColor;
            }
            set
            {
                _ForegroundColor = value;
            }
        }
        /// <summary>
        /// workOrderEnd and isComplete are plain flags with no notification, and Dispose leaves
        /// both unchanged.
        /// </summary>
        public bool workOrderEnd { get; set; }
        public bool isComplete { get; set; }

        /// <summary>
        /// Each assignment goes through the notifying setter, so a property raises one event only
        /// if its value actually changes. StartBatch, ChannelNo, ChannelNoSort, MaterialStock,
        /// Tolerance, WeighingValue, RealScaleValue, BucketLocking and the non-notifying properties
        /// keep their values.
        /// </summary>
        public void Dispose()
        {
            // Listeners receive the events in the order of these statements, from Batch first to
            // Metering last.
            Batch = 0;
            CurrentBatch = 0;
            MachineID = 0;
            MaterialNo = "";
            MaterialName = "";
            OrderState = 0;
            FormulaNo = "";
            SetValue = 0;
            WorkOrderNo = "";
            Metering = false;
        }
    }
}
