/*
 * Holds the live weighing values shown for 24 weighing units. An outer container creates one
 * MeasuringScaleRealValueNotify per unit in its constructor and exposes each through its own
 * numbered property. Each unit raises PropertyChanged so bound views refresh as its set value,
 * live reading, alarms, batch, order number and totals are written. The container itself raises no
 * notifications, and each unit setter stores a new value only when it differs but notifies on
 * every write. Dispose on a unit clears its order and batch data while keeping its set value, live
 * reading and scale alarm.
 */
using System.ComponentModel;
using System;

namespace CustomScale.Business.PropertyUI
{
    /// <summary>
    /// 称重实时参数显示
    /// </summary>
    public class MeasuringRealValueNotify
    {
        /// <summary>
        /// Fills all 24 slots up front, so a freshly built container returns no null from any
        /// numbered property unless a caller later assigns null.
        /// </summary>
        public MeasuringRealValueNotify()
        {
            MeasuringScaleRealValue_NO_01 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_02 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_03 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_04 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_05 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_06 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_07 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_08 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_09 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_10 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_11 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_12 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_13 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_14 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_15 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_16 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_17 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_18 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_19 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_20 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_21 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_22 = new MeasuringScaleRealValueNotify();
            MeasuringScaleRealValue_NO_23 = new MeasuringScaleRealValueNotify();
            // The slots are independent. Nothing in this class maps a bucket or unit number to a
            // slot, so callers choose the property by its name.
            MeasuringScaleRealValue_NO_24 = new MeasuringScaleRealValueNotify();
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_01;
        /// <summary>
        /// Plain get and set with no change notification and no null check. Assigning a new unit
        /// here swaps the object silently, and bindings that go through this property are not told
        /// of the replacement.
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_01 {
            set {
                _MeasuringScaleRealValue_NO_01 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_01;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_02;
        /// <summary>
        /// Same shape as slot 01. The slot number exists only in the property name; the unit object
        /// itself carries no number.
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_02
        {
            set
            {
                _MeasuringScaleRealValue_NO_02 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_02;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_03;
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_03
        {
            set
            {
                _MeasuringScaleRealValue_NO_03 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_03;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_04;
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_04
        {
            set
            {
                _MeasuringScaleRealValue_NO_04 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_04;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_05;
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_05
        {
            set
            {
                _MeasuringScaleRealValue_NO_05 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_05;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_06;
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_06
        {
            set
            {
                _MeasuringScaleRealValue_NO_06 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_06;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_07;
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_07
        {
            set
            {
                _MeasuringScaleRealValue_NO_07 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_07;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_08;
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_08
        {
            set
            {
                _MeasuringScaleRealValue_NO_08 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_08;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_09;    
        /// <summary>
        /// Each slot has its own backing field, so replacing or disposing one unit never affects
        /// the others.
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_09
        {
            set
            {
                _MeasuringScaleRealValue_NO_09 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_09;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_10;
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_10
        {
            set
            {
                _MeasuringScaleRealValue_NO_10 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_10;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_11;
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_11
        {
            set
            {
                _MeasuringScaleRealValue_NO_11 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_11;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_12;
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_12
        {
            set
            {
                _MeasuringScaleRealValue_NO_12 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_12;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_13;
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_13
        {
            set
            {
                _MeasuringScaleRealValue_NO_13 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_13;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_14;
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_14
        {
            set
            {
                _MeasuringScaleRealValue_NO_14 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_14;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_15;
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_15
        {
            set
            {
                _MeasuringScaleRealValue_NO_15 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_15;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_16;
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_16
        {
            set
            {
                _MeasuringScaleRealValue_NO_16 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_16;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_17;
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_17
        {
            set
            {
                _MeasuringScaleRealValue_NO_17 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_17;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_18;
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_18
        {
            set
            {
                _MeasuringScaleRealValue_NO_18 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_18;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_19;
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_19
        {
            set
            {
                _MeasuringScaleRealValue_NO_19 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_19;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_20;
        /// <summary>
        /// Units are not shared between slots by the constructor. Assigning one instance to two
        /// slots would make both slots show and reset the same values.
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_20
        {
            set
            {
                _MeasuringScaleRealValue_NO_20 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_20;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_21;
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_21
        {
            set
            {
                _MeasuringScaleRealValue_NO_21 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_21;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_22;
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_22
        {
            set
            {
                _MeasuringScaleRealValue_NO_22 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_22;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_23;
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_23
        {
            set
            {
                _MeasuringScaleRealValue_NO_23 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_23;
            }
        }

        private MeasuringScaleRealValueNotify _MeasuringScaleRealValue_NO_24;
        /// <summary>
        /// This is the last slot. The container offers no indexer or collection, so adding a unit
        /// means adding a field, a property and a constructor line.
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_24
        {
            set
            {
                _MeasuringScaleRealValue_NO_24 = value;
            }
            get
            {
                return _MeasuringScaleRealValue_NO_24;
            }
        }
    }

    /// <summary>
    /// 称重单元实时参数
    /// </summary>
    public class MeasuringScaleRealValueNotify : INotifyPropertyChanged,IDisposable
    {
         /// <summary>
         /// Raised for every assignment to any of the eight properties, including assignments that
         /// leave the value unchanged, and for each reset made by Dispose.
         /// </summary>
         public event PropertyChangedEventHandler PropertyChanged;

         /// <summary>
         /// Every setter passes its property name as a literal string, so renaming a property
         /// without updating the string leaves bindings to it without refresh.
         /// </summary>
         private void OnPropertyChanged(string propertyName)
         {
             if (PropertyChanged != null)
                 PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
         }

        /// <summary>
        /// 设定值，实际称重结果和阈值比较的标准
        /// </summary>
         private decimal _SetValue = 0;
         /// <summary>
         /// Compared against the live weighing result and thresholds elsewhere; this class does no
         /// comparison itself.
         /// </summary>
         public decimal SetValue
         {
             set{
                 // Decimal equality ignores trailing zeros. With 2.5 stored, assigning 2.50
                 // compares equal, so 2.5 stays stored and a binding that shows the raw value
                 // still shows 2.5 after the notification.
                 if(_SetValue != value)
                 {
                     _SetValue = value;
                 }
                 this.OnPropertyChanged("SetValue");
             }
             get
             { return _SetValue; }
         }

        /// <summary>
        /// 称重实际值，模拟量
        /// </summary>
         private decimal _ScaleRealValue = 0;
         /// <summary>
         /// Each write raises PropertyChanged even when the weight is unchanged, so the
         /// notification rate follows the write rate, not the rate of change.
         /// </summary>
         public decimal ScaleRealValue
         {
             set
             {
                 if (_ScaleRealValue != value)
                 {
                     _ScaleRealValue = value;
                 }
                 this.OnPropertyChanged("ScaleRealValue");
             }
             get
             { return _ScaleRealValue; }
         }

        /// <summary>
        /// 称重系统是否正常，true表示本系统有信号量
        /// </summary>
         private bool _ScaleAlarm = false;
         /// <summary>
         /// Dispose does not reset this flag, so an alarm set before disposal still shows
         /// afterwards.
         /// </summary>
         public bool ScaleAlarm
         {
             set
             {
                 if (_ScaleAlarm != value)
                 {
                     _ScaleAlarm = value;
                 }
                 this.OnPropertyChanged("ScaleAlarm");
             }
             get
             { return _ScaleAlarm; }
         }

         private string _WorkOrderNo = "";
         /// <summary>
         /// Starts empty and Dispose sets it back to empty. Assigning null stores null, because
         /// null differs from the empty string, and the getter then returns null.
         /// </summary>
         public string WorkOrderNo
         {
             set
             {
                 if (_WorkOrderNo != value)
                 {
                     _WorkOrderNo = value;
                 }
                 this.OnPropertyChanged("WorkOrderNo");
             }
             get
             {
                 return _WorkOrderNo;
             }
         }

         private decimal _Batch = 0;
         /// <summary>
         /// A decimal that starts at 0 and is set back to 0 by Dispose. Nothing in this class
         /// changes it on its own.
         /// </summary>
         public decimal Batch
         {
             set
             {
                 if (_Batch != value)
                 {
                     _Batch = value;
                 }
                 this.OnPropertyChanged("Batch");
             }
             get
             { return _Batch; }
         }

         private decimal _SetTotalValue = 0;
         /// <summary>
         /// Nothing here derives this total from SetValue or Batch; callers must write it
         /// themselves.
         /// </summary>
         public decimal SetTotalValue
         {
             set
             {
                 if (_SetTotalValue != value)
                 {
                     _SetTotalValue = value;
                 }
                 this.OnPropertyChanged("SetTotalValue");
             }
             get
             {
                 return _SetTotalValue;
             }
         }

         private decimal _ActualTotalValue = 0;
         /// <summary>
         /// Likewise not computed from ScaleRealValue. The actual and set totals are stored side by
         /// side, and any comparison between them happens outside this class.
         /// </summary>
         public decimal ActualTotalValue
         {
             set
             {
                 if (_ActualTotalValue != value)
                 {
                     _ActualTotalValue = value;
                 }
                 this.OnPropertyChanged("ActualTotalValue");
             }
             get
             {
                 return _ActualTotalValue;
             }
         }

         /// <summary>
         /// 种混合是否出现报警，表示混合的结果超出了设定的绝对范围
         /// </summary>
         private bool _BatchAlarm = false;
         /// <summary>
         /// Not derived here from the totals or the set value; it changes only when a caller
         /// assigns it.
         /// </summary>
         public bool BatchAlarm
         {
             set
             {
                 if (_BatchAlarm != value)
                 {
                     _BatchAlarm = value;
                 }
                 this.OnPropertyChanged("BatchAlarm");
             }
             get
             { return _BatchAlarm; }
         }

         /// <summary>
         /// Each assignment goes through its setter, giving five PropertyChanged notifications in
         /// this order. Subscribers stay attached, so the object can be reused after Dispose.
         /// </summary>
         public void Dispose()
         {
             ActualTotalValue = 0;
             Batch = 0;
             BatchAlarm = false;
             SetTotalValue = 0;
             WorkOrderNo = "";
         }
    }
}
