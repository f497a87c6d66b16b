/*
 * Holds alarm on/off states as bool properties and turns each change into visible text and a
 * recorded alarm. Each setter except PCAlarm acts only when the value actually changes. A rising
 * flag adds the flag's localized resource text to ImportantMassageList or ErrorMassageList and
 * calls AlarmMassage, which records the event on a scheduling model in SMicroScale and in the
 * database. A falling flag only removes the text. Most channel alarms also write the shared
 * SRealTimeValue.RealTimeWeighing.Alarm_NO_n flag. After either branch, Refresh_ShowErrorMassage
 * rebuilds ShowErrorMassage from both lists and passes it to RefreshError, and then
 * PropertyChanged fires for the alarm itself. A failed-barrel alarm also resets the newest
 * scheduling model and rolls back the first work command through
 * FristBarrelWeightCheckingOverproof.
 */
using AutoScale.Business.Common;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.StationUI;
using AutoScale.Model;
using Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace AutoScale.Business.PropertyUI
{
    /// <summary>
    /// One instance owns the two message lists and the display text. The realtime flags and the
    /// SMicroScale scheduling models and work commands are reached through type names, so setting
    /// an alarm on any instance changes that shared state. Setters call FindResource on
    /// System.Windows.Application.Current, so they need a running WPF application whose resources
    /// hold every key used below. FindResource throws when a key is missing.
    /// </summary>
    public class SAlarmNotify : INotifyPropertyChanged
    {

        #region [属性]
        /// <summary>
        /// 用来指示这个属性是不是已经已经被修改
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 用来通知属性的值被修改了
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnPropertyChanged(string propertyName)
        {
            // Raising with no subscriber does nothing. Every property here passes its own name as
            // a string literal, so renaming a property means changing the matching string too.
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        //那么需要在这个类里面使用一系列的public ObservableCollection<string>来存储所有报警的提示，以供xaml的datctemplate来取值。
        public ObservableCollection<string> ImportantMassageList = new ObservableCollection<string>();//重要报警，需要立即处理
        /// <summary>
        /// Filled by the MeteringTimeout, MeteringOverproof, WeightCheckingOverproof and
        /// MotorOverload channels and by FailureBarrel, and shown after the important texts.
        /// Lookups compare text, so two keys that resolve to the same string share one entry, and
        /// clearing either alarm removes it.
        /// </summary>
        public ObservableCollection<string> ErrorMassageList = new ObservableCollection<string>();//次要报警，可以稍等片刻处理
        public ObservableCollection<string> ErrorList = new ObservableCollection<string>();
        /// <summary>
        /// Starts empty. After the first refresh with no alarms it holds a single space instead, as
        /// traced in Refresh_ShowErrorMassage.
        /// </summary>
        private string _ShowErrorMassage = "";
        #endregion

        #region [委托反射]
        /// <summary>
        /// Signature for a listener that receives the composed alarm text.
        /// </summary>
        public delegate void RefreshErrorMassage(string ShowErrorMassage);
        /// <summary>
        /// Optional callback assigned from outside. It receives the same text as ShowErrorMassage
        /// after each rebuild. When it is null, only the PropertyChanged notification carries the
        /// change.
        /// </summary>
        public RefreshErrorMassage RefreshError;
        #endregion

        #region [使用反射刷新控件]
        /// <summary>
        /// Called on every alarm edge, so the shown text always matches both lists as they stood at
        /// the last change.
        /// </summary>
        private void Refresh_ShowErrorMassage()
        {
            // Important texts are joined with single spaces, then the secondary group follows
            // after one space. With Important = [X, Y] and Error = [Z] the result is "X Y Z". With
            // Error empty it is "X Y " with a trailing space. With both lists empty it is a single
            // space, not an empty string.
            ShowErrorMassage = string.Join(" ", ImportantMassageList)
                + (ErrorMassageList.Count > 0 ? " " + string.Join(" ", ErrorMassageList) : " ");

            // The property is assigned first, so a RefreshError listener and a bound view see the
            // same string. The PropertyChanged notification for ShowErrorMassage fires before the
            // callback runs.
            if (RefreshError != null)
            {
                RefreshError(ShowErrorMassage);
            }
        }
        #endregion

        #region [属性实现]
        /// <summary>
        /// Read by bindings and written only by Refresh_ShowErrorMassage. The setter raises
        /// PropertyChanged even when the new text equals the old one.
        /// </summary>
        public string ShowErrorMassage
        {
            get
            {
                return _ShowErrorMassage;
            }
            set
            {
                _ShowErrorMassage = value;
                OnPropertyChanged("ShowErrorMassage");
            }
        }
        #region [1到12配料机超时]
        /// <summary>
        /// Backing fields for the twelve metering timeout channels. They start false, so setting a
        /// channel to false before it was ever raised changes nothing and records nothing.
        /// </summary>
        private bool _MeteringTimeout_NO_1 = false;
        private bool _MeteringTimeout_NO_2 = false;
        private bool _MeteringTimeout_NO_3 = false;
        private bool _MeteringTimeout_NO_4 = false;
        private bool _MeteringTimeout_NO_5 = false;
        private bool _MeteringTimeout_NO_6 = false;
        private bool _MeteringTimeout_NO_7 = false;
        private bool _MeteringTimeout_NO_8 = false;
        private bool _MeteringTimeout_NO_9 = false;
        private bool _MeteringTimeout_NO_10 = false;
        private bool _MeteringTimeout_NO_11 = false;
        private bool _MeteringTimeout_NO_12 = false;
        /// <summary>
        /// Channel 1 metering timeout. On a rising edge it shows the A001 text in the secondary
        /// list, sets Alarm_NO_1 and records alarm type 1 for the first scheduling index. On a
        /// falling edge it removes the text and clears Alarm_NO_1. Alarm_NO_1 is also written by
        /// the channel-1 alarms of four other families and by FailureBarrel, so it holds whatever
        /// the last of them set.
        /// </summary>
        public bool MeteringTimeout_NO_1
        {
            get
            {
                return _MeteringTimeout_NO_1;
            }
            set
            {
                // Only real transitions act. A poller that writes true every cycle adds the text,
                // sets the flag and reaches AlarmMassage once; a later false undoes the text and
                // flag once.
                if (_MeteringTimeout_NO_1!=value)
                {
                    if (value)
                    {
                        // FindResource is called separately for the test and the add. The Contains
                        // guard keeps a single entry even when another key resolving to the same
                        // string already placed it.
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A001").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A001").ToString());
                        // Set in the rising branch whether or not the recording step below runs.
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_1 = true;

                        // ScaleIndex must hold at least one entry before index 0 is read. With
                        // none configured, the text and flag still change but nothing is recorded.
                        if (SMicroScale.ScaleIndex.Count() > 0)
                        {
                            // The arguments are: alarm type 1; the resource key rather than its
                            // text; the position in qScaleSchedulingModels taken from
                            // ScaleIndex[0]; the channel label used for the duplicate test; and
                            // the 1-based sort number stored with the history entry.
                            AlarmMassage(1, "A001", SMicroScale.ScaleIndex[0], "NO.01", 1);
                        }
                    }
                    else
                    {
                        // The falling branch never touches qScaleSchedulingModels or the database.
                        // The history entry added when the alarm rose stays on that model.
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A001").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A001").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_1 = false;
                    }
                    // Runs before the backing field is stored, so a RefreshError listener that
                    // reads MeteringTimeout_NO_1 during the callback still sees the old value.
                    Refresh_ShowErrorMassage();
                    _MeteringTimeout_NO_1 = value;
                    // Raised last, after the ShowErrorMassage notification, so views that update
                    // per property see the text change first.
                    OnPropertyChanged("MeteringTimeout_NO_1");
                }
            }
        }
        /// <summary>
        /// Channel 2 metering timeout. Same steps as channel 1, with key A002 and shared flag
        /// Alarm_NO_2.
        /// </summary>
        public bool MeteringTimeout_NO_2
        {
            get
            {
                return _MeteringTimeout_NO_2;
            }
            set
            {
                if (_MeteringTimeout_NO_2 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A002").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A002").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_2 = true;

                        // Needs at least two ScaleIndex entries; ScaleIndex[1] then selects the
                        // scheduling model, labeled "NO.02" with sort 2. With only one scale
                        // configured, the text and Alarm_NO_2 still change but nothing is
                        // recorded.
                        if (SMicroScale.ScaleIndex.Count() > 1)
                        {
                            AlarmMassage(1, "A002", SMicroScale.ScaleIndex[1], "NO.02", 2);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A002").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A002").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_2 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringTimeout_NO_2 = value;
                    OnPropertyChanged("MeteringTimeout_NO_2");
                }
            }
        }
        /// <summary>
        /// Channel 3 metering timeout, with key A003 and shared flag Alarm_NO_3. Alarm_NO_3 is also
        /// written by the channel-3 overproof, weight check, motor and abnormal alarms.
        /// </summary>
        public bool MeteringTimeout_NO_3
        {
            get
            {
                return _MeteringTimeout_NO_3;
            }
            set
            {
                if (_MeteringTimeout_NO_3 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A003").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A003").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_3 = true;

                        // Three ScaleIndex entries are needed before ScaleIndex[2] is read. The
                        // record carries label "NO.03" and sort 3.
                        if (SMicroScale.ScaleIndex.Count() > 2)
                        {
                            AlarmMassage(1, "A003", SMicroScale.ScaleIndex[2], "NO.03", 3);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A003").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A003").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_3 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringTimeout_NO_3 = value;
                    OnPropertyChanged("MeteringTimeout_NO_3");
                }
            }
        }
        /// <summary>
        /// Channel 4 metering timeout, with key A004 and Alarm_NO_4. The backing field is stored
        /// only after the refresh, as on channel 1.
        /// </summary>
        public bool MeteringTimeout_NO_4
        {
            get
            {
                return _MeteringTimeout_NO_4;
            }
            set
            {
                if (_MeteringTimeout_NO_4 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A004").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A004").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_4 = true;

                        // Requires ScaleIndex.Count() of at least four. For example, with four
                        // scales configured this passes and ScaleIndex[3] picks the model recorded
                        // as "NO.04".
                        if (SMicroScale.ScaleIndex.Count() > 3)
                        {
                            AlarmMassage(1, "A004", SMicroScale.ScaleIndex[3], "NO.04", 4);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A004").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A004").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_4 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringTimeout_NO_4 = value;
                    OnPropertyChanged("MeteringTimeout_NO_4");
                }
            }
        }
        /// <summary>
        /// Channel 5 metering timeout, with key A005 and Alarm_NO_5.
        /// </summary>
        public bool MeteringTimeout_NO_5
        {
            get
            {
                return _MeteringTimeout_NO_5;
            }
            set
            {
                if (_MeteringTimeout_NO_5 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A005").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A005").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_5 = true;

                        // With exactly five ScaleIndex entries this is the last timeout channel
                        // that records. Channels 6 to 12 would only show text and set their flags.
                        if (SMicroScale.ScaleIndex.Count() > 4)
                        {
                            AlarmMassage(1, "A005", SMicroScale.ScaleIndex[4], "NO.05", 5);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A005").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A005").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_5 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringTimeout_NO_5 = value;
                    OnPropertyChanged("MeteringTimeout_NO_5");
                }
            }
        }
        /// <summary>
        /// Channel 6 metering timeout, with key A006 and Alarm_NO_6.
        /// </summary>
        public bool MeteringTimeout_NO_6
        {
            get
            {
                return _MeteringTimeout_NO_6;
            }
            set
            {
                if (_MeteringTimeout_NO_6 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A006").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A006").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_6 = true;

                        // Six ScaleIndex entries are needed. ScaleIndex[5] must also be below the
                        // number of queued scheduling models, or AlarmMassage skips the record.
                        if (SMicroScale.ScaleIndex.Count() > 5)
                        {
                            AlarmMassage(1, "A006", SMicroScale.ScaleIndex[5], "NO.06", 6);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A006").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A006").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_6 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringTimeout_NO_6 = value;
                    OnPropertyChanged("MeteringTimeout_NO_6");
                }
            }
        }
        /// <summary>
        /// Channel 7 metering timeout, with key A007 and Alarm_NO_7.
        /// </summary>
        public bool MeteringTimeout_NO_7
        {
            get
            {
                return _MeteringTimeout_NO_7;
            }
            set
            {
                if (_MeteringTimeout_NO_7 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A007").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A007").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_7 = true;

                        // Reads ScaleIndex[6] only when at least seven entries exist. The record
                        // is labeled "NO.07" with sort 7.
                        if (SMicroScale.ScaleIndex.Count() > 6)
                        {
                            AlarmMassage(1, "A007", SMicroScale.ScaleIndex[6], "NO.07", 7);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A007").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A007").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_7 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringTimeout_NO_7 = value;
                    OnPropertyChanged("MeteringTimeout_NO_7");
                }
            }
        }
        /// <summary>
        /// Channel 8 metering timeout, with key A008 and Alarm_NO_8.
        /// </summary>
        public bool MeteringTimeout_NO_8
        {
            get
            {
                return _MeteringTimeout_NO_8;
            }
            set
            {
                if (_MeteringTimeout_NO_8 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A008").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A008").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_8 = true;

                        // Eight ScaleIndex entries are needed. ScaleIndex[7] selects the
                        // scheduling model for type 1, label "NO.08".
                        if (SMicroScale.ScaleIndex.Count() > 7)
                        {
                            AlarmMassage(1, "A008", SMicroScale.ScaleIndex[7], "NO.08", 8);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A008").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A008").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_8 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringTimeout_NO_8 = value;
                    OnPropertyChanged("MeteringTimeout_NO_8");
                }
            }
        }
        /// <summary>
        /// Channel 9 metering timeout, with key A009 and Alarm_NO_9.
        /// </summary>
        public bool MeteringTimeout_NO_9
        {
            get
            {
                return _MeteringTimeout_NO_9;
            }
            set
            {
                if (_MeteringTimeout_NO_9 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A009").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A009").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_9 = true;

                        // Nine ScaleIndex entries are needed before ScaleIndex[8] is read. The
                        // sort number passed is 9.
                        if (SMicroScale.ScaleIndex.Count() > 8)
                        {
                            AlarmMassage(1, "A009", SMicroScale.ScaleIndex[8], "NO.09", 9);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A009").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A009").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_9 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringTimeout_NO_9 = value;
                    OnPropertyChanged("MeteringTimeout_NO_9");
                }
            }
        }
        /// <summary>
        /// Channel 10 metering timeout, with key A010 and Alarm_NO_10.
        /// </summary>
        public bool MeteringTimeout_NO_10
        {
            get
            {
                return _MeteringTimeout_NO_10;
            }
            set
            {
                if (_MeteringTimeout_NO_10 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A010").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A010").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_10 = true;

                        // Ten ScaleIndex entries are needed. The label becomes "NO.10", matching
                        // the two-digit form used by channels 1 to 9.
                        if (SMicroScale.ScaleIndex.Count() > 9)
                        {
                            AlarmMassage(1, "A010", SMicroScale.ScaleIndex[9], "NO.10", 10);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A010").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A010").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_10 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringTimeout_NO_10 = value;
                    OnPropertyChanged("MeteringTimeout_NO_10");
                }
            }
        }
        /// <summary>
        /// Channel 11 metering timeout, with key A011 and Alarm_NO_11.
        /// </summary>
        public bool MeteringTimeout_NO_11
        {
            get
            {
                return _MeteringTimeout_NO_11;
            }
            set
            {
                if (_MeteringTimeout_NO_11 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A011").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A011").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_11 = true;

                        // Eleven ScaleIndex entries are needed before ScaleIndex[10] is read. The
                        // record is labeled "NO.11" with sort 11.
                        if (SMicroScale.ScaleIndex.Count() > 10)
                        {
                            AlarmMassage(1, "A011", SMicroScale.ScaleIndex[10], "NO.11", 11);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A011").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A011").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_11 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringTimeout_NO_11 = value;
                    OnPropertyChanged("MeteringTimeout_NO_11");
                }
            }
        }
        /// <summary>
        /// Channel 12 metering timeout, with key A012 and Alarm_NO_12. It is the last of the twelve
        /// timeout channels.
        /// </summary>
        public bool MeteringTimeout_NO_12
        {
            get
            {
                return _MeteringTimeout_NO_12;
            }
            set
            {
                if (_MeteringTimeout_NO_12 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A012").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A012").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_12 = true;

                        // Requires all twelve ScaleIndex entries. ScaleIndex[11] picks the model
                        // recorded with label "NO.12".
                        if (SMicroScale.ScaleIndex.Count() > 11)
                        {
                            AlarmMassage(1, "A012", SMicroScale.ScaleIndex[11], "NO.12", 12);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A012").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A012").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_12 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringTimeout_NO_12 = value;
                    OnPropertyChanged("MeteringTimeout_NO_12");
                }
            }
        }
        #endregion
        #region [1到12配料过量]
        /// <summary>
        /// Backing fields for the twelve metering overproof channels. Channel n here writes the
        /// same Alarm_NO_n flag as timeout channel n.
        /// </summary>
        private bool _MeteringOverproof_NO_1 = false;
        private bool _MeteringOverproof_NO_2 = false;
        private bool _MeteringOverproof_NO_3 = false;
        private bool _MeteringOverproof_NO_4 = false;
        private bool _MeteringOverproof_NO_5 = false;
        private bool _MeteringOverproof_NO_6 = false;
        private bool _MeteringOverproof_NO_7 = false;
        private bool _MeteringOverproof_NO_8 = false;
        private bool _MeteringOverproof_NO_9 = false;
        private bool _MeteringOverproof_NO_10 = false;
        private bool _MeteringOverproof_NO_11 = false;
        private bool _MeteringOverproof_NO_12 = false;
        /// <summary>
        /// Channel 1 metering overproof: key A021 in the secondary list and alarm type 2 for
        /// ScaleIndex[0]. Its step order differs from channels 2 to 12: the backing field is stored
        /// first, and Alarm_NO_1 is written from value after the refresh in both branches.
        /// </summary>
        public bool MeteringOverproof_NO_1
        {
            get
            {
                return _MeteringOverproof_NO_1;
            }
            set
            {
                if (_MeteringOverproof_NO_1!=value)
                {
                    // Stored before the list work, so a RefreshError listener reading this
                    // property during the refresh already sees the new state.
                    _MeteringOverproof_NO_1 = value;
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A021").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A021").ToString());
                        // At least one ScaleIndex entry is needed before ScaleIndex[0] is read;
                        // without it only the text changes.
                        if (SMicroScale.ScaleIndex.Count() > 0)
                        {
                            // Type 2 and label "NO.01" form the duplicate key. A timeout of type 1
                            // already recorded for "NO.01" on the same model does not block this
                            // record.
                            AlarmMassage(2, "A021", SMicroScale.ScaleIndex[0], "NO.01", 1);
                        }
                    }
                    else
                    {
                        // Removal only. The realtime flag is handled by the single assignment
                        // after the refresh.
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A021").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A021").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    // One assignment covers both branches: true on a rise, false on a fall,
                    // overwriting whatever another channel-1 alarm had set.
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_1 = value;
                    OnPropertyChanged("MeteringOverproof_NO_1");
                }
            }
        }
        /// <summary>
        /// Channel 2 overproof, with key A022 and alarm type 2. From here on the steps follow the
        /// timeout order: Alarm_NO_2 is set inside each branch and the backing field is stored
        /// after the refresh.
        /// </summary>
        public bool MeteringOverproof_NO_2
        {
            get
            {
                return _MeteringOverproof_NO_2;
            }
            set
            {
                if (_MeteringOverproof_NO_2 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A022").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A022").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_2 = true;

                        // Two ScaleIndex entries are needed. ScaleIndex[1] selects the model, and
                        // the pair (type 2, "NO.02") is the duplicate key there.
                        if (SMicroScale.ScaleIndex.Count() > 1)
                        {
                            AlarmMassage(2, "A022", SMicroScale.ScaleIndex[1], "NO.02", 2);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A022").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A022").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_2 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringOverproof_NO_2 = value;
                    OnPropertyChanged("MeteringOverproof_NO_2");
                }
            }
        }
        /// <summary>
        /// Channel 3 overproof, with key A023 and flag Alarm_NO_3.
        /// </summary>
        public bool MeteringOverproof_NO_3
        {
            get
            {
                return _MeteringOverproof_NO_3;
            }
            set
            {
                if (_MeteringOverproof_NO_3 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A023").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A023").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_3 = true;

                        // Three ScaleIndex entries are needed before ScaleIndex[2] is read;
                        // otherwise only the text and flag change.
                        if (SMicroScale.ScaleIndex.Count() > 2)
                        {
                            AlarmMassage(2, "A023", SMicroScale.ScaleIndex[2], "NO.03", 3);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A023").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A023").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_3 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringOverproof_NO_3 = value;
                    OnPropertyChanged("MeteringOverproof_NO_3");
                }
            }
        }
        /// <summary>
        /// Channel 4 overproof, with key A024 and flag Alarm_NO_4.
        /// </summary>
        public bool MeteringOverproof_NO_4
        {
            get
            {
                return _MeteringOverproof_NO_4;
            }
            set
            {
                if (_MeteringOverproof_NO_4 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A024").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A024").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_4 = true;

                        // Requires ScaleIndex.Count() of at least four. The record carries label
                        // "NO.04" and sort 4.
                        if (SMicroScale.ScaleIndex.Count() > 3)
                        {
                            AlarmMassage(2, "A024", SMicroScale.ScaleIndex[3], "NO.04", 4);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A024").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A024").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_4 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringOverproof_NO_4 = value;
                    OnPropertyChanged("MeteringOverproof_NO_4");
                }
            }
        }
        /// <summary>
        /// Channel 5 overproof, with key A025 and flag Alarm_NO_5.
        /// </summary>
        public bool MeteringOverproof_NO_5
        {
            get
            {
                return _MeteringOverproof_NO_5;
            }
            set
            {
                if (_MeteringOverproof_NO_5 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A025").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A025").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_5 = true;

                        // Five ScaleIndex entries are needed. ScaleIndex[4] picks the scheduling
                        // model for type 2.
                        if (SMicroScale.ScaleIndex.Count() > 4)
                        {
                            AlarmMassage(2, "A025", SMicroScale.ScaleIndex[4], "NO.05", 5);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A025").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A025").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_5 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringOverproof_NO_5 = value;
                    OnPropertyChanged("MeteringOverproof_NO_5");
                }
            }
        }
        /// <summary>
        /// Channel 6 overproof, with key A026 and flag Alarm_NO_6.
        /// </summary>
        public bool MeteringOverproof_NO_6
        {
            get
            {
                return _MeteringOverproof_NO_6;
            }
            set
            {
                if (_MeteringOverproof_NO_6 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A026").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A026").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_6 = true;

                        // Six ScaleIndex entries are needed before ScaleIndex[5] is read.
                        if (SMicroScale.ScaleIndex.Count() > 5)
                        {
                            AlarmMassage(2, "A026", SMicroScale.ScaleIndex[5], "NO.06", 6);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A026").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A026").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_6 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringOverproof_NO_6 = value;
                    OnPropertyChanged("MeteringOverproof_NO_6");
                }
            }
        }
        /// <summary>
        /// Channel 7 overproof, with key A027 and flag Alarm_NO_7.
        /// </summary>
        public bool MeteringOverproof_NO_7
        {
            get
            {
                return _MeteringOverproof_NO_7;
            }
            set
            {
                if (_MeteringOverproof_NO_7 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A027").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A027").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_7 = true;

                        // Seven ScaleIndex entries are needed. The record is labeled "NO.07" with
                        // sort 7.
                        if (SMicroScale.ScaleIndex.Count() > 6)
                        {
                            AlarmMassage(2, "A027", SMicroScale.ScaleIndex[6], "NO.07", 7);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A027").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A027").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_7 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringOverproof_NO_7 = value;
                    OnPropertyChanged("MeteringOverproof_NO_7");
                }
            }
        }
        /// <summary>
        /// Channel 8 overproof, with key A028 and flag Alarm_NO_8.
        /// </summary>
        public bool MeteringOverproof_NO_8
        {
            get
            {
                return _MeteringOverproof_NO_8;
            }
            set
            {
                if (_MeteringOverproof_NO_8 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A028").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A028").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_8 = true;

                        // Eight ScaleIndex entries are needed before ScaleIndex[7] is read.
                        if (SMicroScale.ScaleIndex.Count() > 7)
                        {
                            AlarmMassage(2, "A028", SMicroScale.ScaleIndex[7], "NO.08", 8);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A028").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A028").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_8 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringOverproof_NO_8 = value;
                    OnPropertyChanged("MeteringOverproof_NO_8");
                }
            }
        }
        /// <summary>
        /// Channel 9 overproof, with key A029 and flag Alarm_NO_9.
        /// </summary>
        public bool MeteringOverproof_NO_9
        {
            get
            {
                return _MeteringOverproof_NO_9;
            }
            set
            {
                if (_MeteringOverproof_NO_9 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A029").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A029").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_9 = true;

                        // Nine ScaleIndex entries are needed. ScaleIndex[8] selects the model for
                        // label "NO.09".
                        if (SMicroScale.ScaleIndex.Count() > 8)
                        {
                            AlarmMassage(2, "A029", SMicroScale.ScaleIndex[8], "NO.09", 9);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A029").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A029").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_9 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringOverproof_NO_9 = value;
                    OnPropertyChanged("MeteringOverproof_NO_9");
                }
            }
        }
        /// <summary>
        /// Channel 10 overproof, with key A030 and flag Alarm_NO_10.
        /// </summary>
        public bool MeteringOverproof_NO_10
        {
            get
            {
                return _MeteringOverproof_NO_10;
            }
            set
            {
                if (_MeteringOverproof_NO_10 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A030").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A030").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_10 = true;

                        // Ten ScaleIndex entries are needed before ScaleIndex[9] is read.
                        if (SMicroScale.ScaleIndex.Count() > 9)
                        {
                            AlarmMassage(2, "A030", SMicroScale.ScaleIndex[9], "NO.10", 10);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A030").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A030").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_10 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringOverproof_NO_10 = value;
                    OnPropertyChanged("MeteringOverproof_NO_10");
                }
            }
        }
        /// <summary>
        /// Channel 11 overproof, with key A031 and flag Alarm_NO_11.
        /// </summary>
        public bool MeteringOverproof_NO_11
        {
            get
            {
                return _MeteringOverproof_NO_11;
            }
            set
            {
                if (_MeteringOverproof_NO_11 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A031").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A031").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_11 = true;

                        // Eleven ScaleIndex entries are needed. The record is labeled "NO.11" with
                        // sort 11.
                        if (SMicroScale.ScaleIndex.Count() > 10)
                        {
                            AlarmMassage(2, "A031", SMicroScale.ScaleIndex[10], "NO.11", 11);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A031").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A031").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_11 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringOverproof_NO_11 = value;
                    OnPropertyChanged("MeteringOverproof_NO_11");
                }
            }
        }
        /// <summary>
        /// Channel 12 overproof, with key A032 and flag Alarm_NO_12.
        /// </summary>
        public bool MeteringOverproof_NO_12
        {
            get
            {
                return _MeteringOverproof_NO_12;
            }
            set
            {
                if (_MeteringOverproof_NO_12 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A032").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A032").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_12 = true;

                        // All twelve ScaleIndex entries are needed before ScaleIndex[11] is read.
                        if (SMicroScale.ScaleIndex.Count() > 11)
                        {
                            AlarmMassage(2, "A032", SMicroScale.ScaleIndex[11], "NO.12", 12);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A032").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A032").ToString());
                        SRealTimeValue.RealTimeWeighing.Alarm_NO_12 = false;
                    }
                    Refresh_ShowErrorMassage();
                    _MeteringOverproof_NO_12 = value;
                    OnPropertyChanged("MeteringOverproof_NO_12");
                }
            }
        }
        #endregion

        /// <summary>
        /// Starts false, so the first true raised by the line is treated as a rising edge.
        /// </summary>
        private bool _FailureBarrel = false;
        /// <summary>
        /// Failed-barrel alarm. On a rising edge it shows A071 in the secondary list. When
        /// ScaleIndex has any entry, it first resets the newest scheduling model through
        /// FristBarrelWeightCheckingOverproof and then records a type 0 alarm against scheduling
        /// model 0. Both edges write Alarm_NO_1 after the refresh.
        /// </summary>
        public bool FailureBarrel
        {
            get
            {
                return _FailureBarrel;
            }
            set
            {
                if (_FailureBarrel != value)
                {

                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A071").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A071").ToString());
                        // The reset and the record both depend on ScaleIndex being non-empty,
                        // though neither reads ScaleIndex; the record uses the literal index 0.
                        if (SMicroScale.ScaleIndex.Count() > 0)
                        {
                            // Runs before the record. With a single scheduling model, the newest
                            // model is also model 0, so the database row written next carries
                            // batch 0 and a note ending in "0000".
                            FristBarrelWeightCheckingOverproof();

                            // Recorded in the same way as the line-wide PLC alarms below, against
                            // the work order and batch of the first scheduling model.
                            AlarmMassage(0, "A071", 0, "", 1);
                        }
                    }
                    else
                    {
                        // Clearing does not undo the batch rollback or the empty-barrel mark made
                        // on the rising edge.
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A071").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A071").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    // Channel 1's shared flag, also written by the channel-1 alarms of five other
                    // families.
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_1 = value;
                    _FailureBarrel = value;
                    OnPropertyChanged("FailureBarrel");
                }
            }
        }

        #region [1到12通道称重检测过量]
        /// <summary>
        /// Backing fields for the twelve weight check channels. Channel n writes Alarm_NO_n once
        /// after each refresh.
        /// </summary>
        private bool _WeightCheckingOverproof_NO_1 = false;
        private bool _WeightCheckingOverproof_NO_2 = false;
        private bool _WeightCheckingOverproof_NO_3 = false;
        private bool _WeightCheckingOverproof_NO_4 = false;
        private bool _WeightCheckingOverproof_NO_5 = false;
        private bool _WeightCheckingOverproof_NO_6 = false;
        private bool _WeightCheckingOverproof_NO_7 = false;
        private bool _WeightCheckingOverproof_NO_8 = false;
        private bool _WeightCheckingOverproof_NO_9 = false;
        private bool _WeightCheckingOverproof_NO_10 = false;
        private bool _WeightCheckingOverproof_NO_11 = false;
        private bool _WeightCheckingOverproof_NO_12 = false;
        /// <summary>
        /// Channel 1 weight check overproof: key A041 in the secondary list, alarm type 3 for
        /// ScaleIndex[0], and Alarm_NO_1 set from value after the refresh on both edges.
        /// </summary>
        public bool WeightCheckingOverproof_NO_1
        {
            get
            {
                return _WeightCheckingOverproof_NO_1;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_1 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A041").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A041").ToString());
                        if (SMicroScale.ScaleIndex.Count() > 0)
                        {
                            // Type 3 on "NO.01" is the one channel alarm that AlarmMassage does
                            // not add to the model's list, so every rising edge on this channel
                            // writes a new database row.
                            AlarmMassage(3, "A041", SMicroScale.ScaleIndex[0], "NO.01", 1);
                        }
                    }
                    else
                    {
                        // The falling branch leaves qScaleSchedulingModels and the database alone.
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A041").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A041").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    // Written once after the refresh for both edges, rather than inside each
                    // branch as the timeout channels do.
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_1 = value;
                    _WeightCheckingOverproof_NO_1 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_1");
                }
            }
        }
        /// <summary>
        /// Channel 2 weight check, with key A042 and type 3. Unlike channel 1, the first rise per
        /// model is stored in that model's alarm list, so later rises on the same model write no
        /// further row.
        /// </summary>
        public bool WeightCheckingOverproof_NO_2
        {
            get
            {
                return _WeightCheckingOverproof_NO_2;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_2 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A042").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A042").ToString());
                        // Two ScaleIndex entries are needed before ScaleIndex[1] is read. Without
                        // them, only the text and Alarm_NO_2 change.
                        if (SMicroScale.ScaleIndex.Count() > 1)
                        {
                            AlarmMassage(3, "A042", SMicroScale.ScaleIndex[1], "NO.02", 2);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A042").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A042").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_2 = value;
                    _WeightCheckingOverproof_NO_2 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_2");
                }
            }
        }
        /// <summary>
        /// Channel 3 weight check, with key A043, type 3, and Alarm_NO_3 after the refresh.
        /// </summary>
        public bool WeightCheckingOverproof_NO_3
        {
            get
            {
                return _WeightCheckingOverproof_NO_3;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_3 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A043").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A043").ToString());
                        // Three ScaleIndex entries are needed. The record is labeled "NO.03" with
                        // sort 3.
                        if (SMicroScale.ScaleIndex.Count() > 2)
                        {
                            AlarmMassage(3, "A043", SMicroScale.ScaleIndex[2], "NO.03", 3);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A043").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A043").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_3 = value;
                    _WeightCheckingOverproof_NO_3 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_3");
                }
            }
        }
        /// <summary>
        /// Channel 4 weight check, with key A044 and Alarm_NO_4.
        /// </summary>
        public bool WeightCheckingOverproof_NO_4
        {
            get
            {
                return _WeightCheckingOverproof_NO_4;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_4 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A044").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A044").ToString());
                        // Four ScaleIndex entries are needed before ScaleIndex[3] is read.
                        if (SMicroScale.ScaleIndex.Count() > 3)
                        {
                            AlarmMassage(3, "A044", SMicroScale.ScaleIndex[3], "NO.04", 4);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A044").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A044").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_4 = value;
                    _WeightCheckingOverproof_NO_4 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_4");
                }
            }
        }
        /// <summary>
        /// Channel 5 weight check, with key A045 and Alarm_NO_5.
        /// </summary>
        public bool WeightCheckingOverproof_NO_5
        {
            get
            {
                return _WeightCheckingOverproof_NO_5;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_5 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A045").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A045").ToString());
                        // Five ScaleIndex entries are needed. ScaleIndex[4] selects the scheduling
                        // model.
                        if (SMicroScale.ScaleIndex.Count() > 4)
                        {
                            AlarmMassage(3, "A045", SMicroScale.ScaleIndex[4], "NO.05", 5);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A045").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A045").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_5 = value;
                    _WeightCheckingOverproof_NO_5 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_5");
                }
            }
        }
        /// <summary>
        /// Channel 6 weight check, with key A046 and Alarm_NO_6.
        /// </summary>
        public bool WeightCheckingOverproof_NO_6
        {
            get
            {
                return _WeightCheckingOverproof_NO_6;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_6 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A046").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A046").ToString());
                        // Six ScaleIndex entries are needed. The record carries label "NO.06" and
                        // sort 6.
                        if (SMicroScale.ScaleIndex.Count() > 5)
                        {
                            AlarmMassage(3, "A046", SMicroScale.ScaleIndex[5], "NO.06", 6);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A046").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A046").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_6 = value;
                    _WeightCheckingOverproof_NO_6 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_6");
                }
            }
        }
        /// <summary>
        /// Channel 7 weight check, with key A047 and Alarm_NO_7.
        /// </summary>
        public bool WeightCheckingOverproof_NO_7
        {
            get
            {
                return _WeightCheckingOverproof_NO_7;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_7 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A047").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A047").ToString());
                        // Seven ScaleIndex entries are needed before ScaleIndex[6] is read.
                        if (SMicroScale.ScaleIndex.Count() > 6)
                        {
                            AlarmMassage(3, "A047", SMicroScale.ScaleIndex[6], "NO.07", 7);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A047").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A047").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_7 = value;
                    _WeightCheckingOverproof_NO_7 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_7");
                }
            }
        }
        /// <summary>
        /// Channel 8 weight check, with key A048 and Alarm_NO_8.
        /// </summary>
        public bool WeightCheckingOverproof_NO_8
        {
            get
            {
                return _WeightCheckingOverproof_NO_8;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_8 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A048").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A048").ToString());
                        // Eight ScaleIndex entries are needed. ScaleIndex[7] picks the model for
                        // label "NO.08".
                        if (SMicroScale.ScaleIndex.Count() > 7)
                        {
                            AlarmMassage(3, "A048", SMicroScale.ScaleIndex[7], "NO.08", 8);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A048").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A048").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_8 = value;
                    _WeightCheckingOverproof_NO_8 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_8");
                }
            }
        }
        /// <summary>
        /// Channel 9 weight check, with key A049 and Alarm_NO_9.
        /// </summary>
        public bool WeightCheckingOverproof_NO_9
        {
            get
            {
                return _WeightCheckingOverproof_NO_9;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_9 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A049").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A049").ToString());
                        // Nine ScaleIndex entries are needed before ScaleIndex[8] is read.
                        if (SMicroScale.ScaleIndex.Count() > 8)
                        {
                            AlarmMassage(3, "A049", SMicroScale.ScaleIndex[8], "NO.09", 9);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A049").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A049").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_9 = value;
                    _WeightCheckingOverproof_NO_9 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_9");
                }
            }
        }
        /// <summary>
        /// Channel 10 weight check, with key A050 and Alarm_NO_10.
        /// </summary>
        public bool WeightCheckingOverproof_NO_10
        {
            get
            {
                return _WeightCheckingOverproof_NO_10;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_10 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A050").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A050").ToString());
                        // Ten ScaleIndex entries are needed. The record is labeled "NO.10" with
                        // sort 10.
                        if (SMicroScale.ScaleIndex.Count() > 9)
                        {
                            AlarmMassage(3, "A050", SMicroScale.ScaleIndex[9], "NO.10", 10);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A050").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A050").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_10 = value;
                    _WeightCheckingOverproof_NO_10 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_10");
                }
            }
        }
        /// <summary>
        /// Channel 11 weight check. It uses resource key A0051 for both the text and the recorded
        /// key, and writes Alarm_NO_11.
        /// </summary>
        public bool WeightCheckingOverproof_NO_11
        {
            get
            {
                return _WeightCheckingOverproof_NO_11;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_11 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A0051").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A0051").ToString());
                        // Eleven ScaleIndex entries are needed before ScaleIndex[10] is read.
                        if (SMicroScale.ScaleIndex.Count() > 10)
                        {
                            AlarmMassage(3, "A0051", SMicroScale.ScaleIndex[10], "NO.11", 11);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A0051").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A0051").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_11 = value;
                    _WeightCheckingOverproof_NO_11 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_11");
                }
            }
        }
        /// <summary>
        /// Channel 12 weight check. It uses resource key A0052 and writes Alarm_NO_12.
        /// </summary>
        public bool WeightCheckingOverproof_NO_12
        {
            get
            {
                return _WeightCheckingOverproof_NO_12;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_12 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A0052").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A0052").ToString());
                        // All twelve ScaleIndex entries are needed. The record carries label
                        // "NO.12" and sort 12.
                        if (SMicroScale.ScaleIndex.Count() > 11)
                        {
                            AlarmMassage(3, "A0052", SMicroScale.ScaleIndex[11], "NO.12", 12);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A0052").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A0052").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_12 = value;
                    _WeightCheckingOverproof_NO_12 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_12");
                }
            }
        }
        #endregion
        #region [1到12电机过量]
        /// <summary>
        /// Backing fields for the twelve per-channel motor overload alarms. These are separate from
        /// the line-wide MotorOverload property further down.
        /// </summary>
        private bool _MotorOverload_NO_1 = false;
        private bool _MotorOverload_NO_2 = false;
        private bool _MotorOverload_NO_3 = false;
        private bool _MotorOverload_NO_4 = false;
        private bool _MotorOverload_NO_5 = false;
        private bool _MotorOverload_NO_6 = false;
        private bool _MotorOverload_NO_7 = false;
        private bool _MotorOverload_NO_8 = false;
        private bool _MotorOverload_NO_9 = false;
        private bool _MotorOverload_NO_10 = false;
        private bool _MotorOverload_NO_11 = false;
        private bool _MotorOverload_NO_12 = false;
        /// <summary>
        /// Channel 1 motor overload: key A051 in the secondary list, alarm type 4 for
        /// ScaleIndex[0], and Alarm_NO_1 written from value after the refresh on both edges.
        /// </summary>
        public bool MotorOverload_NO_1
        {
            get
            {
                return _MotorOverload_NO_1;
            }
            set
            {
                if (_MotorOverload_NO_1 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A051").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A051").ToString());
                        // At least one ScaleIndex entry is needed. The first rise per scheduling
                        // model is stored under (type 4, "NO.01"), so repeats on that model are
                        // not written again.
                        if (SMicroScale.ScaleIndex.Count() > 0)
                        {
                            AlarmMassage(4, "A051", SMicroScale.ScaleIndex[0], "NO.01", 1);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A051").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A051").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_1 = value;
                    _MotorOverload_NO_1 = value;
                    OnPropertyChanged("MotorOverload_NO_1");
                }
            }
        }
        /// <summary>
        /// Channel 2 motor overload, with key A052 and Alarm_NO_2.
        /// </summary>
        public bool MotorOverload_NO_2
        {
            get
            {
                return _MotorOverload_NO_2;
            }
            set
            {
                if (_MotorOverload_NO_2 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A052").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A052").ToString());
                        // Two ScaleIndex entries are needed before ScaleIndex[1] is read.
                        if (SMicroScale.ScaleIndex.Count() > 1)
                        {
                            AlarmMassage(4, "A052", SMicroScale.ScaleIndex[1], "NO.02", 2);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A052").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A052").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_2 = value;
                    _MotorOverload_NO_2 = value;
                    OnPropertyChanged("MotorOverload_NO_2");
                }
            }
        }
        /// <summary>
        /// Channel 3 motor overload, with key A053 and Alarm_NO_3.
        /// </summary>
        public bool MotorOverload_NO_3
        {
            get
            {
                return _MotorOverload_NO_3;
            }
            set
            {
                if (_MotorOverload_NO_3 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A053").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A053").ToString());
                        // Three ScaleIndex entries are needed. The record is labeled "NO.03" with
                        // sort 3.
                        if (SMicroScale.ScaleIndex.Count() > 2)
                        {
                            AlarmMassage(4, "A053", SMicroScale.ScaleIndex[2], "NO.03", 3);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A053").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A053").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_3 = value;
                    _MotorOverload_NO_3 = value;
                    OnPropertyChanged("MotorOverload_NO_3");
                }
            }
        }
        /// <summary>
        /// Channel 4 motor overload, with key A054 and Alarm_NO_4.
        /// </summary>
        public bool MotorOverload_NO_4
        {
            get
            {
                return _MotorOverload_NO_4;
            }
            set
            {
                if (_MotorOverload_NO_4 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A054").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A054").ToString());
                        // Four ScaleIndex entries are needed before ScaleIndex[3] is read.
                        if (SMicroScale.ScaleIndex.Count() > 3)
                        {
                            AlarmMassage(4, "A054", SMicroScale.ScaleIndex[3], "NO.04", 4);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A054").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A054").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_4 = value;
                    _MotorOverload_NO_4 = value;
                    OnPropertyChanged("MotorOverload_NO_4");
                }
            }
        }
        /// <summary>
        /// Channel 5 motor overload, with key A055 and Alarm_NO_5.
        /// </summary>
        public bool MotorOverload_NO_5
        {
            get
            {
                return _MotorOverload_NO_5;
            }
            set
            {
                if (_MotorOverload_NO_5 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A055").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A055").ToString());
                        // Five ScaleIndex entries are needed. ScaleIndex[4] selects the scheduling
                        // model.
                        if (SMicroScale.ScaleIndex.Count() > 4)
                        {
                            AlarmMassage(4, "A055", SMicroScale.ScaleIndex[4], "NO.05", 5);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A055").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A055").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_5 = value;
                    _MotorOverload_NO_5 = value;
                    OnPropertyChanged("MotorOverload_NO_5");
                }
            }
        }
        /// <summary>
        /// Channel 6 motor overload, with key A056 and Alarm_NO_6.
        /// </summary>
        public bool MotorOverload_NO_6
        {
            get
            {
                return _MotorOverload_NO_6;
            }
            set
            {
                if (_MotorOverload_NO_6 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A056").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A056").ToString());
                        // Six ScaleIndex entries are needed before ScaleIndex[5] is read.
                        if (SMicroScale.ScaleIndex.Count() > 5)
                        {
                            AlarmMassage(4, "A056", SMicroScale.ScaleIndex[5], "NO.06", 6);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A056").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A056").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_6 = value;
                    _MotorOverload_NO_6 = value;
                    OnPropertyChanged("MotorOverload_NO_6");
                }
            }
        }
        /// <summary>
        /// Channel 7 motor overload, with key A057 and Alarm_NO_7.
        /// </summary>
        public bool MotorOverload_NO_7
        {
            get
            {
                return _MotorOverload_NO_7;
            }
            set
            {
                if (_MotorOverload_NO_7 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A057").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A057").ToString());
                        // Seven ScaleIndex entries are needed. The record carries label "NO.07"
                        // and sort 7.
                        if (SMicroScale.ScaleIndex.Count() > 6)
                        {
                            AlarmMassage(4, "A057", SMicroScale.ScaleIndex[6], "NO.07", 7);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A057").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A057").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_7 = value;
                    _MotorOverload_NO_7 = value;
                    OnPropertyChanged("MotorOverload_NO_7");
                }
            }
        }
        /// <summary>
        /// Channel 8 motor overload, with key A058 and Alarm_NO_8.
        /// </summary>
        public bool MotorOverload_NO_8
        {
            get
            {
                return _MotorOverload_NO_8;
            }
            set
            {
                if (_MotorOverload_NO_8 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A058").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A058").ToString());
                        // Eight ScaleIndex entries are needed before ScaleIndex[7] is read.
                        if (SMicroScale.ScaleIndex.Count() > 7)
                        {
                            AlarmMassage(4, "A058", SMicroScale.ScaleIndex[7], "NO.08", 8);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A058").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A058").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_8 = value;
                    _MotorOverload_NO_8 = value;
                    OnPropertyChanged("MotorOverload_NO_8");
                }
            }
        }
        /// <summary>
        /// Channel 9 motor overload, with key A059 and Alarm_NO_9.
        /// </summary>
        public bool MotorOverload_NO_9
        {
            get
            {
                return _MotorOverload_NO_9;
            }
            set
            {
                if (_MotorOverload_NO_9 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A059").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A059").ToString());
                        // Nine ScaleIndex entries are needed. ScaleIndex[8] picks the model for
                        // label "NO.09".
                        if (SMicroScale.ScaleIndex.Count() > 8)
                        {
                            AlarmMassage(4, "A059", SMicroScale.ScaleIndex[8], "NO.09", 9);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A059").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A059").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_9 = value;
                    _MotorOverload_NO_9 = value;
                    OnPropertyChanged("MotorOverload_NO_9");
                }
            }
        }
        /// <summary>
        /// Channel 10 motor overload, with key A060 and Alarm_NO_10.
        /// </summary>
        public bool MotorOverload_NO_10
        {
            get
            {
                return _MotorOverload_NO_10;
            }
            set
            {
                if (_MotorOverload_NO_10 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A060").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A060").ToString());
                        // Ten ScaleIndex entries are needed before ScaleIndex[9] is read.
                        if (SMicroScale.ScaleIndex.Count() > 9)
                        {
                            AlarmMassage(4, "A060", SMicroScale.ScaleIndex[9], "NO.10", 10);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A060").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A060").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_10 = value;
                    _MotorOverload_NO_10 = value;
                    OnPropertyChanged("MotorOverload_NO_10");
                }
            }
        }
        /// <summary>
        /// Channel 11 motor overload. It uses resource key A0061 and writes Alarm_NO_11.
        /// </summary>
        public bool MotorOverload_NO_11
        {
            get
            {
                return _MotorOverload_NO_11;
            }
            set
            {
                if (_MotorOverload_NO_11 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A0061").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A0061").ToString());
                        // Eleven ScaleIndex entries are needed. The record is labeled "NO.11" with
                        // sort 11.
                        if (SMicroScale.ScaleIndex.Count() > 10)
                        {
                            AlarmMassage(4, "A0061", SMicroScale.ScaleIndex[10], "NO.11", 11);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A0061").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A0061").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_11 = value;
                    _MotorOverload_NO_11 = value;
                    OnPropertyChanged("MotorOverload_NO_11");
                }
            }
        }
        /// <summary>
        /// Channel 12 motor overload. It uses resource key A0062 and writes Alarm_NO_12.
        /// </summary>
        public bool MotorOverload_NO_12
        {
            get
            {
                return _MotorOverload_NO_12;
            }
            set
            {
                if (_MotorOverload_NO_12 != value)
                {
                    if (value)
                    {
                        if (!ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A0062").ToString()))
                            ErrorMassageList.Add(System.Windows.Application.Current.FindResource("A0062").ToString());
                        // All twelve ScaleIndex entries are needed before ScaleIndex[11] is read.
                        if (SMicroScale.ScaleIndex.Count() > 11)
                        {
                            AlarmMassage(4, "A0062", SMicroScale.ScaleIndex[11], "NO.12", 12);
                        }
                    }
                    else
                    {
                        if (ErrorMassageList.Contains(System.Windows.Application.Current.FindResource("A0062").ToString()))
                            ErrorMassageList.Remove(System.Windows.Application.Current.FindResource("A0062").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_12 = value;
                    _MotorOverload_NO_12 = value;
                    OnPropertyChanged("MotorOverload_NO_12");
                }
            }
        }
        #endregion
        #region [1到12通道异常报警]
        /// <summary>
        /// Backing fields for the twelve channel abnormal alarms. These are the only per-channel
        /// alarms whose text goes to the important list and that also write Alarm_NO_n.
        /// </summary>
        private bool _Abnormal_NO_1 = false;
        private bool _Abnormal_NO_2 = false;
        private bool _Abnormal_NO_3 = false;
        private bool _Abnormal_NO_4 = false;
        private bool _Abnormal_NO_5 = false;
        private bool _Abnormal_NO_6 = false;
        private bool _Abnormal_NO_7 = false;
        private bool _Abnormal_NO_8 = false;
        private bool _Abnormal_NO_9 = false;
        private bool _Abnormal_NO_10 = false;
        private bool _Abnormal_NO_11 = false;
        private bool _Abnormal_NO_12 = false;
        /// <summary>
        /// Channel 1 abnormal alarm: key A061 in the important list, so its text is shown ahead of
        /// every secondary alarm. It records type 5 for ScaleIndex[0] and writes Alarm_NO_1 after
        /// the refresh.
        /// </summary>
        public bool Abnormal_NO_1
        {
            get
            {
                return _Abnormal_NO_1;
            }
            set
            {
                if (_Abnormal_NO_1 != value)
                {

                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A061").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A061").ToString());
                        // At least one ScaleIndex entry is needed. The first rise per model is
                        // stored under (type 5, "NO.01").
                        if (SMicroScale.ScaleIndex.Count() > 0)
                        {
                            AlarmMassage(5, "A061", SMicroScale.ScaleIndex[0], "NO.01", 1);
                        }
                    }
                    else
                    {
                        // Removes the text from the important list only; the secondary list is
                        // untouched.
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A061").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A061").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_1 = value;
                    _Abnormal_NO_1 = value;
                    OnPropertyChanged("Abnormal_NO_1");
                }
            }
        }
        /// <summary>
        /// Channel 2 abnormal alarm, with key A062, type 5 and Alarm_NO_2.
        /// </summary>
        public bool Abnormal_NO_2
        {
            get
            {
                return _Abnormal_NO_2;
            }
            set
            {
                if (_Abnormal_NO_2 != value)
                {

                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A062").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A062").ToString());
                        // Two ScaleIndex entries are needed before ScaleIndex[1] is read.
                        if (SMicroScale.ScaleIndex.Count() > 1)
                        {
                            AlarmMassage(5, "A062", SMicroScale.ScaleIndex[1], "NO.02", 2);
                        }
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A062").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A062").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_2 = value;
                    _Abnormal_NO_2 = value;
                    OnPropertyChanged("Abnormal_NO_2");
                }
            }
        }
        /// <summary>
        /// Channel 3 abnormal alarm, with key A063 and Alarm_NO_3.
        /// </summary>
        public bool Abnormal_NO_3
        {
            get
            {
                return _Abnormal_NO_3;
            }
            set
            {
                if (_Abnormal_NO_3 != value)
                {

                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A063").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A063").ToString());
                        // Three ScaleIndex entries are needed. The record carries label "NO.03"
                        // and sort 3.
                        if (SMicroScale.ScaleIndex.Count() > 2)
                        {
                            AlarmMassage(5, "A063", SMicroScale.ScaleIndex[2], "NO.03", 3);
                        }
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A063").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A063").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_3 = value;
                    _Abnormal_NO_3 = value;
                    OnPropertyChanged("Abnormal_NO_3");
                }
            }
        }
        /// <summary>
        /// Channel 4 abnormal alarm, with key A064 and Alarm_NO_4.
        /// </summary>
        public bool Abnormal_NO_4
        {
            get
            {
                return _Abnormal_NO_4;
            }
            set
            {
                if (_Abnormal_NO_4 != value)
                {

                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A064").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A064").ToString());
                        // Four ScaleIndex entries are needed before ScaleIndex[3] is read.
                        if (SMicroScale.ScaleIndex.Count() > 3)
                        {
                            AlarmMassage(5, "A064", SMicroScale.ScaleIndex[3], "NO.04", 4);
                        }
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A064").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A064").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_4 = value;
                    _Abnormal_NO_4 = value;
                    OnPropertyChanged("Abnormal_NO_4");
                }
            }
        }
        /// <summary>
        /// Channel 5 abnormal alarm, with key A065 and Alarm_NO_5.
        /// </summary>
        public bool Abnormal_NO_5
        {
            get
            {
                return _Abnormal_NO_5;
            }
            set
            {
                if (_Abnormal_NO_5 != value)
                {

                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A065").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A065").ToString());
                        // Five ScaleIndex entries are needed. ScaleIndex[4] selects the scheduling
                        // model.
                        if (SMicroScale.ScaleIndex.Count() > 4)
                        {
                            AlarmMassage(5, "A065", SMicroScale.ScaleIndex[4], "NO.05", 5);
                        }
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A065").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A065").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_5 = value;
                    _Abnormal_NO_5 = value;
                    OnPropertyChanged("Abnormal_NO_5");
                }
            }
        }
        /// <summary>
        /// Channel 6 abnormal alarm, with key A066 and Alarm_NO_6.
        /// </summary>
        public bool Abnormal_NO_6
        {
            get
            {
                return _Abnormal_NO_6;
            }
            set
            {
                if (_Abnormal_NO_6 != value)
                {

                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A066").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A066").ToString());
                        // Six ScaleIndex entries are needed before ScaleIndex[5] is read.
                        if (SMicroScale.ScaleIndex.Count() > 5)
                        {
                            AlarmMassage(5, "A066", SMicroScale.ScaleIndex[5], "NO.06", 6);
                        }
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A066").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A066").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_6 = value;
                    _Abnormal_NO_6 = value;
                    OnPropertyChanged("Abnormal_NO_6");
                }
            }
        }
        /// <summary>
        /// Channel 7 abnormal alarm, with key A067 and Alarm_NO_7.
        /// </summary>
        public bool Abnormal_NO_7
        {
            get
            {
                return _Abnormal_NO_7;
            }
            set
            {
                if (_Abnormal_NO_7 != value)
                {

                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A067").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A067").ToString());
                        // Seven ScaleIndex entries are needed. The record is labeled "NO.07" with
                        // sort 7.
                        if (SMicroScale.ScaleIndex.Count() > 6)
                        {
                            AlarmMassage(5, "A067", SMicroScale.ScaleIndex[6], "NO.07", 7);
                        }
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A067").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A067").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_7 = value;
                    _Abnormal_NO_7 = value;
                    OnPropertyChanged("Abnormal_NO_7");
                }
            }
        }
        /// <summary>
        /// Channel 8 abnormal alarm, with key A068 and Alarm_NO_8.
        /// </summary>
        public bool Abnormal_NO_8
        {
            get
            {
                return _Abnormal_NO_8;
            }
            set
            {
                if (_Abnormal_NO_8 != value)
                {

                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A068").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A068").ToString());
                        // Eight ScaleIndex entries are needed before ScaleIndex[7] is read.
                        if (SMicroScale.ScaleIndex.Count() > 7)
                        {
                            AlarmMassage(5, "A068", SMicroScale.ScaleIndex[7], "NO.08", 8);
                        }
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A068").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A068").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_8 = value;
                    _Abnormal_NO_8 = value;
                    OnPropertyChanged("Abnormal_NO_8");
                }
            }
        }
        /// <summary>
        /// Channel 9 abnormal alarm, with key A069 and Alarm_NO_9.
        /// </summary>
        public bool Abnormal_NO_9
        {
            get
            {
                return _Abnormal_NO_9;
            }
            set
            {
                if (_Abnormal_NO_9 != value)
                {

                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A069").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A069").ToString());
                        // Nine ScaleIndex entries are needed. ScaleIndex[8] picks the model for
                        // label "NO.09".
                        if (SMicroScale.ScaleIndex.Count() > 8)
                        {
                            AlarmMassage(5, "A069", SMicroScale.ScaleIndex[8], "NO.09", 9);
                        }
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A069").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A069").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_9 = value;
                    _Abnormal_NO_9 = value;
                    OnPropertyChanged("Abnormal_NO_9");
                }
            }
        }
        /// <summary>
        /// Channel 10 abnormal alarm, with key A070 and Alarm_NO_10.
        /// </summary>
        public bool Abnormal_NO_10
        {
            get
            {
                return _Abnormal_NO_10;
            }
            set
            {
                if (_Abnormal_NO_10 != value)
                {

                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A070").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A070").ToString());
                        // Ten ScaleIndex entries are needed before ScaleIndex[9] is read.
                        if (SMicroScale.ScaleIndex.Count() > 9)
                        {
                            AlarmMassage(5, "A070", SMicroScale.ScaleIndex[9], "NO.10", 10);
                        }
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A070").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A070").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_10 = value;
                    _Abnormal_NO_10 = value;
                    OnPropertyChanged("Abnormal_NO_10");
                }
            }
        }
        /// <summary>
        /// Channel 11 abnormal alarm. It uses resource key A0071 and writes Alarm_NO_11.
        /// </summary>
        public bool Abnormal_NO_11
        {
            get
            {
                return _Abnormal_NO_11;
            }
            set
            {
                if (_Abnormal_NO_11 != value)
                {

                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A0071").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A0071").ToString());
                        // Eleven ScaleIndex entries are needed. The record carries label "NO.11"
                        // and sort 11.
                        if (SMicroScale.ScaleIndex.Count() > 10)
                        {
                            AlarmMassage(5, "A0071", SMicroScale.ScaleIndex[10], "NO.11", 11);
                        }
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A0071").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A0071").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_11 = value;
                    _Abnormal_NO_11 = value;
                    OnPropertyChanged("Abnormal_NO_11");
                }
            }
        }
        /// <summary>
        /// Channel 12 abnormal alarm. It uses resource key A0072 and writes Alarm_NO_12.
        /// </summary>
        public bool Abnormal_NO_12
        {
            get
            {
                return _Abnormal_NO_12;
            }
            set
            {
                if (_Abnormal_NO_12 != value)
                {

                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A0072").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A0072").ToString());
                        // All twelve ScaleIndex entries are needed before ScaleIndex[11] is read.
                        if (SMicroScale.ScaleIndex.Count() > 11)
                        {
                            AlarmMassage(5, "A0072", SMicroScale.ScaleIndex[11], "NO.12", 12);
                        }
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A0072").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A0072").ToString());
                    }
                    Refresh_ShowErrorMassage();
                    SRealTimeValue.RealTimeWeighing.Alarm_NO_12 = value;
                    _Abnormal_NO_12 = value;
                    OnPropertyChanged("Abnormal_NO_12");
                }
            }
        }
        #endregion
        #region [PLC通知报警]
        /// <summary>
        /// Starts false, like every alarm flag here, so only a later true counts as a rise.
        /// </summary>
        private bool _EmergencyStop = false;
        /// <summary>
        /// Line-wide alarm with key A072 in the important list. The record call is not guarded by
        /// ScaleIndex; AlarmMassage itself needs at least one scheduling model and uses model 0's
        /// work order and batch. None of the line-wide setters writes an Alarm_NO_n flag.
        /// </summary>
        public bool EmergencyStop
        {
            get
            {
                return _EmergencyStop;
            }
            set
            {
                if (_EmergencyStop != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A072").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A072").ToString());
                        // Index 0 and sort 1 are fixed here. The work order and batch saved are
                        // those of whichever model is first in qScaleSchedulingModels at that
                        // moment.
                        AlarmMassage(0, "A072", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A072").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A072").ToString());
                    }
                    // As in every setter, the text refresh and its callback run before the backing
                    // field changes.
                    Refresh_ShowErrorMassage();

                    _EmergencyStop = value;
                    OnPropertyChanged("EmergencyStop");
                }
            }
        }
        private bool _AbnormalLifting = false;
        /// <summary>
        /// Line-wide alarm with key A073 in the important list. It is recorded against scheduling
        /// model 0 on every rising edge.
        /// </summary>
        public bool AbnormalLifting
        {
            get
            {
                return _AbnormalLifting;
            }
            set
            {
                if (_AbnormalLifting != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A073").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A073").ToString());
                        AlarmMassage(0, "A073", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A073").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A073").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _AbnormalLifting = value;
                    OnPropertyChanged("AbnormalLifting");
                }
            }
        }
        private bool _PLC_Communication_PLC = false;
        /// <summary>
        /// Line-wide alarm with key A074 in the important list. It follows the EmergencyStop
        /// pattern: text, record, refresh, then store and notify.
        /// </summary>
        public bool PLC_Communication_PLC
        {
            get
            {
                return _PLC_Communication_PLC;
            }
            set
            {
                if (_PLC_Communication_PLC != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A074").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A074").ToString());
                        AlarmMassage(0, "A074", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A074").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A074").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _PLC_Communication_PLC = value;
                    OnPropertyChanged("PLC_Communication_PLC");
                }
            }
        }
        private bool _MotorOverload = false;
        /// <summary>
        /// Line-wide motor overload with key A075 in the important list. It is independent of the
        /// twelve MotorOverload_NO_n properties, which use the secondary list and their own keys.
        /// </summary>
        public bool MotorOverload
        {
            get
            {
                return _MotorOverload;
            }
            set
            {
                if (_MotorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A075").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A075").ToString());
                        AlarmMassage(0, "A075", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A075").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A075").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _MotorOverload = value;
                    OnPropertyChanged("MotorOverload");
                }
            }
        }
        private bool _BarrelInsufficient = false;
        /// <summary>
        /// Line-wide alarm with key A076 in the important list, recorded against scheduling model
        /// 0.
        /// </summary>
        public bool BarrelInsufficient
        {
            get
            {
                return _BarrelInsufficient;
            }
            set
            {
                if (_BarrelInsufficient != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A076").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A076").ToString());
                        AlarmMassage(0, "A076", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A076").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A076").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _BarrelInsufficient = value;
                    OnPropertyChanged("BarrelInsufficient");
                }
            }
        }
        private bool _BarrelDischarge = false;
        /// <summary>
        /// Line-wide alarm with key A077 in the important list, recorded against scheduling model
        /// 0.
        /// </summary>
        public bool BarrelDischarge
        {
            get
            {
                return _BarrelDischarge;
            }
            set
            {
                if (_BarrelDischarge != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A077").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A077").ToString());
                        AlarmMassage(0, "A077", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A077").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A077").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _BarrelDischarge = value;
                    OnPropertyChanged("BarrelDischarge");
                }
            }
        }
        private bool _DeliveryLocation = false;
        /// <summary>
        /// Line-wide alarm with key A078 in the important list, recorded against scheduling model
        /// 0.
        /// </summary>
        public bool DeliveryLocation
        {
            get
            {
                return _DeliveryLocation;
            }
            set
            {
                if (_DeliveryLocation != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A078").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A078").ToString());
                        AlarmMassage(0, "A078", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A078").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A078").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _DeliveryLocation = value;
                    OnPropertyChanged("DeliveryLocation");
                }
            }
        }
        private bool _ManualIllegal = false;
        /// <summary>
        /// Line-wide alarm with key A079 in the important list, recorded against scheduling model
        /// 0.
        /// </summary>
        public bool ManualIllegal
        {
            get
            {
                return _ManualIllegal;
            }
            set
            {
                if (_ManualIllegal != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A079").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A079").ToString());
                        AlarmMassage(0, "A079", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A079").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A079").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _ManualIllegal = value;
                    OnPropertyChanged("ManualIllegal");
                }
            }
        }
        /// <summary>
        /// 皮带机过量
        /// </summary>
        private bool _ConveyorOverload = false;
        /// <summary>
        /// Uses key A085 in the important list. It is recorded like the other line-wide alarms,
        /// with type 0 and scheduling model 0.
        /// </summary>
        public bool ConveyorOverload
        {
            get
            {
                return _ConveyorOverload;
            }
            set
            {
                if (_ConveyorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A085").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A085").ToString());
                        AlarmMassage(0, "A085", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A085").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A085").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _ConveyorOverload = value;
                    OnPropertyChanged("ConveyorOverload");
                }
            }
        }
        /// <summary>
        /// 辊道皮带机过量
        /// </summary>
        private bool _RollerConveyorOverload = false;
        /// <summary>
        /// Uses key A086 in the important list, recorded against scheduling model 0.
        /// </summary>
        public bool RollerConveyorOverload
        {
            get
            {
                return _RollerConveyorOverload;
            }
            set
            {
                if (_RollerConveyorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A086").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A086").ToString());
                        AlarmMassage(0, "A086", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A086").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A086").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _RollerConveyorOverload = value;
                    OnPropertyChanged("RollerConveyorOverload");
                }
            }
        }
        private bool _AbnormalRollerConveyorOverload = false;
        /// <summary>
        /// Uses key A087 in the important list, recorded against scheduling model 0.
        /// </summary>
        public bool AbnormalRollerConveyorOverload
        {
            get
            {
                return _AbnormalRollerConveyorOverload;
            }
            set
            {
                if (_AbnormalRollerConveyorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A087").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A087").ToString());
                        AlarmMassage(0, "A087", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A087").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A087").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _AbnormalRollerConveyorOverload = value;
                    OnPropertyChanged("AbnormalRollerConveyorOverload");
                }
            }
        }
        /// <summary>
        /// 总称重过量
        /// </summary>
        private bool _TotalWeightOverproof = false;
        /// <summary>
        /// Uses key A239 in the important list. That key sits between the stability timeout keys,
        /// which skip it and continue at A240 for channel 11.
        /// </summary>
        public bool TotalWeightOverproof
        {
            get
            {
                return _TotalWeightOverproof;
            }
            set
            {
                if (_TotalWeightOverproof != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A239").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A239").ToString());
                        AlarmMassage(0, "A239", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A239").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A239").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _TotalWeightOverproof = value;
                    OnPropertyChanged("TotalWeightOverproof");
                }
            }
        }
        private bool _PCAlarm = false;
        /// <summary>
        /// Only stores and notifies: no message text, no record and no realtime flag, so it never
        /// appears in ShowErrorMassage.
        /// </summary>
        public bool PCAlarm
        {
            get
            {
                return _PCAlarm;
            }
            set
            {
                if (_PCAlarm != value)
                {
                    _PCAlarm = value;
                    OnPropertyChanged("PCAlarm");
                }
            }
        }
        /// <summary>
        /// 出什推杆缸的位置没有到位
        /// </summary>
        private bool _TroubleshootingPushRodCylinder = false;
        /// <summary>
        /// Uses key A228 in the important list, recorded against scheduling model 0 on each rising
        /// edge.
        /// </summary>
        public bool TroubleshootingPushRodCylinder
        {
            get
            {
                return _TroubleshootingPushRodCylinder;
            }
            set
            {
                if (_TroubleshootingPushRodCylinder != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A228").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A228").ToString());
                        AlarmMassage(0, "A228", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A228").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A228").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _TroubleshootingPushRodCylinder = value;
                    OnPropertyChanged("TroubleshootingPushRodCylinder");
                }
            }
        }
        #endregion
        #region [1到12通道称量过程稳定超时]
        /// <summary>
        /// Backing fields for the twelve stability timeout channels.
        /// </summary>
        private bool _StableTimeOut_1 = false;
        private bool _StableTimeOut_2 = false;
        private bool _StableTimeOut_3 = false;
        private bool _StableTimeOut_4 = false;
        private bool _StableTimeOut_5 = false;
        private bool _StableTimeOut_6 = false;
        private bool _StableTimeOut_7 = false;
        private bool _StableTimeOut_8 = false;
        private bool _StableTimeOut_9 = false;
        private bool _StableTimeOut_10 = false;
        private bool _StableTimeOut_11 = false;
        private bool _StableTimeOut_12 = false;
        /// <summary>
        /// Channel 1 stability timeout, with key A229 in the important list. Although there is one
        /// property per channel, each records with type 0, an empty channel label and scheduling
        /// model 0 rather than its channel's ScaleIndex entry, and none writes an Alarm_NO_n flag.
        /// </summary>
        public bool StableTimeOut_1
        {
            get
            {
                return _StableTimeOut_1;
            }
            set
            {
                if (_StableTimeOut_1 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A229").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A229").ToString());
                        // Not guarded by ScaleIndex. The record depends only on
                        // qScaleSchedulingModels having at least one entry.
                        AlarmMassage(0, "A229", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A229").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A229").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _StableTimeOut_1 = value;
                    OnPropertyChanged("StableTimeOut_1");
                }
            }
        }
        /// <summary>
        /// Channel 2 stability timeout, with key A230. It is recorded against scheduling model 0,
        /// like channel 1.
        /// </summary>
        public bool StableTimeOut_2
        {
            get
            {
                return _StableTimeOut_2;
            }
            set
            {
                if (_StableTimeOut_2 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A230").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A230").ToString());
                        AlarmMassage(0, "A230", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A230").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A230").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _StableTimeOut_2 = value;
                    OnPropertyChanged("StableTimeOut_2");
                }
            }
        }
        /// <summary>
        /// Channel 3 stability timeout, with key A231.
        /// </summary>
        public bool StableTimeOut_3
        {
            get
            {
                return _StableTimeOut_3;
            }
            set
            {
                if (_StableTimeOut_3 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A231").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A231").ToString());
                        AlarmMassage(0, "A231", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A231").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A231").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _StableTimeOut_3 = value;
                    OnPropertyChanged("StableTimeOut_3");
                }
            }
        }
        /// <summary>
        /// Channel 4 stability timeout, with key A232.
        /// </summary>
        public bool StableTimeOut_4
        {
            get
            {
                return _StableTimeOut_4;
            }
            set
            {
                if (_StableTimeOut_4 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A232").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A232").ToString());
                        AlarmMassage(0, "A232", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A232").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A232").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _StableTimeOut_4 = value;
                    OnPropertyChanged("StableTimeOut_4");
                }
            }
        }
        /// <summary>
        /// Channel 5 stability timeout, with key A233.
        /// </summary>
        public bool StableTimeOut_5
        {
            get
            {
                return _StableTimeOut_5;
            }
            set
            {
                if (_StableTimeOut_5 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A233").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A233").ToString());
                        AlarmMassage(0, "A233", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A233").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A233").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _StableTimeOut_5 = value;
                    OnPropertyChanged("StableTimeOut_5");
                }
            }
        }
        /// <summary>
        /// Channel 6 stability timeout, with key A234.
        /// </summary>
        public bool StableTimeOut_6
        {
            get
            {
                return _StableTimeOut_6;
            }
            set
            {
                if (_StableTimeOut_6 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A234").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A234").ToString());
                        AlarmMassage(0, "A234", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A234").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A234").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _StableTimeOut_6 = value;
                    OnPropertyChanged("StableTimeOut_6");
                }
            }
        }
        /// <summary>
        /// Channel 7 stability timeout, with key A235.
        /// </summary>
        public bool StableTimeOut_7
        {
            get
            {
                return _StableTimeOut_7;
            }
            set
            {
                if (_StableTimeOut_7 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A235").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A235").ToString());
                        AlarmMassage(0, "A235", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A235").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A235").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _StableTimeOut_7 = value;
                    OnPropertyChanged("StableTimeOut_7");
                }
            }
        }
        /// <summary>
        /// Channel 8 stability timeout, with key A236.
        /// </summary>
        public bool StableTimeOut_8
        {
            get
            {
                return _StableTimeOut_8;
            }
            set
            {
                if (_StableTimeOut_8 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A236").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A236").ToString());
                        AlarmMassage(0, "A236", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A236").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A236").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _StableTimeOut_8 = value;
                    OnPropertyChanged("StableTimeOut_8");
                }
            }
        }
        /// <summary>
        /// Channel 9 stability timeout, with key A237.
        /// </summary>
        public bool StableTimeOut_9
        {
            get
            {
                return _StableTimeOut_9;
            }
            set
            {
                if (_StableTimeOut_9 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A237").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A237").ToString());
                        AlarmMassage(0, "A237", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A237").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A237").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _StableTimeOut_9 = value;
                    OnPropertyChanged("StableTimeOut_9");
                }
            }
        }
        /// <summary>
        /// Channel 10 stability timeout, with key A238.
        /// </summary>
        public bool StableTimeOut_10
        {
            get
            {
                return _StableTimeOut_10;
            }
            set
            {
                if (_StableTimeOut_10 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A238").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A238").ToString());
                        AlarmMassage(0, "A238", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A238").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A238").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _StableTimeOut_10 = value;
                    OnPropertyChanged("StableTimeOut_10");
                }
            }
        }
        /// <summary>
        /// Channel 11 stability timeout, with key A240. A239 is the key of TotalWeightOverproof.
        /// </summary>
        public bool StableTimeOut_11
        {
            get
            {
                return _StableTimeOut_11;
            }
            set
            {
                if (_StableTimeOut_11 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A240").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A240").ToString());
                        AlarmMassage(0, "A240", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A240").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A240").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _StableTimeOut_11 = value;
                    OnPropertyChanged("StableTimeOut_11");
                }
            }
        }
        /// <summary>
        /// Channel 12 stability timeout, with key A241.
        /// </summary>
        public bool StableTimeOut_12
        {
            get
            {
                return _StableTimeOut_12;
            }
            set
            {
                if (_StableTimeOut_12 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A241").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("A241").ToString());
                        AlarmMassage(0, "A241", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("A241").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("A241").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _StableTimeOut_12 = value;
                    OnPropertyChanged("StableTimeOut_12");
                }
            }
        }
        #endregion
        #region [1到12低于料仓下限高度报警]
        /// <summary>
        /// Backing fields for the twelve low-level alarms, one per channel.
        /// </summary>
        private bool _BelowLowLevel_1 = false;
        private bool _BelowLowLevel_2 = false;
        private bool _BelowLowLevel_3 = false;
        private bool _BelowLowLevel_4 = false;
        private bool _BelowLowLevel_5 = false;
        private bool _BelowLowLevel_6 = false;
        private bool _BelowLowLevel_7 = false;
        private bool _BelowLowLevel_8 = false;
        private bool _BelowLowLevel_9 = false;
        private bool _BelowLowLevel_10 = false;
        private bool _BelowLowLevel_11 = false;
        private bool _BelowLowLevel_12 = false;
        /// <summary>
        /// Channel 1 low-level alarm, with key AH001 in the important list. Like the stability
        /// timeouts, it records with type 0 against scheduling model 0 and sets no Alarm_NO_n flag.
        /// </summary>
        public bool BelowLowLevel_1
        {
            get
            {
                return _BelowLowLevel_1;
            }
            set
            {
                if (_BelowLowLevel_1 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH001").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("AH001").ToString());
                        // Not guarded by ScaleIndex; AlarmMassage skips the record only when no
                        // scheduling model exists.
                        AlarmMassage(0, "AH001", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH001").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("AH001").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _BelowLowLevel_1 = value;
                    OnPropertyChanged("BelowLowLevel_1");
                }
            }
        }
        /// <summary>
        /// Channel 2 low-level alarm, with key AH002.
        /// </summary>
        public bool BelowLowLevel_2
        {
            get
            {
                return _BelowLowLevel_2;
            }
            set
            {
                if (_BelowLowLevel_2 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH002").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("AH002").ToString());
                        AlarmMassage(0, "AH002", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH002").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("AH002").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _BelowLowLevel_2 = value;
                    OnPropertyChanged("BelowLowLevel_2");
                }
            }
        }
        /// <summary>
        /// Channel 3 low-level alarm, with key AH003.
        /// </summary>
        public bool BelowLowLevel_3
        {
            get
            {
                return _BelowLowLevel_3;
            }
            set
            {
                if (_BelowLowLevel_3 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH003").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("AH003").ToString());
                        AlarmMassage(0, "AH003", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH003").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("AH003").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _BelowLowLevel_3 = value;
                    OnPropertyChanged("BelowLowLevel_3");
                }
            }
        }
        /// <summary>
        /// Channel 4 low-level alarm, with key AH004.
        /// </summary>
        public bool BelowLowLevel_4
        {
            get
            {
                return _BelowLowLevel_4;
            }
            set
            {
                if (_BelowLowLevel_4 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH004").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("AH004").ToString());
                        AlarmMassage(0, "AH004", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH004").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("AH004").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _BelowLowLevel_4 = value;
                    OnPropertyChanged("BelowLowLevel_4");
                }
            }
        }
        /// <summary>
        /// Channel 5 low-level alarm, with key AH005.
        /// </summary>
        public bool BelowLowLevel_5
        {
            get
            {
                return _BelowLowLevel_5;
            }
            set
            {
                if (_BelowLowLevel_5 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH005").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("AH005").ToString());
                        AlarmMassage(0, "AH005", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH005").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("AH005").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _BelowLowLevel_5 = value;
                    OnPropertyChanged("BelowLowLevel_5");
                }
            }
        }
        /// <summary>
        /// Channel 6 low-level alarm, with key AH006.
        /// </summary>
        public bool BelowLowLevel_6
        {
            get
            {
                return _BelowLowLevel_6;
            }
            set
            {
                if (_BelowLowLevel_6 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH006").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("AH006").ToString());
                        AlarmMassage(0, "AH006", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH006").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("AH006").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _BelowLowLevel_6 = value;
                    OnPropertyChanged("BelowLowLevel_6");
                }
            }
        }
        /// <summary>
        /// Channel 7 low-level alarm, with key AH007.
        /// </summary>
        public bool BelowLowLevel_7
        {
            get
            {
                return _BelowLowLevel_7;
            }
            set
            {
                if (_BelowLowLevel_7 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH007").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("AH007").ToString());
                        AlarmMassage(0, "AH007", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH007").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("AH007").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _BelowLowLevel_7 = value;
                    OnPropertyChanged("BelowLowLevel_7");
                }
            }
        }
        /// <summary>
        /// Channel 8 low-level alarm, with key AH008.
        /// </summary>
        public bool BelowLowLevel_8
        {
            get
            {
                return _BelowLowLevel_8;
            }
            set
            {
                if (_BelowLowLevel_8 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH008").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("AH008").ToString());
                        AlarmMassage(0, "AH008", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH008").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("AH008").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _BelowLowLevel_8 = value;
                    OnPropertyChanged("BelowLowLevel_8");
                }
            }
        }
        /// <summary>
        /// Channel 9 low-level alarm, with key AH009.
        /// </summary>
        public bool BelowLowLevel_9
        {
            get
            {
                return _BelowLowLevel_9;
            }
            set
            {
                if (_BelowLowLevel_9 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH009").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("AH009").ToString());
                        AlarmMassage(0, "AH009", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH009").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("AH009").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _BelowLowLevel_9 = value;
                    OnPropertyChanged("BelowLowLevel_9");
                }
            }
        }
        /// <summary>
        /// Channel 10 low-level alarm, with key AH010.
        /// </summary>
        public bool BelowLowLevel_10
        {
            get
            {
                return _BelowLowLevel_10;
            }
            set
            {
                if (_BelowLowLevel_10 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH010").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("AH010").ToString());
                        AlarmMassage(0, "AH010", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH010").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("AH010").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _BelowLowLevel_10 = value;
                    OnPropertyChanged("BelowLowLevel_10");
                }
            }
        }
        /// <summary>
        /// Channel 11 low-level alarm, with key AH011.
        /// </summary>
        public bool BelowLowLevel_11
        {
            get
            {
                return _BelowLowLevel_11;
            }
            set
            {
                if (_BelowLowLevel_11 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH011").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("AH011").ToString());
                        AlarmMassage(0, "AH011", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH011").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("AH011").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _BelowLowLevel_11 = value;
                    OnPropertyChanged("BelowLowLevel_11");
                }
            }
        }
        /// <summary>
        /// Channel 12 low-level alarm, with key AH012.
        /// </summary>
        public bool BelowLowLevel_12
        {
            get
            {
                return _BelowLowLevel_12;
            }
            set
            {
                if (_BelowLowLevel_12 != value)
                {
                    if (value)
                    {
                        if (!ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH012").ToString()))
                            ImportantMassageList.Add(System.Windows.Application.Current.FindResource("AH012").ToString());
                        AlarmMassage(0, "AH012", 0, "", 1);
                    }
                    else
                    {
                        if (ImportantMassageList.Contains(System.Windows.Application.Current.FindResource("AH012").ToString()))
                            ImportantMassageList.Remove(System.Windows.Application.Current.FindResource("AH012").ToString());
                    }
                    Refresh_ShowErrorMassage();

                    _BelowLowLevel_12 = value;
                    OnPropertyChanged("BelowLowLevel_12");
                }
            }
        }
        #endregion
        #endregion
        #region [公共方法]

        /// <summary>
        /// 报警状态变化
        /// </summary>
        /// <param name="AlarmType">报警类型</param>
        /// <param name="AlarmCode">报警代码</param>
        private void AlarmMassage(int AlarmType, string AlarmCode, int indexScale, string strChannelNo, int ChannelNoSort)
        {
            // Records one rising alarm against scheduling model indexScale. It makes sure the
            // model has an alarm list and looks for an earlier entry with the same channel label
            // and type. When none exists, it stores a new entry (except in the cases below) and
            // writes a row through B_Alarm.AddAlarm. The caller has already updated the UI lists,
            // so any failure here affects only the record.
            try
            {
                // ElementAt would throw past the end; this check turns a missing model into a
                // silent skip. For example, ScaleIndex[2] = 4 with only three models queued leaves
                // nothing recorded.
                if (SMicroScale.qScaleSchedulingModels.Count > indexScale)
                {
                    // The list is created on first use so the lookup below never runs on null. A
                    // model that already has a list keeps its existing entries.
                    if (SMicroScale.qScaleSchedulingModels.ElementAt(indexScale).listAlarmInformationModels == null)
                    {
                        SMicroScale.qScaleSchedulingModels.ElementAt(indexScale).listAlarmInformationModels = new List<AlarmInformationModel>();
                    }
                    // A local alias to the same list object. The add below goes through the model
                    // again but reaches the same list.
                    var listAlarmInformationModels = SMicroScale.qScaleSchedulingModels.ElementAt(indexScale).listAlarmInformationModels;
                    // The duplicate test matches on ChannelNo and AlarmType only; AlarmCode is not
                    // compared. Every line-wide alarm passes ChannelNo "" and type 0, so those
                    // are not stored below and each of them is written to the database.
                    // Nothing in this class removes entries from this list, and clearing a flag
                    // does not touch it. A channel alarm that clears and rises again on the same
                    // model is therefore not recorded a second time.
                    var theAlarm = listAlarmInformationModels.Where(w => w.ChannelNo == strChannelNo && w.AlarmType == AlarmType).FirstOrDefault();

                    // An existing match ends the call with no row written.
                    if (theAlarm == null)
                    {
                        // Type 3 with "NO.01" comes only from WeightCheckingOverproof_NO_1. That
                        // channel, like the type-0 alarms, is therefore written on every rising
                        // edge, while other channel alarms are written once per model.
                        if ((AlarmType == 3 && strChannelNo == "NO.01") || AlarmType == 0)
                        {
                        }
                        else
                        {
                            // ChannelNo_Sort receives the 1-based channel number passed in; only
                            // ChannelNo and AlarmType take part in the lookup. The entry is added
                            // before the database write, so it stays whether or not the write
                            // succeeds.
                            SMicroScale.qScaleSchedulingModels.ElementAt(indexScale).listAlarmInformationModels.Add(new AlarmInformationModel()
                            {
                                AlarmType = AlarmType,
                                ChannelNo = strChannelNo,
                                ChannelNo_Sort=ChannelNoSort
                            });
                        }
                        // AlarmCode gets the numeric type as text, and AlarmMsg gets the resource
                        // key rather than the shown text. AlarmNote joins the work order number
                        // with the batch padded to four digits: work order "WO12" at batch 7 gives
                        // "WO120007", and a batch of 12345 is not cut, giving "WO1212345".
                        try
                        {
                            //保存数据到数据库
                            bool a = new AutoScale.BLL.Forms.B_Alarm().AddAlarm(new AutoScale.Model.AlarmModel()
                            {
                                AlarmCode = AlarmType.ToString(),
                                AlarmMsg = AlarmCode,
                                AlarmNote = SMicroScale.qScaleSchedulingModels.ElementAt(indexScale).WorkOrderNo + SMicroScale.qScaleSchedulingModels.ElementAt(indexScale).CurrentBatch.ToString("0000"),
                                WorkOrderNo = SMicroScale.qScaleSchedulingModels.ElementAt(indexScale).WorkOrderNo,
                                Batch = SMicroScale.qScaleSchedulingModels.ElementAt(indexScale).CurrentBatch
                            });
                        }
                        catch (Exception ex)
                        {
                            // A failed database write is logged with LogType.B and swallowed here,
                            // so it never reaches the outer catch.
                            global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.B);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Anything else thrown, such as by the list lookup, is logged with LogType.A and
                // swallowed. The calling setter still refreshes the text and raises its
                // notifications.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.A);
            }
        }
        private void FristBarrelWeightCheckingOverproof()
        {
            // Handles a failed barrel on the newest scheduling model, the last element. It resets
            // that model's batch to 0 and clears isWeighing, rolls the first work command back by
            // one batch and flags it, marks the model as an empty barrel, and then calls
            // SMicroScale.UpdateQueue.
            try
            {
                // With no scheduling models, nothing is reset and UpdateQueue is not called.
                if (SMicroScale.qScaleSchedulingModels.Count > 0)
                {
                    // Count - 1 picks the newest element. With three models queued this is index
                    // 2, while the AlarmMassage call that follows in FailureBarrel reads index 0.
                    SMicroScale.qScaleSchedulingModels.ElementAt(SMicroScale.qScaleSchedulingModels.Count - 1).CurrentBatch = 0;
                    SMicroScale.qScaleSchedulingModels.ElementAt(SMicroScale.qScaleSchedulingModels.Count - 1).isWeighing = false;

                    // The rollback needs at least one work command. Without one, only the model's
                    // own fields change.
                    if (SMicroScale.listWorkCommandModels.Count > 0)
                    {

                        // isEmptyBarrel is set true after this test, so the rollback happens once
                        // per model. For example, a command at batch 5 drops to 4 on the first
                        // call and stays at 4 on a repeat for the same model.
                        if (!SMicroScale.qScaleSchedulingModels.ElementAt(SMicroScale.qScaleSchedulingModels.Count - 1).isEmptyBarrel)
                        {
                                // Always applied to the first entry of listWorkCommandModels,
                                // whichever model failed.
                                SMicroScale.listWorkCommandModels[0].CurrentBatch -= 1;
                                SMicroScale.listWorkCommandModels[0].ISFailureBarrel = true;                         
                        }

                    }

                    // Set whether or not a rollback happened, including when no work commands
                    // exist.
                    SMicroScale.qScaleSchedulingModels.ElementAt(SMicroScale.qScaleSchedulingModels.Count - 1).isEmptyBarrel = true;
                    // Runs last, after all field changes, so the queue update sees the reset
                    // model.
                    SMicroScale.UpdateQueue();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged with LogType.A and swallowed, so FailureBarrel still goes
                // on to record the alarm.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.A);
            }
        }

        #endregion

    }
}
