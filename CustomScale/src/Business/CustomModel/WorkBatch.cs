/*
 * Holds the live state of one weighing batch so that bound views can follow it. Each scalar setter
 * stores its value and then raises PropertyChanged with the property's own name. The two lists are
 * plain auto-properties: they raise nothing and stay null until assigned or until Dispose runs.
 * Dispose puts the object back to its starting state, so one instance can be reused from batch to
 * batch.
 */
using System;
using System.Collections.Generic;
using SystemEnum = CustomScale.Business.Common.SystemManage.SystemEnum;

namespace CustomScale.Business.CustomModel
{
    /// <summary>
    /// 批次称量实体类
    /// </summary>
    public partial class WorkBatch : System.ComponentModel.INotifyPropertyChanged, IDisposable
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// When nothing has subscribed, the event is null, so this check skips raising it.
        /// Subscribers receive the name as a string, which must match the property name for
        /// bindings to refresh.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// 工单
        /// </summary>
        public string WorkOrderNo { get { return _WorkOrderNo; } set { _WorkOrderNo = value; this.OnPropertyChanged("WorkOrderNo"); } } private string _WorkOrderNo = "";

        /// <summary>
        /// 成品号
        /// </summary>
        public string ProductNo { get { return _ProductNo; } set { _ProductNo = value; this.OnPropertyChanged("ProductNo"); } } private string _ProductNo = "";

        /// <summary>
        /// 大配方号
        /// </summary>
        public string FormulaNo { get { return _FormulaNo; } set { _FormulaNo = value; this.OnPropertyChanged("FormulaNo"); } }
        private string _FormulaNo = "";


        /// <summary>
        /// 当前批次
        /// </summary>
        public int CurrentBatch { get { return _CurrentBatch; } set { _CurrentBatch = value; this.OnPropertyChanged("CurrentBatch"); } }
        private int _CurrentBatch = 0;

        /// <summary>
        /// 完成批次
        /// </summary>
        public int FinishBatch { get { return _FinishBatch; } set { _FinishBatch = value; this.OnPropertyChanged("FinishBatch"); } }

        private int _FinishBatch = 0;

        /// <summary>
        /// 工单批次
        /// </summary>
        public int Batch { get { return _Batch; } set { _Batch = value; this.OnPropertyChanged("Batch"); } }

        private int _Batch = 0;

        /// <summary>
        /// 是否处于称重状态
        /// </summary>
        public bool isWeighing { get { return _isWeighing; } set { _isWeighing = value; this.OnPropertyChanged("isWeighing"); } }

        private bool _isWeighing = false;

        /// <summary>
        /// 是否空桶放置
        /// </summary>
        public bool isEmptyBarrel { get { return _isEmptyBarrel; } set { _isEmptyBarrel = value; this.OnPropertyChanged("isEmptyBarrel"); } }

        private bool _isEmptyBarrel = false;

        /// <summary>
        /// 批次是否称量完成
        /// </summary>
        public bool isComplete { get { return _isComplete; } set { _isComplete = value; this.OnPropertyChanged("isComplete"); } }
        /// <summary>
        /// A new batch reads as complete until someone sets this to false, and Dispose sets it back
        /// to true.
        /// </summary>
        private bool _isComplete = true;

        /// <summary>
        /// 称量细节
        /// </summary>
        public List<FormulaDetailModel> listBucketFormulas { get; set; }

        /// <summary>
        /// 当前批次设定值
        /// </summary>
        public decimal SetValue
        {
            get { return _SetValue; }
            set
            {
                // The notification below fires on every assignment, even when the new value equals
                // the old one, so bound views refresh either way.
                if (_SetValue != value)
                {
                    _SetValue = value;
                }
                this.OnPropertyChanged("SetValue");
            }
        }

        private decimal _SetValue = 0;

        /// <summary>
        /// 批次报警标记
        /// </summary>
        public bool BatchAlarm
        {
            get { return _BatchAlarm; }
            set
            {
                if (_BatchAlarm != value)
                {
                    _BatchAlarm = value;
                }
                // Like SetValue, this raises PropertyChanged even when the flag did not change.
                this.OnPropertyChanged("BatchAlarm");
            }
        }

        private bool _BatchAlarm = false;

        /// <summary>
        /// 设备报警类型
        /// </summary>
        public List<SystemEnum.AlarmEnum> AlarmType { get; set; }

        /// <summary>
        /// Nothing is released here: the object stays usable after the call. Each reset goes
        /// through a setter, so one PropertyChanged event fires per scalar property. SetValue keeps
        /// its current value.
        /// </summary>
        public void Dispose()
        {
            // Assigns a new empty list instead of clearing the old one, so a caller that still
            // holds the old list keeps its items. The swap raises no change event.
            this.AlarmType = new List<SystemEnum.AlarmEnum>();
            this.CurrentBatch = 0;
            this.FormulaNo = "";
            this.isComplete = true;
            this.isEmptyBarrel = false;
            this.isWeighing = false;
            this.BatchAlarm = false;
            this.FinishBatch = 0;
            this.Batch = 0;
            this.listBucketFormulas = new List<FormulaDetailModel>();
            this.ProductNo = "";
            this.WorkOrderNo = "";
        }

    }
}
