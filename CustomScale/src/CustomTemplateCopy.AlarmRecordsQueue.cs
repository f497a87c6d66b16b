/*
 * Writes alarm records to the database on background workers, builds the conduit list and the
 * batch queue from the system settings, fills queued batches from the current work order and
 * updates them as batches finish. Controller commands such as run, pause, resume, the auto/manual
 * switch and the manual jog and lift signals go through one of three scale objects chosen by
 * systemSetting.CommType (0, 1 or 2), and each is sent only when that object is not null. A
 * finished batch can print a label and then an error label, which is printed only when some
 * weighing record is flagged as an error. Most methods catch and log their own exceptions, so
 * callers see a log entry or a false return rather than an exception. The methods share
 * CurrentWorkOrder, QueueWorkBatchs, listConduitModels, the Alarm object and the running state,
 * and the running state decides what the start button and the mode switch do.
 */
using AutoScale;
using AutoScale.Model;
using CustomScale.Business.CustomModel;
using CustomScale.Business.Common;
using SystemEnum = CustomScale.Business.Common.SystemManage.SystemEnum;
using CustomScale.Business.Common.SystemManage.SystemClass;
using CustomScale.Business.CustomScale;
using CustomScale.Business.PropertyUI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
namespace CustomScale
{
    public partial class CustomTemplateCopy : Control
    {
        /// <summary>
        /// Writes one alarm record to the database on a background worker, so the caller never
        /// waits on the database. For every case that records something, obj must be a
        /// ListEcAlarmRecord, or the cast throws. Exceptions inside the work are logged and never
        /// reach the caller.
        /// </summary>
        private void AddAlarm(SystemEnum.AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo, object obj)
        {
            // AddAlarm returns as soon as the work is queued. The caller gets no result and cannot
            // tell whether the record was written, because failures in the write only reach the
            // log.
            try
            {
                // 申明一个异步处理对象
                using (var bwStartWeighBatch = new BackgroundWorker())
                {
                    // 申明异步事件
                    bwStartWeighBatch.DoWork += (sender, e) =>
                    {
                        // The DoWork lambda captures every parameter, including obj by reference.
                        // obj is read on the worker thread when the case runs, so if the caller
                        // changes the same ListEcAlarmRecord after AddAlarm returns, the record
                        // may be written with the later values.
                        try
                        {
                            // A fresh DataBaseBack is created for each call, so concurrent alarm
                            // writes share no database object.
                            DataBaseBack DataBase = new DataBaseBack();
                            // The switch chooses the scale number and the caption by alarm type.
                            // Every writing case passes 0 as the second argument, an empty string
                            // as the sixth, the shared Alarm object, and MachineType and LineNO
                            // from obj. The cases differ only in the scale number and in where the
                            // caption comes from.
                            switch (AlarmType)
                            {
                                // Unlike the MachineAlarmSignal cases, this case ignores
                                // AlarmFlag. It calls UpdateAlarmRecord on every call, including a
                                // call that reports the signal going off.
                                case SystemEnum.AlarmEnum.TopFeedingBucketAlarm:
                                    // The cast sits inside each case, so an obj of the wrong type
                                    // fails only for alarm types that read it. MachineFaultSignal,
                                    // unlisted types and MachineAlarmSignal calls with a false
                                    // flag accept any obj, including null.
                                    ListEcAlarmRecord objAPN = (ListEcAlarmRecord)obj;
                                    // ScaleNo -1 records this alarm against the feeding station
                                    // rather than any numbered scale.
                                    DataBase.UpdateAlarmRecord(-1, 0, AlarmNo, Alarm, "提升供料机满料报警信号", "", objAPN.MachineType, objAPN.LineNO);
                                    break;
                                // This alarm type is accepted but writes nothing.
                                case SystemEnum.AlarmEnum.MachineFaultSignal:
                                    break;
                                // Every ScaleAlarm case, starting with this one, ignores
                                // AlarmFlag. Each takes the scale number from obj.ScaleNo and
                                // never from the ScaleNo argument. This case has a fixed caption,
                                // so it reads neither AlarmName nor AlarmKey.
                                case SystemEnum.AlarmEnum.ScaleAlarmOne:
                                    ListEcAlarmRecord objC227 = (ListEcAlarmRecord)obj;
                                    DataBase.UpdateAlarmRecord(objC227.ScaleNo, 0, AlarmNo, Alarm, "怠料提示", "", objC227.MachineType, objC227.LineNO);
                                    break;
                                // The 228, 229 and 230 cases build the caption from a fixed prefix
                                // plus what remains of AlarmKey. AlarmKey must not be null: a null
                                // key throws at Replace, the catch below logs the error, and
                                // nothing is written.
                                case SystemEnum.AlarmEnum.ScaleAlarmTwo:

                                    ListEcAlarmRecord objC228 = (ListEcAlarmRecord)obj;
                                    // Replace removes every occurrence of "228", not only a
                                    // leading one. A key "2283" shows as "-3", but "228228" would
                                    // leave nothing after the dash.
                                    DataBase.UpdateAlarmRecord(objC228.ScaleNo, 0, AlarmNo, Alarm, "系统提示，分料异常-" + objC228.AlarmKey.Replace("228", ""), "", objC228.MachineType, objC228.LineNO);
                                    break;
                                case SystemEnum.AlarmEnum.ScaleAlarmThree:

                                    ListEcAlarmRecord objC229 = (ListEcAlarmRecord)obj;
                                    // Same key rule as the 228 alarm, with "229" stripped from
                                    // AlarmKey.
                                    DataBase.UpdateAlarmRecord(objC229.ScaleNo, 0, AlarmNo, Alarm, "系统提示，分料异常-" + objC229.AlarmKey.Replace("229", ""), "", objC229.MachineType, objC229.LineNO);
                                    break;
                                case SystemEnum.AlarmEnum.ScaleAlarmFour:

                                    ListEcAlarmRecord objC230 = (ListEcAlarmRecord)obj;
                                    // Same key rule as the 228 alarm, with "230" stripped from
                                    // AlarmKey.
                                    DataBase.UpdateAlarmRecord(objC230.ScaleNo, 0, AlarmNo, Alarm, "系统提示，分料异常-" + objC230.AlarmKey.Replace("230", ""), "", objC230.MachineType, objC230.LineNO);
                                    break;
                                case SystemEnum.AlarmEnum.ScaleAlarmFive:

                                    // The ScaleAlarmFive, Six, Nine and Ten cases write
                                    // obj.AlarmName unchanged as the caption, so the caller
                                    // supplies the whole text. A null AlarmName is passed on to
                                    // UpdateAlarmRecord as null.
                                    ListEcAlarmRecord objC232 = (ListEcAlarmRecord)obj;
                                    DataBase.UpdateAlarmRecord(objC232.ScaleNo, 0, AlarmNo, Alarm, objC232.AlarmName, "", objC232.MachineType, objC232.LineNO);
                                    break;
                                case SystemEnum.AlarmEnum.ScaleAlarmSix:

                                    ListEcAlarmRecord objC233 = (ListEcAlarmRecord)obj;
                                    DataBase.UpdateAlarmRecord(objC233.ScaleNo, 0, AlarmNo, Alarm, objC233.AlarmName, "", objC233.MachineType, objC233.LineNO);
                                    break;
                                // ScaleAlarmSeven and ScaleAlarmEight write the same fixed
                                // caption. In the record the two types differ only through AlarmNo
                                // and the scale number taken from obj.
                                case SystemEnum.AlarmEnum.ScaleAlarmSeven:
                                    ListEcAlarmRecord objC234 = (ListEcAlarmRecord)obj;
                                    DataBase.UpdateAlarmRecord(objC234.ScaleNo, 0, AlarmNo, Alarm, "分料提示，波峰不释放", "", objC234.MachineType, objC234.LineNO);
                                    break;
                                case SystemEnum.AlarmEnum.ScaleAlarmEight:
                                    ListEcAlarmRecord objC235 = (ListEcAlarmRecord)obj;
                                    DataBase.UpdateAlarmRecord(objC235.ScaleNo, 0, AlarmNo, Alarm, "分料提示，波峰不释放", "", objC235.MachineType, objC235.LineNO);
                                    break;
                                case SystemEnum.AlarmEnum.ScaleAlarmNine:
                                    ListEcAlarmRecord objC236 = (ListEcAlarmRecord)obj;
                                    DataBase.UpdateAlarmRecord(objC236.ScaleNo, 0, AlarmNo, Alarm, objC236.AlarmName, "", objC236.MachineType, objC236.LineNO);
                                    break;
                                case SystemEnum.AlarmEnum.ScaleAlarmTen:
                                    ListEcAlarmRecord objC238 = (ListEcAlarmRecord)obj;
                                    DataBase.UpdateAlarmRecord(objC238.ScaleNo, 0, AlarmNo, Alarm, objC238.AlarmName, "", objC238.MachineType, objC238.LineNO);
                                    break;
                                // Every MachineAlarmSignal case, from One to Fifty, writes only
                                // when AlarmFlag is true, using obj.AlarmName as the caption. With
                                // a false flag these cases do nothing and obj is never cast, so
                                // any value of obj is accepted then.
                                case SystemEnum.AlarmEnum.MachineAlarmSignalOne:

                                    if (AlarmFlag)
                                    {
                                        // With AlarmFlag true, obj must be a ListEcAlarmRecord. A
                                        // null obj casts to null and the next line throws on
                                        // ScaleNo; the catch below logs the error and no record is
                                        // written.
                                        ListEcAlarmRecord objC301 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC301.ScaleNo, 0, AlarmNo, Alarm, objC301.AlarmName, "", objC301.MachineType, objC301.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalTwo:

                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC302 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC302.ScaleNo, 0, AlarmNo, Alarm, objC302.AlarmName, "", objC302.MachineType, objC302.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalThree:

                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC303 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC303.ScaleNo, 0, AlarmNo, Alarm, objC303.AlarmName, "", objC303.MachineType, objC303.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalFour:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC304 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC304.ScaleNo, 0, AlarmNo, Alarm, objC304.AlarmName, "", objC304.MachineType, objC304.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalFive:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC305 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC305.ScaleNo, 0, AlarmNo, Alarm, objC305.AlarmName, "", objC305.MachineType, objC305.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalSix:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC306 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC306.ScaleNo, 0, AlarmNo, Alarm, objC306.AlarmName, "", objC306.MachineType, objC306.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalSeven:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC307 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC307.ScaleNo, 0, AlarmNo, Alarm, objC307.AlarmName, "", objC307.MachineType, objC307.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalEight:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC308 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC308.ScaleNo, 0, AlarmNo, Alarm, objC308.AlarmName, "", objC308.MachineType, objC308.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalNine:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC309 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC309.ScaleNo, 0, AlarmNo, Alarm, objC309.AlarmName, "", objC309.MachineType, objC309.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalTen:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC310 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC310.ScaleNo, 0, AlarmNo, Alarm, objC310.AlarmName, "", objC310.MachineType, objC310.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalEleven:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC311 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC311.ScaleNo, 0, AlarmNo, Alarm, objC311.AlarmName, "", objC311.MachineType, objC311.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalTwelve:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC312 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC312.ScaleNo, 0, AlarmNo, Alarm, objC312.AlarmName, "", objC312.MachineType, objC312.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalThirteen:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC313 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC313.ScaleNo, 0, AlarmNo, Alarm, objC313.AlarmName, "", objC313.MachineType, objC313.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalFourteen:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC314 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC314.ScaleNo, 0, AlarmNo, Alarm, objC314.AlarmName, "", objC314.MachineType, objC314.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalFifteen:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC315 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC315.ScaleNo, 0, AlarmNo, Alarm, objC315.AlarmName, "", objC315.MachineType, objC315.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalSixteen:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC316 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC316.ScaleNo, 0, AlarmNo, Alarm, objC316.AlarmName, "", objC316.MachineType, objC316.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalSeventeen:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC317 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC317.ScaleNo, 0, AlarmNo, Alarm, objC317.AlarmName, "", objC317.MachineType, objC317.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalEighteen:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC318 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC318.ScaleNo, 0, AlarmNo, Alarm, objC318.AlarmName, "", objC318.MachineType, objC318.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalNineteen:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC319 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC319.ScaleNo, 0, AlarmNo, Alarm, objC319.AlarmName, "", objC319.MachineType, objC319.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalTwenty:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC320 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC320.ScaleNo, 0, AlarmNo, Alarm, objC320.AlarmName, "", objC320.MachineType, objC320.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalTwentyOne:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC321 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC321.ScaleNo, 0, AlarmNo, Alarm, objC321.AlarmName, "", objC321.MachineType, objC321.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalTwentyTwo:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC322 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC322.ScaleNo, 0, AlarmNo, Alarm, objC322.AlarmName, "", objC322.MachineType, objC322.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalTwentyThree:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC323 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC323.ScaleNo, 0, AlarmNo, Alarm, objC323.AlarmName, "", objC323.MachineType, objC323.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalTwentyFour:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC324 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC324.ScaleNo, 0, AlarmNo, Alarm, objC324.AlarmName, "", objC324.MachineType, objC324.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalTwentyFive:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC325 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC325.ScaleNo, 0, AlarmNo, Alarm, objC325.AlarmName, "", objC325.MachineType, objC325.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalTwentySix:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC326 = (ListEcAlarmRecord)obj;
                                        // This call matches the other MachineAlarmSignal cases;
                                        // only the argument spacing differs.
                                        DataBase.UpdateAlarmRecord(objC326.ScaleNo, 0, AlarmNo, Alarm, objC326.AlarmName,"", objC326.MachineType, objC326.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalTwentySeven:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC327 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC327.ScaleNo, 0, AlarmNo, Alarm, objC327.AlarmName, "", objC327.MachineType, objC327.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalTwentyEight:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC328 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC328.ScaleNo, 0, AlarmNo, Alarm, objC328.AlarmName, "", objC328.MachineType, objC328.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalTwentyNine:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC329 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC329.ScaleNo, 0, AlarmNo, Alarm, objC329.AlarmName, "", objC329.MachineType, objC329.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalThirty:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC330 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC330.ScaleNo, 0, AlarmNo, Alarm, objC330.AlarmName, "", objC330.MachineType, objC330.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalThirtyOne:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC331 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC331.ScaleNo, 0, AlarmNo, Alarm, objC331.AlarmName, "", objC331.MachineType, objC331.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalThirtyTwo:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC332 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC332.ScaleNo, 0, AlarmNo, Alarm, objC332.AlarmName, "", objC332.MachineType, objC332.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalThirtyThree:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC333 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC333.ScaleNo, 0, AlarmNo, Alarm, objC333.AlarmName, "", objC333.MachineType, objC333.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalThirtyFour:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC334 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC334.ScaleNo, 0, AlarmNo, Alarm, objC334.AlarmName, "", objC334.MachineType, objC334.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalThirtyFive:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC335 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC335.ScaleNo, 0, AlarmNo, Alarm, objC335.AlarmName, "", objC335.MachineType, objC335.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalThirtySix:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC336 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC336.ScaleNo, 0, AlarmNo, Alarm, objC336.AlarmName, "", objC336.MachineType, objC336.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalThirtySeven:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC337 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC337.ScaleNo, 0, AlarmNo, Alarm, objC337.AlarmName, "", objC337.MachineType, objC337.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalThirtyEight:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC338 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC338.ScaleNo, 0, AlarmNo, Alarm, objC338.AlarmName, "", objC338.MachineType, objC338.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalThirtyNine:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC339 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC339.ScaleNo, 0, AlarmNo, Alarm, objC339.AlarmName, "", objC339.MachineType, objC339.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalForty:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC340 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC340.ScaleNo, 0, AlarmNo, Alarm, objC340.AlarmName, "", objC340.MachineType, objC340.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalFortyOne:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC341 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC341.ScaleNo, 0, AlarmNo, Alarm, objC341.AlarmName, "", objC341.MachineType, objC341.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalFortyTwo:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC342 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC342.ScaleNo, 0, AlarmNo, Alarm, objC342.AlarmName, "", objC342.MachineType, objC342.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalFortyThree:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC343 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC343.ScaleNo, 0, AlarmNo, Alarm, objC343.AlarmName, "", objC343.MachineType, objC343.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalFortyFour:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC344 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC344.ScaleNo, 0, AlarmNo, Alarm, objC344.AlarmName, "", objC344.MachineType, objC344.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalFortyFive:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC345 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC345.ScaleNo, 0, AlarmNo, Alarm, objC345.AlarmName, "", objC345.MachineType, objC345.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalFortySix:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC346 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC346.ScaleNo, 0, AlarmNo, Alarm, objC346.AlarmName, "", objC346.MachineType, objC346.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalFortySeven:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC347 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC347.ScaleNo, 0, AlarmNo, Alarm, objC347.AlarmName, "", objC347.MachineType, objC347.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalFortyEight:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC348 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC348.ScaleNo, 0, AlarmNo, Alarm, objC348.AlarmName, "", objC348.MachineType, objC348.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalFortyNine:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC349 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC349.ScaleNo, 0, AlarmNo, Alarm, objC349.AlarmName, "", objC349.MachineType, objC349.LineNO);
                                    }
                                    break;
                                case SystemEnum.AlarmEnum.MachineAlarmSignalFifty:
                                    if (AlarmFlag)
                                    {
                                        ListEcAlarmRecord objC350 = (ListEcAlarmRecord)obj;
                                        DataBase.UpdateAlarmRecord(objC350.ScaleNo, 0, AlarmNo, Alarm, objC350.AlarmName, "", objC350.MachineType, objC350.LineNO);
                                    }
                                    // This is the last listed signal. A new alarm type needs its
                                    // own case above, because the default branch writes nothing.
                                    break;
                                // Unlisted alarm types are silently ignored.
                                default:
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors from the database write, including a failed cast of obj or a
                            // null AlarmKey, are logged here on the worker thread. Because they
                            // are caught here, the RunWorkerCompleted handler receives no error in
                            // its event arguments.
                            Common.Log.GetIns().WriteErrorLog(ex);
                        }
                    };

                    // 申明异步onCompleted
                    bwStartWeighBatch.RunWorkerCompleted += (sender, e) =>
                    {
                        try
                        {

                        }
                        catch (Exception ex)
                        {
                            Common.Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    // The work is queued here. The using block ends right after, while the record
                    // may still be written on a pool thread.
                    bwStartWeighBatch.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                // Only failures in setting up the worker reach this catch. Failures in the
                // database write are logged inside DoWork.
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.TrackingLog);
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public virtual void InitScaleQueue()
        {
            // Both collections are built only from systemSetting, so ScaleNum and
            // EachScaleBucketNum must be set before this runs. A zero or negative product leaves
            // listConduitModels empty, and a ScaleNum of zero or less leaves the queue empty,
            // because the loops then run no times.
            try
            {
                // Both collections are cleared first so that re-running initialisation after a
                // setting change does not append to old entries.
                listConduitModels.Clear();
                // Conduit count is scales times buckets per scale; for 2 scales with 10 buckets
                // each, that is 20 conduits named NO.01 to NO.20. The "00" format pads to two
                // digits only, so conduit 100 becomes "NO.100".
                int TotalBucketNo = systemSetting.ScaleNum * systemSetting.EachScaleBucketNum;
                ConduitModel conduitModel;
                for (int i = 0; i < TotalBucketNo; i++)
                {
                    // A new ConduitModel is created on every pass. Reusing one object would fill
                    // the list with the same reference, and every entry would show the last
                    // conduit's values.
                    conduitModel = new ConduitModel();
                    // ConduitNo, BucketNo and ScaleConduitNo all get the same label, and both
                    // serial numbers get the same 1-based index, so conduit i matches bucket i one
                    // to one across all scales. For i = 0, all three labels read "NO.01" and both
                    // serial numbers are 1.
                    conduitModel.ConduitNo = "NO." + (i + 1).ToString("00");
                    conduitModel.BucketNo = "NO." + (i + 1).ToString("00");
                    conduitModel.ConduitSerialNo = i + 1;
                    // Every conduit built here is assigned to line 1.
                    conduitModel.LineNO = 1;
                    conduitModel.ScaleConduitNo = "NO." + (i + 1).ToString("00");
                    conduitModel.ScaleConduitSerialNo = i + 1;
                    listConduitModels.Add(conduitModel);
                }

                //队列
                QueueWorkBatchs.Clear();
                // The queue gets one idle WorkBatch per scale, so its length always equals
                // ScaleNum after initialisation.
                for (int i = 0; i < systemSetting.ScaleNum; i++)
                {
                    // Only isWeighing is set on a new slot, which marks it free. UpdateEndQueue
                    // later fills a slot from the work order and sets isWeighing to true.
                    WorkBatch queueWorkBatch = new WorkBatch();
                    queueWorkBatch.isWeighing = false;
                    // Enqueue adds at the tail, so the first slot created is at the head. All
                    // slots are alike at this point.
                    QueueWorkBatchs.Enqueue(queueWorkBatch);
                }
            }
            catch (Exception ex)
            {
                // If a failure happens partway through, the lists stay partly built. The error is
                // only logged, and the caller is not told.
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.TrackingLog);
            }
        }
        /// <summary>
        /// Disposes every queued batch in place but keeps the entries, so the queue length per
        /// scale is unchanged. The view is then refreshed to show the cleared state. A null queue
        /// skips both steps.
        /// </summary>
        private void InitQueueDispose()
        {
            try
            {
                // Only null is checked, so an empty queue still runs the schedule refresh.
                if (QueueWorkBatchs != null)
                {
                    for (int i = 0; i < QueueWorkBatchs.Count; i++)
                    {
                        QueueWorkBatchs.ElementAt(i).Dispose();
                    }
                    // The refresh runs once, after every entry is disposed. If any Dispose throws,
                    // the remaining entries are skipped and no refresh takes place.
                    ONRefreshWorkOrderBatchSchedule();
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.TrackingLog);
            }
        }
        /// <summary>
        /// Loads the current work order into the given queue slot. Returns true only when a work
        /// order exists; with none, the slot is left untouched and false is returned. Errors are
        /// logged and return whatever had been set before the failure.
        /// </summary>
        private bool UpdateEndQueue(WorkBatch queueWorkBatch, bool isFirstRun)
        {
            // isFull becomes true only after the whole formula list is copied. If the copy fails,
            // false is returned even though the slot's header fields may already hold the new work
            // order.
            bool isFull = false;
            try
            {
                if (CurrentWorkOrder != null)
                {
                    // The slot's identifiers and batch counters are taken straight from
                    // CurrentWorkOrder and overwrite what an earlier fill left. Nothing is cleared
                    // first, so any WorkBatch field not set below keeps its old value.
                    queueWorkBatch.CurrentBatch = CurrentWorkOrder.CurrentBatch;
                    queueWorkBatch.Batch = CurrentWorkOrder.Batch;
                    queueWorkBatch.FinishBatch = CurrentWorkOrder.FinishBatch;
                    queueWorkBatch.ProductNo = CurrentWorkOrder.ProductNo;
                    queueWorkBatch.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                    queueWorkBatch.FormulaNo = CurrentWorkOrder.FormulaNo;
                    // isEmptyBarrel is reset and isWeighing is set on every fill, so a slot left
                    // idle by InitScaleQueue becomes active here.
                    queueWorkBatch.isEmptyBarrel = false;
                    queueWorkBatch.isWeighing = true;
                    // isComplete is copied from the work order, not reset. A slot filled from an
                    // order already marked complete therefore starts out complete.
                    queueWorkBatch.isComplete = CurrentWorkOrder.isComplete;
                    // Formula lines are copied field by field into new objects. Later edits to the
                    // work order's list therefore do not change a batch that is already queued.
                    queueWorkBatch.listBucketFormulas = new List<FormulaDetailModel>();
                    FormulaDetailModel formulaDetailModel;
                    // If the work order's listBucketFormulas is null, the foreach throws. The
                    // catch logs the error and returns false, and the slot is left with the new,
                    // empty list.
                    foreach (var x in CurrentWorkOrder.listBucketFormulas)
                    {
                        formulaDetailModel = new FormulaDetailModel();
                        // ActualValue is copied along with the set values, so each queued line
                        // starts with whatever the work order's line holds at fill time, not with
                        // zero.
                        formulaDetailModel.ActualValue = x.ActualValue;
                        formulaDetailModel.Batch = x.Batch;
                        formulaDetailModel.BU_Code = x.BU_Code;
                        formulaDetailModel.MaterialNo = x.MaterialNo;
                        formulaDetailModel.BucketNo = x.BucketNo;
                        formulaDetailModel.ConduitNo = x.ConduitNo;
                        formulaDetailModel.ConduitSerialNo = x.ConduitSerialNo;
                        formulaDetailModel.CurrentBatch = x.CurrentBatch;
                        formulaDetailModel.DenseRank = x.DenseRank;
                        formulaDetailModel.IsJump = x.IsJump;
                        formulaDetailModel.LineNo = x.LineNo;
                        formulaDetailModel.StartBatch = x.StartBatch;
                        formulaDetailModel.SetValue = x.SetValue;
                        formulaDetailModel.Speed1 = x.Speed1;
                        formulaDetailModel.Speed2 = x.Speed2;
                        formulaDetailModel.Speed3 = x.Speed3;
                        formulaDetailModel.Drop = x.Drop;
                        formulaDetailModel.Inch = x.Inch;
                        formulaDetailModel.Tolerance = x.Tolerance;
                        formulaDetailModel.UpperLimit = x.UpperLimit;
                        queueWorkBatch.listBucketFormulas.Add(formulaDetailModel);
                    }
                    isFull = true;
                    // Only the first fill marks the work order with state 2 and refreshes the
                    // schedule. Later refills just update the slot.
                    if (isFirstRun)
                    {
                        // UpdateWorkOrderState receives the number 2 exactly as written. The
                        // refresh that follows lets the schedule display the changed order.
                        UpdateWorkOrderState(CurrentWorkOrder.WorkOrderNo, 2);
                        ONRefreshWorkOrderBatchSchedule();
                    }
                    // Listeners hear of every fill, first or not, with the work order's current
                    // batch number.
                    QueueChange(CurrentWorkOrder.WorkOrderNo, CurrentWorkOrder.CurrentBatch);
                }
                // With no current work order, the method reaches this line with isFull still
                // false, and no change event is raised.
                return isFull;
            }
            catch (Exception ex)
            {
                // If the failure came from UpdateWorkOrderState, the schedule refresh or a change
                // handler, isFull is already true. True is then returned, and the slot counts as
                // filled even though the later steps did not finish.
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.TrackingLog);
                return isFull;
            }
        }
        /// <summary>
        /// Raises the queue change to the WorkOrderBatchChange handler if one is attached; with none attached, this
        /// does nothing.
        /// </summary>
        private void QueueChange(string WorkOrderNo, int Batch)
        {
            // The handler runs on the caller's thread. A slow handler therefore delays
            // UpdateEndQueue, and an exception from the handler lands in UpdateEndQueue's catch.
            if (WorkOrderBatchChange != null)
            {
                WorkOrderBatchChange(WorkOrderNo, Batch);
            }
        }

        /// <summary>
        /// Finds one scale's real-time value object on MeasuringRealValue by reflection and passes
        /// it to ONRefreshMeasuringScaleRealValue. A scale can be refreshed only if a public
        /// property with the matching name exists. Any failure, such as a null MeasuringRealValue
        /// making GetType throw, is logged and not passed on.
        /// </summary>
        protected void RefreshMeasuringScaleRealValue(int ScaleNo)
        {
            try
            {
                // GetType returns the runtime type, so a matching property declared on a class
                // derived from MeasuringRealValue is found as well.
                Type type = MeasuringRealValue.GetType();
                PropertyInfo ProperInfo = null;

                // The property name carries the scale number twice; for ScaleNo 3 it is
                // "AnalogScale3RealValue3". If no property has that name, nothing is raised.
                ProperInfo = type.GetProperties().FirstOrDefault((attribute) => { return attribute.Name == "AnalogScale" + ScaleNo.ToString() + "RealValue" + ScaleNo; });
                if (ProperInfo != null)
                {
                    // A null property value casts to null without error and is handed to
                    // ONRefreshMeasuringScaleRealValue as null.
                    var obj = ProperInfo.GetValue(MeasuringRealValue, null);
                    // The property value must be a MeasuringScaleRealValueNotify. Any other type
                    // throws here, and the catch below logs it.
                    MeasuringScaleRealValueNotify MeasuringScaleRealValueNotify = (MeasuringScaleRealValueNotify)obj;
                    ONRefreshMeasuringScaleRealValue(ScaleNo, MeasuringScaleRealValueNotify);
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.TrackingLog);
            }
        }
        /// <summary>
        /// Prints the batch label when printing is enabled and a printer template exists. An error
        /// label follows only if at least one weighing record has a non-zero IsError.
        /// </summary>
        private void PrintBarcode(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {
                // These two checks guard the whole method. With printing turned off or no
                // template, no field is filled, nothing is printed, and the error label is not
                // considered.
                if (systemSetting.PrintBarcode)
                {
                    if (printBarcode != null)
                    {
                        // With no printWords, the template is still printed below, just with none
                        // of its fields filled for this batch.
                        if (printBarcode.printWords != null)
                        {
                            // Only items whose Key matches a case below get new content. Other
                            // items keep whatever Content they already held from an earlier label.
                            foreach (var item in printBarcode.printWords)
                            {
                                // Text holds the caption, which is used as the resource key; Key
                                // decides which value is added after it.
                                var a = item.Text;
                                // Each label caption is looked up as a resource key, so it follows
                                // the current language; if no resource matches, the caption text
                                // itself is printed.
                                var b = Application.Current.TryFindResource(a) == null ? a : Application.Current.TryFindResource(a).ToString();
                                var c = b;
                                switch (item.Key)
                                {
                                    case "WorkCommand":
                                        // Each value is appended straight after the localised
                                        // caption with no separator. A caption "Order:" and order
                                        // number W1 give "Order:W1".
                                        item.Content = c + workOrderCompletionBarcodeModel.WorkOrderNo;
                                        break;
                                    case "Batch":
                                        item.Content = c + workOrderCompletionBarcodeModel.Batch;
                                        break;
                                    case "FormulaName":
                                        item.Content = c + workOrderCompletionBarcodeModel.ProductNo;
                                        break;
                                    case "MaterialPackageWeight":
                                        // Weighing values are summed and multiplied by 1000 for
                                        // grams; for 0.25 and 0.5 the label reads "750 g". A null
                                        // record list prints "0 g".
                                        item.Content = c + (workOrderCompletionBarcodeModel.listWeighingRecordModels == null ? 0 : workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(av => (double)av.WeighingValue) * 1000) + " g";
                                        break;
                                    case "MachineName":
                                        item.Content = c + systemSetting.MachineID;
                                        break;
                                    case "WeighingTime":
                                        // DateTime.Now.ToString uses the current culture's format,
                                        // so the printed layout of the time follows the machine's
                                        // regional settings.
                                        item.Content = c + DateTime.Now.ToString();
                                        break;
                                    case "EffectiveTime":
                                        // The effective time is always seven days after printing.
                                        item.Content = c + DateTime.Now.AddDays(7).ToString();
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        if (printBarcode.printCodes != null)
                        {
                            printBarcode.printCodes.ForEach(c =>
                            {
                            });
                        }
                        // The main label is printed before the error label is considered, so an
                        // error label never appears without its batch label.
                        printBarcode.TSCBarcodePrint();
                        if (workOrderCompletionBarcodeModel.listWeighingRecordModels != null)
                        {
                            // Any record with an IsError other than 0 triggers the error label,
                            // whether the value is positive or negative. One such record is
                            // enough, and the number of flagged records makes no difference.
                            if (workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(err => err.IsError != 0).Count() > 0)
                            {
                                PrintErrorBarcode(workOrderCompletionBarcodeModel);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is logged here. If TSCBarcodePrint throws, the error label is not
                // attempted for this batch.
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.TrackingLog);
            }
        }
        /// <summary>
        /// Fills and prints the error label. All contents are cleared first, so no value from the
        /// previous label can remain on this one. The label is still printed when the record list
        /// is null, showing only the cleared fields.
        /// </summary>
        private void PrintErrorBarcode(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {
                // The settings check and the template check repeat those in PrintBarcode, so this
                // method holds to the same rules when it is called directly.
                if (systemSetting.PrintBarcode)
                {
                    if (printErrorBarcode != null)
                    {
                        if (printErrorBarcode.printWords != null)
                        {
                            printErrorBarcode.printWords.ForEach(c => c.Content = "");
                            if (workOrderCompletionBarcodeModel.listWeighingRecordModels != null)
                            {
                                // Each field is found by Key with FirstOrDefault. A template
                                // missing a key leaves that field blank, and with duplicate keys
                                // only the first match is filled.
                                var nameItem = printErrorBarcode.printWords.Where(name => name.Key == "WorkCommand").FirstOrDefault();
                                if (nameItem != null)
                                {
                                    var a = nameItem.Text;
                                    // Unlike PrintBarcode, these captions come straight from Text
                                    // with no resource lookup, so they do not change with the
                                    // language.
                                    nameItem.Content = a + workOrderCompletionBarcodeModel.WorkOrderNo;
                                }
                                nameItem = printErrorBarcode.printWords.Where(name => name.Key == "Batch").FirstOrDefault();
                                if (nameItem != null)
                                {
                                    var a = nameItem.Text;
                                    nameItem.Content = a + workOrderCompletionBarcodeModel.Batch;
                                }
                                nameItem = printErrorBarcode.printWords.Where(name => name.Key == "RowError").FirstOrDefault();
                                if (nameItem != null)
                                {
                                    // The row-error field uses the first record with PrintError 1,
                                    // shown with AlarmStation in grams. If there is none, the
                                    // field stays blank.
                                    var model = workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(pe => pe.PrintError == 1).FirstOrDefault();
                                    if (model != null)
                                    {

                                        // The station text and the grams are joined with no
                                        // separator. For example, AlarmStation "S1" and a weight
                                        // of 0.25 give "S1250 g".
                                        nameItem.Content = workOrderCompletionBarcodeModel.AlarmStation + (double)(model.WeighingValue * 1000) + " g";
                                    }
                                }

                                // Records with PrintError 2 fill a grid in channel order: columns
                                // 1 to 3 go to "station{column}name{row}", and the fourth goes to
                                // "extra{row}". Then the next row starts.
                                int row = 1, column = 1;
                                // Records are taken in ascending ChannelNo_Sort, so the grid fills
                                // from the lowest channel. Records whose PrintError is not 2 are
                                // skipped and take no cell, so gaps never appear between filled
                                // cells.
                                foreach (var x in workOrderCompletionBarcodeModel.listWeighingRecordModels.OrderBy(cns => cns.ChannelNo_Sort))
                                {
                                    if (x.PrintError == 2)
                                    {
                                        switch (row)
                                        {
                                            case 1:
                                            case 2:
                                            case 3:
                                            case 4:
                                            case 5:
                                                // Four records fill a row and at most five rows are
                                                // used, so at most 20 records appear. For example,
                                                // the sixth record lands in row 2, column 2, key
                                                // "station2name2". Records past the twentieth are
                                                // left off the label.
                                                switch (column)
                                                {
                                                    case 1:
                                                    case 2:
                                                    case 3:
                                                        nameItem = printErrorBarcode.printWords.Where(name => name.Key == "station" + column + "name" + row).FirstOrDefault();
                                                        if (nameItem != null)
                                                        {
                                                            // Values print in grams with the channel in
                                                            // brackets; 0.012 on channel 7 gives "[7]12 g".
                                                            nameItem.Content = "[" + x.ChannelNo_Sort + "]" + (double)(x.WeighingValue * 1000) + " g";
                                                        }
                                                        // column moves on whether or not a matching template
                                                        // item was found. A missing key still uses up its
                                                        // cell, so later records keep their fixed positions.
                                                        column++;
                                                        break;
                                                    case 4:
                                                        nameItem = printErrorBarcode.printWords.Where(name => name.Key == "extra" + row).FirstOrDefault();
                                                        if (nameItem != null)
                                                        {
                                                            nameItem.Content = "[" + x.ChannelNo_Sort + "]" + (double)(x.WeighingValue * 1000) + " g";
                                                        }
                                                        // After the fourth cell, the column resets and the
                                                        // row advances. For example, the fourth record goes
                                                        // to "extra1" and the fifth to "station1name2".
                                                        column = 1;
                                                        row++;
                                                        break;
                                                }
                                                break;
                                        }
                                    }
                                    else
                                    {

                                    }
                                }
                            }
                        }
                        // Printing happens even when printWords is null. In that case the template
                        // is printed with whatever it already holds.
                        printErrorBarcode.TSCBarcodePrint();
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.TrackingLog);
            }
        }
        /// <summary>
        /// Switches the controller between automatic and manual. From IDLE it writes false; from
        /// MANUAL it writes true. Any other state writes nothing.
        /// </summary>
        public void AutoManualMode()
        {
            // Exceptions from a driver call are logged here, and the caller is not told whether
            // the switch was sent.
            try
            {
                // MState is not changed here; this method only sends the command to the
                // controller. The value written depends only on the state read at the time of the
                // call.
                if (MState == SystemEnum.RunningState.IDLE)
                {
                    // CommType selects the controller driver: 0, 1 or 2. Any other value, or a
                    // null driver, sends nothing.
                    if (systemSetting.CommType == 0)
                    {
                        if (velrinixScale != null)
                        {
                            velrinixScale.AutoManual(false);
                        }
                    }
                    else if (systemSetting.CommType == 1)
                    {
                        if (opcScale != null)
                        {
                            opcScale.Auto_Maunal(false);
                        }
                    }
                    else if (systemSetting.CommType == 2)
                    {
                        if (subScale != null)
                        {
                            subScale.Auto_Maunal(false);
                        }
                    }
                }
                else if (MState == SystemEnum.RunningState.MANUAL)
                {
                    if (systemSetting.CommType == 0)
                    {
                        if (velrinixScale != null)
                        {
                            velrinixScale.AutoManual(true);
                        }
                    }
                    else if (systemSetting.CommType == 1)
                    {
                        if (opcScale != null)
                        {
                            opcScale.Auto_Maunal(true);
                        }
                    }
                    else if (systemSetting.CommType == 2)
                    {
                        if (subScale != null)
                        {
                            subScale.Auto_Maunal(true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.TrackingLog);
            }
        }
        /// <summary>
        /// The run button title is rebuilt from the running state because its text is a language
        /// resource. FindResource throws on a missing key, and the catch below logs it.
        /// </summary>
        public void ChangeLanguage(string Language)
        {
            try
            {
                // The switch reads runningState. A state not listed here leaves the button title
                // unchanged.
                switch (runningState)
                {
                    case SystemEnum.RunningState.IDLE:
                        RunButtonAttribute.TitleName = Application.Current.FindResource("W0510").ToString();
                        break;
                    case SystemEnum.RunningState.Ready:
                        RunButtonAttribute.TitleName = Application.Current.FindResource("W0511").ToString();
                        break;
                    case SystemEnum.RunningState.RUNNING:
                        RunButtonAttribute.TitleName = Application.Current.FindResource("W0512").ToString();
                        break;
                    case SystemEnum.RunningState.Pause:
                        RunButtonAttribute.TitleName = Application.Current.FindResource("W0513").ToString();
                        break;
                    case SystemEnum.RunningState.MANUAL:
                        RunButtonAttribute.TitleName = Application.Current.FindResource("W0515").ToString();
                        break;
                    case SystemEnum.RunningState.Error:
                        // Error maps to W0514 and MANUAL to W0515, so the key numbers do not
                        // follow the order of the cases.
                        RunButtonAttribute.TitleName = Application.Current.FindResource("W0514").ToString();
                        break;
                    default:
                        break;
                }
                // Alarm texts are refreshed as well, so they follow the new language.
                if (Alarm != null)
                {
                    // If a title lookup throws, control jumps to the catch before this line, so
                    // the alarm texts are not refreshed either.
                    Alarm.AlarmChange();
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.TrackingLog);
            }
        }
        /// <summary>
        /// Records finished-batch progress for the current work order. Only the last queued batch
        /// is updated, and only if it belongs to the same order. Returns false when there is no
        /// current order, the number differs, or anything throws.
        /// </summary>
        public virtual bool UpdateWorkOrderBatch(string strWorkOrderNO, int Batch, bool isComplete)
        {
            try
            {
                if (CurrentWorkOrder != null)
                {
                    // The comparison is an exact, case-sensitive string match. An order number
                    // that differs only in case returns false and updates nothing.
                    if (CurrentWorkOrder.WorkOrderNo == strWorkOrderNO)
                    {
                        // The work order is updated even when the last queue slot belongs to
                        // another order. In that case the order and the queue hold different
                        // FinishBatch values.
                        CurrentWorkOrder.FinishBatch = Batch;
                        CurrentWorkOrder.isComplete = isComplete;
                        // Only the newest slot, at the tail of the queue, is checked; earlier
                        // slots that hold the same order keep their old FinishBatch. An empty
                        // queue gives null here, the slot update is skipped, and true is still
                        // returned.
                        WorkBatch queueWorkBatch = QueueWorkBatchs.LastOrDefault();
                        if (queueWorkBatch != null)
                        {
                            if (queueWorkBatch.WorkOrderNo == strWorkOrderNO)
                            {
                                queueWorkBatch.FinishBatch = Batch;
                                queueWorkBatch.isComplete = isComplete;
                            }
                        }
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch (Exception)
            {
                // Nothing is logged here, so a false caused by an exception looks the same to the
                // caller as a mismatched order.
                return false;
            }
        }
        /// <summary>
        /// 临时修改参数
        /// </summary>
        public void UpdateWorkOrderParameter(string WorkOrderNo)
        {
            try
            {
                // A null CurrentWorkOrder makes this check throw. The catch logs the error, and no
                // flag is set.
                if (CurrentWorkOrder.WorkOrderNo != "")
                {
                    // The flag only marks the current order. Nothing in this method changes the
                    // formula or clears the flag again.
                    CurrentWorkOrder.isUpdateFormula = true;
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.TrackingLog);
            }
        }
        /// <summary>
        /// 复位系统Bool
        /// </summary>
        private void ResetSystemBool()
        {
            try
            {
                // For CommType 0, velrinixScale is disposed but the field keeps its reference.
                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.Dispose();
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    if (opcScale != null)
                    {
                    }
                }
                else if (systemSetting.CommType == 2)
                {
                    if (subScale != null)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.TrackingLog);
            }
        }
        /// <summary>
        /// 断开所有opc连接
        /// </summary>
        public void DisConnectServer()
        {
            // Any exception from closing the connections is logged and not passed on.
            try
            {
                // This call goes to OPCSystemSetting whatever CommType is set to, unlike the
                // driver calls elsewhere, which branch on it.
                OPCSystemSetting.DisConnectServer();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex);
            }
        }



        /// <summary>
        /// 开始按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStart_Click(object sender, RoutedEventArgs e)
        {

            // Exceptions from GetWorkOrder, the driver calls or the manual dialog are all logged
            // here, and the click handler then returns normally.
            try
            {
                // The start button acts on the current running state. IDLE starts a run, RUNNING
                // pauses, Pause resumes, and MANUAL opens the manual-mode dialog. Ready and Error
                // ignore the click.
                switch (runningState)
                {
                    case SystemEnum.RunningState.IDLE:
                        // Barcode notifications from the previous run are cleared before a new
                        // work order is fetched.
                        BarcodeNotify.Dispose();
                        // The state changes and the controller is started only if a work order is
                        // obtained. Otherwise the machine stays IDLE.
                        if (GetWorkOrder())
                        {


                            // The state is set to Ready before SystemRun is sent, so a second
                            // click during start-up is ignored by the Ready case.
                            MState = SystemEnum.RunningState.Ready;

                            // After MState becomes Ready, the run command is sent only if the
                            // object for the current CommType exists. With a null object or an
                            // unknown CommType, the state stays Ready and no command goes out.
                            if (systemSetting.CommType == 0)
                            {
                                if (velrinixScale != null)
                                {
                                    // In this handler, SystemRun is sent only from IDLE, after a
                                    // work order has been obtained.
                                    velrinixScale.SystemRun();
                                }
                            }
                            else if (systemSetting.CommType == 1)
                            {
                                if (opcScale != null)
                                {
                                    opcScale.SystemRun();
                                }
                            }
                            else if (systemSetting.CommType == 2)
                            {
                                if (subScale != null)
                                {
                                    subScale.SystemRun();
                                }
                            }
                        }
                        break;
                    case SystemEnum.RunningState.Ready:
                        break;
                    case SystemEnum.RunningState.RUNNING:
                        // Pause(true) is sent while running and Pause(false) while paused.
                        // runningState is not changed in this handler.
                        if (systemSetting.CommType == 0)
                        {
                            if (velrinixScale != null)
                            {
                                velrinixScale.Pause(true);
                            }
                        }
                        else if (systemSetting.CommType == 1)
                        {
                            if (opcScale != null)
                            {
                                opcScale.Pause(true);
                            }
                        }
                        else if (systemSetting.CommType == 2)
                        {
                            if (subScale != null)
                            {
                                subScale.Pause(true);
                            }
                        }
                        break;
                    case SystemEnum.RunningState.Pause:
                        if (systemSetting.CommType == 0)
                        {
                            if (velrinixScale != null)
                            {
                                velrinixScale.Pause(false);
                            }
                        }
                        else if (systemSetting.CommType == 1)
                        {
                            if (opcScale != null)
                            {
                                opcScale.Pause(false);
                            }
                        }
                        else if (systemSetting.CommType == 2)
                        {
                            if (subScale != null)
                            {
                                subScale.Pause(false);
                            }
                        }
                        break;
                    case SystemEnum.RunningState.MANUAL:
                        // A new dialog with its own handlers is built on every click, so no
                        // handler from an earlier window stays attached to this one.
                        winManualMode = new ManualMode(MachineParametersNotify, MeasuringRealValue, systemSetting);
                        // The handlers are attached before ShowDialog, so events the window raises
                        // while open reach this control.
                        winManualMode.FormulaToChoose += new ManualMode.ButtonActionEventArgs(winManualMode_FormulaToChoose);
                        winManualMode.ParameterSave += new ManualMode.ParameterSaveActionEventArgs(winManualMode_ParameterSave);
                        winManualMode.MeasurementStart += new ManualMode.ButtonActionEventArgs(winManualMode_MeasurementStart);
                        winManualMode.StopWeighing += new ManualMode.ButtonActionEventArgs(winManualMode_StopWeighing);
                        winManualMode.PlatformUpDown += new ManualMode.ButtonActionEventArgs(winManualMode_PlatformUpDown);
                        winManualMode.ConveyorJog += new ManualMode.ButtonActionEventArgs(winManualMode_ConveyorJog);
                        // ShowDialog blocks this handler until the manual window closes.
                        winManualMode.ShowDialog();
                        // winManualMode still refers to the closed window after ShowDialog
                        // returns. The signal-complete handler uses this field to set button
                        // states.
                        break;
                    case SystemEnum.RunningState.Error:
                        break;
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.TrackingLog);
            }

        }




        /// <summary>
        /// Called when a manual signal write finishes; the result is logged first. A write of true
        /// usually starts a countdown: 3000 ms for formula download and 2000 ms for the lift,
        /// conveyor and stop signals.
        /// </summary>
        private void Scale_ManualMeasuringSignalWriteComplete(bool value, SystemEnum.ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                // A new list replaces the shared arrLog field on each call, so only this message
                // is written by the log call below.
                arrLog = new ArrayList();
                // The message records the signal's enum name and the written value, for example
                // DownloadManualFormulaSignal with True.
                arrLog.Add(string.Format("{0}信号写入{1}成功", ManualMeasuringSignal.ToString(), value));
                Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.OperationLog, Common.TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.ManualMeasuring));
                // Each case acts only on its own signal. A true write mostly starts a countdown,
                // and a false write either updates the manual window or does nothing, depending on
                // the signal.
                switch (ManualMeasuringSignal)
                {
                    case SystemEnum.ManualMeasuringSignal.DownloadManualFormulaSignal:
                        if (value)
                        {
                            ManualMeasuringSignalCountdown(3000, SystemEnum.ManualMeasuringSignal.DownloadManualFormulaSignal);
                        }
                        else
                        {
                            // A false write of the formula signal sets the formula-write button
                            // state to false, if the window is open.
                            if (winManualMode != null)
                            {
                                winManualMode.FormulaWriteButtonState(false);
                            }
                        }
                        break;
                    case SystemEnum.ManualMeasuringSignal.MachineUpAndDown:
                        if (value)
                        {
                            ManualMeasuringSignalCountdown(2000, SystemEnum.ManualMeasuringSignal.MachineUpAndDown);
                        }
                        else
                        {

                        }
                        break;
                    case SystemEnum.ManualMeasuringSignal.ManualMobileChainConveyor:
                        if (value)
                        {
                            ManualMeasuringSignalCountdown(2000, SystemEnum.ManualMeasuringSignal.ManualMobileChainConveyor);
                        }
                        else
                        {

                        }
                        break;
                    case SystemEnum.ManualMeasuringSignal.StartTheManualMeasurement:
                        if (value)
                        {
                            // Starting a measurement sets the weighing button state directly,
                            // without a countdown.
                            winManualMode.WeighingButtonState(true);
                        }
                        else
                        {

                        }
                        break;
                    case SystemEnum.ManualMeasuringSignal.ManualStopWeighing:
                        if (value)
                        {
                            // For the stop signal, a true write only starts the countdown. The
                            // button reset and MeasurementStart(false) run when a false write is
                            // reported.
                            ManualMeasuringSignalCountdown(2000, SystemEnum.ManualMeasuringSignal.ManualStopWeighing);
                        }
                        else
                        {
                            // When the stop signal returns false, the weighing button is reset and
                            // the measurement is marked as stopped.
                            winManualMode.WeighingButtonState(false);
                            // The button is reset before MeasurementStart(false) runs, so the
                            // window shows the stopped state even if MeasurementStart throws.
                            MeasurementStart(false);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.TrackingLog);
            }
        }

        /// <summary>
        /// Logs the button press before sending the conveyor run signal.
        /// </summary>
        private void winManualMode_ConveyorJog(object obj)
        {
            // There is no try here. A failure while logging propagates to the ManualMode event
            // that raised this handler, and the signal is not sent.
            arrLog = new ArrayList();
            arrLog.Add("按下链运机运转按钮");
            Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.OperationLog, Common.TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.ManualMeasuring));
            // The button always sends true. ConveyorJogStop passes its value to the driver
            // unchanged, so false can be sent through the same method.
            ConveyorJogStop(true);
        }

        /// <summary>
        /// 链运机Jog
        /// </summary>
        /// <param name="Value"></param>
        private void ConveyorJogStop(bool Value)
        {
            try
            {
                // This uses the same CommType dispatch as the start button. The write goes to the
                // object for 0, 1 or 2 only if it exists; any other CommType sends nothing and
                // raises no error.
                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.ManualMeasuringSignalWrite(Value, SystemEnum.ManualMeasuringSignal.ManualMobileChainConveyor);
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    if (opcScale != null)
                    {
                        opcScale.ManualMeasuringSignalWrite(Value, SystemEnum.ManualMeasuringSignal.ManualMobileChainConveyor);
                    }
                }
                else if (systemSetting.CommType == 2)
                {
                    if (subScale != null)
                    {
                        subScale.ManualMeasuringSignalWrite(Value, SystemEnum.ManualMeasuringSignal.ManualMobileChainConveyor);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.TrackingLog);
            }

        }

        /// <summary>
        /// Logs the button press before sending the lift signal.
        /// </summary>
        private void winManualMode_PlatformUpDown(object obj)
        {
            arrLog = new ArrayList();
            arrLog.Add("按下机台上升下降按钮");
            Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.OperationLog, Common.TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.ManualMeasuring));
            // The press is logged before the signal, so it is recorded even if the write then
            // fails.
            PlatformUpDown(true);
        }

        /// <summary>
        /// 机台上升下降
        /// </summary>
        /// <param name="Value"></param>
        private void PlatformUpDown(bool Value)
        {
            // A failure inside the driver call is logged here and does not reach the manual window
            // that raised the event.
            try
            {
                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.ManualMeasuringSignalWrite(true, SystemEnum.ManualMeasuringSignal.MachineUpAndDown);
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    if (opcScale != null)
                    {
                        opcScale.ManualMeasuringSignalWrite(true, SystemEnum.ManualMeasuringSignal.MachineUpAndDown);
                    }
                }
                else if (systemSetting.CommType == 2)
                {
                    if (subScale != null)
                    {
                        subScale.ManualMeasuringSignalWrite(true, SystemEnum.ManualMeasuringSignal.MachineUpAndDown);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.TrackingLog);
            }

        }

    }
}
