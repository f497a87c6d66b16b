/*
 * Keeps one combined view of the active alarms for 48 bucket, 24 scale and 2 machine alarm
 * sources. The constructor creates each source and attaches one handler per kind to its
 * AlarmChange event. Each handler turns a raise or clear into a key such as "AA007" and adds or
 * removes that key in the ImportantAlarm dictionary. It then calls AlarmChange, which rebuilds the
 * comma-joined ErrorMassage text and, through AlarmInfoAdd on the UI dispatcher, rebuilds the
 * shared RealTimeValue.AlarmLists collection. Raises, but not clears, are also passed on through
 * ScaleAlarmEvent, and two machine-1 conditions fire their own parameterless events.
 */
using Melvirix.MicroScale.Business.Common.SystemManage;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using MachineAlarmEnum = Melvirix.MicroScale.Business.Common.SystemManage.SystemEnum.MachineAlarmEnum;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using AlarmValue = CustomScale.Business.PropertyUI.AlarmValue;
using ErrorListNotify = ElmeRen.MicroScale.Business.PropertyUI.ErrorListNotify;
using RealTimeValue = ElmeRen.MicroScale.Business.Common.SystemManage.RealTimeValue;

namespace Melvirix.MicroScale.Business.PropertyUI.DProperty
{
    /// <summary>
    /// 軸重通知クラス
    /// </summary>
    public class AlarmNotify : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// プロパティーが変わっているとき
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティ変更イベ宁
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnPropertyChanged(string propertyName)
        {
            // The event is raised only when at least one listener is attached; with none, setting
            // a property just stores the value.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// エラー情報
        /// </summary>
        public string ErrorMassage
        {
            get
            {
                return _ErrorMassage;
            }
            set
            {
                _ErrorMassage = value;
                // This notifies on every assignment, even when the value is unchanged. AlarmChange
                // builds the text with repeated "+=", so listeners get one notification for each
                // step and see partial strings until the loop ends.
                OnPropertyChanged("ErrorMassage");
            }
        }
        /// <summary>
        /// Starts empty, and AlarmChange resets it to empty before each rebuild, so an empty string
        /// means no entry in ImportantAlarm.
        /// </summary>
        private string _ErrorMassage = "";

        /// <summary>
        /// アラーム発生時のデリゲート
        /// </summary>
        public delegate void ScaleAlarmEventArgs(AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo, object obj);

        /// <summary>
        /// バーレルアラームのチェンジ
        /// </summary>
        public event ScaleAlarmEventArgs ScaleAlarmEvent;
        
        /// <summary>
        /// バケツが切る連続待機時間
        /// </summary>
        public event AlarmEventArgs FirstScaleBatchCannelEvent;

        /// <summary>
        /// リフター昇降中に異常発生確認時間
        /// </summary>
        public event AlarmEventArgs AbnormalLiftingEvent;
        /// <summary>
        /// 各データ記録用のDictionary
        /// </summary>
        Dictionary<string, AlarmValue> ImportantAlarm;
        /// <summary>
        /// The dictionary must exist before any handler is attached, because each handler reads and
        /// writes it on the first raise or clear that the sources report.
        /// </summary>
        public AlarmNotify()
        {
            // Keys are notify numbers such as "AA007" or "AG205". Having a key means that alarm is
            // active, and the value holds the fixed prefix text and the resource key used to build
            // the display message.
            ImportantAlarm = new Dictionary<string, AlarmValue>();

            //バーレルアラーム初期化処理
            //#001419-2012-08-25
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

            // All 48 bucket sources share one handler. Which bucket changed is known only from the
            // number the event passes in, so the handler keeps no per-instance state.
            BucketAlarm_NO_01.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_02.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_03.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_04.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_05.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_06.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_07.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_08.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_09.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_10.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_11.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_12.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_13.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_14.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_15.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_16.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_17.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_18.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_19.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_20.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_21.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_22.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_23.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_24.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_25.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_26.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_27.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_28.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_29.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_30.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_31.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_32.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_33.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_34.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_35.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_36.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_37.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_38.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_39.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_40.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_41.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_42.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_43.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_44.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_45.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_46.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_47.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加
            BucketAlarm_NO_48.AlarmChange += new BucketAlarm.AlarmChangeEventArgs(BucketAlarm_AlarmChange); //をイベントの追加

            // Scale sources are numbered 1 to 24. Their numbers go into the "AC", "AD", "AE" and
            // "AF" keys with three digits, so scale 24 gives "AD024".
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

            // All 24 scale sources share ScaleAlarm_AlarmChange in the same way the bucket sources
            // share their handler.
            ScaleAlarm_NO_01.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_02.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_03.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_04.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_05.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_06.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_07.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_08.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_09.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_10.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_11.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_12.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_13.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_14.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_15.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_16.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_17.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_18.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_19.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_20.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_21.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_22.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_23.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加
            ScaleAlarm_NO_24.AlarmChange += new ScaleAlarm.AlarmChangeEventArgs(ScaleAlarm_AlarmChange); //をイベントの追加

            // Only two machine sources exist. The machine handler treats number 1 specially: no
            // "(#n)" prefix in the text, and it alone can trigger FirstScaleBatchCannelEvent and
            // AbnormalLiftingEvent.
            MachineAlarm_NO_01 = new MachineAlarm(1);
            MachineAlarm_NO_02 = new MachineAlarm(2);

            // Both machine sources report through MachineAlarm_AlarmChange, which also receives a
            // MachineAlarmEnum that selects both the key and the resource.
            MachineAlarm_NO_01.AlarmChange += new MachineAlarm.AlarmChangeEventArgs(MachineAlarm_AlarmChange); //をイベントの追加
            MachineAlarm_NO_02.AlarmChange += new MachineAlarm.AlarmChangeEventArgs(MachineAlarm_AlarmChange); //をイベントの追加
        }


        /// <summary>
        /// バーレルアラームが発生するとき
        /// </summary>
        /// <param name="AlarmType"></param>
        /// <param name="isAlarm"></param>
        private void BucketAlarm_AlarmChange(AlarmEnum AlarmType, int BucketNo, bool AlarmFlag)
        {
            try
            {
                string _AlarmNo = AlarmType.ToString() + string.Format("{0:000}", BucketNo);
                string _LanguageCode = "";
                string _NotifyAlarmNo = "";
                // Each alarm type picks a two-letter prefix and a shared resource key. For
                // example, TimeOut on bucket 7 gives notify number "AA007" and resource "AA000".
                // Any other type leaves both strings empty, so those alarms are all stored under
                // one empty key.
                switch (AlarmType)
                {
                    /* バーレルタイヤフアウト　*/
                    case AlarmEnum.TimeOut:
                        // "{0:000}" pads to at least three digits, so bucket 7 gives "007" and
                        // bucket 48 gives "048", which keeps keys for different buckets distinct.
                        _NotifyAlarmNo = "AA" + string.Format("{0:000}", BucketNo);
                        _LanguageCode = "AA000";
                        break;
                    /* バーレル再収量アラーム　*/
                    case AlarmEnum.MeasuringSurplus:
                        _NotifyAlarmNo = "AB" + string.Format("{0:000}", BucketNo);
                        _LanguageCode = "AB000";
                        break;
                    /* バーレル材不足アラーム　*/
                    case AlarmEnum.LowLevel:
                        _NotifyAlarmNo = "AH" + string.Format("{0:000}", BucketNo);
                        _LanguageCode = "AH000";
                        break;
                }

                // The ContainsKey guard makes a repeated raise a no-op. The first raise keeps its
                // entry, and no ArgumentException comes from Dictionary.Add.
                if(AlarmFlag)
                { 
                    //reg big alarm
                    if (!ImportantAlarm.ContainsKey(_NotifyAlarmNo))
                    {
                        // FixedText uses two digits, so bucket 7 shows as "NO.07" while its key is
                        // "AA007". The wording itself comes from the resource later.
                        ImportantAlarm.Add(_NotifyAlarmNo, 
                                                    new AlarmValue() {FixedText = string.Format("NO.{0:00}",BucketNo),
                                                                           LanguageCode =_LanguageCode });
                    }
                }
                else //unreg big alarm
                {
                    // Clearing an alarm that was never registered does nothing, so a clear can
                    // arrive before, or without, a matching raise.
                    if (ImportantAlarm.ContainsKey(_NotifyAlarmNo))
                    {
                        ImportantAlarm.Remove(_NotifyAlarmNo);
                    }
                }

                // The dictionary is updated first so the rebuilt message and alarm list already
                // show this change. Both are rebuilt from the whole dictionary, not patched.
                AlarmChange(); //modify message

                // Only raises are forwarded. A clear updates the message and list but tells
                // ScaleAlarmEvent subscribers nothing. Bucket alarms pass 0 as the scale number
                // and null as the last argument.
                if (ScaleAlarmEvent != null && AlarmFlag)
                {
                    ScaleAlarmEvent(AlarmType, BucketNo, 0, AlarmFlag, _NotifyAlarmNo, null);
                }
            }
            catch (Exception ex)
            {
                // Any exception here, including one thrown by a ScaleAlarmEvent subscriber, is
                // logged and swallowed, so the alarm source that raised the change never sees it.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.BUSINESS);
            }
        }
        /// <summary>
        /// 軸重アラームが変わったとき
        /// </summary>
        /// <param name="AlarmType"></param>
        /// <param name="isAlarm"></param>
        private void ScaleAlarm_AlarmChange(AlarmEnum AlarmType, int ScaleNo, bool AlarmFlag)
        {
            try
            {
                string _AlarmNo = AlarmType.ToString() + string.Format("{0:000}", ScaleNo);
                string _LanguageCode = "";
                string _NotifyAlarmNo = "";
                // Works like the bucket mapping with scale prefixes. For example, MotorOverload on
                // scale 3 gives "AC003" and resource "AC000", and StableTimeOut on scale 12 gives
                // "AF012".
                switch (AlarmType)
                {
                    /* 軸重シェックアラーム　*/
                    case AlarmEnum.ScaleWeightChecking:
                        _NotifyAlarmNo = "AD" + string.Format("{0:000}", ScaleNo);
                        _LanguageCode = "AD000";
                        break;
                    /*電機ヂコントローラ過負荷アラーム　*/
                    case AlarmEnum.MotorOverload:
                        _NotifyAlarmNo = "AC" + string.Format("{0:000}", ScaleNo);
                        _LanguageCode = "AC000";
                        break;
                    /*軸重アラーム*/
                    case AlarmEnum.Abnormal:
                        _NotifyAlarmNo = "AE" + string.Format("{0:000}", ScaleNo);
                        _LanguageCode = "AE000";
                        break;
                    /* 定量タイムアウト　*/
                    case AlarmEnum.StableTimeOut:
                        _NotifyAlarmNo = "AF" + string.Format("{0:000}", ScaleNo);
                        _LanguageCode = "AF000";
                        break;
                }

                // Adding and removing follow the same guarded rules as for buckets, so bucket and
                // scale entries sit side by side in one dictionary, told apart only by prefix.
                if (AlarmFlag)
                {
                    //reg big alarm
                    if (!ImportantAlarm.ContainsKey(_NotifyAlarmNo))
                    {
                        ImportantAlarm.Add(_NotifyAlarmNo, 
                                                    new AlarmValue(){FixedText = string.Format("NO.{0:00}",ScaleNo),
                                                    LanguageCode = _LanguageCode });
                    }
                }
                else //unreg big alarm
                {
                    if (ImportantAlarm.ContainsKey(_NotifyAlarmNo))
                    {
                        ImportantAlarm.Remove(_NotifyAlarmNo);
                    }
                }

                // The message is rebuilt before subscribers are told, so a handler of
                // ScaleAlarmEvent reading ErrorMassage sees the new alarm included.
                AlarmChange(); //modify message

                if (ScaleAlarmEvent != null && AlarmFlag)
                {
                    // A ScaleWeightChecking raise on scale 1 is kept out of ScaleAlarmEvent, yet
                    // its "AD001" entry is still added above, so it shows in the message and list
                    // without reaching subscribers.
                    if(!(AlarmType == AlarmEnum.ScaleWeightChecking && ScaleNo == 1))
                    {
                        ScaleAlarmEvent(AlarmType, 0, ScaleNo, AlarmFlag, _NotifyAlarmNo, null);
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.BUSINESS);
            }
        }

        /// <summary>
        /// 異常アラームが変わったとき
        /// </summary>
        /// <param name="AlarmType"></param>
        /// <param name="isAlarm"></param>
        private void MachineAlarm_AlarmChange(AlarmEnum AlarmType, MachineAlarmEnum MachineAlarmType, int MachineNo, bool AlarmFlag)
        {
            try
            {
                string _LanguageCode = "";
                // The resource key uses prefix "AG1" plus the enum's integer value in at least two
                // digits. It does not depend on the machine number, so both machines share one
                // text for the same alarm type.
                _LanguageCode = "AG1" + string.Format("{0:00}", (int)MachineAlarmType);

                // The key joins "AG", the machine number and the two-digit enum value. For
                // example, machine 2 with enum value 5 gives "AG205", with resource "AG105". An
                // enum value of 100 or more widens the last part to three digits.
                string  _NotifyAlarmNo = "AG" + string.Format("{0:0}", MachineNo) + string.Format("{0:00}", (int)MachineAlarmType);
                string _AlarmNo = AlarmType.ToString() + "AG" + string.Format("{0:0}", MachineNo) + string.Format("{0:00}", (int)MachineAlarmType);
                // Raise and clear use the same guarded add and remove as the other handlers, so
                // repeated reports for one machine alarm keep a single entry.
                if (AlarmFlag)
                {
                    //reg big alarm
                    if (!ImportantAlarm.ContainsKey(_NotifyAlarmNo))
                    {
                        AlarmValue temp = new AlarmValue();
                        // Machine 1 gets an empty prefix and machine 2 gets "(#2)". Because
                        // FixedText is empty rather than null, the display text for machine 1
                        // still begins with the separating space.
                        temp.FixedText = (MachineNo > 1) ? string.Format("(#{0})", MachineNo): "" ;
                        temp.LanguageCode = _LanguageCode;
                        ImportantAlarm.Add(_NotifyAlarmNo,temp);
                    }
                }
                else //unreg big alarm
                {
                    if (ImportantAlarm.ContainsKey(_NotifyAlarmNo))
                    {
                        ImportantAlarm.Remove(_NotifyAlarmNo);
                    }
                }

                // The message and list are refreshed for every machine alarm type, including those
                // the switch below does not forward.
                AlarmChange(); //modify message
                // Only the listed types reach ScaleAlarmEvent, and only on raise, with both bucket
                // and scale numbers set to 0. TimeLimitedFeatures and any type not listed update
                // the display only.
                switch (MachineAlarmType)
                {
                    case MachineAlarmEnum.FailureBarrel:
                    case MachineAlarmEnum.EmergencyStop:
                    case MachineAlarmEnum.AbnormalLifting:
                    case MachineAlarmEnum.PLC_Communication_PLC:
                    case MachineAlarmEnum.MotorOverload:
                    case MachineAlarmEnum.BarrelInsufficient:
                    case MachineAlarmEnum.BarrelDischarge:
                    case MachineAlarmEnum.DeliveryLocation:
                    case MachineAlarmEnum.ManualIllegal:
                    case MachineAlarmEnum.ConveyorOverload:
                    case MachineAlarmEnum.RollerConveyorOverload:
                    case MachineAlarmEnum.AbnormalRollerConveyorOverload:
                    case MachineAlarmEnum.TotalWeightOverproof:
                    case MachineAlarmEnum.TroubleshootingPushRodCylinder:
                    case MachineAlarmEnum.M_PLC_Communication_PLC:
                    case MachineAlarmEnum.StackingTimeout:
                    case MachineAlarmEnum.Bucketout:
                        // The subscriber check sits inside the case, so an unlisted type never
                        // reaches it.
                        if (ScaleAlarmEvent != null && AlarmFlag)
                        {
                            ScaleAlarmEvent(AlarmType, 0, 0, AlarmFlag, _NotifyAlarmNo, null);
                        }
                        break;
                    // Listed so that this type is handled in the switch while raising no event.
                    case MachineAlarmEnum.TimeLimitedFeatures:
                        break;
                }

                //添加全部バーレル再収量アラーム停止
                if (MachineAlarmType == MachineAlarmEnum.FailureBarrel && AlarmFlag == true
                    && MachineNo == 1)
                {
                    // Only a FailureBarrel raise from machine 1 fires this event. A clear, or the
                    // same alarm from machine 2, does not. It runs after ScaleAlarmEvent, so if
                    // that subscriber throws, the catch skips this event.
                    if (FirstScaleBatchCannelEvent != null)
                    {
                        FirstScaleBatchCannelEvent();
                    }
                }
                //リフター昇降中
                if (MachineAlarmType == MachineAlarmEnum.AbnormalLifting && AlarmFlag == true
                    && MachineNo == 1)
                {
                    // Only an AbnormalLifting raise from machine 1 fires this. Like the event
                    // above, it runs after the dictionary, the message and ScaleAlarmEvent have
                    // been handled.
                    if (AbnormalLiftingEvent != null)
                    {
                        AbnormalLiftingEvent();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging here also covers exceptions thrown by subscribers of the three events,
                // so a failing subscriber only stops the steps after it.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.BUSINESS);
            }
        }

        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_01
        {
            // The handler is attached to the instance made in the constructor. An instance
            // assigned through this setter later is not subscribed by this class, and its changes
            // never reach ImportantAlarm.
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_02
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_03
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_04
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_05
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_06
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_07
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_08
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_09
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_10
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_11
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_12
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_13
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_14
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_15
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_16
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_17
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_18
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_19
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_20
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_21
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_22
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_23
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_24
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_25
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_26
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_27
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_28
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_29
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_30
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_31
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_32
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_33
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_34
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_35
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_36
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_37
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_38
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_39
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_40
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_41
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_42
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_43
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_44
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_45
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_46
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_47
        {
            get;
            set;
        }
        /// <summary>
        /// バーレルアラーム
        /// </summary>
        public BucketAlarm BucketAlarm_NO_48
        {
            get;
            set;
        }

        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_01
        {
            // The same applies to scale sources: only the constructor attaches
            // ScaleAlarm_AlarmChange, so assigning a new instance here detaches this scale from
            // the combined view.
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_02
        {
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_03
        {
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_04
        {
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_05
        {
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_06
        {
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_07
        {
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_08
        {
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_09
        {
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_10
        {
            get;
            set;
        }

        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_11
        {
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_12
        {
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_13
        {
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_14
        {
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_15
        {
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_16
        {
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_17
        {
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_18
        {
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_19
        {
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_20
        {
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_21
        {
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_22
        {
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_23
        {
            get;
            set;
        }
        /// <summary>
        /// 軸重アラーム
        /// </summary>
        public ScaleAlarm ScaleAlarm_NO_24
        {
            get;
            set;
        }

        /// <summary>
        /// 設備アラーム
        /// </summary>
        public MachineAlarm MachineAlarm_NO_01
        {
            // Machine sources follow the same rule: only the constructor-created instances are
            // wired to MachineAlarm_AlarmChange.
            get;
            set;
        }
        /// <summary>
        /// 設備アラーム
        /// </summary>
        public MachineAlarm MachineAlarm_NO_02
        {
            get;
            set;
        }

        /// <summary>
        /// PCからのアラーム
        /// </summary>
        public bool PCAlarm
        {
            get
            {
                return _PCAlarm;
            }
            set 
            {
                // Unlike ErrorMassage, this raises PropertyChanged only when the value actually
                // changes, so setting the same value twice notifies once. Nothing else in this
                // class reads or writes it.
                if (_PCAlarm != value)
                {
                    _PCAlarm = value;
                    OnPropertyChanged("PCAlarm");
                }
            }
        }
        /// <summary>
        /// Starts false and is not tied to ImportantAlarm; it changes only when outside code sets
        /// it.
        /// </summary>
        private bool _PCAlarm = false;

        /// <summary>
        /// アラーム変更をする
        /// </summary>
        public void AlarmChange()
        {
            // Public so outside code can trigger a rebuild. Resource text is looked up at call
            // time, so a call after the resources change picks up the new text.
            try
            {
                // Resetting first matters because the loop appends. Without it, old alarms would
                // stay in the text after they were cleared from the dictionary.
                ErrorMassage = "";
                // Text order follows the dictionary's enumeration order. Dictionary does not
                // promise that order as part of its contract, so callers should not depend on the
                // position of an alarm in the text.
                foreach (AlarmValue item in ImportantAlarm.Values)
                {
                    if (ErrorMassage != "")
                    {
                        ErrorMassage += ",";
                    }
                    // Each entry becomes FixedText, a space, then the resource found for
                    // LanguageCode, with null or missing parts shown as empty. For example, two
                    // entries give "NO.07 <AA000 text>,NO.03 <AD000 text>". If Application.Current
                    // is null, the lookup throws and the catch logs it.
                    ErrorMassage += (((item.FixedText == null) ? "" : item.FixedText) + " " + ((item.LanguageCode == null) ? "" :  Application.Current.TryFindResource(item.LanguageCode) == null ? "" : Application.Current.TryFindResource(item.LanguageCode)));
                }

                /* alarm array add for error list display*/
                AlarmInfoAdd(); 
             }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.BUSINESS);
            }
        }
        /// <summary>
        /// AlarmInfoAdd
        /// </summary>
        public void AlarmInfoAdd()
        {
            try
            {
                // Dispatcher.Invoke runs the delegate on the UI thread and blocks the caller until
                // it finishes, so handlers on a worker thread wait for the list rebuild. A call
                // from the UI thread runs the delegate directly.
                System.Windows.Threading.Dispatcher dispatcher = Application.Current.Dispatcher;
                // AlarmLists is reached through the RealTimeValue type, so it is shared beyond
                // this instance. Every rebuild here replaces its whole content.
                dispatcher.Invoke(new Action(() =>
                {
                    // The list is cleared and refilled rather than updated item by item, so any UI
                    // bound to it sees a reset followed by one add per active alarm.
                    RealTimeValue.AlarmLists.Clear();
                    foreach (string item in ImportantAlarm.Keys)
                    {
                        // Unlike the ErrorMassage text, the space is added only when FixedText is
                        // not null. A null FixedText gives just the resource text, and a missing
                        // resource or null LanguageCode gives an empty message.
                        string _Message = (((ImportantAlarm[item].FixedText == null) ? "" : ImportantAlarm[item].FixedText + " ") + ((ImportantAlarm[item].LanguageCode == null) ? "" : Application.Current.TryFindResource(ImportantAlarm[item].LanguageCode) == null ? "" : Application.Current.TryFindResource(ImportantAlarm[item].LanguageCode)));
                        ErrorListNotify _ErrorListNotify = new ErrorListNotify();
                        _ErrorListNotify.NO = item;
                        // Each row shows its key before the text, for example "AG205:(#2) <AG105
                        // text>". NO keeps the bare key so rows can be matched to dictionary
                        // entries.
                        _ErrorListNotify.ErrorInfo = _ErrorListNotify.NO + ":" + _Message;
                        RealTimeValue.AlarmLists.Add(_ErrorListNotify);
                    }

                }));
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.BUSINESS);
            }
        }

        /// <summary>
        /// Releases nothing and detaches no handlers. After a call, the alarm sources made in the
        /// constructor still reach this instance.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// リフター昇降中に異常発生確認時間
        /// 升降中
        /// </summary>
        public delegate void AlarmEventArgs();

    }
}
