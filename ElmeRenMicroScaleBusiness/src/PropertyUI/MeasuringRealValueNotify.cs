/*
 * Groups twenty-four per-scale weighing records into one container and defines the record type
 * that each slot holds. The container only creates and exposes the records. It does not implement
 * INotifyPropertyChanged, so swapping a slot raises no notification, while each record raises
 * PropertyChanged for its own values. Record setters raise the event on every assignment, even
 * when the value is unchanged, so a repeated reading still reaches bound views. Dispose on a
 * record clears the work order, batch and totals but keeps the set value, live weight and scale
 * alarm.
 */
using System.ComponentModel;

namespace ElmeRen.MicroScale.Business.PropertyUI
{
    /// <summary>
    /// A plain holder with no change events of its own. Consumers reach a scale's values through
    /// one of the numbered properties, slot 01 to slot 24.
    /// </summary>
    public class MeasuringRealValueNotify
    {
        /// <summary>
        /// Backing fields for the numbered properties. Each is filled by the constructor through
        /// its property and is changed afterwards only through that property's setter.
        /// </summary>
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_01;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_02;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_03;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_04;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_05;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_06;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_07;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_08;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_09;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_10;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_11;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_12;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_13;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_14;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_15;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_16;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_17;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_18;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_19;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_20;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_21;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_22;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_23;
        MeasuringScaleRealValueNotify measuringScaleRealValue_NO_24;
        /// <summary>
        /// 初始化
        /// </summary>
        public MeasuringRealValueNotify()
        {
            // Every slot gets its own fresh record, so no two slots share state. The getters
            // return non-null after construction unless a caller later assigns null.
            this.MeasuringScaleRealValue_NO_01 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_02 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_03 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_04 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_05 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_06 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_07 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_08 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_09 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_10 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_11 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_12 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_13 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_14 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_15 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_16 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_17 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_18 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_19 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_20 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_21 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_22 = new MeasuringScaleRealValueNotify();

            this.MeasuringScaleRealValue_NO_23 = new MeasuringScaleRealValueNotify();

            // The last slot is created here. Adding a 25th scale means adding a new field, a new
            // property and a new line here.
            this.MeasuringScaleRealValue_NO_24 = new MeasuringScaleRealValueNotify();

        }

        #region 秤重系统

        /// <summary>
        /// The setter swaps the whole record. Handlers attached to the old record stay on it, so
        /// anything listening must subscribe again to the new instance.
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_01
        {
            get
            {
                return measuringScaleRealValue_NO_01;
            }
            set
            {
                measuringScaleRealValue_NO_01 = value;
            }
        }

        /// <summary>
        /// Same plain get/set pattern as slot 01. The remaining slots up to 24 repeat it, each with
        /// its own backing field.
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_02
        {
            get { return measuringScaleRealValue_NO_02; }
            set { measuringScaleRealValue_NO_02 = value; }
        }

        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_03
        {
            get { return measuringScaleRealValue_NO_03; }
            set { measuringScaleRealValue_NO_03 = value; }
        }

        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_04
        {
            get { return measuringScaleRealValue_NO_04; }
            set { measuringScaleRealValue_NO_04 = value; }
        }

        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_05
        {
            get { return measuringScaleRealValue_NO_05; }
            set { measuringScaleRealValue_NO_05 = value; }
        }

        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_06
        {
            get { return measuringScaleRealValue_NO_06; }
            set { measuringScaleRealValue_NO_06 = value; }
        }

        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_07
        {
            get { return measuringScaleRealValue_NO_07; }
            set { measuringScaleRealValue_NO_07 = value; }
        }

        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_08
        {
            get { return measuringScaleRealValue_NO_08; }
            set { measuringScaleRealValue_NO_08 = value; }
        }

        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_09
        {
            get { return measuringScaleRealValue_NO_09; }
            set { measuringScaleRealValue_NO_09 = value; }
        }

        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_10
        {
            get { return measuringScaleRealValue_NO_10; }
            set { measuringScaleRealValue_NO_10 = value; }
        }

        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_11
        {
            get { return measuringScaleRealValue_NO_11; }
            set { measuringScaleRealValue_NO_11 = value; }
        }

        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_12
        {
            get { return measuringScaleRealValue_NO_12; }
            set { measuringScaleRealValue_NO_12 = value; }
        }

        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_13
        {
            get { return measuringScaleRealValue_NO_13; }
            set { measuringScaleRealValue_NO_13 = value; }
        }

        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_14
        {
            get { return measuringScaleRealValue_NO_14; }
            set { measuringScaleRealValue_NO_14 = value; }
        }

        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_15
        {
            get { return measuringScaleRealValue_NO_15; }
            set { measuringScaleRealValue_NO_15 = value; }
        }

        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_16
        {
            get { return measuringScaleRealValue_NO_16; }
            set { measuringScaleRealValue_NO_16 = value; }
        }

        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_17
        {
            get { return measuringScaleRealValue_NO_17; }
            set { measuringScaleRealValue_NO_17 = value; }
        }

        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_18
        {
            get { return measuringScaleRealValue_NO_18; }
            set { measuringScaleRealValue_NO_18 = value; }
        }

        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_19
        {
            get { return measuringScaleRealValue_NO_19; }
            set { measuringScaleRealValue_NO_19 = value; }
        }

        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_20
        {
            get { return measuringScaleRealValue_NO_20; }
            set { measuringScaleRealValue_NO_20 = value; }
        }

        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_21
        {
            get { return measuringScaleRealValue_NO_21; }
            set { measuringScaleRealValue_NO_21 = value; }
        }

        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_22
        {
            get { return measuringScaleRealValue_NO_22; }
            set { measuringScaleRealValue_NO_22 = value; }
        }

        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_23
        {
            get { return measuringScaleRealValue_NO_23; }
            set { measuringScaleRealValue_NO_23 = value; }
        }

        /// <summary>
        /// Highest slot. There is no indexer, so code that maps a scale number to a record must
        /// name each property.
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_24
        {
            get { return measuringScaleRealValue_NO_24; }
            set { measuringScaleRealValue_NO_24 = value; }
        }

        #endregion


    }


    /// <summary>
    /// Live and batch values for one scale. Every setter raises PropertyChanged after assignment,
    /// whether or not the value changed.
    /// </summary>
    public class MeasuringScaleRealValueNotify : INotifyPropertyChanged, System.IDisposable
    {
        #region 事件

        /// <summary>
        /// Each record has its own event, so a view bound to several scales subscribes to each
        /// record separately.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when at least one handler is attached. The name passed must match
        /// the property for bindings to refresh.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region 属性


        /// <summary>
        /// Starts at zero, and Dispose does not reset it.
        /// </summary>
        decimal _SetValue = 0;
        /// <summary>
        /// 设定值
        /// </summary>
        public decimal SetValue
        {
            get
            {
                return _SetValue;
            }
            set
            {
                // The comparison only guards the store, and the notify call below sits outside it.
                // So assigning 5 when the value is already 5 still raises PropertyChanged for
                // SetValue.
                if (_SetValue != value)
                {
                    _SetValue = value;
                }
                this.OnPropertyChanged("SetValue");
            }
        }

        /// <summary>
        /// Live weight as a decimal. Dispose leaves it untouched, so it keeps its last value until
        /// assigned again.
        /// </summary>
        decimal _ScaleRealValue = 0;
        /// <summary>
        /// 秤真实重量
        /// </summary>
        public decimal ScaleRealValue
        {
            get
            {
                return _ScaleRealValue;
            }
            set
            {
                if (_ScaleRealValue != value)
                {
                    _ScaleRealValue = value;
                }
                // Raised on every assignment, so a view refreshes for each incoming value even
                // when two in a row are equal. For example, 12.5 then 12.5 raises two events.
                this.OnPropertyChanged("ScaleRealValue");
            }
        }

        /// <summary>
        /// Alarm flag for the scale itself, separate from BatchAlarm. Dispose also leaves it
        /// unchanged.
        /// </summary>
        bool _ScaleAlarm = false;
        /// <summary>
        /// 秤报警状态
        /// </summary>
        public bool ScaleAlarm
        {
            get
            {
                return _ScaleAlarm;
            }
            set
            {
                if (_ScaleAlarm != value)
                {
                    _ScaleAlarm = value;
                }
                this.OnPropertyChanged("ScaleAlarm");
            }
        }

        /// <summary>
        /// Empty string by default and after Dispose. Null can be assigned and is stored as it is.
        /// </summary>
        string _WorkOrderNo = "";
        /// <summary>
        /// 工单号
        /// </summary>
        public string WorkOrderNo
        {
            get
            {
                return _WorkOrderNo;
            }
            set
            {
                if (_WorkOrderNo != value)
                {
                    _WorkOrderNo = value;
                }
                // Raised even for equal text; the comparison above only decides whether to store.
                this.OnPropertyChanged("WorkOrderNo");
            }
        }

        /// <summary>
        /// Batch is a decimal here, while the work order holder in the same namespace uses an int
        /// Batch. Copying a value from here into that class therefore needs an explicit cast.
        /// </summary>
        decimal _Batch = 0;
        /// <summary>
        /// 批次
        /// </summary>
        public decimal Batch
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
                }
                this.OnPropertyChanged("Batch");
            }
        }
        /// <summary>
        /// Set total, reset to zero by Dispose, as ActualTotalValue is.
        /// </summary>
        decimal _SetTotalValue = 0;
        /// <summary>
        /// 设定总值
        /// </summary>
        public decimal SetTotalValue
        {
            get
            {
                return _SetTotalValue;
            }
            set
            {
                if (_SetTotalValue != value)
                {
                    _SetTotalValue = value;
                }
                this.OnPropertyChanged("SetTotalValue");
            }
        }
        /// <summary>
        /// Actual total. This class never computes it from ScaleRealValue, so callers must assign
        /// it.
        /// </summary>
        decimal _ActualTotalValue = 0;
        /// <summary>
        /// 真实总值
        /// </summary>
        public decimal ActualTotalValue
        {
            get
            {
                return _ActualTotalValue;
            }
            set
            {
                if (_ActualTotalValue != value)
                {
                    _ActualTotalValue = value;
                }
                this.OnPropertyChanged("ActualTotalValue");
            }
        }

        /// <summary>
        /// Alarm for the current batch. Dispose clears it to false, unlike ScaleAlarm.
        /// </summary>
        bool _BatchAlarm = false;
        /// <summary>
        /// 当前批次报警状态
        /// </summary>
        public bool BatchAlarm
        {
            get
            {
                return _BatchAlarm;
            }
            set
            {
                if (_BatchAlarm != value)
                {
                    _BatchAlarm = value;
                }
                this.OnPropertyChanged("BatchAlarm");
            }
        }

        #endregion 属性

        #region 方法
        /// <summary>
        /// 清空值
        /// </summary>
        public void Dispose()
        {
            // Resets through the setters, so each of the five cleared properties raises
            // PropertyChanged even if it was already at its default. SetValue, ScaleRealValue and
            // ScaleAlarm are left alone, and the object stays usable afterwards because nothing is
            // released.
            this.ActualTotalValue = 0;
            this.Batch = 0;
            this.BatchAlarm = false;
            this.SetTotalValue = 0;
            // WorkOrderNo is cleared last, so handlers reacting to it see the totals, batch and
            // batch alarm already reset.
            this.WorkOrderNo = "";
        }
        #endregion
    }
}
