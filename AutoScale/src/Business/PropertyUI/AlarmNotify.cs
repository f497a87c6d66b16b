/*
 * Keeps one bindable boolean per alarm of the weighing line. When a value changes, most setters
 * update a shared table of active alarm texts, a combined display text, per-channel alarm flags
 * and a stored alarm history. Each setter acts on the instance held at
 * SystemClass.RealTimeValue.MachineAlarm: it adds or removes its key in that instance's
 * ImportantAlarm, then assigns ImportantMassage, whose setter rebuilds the joined text and
 * ShowErrorMassage. On a rising edge, when the scale index it needs exists, a setter also calls
 * AlarmMassage. AlarmMassage records one history row per scheduling model and type/channel pair
 * through B_Alarm and may add a sort-list entry. The empty-barrel alarm uses ErrorMassage instead
 * of the table, and first runs FristBarrelWeightCheckingOverproof to rewind batch counters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using SystemClass = AutoScale.Business.Common.SystemClass;
using Common;
using AutoScale.Business.StationUI;
using AutoScale.BLL.Forms;
using AutoScale.Model;

namespace AutoScale.Business.PropertyUI
{
    /// <summary>
    /// Each private field holds the last value written to its alarm. The change guard in every
    /// boolean setter compares against that field, so writing the same value twice does nothing the
    /// second time. The table, the texts and the per-channel flags that the setters change are
    /// those reached through SystemClass.RealTimeValue.MachineAlarm, not necessarily this object's
    /// own members.
    /// </summary>
    public class AlarmNotify : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged对象

        /// <summary> 属性更改通知事件 </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary> 通知属性值已更改 </summary>
        /// <param name="propertyName">已更改的属性名称</param>
        private void OnPropertyChanged(string propertyName)
        {
            // The event is raised only when at least one handler is attached. With no subscriber
            // the new value is still stored, just without any view being told.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        /// <summary>
        /// Keys are the alarm property names, for example "MeteringTimeout_NO_7", and values are
        /// the localized texts looked up by resource key. Setters add a key on a rising edge only
        /// if it is missing and remove it on a falling edge, so at most one entry exists per alarm.
        /// The ImportantMassage setter concatenates these values to build the display text.
        /// </summary>
        public Dictionary<string, string> ImportantAlarm = new Dictionary<string, string>();   //重要报警 用于导航点击提示报警内容

        /// <summary> 报警提示信息 </summary>
        private string _ShowErrorMassage = "";
        /// <summary>
        /// Combined text shown to the operator. Within this class it is written only by the
        /// ErrorMassage and ImportantMassage setters, which put the important text first and the
        /// error text after it.
        /// </summary>
        public string ShowErrorMassage
        {
            get { return _ShowErrorMassage; }
            // Assigning raises PropertyChanged even when the new text equals the old one, because
            // this setter has no change guard.
            set { _ShowErrorMassage = value; OnPropertyChanged("ShowErrorMassage"); }
        }

        /// <summary> 报警错误提示信息 </summary>
        private string _ErrorMassage = "";
        public string ErrorMassage
        {
            get { return _ErrorMassage; }
            // Stores the value, then rebuilds ShowErrorMassage on the shared instance as this
            // object's important text followed by the shared instance's ErrorMassage. For example,
            // important text "X" and error text "Y" give "XY". The FailureBarrel setter reaches
            // this through += and = "".
            set { _ErrorMassage = value; SystemClass.RealTimeValue.MachineAlarm.ShowErrorMassage = _ImportantMassage + SystemClass.RealTimeValue.MachineAlarm.ErrorMassage; OnPropertyChanged("ErrorMassage"); }
        }

        /// <summary> 重要报警提示信息 </summary>
        private string _ImportantMassage = "";
        public string ImportantMassage
        {
            get { return _ImportantMassage; }
            // Whatever is assigned is discarded: the setter always recomputes the text by joining
            // every ImportantAlarm value with no separator. This is why callers assign "" just to
            // trigger a refresh. For example, entries "a" and "b" give "ab", and ShowErrorMassage
            // on the shared instance becomes "ab" plus the current error text.
            set { _ImportantMassage = string.Join("", ImportantAlarm.Values); SystemClass.RealTimeValue.MachineAlarm.ShowErrorMassage = _ImportantMassage + SystemClass.RealTimeValue.MachineAlarm.ErrorMassage; OnPropertyChanged("ImportantMassage"); }
        }

        /// <summary> 报警状态 计量超时 </summary>
        private bool _MeteringTimeout_NO_1 = false;
        /// <summary>
        /// Channel 1 of the MeteringTimeout group, history type 1, resource A001. Channels in this
        /// group come in pairs that share one scale index and one Alarm flag: channels 1 and 2 both
        /// use ScaleIndex[0] and both write Alarm_NO_1.
        /// </summary>
        public bool MeteringTimeout_NO_1
        {
            get { return _MeteringTimeout_NO_1; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringTimeout_NO_1 != value)
                {
                    if (value)
                    {
                        // Dictionary.Add throws on an existing key, so the add runs only when the
                        // entry is absent.
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_1"))
                        {
                            // FindResource throws if A001 is not in the application resources.
                            // That exception leaves the setter before the backing field and the
                            // notification are updated.
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringTimeout_NO_1", Application.Current.FindResource("A001").ToString());
                        }
                        // The refresh must follow the Add: the ImportantMassage setter rebuilds
                        // the text from the table, so refreshing first would leave this alarm out
                        // of the display.
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // The count guard keeps ScaleIndex[0] in range. With an empty index list
                        // the alarm is still shown, but no history row is written. AlarmMassage
                        // receives type 1, channel text "NO.01" and sort key 1.
                        if (MicroScale.ScaleIndex.Count() > 0) { AlarmMassage(1, "A001", MicroScale.ScaleIndex[0], "NO.01", 1); }
                    }
                    else
                    {
                        // Dropping the key removes this alarm's text from the next rebuild.
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_1")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringTimeout_NO_1");
                        // Refresh after the removal so the joined text no longer contains A001's
                        // text.
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    // Runs on both edges. Alarm_NO_1 therefore equals whatever was last written by
                    // any setter that targets it, channel 2 and the other channel-1 groups
                    // included; the values are not combined.
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_1 = value;
                    // The field is set only after all side effects, so anything reading the getter
                    // during those calls still sees the previous state.
                    _MeteringTimeout_NO_1 = value; OnPropertyChanged("MeteringTimeout_NO_1");
                }
            }
        }

        /// <summary> 报警状态 计量超时 </summary>
        private bool _MeteringTimeout_NO_2 = false;
        /// <summary>
        /// Channel 2 timeout, paired with channel 1. It uses resource A002, channel text "NO.02"
        /// and sort key 2, with the same ScaleIndex[0] slot and the same Alarm_NO_1 flag.
        /// </summary>
        public bool MeteringTimeout_NO_2
        {
            get { return _MeteringTimeout_NO_2; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringTimeout_NO_2 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_2"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringTimeout_NO_2", Application.Current.FindResource("A002").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // The index for timeout channel n is (n-1)/2 in integer division: (2-1)/2
                        // = 0, so one entry in ScaleIndex is enough.
                        if (MicroScale.ScaleIndex.Count() > 0) { AlarmMassage(1, "A002", MicroScale.ScaleIndex[0], "NO.02", 2); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_2")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringTimeout_NO_2");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    // Shares Alarm_NO_1 with channel 1, so either setter's last change decides the
                    // flag.
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_1 = value;
                    _MeteringTimeout_NO_2 = value; OnPropertyChanged("MeteringTimeout_NO_2");
                }
            }
        }

        /// <summary> 报警状态 计量超时 </summary>
        private bool _MeteringTimeout_NO_3 = false;
        /// <summary>
        /// Channel 3 timeout opens the second pair. It uses resource A003, ScaleIndex[1] and
        /// Alarm_NO_2.
        /// </summary>
        public bool MeteringTimeout_NO_3
        {
            get { return _MeteringTimeout_NO_3; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringTimeout_NO_3 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_3"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringTimeout_NO_3", Application.Current.FindResource("A003").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (3-1)/2 = 1, so ScaleIndex needs at least two entries before channel 3
                        // records history.
                        if (MicroScale.ScaleIndex.Count() > 1) { AlarmMassage(1, "A003", MicroScale.ScaleIndex[1], "NO.03", 3); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_3")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringTimeout_NO_3");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    // Channel 3 maps to flag (3+1)/2 = 2.
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_2 = value;
                    _MeteringTimeout_NO_3 = value; OnPropertyChanged("MeteringTimeout_NO_3");
                }
            }
        }

        /// <summary> 报警状态 计量超时 </summary>
        private bool _MeteringTimeout_NO_4 = false;
        /// <summary>
        /// Channel 4 timeout, paired with channel 3 on ScaleIndex[1] and Alarm_NO_2, using resource
        /// A004 and sort key 4.
        /// </summary>
        public bool MeteringTimeout_NO_4
        {
            get { return _MeteringTimeout_NO_4; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringTimeout_NO_4 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_4"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringTimeout_NO_4", Application.Current.FindResource("A004").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (4-1)/2 = 1 in integer arithmetic, the same slot as channel 3, so both
                        // channels' history lands on one scheduling model.
                        if (MicroScale.ScaleIndex.Count() > 1) { AlarmMassage(1, "A004", MicroScale.ScaleIndex[1], "NO.04", 4); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_4")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringTimeout_NO_4");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_2 = value;
                    _MeteringTimeout_NO_4 = value; OnPropertyChanged("MeteringTimeout_NO_4");
                }
            }
        }

        /// <summary> 报警状态 计量超时 </summary>
        private bool _MeteringTimeout_NO_5 = false;
        /// <summary>
        /// Channel 5 timeout, resource A005. It reads ScaleIndex[2] and writes Alarm_NO_3, shared
        /// with channel 6.
        /// </summary>
        public bool MeteringTimeout_NO_5
        {
            get { return _MeteringTimeout_NO_5; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringTimeout_NO_5 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_5"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringTimeout_NO_5", Application.Current.FindResource("A005").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Needs three index entries: (5-1)/2 = 2, so the guard is Count() > 2.
                        if (MicroScale.ScaleIndex.Count() > 2) { AlarmMassage(1, "A005", MicroScale.ScaleIndex[2], "NO.05", 5); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_5")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringTimeout_NO_5");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_3 = value;
                    _MeteringTimeout_NO_5 = value; OnPropertyChanged("MeteringTimeout_NO_5");
                }
            }
        }

        /// <summary> 报警状态 计量超时 </summary>
        private bool _MeteringTimeout_NO_6 = false;
        /// <summary>
        /// Channel 6 timeout, resource A006, same ScaleIndex[2] slot and Alarm_NO_3 flag as channel
        /// 5.
        /// </summary>
        public bool MeteringTimeout_NO_6
        {
            get { return _MeteringTimeout_NO_6; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringTimeout_NO_6 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_6"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringTimeout_NO_6", Application.Current.FindResource("A006").ToString()); 
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Type 1 with "NO.06" is a different lookup pair from channel 5's "NO.05",
                        // so both can get their own sort entry on the shared model.
                        if (MicroScale.ScaleIndex.Count() > 2) { AlarmMassage(1, "A006", MicroScale.ScaleIndex[2], "NO.06", 6); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_6")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringTimeout_NO_6");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_3 = value;
                    _MeteringTimeout_NO_6 = value; OnPropertyChanged("MeteringTimeout_NO_6");
                }
            }
        }

        /// <summary> 报警状态 计量超时 </summary>
        private bool _MeteringTimeout_NO_7 = false;
        /// <summary>
        /// Channel 7 timeout, resource A007, ScaleIndex[3] and Alarm_NO_4.
        /// </summary>
        public bool MeteringTimeout_NO_7
        {
            get { return _MeteringTimeout_NO_7; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringTimeout_NO_7 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_7"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringTimeout_NO_7", Application.Current.FindResource("A007").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (7-1)/2 = 3, so at least four entries are needed in the scale index
                        // list.
                        if (MicroScale.ScaleIndex.Count() > 3) { AlarmMassage(1, "A007", MicroScale.ScaleIndex[3], "NO.07", 7); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_7")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringTimeout_NO_7");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_4 = value;
                    _MeteringTimeout_NO_7 = value; OnPropertyChanged("MeteringTimeout_NO_7");
                }
            }
        }

        /// <summary> 报警状态 计量超时 </summary>
        private bool _MeteringTimeout_NO_8 = false;
        /// <summary>
        /// Channel 8 timeout, resource A008, paired with channel 7 on ScaleIndex[3] and Alarm_NO_4.
        /// </summary>
        public bool MeteringTimeout_NO_8
        {
            get { return _MeteringTimeout_NO_8; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringTimeout_NO_8 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_8"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringTimeout_NO_8", Application.Current.FindResource("A008").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Sort key 8 is passed with channel text "NO.08"; the sort key, not the
                        // text, is the numeric order stored in the entry.
                        if (MicroScale.ScaleIndex.Count() > 3) { AlarmMassage(1, "A008", MicroScale.ScaleIndex[3], "NO.08", 8); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_8")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringTimeout_NO_8");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_4 = value;
                    _MeteringTimeout_NO_8 = value; OnPropertyChanged("MeteringTimeout_NO_8");
                }
            }
        }

        /// <summary> 报警状态 计量超时 </summary>
        private bool _MeteringTimeout_NO_9 = false;
        /// <summary>
        /// Channel 9 timeout, resource A009, ScaleIndex[4] and Alarm_NO_5.
        /// </summary>
        public bool MeteringTimeout_NO_9
        {
            get { return _MeteringTimeout_NO_9; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringTimeout_NO_9 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_9"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringTimeout_NO_9", Application.Current.FindResource("A009").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (9-1)/2 = 4, so five index entries are required.
                        if (MicroScale.ScaleIndex.Count() > 4) { AlarmMassage(1, "A009", MicroScale.ScaleIndex[4], "NO.09", 9); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_9")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringTimeout_NO_9");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_5 = value;
                    _MeteringTimeout_NO_9 = value; OnPropertyChanged("MeteringTimeout_NO_9");
                }
            }
        }

        /// <summary> 报警状态 计量超时 </summary>
        private bool _MeteringTimeout_NO_10 = false;
        /// <summary>
        /// Channel 10 timeout, resource A010, second of the pair on ScaleIndex[4], writing
        /// Alarm_NO_5 like channel 9.
        /// </summary>
        public bool MeteringTimeout_NO_10
        {
            get { return _MeteringTimeout_NO_10; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringTimeout_NO_10 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_10"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringTimeout_NO_10", Application.Current.FindResource("A010").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Channel text "NO.10" has two digits like the single-digit ones
                        // ("NO.09"), so the lookup in AlarmMassage compares fixed-width strings.
                        if (MicroScale.ScaleIndex.Count() > 4) { AlarmMassage(1, "A010", MicroScale.ScaleIndex[4], "NO.10", 10); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_10")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringTimeout_NO_10");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_5 = value;
                    _MeteringTimeout_NO_10 = value; OnPropertyChanged("MeteringTimeout_NO_10");
                }
            }
        }

        /// <summary> 报警状态 计量超时 </summary>
        private bool _MeteringTimeout_NO_11 = false;
        /// <summary>
        /// Channel 11 timeout, resource A011, ScaleIndex[5] and Alarm_NO_6.
        /// </summary>
        public bool MeteringTimeout_NO_11
        {
            get { return _MeteringTimeout_NO_11; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringTimeout_NO_11 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_11"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringTimeout_NO_11", Application.Current.FindResource("A011").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (11-1)/2 = 5, so six entries are needed.
                        if (MicroScale.ScaleIndex.Count() > 5) { AlarmMassage(1, "A011", MicroScale.ScaleIndex[5], "NO.11", 11); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_11")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringTimeout_NO_11");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_6 = value;
                    _MeteringTimeout_NO_11 = value; OnPropertyChanged("MeteringTimeout_NO_11");
                }
            }
        }

        /// <summary> 报警状态 计量超时 </summary>
        private bool _MeteringTimeout_NO_12 = false;
        /// <summary>
        /// Channel 12 timeout, resource A012, paired with channel 11 on ScaleIndex[5] and
        /// Alarm_NO_6.
        /// </summary>
        public bool MeteringTimeout_NO_12
        {
            get { return _MeteringTimeout_NO_12; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringTimeout_NO_12 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_12"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringTimeout_NO_12", Application.Current.FindResource("A012").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Same slot as channel 11: (12-1)/2 = 5 after integer division drops the
                        // half.
                        if (MicroScale.ScaleIndex.Count() > 5) { AlarmMassage(1, "A012", MicroScale.ScaleIndex[5], "NO.12", 12); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_12")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringTimeout_NO_12");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_6 = value;
                    _MeteringTimeout_NO_12 = value; OnPropertyChanged("MeteringTimeout_NO_12");
                }
            }
        }

        /// <summary> 报警状态 计量超时 </summary>
        private bool _MeteringTimeout_NO_13 = false;
        /// <summary>
        /// Channel 13 timeout, resource A013, ScaleIndex[6] and Alarm_NO_7.
        /// </summary>
        public bool MeteringTimeout_NO_13
        {
            get { return _MeteringTimeout_NO_13; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringTimeout_NO_13 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_13"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringTimeout_NO_13", Application.Current.FindResource("A013").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (13-1)/2 = 6, so the guard requires seven entries.
                        if (MicroScale.ScaleIndex.Count() > 6) { AlarmMassage(1, "A013", MicroScale.ScaleIndex[6], "NO.13", 13); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_13")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringTimeout_NO_13");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_7 = value;
                    _MeteringTimeout_NO_13 = value; OnPropertyChanged("MeteringTimeout_NO_13");
                }
            }
        }

        /// <summary> 报警状态 计量超时 </summary>
        private bool _MeteringTimeout_NO_14 = false;
        /// <summary>
        /// Channel 14 timeout, resource A014, sharing ScaleIndex[6] and Alarm_NO_7 with channel 13.
        /// </summary>
        public bool MeteringTimeout_NO_14
        {
            get { return _MeteringTimeout_NO_14; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringTimeout_NO_14 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_14"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringTimeout_NO_14", Application.Current.FindResource("A014").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Records type 1, "NO.14", sort key 14 against the seventh scale index.
                        if (MicroScale.ScaleIndex.Count() > 6) { AlarmMassage(1, "A014", MicroScale.ScaleIndex[6], "NO.14", 14); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_14")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringTimeout_NO_14");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_7 = value;
                    _MeteringTimeout_NO_14 = value; OnPropertyChanged("MeteringTimeout_NO_14");
                }
            }
        }

        /// <summary> 报警状态 计量超时 </summary>
        private bool _MeteringTimeout_NO_15 = false;
        /// <summary>
        /// Channel 15 timeout, resource A015, ScaleIndex[7] and Alarm_NO_8.
        /// </summary>
        public bool MeteringTimeout_NO_15
        {
            get { return _MeteringTimeout_NO_15; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringTimeout_NO_15 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_15"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringTimeout_NO_15", Application.Current.FindResource("A015").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (15-1)/2 = 7, so eight entries are needed.
                        if (MicroScale.ScaleIndex.Count() > 7) { AlarmMassage(1, "A015", MicroScale.ScaleIndex[7], "NO.15", 15); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_15")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringTimeout_NO_15");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_8 = value;
                    _MeteringTimeout_NO_15 = value; OnPropertyChanged("MeteringTimeout_NO_15");
                }
            }
        }

        /// <summary> 报警状态 计量超时 </summary>
        private bool _MeteringTimeout_NO_16 = false;
        /// <summary>
        /// Channel 16 timeout, resource A016, paired with channel 15 on ScaleIndex[7] and
        /// Alarm_NO_8.
        /// </summary>
        public bool MeteringTimeout_NO_16
        {
            get { return _MeteringTimeout_NO_16; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringTimeout_NO_16 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_16"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringTimeout_NO_16", Application.Current.FindResource("A016").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (16-1)/2 = 7 in integer arithmetic, so channel 16 shares channel 15's
                        // scheduling model.
                        if (MicroScale.ScaleIndex.Count() > 7) { AlarmMassage(1, "A016", MicroScale.ScaleIndex[7], "NO.16", 16); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_16")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringTimeout_NO_16");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_8 = value;
                    _MeteringTimeout_NO_16 = value; OnPropertyChanged("MeteringTimeout_NO_16");
                }
            }
        }

        /// <summary> 报警状态 计量超时 </summary>
        private bool _MeteringTimeout_NO_17 = false;
        /// <summary>
        /// Channel 17 timeout, resource A017, ScaleIndex[8] and Alarm_NO_9.
        /// </summary>
        public bool MeteringTimeout_NO_17
        {
            get { return _MeteringTimeout_NO_17; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringTimeout_NO_17 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_17"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringTimeout_NO_17", Application.Current.FindResource("A017").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (17-1)/2 = 8, so nine entries are needed.
                        if (MicroScale.ScaleIndex.Count() > 8) { AlarmMassage(1, "A017", MicroScale.ScaleIndex[8], "NO.17", 17); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_17")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringTimeout_NO_17");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_9 = value;
                    _MeteringTimeout_NO_17 = value; OnPropertyChanged("MeteringTimeout_NO_17");
                }
            }
        }

        /// <summary> 报警状态 计量超时 </summary>
        private bool _MeteringTimeout_NO_18 = false;
        /// <summary>
        /// Channel 18 timeout, resource A018, sharing ScaleIndex[8] and Alarm_NO_9 with channel 17.
        /// </summary>
        public bool MeteringTimeout_NO_18
        {
            get { return _MeteringTimeout_NO_18; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringTimeout_NO_18 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_18"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringTimeout_NO_18", Application.Current.FindResource("A018").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Sort key 18 with text "NO.18" against the ninth scale index.
                        if (MicroScale.ScaleIndex.Count() > 8) { AlarmMassage(1, "A018", MicroScale.ScaleIndex[8], "NO.18", 18); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_18")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringTimeout_NO_18");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_9 = value;
                    _MeteringTimeout_NO_18 = value; OnPropertyChanged("MeteringTimeout_NO_18");
                }
            }
        }

        /// <summary> 报警状态 计量超时 </summary>
        private bool _MeteringTimeout_NO_19 = false;
        /// <summary>
        /// Channel 19 timeout, resource A019, ScaleIndex[9] and Alarm_NO_10.
        /// </summary>
        public bool MeteringTimeout_NO_19
        {
            get { return _MeteringTimeout_NO_19; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringTimeout_NO_19 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_19"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringTimeout_NO_19", Application.Current.FindResource("A019").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (19-1)/2 = 9, so ten entries are needed; with fewer, channels 19 and 20
                        // show their text but record no history.
                        if (MicroScale.ScaleIndex.Count() > 9) { AlarmMassage(1, "A019", MicroScale.ScaleIndex[9], "NO.19", 19); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_19")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringTimeout_NO_19");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_10 = value;
                    _MeteringTimeout_NO_19 = value; OnPropertyChanged("MeteringTimeout_NO_19");
                }
            }
        }

        /// <summary> 报警状态 计量超时 </summary>
        private bool _MeteringTimeout_NO_20 = false;
        /// <summary>
        /// Channel 20 timeout, the last of its group: resource A020, ScaleIndex[9] and Alarm_NO_10,
        /// shared with channel 19.
        /// </summary>
        public bool MeteringTimeout_NO_20
        {
            get { return _MeteringTimeout_NO_20; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringTimeout_NO_20 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_20"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringTimeout_NO_20", Application.Current.FindResource("A020").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (20-1)/2 = 9, the highest index this group reads.
                        if (MicroScale.ScaleIndex.Count() > 9) { AlarmMassage(1, "A020", MicroScale.ScaleIndex[9], "NO.20", 20); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringTimeout_NO_20")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringTimeout_NO_20");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_10 = value;
                    _MeteringTimeout_NO_20 = value; OnPropertyChanged("MeteringTimeout_NO_20");
                }
            }
        }

        /// <summary> 报警状态 计量超差 </summary>
        private bool _MeteringOverproof_NO_1 = false;
        /// <summary>
        /// Channel 1 of the MeteringOverproof group. It uses the same pairing as the timeout group
        /// (ScaleIndex[0], Alarm_NO_1) but history type 2 and resource A021. Its own table key lets
        /// it be listed alongside a channel-1 timeout.
        /// </summary>
        public bool MeteringOverproof_NO_1
        {
            get { return _MeteringOverproof_NO_1; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringOverproof_NO_1 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_1"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringOverproof_NO_1", Application.Current.FindResource("A021").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Type 2 keeps this lookup pair distinct from the timeout on the same
                        // channel, so both get sort entries on the model.
                        if (MicroScale.ScaleIndex.Count() > 0) { AlarmMassage(2, "A021", MicroScale.ScaleIndex[0], "NO.01", 1); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_1")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringOverproof_NO_1");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    // Alarm_NO_1 is also written by the channel-1 and channel-2 timeouts and
                    // others, so it reflects whichever changed last.
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_1 = value;
                    _MeteringOverproof_NO_1 = value; OnPropertyChanged("MeteringOverproof_NO_1");
                }
            }
        }
        
        /// <summary> 报警状态 计量超差 </summary>
        private bool _MeteringOverproof_NO_2 = false;
        /// <summary>
        /// Channel 2 tolerance alarm, resource A022, paired with channel 1 on ScaleIndex[0] and
        /// Alarm_NO_1.
        /// </summary>
        public bool MeteringOverproof_NO_2
        {
            get { return _MeteringOverproof_NO_2; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringOverproof_NO_2 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_2"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringOverproof_NO_2", Application.Current.FindResource("A022").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (2-1)/2 = 0, so one scale index entry is enough.
                        if (MicroScale.ScaleIndex.Count() > 0) { AlarmMassage(2, "A022", MicroScale.ScaleIndex[0], "NO.02", 2); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_2")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringOverproof_NO_2");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_1 = value;
                    _MeteringOverproof_NO_2 = value; OnPropertyChanged("MeteringOverproof_NO_2");
                }
            }
        }

        /// <summary> 报警状态 计量超差 </summary>
        private bool _MeteringOverproof_NO_3 = false;
        /// <summary>
        /// Channel 3 tolerance alarm, resource A023, ScaleIndex[1] and Alarm_NO_2.
        /// </summary>
        public bool MeteringOverproof_NO_3
        {
            get { return _MeteringOverproof_NO_3; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringOverproof_NO_3 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_3"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringOverproof_NO_3", Application.Current.FindResource("A023").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (3-1)/2 = 1, so two entries are needed.
                        if (MicroScale.ScaleIndex.Count() > 1) { AlarmMassage(2, "A023", MicroScale.ScaleIndex[1], "NO.03", 3); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_3")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringOverproof_NO_3");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_2 = value;
                    _MeteringOverproof_NO_3 = value; OnPropertyChanged("MeteringOverproof_NO_3");
                }
            }
        }

        /// <summary> 报警状态 计量超差 </summary>
        private bool _MeteringOverproof_NO_4 = false;
        /// <summary>
        /// Channel 4 tolerance alarm, resource A024, sharing ScaleIndex[1] and Alarm_NO_2 with
        /// channel 3.
        /// </summary>
        public bool MeteringOverproof_NO_4
        {
            get { return _MeteringOverproof_NO_4; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringOverproof_NO_4 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_4"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringOverproof_NO_4", Application.Current.FindResource("A024").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Records type 2, "NO.04", sort key 4 on the second scheduling slot.
                        if (MicroScale.ScaleIndex.Count() > 1) { AlarmMassage(2, "A024", MicroScale.ScaleIndex[1], "NO.04", 4); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_4")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringOverproof_NO_4");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_2 = value;
                    _MeteringOverproof_NO_4 = value; OnPropertyChanged("MeteringOverproof_NO_4");
                }
            }
        }

        /// <summary> 报警状态 计量超差 </summary>
        private bool _MeteringOverproof_NO_5 = false;
        /// <summary>
        /// Channel 5 tolerance alarm, resource A025, ScaleIndex[2] and Alarm_NO_3.
        /// </summary>
        public bool MeteringOverproof_NO_5
        {
            get { return _MeteringOverproof_NO_5; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringOverproof_NO_5 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_5"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringOverproof_NO_5", Application.Current.FindResource("A025").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (5-1)/2 = 2, so three entries are needed.
                        if (MicroScale.ScaleIndex.Count() > 2) { AlarmMassage(2, "A025", MicroScale.ScaleIndex[2], "NO.05", 5); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_5")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringOverproof_NO_5");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_3 = value;
                    _MeteringOverproof_NO_5 = value; OnPropertyChanged("MeteringOverproof_NO_5");
                }
            }
        }

        /// <summary> 报警状态 计量超差 </summary>
        private bool _MeteringOverproof_NO_6 = false;
        /// <summary>
        /// Channel 6 tolerance alarm, resource A026, paired with channel 5 on ScaleIndex[2] and
        /// Alarm_NO_3.
        /// </summary>
        public bool MeteringOverproof_NO_6
        {
            get { return _MeteringOverproof_NO_6; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringOverproof_NO_6 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_6"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringOverproof_NO_6", Application.Current.FindResource("A026").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (6-1)/2 = 2 after integer division, the same slot as channel 5.
                        if (MicroScale.ScaleIndex.Count() > 2) { AlarmMassage(2, "A026", MicroScale.ScaleIndex[2], "NO.06", 6); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_6")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringOverproof_NO_6");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_3 = value;
                    _MeteringOverproof_NO_6 = value; OnPropertyChanged("MeteringOverproof_NO_6");
                }
            }
        }

        /// <summary> 报警状态 计量超差 </summary>
        private bool _MeteringOverproof_NO_7 = false;
        /// <summary>
        /// Channel 7 tolerance alarm, resource A027, ScaleIndex[3] and Alarm_NO_4.
        /// </summary>
        public bool MeteringOverproof_NO_7
        {
            get { return _MeteringOverproof_NO_7; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringOverproof_NO_7 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_7"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringOverproof_NO_7", Application.Current.FindResource("A027").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (7-1)/2 = 3, so four entries are needed.
                        if (MicroScale.ScaleIndex.Count() > 3) { AlarmMassage(2, "A027", MicroScale.ScaleIndex[3], "NO.07", 7); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_7")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringOverproof_NO_7");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_4 = value;
                    _MeteringOverproof_NO_7 = value; OnPropertyChanged("MeteringOverproof_NO_7");
                }
            }
        }

        /// <summary> 报警状态 计量超差 </summary>
        private bool _MeteringOverproof_NO_8 = false;
        /// <summary>
        /// Channel 8 tolerance alarm, resource A028, sharing ScaleIndex[3] and Alarm_NO_4 with
        /// channel 7.
        /// </summary>
        public bool MeteringOverproof_NO_8
        {
            get { return _MeteringOverproof_NO_8; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringOverproof_NO_8 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_8"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringOverproof_NO_8", Application.Current.FindResource("A028").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Type 2, "NO.08", sort key 8 against the fourth scale index.
                        if (MicroScale.ScaleIndex.Count() > 3) { AlarmMassage(2, "A028", MicroScale.ScaleIndex[3], "NO.08", 8); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_8")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringOverproof_NO_8");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_4 = value;
                    _MeteringOverproof_NO_8 = value; OnPropertyChanged("MeteringOverproof_NO_8");
                }
            }
        }

        /// <summary> 报警状态 计量超差 </summary>
        private bool _MeteringOverproof_NO_9 = false;
        /// <summary>
        /// Channel 9 tolerance alarm, resource A029, ScaleIndex[4] and Alarm_NO_5.
        /// </summary>
        public bool MeteringOverproof_NO_9
        {
            get { return _MeteringOverproof_NO_9; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringOverproof_NO_9 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_9"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringOverproof_NO_9", Application.Current.FindResource("A029").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (9-1)/2 = 4, so five entries are needed.
                        if (MicroScale.ScaleIndex.Count() > 4) { AlarmMassage(2, "A029", MicroScale.ScaleIndex[4], "NO.09", 9); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_9")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringOverproof_NO_9");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_5 = value;
                    _MeteringOverproof_NO_9 = value; OnPropertyChanged("MeteringOverproof_NO_9");
                }
            }
        }

        /// <summary> 报警状态 计量超差 </summary>
        private bool _MeteringOverproof_NO_10 = false;
        /// <summary>
        /// Channel 10 tolerance alarm, resource A030, paired with channel 9 on ScaleIndex[4] and
        /// Alarm_NO_5.
        /// </summary>
        public bool MeteringOverproof_NO_10
        {
            get { return _MeteringOverproof_NO_10; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringOverproof_NO_10 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_10"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringOverproof_NO_10", Application.Current.FindResource("A030").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (10-1)/2 = 4 in integer arithmetic.
                        if (MicroScale.ScaleIndex.Count() > 4) { AlarmMassage(2, "A030", MicroScale.ScaleIndex[4], "NO.10", 10); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_10")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringOverproof_NO_10");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_5 = value;
                    _MeteringOverproof_NO_10 = value; OnPropertyChanged("MeteringOverproof_NO_10");
                }
            }
        }

        /// <summary> 报警状态 计量超差 </summary>
        private bool _MeteringOverproof_NO_11 = false;
        /// <summary>
        /// Channel 11 tolerance alarm, resource A031, ScaleIndex[5] and Alarm_NO_6.
        /// </summary>
        public bool MeteringOverproof_NO_11
        {
            get { return _MeteringOverproof_NO_11; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringOverproof_NO_11 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_11"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringOverproof_NO_11", Application.Current.FindResource("A031").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (11-1)/2 = 5, so six entries are needed.
                        if (MicroScale.ScaleIndex.Count() > 5) { AlarmMassage(2, "A031", MicroScale.ScaleIndex[5], "NO.11", 11); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_11")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringOverproof_NO_11");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_6 = value;
                    _MeteringOverproof_NO_11 = value; OnPropertyChanged("MeteringOverproof_NO_11");
                }
            }
        }

        /// <summary> 报警状态 计量超差 </summary>
        private bool _MeteringOverproof_NO_12 = false;
        /// <summary>
        /// Channel 12 tolerance alarm, resource A032, sharing ScaleIndex[5] and Alarm_NO_6 with
        /// channel 11.
        /// </summary>
        public bool MeteringOverproof_NO_12
        {
            get { return _MeteringOverproof_NO_12; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringOverproof_NO_12 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_12"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringOverproof_NO_12", Application.Current.FindResource("A032").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Type 2, "NO.12", sort key 12 on the sixth scheduling slot.
                        if (MicroScale.ScaleIndex.Count() > 5) { AlarmMassage(2, "A032", MicroScale.ScaleIndex[5], "NO.12", 12); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_12")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringOverproof_NO_12");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_6 = value;
                    _MeteringOverproof_NO_12 = value; OnPropertyChanged("MeteringOverproof_NO_12");
                }
            }
        }

        /// <summary> 报警状态 计量超差 </summary>
        private bool _MeteringOverproof_NO_13 = false;
        /// <summary>
        /// Channel 13 tolerance alarm, resource A033, ScaleIndex[6] and Alarm_NO_7.
        /// </summary>
        public bool MeteringOverproof_NO_13
        {
            get { return _MeteringOverproof_NO_13; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringOverproof_NO_13 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_13"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringOverproof_NO_13", Application.Current.FindResource("A033").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (13-1)/2 = 6, so seven entries are needed.
                        if (MicroScale.ScaleIndex.Count() > 6) { AlarmMassage(2, "A033", MicroScale.ScaleIndex[6], "NO.13", 13); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_13")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringOverproof_NO_13");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_7 = value;
                    _MeteringOverproof_NO_13 = value; OnPropertyChanged("MeteringOverproof_NO_13");
                }
            }
        }

        /// <summary> 报警状态 计量超差 </summary>
        private bool _MeteringOverproof_NO_14 = false;
        /// <summary>
        /// Channel 14 tolerance alarm, resource A034, paired with channel 13 on ScaleIndex[6] and
        /// Alarm_NO_7.
        /// </summary>
        public bool MeteringOverproof_NO_14
        {
            get { return _MeteringOverproof_NO_14; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringOverproof_NO_14 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_14"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringOverproof_NO_14", Application.Current.FindResource("A034").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (14-1)/2 = 6 after the half is dropped.
                        if (MicroScale.ScaleIndex.Count() > 6) { AlarmMassage(2, "A034", MicroScale.ScaleIndex[6], "NO.14", 14); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_14")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringOverproof_NO_14");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_7 = value;
                    _MeteringOverproof_NO_14 = value; OnPropertyChanged("MeteringOverproof_NO_14");
                }
            }
        }

        /// <summary> 报警状态 计量超差 </summary>
        private bool _MeteringOverproof_NO_15 = false;
        /// <summary>
        /// Channel 15 tolerance alarm, resource A035, ScaleIndex[7] and Alarm_NO_8.
        /// </summary>
        public bool MeteringOverproof_NO_15
        {
            get { return _MeteringOverproof_NO_15; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringOverproof_NO_15 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_15"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringOverproof_NO_15", Application.Current.FindResource("A035").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (15-1)/2 = 7, so eight entries are needed.
                        if (MicroScale.ScaleIndex.Count() > 7) { AlarmMassage(2, "A035", MicroScale.ScaleIndex[7], "NO.15", 15); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_15")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringOverproof_NO_15");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_8 = value;
                    _MeteringOverproof_NO_15 = value; OnPropertyChanged("MeteringOverproof_NO_15");
                }
            }
        }

        /// <summary> 报警状态 计量超差 </summary>
        private bool _MeteringOverproof_NO_16 = false;
        /// <summary>
        /// Channel 16 tolerance alarm, resource A036, sharing ScaleIndex[7] and Alarm_NO_8 with
        /// channel 15.
        /// </summary>
        public bool MeteringOverproof_NO_16
        {
            get { return _MeteringOverproof_NO_16; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringOverproof_NO_16 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_16"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringOverproof_NO_16", Application.Current.FindResource("A036").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Type 2, "NO.16", sort key 16 against the eighth scale index.
                        if (MicroScale.ScaleIndex.Count() > 7) { AlarmMassage(2, "A036", MicroScale.ScaleIndex[7], "NO.16", 16); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_16")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringOverproof_NO_16");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_8 = value;
                    _MeteringOverproof_NO_16 = value; OnPropertyChanged("MeteringOverproof_NO_16");
                }
            }
        }

        /// <summary> 报警状态 计量超差 </summary>
        private bool _MeteringOverproof_NO_17 = false;
        /// <summary>
        /// Channel 17 tolerance alarm, resource A037, ScaleIndex[8] and Alarm_NO_9.
        /// </summary>
        public bool MeteringOverproof_NO_17
        {
            get { return _MeteringOverproof_NO_17; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringOverproof_NO_17 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_17"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringOverproof_NO_17", Application.Current.FindResource("A037").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (17-1)/2 = 8, so nine entries are needed.
                        if (MicroScale.ScaleIndex.Count() > 8) { AlarmMassage(2, "A037", MicroScale.ScaleIndex[8], "NO.17", 17); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_17")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringOverproof_NO_17");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_9 = value;
                    _MeteringOverproof_NO_17 = value; OnPropertyChanged("MeteringOverproof_NO_17");
                }
            }
        }

        /// <summary> 报警状态 计量超差 </summary>
        private bool _MeteringOverproof_NO_18 = false;
        /// <summary>
        /// Channel 18 tolerance alarm, resource A038, paired with channel 17 on ScaleIndex[8] and
        /// Alarm_NO_9.
        /// </summary>
        public bool MeteringOverproof_NO_18
        {
            get { return _MeteringOverproof_NO_18; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringOverproof_NO_18 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_18"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringOverproof_NO_18", Application.Current.FindResource("A038").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (18-1)/2 = 8 in integer arithmetic.
                        if (MicroScale.ScaleIndex.Count() > 8) { AlarmMassage(2, "A038", MicroScale.ScaleIndex[8], "NO.18", 18); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_18")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringOverproof_NO_18");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_9 = value;
                    _MeteringOverproof_NO_18 = value; OnPropertyChanged("MeteringOverproof_NO_18");
                }
            }
        }

        /// <summary> 报警状态 计量超差 </summary>
        private bool _MeteringOverproof_NO_19 = false;
        /// <summary>
        /// Channel 19 tolerance alarm, resource A039, ScaleIndex[9] and Alarm_NO_10.
        /// </summary>
        public bool MeteringOverproof_NO_19
        {
            get { return _MeteringOverproof_NO_19; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringOverproof_NO_19 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_19"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringOverproof_NO_19", Application.Current.FindResource("A039").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // (19-1)/2 = 9, so ten entries are needed.
                        if (MicroScale.ScaleIndex.Count() > 9) { AlarmMassage(2, "A039", MicroScale.ScaleIndex[9], "NO.19", 19); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_19")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringOverproof_NO_19");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_10 = value;
                    _MeteringOverproof_NO_19 = value; OnPropertyChanged("MeteringOverproof_NO_19");
                }
            }
        }

        /// <summary> 报警状态 计量超差 </summary>
        private bool _MeteringOverproof_NO_20 = false;
        /// <summary>
        /// Channel 20 tolerance alarm, resource A040, the last pair member on ScaleIndex[9] and
        /// Alarm_NO_10.
        /// </summary>
        public bool MeteringOverproof_NO_20
        {
            get { return _MeteringOverproof_NO_20; }
            set
            {
                // 防止频繁重复触发
                if (_MeteringOverproof_NO_20 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_20"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MeteringOverproof_NO_20", Application.Current.FindResource("A040").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // The highest index this group reads: (20-1)/2 = 9.
                        if (MicroScale.ScaleIndex.Count() > 9) { AlarmMassage(2, "A040", MicroScale.ScaleIndex[9], "NO.20", 20); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MeteringOverproof_NO_20")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MeteringOverproof_NO_20");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_10 = value;
                    _MeteringOverproof_NO_20 = value; OnPropertyChanged("MeteringOverproof_NO_20");
                }
            }
        }
        
        
        /// <summary> 空桶重量超差 </summary>
        private bool _FailureBarrel = false;
        /// <summary>
        /// Unlike the table-based alarms, this one reports through ErrorMassage, and on a rising
        /// edge it also rewinds batch state before recording. It writes Alarm_NO_1 on both edges.
        /// </summary>
        public bool FailureBarrel
        {
            get { return _FailureBarrel; }
            set
            {
                // 防止频繁重复触发
                if (_FailureBarrel != value)
                {
                    if (value)
                    {
                        // Appends the A071 text to the shared error text; the ErrorMassage setter
                        // then rebuilds ShowErrorMassage. Because the falling branch empties the
                        // string, a rise, fall, rise sequence gives "t", "", "t", not "tt".
                        SystemClass.RealTimeValue.MachineAlarm.ErrorMassage += Application.Current.FindResource("A071").ToString();
                        // With an empty scale index list, neither the batch rewind nor the history
                        // row happens; only the error text is shown.
                        if (MicroScale.ScaleIndex.Count() > 0) 
                        {
                            // Runs before the history row is written. When the queue holds a
                            // single scheduling model, that model is both the newest one rewound
                            // here and model 0 read by AlarmMassage, so the row records batch 0.
                            FristBarrelWeightCheckingOverproof();
                            // Type 0 with an empty channel is never put on a sort list, so each
                            // rising edge writes a history row against scheduling model 0,
                            // provided the queue is non-empty.
                            AlarmMassage(0, "A071", 0, "", 1); 
                        }
                    }
                    else
                    {
                        // Clears the whole shared error text, including anything other code
                        // appended, not just the A071 part.
                        SystemClass.RealTimeValue.MachineAlarm.ErrorMassage = "";
                    }
                    // Shares Alarm_NO_1 with the channel-1 and channel-2 alarms of the other
                    // groups.
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_1 = value;
                    _FailureBarrel = value; OnPropertyChanged("FailureBarrel");
                }
            }
        }
        
        /// <summary> 报警状态 复检超差 </summary>
        private bool _WeightCheckingOverproof_NO_1 = false;
        /// <summary>
        /// Channel 1 of the WeightCheckingOverproof group, history type 3, resource A041. This
        /// group maps one channel per scale index: channel n uses ScaleIndex[n-1] and Alarm_NO_n.
        /// </summary>
        public bool WeightCheckingOverproof_NO_1
        {
            get { return _WeightCheckingOverproof_NO_1; }
            set
            {
                // 防止频繁重复触发
                if (_WeightCheckingOverproof_NO_1 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_1"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("WeightCheckingOverproof_NO_1", Application.Current.FindResource("A041").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Type 3 with "NO.01" is the one channel alarm AlarmMassage never adds to
                        // the sort list, so each rising edge of this property writes a fresh
                        // history row.
                        if (MicroScale.ScaleIndex.Count() > 0) { AlarmMassage(3, "A041", MicroScale.ScaleIndex[0], "NO.01", 1); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_1")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("WeightCheckingOverproof_NO_1");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    // Alarm_NO_1 is shared with the first pair of the timeout and tolerance groups
                    // and with FailureBarrel.
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_1 = value;
                    _WeightCheckingOverproof_NO_1 = value; OnPropertyChanged("WeightCheckingOverproof_NO_1");
                }
            }
        }

        /// <summary> 报警状态 复检超差 </summary>
        private bool _WeightCheckingOverproof_NO_2 = false;
        /// <summary>
        /// Channel 2 re-check alarm, resource A042, ScaleIndex[1] and Alarm_NO_2; unlike the paired
        /// groups, channel 2 has its own slot here.
        /// </summary>
        public bool WeightCheckingOverproof_NO_2
        {
            get { return _WeightCheckingOverproof_NO_2; }
            set
            {
                // 防止频繁重复触发
                if (_WeightCheckingOverproof_NO_2 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_2"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("WeightCheckingOverproof_NO_2", Application.Current.FindResource("A042").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Needs two index entries because the index is 2-1 = 1.
                        if (MicroScale.ScaleIndex.Count() > 1) { AlarmMassage(3, "A042", MicroScale.ScaleIndex[1], "NO.02", 2); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_2")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("WeightCheckingOverproof_NO_2");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_2 = value;
                    _WeightCheckingOverproof_NO_2 = value; OnPropertyChanged("WeightCheckingOverproof_NO_2");
                }
            }
        }

        /// <summary> 报警状态 复检超差 </summary>
        private bool _WeightCheckingOverproof_NO_3 = false;
        /// <summary>
        /// Channel 3 re-check alarm, resource A043, ScaleIndex[2] and Alarm_NO_3.
        /// </summary>
        public bool WeightCheckingOverproof_NO_3
        {
            get { return _WeightCheckingOverproof_NO_3; }
            set
            {
                // 防止频繁重复触发
                if (_WeightCheckingOverproof_NO_3 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_3"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("WeightCheckingOverproof_NO_3", Application.Current.FindResource("A043").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 3-1 = 2, so three entries are needed; the timeout group's channel
                        // 3 uses ScaleIndex[1] instead.
                        if (MicroScale.ScaleIndex.Count() > 2) { AlarmMassage(3, "A043", MicroScale.ScaleIndex[2], "NO.03", 3); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_3")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("WeightCheckingOverproof_NO_3");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_3 = value;
                    _WeightCheckingOverproof_NO_3 = value; OnPropertyChanged("WeightCheckingOverproof_NO_3");
                }
            }
        }

        /// <summary> 报警状态 复检超差 </summary>
        private bool _WeightCheckingOverproof_NO_4 = false;
        /// <summary>
        /// Channel 4 re-check alarm, resource A044, ScaleIndex[3] and Alarm_NO_4.
        /// </summary>
        public bool WeightCheckingOverproof_NO_4
        {
            get { return _WeightCheckingOverproof_NO_4; }
            set
            {
                // 防止频繁重复触发
                if (_WeightCheckingOverproof_NO_4 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_4"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("WeightCheckingOverproof_NO_4", Application.Current.FindResource("A044").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 3 needs four entries.
                        if (MicroScale.ScaleIndex.Count() > 3) { AlarmMassage(3, "A044", MicroScale.ScaleIndex[3], "NO.04", 4); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_4")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("WeightCheckingOverproof_NO_4");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_4 = value;
                    _WeightCheckingOverproof_NO_4 = value; OnPropertyChanged("WeightCheckingOverproof_NO_4");
                }
            }
        }

        /// <summary> 报警状态 复检超差 </summary>
        private bool _WeightCheckingOverproof_NO_5 = false;
        /// <summary>
        /// Channel 5 re-check alarm, resource A045, ScaleIndex[4] and Alarm_NO_5.
        /// </summary>
        public bool WeightCheckingOverproof_NO_5
        {
            get { return _WeightCheckingOverproof_NO_5; }
            set
            {
                // 防止频繁重复触发
                if (_WeightCheckingOverproof_NO_5 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_5"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("WeightCheckingOverproof_NO_5", Application.Current.FindResource("A045").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 4 needs five entries; type 3 with "NO.05" goes on the sort list,
                        // unlike "NO.01".
                        if (MicroScale.ScaleIndex.Count() > 4) { AlarmMassage(3, "A045", MicroScale.ScaleIndex[4], "NO.05", 5); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_5")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("WeightCheckingOverproof_NO_5");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_5 = value;
                    _WeightCheckingOverproof_NO_5 = value; OnPropertyChanged("WeightCheckingOverproof_NO_5");
                }
            }
        }

        /// <summary> 报警状态 复检超差 </summary>
        private bool _WeightCheckingOverproof_NO_6 = false;
        /// <summary>
        /// Channel 6 re-check alarm, resource A046, ScaleIndex[5] and Alarm_NO_6.
        /// </summary>
        public bool WeightCheckingOverproof_NO_6
        {
            get { return _WeightCheckingOverproof_NO_6; }
            set
            {
                // 防止频繁重复触发
                if (_WeightCheckingOverproof_NO_6 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_6"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("WeightCheckingOverproof_NO_6", Application.Current.FindResource("A046").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 5 needs six entries.
                        if (MicroScale.ScaleIndex.Count() > 5) { AlarmMassage(3, "A046", MicroScale.ScaleIndex[5], "NO.06", 6); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_6")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("WeightCheckingOverproof_NO_6");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_6 = value;
                    _WeightCheckingOverproof_NO_6 = value; OnPropertyChanged("WeightCheckingOverproof_NO_6");
                }
            }
        }

        /// <summary> 报警状态 复检超差 </summary>
        private bool _WeightCheckingOverproof_NO_7 = false;
        /// <summary>
        /// Channel 7 re-check alarm, resource A047, ScaleIndex[6] and Alarm_NO_7.
        /// </summary>
        public bool WeightCheckingOverproof_NO_7
        {
            get { return _WeightCheckingOverproof_NO_7; }
            set
            {
                // 防止频繁重复触发
                if (_WeightCheckingOverproof_NO_7 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_7"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("WeightCheckingOverproof_NO_7", Application.Current.FindResource("A047").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 6 needs seven entries.
                        if (MicroScale.ScaleIndex.Count() > 6) { AlarmMassage(3, "A047", MicroScale.ScaleIndex[6], "NO.07", 7); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_7")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("WeightCheckingOverproof_NO_7");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_7 = value;
                    _WeightCheckingOverproof_NO_7 = value; OnPropertyChanged("WeightCheckingOverproof_NO_7");
                }
            }
        }

        /// <summary> 报警状态 复检超差 </summary>
        private bool _WeightCheckingOverproof_NO_8 = false;
        /// <summary>
        /// Channel 8 re-check alarm, resource A048, ScaleIndex[7] and Alarm_NO_8.
        /// </summary>
        public bool WeightCheckingOverproof_NO_8
        {
            get { return _WeightCheckingOverproof_NO_8; }
            set
            {
                // 防止频繁重复触发
                if (_WeightCheckingOverproof_NO_8 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_8"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("WeightCheckingOverproof_NO_8", Application.Current.FindResource("A048").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 7 needs eight entries.
                        if (MicroScale.ScaleIndex.Count() > 7) { AlarmMassage(3, "A048", MicroScale.ScaleIndex[7], "NO.08", 8); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_8")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("WeightCheckingOverproof_NO_8");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_8 = value;
                    _WeightCheckingOverproof_NO_8 = value; OnPropertyChanged("WeightCheckingOverproof_NO_8");
                }
            }
        }

        /// <summary> 报警状态 复检超差 </summary>
        private bool _WeightCheckingOverproof_NO_9 = false;
        /// <summary>
        /// Channel 9 re-check alarm, resource A049, ScaleIndex[8] and Alarm_NO_9.
        /// </summary>
        public bool WeightCheckingOverproof_NO_9
        {
            get { return _WeightCheckingOverproof_NO_9; }
            set
            {
                // 防止频繁重复触发
                if (_WeightCheckingOverproof_NO_9 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_9"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("WeightCheckingOverproof_NO_9", Application.Current.FindResource("A049").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 8 needs nine entries.
                        if (MicroScale.ScaleIndex.Count() > 8) { AlarmMassage(3, "A049", MicroScale.ScaleIndex[8], "NO.09", 9); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_9")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("WeightCheckingOverproof_NO_9");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_9 = value;
                    _WeightCheckingOverproof_NO_9 = value; OnPropertyChanged("WeightCheckingOverproof_NO_9");
                }
            }
        }

        /// <summary> 报警状态 复检超差 </summary>
        private bool _WeightCheckingOverproof_NO_10 = false;
        /// <summary>
        /// Channel 10 re-check alarm, resource A050, ScaleIndex[9] and Alarm_NO_10, the last of
        /// this group.
        /// </summary>
        public bool WeightCheckingOverproof_NO_10
        {
            get { return _WeightCheckingOverproof_NO_10; }
            set
            {
                // 防止频繁重复触发
                if (_WeightCheckingOverproof_NO_10 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_10"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("WeightCheckingOverproof_NO_10", Application.Current.FindResource("A050").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 9 needs ten entries, the same length the twentieth timeout channel
                        // needs.
                        if (MicroScale.ScaleIndex.Count() > 9) { AlarmMassage(3, "A050", MicroScale.ScaleIndex[9], "NO.10", 10); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_10")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("WeightCheckingOverproof_NO_10");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    // Alarm_NO_10 is shared with timeout and tolerance channels 19 and 20.
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_10 = value;
                    _WeightCheckingOverproof_NO_10 = value; OnPropertyChanged("WeightCheckingOverproof_NO_10");
                }
            }
        }

        /// <summary> 报警状态 电机过载 </summary>
        private bool _MotorOverload_NO_1 = false;
        /// <summary>
        /// Channel 1 of the MotorOverload_NO group, history type 4, resource A051. Like the
        /// re-check group it maps channel n to ScaleIndex[n-1] and Alarm_NO_n.
        /// </summary>
        public bool MotorOverload_NO_1
        {
            get { return _MotorOverload_NO_1; }
            set
            {
                // 防止频繁重复触发
                if (_MotorOverload_NO_1 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload_NO_1"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MotorOverload_NO_1", Application.Current.FindResource("A051").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Type 4 with "NO.01" is added to the sort list; only the type-3 channel-1
                        // case is excluded.
                        if (MicroScale.ScaleIndex.Count() > 0) { AlarmMassage(4, "A051", MicroScale.ScaleIndex[0], "NO.01", 1); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload_NO_1")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MotorOverload_NO_1");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    // Writes the same Alarm_NO_1 flag as the other channel-1 alarms.
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_1 = value;
                    _MotorOverload_NO_1 = value; OnPropertyChanged("MotorOverload_NO_1");
                }
            }
        }

        /// <summary> 报警状态 电机过载 </summary>
        private bool _MotorOverload_NO_2 = false;
        /// <summary>
        /// Channel 2 motor alarm, resource A052, ScaleIndex[1] and Alarm_NO_2.
        /// </summary>
        public bool MotorOverload_NO_2
        {
            get { return _MotorOverload_NO_2; }
            set
            {
                // 防止频繁重复触发
                if (_MotorOverload_NO_2 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload_NO_2"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MotorOverload_NO_2", Application.Current.FindResource("A052").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 1 needs two entries.
                        if (MicroScale.ScaleIndex.Count() > 1) { AlarmMassage(4, "A052", MicroScale.ScaleIndex[1], "NO.02", 2); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload_NO_2")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MotorOverload_NO_2");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_2 = value;
                    _MotorOverload_NO_2 = value; OnPropertyChanged("MotorOverload_NO_2");
                }
            }
        }

        /// <summary> 报警状态 电机过载 </summary>
        private bool _MotorOverload_NO_3 = false;
        /// <summary>
        /// Channel 3 motor alarm, resource A053, ScaleIndex[2] and Alarm_NO_3.
        /// </summary>
        public bool MotorOverload_NO_3
        {
            get { return _MotorOverload_NO_3; }
            set
            {
                // 防止频繁重复触发
                if (_MotorOverload_NO_3 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload_NO_3"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MotorOverload_NO_3", Application.Current.FindResource("A053").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 2 needs three entries.
                        if (MicroScale.ScaleIndex.Count() > 2) { AlarmMassage(4, "A053", MicroScale.ScaleIndex[2], "NO.03", 3); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload_NO_3")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MotorOverload_NO_3");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_3 = value;
                    _MotorOverload_NO_3 = value; OnPropertyChanged("MotorOverload_NO_3");
                }
            }
        }

        /// <summary> 报警状态 电机过载 </summary>
        private bool _MotorOverload_NO_4 = false;
        /// <summary>
        /// Channel 4 motor alarm, resource A054, ScaleIndex[3] and Alarm_NO_4.
        /// </summary>
        public bool MotorOverload_NO_4
        {
            get { return _MotorOverload_NO_4; }
            set
            {
                // 防止频繁重复触发
                if (_MotorOverload_NO_4 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload_NO_4"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MotorOverload_NO_4", Application.Current.FindResource("A054").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 3 needs four entries.
                        if (MicroScale.ScaleIndex.Count() > 3) { AlarmMassage(4, "A054", MicroScale.ScaleIndex[3], "NO.04", 4); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload_NO_4")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MotorOverload_NO_4");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_4 = value;
                    _MotorOverload_NO_4 = value; OnPropertyChanged("MotorOverload_NO_4");
                }
            }
        }

        /// <summary> 报警状态 电机过载 </summary>
        private bool _MotorOverload_NO_5 = false;
        /// <summary>
        /// Channel 5 motor alarm, resource A055, ScaleIndex[4] and Alarm_NO_5.
        /// </summary>
        public bool MotorOverload_NO_5
        {
            get { return _MotorOverload_NO_5; }
            set
            {
                // 防止频繁重复触发
                if (_MotorOverload_NO_5 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload_NO_5"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MotorOverload_NO_5", Application.Current.FindResource("A055").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 4 needs five entries.
                        if (MicroScale.ScaleIndex.Count() > 4) { AlarmMassage(4, "A055", MicroScale.ScaleIndex[4], "NO.05", 5); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload_NO_5")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MotorOverload_NO_5");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_5 = value;
                    _MotorOverload_NO_5 = value; OnPropertyChanged("MotorOverload_NO_5");
                }
            }
        }

        /// <summary> 报警状态 电机过载 </summary>
        private bool _MotorOverload_NO_6 = false;
        /// <summary>
        /// Channel 6 motor alarm, resource A056, ScaleIndex[5] and Alarm_NO_6.
        /// </summary>
        public bool MotorOverload_NO_6
        {
            get { return _MotorOverload_NO_6; }
            set
            {
                // 防止频繁重复触发
                if (_MotorOverload_NO_6 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload_NO_6"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MotorOverload_NO_6", Application.Current.FindResource("A056").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 5 needs six entries.
                        if (MicroScale.ScaleIndex.Count() > 5) { AlarmMassage(4, "A056", MicroScale.ScaleIndex[5], "NO.06", 6); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload_NO_6")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MotorOverload_NO_6");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_6 = value;
                    _MotorOverload_NO_6 = value; OnPropertyChanged("MotorOverload_NO_6");
                }
            }
        }

        /// <summary> 报警状态 电机过载 </summary>
        private bool _MotorOverload_NO_7 = false;
        /// <summary>
        /// Channel 7 motor alarm, resource A057, ScaleIndex[6] and Alarm_NO_7.
        /// </summary>
        public bool MotorOverload_NO_7
        {
            get { return _MotorOverload_NO_7; }
            set
            {
                // 防止频繁重复触发
                if (_MotorOverload_NO_7 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload_NO_7"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MotorOverload_NO_7", Application.Current.FindResource("A057").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 6 needs seven entries.
                        if (MicroScale.ScaleIndex.Count() > 6) { AlarmMassage(4, "A057", MicroScale.ScaleIndex[6], "NO.07", 7); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload_NO_7")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MotorOverload_NO_7");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_7 = value;
                    _MotorOverload_NO_7 = value; OnPropertyChanged("MotorOverload_NO_7");
                }
            }
        }

        /// <summary> 报警状态 电机过载 </summary>
        private bool _MotorOverload_NO_8 = false;
        /// <summary>
        /// Channel 8 motor alarm, resource A058, ScaleIndex[7] and Alarm_NO_8.
        /// </summary>
        public bool MotorOverload_NO_8
        {
            get { return _MotorOverload_NO_8; }
            set
            {
                // 防止频繁重复触发
                if (_MotorOverload_NO_8 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload_NO_8"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MotorOverload_NO_8", Application.Current.FindResource("A058").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 7 needs eight entries.
                        if (MicroScale.ScaleIndex.Count() > 7) { AlarmMassage(4, "A058", MicroScale.ScaleIndex[7], "NO.08", 8); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload_NO_8")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MotorOverload_NO_8");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_8 = value;
                    _MotorOverload_NO_8 = value; OnPropertyChanged("MotorOverload_NO_8");
                }
            }
        }

        /// <summary> 报警状态 电机过载 </summary>
        private bool _MotorOverload_NO_9 = false;
        /// <summary>
        /// Channel 9 motor alarm, resource A059, ScaleIndex[8] and Alarm_NO_9.
        /// </summary>
        public bool MotorOverload_NO_9
        {
            get { return _MotorOverload_NO_9; }
            set
            {
                // 防止频繁重复触发
                if (_MotorOverload_NO_9 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload_NO_9"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MotorOverload_NO_9", Application.Current.FindResource("A059").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 8 needs nine entries.
                        if (MicroScale.ScaleIndex.Count() > 8) { AlarmMassage(4, "A059", MicroScale.ScaleIndex[8], "NO.09", 9); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload_NO_9")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MotorOverload_NO_9");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_9 = value;
                    _MotorOverload_NO_9 = value; OnPropertyChanged("MotorOverload_NO_9");
                }
            }
        }

        /// <summary> 报警状态 电机过载 </summary>
        private bool _MotorOverload_NO_10 = false;
        /// <summary>
        /// Channel 10 motor alarm, resource A060, ScaleIndex[9] and Alarm_NO_10.
        /// </summary>
        public bool MotorOverload_NO_10
        {
            get { return _MotorOverload_NO_10; }
            set
            {
                // 防止频繁重复触发
                if (_MotorOverload_NO_10 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload_NO_10"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MotorOverload_NO_10", Application.Current.FindResource("A060").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 9 needs ten entries.
                        if (MicroScale.ScaleIndex.Count() > 9) { AlarmMassage(4, "A060", MicroScale.ScaleIndex[9], "NO.10", 10); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload_NO_10")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MotorOverload_NO_10");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    // Alarm_NO_10 is also driven by the re-check and Abnormal channel-10 alarms
                    // and by timeout and tolerance channels 19 and 20.
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_10 = value;
                    _MotorOverload_NO_10 = value; OnPropertyChanged("MotorOverload_NO_10");
                }
            }
        }


        /// <summary> 报警状态 异常 </summary>
        private bool _Abnormal_NO_1 = false;
        /// <summary>
        /// Channel 1 of the Abnormal group, history type 5, resource A061, mapped one to one:
        /// ScaleIndex[0] and Alarm_NO_1.
        /// </summary>
        public bool Abnormal_NO_1
        {
            get { return _Abnormal_NO_1; }
            set
            {
                // 防止频繁重复触发
                if (_Abnormal_NO_1 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_1"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_1", Application.Current.FindResource("A061").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Type 5 with "NO.01" forms its own lookup pair, so it gets a sort entry
                        // even if another type on channel 1 already has one.
                        if (MicroScale.ScaleIndex.Count() > 0) { AlarmMassage(5, "A061", MicroScale.ScaleIndex[0], "NO.01", 1); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_1")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_1");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    // Last writer wins on Alarm_NO_1, as with every alarm that targets it.
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_1 = value;
                    _Abnormal_NO_1 = value; OnPropertyChanged("Abnormal_NO_1");
                }
            }
        }

        /// <summary> 报警状态 异常 </summary>
        private bool _Abnormal_NO_2 = false;
        /// <summary>
        /// Channel 2 Abnormal alarm, resource A062, ScaleIndex[1] and Alarm_NO_2.
        /// </summary>
        public bool Abnormal_NO_2
        {
            get { return _Abnormal_NO_2; }
            set
            {
                // 防止频繁重复触发
                if (_Abnormal_NO_2 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_2"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_2", Application.Current.FindResource("A062").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 1 needs two entries.
                        if (MicroScale.ScaleIndex.Count() > 1) { AlarmMassage(5, "A062", MicroScale.ScaleIndex[1], "NO.02", 2); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_2")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_2");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_2 = value;
                    _Abnormal_NO_2 = value; OnPropertyChanged("Abnormal_NO_2");
                }
            }
        }

        /// <summary> 报警状态 异常 </summary>
        private bool _Abnormal_NO_3 = false;
        /// <summary>
        /// Channel 3 Abnormal alarm, resource A063, ScaleIndex[2] and Alarm_NO_3.
        /// </summary>
        public bool Abnormal_NO_3
        {
            get { return _Abnormal_NO_3; }
            set
            {
                // 防止频繁重复触发
                if (_Abnormal_NO_3 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_3"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_3", Application.Current.FindResource("A063").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 2 needs three entries.
                        if (MicroScale.ScaleIndex.Count() > 2) { AlarmMassage(5, "A063", MicroScale.ScaleIndex[2], "NO.03", 3); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_3")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_3");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_3 = value;
                    _Abnormal_NO_3 = value; OnPropertyChanged("Abnormal_NO_3");
                }
            }
        }

        /// <summary> 报警状态 异常 </summary>
        private bool _Abnormal_NO_4 = false;
        /// <summary>
        /// Channel 4 Abnormal alarm, resource A064, ScaleIndex[3] and Alarm_NO_4.
        /// </summary>
        public bool Abnormal_NO_4
        {
            get { return _Abnormal_NO_4; }
            set
            {
                // 防止频繁重复触发
                if (_Abnormal_NO_4 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_4"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_4", Application.Current.FindResource("A064").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 3 needs four entries.
                        if (MicroScale.ScaleIndex.Count() > 3) { AlarmMassage(5, "A064", MicroScale.ScaleIndex[3], "NO.04", 4); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_4")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_4");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_4 = value;
                    _Abnormal_NO_4 = value; OnPropertyChanged("Abnormal_NO_4");
                }
            }
        }

        /// <summary> 报警状态 异常 </summary>
        private bool _Abnormal_NO_5 = false;
        /// <summary>
        /// Channel 5 Abnormal alarm, resource A065, ScaleIndex[4] and Alarm_NO_5.
        /// </summary>
        public bool Abnormal_NO_5
        {
            get { return _Abnormal_NO_5; }
            set
            {
                // 防止频繁重复触发
                if (_Abnormal_NO_5 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_5"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_5", Application.Current.FindResource("A065").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 4 needs five entries.
                        if (MicroScale.ScaleIndex.Count() > 4) { AlarmMassage(5, "A065", MicroScale.ScaleIndex[4], "NO.05", 5); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_5")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_5");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_5 = value;
                    _Abnormal_NO_5 = value; OnPropertyChanged("Abnormal_NO_5");
                }
            }
        }

        /// <summary> 报警状态 异常 </summary>
        private bool _Abnormal_NO_6 = false;
        /// <summary>
        /// Channel 6 Abnormal alarm, resource A066, ScaleIndex[5] and Alarm_NO_6.
        /// </summary>
        public bool Abnormal_NO_6
        {
            get { return _Abnormal_NO_6; }
            set
            {
                // 防止频繁重复触发
                if (_Abnormal_NO_6 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_6"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_6", Application.Current.FindResource("A066").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 5 needs six entries.
                        if (MicroScale.ScaleIndex.Count() > 5) { AlarmMassage(5, "A066", MicroScale.ScaleIndex[5], "NO.06", 6); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_6")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_6");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_6 = value;
                    _Abnormal_NO_6 = value; OnPropertyChanged("Abnormal_NO_6");
                }
            }
        }

        /// <summary> 报警状态 异常 </summary>
        private bool _Abnormal_NO_7 = false;
        /// <summary>
        /// Channel 7 Abnormal alarm, resource A067, ScaleIndex[6] and Alarm_NO_7.
        /// </summary>
        public bool Abnormal_NO_7
        {
            get { return _Abnormal_NO_7; }
            set
            {
                // 防止频繁重复触发
                if (_Abnormal_NO_7 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_7"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_7", Application.Current.FindResource("A067").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 6 needs seven entries.
                        if (MicroScale.ScaleIndex.Count() > 6) { AlarmMassage(5, "A067", MicroScale.ScaleIndex[6], "NO.07", 7); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_7")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_7");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_7 = value;
                    _Abnormal_NO_7 = value; OnPropertyChanged("Abnormal_NO_7");
                }
            }
        }

        /// <summary> 报警状态 异常 </summary>
        private bool _Abnormal_NO_8 = false;
        /// <summary>
        /// Channel 8 Abnormal alarm, resource A068, ScaleIndex[7] and Alarm_NO_8.
        /// </summary>
        public bool Abnormal_NO_8
        {
            get { return _Abnormal_NO_8; }
            set
            {
                // 防止频繁重复触发
                if (_Abnormal_NO_8 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_8"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_8", Application.Current.FindResource("A068").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 7 needs eight entries.
                        if (MicroScale.ScaleIndex.Count() > 7) { AlarmMassage(5, "A068", MicroScale.ScaleIndex[7], "NO.08", 8); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_8")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_8");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_8 = value;
                    _Abnormal_NO_8 = value; OnPropertyChanged("Abnormal_NO_8");
                }
            }
        }

        /// <summary> 报警状态 异常 </summary>
        private bool _Abnormal_NO_9 = false;
        /// <summary>
        /// Channel 9 Abnormal alarm, resource A069, ScaleIndex[8] and Alarm_NO_9.
        /// </summary>
        public bool Abnormal_NO_9
        {
            get { return _Abnormal_NO_9; }
            set
            {
                // 防止频繁重复触发
                if (_Abnormal_NO_9 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_9"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_9", Application.Current.FindResource("A069").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 8 needs nine entries.
                        if (MicroScale.ScaleIndex.Count() > 8) { AlarmMassage(5, "A069", MicroScale.ScaleIndex[8], "NO.09", 9); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_9")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_9");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_9 = value;
                    _Abnormal_NO_9 = value; OnPropertyChanged("Abnormal_NO_9");
                }
            }
        }

        /// <summary> 报警状态 异常 </summary>
        private bool _Abnormal_NO_10 = false;
        /// <summary>
        /// Channel 10 Abnormal alarm, resource A070, ScaleIndex[9] and Alarm_NO_10, the last
        /// channel alarm in the class.
        /// </summary>
        public bool Abnormal_NO_10
        {
            get { return _Abnormal_NO_10; }
            set
            {
                // 防止频繁重复触发
                if (_Abnormal_NO_10 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_10"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_10", Application.Current.FindResource("A070").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Index 9 needs ten entries.
                        if (MicroScale.ScaleIndex.Count() > 9) { AlarmMassage(5, "A070", MicroScale.ScaleIndex[9], "NO.10", 10); }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_10")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_10");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    // Still writes the per-channel flag on both edges; the line-wide alarms below
                    // write none.
                    SystemClass.RealTimeValue.RealTimeWeighing.Alarm_NO_10 = value;
                    _Abnormal_NO_10 = value; OnPropertyChanged("Abnormal_NO_10");
                }
            }
        }

        /// <summary> 报警状态 急停按钮触发 </summary>
        private bool _EmergencyStop = false;
        /// <summary>
        /// First of the line-wide alarms. It is listed in the table and recorded as type 0 with an
        /// empty channel, and it touches no Alarm_NO flag.
        /// </summary>
        public bool EmergencyStop
        {
            get { return _EmergencyStop; }
            set
            {
                // 防止频繁重复触发
                if (_EmergencyStop != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("EmergencyStop"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("EmergencyStop", Application.Current.FindResource("A072").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // No scale-index guard: AlarmMassage is passed slot 0 and itself checks
                        // that the scheduling queue has at least one model. Type 0 never goes on
                        // the sort list, so every rising edge writes a history row when that model
                        // exists.
                        AlarmMassage(0, "A072", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("EmergencyStop")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("EmergencyStop");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    // On a falling edge only the table entry and the text change; history rows
                    // already written stay.
                    _EmergencyStop = value; OnPropertyChanged("EmergencyStop");
                }
            }
        }

        /// <summary> 报警状态  升降机超时 </summary>
        private bool _AbnormalLifting = false;
        /// <summary>
        /// Line-wide alarm under key AbnormalLifting with resource A073, handled the same way as
        /// EmergencyStop.
        /// </summary>
        public bool AbnormalLifting
        {
            get { return _AbnormalLifting; }
            set
            {
                // 防止频繁重复触发
                if (_AbnormalLifting != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("AbnormalLifting"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("AbnormalLifting", Application.Current.FindResource("A073").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Recorded against scheduling model 0 whatever the scale index list holds.
                        AlarmMassage(0, "A073", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("AbnormalLifting")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("AbnormalLifting");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _AbnormalLifting = value; OnPropertyChanged("AbnormalLifting");
                }
            }
        }

        /// <summary> 报警状态  PC与PLC断开连接 </summary>
        private bool _PLC_Communication_PLC = false;
        /// <summary>
        /// Line-wide alarm under key PLC_Communication_PLC, resource A074.
        /// </summary>
        public bool PLC_Communication_PLC
        {
            get { return _PLC_Communication_PLC; }
            set
            {
                // 防止频繁重复触发
                if (_PLC_Communication_PLC != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("PLC_Communication_PLC"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("PLC_Communication_PLC", Application.Current.FindResource("A074").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // A history row is written only when at least one scheduling model exists;
                        // with an empty queue the alarm is shown but not stored.
                        AlarmMassage(0, "A074",0,"", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("PLC_Communication_PLC")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("PLC_Communication_PLC");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _PLC_Communication_PLC = value; OnPropertyChanged("PLC_Communication_PLC");
                }
            }
        }
        
        /// <summary> 报警状态 主电机过载 </summary>
        private bool _MotorOverload = false;
        /// <summary>
        /// Line-wide alarm with resource A075. Its key "MotorOverload" differs from the per-channel
        /// keys such as "MotorOverload_NO_1", so both can be in the table together.
        /// </summary>
        public bool MotorOverload
        {
            get { return _MotorOverload; }
            set
            {
                // 防止频繁重复触发
                if (_MotorOverload != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("MotorOverload", Application.Current.FindResource("A075").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Type 0 again, so it never shares a lookup pair with the type-4 channel
                        // motor alarms.
                        AlarmMassage(0, "A075", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("MotorOverload");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _MotorOverload = value; OnPropertyChanged("MotorOverload");
                }
            }
        }
        
        /// <summary> 报警状态 外桶供应不足 </summary>
        private bool _BarrelInsufficient = false;
        /// <summary>
        /// Line-wide alarm under key BarrelInsufficient, resource A076.
        /// </summary>
        public bool BarrelInsufficient
        {
            get { return _BarrelInsufficient; }
            set
            {
                // 防止频繁重复触发
                if (_BarrelInsufficient != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("BarrelInsufficient"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("BarrelInsufficient", Application.Current.FindResource("A076").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Batch and work order come from scheduling model 0 at the moment of the
                        // rising edge.
                        AlarmMassage(0, "A076",0,"", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("BarrelInsufficient")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("BarrelInsufficient");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _BarrelInsufficient = value; OnPropertyChanged("BarrelInsufficient");
                }
            }
        }

        /// <summary> 报警状态 出桶到位异常 </summary>
        private bool _BarrelDischarge = false;
        /// <summary>
        /// Line-wide alarm under key BarrelDischarge, resource A077.
        /// </summary>
        public bool BarrelDischarge
        {
            get { return _BarrelDischarge; }
            set
            {
                // 防止频繁重复触发
                if (_BarrelDischarge != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("BarrelDischarge"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("BarrelDischarge", Application.Current.FindResource("A077").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Each rising edge adds another type-0 history row; repeats are not
                        // filtered.
                        AlarmMassage(0, "A077", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("BarrelDischarge")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("BarrelDischarge");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _BarrelDischarge = value; OnPropertyChanged("BarrelDischarge");
                }
            }
        }

        /// <summary> 报警状态 上料位异常 </summary>
        private bool _DeliveryLocation = false;
        /// <summary>
        /// Line-wide alarm under key DeliveryLocation, resource A078.
        /// </summary>
        public bool DeliveryLocation
        {
            get { return _DeliveryLocation; }
            set
            {
                // 防止频繁重复触发
                if (_DeliveryLocation != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("DeliveryLocation"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("DeliveryLocation", Application.Current.FindResource("A078").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Same recording path as the other type-0 alarms, against scheduling model
                        // 0.
                        AlarmMassage(0, "A078", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("DeliveryLocation")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("DeliveryLocation");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _DeliveryLocation = value; OnPropertyChanged("DeliveryLocation");
                }
            }
        }

        /// <summary> 报警状态 手动物料不合法 </summary>
        private bool _ManualIllegal = false;
        /// <summary>
        /// Line-wide alarm under key ManualIllegal, resource A079.
        /// </summary>
        public bool ManualIllegal
        {
            get { return _ManualIllegal; }
            set
            {
                // 防止频繁重复触发
                if (_ManualIllegal != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("ManualIllegal"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("ManualIllegal", Application.Current.FindResource("A079").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Recorded as type 0 with message key A079.
                        AlarmMassage(0, "A079", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("ManualIllegal")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("ManualIllegal");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _ManualIllegal = value; OnPropertyChanged("ManualIllegal");
                }
            }
        }

        /// <summary> 报警状态 上输送线过载 </summary>
        private bool _ConveyorOverload = false;
        /// <summary>
        /// Line-wide alarm under key ConveyorOverload, resource A085.
        /// </summary>
        public bool ConveyorOverload
        {
            get { return _ConveyorOverload; }
            set
            {
                // 防止频繁重复触发
                if (_ConveyorOverload != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("ConveyorOverload"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("ConveyorOverload", Application.Current.FindResource("A085").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Message key A085 is stored as the row's AlarmMsg, and "0" as its
                        // AlarmCode.
                        AlarmMassage(0, "A085", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("ConveyorOverload")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("ConveyorOverload");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _ConveyorOverload = value; OnPropertyChanged("ConveyorOverload");
                }
            }
        }
        
        /// <summary> 报警状态 上输送线过载 </summary>
        private bool _RollerConveyorOverload = false;
        /// <summary>
        /// Line-wide alarm under key RollerConveyorOverload, resource A086, independent of
        /// ConveyorOverload because the keys differ.
        /// </summary>
        public bool RollerConveyorOverload
        {
            get { return _RollerConveyorOverload; }
            set
            {
                // 防止频繁重复触发
                if (_RollerConveyorOverload != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("RollerConveyorOverload"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("RollerConveyorOverload", Application.Current.FindResource("A086").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Recorded as type 0 with message key A086.
                        AlarmMassage(0, "A086", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("RollerConveyorOverload")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("RollerConveyorOverload");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _RollerConveyorOverload = value; OnPropertyChanged("RollerConveyorOverload");
                }
            }
        }

        /// <summary> 报警状态 碳罐输送线过载 分类信息未设置提示</summary>
        private bool _AbnormalRollerConveyorOverload = false;
        /// <summary>
        /// Line-wide alarm under key AbnormalRollerConveyorOverload, resource A087.
        /// </summary>
        public bool AbnormalRollerConveyorOverload
        {
            get { return _AbnormalRollerConveyorOverload; }
            set
            {
                // 防止频繁重复触发
                if (_AbnormalRollerConveyorOverload != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("AbnormalRollerConveyorOverload"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("AbnormalRollerConveyorOverload", Application.Current.FindResource("A087").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Recorded as type 0 with message key A087.
                        AlarmMassage(0, "A087", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("AbnormalRollerConveyorOverload")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("AbnormalRollerConveyorOverload");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _AbnormalRollerConveyorOverload = value; OnPropertyChanged("AbnormalRollerConveyorOverload");
                }
            }
        }

        /// <summary> 报警状态 累计重量超上限 </summary>
        private bool _TotalWeightOverproof = false;
        /// <summary>
        /// Line-wide alarm under key TotalWeightOverproof, resource A239.
        /// </summary>
        public bool TotalWeightOverproof
        {
            get { return _TotalWeightOverproof; }
            set
            {
                // 防止频繁重复触发
                if (_TotalWeightOverproof != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("TotalWeightOverproof"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("TotalWeightOverproof", Application.Current.FindResource("A239").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Recorded as type 0 with message key A239.
                        AlarmMassage(0, "A239", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("TotalWeightOverproof")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("TotalWeightOverproof");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _TotalWeightOverproof = value; OnPropertyChanged("TotalWeightOverproof");
                }
            }
        }

        /// <summary> PC报警 </summary>
        private bool _PCAlarm = false;
        /// <summary>
        /// Stores and notifies only. It adds nothing to the alarm table, text or history, so
        /// turning it on changes no displayed alarm text.
        /// </summary>
        public bool PCAlarm
        {
            get { return _PCAlarm; }
            set
            {
                // 防止频繁重复触发
                if (_PCAlarm != value)
                {
                    // The only side effect is the change notification for bound views.
                    _PCAlarm = value; OnPropertyChanged("PCAlarm");
                }
            }
        }
        
        /// <summary> PLC 码垛超时 </summary>
        private bool _StackingTimeout = false;
        /// <summary>
        /// Line-wide alarm under key StackingTimeout; its resource key AG217 has a different prefix
        /// from the others, and the same key is passed to the history row.
        /// </summary>
        public bool StackingTimeout
        {
            get { return _StackingTimeout; }
            set
            {
                // 防止频繁重复触发
                if (_StackingTimeout != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StackingTimeout"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("StackingTimeout", Application.Current.FindResource("AG217").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Recorded as type 0 with message key AG217.
                        AlarmMassage(0, "AG217", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StackingTimeout")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("StackingTimeout");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _StackingTimeout = value; OnPropertyChanged("StackingTimeout");
                }
            }
        }

        /// <summary> PLC 推杆缸异常 </summary>
        private bool _TroubleshootingPushRodCylinder = false;
        /// <summary>
        /// Line-wide alarm under key TroubleshootingPushRodCylinder, resource A228.
        /// </summary>
        public bool TroubleshootingPushRodCylinder
        {
            get { return _TroubleshootingPushRodCylinder; }
            set
            {
                // 防止频繁重复触发
                if (_TroubleshootingPushRodCylinder != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("TroubleshootingPushRodCylinder"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("TroubleshootingPushRodCylinder", Application.Current.FindResource("A228").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Recorded as type 0 with message key A228.
                        AlarmMassage(0, "A228", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("TroubleshootingPushRodCylinder")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("TroubleshootingPushRodCylinder");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _TroubleshootingPushRodCylinder = value; OnPropertyChanged("TroubleshootingPushRodCylinder");
                }
            }
        }

        /// <summary> 报警状态 稳定超时 </summary>
        private bool _StableTimeOut_1 = false;
        /// <summary>
        /// First of ten StableTimeOut alarms, which despite their numbering are line-wide: none
        /// reads a scale index or writes an Alarm_NO flag. This one uses resource A229.
        /// </summary>
        public bool StableTimeOut_1
        {
            get { return _StableTimeOut_1; }
            set
            {
                // 防止频繁重复触发
                if (_StableTimeOut_1 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_1"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("StableTimeOut_1", Application.Current.FindResource("A229").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Type 0 and scheduling model 0 for every StableTimeOut number, so history
                        // rows tell them apart only by the message key.
                        AlarmMassage(0, "A229", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_1")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_1");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_1 = value; OnPropertyChanged("StableTimeOut_1");
                }
            }
        }

        /// <summary> 报警状态 稳定超时 </summary>
        private bool _StableTimeOut_2 = false;
        /// <summary>
        /// StableTimeOut_2, resource A230, recorded the same way as StableTimeOut_1.
        /// </summary>
        public bool StableTimeOut_2
        {
            get { return _StableTimeOut_2; }
            set
            {
                // 防止频繁重复触发
                if (_StableTimeOut_2 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_2"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("StableTimeOut_2", Application.Current.FindResource("A230").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Message key A230 distinguishes this row from the other StableTimeOut
                        // rows.
                        AlarmMassage(0, "A230", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_2")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_2");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_2 = value; OnPropertyChanged("StableTimeOut_2");
                }
            }
        }

        /// <summary> 报警状态 稳定超时 </summary>
        private bool _StableTimeOut_3 = false;
        /// <summary>
        /// StableTimeOut_3, resource A231.
        /// </summary>
        public bool StableTimeOut_3
        {
            get { return _StableTimeOut_3; }
            set
            {
                // 防止频繁重复触发
                if (_StableTimeOut_3 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_3"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("StableTimeOut_3", Application.Current.FindResource("A231").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Recorded with message key A231 against model 0.
                        AlarmMassage(0, "A231", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_3")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_3");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_3 = value; OnPropertyChanged("StableTimeOut_3");
                }
            }
        }

        /// <summary> 报警状态 稳定超时 </summary>
        private bool _StableTimeOut_4 = false;
        /// <summary>
        /// StableTimeOut_4, resource A232.
        /// </summary>
        public bool StableTimeOut_4
        {
            get { return _StableTimeOut_4; }
            set
            {
                // 防止频繁重复触发
                if (_StableTimeOut_4 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_4"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("StableTimeOut_4", Application.Current.FindResource("A232").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Recorded with message key A232 against model 0.
                        AlarmMassage(0, "A232", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_4")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_4");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_4 = value; OnPropertyChanged("StableTimeOut_4");
                }
            }
        }

        /// <summary> 报警状态 稳定超时 </summary>
        private bool _StableTimeOut_5 = false;
        /// <summary>
        /// StableTimeOut_5, resource A233.
        /// </summary>
        public bool StableTimeOut_5
        {
            get { return _StableTimeOut_5; }
            set
            {
                // 防止频繁重复触发
                if (_StableTimeOut_5 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_5"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("StableTimeOut_5", Application.Current.FindResource("A233").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Recorded with message key A233 against model 0.
                        AlarmMassage(0, "A233", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_5")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_5");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_5 = value; OnPropertyChanged("StableTimeOut_5");
                }
            }
        }

        /// <summary> 报警状态 稳定超时 </summary>
        private bool _StableTimeOut_6 = false;
        /// <summary>
        /// StableTimeOut_6, resource A234.
        /// </summary>
        public bool StableTimeOut_6
        {
            get { return _StableTimeOut_6; }
            set
            {
                // 防止频繁重复触发
                if (_StableTimeOut_6 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_6"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("StableTimeOut_6", Application.Current.FindResource("A234").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Recorded with message key A234 against model 0.
                        AlarmMassage(0, "A234", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_6")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_6");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_6 = value; OnPropertyChanged("StableTimeOut_6");
                }
            }
        }

        /// <summary> 报警状态 稳定超时 </summary>
        private bool _StableTimeOut_7 = false;
        /// <summary>
        /// StableTimeOut_7, resource A235.
        /// </summary>
        public bool StableTimeOut_7
        {
            get { return _StableTimeOut_7; }
            set
            {
                // 防止频繁重复触发
                if (_StableTimeOut_7 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_7"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("StableTimeOut_7", Application.Current.FindResource("A235").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Recorded with message key A235 against model 0.
                        AlarmMassage(0, "A235", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_7")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_7");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_7 = value; OnPropertyChanged("StableTimeOut_7");
                }
            }
        }

        /// <summary> 报警状态 稳定超时 </summary>
        private bool _StableTimeOut_8 = false;
        /// <summary>
        /// StableTimeOut_8, resource A236.
        /// </summary>
        public bool StableTimeOut_8
        {
            get { return _StableTimeOut_8; }
            set
            {
                // 防止频繁重复触发
                if (_StableTimeOut_8 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_8"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("StableTimeOut_8", Application.Current.FindResource("A236").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Recorded with message key A236 against model 0.
                        AlarmMassage(0, "A236", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_8")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_8");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_8 = value; OnPropertyChanged("StableTimeOut_8");
                }
            }
        }

        /// <summary> 报警状态 稳定超时 </summary>
        private bool _StableTimeOut_9 = false;
        /// <summary>
        /// StableTimeOut_9, resource A237.
        /// </summary>
        public bool StableTimeOut_9
        {
            get { return _StableTimeOut_9; }
            set
            {
                // 防止频繁重复触发
                if (_StableTimeOut_9 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_9"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("StableTimeOut_9", Application.Current.FindResource("A237").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Recorded with message key A237 against model 0.
                        AlarmMassage(0, "A237", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_9")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_9");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_9 = value; OnPropertyChanged("StableTimeOut_9");
                }
            }
        }

        /// <summary> 报警状态 稳定超时 </summary>
        private bool _StableTimeOut_10 = false;
        /// <summary>
        /// StableTimeOut_10, resource A238, the last of the line-wide alarms.
        /// </summary>
        public bool StableTimeOut_10
        {
            get { return _StableTimeOut_10; }
            set
            {
                // 防止频繁重复触发
                if (_StableTimeOut_10 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_10"))
                        {
                            SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Add("StableTimeOut_10", Application.Current.FindResource("A238").ToString());
                        }
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                        // Recorded with message key A238 against model 0.
                        AlarmMassage(0, "A238", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_10")) SystemClass.RealTimeValue.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_10");
                        SystemClass.RealTimeValue.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_10 = value; OnPropertyChanged("StableTimeOut_10");
                }
            }
        }

        /// <summary> 添加报警记录 和 参与排序组装 </summary>
        /// <param name="AlarmType">报警类型</param>
        /// <param name="AlarmCode">报警代码</param>
        /// <param name="indexScale">通道实际序号</param>
        /// <param name="strChannelNo">通道编号</param>
        /// <param name="ChannelNoSort">通道报警排序时使用的序号</param>
        private void AlarmMassage(int AlarmType, string AlarmCode,int indexScale,string strChannelNo,int ChannelNoSort)
        {
            // An exception raised while finding the model or updating its list is logged under
            // LogType.其他 and does not reach the calling setter. That setter then still stores its
            // value and raises its notification.
            try
            {
                // indexScale is a position in qScaleSchedulingModels. When the queue is shorter,
                // for example index 3 with three models, the method returns without adding a sort
                // entry or a history row.
                if (MicroScale.qScaleSchedulingModels.Count > indexScale)
                {
                    // A model whose list was never created gets an empty one here, so the lookup
                    // and Add below have a list to work on.
                    if (MicroScale.qScaleSchedulingModels.ElementAt(indexScale).listAlarmInformationModels == null)
                    {
                        MicroScale.qScaleSchedulingModels.ElementAt(indexScale).listAlarmInformationModels = new List<AlarmInformationModel>();
                    }
                    AlarmInformationModel firstAlarmModel;

                    var list = MicroScale.qScaleSchedulingModels.ElementAt(indexScale).listAlarmInformationModels;
                    // The lookup matches on channel text plus alarm type, not on the alarm code,
                    // so each (ChannelNo, AlarmType) pair is recorded once for as long as it stays
                    // in this model's list. Every line-wide alarm passes type 0 and channel "",
                    // so those are not listed below and each of them writes its record.
                    firstAlarmModel = list.Where(w => w.ChannelNo == strChannelNo && w.AlarmType == AlarmType).FirstOrDefault();
                    // Only a pair not yet in the list goes on to the sort list and the database.
                    // Clearing an alarm never removes its list entry here, so timeout "NO.05" set,
                    // cleared and set again writes a row only the first time, for as long as that
                    // model stays in the queue.
                    if (firstAlarmModel == null)
                    {
                        //空桶超重会频繁报空桶超重异常
                        if ((AlarmType == 3 && strChannelNo == "NO.01") || AlarmType == 0)
                        {
                            // 不参与排序组装
                        }
                        else//其他的才参与排序组装
                        {
                            // The entry holds type, channel text and numeric sort key, for example
                            // 2, "NO.14", 14. Channels 13 and 14 of the paired groups share one
                            // scale index, so their entries go into the same model's list.
                            MicroScale.qScaleSchedulingModels.ElementAt(indexScale).listAlarmInformationModels.Add(new AlarmInformationModel() { AlarmType = AlarmType, ChannelNo = strChannelNo, ChannelNo_Sort = ChannelNoSort });
                        }
                        // The database write has its own try, so its failure is logged under
                        // LogType.批次码装 and the sort entry already added stays in place.
                        try
                        {
                            // The numeric alarm type goes into AlarmCode as text, and the resource
                            // key such as "A021" into AlarmMsg. Work order and batch are read from
                            // the model at indexScale when the alarm rises, so a batch rewound
                            // just before, as FailureBarrel does, is what gets stored.
                            bool IsSuccess = new B_Alarm().AddAlarm(new AlarmModel()
                            {
                                AlarmCode = AlarmType.ToString(),
                                AlarmMsg = AlarmCode,
                                AlarmNote = "",
                                WorkOrderNo = MicroScale.qScaleSchedulingModels.ElementAt(indexScale).WorkOrderNo,
                                Batch = MicroScale.qScaleSchedulingModels.ElementAt(indexScale).CurrentBatch
                            });
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.批次码装);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.其他);
            }
        }

        /// <summary> 空桶重超重报警 批次减一 </summary>
        private void FristBarrelWeightCheckingOverproof()
        {
            // Acts on the newest scheduling model, at Count - 1 in queue order, and on the first
            // work command. With an empty queue nothing is changed and UpdateQueue is not called.
            try
            {
                //异常生产时   第一次上料到输送机上的时候   重量异常  
                if (MicroScale.qScaleSchedulingModels.Count > 0)
                {
                    // The newest model's batch counter goes to 0 and its weighing flag is switched
                    // off, whatever batch it had reached.
                    MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.qScaleSchedulingModels.Count - 1).CurrentBatch = 0;
                    MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.qScaleSchedulingModels.Count - 1).isWeighing = false;

                    //问题描述：发生空桶超重时，该通道仍在生产，生产工单数+1，实际生成批次+1，导致码垛没有超重的空桶；
                    //如果空桶异常时，已经到了排序工位没有下一个 批次码垛会出错
                    if (MicroScale.listWorkCommandModels.Count > 0)
                    { 
                        // isEmptyBarrel works as a once-per-model latch: the work-command batch is
                        // reduced only the first time this model meets the fault. For example,
                        // CurrentBatch 5 becomes 4 on the first empty-barrel alarm and stays 4 on
                        // a second alarm for the same model.
                        if (!MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.qScaleSchedulingModels.Count - 1).isEmptyBarrel)
                        {
                            // Takes back one counted batch on the first work command, and the next
                            // line marks that command through ISFailureBarrel.
                            MicroScale.listWorkCommandModels[0].CurrentBatch -= 1;
                            MicroScale.listWorkCommandModels[0].ISFailureBarrel = true;
                        }
                    }


                    // Set after the check above, so the latch takes effect from the next call;
                    // setting it first would block the decrement every time.
                    MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.qScaleSchedulingModels.Count - 1).isEmptyBarrel = true;

                    // Called last, once the batch counter, weighing flag, work-command batch and
                    // latch have all been changed.
                    MicroScale.UpdateQueue();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.其他);
            }
        }
    }
}
