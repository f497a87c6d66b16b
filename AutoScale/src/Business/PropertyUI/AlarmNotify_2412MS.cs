using AutoScale.BLL.Forms;
using AutoScale.Business.Common;
using AutoScale.Business.StationUI;
using AutoScale.Business.StationUI.OnLineManual;
using AutoScale.Model;
using Common;
using System;
using SystemClass = AutoScale.Business.Common.SystemClass;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace AutoScale.Business.PropertyUI
{
    /// <summary>
    /// Raises PropertyChanged with the name of the property that changed, so bindings to each flag
    /// update. ShowErrorMassage notifications come from the shared MachineAlarm instance whenever a
    /// normal or critical text is rebuilt, whichever instance's setter caused the rebuild.
    /// </summary>
    public class AlarmNotify_2412MS : System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Word-bank lookup for alarm codes with the AA, AB, AC, AD and AE prefixes. These are used
        /// by metering channels 21 to 24 and by weight-check, motor and abnormal channels 11 and
        /// 12. Every other alarm takes its text from the WPF application resources through
        /// FindResource. A single instance serves all setters of this object.
        /// </summary>
        AutoScale.BLL.B_WordBank bwb = new BLL.B_WordBank();

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Critical alarm texts, keyed by the name of the property that raised them, for example
        /// "EmergencyStop" or "Abnormal_NO_3", so one alarm contributes one text however often it
        /// rises. The alarm setters change the dictionary of the shared MachineAlarm instance, but
        /// the ImportantMassage setter joins the values of this object's own dictionary; the two
        /// are the same dictionary only when this object is that shared instance.
        /// </summary>
        public Dictionary<String, String> ImportantAlarm = new Dictionary<String, String>();

        private void OnPropertyChanged(String propertyName)
        {
            // Does nothing when no handler is attached. Otherwise the handlers run synchronously
            // on the calling thread, with this object as sender, before the setter that called
            // this returns.
            if (this.PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Backing store for the combined operator text. The ErrorMassage and ImportantMassage
        /// setters rebuild it from the current critical and normal texts.
        /// </summary>
        String _ShowErrorMassage = "";
        /// <summary>
        /// Receives whole texts from the ErrorMassage and ImportantMassage setters, with critical
        /// texts first and normal ones after. Its own setter does no merging and compares nothing,
        /// so every rebuild notifies, even when the text is unchanged.
        /// </summary>
        public String ShowErrorMassage
        {
            get { return _ShowErrorMassage; }
            set { _ShowErrorMassage = value; OnPropertyChanged("ShowErrorMassage"); }
        }

        /// <summary>
        /// Normal alarm texts, joined in the order in which the alarms rose, with nothing inserted
        /// between them. A cleared alarm's text is cut out by String.Replace, so the texts still
        /// raised keep their relative order.
        /// </summary>
        String _ErrorMassage = "";
        /// <summary>
        /// 普通警报
        /// </summary>
        public String ErrorMassage
        {
            get { return _ErrorMassage; }
            // Stores the new text, then rebuilds ShowErrorMassage on the shared instance as this
            // object's _ImportantMassage followed by the shared instance's ErrorMassage, and
            // notifies last. Example: critical text K with normal texts N1 then N2 gives K+N1+N2.
            // No equality check is made, so every += or Replace done by an alarm setter notifies
            // both ShowErrorMassage and ErrorMassage.
            set { _ErrorMassage = value; SystemClass.RealTimeValue_2412MS.MachineAlarm.ShowErrorMassage = _ImportantMassage + SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage; OnPropertyChanged("ErrorMassage"); }
        }

        /// <summary>
        /// Cached join of ImportantAlarm's values. It changes only when ImportantMassage is
        /// assigned, so any change to the dictionary must be followed by that assignment before the
        /// display catches up.
        /// </summary>
        String _ImportantMassage = "";
        /// <summary>
        /// 重要警报
        /// </summary>
        public String ImportantMassage
        {
            get { return _ImportantMassage; }
            // The assigned value is thrown away. The text is rebuilt from this object's
            // ImportantAlarm values, joined in the order the dictionary enumerates them, which is
            // why the alarm setters assign an empty string here only to start the rebuild.
            // Example: with entries for EmergencyStop and StableTimeOut_2, the result is their two
            // texts with nothing between them, and ShowErrorMassage becomes that result followed
            // by the current normal-alarm text.
            set { _ImportantMassage = string.Join("", ImportantAlarm.Values); SystemClass.RealTimeValue_2412MS.MachineAlarm.ShowErrorMassage = _ImportantMassage + SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage; OnPropertyChanged("ImportantMassage"); }
        }

        /// <summary>
        /// Weighing timeout for channel NO.01: alarm type 1, resource A001, scheduling index taken
        /// from ScaleIndex[0]. Metering channels come in pairs that share one weighing flag and one
        /// scale index. NO.01 and NO.02 use Alarm_NO_1 and ScaleIndex[0], NO.03 and NO.04 use
        /// Alarm_NO_2 and ScaleIndex[1], and so on up to NO.23 and NO.24 on Alarm_NO_12 and
        /// ScaleIndex[11].
        /// </summary>
        Boolean _MeteringTimeout_NO_1 = false;
        /// <summary>
        /// 称量定量超时(1)
        /// </summary>
        public Boolean MeteringTimeout_NO_1
        {
            get { return _MeteringTimeout_NO_1; }
            set
            {
                // A write of the current value returns at once. The text is therefore appended,
                // and AlarmMassage called, once per rise, however often true is assigned while the
                // alarm stays raised.
                if (_MeteringTimeout_NO_1 != value)
                {
                    if (value == true)
                    {
                        // The += goes through the shared ErrorMassage setter, so ShowErrorMassage
                        // is rebuilt before the flag below changes. If resource A001 is missing,
                        // FindResource throws, and the whole setter stops with the field still
                        // holding its old value.
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A001").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_1 = true;
                        // Guards the ScaleIndex[0] read. With an empty ScaleIndex the text and
                        // flag still change, but no scheduling entry is updated and no row is
                        // written.
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 0)
                            AlarmMassage(1, "A001", MicroScale_2412PCMS.ScaleIndex[0], "NO.01", 1);
                    }
                    else
                    {
                        // Clearing removes only this alarm's text from the normal-alarm text, so
                        // the text of other normal alarms that are still raised stays. Critical
                        // texts in ImportantAlarm are not affected.
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A001").ToString(), "");
                        // Alarm_NO_1 is also written by channel 2, by the overproof alarms of
                        // channels 1 and 2, and by FailureBarrel and the channel-1 weight-check,
                        // motor and abnormal alarms. Clearing here keeps it true while any of
                        // those is still raised.
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_1 = _MeteringTimeout_NO_2 || _MeteringOverproof_NO_1 || _MeteringOverproof_NO_2 || _FailureBarrel || _WeightCheckingOverproof_NO_1 || _MotorOverload_NO_1 || _Abnormal_NO_1;
                    }
                    // The field is set only after the text and flags have changed. If a resource
                    // lookup above throws, the old value stays, and the next assignment of the
                    // same value runs the whole branch again.
                    _MeteringTimeout_NO_1 = value; OnPropertyChanged("MeteringTimeout_NO_1");
                }
            }
        }

        /// <summary>
        /// Timeout for channel NO.02, the second channel on Alarm_NO_1 and ScaleIndex[0]; resource
        /// A002, type 1, sort key 2. It passes the same scale index and type as NO.01 but the label
        /// "NO.02", so the two channels are listed separately on the same scheduling entry.
        /// </summary>
        Boolean _MeteringTimeout_NO_2 = false;
        /// <summary>
        /// 称量定量超时(2)
        /// </summary>
        public Boolean MeteringTimeout_NO_2
        {
            get { return _MeteringTimeout_NO_2; }
            set
            {
                if (_MeteringTimeout_NO_2 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A002").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_1 = true;
                        // Example: ScaleIndex holding the single value 3 has Count 1 > 0, so
                        // indexScale is 3, and AlarmMassage records the alarm only if the
                        // scheduling queue holds at least four entries.
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 0)
                            AlarmMassage(1, "A002", MicroScale_2412PCMS.ScaleIndex[0], "NO.02", 2);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A002").ToString(), "");
                        // Unlike the clear for channel NO.01, this is a plain write of false to
                        // Alarm_NO_1, so the flag ends up holding whatever the most recent of its
                        // writers stored.
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_1 = false;
                    }
                    _MeteringTimeout_NO_2 = value; OnPropertyChanged("MeteringTimeout_NO_2");
                }
            }
        }

        /// <summary>
        /// Timeout for NO.03, the first channel of the second pair: resource A003, flag Alarm_NO_2,
        /// index ScaleIndex[1], type 1, sort key 3.
        /// </summary>
        Boolean _MeteringTimeout_NO_3 = false;
        /// <summary>
        /// 称量定量超时(3)
        /// </summary>
        public Boolean MeteringTimeout_NO_3
        {
            get { return _MeteringTimeout_NO_3; }
            set
            {
                if (_MeteringTimeout_NO_3 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A003").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_2 = true;
                        // Needs at least two ScaleIndex entries, because ScaleIndex[1] is read.
                        // With only one entry the text and flag still change, but nothing is
                        // recorded for this rise.
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 1)
                            AlarmMassage(1, "A003", MicroScale_2412PCMS.ScaleIndex[1], "NO.03", 3);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A003").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_2 = false;
                    }
                    _MeteringTimeout_NO_3 = value; OnPropertyChanged("MeteringTimeout_NO_3");
                }
            }
        }

        /// <summary>
        /// Timeout for NO.04, paired with NO.03 on Alarm_NO_2 and ScaleIndex[1]; resource A004,
        /// type 1, sort key 4, label "NO.04".
        /// </summary>
        Boolean _MeteringTimeout_NO_4 = false;
        /// <summary>
        /// 称量定量超时(4)
        /// </summary>
        public Boolean MeteringTimeout_NO_4
        {
            get { return _MeteringTimeout_NO_4; }
            set
            {
                if (_MeteringTimeout_NO_4 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A004").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_2 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 1)
                            AlarmMassage(1, "A004", MicroScale_2412PCMS.ScaleIndex[1], "NO.04", 4);
                    }
                    else
                    {
                        // FindResource is called again on the fall. The cut takes effect only if
                        // it returns exactly the string that was appended on the rise, and Replace
                        // removes every copy of that string.
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A004").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_2 = false;
                    }
                    _MeteringTimeout_NO_4 = value; OnPropertyChanged("MeteringTimeout_NO_4");
                }
            }
        }

        /// <summary>
        /// Timeout for NO.05: resource A005, flag Alarm_NO_3, index ScaleIndex[2], which needs
        /// three ScaleIndex entries; type 1, sort key 5.
        /// </summary>
        Boolean _MeteringTimeout_NO_5 = false;
        /// <summary>
        ///  称量定量超时(5)
        /// </summary>
        public Boolean MeteringTimeout_NO_5
        {
            get { return _MeteringTimeout_NO_5; }
            set
            {
                if (_MeteringTimeout_NO_5 != value)
                {
                    if (value == true)
                    {
                        // The += reads the shared text, adds this alarm's text at the end and
                        // assigns the result back. Example: with NO.01's timeout already raised,
                        // ErrorMassage becomes A001's text followed by A005's.
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A005").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_3 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 2)
                            AlarmMassage(1, "A005", MicroScale_2412PCMS.ScaleIndex[2], "NO.05", 5);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A005").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_3 = false;
                    }
                    _MeteringTimeout_NO_5 = value; OnPropertyChanged("MeteringTimeout_NO_5");
                }
            }
        }

        /// <summary>
        /// Timeout for NO.06, paired with NO.05 on Alarm_NO_3 and ScaleIndex[2]; resource A006,
        /// type 1, sort key 6.
        /// </summary>
        Boolean _MeteringTimeout_NO_6 = false;
        /// <summary>
        ///  称量定量超时(6)
        /// </summary>
        public Boolean MeteringTimeout_NO_6
        {
            get { return _MeteringTimeout_NO_6; }
            set
            {
                if (_MeteringTimeout_NO_6 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A006").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_3 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 2)
                            AlarmMassage(1, "A006", MicroScale_2412PCMS.ScaleIndex[2], "NO.06", 6);
                    }
                    else
                    {
                        // Replace keeps the remaining texts in order. Example: texts A005, A006
                        // and A010 in that order leave A005 followed by A010 once this alarm
                        // clears.
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A006").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_3 = false;
                    }
                    _MeteringTimeout_NO_6 = value; OnPropertyChanged("MeteringTimeout_NO_6");
                }
            }
        }

        /// <summary>
        /// Timeout for NO.07: resource A007, flag Alarm_NO_4, index ScaleIndex[3], type 1, sort key
        /// 7, label "NO.07".
        /// </summary>
        Boolean _MeteringTimeout_NO_7 = false;
        /// <summary>
        ///  称量定量超时(7)
        /// </summary>
        public Boolean MeteringTimeout_NO_7
        {
            get { return _MeteringTimeout_NO_7; }
            set
            {
                if (_MeteringTimeout_NO_7 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A007").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_4 = true;
                        // With fewer than four ScaleIndex entries the rise still shows its text
                        // and sets Alarm_NO_4, but leaves the scheduling queue and the database
                        // alone.
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 3)
                            AlarmMassage(1, "A007", MicroScale_2412PCMS.ScaleIndex[3], "NO.07", 7);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A007").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_4 = false;
                    }
                    _MeteringTimeout_NO_7 = value; OnPropertyChanged("MeteringTimeout_NO_7");
                }
            }
        }

        /// <summary>
        /// Timeout for NO.08, paired with NO.07 on Alarm_NO_4 and ScaleIndex[3]; resource A008,
        /// type 1, sort key 8.
        /// </summary>
        Boolean _MeteringTimeout_NO_8 = false;
        /// <summary>
        ///  称量定量超时(8)
        /// </summary>
        public Boolean MeteringTimeout_NO_8
        {
            get { return _MeteringTimeout_NO_8; }
            set
            {
                if (_MeteringTimeout_NO_8 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A008").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_4 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 3)
                            AlarmMassage(1, "A008", MicroScale_2412PCMS.ScaleIndex[3], "NO.08", 8);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A008").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_4 = false;
                    }
                    // The event comes last, after ErrorMassage and ShowErrorMassage have notified,
                    // so a handler for this property already sees the updated operator text.
                    _MeteringTimeout_NO_8 = value; OnPropertyChanged("MeteringTimeout_NO_8");
                }
            }
        }

        /// <summary>
        /// Timeout for NO.09: resource A009, flag Alarm_NO_5, index ScaleIndex[4], type 1, sort key
        /// 9.
        /// </summary>
        Boolean _MeteringTimeout_NO_9 = false;
        /// <summary>
        ///  称量定量超时(9)
        /// </summary>
        public Boolean MeteringTimeout_NO_9
        {
            get { return _MeteringTimeout_NO_9; }
            set
            {
                if (_MeteringTimeout_NO_9 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A009").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_5 = true;
                        // Five ScaleIndex entries are needed. ScaleIndex[4] serves both NO.09 and
                        // NO.10, so both channels record against the same scheduling entry under
                        // different labels.
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 4)
                            AlarmMassage(1, "A009", MicroScale_2412PCMS.ScaleIndex[4], "NO.09", 9);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A009").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_5 = false;
                    }
                    _MeteringTimeout_NO_9 = value; OnPropertyChanged("MeteringTimeout_NO_9");
                }
            }
        }

        /// <summary>
        /// Timeout for NO.10, paired with NO.09 on Alarm_NO_5 and ScaleIndex[4]; resource A010,
        /// type 1, label "NO.10", sort key 10.
        /// </summary>
        Boolean _MeteringTimeout_NO_10 = false;
        /// <summary>
        ///  称量定量超时(10)
        /// </summary>
        public Boolean MeteringTimeout_NO_10
        {
            get { return _MeteringTimeout_NO_10; }
            set
            {
                if (_MeteringTimeout_NO_10 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A010").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_5 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 4)
                            AlarmMassage(1, "A010", MicroScale_2412PCMS.ScaleIndex[4], "NO.10", 10);
                    }
                    else
                    {
                        // Only A010's exact text is cut. If another raised alarm's text contained
                        // it as a substring, Replace would cut that part as well.
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A010").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_5 = false;
                    }
                    _MeteringTimeout_NO_10 = value; OnPropertyChanged("MeteringTimeout_NO_10");
                }
            }
        }
        /// <summary>
        /// Timeout for NO.11: resource A011, flag Alarm_NO_6, index ScaleIndex[5], type 1, sort key
        /// 11.
        /// </summary>
        Boolean _MeteringTimeout_NO_11 = false;
        /// <summary>
        ///  称量定量超时(11)
        /// </summary>
        public Boolean MeteringTimeout_NO_11
        {
            get { return _MeteringTimeout_NO_11; }
            set
            {
                if (_MeteringTimeout_NO_11 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A011").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_6 = true;
                        // Needs six ScaleIndex entries. Example: a ScaleIndex of length 6 whose
                        // last value is 9 gives indexScale 9, which needs ten queued scheduling
                        // entries before anything is recorded.
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 5)
                            AlarmMassage(1, "A011", MicroScale_2412PCMS.ScaleIndex[5], "NO.11", 11);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A011").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_6 = false;
                    }
                    _MeteringTimeout_NO_11 = value; OnPropertyChanged("MeteringTimeout_NO_11");
                }
            }
        }

        /// <summary>
        /// Timeout for NO.12, paired with NO.11 on Alarm_NO_6 and ScaleIndex[5]; resource A012,
        /// type 1, sort key 12.
        /// </summary>
        Boolean _MeteringTimeout_NO_12 = false;
        /// <summary>
        ///  称量定量超时(12)
        /// </summary>
        public Boolean MeteringTimeout_NO_12
        {
            get { return _MeteringTimeout_NO_12; }
            set
            {
                if (_MeteringTimeout_NO_12 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A012").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_6 = true;
                        // Uses the same guard as NO.11, so for a given ScaleIndex length both
                        // channels of the pair are either recorded or skipped.
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 5)
                            AlarmMassage(1, "A012", MicroScale_2412PCMS.ScaleIndex[5], "NO.12", 12);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A012").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_6 = false;
                    }
                    _MeteringTimeout_NO_12 = value; OnPropertyChanged("MeteringTimeout_NO_12");
                }
            }
        }
        /// <summary>
        /// Timeout for NO.13: resource A013, flag Alarm_NO_7, index ScaleIndex[6], type 1, sort key
        /// 13.
        /// </summary>
        Boolean _MeteringTimeout_NO_13 = false;
        /// <summary>
        ///  称量定量超时(13)
        /// </summary>
        public Boolean MeteringTimeout_NO_13
        {
            get { return _MeteringTimeout_NO_13; }
            set
            {
                if (_MeteringTimeout_NO_13 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A013").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_7 = true;
                        // Needs seven ScaleIndex entries. A shorter ScaleIndex leaves this channel
                        // unrecorded without any error being raised or logged.
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 6)
                            AlarmMassage(1, "A013", MicroScale_2412PCMS.ScaleIndex[6], "NO.13", 13);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A013").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_7 = false;
                    }
                    _MeteringTimeout_NO_13 = value; OnPropertyChanged("MeteringTimeout_NO_13");
                }
            }
        }
        /// <summary>
        /// Timeout for NO.14, paired with NO.13 on Alarm_NO_7 and ScaleIndex[6]; resource A014,
        /// type 1, sort key 14.
        /// </summary>
        Boolean _MeteringTimeout_NO_14 = false;
        /// <summary>
        ///  称量定量超时(14)
        /// </summary>
        public Boolean MeteringTimeout_NO_14
        {
            get { return _MeteringTimeout_NO_14; }
            set
            {
                // The change check comes first, so a repeated true neither appends text A014 twice
                // nor reaches AlarmMassage again.
                if (_MeteringTimeout_NO_14 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A014").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_7 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 6)
                            AlarmMassage(1, "A014", MicroScale_2412PCMS.ScaleIndex[6], "NO.14", 14);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A014").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_7 = false;
                    }
                    _MeteringTimeout_NO_14 = value; OnPropertyChanged("MeteringTimeout_NO_14");
                }
            }
        }
        /// <summary>
        /// Timeout for NO.15: resource A015, flag Alarm_NO_8, index ScaleIndex[7], type 1, sort key
        /// 15.
        /// </summary>
        Boolean _MeteringTimeout_NO_15 = false;
        /// <summary>
        ///  称量定量超时(15)
        /// </summary>
        public Boolean MeteringTimeout_NO_15
        {
            get { return _MeteringTimeout_NO_15; }
            set
            {
                if (_MeteringTimeout_NO_15 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A015").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_8 = true;
                        // Needs eight ScaleIndex entries. The indexScale passed on is the value
                        // stored at ScaleIndex[7], not 7 itself.
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 7)
                            AlarmMassage(1, "A015", MicroScale_2412PCMS.ScaleIndex[7], "NO.15", 15);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A015").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_8 = false;
                    }
                    _MeteringTimeout_NO_15 = value; OnPropertyChanged("MeteringTimeout_NO_15");
                }
            }
        }
        /// <summary>
        /// Timeout for NO.16, paired with NO.15 on Alarm_NO_8 and ScaleIndex[7]; resource A016,
        /// type 1, sort key 16.
        /// </summary>
        Boolean _MeteringTimeout_NO_16 = false;
        /// <summary>
        ///  称量定量超时(16)
        /// </summary>
        public Boolean MeteringTimeout_NO_16
        {
            get { return _MeteringTimeout_NO_16; }
            set
            {
                if (_MeteringTimeout_NO_16 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A016").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_8 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 7)
                            AlarmMassage(1, "A016", MicroScale_2412PCMS.ScaleIndex[7], "NO.16", 16);
                    }
                    else
                    {
                        // Cuts this channel's text only; NO.15's text, if still raised, stays in
                        // ErrorMassage.
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A016").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_8 = false;
                    }
                    _MeteringTimeout_NO_16 = value; OnPropertyChanged("MeteringTimeout_NO_16");
                }
            }
        }
        /// <summary>
        /// Timeout for NO.17: resource A017, flag Alarm_NO_9, index ScaleIndex[8], type 1, sort key
        /// 17.
        /// </summary>
        Boolean _MeteringTimeout_NO_17 = false;
        /// <summary>
        ///  称量定量超时(17)
        /// </summary>
        public Boolean MeteringTimeout_NO_17
        {
            get { return _MeteringTimeout_NO_17; }
            set
            {
                if (_MeteringTimeout_NO_17 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A017").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_9 = true;
                        // Needs nine ScaleIndex entries before ScaleIndex[8] can be read.
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 8)
                            AlarmMassage(1, "A017", MicroScale_2412PCMS.ScaleIndex[8], "NO.17", 17);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A017").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_9 = false;
                    }
                    _MeteringTimeout_NO_17 = value; OnPropertyChanged("MeteringTimeout_NO_17");
                }
            }
        }
        /// <summary>
        /// Timeout for NO.18, paired with NO.17 on Alarm_NO_9 and ScaleIndex[8]; resource A018,
        /// type 1, sort key 18.
        /// </summary>
        Boolean _MeteringTimeout_NO_18 = false;
        /// <summary>
        ///  称量定量超时(18)
        /// </summary>
        public Boolean MeteringTimeout_NO_18
        {
            get { return _MeteringTimeout_NO_18; }
            set
            {
                if (_MeteringTimeout_NO_18 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A018").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_9 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 8)
                            AlarmMassage(1, "A018", MicroScale_2412PCMS.ScaleIndex[8], "NO.18", 18);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A018").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_9 = false;
                    }
                    _MeteringTimeout_NO_18 = value; OnPropertyChanged("MeteringTimeout_NO_18");
                }
            }
        }
        /// <summary>
        /// Timeout for NO.19: resource A019, flag Alarm_NO_10, index ScaleIndex[9], type 1, sort
        /// key 19.
        /// </summary>
        Boolean _MeteringTimeout_NO_19 = false;
        /// <summary>
        ///  称量定量超时(19)
        /// </summary>
        public Boolean MeteringTimeout_NO_19
        {
            get { return _MeteringTimeout_NO_19; }
            set
            {
                if (_MeteringTimeout_NO_19 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A019").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_10 = true;
                        // Needs ten ScaleIndex entries; the label "NO.19" and sort key 19 identify
                        // the channel on the scheduling entry's list.
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 9)
                            AlarmMassage(1, "A019", MicroScale_2412PCMS.ScaleIndex[9], "NO.19", 19);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A019").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_10 = false;
                    }
                    _MeteringTimeout_NO_19 = value; OnPropertyChanged("MeteringTimeout_NO_19");
                }
            }
        }
        /// <summary>
        /// Timeout for NO.20, paired with NO.19 on Alarm_NO_10 and ScaleIndex[9]; resource A020,
        /// type 1, sort key 20.
        /// </summary>
        Boolean _MeteringTimeout_NO_20 = false;
        /// <summary>
        ///  称量定量超时(20)
        /// </summary>
        public Boolean MeteringTimeout_NO_20
        {
            get { return _MeteringTimeout_NO_20; }
            set
            {
                if (_MeteringTimeout_NO_20 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A020").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_10 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 9)
                            AlarmMassage(1, "A020", MicroScale_2412PCMS.ScaleIndex[9], "NO.20", 20);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A020").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_10 = false;
                    }
                    _MeteringTimeout_NO_20 = value; OnPropertyChanged("MeteringTimeout_NO_20");
                }
            }
        }
        /// <summary>
        /// Timeout for NO.21: word-bank code AA021, flag Alarm_NO_11, index ScaleIndex[10], type 1,
        /// sort key 21. The resource keys A021 to A024 belong to the overproof alarms of NO.01 to
        /// NO.04, and channels 21 to 24 take their text from the word bank instead.
        /// </summary>
        Boolean _MeteringTimeout_NO_21 = false;
        /// <summary>
        ///  称量定量超时(21)
        /// </summary>
        public Boolean MeteringTimeout_NO_21
        {
            get { return _MeteringTimeout_NO_21; }
            set
            {
                if (_MeteringTimeout_NO_21 != value)
                {
                    if (value == true)
                    {
                        // The text comes from the word bank, not from application resources, and
                        // the same AA021 code is what AlarmMassage stores as the alarm message
                        // key.
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AA021");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_11 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 10)
                            AlarmMassage(1, "AA021", MicroScale_2412PCMS.ScaleIndex[10], "NO.21", 21);
                    }
                    else
                    {
                        // The word bank is queried again on the fall. The cut works only if it
                        // returns the same text as it did on the rise.
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AA021"), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_11 = false;
                    }
                    _MeteringTimeout_NO_21 = value; OnPropertyChanged("MeteringTimeout_NO_21");
                }
            }
        }
        /// <summary>
        /// Timeout for NO.22, paired with NO.21 on Alarm_NO_11 and ScaleIndex[10]; word-bank code
        /// AA022, type 1, sort key 22.
        /// </summary>
        Boolean _MeteringTimeout_NO_22 = false;
        /// <summary>
        ///  称量定量超时(22)
        /// </summary>
        public Boolean MeteringTimeout_NO_22
        {
            get { return _MeteringTimeout_NO_22; }
            set
            {
                if (_MeteringTimeout_NO_22 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AA022");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_11 = true;
                        // Needs eleven ScaleIndex entries, the same as NO.21.
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 10)
                            AlarmMassage(1, "AA022", MicroScale_2412PCMS.ScaleIndex[10], "NO.22", 22);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AA022"), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_11 = false;
                    }
                    _MeteringTimeout_NO_22 = value; OnPropertyChanged("MeteringTimeout_NO_22");
                }
            }
        }
        /// <summary>
        /// Timeout for NO.23: word-bank code AA023, flag Alarm_NO_12, index ScaleIndex[11], type 1,
        /// sort key 23.
        /// </summary>
        Boolean _MeteringTimeout_NO_23 = false;
        /// <summary>
        ///  称量定量超时(23)
        /// </summary>
        public Boolean MeteringTimeout_NO_23
        {
            get { return _MeteringTimeout_NO_23; }
            set
            {
                if (_MeteringTimeout_NO_23 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AA023");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_12 = true;
                        // Needs all twelve ScaleIndex entries because ScaleIndex[11] is read.
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 11)
                            AlarmMassage(1, "AA023", MicroScale_2412PCMS.ScaleIndex[11], "NO.23", 23);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AA023"), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_12 = false;
                    }
                    _MeteringTimeout_NO_23 = value; OnPropertyChanged("MeteringTimeout_NO_23");
                }
            }
        }
        /// <summary>
        /// Timeout for NO.24, the last channel, paired with NO.23 on Alarm_NO_12 and
        /// ScaleIndex[11]; word-bank code AA024, type 1, sort key 24.
        /// </summary>
        Boolean _MeteringTimeout_NO_24 = false;
        /// <summary>
        ///  称量定量超时(24)
        /// </summary>
        public Boolean MeteringTimeout_NO_24
        {
            get { return _MeteringTimeout_NO_24; }
            set
            {
                if (_MeteringTimeout_NO_24 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AA024");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_12 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 11)
                            AlarmMassage(1, "AA024", MicroScale_2412PCMS.ScaleIndex[11], "NO.24", 24);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AA024"), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_12 = false;
                    }
                    _MeteringTimeout_NO_24 = value; OnPropertyChanged("MeteringTimeout_NO_24");
                }
            }
        }
        /// <summary>
        /// Weighing overproof for channel NO.01: alarm type 2, resource A021, index ScaleIndex[0].
        /// Overproof channels pair up on flags and scale indexes in the same way as the timeouts,
        /// so NO.01 and NO.02 share Alarm_NO_1 and ScaleIndex[0].
        /// </summary>
        Boolean _MeteringOverproof_NO_1 = false;
        /// <summary>
        ///  称量超差(1)
        /// </summary>
        public Boolean MeteringOverproof_NO_1
        {
            get { return _MeteringOverproof_NO_1; }
            set
            {
                if (_MeteringOverproof_NO_1 != value)
                {
                    // The field is stored before the text and flag change, unlike the other
                    // setters here. If FindResource below throws, the new value is already kept,
                    // and a repeated write of that value will not run the branch again.
                    _MeteringOverproof_NO_1 = value;
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A021").ToString();
                        // Type 2 with label "NO.01" is listed separately from NO.01's timeout,
                        // which uses type 1, so both can be recorded against the same scheduling
                        // entry.
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 0)
                            AlarmMassage(2, "A021", MicroScale_2412PCMS.ScaleIndex[0], "NO.01", 1);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A021").ToString(), "");
                    }
                    // Alarm_NO_1 takes this alarm's value on both edges, after the text change and
                    // before the event.
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_1 = value;
                    OnPropertyChanged("MeteringOverproof_NO_1");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.02: resource A022, flag Alarm_NO_1 and index ScaleIndex[0] shared with
        /// NO.01, type 2, sort key 2.
        /// </summary>
        Boolean _MeteringOverproof_NO_2 = false;
        /// <summary>
        ///  称量超差(2)
        /// </summary>
        public Boolean MeteringOverproof_NO_2
        {
            get { return _MeteringOverproof_NO_2; }
            set
            {
                if (_MeteringOverproof_NO_2 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A022").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_1 = true;
                        // Example: ScaleIndex holding the single value 0 has Count 1 > 0, so
                        // indexScale is 0, and a row is written if the queue has an entry and that
                        // entry does not yet list "NO.02" with type 2.
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 0)
                            AlarmMassage(2, "A022", MicroScale_2412PCMS.ScaleIndex[0], "NO.02", 2);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A022").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_1 = false;
                    }
                    _MeteringOverproof_NO_2 = value; OnPropertyChanged("MeteringOverproof_NO_2");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.03: resource A023, flag Alarm_NO_2, index ScaleIndex[1], type 2, sort
        /// key 3.
        /// </summary>
        Boolean _MeteringOverproof_NO_3 = false;
        /// <summary>
        ///  称量超差(3)
        /// </summary>
        public Boolean MeteringOverproof_NO_3
        {
            get { return _MeteringOverproof_NO_3; }
            set
            {
                if (_MeteringOverproof_NO_3 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A023").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_2 = true;
                        // Example: ScaleIndex holding 0 and 5 gives indexScale 5. If scheduling
                        // entry 5 already lists label "NO.03" with type 2, this rise writes no
                        // row.
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 1)
                            AlarmMassage(2, "A023", MicroScale_2412PCMS.ScaleIndex[1], "NO.03", 3);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A023").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_2 = false;
                    }
                    _MeteringOverproof_NO_3 = value; OnPropertyChanged("MeteringOverproof_NO_3");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.04, paired with NO.03 on Alarm_NO_2 and ScaleIndex[1]; resource A024,
        /// type 2, sort key 4.
        /// </summary>
        Boolean _MeteringOverproof_NO_4 = false;
        /// <summary>
        ///  称量超差(4)
        /// </summary>
        public Boolean MeteringOverproof_NO_4
        {
            get { return _MeteringOverproof_NO_4; }
            set
            {
                if (_MeteringOverproof_NO_4 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A024").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_2 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 1)
                            AlarmMassage(2, "A024", MicroScale_2412PCMS.ScaleIndex[1], "NO.04", 4);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A024").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_2 = false;
                    }
                    _MeteringOverproof_NO_4 = value; OnPropertyChanged("MeteringOverproof_NO_4");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.05: resource A025, flag Alarm_NO_3, index ScaleIndex[2], type 2, sort
        /// key 5.
        /// </summary>
        Boolean _MeteringOverproof_NO_5 = false;
        /// <summary>
        ///  称量超差(5)
        /// </summary>
        public Boolean MeteringOverproof_NO_5
        {
            get { return _MeteringOverproof_NO_5; }
            set
            {
                if (_MeteringOverproof_NO_5 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A025").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_3 = true;
                        // Needs three ScaleIndex entries; a shorter list skips the record but not
                        // the text or the flag.
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 2)
                            AlarmMassage(2, "A025", MicroScale_2412PCMS.ScaleIndex[2], "NO.05", 5);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A025").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_3 = false;
                    }
                    _MeteringOverproof_NO_5 = value; OnPropertyChanged("MeteringOverproof_NO_5");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.06, paired with NO.05 on Alarm_NO_3 and ScaleIndex[2]; resource A026,
        /// type 2, sort key 6.
        /// </summary>
        Boolean _MeteringOverproof_NO_6 = false;
        /// <summary>
        ///  称量超差(6)
        /// </summary>
        public Boolean MeteringOverproof_NO_6
        {
            get { return _MeteringOverproof_NO_6; }
            set
            {
                if (_MeteringOverproof_NO_6 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A026").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_3 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 2)
                            AlarmMassage(2, "A026", MicroScale_2412PCMS.ScaleIndex[2], "NO.06", 6);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A026").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_3 = false;
                    }
                    _MeteringOverproof_NO_6 = value; OnPropertyChanged("MeteringOverproof_NO_6");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.07: resource A027, flag Alarm_NO_4, index ScaleIndex[3], type 2, sort
        /// key 7.
        /// </summary>
        Boolean _MeteringOverproof_NO_7 = false;
        /// <summary>
        ///  称量超差(7)
        /// </summary>
        public Boolean MeteringOverproof_NO_7
        {
            get { return _MeteringOverproof_NO_7; }
            set
            {
                if (_MeteringOverproof_NO_7 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A027").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_4 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 3)
                            AlarmMassage(2, "A027", MicroScale_2412PCMS.ScaleIndex[3], "NO.07", 7);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A027").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_4 = false;
                    }

                    // The field and the event follow the side effects here, as in the timeout
                    // setters, so a failed lookup leaves the old value in place.
                    _MeteringOverproof_NO_7 = value; OnPropertyChanged("MeteringOverproof_NO_7");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.08, paired with NO.07 on Alarm_NO_4 and ScaleIndex[3]; resource A028,
        /// type 2, sort key 8.
        /// </summary>
        Boolean _MeteringOverproof_NO_8 = false;
        /// <summary>
        ///  称量超差(8)
        /// </summary>
        public Boolean MeteringOverproof_NO_8
        {
            get { return _MeteringOverproof_NO_8; }
            set
            {
                if (_MeteringOverproof_NO_8 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A028").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_4 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 3)
                            AlarmMassage(2, "A028", MicroScale_2412PCMS.ScaleIndex[3], "NO.08", 8);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A028").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_4 = false;
                    }
                    _MeteringOverproof_NO_8 = value; OnPropertyChanged("MeteringOverproof_NO_8");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.09: resource A029, flag Alarm_NO_5, index ScaleIndex[4], type 2, sort
        /// key 9.
        /// </summary>
        Boolean _MeteringOverproof_NO_9 = false;
        /// <summary>
        ///  称量超差(9)
        /// </summary>
        public Boolean MeteringOverproof_NO_9
        {
            get { return _MeteringOverproof_NO_9; }
            set
            {
                if (_MeteringOverproof_NO_9 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A029").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_5 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 4)
                            AlarmMassage(2, "A029", MicroScale_2412PCMS.ScaleIndex[4], "NO.09", 9);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A029").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_5 = false;
                    }
                    _MeteringOverproof_NO_9 = value; OnPropertyChanged("MeteringOverproof_NO_9");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.10, paired with NO.09 on Alarm_NO_5 and ScaleIndex[4]; resource A030,
        /// type 2, sort key 10.
        /// </summary>
        Boolean _MeteringOverproof_NO_10 = false;
        /// <summary>
        ///  称量超差(10)
        /// </summary>
        public Boolean MeteringOverproof_NO_10
        {
            get { return _MeteringOverproof_NO_10; }
            set
            {
                if (_MeteringOverproof_NO_10 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A030").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_5 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 4)
                            AlarmMassage(2, "A030", MicroScale_2412PCMS.ScaleIndex[4], "NO.10", 10);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A030").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_5 = false;
                    }
                    _MeteringOverproof_NO_10 = value; OnPropertyChanged("MeteringOverproof_NO_10");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.11: resource A031, flag Alarm_NO_6, index ScaleIndex[5], type 2, sort
        /// key 11.
        /// </summary>
        Boolean _MeteringOverproof_NO_11 = false;
        /// <summary>
        ///  称量超差(11)
        /// </summary>
        public Boolean MeteringOverproof_NO_11
        {
            get { return _MeteringOverproof_NO_11; }
            set
            {
                if (_MeteringOverproof_NO_11 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A031").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_6 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 5)
                            AlarmMassage(2, "A031", MicroScale_2412PCMS.ScaleIndex[5], "NO.11", 11);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A031").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_6 = false;
                    }
                    _MeteringOverproof_NO_11 = value; OnPropertyChanged("MeteringOverproof_NO_11");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.12, paired with NO.11 on Alarm_NO_6 and ScaleIndex[5]; resource A032,
        /// type 2, sort key 12.
        /// </summary>
        Boolean _MeteringOverproof_NO_12 = false;
        /// <summary>
        ///  称量超差(12)
        /// </summary>
        public Boolean MeteringOverproof_NO_12
        {
            get { return _MeteringOverproof_NO_12; }
            set
            {
                if (_MeteringOverproof_NO_12 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A032").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_6 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 5)
                            AlarmMassage(2, "A032", MicroScale_2412PCMS.ScaleIndex[5], "NO.12", 12);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A032").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_6 = false;
                    }
                    _MeteringOverproof_NO_12 = value; OnPropertyChanged("MeteringOverproof_NO_12");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.13: resource A033, flag Alarm_NO_7, index ScaleIndex[6], type 2, sort
        /// key 13.
        /// </summary>
        Boolean _MeteringOverproof_NO_13 = false;
        /// <summary>
        ///  称量超差(13)
        /// </summary>
        public Boolean MeteringOverproof_NO_13
        {
            get { return _MeteringOverproof_NO_13; }
            set
            {
                if (_MeteringOverproof_NO_13 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A033").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_7 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 6)
                            AlarmMassage(2, "A033", MicroScale_2412PCMS.ScaleIndex[6], "NO.13", 13);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A033").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_7 = false;
                    }
                    _MeteringOverproof_NO_13 = value; OnPropertyChanged("MeteringOverproof_NO_13");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.14, paired with NO.13 on Alarm_NO_7 and ScaleIndex[6]; resource A034,
        /// type 2, sort key 14.
        /// </summary>
        Boolean _MeteringOverproof_NO_14 = false;
        /// <summary>
        ///  称量超差(14)
        /// </summary>
        public Boolean MeteringOverproof_NO_14
        {
            get { return _MeteringOverproof_NO_14; }
            set
            {
                if (_MeteringOverproof_NO_14 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A034").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_7 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 6)
                            AlarmMassage(2, "A034", MicroScale_2412PCMS.ScaleIndex[6], "NO.14", 14);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A034").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_7 = false;
                    }
                    _MeteringOverproof_NO_14 = value; OnPropertyChanged("MeteringOverproof_NO_14");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.15: resource A035, flag Alarm_NO_8, index ScaleIndex[7], type 2, sort
        /// key 15.
        /// </summary>
        Boolean _MeteringOverproof_NO_15 = false;
        /// <summary>
        ///  称量超差(15)
        /// </summary>
        public Boolean MeteringOverproof_NO_15
        {
            get { return _MeteringOverproof_NO_15; }
            set
            {
                if (_MeteringOverproof_NO_15 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A035").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_8 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 7)
                            AlarmMassage(2, "A035", MicroScale_2412PCMS.ScaleIndex[7], "NO.15", 15);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A035").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_8 = false;
                    }
                    _MeteringOverproof_NO_15 = value; OnPropertyChanged("MeteringOverproof_NO_15");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.16, paired with NO.15 on Alarm_NO_8 and ScaleIndex[7]; resource A036,
        /// type 2, sort key 16.
        /// </summary>
        Boolean _MeteringOverproof_NO_16 = false;
        /// <summary>
        ///  称量超差(16)
        /// </summary>
        public Boolean MeteringOverproof_NO_16
        {
            get { return _MeteringOverproof_NO_16; }
            set
            {
                if (_MeteringOverproof_NO_16 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A036").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_8 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 7)
                            AlarmMassage(2, "A036", MicroScale_2412PCMS.ScaleIndex[7], "NO.16", 16);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A036").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_8 = false;
                    }
                    _MeteringOverproof_NO_16 = value; OnPropertyChanged("MeteringOverproof_NO_16");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.17: resource A037, flag Alarm_NO_9, index ScaleIndex[8], type 2, sort
        /// key 17.
        /// </summary>
        Boolean _MeteringOverproof_NO_17 = false;
        /// <summary>
        ///  称量超差(17)
        /// </summary>
        public Boolean MeteringOverproof_NO_17
        {
            get { return _MeteringOverproof_NO_17; }
            set
            {
                if (_MeteringOverproof_NO_17 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A037").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_9 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 8)
                            AlarmMassage(2, "A037", MicroScale_2412PCMS.ScaleIndex[8], "NO.17", 17);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A037").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_9 = false;
                    }
                    _MeteringOverproof_NO_17 = value; OnPropertyChanged("MeteringOverproof_NO_17");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.18, paired with NO.17 on Alarm_NO_9 and ScaleIndex[8]; resource A038,
        /// type 2, sort key 18.
        /// </summary>
        Boolean _MeteringOverproof_NO_18 = false;
        /// <summary>
        ///  称量超差(18)
        /// </summary>
        public Boolean MeteringOverproof_NO_18
        {
            get { return _MeteringOverproof_NO_18; }
            set
            {
                if (_MeteringOverproof_NO_18 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A038").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_9 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 8)
                            AlarmMassage(2, "A038", MicroScale_2412PCMS.ScaleIndex[8], "NO.18", 18);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A038").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_9 = false;
                    }
                    _MeteringOverproof_NO_18 = value; OnPropertyChanged("MeteringOverproof_NO_18");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.19: resource A039, flag Alarm_NO_10, index ScaleIndex[9], type 2, sort
        /// key 19.
        /// </summary>
        Boolean _MeteringOverproof_NO_19 = false;
        /// <summary>
        ///  称量超差(19)
        /// </summary>
        public Boolean MeteringOverproof_NO_19
        {
            get { return _MeteringOverproof_NO_19; }
            set
            {
                if (_MeteringOverproof_NO_19 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A039").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_10 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 9)
                            AlarmMassage(2, "A039", MicroScale_2412PCMS.ScaleIndex[9], "NO.19", 19);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A039").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_10 = false;
                    }
                    _MeteringOverproof_NO_19 = value; OnPropertyChanged("MeteringOverproof_NO_19");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.20, paired with NO.19 on Alarm_NO_10 and ScaleIndex[9]; resource A040,
        /// type 2, sort key 20.
        /// </summary>
        Boolean _MeteringOverproof_NO_20 = false;
        /// <summary>
        ///  称量超差(20)
        /// </summary>
        public Boolean MeteringOverproof_NO_20
        {
            get { return _MeteringOverproof_NO_20; }
            set
            {
                if (_MeteringOverproof_NO_20 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A040").ToString();
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_10 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 9)
                            AlarmMassage(2, "A040", MicroScale_2412PCMS.ScaleIndex[9], "NO.20", 20);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A040").ToString(), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_10 = false;
                    }
                    _MeteringOverproof_NO_20 = value; OnPropertyChanged("MeteringOverproof_NO_20");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.21: word-bank code AB021, flag Alarm_NO_11, index ScaleIndex[10], type
        /// 2, sort key 21. Like the timeouts of channels 21 to 24, these channels take their text
        /// from the word bank.
        /// </summary>
        Boolean _MeteringOverproof_NO_21 = false;
        /// <summary>
        ///  称量超差(21)
        /// </summary>
        public Boolean MeteringOverproof_NO_21
        {
            get { return _MeteringOverproof_NO_21; }
            set
            {
                if (_MeteringOverproof_NO_21 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AB021");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_11 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 10)
                            AlarmMassage(2, "AB021", MicroScale_2412PCMS.ScaleIndex[10], "NO.21", 21);
                    }
                    else
                    {
                        // The word bank must return the same text on the fall as on the rise for
                        // the cut to remove it.
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AB021"), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_11 = false;
                    }
                    _MeteringOverproof_NO_21 = value; OnPropertyChanged("MeteringOverproof_NO_21");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.22, paired with NO.21 on Alarm_NO_11 and ScaleIndex[10]; word-bank code
        /// AB022, type 2, sort key 22.
        /// </summary>
        Boolean _MeteringOverproof_NO_22 = false;
        /// <summary>
        ///  称量超差(22)
        /// </summary>
        public Boolean MeteringOverproof_NO_22
        {
            get { return _MeteringOverproof_NO_22; }
            set
            {
                if (_MeteringOverproof_NO_22 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AB022");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_11 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 10)
                            AlarmMassage(2, "AB022", MicroScale_2412PCMS.ScaleIndex[10], "NO.22", 22);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AB022"), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_11 = false;
                    }
                    _MeteringOverproof_NO_22 = value; OnPropertyChanged("MeteringOverproof_NO_22");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.23: word-bank code AB023, flag Alarm_NO_12, index ScaleIndex[11], type
        /// 2, sort key 23.
        /// </summary>
        Boolean _MeteringOverproof_NO_23 = false;
        /// <summary>
        ///  称量超差(23)
        /// </summary>
        public Boolean MeteringOverproof_NO_23
        {
            get { return _MeteringOverproof_NO_23; }
            set
            {
                if (_MeteringOverproof_NO_23 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AB023");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_12 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 11)
                            AlarmMassage(2, "AB023", MicroScale_2412PCMS.ScaleIndex[11], "NO.23", 23);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AB023"), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_12 = false;
                    }
                    _MeteringOverproof_NO_23 = value; OnPropertyChanged("MeteringOverproof_NO_23");
                }
            }
        }
        /// <summary>
        /// Overproof for NO.24, the last channel, paired with NO.23 on Alarm_NO_12 and
        /// ScaleIndex[11]; word-bank code AB024, type 2, sort key 24.
        /// </summary>
        Boolean _MeteringOverproof_NO_24 = false;
        /// <summary>
        ///  称量超差(24)
        /// </summary>
        public Boolean MeteringOverproof_NO_24
        {
            get { return _MeteringOverproof_NO_24; }
            set
            {
                if (_MeteringOverproof_NO_24 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AB024");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_12 = true;
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 11)
                            AlarmMassage(2, "AB024", MicroScale_2412PCMS.ScaleIndex[11], "NO.24", 24);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AB024"), "");
                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_12 = false;
                    }
                    _MeteringOverproof_NO_24 = value; OnPropertyChanged("MeteringOverproof_NO_24");
                }
            }
        }
        /// <summary>
        /// Failed-barrel alarm. It shows normal text A071, sets Alarm_NO_1 to follow its value, and
        /// on a rise resets the last scheduling entry before writing a type-0 record against queue
        /// position 0.
        /// </summary>
        Boolean _FailureBarrel = false;
        /// <summary>
        /// 失效料罐
        /// </summary>
        public Boolean FailureBarrel
        {
            get { return _FailureBarrel; }
            set
            {
                if (_FailureBarrel != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A071").ToString();
                        // The guard tests ScaleIndex, but neither call below uses it: the reset
                        // works on the queue's last entry, and AlarmMassage works on position 0.
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 0)
                        {
                            // Runs before AlarmMassage. With a single queued entry, which is both
                            // position 0 and the last entry, the row written next therefore
                            // carries Batch 0 from the reset.
                            FristBarrelWeightCheckingOverproof();
                            AlarmMassage(0, "A071", 0, "", 1);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A071").ToString(), "");
                    }
                    // Alarm_NO_1 follows this alarm on both edges, including a fall.
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_1 = value;
                    _FailureBarrel = value; OnPropertyChanged("FailureBarrel");
                }
            }
        }
        /// <summary>
        /// Weight-check overproof for channel NO.01: type 3, resource A041. Weight-check channels
        /// map one to one, unlike the paired metering channels: channel NO.x writes Alarm_NO_x and
        /// records against ScaleIndex[x-1].
        /// </summary>
        Boolean _WeightCheckingOverproof_NO_1 = false;
        /// <summary>
        /// 检重超差(1)
        /// </summary>
        public Boolean WeightCheckingOverproof_NO_1
        {
            get { return _WeightCheckingOverproof_NO_1; }
            set
            {
                if (_WeightCheckingOverproof_NO_1 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A041").ToString();
                        // Example: type 3 with label "NO.01" is never put on the scheduling
                        // entry's list, so every rise that finds its entry writes another database
                        // row.
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 0)
                            AlarmMassage(3, "A041", MicroScale_2412PCMS.ScaleIndex[0], "NO.01", 1);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A041").ToString(), "");
                    }
                    // Written after the text change on both edges, so Alarm_NO_1 holds this
                    // alarm's latest value until another of its writers changes it.
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_1 = value;
                    _WeightCheckingOverproof_NO_1 = value; OnPropertyChanged("WeightCheckingOverproof_NO_1");
                }
            }
        }
        /// <summary>
        /// Weight check for NO.02: resource A042, flag Alarm_NO_2, index ScaleIndex[1], type 3,
        /// sort key 2. From this channel on, type 3 is listed, so a second rise against the same
        /// scheduling entry writes no row.
        /// </summary>
        Boolean _WeightCheckingOverproof_NO_2 = false;
        /// <summary>
        /// 检重超差(2)
        /// </summary>
        public Boolean WeightCheckingOverproof_NO_2
        {
            get { return _WeightCheckingOverproof_NO_2; }
            set
            {
                if (_WeightCheckingOverproof_NO_2 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A042").ToString();
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 1)
                            AlarmMassage(3, "A042", MicroScale_2412PCMS.ScaleIndex[1], "NO.02", 2);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A042").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_2 = value;
                    _WeightCheckingOverproof_NO_2 = value; OnPropertyChanged("WeightCheckingOverproof_NO_2");
                }
            }
        }
        /// <summary>
        /// Weight check for NO.03: resource A043, flag Alarm_NO_3, index ScaleIndex[2], type 3,
        /// sort key 3.
        /// </summary>
        Boolean _WeightCheckingOverproof_NO_3 = false;
        /// <summary>
        /// 检重超差(3)
        /// </summary>
        public Boolean WeightCheckingOverproof_NO_3
        {
            get { return _WeightCheckingOverproof_NO_3; }
            set
            {
                if (_WeightCheckingOverproof_NO_3 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A043").ToString();
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 2)
                            AlarmMassage(3, "A043", MicroScale_2412PCMS.ScaleIndex[2], "NO.03", 3);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A043").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_3 = value;
                    _WeightCheckingOverproof_NO_3 = value; OnPropertyChanged("WeightCheckingOverproof_NO_3");
                }
            }
        }
        /// <summary>
        /// Weight check for NO.04: resource A044, flag Alarm_NO_4, index ScaleIndex[3], type 3,
        /// sort key 4.
        /// </summary>
        Boolean _WeightCheckingOverproof_NO_4 = false;
        /// <summary>
        /// 检重超差(4)
        /// </summary>
        public Boolean WeightCheckingOverproof_NO_4
        {
            get { return _WeightCheckingOverproof_NO_4; }
            set
            {
                if (_WeightCheckingOverproof_NO_4 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A044").ToString();
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 3)
                            AlarmMassage(3, "A044", MicroScale_2412PCMS.ScaleIndex[3], "NO.04", 4);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A044").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_4 = value;
                    _WeightCheckingOverproof_NO_4 = value; OnPropertyChanged("WeightCheckingOverproof_NO_4");
                }
            }
        }
        /// <summary>
        /// Weight check for NO.05: resource A045, flag Alarm_NO_5, index ScaleIndex[4], type 3,
        /// sort key 5.
        /// </summary>
        Boolean _WeightCheckingOverproof_NO_5 = false;
        /// <summary>
        /// 检重超差(5)
        /// </summary>
        public Boolean WeightCheckingOverproof_NO_5
        {
            get { return _WeightCheckingOverproof_NO_5; }
            set
            {
                if (_WeightCheckingOverproof_NO_5 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A045").ToString();
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 4)
                            AlarmMassage(3, "A045", MicroScale_2412PCMS.ScaleIndex[4], "NO.05", 5);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A045").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_5 = value;
                    _WeightCheckingOverproof_NO_5 = value; OnPropertyChanged("WeightCheckingOverproof_NO_5");
                }
            }
        }
        /// <summary>
        /// Weight check for NO.06: resource A046, flag Alarm_NO_6, index ScaleIndex[5], type 3,
        /// sort key 6.
        /// </summary>
        Boolean _WeightCheckingOverproof_NO_6 = false;
        /// <summary>
        /// 检重超差(6)
        /// </summary>
        public Boolean WeightCheckingOverproof_NO_6
        {
            get { return _WeightCheckingOverproof_NO_6; }
            set
            {
                if (_WeightCheckingOverproof_NO_6 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A046").ToString();
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 5)
                            AlarmMassage(3, "A046", MicroScale_2412PCMS.ScaleIndex[5], "NO.06", 6);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A046").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_6 = value;
                    _WeightCheckingOverproof_NO_6 = value; OnPropertyChanged("WeightCheckingOverproof_NO_6");
                }
            }
        }
        /// <summary>
        /// Weight check for NO.07: resource A047, flag Alarm_NO_7, index ScaleIndex[6], type 3,
        /// sort key 7.
        /// </summary>
        Boolean _WeightCheckingOverproof_NO_7 = false;
        /// <summary>
        /// 检重超差(7)
        /// </summary>
        public Boolean WeightCheckingOverproof_NO_7
        {
            get { return _WeightCheckingOverproof_NO_7; }
            set
            {
                if (_WeightCheckingOverproof_NO_7 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A047").ToString();
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 6)
                            AlarmMassage(3, "A047", MicroScale_2412PCMS.ScaleIndex[6], "NO.07", 7);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A047").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_7 = value;
                    _WeightCheckingOverproof_NO_7 = value; OnPropertyChanged("WeightCheckingOverproof_NO_7");
                }
            }
        }
        /// <summary>
        /// Weight check for NO.08: resource A048, flag Alarm_NO_8, index ScaleIndex[7], type 3,
        /// sort key 8.
        /// </summary>
        Boolean _WeightCheckingOverproof_NO_8 = false;
        /// <summary>
        /// 检重超差(8)
        /// </summary>
        public Boolean WeightCheckingOverproof_NO_8
        {
            get { return _WeightCheckingOverproof_NO_8; }
            set
            {
                if (_WeightCheckingOverproof_NO_8 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A048").ToString();
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 7)
                            AlarmMassage(3, "A048", MicroScale_2412PCMS.ScaleIndex[7], "NO.08", 8);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A048").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_8 = value;
                    _WeightCheckingOverproof_NO_8 = value; OnPropertyChanged("WeightCheckingOverproof_NO_8");
                }
            }
        }
        /// <summary>
        /// Weight check for NO.09: resource A049, flag Alarm_NO_9, index ScaleIndex[8], type 3,
        /// sort key 9.
        /// </summary>
        Boolean _WeightCheckingOverproof_NO_9 = false;
        /// <summary>
        /// 检重超差(9)
        /// </summary>
        public Boolean WeightCheckingOverproof_NO_9
        {
            get { return _WeightCheckingOverproof_NO_9; }
            set
            {
                if (_WeightCheckingOverproof_NO_9 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A049").ToString();
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 8)
                            AlarmMassage(3, "A049", MicroScale_2412PCMS.ScaleIndex[8], "NO.09", 9);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A049").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_9 = value;
                    _WeightCheckingOverproof_NO_9 = value; OnPropertyChanged("WeightCheckingOverproof_NO_9");
                }
            }
        }
        /// <summary>
        /// Weight check for NO.10: resource A050, flag Alarm_NO_10, index ScaleIndex[9], type 3,
        /// sort key 10.
        /// </summary>
        Boolean _WeightCheckingOverproof_NO_10 = false;
        /// <summary>
        /// 检重超差(10)
        /// </summary>
        public Boolean WeightCheckingOverproof_NO_10
        {
            get { return _WeightCheckingOverproof_NO_10; }
            set
            {
                if (_WeightCheckingOverproof_NO_10 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A050").ToString();
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 9)
                            AlarmMassage(3, "A050", MicroScale_2412PCMS.ScaleIndex[9], "NO.10", 10);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A050").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_10 = value;
                    _WeightCheckingOverproof_NO_10 = value; OnPropertyChanged("WeightCheckingOverproof_NO_10");
                }
            }
        }
        /// <summary>
        /// Weight check for NO.11: word-bank code AD011, flag Alarm_NO_11, index ScaleIndex[10],
        /// type 3, sort key 11.
        /// </summary>
        Boolean _WeightCheckingOverproof_NO_11 = false;
        /// <summary>
        /// 检重超差(11)
        /// </summary>
        public Boolean WeightCheckingOverproof_NO_11
        {
            get { return _WeightCheckingOverproof_NO_11; }
            set
            {
                if (_WeightCheckingOverproof_NO_11 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AD011");
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 10)
                            AlarmMassage(3, "AD011", MicroScale_2412PCMS.ScaleIndex[10], "NO.11", 11);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AD011"), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_11 = value;
                    _WeightCheckingOverproof_NO_11 = value; OnPropertyChanged("WeightCheckingOverproof_NO_11");
                }
            }
        }
        /// <summary>
        /// Weight check for NO.12, the last weight-check channel: word-bank code AD012, flag
        /// Alarm_NO_12, index ScaleIndex[11], type 3, sort key 12.
        /// </summary>
        Boolean _WeightCheckingOverproof_NO_12 = false;
        /// <summary>
        /// 检重超差(12)
        /// </summary>
        public Boolean WeightCheckingOverproof_NO_12
        {
            get { return _WeightCheckingOverproof_NO_12; }
            set
            {
                if (_WeightCheckingOverproof_NO_12 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AD012");
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 11)
                            AlarmMassage(3, "AD012", MicroScale_2412PCMS.ScaleIndex[11], "NO.12", 12);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AD012"), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_12 = value;
                    _WeightCheckingOverproof_NO_12 = value; OnPropertyChanged("WeightCheckingOverproof_NO_12");
                }
            }
        }

        /// <summary>
        /// Motor overload for channel NO.01: type 4, resource A051, mapped one to one to Alarm_NO_1
        /// and ScaleIndex[0] like the weight checks. This per-channel alarm goes into ErrorMassage,
        /// while the line-wide MotorOverload property is a critical alarm.
        /// </summary>
        Boolean _MotorOverload_NO_1 = false;
        /// <summary>
        /// 电机过载(1)
        /// </summary>
        public Boolean MotorOverload_NO_1
        {
            get { return _MotorOverload_NO_1; }
            set
            {
                if (_MotorOverload_NO_1 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A051").ToString();
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 0)
                            AlarmMassage(4, "A051", MicroScale_2412PCMS.ScaleIndex[0], "NO.01", 1);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A051").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_1 = value;
                    _MotorOverload_NO_1 = value; OnPropertyChanged("MotorOverload_NO_1");
                }
            }
        }

        /// <summary>
        /// Motor overload for NO.02: resource A052, flag Alarm_NO_2, index ScaleIndex[1], type 4,
        /// sort key 2.
        /// </summary>
        Boolean _MotorOverload_NO_2 = false;
        /// <summary>
        /// 电机过载(2)
        /// </summary>
        public Boolean MotorOverload_NO_2
        {
            get { return _MotorOverload_NO_2; }
            set
            {
                if (_MotorOverload_NO_2 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A052").ToString();
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 1)
                            AlarmMassage(4, "A052", MicroScale_2412PCMS.ScaleIndex[1], "NO.02", 2);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A052").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_2 = value;
                    _MotorOverload_NO_2 = value; OnPropertyChanged("MotorOverload_NO_2");
                }
            }
        }

        /// <summary>
        /// Motor overload for NO.03: resource A053, flag Alarm_NO_3, index ScaleIndex[2], type 4,
        /// sort key 3.
        /// </summary>
        Boolean _MotorOverload_NO_3 = false;
        /// <summary>
        /// 电机过载(3)
        /// </summary>
        public Boolean MotorOverload_NO_3
        {
            get { return _MotorOverload_NO_3; }
            set
            {
                if (_MotorOverload_NO_3 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A053").ToString();
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 2)
                            AlarmMassage(4, "A053", MicroScale_2412PCMS.ScaleIndex[2], "NO.03", 3);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A053").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_3 = value;
                    _MotorOverload_NO_3 = value; OnPropertyChanged("MotorOverload_NO_3");
                }
            }
        }

        /// <summary>
        /// Motor overload for NO.04: resource A054, flag Alarm_NO_4, index ScaleIndex[3], type 4,
        /// sort key 4.
        /// </summary>
        Boolean _MotorOverload_NO_4 = false;
        /// <summary>
        /// 电机过载(4)
        /// </summary>
        public Boolean MotorOverload_NO_4
        {
            get { return _MotorOverload_NO_4; }
            set
            {
                if (_MotorOverload_NO_4 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A054").ToString();
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 3)
                            AlarmMassage(4, "A054", MicroScale_2412PCMS.ScaleIndex[3], "NO.04", 4);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A054").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_4 = value;
                    _MotorOverload_NO_4 = value; OnPropertyChanged("MotorOverload_NO_4");
                }
            }
        }

        /// <summary>
        /// Motor overload for NO.05: resource A055, flag Alarm_NO_5, index ScaleIndex[4], type 4,
        /// sort key 5.
        /// </summary>
        Boolean _MotorOverload_NO_5 = false;
        /// <summary>
        /// 电机过载(5)
        /// </summary>
        public Boolean MotorOverload_NO_5
        {
            get { return _MotorOverload_NO_5; }
            set
            {
                if (_MotorOverload_NO_5 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A055").ToString();
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 4)
                            AlarmMassage(4, "A055", MicroScale_2412PCMS.ScaleIndex[4], "NO.05", 5);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A055").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_5 = value;
                    _MotorOverload_NO_5 = value; OnPropertyChanged("MotorOverload_NO_5");
                }
            }
        }

        /// <summary>
        /// Motor overload for NO.06: resource A056, flag Alarm_NO_6, index ScaleIndex[5], type 4,
        /// sort key 6.
        /// </summary>
        Boolean _MotorOverload_NO_6 = false;
        /// <summary>
        /// 电机过载(6)
        /// </summary>
        public Boolean MotorOverload_NO_6
        {
            get { return _MotorOverload_NO_6; }
            set
            {
                if (_MotorOverload_NO_6 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A056").ToString();
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 5)
                            AlarmMassage(4, "A056", MicroScale_2412PCMS.ScaleIndex[5], "NO.06", 6);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A056").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_6 = value;
                    _MotorOverload_NO_6 = value; OnPropertyChanged("MotorOverload_NO_6");
                }
            }
        }

        /// <summary>
        /// Motor overload for NO.07: resource A057, flag Alarm_NO_7, index ScaleIndex[6], type 4,
        /// sort key 7.
        /// </summary>
        Boolean _MotorOverload_NO_7 = false;
        /// <summary>
        /// 电机过载(7)
        /// </summary>
        public Boolean MotorOverload_NO_7
        {
            get { return _MotorOverload_NO_7; }
            set
            {
                if (_MotorOverload_NO_7 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A057").ToString();
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 6)
                            AlarmMassage(4, "A057", MicroScale_2412PCMS.ScaleIndex[6], "NO.07", 7);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A057").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_7 = value;
                    _MotorOverload_NO_7 = value; OnPropertyChanged("MotorOverload_NO_7");
                }
            }
        }

        /// <summary>
        /// Motor overload for NO.08: resource A058, flag Alarm_NO_8, index ScaleIndex[7], type 4,
        /// sort key 8.
        /// </summary>
        Boolean _MotorOverload_NO_8 = false;
        /// <summary>
        /// 电机过载(8)
        /// </summary>
        public Boolean MotorOverload_NO_8
        {
            get { return _MotorOverload_NO_8; }
            set
            {
                if (_MotorOverload_NO_8 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A058").ToString();
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 7)
                            AlarmMassage(4, "A058", MicroScale_2412PCMS.ScaleIndex[7], "NO.08", 8);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A058").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_8 = value;
                    _MotorOverload_NO_8 = value; OnPropertyChanged("MotorOverload_NO_8");
                }
            }
        }

        /// <summary>
        /// Motor overload for NO.09: resource A059, flag Alarm_NO_9, index ScaleIndex[8], type 4,
        /// sort key 9.
        /// </summary>
        Boolean _MotorOverload_NO_9 = false;
        /// <summary>
        /// 电机过载(9)
        /// </summary>
        public Boolean MotorOverload_NO_9
        {
            get { return _MotorOverload_NO_9; }
            set
            {
                if (_MotorOverload_NO_9 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A059").ToString();
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 8)
                            AlarmMassage(4, "A059", MicroScale_2412PCMS.ScaleIndex[8], "NO.09", 9);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A059").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_9 = value;
                    _MotorOverload_NO_9 = value; OnPropertyChanged("MotorOverload_NO_9");
                }
            }
        }

        /// <summary>
        /// Motor overload for NO.10: resource A060, flag Alarm_NO_10, index ScaleIndex[9], type 4,
        /// sort key 10.
        /// </summary>
        Boolean _MotorOverload_NO_10 = false;
        /// <summary>
        /// 电机过载(10)
        /// </summary>
        public Boolean MotorOverload_NO_10
        {
            get { return _MotorOverload_NO_10; }
            set
            {
                if (_MotorOverload_NO_10 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += Application.Current.FindResource("A060").ToString();
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 9)
                            AlarmMassage(4, "A060", MicroScale_2412PCMS.ScaleIndex[9], "NO.10", 10);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(Application.Current.FindResource("A060").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_10 = value;
                    _MotorOverload_NO_10 = value; OnPropertyChanged("MotorOverload_NO_10");
                }
            }
        }

        /// <summary>
        /// Motor overload for NO.11: word-bank code AC011, flag Alarm_NO_11, index ScaleIndex[10],
        /// type 4, sort key 11.
        /// </summary>
        Boolean _MotorOverload_NO_11 = false;
        /// <summary>
        /// 电机过载(11)
        /// </summary>
        public Boolean MotorOverload_NO_11
        {
            get { return _MotorOverload_NO_11; }
            set
            {
                if (_MotorOverload_NO_11 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AC011");
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 10)
                            AlarmMassage(4, "AC011", MicroScale_2412PCMS.ScaleIndex[10], "NO.11", 11);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AC011"), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_11 = value;
                    _MotorOverload_NO_11 = value; OnPropertyChanged("MotorOverload_NO_11");
                }
            }
        }

        /// <summary>
        /// Motor overload for NO.12: word-bank code AC012, flag Alarm_NO_12, index ScaleIndex[11],
        /// type 4, sort key 12.
        /// </summary>
        Boolean _MotorOverload_NO_12 = false;
        /// <summary>
        /// 电机过载(12)
        /// </summary>
        public Boolean MotorOverload_NO_12
        {
            get { return _MotorOverload_NO_12; }
            set
            {
                if (_MotorOverload_NO_12 != value)
                {
                    if (value == true)
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AC012");
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 11)
                            AlarmMassage(4, "AC012", MicroScale_2412PCMS.ScaleIndex[11], "NO.12", 12);
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412MS.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AC012"), "");
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_12 = value;
                    _MotorOverload_NO_12 = value; OnPropertyChanged("MotorOverload_NO_12");
                }
            }
        }

        /// <summary>
        /// Abnormal state for channel NO.01, handled as a critical alarm. Its text A061 is kept in
        /// ImportantAlarm under the key "Abnormal_NO_1" rather than in ErrorMassage, and Alarm_NO_1
        /// follows the value; type 5, index ScaleIndex[0]. Abnormal channels map one to one, like
        /// the weight checks.
        /// </summary>
        Boolean _Abnormal_NO_1 = false;
        /// <summary>
        /// 异常(1)
        /// </summary>
        public Boolean Abnormal_NO_1
        {
            get { return _Abnormal_NO_1; }
            set
            {
                if (_Abnormal_NO_1 != value)
                {
                    if (value == true)
                    {
                        // ContainsKey guards Add, which throws on a key that is already present.
                        // The key can be present only if the shared dictionary already holds it.
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_1"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_1", Application.Current.FindResource("A061").ToString());
                        // Assigning ImportantMassage rebuilds the critical text from the
                        // dictionary and refreshes ShowErrorMassage; without this step the new
                        // entry would not show.
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 0)
                            AlarmMassage(5, "A061", MicroScale_2412PCMS.ScaleIndex[0], "NO.01", 1);
                    }
                    else
                    {
                        // The removal and the following rebuild both run even if the key is
                        // absent, so a fall with no entry still refreshes the display.
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_1"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_1");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    // Alarm_NO_1 follows this alarm on both edges, after the display text has been
                    // rebuilt.
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_1 = value;
                    _Abnormal_NO_1 = value; OnPropertyChanged("Abnormal_NO_1");
                }
            }
        }

        /// <summary>
        /// Abnormal for NO.02: text A062 under the key "Abnormal_NO_2", flag Alarm_NO_2, index
        /// ScaleIndex[1], type 5, sort key 2.
        /// </summary>
        Boolean _Abnormal_NO_2 = false;
        /// <summary>
        /// 异常(2)
        /// </summary>
        public Boolean Abnormal_NO_2
        {
            get { return _Abnormal_NO_2; }
            set
            {
                if (_Abnormal_NO_2 != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_2"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_2", Application.Current.FindResource("A062").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        // Needs two ScaleIndex entries. The critical text is shown even when this
                        // guard skips the record.
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 1)
                            AlarmMassage(5, "A062", MicroScale_2412PCMS.ScaleIndex[1], "NO.02", 2);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_2"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_2");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_2 = value;
                    _Abnormal_NO_2 = value; OnPropertyChanged("Abnormal_NO_2");
                }
            }
        }

        /// <summary>
        /// Abnormal for NO.03: text A063 under the key "Abnormal_NO_3", flag Alarm_NO_3, index
        /// ScaleIndex[2], type 5, sort key 3.
        /// </summary>
        Boolean _Abnormal_NO_3 = false;
        /// <summary>
        /// 异常(3)
        /// </summary>
        public Boolean Abnormal_NO_3
        {
            get { return _Abnormal_NO_3; }
            set
            {
                if (_Abnormal_NO_3 != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_3"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_3", Application.Current.FindResource("A063").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 2)
                            AlarmMassage(5, "A063", MicroScale_2412PCMS.ScaleIndex[2], "NO.03", 3);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_3"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_3");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_3 = value;
                    _Abnormal_NO_3 = value; OnPropertyChanged("Abnormal_NO_3");
                }
            }
        }

        /// <summary>
        /// Abnormal for NO.04: text A064 under the key "Abnormal_NO_4", flag Alarm_NO_4, index
        /// ScaleIndex[3], type 5, sort key 4.
        /// </summary>
        Boolean _Abnormal_NO_4 = false;
        /// <summary>
        /// 异常(4)
        /// </summary>
        public Boolean Abnormal_NO_4
        {
            get { return _Abnormal_NO_4; }
            set
            {
                if (_Abnormal_NO_4 != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_4"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_4", Application.Current.FindResource("A064").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 3)
                            AlarmMassage(5, "A064", MicroScale_2412PCMS.ScaleIndex[3], "NO.04", 4);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_4"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_4");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_4 = value;
                    _Abnormal_NO_4 = value; OnPropertyChanged("Abnormal_NO_4");
                }
            }
        }

        /// <summary>
        /// Abnormal for NO.05: text A065 under the key "Abnormal_NO_5", flag Alarm_NO_5, index
        /// ScaleIndex[4], type 5, sort key 5.
        /// </summary>
        Boolean _Abnormal_NO_5 = false;
        /// <summary>
        /// 异常(5)
        /// </summary>
        public Boolean Abnormal_NO_5
        {
            get { return _Abnormal_NO_5; }
            set
            {
                if (_Abnormal_NO_5 != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_5"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_5", Application.Current.FindResource("A065").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 4)
                            AlarmMassage(5, "A065", MicroScale_2412PCMS.ScaleIndex[4], "NO.05", 5);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_5"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_5");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_5 = value;
                    _Abnormal_NO_5 = value; OnPropertyChanged("Abnormal_NO_5");
                }
            }
        }

        /// <summary>
        /// Abnormal for NO.06: text A066 under the key "Abnormal_NO_6", flag Alarm_NO_6, index
        /// ScaleIndex[5], type 5, sort key 6.
        /// </summary>
        Boolean _Abnormal_NO_6 = false;
        /// <summary>
        /// 异常(6)
        /// </summary>
        public Boolean Abnormal_NO_6
        {
            get { return _Abnormal_NO_6; }
            set
            {
                if (_Abnormal_NO_6 != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_6"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_6", Application.Current.FindResource("A066").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 5)
                            AlarmMassage(5, "A066", MicroScale_2412PCMS.ScaleIndex[5], "NO.06", 6);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_6"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_6");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_6 = value;
                    _Abnormal_NO_6 = value; OnPropertyChanged("Abnormal_NO_6");
                }
            }
        }

        /// <summary>
        /// Abnormal for NO.07: text A067 under the key "Abnormal_NO_7", flag Alarm_NO_7, index
        /// ScaleIndex[6], type 5, sort key 7.
        /// </summary>
        Boolean _Abnormal_NO_7 = false;
        /// <summary>
        /// 异常(7)
        /// </summary>
        public Boolean Abnormal_NO_7
        {
            get { return _Abnormal_NO_7; }
            set
            {
                if (_Abnormal_NO_7 != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_7"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_7", Application.Current.FindResource("A067").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 6)
                            AlarmMassage(5, "A067", MicroScale_2412PCMS.ScaleIndex[6], "NO.07", 7);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_7"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_7");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_7 = value;
                    _Abnormal_NO_7 = value; OnPropertyChanged("Abnormal_NO_7");
                }
            }
        }

        /// <summary>
        /// Abnormal for NO.08: text A068 under the key "Abnormal_NO_8", flag Alarm_NO_8, index
        /// ScaleIndex[7], type 5, sort key 8.
        /// </summary>
        Boolean _Abnormal_NO_8 = false;
        /// <summary>
        /// 异常(8)
        /// </summary>
        public Boolean Abnormal_NO_8
        {
            get { return _Abnormal_NO_8; }
            set
            {
                if (_Abnormal_NO_8 != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_8"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_8", Application.Current.FindResource("A068").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 7)
                            AlarmMassage(5, "A068", MicroScale_2412PCMS.ScaleIndex[7], "NO.08", 8);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_8"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_8");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_8 = value;
                    _Abnormal_NO_8 = value; OnPropertyChanged("Abnormal_NO_8");
                }
            }
        }

        /// <summary>
        /// Abnormal for NO.09: text A069 under the key "Abnormal_NO_9", flag Alarm_NO_9, index
        /// ScaleIndex[8], type 5, sort key 9.
        /// </summary>
        Boolean _Abnormal_NO_9 = false;
        /// <summary>
        /// 异常(9)
        /// </summary>
        public Boolean Abnormal_NO_9
        {
            get { return _Abnormal_NO_9; }
            set
            {
                if (_Abnormal_NO_9 != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_9"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_9", Application.Current.FindResource("A069").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 8)
                            AlarmMassage(5, "A069", MicroScale_2412PCMS.ScaleIndex[8], "NO.09", 9);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_9"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_9");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_9 = value;
                    _Abnormal_NO_9 = value; OnPropertyChanged("Abnormal_NO_9");
                }
            }
        }

        /// <summary>
        /// Abnormal for NO.10: text A070 under the key "Abnormal_NO_10", flag Alarm_NO_10, index
        /// ScaleIndex[9], type 5, sort key 10.
        /// </summary>
        Boolean _Abnormal_NO_10 = false;
        /// <summary>
        /// 异常(10)
        /// </summary>
        public Boolean Abnormal_NO_10
        {
            get { return _Abnormal_NO_10; }
            set
            {
                if (_Abnormal_NO_10 != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_10"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_10", Application.Current.FindResource("A070").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 9)
                            AlarmMassage(5, "A070", MicroScale_2412PCMS.ScaleIndex[9], "NO.10", 10);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_10"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_10");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_10 = value;
                    _Abnormal_NO_10 = value; OnPropertyChanged("Abnormal_NO_10");
                }
            }
        }

        /// <summary>
        /// Abnormal for NO.11: word-bank code AE011 stored under the key "Abnormal_NO_11", flag
        /// Alarm_NO_11, index ScaleIndex[10], type 5, sort key 11.
        /// </summary>
        Boolean _Abnormal_NO_11 = false;
        /// <summary>
        /// 异常(11)
        /// </summary>
        public Boolean Abnormal_NO_11
        {
            get { return _Abnormal_NO_11; }
            set
            {
                if (_Abnormal_NO_11 != value)
                {
                    if (value == true)
                    {
                        // The text is captured once at the rise. The display keeps showing it
                        // until the key is removed, even if the word bank would later return
                        // something else.
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_11"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_11", bwb.GetLanguageTextByWordCode("AE011"));
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 10)
                            AlarmMassage(5, "AE011", MicroScale_2412PCMS.ScaleIndex[10], "NO.11", 11);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_11"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_11");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_11 = value;
                    _Abnormal_NO_11 = value; OnPropertyChanged("Abnormal_NO_11");
                }
            }
        }

        /// <summary>
        /// Abnormal for NO.12: word-bank code AE012 stored under the key "Abnormal_NO_12", flag
        /// Alarm_NO_12, index ScaleIndex[11], type 5, sort key 12.
        /// </summary>
        Boolean _Abnormal_NO_12 = false;
        /// <summary>
        /// 异常(12)
        /// </summary>
        public Boolean Abnormal_NO_12
        {
            get { return _Abnormal_NO_12; }
            set
            {
                if (_Abnormal_NO_12 != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_12"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_12", bwb.GetLanguageTextByWordCode("AE012"));
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412PCMS.ScaleIndex.Count() > 11)
                            AlarmMassage(5, "AE012", MicroScale_2412PCMS.ScaleIndex[11], "NO.12", 12);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_12"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_12");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.Alarm_NO_12 = value;
                    _Abnormal_NO_12 = value; OnPropertyChanged("Abnormal_NO_12");
                }
            }
        }

        /// <summary>
        /// Line-wide critical alarm under the key "EmergencyStop", resource A072. It touches no
        /// Alarm_NO flag, and it calls AlarmMassage with queue position 0, an empty channel label
        /// and type 0 without checking ScaleIndex.
        /// </summary>
        Boolean _EmergencyStop = false;
        /// <summary>
        /// 急停按钮按下
        /// </summary>
        public Boolean EmergencyStop
        {
            get { return _EmergencyStop; }
            set
            {
                if (_EmergencyStop != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("EmergencyStop"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("EmergencyStop", Application.Current.FindResource("A072").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        // Records only if the scheduling queue has at least one entry, and then
                        // against entry 0's work order and current batch, with "A072" as the
                        // message key.
                        AlarmMassage(0, "A072", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("EmergencyStop"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("EmergencyStop");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _EmergencyStop = value; OnPropertyChanged("EmergencyStop");
                }
            }
        }

        /// <summary>
        /// Line-wide critical alarm under the key "AbnormalLifting", resource A073; no weighing
        /// flag, type-0 record against queue position 0.
        /// </summary>
        Boolean _AbnormalLifting = false;
        /// <summary>
        /// 提升机异常
        /// </summary>
        public Boolean AbnormalLifting
        {
            get { return _AbnormalLifting; }
            set
            {
                if (_AbnormalLifting != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("AbnormalLifting"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("AbnormalLifting", Application.Current.FindResource("A073").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        // Type 0 is never listed, so each rise writes a row as long as the queue
                        // is not empty.
                        AlarmMassage(0, "A073", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("AbnormalLifting"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("AbnormalLifting");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _AbnormalLifting = value; OnPropertyChanged("AbnormalLifting");
                }
            }
        }

        /// <summary>
        /// Line-wide critical alarm under the key "PLC_Communication_PLC", resource A074; no
        /// weighing flag, type-0 record against queue position 0.
        /// </summary>
        Boolean _PLC_Communication_PLC = false;
        /// <summary>
        /// PLC通信异常
        /// </summary>
        public Boolean PLC_Communication_PLC
        {
            get { return _PLC_Communication_PLC; }
            set
            {
                if (_PLC_Communication_PLC != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("PLC_Communication_PLC"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("PLC_Communication_PLC", Application.Current.FindResource("A074").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        // Writes its row through B_Alarm; a database failure there is logged and
                        // does not stop this setter.
                        AlarmMassage(0, "A074", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("PLC_Communication_PLC"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("PLC_Communication_PLC");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _PLC_Communication_PLC = value; OnPropertyChanged("PLC_Communication_PLC");
                }
            }
        }

        /// <summary>
        /// Line-wide critical motor-overload alarm under the key "MotorOverload", resource A075. It
        /// is separate from the per-channel MotorOverload_NO_x alarms, which write ErrorMassage and
        /// weighing flags.
        /// </summary>
        Boolean _MotorOverload = false;
        /// <summary>
        /// 电机过载
        /// </summary>
        public Boolean MotorOverload
        {
            get { return _MotorOverload; }
            set
            {
                if (_MotorOverload != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("MotorOverload", Application.Current.FindResource("A075").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        AlarmMassage(0, "A075", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("MotorOverload");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _MotorOverload = value; OnPropertyChanged("MotorOverload");
                }
            }
        }

        /// <summary>
        /// Line-wide critical alarm under the key "BarrelInsufficient", resource A076; no weighing
        /// flag, type-0 record against queue position 0.
        /// </summary>
        Boolean _BarrelInsufficient = false;
        /// <summary>
        /// 料罐不足
        /// </summary>
        public Boolean BarrelInsufficient
        {
            get { return _BarrelInsufficient; }
            set
            {
                if (_BarrelInsufficient != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("BarrelInsufficient"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("BarrelInsufficient", Application.Current.FindResource("A076").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        AlarmMassage(0, "A076", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("BarrelInsufficient"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("BarrelInsufficient");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _BarrelInsufficient = value; OnPropertyChanged("BarrelInsufficient");
                }
            }
        }

        /// <summary>
        /// Line-wide critical alarm under the key "BarrelDischarge", resource A077; no weighing
        /// flag, type-0 record against queue position 0.
        /// </summary>
        Boolean _BarrelDischarge = false;
        /// <summary>
        /// 料罐卸料
        /// </summary>
        public Boolean BarrelDischarge
        {
            get { return _BarrelDischarge; }
            set
            {
                if (_BarrelDischarge != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("BarrelDischarge"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("BarrelDischarge", Application.Current.FindResource("A077").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        AlarmMassage(0, "A077", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("BarrelDischarge"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("BarrelDischarge");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _BarrelDischarge = value; OnPropertyChanged("BarrelDischarge");
                }
            }
        }

        /// <summary>
        /// Line-wide critical alarm under the key "DeliveryLocation", resource A078; no weighing
        /// flag, type-0 record against queue position 0.
        /// </summary>
        Boolean _DeliveryLocation = false;
        /// <summary>
        /// 交料待机位异常
        /// </summary>
        public Boolean DeliveryLocation
        {
            get { return _DeliveryLocation; }
            set
            {
                if (_DeliveryLocation != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("DeliveryLocation"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("DeliveryLocation", Application.Current.FindResource("A078").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        AlarmMassage(0, "A078", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("DeliveryLocation"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("DeliveryLocation");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _DeliveryLocation = value; OnPropertyChanged("DeliveryLocation");
                }
            }
        }

        /// <summary>
        /// Line-wide critical alarm under the key "ManualIllegal", resource A079; no weighing flag,
        /// type-0 record against queue position 0.
        /// </summary>
        Boolean _ManualIllegal = false;
        /// <summary>
        /// 手操违法
        /// </summary>
        public Boolean ManualIllegal
        {
            get { return _ManualIllegal; }
            set
            {
                if (_ManualIllegal != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("ManualIllegal"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("ManualIllegal", Application.Current.FindResource("A079").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        AlarmMassage(0, "A079", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("ManualIllegal"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("ManualIllegal");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _ManualIllegal = value; OnPropertyChanged("ManualIllegal");
                }
            }
        }

        /// <summary>
        /// Line-wide critical alarm under the key "ConveyorOverload", resource A085; no weighing
        /// flag, type-0 record against queue position 0.
        /// </summary>
        Boolean _ConveyorOverload = false;
        /// <summary>
        /// 输送带过载
        /// </summary>
        public Boolean ConveyorOverload
        {
            get { return _ConveyorOverload; }
            set
            {
                if (_ConveyorOverload != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("ConveyorOverload"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("ConveyorOverload", Application.Current.FindResource("A085").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        AlarmMassage(0, "A085", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("ConveyorOverload"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("ConveyorOverload");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _ConveyorOverload = value; OnPropertyChanged("ConveyorOverload");
                }
            }
        }

        /// <summary>
        /// Line-wide critical alarm under the key "RollerConveyorOverload", resource A086; no
        /// weighing flag, type-0 record against queue position 0.
        /// </summary>
        Boolean _RollerConveyorOverload = false;
        /// <summary>
        /// 辊道过载
        /// </summary>
        public Boolean RollerConveyorOverload
        {
            get { return _RollerConveyorOverload; }
            set
            {
                if (_RollerConveyorOverload != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("RollerConveyorOverload"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("RollerConveyorOverload", Application.Current.FindResource("A086").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        AlarmMassage(0, "A086", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("RollerConveyorOverload"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("RollerConveyorOverload");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _RollerConveyorOverload = value; OnPropertyChanged("RollerConveyorOverload");
                }
            }
        }

        /// <summary>
        /// Line-wide critical alarm under the key "AbnormalRollerConveyorOverload", resource A087;
        /// no weighing flag, type-0 record against queue position 0.
        /// </summary>
        Boolean _AbnormalRollerConveyorOverload = false;
        /// <summary>
        /// 辊道轨道过载
        /// </summary>
        public Boolean AbnormalRollerConveyorOverload
        {
            get { return _AbnormalRollerConveyorOverload; }
            set
            {
                if (_AbnormalRollerConveyorOverload != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("AbnormalRollerConveyorOverload"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("AbnormalRollerConveyorOverload", Application.Current.FindResource("A087").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        AlarmMassage(0, "A087", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("AbnormalRollerConveyorOverload"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("AbnormalRollerConveyorOverload");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _AbnormalRollerConveyorOverload = value; OnPropertyChanged("AbnormalRollerConveyorOverload");
                }
            }
        }
        /// <summary>
        /// Line-wide critical alarm under the key "TotalWeightOverproof", resource A239. Because
        /// A239 is taken here, StableTimeOut_11 and StableTimeOut_12 continue at A240 and A241.
        /// </summary>
        Boolean _TotalWeightOverproof = false;
        /// <summary>
        /// 配料总重超差
        /// </summary>
        public Boolean TotalWeightOverproof
        {
            get { return _TotalWeightOverproof; }
            set
            {
                if (_TotalWeightOverproof != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("TotalWeightOverproof"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("TotalWeightOverproof", Application.Current.FindResource("A239").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        AlarmMassage(0, "A239", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("TotalWeightOverproof"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("TotalWeightOverproof");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _TotalWeightOverproof = value; OnPropertyChanged("TotalWeightOverproof");
                }
            }
        }

        /// <summary>
        /// Plain state flag with no alarm text, no dictionary entry and no AlarmMassage call; only
        /// the change check and the notification apply.
        /// </summary>
        Boolean _PCAlarm = false;
        public Boolean PCAlarm
        {
            get { return _PCAlarm; }
            set
            {
                if (_PCAlarm != value)
                {
                    _PCAlarm = value; OnPropertyChanged("PCAlarm");
                }
            }
        }

        /// <summary>
        /// Line-wide critical alarm under the key "TroubleshootingPushRodCylinder", resource A228;
        /// no weighing flag, type-0 record against queue position 0.
        /// </summary>
        Boolean _TroubleshootingPushRodCylinder = false;
        /// <summary>
        /// 排除故障,推杆气缸
        /// </summary>
        public Boolean TroubleshootingPushRodCylinder
        {
            get { return _TroubleshootingPushRodCylinder; }
            set
            {
                if (_TroubleshootingPushRodCylinder != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("TroubleshootingPushRodCylinder"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("TroubleshootingPushRodCylinder", Application.Current.FindResource("A228").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        AlarmMassage(0, "A228", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("TroubleshootingPushRodCylinder"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("TroubleshootingPushRodCylinder");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _TroubleshootingPushRodCylinder = value; OnPropertyChanged("TroubleshootingPushRodCylinder");
                }
            }
        }

        /// <summary>
        /// Critical stable-time timeout under the key "StableTimeOut_1", resource A229. Although it
        /// is numbered like a channel, it touches no Alarm_NO flag and records against queue
        /// position 0 with no channel label.
        /// </summary>
        Boolean _StableTimeOut_1 = false;
        /// <summary>
        /// 稳定时间超时（NO.1)
        /// </summary>
        public Boolean StableTimeOut_1
        {
            get { return _StableTimeOut_1; }
            set
            {
                if (_StableTimeOut_1 != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_1"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_1", Application.Current.FindResource("A229").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        // The type-0 call means this alarm never reaches a scheduling entry's
                        // list, whatever its number.
                        AlarmMassage(0, "A229", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_1"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_1");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_1 = value; OnPropertyChanged("StableTimeOut_1");
                }
            }
        }
        /// <summary>
        /// Stable-time timeout 2, critical, under the key "StableTimeOut_2", resource A230; type-0
        /// record against queue position 0.
        /// </summary>
        Boolean _StableTimeOut_2 = false;
        /// <summary>
        /// 稳定时间超时（NO.2)
        /// </summary>
        public Boolean StableTimeOut_2
        {
            get { return _StableTimeOut_2; }
            set
            {
                if (_StableTimeOut_2 != value)
                {

                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_2"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_2", Application.Current.FindResource("A230").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        AlarmMassage(0, "A230", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_2"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_2");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_2 = value; OnPropertyChanged("StableTimeOut_2");
                }
            }
        }
        /// <summary>
        /// Stable-time timeout 3, critical, under the key "StableTimeOut_3", resource A231; type-0
        /// record against queue position 0.
        /// </summary>
        Boolean _StableTimeOut_3 = false;
        /// <summary>
        /// 稳定时间超时（NO.3)
        /// </summary>
        public Boolean StableTimeOut_3
        {
            get { return _StableTimeOut_3; }
            set
            {
                if (_StableTimeOut_3 != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_3"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_3", Application.Current.FindResource("A231").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        AlarmMassage(0, "A231", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_3"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_3");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_3 = value; OnPropertyChanged("StableTimeOut_3");
                }
            }
        }
        /// <summary>
        /// Stable-time timeout 4, critical, under the key "StableTimeOut_4", resource A232; type-0
        /// record against queue position 0.
        /// </summary>
        Boolean _StableTimeOut_4 = false;
        /// <summary>
        /// 稳定时间超时（NO.4)
        /// </summary>
        public Boolean StableTimeOut_4
        {
            get { return _StableTimeOut_4; }
            set
            {
                if (_StableTimeOut_4 != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_4"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_4", Application.Current.FindResource("A232").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        AlarmMassage(0, "A232", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_4"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_4");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_4 = value; OnPropertyChanged("StableTimeOut_4");
                }
            }
        }
        /// <summary>
        /// Stable-time timeout 5, critical, under the key "StableTimeOut_5", resource A233; type-0
        /// record against queue position 0.
        /// </summary>
        Boolean _StableTimeOut_5 = false;
        /// <summary>
        /// 稳定时间超时（NO.5)
        /// </summary>
        public Boolean StableTimeOut_5
        {
            get { return _StableTimeOut_5; }
            set
            {
                if (_StableTimeOut_5 != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_5"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_5", Application.Current.FindResource("A233").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        AlarmMassage(0, "A233", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_5"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_5");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_5 = value; OnPropertyChanged("StableTimeOut_5");
                }
            }
        }
        /// <summary>
        /// Stable-time timeout 6, critical, under the key "StableTimeOut_6", resource A234; type-0
        /// record against queue position 0.
        /// </summary>
        Boolean _StableTimeOut_6 = false;
        /// <summary>
        /// 稳定时间超时（NO.6)
        /// </summary>
        public Boolean StableTimeOut_6
        {
            get { return _StableTimeOut_6; }
            set
            {
                if (_StableTimeOut_6 != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_6"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_6", Application.Current.FindResource("A234").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        AlarmMassage(0, "A234", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_6"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_6");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_6 = value; OnPropertyChanged("StableTimeOut_6");
                }
            }
        }
        /// <summary>
        /// Stable-time timeout 7, critical, under the key "StableTimeOut_7", resource A235; type-0
        /// record against queue position 0.
        /// </summary>
        Boolean _StableTimeOut_7 = false;
        /// <summary>
        /// 稳定时间超时（NO.7)
        /// </summary>
        public Boolean StableTimeOut_7
        {
            get { return _StableTimeOut_7; }
            set
            {
                if (_StableTimeOut_7 != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_7"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_7", Application.Current.FindResource("A235").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        AlarmMassage(0, "A235", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_7"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_7");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_7 = value; OnPropertyChanged("StableTimeOut_7");
                }
            }
        }
        /// <summary>
        /// Stable-time timeout 8, critical, under the key "StableTimeOut_8", resource A236; type-0
        /// record against queue position 0.
        /// </summary>
        Boolean _StableTimeOut_8 = false;
        /// <summary>
        /// 稳定时间超时（NO.8)
        /// </summary>
        public Boolean StableTimeOut_8
        {
            get { return _StableTimeOut_8; }
            set
            {
                if (_StableTimeOut_8 != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_8"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_8", Application.Current.FindResource("A236").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        AlarmMassage(0, "A236", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_8"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_8");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_8 = value; OnPropertyChanged("StableTimeOut_8");
                }
            }
        }
        /// <summary>
        /// Stable-time timeout 9, critical, under the key "StableTimeOut_9", resource A237; type-0
        /// record against queue position 0.
        /// </summary>
        Boolean _StableTimeOut_9 = false;
        /// <summary>
        /// 稳定时间超时（NO.9)
        /// </summary>
        public Boolean StableTimeOut_9
        {
            get { return _StableTimeOut_9; }
            set
            {
                if (_StableTimeOut_9 != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_9"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_9", Application.Current.FindResource("A237").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        AlarmMassage(0, "A237", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_9"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_9");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_9 = value; OnPropertyChanged("StableTimeOut_9");
                }
            }
        }
        /// <summary>
        /// Stable-time timeout 10, critical, under the key "StableTimeOut_10", resource A238;
        /// type-0 record against queue position 0.
        /// </summary>
        Boolean _StableTimeOut_10 = false;
        /// <summary>
        /// 稳定时间超时（NO.10)
        /// </summary>
        public Boolean StableTimeOut_10
        {
            get { return _StableTimeOut_10; }
            set
            {
                if (_StableTimeOut_10 != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_10"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_10", Application.Current.FindResource("A238").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        AlarmMassage(0, "A238", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_10"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_10");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_10 = value; OnPropertyChanged("StableTimeOut_10");
                }
            }
        }
        /// <summary>
        /// Stable-time timeout 11, critical, under the key "StableTimeOut_11", resource A240, which
        /// skips A239 because TotalWeightOverproof uses it.
        /// </summary>
        Boolean _StableTimeOut_11 = false;
        /// <summary>
        /// 稳定时间超时（NO.11)
        /// </summary>
        public Boolean StableTimeOut_11
        {
            get { return _StableTimeOut_11; }
            set
            {
                if (_StableTimeOut_11 != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_11"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_11", Application.Current.FindResource("A240").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        AlarmMassage(0, "A240", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_11"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_11");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_11 = value; OnPropertyChanged("StableTimeOut_11");
                }
            }
        }
        /// <summary>
        /// Stable-time timeout 12, critical, under the key "StableTimeOut_12", resource A241;
        /// type-0 record against queue position 0.
        /// </summary>
        Boolean _StableTimeOut_12 = false;
        /// <summary>
        /// 稳定时间超时（NO.12)
        /// </summary>
        public Boolean StableTimeOut_12
        {
            get { return _StableTimeOut_12; }
            set
            {
                if (_StableTimeOut_12 != value)
                {
                    if (value == true)
                    {
                        if (!SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_12"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_12", Application.Current.FindResource("A241").ToString());
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                        AlarmMassage(0, "A241", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_12"))
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_12");
                        SystemClass.RealTimeValue_2412MS.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_12 = value; OnPropertyChanged("StableTimeOut_12");
                }
            }
        }

        /// <summary>
        /// Records one alarm occurrence against the scheduling entry at position indexScale of
        /// qScaleSchedulingModels. The setters pass type 0 for FailureBarrel and the line-wide
        /// alarms, 1 from the timeouts, 2 from the metering overproofs, 3 from the weight checks, 4
        /// from the channel motor overloads and 5 from the abnormal alarms. AlarmCode is the
        /// resource or word-bank key, strChannelNo the "NO.xx" label and ChannelNoSort its number.
        /// </summary>
        private void AlarmMassage(Int32 AlarmType, String AlarmCode, Int32 indexScale, String strChannelNo, int ChannelNoSort)
        {
            // Any error in the queue access is logged under the PLC log type and swallowed, so the
            // calling setter still stores its value and notifies.
            try
            {
                // Positions beyond the queue are skipped silently. Example: indexScale 5 with
                // three queued entries records nothing and creates no list.
                if (MicroScale_2412PCMS.qScaleSchedulingModels.Count > indexScale)
                {
                    // The list is created on first use, so the Where lookup below never runs on
                    // null.
                    if (MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(indexScale).listAlarmInformationModels == null)
                        MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(indexScale).listAlarmInformationModels = new List<AlarmInformationModel>();
                    // Each scheduling entry records a given pair of channel label and alarm type
                    // only once. If a matching entry is already in its list, nothing is added and
                    // no database row is written, so later rises of the same alarm against the
                    // same entry are not recorded. Every line-wide alarm uses queue position 0,
                    // channel "" and type 0, so they all share one pair; they are therefore never
                    // listed, and each of them is written to the database.
                    var alarm = MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(indexScale).listAlarmInformationModels.Where(w => w.ChannelNo == strChannelNo && w.AlarmType == AlarmType).FirstOrDefault();
                    // Example: WeightCheckingOverproof_NO_1 passes type 3 with "NO.01" and so
                    // writes a row on every rise that finds its entry, while
                    // WeightCheckingOverproof_NO_2 writes one row per scheduling entry until that
                    // entry's list is replaced.
                    if (alarm == null)
                    {
                        //通道为一时，出现检重超差，不进行计数递增
                        if ((AlarmType == 3 && strChannelNo == "NO.01") || AlarmType == 0)
                        {
                            //不进行任何操作
                        }
                        else
                        {
                            // ChannelNo_Sort holds the channel's number, for example 14 for the
                            // label "NO.14". This entry is what makes the next call with the same
                            // label and type return without writing a row.
                            MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(indexScale).listAlarmInformationModels.Add(new AlarmInformationModel() { AlarmType = AlarmType, ChannelNo = strChannelNo, ChannelNo_Sort = ChannelNoSort });
                        }
                        // Database errors are caught here and logged under DATABASE, apart from
                        // the outer handler. The list entry has already been added, so a failed
                        // insert is not retried for this scheduling entry.
                        try
                        {
                            // A new B_Alarm is created for each call. The row stores the numeric
                            // type as text in AlarmCode, for example "2", and the resource key in
                            // AlarmMsg, for example "A023", together with the entry's WorkOrderNo
                            // and CurrentBatch as they are at this moment.
                            bool result = new B_Alarm().AddAlarm(new AlarmModel()
                            {
                                AlarmCode = AlarmType.ToString(),
                                AlarmMsg = AlarmCode,
                                AlarmNote = "",
                                WorkOrderNo = MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(indexScale).WorkOrderNo,
                                Batch = MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(indexScale).CurrentBatch
                            });
                        }
                        catch (Exception ex)
                        {
                            // Logged as a database error; the method then returns normally.
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.DATABASE);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged as a PLC error, covering a failed ElementAt or list access on the queue.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.PLC);
            }
        }

        /// <summary>
        /// 料罐失效时清空第一个料罐的检重超差（此时没有为第一个料罐下达队列，只有到备用罐时才可能)
        /// </summary>
        private void FristBarrelWeightCheckingOverproof()
        {
            try
            {
                // Does nothing on an empty queue; otherwise it acts only on the last entry, at
                // position Count - 1.
                if (MicroScale_2412PCMS.qScaleSchedulingModels.Count > 0)
                {
                    // Example: with three queued entries, entry 2 gets CurrentBatch 0 and
                    // isWeighing false.
                    MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(MicroScale_2412PCMS.qScaleSchedulingModels.Count - 1).CurrentBatch = 0;//投放批次
                    MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(MicroScale_2412PCMS.qScaleSchedulingModels.Count - 1).isWeighing = false;

                    // The first work command is changed only while the last entry is not yet
                    // marked empty. Example: CurrentBatch 6 becomes 5 on the first failure, and a
                    // later failure on the same last entry leaves it at 5, because isEmptyBarrel
                    // is already true by then.
                    if (MicroScale_2412PCMS.listWorkCommandModels.Count > 0)
                    {
                        if (!MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(MicroScale_2412PCMS.qScaleSchedulingModels.Count - 1).isEmptyBarrel)
                        {
                            MicroScale_2412PCMS.listWorkCommandModels[0].CurrentBatch -= 1;
                            MicroScale_2412PCMS.listWorkCommandModels[0].ISFailureBarrel = true;
                        }
                    }
                    // Set after the check above, so the decrement and the ISFailureBarrel mark
                    // happen at most once for the current last entry.
                    MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(MicroScale_2412PCMS.qScaleSchedulingModels.Count - 1).isEmptyBarrel = true;
                    // UpdateQueue runs after every field of the last entry has changed, so it sees
                    // the final state of that entry.
                    MicroScale_2412PCMS.UpdateQueue();//设置完后要刷新队列
                }
            }
            catch (Exception ex)
            {
                // Logged as a PLC error and swallowed, so FailureBarrel still goes on to record
                // the alarm and update its flag.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.PLC);
            }
        }
    }
}
