using AutoScale.BLL;
using AutoScale.Business.Common;
using AutoScale.Business.StationUI;
using AutoScale.BLL.Forms;
using AutoScale.Model;
using Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using SystemClass = AutoScale.Business.Common.SystemClass;

namespace AutoScale.Business.PropertyUI
{
    /// <summary>
    /// Alarm state for one weighing line, exposed to WPF bindings. Each bool setter only acts when
    /// the value actually changes. On the rising edge it adds the alarm text, raises the matching
    /// RealTimeWeighing.Alarm_NO_x flag and records the alarm through AlarmMassage. On the falling
    /// edge it clears the text and the flag. Setting a flag to the value it already holds does
    /// nothing and records nothing.
    /// </summary>
    public class AlarmNotify_2412 : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged 成员

        /// <summary>
        /// Raised through OnPropertyChanged after the backing field has been set, so a handler that
        /// reads the property back sees the new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each setter passes its own property name as a string literal. The literal must match the
        /// property name exactly, or bound controls are not refreshed, so renaming a property means
        /// changing its literal as well.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // When nothing has subscribed the event is null, and this check skips raising it
            // instead of throwing NullReferenceException.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion 

        /// <summary>
        /// Supplies the text for codes that are read from the word bank rather than from
        /// application resources, such as AA021–AA024, AB021–AB024, AC011–AC012, AD011–AD012 and
        /// AE011.
        /// </summary>
        B_WordBank bwb = new B_WordBank();



        /// <summary>
        /// Keyed by the name of the property that raised the alarm, with the localized text as the
        /// value. Each setter adds its own key on the rising edge and removes it on the falling
        /// edge.
        /// </summary>
        public Dictionary<string, string> ImportantAlarm = new Dictionary<string, string>();

        #region 错误信息
        private string _ShowErrorMassage = "";
        /// <summary>
        /// Combined display text. The ErrorMassage and ImportantMassage setters overwrite it on the
        /// shared instance every time they run, so a value assigned here directly lasts only until
        /// the next write to either of those properties.
        /// </summary>
        public string ShowErrorMassage
        {
            get { return _ShowErrorMassage; }
            // Notifies on every assignment, including one that repeats the current text, whereas
            // the alarm flags below notify only when their value changes.
            set { _ShowErrorMassage = value; OnPropertyChanged("ShowErrorMassage"); }
        }
        private string _ErrorMassage = "";
        /// <summary>
        /// Accumulated per-channel alarm text. Setters append a text with += on a rising edge and
        /// strip it with Replace on the falling edge, so the texts appear in the order in which
        /// their alarms rose. Example: channel 3 then channel 1 rising gives the A003 text followed
        /// by the A001 text.
        /// </summary>
        public string ErrorMassage
        {
            get { return _ErrorMassage; }
            set {
                // The field is set before the concatenation below, so when this object is the
                // shared instance the value just written is already part of ShowErrorMassage.
                _ErrorMassage = value;
                // The display text is rebuilt from the shared instance on every write. Important
                // alarms always come first and the channel text second.
                SystemClass.RealTimeValue_2412.MachineAlarm.ShowErrorMassage = _ImportantMassage + SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage;
                // Only ErrorMassage is announced here; ShowErrorMassage raises its own
                // notification from its own setter on the shared instance.
                OnPropertyChanged("ErrorMassage"); }
        }
        private string _ImportantMassage = "";
        public string ImportantMassage
        {
            // Returns the text built by the last setter call. Adding to or removing from
            // ImportantAlarm on its own does not change this value until the property is assigned
            // again.
            get { return _ImportantMassage; }
            set {
                // The assigned value is ignored. The text is always rebuilt from every entry in
                // ImportantAlarm, in dictionary order, so callers assign "" just to refresh it.
                _ImportantMassage =String.Join("",ImportantAlarm.Values);
                // The display text is the important alarms first, then the accumulated per-channel
                // text from the shared SystemClass instance. Example: with important text "X" and
                // error text "Y", ShowErrorMassage becomes "XY".
                SystemClass.RealTimeValue_2412.MachineAlarm.ShowErrorMassage = _ImportantMassage + SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage;
                // Announced after ShowErrorMassage has been recomputed, so a handler that reads
                // both sees values that agree with each other.
                OnPropertyChanged("ImportantMassage"); }
        }
        #endregion


        #region 称量超时
        /// <summary>
        /// NO.1超时
        /// </summary>
        private bool _MeteringTimeout_NO_1 = false;
        /// <summary>
        /// Metering timeout channels come in pairs per scale. Channel n uses ScaleIndex[(n-1)/2]
        /// and Alarm_NO_((n-1)/2+1). For example, channel 7 uses ScaleIndex[3] and Alarm_NO_4.
        /// </summary>
        public bool MeteringTimeout_NO_1
        {
            get { return _MeteringTimeout_NO_1; }
            set
            {
                // The comparison is against this property's stored field, not against the channel
                // flag. If another setter lowers Alarm_NO_1, this channel does not raise it again
                // until this property goes false and then back to true.
                if (_MeteringTimeout_NO_1 != value)
                {
                    // A true value takes the rising-edge branch, which adds text, raises the flag
                    // and records; a false value takes the clearing branch, which removes text and
                    // lowers the flag but writes no record.
                    if (value)
                    {//A001
                        // FindResource throws when the key is missing. Every resource code used
                        // here must exist in the application resources, or the setter throws
                        // before the flag changes.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A001").ToString();
                        // Alarm_NO_1 is written by both first-scale timeout channels, both
                        // first-scale tolerance channels, weight-check, motor and abnormal channel
                        // 1, and FailureBarrel, so its value is whatever the most recent of those
                        // setters wrote.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_1 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 0)
                        {
                            // Recorded with type 1, label "NO.01" and sort 1. The Count() > 0
                            // guard keeps ScaleIndex[0] in range; when ScaleIndex is empty the
                            // text and flag still change, but nothing is recorded.
                            AlarmMassage(1, "A001", MicroScale_2412.ScaleIndex[0], "NO.01", 1);
                        }

                    }
                    else
                    {
                        // Clearing removes only this alarm's part of the accumulated channel text.
                        // Important alarms are kept because they live in ImportantAlarm.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A001").ToString(), "");
                        // This lowers Alarm_NO_1 even while channel 2 or another alarm on the
                        // first scale is still true.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_1 = false;
                    }
                    // The field is stored only after the side effects. If FindResource throws, the
                    // property keeps its old value, and the next write retries the whole rising
                    // edge.
                    _MeteringTimeout_NO_1 = value;
                    // The notification goes out after the field, the text and the flag have all
                    // been updated.
                    OnPropertyChanged("MeteringTimeout_NO_1");

                }
            }
        }

        /// <summary>
        /// NO.2超时
        /// </summary>
        private bool _MeteringTimeout_NO_2 = false;
        /// <summary>
        /// Channel 2 pairs with channel 1, because (2-1)/2 = 0 selects ScaleIndex[0]. It differs
        /// only in its resource code A002, its record label "NO.02" and its sort value 2.
        /// </summary>
        public bool MeteringTimeout_NO_2
        {
            get { return _MeteringTimeout_NO_2; }
            set
            {
                if (_MeteringTimeout_NO_2 != value)
                {
                    if (value)
                    {//A002
                        // The A002 text is appended after whatever is already there. If channel 1
                        // rose first, ErrorMassage holds the A001 text and then the A002 text.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A002").ToString();
                        // Channel 2 shares the first scale with channel 1, so it raises the same
                        // Alarm_NO_1 flag.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_1 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 0)
                        {
                            // The label "NO.02" differs from channel 1's "NO.01", so a timeout on
                            // each channel is recorded once against the same queue entry instead
                            // of the second one being treated as a repeat.
                            AlarmMassage(1, "A002", MicroScale_2412.ScaleIndex[0], "NO.02", 2);
                        }

                    }
                    else
                    {
                        // Replace removes every occurrence of the A002 text from the accumulated
                        // string and leaves the other channels' texts in their original order.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A002").ToString(), "");
                        // Lowers the flag that channel 2 shares with channel 1, whatever channel
                        // 1's state is at the time.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_1 = false;
                    }
                    _MeteringTimeout_NO_2 = value;
                    OnPropertyChanged("MeteringTimeout_NO_2");
                }

            }
        }
        /// <summary>
        /// NO.3超时
        /// </summary>
        private bool _MeteringTimeout_NO_3 = false;
        /// <summary>
        /// Channel 3 starts the second scale's pair. (3-1)/2 = 1 gives ScaleIndex[1], and (3-1)/2+1
        /// = 2 gives Alarm_NO_2.
        /// </summary>
        public bool MeteringTimeout_NO_3
        {
            get { return _MeteringTimeout_NO_3; }
            set
            {
                if (_MeteringTimeout_NO_3 != value)
                {
                    if (value)
                    {//A003
                        // The resource code follows the channel number: channel 3 uses A003.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A003").ToString();
                        // Alarm_NO_2 is also written by timeout channel 4, tolerance channels 3
                        // and 4, and weight-check, motor and abnormal channel 2, so the latest
                        // writer decides its value.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_2 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 1)
                        {
                            // Count() > 1 requires at least two ScaleIndex values before
                            // ScaleIndex[1] is read. With a single value the alarm is shown and
                            // flagged but not recorded.
                            AlarmMassage(1, "A003", MicroScale_2412.ScaleIndex[1], "NO.03", 3);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A003").ToString(), "");
                        // Lowers Alarm_NO_2 without looking at channel 4 or the other second-scale
                        // alarms.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_2 = false;

                    }
                    _MeteringTimeout_NO_3 = value;
                    OnPropertyChanged("MeteringTimeout_NO_3");
                }

            }
        }

        /// <summary>
        /// NO.4超时
        /// </summary>
        private bool _MeteringTimeout_NO_4 = false;
        /// <summary>
        /// Channel 4: (4-1)/2 = 1 in integer division, so it shares ScaleIndex[1] and Alarm_NO_2
        /// with channel 3 and differs in code A004 and label "NO.04".
        /// </summary>
        public bool MeteringTimeout_NO_4
        {
            get { return _MeteringTimeout_NO_4; }
            set
            {
                if (_MeteringTimeout_NO_4 != value)
                {
                    if (value)
                    {//A004
                        // Appends the A004 text. A later clear of channel 3 uses Replace on A003
                        // only, so this text stays in place.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A004").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_2 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 1)
                        {
                            // Type 1, label "NO.04", sort 4. Throughout this family the sort value
                            // equals the channel number in the label.
                            AlarmMassage(1, "A004", MicroScale_2412.ScaleIndex[1], "NO.04", 4);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A004").ToString(), "");
                        // Clearing channel 4 lowers Alarm_NO_2 even if channel 3's timeout is
                        // still true.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_2 = false;
                    }

                    _MeteringTimeout_NO_4 = value;
                    OnPropertyChanged("MeteringTimeout_NO_4");

                }
            }
        }

        /// <summary>
        /// NO.5超时
        /// </summary>
        private bool _MeteringTimeout_NO_5 = false;
        /// <summary>
        /// Channel 5: (5-1)/2 = 2 selects ScaleIndex[2] and Alarm_NO_3, the third scale.
        /// </summary>
        public bool MeteringTimeout_NO_5
        {
            get { return _MeteringTimeout_NO_5; }
            set
            {
                if (_MeteringTimeout_NO_5 != value)
                {
                    if (value)
                    {//A005
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A005").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_3 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 2)
                        {
                            // Three ScaleIndex values are needed (Count() > 2) before
                            // ScaleIndex[2] is passed on to be recorded.
                            AlarmMassage(1, "A005", MicroScale_2412.ScaleIndex[2], "NO.05", 5);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A005").ToString(), "");
                        // The text removal and the flag reset both happen before the field is
                        // stored, in the same order as on the rising edge.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_3 = false;
                    }
                    _MeteringTimeout_NO_5 = value;
                    OnPropertyChanged("MeteringTimeout_NO_5");

                }
            }
        }

        /// <summary>
        /// NO.6超时
        /// </summary>
        private bool _MeteringTimeout_NO_6 = false;
        /// <summary>
        /// Channel 6: (6-1)/2 = 2 in integer division, so it pairs with channel 5 on ScaleIndex[2]
        /// and Alarm_NO_3.
        /// </summary>
        public bool MeteringTimeout_NO_6
        {
            get { return _MeteringTimeout_NO_6; }
            set
            {
                if (_MeteringTimeout_NO_6 != value)
                {
                    if (value)
                    {//A006
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A006").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_3 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 2)
                        {
                            // Type 1, label "NO.06", sort 6. Whether it is recorded depends on the
                            // queue entry that ScaleIndex[2] points at and on that entry's alarm
                            // list.
                            AlarmMassage(1, "A006", MicroScale_2412.ScaleIndex[2], "NO.06", 6);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A006").ToString(), "");
                        // Lowers the third-scale flag that channel 5 also drives.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_3 = false;
                    }
                    _MeteringTimeout_NO_6 = value;
                    OnPropertyChanged("MeteringTimeout_NO_6");

                }
            }
        }

        /// <summary>
        /// NO.7超时
        /// </summary>
        private bool _MeteringTimeout_NO_7 = false;
        /// <summary>
        /// Channel 7 starts the fourth scale's pair and takes its text from resource A007.
        /// </summary>
        public bool MeteringTimeout_NO_7
        {
            get { return _MeteringTimeout_NO_7; }
            set
            {
                if (_MeteringTimeout_NO_7 != value)
                {
                    if (value)
                    {//A007
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A007").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_4 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 3)
                        {
                            // Count() > 3 requires four ScaleIndex values before ScaleIndex[3] is
                            // used. The value passed is a position in the scheduling queue, not
                            // the channel number.
                            AlarmMassage(1, "A007", MicroScale_2412.ScaleIndex[3], "NO.07", 7);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A007").ToString(), "");
                        // Clearing channel 7 lowers Alarm_NO_4 even while channel 8 is still in
                        // timeout.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_4 = false;
                    }
                    _MeteringTimeout_NO_7 = value;
                    OnPropertyChanged("MeteringTimeout_NO_7");

                }
            }
        }

        /// <summary>
        /// NO.8超时
        /// </summary>
        private bool _MeteringTimeout_NO_8 = false;
        /// <summary>
        /// Channel 8: (8-1)/2 = 3, the partner of channel 7 on ScaleIndex[3] and Alarm_NO_4, with
        /// code A008.
        /// </summary>
        public bool MeteringTimeout_NO_8
        {
            get { return _MeteringTimeout_NO_8; }
            set
            {
                if (_MeteringTimeout_NO_8 != value)
                {
                    if (value)
                    {//A008
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A008").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_4 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 3)
                        {
                            // Type 1, label "NO.08", sort 8. A second rising edge while the same
                            // queue entry still lists this label and type writes nothing.
                            AlarmMassage(1, "A008", MicroScale_2412.ScaleIndex[3], "NO.08", 8);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A008").ToString(), "");
                        // Removes only the A008 text and leaves channel 7's text in place.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_4 = false;
                    }
                    _MeteringTimeout_NO_8 = value;
                    OnPropertyChanged("MeteringTimeout_NO_8");

                }
            }
        }

        /// <summary>
        /// NO.9超时
        /// </summary>
        private bool _MeteringTimeout_NO_9 = false;
        /// <summary>
        /// Channel 9: (9-1)/2 = 4 selects ScaleIndex[4] and Alarm_NO_5, the fifth scale.
        /// </summary>
        public bool MeteringTimeout_NO_9
        {
            get { return _MeteringTimeout_NO_9; }
            set
            {
                if (_MeteringTimeout_NO_9 != value)
                {
                    if (value)
                    {//A009
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A009").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_5 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 4)
                        {
                            // Five ScaleIndex values are needed (Count() > 4) before this channel
                            // records.
                            AlarmMassage(1, "A009", MicroScale_2412.ScaleIndex[4], "NO.09", 9);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A009").ToString(), "");
                        // Lowers Alarm_NO_5, which tolerance channels 9 and 10 and the fifth-scale
                        // weight-check, motor and abnormal setters also write.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_5 = false;
                    }
                    _MeteringTimeout_NO_9 = value;
                    OnPropertyChanged("MeteringTimeout_NO_9");

                }
            }
        }

        /// <summary>
        /// NO.10超时
        /// </summary>
        private bool _MeteringTimeout_NO_10 = false;
        /// <summary>
        /// Channel 10: (10-1)/2 = 4 in integer division, so it shares ScaleIndex[4] and Alarm_NO_5
        /// with channel 9.
        /// </summary>
        public bool MeteringTimeout_NO_10
        {
            get { return _MeteringTimeout_NO_10; }
            set
            {
                if (_MeteringTimeout_NO_10 != value)
                {
                    if (value)
                    {//A010
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A010").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_5 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 4)
                        {
                            // Type 1, label "NO.10", sort 10. The two-digit label keeps the same
                            // "NO.nn" form as "NO.01" to "NO.09".
                            AlarmMassage(1, "A010", MicroScale_2412.ScaleIndex[4], "NO.10", 10);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A010").ToString(), "");
                        // Clearing channel 10 lowers the fifth-scale flag whatever channel 9's
                        // state is.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_5 = false;
                    }
                    _MeteringTimeout_NO_10 = value;
                    OnPropertyChanged("MeteringTimeout_NO_10");

                }
            }
        }

        /// <summary>
        /// NO.11超时
        /// </summary>
        private bool _MeteringTimeout_NO_11 = false;
        /// <summary>
        /// Channel 11: (11-1)/2 = 5 selects ScaleIndex[5] and Alarm_NO_6.
        /// </summary>
        public bool MeteringTimeout_NO_11
        {
            get { return _MeteringTimeout_NO_11; }
            set
            {
                if (_MeteringTimeout_NO_11 != value)
                {
                    if (value)
                    {//A011
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A011").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_6 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 5)
                        {
                            // Six ScaleIndex values are required (Count() > 5). The record is type
                            // 1, label "NO.11", sort 11.
                            AlarmMassage(1, "A011", MicroScale_2412.ScaleIndex[5], "NO.11", 11);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A011").ToString(), "");
                        // Removes every occurrence of the A011 text from the accumulated channel
                        // text.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_6 = false;
                    }
                    _MeteringTimeout_NO_11 = value;
                    OnPropertyChanged("MeteringTimeout_NO_11");

                }
            }
        }

        /// <summary>
        /// NO.12超时
        /// </summary>
        private bool _MeteringTimeout_NO_12 = false;
        /// <summary>
        /// Channel 12: (12-1)/2 = 5, the partner of channel 11 on ScaleIndex[5] and Alarm_NO_6.
        /// </summary>
        public bool MeteringTimeout_NO_12
        {
            get { return _MeteringTimeout_NO_12; }
            set
            {
                if (_MeteringTimeout_NO_12 != value)
                {
                    if (value)
                    {//A012
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A012").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_6 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 5)
                        {
                            // Type 1, label "NO.12", sort 12. The same label is also used by
                            // tolerance channel 12 (type 2), but the different type makes that a
                            // separate list entry.
                            AlarmMassage(1, "A012", MicroScale_2412.ScaleIndex[5], "NO.12", 12);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A012").ToString(), "");
                        // Lowers Alarm_NO_6 even if channel 11 is still true.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_6 = false;
                    }
                    _MeteringTimeout_NO_12 = value;
                    OnPropertyChanged("MeteringTimeout_NO_12");

                }
            }
        }

        /// <summary>
        /// NO.13超时
        /// </summary>
        private bool _MeteringTimeout_NO_13 = false;
        /// <summary>
        /// Channel 13: (13-1)/2 = 6 selects ScaleIndex[6] and Alarm_NO_7.
        /// </summary>
        public bool MeteringTimeout_NO_13
        {
            get { return _MeteringTimeout_NO_13; }
            set
            {
                if (_MeteringTimeout_NO_13 != value)
                {
                    if (value)
                    {//A013
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A013").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_7 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 6)
                        {
                            // Seven ScaleIndex values are needed (Count() > 6) before
                            // ScaleIndex[6] is read.
                            AlarmMassage(1, "A013", MicroScale_2412.ScaleIndex[6], "NO.13", 13);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A013").ToString(), "");
                        // The clearing branch writes no record, so only rising edges reach the
                        // alarm database.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_7 = false;
                    }
                    _MeteringTimeout_NO_13 = value;
                    OnPropertyChanged("MeteringTimeout_NO_13");

                }
            }
        }

        /// <summary>
        /// NO.14超时
        /// </summary>
        private bool _MeteringTimeout_NO_14 = false;
        /// <summary>
        /// Channel 14: (14-1)/2 = 6 in integer division, so it pairs with channel 13 on
        /// ScaleIndex[6] and Alarm_NO_7.
        /// </summary>
        public bool MeteringTimeout_NO_14
        {
            get { return _MeteringTimeout_NO_14; }
            set
            {
                if (_MeteringTimeout_NO_14 != value)
                {
                    if (value)
                    {//A014
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A014").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_7 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 6)
                        {
                            // Type 1, label "NO.14", sort 14, against the queue entry that
                            // ScaleIndex[6] points at.
                            AlarmMassage(1, "A014", MicroScale_2412.ScaleIndex[6], "NO.14", 14);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A014").ToString(), "");
                        // Lowers the seventh-scale flag that channel 13 also drives.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_7 = false;
                    }
                    _MeteringTimeout_NO_14 = value;
                    OnPropertyChanged("MeteringTimeout_NO_14");
                }
            }
        }

        /// <summary>
        /// NO.15超时
        /// </summary>
        private bool _MeteringTimeout_NO_15 = false;
        /// <summary>
        /// Channel 15: (15-1)/2 = 7 selects ScaleIndex[7] and Alarm_NO_8.
        /// </summary>
        public bool MeteringTimeout_NO_15
        {
            get { return _MeteringTimeout_NO_15; }
            set
            {
                if (_MeteringTimeout_NO_15 != value)
                {
                    if (value)
                    {//A015
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A015").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_8 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 7)
                        {
                            // Eight ScaleIndex values are needed (Count() > 7). The record is type
                            // 1, label "NO.15", sort 15.
                            AlarmMassage(1, "A015", MicroScale_2412.ScaleIndex[7], "NO.15", 15);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A015").ToString(), "");
                        // Strips only the A015 text; any other channel text already in
                        // ErrorMassage keeps its place.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_8 = false;
                    }
                    _MeteringTimeout_NO_15 = value;
                    OnPropertyChanged("MeteringTimeout_NO_15");

                }
            }
        }

        /// <summary>
        /// NO.16超时
        /// </summary>
        private bool _MeteringTimeout_NO_16 = false;
        /// <summary>
        /// Channel 16: (16-1)/2 = 7, the partner of channel 15 on ScaleIndex[7] and Alarm_NO_8.
        /// </summary>
        public bool MeteringTimeout_NO_16
        {
            get { return _MeteringTimeout_NO_16; }
            set
            {
                if (_MeteringTimeout_NO_16 != value)
                {
                    if (value)
                    {//A016
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A016").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_8 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 7)
                        {
                            // Type 1, label "NO.16", sort 16, recorded once per queue entry for
                            // this label and type.
                            AlarmMassage(1, "A016", MicroScale_2412.ScaleIndex[7], "NO.16", 16);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A016").ToString(), "");
                        // Clearing channel 16 lowers Alarm_NO_8 even while channel 15 is in
                        // timeout.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_8 = false;
                    }
                    _MeteringTimeout_NO_16 = value;
                    OnPropertyChanged("MeteringTimeout_NO_16");

                }
            }
        }

        /// <summary>
        /// NO.17超时
        /// </summary>
        private bool _MeteringTimeout_NO_17 = false;
        /// <summary>
        /// Channel 17: (17-1)/2 = 8 selects ScaleIndex[8] and Alarm_NO_9.
        /// </summary>
        public bool MeteringTimeout_NO_17
        {
            get { return _MeteringTimeout_NO_17; }
            set
            {
                if (_MeteringTimeout_NO_17 != value)
                {
                    if (value)
                    {//A017
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A017").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_9 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 8)
                        {
                            // Nine ScaleIndex values are needed (Count() > 8) before this channel
                            // records.
                            AlarmMassage(1, "A017", MicroScale_2412.ScaleIndex[8], "NO.17", 17);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A017").ToString(), "");
                        // Lowers the ninth-scale flag, which channel 18 also sets.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_9 = false;
                    }
                    _MeteringTimeout_NO_17 = value;
                    OnPropertyChanged("MeteringTimeout_NO_17");

                }
            }
        }

        /// <summary>
        /// NO.18超时
        /// </summary>
        private bool _MeteringTimeout_NO_18 = false;
        /// <summary>
        /// Channel 18: (18-1)/2 = 8 in integer division, so it shares ScaleIndex[8] and Alarm_NO_9
        /// with channel 17.
        /// </summary>
        public bool MeteringTimeout_NO_18
        {
            get { return _MeteringTimeout_NO_18; }
            set
            {
                if (_MeteringTimeout_NO_18 != value)
                {
                    if (value)
                    {//A018
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A018").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_9 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 8)
                        {
                            // Type 1, label "NO.18", sort 18.
                            AlarmMassage(1, "A018", MicroScale_2412.ScaleIndex[8], "NO.18", 18);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A018").ToString(), "");
                        // Removes the A018 text and lowers Alarm_NO_9 whatever channel 17's state
                        // is.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_9 = false;
                    }
                    _MeteringTimeout_NO_18 = value;
                    OnPropertyChanged("MeteringTimeout_NO_18");

                }
            }
        }

        /// <summary>
        /// NO.19超时
        /// </summary>
        private bool _MeteringTimeout_NO_19 = false;
        /// <summary>
        /// Channel 19: (19-1)/2 = 9 selects ScaleIndex[9] and Alarm_NO_10.
        /// </summary>
        public bool MeteringTimeout_NO_19
        {
            get { return _MeteringTimeout_NO_19; }
            set
            {
                if (_MeteringTimeout_NO_19 != value)
                {
                    if (value)
                    {//A019
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A019").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_10 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 9)
                        {
                            // Ten ScaleIndex values are needed (Count() > 9). The record is type
                            // 1, label "NO.19", sort 19.
                            AlarmMassage(1, "A019", MicroScale_2412.ScaleIndex[9], "NO.19", 19);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A019").ToString(), "");
                        // Lowers Alarm_NO_10, which channel 20 and the tenth-scale tolerance,
                        // weight-check, motor and abnormal setters also write.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_10 = false;
                    }
                    _MeteringTimeout_NO_19 = value;
                    OnPropertyChanged("MeteringTimeout_NO_19");

                }
            }
        }

        /// <summary>
        /// NO.20超时
        /// </summary>
        private bool _MeteringTimeout_NO_20 = false;
        /// <summary>
        /// Channel 20: (20-1)/2 = 9, the partner of channel 19. It is the highest timeout channel
        /// whose text comes from application resources.
        /// </summary>
        public bool MeteringTimeout_NO_20
        {
            get { return _MeteringTimeout_NO_20; }
            set
            {
                if (_MeteringTimeout_NO_20 != value)
                {
                    if (value)
                    {//A020
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A020").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_10 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 9)
                        {
                            // Type 1, label "NO.20", sort 20, against the queue entry at
                            // ScaleIndex[9].
                            AlarmMassage(1, "A020", MicroScale_2412.ScaleIndex[9], "NO.20", 20);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A020").ToString(), "");
                        // Clearing channel 20 removes the A020 text and lowers the tenth-scale
                        // flag.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_10 = false;
                    }
                    _MeteringTimeout_NO_20 = value;
                    OnPropertyChanged("MeteringTimeout_NO_20");

                }
            }
        }

        /// <summary>
        /// NO.21超时
        /// </summary>
        private bool _MeteringTimeout_NO_21 = false;
        /// <summary>
        /// Channel 21: (21-1)/2 = 10 selects ScaleIndex[10] and Alarm_NO_11, with text from
        /// word-bank code AA021.
        /// </summary>
        public bool MeteringTimeout_NO_21
        {
            get { return _MeteringTimeout_NO_21; }
            set
            {
                if (_MeteringTimeout_NO_21 != value)
                {
                    if (value)
                    {//AA021
                        // Channels 21 and up read their text from the word bank instead of WPF
                        // resources.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AA021");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_11 = true;
                        // Channels 21 and 22 need at least 11 configured scales before a record is
                        // written.
                        if (MicroScale_2412.ScaleIndex.Count() > 10)
                        {
                            // Type 1 with label "NO.21". The code passed is the word-bank code
                            // AA021, and it ends up in the record's AlarmMsg field.
                            AlarmMassage(1, "AA021", MicroScale_2412.ScaleIndex[10], "NO.21", 21);
                        }
                    }
                    else
                    {
                        // The clearing branch looks the text up in the word bank again. Replace
                        // strips it only if that lookup returns the same string that was appended
                        // on the rising edge.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AA021"), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_11 = false;
                    }
                    _MeteringTimeout_NO_21 = value;
                    OnPropertyChanged("MeteringTimeout_NO_21");

                }
            }
        }

        /// <summary>
        /// NO.22超时
        /// </summary>
        private bool _MeteringTimeout_NO_22 = false;
        /// <summary>
        /// Channel 22: (22-1)/2 = 10, the partner of channel 21 on ScaleIndex[10] and Alarm_NO_11.
        /// </summary>
        public bool MeteringTimeout_NO_22
        {
            get { return _MeteringTimeout_NO_22; }
            set
            {
                if (_MeteringTimeout_NO_22 != value)
                {
                    if (value)
                    {//AA022

                        // Appends the word-bank text for AA022 instead of a resource string.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AA022");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_11 = true;
                        // Same threshold as channel 21: eleven ScaleIndex values must be present.
                        if (MicroScale_2412.ScaleIndex.Count() > 10)
                        {
                            // Type 1, label "NO.22", sort 22.
                            AlarmMassage(1, "AA022", MicroScale_2412.ScaleIndex[10], "NO.22", 22);
                        }
                    }
                    else
                    {
                        // Removes the AA022 text using a fresh word-bank lookup, then lowers the
                        // flag shared with channel 21.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AA022"), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_11 = false;
                    }
                    _MeteringTimeout_NO_22 = value;
                    OnPropertyChanged("MeteringTimeout_NO_22");

                }
            }
        }

        /// <summary>
        /// NO.23超时
        /// </summary>
        private bool _MeteringTimeout_NO_23 = false;
        /// <summary>
        /// Channel 23: (23-1)/2 = 11 selects ScaleIndex[11] and Alarm_NO_12, the twelfth and last
        /// scale flag in this class.
        /// </summary>
        public bool MeteringTimeout_NO_23
        {
            get { return _MeteringTimeout_NO_23; }
            set
            {
                if (_MeteringTimeout_NO_23 != value)
                {
                    if (value)
                    {//AA023
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AA023");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_12 = true;
                        // Count() > 11 means twelve ScaleIndex values must be present before
                        // ScaleIndex[11] is read.
                        if (MicroScale_2412.ScaleIndex.Count() > 11)
                        {
                            // Type 1, label "NO.23", sort 23, with word-bank code AA023 stored as
                            // the message.
                            AlarmMassage(1, "AA023", MicroScale_2412.ScaleIndex[11], "NO.23", 23);
                        }
                    }
                    else
                    {
                        // Strips the AA023 text and lowers Alarm_NO_12 even if channel 24 is still
                        // true.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AA023"), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_12 = false;
                    }
                    _MeteringTimeout_NO_23 = value;
                    OnPropertyChanged("MeteringTimeout_NO_23");

                }
            }
        }

        /// <summary>
        /// NO.24超时
        /// </summary>
        private bool _MeteringTimeout_NO_24 = false;
        /// <summary>
        /// Channel 24: (24-1)/2 = 11 in integer division, so it pairs with channel 23 on
        /// ScaleIndex[11] and Alarm_NO_12.
        /// </summary>
        public bool MeteringTimeout_NO_24
        {
            get { return _MeteringTimeout_NO_24; }
            set
            {
                if (_MeteringTimeout_NO_24 != value)
                {
                    if (value)
                    {//AA024
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AA024");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_12 = true;
                        if (MicroScale_2412.ScaleIndex.Count() > 11)
                        {
                            // Highest timeout channel: type 1, label "NO.24", sort 24.
                            AlarmMassage(1, "AA024", MicroScale_2412.ScaleIndex[11], "NO.24", 24);
                        }
                    }
                    else
                    {
                        // Clearing looks up AA024 again and lowers the twelfth-scale flag.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AA024"), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_12 = false;
                    }
                    _MeteringTimeout_NO_24 = value;
                    OnPropertyChanged("MeteringTimeout_NO_24");

                }
            }
        }

        #endregion

        #region 称量超差

        /// <summary>
        /// NO.1超差
        /// </summary>
        private bool _MeteringOverproof_NO_1 = false;
        /// <summary>
        /// Tolerance alarms use the same channel-to-scale pairing as the timeouts, recorded with
        /// type 2.
        /// </summary>
        public bool MeteringOverproof_NO_1
        {
            get { return _MeteringOverproof_NO_1; }
            set
            {
                // Same change-only guard as the timeout setters: equal values return without
                // touching text, flag or record.
                if (_MeteringOverproof_NO_1 != value)
                {
                    // This setter stores the field before its side effects, unlike its siblings.
                    // If FindResource throws, the new value is already kept and the rising edge is
                    // not repeated.
                    _MeteringOverproof_NO_1 = value;
                    //A021
                    if (value)
                    {
                        // Tolerance codes run from A021 for channel 1 to A040 for channel 20, so
                        // this channel's text is A021.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A021").ToString();
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 0)
                        {
                            // Type 2 with label "NO.01". The type is part of the lookup key, so a
                            // channel 1 timeout (type 1) and a channel 1 tolerance alarm on the
                            // same queue entry are recorded separately.
                            AlarmMassage(2, "A021", MicroScale_2412.ScaleIndex[0], "NO.01", 1);
                        }

                    }
                    else
                    {
                        // Removes only the A021 text. The flag is handled after the branch for
                        // both directions.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A021").ToString(), "");
                    }
                    // Written after the branch, so the channel 1 flag mirrors this value in both
                    // directions.
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_1 = value;

                    // Announced after both the text and the flag have settled.
                    OnPropertyChanged("MeteringOverproof_NO_1");
                }
            }
        }

        /// <summary>
        /// NO.2超差
        /// </summary>
        private bool _MeteringOverproof_NO_2 = false;
        /// <summary>
        /// Tolerance channel 2 uses ScaleIndex[0] and Alarm_NO_1 like channel 1. Unlike channel 1,
        /// it stores its field after the side effects, so a lookup failure leaves it false and the
        /// next true write retries.
        /// </summary>
        public bool MeteringOverproof_NO_2
        {
            get { return _MeteringOverproof_NO_2; }
            set
            {
                if (_MeteringOverproof_NO_2 != value)
                {
                    if (value)
                    {//A022
                        // A022 is appended after any texts already accumulated, including timeout
                        // texts from the same scale.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A022").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_1 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 0)
                        {
                            // Type 2, label "NO.02", sort 2. A type 1 entry with the same label on
                            // the same queue entry does not block this record.
                            AlarmMassage(2, "A022", MicroScale_2412.ScaleIndex[0], "NO.02", 2);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A022").ToString(), "");
                        // Lowers the first-scale flag even if tolerance channel 1, or a timeout on
                        // that scale, is still true.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_1 = false;
                    }
                    _MeteringOverproof_NO_2 = value;
                    OnPropertyChanged("MeteringOverproof_NO_2");

                }
            }
        }

        /// <summary>
        /// NO.3超差
        /// </summary>
        private bool _MeteringOverproof_NO_3 = false;
        /// <summary>
        /// Tolerance channel 3: (3-1)/2 = 1 selects ScaleIndex[1] and Alarm_NO_2, with text A023.
        /// </summary>
        public bool MeteringOverproof_NO_3
        {
            get { return _MeteringOverproof_NO_3; }
            set
            {
                if (_MeteringOverproof_NO_3 != value)
                {
                    if (value)
                    {//A023
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A023").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_2 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 1)
                        {
                            // Two ScaleIndex values are needed (Count() > 1). The record is type
                            // 2, label "NO.03", sort 3.
                            AlarmMassage(2, "A023", MicroScale_2412.ScaleIndex[1], "NO.03", 3);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A023").ToString(), "");
                        // Lowers Alarm_NO_2, which the second-scale timeout channels also write.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_2 = false;
                    }
                    _MeteringOverproof_NO_3 = value;
                    OnPropertyChanged("MeteringOverproof_NO_3");

                }
            }
        }

        /// <summary>
        /// NO.4超差
        /// </summary>
        private bool _MeteringOverproof_NO_4 = false;
        /// <summary>
        /// Tolerance channel 4: (4-1)/2 = 1, the partner of channel 3 on ScaleIndex[1] and
        /// Alarm_NO_2.
        /// </summary>
        public bool MeteringOverproof_NO_4
        {
            get { return _MeteringOverproof_NO_4; }
            set
            {
                if (_MeteringOverproof_NO_4 != value)
                {
                    if (value)
                    {//A024
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A024").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_2 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 1)
                        {
                            // Type 2, label "NO.04", sort 4.
                            AlarmMassage(2, "A024", MicroScale_2412.ScaleIndex[1], "NO.04", 4);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A024").ToString(), "");
                        // Clears A024 and lowers the second-scale flag whatever channel 3's state
                        // is.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_2 = false;
                    }
                    _MeteringOverproof_NO_4 = value;
                    OnPropertyChanged("MeteringOverproof_NO_4");

                }
            }
        }

        /// <summary>
        /// NO.05超差
        /// </summary>
        private bool _MeteringOverproof_NO_5 = false;
        /// <summary>
        /// Tolerance channel 5: (5-1)/2 = 2 selects ScaleIndex[2] and Alarm_NO_3, with text A025.
        /// </summary>
        public bool MeteringOverproof_NO_5
        {
            get { return _MeteringOverproof_NO_5; }
            set
            {
                if (_MeteringOverproof_NO_5 != value)
                {
                    if (value)
                    {//A025
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A025").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_3 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 2)
                        {
                            // Three ScaleIndex values are needed (Count() > 2) before this channel
                            // records.
                            AlarmMassage(2, "A025", MicroScale_2412.ScaleIndex[2], "NO.05", 5);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A025").ToString(), "");
                        // Lowers the third-scale flag, which tolerance channel 6 also drives.
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_3 = false;
                    }
                    _MeteringOverproof_NO_5 = value;
                    OnPropertyChanged("MeteringOverproof_NO_5");

                }
            }
        }

        /// <summary>
        /// NO.6超差
        /// </summary>
        private bool _MeteringOverproof_NO_6 = false;
        /// <summary>
        /// Tolerance channel 6: (6-1)/2 = 2 in integer division, so it pairs with channel 5 on
        /// ScaleIndex[2] and Alarm_NO_3.
        /// </summary>
        public bool MeteringOverproof_NO_6
        {
            get { return _MeteringOverproof_NO_6; }
            set
            {
                if (_MeteringOverproof_NO_6 != value)
                {
                    if (value)
                    {//A026
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A026").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_3 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 2)
                        {
                            // Type 2, label "NO.06", sort 6, recorded once per queue entry for
                            // this pair.
                            AlarmMassage(2, "A026", MicroScale_2412.ScaleIndex[2], "NO.06", 6);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A026").ToString(), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_3 = false;
                    }
                    _MeteringOverproof_NO_6 = value;
                    OnPropertyChanged("MeteringOverproof_NO_6");

                }
            }
        }

        /// <summary>
        /// NO.07超差
        /// </summary>
        private bool _MeteringOverproof_NO_7 = false;
        /// <summary>
        /// Tolerance channel 7: (7-1)/2 = 3 selects ScaleIndex[3] and Alarm_NO_4, with text A027.
        /// </summary>
        public bool MeteringOverproof_NO_7
        {
            get { return _MeteringOverproof_NO_7; }
            set
            {
                if (_MeteringOverproof_NO_7 != value)
                {
                    if (value)
                    {//A027
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A027").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_4 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 3)
                        {
                            // Four ScaleIndex values are needed (Count() > 3). The record is type
                            // 2, label "NO.07", sort 7.
                            AlarmMassage(2, "A027", MicroScale_2412.ScaleIndex[3], "NO.07", 7);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A027").ToString(), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_4 = false;
                    }
                    _MeteringOverproof_NO_7 = value;
                    OnPropertyChanged("MeteringOverproof_NO_7");

                }
            }
        }

        /// <summary>
        /// NO.08超差
        /// </summary>
        private bool _MeteringOverproof_NO_8 = false;
        /// <summary>
        /// Tolerance channel 8: (8-1)/2 = 3, sharing ScaleIndex[3] and Alarm_NO_4 with channel 7.
        /// </summary>
        public bool MeteringOverproof_NO_8
        {
            get { return _MeteringOverproof_NO_8; }
            set
            {
                if (_MeteringOverproof_NO_8 != value)
                {
                    if (value)
                    {//A028
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A028").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_4 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 3)
                        {
                            // Type 2, label "NO.08", sort 8, stored with code A028 as its message.
                            AlarmMassage(2, "A028", MicroScale_2412.ScaleIndex[3], "NO.08", 8);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A028").ToString(), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_4 = false;
                    }

                    _MeteringOverproof_NO_8 = value;
                    OnPropertyChanged("MeteringOverproof_NO_8");
                }
            }
        }

        /// <summary>
        /// NO.09超差
        /// </summary>
        private bool _MeteringOverproof_NO_9 = false;
        /// <summary>
        /// Tolerance channel 9: (9-1)/2 = 4 selects ScaleIndex[4] and Alarm_NO_5, with text A029.
        /// </summary>
        public bool MeteringOverproof_NO_9
        {
            get { return _MeteringOverproof_NO_9; }
            set
            {
                if (_MeteringOverproof_NO_9 != value)
                {
                    if (value)
                    {//A029
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A029").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_5 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 4)
                        {
                            // Five ScaleIndex values are needed (Count() > 4) before ScaleIndex[4]
                            // is read.
                            AlarmMassage(2, "A029", MicroScale_2412.ScaleIndex[4], "NO.09", 9);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A029").ToString(), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_5 = false;
                    }
                    _MeteringOverproof_NO_9 = value;
                    OnPropertyChanged("MeteringOverproof_NO_9");

                }
            }
        }

        /// <summary>
        /// NO.10超差
        /// </summary>
        private bool _MeteringOverproof_NO_10 = false;
        /// <summary>
        /// Tolerance channel 10: (10-1)/2 = 4, the partner of channel 9 on the fifth scale.
        /// </summary>
        public bool MeteringOverproof_NO_10
        {
            get { return _MeteringOverproof_NO_10; }
            set
            {
                if (_MeteringOverproof_NO_10 != value)
                {
                    if (value)
                    {//A030
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A030").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_5 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 4)
                        {
                            // Type 2, label "NO.10", sort 10.
                            AlarmMassage(2, "A030", MicroScale_2412.ScaleIndex[4], "NO.10", 10);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A030").ToString(), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_5 = false;
                    }
                    _MeteringOverproof_NO_10 = value;
                    OnPropertyChanged("MeteringOverproof_NO_10");

                }
            }
        }

        /// <summary>
        /// NO.11超差
        /// </summary>
        private bool _MeteringOverproof_NO_11 = false;
        /// <summary>
        /// Tolerance channel 11: (11-1)/2 = 5 selects ScaleIndex[5] and Alarm_NO_6, with text A031.
        /// </summary>
        public bool MeteringOverproof_NO_11
        {
            get { return _MeteringOverproof_NO_11; }
            set
            {
                if (_MeteringOverproof_NO_11 != value)
                {
                    if (value)
                    {//A031
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A031").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_6 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 5)
                        {
                            // Six ScaleIndex values are needed (Count() > 5). The record is type
                            // 2, label "NO.11", sort 11.
                            AlarmMassage(2, "A031", MicroScale_2412.ScaleIndex[5], "NO.11", 11);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A031").ToString(), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_6 = false;
                    }
                    _MeteringOverproof_NO_11 = value;
                    OnPropertyChanged("MeteringOverproof_NO_11");

                }
            }
        }

        /// <summary>
        /// NO.12超差
        /// </summary>
        private bool _MeteringOverproof_NO_12 = false;
        /// <summary>
        /// Tolerance channel 12: (12-1)/2 = 5 in integer division, so it pairs with channel 11 on
        /// ScaleIndex[5].
        /// </summary>
        public bool MeteringOverproof_NO_12
        {
            get { return _MeteringOverproof_NO_12; }
            set
            {
                if (_MeteringOverproof_NO_12 != value)
                {
                    if (value)
                    {//A032
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A032").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_6 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 5)
                        {
                            // Type 2, label "NO.12", sort 12, with A032 stored as the message.
                            AlarmMassage(2, "A032", MicroScale_2412.ScaleIndex[5], "NO.12", 12);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A032").ToString(), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_6 = false;
                    }
                    _MeteringOverproof_NO_12 = value;
                    OnPropertyChanged("MeteringOverproof_NO_12");

                }
            }
        }

        /// <summary>
        /// NO.13超差
        /// </summary>
        private bool _MeteringOverproof_NO_13 = false;
        /// <summary>
        /// Tolerance channel 13: (13-1)/2 = 6 selects ScaleIndex[6] and Alarm_NO_7, with text A033.
        /// </summary>
        public bool MeteringOverproof_NO_13
        {
            get { return _MeteringOverproof_NO_13; }
            set
            {
                if (_MeteringOverproof_NO_13 != value)
                {
                    if (value)
                    {//A033
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A033").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_7 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 6)
                        {
                            // Seven ScaleIndex values are needed (Count() > 6) before this channel
                            // records.
                            AlarmMassage(2, "A033", MicroScale_2412.ScaleIndex[6], "NO.13", 13);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A033").ToString(), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_7 = false;
                    }
                    _MeteringOverproof_NO_13 = value;
                    OnPropertyChanged("MeteringOverproof_NO_13");
                   

                }
            }
        }

        /// <summary>
        /// NO.14超差
        /// </summary>
        private bool _MeteringOverproof_NO_14 = false;
        /// <summary>
        /// Tolerance channel 14: (14-1)/2 = 6, sharing ScaleIndex[6] and Alarm_NO_7 with channel
        /// 13.
        /// </summary>
        public bool MeteringOverproof_NO_14
        {
            get { return _MeteringOverproof_NO_14; }
            set
            {
                if (_MeteringOverproof_NO_14 != value)
                {
                    if (value)
                    {//A034
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A034").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_7 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 6)
                        {
                            // Type 2, label "NO.14", sort 14.
                            AlarmMassage(2, "A034", MicroScale_2412.ScaleIndex[6], "NO.14", 14);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A034").ToString(), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_7 = false;
                    }
                    _MeteringOverproof_NO_14 = value;
                    OnPropertyChanged("MeteringOverproof_NO_14");
                }
            }
        }

        /// <summary>
        /// NO.15超差
        /// </summary>
        private bool _MeteringOverproof_NO_15 = false;
        /// <summary>
        /// Tolerance channel 15: (15-1)/2 = 7 selects ScaleIndex[7] and Alarm_NO_8, with text A035.
        /// </summary>
        public bool MeteringOverproof_NO_15
        {
            get { return _MeteringOverproof_NO_15; }
            set
            {
                if (_MeteringOverproof_NO_15 != value)
                {
                    if (value)
                    {//A035
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A035").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_8 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 7)
                        {
                            // Eight ScaleIndex values are needed (Count() > 7). The record is type
                            // 2, label "NO.15", sort 15.
                            AlarmMassage(2, "A035", MicroScale_2412.ScaleIndex[7], "NO.15", 15);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A035").ToString(), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_8 = false;
                    }
                    _MeteringOverproof_NO_15 = value;
                    OnPropertyChanged("MeteringOverproof_NO_15");

                }
            }
        }

        /// <summary>
        /// NO.16超差
        /// </summary>
        private bool _MeteringOverproof_NO_16 = false;
        /// <summary>
        /// Tolerance channel 16: (16-1)/2 = 7, the partner of channel 15 on the eighth scale.
        /// </summary>
        public bool MeteringOverproof_NO_16
        {
            get { return _MeteringOverproof_NO_16; }
            set
            {
                if (_MeteringOverproof_NO_16 != value)
                {
                    if (value)
                    {//A036
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A036").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_8 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 7)
                        {
                            // Type 2, label "NO.16", sort 16.
                            AlarmMassage(2, "A036", MicroScale_2412.ScaleIndex[7], "NO.16", 16);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A036").ToString(), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_8 = false;
                    }
                    _MeteringOverproof_NO_16 = value;
                    OnPropertyChanged("MeteringOverproof_NO_16");
                }
            }
        }

        /// <summary>
        /// NO.17超差
        /// </summary>
        private bool _MeteringOverproof_NO_17 = false;
        /// <summary>
        /// Tolerance channel 17: (17-1)/2 = 8 selects ScaleIndex[8] and Alarm_NO_9, with text A037.
        /// </summary>
        public bool MeteringOverproof_NO_17
        {
            get { return _MeteringOverproof_NO_17; }
            set
            {
                if (_MeteringOverproof_NO_17 != value)
                {
                    if (value)
                    {//A037
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A037").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_9 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 8)
                        {
                            // Nine ScaleIndex values are needed (Count() > 8) before ScaleIndex[8]
                            // is read.
                            AlarmMassage(2, "A037", MicroScale_2412.ScaleIndex[8], "NO.17", 17);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A037").ToString(), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_9 = false;
                    }
                    _MeteringOverproof_NO_17 = value;
                    OnPropertyChanged("MeteringOverproof_NO_17");
                }

            }
        }

        /// <summary>
        /// NO.18超差
        /// </summary>
        private bool _MeteringOverproof_NO_18 = false;
        /// <summary>
        /// Tolerance channel 18: (18-1)/2 = 8 in integer division, so it pairs with channel 17 on
        /// the ninth scale.
        /// </summary>
        public bool MeteringOverproof_NO_18
        {
            get { return _MeteringOverproof_NO_18; }
            set
            {
                if (_MeteringOverproof_NO_18 != value)
                {
                    if (value)
                    {//A038
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A038").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_9 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 8)
                        {
                            // Type 2, label "NO.18", sort 18.
                            AlarmMassage(2, "A038", MicroScale_2412.ScaleIndex[8], "NO.18", 18);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A038").ToString(), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_9 = false;
                    }
                    _MeteringOverproof_NO_18 = value;
                    OnPropertyChanged("MeteringOverproof_NO_18");
                }
            }
        }

        /// <summary>
        /// NO.19超差
        /// </summary>
        private bool _MeteringOverproof_NO_19 = false;
        /// <summary>
        /// Tolerance channel 19: (19-1)/2 = 9 selects ScaleIndex[9] and Alarm_NO_10, with text
        /// A039.
        /// </summary>
        public bool MeteringOverproof_NO_19
        {
            get { return _MeteringOverproof_NO_19; }
            set
            {
                if (_MeteringOverproof_NO_19 != value)
                {
                    if (value)
                    {//A039
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A039").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_10 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 9)
                        {
                            // Ten ScaleIndex values are needed (Count() > 9). The record is type
                            // 2, label "NO.19", sort 19.
                            AlarmMassage(2, "A039", MicroScale_2412.ScaleIndex[9], "NO.19", 19);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A039").ToString(), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_10 = false;
                    }
                    _MeteringOverproof_NO_19 = value;
                    OnPropertyChanged("MeteringOverproof_NO_19");
                }
            }
        }

        /// <summary>
        /// NO.20超差
        /// </summary>
        private bool _MeteringOverproof_NO_20 = false;
        /// <summary>
        /// Tolerance channel 20: (20-1)/2 = 9. A040 is the highest tolerance code read from
        /// application resources.
        /// </summary>
        public bool MeteringOverproof_NO_20
        {
            get { return _MeteringOverproof_NO_20; }
            set
            {
                if (_MeteringOverproof_NO_20 != value)
                {
                    if (value)
                    {//A040
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A040").ToString();
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_10 = true;
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 9)
                        {
                            // Type 2, label "NO.20", sort 20.
                            AlarmMassage(2, "A040", MicroScale_2412.ScaleIndex[9], "NO.20", 20);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A040").ToString(), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_10 = false;
                    }
                    _MeteringOverproof_NO_20 = value;
                    OnPropertyChanged("MeteringOverproof_NO_20");
                }
            }
        }

        /// <summary>
        /// NO.21超差
        /// </summary>
        private bool _MeteringOverproof_NO_21 = false;
        /// <summary>
        /// Tolerance channel 21: (21-1)/2 = 10 selects ScaleIndex[10] and Alarm_NO_11, with text
        /// from word-bank code AB021.
        /// </summary>
        public bool MeteringOverproof_NO_21
        {
            get { return _MeteringOverproof_NO_21; }
            set
            {
                if (_MeteringOverproof_NO_21 != value)
                {
                    if (value)
                    {//AB021
                        // Word-bank text is appended here, so the clearing branch must look up
                        // AB021 in the word bank again for Replace to match.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AB021");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_11 = true;
                        if (MicroScale_2412.ScaleIndex.Count() > 10)
                        {
                            // Eleven ScaleIndex values are needed (Count() > 10). The record is
                            // type 2, label "NO.21", sort 21.
                            AlarmMassage(2, "AB021", MicroScale_2412.ScaleIndex[10], "NO.21", 21);
                        }
                    }
                    else
                    {
                        // Strips the AB021 text and lowers Alarm_NO_11, which tolerance channel 22
                        // also drives.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AB021"), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_11 = false;
                    }
                    _MeteringOverproof_NO_21 = value;
                    OnPropertyChanged("MeteringOverproof_NO_21");
                }
            }
        }

        /// <summary>
        /// NO.22超差
        /// </summary>
        private bool _MeteringOverproof_NO_22 = false;
        /// <summary>
        /// Tolerance channel 22: (22-1)/2 = 10, the partner of channel 21 on ScaleIndex[10], with
        /// word-bank code AB022.
        /// </summary>
        public bool MeteringOverproof_NO_22
        {
            get { return _MeteringOverproof_NO_22; }
            set
            {
                if (_MeteringOverproof_NO_22 != value)
                {
                    if (value)
                    {//AB022
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AB022");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_11 = true;
                        if (MicroScale_2412.ScaleIndex.Count() > 10)
                        {
                            // Type 2, label "NO.22", sort 22.
                            AlarmMassage(2, "AB022", MicroScale_2412.ScaleIndex[10], "NO.22", 22);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AB022"), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_11 = false;
                    }
                    _MeteringOverproof_NO_22 = value;
                    OnPropertyChanged("MeteringOverproof_NO_22");
                }
            }
        }

        /// <summary>
        /// NO.23超差
        /// </summary>
        private bool _MeteringOverproof_NO_23 = false;
        /// <summary>
        /// Tolerance channel 23: (23-1)/2 = 11 selects ScaleIndex[11] and Alarm_NO_12, with
        /// word-bank code AB023.
        /// </summary>
        public bool MeteringOverproof_NO_23
        {
            get { return _MeteringOverproof_NO_23; }
            set
            {
                if (_MeteringOverproof_NO_23 != value)
                {
                    if (value)
                    {//AB023
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AB023");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_12 = true;
                        // Twelve ScaleIndex values must be present before ScaleIndex[11] is read.
                        if (MicroScale_2412.ScaleIndex.Count() > 11)
                        {
                            // Type 2, label "NO.23", sort 23.
                            AlarmMassage(2, "AB023", MicroScale_2412.ScaleIndex[11], "NO.23", 23);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AB023"), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_12 = false;
                    }
                    _MeteringOverproof_NO_23 = value;
                    OnPropertyChanged("MeteringOverproof_NO_23");
                }
            }
        }

        /// <summary>
        /// NO.24超差
        /// </summary>
        private bool _MeteringOverproof_NO_24 = false;
        /// <summary>
        /// Tolerance channel 24: (24-1)/2 = 11, sharing ScaleIndex[11] and Alarm_NO_12 with channel
        /// 23, with word-bank code AB024.
        /// </summary>
        public bool MeteringOverproof_NO_24
        {
            get { return _MeteringOverproof_NO_24; }
            set
            {
                if (_MeteringOverproof_NO_24 != value)
                {
                    if (value)
                    {//AB024
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AB024");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_12 = true;
                        if (MicroScale_2412.ScaleIndex.Count() > 11)
                        {
                            // Highest tolerance channel: type 2, label "NO.24", sort 24.
                            AlarmMassage(2, "AB024", MicroScale_2412.ScaleIndex[11], "NO.24", 24);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AB024"), "");
                        SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_12 = false;
                    }

                    _MeteringOverproof_NO_24 = value;
                    OnPropertyChanged("MeteringOverproof_NO_24");
                }
            }
        }
        #endregion

        #region 故障桶
        /// <summary>
        /// 故障桶 
        /// </summary>
        private bool _FailureBarrel = false;
        /// <summary>
        /// Raises text A071 and, when ScaleIndex has at least one value, rolls back the tail queue
        /// entry and writes a type 0 record. Its text goes into ErrorMassage with the per-channel
        /// texts rather than into ImportantAlarm.
        /// </summary>
        public bool FailureBarrel
        {
            get { return _FailureBarrel; }
            set
            {
                // The rollback runs on a change to true, so holding the input true across polls
                // does not hand a batch back more than once per rising edge.
                if (_FailureBarrel != value)
                {
                    //A071
                    if (value)
                    {
                        // The text is appended before the rollback. The helper logs and swallows
                        // its own errors, so a failed rollback does not stop the record or the
                        // flag from being written.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A071").ToString();
                        //报警信息
                        if (MicroScale_2412.ScaleIndex.Count() > 0)
                        {
                            // The rollback runs before the record is written. If the tail entry is
                            // also queue entry 0, AlarmMassage stores batch 0 for this alarm
                            // rather than the batch that was running.
                            FristBarrelWeightCheckingOverproof();
                            // Recorded as a machine-wide alarm: type 0, index 0 and no channel
                            // text, even though the rollback acts on the tail of the queue.
                            AlarmMassage(0, "A071", 0, "", 1);
                        }

                    }
                    else
                    {
                        // Clearing leaves the rollback in place: CurrentBatch, isWeighing,
                        // isEmptyBarrel and the work command stay as the rising edge left them,
                        // and only the text and the flag are reset.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A071").ToString(), "");
                    }
                    // The channel 1 flag follows this value in both directions, so clearing a
                    // failure barrel also clears an Alarm_NO_1 set by another alarm.
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_1 = value;
                    // The field is stored after the flag, so a lookup failure for A071 leaves
                    // FailureBarrel false and the next true write repeats the rising edge,
                    // rollback included.
                    _FailureBarrel = value;
                    // Announced last, after the text, the scheduling state and the flag have all
                    // changed.
                    OnPropertyChanged("FailureBarrel");
                }

            }
        }
        #endregion
        #region 秤重检测超差
        /// <summary>
        /// NO.1秤重检测超差
        /// </summary>
        private bool _WeightCheckingOverproof_NO_1 = false;
        /// <summary>
        /// Weight-check channels map one to one onto scales: channel n uses ScaleIndex[n-1] and
        /// Alarm_NO_n. They are recorded with type 3.
        /// </summary>
        public bool WeightCheckingOverproof_NO_1
        {
            get { return _WeightCheckingOverproof_NO_1; }
            set
            {
                if (_WeightCheckingOverproof_NO_1 != value)
                {
                    //A041
                    if (value)
                    {
                        // Weight-check codes run from A041 for channel 1 to A050 for channel 10,
                        // so this channel appends A041.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A041").ToString();
                        if (MicroScale_2412.ScaleIndex.Count() > 0)
                        {
                            // Type 3 on "NO.01" is never kept in the scale's alarm list, so each
                            // rising edge of this channel writes a new record.
                            AlarmMassage(3, "A041", MicroScale_2412.ScaleIndex[0], "NO.01", 1);
                        }
                    }
                    else
                    {
                        // Removes every occurrence of the A041 text from the accumulated channel
                        // text.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A041").ToString(), "");
                    }
                    // Alarm_NO_1 takes the new value after the text update, rising and falling
                    // with this channel.
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_1 = value;
                    // The field is stored after the text and the flag, so a lookup failure leaves
                    // the old value and the next write retries.
                    _WeightCheckingOverproof_NO_1 = value;
                    // Announced after the text and the flag are both in their new state.
                    OnPropertyChanged("WeightCheckingOverproof_NO_1");
                }
            }
        }
        /// <summary>
        /// NO.2秤重检测超差
        /// </summary>
        private bool _WeightCheckingOverproof_NO_2 = false;
        /// <summary>
        /// Weight-check channel 2 maps directly onto the second scale: ScaleIndex[1] and
        /// Alarm_NO_2, with text A042.
        /// </summary>
        public bool WeightCheckingOverproof_NO_2
        {
            get { return _WeightCheckingOverproof_NO_2; }
            set
            {
                if (_WeightCheckingOverproof_NO_2 != value)
                {
                    //A042
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A042").ToString();
                        if (MicroScale_2412.ScaleIndex.Count() > 1)
                        {
                            // Type 3 with label "NO.02". Unlike "NO.01", this pair is added to the
                            // entry's list, so further rising edges on the same queue entry write
                            // nothing.
                            AlarmMassage(3, "A042", MicroScale_2412.ScaleIndex[1], "NO.02", 2);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A042").ToString(), "");
                    }
                    // The second-scale flag follows this value in both directions, overriding
                    // whatever a timeout or tolerance setter last wrote to it.
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_2 = value;
                    _WeightCheckingOverproof_NO_2 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_2");
                }
            }
        }
        /// <summary>
        /// NO.3秤重检测超差
        /// </summary>
        private bool _WeightCheckingOverproof_NO_3 = false;
        /// <summary>
        /// Weight-check channel 3 uses ScaleIndex[2] and Alarm_NO_3, with text A043.
        /// </summary>
        public bool WeightCheckingOverproof_NO_3
        {
            get { return _WeightCheckingOverproof_NO_3; }
            set
            {
                if (_WeightCheckingOverproof_NO_3 != value)
                {
                    //A043
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A043").ToString();
                        if (MicroScale_2412.ScaleIndex.Count() > 2)
                        {
                            // Three ScaleIndex values are needed (Count() > 2). The record is type
                            // 3, label "NO.03", sort 3.
                            AlarmMassage(3, "A043", MicroScale_2412.ScaleIndex[2], "NO.03", 3);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A043").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_3 = value;
                    _WeightCheckingOverproof_NO_3 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_3");
                }
            }
        }
        /// <summary>
        /// NO.4秤重检测超差
        /// </summary>
        private bool _WeightCheckingOverproof_NO_4 = false;
        /// <summary>
        /// Weight-check channel 4 uses ScaleIndex[3] and Alarm_NO_4, with text A044.
        /// </summary>
        public bool WeightCheckingOverproof_NO_4
        {
            get { return _WeightCheckingOverproof_NO_4; }
            set
            {
                if (_WeightCheckingOverproof_NO_4 != value)
                {
                    //A044
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A044").ToString();
                        if (MicroScale_2412.ScaleIndex.Count() > 3)
                        {
                            // Type 3, label "NO.04", sort 4, recorded once per queue entry.
                            AlarmMassage(3, "A044", MicroScale_2412.ScaleIndex[3], "NO.04", 4);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A044").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_4 = value;
                    _WeightCheckingOverproof_NO_4 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_4");
                }
            }
        }
        /// <summary>
        /// NO.5秤重检测超差
        /// </summary>
        private bool _WeightCheckingOverproof_NO_5 = false;
        /// <summary>
        /// Weight-check channel 5 uses ScaleIndex[4] and Alarm_NO_5, with text A045.
        /// </summary>
        public bool WeightCheckingOverproof_NO_5
        {
            get { return _WeightCheckingOverproof_NO_5; }
            set
            {
                if (_WeightCheckingOverproof_NO_5 != value)
                {
                    //A045
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A045").ToString();
                        if (MicroScale_2412.ScaleIndex.Count() > 4)
                        {
                            // Five ScaleIndex values are needed (Count() > 4) before ScaleIndex[4]
                            // is read.
                            AlarmMassage(3, "A045", MicroScale_2412.ScaleIndex[4], "NO.05", 5);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A045").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_5 = value;
                    _WeightCheckingOverproof_NO_5 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_5");
                }
            }
        }
        /// <summary>
        /// NO.6秤重检测超差
        /// </summary>
        private bool _WeightCheckingOverproof_NO_6 = false;
        /// <summary>
        /// Weight-check channel 6 uses ScaleIndex[5] and Alarm_NO_6, with text A046.
        /// </summary>
        public bool WeightCheckingOverproof_NO_6
        {
            get { return _WeightCheckingOverproof_NO_6; }
            set
            {
                if (_WeightCheckingOverproof_NO_6 != value)
                {
                    //A046
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A046").ToString();
                        if (MicroScale_2412.ScaleIndex.Count() > 5)
                        {
                            // Type 3, label "NO.06", sort 6.
                            AlarmMassage(3, "A046", MicroScale_2412.ScaleIndex[5], "NO.06", 6);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A046").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_6 = value;
                    _WeightCheckingOverproof_NO_6 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_6");
                }
            }
        }
        /// <summary>
        /// NO.7秤重检测超差
        /// </summary>
        private bool _WeightCheckingOverproof_NO_7 = false;
        /// <summary>
        /// Weight-check channel 7 uses ScaleIndex[6] and Alarm_NO_7, with text A047.
        /// </summary>
        public bool WeightCheckingOverproof_NO_7
        {
            get { return _WeightCheckingOverproof_NO_7; }
            set
            {
                if (_WeightCheckingOverproof_NO_7 != value)
                {
                    //A047
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A047").ToString();
                        if (MicroScale_2412.ScaleIndex.Count() > 6)
                        {
                            // Seven ScaleIndex values are needed (Count() > 6). The record is type
                            // 3, label "NO.07", sort 7.
                            AlarmMassage(3, "A047", MicroScale_2412.ScaleIndex[6], "NO.07", 7);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A047").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_7 = value;
                    _WeightCheckingOverproof_NO_7 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_7");
                }
            }
        }
        /// <summary>
        /// NO.8秤重检测超差
        /// </summary>
        private bool _WeightCheckingOverproof_NO_8 = false;
        /// <summary>
        /// Weight-check channel 8 uses ScaleIndex[7] and Alarm_NO_8, with text A048.
        /// </summary>
        public bool WeightCheckingOverproof_NO_8
        {
            get { return _WeightCheckingOverproof_NO_8; }
            set
            {
                if (_WeightCheckingOverproof_NO_8 != value)
                {
                    //A048
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A048").ToString();
                        if (MicroScale_2412.ScaleIndex.Count() > 7)
                        {
                            // Type 3, label "NO.08", sort 8.
                            AlarmMassage(3, "A048", MicroScale_2412.ScaleIndex[7], "NO.08", 8);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A048").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_8 = value;
                    _WeightCheckingOverproof_NO_8 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_8");
                }
            }
        }
        /// <summary>
        /// NO.9秤重检测超差
        /// </summary>
        private bool _WeightCheckingOverproof_NO_9 = false;
        /// <summary>
        /// Weight-check channel 9 uses ScaleIndex[8] and Alarm_NO_9, with text A049.
        /// </summary>
        public bool WeightCheckingOverproof_NO_9
        {
            get { return _WeightCheckingOverproof_NO_9; }
            set
            {
                if (_WeightCheckingOverproof_NO_9 != value)
                {
                    //A049
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A049").ToString();
                        if (MicroScale_2412.ScaleIndex.Count() > 8)
                        {
                            // Nine ScaleIndex values are needed (Count() > 8) before this channel
                            // records.
                            AlarmMassage(3, "A049", MicroScale_2412.ScaleIndex[8], "NO.09", 9);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A049").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_9 = value;
                    _WeightCheckingOverproof_NO_9 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_9");
                }
            }
        }
        /// <summary>
        /// NO.10秤重检测超差
        /// </summary>
        private bool _WeightCheckingOverproof_NO_10 = false;
        /// <summary>
        /// Weight-check channel 10 uses ScaleIndex[9] and Alarm_NO_10. A050 is the last
        /// weight-check code read from application resources.
        /// </summary>
        public bool WeightCheckingOverproof_NO_10
        {
            get { return _WeightCheckingOverproof_NO_10; }
            set
            {
                if (_WeightCheckingOverproof_NO_10 != value)
                {
                    //A050
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A050").ToString();
                        if (MicroScale_2412.ScaleIndex.Count() > 9)
                        {
                            // Type 3, label "NO.10", sort 10.
                            AlarmMassage(3, "A050", MicroScale_2412.ScaleIndex[9], "NO.10", 10);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A050").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_10 = value;
                    _WeightCheckingOverproof_NO_10 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_10");
                }
            }
        }
        /// <summary>
        /// NO.11秤重检测超差
        /// </summary>
        private bool _WeightCheckingOverproof_NO_11 = false;
        /// <summary>
        /// Weight-check channel 11 uses ScaleIndex[10] and Alarm_NO_11, with text from word-bank
        /// code AD011.
        /// </summary>
        public bool WeightCheckingOverproof_NO_11
        {
            get { return _WeightCheckingOverproof_NO_11; }
            set
            {
                if (_WeightCheckingOverproof_NO_11 != value)
                {
                    //AD011
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AD011");
                        if (MicroScale_2412.ScaleIndex.Count() > 10)
                        {
                            // Eleven ScaleIndex values are needed (Count() > 10). The record is
                            // type 3, label "NO.11", sort 11.
                            AlarmMassage(3, "AD011", MicroScale_2412.ScaleIndex[10], "NO.11", 11);
                        }
                    }
                    else
                    {
                        // Looks AD011 up in the word bank again so that Replace matches the string
                        // appended on the rising edge.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AD011"), "");
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_11 = value;
                    _WeightCheckingOverproof_NO_11 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_11");
                }
            }
        }
        /// <summary>
        /// NO.12秤重检测超差
        /// </summary>
        private bool _WeightCheckingOverproof_NO_12 = false;
        /// <summary>
        /// Weight-check channel 12 uses ScaleIndex[11] and Alarm_NO_12, with word-bank code AD012.
        /// </summary>
        public bool WeightCheckingOverproof_NO_12
        {
            get { return _WeightCheckingOverproof_NO_12; }
            set
            {
                if (_WeightCheckingOverproof_NO_12 != value)
                {
                    //AD012
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AD012");
                        if (MicroScale_2412.ScaleIndex.Count() > 11)
                        {
                            // Twelve ScaleIndex values are needed (Count() > 11). The record is
                            // type 3, label "NO.12", sort 12.
                            AlarmMassage(3, "AD012", MicroScale_2412.ScaleIndex[11], "NO.12", 12);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AD012"), "");
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_12 = value;
                    _WeightCheckingOverproof_NO_12 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_12");
                }
            }
        }
        #endregion
        #region 电机过载
        /// <summary>
        /// NO.1电机过载
        /// </summary>
        private bool _MotorOverload_NO_1 = false;
        /// <summary>
        /// Motor overload channels map one to one onto scales, with channel n on ScaleIndex[n-1].
        /// They are recorded with type 4.
        /// </summary>
        public bool MotorOverload_NO_1
        {
            get { return _MotorOverload_NO_1; }
            set
            {
                if (_MotorOverload_NO_1 != value)
                {
                    //A051
                    if (value)
                    {
                        // Motor-overload codes run from A051 for channel 1 to A060 for channel 10,
                        // so this channel appends A051.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A051").ToString();
                        if (MicroScale_2412.ScaleIndex.Count() > 0)
                        {
                            // Type 4 with label "NO.01" is added to the entry's list, so unlike
                            // weight-check channel 1 it is recorded once per queue entry.
                            AlarmMassage(4, "A051", MicroScale_2412.ScaleIndex[0], "NO.01", 1);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A051").ToString(), "");
                    }
                    // Alarm_NO_1 follows this value in both directions, so clearing the overload
                    // lowers the first-scale flag even if a timeout there is still true.
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_1 = value;
                    _MotorOverload_NO_1 = value;
                    OnPropertyChanged("MotorOverload_NO_1");
                }
            }
        }
        /// <summary>
        /// NO.2电机过载
        /// </summary>
        private bool _MotorOverload_NO_2 = false;
        /// <summary>
        /// Motor channel 2 uses ScaleIndex[1] and Alarm_NO_2, with text A052.
        /// </summary>
        public bool MotorOverload_NO_2
        {
            get { return _MotorOverload_NO_2; }
            set
            {
                if (_MotorOverload_NO_2 != value)
                {
                    //A052
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A052").ToString();
                        if (MicroScale_2412.ScaleIndex.Count() > 1)
                        {
                            // Two ScaleIndex values are needed (Count() > 1). The record is type
                            // 4, label "NO.02", sort 2.
                            AlarmMassage(4, "A052", MicroScale_2412.ScaleIndex[1], "NO.02", 2);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A052").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_2 = value;
                    _MotorOverload_NO_2 = value;
                    OnPropertyChanged("MotorOverload_NO_2");
                }
            }
        }
        /// <summary>
        /// NO.3电机过载
        /// </summary>
        private bool _MotorOverload_NO_3 = false;
        /// <summary>
        /// Motor channel 3 uses ScaleIndex[2] and Alarm_NO_3, with text A053.
        /// </summary>
        public bool MotorOverload_NO_3
        {
            get { return _MotorOverload_NO_3; }
            set
            {
                if (_MotorOverload_NO_3 != value)
                {
                    //A053
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A053").ToString();
                        if (MicroScale_2412.ScaleIndex.Count() > 2)
                        {
                            // Type 4, label "NO.03", sort 3.
                            AlarmMassage(4, "A053", MicroScale_2412.ScaleIndex[2], "NO.03", 3);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A053").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_3 = value;
                    _MotorOverload_NO_3 = value;
                    OnPropertyChanged("MotorOverload_NO_3");
                }
            }
        }
        /// <summary>
        /// NO.4电机过载
        /// </summary>
        private bool _MotorOverload_NO_4 = false;
        /// <summary>
        /// Motor channel 4 uses ScaleIndex[3] and Alarm_NO_4, with text A054.
        /// </summary>
        public bool MotorOverload_NO_4
        {
            get { return _MotorOverload_NO_4; }
            set
            {
                if (_MotorOverload_NO_4 != value)
                {
                    //A054
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A054").ToString();
                        if (MicroScale_2412.ScaleIndex.Count() > 3)
                        {
                            // Four ScaleIndex values are needed (Count() > 3) before ScaleIndex[3]
                            // is read.
                            AlarmMassage(4, "A054", MicroScale_2412.ScaleIndex[3], "NO.04", 4);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A054").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_4 = value;
                    _MotorOverload_NO_4 = value;
                    OnPropertyChanged("MotorOverload_NO_4");
                }
            }
        }
        /// <summary>
        /// NO.5电机过载
        /// </summary>
        private bool _MotorOverload_NO_5 = false;
        /// <summary>
        /// Motor channel 5 uses ScaleIndex[4] and Alarm_NO_5, with text A055.
        /// </summary>
        public bool MotorOverload_NO_5
        {
            get { return _MotorOverload_NO_5; }
            set
            {
                if (_MotorOverload_NO_5 != value)
                {
                    //A055
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A055").ToString();
                        if (MicroScale_2412.ScaleIndex.Count() > 4)
                        {
                            // Type 4, label "NO.05", sort 5.
                            AlarmMassage(4, "A055", MicroScale_2412.ScaleIndex[4], "NO.05", 5);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A055").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_5 = value;
                    _MotorOverload_NO_5 = value;
                    OnPropertyChanged("MotorOverload_NO_5");
                }
            }
        }
        /// <summary>
        /// NO.6电机过载
        /// </summary>
        private bool _MotorOverload_NO_6 = false;
        /// <summary>
        /// Motor channel 6 uses ScaleIndex[5] and Alarm_NO_6, with text A056.
        /// </summary>
        public bool MotorOverload_NO_6
        {
            get { return _MotorOverload_NO_6; }
            set
            {
                if (_MotorOverload_NO_6 != value)
                {
                    //A056
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A056").ToString();
                        if (MicroScale_2412.ScaleIndex.Count() > 5)
                        {
                            // Six ScaleIndex values are needed (Count() > 5). The record is type
                            // 4, label "NO.06", sort 6.
                            AlarmMassage(4, "A056", MicroScale_2412.ScaleIndex[5], "NO.06", 6);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A056").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_6 = value;
                    _MotorOverload_NO_6 = value;
                    OnPropertyChanged("MotorOverload_NO_6");
                }
            }
        }
        /// <summary>
        /// NO.7电机过载
        /// </summary>
        private bool _MotorOverload_NO_7 = false;
        /// <summary>
        /// Motor channel 7 uses ScaleIndex[6] and Alarm_NO_7, with text A057.
        /// </summary>
        public bool MotorOverload_NO_7
        {
            get { return _MotorOverload_NO_7; }
            set
            {
                if (_MotorOverload_NO_7 != value)
                {
                    //A057
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A057").ToString();
                        if (MicroScale_2412.ScaleIndex.Count() > 6)
                        {
                            // Type 4, label "NO.07", sort 7.
                            AlarmMassage(4, "A057", MicroScale_2412.ScaleIndex[6], "NO.07", 7);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A057").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_7 = value;
                    _MotorOverload_NO_7 = value;
                    OnPropertyChanged("MotorOverload_NO_7");
                }
            }
        }
        /// <summary>
        /// NO.8电机过载
        /// </summary>
        private bool _MotorOverload_NO_8 = false;
        /// <summary>
        /// Motor channel 8 uses ScaleIndex[7] and Alarm_NO_8, with text A058.
        /// </summary>
        public bool MotorOverload_NO_8
        {
            get { return _MotorOverload_NO_8; }
            set
            {
                if (_MotorOverload_NO_8 != value)
                {
                    //A058
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A058").ToString();
                        if (MicroScale_2412.ScaleIndex.Count() > 7)
                        {
                            // Eight ScaleIndex values are needed (Count() > 7) before this channel
                            // records.
                            AlarmMassage(4, "A058", MicroScale_2412.ScaleIndex[7], "NO.08", 8);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A058").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_8 = value;
                    _MotorOverload_NO_8 = value;
                    OnPropertyChanged("MotorOverload_NO_8");
                }
            }
        }
        /// <summary>
        /// NO.9电机过载
        /// </summary>
        private bool _MotorOverload_NO_9 = false;
        /// <summary>
        /// Motor channel 9 uses ScaleIndex[8] and Alarm_NO_9, with text A059.
        /// </summary>
        public bool MotorOverload_NO_9
        {
            get { return _MotorOverload_NO_9; }
            set
            {
                if (_MotorOverload_NO_9 != value)
                {
                    //A059
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A059").ToString();
                        if (MicroScale_2412.ScaleIndex.Count() > 8)
                        {
                            // Type 4, label "NO.09", sort 9.
                            AlarmMassage(4, "A059", MicroScale_2412.ScaleIndex[8], "NO.09", 9);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A059").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_9 = value;
                    _MotorOverload_NO_9 = value;
                    OnPropertyChanged("MotorOverload_NO_9");
                }
            }
        }
        /// <summary>
        /// NO.10电机过载
        /// </summary>
        private bool _MotorOverload_NO_10 = false;
        /// <summary>
        /// Motor channel 10 uses ScaleIndex[9] and Alarm_NO_10. A060 is the last motor code read
        /// from application resources.
        /// </summary>
        public bool MotorOverload_NO_10
        {
            get { return _MotorOverload_NO_10; }
            set
            {
                if (_MotorOverload_NO_10 != value)
                {
                    //A060
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += System.Windows.Application.Current.FindResource("A060").ToString();
                        if (MicroScale_2412.ScaleIndex.Count() > 9)
                        {
                            // Ten ScaleIndex values are needed (Count() > 9). The record is type
                            // 4, label "NO.10", sort 10.
                            AlarmMassage(4, "A060", MicroScale_2412.ScaleIndex[9], "NO.10", 10);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(System.Windows.Application.Current.FindResource("A060").ToString(), "");
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_10 = value;
                    _MotorOverload_NO_10 = value;
                    OnPropertyChanged("MotorOverload_NO_10");
                }
            }
        }
        /// <summary>
        /// NO.11电机过载
        /// </summary>
        private bool _MotorOverload_NO_11 = false;
        /// <summary>
        /// Motor channel 11 uses ScaleIndex[10] and Alarm_NO_11, with text from word-bank code
        /// AC011.
        /// </summary>
        public bool MotorOverload_NO_11
        {
            get { return _MotorOverload_NO_11; }
            set
            {
                if (_MotorOverload_NO_11 != value)
                {
                    //AC011
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AC011");
                        if (MicroScale_2412.ScaleIndex.Count() > 10)
                        {
                            // Type 4, label "NO.11", sort 11, with AC011 stored as the message.
                            AlarmMassage(4, "AC011", MicroScale_2412.ScaleIndex[10], "NO.11", 11);
                        }
                    }
                    else
                    {
                        // Looks up AC011 in the word bank again so Replace removes the same string
                        // that was appended.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AC011"), "");
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_11 = value;
                    _MotorOverload_NO_11 = value;
                    OnPropertyChanged("MotorOverload_NO_11");
                }
            }
        }
        /// <summary>
        /// NO.12电机过载
        /// </summary>
        private bool _MotorOverload_NO_12 = false;
        /// <summary>
        /// Motor channel 12 uses ScaleIndex[11] and Alarm_NO_12, with word-bank code AC012.
        /// </summary>
        public bool MotorOverload_NO_12
        {
            get { return _MotorOverload_NO_12; }
            set
            {
                if (_MotorOverload_NO_12 != value)
                {
                    //AC012
                    if (value)
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage += bwb.GetLanguageTextByWordCode("AC012");
                        if (MicroScale_2412.ScaleIndex.Count() > 11)
                        {
                            // Twelve ScaleIndex values are needed (Count() > 11). The record is
                            // type 4, label "NO.12", sort 12.
                            AlarmMassage(4, "AC012", MicroScale_2412.ScaleIndex[11], "NO.12", 12);
                        }
                    }
                    else
                    {
                        SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage = SystemClass.RealTimeValue_2412.MachineAlarm.ErrorMassage.Replace(bwb.GetLanguageTextByWordCode("AC012"), "");
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_12 = value;
                    _MotorOverload_NO_12 = value;
                    OnPropertyChanged("MotorOverload_NO_12");
                }
            }
        }
        #endregion
        #region 异常
        /// <summary>
        /// NO.1称量异常
        /// </summary>
        private bool _Abnormal_NO_1 = false;
        /// <summary>
        /// Weighing-abnormal channels go into ImportantAlarm, so their text stays on screen when
        /// the channel text is cleared. They are recorded with type 5.
        /// </summary>
        public bool Abnormal_NO_1
        {
            get { return _Abnormal_NO_1; }
            set
            {
                if (_Abnormal_NO_1 != value)
                {
                    //A061
                    if (value)
                    {
                        // The check is needed because Dictionary.Add throws on a duplicate key.
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_1"))
                        {
                            // The text is looked up once, when the key is added, and the
                            // dictionary keeps that string until the falling edge removes the key.
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_1", System.Windows.Application.Current.FindResource("A061").ToString());
                        }
                        // Assigning "" only triggers a rebuild of ImportantMassage from the
                        // dictionary.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // The scale guard comes after the text update, so the alarm is shown even
                        // when ScaleIndex is empty and nothing is recorded.
                        if (MicroScale_2412.ScaleIndex.Count() > 0)
                        {
                            // Type 5 with label "NO.01" is kept in the entry's list, so it is
                            // recorded once per queue entry.
                            AlarmMassage(5, "A061", MicroScale_2412.ScaleIndex[0], "NO.01", 1);
                        }
                    }
                    else
                    {
                        // The key check makes clearing harmless when the entry was never added or
                        // has already been removed.
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_1"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_1");
                        }
                        // The rebuild runs after the removal, so the cleared text disappears from
                        // ShowErrorMassage.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    // The first-scale flag follows this value in both directions.
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_1 = value;
                    _Abnormal_NO_1 = value;
                    // Announced after the dictionary, the rebuilt text and the flag are all in
                    // their new state.
                    OnPropertyChanged("Abnormal_NO_1");
                }

            }
        }
        /// <summary>
        /// NO.2称量异常
        /// </summary>
        private bool _Abnormal_NO_2 = false;
        /// <summary>
        /// Abnormal channel 2 uses ScaleIndex[1] and Alarm_NO_2, with its text stored under key
        /// "Abnormal_NO_2" from resource A062.
        /// </summary>
        public bool Abnormal_NO_2
        {
            get { return _Abnormal_NO_2; }
            set
            {
                if (_Abnormal_NO_2 != value)
                {
                    //A062
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_2"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_2", System.Windows.Application.Current.FindResource("A062").ToString());
                        }
                        // Rebuilds ImportantMassage so the new entry appears ahead of the
                        // per-channel text in ShowErrorMassage.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412.ScaleIndex.Count() > 1)
                        {
                            // Type 5, label "NO.02", sort 2.
                            AlarmMassage(5, "A062", MicroScale_2412.ScaleIndex[1], "NO.02", 2);
                        }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_2"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_2");
                        }
                        // Rebuilding after the removal drops A062's text from the display while
                        // any other important texts remain.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    // Alarm_NO_2 follows this value, so it is lowered even if another second-scale
                    // alarm is still true.
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_2 = value;
                    _Abnormal_NO_2 = value;
                    OnPropertyChanged("Abnormal_NO_2");
                }

            }
        }
        /// <summary>
        /// NO.3称量异常
        /// </summary>
        private bool _Abnormal_NO_3 = false;
        /// <summary>
        /// Abnormal channel 3 uses ScaleIndex[2] and Alarm_NO_3, key "Abnormal_NO_3" and resource
        /// A063.
        /// </summary>
        public bool Abnormal_NO_3
        {
            get { return _Abnormal_NO_3; }
            set
            {
                if (_Abnormal_NO_3 != value)
                {
                    //A063
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_3"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_3", System.Windows.Application.Current.FindResource("A063").ToString());
                        }
                        // ImportantMassage joins the dictionary values in enumeration order, so
                        // this entry's place among the important texts depends on the dictionary.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412.ScaleIndex.Count() > 2)
                        {
                            // Three ScaleIndex values are needed (Count() > 2). The record is type
                            // 5, label "NO.03", sort 3.
                            AlarmMassage(5, "A063", MicroScale_2412.ScaleIndex[2], "NO.03", 3);
                        }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_3"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_3");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_3 = value;
                    _Abnormal_NO_3 = value;
                    OnPropertyChanged("Abnormal_NO_3");
                }

            }
        }
        /// <summary>
        /// NO.4称量异常
        /// </summary>
        private bool _Abnormal_NO_4 = false;
        /// <summary>
        /// Abnormal channel 4 uses ScaleIndex[3] and Alarm_NO_4, key "Abnormal_NO_4" and resource
        /// A064.
        /// </summary>
        public bool Abnormal_NO_4
        {
            get { return _Abnormal_NO_4; }
            set
            {
                if (_Abnormal_NO_4 != value)
                {
                    //A064
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_4"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_4", System.Windows.Application.Current.FindResource("A064").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412.ScaleIndex.Count() > 3)
                        {
                            // Type 5, label "NO.04", sort 4.
                            AlarmMassage(5, "A064", MicroScale_2412.ScaleIndex[3], "NO.04", 4);
                        }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_4"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_4");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_4 = value;
                    _Abnormal_NO_4 = value;
                    OnPropertyChanged("Abnormal_NO_4");
                }

            }
        }
        /// <summary>
        /// NO.5称量异常
        /// </summary>
        private bool _Abnormal_NO_5 = false;
        /// <summary>
        /// Abnormal channel 5 uses ScaleIndex[4] and Alarm_NO_5, key "Abnormal_NO_5" and resource
        /// A065.
        /// </summary>
        public bool Abnormal_NO_5
        {
            get { return _Abnormal_NO_5; }
            set
            {
                if (_Abnormal_NO_5 != value)
                {
                    //A065
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_5"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_5", System.Windows.Application.Current.FindResource("A065").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412.ScaleIndex.Count() > 4)
                        {
                            // Five ScaleIndex values are needed (Count() > 4) before this channel
                            // records.
                            AlarmMassage(5, "A065", MicroScale_2412.ScaleIndex[4], "NO.05", 5);
                        }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_5"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_5");
                        }

                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_5 = value;
                    _Abnormal_NO_5 = value;
                    OnPropertyChanged("Abnormal_NO_5");
                }

            }
        }
        /// <summary>
        /// NO.6称量异常
        /// </summary>
        private bool _Abnormal_NO_6 = false;
        /// <summary>
        /// Abnormal channel 6 uses ScaleIndex[5] and Alarm_NO_6, key "Abnormal_NO_6" and resource
        /// A066.
        /// </summary>
        public bool Abnormal_NO_6
        {
            get { return _Abnormal_NO_6; }
            set
            {
                if (_Abnormal_NO_6 != value)
                {
                    //A066
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_6"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_6", System.Windows.Application.Current.FindResource("A066").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412.ScaleIndex.Count() > 5)
                        {
                            // Type 5, label "NO.06", sort 6.
                            AlarmMassage(5, "A066", MicroScale_2412.ScaleIndex[5], "NO.06", 6);
                        }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_6"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_6");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_6 = value;
                    _Abnormal_NO_6 = value;
                    OnPropertyChanged("Abnormal_NO_6");
                }

            }
        }
        /// <summary>
        /// NO.7称量异常
        /// </summary>
        private bool _Abnormal_NO_7 = false;
        /// <summary>
        /// Abnormal channel 7 uses ScaleIndex[6] and Alarm_NO_7, key "Abnormal_NO_7" and resource
        /// A067.
        /// </summary>
        public bool Abnormal_NO_7
        {
            get { return _Abnormal_NO_7; }
            set
            {
                if (_Abnormal_NO_7 != value)
                {
                    //A067
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_7"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_7", System.Windows.Application.Current.FindResource("A067").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412.ScaleIndex.Count() > 6)
                        {
                            // Seven ScaleIndex values are needed (Count() > 6). The record is type
                            // 5, label "NO.07", sort 7.
                            AlarmMassage(5, "A067", MicroScale_2412.ScaleIndex[6], "NO.07", 7);
                        }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_7"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_7");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_7 = value;
                    _Abnormal_NO_7 = value;
                    OnPropertyChanged("Abnormal_NO_7");
                }

            }
        }
        /// <summary>
        /// NO.8称量异常
        /// </summary>
        private bool _Abnormal_NO_8 = false;
        /// <summary>
        /// Abnormal channel 8 uses ScaleIndex[7] and Alarm_NO_8, key "Abnormal_NO_8" and resource
        /// A068.
        /// </summary>
        public bool Abnormal_NO_8
        {
            get { return _Abnormal_NO_8; }
            set
            {
                if (_Abnormal_NO_8 != value)
                {
                    //A068
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_8"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_8", System.Windows.Application.Current.FindResource("A068").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412.ScaleIndex.Count() > 7)
                        {
                            // Type 5, label "NO.08", sort 8.
                            AlarmMassage(5, "A068", MicroScale_2412.ScaleIndex[7], "NO.08", 8);
                        }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_8"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_8");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_8 = value;
                    _Abnormal_NO_8 = value;
                    OnPropertyChanged("Abnormal_NO_8");
                }

            }
        }
        /// <summary>
        /// NO.9称量异常
        /// </summary>
        private bool _Abnormal_NO_9 = false;
        /// <summary>
        /// Abnormal channel 9 uses ScaleIndex[8] and Alarm_NO_9, key "Abnormal_NO_9" and resource
        /// A069.
        /// </summary>
        public bool Abnormal_NO_9
        {
            get { return _Abnormal_NO_9; }
            set
            {
                if (_Abnormal_NO_9 != value)
                {
                    //A069
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_9"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_9", System.Windows.Application.Current.FindResource("A069").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412.ScaleIndex.Count() > 8)
                        {
                            // Nine ScaleIndex values are needed (Count() > 8) before ScaleIndex[8]
                            // is read.
                            AlarmMassage(5, "A069", MicroScale_2412.ScaleIndex[8], "NO.09", 9);
                        }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_9"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_9");
                        }

                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_9 = value;
                    _Abnormal_NO_9 = value;
                    OnPropertyChanged("Abnormal_NO_9");
                }

            }
        }
        /// <summary>
        /// NO.10称量异常
        /// </summary>
        private bool _Abnormal_NO_10 = false;
        /// <summary>
        /// Abnormal channel 10 uses ScaleIndex[9] and Alarm_NO_10, key "Abnormal_NO_10" and
        /// resource A070, the last abnormal code read from application resources.
        /// </summary>
        public bool Abnormal_NO_10
        {
            get { return _Abnormal_NO_10; }
            set
            {
                if (_Abnormal_NO_10 != value)
                {
                    //A070
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_10"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_10", System.Windows.Application.Current.FindResource("A070").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412.ScaleIndex.Count() > 9)
                        {
                            // Type 5, label "NO.10", sort 10.
                            AlarmMassage(5, "A070", MicroScale_2412.ScaleIndex[9], "NO.10", 10);
                        }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_10"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_10");
                        }

                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_10 = value;
                    _Abnormal_NO_10 = value;
                    OnPropertyChanged("Abnormal_NO_10");
                }

            }
        }
        /// <summary>
        /// NO.11称量异常
        /// </summary>
        private bool _Abnormal_NO_11 = false;
        /// <summary>
        /// Abnormal channel 11 uses ScaleIndex[10] and Alarm_NO_11, with its dictionary text from
        /// word-bank code AE011.
        /// </summary>
        public bool Abnormal_NO_11
        {
            get { return _Abnormal_NO_11; }
            set
            {
                if (_Abnormal_NO_11 != value)
                {
                    //AE011
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_11"))
                        {
                            // Because the word-bank text is stored in the dictionary, clearing
                            // removes it by key and no second lookup is needed.
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_11", bwb.GetLanguageTextByWordCode("AE011"));
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412.ScaleIndex.Count() > 10)
                        {
                            // Eleven ScaleIndex values are needed (Count() > 10). The record is
                            // type 5, label "NO.11", sort 11.
                            AlarmMassage(5, "AE011", MicroScale_2412.ScaleIndex[10], "NO.11", 11);
                        }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_11"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_11");
                        }

                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_11 = value;
                    _Abnormal_NO_11 = value;
                    OnPropertyChanged("Abnormal_NO_11");
                }

            }
        }
        /// <summary>
        /// NO.12称量异常
        /// </summary>
        private bool _Abnormal_NO_12 = false;
        /// <summary>
        /// Abnormal channel 12 uses ScaleIndex[11] and Alarm_NO_12, key "Abnormal_NO_12".
        /// </summary>
        public bool Abnormal_NO_12
        {
            get { return _Abnormal_NO_12; }
            set
            {
                if (_Abnormal_NO_12 != value)
                {
                    //AE012
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_12"))
                        {
                            // Channel 12 shows and records AE012.
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("Abnormal_NO_12", bwb.GetLanguageTextByWordCode("AE012"));
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        if (MicroScale_2412.ScaleIndex.Count() > 11)
                        {
                            // Twelve ScaleIndex values are needed (Count() > 11). The record is
                            // type 5, label "NO.12", sort 12.
                            AlarmMassage(5, "AE012", MicroScale_2412.ScaleIndex[11], "NO.12", 12);
                        }
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("Abnormal_NO_12"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("Abnormal_NO_12");
                        }

                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    SystemClass.RealTimeValue_2412.RealTimeWeighing.Alarm_NO_12 = value;
                    _Abnormal_NO_12 = value;
                    OnPropertyChanged("Abnormal_NO_12");
                }

            }
        }
        #endregion

        #region 急停
        /// <summary>
        /// 急停
        /// </summary>
        private bool _EmergencyStop = false;
        /// <summary>
        /// Machine-wide alarms keep their text in ImportantAlarm under the property name and set no
        /// channel flag. They are recorded as type 0 with no channel.
        /// </summary>
        public bool EmergencyStop
        {
            get { return _EmergencyStop; }
            set
            {
                if (_EmergencyStop != value)
                {
                    //A072
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("EmergencyStop"))
                        {
                            // The key "EmergencyStop" matches the property name, and the clearing
                            // branch removes that same key.
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("EmergencyStop", System.Windows.Application.Current.FindResource("A072").ToString());
                        }

                        // Rebuilding here puts the stop text ahead of any per-channel text in
                        // ShowErrorMassage.
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // No ScaleIndex guard is needed, because AlarmMassage checks the queue
                        // length itself.
                        AlarmMassage(0, "A072", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("EmergencyStop"))
                        {
                            // Removing the key before the rebuild below is what takes the stop
                            // text off the screen.
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("EmergencyStop");
                        }

                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    // The field is stored after the text and the record, so a lookup failure for
                    // A072 leaves EmergencyStop false and the next true write retries.
                    _EmergencyStop = value;
                    OnPropertyChanged("EmergencyStop");
                }
            }
        }
        #endregion

        #region 升降异常
        /// <summary>
        /// 升降异常
        /// </summary>
        private bool _AbnormalLifting = false;
        /// <summary>
        /// Machine-wide alarm with text A073 under key "AbnormalLifting". It sets no scale flag.
        /// </summary>
        public bool AbnormalLifting
        {
            get { return _AbnormalLifting; }
            set
            {
                if (_AbnormalLifting != value)
                {
                    //A073
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("AbnormalLifting"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("AbnormalLifting", System.Windows.Application.Current.FindResource("A073").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Type 0 records are not added to the queue entry's list, so each rising
                        // edge writes a new record while the queue holds at least one entry.
                        AlarmMassage(0, "A073", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("AbnormalLifting"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("AbnormalLifting");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    _AbnormalLifting = value;
                    OnPropertyChanged("AbnormalLifting");
                }
            }
        }
        #endregion

        #region PLC通讯异常
        /// <summary>
        /// PLC通讯异常
        /// </summary>
        private bool _PLC_Communication_PLC = false;
        /// <summary>
        /// Machine-wide alarm with text A074 under key "PLC_Communication_PLC", recorded as type 0
        /// with no channel.
        /// </summary>
        public bool PLC_Communication_PLC
        {
            get { return _PLC_Communication_PLC; }
            set
            {
                if (_PLC_Communication_PLC != value)
                {
                    //A074
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("PLC_Communication_PLC"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("PLC_Communication_PLC", System.Windows.Application.Current.FindResource("A074").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Recorded against queue position 0. With an empty queue the important
                        // text is still shown, but nothing is written.
                        AlarmMassage(0, "A074", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("PLC_Communication_PLC"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("PLC_Communication_PLC");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";

                    }
                    _PLC_Communication_PLC = value;
                    OnPropertyChanged("PLC_Communication_PLC");
                }
            }
        }
        #endregion

        #region 主电机过载
        /// <summary>
        /// 主电机过载
        /// </summary>
        private bool _MotorOverload = false;
        /// <summary>
        /// Machine-wide alarm with text A075 under key "MotorOverload". Unlike the
        /// MotorOverload_NO_ channels, it uses ImportantAlarm and sets no Alarm_NO_x flag.
        /// </summary>
        public bool MotorOverload
        {
            get { return _MotorOverload; }
            set
            {
                if (_MotorOverload != value)
                {
                    //A075
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("MotorOverload", System.Windows.Application.Current.FindResource("A075").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Type 0 with an empty label, so its record carries the work order and
                        // batch of queue entry 0.
                        AlarmMassage(0, "A075", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("MotorOverload"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("MotorOverload");
                        }

                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";

                    }
                    _MotorOverload = value;
                    OnPropertyChanged("MotorOverload");
                }
            }
        }
        #endregion

        #region 桶不足
        /// <summary>
        /// 桶不足
        /// </summary>
        private bool _BarrelInsufficient = false;
        /// <summary>
        /// Machine-wide alarm with text A076 under key "BarrelInsufficient".
        /// </summary>
        public bool BarrelInsufficient
        {
            get { return _BarrelInsufficient; }
            set
            {
                if (_BarrelInsufficient != value)
                {
                    //A076
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("BarrelInsufficient"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("BarrelInsufficient", System.Windows.Application.Current.FindResource("A076").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Each rising edge with a non-empty queue writes another type 0 record,
                        // because nothing here adds type 0 to the entry's list.
                        AlarmMassage(0, "A076", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("BarrelInsufficient"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("BarrelInsufficient");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    _BarrelInsufficient = value;
                    OnPropertyChanged("BarrelInsufficient");
                }
            }
        }
        #endregion

        #region 料桶排空
        /// <summary>
        /// 料桶排空
        /// </summary>
        private bool _BarrelDischarge = false;
        /// <summary>
        /// Machine-wide alarm with text A077 under key "BarrelDischarge".
        /// </summary>
        public bool BarrelDischarge
        {
            get { return _BarrelDischarge; }
            set
            {
                if (_BarrelDischarge != value)
                {
                    //A077
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("BarrelDischarge"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("BarrelDischarge", System.Windows.Application.Current.FindResource("A077").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Type 0 record against queue entry 0, with code A077 as the message.
                        AlarmMassage(0, "A077", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("BarrelDischarge"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("BarrelDischarge");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    _BarrelDischarge = value;
                    OnPropertyChanged("BarrelDischarge");
                }
            }
        }
        #endregion

        #region 交付位置
        /// <summary>
        /// 交付位置
        /// </summary>
        private bool _DeliveryLocation = false;
        /// <summary>
        /// Machine-wide alarm with text A078 under key "DeliveryLocation".
        /// </summary>
        public bool DeliveryLocation
        {
            get { return _DeliveryLocation; }
            set
            {
                if (_DeliveryLocation != value)
                {
                    //A078
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("DeliveryLocation"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("DeliveryLocation", System.Windows.Application.Current.FindResource("A078").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Type 0 record with an empty channel label and sort 1.
                        AlarmMassage(0, "A078", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("DeliveryLocation"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("DeliveryLocation");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    _DeliveryLocation = value;
                    OnPropertyChanged("DeliveryLocation");
                }
            }
        }
        #endregion

        #region 手结不合法
        /// <summary>
        /// 手结不合法
        /// </summary>
        private bool _ManualIllegal = false;
        /// <summary>
        /// Machine-wide alarm with text A079 under key "ManualIllegal".
        /// </summary>
        public bool ManualIllegal
        {
            get { return _ManualIllegal; }
            set
            {
                if (_ManualIllegal != value)
                {
                    //A079
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("ManualIllegal"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("ManualIllegal", System.Windows.Application.Current.FindResource("A079").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Type 0 record; the work order and batch come from queue entry 0 at the
                        // moment of the rising edge.
                        AlarmMassage(0, "A079", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("ManualIllegal"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("ManualIllegal");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    _ManualIllegal = value;
                    OnPropertyChanged("ManualIllegal");
                }
            }
        }
        #endregion

        #region 输送机过载
        /// <summary>
        /// 输送机过载
        /// </summary>
        private bool _ConveyorOverload = false;
        /// <summary>
        /// Machine-wide alarm with text A085 under key "ConveyorOverload".
        /// </summary>
        public bool ConveyorOverload
        {
            get { return _ConveyorOverload; }
            set
            {
                if (_ConveyorOverload != value)
                {
                    //A085
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("ConveyorOverload"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("ConveyorOverload", System.Windows.Application.Current.FindResource("A085").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Type 0 record against queue entry 0, written again on each later rising
                        // edge.
                        AlarmMassage(0, "A085", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("ConveyorOverload"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("ConveyorOverload");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }

                    _ConveyorOverload = value;
                    OnPropertyChanged("ConveyorOverload");
                }
            }
        }
        #endregion

        #region 辊道输送机过载
        /// <summary>
        /// 辊道输送机过载
        /// </summary>
        private bool _RollerConveyorOverload = false;
        /// <summary>
        /// Machine-wide alarm with text A086 under key "RollerConveyorOverload". The key differs
        /// from the next alarm's key, so both can be shown at once.
        /// </summary>
        public bool RollerConveyorOverload
        {
            get { return _RollerConveyorOverload; }
            set
            {
                if (_RollerConveyorOverload != value)
                {
                    //A086
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("RollerConveyorOverload"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("RollerConveyorOverload", System.Windows.Application.Current.FindResource("A086").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Type 0 record with code A086.
                        AlarmMassage(0, "A086", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("RollerConveyorOverload"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("RollerConveyorOverload");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }

                    _RollerConveyorOverload = value;
                    OnPropertyChanged("RollerConveyorOverload");
                }
            }
        }
        #endregion

        #region 辊道输送机异常过载
        /// <summary>
        /// 辊道输送机异常过载
        /// </summary>
        private bool _AbnormalRollerConveyorOverload = false;
        /// <summary>
        /// Machine-wide alarm with text A087 under key "AbnormalRollerConveyorOverload".
        /// </summary>
        public bool AbnormalRollerConveyorOverload
        {
            get { return _AbnormalRollerConveyorOverload; }
            set
            {
                if (_AbnormalRollerConveyorOverload != value)
                {
                    //A087
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("AbnormalRollerConveyorOverload"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("AbnormalRollerConveyorOverload", System.Windows.Application.Current.FindResource("A087").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Type 0 record with code A087.
                        AlarmMassage(0, "A087", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("AbnormalRollerConveyorOverload"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("AbnormalRollerConveyorOverload");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    _AbnormalRollerConveyorOverload = value;
                    OnPropertyChanged("AbnormalRollerConveyorOverload");
                }
            }
        }
        #endregion

        #region 总重量超差
        /// <summary>
        /// 总重量超差
        /// </summary>
        private bool _TotalWeightOverproof = false;
        /// <summary>
        /// Machine-wide alarm with text A239 under key "TotalWeightOverproof".
        /// </summary>
        public bool TotalWeightOverproof
        {
            get { return _TotalWeightOverproof; }
            set
            {
                if (_TotalWeightOverproof != value)
                {
                    //A239
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("TotalWeightOverproof"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("TotalWeightOverproof", System.Windows.Application.Current.FindResource("A239").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Type 0 record with code A239; it needs a non-empty queue to be written.
                        AlarmMassage(0, "A239", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("TotalWeightOverproof"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("TotalWeightOverproof");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    _TotalWeightOverproof = value;
                    OnPropertyChanged("TotalWeightOverproof");
                }
            }
        }
        #endregion

        #region PC报警

        /// <summary>
        /// PC报警
        /// </summary>
        private bool _PCAlarm = false;
        /// <summary>
        /// Only stores and notifies. It raises no text, flag or record.
        /// </summary>
        public bool PCAlarm
        {
            get { return _PCAlarm; }
            set
            {
                if (_PCAlarm != value)
                {
                    _PCAlarm = value;
                    OnPropertyChanged("PCAlarm");
                }
            }
        }
        #endregion

        #region 推杆气缸故障
        /// <summary>
        /// 推杆气缸故障
        /// </summary>
        private bool _TroubleshootingPushRodCylinder = false;
        /// <summary>
        /// Machine-wide alarm with text A228 under key "TroubleshootingPushRodCylinder".
        /// </summary>
        public bool TroubleshootingPushRodCylinder
        {
            get { return _TroubleshootingPushRodCylinder; }
            set
            {
                if (_TroubleshootingPushRodCylinder != value)
                {
                    //A228
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("TroubleshootingPushRodCylinder"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("TroubleshootingPushRodCylinder", System.Windows.Application.Current.FindResource("A228").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Type 0 record with code A228.
                        AlarmMassage(0, "A228", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("TroubleshootingPushRodCylinder"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("TroubleshootingPushRodCylinder");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    _TroubleshootingPushRodCylinder = value;
                    OnPropertyChanged("TroubleshootingPushRodCylinder");
                }
            }
        }
        #endregion

        #region 稳定超时1
        /// <summary>
        /// 稳定超时_NO.1
        /// </summary>
        private bool _StableTimeOut_1 = false;
        /// <summary>
        /// Stable-timeout alarms are numbered per scale but recorded as machine-wide type 0 alarms,
        /// so they share the once-per-entry limit of the other type 0 alarms.
        /// </summary>
        public bool StableTimeOut_1
        {
            get { return _StableTimeOut_1; }
            set
            {
                if (_StableTimeOut_1 != value)
                {
                    //A229
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_1"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("StableTimeOut_1", System.Windows.Application.Current.FindResource("A229").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // AlarmMassage does not add type 0 to the entry's list, so this alarm
                        // writes a new record on each rising edge while the queue is not empty.
                        AlarmMassage(0, "A229", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_1"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_1");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_1 = value;
                    OnPropertyChanged("StableTimeOut_1");
                }
            }
        }
        #endregion

        #region 稳定超时2
        /// <summary>
        /// 稳定超时_NO.2
        /// </summary>
        private bool _StableTimeOut_2 = false;
        /// <summary>
        /// Stable timeout 2 uses resource A230 and key "StableTimeOut_2". It sets no scale flag.
        /// </summary>
        public bool StableTimeOut_2
        {
            get { return _StableTimeOut_2; }
            set
            {
                if (_StableTimeOut_2 != value)
                {
                    //A230
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_2"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("StableTimeOut_2", System.Windows.Application.Current.FindResource("A230").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Recorded as type 0 against queue entry 0, not against the second scale.
                        AlarmMassage(0, "A230", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_2"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_2");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_2 = value;
                    OnPropertyChanged("StableTimeOut_2");
                }
            }
        }
        #endregion

        #region 稳定超时3
        /// <summary>
        /// 稳定超时_NO.3
        /// </summary>
        private bool _StableTimeOut_3 = false;
        /// <summary>
        /// Stable timeout 3 uses resource A231 and key "StableTimeOut_3".
        /// </summary>
        public bool StableTimeOut_3
        {
            get { return _StableTimeOut_3; }
            set
            {
                if (_StableTimeOut_3 != value)
                {
                    //A231
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_3"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("StableTimeOut_3", System.Windows.Application.Current.FindResource("A231").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Type 0 record with code A231 and an empty label.
                        AlarmMassage(0, "A231", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_3"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_3");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_3 = value;
                    OnPropertyChanged("StableTimeOut_3");
                }
            }
        }
        #endregion

        #region 稳定超时4
        /// <summary>
        /// 稳定超时_NO.4
        /// </summary>
        private bool _StableTimeOut_4 = false;
        /// <summary>
        /// Stable timeout 4 uses resource A232 and key "StableTimeOut_4".
        /// </summary>
        public bool StableTimeOut_4
        {
            get { return _StableTimeOut_4; }
            set
            {
                if (_StableTimeOut_4 != value)
                {
                    //A232
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_4"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("StableTimeOut_4", System.Windows.Application.Current.FindResource("A232").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Type 0 record with code A232.
                        AlarmMassage(0, "A232", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_4"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_4");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_4 = value;
                    OnPropertyChanged("StableTimeOut_4");
                }
            }
        }
        #endregion

        #region 稳定超时5
        /// <summary>
        /// 稳定超时_NO.5
        /// </summary>
        private bool _StableTimeOut_5 = false;
        /// <summary>
        /// Stable timeout 5 uses resource A233 and key "StableTimeOut_5".
        /// </summary>
        public bool StableTimeOut_5
        {
            get { return _StableTimeOut_5; }
            set
            {
                if (_StableTimeOut_5 != value)
                {
                    //A233
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_5"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("StableTimeOut_5", System.Windows.Application.Current.FindResource("A233").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Type 0 record with code A233.
                        AlarmMassage(0, "A233", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_5"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_5");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_5 = value;
                    OnPropertyChanged("StableTimeOut_5");
                }
            }
        }
        #endregion

        #region 稳定超时6
        /// <summary>
        /// 稳定超时_NO.6
        /// </summary>
        private bool _StableTimeOut_6 = false;
        /// <summary>
        /// Stable timeout 6 uses resource A234 and key "StableTimeOut_6".
        /// </summary>
        public bool StableTimeOut_6
        {
            get { return _StableTimeOut_6; }
            set
            {
                if (_StableTimeOut_6 != value)
                {
                    //A234
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_6"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("StableTimeOut_6", System.Windows.Application.Current.FindResource("A234").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Type 0 record with code A234.
                        AlarmMassage(0, "A234", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_6"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_6");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_6 = value;
                    OnPropertyChanged("StableTimeOut_6");
                }
            }
        }
        #endregion

        #region 稳定超时7
        /// <summary>
        /// 稳定超时_NO.7
        /// </summary>
        private bool _StableTimeOut_7 = false;
        /// <summary>
        /// Stable timeout 7 uses resource A235 and key "StableTimeOut_7".
        /// </summary>
        public bool StableTimeOut_7
        {
            get { return _StableTimeOut_7; }
            set
            {
                if (_StableTimeOut_7 != value)
                {
                    //A235
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_7"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("StableTimeOut_7", System.Windows.Application.Current.FindResource("A235").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Type 0 record with code A235.
                        AlarmMassage(0, "A235", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_7"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_7");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_7 = value;
                    OnPropertyChanged("StableTimeOut_7");
                }
            }
        }
        #endregion

        #region 稳定超时8
        /// <summary>
        /// 稳定超时_NO.8
        /// </summary>
        private bool _StableTimeOut_8 = false;
        /// <summary>
        /// Stable timeout 8 uses resource A236 and key "StableTimeOut_8".
        /// </summary>
        public bool StableTimeOut_8
        {
            get { return _StableTimeOut_8; }
            set
            {
                if (_StableTimeOut_8 != value)
                {
                    //A236
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_8"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("StableTimeOut_8", System.Windows.Application.Current.FindResource("A236").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Type 0 record with code A236.
                        AlarmMassage(0, "A236", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_8"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_8");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_8 = value;
                    OnPropertyChanged("StableTimeOut_8");
                }
            }
        }
        #endregion

        #region 稳定超时9
        /// <summary>
        /// 稳定超时_NO.9
        /// </summary>
        private bool _StableTimeOut_9 = false;
        /// <summary>
        /// Stable timeout 9 uses resource A237 and key "StableTimeOut_9".
        /// </summary>
        public bool StableTimeOut_9
        {
            get { return _StableTimeOut_9; }
            set
            {
                if (_StableTimeOut_9 != value)
                {
                    //A237
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_9"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("StableTimeOut_9", System.Windows.Application.Current.FindResource("A237").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Type 0 record with code A237.
                        AlarmMassage(0, "A237", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_9"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_9");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_9 = value;
                    OnPropertyChanged("StableTimeOut_9");
                }
            }
        }
        #endregion

        #region 稳定超时10
        /// <summary>
        /// 稳定超时_NO.10
        /// </summary>
        private bool _StableTimeOut_10 = false;
        /// <summary>
        /// Stable timeout 10 uses resource A238 and key "StableTimeOut_10".
        /// </summary>
        public bool StableTimeOut_10
        {
            get { return _StableTimeOut_10; }
            set
            {
                if (_StableTimeOut_10 != value)
                {
                    //A238
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_10"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("StableTimeOut_10", System.Windows.Application.Current.FindResource("A238").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Type 0 record with code A238.
                        AlarmMassage(0, "A238", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_10"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_10");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_10 = value;
                    OnPropertyChanged("StableTimeOut_10");
                }
            }
        }
        #endregion

        #region 稳定超时11
        /// <summary>
        /// 稳定超时_NO.11
        /// </summary>
        private bool _StableTimeOut_11 = false;
        /// <summary>
        /// Stable timeout 11 uses resource A240, not A239, which TotalWeightOverproof uses, under
        /// key "StableTimeOut_11".
        /// </summary>
        public bool StableTimeOut_11
        {
            get { return _StableTimeOut_11; }
            set
            {
                if (_StableTimeOut_11 != value)
                {
                    //A240
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_11"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("StableTimeOut_11", System.Windows.Application.Current.FindResource("A240").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Type 0 record with code A240.
                        AlarmMassage(0, "A240", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_11"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_11");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_11 = value;
                    OnPropertyChanged("StableTimeOut_11");
                }
            }
        }
        #endregion

        #region 稳定超时12
        /// <summary>
        /// 稳定超时_NO.12
        /// </summary>
        private bool _StableTimeOut_12 = false;
        /// <summary>
        /// Stable timeout 12 uses resource A241 and key "StableTimeOut_12", the last of the
        /// stable-timeout alarms.
        /// </summary>
        public bool StableTimeOut_12
        {
            get { return _StableTimeOut_12; }
            set
            {
                if (_StableTimeOut_12 != value)
                {
                    //A241
                    if (value)
                    {
                        if (!SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_12"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Add("StableTimeOut_12", System.Windows.Application.Current.FindResource("A241").ToString());
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                        // Type 0 record with code A241.
                        AlarmMassage(0, "A241", 0, "", 1);
                    }
                    else
                    {
                        if (SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.ContainsKey("StableTimeOut_12"))
                        {
                            SystemClass.RealTimeValue_2412.MachineAlarm.ImportantAlarm.Remove("StableTimeOut_12");
                        }
                        SystemClass.RealTimeValue_2412.MachineAlarm.ImportantMassage = "";
                    }
                    _StableTimeOut_12 = value;
                    OnPropertyChanged("StableTimeOut_12");
                }
            }
        }
        #endregion
        /// <summary>
        /// 显示报警消息
        /// </summary>
        /// <param name="AlarmType">报警类型（1超时，2,超差，3检测超差,4电机过载,5,异常）</param>
        /// <param name="AlarmCode">报警码</param>
        /// <param name="strChannelNo">通道号</param>
        /// <param name="ChannelNoSort">通道号排序</param>
        private void AlarmMassage(int AlarmType, string AlarmCode, Int32 indexScale, string strChannelNo, int ChannelNoSort)
        {
            // Any failure while recording is logged and swallowed, so a setter that calls this
            // method never throws from here.
            try
            {
                // Holds the list entry already recorded for this label and type on the chosen
                // queue entry, or null when there is none.
                AlarmInformationModel AlarmInformationModel;
                // A scale index at or past the end of the scheduling queue records nothing.
                // Machine-wide alarms pass index 0, so they are recorded only while the queue has
                // at least one entry.
                if (MicroScale_2412.qScaleSchedulingModels.Count > indexScale)
                {
                    // The list is created on the first alarm for a queue entry, even for a type 0
                    // alarm or a type 3 "NO.01" alarm that is then not added to it.
                    if (MicroScale_2412.qScaleSchedulingModels.ElementAt(indexScale).listAlarmInformationModels == null)
                    {
                        MicroScale_2412.qScaleSchedulingModels.ElementAt(indexScale).listAlarmInformationModels = new List<AlarmInformationModel>();
                    }
                    // An alarm is recorded once per scheduling entry for each pair of channel text
                    // and alarm type. While the entry stays in the queue, a repeat of the same
                    // pair does nothing.
                    AlarmInformationModel = MicroScale_2412.qScaleSchedulingModels.ElementAt(indexScale).listAlarmInformationModels.Where(w => w.ChannelNo == strChannelNo && w.AlarmType == AlarmType).FirstOrDefault();
                    // Example: if the entry already lists type 1 "NO.03", a type 2 "NO.03" call
                    // finds nothing here and is recorded, while a second type 1 "NO.03" call stops
                    // at this check.
                    if (AlarmInformationModel == null)
                    {
                        // Type 3 on "NO.01" and the line-wide type 0 alarms are never added to the
                        // list. Because of that, the lookup above never finds them, and every rising
                        // edge of those writes a new alarm record.
                        if (!(AlarmType == 3 && strChannelNo == "NO.01") && AlarmType != 0)
                        {
                            // ChannelNo_Sort keeps the numeric channel, such as 3 for "NO.03". It
                            // is stored on the list entry but is not part of the database record
                            // built below.
                            MicroScale_2412.qScaleSchedulingModels.ElementAt(indexScale).listAlarmInformationModels.Add(new AlarmInformationModel { AlarmType = AlarmType, ChannelNo = strChannelNo, ChannelNo_Sort = ChannelNoSort });
                        }

                        // The database write has its own try/catch so that it is logged under a
                        // separate log type from errors in the list handling above.
                        bool flag = false;
                        // The queue entry is read again here with the same indexScale, so the
                        // record takes its work order and batch from the entry whose list was just
                        // checked.
                        try
                        {
                            // The record stores the numeric alarm type in AlarmCode and the
                            // resource code, such as "A023", in AlarmMsg. The work order and batch
                            // are read from the same queue entry at the moment of the rising edge.
                            flag = new B_Alarm().AddAlarm(
                                new AlarmModel
                                {
                                    AlarmCode = AlarmType.ToString(),
                                    AlarmMsg = AlarmCode,
                                    AlarmNote = "",
                                    WorkOrderNo = MicroScale_2412.qScaleSchedulingModels.ElementAt(indexScale).WorkOrderNo,
                                    Batch = MicroScale_2412.qScaleSchedulingModels.ElementAt(indexScale).CurrentBatch
                                });
                        }
                        catch (Exception ex)
                        {
                            // The list entry was added before the write, so after a failed insert
                            // the label-and-type pair still counts as recorded for this queue
                            // entry and is not retried.
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.Error_15_WebService请求响应);
                        }

                    }
                }
            }
            catch (Exception exx)
            {
                // Errors from the queue lookup or the list update end up here and are logged under
                // the alarm-information log type.
                Log.GetIns().WriteErrorLog(exx, Log.LogType.Error_5_报警信息);
            }
        }

        /// <summary>
        /// 秤重异常处理_2020.9.19%%
        /// </summary>
        private void FristBarrelWeightCheckingOverproof()
        {
            // Rolls back the barrel at the tail of the scheduling queue after a failure-barrel
            // alarm. It is called from FailureBarrel only when ScaleIndex is not empty.
            try
            {
                // An empty queue leaves the work command untouched.
                if (MicroScale_2412.qScaleSchedulingModels.Count > 0)
                {
                    //待处理队列_运行桶数量=0
                    MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.qScaleSchedulingModels.Count - 1).CurrentBatch = 0;
                    // The last queued entry is the one acted on. Its batch is reset to 0 and it
                    // stops weighing before the work command is adjusted.
                    MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.qScaleSchedulingModels.Count - 1).isWeighing = false;
                    //报警信息_配料清单返回秤重故障桶信息并修改
                    if (MicroScale_2412.listWorkCommandModels.Count > 0)
                    {
                        // The work command's batch is handed back only when the entry was not
                        // already marked as an empty barrel. Example: CurrentBatch 5 becomes 4
                        // with ISFailureBarrel set.
                        if (!MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.qScaleSchedulingModels.Count - 1).isEmptyBarrel)
                        {
                            //状态为『正常』时进行返回
                            MicroScale_2412.listWorkCommandModels[0].CurrentBatch -= 1;
                            // Both the decrement and the ISFailureBarrel mark go to
                            // listWorkCommandModels[0], the first work command in the list, while
                            // the queue changes go to the last entry.
                            MicroScale_2412.listWorkCommandModels[0].ISFailureBarrel = true;
                        }
                    }

                    // Marking the entry as an empty barrel after the rollback means a second
                    // failure-barrel edge on the same entry skips the decrement above. Keep this
                    // after the check, or the batch would be handed back twice.
                    MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.qScaleSchedulingModels.Count - 1).isEmptyBarrel = true;

                    // The queue is refreshed only after both the entry and the work command have
                    // been changed.
                    MicroScale_2412.UpdateQueue();
                }
            }
            catch (Exception ex)
            {
                // Any failure in the rollback is logged and swallowed, so FailureBarrel still goes
                // on to write its record and set its flag.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error_5_报警信息);
            }
        }
    }
}
