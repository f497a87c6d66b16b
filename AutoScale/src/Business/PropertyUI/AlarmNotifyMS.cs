/*
 * Turns alarm inputs from the weighing line into bindable bool properties. Each change updates
 * display text and a per-scale flag, and a rising edge can also store an alarm record. Ordinary
 * alarms append or replace their resource text in ErrorMassage. Important alarms add or remove a
 * key in ImportantAlarm and then reassign ImportantMassage, which rebuilds its text from the
 * dictionary. Both paths recompute ShowErrorMassage, and channel alarms call AlarmMassage only
 * when their ScaleIndex slot exists. The alarm setters edit text and dictionary on the shared
 * SystemClass.RealTimeValueMS.MachineAlarm, not on this.
 */
using AutoScale.BLL.Forms;
using SystemClass = AutoScale.Business.Common.SystemClass;
using AutoScale.Business.StationUI;
using AutoScale.Business.StationUI.OnLineManual;
using AutoScale.Model;
using Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Animation;

namespace AutoScale.Business.PropertyUI
{
    /// <summary>
    /// Alarm state for the weighing line, bound to the UI through INotifyPropertyChanged. Each bool
    /// property reacts only when its value changes. On a rising edge it adds the alarm text, sets
    /// the scale's alarm flag and records the alarm once. On a falling edge it clears the text and
    /// the flag. Ordinary alarms append to ErrorMassage. Important alarms go through ImportantAlarm
    /// and stay visible independently of ordinary ones.
    /// </summary>
    public class AlarmNotifyMS : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds active important alarms, keyed by the property name that raised them and valued
        /// with the resource text. Every important setter adds its key on a rising edge and removes
        /// it on a falling edge. ImportantMassage is rebuilt from these values.
        /// </summary>
        public Dictionary<string, string> ImportantAlarm = new Dictionary<string, string>();

        #region 属性声明

        #region 一般报警属性

        /// <summary>
        /// 提示消息
        /// </summary>
        private string _ShowErrorMassage = "";
        /// <summary>
        /// Bound text holding every active alarm. The ErrorMassage and ImportantMassage setters
        /// write it as important text followed by ordinary text. A value assigned here directly
        /// lasts only until the next of those setters rebuilds it.
        /// </summary>
        public string ShowErrorMassage
        {
            get { return _ShowErrorMassage; }
            set
            {
                _ShowErrorMassage = value;
                // No equality check comes first, so each rebuild raises PropertyChanged even when
                // the combined text has not changed.
                OnPropertyChanged("ShowErrorMassage");
            }
        }

        /// <summary>
        /// 报警消息
        /// </summary>
        private string _ErrorMassage = "";
        /// <summary>
        /// Ordinary alarm texts joined in the order their alarms rose. Setters append with += and
        /// remove with Replace, so this string is the only place that records which ordinary texts
        /// are showing.
        /// </summary>
        public string ErrorMassage
        {
            get { return _ErrorMassage; }
            set
            {
                // The field is stored before the rebuild below. When this object is the shared
                // instance, the rebuild reads ErrorMassage back through the shared reference and
                // has to see the new value.
                _ErrorMassage = value;
                // The shown text is rebuilt from the shared MachineAlarm instance, not from the
                // value just passed in. The two match only when this object is that shared
                // instance.
                SystemClass.RealTimeValueMS.MachineAlarm.ShowErrorMassage = _ImportantMassage + SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage;
                // Raised after ShowErrorMassage has been rebuilt, so a binding on ShowErrorMassage
                // is notified before one on ErrorMassage.
                OnPropertyChanged("ErrorMassage");
            }
        }

        #region 计量计时超时  
        /// <summary>
        /// Backing state for metering channel 1. Setting the field without going through the
        /// property would skip the text, flag and record steps, and the next transition check would
        /// then compare against a state the display never showed.
        /// </summary>
        private bool _MeteringTimeout_NO_1 = false;
        /// <summary>
        /// 计量计时超时 NO_1
        /// </summary>
        public bool MeteringTimeout_NO_1
        {
            get { return _MeteringTimeout_NO_1; }
            // On a change the setter edits the ordinary text, writes Alarm_NO_1, records a rising
            // edge, and only then stores the field and notifies. FindResource throws when the key
            // is missing, and because the field is stored last, that leaves the old value so the
            // next write retries the whole transition.
            set
            {
                // Only transitions act. Repeating the same value from polling neither appends the
                // text twice nor records the alarm again.
                if (_MeteringTimeout_NO_1 != value)
                {
                    // True is the rising edge. The append goes through the shared ErrorMassage
                    // setter, which also rebuilds ShowErrorMassage in the same step.
                    if (value)
                    {
                        // Ordinary alarm texts are appended, so several active alarms show side by
                        // side.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A001").ToString();
                        // Metering channels are paired onto scales. Channel n sets
                        // Alarm_NO_((n+1)/2) and uses ScaleIndex[(n-1)/2]. For example, NO_1 and
                        // NO_2 both use Alarm_NO_1 and ScaleIndex[0], and NO_7 uses Alarm_NO_4 and
                        // ScaleIndex[3].
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_1 = true;
                        // The count check keeps ScaleIndex[0] in range. With no scales configured,
                        // the text and flag are still set, but nothing is recorded.
                        if (MicroScalePCMS.ScaleIndex.Count() > 0)
                        {
                            // Type 1 with resource key A001, the queue index held in
                            // ScaleIndex[0], label NO.01 and sort number 1. AlarmMassage skips the
                            // record if that queue index is past the end of the scheduling queue.
                            AlarmMassage(1, "A001", MicroScalePCMS.ScaleIndex[0], "NO.01", 1);
                        }
                    }
                    else
                    {
                        // Clearing this alarm removes only its own text. Texts appended by other
                        // alarms that are still set stay shown.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A001").ToString(), "");
                        // The shared scale flag follows the last write. Clearing one channel of a
                        // pair clears the flag for both.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_1 = false;
                    }
                    // Stored only after every side effect. A throw from FindResource or the string
                    // edit leaves the old value, so the transition runs again on the next
                    // assignment.
                    _MeteringTimeout_NO_1 = value;
                    // The literal name has to match the property name, or the bound control does
                    // not refresh.
                    OnPropertyChanged("MeteringTimeout_NO_1");
                }
            }
        }

        /// <summary>
        /// Second channel of the first pair. It shares Alarm_NO_1 and ScaleIndex[0] with channel 1
        /// but has its own resource key, A002, and its own label, NO.02.
        /// </summary>
        private bool _MeteringTimeout_NO_2 = false;
        /// <summary>
        /// 计量计时超时 NO_2
        /// </summary>
        public bool MeteringTimeout_NO_2
        {
            get { return _MeteringTimeout_NO_2; }
            set
            {
                // Rewriting the same value is ignored. A signal polled every cycle therefore
                // produces one append and at most one record per rise.
                if (_MeteringTimeout_NO_2 != value)
                {
                    if (value)
                    {
                        // Appends after any texts already shown. For example, with channel 1 still
                        // active, ErrorMassage becomes A001's text followed by A002's.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A002").ToString();
                        // NO_2 shares Alarm_NO_1 and ScaleIndex[0] with NO_1.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_1 = true;
                        // Same guard as channel 1, Count() > 0, because both channels read
                        // ScaleIndex[0].
                        if (MicroScalePCMS.ScaleIndex.Count() > 0)
                        {
                            // Same scheduling entry as channel 1 but label NO.02. The duplicate
                            // check in AlarmMassage matches on label and type, so the two channels
                            // are listed and recorded separately.
                            AlarmMassage(1, "A002", MicroScalePCMS.ScaleIndex[0], "NO.02", 2);
                        }
                    }
                    else
                    {
                        // Removes the A002 text. Replace drops every occurrence of that text
                        // anywhere in ErrorMassage.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A002").ToString(), "");
                        // Clears the flag that channel 1 also drives, even if channel 1 is still
                        // timed out. The flag shows whichever paired channel changed last.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_1 = false;
                    }
                    _MeteringTimeout_NO_2 = value;
                    OnPropertyChanged("MeteringTimeout_NO_2");
                }
            }
        }

        /// <summary>
        /// First channel of the second pair. In integer division (3+1)/2 = 2 selects Alarm_NO_2,
        /// and (3-1)/2 = 1 selects ScaleIndex[1].
        /// </summary>
        private bool _MeteringTimeout_NO_3 = false;
        /// <summary>
        /// 计量计时超时 NO_3
        /// </summary>
        public bool MeteringTimeout_NO_3
        {
            get { return _MeteringTimeout_NO_3; }
            set
            {
                // A record is attempted only at the moment of the rise. A rise that happened while
                // fewer than two scales were configured is not recorded later, even after more
                // scales are added.
                if (_MeteringTimeout_NO_3 != value)
                {
                    if (value)
                    {
                        // The timeout resource keys run A001 to A020 in step with the channel
                        // number, so this channel uses A003.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A003").ToString();
                        // NO_3 and NO_4 map to the second scale: Alarm_NO_2 and ScaleIndex[1]. The
                        // count must exceed 1 before indexing.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_2 = true;
                        if (MicroScalePCMS.ScaleIndex.Count() > 1)
                        {
                            // Runs after the flag is already true. AlarmMassage catches and logs
                            // its own errors, so a failed record leaves the flag raised and the
                            // setter still finishes.
                            AlarmMassage(1, "A003", MicroScalePCMS.ScaleIndex[1], "NO.03", 3);
                        }
                    }
                    else
                    {
                        // The falling edge never touches the alarm list on the scheduling entry.
                        // The pair (1, NO.03) therefore stays listed, and a new rise while the
                        // same entry is at ScaleIndex[1] writes no second record.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A003").ToString(), "");
                        // Clears the second scale's flag even if channel 4, which shares it, is
                        // still active.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_2 = false;
                    }
                    _MeteringTimeout_NO_3 = value;
                    OnPropertyChanged("MeteringTimeout_NO_3");
                }
            }
        }

        /// <summary>
        /// Pairs with channel 3. Integer division gives (4+1)/2 = 2 and (4-1)/2 = 1, so it uses
        /// Alarm_NO_2 and ScaleIndex[1].
        /// </summary>
        private bool _MeteringTimeout_NO_4 = false;
        /// <summary>
        /// 计量计时超时 NO_4
        /// </summary>
        public bool MeteringTimeout_NO_4
        {
            get { return _MeteringTimeout_NO_4; }
            set
            {
                // Only a change of value goes further. Repeated true or false writes cost nothing.
                if (_MeteringTimeout_NO_4 != value)
                {
                    if (value)
                    {
                        // Appends A004 after whatever ordinary texts are already showing,
                        // including those from the other alarm groups.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A004").ToString();
                        // If channel 3 already set this flag, it simply stays true.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_2 = true;
                        // Requires two configured scales before ScaleIndex[1] is read.
                        if (MicroScalePCMS.ScaleIndex.Count() > 1)
                        {
                            // Recorded as type 1 with label NO.04 and sort 4, on the same
                            // scheduling entry as channel 3.
                            AlarmMassage(1, "A004", MicroScalePCMS.ScaleIndex[1], "NO.04", 4);
                        }
                    }
                    else
                    {
                        // Only the A004 text is taken out, so channel 3's text remains if that
                        // channel is still active.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A004").ToString(), "");
                        // Clears Alarm_NO_2 for both channels of this pair.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_2 = false;
                    }
                    _MeteringTimeout_NO_4 = value;
                    OnPropertyChanged("MeteringTimeout_NO_4");
                }
            }
        }

        /// <summary>
        /// Third pair. (5+1)/2 = 3 and (5-1)/2 = 2, so this channel drives Alarm_NO_3 and reads
        /// ScaleIndex[2].
        /// </summary>
        private bool _MeteringTimeout_NO_5 = false;
        /// <summary>
        /// 计量计时超时 NO_5
        /// </summary>
        public bool MeteringTimeout_NO_5
        {
            get { return _MeteringTimeout_NO_5; }
            set
            {
                // A value equal to the stored one ends the setter with no notification.
                if (_MeteringTimeout_NO_5 != value)
                {
                    if (value)
                    {
                        // The append goes through the shared ErrorMassage setter, so
                        // ShowErrorMassage is recomputed right away with any important text in
                        // front.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A005").ToString();
                        // NO_5 and NO_6 map to Alarm_NO_3 and ScaleIndex[2].
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_3 = true;
                        // Three scales must be configured before ScaleIndex[2] is read. With
                        // fewer, only the text and the flag change.
                        if (MicroScalePCMS.ScaleIndex.Count() > 2)
                        {
                            // Recorded with label NO.05 and sort 5. For example, if ScaleIndex
                            // holds {0, 1, 2}, the record goes to queue entry 2, provided the
                            // queue has at least three entries.
                            AlarmMassage(1, "A005", MicroScalePCMS.ScaleIndex[2], "NO.05", 5);
                        }
                    }
                    else
                    {
                        // Removes the A005 text and leaves other ordinary texts in their original
                        // order.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A005").ToString(), "");
                        // Alarm_NO_3 is cleared here whatever the state of channel 6, its partner.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_3 = false;
                    }
                    _MeteringTimeout_NO_5 = value;
                    OnPropertyChanged("MeteringTimeout_NO_5");
                }
            }
        }

        /// <summary>
        /// Partner of channel 5. (6+1)/2 = 3 and (6-1)/2 = 2 in integer division, so it shares
        /// Alarm_NO_3 and ScaleIndex[2].
        /// </summary>
        private bool _MeteringTimeout_NO_6 = false;
        /// <summary>
        /// 计量计时超时 NO_6
        /// </summary>
        public bool MeteringTimeout_NO_6
        {
            get { return _MeteringTimeout_NO_6; }
            set
            {
                // The backing field is compared first, so the side effects below run once per
                // transition.
                if (_MeteringTimeout_NO_6 != value)
                {
                    if (value)
                    {
                        // Adds resource A006 to the ordinary text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A006").ToString();
                        // Raises the third scale's flag, which channel 5 may already have raised.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_3 = true;
                        // The same three-scale guard as channel 5.
                        if (MicroScalePCMS.ScaleIndex.Count() > 2)
                        {
                            // The pair (1, NO.06) is checked against the entry's list before any
                            // database write.
                            AlarmMassage(1, "A006", MicroScalePCMS.ScaleIndex[2], "NO.06", 6);
                        }
                    }
                    else
                    {
                        // Takes out only this channel's text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A006").ToString(), "");
                        // Clearing here lowers the flag that channel 5 shares.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_3 = false;
                    }
                    // Stored after the side effects, like the other timeout channels.
                    _MeteringTimeout_NO_6 = value;
                    OnPropertyChanged("MeteringTimeout_NO_6");
                }
            }
        }

        /// <summary>
        /// Fourth pair. (7+1)/2 = 4 and (7-1)/2 = 3 give Alarm_NO_4 and ScaleIndex[3].
        /// </summary>
        private bool _MeteringTimeout_NO_7 = false;
        /// <summary>
        /// 计量计时超时 NO_7
        /// </summary>
        public bool MeteringTimeout_NO_7
        {
            get { return _MeteringTimeout_NO_7; }
            set
            {
                // Transition check. The same value twice in a row is a no-op.
                if (_MeteringTimeout_NO_7 != value)
                {
                    if (value)
                    {
                        // Resource key A007 for channel 7.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A007").ToString();
                        // NO_7 and NO_8 map to Alarm_NO_4 and ScaleIndex[3].
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_4 = true;
                        // Needs four configured scales before index 3 is read.
                        if (MicroScalePCMS.ScaleIndex.Count() > 3)
                        {
                            // Type 1, label NO.07, sort 7, against the scheduling entry that
                            // ScaleIndex[3] names.
                            AlarmMassage(1, "A007", MicroScalePCMS.ScaleIndex[3], "NO.07", 7);
                        }
                    }
                    else
                    {
                        // Removes the A007 text from the ordinary alarms.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A007").ToString(), "");
                        // The fourth scale's flag is lowered here even if channel 8 is still
                        // active.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_4 = false;
                    }
                    // Field stored last, so a failed FindResource leaves it unchanged.
                    _MeteringTimeout_NO_7 = value;
                    OnPropertyChanged("MeteringTimeout_NO_7");
                }
            }
        }

        /// <summary>
        /// Partner of channel 7 on Alarm_NO_4 and ScaleIndex[3], with (8+1)/2 = 4 and (8-1)/2 = 3.
        /// </summary>
        private bool _MeteringTimeout_NO_8 = false;
        /// <summary>
        /// 计量计时超时 NO_8
        /// </summary>
        public bool MeteringTimeout_NO_8
        {
            get { return _MeteringTimeout_NO_8; }
            set
            {
                // Acts only when the polled value differs from the stored one.
                if (_MeteringTimeout_NO_8 != value)
                {
                    if (value)
                    {
                        // Resource A008 is appended after the other ordinary texts.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A008").ToString();
                        // Sets the same flag as channel 7.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_4 = true;
                        // Same guard as channel 7, Count() > 3.
                        if (MicroScalePCMS.ScaleIndex.Count() > 3)
                        {
                            // Label NO.08 keeps this record separate from channel 7's in the
                            // duplicate check.
                            AlarmMassage(1, "A008", MicroScalePCMS.ScaleIndex[3], "NO.08", 8);
                        }
                    }
                    else
                    {
                        // Replace removes only the A008 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A008").ToString(), "");
                        // Lowers Alarm_NO_4 for both channels of the pair.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_4 = false;
                    }
                    // The new state is stored once the text and flag are updated.
                    _MeteringTimeout_NO_8 = value;
                    OnPropertyChanged("MeteringTimeout_NO_8");
                }
            }
        }

        /// <summary>
        /// Fifth pair. (9+1)/2 = 5 and (9-1)/2 = 4 give Alarm_NO_5 and ScaleIndex[4].
        /// </summary>
        private bool _MeteringTimeout_NO_9 = false;
        /// <summary>
        /// 计量计时超时 NO_9
        /// </summary>
        public bool MeteringTimeout_NO_9
        {
            get { return _MeteringTimeout_NO_9; }
            set
            {
                // Value compared with the field. Only a real transition continues.
                if (_MeteringTimeout_NO_9 != value)
                {
                    if (value)
                    {
                        // Appends resource A009.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A009").ToString();
                        // NO_9 and NO_10 map to Alarm_NO_5 and ScaleIndex[4].
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_5 = true;
                        // Five scales must be configured before ScaleIndex[4] is read.
                        if (MicroScalePCMS.ScaleIndex.Count() > 4)
                        {
                            // Type 1 record labelled NO.09 with sort 9.
                            AlarmMassage(1, "A009", MicroScalePCMS.ScaleIndex[4], "NO.09", 9);
                        }
                    }
                    else
                    {
                        // The falling edge removes only A009's text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A009").ToString(), "");
                        // Clears the fifth scale's flag shared with channel 10.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_5 = false;
                    }
                    // Stored after the side effects, so a throw above keeps the old state.
                    _MeteringTimeout_NO_9 = value;
                    OnPropertyChanged("MeteringTimeout_NO_9");
                }
            }
        }

        /// <summary>
        /// Partner of channel 9. (10+1)/2 = 5 and (10-1)/2 = 4 in integer division, so it uses
        /// Alarm_NO_5 and ScaleIndex[4].
        /// </summary>
        private bool _MeteringTimeout_NO_10 = false;
        /// <summary>
        /// 计量计时超时 NO_10
        /// </summary>
        public bool MeteringTimeout_NO_10
        {
            get { return _MeteringTimeout_NO_10; }
            set
            {
                // No work unless the value changes.
                if (_MeteringTimeout_NO_10 != value)
                {
                    if (value)
                    {
                        // Adds resource A010 to the ordinary text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A010").ToString();
                        // Channel 9 may already hold this flag true.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_5 = true;
                        // Same five-scale guard as channel 9.
                        if (MicroScalePCMS.ScaleIndex.Count() > 4)
                        {
                            // Recorded as NO.10 with sort 10 on the fifth scale's scheduling
                            // entry.
                            AlarmMassage(1, "A010", MicroScalePCMS.ScaleIndex[4], "NO.10", 10);
                        }
                    }
                    else
                    {
                        // Only the A010 text is removed.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A010").ToString(), "");
                        // Lowers Alarm_NO_5 even if channel 9 is still active.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_5 = false;
                    }
                    // The field follows the side effects.
                    _MeteringTimeout_NO_10 = value;
                    OnPropertyChanged("MeteringTimeout_NO_10");
                }
            }
        }

        /// <summary>
        /// Sixth pair. (11+1)/2 = 6 and (11-1)/2 = 5 give Alarm_NO_6 and ScaleIndex[5].
        /// </summary>
        private bool _MeteringTimeout_NO_11 = false;
        /// <summary>
        /// 计量计时超时 NO_11
        /// </summary>
        public bool MeteringTimeout_NO_11
        {
            get { return _MeteringTimeout_NO_11; }
            set
            {
                // Transition guard for channel 11.
                if (_MeteringTimeout_NO_11 != value)
                {
                    if (value)
                    {
                        // Appends resource A011.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A011").ToString();
                        // NO_11 and NO_12 map to Alarm_NO_6 and ScaleIndex[5].
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_6 = true;
                        // ScaleIndex must hold at least six entries.
                        if (MicroScalePCMS.ScaleIndex.Count() > 5)
                        {
                            // Type 1, label NO.11, sort 11.
                            AlarmMassage(1, "A011", MicroScalePCMS.ScaleIndex[5], "NO.11", 11);
                        }
                    }
                    else
                    {
                        // Removes the A011 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A011").ToString(), "");
                        // Clears the sixth scale's flag for channels 11 and 12.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_6 = false;
                    }
                    // The field is stored only after the text and flag are updated.
                    _MeteringTimeout_NO_11 = value;
                    OnPropertyChanged("MeteringTimeout_NO_11");
                }
            }
        }

        /// <summary>
        /// Partner of channel 11. (12+1)/2 = 6 and (12-1)/2 = 5, so it shares Alarm_NO_6 and
        /// ScaleIndex[5].
        /// </summary>
        private bool _MeteringTimeout_NO_12 = false;
        /// <summary>
        /// 计量计时超时 NO_12
        /// </summary>
        public bool MeteringTimeout_NO_12
        {
            get { return _MeteringTimeout_NO_12; }
            set
            {
                // Skips everything when the value is unchanged.
                if (_MeteringTimeout_NO_12 != value)
                {
                    if (value)
                    {
                        // Resource A012 goes at the end of the ordinary text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A012").ToString();
                        // Shared with channel 11.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_6 = true;
                        // Six configured scales are needed before ScaleIndex[5] is read.
                        if (MicroScalePCMS.ScaleIndex.Count() > 5)
                        {
                            // Recorded with label NO.12 and sort 12.
                            AlarmMassage(1, "A012", MicroScalePCMS.ScaleIndex[5], "NO.12", 12);
                        }
                    }
                    else
                    {
                        // Removes only this channel's text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A012").ToString(), "");
                        // The flag drops for the pair even if channel 11 is still set.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_6 = false;
                    }
                    // Stored after the side effects.
                    _MeteringTimeout_NO_12 = value;
                    OnPropertyChanged("MeteringTimeout_NO_12");
                }
            }
        }

        /// <summary>
        /// Seventh pair. (13+1)/2 = 7 and (13-1)/2 = 6 give Alarm_NO_7 and ScaleIndex[6].
        /// </summary>
        private bool _MeteringTimeout_NO_13 = false;
        /// <summary>
        /// 计量计时超时 NO_13
        /// </summary>
        public bool MeteringTimeout_NO_13
        {
            get { return _MeteringTimeout_NO_13; }
            set
            {
                // Acts on transitions only.
                if (_MeteringTimeout_NO_13 != value)
                {
                    if (value)
                    {
                        // Appends resource A013.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A013").ToString();
                        // NO_13 and NO_14 map to Alarm_NO_7 and ScaleIndex[6].
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_7 = true;
                        // ScaleIndex needs more than six entries before index 6 is read.
                        if (MicroScalePCMS.ScaleIndex.Count() > 6)
                        {
                            // Type 1 record labelled NO.13, sort 13.
                            AlarmMassage(1, "A013", MicroScalePCMS.ScaleIndex[6], "NO.13", 13);
                        }
                    }
                    else
                    {
                        // Only the A013 text is cut out.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A013").ToString(), "");
                        // Lowers the seventh scale's flag shared with channel 14.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_7 = false;
                    }
                    // New state stored after the text and flag.
                    _MeteringTimeout_NO_13 = value;
                    OnPropertyChanged("MeteringTimeout_NO_13");
                }
            }
        }

        /// <summary>
        /// Partner of channel 13 on Alarm_NO_7 and ScaleIndex[6], since (14+1)/2 = 7 and (14-1)/2 =
        /// 6.
        /// </summary>
        private bool _MeteringTimeout_NO_14 = false;
        /// <summary>
        /// 计量计时超时 NO_14
        /// </summary>
        public bool MeteringTimeout_NO_14
        {
            get { return _MeteringTimeout_NO_14; }
            set
            {
                // Equal values end the setter at once.
                if (_MeteringTimeout_NO_14 != value)
                {
                    if (value)
                    {
                        // Resource A014 is appended.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A014").ToString();
                        // Channel 13 may have set this already.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_7 = true;
                        // Same seven-scale guard as channel 13.
                        if (MicroScalePCMS.ScaleIndex.Count() > 6)
                        {
                            // Label NO.14, sort 14, on the seventh scale's entry.
                            AlarmMassage(1, "A014", MicroScalePCMS.ScaleIndex[6], "NO.14", 14);
                        }
                    }
                    else
                    {
                        // Removes the A014 text only.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A014").ToString(), "");
                        // Clears Alarm_NO_7 for both channels of the pair.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_7 = false;
                    }
                    // Stored last so a throw above leaves it unchanged.
                    _MeteringTimeout_NO_14 = value;
                    OnPropertyChanged("MeteringTimeout_NO_14");
                }
            }
        }

        /// <summary>
        /// Eighth pair. (15+1)/2 = 8 and (15-1)/2 = 7 give Alarm_NO_8 and ScaleIndex[7].
        /// </summary>
        private bool _MeteringTimeout_NO_15 = false;
        /// <summary>
        /// 计量计时超时 NO_15
        /// </summary>
        public bool MeteringTimeout_NO_15
        {
            get { return _MeteringTimeout_NO_15; }
            set
            {
                // Transition guard.
                if (_MeteringTimeout_NO_15 != value)
                {
                    if (value)
                    {
                        // Appends resource A015.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A015").ToString();
                        // NO_15 and NO_16 map to Alarm_NO_8 and ScaleIndex[7].
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_8 = true;
                        // Eight configured scales are required before index 7 is read.
                        if (MicroScalePCMS.ScaleIndex.Count() > 7)
                        {
                            // Type 1, label NO.15, sort 15.
                            AlarmMassage(1, "A015", MicroScalePCMS.ScaleIndex[7], "NO.15", 15);
                        }
                    }
                    else
                    {
                        // Removes only A015's text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A015").ToString(), "");
                        // Lowers the eighth scale's flag, shared with channel 16.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_8 = false;
                    }
                    // Field updated after the side effects.
                    _MeteringTimeout_NO_15 = value;
                    OnPropertyChanged("MeteringTimeout_NO_15");
                }
            }
        }

        /// <summary>
        /// Partner of channel 15. (16+1)/2 = 8 and (16-1)/2 = 7, so it shares Alarm_NO_8 and
        /// ScaleIndex[7].
        /// </summary>
        private bool _MeteringTimeout_NO_16 = false;
        /// <summary>
        /// 计量计时超时 NO_16
        /// </summary>
        public bool MeteringTimeout_NO_16
        {
            get { return _MeteringTimeout_NO_16; }
            set
            {
                // Nothing happens when the value is unchanged.
                if (_MeteringTimeout_NO_16 != value)
                {
                    if (value)
                    {
                        // Resource A016 goes at the end of the ordinary text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A016").ToString();
                        // Stays true if channel 15 already raised it.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_8 = true;
                        // Same guard as channel 15, Count() > 7.
                        if (MicroScalePCMS.ScaleIndex.Count() > 7)
                        {
                            // Recorded as NO.16 with sort 16.
                            AlarmMassage(1, "A016", MicroScalePCMS.ScaleIndex[7], "NO.16", 16);
                        }
                    }
                    else
                    {
                        // Only this channel's text is removed.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A016").ToString(), "");
                        // Drops the flag for the pair whatever the state of channel 15.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_8 = false;
                    }
                    // Stored after the flag is written.
                    _MeteringTimeout_NO_16 = value;
                    OnPropertyChanged("MeteringTimeout_NO_16");
                }
            }
        }

        /// <summary>
        /// Ninth pair. (17+1)/2 = 9 and (17-1)/2 = 8 give Alarm_NO_9 and ScaleIndex[8].
        /// </summary>
        private bool _MeteringTimeout_NO_17 = false;
        /// <summary>
        /// 计量计时超时 NO_17
        /// </summary>
        public bool MeteringTimeout_NO_17
        {
            get { return _MeteringTimeout_NO_17; }
            set
            {
                // Acts only on a change of value.
                if (_MeteringTimeout_NO_17 != value)
                {
                    if (value)
                    {
                        // Appends resource A017.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A017").ToString();
                        // NO_17 and NO_18 map to Alarm_NO_9 and ScaleIndex[8].
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_9 = true;
                        // Nine configured scales are needed before ScaleIndex[8] is read.
                        if (MicroScalePCMS.ScaleIndex.Count() > 8)
                        {
                            // Type 1 record with label NO.17 and sort 17.
                            AlarmMassage(1, "A017", MicroScalePCMS.ScaleIndex[8], "NO.17", 17);
                        }
                    }
                    else
                    {
                        // Removes the A017 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A017").ToString(), "");
                        // Clears Alarm_NO_9 for channels 17 and 18.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_9 = false;
                    }
                    // Stored after the side effects.
                    _MeteringTimeout_NO_17 = value;
                    OnPropertyChanged("MeteringTimeout_NO_17");
                }
            }
        }

        /// <summary>
        /// Partner of channel 17 on Alarm_NO_9 and ScaleIndex[8], since (18+1)/2 = 9 and (18-1)/2 =
        /// 8.
        /// </summary>
        private bool _MeteringTimeout_NO_18 = false;
        /// <summary>
        /// 计量计时超时 NO_18
        /// </summary>
        public bool MeteringTimeout_NO_18
        {
            get { return _MeteringTimeout_NO_18; }
            set
            {
                // Transition guard for channel 18.
                if (_MeteringTimeout_NO_18 != value)
                {
                    if (value)
                    {
                        // Resource A018 is appended.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A018").ToString();
                        // Channel 17 may already hold this flag true.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_9 = true;
                        // Same nine-scale guard as channel 17.
                        if (MicroScalePCMS.ScaleIndex.Count() > 8)
                        {
                            // Label NO.18, sort 18.
                            AlarmMassage(1, "A018", MicroScalePCMS.ScaleIndex[8], "NO.18", 18);
                        }
                    }
                    else
                    {
                        // Only the A018 text is removed.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A018").ToString(), "");
                        // Lowers the ninth scale's flag for the pair.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_9 = false;
                    }
                    // Field stored once the flag is written.
                    _MeteringTimeout_NO_18 = value;
                    OnPropertyChanged("MeteringTimeout_NO_18");
                }
            }
        }

        /// <summary>
        /// Last pair. (19+1)/2 = 10 and (19-1)/2 = 9 give Alarm_NO_10 and ScaleIndex[9].
        /// </summary>
        private bool _MeteringTimeout_NO_19 = false;
        /// <summary>
        /// 计量计时超时 NO_19
        /// </summary>
        public bool MeteringTimeout_NO_19
        {
            get { return _MeteringTimeout_NO_19; }
            set
            {
                // No action when the value repeats.
                if (_MeteringTimeout_NO_19 != value)
                {
                    if (value)
                    {
                        // Appends resource A019.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A019").ToString();
                        // NO_19 and NO_20 map to Alarm_NO_10 and ScaleIndex[9]. The count must
                        // exceed 9, so a line with fewer than ten scales never records these.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_10 = true;
                        if (MicroScalePCMS.ScaleIndex.Count() > 9)
                        {
                            // Type 1, label NO.19, sort 19.
                            AlarmMassage(1, "A019", MicroScalePCMS.ScaleIndex[9], "NO.19", 19);
                        }
                    }
                    else
                    {
                        // Removes the A019 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A019").ToString(), "");
                        // Clears the tenth scale's flag shared with channel 20.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_10 = false;
                    }
                    // Stored after the side effects.
                    _MeteringTimeout_NO_19 = value;
                    OnPropertyChanged("MeteringTimeout_NO_19");
                }
            }
        }

        /// <summary>
        /// Partner of channel 19. (20+1)/2 = 10 and (20-1)/2 = 9, so it uses Alarm_NO_10 and
        /// ScaleIndex[9], the highest index any alarm here reads.
        /// </summary>
        private bool _MeteringTimeout_NO_20 = false;
        /// <summary>
        /// 计量计时超时 NO_20
        /// </summary>
        public bool MeteringTimeout_NO_20
        {
            get { return _MeteringTimeout_NO_20; }
            set
            {
                // Transition guard for the last timeout channel.
                if (_MeteringTimeout_NO_20 != value)
                {
                    if (value)
                    {
                        // Resource A020 closes the A001 to A020 range of the timeout keys.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A020").ToString();
                        // Channel 19 may already have set this flag.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_10 = true;
                        // Needs ten configured scales, the same guard as channel 19.
                        if (MicroScalePCMS.ScaleIndex.Count() > 9)
                        {
                            // Recorded as NO.20 with sort 20.
                            AlarmMassage(1, "A020", MicroScalePCMS.ScaleIndex[9], "NO.20", 20);
                        }
                    }
                    else
                    {
                        // Removes only the A020 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A020").ToString(), "");
                        // Lowers Alarm_NO_10 for both channels.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_10 = false;
                    }
                    // Stored last, as in every timeout channel.
                    _MeteringTimeout_NO_20 = value;
                    // Notifies under the literal property name.
                    OnPropertyChanged("MeteringTimeout_NO_20");
                }
            }
        }
        #endregion

        #region 计量超差
        /// <summary>
        /// Backing state for metering tolerance channel 1. The tolerance group reuses the pairing
        /// of the timeout group but uses resource keys A021 to A040 and record type 2.
        /// </summary>
        private bool _MeteringOverproof_NO_1 = false;
        /// <summary>
        /// 计量超差 NO_1
        /// </summary>
        public bool MeteringOverproof_NO_1
        {
            get { return _MeteringOverproof_NO_1; }
            set
            {
                // Transition guard. A repeated value leaves text, flag and record untouched.
                if (_MeteringOverproof_NO_1 != value)
                {
                    // This channel stores its field before the side effects, unlike the other
                    // tolerance channels. Nothing below reads the field, so the outcome is the
                    // same.
                    _MeteringOverproof_NO_1 = value;
                    // Rising edge. The text is appended and a record is attempted, and the flag
                    // below follows the value on either edge.
                    if (value)
                    {
                        // Appends resource A021. Because the field is already stored above, a
                        // throw here would leave the field changed while the text and flag are
                        // not.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A021").ToString();
                        if (MicroScalePCMS.ScaleIndex.Count() > 0)
                        {
                            // Type 2 uses the same pairing as the timeouts: channel n goes to
                            // ScaleIndex[(n-1)/2] and Alarm_NO_((n+1)/2).
                            AlarmMassage(2, "A021", MicroScalePCMS.ScaleIndex[0], "NO.01", 1);
                        }
                    }
                    else
                    {
                        // Falling edge. Only the A021 text is removed from the ordinary text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A021").ToString(), "");
                    }
                    // The flag is written on both edges here, so true sets the flag and false
                    // clears it.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_1 = value;
                    // Notification comes after the flag write, like the other tolerance channels.
                    OnPropertyChanged("MeteringOverproof_NO_1");
                }
            }
        }

        /// <summary>
        /// Channel 2 of the tolerance group. (2+1)/2 = 1 and (2-1)/2 = 0, so it shares Alarm_NO_1
        /// and ScaleIndex[0] with tolerance channel 1 and with timeout channels 1 and 2.
        /// </summary>
        private bool _MeteringOverproof_NO_2 = false;
        /// <summary>
        /// 计量超差 NO_2
        /// </summary>
        public bool MeteringOverproof_NO_2
        {
            get { return _MeteringOverproof_NO_2; }
            set
            {
                // Only a change of value goes further.
                if (_MeteringOverproof_NO_2 != value)
                {
                    if (value)
                    {
                        // Appends resource A022.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A022").ToString();
                        // Alarm_NO_1 is written by several groups, so it shows whichever of them
                        // changed last.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_1 = true;
                        // One configured scale is enough for index 0.
                        if (MicroScalePCMS.ScaleIndex.Count() > 0)
                        {
                            // Type 2 with label NO.02. A timeout on the same channel is type 1, so
                            // the two are listed and recorded separately on the same entry.
                            AlarmMassage(2, "A022", MicroScalePCMS.ScaleIndex[0], "NO.02", 2);
                        }
                    }
                    else
                    {
                        // Removes only the A022 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A022").ToString(), "");
                        // Clears the first scale's flag even if a timeout on channel 1 or 2 still
                        // holds it.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_1 = false;
                    }
                    // Stored after the flag is written.
                    _MeteringOverproof_NO_2 = value;
                    OnPropertyChanged("MeteringOverproof_NO_2");
                }
            }
        }

        /// <summary>
        /// Tolerance channel 3. (3+1)/2 = 2 and (3-1)/2 = 1 give Alarm_NO_2 and ScaleIndex[1].
        /// </summary>
        private bool _MeteringOverproof_NO_3 = false;
        /// <summary>
        /// 计量超差 NO_3
        /// </summary>
        public bool MeteringOverproof_NO_3
        {
            get { return _MeteringOverproof_NO_3; }
            set
            {
                // Transition guard.
                if (_MeteringOverproof_NO_3 != value)
                {
                    if (value)
                    {
                        // Appends resource A023.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A023").ToString();
                        // Raises the second scale's flag.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_2 = true;
                        // Needs two configured scales before ScaleIndex[1] is read.
                        if (MicroScalePCMS.ScaleIndex.Count() > 1)
                        {
                            // Type 2, label NO.03, sort 3.
                            AlarmMassage(2, "A023", MicroScalePCMS.ScaleIndex[1], "NO.03", 3);
                        }
                    }
                    else
                    {
                        // Removes the A023 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A023").ToString(), "");
                        // Lowers Alarm_NO_2 for every alarm that shares it.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_2 = false;
                    }
                    // Field stored after the side effects.
                    _MeteringOverproof_NO_3 = value;
                    OnPropertyChanged("MeteringOverproof_NO_3");
                }
            }
        }

        /// <summary>
        /// Tolerance channel 4. (4+1)/2 = 2 and (4-1)/2 = 1, so it is the partner of channel 3.
        /// </summary>
        private bool _MeteringOverproof_NO_4 = false;
        /// <summary>
        /// 计量超差 NO_4
        /// </summary>
        public bool MeteringOverproof_NO_4
        {
            get { return _MeteringOverproof_NO_4; }
            set
            {
                // No work unless the value changes.
                if (_MeteringOverproof_NO_4 != value)
                {
                    if (value)
                    {
                        // Resource A024 is appended.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A024").ToString();
                        // May already be true from channel 3 or a timeout on channel 3 or 4.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_2 = true;
                        // Same guard as tolerance channel 3.
                        if (MicroScalePCMS.ScaleIndex.Count() > 1)
                        {
                            // Recorded as type 2, NO.04, sort 4.
                            AlarmMassage(2, "A024", MicroScalePCMS.ScaleIndex[1], "NO.04", 4);
                        }
                    }
                    else
                    {
                        // Only this channel's text is removed.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A024").ToString(), "");
                        // Clears the second scale's flag.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_2 = false;
                    }
                    // Stored last.
                    _MeteringOverproof_NO_4 = value;
                    OnPropertyChanged("MeteringOverproof_NO_4");
                }
            }
        }

        /// <summary>
        /// Tolerance channel 5 maps to Alarm_NO_3 and ScaleIndex[2], since (5+1)/2 = 3 and (5-1)/2
        /// = 2.
        /// </summary>
        private bool _MeteringOverproof_NO_5 = false;
        /// <summary>
        /// 计量超差 NO_5
        /// </summary>
        public bool MeteringOverproof_NO_5
        {
            get { return _MeteringOverproof_NO_5; }
            set
            {
                // Transition guard.
                if (_MeteringOverproof_NO_5 != value)
                {
                    if (value)
                    {
                        // Appends resource A025.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A025").ToString();
                        // Raises the third scale's flag.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_3 = true;
                        // Three configured scales are required.
                        if (MicroScalePCMS.ScaleIndex.Count() > 2)
                        {
                            // Type 2, label NO.05, sort 5.
                            AlarmMassage(2, "A025", MicroScalePCMS.ScaleIndex[2], "NO.05", 5);
                        }
                    }
                    else
                    {
                        // Removes the A025 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A025").ToString(), "");
                        // Lowers Alarm_NO_3.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_3 = false;
                    }
                    // Stored after the flag.
                    _MeteringOverproof_NO_5 = value;
                    OnPropertyChanged("MeteringOverproof_NO_5");
                }
            }
        }

        /// <summary>
        /// Tolerance channel 6, partner of channel 5 on Alarm_NO_3 and ScaleIndex[2].
        /// </summary>
        private bool _MeteringOverproof_NO_6 = false;
        /// <summary>
        /// 计量超差 NO_6
        /// </summary>
        public bool MeteringOverproof_NO_6
        {
            get { return _MeteringOverproof_NO_6; }
            set
            {
                // Acts on a change only.
                if (_MeteringOverproof_NO_6 != value)
                {
                    if (value)
                    {
                        // Resource A026 is appended.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A026").ToString();
                        // May already be set by channel 5.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_3 = true;
                        // Same three-scale guard.
                        if (MicroScalePCMS.ScaleIndex.Count() > 2)
                        {
                            // Label NO.06, sort 6.
                            AlarmMassage(2, "A026", MicroScalePCMS.ScaleIndex[2], "NO.06", 6);
                        }
                    }
                    else
                    {
                        // Only the A026 text is removed.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A026").ToString(), "");
                        // Clears the third scale's flag for all alarms that share it.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_3 = false;
                    }
                    // Field stored after the side effects.
                    _MeteringOverproof_NO_6 = value;
                    OnPropertyChanged("MeteringOverproof_NO_6");
                }
            }
        }

        /// <summary>
        /// Tolerance channel 7. (7+1)/2 = 4 and (7-1)/2 = 3 give Alarm_NO_4 and ScaleIndex[3].
        /// </summary>
        private bool _MeteringOverproof_NO_7 = false;
        /// <summary>
        /// 计量超差 NO_7
        /// </summary>
        public bool MeteringOverproof_NO_7
        {
            get { return _MeteringOverproof_NO_7; }
            set
            {
                // Transition guard.
                if (_MeteringOverproof_NO_7 != value)
                {
                    if (value)
                    {
                        // Appends resource A027.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A027").ToString();
                        // Raises the fourth scale's flag.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_4 = true;
                        // Four configured scales are needed.
                        if (MicroScalePCMS.ScaleIndex.Count() > 3)
                        {
                            // Type 2, NO.07, sort 7.
                            AlarmMassage(2, "A027", MicroScalePCMS.ScaleIndex[3], "NO.07", 7);
                        }
                    }
                    else
                    {
                        // Removes the A027 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A027").ToString(), "");
                        // Lowers Alarm_NO_4.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_4 = false;
                    }
                    // Stored after the flag.
                    _MeteringOverproof_NO_7 = value;
                    OnPropertyChanged("MeteringOverproof_NO_7");
                }
            }
        }

        /// <summary>
        /// Tolerance channel 8, partner of channel 7 on Alarm_NO_4 and ScaleIndex[3].
        /// </summary>
        private bool _MeteringOverproof_NO_8 = false;
        /// <summary>
        /// 计量超差 NO_8
        /// </summary>
        public bool MeteringOverproof_NO_8
        {
            get { return _MeteringOverproof_NO_8; }
            set
            {
                // Repeated values are ignored.
                if (_MeteringOverproof_NO_8 != value)
                {
                    if (value)
                    {
                        // Resource A028 is appended.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A028").ToString();
                        // May already be true from channel 7.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_4 = true;
                        // Same guard as channel 7.
                        if (MicroScalePCMS.ScaleIndex.Count() > 3)
                        {
                            // Label NO.08, sort 8.
                            AlarmMassage(2, "A028", MicroScalePCMS.ScaleIndex[3], "NO.08", 8);
                        }
                    }
                    else
                    {
                        // Only this channel's text is removed.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A028").ToString(), "");
                        // Clears the fourth scale's flag.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_4 = false;
                    }
                    // Stored last.
                    _MeteringOverproof_NO_8 = value;
                    OnPropertyChanged("MeteringOverproof_NO_8");
                }
            }
        }

        /// <summary>
        /// Tolerance channel 9. (9+1)/2 = 5 and (9-1)/2 = 4 give Alarm_NO_5 and ScaleIndex[4].
        /// </summary>
        private bool _MeteringOverproof_NO_9 = false;
        /// <summary>
        /// 计量超差 NO_9
        /// </summary>
        public bool MeteringOverproof_NO_9
        {
            get { return _MeteringOverproof_NO_9; }
            set
            {
                // Transition guard.
                if (_MeteringOverproof_NO_9 != value)
                {
                    if (value)
                    {
                        // Appends resource A029.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A029").ToString();
                        // Raises the fifth scale's flag.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_5 = true;
                        // Five configured scales are required.
                        if (MicroScalePCMS.ScaleIndex.Count() > 4)
                        {
                            // Type 2, NO.09, sort 9.
                            AlarmMassage(2, "A029", MicroScalePCMS.ScaleIndex[4], "NO.09", 9);
                        }
                    }
                    else
                    {
                        // Removes the A029 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A029").ToString(), "");
                        // Lowers Alarm_NO_5.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_5 = false;
                    }
                    // Stored after the flag.
                    _MeteringOverproof_NO_9 = value;
                    OnPropertyChanged("MeteringOverproof_NO_9");
                }
            }
        }

        /// <summary>
        /// Tolerance channel 10, partner of channel 9 on Alarm_NO_5 and ScaleIndex[4].
        /// </summary>
        private bool _MeteringOverproof_NO_10 = false;
        /// <summary>
        /// 计量超差 NO_10
        /// </summary>
        public bool MeteringOverproof_NO_10
        {
            get { return _MeteringOverproof_NO_10; }
            set
            {
                // Acts on a change only.
                if (_MeteringOverproof_NO_10 != value)
                {
                    if (value)
                    {
                        // Resource A030 is appended.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A030").ToString();
                        // May already be set by channel 9.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_5 = true;
                        // Same five-scale guard.
                        if (MicroScalePCMS.ScaleIndex.Count() > 4)
                        {
                            // Label NO.10, sort 10.
                            AlarmMassage(2, "A030", MicroScalePCMS.ScaleIndex[4], "NO.10", 10);
                        }
                    }
                    else
                    {
                        // Only the A030 text is removed.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A030").ToString(), "");
                        // Clears the fifth scale's flag.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_5 = false;
                    }
                    // Stored after the side effects.
                    _MeteringOverproof_NO_10 = value;
                    OnPropertyChanged("MeteringOverproof_NO_10");
                }
            }
        }

        /// <summary>
        /// Tolerance channel 11. (11+1)/2 = 6 and (11-1)/2 = 5 give Alarm_NO_6 and ScaleIndex[5].
        /// </summary>
        private bool _MeteringOverproof_NO_11 = false;
        /// <summary>
        /// 计量超差 NO_11
        /// </summary>
        public bool MeteringOverproof_NO_11
        {
            get { return _MeteringOverproof_NO_11; }
            set
            {
                // Transition guard.
                if (_MeteringOverproof_NO_11 != value)
                {
                    if (value)
                    {
                        // Appends resource A031.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A031").ToString();
                        // Raises the sixth scale's flag.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_6 = true;
                        // Six configured scales are needed.
                        if (MicroScalePCMS.ScaleIndex.Count() > 5)
                        {
                            // Type 2, NO.11, sort 11.
                            AlarmMassage(2, "A031", MicroScalePCMS.ScaleIndex[5], "NO.11", 11);
                        }
                    }
                    else
                    {
                        // Removes the A031 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A031").ToString(), "");
                        // Lowers Alarm_NO_6.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_6 = false;
                    }
                    // Stored after the flag.
                    _MeteringOverproof_NO_11 = value;
                    OnPropertyChanged("MeteringOverproof_NO_11");
                }
            }
        }

        /// <summary>
        /// Tolerance channel 12, partner of channel 11 on Alarm_NO_6 and ScaleIndex[5].
        /// </summary>
        private bool _MeteringOverproof_NO_12 = false;
        /// <summary>
        /// 计量超差 NO_12
        /// </summary>
        public bool MeteringOverproof_NO_12
        {
            get { return _MeteringOverproof_NO_12; }
            set
            {
                // Repeated values do nothing.
                if (_MeteringOverproof_NO_12 != value)
                {
                    if (value)
                    {
                        // Resource A032 is appended.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A032").ToString();
                        // May already be true from channel 11.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_6 = true;
                        // Same guard as channel 11.
                        if (MicroScalePCMS.ScaleIndex.Count() > 5)
                        {
                            // Label NO.12, sort 12.
                            AlarmMassage(2, "A032", MicroScalePCMS.ScaleIndex[5], "NO.12", 12);
                        }
                    }
                    else
                    {
                        // Only the A032 text is removed.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A032").ToString(), "");
                        // Clears the sixth scale's flag.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_6 = false;
                    }
                    // Stored last.
                    _MeteringOverproof_NO_12 = value;
                    OnPropertyChanged("MeteringOverproof_NO_12");
                }
            }
        }

        /// <summary>
        /// Tolerance channel 13. (13+1)/2 = 7 and (13-1)/2 = 6 give Alarm_NO_7 and ScaleIndex[6].
        /// </summary>
        private bool _MeteringOverproof_NO_13 = false;
        /// <summary>
        /// 计量超差 NO_13
        /// </summary>
        public bool MeteringOverproof_NO_13
        {
            get { return _MeteringOverproof_NO_13; }
            set
            {
                // Transition guard.
                if (_MeteringOverproof_NO_13 != value)
                {
                    if (value)
                    {
                        // Appends resource A033.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A033").ToString();
                        // Raises the seventh scale's flag.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_7 = true;
                        // Seven configured scales are required.
                        if (MicroScalePCMS.ScaleIndex.Count() > 6)
                        {
                            // Type 2, NO.13, sort 13.
                            AlarmMassage(2, "A033", MicroScalePCMS.ScaleIndex[6], "NO.13", 13);
                        }
                    }
                    else
                    {
                        // Removes the A033 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A033").ToString(), "");
                        // Lowers Alarm_NO_7.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_7 = false;
                    }
                    // Stored after the flag.
                    _MeteringOverproof_NO_13 = value;
                    OnPropertyChanged("MeteringOverproof_NO_13");
                }
            }
        }

        /// <summary>
        /// Tolerance channel 14, partner of channel 13 on Alarm_NO_7 and ScaleIndex[6].
        /// </summary>
        private bool _MeteringOverproof_NO_14 = false;
        /// <summary>
        /// 计量超差 NO_14
        /// </summary>
        public bool MeteringOverproof_NO_14
        {
            get { return _MeteringOverproof_NO_14; }
            set
            {
                // Acts on a change only.
                if (_MeteringOverproof_NO_14 != value)
                {
                    if (value)
                    {
                        // Resource A034 is appended.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A034").ToString();
                        // May already be set by channel 13.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_7 = true;
                        // Same seven-scale guard.
                        if (MicroScalePCMS.ScaleIndex.Count() > 6)
                        {
                            // Label NO.14, sort 14.
                            AlarmMassage(2, "A034", MicroScalePCMS.ScaleIndex[6], "NO.14", 14);
                        }
                    }
                    else
                    {
                        // Only the A034 text is removed.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A034").ToString(), "");
                        // Clears the seventh scale's flag.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_7 = false;
                    }
                    // Stored after the side effects.
                    _MeteringOverproof_NO_14 = value;
                    OnPropertyChanged("MeteringOverproof_NO_14");
                }
            }
        }

        /// <summary>
        /// Tolerance channel 15. (15+1)/2 = 8 and (15-1)/2 = 7 give Alarm_NO_8 and ScaleIndex[7].
        /// </summary>
        private bool _MeteringOverproof_NO_15 = false;
        /// <summary>
        /// 计量超差 NO_15
        /// </summary>
        public bool MeteringOverproof_NO_15
        {
            get { return _MeteringOverproof_NO_15; }
            set
            {
                // Transition guard.
                if (_MeteringOverproof_NO_15 != value)
                {
                    if (value)
                    {
                        // Appends resource A035.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A035").ToString();
                        // Raises the eighth scale's flag.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_8 = true;
                        // Eight configured scales are needed.
                        if (MicroScalePCMS.ScaleIndex.Count() > 7)
                        {
                            // Type 2, NO.15, sort 15.
                            AlarmMassage(2, "A035", MicroScalePCMS.ScaleIndex[7], "NO.15", 15);
                        }
                    }
                    else
                    {
                        // Removes the A035 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A035").ToString(), "");
                        // Lowers Alarm_NO_8.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_8 = false;
                    }
                    // Stored after the flag.
                    _MeteringOverproof_NO_15 = value;
                    OnPropertyChanged("MeteringOverproof_NO_15");
                }
            }
        }

        /// <summary>
        /// Tolerance channel 16, partner of channel 15 on Alarm_NO_8 and ScaleIndex[7].
        /// </summary>
        private bool _MeteringOverproof_NO_16 = false;
        /// <summary>
        /// 计量超差 NO_16
        /// </summary>
        public bool MeteringOverproof_NO_16
        {
            get { return _MeteringOverproof_NO_16; }
            set
            {
                // Repeated values are ignored.
                if (_MeteringOverproof_NO_16 != value)
                {
                    if (value)
                    {
                        // Resource A036 is appended.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A036").ToString();
                        // May already be true from channel 15.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_8 = true;
                        // Same guard as channel 15.
                        if (MicroScalePCMS.ScaleIndex.Count() > 7)
                        {
                            // Label NO.16, sort 16.
                            AlarmMassage(2, "A036", MicroScalePCMS.ScaleIndex[7], "NO.16", 16);
                        }
                    }
                    else
                    {
                        // Only the A036 text is removed.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A036").ToString(), "");
                        // Clears the eighth scale's flag.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_8 = false;
                    }
                    // Stored last.
                    _MeteringOverproof_NO_16 = value;
                    OnPropertyChanged("MeteringOverproof_NO_16");
                }
            }
        }

        /// <summary>
        /// Tolerance channel 17. (17+1)/2 = 9 and (17-1)/2 = 8 give Alarm_NO_9 and ScaleIndex[8].
        /// </summary>
        private bool _MeteringOverproof_NO_17 = false;
        /// <summary>
        /// 计量超差 NO_17
        /// </summary>
        public bool MeteringOverproof_NO_17
        {
            get { return _MeteringOverproof_NO_17; }
            set
            {
                // Transition guard.
                if (_MeteringOverproof_NO_17 != value)
                {
                    if (value)
                    {
                        // Appends resource A037.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A037").ToString();
                        // Raises the ninth scale's flag.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_9 = true;
                        // Nine configured scales are required.
                        if (MicroScalePCMS.ScaleIndex.Count() > 8)
                        {
                            // Type 2, NO.17, sort 17.
                            AlarmMassage(2, "A037", MicroScalePCMS.ScaleIndex[8], "NO.17", 17);
                        }
                    }
                    else
                    {
                        // Removes the A037 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A037").ToString(), "");
                        // Lowers Alarm_NO_9.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_9 = false;
                    }
                    // Stored after the flag.
                    _MeteringOverproof_NO_17 = value;
                    OnPropertyChanged("MeteringOverproof_NO_17");
                }
            }
        }

        /// <summary>
        /// Tolerance channel 18, partner of channel 17 on Alarm_NO_9 and ScaleIndex[8].
        /// </summary>
        private bool _MeteringOverproof_NO_18 = false;
        /// <summary>
        /// 计量超差 NO_18
        /// </summary>
        public bool MeteringOverproof_NO_18
        {
            get { return _MeteringOverproof_NO_18; }
            set
            {
                // Acts on a change only.
                if (_MeteringOverproof_NO_18 != value)
                {
                    if (value)
                    {
                        // Resource A038 is appended.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A038").ToString();
                        // May already be set by channel 17.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_9 = true;
                        // Same nine-scale guard.
                        if (MicroScalePCMS.ScaleIndex.Count() > 8)
                        {
                            // Label NO.18, sort 18.
                            AlarmMassage(2, "A038", MicroScalePCMS.ScaleIndex[8], "NO.18", 18);
                        }
                    }
                    else
                    {
                        // Only the A038 text is removed.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A038").ToString(), "");
                        // Clears the ninth scale's flag.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_9 = false;
                    }
                    // Stored after the side effects.
                    _MeteringOverproof_NO_18 = value;
                    OnPropertyChanged("MeteringOverproof_NO_18");
                }
            }
        }

        /// <summary>
        /// Tolerance channel 19. (19+1)/2 = 10 and (19-1)/2 = 9 give Alarm_NO_10 and ScaleIndex[9].
        /// </summary>
        private bool _MeteringOverproof_NO_19 = false;
        /// <summary>
        /// 计量超差 NO_19
        /// </summary>
        public bool MeteringOverproof_NO_19
        {
            get { return _MeteringOverproof_NO_19; }
            set
            {
                // Transition guard.
                if (_MeteringOverproof_NO_19 != value)
                {
                    if (value)
                    {
                        // Appends resource A039.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A039").ToString();
                        // Raises the tenth scale's flag.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_10 = true;
                        // Ten configured scales are needed before index 9 is read.
                        if (MicroScalePCMS.ScaleIndex.Count() > 9)
                        {
                            // Type 2, NO.19, sort 19.
                            AlarmMassage(2, "A039", MicroScalePCMS.ScaleIndex[9], "NO.19", 19);
                        }
                    }
                    else
                    {
                        // Removes the A039 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A039").ToString(), "");
                        // Lowers Alarm_NO_10.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_10 = false;
                    }
                    // Stored after the flag.
                    _MeteringOverproof_NO_19 = value;
                    OnPropertyChanged("MeteringOverproof_NO_19");
                }
            }
        }

        /// <summary>
        /// Last tolerance channel, partner of channel 19 on Alarm_NO_10 and ScaleIndex[9].
        /// </summary>
        private bool _MeteringOverproof_NO_20 = false;
        /// <summary>
        /// 计量超差 NO_20
        /// </summary>
        public bool MeteringOverproof_NO_20
        {
            get { return _MeteringOverproof_NO_20; }
            set
            {
                // Repeated values do nothing.
                if (_MeteringOverproof_NO_20 != value)
                {
                    if (value)
                    {
                        // Resource A040 closes the A021 to A040 range of the tolerance keys.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A040").ToString();
                        // May already be true from channel 19.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_10 = true;
                        // Same ten-scale guard as channel 19.
                        if (MicroScalePCMS.ScaleIndex.Count() > 9)
                        {
                            // Label NO.20, sort 20.
                            AlarmMassage(2, "A040", MicroScalePCMS.ScaleIndex[9], "NO.20", 20);
                        }
                    }
                    else
                    {
                        // Only the A040 text is removed.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A040").ToString(), "");
                        // Clears the tenth scale's flag.
                        SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_10 = false;
                    }
                    // Stored last.
                    _MeteringOverproof_NO_20 = value;
                    // Notifies under the literal property name.
                    OnPropertyChanged("MeteringOverproof_NO_20");
                }
            }
        }


        /// <summary>
        /// Backing state for the empty-barrel weighing failure. Its rising edge is the only one in
        /// this class that changes the scheduling queue and work commands.
        /// </summary>
        private bool _FailureBarrel = false;
        /// <summary>
        /// 空桶称重失败
        /// </summary>
        public bool FailureBarrel
        {
            get { return _FailureBarrel; }
            set
            {
                // The rollback runs once per rise. A signal that stays true does not take back
                // further batches.
                if (_FailureBarrel != value)
                {
                    // Rising edge. The text is appended first, so it shows even if no scale is
                    // configured.
                    if (value)
                    {
                        // A failed empty-barrel weighing is an ordinary alarm, but it also rolls
                        // the queue back before it is recorded.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A071").ToString();
                        // The rollback and the record both need at least one configured scale.
                        // With none, only the text and the flag change, and the queue is left as
                        // it is.
                        if (MicroScalePCMS.ScaleIndex.Count() > 0)
                        {
                            // The rollback runs before AlarmMassage, so the record already carries
                            // the batch value reset to 0 on the last queue entry. AlarmMassage
                            // itself reads entry 0, which is the same entry only when the queue
                            // holds one item.
                            FristBarrelWeightCheckingOverproof();
                            // Type 0 with an empty channel is never added to a channel list, but
                            // the pair (0, "") is still checked for duplicates on entry 0.
                            AlarmMassage(0, "A071", 0, "", 1);
                        }
                    }
                    else
                    {
                        // Falling edge. It removes the A071 text but does not undo the rollback
                        // done on the rise.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A071").ToString(), "");
                    }
                    // The empty-barrel failure is shown on the first scale's flag.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_1 = value;
                    // Stored after the flag, so a throw from FindResource above leaves the field
                    // unchanged and the rollback can run again on the next write.
                    _FailureBarrel = value;
                    // Notifies after the queue has been updated.
                    OnPropertyChanged("FailureBarrel");
                }
            }
        }
        #endregion

        #region 称重超差
        /// <summary>
        /// Backing state for weighing tolerance channel 1. This group uses resource keys A041 to
        /// A050 and record type 3.
        /// </summary>
        private bool _WeightCheckingOverproof_NO_1 = false;
        /// <summary>
        /// 称重超差 NO_1
        /// </summary>
        public bool WeightCheckingOverproof_NO_1
        {
            get { return _WeightCheckingOverproof_NO_1; }
            set
            {
                // Transition guard. Repeated values are ignored.
                if (_WeightCheckingOverproof_NO_1 != value)
                {
                    // Rising edge. The text is appended and a record is attempted, and the flag
                    // below follows the value on both edges.
                    if (value)
                    {
                        // Appends resource A041.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A041").ToString();
                        if (MicroScalePCMS.ScaleIndex.Count() > 0)
                        {
                            // Weighing tolerance channels are one-to-one: NO_n uses
                            // ScaleIndex[n-1] and Alarm_NO_n, unlike the paired metering channels.
                            AlarmMassage(3, "A041", MicroScalePCMS.ScaleIndex[0], "NO.01", 1);
                        }
                    }
                    else
                    {
                        // Falling edge. Only the A041 text is removed.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A041").ToString(), "");
                    }
                    // The flag mirrors the new value on both edges.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_1 = value;
                    // Stored after the flag write.
                    _WeightCheckingOverproof_NO_1 = value;
                    // Notifies under the literal name.
                    OnPropertyChanged("WeightCheckingOverproof_NO_1");
                }
            }
        }

        /// <summary>
        /// Weighing channel 2 uses ScaleIndex[1] and Alarm_NO_2, while metering channel 2 uses
        /// ScaleIndex[0] and Alarm_NO_1. The same NO.02 label therefore refers to different scales
        /// in the two groups.
        /// </summary>
        private bool _WeightCheckingOverproof_NO_2 = false;
        /// <summary>
        /// 称重超差 NO_2
        /// </summary>
        public bool WeightCheckingOverproof_NO_2
        {
            get { return _WeightCheckingOverproof_NO_2; }
            set
            {
                // Transition guard.
                if (_WeightCheckingOverproof_NO_2 != value)
                {
                    if (value)
                    {
                        // Appends resource A042.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A042").ToString();
                        // Needs two configured scales before ScaleIndex[1] is read.
                        if (MicroScalePCMS.ScaleIndex.Count() > 1)
                        {
                            // Unlike NO.01, the pair (3, NO.02) is added to the entry's list, so a
                            // second rise on the same entry writes no new record.
                            AlarmMassage(3, "A042", MicroScalePCMS.ScaleIndex[1], "NO.02", 2);
                        }
                    }
                    else
                    {
                        // Removes the A042 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A042").ToString(), "");
                    }
                    // Alarm_NO_2 is also written by metering channels 3 and 4, so clearing it here
                    // lowers their indication as well.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_2 = value;
                    // Stored after the flag.
                    _WeightCheckingOverproof_NO_2 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_2");
                }
            }
        }

        /// <summary>
        /// Weighing channel 3 maps to ScaleIndex[2] and Alarm_NO_3.
        /// </summary>
        private bool _WeightCheckingOverproof_NO_3 = false;
        /// <summary>
        /// 称重超差 NO_3
        /// </summary>
        public bool WeightCheckingOverproof_NO_3
        {
            get { return _WeightCheckingOverproof_NO_3; }
            set
            {
                // Acts on a change only.
                if (_WeightCheckingOverproof_NO_3 != value)
                {
                    if (value)
                    {
                        // Appends resource A043.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A043").ToString();
                        // Three configured scales are required.
                        if (MicroScalePCMS.ScaleIndex.Count() > 2)
                        {
                            // Type 3, NO.03, sort 3.
                            AlarmMassage(3, "A043", MicroScalePCMS.ScaleIndex[2], "NO.03", 3);
                        }
                    }
                    else
                    {
                        // Only the A043 text is removed.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A043").ToString(), "");
                    }
                    // Shared with metering channels 5 and 6.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_3 = value;
                    // Stored last.
                    _WeightCheckingOverproof_NO_3 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_3");
                }
            }
        }

        /// <summary>
        /// Weighing channel 4 maps to ScaleIndex[3] and Alarm_NO_4.
        /// </summary>
        private bool _WeightCheckingOverproof_NO_4 = false;
        /// <summary>
        /// 称重超差 NO_4
        /// </summary>
        public bool WeightCheckingOverproof_NO_4
        {
            get { return _WeightCheckingOverproof_NO_4; }
            set
            {
                // Transition guard.
                if (_WeightCheckingOverproof_NO_4 != value)
                {
                    if (value)
                    {
                        // Appends resource A044.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A044").ToString();
                        // Four configured scales are needed.
                        if (MicroScalePCMS.ScaleIndex.Count() > 3)
                        {
                            // Type 3, NO.04, sort 4.
                            AlarmMassage(3, "A044", MicroScalePCMS.ScaleIndex[3], "NO.04", 4);
                        }
                    }
                    else
                    {
                        // Removes the A044 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A044").ToString(), "");
                    }
                    // Shared with metering channels 7 and 8.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_4 = value;
                    _WeightCheckingOverproof_NO_4 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_4");
                }
            }
        }

        /// <summary>
        /// Weighing channel 5 maps to ScaleIndex[4] and Alarm_NO_5.
        /// </summary>
        private bool _WeightCheckingOverproof_NO_5 = false;
        /// <summary>
        /// 称重超差 NO_5
        /// </summary>
        public bool WeightCheckingOverproof_NO_5
        {
            get { return _WeightCheckingOverproof_NO_5; }
            set
            {
                // Repeated values do nothing.
                if (_WeightCheckingOverproof_NO_5 != value)
                {
                    if (value)
                    {
                        // Appends resource A045.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A045").ToString();
                        // Five configured scales are required.
                        if (MicroScalePCMS.ScaleIndex.Count() > 4)
                        {
                            // Type 3, NO.05, sort 5.
                            AlarmMassage(3, "A045", MicroScalePCMS.ScaleIndex[4], "NO.05", 5);
                        }
                    }
                    else
                    {
                        // Only the A045 text is removed.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A045").ToString(), "");
                    }
                    // Shared with metering channels 9 and 10.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_5 = value;
                    _WeightCheckingOverproof_NO_5 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_5");
                }
            }
        }

        /// <summary>
        /// Weighing channel 6 maps to ScaleIndex[5] and Alarm_NO_6.
        /// </summary>
        private bool _WeightCheckingOverproof_NO_6 = false;
        /// <summary>
        /// 称重超差 NO_6
        /// </summary>
        public bool WeightCheckingOverproof_NO_6
        {
            get { return _WeightCheckingOverproof_NO_6; }
            set
            {
                // Transition guard.
                if (_WeightCheckingOverproof_NO_6 != value)
                {
                    if (value)
                    {
                        // Appends resource A046.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A046").ToString();
                        // Six configured scales are needed.
                        if (MicroScalePCMS.ScaleIndex.Count() > 5)
                        {
                            // Type 3, NO.06, sort 6.
                            AlarmMassage(3, "A046", MicroScalePCMS.ScaleIndex[5], "NO.06", 6);
                        }
                    }
                    else
                    {
                        // Removes the A046 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A046").ToString(), "");
                    }
                    // Shared with metering channels 11 and 12.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_6 = value;
                    _WeightCheckingOverproof_NO_6 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_6");
                }
            }
        }

        /// <summary>
        /// Weighing channel 7 maps to ScaleIndex[6] and Alarm_NO_7.
        /// </summary>
        private bool _WeightCheckingOverproof_NO_7 = false;
        /// <summary>
        /// 称重超差 NO_7
        /// </summary>
        public bool WeightCheckingOverproof_NO_7
        {
            get { return _WeightCheckingOverproof_NO_7; }
            set
            {
                // Acts on a change only.
                if (_WeightCheckingOverproof_NO_7 != value)
                {
                    if (value)
                    {
                        // Appends resource A047.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A047").ToString();
                        // Seven configured scales are required.
                        if (MicroScalePCMS.ScaleIndex.Count() > 6)
                        {
                            // Type 3, NO.07, sort 7.
                            AlarmMassage(3, "A047", MicroScalePCMS.ScaleIndex[6], "NO.07", 7);
                        }
                    }
                    else
                    {
                        // Only the A047 text is removed.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A047").ToString(), "");
                    }
                    // Shared with metering channels 13 and 14.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_7 = value;
                    _WeightCheckingOverproof_NO_7 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_7");
                }
            }
        }

        /// <summary>
        /// Weighing channel 8 maps to ScaleIndex[7] and Alarm_NO_8.
        /// </summary>
        private bool _WeightCheckingOverproof_NO_8 = false;
        /// <summary>
        /// 称重超差 NO_8
        /// </summary>
        public bool WeightCheckingOverproof_NO_8
        {
            get { return _WeightCheckingOverproof_NO_8; }
            set
            {
                // Transition guard.
                if (_WeightCheckingOverproof_NO_8 != value)
                {
                    if (value)
                    {
                        // Appends resource A048.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A048").ToString();
                        // Eight configured scales are needed.
                        if (MicroScalePCMS.ScaleIndex.Count() > 7)
                        {
                            // Type 3, NO.08, sort 8.
                            AlarmMassage(3, "A048", MicroScalePCMS.ScaleIndex[7], "NO.08", 8);
                        }
                    }
                    else
                    {
                        // Removes the A048 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A048").ToString(), "");
                    }
                    // Shared with metering channels 15 and 16.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_8 = value;
                    _WeightCheckingOverproof_NO_8 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_8");
                }
            }
        }

        /// <summary>
        /// Weighing channel 9 maps to ScaleIndex[8] and Alarm_NO_9.
        /// </summary>
        private bool _WeightCheckingOverproof_NO_9 = false;
        /// <summary>
        /// 称重超差 NO_9
        /// </summary>
        public bool WeightCheckingOverproof_NO_9
        {
            get { return _WeightCheckingOverproof_NO_9; }
            set
            {
                // Repeated values are ignored.
                if (_WeightCheckingOverproof_NO_9 != value)
                {
                    if (value)
                    {
                        // Appends resource A049.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A049").ToString();
                        // Nine configured scales are required.
                        if (MicroScalePCMS.ScaleIndex.Count() > 8)
                        {
                            // Type 3, NO.09, sort 9.
                            AlarmMassage(3, "A049", MicroScalePCMS.ScaleIndex[8], "NO.09", 9);
                        }
                    }
                    else
                    {
                        // Only the A049 text is removed.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A049").ToString(), "");
                    }
                    // Shared with metering channels 17 and 18.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_9 = value;
                    _WeightCheckingOverproof_NO_9 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_9");
                }
            }
        }

        /// <summary>
        /// Last weighing channel, mapped to ScaleIndex[9] and Alarm_NO_10.
        /// </summary>
        private bool _WeightCheckingOverproof_NO_10 = false;
        /// <summary>
        /// 称重超差 NO_10
        /// </summary>
        public bool WeightCheckingOverproof_NO_10
        {
            get { return _WeightCheckingOverproof_NO_10; }
            set
            {
                // Transition guard.
                if (_WeightCheckingOverproof_NO_10 != value)
                {
                    if (value)
                    {
                        // Appends resource A050.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A050").ToString();
                        // Ten configured scales are needed.
                        if (MicroScalePCMS.ScaleIndex.Count() > 9)
                        {
                            // Type 3, NO.10, sort 10.
                            AlarmMassage(3, "A050", MicroScalePCMS.ScaleIndex[9], "NO.10", 10);
                        }
                    }
                    else
                    {
                        // Removes the A050 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A050").ToString(), "");
                    }
                    // Shared with metering channels 19 and 20.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_10 = value;
                    // Stored after the flag.
                    _WeightCheckingOverproof_NO_10 = value;
                    // Notifies under the literal name.
                    OnPropertyChanged("WeightCheckingOverproof_NO_10");
                }
            }
        }
        #endregion

        #endregion

        #region 重要报警
        /// <summary>
        /// 重要报警消息
        /// </summary>
        private string _ImportantMassage = "";
        /// <summary>
        /// Text built from the important alarms. It is regenerated rather than edited, so removing
        /// a key from ImportantAlarm and then assigning any value is enough to drop that text.
        /// </summary>
        public string ImportantMassage
        {
            get { return _ImportantMassage; }
            // Reads the ImportantAlarm of the instance it is called on. The alarm setters always
            // call it on the shared MachineAlarm, so that instance's dictionary is used.
            set
            {
                // The incoming value is ignored. The text is always rebuilt from the values in
                // ImportantAlarm, so callers assign "" only to trigger the rebuild. The result is
                // the important texts joined with no separator, in the dictionary's enumeration
                // order.
                _ImportantMassage = string.Join("", ImportantAlarm.Values);
                // Important texts always come before the ordinary ones. For example, important
                // "E-stop;" with ordinary "Timeout 3;" shows "E-stop;Timeout 3;".
                SystemClass.RealTimeValueMS.MachineAlarm.ShowErrorMassage = _ImportantMassage + SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage;
                // Raised after ShowErrorMassage is refreshed, so both bindings see the new
                // important text in the same pass.
                OnPropertyChanged("ImportantMassage");
            }
        }

        #region 电机过载 *
        /// <summary>
        /// Backing state for motor overload 1. Motor overloads map one-to-one with scales and use
        /// resource keys A051 to A060 with record type 4.
        /// </summary>
        private bool _MotorOverload_NO_1 = false;
        /// <summary>
        /// 电机过载 NO_1
        /// </summary>
        public bool MotorOverload_NO_1
        {
            get { return _MotorOverload_NO_1; }
            set
            {
                // Transition guard. Polling the same value again does nothing.
                if (_MotorOverload_NO_1 != value)
                {
                    // Rising edge. The text is appended to the ordinary ErrorMassage, not added to
                    // ImportantAlarm.
                    if (value)
                    {
                        // Appends resource A051.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A051").ToString();
                        if (MicroScalePCMS.ScaleIndex.Count() > 0)
                        {
                            // Motor overloads are one-to-one with scales: NO_n uses
                            // ScaleIndex[n-1] and Alarm_NO_n. Even though this region is listed
                            // under important alarms, the text goes to the ordinary ErrorMassage.
                            AlarmMassage(4, "A051", MicroScalePCMS.ScaleIndex[0], "NO.01", 1);
                        }
                    }
                    else
                    {
                        // As with the other ordinary alarms, clearing one overload wipes every
                        // ordinary text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A051").ToString(), "");
                    }
                    // The flag mirrors the overload on both edges. Clearing it here lowers
                    // Alarm_NO_1 even while a metering alarm on channel 1 or 2 is still active.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_1 = value;
                    // Stored after the flag.
                    _MotorOverload_NO_1 = value;
                    // Notifies under the literal name.
                    OnPropertyChanged("MotorOverload_NO_1");
                }
            }
        }

        /// <summary>
        /// Motor overload 2 maps to ScaleIndex[1] and Alarm_NO_2.
        /// </summary>
        private bool _MotorOverload_NO_2 = false;
        /// <summary>
        /// 电机过载 NO_2
        /// </summary>
        public bool MotorOverload_NO_2
        {
            get { return _MotorOverload_NO_2; }
            set
            {
                // Acts on a change only.
                if (_MotorOverload_NO_2 != value)
                {
                    if (value)
                    {
                        // Appends resource A052.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A052").ToString();
                        // Two configured scales are needed.
                        if (MicroScalePCMS.ScaleIndex.Count() > 1)
                        {
                            // Type 4, NO.02, sort 2.
                            AlarmMassage(4, "A052", MicroScalePCMS.ScaleIndex[1], "NO.02", 2);
                        }
                    }
                    else
                    {
                        // Replace removes only the A052 text. Other ordinary alarm texts stay
                        // shown.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A052").ToString(), "");
                    }
                    // Written on both edges.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_2 = value;
                    _MotorOverload_NO_2 = value;
                    OnPropertyChanged("MotorOverload_NO_2");
                }
            }
        }

        /// <summary>
        /// Motor overload 3 maps to ScaleIndex[2] and Alarm_NO_3.
        /// </summary>
        private bool _MotorOverload_NO_3 = false;
        /// <summary>
        /// 电机过载 NO_3
        /// </summary>
        public bool MotorOverload_NO_3
        {
            get { return _MotorOverload_NO_3; }
            set
            {
                // Transition guard.
                if (_MotorOverload_NO_3 != value)
                {
                    if (value)
                    {
                        // Appends resource A053.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A053").ToString();
                        // Three configured scales are required.
                        if (MicroScalePCMS.ScaleIndex.Count() > 2)
                        {
                            // Type 4, NO.03, sort 3.
                            AlarmMassage(4, "A053", MicroScalePCMS.ScaleIndex[2], "NO.03", 3);
                        }
                    }
                    else
                    {
                        // Only the A053 text is removed.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A053").ToString(), "");
                    }
                    // Written on both edges.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_3 = value;
                    _MotorOverload_NO_3 = value;
                    OnPropertyChanged("MotorOverload_NO_3");
                }
            }
        }

        /// <summary>
        /// Motor overload 4 maps to ScaleIndex[3] and Alarm_NO_4.
        /// </summary>
        private bool _MotorOverload_NO_4 = false;
        /// <summary>
        /// 电机过载 NO_4
        /// </summary>
        public bool MotorOverload_NO_4
        {
            get { return _MotorOverload_NO_4; }
            set
            {
                // Repeated values do nothing.
                if (_MotorOverload_NO_4 != value)
                {
                    if (value)
                    {
                        // Appends resource A054.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A054").ToString();
                        // Four configured scales are needed.
                        if (MicroScalePCMS.ScaleIndex.Count() > 3)
                        {
                            // Type 4, NO.04, sort 4.
                            AlarmMassage(4, "A054", MicroScalePCMS.ScaleIndex[3], "NO.04", 4);
                        }
                    }
                    else
                    {
                        // Removes the A054 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A054").ToString(), "");
                    }
                    // Written on both edges.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_4 = value;
                    _MotorOverload_NO_4 = value;
                    OnPropertyChanged("MotorOverload_NO_4");
                }
            }
        }

        /// <summary>
        /// Motor overload 5 maps to ScaleIndex[4] and Alarm_NO_5.
        /// </summary>
        private bool _MotorOverload_NO_5 = false;
        /// <summary>
        /// 电机过载 NO_5
        /// </summary>
        public bool MotorOverload_NO_5
        {
            get { return _MotorOverload_NO_5; }
            set
            {
                // Transition guard.
                if (_MotorOverload_NO_5 != value)
                {
                    if (value)
                    {
                        // Appends resource A055.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A055").ToString();
                        // Five configured scales are required.
                        if (MicroScalePCMS.ScaleIndex.Count() > 4)
                        {
                            // Type 4, NO.05, sort 5.
                            AlarmMassage(4, "A055", MicroScalePCMS.ScaleIndex[4], "NO.05", 5);
                        }
                    }
                    else
                    {
                        // Only the A055 text is removed.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A055").ToString(), "");
                    }
                    // Written on both edges.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_5 = value;
                    _MotorOverload_NO_5 = value;
                    OnPropertyChanged("MotorOverload_NO_5");
                }
            }
        }

        /// <summary>
        /// Motor overload 6 maps to ScaleIndex[5] and Alarm_NO_6.
        /// </summary>
        private bool _MotorOverload_NO_6 = false;
        /// <summary>
        /// 电机过载 NO_6
        /// </summary>
        public bool MotorOverload_NO_6
        {
            get { return _MotorOverload_NO_6; }
            set
            {
                // Acts on a change only.
                if (_MotorOverload_NO_6 != value)
                {
                    if (value)
                    {
                        // Appends resource A056.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A056").ToString();
                        // Six configured scales are needed.
                        if (MicroScalePCMS.ScaleIndex.Count() > 5)
                        {
                            // Type 4, NO.06, sort 6.
                            AlarmMassage(4, "A056", MicroScalePCMS.ScaleIndex[5], "NO.06", 6);
                        }
                    }
                    else
                    {
                        // Removes the A056 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A056").ToString(), "");
                    }
                    // Written on both edges.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_6 = value;
                    _MotorOverload_NO_6 = value;
                    OnPropertyChanged("MotorOverload_NO_6");
                }
            }
        }

        /// <summary>
        /// Motor overload 7 maps to ScaleIndex[6] and Alarm_NO_7.
        /// </summary>
        private bool _MotorOverload_NO_7 = false;
        /// <summary>
        /// 电机过载 NO_7
        /// </summary>
        public bool MotorOverload_NO_7
        {
            get { return _MotorOverload_NO_7; }
            set
            {
                // Transition guard.
                if (_MotorOverload_NO_7 != value)
                {
                    if (value)
                    {
                        // Appends resource A057.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A057").ToString();
                        // Seven configured scales are required.
                        if (MicroScalePCMS.ScaleIndex.Count() > 6)
                        {
                            // Type 4, NO.07, sort 7.
                            AlarmMassage(4, "A057", MicroScalePCMS.ScaleIndex[6], "NO.07", 7);
                        }
                    }
                    else
                    {
                        // Only the A057 text is removed.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A057").ToString(), "");
                    }
                    // Written on both edges.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_7 = value;
                    _MotorOverload_NO_7 = value;
                    OnPropertyChanged("MotorOverload_NO_7");
                }
            }
        }

        /// <summary>
        /// Motor overload 8 maps to ScaleIndex[7] and Alarm_NO_8.
        /// </summary>
        private bool _MotorOverload_NO_8 = false;
        /// <summary>
        /// 电机过载 NO_8
        /// </summary>
        public bool MotorOverload_NO_8
        {
            get { return _MotorOverload_NO_8; }
            set
            {
                // Repeated values are ignored.
                if (_MotorOverload_NO_8 != value)
                {
                    if (value)
                    {
                        // Appends resource A058.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A058").ToString();
                        // Eight configured scales are needed.
                        if (MicroScalePCMS.ScaleIndex.Count() > 7)
                        {
                            // Type 4, NO.08, sort 8.
                            AlarmMassage(4, "A058", MicroScalePCMS.ScaleIndex[7], "NO.08", 8);
                        }
                    }
                    else
                    {
                        // Removes the A058 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A058").ToString(), "");
                    }
                    // Written on both edges.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_8 = value;
                    _MotorOverload_NO_8 = value;
                    OnPropertyChanged("MotorOverload_NO_8");
                }
            }
        }

        /// <summary>
        /// Motor overload 9 maps to ScaleIndex[8] and Alarm_NO_9.
        /// </summary>
        private bool _MotorOverload_NO_9 = false;
        /// <summary>
        /// 电机过载 NO_9
        /// </summary>
        public bool MotorOverload_NO_9
        {
            get { return _MotorOverload_NO_9; }
            set
            {
                // Transition guard.
                if (_MotorOverload_NO_9 != value)
                {
                    if (value)
                    {
                        // Appends resource A059.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A059").ToString();
                        // Nine configured scales are required.
                        if (MicroScalePCMS.ScaleIndex.Count() > 8)
                        {
                            // Type 4, NO.09, sort 9.
                            AlarmMassage(4, "A059", MicroScalePCMS.ScaleIndex[8], "NO.09", 9);
                        }
                    }
                    else
                    {
                        // Only the A059 text is removed.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A059").ToString(), "");
                    }
                    // Written on both edges.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_9 = value;
                    _MotorOverload_NO_9 = value;
                    OnPropertyChanged("MotorOverload_NO_9");
                }
            }
        }

        /// <summary>
        /// Motor overload 10 maps to ScaleIndex[9] and Alarm_NO_10.
        /// </summary>
        private bool _MotorOverload_NO_10 = false;
        /// <summary>
        /// 电机过载 NO_10
        /// </summary>
        public bool MotorOverload_NO_10
        {
            get { return _MotorOverload_NO_10; }
            set
            {
                // Acts on a change only.
                if (_MotorOverload_NO_10 != value)
                {
                    if (value)
                    {
                        // Appends resource A060.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A060").ToString();
                        // Ten configured scales are needed.
                        if (MicroScalePCMS.ScaleIndex.Count() > 9)
                        {
                            // Type 4, NO.10, sort 10.
                            AlarmMassage(4, "A060", MicroScalePCMS.ScaleIndex[9], "NO.10", 10);
                        }
                    }
                    else
                    {
                        // Removes the A060 text.
                        SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage = SystemClass.RealTimeValueMS.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A060").ToString(), "");
                    }
                    // Written on both edges.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_10 = value;
                    _MotorOverload_NO_10 = value;
                    OnPropertyChanged("MotorOverload_NO_10");
                }
            }
        }
        #endregion

        #region 异常放桶 *
        /// <summary>
        /// Backing state for abnormal barrel drop 1. This group goes into ImportantAlarm under the
        /// property name and uses resource keys A061 to A070 with record type 5.
        /// </summary>
        private bool _Abnormal_NO_1 = false;
        /// <summary>
        /// 异常放桶 NO_1
        /// </summary>
        public bool Abnormal_NO_1
        {
            get { return _Abnormal_NO_1; }
            set
            {
                // Transition guard. Only a change of value adds or removes the dictionary key.
                if (_Abnormal_NO_1 != value)
                {
                    // Rising edge. The order is add the key, rebuild the important text, then
                    // attempt the record.
                    if (value)
                    {
                        // The key check prevents the exception Dictionary.Add throws on a
                        // duplicate key if the flag is raised again after a reset of the backing
                        // field.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_1"))
                        {
                            // The key is the property name and the value is the resource text. The
                            // rebuilt text shows it in the dictionary's order, not by channel
                            // number.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_1", System.Windows.Application.Current.FindResource("A061").ToString());
                        }
                        // Assigning "" rebuilds the important text from the dictionary, as the
                        // setter ignores the value.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // The record needs one configured scale, but the important text is already
                        // shown before this check.
                        if (MicroScalePCMS.ScaleIndex.Count() > 0)
                        {
                            // Abnormal barrel drops use type 5 and map one-to-one: NO_n uses
                            // ScaleIndex[n-1] and Alarm_NO_n.
                            AlarmMassage(5, "A061", MicroScalePCMS.ScaleIndex[0], "NO.01", 1);
                        }
                    }
                    else
                    {
                        // Removal is guarded, so clearing an alarm that was never added does
                        // nothing.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_1"))
                        {
                            // Once the key is gone, the rebuild below leaves out this text.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_1");
                        }

                        // The rebuild after removal drops only this alarm's text. Other important
                        // alarms stay shown.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Mirrors the value on both edges, sharing Alarm_NO_1 with metering channels 1
                    // and 2 and the other first-scale alarms.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_1 = value;
                    // Stored after the flag.
                    _Abnormal_NO_1 = value;
                    // Notifies under the literal name.
                    OnPropertyChanged("Abnormal_NO_1");
                }
            }
        }

        /// <summary>
        /// Abnormal barrel drop 2, keyed "Abnormal_NO_2", mapped to ScaleIndex[1] and Alarm_NO_2.
        /// </summary>
        private bool _Abnormal_NO_2 = false;
        /// <summary>
        /// 异常放桶 NO_2
        /// </summary>
        public bool Abnormal_NO_2
        {
            get { return _Abnormal_NO_2; }
            set
            {
                // Transition guard.
                if (_Abnormal_NO_2 != value)
                {
                    if (value)
                    {
                        // Skips the Add when the key is already present, so Dictionary.Add never
                        // meets a duplicate key here.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_2"))
                        {
                            // Stores resource A062 under this property's name.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_2", System.Windows.Application.Current.FindResource("A062").ToString());
                        }
                        // Rebuilds the important text and ShowErrorMassage.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Two configured scales are needed.
                        if (MicroScalePCMS.ScaleIndex.Count() > 1)
                        {
                            // Type 5, NO.02, sort 2.
                            AlarmMassage(5, "A062", MicroScalePCMS.ScaleIndex[1], "NO.02", 2);
                        }
                    }
                    else
                    {
                        // Guarded removal for the falling edge.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_2"))
                        {
                            // Drops this alarm's entry only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_2");
                        }

                        // The rebuild shows the remaining important alarms.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Written on both edges.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_2 = value;
                    _Abnormal_NO_2 = value;
                    OnPropertyChanged("Abnormal_NO_2");
                }
            }
        }

        /// <summary>
        /// Abnormal barrel drop 3, keyed "Abnormal_NO_3", mapped to ScaleIndex[2] and Alarm_NO_3.
        /// </summary>
        private bool _Abnormal_NO_3 = false;
        /// <summary>
        /// 异常放桶 NO_3
        /// </summary>
        public bool Abnormal_NO_3
        {
            get { return _Abnormal_NO_3; }
            set
            {
                // Acts on a change only.
                if (_Abnormal_NO_3 != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_3"))
                        {
                            // Stores resource A063.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_3", System.Windows.Application.Current.FindResource("A063").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Three configured scales are required.
                        if (MicroScalePCMS.ScaleIndex.Count() > 2)
                        {
                            // Type 5, NO.03, sort 3.
                            AlarmMassage(5, "A063", MicroScalePCMS.ScaleIndex[2], "NO.03", 3);
                        }
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_3"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_3");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Written on both edges.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_3 = value;
                    _Abnormal_NO_3 = value;
                    OnPropertyChanged("Abnormal_NO_3");
                }
            }
        }

        /// <summary>
        /// Abnormal barrel drop 4, keyed "Abnormal_NO_4", mapped to ScaleIndex[3] and Alarm_NO_4.
        /// </summary>
        private bool _Abnormal_NO_4 = false;
        /// <summary>
        /// 异常放桶 NO_4
        /// </summary>
        public bool Abnormal_NO_4
        {
            get { return _Abnormal_NO_4; }
            set
            {
                // Transition guard.
                if (_Abnormal_NO_4 != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_4"))
                        {
                            // Stores resource A064.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_4", System.Windows.Application.Current.FindResource("A064").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Four configured scales are needed.
                        if (MicroScalePCMS.ScaleIndex.Count() > 3)
                        {
                            // Type 5, NO.04, sort 4.
                            AlarmMassage(5, "A064", MicroScalePCMS.ScaleIndex[3], "NO.04", 4);
                        }
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_4"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_4");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Written on both edges.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_4 = value;
                    _Abnormal_NO_4 = value;
                    OnPropertyChanged("Abnormal_NO_4");
                }
            }
        }

        /// <summary>
        /// Abnormal barrel drop 5, keyed "Abnormal_NO_5", mapped to ScaleIndex[4] and Alarm_NO_5.
        /// </summary>
        private bool _Abnormal_NO_5 = false;
        /// <summary>
        /// 异常放桶 NO_5
        /// </summary>
        public bool Abnormal_NO_5
        {
            get { return _Abnormal_NO_5; }
            set
            {
                // Repeated values do nothing.
                if (_Abnormal_NO_5 != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_5"))
                        {
                            // Stores resource A065.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_5", System.Windows.Application.Current.FindResource("A065").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Five configured scales are required.
                        if (MicroScalePCMS.ScaleIndex.Count() > 4)
                        {
                            // Type 5, NO.05, sort 5.
                            AlarmMassage(5, "A065", MicroScalePCMS.ScaleIndex[4], "NO.05", 5);
                        }
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_5"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_5");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Written on both edges.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_5 = value;
                    _Abnormal_NO_5 = value;
                    OnPropertyChanged("Abnormal_NO_5");
                }
            }
        }

        /// <summary>
        /// Abnormal barrel drop 6, keyed "Abnormal_NO_6", mapped to ScaleIndex[5] and Alarm_NO_6.
        /// </summary>
        private bool _Abnormal_NO_6 = false;
        /// <summary>
        /// 异常放桶 NO_6
        /// </summary>
        public bool Abnormal_NO_6
        {
            get { return _Abnormal_NO_6; }
            set
            {
                // Transition guard.
                if (_Abnormal_NO_6 != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_6"))
                        {
                            // Stores resource A066.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_6", System.Windows.Application.Current.FindResource("A066").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Six configured scales are needed.
                        if (MicroScalePCMS.ScaleIndex.Count() > 5)
                        {
                            // Type 5, NO.06, sort 6.
                            AlarmMassage(5, "A066", MicroScalePCMS.ScaleIndex[5], "NO.06", 6);
                        }
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_6"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_6");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Written on both edges.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_6 = value;
                    _Abnormal_NO_6 = value;
                    OnPropertyChanged("Abnormal_NO_6");
                }
            }
        }

        /// <summary>
        /// Abnormal barrel drop 7, keyed "Abnormal_NO_7", mapped to ScaleIndex[6] and Alarm_NO_7.
        /// </summary>
        private bool _Abnormal_NO_7 = false;
        /// <summary>
        /// 异常放桶 NO_7
        /// </summary>
        public bool Abnormal_NO_7
        {
            get { return _Abnormal_NO_7; }
            set
            {
                // Acts on a change only.
                if (_Abnormal_NO_7 != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_7"))
                        {
                            // Stores resource A067.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_7", System.Windows.Application.Current.FindResource("A067").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Seven configured scales are required.
                        if (MicroScalePCMS.ScaleIndex.Count() > 6)
                        {
                            // Type 5, NO.07, sort 7.
                            AlarmMassage(5, "A067", MicroScalePCMS.ScaleIndex[6], "NO.07", 7);
                        }
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_7"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_7");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Written on both edges.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_7 = value;
                    _Abnormal_NO_7 = value;
                    OnPropertyChanged("Abnormal_NO_7");
                }
            }
        }

        /// <summary>
        /// Abnormal barrel drop 8, keyed "Abnormal_NO_8", mapped to ScaleIndex[7] and Alarm_NO_8.
        /// </summary>
        private bool _Abnormal_NO_8 = false;
        /// <summary>
        /// 异常放桶 NO_8
        /// </summary>
        public bool Abnormal_NO_8
        {
            get { return _Abnormal_NO_8; }
            set
            {
                // Transition guard.
                if (_Abnormal_NO_8 != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_8"))
                        {
                            // Stores resource A068.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_8", System.Windows.Application.Current.FindResource("A068").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Eight configured scales are needed.
                        if (MicroScalePCMS.ScaleIndex.Count() > 7)
                        {
                            // Type 5, NO.08, sort 8.
                            AlarmMassage(5, "A068", MicroScalePCMS.ScaleIndex[7], "NO.08", 8);
                        }
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_8"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_8");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Written on both edges.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_8 = value;
                    _Abnormal_NO_8 = value;
                    OnPropertyChanged("Abnormal_NO_8");
                }
            }
        }

        /// <summary>
        /// Abnormal barrel drop 9, keyed "Abnormal_NO_9", mapped to ScaleIndex[8] and Alarm_NO_9.
        /// </summary>
        private bool _Abnormal_NO_9 = false;
        /// <summary>
        /// 异常放桶 NO_9
        /// </summary>
        public bool Abnormal_NO_9
        {
            get { return _Abnormal_NO_9; }
            set
            {
                // Repeated values are ignored.
                if (_Abnormal_NO_9 != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_9"))
                        {
                            // Stores resource A069.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_9", System.Windows.Application.Current.FindResource("A069").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Nine configured scales are required.
                        if (MicroScalePCMS.ScaleIndex.Count() > 8)
                        {
                            // Type 5, NO.09, sort 9.
                            AlarmMassage(5, "A069", MicroScalePCMS.ScaleIndex[8], "NO.09", 9);
                        }
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_9"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_9");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Written on both edges.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_9 = value;
                    _Abnormal_NO_9 = value;
                    OnPropertyChanged("Abnormal_NO_9");
                }
            }
        }

        /// <summary>
        /// Abnormal barrel drop 10, keyed "Abnormal_NO_10", mapped to ScaleIndex[9] and
        /// Alarm_NO_10.
        /// </summary>
        private bool _Abnormal_NO_10 = false;
        /// <summary>
        /// 异常放桶 NO_10
        /// </summary>
        public bool Abnormal_NO_10
        {
            get { return _Abnormal_NO_10; }
            set
            {
                // Transition guard.
                if (_Abnormal_NO_10 != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_10"))
                        {
                            // Stores resource A070, the last key of this group.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_10", System.Windows.Application.Current.FindResource("A070").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Ten configured scales are needed.
                        if (MicroScalePCMS.ScaleIndex.Count() > 9)
                        {
                            // Type 5, NO.10, sort 10.
                            AlarmMassage(5, "A070", MicroScalePCMS.ScaleIndex[9], "NO.10", 10);
                        }
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_10"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_10");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Written on both edges.
                    SystemClass.RealTimeValueMS.RealTimeWeighing.Alarm_NO_10 = value;
                    _Abnormal_NO_10 = value;
                    OnPropertyChanged("Abnormal_NO_10");
                }
            }
        }
        #endregion

        #region 急停报警
        /// <summary>
        /// Backing state for the emergency stop. From here on, the important alarms have no scale
        /// flag, and each rise is recorded as type 0 against queue entry 0.
        /// </summary>
        private bool _EmergencyStop = false;
        /// <summary>
        /// 急停报警 
        /// </summary>
        public bool EmergencyStop
        {
            get { return _EmergencyStop; }
            set
            {
                // Transition guard. The record below is written once per rise.
                if (_EmergencyStop != value)
                {
                    if (value)
                    {
                        // The key "EmergencyStop" is added only when absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("EmergencyStop"))
                        {
                            // Stores resource A072 as important text.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("EmergencyStop", System.Windows.Application.Current.FindResource("A072").ToString());
                        }
                        // Rebuilding here puts the emergency-stop text in front of all ordinary
                        // texts in ShowErrorMassage.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // A line-wide alarm has no channel. It is recorded with type 0 against the
                        // first scheduling entry and sets no scale flag.
                        AlarmMassage(0, "A072", 0, "", 1);
                    }
                    else
                    {
                        // Falling edge. Guarded removal of the key.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("EmergencyStop"))
                        {
                            // Only this key is removed. Other important alarms keep their text.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("EmergencyStop");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored after the text is updated.
                    _EmergencyStop = value;
                    OnPropertyChanged("EmergencyStop");
                }
            }
        }
        #endregion

        #region 提升异常
        /// <summary>
        /// Lifting fault, an important alarm keyed "AbnormalLifting" with resource A073.
        /// </summary>
        private bool _AbnormalLifting = false;
        /// <summary>
        /// 提升异常
        /// </summary>
        public bool AbnormalLifting
        {
            get { return _AbnormalLifting; }
            set
            {
                // Transition guard.
                if (_AbnormalLifting != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("AbnormalLifting"))
                        {
                            // Stores resource A073.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("AbnormalLifting", System.Windows.Application.Current.FindResource("A073").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // No ScaleIndex check: queue index 0 is passed directly. Type 0 is never
                        // listed, so each rise writes a new record whenever the queue has at least
                        // one entry.
                        AlarmMassage(0, "A073", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("AbnormalLifting"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("AbnormalLifting");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _AbnormalLifting = value;
                    OnPropertyChanged("AbnormalLifting");
                }
            }
        }
        #endregion

        #region PLC通讯报警
        /// <summary>
        /// Communication fault, keyed by its property name with resource A074.
        /// </summary>
        private bool _PLC_Communication_PLC = false;
        /// <summary>
        /// PLC通讯报警 
        /// </summary>
        public bool PLC_Communication_PLC
        {
            get { return _PLC_Communication_PLC; }
            set
            {
                // Transition guard.
                if (_PLC_Communication_PLC != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("PLC_Communication_PLC"))
                        {
                            // Stores resource A074.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("PLC_Communication_PLC", System.Windows.Application.Current.FindResource("A074").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Recorded with type 0 on queue entry 0, provided the queue has any entry.
                        AlarmMassage(0, "A074", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("PLC_Communication_PLC"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("PLC_Communication_PLC");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _PLC_Communication_PLC = value;
                    OnPropertyChanged("PLC_Communication_PLC");
                }
            }
        }
        #endregion

        #region 电机过载（空压机）
        /// <summary>
        /// Single motor overload keyed "MotorOverload". It is kept apart from the per-scale
        /// MotorOverload_NO_ properties, which add ordinary text instead.
        /// </summary>
        private bool _MotorOverload = false;
        /// <summary>
        /// 电机过载（空压机）
        /// </summary>
        public bool MotorOverload
        {
            get { return _MotorOverload; }
            set
            {
                // Transition guard.
                if (_MotorOverload != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload"))
                        {
                            // Stores resource A075.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("MotorOverload", System.Windows.Application.Current.FindResource("A075").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Type 0 record on queue entry 0.
                        AlarmMassage(0, "A075", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("MotorOverload");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _MotorOverload = value;
                    OnPropertyChanged("MotorOverload");
                }
            }
        }
        #endregion

        #region 桶料不足
        /// <summary>
        /// Important alarm keyed "BarrelInsufficient" with resource A076.
        /// </summary>
        private bool _BarrelInsufficient = false;
        /// <summary>
        /// 桶料不足
        /// </summary>
        public bool BarrelInsufficient
        {
            get { return _BarrelInsufficient; }
            set
            {
                // Transition guard.
                if (_BarrelInsufficient != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("BarrelInsufficient"))
                        {
                            // Stores resource A076.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("BarrelInsufficient", System.Windows.Application.Current.FindResource("A076").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Type 0 record on queue entry 0.
                        AlarmMassage(0, "A076", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("BarrelInsufficient"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("BarrelInsufficient");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _BarrelInsufficient = value;
                    OnPropertyChanged("BarrelInsufficient");
                }
            }
        }
        #endregion

        #region 桶料放料时间超时
        /// <summary>
        /// Important alarm keyed "BarrelDischarge" with resource A077.
        /// </summary>
        private bool _BarrelDischarge = false;
        /// <summary>
        /// 桶料放料时间超时
        /// </summary>
        public bool BarrelDischarge
        {
            get { return _BarrelDischarge; }
            set
            {
                // Transition guard.
                if (_BarrelDischarge != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("BarrelDischarge"))
                        {
                            // Stores resource A077.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("BarrelDischarge", System.Windows.Application.Current.FindResource("A077").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Type 0 record on queue entry 0.
                        AlarmMassage(0, "A077", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("BarrelDischarge"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("BarrelDischarge");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _BarrelDischarge = value;
                    OnPropertyChanged("BarrelDischarge");
                }
            }
        }
        #endregion

        #region 送料位置传感器异常报警
        /// <summary>
        /// Important alarm keyed "DeliveryLocation" with resource A078.
        /// </summary>
        private bool _DeliveryLocation = false;
        /// <summary>
        /// 送料位置传感器异常
        /// </summary>
        public bool DeliveryLocation
        {
            get { return _DeliveryLocation; }
            set
            {
                // Transition guard.
                if (_DeliveryLocation != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("DeliveryLocation"))
                        {
                            // Stores resource A078.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("DeliveryLocation", System.Windows.Application.Current.FindResource("A078").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Type 0 record on queue entry 0.
                        AlarmMassage(0, "A078", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("DeliveryLocation"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("DeliveryLocation");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _DeliveryLocation = value;
                    OnPropertyChanged("DeliveryLocation");
                }
            }
        }
        #endregion

        #region 手动非法操作
        /// <summary>
        /// Important alarm keyed "ManualIllegal" with resource A079.
        /// </summary>
        private bool _ManualIllegal = false;
        /// <summary>
        /// 手动非法操作
        /// </summary>
        public bool ManualIllegal
        {
            get { return _ManualIllegal; }
            set
            {
                // Transition guard.
                if (_ManualIllegal != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("ManualIllegal"))
                        {
                            // Stores resource A079.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("ManualIllegal", System.Windows.Application.Current.FindResource("A079").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Type 0 record on queue entry 0.
                        AlarmMassage(0, "A079", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("ManualIllegal"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("ManualIllegal");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _ManualIllegal = value;
                    OnPropertyChanged("ManualIllegal");
                }
            }
        }
        #endregion

        #region 输送机过载
        /// <summary>
        /// Important alarm keyed "ConveyorOverload" with resource A085.
        /// </summary>
        private bool _ConveyorOverload = false;
        /// <summary>
        /// 输送机过载
        /// </summary>
        public bool ConveyorOverload
        {
            get { return _ConveyorOverload; }
            set
            {
                // Transition guard.
                if (_ConveyorOverload != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("ConveyorOverload"))
                        {
                            // The keys are property names, and the resource keys here are not
                            // consecutive with the earlier alarms. Each key must stay unique
                            // within ImportantAlarm.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("ConveyorOverload", System.Windows.Application.Current.FindResource("A085").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Type 0 record on queue entry 0.
                        AlarmMassage(0, "A085", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("ConveyorOverload"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("ConveyorOverload");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _ConveyorOverload = value;
                    OnPropertyChanged("ConveyorOverload");
                }
            }
        }
        #endregion

        #region 滚轮输送机过载
        /// <summary>
        /// Important alarm keyed "RollerConveyorOverload" with resource A086.
        /// </summary>
        private bool _RollerConveyorOverload = false;
        /// <summary>
        /// 滚轮输送机过载
        /// </summary>
        public bool RollerConveyorOverload
        {
            get { return _RollerConveyorOverload; }
            set
            {
                // Transition guard.
                if (_RollerConveyorOverload != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("RollerConveyorOverload"))
                        {
                            // Stores resource A086.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("RollerConveyorOverload", System.Windows.Application.Current.FindResource("A086").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Type 0 record on queue entry 0.
                        AlarmMassage(0, "A086", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("RollerConveyorOverload"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("RollerConveyorOverload");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _RollerConveyorOverload = value;
                    OnPropertyChanged("RollerConveyorOverload");
                }
            }
        }
        #endregion

        #region 滚轮输送机异常过载
        /// <summary>
        /// Important alarm keyed "AbnormalRollerConveyorOverload" with resource A087. Its key is
        /// distinct from "RollerConveyorOverload", so both can be shown at once.
        /// </summary>
        private bool _AbnormalRollerConveyorOverload = false;
        /// <summary>
        /// 滚轮输送机异常过载
        /// </summary>
        public bool AbnormalRollerConveyorOverload
        {
            get { return _AbnormalRollerConveyorOverload; }
            set
            {
                // Transition guard.
                if (_AbnormalRollerConveyorOverload != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("AbnormalRollerConveyorOverload"))
                        {
                            // Stores resource A087.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("AbnormalRollerConveyorOverload", System.Windows.Application.Current.FindResource("A087").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Type 0 record on queue entry 0.
                        AlarmMassage(0, "A087", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("AbnormalRollerConveyorOverload"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("AbnormalRollerConveyorOverload");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _AbnormalRollerConveyorOverload = value;
                    OnPropertyChanged("AbnormalRollerConveyorOverload");
                }
            }
        }
        #endregion

        #region 桶料总重量超重
        /// <summary>
        /// Important alarm keyed "TotalWeightOverproof" with resource A239, which follows the A229
        /// to A238 keys of the stable-time alarms.
        /// </summary>
        private bool _TotalWeightOverproof = false;
        /// <summary>
        /// 桶料总重量超重
        /// </summary>
        public bool TotalWeightOverproof
        {
            get { return _TotalWeightOverproof; }
            set
            {
                // Transition guard.
                if (_TotalWeightOverproof != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("TotalWeightOverproof"))
                        {
                            // Stores resource A239.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("TotalWeightOverproof", System.Windows.Application.Current.FindResource("A239").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Type 0 record on queue entry 0.
                        AlarmMassage(0, "A239", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("TotalWeightOverproof"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("TotalWeightOverproof");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _TotalWeightOverproof = value;
                    OnPropertyChanged("TotalWeightOverproof");
                }
            }
        }
        #endregion

        #region PC报警
        /// <summary>
        /// Held only for binding. No text, flag or record depends on it in this class.
        /// </summary>
        private bool _PCAlarm = false;
        /// <summary>
        /// PC报警 
        /// </summary>
        public bool PCAlarm
        {
            get { return _PCAlarm; }
            set
            {
                // Notification still runs only on a change of value.
                if (_PCAlarm != value)
                {
                    // Unlike the other alarms, this one only stores the value and notifies. It
                    // adds no text and makes no record.
                    _PCAlarm = value;
                    OnPropertyChanged("PCAlarm");
                }
            }
        }
        #endregion

        #region TroubleshootingPushRodCylinder
        /// <summary>
        /// Important alarm keyed "TroubleshootingPushRodCylinder" with resource A228.
        /// </summary>
        private bool _TroubleshootingPushRodCylinder = false;
        /// <summary>
        /// 推杆气缸 报警 
        /// </summary>
        public bool TroubleshootingPushRodCylinder
        {
            get { return _TroubleshootingPushRodCylinder; }
            set
            {
                // Transition guard.
                if (_TroubleshootingPushRodCylinder != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("TroubleshootingPushRodCylinder"))
                        {
                            // Stores resource A228.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("TroubleshootingPushRodCylinder", System.Windows.Application.Current.FindResource("A228").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Type 0 record on queue entry 0.
                        AlarmMassage(0, "A228", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("TroubleshootingPushRodCylinder"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("TroubleshootingPushRodCylinder");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _TroubleshootingPushRodCylinder = value;
                    OnPropertyChanged("TroubleshootingPushRodCylinder");
                }
            }
        }
        #endregion

        #region 计量稳定时间超时
        /// <summary>
        /// Stable-time timeout for scale 1. The ten stable-time alarms use keys StableTimeOut_1 to
        /// StableTimeOut_10 and resources A229 to A238, and none of them writes a scale flag.
        /// </summary>
        private bool _StableTimeOut_1 = false;
        /// <summary>
        /// StableTimeOut_1
        /// </summary>
        public bool StableTimeOut_1
        {
            get { return _StableTimeOut_1; }
            set
            {
                // Transition guard.
                if (_StableTimeOut_1 != value)
                {
                    if (value)
                    {
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_1"))
                        {
                            // Each stable-time timeout is a separate important alarm with its own
                            // key. These are recorded as line-wide type 0 with no channel, so the
                            // scale number appears only in the resource text.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_1", System.Windows.Application.Current.FindResource("A229").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Type 0 record on queue entry 0, whichever scale timed out.
                        AlarmMassage(0, "A229", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_1"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_1");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _StableTimeOut_1 = value;
                    OnPropertyChanged("StableTimeOut_1");
                }
            }
        }


        /// <summary>
        /// Stable-time timeout 2, key StableTimeOut_2, resource A230.
        /// </summary>
        private bool _StableTimeOut_2 = false;
        /// <summary>
        /// StableTimeOut_2
        /// </summary>
        public bool StableTimeOut_2
        {
            get { return _StableTimeOut_2; }
            set
            {
                // Transition guard.
                if (_StableTimeOut_2 != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_2"))
                        {
                            // Stores resource A230.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_2", System.Windows.Application.Current.FindResource("A230").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Type 0 record on queue entry 0.
                        AlarmMassage(0, "A230", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_2"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_2");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _StableTimeOut_2 = value;
                    OnPropertyChanged("StableTimeOut_2");
                }
            }
        }


        /// <summary>
        /// Stable-time timeout 3, key StableTimeOut_3, resource A231.
        /// </summary>
        private bool _StableTimeOut_3 = false;
        /// <summary>
        /// StableTimeOut_3
        /// </summary>
        public bool StableTimeOut_3
        {
            get { return _StableTimeOut_3; }
            set
            {
                // Transition guard.
                if (_StableTimeOut_3 != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_3"))
                        {
                            // Stores resource A231.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_3", System.Windows.Application.Current.FindResource("A231").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Type 0 record on queue entry 0.
                        AlarmMassage(0, "A231", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_3"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_3");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _StableTimeOut_3 = value;
                    OnPropertyChanged("StableTimeOut_3");
                }
            }
        }


        /// <summary>
        /// Stable-time timeout 4, key StableTimeOut_4, resource A232.
        /// </summary>
        private bool _StableTimeOut_4 = false;
        /// <summary>
        /// StableTimeOut_4
        /// </summary>
        public bool StableTimeOut_4
        {
            get { return _StableTimeOut_4; }
            set
            {
                // Transition guard.
                if (_StableTimeOut_4 != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_4"))
                        {
                            // Stores resource A232.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_4", System.Windows.Application.Current.FindResource("A232").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Type 0 record on queue entry 0.
                        AlarmMassage(0, "A232", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_4"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_4");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _StableTimeOut_4 = value;
                    OnPropertyChanged("StableTimeOut_4");
                }
            }
        }


        /// <summary>
        /// Stable-time timeout 5, key StableTimeOut_5, resource A233.
        /// </summary>
        private bool _StableTimeOut_5 = false;
        /// <summary>
        /// StableTimeOut_5
        /// </summary>
        public bool StableTimeOut_5
        {
            get { return _StableTimeOut_5; }
            set
            {
                // Transition guard.
                if (_StableTimeOut_5 != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_5"))
                        {
                            // Stores resource A233.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_5", System.Windows.Application.Current.FindResource("A233").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Type 0 record on queue entry 0.
                        AlarmMassage(0, "A233", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_5"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_5");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _StableTimeOut_5 = value;
                    OnPropertyChanged("StableTimeOut_5");
                }
            }
        }


        /// <summary>
        /// Stable-time timeout 6, key StableTimeOut_6, resource A234.
        /// </summary>
        private bool _StableTimeOut_6 = false;
        /// <summary>
        /// StableTimeOut_6
        /// </summary>
        public bool StableTimeOut_6
        {
            get { return _StableTimeOut_6; }
            set
            {
                // Transition guard.
                if (_StableTimeOut_6 != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_6"))
                        {
                            // Stores resource A234.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_6", System.Windows.Application.Current.FindResource("A234").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Type 0 record on queue entry 0.
                        AlarmMassage(0, "A234", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_6"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_6");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _StableTimeOut_6 = value;
                    OnPropertyChanged("StableTimeOut_6");
                }
            }
        }


        /// <summary>
        /// Stable-time timeout 7, key StableTimeOut_7, resource A235.
        /// </summary>
        private bool _StableTimeOut_7 = false;
        /// <summary>
        /// StableTimeOut_7
        /// </summary>
        public bool StableTimeOut_7
        {
            get { return _StableTimeOut_7; }
            set
            {
                // Transition guard.
                if (_StableTimeOut_7 != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_7"))
                        {
                            // Stores resource A235.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_7", System.Windows.Application.Current.FindResource("A235").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Type 0 record on queue entry 0.
                        AlarmMassage(0, "A235", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_7"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_7");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _StableTimeOut_7 = value;
                    OnPropertyChanged("StableTimeOut_7");
                }
            }
        }


        /// <summary>
        /// Stable-time timeout 8, key StableTimeOut_8, resource A236.
        /// </summary>
        private bool _StableTimeOut_8 = false;
        /// <summary>
        /// StableTimeOut_8
        /// </summary>
        public bool StableTimeOut_8
        {
            get { return _StableTimeOut_8; }
            set
            {
                // Transition guard.
                if (_StableTimeOut_8 != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_8"))
                        {
                            // Stores resource A236.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_8", System.Windows.Application.Current.FindResource("A236").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Type 0 record on queue entry 0.
                        AlarmMassage(0, "A236", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_8"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_8");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _StableTimeOut_8 = value;
                    OnPropertyChanged("StableTimeOut_8");
                }
            }
        }


        /// <summary>
        /// Stable-time timeout 9, key StableTimeOut_9, resource A237.
        /// </summary>
        private bool _StableTimeOut_9 = false;
        /// <summary>
        /// StableTimeOut_9
        /// </summary>
        public bool StableTimeOut_9
        {
            get { return _StableTimeOut_9; }
            set
            {
                // Transition guard.
                if (_StableTimeOut_9 != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_9"))
                        {
                            // Stores resource A237.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_9", System.Windows.Application.Current.FindResource("A237").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Type 0 record on queue entry 0.
                        AlarmMassage(0, "A237", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_9"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_9");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _StableTimeOut_9 = value;
                    OnPropertyChanged("StableTimeOut_9");
                }
            }
        }


        /// <summary>
        /// Stable-time timeout 10, key StableTimeOut_10, resource A238, the last of the stable-time
        /// range.
        /// </summary>
        private bool _StableTimeOut_10 = false;
        /// <summary>
        /// StableTimeOut_10
        /// </summary>
        public bool StableTimeOut_10
        {
            get { return _StableTimeOut_10; }
            set
            {
                // Transition guard.
                if (_StableTimeOut_10 != value)
                {
                    if (value)
                    {
                        // Add only when the key is absent.
                        if (!SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_10"))
                        {
                            // Stores resource A238.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Add("StableTimeOut_10", System.Windows.Application.Current.FindResource("A238").ToString());
                        }
                        // Rebuild after the add.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                        // Type 0 record on queue entry 0.
                        AlarmMassage(0, "A238", 0, "", 1);
                    }
                    else
                    {
                        // Guarded removal.
                        if (SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_10"))
                        {
                            // Removes this key only.
                            SystemClass.RealTimeValueMS.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_10");
                        }

                        // Rebuild after the removal.
                        SystemClass.RealTimeValueMS.MachineAlarm.ImportantMassage = "";
                    }
                    // Stored last.
                    _StableTimeOut_10 = value;
                    OnPropertyChanged("StableTimeOut_10");
                }
            }
        }
        #endregion

        #endregion

        #endregion

        /// <summary>
        /// Records one alarm against a scale's scheduling entry and writes it to the alarm table.
        /// AlarmType groups the alarm: 1 metering timeout, 2 metering tolerance error, 3 weighing
        /// tolerance error, 4 motor overload, 5 abnormal barrel drop, 0 line-wide alarms that
        /// belong to no channel. AlarmCode is the resource key of the alarm text. indexScale
        /// selects the entry in qScaleSchedulingModels. strChannelNo is the "NO.xx" label, and
        /// ChannelNoSort is its number for ordering.
        /// </summary>
        private void AlarmMassage(int AlarmType, string AlarmCode, int indexScale, string strChannelNo, int ChannelNoSort)
        {
            // The whole body is inside this try. A negative index, a null queue or a failing
            // lookup is logged here, and the calling setter still goes on to store its new value
            // and notify.
            try
            {
                // An index past the end of the queue does nothing, so an alarm raised with no
                // scheduling entry is neither listed nor recorded.
                if (MicroScalePCMS.qScaleSchedulingModels.Count > indexScale)
                {
                    // The list is created on first use, so the lookup below never runs on null.
                    if (MicroScalePCMS.qScaleSchedulingModels.ElementAt(indexScale).listAlarmInformationModels == null)
                    {
                        MicroScalePCMS.qScaleSchedulingModels.ElementAt(indexScale).listAlarmInformationModels = new List<AlarmInformationModel>();
                    }

                    // A channel and type pair is listed only once. While the entry already holds
                    // it, the alarm is not written to the database again.
                    var ReltList = MicroScalePCMS.qScaleSchedulingModels.ElementAt(indexScale).listAlarmInformationModels.Where(w => w.ChannelNo == strChannelNo && w.AlarmType == AlarmType).FirstOrDefault();
                    if (ReltList == null)
                    {
                        // A weighing tolerance error on NO.01 is never added to the list. The
                        // duplicate check therefore never finds it, and each rising edge writes a
                        // new record.
                        if((AlarmType==3&&strChannelNo == "NO.01") || AlarmType == 0)
                        {

                        }
                        else
                        {
                            // Types 1, 2, 4 and 5, and type 3 on channels other than NO.01, reach
                            // this line. Nothing in this class removes list entries, so each
                            // listed pair blocks later records for as long as the entry stays in
                            // the queue.
                            MicroScalePCMS.qScaleSchedulingModels.ElementAt(indexScale).listAlarmInformationModels.Add(new AlarmInformationModel { AlarmType = AlarmType, ChannelNo = strChannelNo, ChannelNo_Sort = ChannelNoSort });
                        }
                        

                        // A database failure is logged and swallowed. The in-memory list entry
                        // added above stays in place.
                        try
                        {
                            // AlarmCode receives the numeric type and AlarmMsg receives the
                            // resource key. The record takes the work order and current batch of
                            // the selected entry. Line-wide alarms pass index 0, so they are
                            // booked against the first entry.
                            bool isSuccess = new B_Alarm().AddAlarm(new AlarmModel()
                            {
                                AlarmCode = AlarmType.ToString(),
                                AlarmMsg = AlarmCode,
                                AlarmNote = "",
                                WorkOrderNo = MicroScalePCMS.qScaleSchedulingModels.ElementAt(indexScale).WorkOrderNo,
                                Batch = MicroScalePCMS.qScaleSchedulingModels.ElementAt(indexScale).CurrentBatch
                            });
                        }
                        catch (Exception ex)
                        {
                            // Database errors are tagged with a different log type from the outer
                            // catch, so a failed write can be told apart from a failed queue
                            // lookup.
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.窗体关闭日志);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches errors from the queue lookups and the list handling above.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.异常日志);
            }
        }


        #region 称重超差复位队列批次

        /// <summary>
        /// Undoes the current batch after a failed empty-barrel weighing. It acts on the last entry
        /// of qScaleSchedulingModels and on the first work command.
        /// </summary>
        private void FristBarrelWeightCheckingOverproof()
        {
            // The rollback runs inside this try. If a step throws partway, the fields already
            // changed stay changed, the rest is skipped, UpdateQueue is not called, and the error
            // is logged.
            try
            {
                // An empty queue leaves everything unchanged.
                if (MicroScalePCMS.qScaleSchedulingModels.Count() > 0)
                {
                    // The batch is reset to 0 and weighing is stopped on the last entry, so that
                    // entry is no longer treated as weighing.
                    MicroScalePCMS.qScaleSchedulingModels.ElementAt(MicroScalePCMS.qScaleSchedulingModels.Count() - 1).CurrentBatch = 0;
                    // Both resets act on the entry at Count() - 1. For example, with three queued
                    // entries they change ElementAt(2).
                    MicroScalePCMS.qScaleSchedulingModels.ElementAt(MicroScalePCMS.qScaleSchedulingModels.Count() - 1).isWeighing = false;
                    // 空桶称重失败 撤回一个指令
                    if (MicroScalePCMS.listWorkCommandModels.Count() > 0)
                    {
                        // The command batch is decremented only when the entry is not already
                        // flagged as an empty barrel. Repeated failures on the same entry
                        // therefore take back only one batch. For example, CurrentBatch 5 becomes
                        // 4 once and stays 4.
                        if (MicroScalePCMS.qScaleSchedulingModels.ElementAt(MicroScalePCMS.qScaleSchedulingModels.Count() - 1).isEmptyBarrel == false)
                        {
                            // Takes back one batch from the first work command. For example,
                            // CurrentBatch 5 becomes 4 when the last entry is not yet flagged as
                            // an empty barrel.
                            MicroScalePCMS.listWorkCommandModels[0].CurrentBatch -= 1;
                            // Marks the command with the failed barrel at the same time as its
                            // batch is reduced.
                            MicroScalePCMS.listWorkCommandModels[0].ISFailureBarrel = true;
                        }
                    }
                    // The flag is set after the check above. That order is what blocks a second
                    // decrement.
                    MicroScalePCMS.qScaleSchedulingModels.ElementAt(MicroScalePCMS.qScaleSchedulingModels.Count() - 1).isEmptyBarrel = true;
                    // Publishes the changed queue once all fields are updated.
                    MicroScalePCMS.UpdateQueue();
                }

            }
            catch (Exception ex)
            {
                // Rollback errors are logged, and the caller then goes on to record the alarm.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.异常日志);
            }
        }

        #endregion

        #region INotifyPropertyChanged 成员

        /// <summary>
        /// The bool setters raise this only on a real change. ShowErrorMassage, ErrorMassage and
        /// ImportantMassage raise it on every assignment.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the literal property name. The string must match the
        /// property name exactly, or the binding does not update.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // PropertyChanged is null while nothing has subscribed, and then no event is raised.
            if (PropertyChanged != null)
            {
                // The sender is this instance, so a handler attached to the shared MachineAlarm
                // sees only changes made on that instance.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
