/*
 * Collects alarm state from 48 BucketAlarm, 24 ScaleAlarm and 2 MachineAlarm objects, which the
 * constructor creates by number and wires to one handler per kind. Each handler builds a key from
 * the alarm type and number, adds an entry to the shared ImportantAlarm dictionary when the alarm
 * is raised and removes it when it is cleared. It then rebuilds ErrorMassage from every stored
 * entry through AlarmChange and forwards the alarm to ScaleAlarmEvent subscribers. ErrorMassage
 * and PCAlarm raise PropertyChanged so a bound view can follow them, and any exception inside a
 * handler is written to Log instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Common;
using System.Windows;
using SystemEnum = CustomScale.Business.Common.SystemManage.SystemEnum;

namespace CustomScale.Business.PropertyUI
{
    /// <summary>
    /// Acts as a bindable alarm model: it exposes the individual alarm objects as properties and
    /// turns their AlarmChange notifications into one combined message string and one outgoing
    /// event.
    /// </summary>
    public class AlarmNotify : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Raised for ErrorMassage and PCAlarm; nothing else in this class notifies.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = null;

        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached, so setting a property
        /// with no binding costs nothing.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Holds the combined text of all active alarms; AlarmChange is the only code here that
        /// writes it.
        /// </summary>
        private string _ErrorMassage = "";
        public string ErrorMassage
        {
            get { return _ErrorMassage; }
            // Unlike PCAlarm, this setter notifies on every assignment, even when the value is
            // unchanged. AlarmChange assigns it several times per rebuild, so bindings see
            // intermediate values: with two alarms active the setter runs four times (reset to
            // empty, first entry, comma, second entry).
            set
            {
                _ErrorMassage = value;
                OnPropertyChanged("ErrorMassage");
            }
        }

        /// <summary>
        /// Carries one alarm to subscribers. Only one of BucketNo and ScaleNo is meaningful per
        /// call and the other is passed as 0; machine alarms pass 0 for both. AlarmNo is the built
        /// alarm number, and obj is always null in the calls made here.
        /// </summary>
        public delegate void ScaleAlarmEventArgs(SystemEnum.AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo, Object obj);

        public event ScaleAlarmEventArgs ScaleAlarmEvent = null;

        public delegate void FirstScaleBatchCannelEventArgs();

        /// <summary>
        /// Raised only from MachineAlarm_AlarmChange when the machine alarm type is FailureBarrel,
        /// on both raise and clear.
        /// </summary>
        public event FirstScaleBatchCannelEventArgs FirstScaleBatchCannelEvent = null;

        /// <summary>
        /// Creates every alarm object with its number and subscribes it. Each instance must exist
        /// before its subscription line runs. Subscription happens only here, so assigning a new
        /// instance to one of these public properties later leaves that instance without a handler.
        /// </summary>
        public AlarmNotify()
        {
            BucketAlarm_NO_01 = new BucketAlarm(1);
            BucketAlarm_NO_02 = new BucketAlarm(2);
            BucketAlarm_NO_03 = new BucketAlarm(3);
            BucketAlarm_NO_04 = new BucketAlarm(4);
            BucketAlarm_NO_05 = new BucketAlarm(5);
            BucketAlarm_NO_06 = new BucketAlarm(6);
            BucketAlarm_NO_07 = new BucketAlarm(7);
            BucketAlarm_NO_08 = new BucketAlarm(8);
            BucketAlarm_NO_09 = new BucketAlarm(9);
            BucketAlarm_NO_10 = new BucketAlarm(10);
            BucketAlarm_NO_11 = new BucketAlarm(11);
            BucketAlarm_NO_12 = new BucketAlarm(12);

            BucketAlarm_NO_13 = new BucketAlarm(13);
            BucketAlarm_NO_14 = new BucketAlarm(14);
            BucketAlarm_NO_15 = new BucketAlarm(15);
            BucketAlarm_NO_16 = new BucketAlarm(16);
            BucketAlarm_NO_17 = new BucketAlarm(17);
            BucketAlarm_NO_18 = new BucketAlarm(18);
            BucketAlarm_NO_19 = new BucketAlarm(19);
            BucketAlarm_NO_20 = new BucketAlarm(20);
            BucketAlarm_NO_21 = new BucketAlarm(21);
            BucketAlarm_NO_22 = new BucketAlarm(22);
            BucketAlarm_NO_23 = new BucketAlarm(23);
            BucketAlarm_NO_24 = new BucketAlarm(24);
            BucketAlarm_NO_25 = new BucketAlarm(25);
            BucketAlarm_NO_26 = new BucketAlarm(26);
            BucketAlarm_NO_27 = new BucketAlarm(27);
            BucketAlarm_NO_28 = new BucketAlarm(28);
            BucketAlarm_NO_29 = new BucketAlarm(29);
            BucketAlarm_NO_30 = new BucketAlarm(30);
            BucketAlarm_NO_31 = new BucketAlarm(31);
            BucketAlarm_NO_32 = new BucketAlarm(32);

            BucketAlarm_NO_33 = new BucketAlarm(33);
            BucketAlarm_NO_34 = new BucketAlarm(34);
            BucketAlarm_NO_35 = new BucketAlarm(35);
            BucketAlarm_NO_36 = new BucketAlarm(36);
            BucketAlarm_NO_37 = new BucketAlarm(37);
            BucketAlarm_NO_38 = new BucketAlarm(38);
            BucketAlarm_NO_39 = new BucketAlarm(39);
            BucketAlarm_NO_40 = new BucketAlarm(40);
            BucketAlarm_NO_41 = new BucketAlarm(41);
            BucketAlarm_NO_42 = new BucketAlarm(42);
            BucketAlarm_NO_43 = new BucketAlarm(43);
            BucketAlarm_NO_44 = new BucketAlarm(44);
            BucketAlarm_NO_45 = new BucketAlarm(45);
            BucketAlarm_NO_46 = new BucketAlarm(46);
            BucketAlarm_NO_47 = new BucketAlarm(47);
            BucketAlarm_NO_48 = new BucketAlarm(48);

            // All 48 buckets share one handler; the handler tells them apart by the BucketNo
            // argument, not by the sender.
            BucketAlarm_NO_01.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_02.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_03.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_04.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_05.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_06.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_07.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_08.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_09.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_10.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_11.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_12.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);

            BucketAlarm_NO_13.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_14.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_15.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_16.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_17.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_18.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_19.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_20.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_21.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_22.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_23.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_24.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_25.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_26.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_27.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_28.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_29.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_30.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_31.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_32.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);

            BucketAlarm_NO_33.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_34.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_35.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_36.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_37.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_38.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_39.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_40.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_41.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_42.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_43.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_44.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_45.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_46.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_47.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);
            BucketAlarm_NO_48.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange);


            // Scale alarms are numbered 1 to 24, half the bucket count.
            ScaleAlarm_NO_01 = new ScaleAlarm(1);
            ScaleAlarm_NO_02 = new ScaleAlarm(2);
            ScaleAlarm_NO_03 = new ScaleAlarm(3);
            ScaleAlarm_NO_04 = new ScaleAlarm(4);
            ScaleAlarm_NO_05 = new ScaleAlarm(5);
            ScaleAlarm_NO_06 = new ScaleAlarm(6);
            ScaleAlarm_NO_07 = new ScaleAlarm(7);
            ScaleAlarm_NO_08 = new ScaleAlarm(8);
            ScaleAlarm_NO_09 = new ScaleAlarm(9);
            ScaleAlarm_NO_10 = new ScaleAlarm(10);
            ScaleAlarm_NO_11 = new ScaleAlarm(11);
            ScaleAlarm_NO_12 = new ScaleAlarm(12);

            ScaleAlarm_NO_13 = new ScaleAlarm(13);
            ScaleAlarm_NO_14 = new ScaleAlarm(14);
            ScaleAlarm_NO_15 = new ScaleAlarm(15);
            ScaleAlarm_NO_16 = new ScaleAlarm(16);
            ScaleAlarm_NO_17 = new ScaleAlarm(17);
            ScaleAlarm_NO_18 = new ScaleAlarm(18);
            ScaleAlarm_NO_19 = new ScaleAlarm(19);
            ScaleAlarm_NO_20 = new ScaleAlarm(20);
            ScaleAlarm_NO_21 = new ScaleAlarm(21);
            ScaleAlarm_NO_22 = new ScaleAlarm(22);
            ScaleAlarm_NO_23 = new ScaleAlarm(23);
            ScaleAlarm_NO_24 = new ScaleAlarm(24);


            // All 24 scales share ScaleAlarm_AlarmChange, which distinguishes them by the ScaleNo
            // argument.
            ScaleAlarm_NO_01.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_02.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_03.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_04.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_05.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_06.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_07.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_08.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_09.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_10.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_11.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_12.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);

            ScaleAlarm_NO_13.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_14.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_15.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_16.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_17.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_18.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_19.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_20.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_21.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_22.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_23.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);
            ScaleAlarm_NO_24.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange);

            // Two machine alarm objects, numbered 1 and 2, both routed to
            // MachineAlarm_AlarmChange.
            MachineAlarm_NO_01 = new MachineAlarm(1);
            MachineAlarm_NO_02 = new MachineAlarm(2);
            MachineAlarm_NO_01.AlarmChange += new MachineAlarm.AlarmChangeEventArgs(MachineAlarm_AlarmChange);
            MachineAlarm_NO_02.AlarmChange += new MachineAlarm.AlarmChangeEventArgs(MachineAlarm_AlarmChange);
        }

        /// <summary>
        /// Active alarms keyed by alarm identity. A second raise of the same alarm keeps one entry,
        /// and different alarm types on the same number coexist as separate entries. AlarmChange
        /// reads all values to build ErrorMassage.
        /// </summary>
        Dictionary<string, AlarmValue> ImportantAlarm = new Dictionary<string, AlarmValue>();

        #region 贮斗报警
        /// <summary>
        /// One property per bucket, numbered 01 to 48, each set in the constructor.
        /// </summary>
        public BucketAlarm BucketAlarm_NO_01
        { get; set; }
        public BucketAlarm BucketAlarm_NO_02
        { get; set; }
        public BucketAlarm BucketAlarm_NO_03
        { get; set; }
        public BucketAlarm BucketAlarm_NO_04
        { get; set; }
        public BucketAlarm BucketAlarm_NO_05
        { get; set; }
        public BucketAlarm BucketAlarm_NO_06
        { get; set; }
        public BucketAlarm BucketAlarm_NO_07
        { get; set; }
        public BucketAlarm BucketAlarm_NO_08
        { get; set; }
        public BucketAlarm BucketAlarm_NO_09
        { get; set; }
        public BucketAlarm BucketAlarm_NO_10
        { get; set; }
        public BucketAlarm BucketAlarm_NO_11
        { get; set; }
        public BucketAlarm BucketAlarm_NO_12
        { get; set; }



        public BucketAlarm BucketAlarm_NO_13
        { get; set; }
        public BucketAlarm BucketAlarm_NO_14
        { get; set; }
        public BucketAlarm BucketAlarm_NO_15
        { get; set; }
        public BucketAlarm BucketAlarm_NO_16
        { get; set; }
        public BucketAlarm BucketAlarm_NO_17
        { get; set; }
        public BucketAlarm BucketAlarm_NO_18
        { get; set; }
        public BucketAlarm BucketAlarm_NO_19
        { get; set; }
        public BucketAlarm BucketAlarm_NO_20
        { get; set; }
        public BucketAlarm BucketAlarm_NO_21
        { get; set; }
        public BucketAlarm BucketAlarm_NO_22
        { get; set; }
        public BucketAlarm BucketAlarm_NO_23
        { get; set; }
        public BucketAlarm BucketAlarm_NO_24
        { get; set; }
        public BucketAlarm BucketAlarm_NO_25
        { get; set; }
        public BucketAlarm BucketAlarm_NO_26
        { get; set; }
        public BucketAlarm BucketAlarm_NO_27
        { get; set; }
        public BucketAlarm BucketAlarm_NO_28
        { get; set; }
        public BucketAlarm BucketAlarm_NO_29
        { get; set; }
        public BucketAlarm BucketAlarm_NO_30
        { get; set; }
        public BucketAlarm BucketAlarm_NO_31
        { get; set; }
        public BucketAlarm BucketAlarm_NO_32
        { get; set; }

        public BucketAlarm BucketAlarm_NO_33
        { get; set; }
        public BucketAlarm BucketAlarm_NO_34
        { get; set; }
        public BucketAlarm BucketAlarm_NO_35
        { get; set; }
        public BucketAlarm BucketAlarm_NO_36
        { get; set; }
        public BucketAlarm BucketAlarm_NO_37
        { get; set; }
        public BucketAlarm BucketAlarm_NO_38
        { get; set; }
        public BucketAlarm BucketAlarm_NO_39
        { get; set; }
        public BucketAlarm BucketAlarm_NO_40
        { get; set; }
        public BucketAlarm BucketAlarm_NO_41
        { get; set; }
        public BucketAlarm BucketAlarm_NO_42
        { get; set; }
        public BucketAlarm BucketAlarm_NO_43
        { get; set; }
        public BucketAlarm BucketAlarm_NO_44
        { get; set; }
        public BucketAlarm BucketAlarm_NO_45
        { get; set; }
        public BucketAlarm BucketAlarm_NO_46
        { get; set; }
        public BucketAlarm BucketAlarm_NO_47
        { get; set; }
        public BucketAlarm BucketAlarm_NO_48
        { get; set; }

        /// <summary>
        /// Records or clears one bucket alarm, refreshes the message, then notifies subscribers.
        /// Example: TimeOut on bucket 7 gives key "TimeOut007", alarm number "AA007", language code
        /// "AA000" and display prefix "NO.07". An AlarmType outside the two cases leaves the number
        /// and code empty, but the entry is still stored and the event still fires.
        /// </summary>
        void BucketAlarm_AlarmChange(SystemEnum.AlarmEnum AlarmType, int BucketNo, bool AlarmFlag)
        {
            try
            {
                // The enum name plus a three-digit number makes the key unique per alarm type and
                // bucket, so clearing removes exactly the entry that raising added.
                string iKey = AlarmType.ToString() + string.Format("{0:000}", BucketNo);
                string iCode = "";
                string iNo = "";
                switch (AlarmType)
                {
                    // The number carries the bucket; the code is the same for all buckets and is
                    // used as a resource key for the translated text.
                    case SystemEnum.AlarmEnum.TimeOut:
                        //排料超时
                        iNo = "AA" + string.Format("{0:000}", BucketNo);
                        iCode = "AA000";
                        break;
                    // Same scheme as the timeout case, with its own two-letter prefix.
                    case SystemEnum.AlarmEnum.MeasuringSurplus:
                        //{0:00}号贮斗测存余量难以计算
                        iNo = "AB" + string.Format("{0:000}", BucketNo);
                        iCode = "AB000";
                        break;
                }

                /******* 报警窗口 *******/
                if (AlarmFlag)
                {
                    // A repeated raise of an active alarm is ignored, so the entry is not
                    // duplicated and Add cannot throw.
                    if (!ImportantAlarm.ContainsKey(iKey))
                    {
                        ImportantAlarm.Add(iKey, new AlarmValue()
                        {
                            FixedText = string.Format("NO.{0:00}", BucketNo),
                            LanguageCode = iCode
                        });
                    }
                }
                else
                {
                    // Clearing an alarm that was never raised is a no-op.
                    if (ImportantAlarm.ContainsKey(iKey))
                    {
                        ImportantAlarm.Remove(iKey);
                    }
                }

                // The message is rebuilt on every notification, even when the dictionary did not
                // change.
                AlarmChange();

                /**** 插入日志 ****/
                if (ScaleAlarmEvent != null)
                {
                    // The bucket number goes in the bucket slot and the scale slot is 0.
                    ScaleAlarmEvent(AlarmType, BucketNo, 0, AlarmFlag, iNo, null);
                }

            }
            catch (Exception ex)
            {
                // Any exception, including one thrown by a ScaleAlarmEvent subscriber, is logged
                // and swallowed, so the alarm object that raised the notification never sees it.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.error);
            }
        }

        #endregion 贮斗报警

        #region 秤报警

        /// <summary>
        /// One property per scale, numbered 01 to 24, each set in the constructor.
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_01
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_02
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_03
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_04
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_05
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_06
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_07
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_08
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_09
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_10
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_11
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_12
        { get; set; }

        public ScaleAlarm ScaleAlarm_NO_13
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_14
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_15
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_16
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_17
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_18
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_19
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_20
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_21
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_22
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_23
        { get; set; }
        public ScaleAlarm ScaleAlarm_NO_24
        { get; set; }

        /// <summary>
        /// Same flow as the bucket handler, for scale alarm types. Example: StableTimeOut on scale
        /// 12 gives key "StableTimeOut012", number "AF012", code "AF000" and prefix "NO.12". Types
        /// outside the four cases leave the number and code empty.
        /// </summary>
        void ScaleAlarm_AlarmChange(SystemEnum.AlarmEnum AlarmType, int ScaleNo, bool AlarmFlag)
        {
            try
            {
                // The key format matches the bucket handler, so both kinds of entries share one
                // dictionary and are distinguished by the enum name in the key.
                string iKey = AlarmType.ToString() + string.Format("{0:000}", ScaleNo);
                string iCode = "";
                string iNo = "";
                switch (AlarmType)
                {
                    // Each case picks its own two-letter prefix; only the number part varies with
                    // the scale.
                    case SystemEnum.AlarmEnum.ScaleWeightChecking:
                        //{0:00}号秤重量校验失败
                        iNo = "AD" + string.Format("{0:000}", ScaleNo);
                        iCode = "AD000";
                        break;
                    case SystemEnum.AlarmEnum.MotorOverload:
                        //{0:00}号秤加料斗电机过流
                        iNo = "AC" + string.Format("{0:000}", ScaleNo);
                        iCode = "AC000";
                        break;
                    case SystemEnum.AlarmEnum.Abnormal:
                        //{0:00}号秤加料斗异常
                        iNo = "AE" + string.Format("{0:000}", ScaleNo);
                        iCode = "AE000";
                        break;
                    case SystemEnum.AlarmEnum.StableTimeOut:
                        //{0:00}号秤重量不稳定超时
                        iNo = "AF" + string.Format("{0:000}", ScaleNo);
                        iCode = "AF000";
                        break;
                }

                /******* 报警窗口 *******/
                if (AlarmFlag)
                {
                    if (!ImportantAlarm.ContainsKey(iKey))
                    {
                        ImportantAlarm.Add(iKey, new AlarmValue()
                        {
                            FixedText = string.Format("NO.{0:00}", ScaleNo),
                            LanguageCode = iCode
                        });
                    }
                }
                else
                {
                    if (ImportantAlarm.ContainsKey(iKey))
                    {
                        ImportantAlarm.Remove(iKey);
                    }
                }

                AlarmChange();

                /**** 插入日志 ****/
                if (ScaleAlarmEvent != null)
                {
                    // The scale number goes in the third slot and the bucket slot is 0, the
                    // reverse of the bucket handler.
                    ScaleAlarmEvent(AlarmType, 0, ScaleNo, AlarmFlag, iNo, null);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.error);
            }
        }

        #endregion 秤报警

        #region 机器报警

        /// <summary>
        /// Two machine alarm objects, each set in the constructor.
        /// </summary>
        public MachineAlarm MachineAlarm_NO_01
        { get; set; }
        public MachineAlarm MachineAlarm_NO_02
        { get; set; }

        /// <summary>
        /// In this handler the variable roles differ from the other two: iNo is the dictionary key,
        /// iKey is the resource code, and iCode is the number sent to subscribers. Example: machine
        /// 2 with a MachineAlarmType whose value is 5 gives iKey "AG105", iCode "AG205" and iNo
        /// equal to the AlarmType name followed by "AG205".
        /// </summary>
        void MachineAlarm_AlarmChange(SystemEnum.AlarmEnum AlarmType, SystemEnum.MachineAlarmEnum MachineAlarmType, int MachineNo, bool AlarmFlag)
        {
            try
            {
                // The resource code always uses "AG1" whatever the machine number, so both
                // machines show the same translated text and differ only by FixedText.
                string iKey = "AG1" + string.Format("{0:00}", (int)MachineAlarmType);
                // {0:0} writes the machine number without padding and {0:00} pads the type value
                // to two digits, so type 5 on machine 2 becomes "AG205".
                string iCode = "AG" + string.Format("{0:0}", MachineNo) + string.Format("{0:00}", (int)MachineAlarmType);

                //报警编号
                string iNo = AlarmType.ToString() + "AG" + string.Format("{0:0}", MachineNo) + string.Format("{0:00}", (int)MachineAlarmType);

                /******* 报警窗口 *******/
                if (AlarmFlag)
                {
                    // Keyed by iNo, which includes the machine number, so the same alarm on
                    // machine 1 and machine 2 are two entries.
                    if (!ImportantAlarm.ContainsKey(iNo))
                    {
                        AlarmValue value = new AlarmValue();
                        // Machine 1 gets no prefix and machine 2 gets "NO.02"; with an empty
                        // prefix the message part still begins with the separating space.
                        value.FixedText = MachineNo > 1 ? string.Format("NO.{0:00}", MachineNo) : "";
                        value.LanguageCode = iKey;
                        ImportantAlarm.Add(iNo, value);
                    }
                }
                else
                {
                    if (ImportantAlarm.ContainsKey(iNo))
                    {
                        ImportantAlarm.Remove(iNo);
                    }
                }

                // The message is rebuilt here too, so machine alarms appear in ErrorMassage
                // alongside bucket and scale alarms.
                AlarmChange();

                /**** 插入日志 ****/
                if (ScaleAlarmEvent != null)
                {
                    // Both number slots are 0, and subscribers receive the machine-specific code
                    // rather than the dictionary key.
                    ScaleAlarmEvent(AlarmType, 0, 0, AlarmFlag, iCode, null);
                }

                //重量预置失败 第一次整料存在的报警清零
                if (MachineAlarmType == SystemEnum.MachineAlarmEnum.FailureBarrel)
                {
                    if (FirstScaleBatchCannelEvent != null)
                    {
                        FirstScaleBatchCannelEvent();
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.error);
            }
        }

        #endregion 机器报警

        #region PC电脑报警

        /// <summary>
        /// Backing flag for PCAlarm; nothing else in this class reads or sets it.
        /// </summary>
        bool _PCAlarm = false;
        public bool PCAlarm
        {
            get { return _PCAlarm; }
            // Notifies only on an actual change, so repeated assignments of the same value raise
            // no event.
            set
            {
                if (_PCAlarm != value)
                {
                    _PCAlarm = value;
                    OnPropertyChanged("PCAlarm");
                }
            }
        }

        #endregion PC电脑报警

        /// <summary>
        /// Rebuilds ErrorMassage from scratch as a comma-separated list of "prefix text" pairs,
        /// where the text is the application resource found under each entry's language code.
        /// Example: bucket 7 timeout and scale 12 stable timeout give "NO.07 " plus the AA000 text,
        /// a comma, then "NO.12 " plus the AF000 text. It is public, so other code can force a
        /// refresh.
        /// </summary>
        public void AlarmChange()
        {
            try
            {
                // Resetting first keeps old entries from lingering after an alarm is removed from
                // the dictionary.
                this.ErrorMassage = "";
                foreach (AlarmValue v in ImportantAlarm.Values)
                {
                    if (this.ErrorMassage != "")
                    {
                        this.ErrorMassage += ",";
                    }
                    // A null prefix or code counts as empty, and a missing resource adds nothing
                    // after the space. The resource is looked up twice, once to test for null and
                    // once to append its string form. If Application.Current is null, the
                    // exception is logged and ErrorMassage keeps whatever was built so far.
                    this.ErrorMassage += (v.FixedText == null ? "" : v.FixedText) + " " + (v.LanguageCode == null ? "" : (Application.Current.TryFindResource((v.LanguageCode)) == null ? "" : Application.Current.TryFindResource((v.LanguageCode))));
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.error);
            }
        }

        /// <summary>
        /// Releases nothing; the subscriptions made in the constructor stay in place.
        /// </summary>
        public void Dispose()
        {

        }

    }
}
