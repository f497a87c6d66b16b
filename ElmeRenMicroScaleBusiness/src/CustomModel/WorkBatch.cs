/*
 * Holds the live state of one work order's batch run for display: order, product and formula
 * numbers, batch counters, weighing and empty-barrel flags, a pump set value, an alarm flag,
 * next-step markers and formula detail lists. The scalar properties raise PropertyChanged through
 * OnPropertyChanged on every set, so bindings refresh. The lists, AlarmType and the two next-step
 * flags change silently. Dispose frees nothing; it resets the instance to its starting values,
 * raising notifications as it goes, so the same object can be reused for the next order.
 */
using System;
using System.Collections.Generic;
using ElmeRen.MicroScale.Business.Common.SystemManage;
using System.ComponentModel;
using SystemEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;

namespace ElmeRen.MicroScale.Business.CustomModel
{
    /// <summary>
    /// 工作批次
    /// </summary>
    public class WorkBatch : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// 通知
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 触发通知
        /// </summary>
        /// <param name="propertyName">属性</param>
        private void OnPropertyChanged(string propertyName)
        {
            // Does nothing when no handler is attached; otherwise it passes the literal property
            // name, which must match the property's name exactly for a binding to refresh.
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #region 属性

        /// <summary>
        /// The string fields start as empty strings, not null, and Dispose restores them to empty.
        /// </summary>
        private string _WorkOrderNo = "";
        /// <summary>
        /// 工单号
        /// </summary>
        public string WorkOrderNo
        {
            get { return _WorkOrderNo; }
            set
            {
                _WorkOrderNo = value;
                OnPropertyChanged("WorkOrderNo");
            }
        }

        private string _ProductNo = "";
        /// <summary>
        /// 产品号
        /// </summary>
        public string ProductNo
        {
            get { return _ProductNo; }
            set
            {
                _ProductNo = value;
                OnPropertyChanged("ProductNo");
            }
        }

        private string _FormulaNo = "";
        /// <summary>
        /// 配方号
        /// </summary>
        public string FormulaNo
        {
            get { return _FormulaNo; }
            set
            {
                _FormulaNo = value;
                OnPropertyChanged("FormulaNo");
            }
        }

        /// <summary>
        /// The three counters start at 0 and are not checked against each other; each setter stores
        /// any int, negative values included.
        /// </summary>
        private int _CurrentBatch = 0;
        /// <summary>
        /// 当前批次
        /// </summary>
        public int CurrentBatch
        {
            get { return _CurrentBatch; }
            set
            {
                _CurrentBatch = value;
                OnPropertyChanged("CurrentBatch");
            }
        }


        private int _FinishBatch = 0;
        /// <summary>
        /// 完成批次
        /// </summary>
        public int FinishBatch
        {
            get { return _FinishBatch; }
            set
            {
                _FinishBatch = value;
                OnPropertyChanged("FinishBatch");
            }
        }

        private int _Batch = 0;
        /// <summary>
        /// 工单总批次
        /// </summary>
        public int Batch
        {
            get { return _Batch; }
            set
            {
                _Batch = value;
                OnPropertyChanged("Batch");
            }
        }
        private bool _isWeighing = false;
        /// <summary>
        /// 料桶称量完成
        /// </summary>
        public bool isWeighing
        {
            get { return _isWeighing; }
            set
            {
                _isWeighing = value;
                OnPropertyChanged("isWeighing");
            }
        }

        private bool _isEmptyBarrel = false;
        /// <summary>
        /// 空桶完成
        /// </summary>
        public bool isEmptyBarrel
        {
            get { return _isEmptyBarrel; }
            set
            {
                _isEmptyBarrel = value;
                OnPropertyChanged("isEmptyBarrel");
            }
        }
        /// <summary>
        /// Starts true, unlike the other flags, and Dispose sets it back to true.
        /// </summary>
        private bool _isComplete = true;
        /// <summary>
        /// 工单完成
        /// </summary>
        public bool isComplete
        {
            get { return _isComplete; }
            set
            {
                _isComplete = value;
                OnPropertyChanged("isComplete");
            }
        }

        /// <summary>
        /// Null until a caller assigns it or Dispose runs, which replaces it with an empty list;
        /// setting it raises no notification.
        /// </summary>
        private List<FormulaDetailModel> _listFormulas;

        /// <summary>
        /// 配方明细
        /// </summary>
        public List<FormulaDetailModel> listBucketFormulas
        {
            get { return _listFormulas; }
            set { _listFormulas = value; }
        }
        /// <summary>
        /// Same rules as listBucketFormulas: null until set, replaced by an empty list in Dispose,
        /// and no notification on change.
        /// </summary>
        private List<FormulaDetailModel> _listOutBucketFormulas;

        public List<FormulaDetailModel> listOutBucketFormulas
        {
            get { return _listOutBucketFormulas; }
            set { _listOutBucketFormulas = value; }
        }
	
        /// <summary>
        /// 泵头设定值
        /// </summary>
        private decimal _SetValue = 0;
        public decimal SetValue
        {
            get { return _SetValue; }
            set
            {
                // The comparison only skips storing an equal value; the notification below still
                // fires on every set, even when the value is unchanged.
                if (_SetValue != value)
                {
                    _SetValue = value;
                }
                OnPropertyChanged("SetValue");
            }
        }
        private bool _BatchAlarm = false;
        public bool BatchAlarm
        {
            get { return _BatchAlarm; }
            set
            {
                // As with SetValue, PropertyChanged is raised on every set whether or not the
                // value changed.
                if (_BatchAlarm != value)
                {
                    _BatchAlarm = value;
                }
                OnPropertyChanged("BatchAlarm");
            }
        }

        /// <summary>
        /// Neither step flag raises PropertyChanged, so a view bound to them is not told of
        /// changes.
        /// </summary>
        private SystemEnum.NextMeasuringEnum _NextFlag;
        
        /// <summary>
        /// 称量下一步骤
        /// </summary>
        public SystemEnum.NextMeasuringEnum NextFlag
        {
            get { return _NextFlag; }
            set { _NextFlag = value; }
        }
        private SystemEnum.NextInBarrelEnum _NextInBarrelFlag;

        /// <summary>
        /// 进料下一步骤
        /// </summary>
        public SystemEnum.NextInBarrelEnum NextInBarrelFlag
        {
            get { return _NextInBarrelFlag; }
            set { _NextInBarrelFlag = value; }
        }

        /// <summary>
        /// Null until assigned; Dispose replaces it with a new empty list.
        /// </summary>
        private List<SystemEnum.AlarmEnum> _AlarmType;

        public List<SystemEnum.AlarmEnum> AlarmType
        {
            get { return _AlarmType; }
            set { _AlarmType = value; }
        }
        #endregion

        /// <summary>
        /// 实现清空垃圾回收资源
        /// </summary>
        public void Dispose()
        {
            // Each assignment goes through the public setter, so a bound view receives one
            // PropertyChanged per notifying property. SetValue and NextInBarrelFlag are not
            // touched here and keep their last values.
            AlarmType = new List<SystemEnum.AlarmEnum>();
            NextFlag = SystemEnum.NextMeasuringEnum.MeasuringDefault;
            CurrentBatch = 0;
            FormulaNo = "";
            isComplete = true;
            isEmptyBarrel = false;
            isWeighing = false;
            BatchAlarm = false;
            FinishBatch = 0;
            Batch = 0;
            listBucketFormulas = new List<FormulaDetailModel>();
            ProductNo = "";
            WorkOrderNo = "";
            listOutBucketFormulas = new List<FormulaDetailModel>();
        }
    }
}
