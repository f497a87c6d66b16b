/*
 * Holds one work order together with the material recipe of its current channel as bindable
 * properties. It does no calculation of its own. Every setter compares the new value with the
 * stored one and raises PropertyChanged with the property name only when they differ. No setter
 * checks ranges, relations such as CurrentBatch against Batch, or null. Dispose clears the order
 * and material fields but keeps the rest, so an instance can be reused.
 */
using System;
using System.ComponentModel;

namespace AutoScale.Business.StationUI.Manual {
    /// <summary>
    /// Dispose resets values here and frees nothing, so the object can still be used after calling
    /// it.
    /// </summary>
    public class WorkOrderFormula:INotifyPropertyChanged,IDisposable {
        #region INotifyPropertyChanged成员
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event synchronously and does nothing when there are no subscribers.
        /// </summary>
        private void OnPropertyChanged(string propertyName) {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        #region 当前队列生产订单信息
        /// <summary>
        /// String fields start as "" rather than null. Assigning null later counts as a change from
        /// "" and raises a notification.
        /// </summary>
        private string _WorkOrderNo = "";
        //工单号，S00.兰列
        public string WorkOrderNo {
            get { return _WorkOrderNo; }
            set {
                // String != compares the text, not the reference, so assigning an equal string
                // built elsewhere raises nothing.
                if (_WorkOrderNo != value) {
                    _WorkOrderNo = value;
                    OnPropertyChanged("WorkOrderNo");
                }
            }
        }
        private string _ProductNo = "";
        //成品料号
        public string ProductNo {
            get { return _ProductNo; }
            set {
                if (_ProductNo != value) {
                    _ProductNo = value;
                    OnPropertyChanged("ProductNo");
                }
            }
        }
        /// <summary>
        /// Numeric fields start at 0. Because setters compare values, assigning 0 to a new instance
        /// is silent.
        /// </summary>
        private int _MachineID = 0;
        //机台号
        public int MachineID {
            get { return _MachineID; }
            set {
                if (_MachineID != value) {
                    _MachineID = value;
                    OnPropertyChanged("MachineID");
                }
            }
        }
        private int _Batch = 0;
        //总批量
        public int Batch {
            get { return _Batch; }
            set {
                if (_Batch != value) {
                    _Batch = value;
                    OnPropertyChanged("Batch");
                }
            }
        }
        /// <summary>
        /// Dispose does not reset StartBatch, so its old value carries over to the next order
        /// unless it is assigned again.
        /// </summary>
        private int _StartBatch = 0;
        //开始于批量
        public int StartBatch {
            get { return _StartBatch; }
            set {
                if (_StartBatch != value) {
                    _StartBatch = value;
                    OnPropertyChanged("StartBatch");
                }
            }
        }
        /// <summary>
        /// Nothing here ties CurrentBatch to Batch or StartBatch, so callers must keep it in range
        /// themselves.
        /// </summary>
        private int _CurrentBatch = 0;
        //当前批量
        public int CurrentBatch {
            get { return _CurrentBatch; }
            set {
                if (_CurrentBatch != value) {
                    _CurrentBatch = value;
                    OnPropertyChanged("CurrentBatch");
                }
            }
        }
        private int _OrderState = 0;
        //状态
        public int OrderState {
            get { return _OrderState; }
            set {
                if (_OrderState != value) {
                    _OrderState = value;
                    OnPropertyChanged("OrderState");
                }
            }
        }
        /// <summary>
        /// Kept across Dispose, as ChannelNo is.
        /// </summary>
        private int _ChannelNoSort = 0;
        //通道No排序
        public int ChannelNoSort {
            get { return _ChannelNoSort; }
            set {
                if (_ChannelNoSort != value) {
                    _ChannelNoSort = value;
                    OnPropertyChanged("ChannelNoSort");
                }
            }
        }
        #endregion

        #region 当前通道  物料配方信息
        private string _ChannelNo = "";
        //通道 S00.1
        public string ChannelNo {
            get { return _ChannelNo; }
            set {
                if (_ChannelNo != value) {
                    _ChannelNo = value;
                    OnPropertyChanged("ChannelNo");
                }
            }
        }
        private string _MaterialNo = "";
        //物料料号
        public string MaterialNo {
            get { return _MaterialNo; }
            set {
                if (_MaterialNo != value) {
                    _MaterialNo = value;
                    OnPropertyChanged("MaterialNo");
                }
            }
        }
        private string _MaterialName = "";
        //物料名称
        public string MaterialName {
            get { return _MaterialName; }
            set {
                if (_MaterialName != value) {
                    _MaterialName = value;
                    OnPropertyChanged("MaterialName");
                }
            }
        }
        /// <summary>
        /// Decimal comparison ignores trailing zeros. If the field holds 1.0m and 1.00m is
        /// assigned, they compare equal, so the field keeps 1.0m and no event is raised.
        /// </summary>
        private decimal _MaterialStock = 0;
        //料仓余量
        public decimal MaterialStock {
            get { return _MaterialStock; }
            set {
                if (_MaterialStock != value) {
                    _MaterialStock = value;
                    OnPropertyChanged("MaterialStock");
                }
            }
        }
        /// <summary>
        /// Dispose resets SetValue to 0 but leaves Tolerance unchanged.
        /// </summary>
        private decimal _SetValue = 0;
        //设定值
        public decimal SetValue {
            get { return _SetValue; }
            set {
                if (_SetValue != value) {
                    _SetValue = value;
                    OnPropertyChanged("SetValue");
                }
            }
        }
        private decimal _Tolerance = 0;
        //误差
        public decimal Tolerance {
            get { return _Tolerance; }
            set {
                if (_Tolerance != value) {
                    _Tolerance = value;
                    OnPropertyChanged("Tolerance");
                }
            }
        }
        #endregion

        #region 根据工单信息系统运算得到

        /// <summary>
        /// This class only stores the value. Nothing in it computes it from SetValue, Tolerance or
        /// RealScaleValue, so whoever changes those must also update it.
        /// </summary>
        private decimal _WeighingValue = 0;
        //显示给操作者看的误差(单通道要称出的量)
        public decimal WeighingValue {
            get { return _WeighingValue; }
            set {
                if (_WeighingValue != value) {
                    _WeighingValue = value;
                    OnPropertyChanged("WeighingValue");
                }
            }
        }
        private decimal _RealScaleValue = 0;
        //实际称到的量，不含累计NgRemain量
        public decimal RealScaleValue {
            get { return _RealScaleValue; }
            set {
                if (_RealScaleValue != value) {
                    _RealScaleValue = value;
                    OnPropertyChanged("RealScaleValue");
                }
            }
        }
        #endregion

        #region 根据工单信息自动设置的状态标志
        /// <summary>
        /// This flag is separate from the flags in MeterFlag; setting one never updates the other.
        /// </summary>
        private bool _Metering = false;
        //当前是否正在称量中
        public bool Metering {
            get { return _Metering; }
            set {
                if (_Metering != value) {
                    _Metering = value;
                    OnPropertyChanged("Metering");
                }
            }
        }

        /// <summary>
        /// Only a stored flag. No setter in this class checks it before any other value changes.
        /// </summary>
        private bool _BucketLocking=false;
        //料罐是否锁死，不允许加料
        public bool BucketLocking {
            get { return _BucketLocking; }
            set {
                if (_BucketLocking != value) {
                    _BucketLocking = value;
                    OnPropertyChanged("BucketLocking");
                }
            }
        }
        #endregion

        #region 初始化标识
        /// <summary>
        /// A plain public field, so changes to it raise no PropertyChanged. It starts true and
        /// Dispose does not reset it.
        /// </summary>
        public bool isInit = true;
        #endregion
        /// <summary>
        /// Resets nine properties and raises PropertyChanged for each one that was not already at
        /// its default. ChannelNo, ChannelNoSort, StartBatch, MaterialStock, Tolerance,
        /// WeighingValue, RealScaleValue, Metering, BucketLocking and isInit keep their values.
        /// </summary>
        public void Dispose() {
            Batch = 0;
            CurrentBatch = 0;
            MachineID = 0;
            MaterialNo = "";
            MaterialName = "";
            OrderState = 0;
            ProductNo = "";
            SetValue = 0;
            WorkOrderNo = "";
        }
    }
}
