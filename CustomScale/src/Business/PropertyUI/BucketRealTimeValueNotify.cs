/*
 * Holds the live display state of one metering bucket for data binding. Each property setter
 * stores the new value when it differs and then raises PropertyChanged even when the value was
 * unchanged, so bound views refresh on every write. MeasuringFlag also raises
 * MeasuringFlagChangeEvent with the new state and the bucket's number, but only on a real change,
 * and before its PropertyChanged. Dispose resets the properties one by one through their setters,
 * which raises one notification per property and, for a bucket that was measuring, the stop event
 * as well.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace CustomScale.Business.PropertyUI
{
    /// <summary>
    /// 计量桶实时参数
    /// </summary>
    public class BucketRealTimeValueNotify : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// 计量状态 false停止计量，true开始计量
        /// </summary>
        /// <param name="MeasuringFlag">true开始计量</param>
        /// <param name="BucketNo">此计量桶的序号</param>
        public delegate void MeasuringFlagChangeEventArgs(bool MeasuringFlag, int BucketNo);

        /// <summary>
        /// 计量状态 false停止计量，true开始计量
        /// </summary>
        public event MeasuringFlagChangeEventArgs MeasuringFlagChangeEvent;


        /// <summary>
        /// Handlers subscribed here stay attached after Dispose, so a reset bucket keeps feeding
        /// the same listeners.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Only the bucket number is set here; every other property starts at its field default,
        /// with the lock icon Hidden.
        /// </summary>
        public BucketRealTimeValueNotify(int BucketNo)
        {
            this.BucketNo = BucketNo;
        }

        /// <summary>
        /// 计量桶编号 1 - 24
        /// </summary>
        public int BucketNo { get; set; }

        /// <summary>
        /// 物料编码
        /// </summary>
        private string _MaterialNo = "";
        /// <summary>
        /// Assigning the same code again still notifies. Assigning null stores null, because null
        /// differs from the empty default.
        /// </summary>
        public string MaterialNo
        {
            set
            {
                if (_MaterialNo != value)
                {
                    this._MaterialNo = value;
                }
                this.OnPropertyChanged("MaterialNo");
            }
            get
            { return _MaterialNo; }
        }

        private bool _BucketNoLock = false;
        /// <summary>
        /// 计量桶锁定状态
        /// </summary>
        public bool BucketNoLock
        {
            // Setting the lock does not touch showBucketLock, so the lock state and its icon are
            // kept in step only by callers setting both.
            set
            {
                if (_BucketNoLock != value)
                {
                    _BucketNoLock = value;
                }
                this.OnPropertyChanged("BucketNoLock");
            }
            get
            { return _BucketNoLock; }
        }

        /// <summary>
        /// 计量桶状态
        /// </summary>
        private string _BucketNoStock = "";
        public string BucketNoStock
        {
            set
            {
                if (_BucketNoStock != value)
                {
                    this._BucketNoStock = value;
                }
                this.OnPropertyChanged("BucketNoStock");
            }
            get
            {
                return _BucketNoStock;
            }
        }

        /// <summary>
        /// 计量桶锁定图标显示
        /// </summary>
        private Visibility _showBucketLock = Visibility.Hidden;
        /// <summary>
        /// Starts as Hidden, but Dispose sets Collapsed, so a reset bucket takes no layout space
        /// while a new one keeps its space.
        /// </summary>
        public Visibility showBucketLock
        {
            set
            {
                if (_showBucketLock != value)
                {
                    _showBucketLock = value;
                }
                this.OnPropertyChanged("showBucketLock");
            }
            get
            {

                return _showBucketLock;
            }
        }

        /// <summary>
        ///  计量桶类型 false表示液体桶，true表示固体桶,区别是实际计量值的精度位数和阈值的不同
        /// </summary>
        private bool _BucketType = false;
        /// <summary>
        /// This class applies no precision or threshold from the type; it only stores and notifies.
        /// </summary>
        public bool BucketType
        {
            set
            {
                if (_BucketType != value)
                {
                    _BucketType = value;
                }
                this.OnPropertyChanged("BucketType");
            }
            get
            {

                return _BucketType;
            }
        }

        /// <summary>
        ///  计量桶液位 false表示液位正常，true表示计量桶中液位低
        /// </summary>
        private bool _LowLevel = false;
        public bool LowLevel
        {
            set
            {
                if (_LowLevel != value)
                {
                    _LowLevel = value;
                }
                this.OnPropertyChanged("LowLevel");
            }
            get
            {
                return _LowLevel;
            }
        }

        /// <summary>
        ///  计量状态 false停止计量，true开始计量
        /// </summary>
        private bool _MeasuringFlag = false;
        public bool MeasuringFlag
        {
            set
            {
                // This guard makes the event fire once per transition. Setting true twice raises
                // it only on the first write, while the PropertyChanged below fires both times.
                if (_MeasuringFlag != value)
                {

                    _MeasuringFlag = value;
                    // Either transition passes the new state and the bucket number, so a
                    // subscriber tells start from stop by the flag argument.
                    if (MeasuringFlagChangeEvent != null)
                    {
                        if (value)
                        {
                            MeasuringFlagChangeEvent(value, this.BucketNo);
                        }
                        else
                        {
                            MeasuringFlagChangeEvent(value, this.BucketNo);
                        }
                    }
                }
                this.OnPropertyChanged("MeasuringFlag");
            }
            get
            { return _MeasuringFlag; }
        }

        private string _WorkOrderNO = "";
        public string WorkOrderNO
        {
            set
            {
                if (_WorkOrderNO != value)
                {
                    this._WorkOrderNO = value;
                }
                this.OnPropertyChanged("WorkOrderNO");
            }
            get
            { return _WorkOrderNO; }
        }

        /// <summary>
        /// Each reset goes through its setter, so subscribers see one PropertyChanged per property
        /// in this order.
        /// </summary>
        public void Dispose()
        {
            MaterialNo = "";
            LowLevel = false;
            // If the bucket was measuring, this raises MeasuringFlagChangeEvent with false and
            // the bucket's own number, which is cleared only after it.
            MeasuringFlag = false;
            // BucketNo is an auto-property, so clearing it raises no PropertyChanged, unlike the
            // other resets.
            BucketNo = 0;
            showBucketLock = Visibility.Collapsed;
            WorkOrderNO = "";
            BucketType = false;
            BucketNoStock = "";
        }
    }
}
