/*
 * Bindable row of work-order data. It covers order, formula, machine, batch counters, channel,
 * material, stock, set value, tolerance, weighed and live weights, and the metering and
 * bucket-lock flags. Notifying setters raise PropertyChanged only when the new value differs, so
 * assigning the same value is silent. Display styling and the workOrderEnd and isComplete flags
 * are plain members that never notify. Dispose releases nothing; instead it resets part of the
 * order data to defaults through the setters, so bound views see each reset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace AutoScale.Business.CustomModel
{
    public class WorkOrderModel : INotifyPropertyChanged,IDisposable
    {
        /// <summary>
        /// Backing delegate for PropertyChanged, replaced as a whole on each subscribe or
        /// unsubscribe.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler onPropertyChanged;  

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                System.ComponentModel.PropertyChangedEventHandler handler = this.onPropertyChanged;
                System.ComponentModel.PropertyChangedEventHandler _temp;
                // Compare-and-swap retry: the combined delegate is published only if the field
                // still holds the snapshot it was built from. A concurrent change makes
                // CompareExchange return the newer delegate, and the loop rebuilds from it so no
                // subscription is lost.
                do
                {
                    _temp = handler;
                    System.ComponentModel.PropertyChangedEventHandler __temp = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(_temp, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onPropertyChanged, __temp, _temp);
                } while ((object)handler != (object)_temp);
            }
            remove
            {
                System.ComponentModel.PropertyChangedEventHandler handler = this.onPropertyChanged;
                System.ComponentModel.PropertyChangedEventHandler _temp;
                // Removal uses the same retry. Removing a handler that is not subscribed leaves
                // the list as it was.
                do
                {
                    _temp = handler;
                    System.ComponentModel.PropertyChangedEventHandler __temp = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(_temp, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onPropertyChanged, __temp, _temp);
                } while ((object)handler != (object)_temp);
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            // No subscribers means a null field, so no event is raised.
            if ((object)this.onPropertyChanged != null)
            {
                this.onPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 序号
        /// </summary>
        public int SerialNo { get; set; }

        /// <summary>
        /// Strings start empty rather than null. The setter compares by string value, so assigning
        /// an equal string from another source raises nothing.
        /// </summary>
        private string _WorkOrderNo = "";
        /// <summary>
        /// 生产工单
        /// </summary>
        public string WorkOrderNo
        {
            get { return this._WorkOrderNo; }
            set
            {
                if (_WorkOrderNo != value)
                {
                    _WorkOrderNo = value;
                    OnPropertyChanged("WorkOrderNo");
                }
            }
        }


        private string _FormulaNo = "";

        /// <summary>
        /// 配方编号
        /// </summary>
        public string FormulaNo
        {
            get { return this._FormulaNo; }
            set
            {
                if (_FormulaNo != value)
                {
                    _FormulaNo = value;
                    OnPropertyChanged("FormulaNo");
                }
            }
        }

        int _MachineID = 0;

        /// <summary>
        /// 机台ID
        /// </summary>
        public int MachineID
        {
            get { return this._MachineID; } 
            set
            {
                if (_MachineID != value)
                {
                    _MachineID = value;
                    OnPropertyChanged("MachineID");
                }
            }
        }

        int _Batch = 0;
        /// <summary>
        /// 计划批次
        /// </summary>
        public int Batch
        {
            get { return this._Batch; }
            set
            {
                if (_Batch != value)
                {
                    _Batch = value;
                    OnPropertyChanged("Batch");
                }
            }
        }


        /// <summary>
        /// 开始批次
        /// </summary>
        int _StartBatch = 0;
        public int StartBatch
        {
            get { return this._StartBatch; }
            set
            {
                if (_StartBatch != value)
                {
                    _StartBatch = value;
                    OnPropertyChanged("StartBatch");
                }
            }
        }

        /// <summary>
        /// Integer counters start at 0. For example, assigning CurrentBatch 3 twice raises one
        /// notification, on the first assignment only.
        /// </summary>
        int _CurrentBatch = 0;
        /// <summary>
        /// 生产批次
        /// </summary>
        public int CurrentBatch
        {
            get { return this._CurrentBatch; }
            set
            {
                if (_CurrentBatch != value)
                {
                    _CurrentBatch = value;
                    OnPropertyChanged("CurrentBatch");
                }
            }
        }

        int _OrderState = 0;

        /// <summary>
        /// 工单状态 0:等待；1：进行中；2:停止
        /// </summary>
        public int OrderState
        {
            get { return this._OrderState; }
            set
            {
                if (_OrderState != value)
                {
                    _OrderState = value;
                    OnPropertyChanged("OrderState");
                }
            }
        }

        /// <summary>
        /// Plain sort key with its own notification. It has no link to ChannelNo, so updating one
        /// leaves the other unchanged.
        /// </summary>
        int _ChannelNoSort = 0;

        public int ChannelNoSort
        {
            get { return this._ChannelNoSort; }
            set
            {
                if (_ChannelNoSort != value)
                {
                    _ChannelNoSort = value;
                    OnPropertyChanged("ChannelNoSort");
                }
            }
        }

        string _ChannelNo = "";
        /// <summary>
        /// 通道编号
        /// </summary>
        public string ChannelNo
        {
            get { return this._ChannelNo; }
            set
            {
                if (_ChannelNo != value)
                {
                    _ChannelNo = value;
                    OnPropertyChanged("ChannelNo");
                }
            }
        }

        string _MaterialNo = "";

        /// <summary>
        /// 物料编号
        /// </summary>
        public string MaterialNo
        {
            get { return this._MaterialNo; }
            set
            {
                if (_MaterialNo != value)
                {
                    _MaterialNo = value;
                    OnPropertyChanged("MaterialNo");
                }
            }
        }

        string _MaterialName = "";

        /// <summary>
        /// 物料名称
        /// </summary>
        public string MaterialName
        {
            get { return this._MaterialName; }
            set
            {
                if (_MaterialName != value)
                {
                    _MaterialName = value;
                    OnPropertyChanged("MaterialName");
                }
            }
        }

        /// <summary>
        /// Decimals compare by numeric value, so 5.0 and 5.00 count as equal. Assigning 5.00 over a
        /// stored 5.0 raises no notification and keeps the earlier value with its scale.
        /// </summary>
        decimal _MaterialStock = 0;

        /// <summary>
        ///物料库存
        /// </summary>

        public decimal MaterialStock
        {
            get { return this._MaterialStock; }
            set
            {
                if (_MaterialStock != value)
                {
                    _MaterialStock = value;
                    OnPropertyChanged("MaterialStock");
                }
            }
        }
      
        decimal _SetValue = 0;

        /// <summary>
        /// 设定值，
        /// </summary>

        public decimal SetValue
        {
            get { return this._SetValue; }
            set
            {
                if (_SetValue != value)
                {
                    _SetValue = value;
                    OnPropertyChanged("SetValue");
                }
            }
        }

        decimal _Tolerance = 0;
        /// <summary>
        /// 公差
        /// </summary>
        public decimal Tolerance
        {
            get { return this._Tolerance; }
            set
            {
                if (_Tolerance != value)
                {
                    _Tolerance = value;
                    OnPropertyChanged("Tolerance");
                }
            }
        }

        decimal _WeighingValue = 0;

        /// <summary>
        /// 已称重完成物料 
        /// </summary>

        public decimal WeighingValue
        {
            get { return this._WeighingValue; }
            set
            {
                if (_WeighingValue != value)
                {
                    _WeighingValue = value;
                    OnPropertyChanged("WeighingValue");
                }
            }
        }

        decimal _RealScaleValue = 0;

        /// <summary>
        /// 当称重物料时，是实时显示的重量
        /// </summary>
        public decimal RealScaleValue
        {
            get { return this._RealScaleValue; }
            set
            {
                if (_RealScaleValue != value)
                {
                    _RealScaleValue = value;
                    OnPropertyChanged("RealScaleValue");
                }
            }
        }

        bool _Metering = false;

        /// <summary>
        /// 是否正称重
        /// </summary>
        public bool Metering
        {
            get { return this._Metering; }
            set
            {
                if (_Metering != value)
                {
                    _Metering = value;
                    OnPropertyChanged("Metering");
                }
            }
        }

        bool _BucketLocking = false;

        /// <summary>
        /// 是否锁定料斗
        /// </summary>
        public bool BucketLocking
        {
            get { return this._BucketLocking; }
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
        /// The Thickness arguments are left, top, right and bottom, so by default only a 1-unit top
        /// border is drawn.
        /// </summary>
        System.Windows.Thickness _BorderThickness = new System.Windows.Thickness(0,1,0,0);

        /// <summary>
        /// The styling setters raise no PropertyChanged, so a change made after a view has bound to
        /// the row is not pushed to that view.
        /// </summary>
        public System.Windows.Thickness BorderThickness
        {
            get { return this._BorderThickness; }
            set 
            {
                this._BorderThickness = value; ;
            }
        }

        /// <summary>
        /// The border and foreground brushes default to new white brushes for each instance.
        /// </summary>
        System.Windows.Media.Brush _BorderColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);

        public System.Windows.Media.Brush BorderColor
        {
            get { return this._BorderColor; }
            set
            {
                this._BorderColor = value; ;
            }
        }

        System.Windows.Media.Brush _ForegroundColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);

        public System.Windows.Media.Brush ForegroundColor
        {
            get { return this._ForegroundColor; }
            set { this._ForegroundColor = value; }
        }

        /// <summary>
        /// Plain flag with no notification and no tie to OrderState; the setters never update it.
        /// </summary>
        bool _workOrderEnd = false;
        public bool workOrderEnd
        {
            get { return _workOrderEnd; }
            set { _workOrderEnd = value; }
        }

        bool _isComplete = false;
        /// <summary>
        /// 是否完成，逻辑处理属性，不绑定
        /// </summary>
        public bool isComplete
        {
            get { return _isComplete; }
            set { _isComplete = value; }
        }

        /// <summary>
        /// Resets WorkOrderNo, FormulaNo, MachineID, Batch, CurrentBatch, OrderState, MaterialNo,
        /// MaterialName and SetValue. StartBatch, the channel fields, stock, tolerance, weights,
        /// flags and styling keep their values. Every reset goes through a setter, so
        /// PropertyChanged fires for each field not already at its default. The object stays usable
        /// afterward, and a second Dispose raises nothing.
        /// </summary>
        public void Dispose()
        {
            Batch = 0;
            CurrentBatch = 0;
            MachineID = 0;
            MaterialNo = "";
            MaterialName = "";
            OrderState = 0;
            FormulaNo = "";
            SetValue = 0M;

            WorkOrderNo = "";
        }


    }
}
