/*
 * Handles the callbacks raised by the scale links and turns them into screen updates and further
 * PLC requests. systemSetting.CommType picks which of the link objects (velrinixScale, opcScale or
 * subScale) each step talks to, and a missing link object makes the step do nothing. Real-time
 * batches of address text are matched against configured point lists and become dictionaries keyed
 * by client handle, which go to the weight, handshake, measurement and alarm handlers. Recipe
 * download and data upload run as chains of handshake steps: each completion handler writes a
 * readme log entry and issues the next request on the selected link. The handlers share the arrLog
 * field, listDataUpLoads, CurrentWorkOrder and MState, and most of them catch exceptions and write
 * them to the error log instead of letting them escape.
 */
#region 引用命名空间

using CustomScale.Business.Common.SystemManage.SystemEnum;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using CustomScale.Business.PropertyUI;
using System;
using CustomScale.Business.Common.SystemManage.SystemClass;
using DeviceService.Device;
using OPCDeviceService.Device;
using CustomScale.Business.CustomScale;
using CustomScale.Business.CustomModel;
using CustomScale.Business.Common;
using CustomScale.Business.SystemConfig;
#endregion

namespace CustomScale
{
    public partial class CustomTemplateCopy : Control
    {
        #region PLC通讯相关

        /// <summary>
        /// 实时数据
        /// </summary>
        /// <param name="moreDeviceValue"></param>
        private void Scale_RealTimeValue(List<DeviceService.Device.Device> moreDeviceValue)
        {

            // The outer try only catches what the per-title blocks do not, such as a failure while
            // walking the device list itself.
            try
            {
                // These three locals are shared by every title branch and are set again before
                // each use, so no value carries over from one device entry or address to the next.
                Dictionary<int, double> dicValue;
                string IO_Address = "";
                // dv always holds the configured point being compared, not the reporting device
                // from the incoming list.
                DeviceService.Device.Device dv;
                // One message can carry several titles. Each title is handled in its own try
                // block, so a bad value under one title does not stop the others from being
                // processed.
                foreach (DeviceService.Device.Device _Device in moreDeviceValue)
                {
                    // Devices without any address values are ignored. The switch below is
                    // therefore never reached with a null dictionary.
                    if (_Device.AddressValue != null)
                    {
                        // The title picks the configured point group that the reported address
                        // keys are matched against: gScaleValue, gHandshake, gMeasurement or
                        // gAlarm. The comparison is an exact, case-sensitive string match.
                        switch (_Device.Title)
                        {
                            case "ScaleValue":
                                #region 实时重量

                                try
                                {
                                    // A new dictionary is made for each device entry, so two
                                    // entries titled ScaleValue in one list raise two separate
                                    // weight events.
                                    dicValue = new Dictionary<int, double>();
                                    // Each address reported in this batch is matched to at most
                                    // one configured weight point; after the first match the inner
                                    // loop stops, so a second point on the same address is not
                                    // filled.
                                    if (velrinixScale != null && velrinixScale.gScaleValue != null && velrinixScale.gScaleValue.listDevices != null && velrinixScale.gScaleValue.listDevices.Count > 0)
                                    {
                                        // Matching is a nested scan: every reported address is
                                        // checked against every configured point, so the work
                                        // grows with reported addresses times configured points.
                                        foreach (var item in _Device.AddressValue.Keys)
                                        {
                                            IO_Address = item;
                                            foreach (var device in velrinixScale.gScaleValue.listDevices)
                                            {
                                                dv = device;
                                                // The address comparison is ordinal string equality.
                                                // Text that differs only in letter case or spacing
                                                // does not match and is silently left out of the
                                                // dictionary.
                                                if (dv.IO_Address == IO_Address)
                                                {
                                                    // The check prevents a duplicate key exception when
                                                    // two addresses resolve to the same client handle;
                                                    // the first address seen wins.
                                                    if (!dicValue.ContainsKey(dv.ClientHandle))
                                                    {
                                                        // The raw register text is scaled by the point's
                                                        // decimal digits, e.g. "12345" with DecimalDigit 2
                                                        // gives 123.45. double.Parse throws on empty or
                                                        // non-numeric text; the catch below then drops the
                                                        // whole batch for this title.
                                                        dicValue.Add(dv.ClientHandle, double.Parse(_Device.AddressValue[IO_Address]) / Math.Pow(10, dv.DecimalDigit));
                                                        // break leaves only the inner loop over configured
                                                        // points; the outer loop goes on to the next
                                                        // reported address.
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        // The dictionary is raised even when no address matched,
                                        // so listeners can receive an empty set. Line number 1 is
                                        // passed because this control drives a single line.
                                        OnScaleValueRealTime(1, dicValue);
                                    }
                                }
                                catch (Exception exception)
                                {
                                    // When an exception is logged here, OnScaleValueRealTime is
                                    // not raised for this entry. Later device entries in the same
                                    // list are still processed, because the catch sits inside the
                                    // loop.
                                    Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
                                }

                                #endregion

                                break;
                            case "Handshake":
                                #region PLC握手

                                try
                                {
                                    // dicValue2 maps each handshake point's client handle to its
                                    // on or off state, using the same matching rules as the weight
                                    // branch.
                                    Dictionary<int, bool> dicValue2 = new Dictionary<int, bool>();
                                    // This block is skipped when no handshake points are
                                    // configured, and no handshake event is raised for that batch.
                                    if (velrinixScale != null && velrinixScale.gHandshake != null && velrinixScale.gHandshake.listDevices != null && velrinixScale.gHandshake.listDevices.Count > 0)
                                    {
                                        // The same address-by-point nested scan as the weight
                                        // branch, run against the handshake point list.
                                        foreach (var item in _Device.AddressValue.Keys)
                                        {
                                            IO_Address = item;
                                            foreach (var device in velrinixScale.gHandshake.listDevices)
                                            {
                                                dv = device;
                                                if (dv.IO_Address == IO_Address)
                                                {
                                                    if (!dicValue2.ContainsKey(dv.ClientHandle))
                                                    {
                                                        // Only the exact string "1" counts as on; "0",
                                                        // "true" or any other text is read as off.
                                                        dicValue2.Add(dv.ClientHandle, _Device.AddressValue[IO_Address] == "1" ? true : false);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        // Unlike the weight and measurement handlers,
                                        // HandshakeRealTime takes no line number, only the
                                        // dictionary.
                                        HandshakeRealTime(dicValue2);
                                    }

                                }
                                catch (Exception exception)
                                {
                                    Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
                                }

                                #endregion
                                break;
                            case "Measurement":
                                #region 计量启停标志

                                try
                                {
                                    // dicValue3 collects the start/stop flags of the measurement
                                    // points, keyed by client handle.
                                    Dictionary<int, bool> dicValue3 = new Dictionary<int, bool>();
                                    // When no measurement points are configured, nothing is raised
                                    // for this batch, in the same way as the handshake branch.
                                    if (velrinixScale != null && velrinixScale.gMeasurement != null && velrinixScale.gMeasurement.listDevices != null && velrinixScale.gMeasurement.listDevices.Count > 0)
                                    {
                                        foreach (var item in _Device.AddressValue.Keys)
                                        {
                                            IO_Address = item;
                                            foreach (var device in velrinixScale.gMeasurement.listDevices)
                                            {
                                                dv = device;
                                                if (dv.IO_Address == IO_Address)
                                                {
                                                    if (!dicValue3.ContainsKey(dv.ClientHandle))
                                                    {
                                                        // Same "1"-means-on rule as the handshake points.
                                                        // The meter start/stop flags are raised for line 1.
                                                        dicValue3.Add(dv.ClientHandle, _Device.AddressValue[IO_Address] == "1" ? true : false);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        OnMeasurementRealTime(1, dicValue3);
                                    }

                                }
                                catch (Exception exception)
                                {
                                    Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
                                }

                                #endregion
                                break;
                            case "Alarm":
                                #region 报警
                                try
                                {
                                    // dicValue4 collects the alarm states keyed by client handle;
                                    // addresses that match no alarm point are left out.
                                    Dictionary<int, bool> dicValue4 = new Dictionary<int, bool>();
                                    // An empty or missing alarm point list skips the branch, so
                                    // AlarmRealTime is not called for that batch.
                                    if (velrinixScale != null && velrinixScale.gAlarm != null && velrinixScale.gAlarm.listDevices != null && velrinixScale.gAlarm.listDevices.Count > 0)
                                    {
                                        foreach (var item in _Device.AddressValue.Keys)
                                        {
                                            IO_Address = item;
                                            foreach (var device in velrinixScale.gAlarm.listDevices)
                                            {
                                                dv = device;
                                                if (dv.IO_Address == IO_Address)
                                                {
                                                    if (!dicValue4.ContainsKey(dv.ClientHandle))
                                                    {
                                                        // Same "1"-means-on rule for the alarm points. Only
                                                        // points listed under gAlarm are reported.
                                                        dicValue4.Add(dv.ClientHandle, _Device.AddressValue[IO_Address] == "1" ? true : false);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        // The dictionary can be empty if none of the reported
                                        // addresses are alarm points; it is still passed on in
                                        // that case.
                                        AlarmRealTime(dicValue4);
                                    }

                                }
                                catch (Exception exception)
                                {
                                    // A failure here affects only the alarm dictionary of this
                                    // device entry; earlier titles in the same list have already
                                    // been raised.
                                    Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
                                }
                                #endregion
                                break;
                            // Titles that are not listed above are ignored without any log entry.
                            default:
                                break;

                        }
                    }
                }
            }

            catch (Exception exception)
            {

                // A null device list makes the foreach throw before any entry is read, and that
                // exception ends up here. An exception in the loop outside the inner try blocks
                // also ends up here and stops the remaining entries.
                Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
            }
        }

        /// <summary>
        /// 实时重量值 Opc
        /// </summary>
        /// <param name="dicValue"></param>
        private void opcScale_ScaleRealTimeValue(Dictionary<int, double> dicValue)
        {
            // The OPC link already delivers scaled weights keyed by client handle, so they are
            // passed on without the decimal conversion done for the direct link.
            this.OnScaleValueRealTime(1, dicValue);
        }
        /// <summary>
        /// 实时信号
        /// </summary>
        /// <param name="RealTimeTag"></param>
        /// <param name="dicValue"></param>
        private void opcScale_RealTimeValue(string RealTimeTag, Dictionary<int, bool> dicValue)
        {
            // The OPC real-time callback has no address matching: the link hands over dictionaries
            // already keyed by client handle, and this method only routes them by tag.
            try
            {
                // The tags must match the titles used by the direct link, so the same screen
                // handlers serve both links. Unknown tags are dropped.
                switch (RealTimeTag)
                {
                    // OPC handshake values go to the same HandshakeRealTime used by the direct
                    // link, so the screen cannot tell which link they came from.
                    case "Handshake":
                        HandshakeRealTime(dicValue);
                        break;

                    case "Measurement":
                        OnMeasurementRealTime(1, dicValue);
                        break;
                    case "Alarm":
                        AlarmRealTime(dicValue);
                        break;
                    // ScaleValue is not a tag here, because OPC weights arrive through
                    // opcScale_ScaleRealTimeValue instead.
                    default:
                        break;
                }
            }
            catch (Exception exception)
            {
                Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
            }
        }

        /// <summary>
        /// 下载配方事件
        /// </summary>
        private void Scale_FormulaReceiveONComplete()
        {
            // Runs once the PC side of the recipe download signal has been written as true, and
            // chooses between writing the recipe and going straight to closing the handshake.
            try
            {
                // arrLog is a shared field that is replaced with a new list for each log entry, so
                // adding lines for the next entry never changes a list that was already handed to
                // the logger.
                arrLog = new ArrayList();
                arrLog.Add("PC 配方下载信号写入 True 成功");
                // The log file name is the line number followed by the log type description. The
                // direct link (CommType 0) takes its line number from deviceService, and the other
                // links take it from DeviceSeviceChannel.
                Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.ReadmeLog, (systemSetting.CommType == 0 ? deviceService.LineNo : DeviceSeviceChannel.LineNo) + Common.TypeHelper.GetIns().GetDescription(CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum.FormulaDownload));
                //PC 配方下载信号写入 True 成功后，判断设备是否需要下载配方，
                //工单计量状态为WaitDownLoadFormula，允许下载配方
                if (CurrentWorkOrder != null)
                {
                        // A recipe is written only while the work order is waiting for one. In any
                        // other state the handshake is closed by reading the PLC request flag, so
                        // the PLC is never left waiting.
                        if (CurrentWorkOrder.WorkOrderMeasuring == WorkOrderMeasuring.WaitDownLoadFormula)
                        {
                            // Before the write, the work order number and its current batch are
                            // logged, so each recipe download in the log can be traced to a batch.
                            arrLog = new ArrayList();
                            arrLog.Add("当前需要下载配方，开始写入配方");
                            arrLog.Add(string.Format("工单号{0},批次号{1}", CurrentWorkOrder.WorkOrderNo, CurrentWorkOrder.CurrentBatch));
                            Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.ReadmeLog, (systemSetting.CommType == 0 ? deviceService.LineNo : DeviceSeviceChannel.LineNo) + Common.TypeHelper.GetIns().GetDescription(CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum.FormulaDownload));
                            // CommType selects the link: 0 direct, 1 OPC, 2 Modbus. Any other
                            // value sends nothing, and the PLC handshake then stays open.
                            if (systemSetting.CommType == 0)
                            {
                                // A null link object means nothing is written and no completion
                                // callback follows, so the chain stops here.
                                if (velrinixScale != null)
                                {
                                    // Only bucket formulas for line 1 are written. The second
                                    // argument is 0, which differs from the manual write path, and
                                    // completion comes back through FormulaAutoWriteComplete.
                                    velrinixScale.FormulaWrite(CurrentWorkOrder.listBucketFormulas.Where(s => s.LineNO == 1).ToList(), 0);
                                }
                            }
                            else if (systemSetting.CommType == 1)
                            {
                                if (opcScale != null)
                                {
                                    // The same line-1 filter applies on the OPC link. A null
                                    // listBucketFormulas makes Where throw ArgumentNullException,
                                    // which the outer catch logs.
                                    opcScale.FormulaWrite(CurrentWorkOrder.listBucketFormulas.Where(s => s.LineNO == 1).ToList(), 0);
                                }
                            }
                            else if (systemSetting.CommType == 2)
                            {
                                if (subScale != null)
                                {
                                    // The third link gets the same filtered list and the same 0
                                    // argument as the other two.
                                    subScale.FormulaWrite(CurrentWorkOrder.listBucketFormulas.Where(s => s.LineNO == 1).ToList(), 0);
                                }
                            }
                        }
                        else
                        {
                            // This branch handles a work order that exists but is not waiting for
                            // a recipe. It skips the write and goes straight to the request-off
                            // read that the automatic write path also ends with.
                            arrLog = new ArrayList();
                            arrLog.Add("当前不需要下载配方,开始获取配方下载 PLC Request OFF");
                            Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.ReadmeLog, (systemSetting.CommType == 0 ? deviceService.LineNo : DeviceSeviceChannel.LineNo) + Common.TypeHelper.GetIns().GetDescription(CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum.FormulaDownload));
                            if (systemSetting.CommType == 0)
                            {
                                if (velrinixScale != null)
                                {
                                    // The same request read that Scale_FormulaAutoWriteComplete
                                    // issues, so the written and not-written paths meet at the
                                    // same next step.
                                    velrinixScale.GetFormulaPLCRepuest();
                                }
                            }
                            else if (systemSetting.CommType == 1)
                            {
                                if (opcScale != null)
                                {
                                    opcScale.GetFormulaPLCRepuest();
                                }
                            }
                            else if (systemSetting.CommType == 2)
                            {
                                if (subScale != null)
                                {
                                    subScale.GetFormulaPLCRepuest();
                                }
                            }
                        }
                }
                else
                {
                    // With no current work order the handler acts as in the not-waiting case: it
                    // logs the same text and reads the PLC request flag.
                    arrLog = new ArrayList();
                    arrLog.Add("当前不需要下载配方,开始获取配方下载 PLC Request OFF");
                    Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.ReadmeLog, (systemSetting.CommType == 0 ? deviceService.LineNo : DeviceSeviceChannel.LineNo) + Common.TypeHelper.GetIns().GetDescription(CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum.FormulaDownload));
                    if (systemSetting.CommType == 0)
                    {
                        if (velrinixScale != null)
                        {
                            velrinixScale.GetFormulaPLCRepuest();
                        }
                    }
                    else if (systemSetting.CommType == 1)
                    {
                        if (opcScale != null)
                        {
                            opcScale.GetFormulaPLCRepuest();
                        }
                    }
                    else if (systemSetting.CommType == 2)
                    {
                        if (subScale != null)
                        {
                            subScale.GetFormulaPLCRepuest();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception here, including one from the work order or formula list, is only
                // logged; no handshake request is sent, so the chain stops at this step.
                Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
            }
        }

        /// <summary>
        /// Manual writes finish here and do not go through the request-off handshake used by the
        /// automatic path.
        /// </summary>
        private void Scale_FormulaManualWriteComplete()
        {
            // True is passed in every case; this handler has no failure path of its own.
            OnFormulaManualWriteComplete(true);
        }

        /// <summary>
        /// 自动下载配方完成
        /// </summary>
        private void Scale_FormulaAutoWriteComplete()
        {
            // Second step of the automatic download: once the recipe write is done, the PC asks
            // for the PLC's request-off signal before the handshake is released.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("自动配方写入成功，获取配方交握信号Request OFF");
                Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.ReadmeLog, (systemSetting.CommType == 0 ? deviceService.LineNo : DeviceSeviceChannel.LineNo) + Common.TypeHelper.GetIns().GetDescription(CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum.FormulaDownload));
                // The same CommType branching is used in every chain step; a value other than 0, 1
                // or 2 sends nothing, and the log entry above is still written.
                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.GetFormulaPLCRepuest();
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    if (opcScale != null)
                    {
                        opcScale.GetFormulaPLCRepuest();
                    }
                }
                else if (systemSetting.CommType == 2)
                {
                    if (subScale != null)
                    {
                        subScale.GetFormulaPLCRepuest();
                    }
                }

            }
            catch (Exception exception)
            {

                Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
            }

        }
        /// <summary>
        /// 获取配方交握Request OFF 成功
        /// </summary>
        private void Scale_FormulaRequestComplete()
        {
            try
            {
                // Third step: the PLC request has been seen as off, so the PC handshake is now
                // turned off as well.
                arrLog = new ArrayList();
                arrLog.Add("获取配方交握信号Request OFF 成功，执行配方交握信号OFF");
                Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.ReadmeLog, (systemSetting.CommType == 0 ? deviceService.LineNo : DeviceSeviceChannel.LineNo) + Common.TypeHelper.GetIns().GetDescription(CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum.FormulaDownload));
                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        // The direct link turns the handshake off through its own completion call,
                        // while the OPC and third links write false to the PC handshake point
                        // directly.
                        velrinixScale.DownLoadFormulaReceiveActionComplete();
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    if (opcScale != null)
                    {
                        // Passing false to FormulaPCHandShake is the OPC form of releasing the
                        // recipe handshake.
                        opcScale.FormulaPCHandShake(false);
                    }
                }
                else if (systemSetting.CommType == 2)
                {
                    if (subScale != null)
                    {
                        subScale.FormulaPCHandShake(false);
                    }
                }
            }
            catch (Exception exception)
            {
                Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
            }
        }

        /// <summary>
        /// 配方交握PC OFF操作成功
        /// </summary>
        private void Scale_FormulaReceiveOFFComplete()
        {
            try
            {
                // Last step of the recipe download; it only logs. The separator line marks the end
                // of one download cycle in the log file.
                arrLog = new ArrayList();
                arrLog.Add("配方交握信号OFF 成功");
                arrLog.Add("==========================================================");
                Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.ReadmeLog, (systemSetting.CommType == 0 ? deviceService.LineNo : DeviceSeviceChannel.LineNo) + Common.TypeHelper.GetIns().GetDescription(CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum.FormulaDownload));
            }
            catch (Exception exception)
            {

                Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
            }
        }

        /// <summary>
        /// 数据上传PC ON 成功
        /// </summary>
        private void Scale_DataUpLoadReceiveONComplete()
        {
            // First step of the data upload, run once the PC upload signal has been written as
            // true.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("====================================================");
                arrLog.Add("PC 数据上传信号写入 True 成功，获取各桶计量重量");
                // Upload log entries use only the log type description as the file name, with no
                // line number before it, unlike the recipe download entries.
                Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.ReadmeLog, Common.TypeHelper.GetIns().GetDescription(CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum.DataUpload));
                // This clear has to happen before BucketWeighingRead. Otherwise the bucket
                // callback could mark a stale record as complete.
                listDataUpLoads.Clear();
                // ONGetScale2Weighing is called before the bucket read request, so the two steps
                // always start in this order.
                ONGetScale2Weighing();
                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        // The bucket weights come back later through
                        // Scale_DataUpLoadBucketComplete.
                        velrinixScale.BucketWeighingRead();
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    if (opcScale != null)
                    {
                        opcScale.BucketWeighingRead();
                    }
                }
                else if (systemSetting.CommType == 2)
                {
                    if (subScale != null)
                    {
                        subScale.BucketWeighingRead();
                    }
                }

            }
            catch (Exception exception)
            {
                Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
            }
        }

        private void Scale_DataUpLoadBucketComplete(Dictionary<int, double> dicValue)
        {
            try
            {
                OnBucketWeighingValue(1, dicValue);
            }
            catch (Exception exception)
            {
                Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
            }
        }
        /// <summary>
        /// 获取数据上传交握Request OFF 成功
        /// </summary>
        private void Scale_DataUpLoadRequestComplete()
        {
            try
            {
                // Closing step of the data upload handshake, reached once the PLC upload request
                // is seen as off.
                arrLog = new ArrayList();
                arrLog.Add("获取数据上传交握信号Request OFF 成功，执行数据上传交握信号OFF");
                Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.ReadmeLog, Common.TypeHelper.GetIns().GetDescription(CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum.DataUpload));
                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        // Like the recipe chain, the direct link uses its own completion call
                        // while the OPC and third links write false to the upload handshake point.
                        velrinixScale.DataUpLoadReceiveActionComplete();
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    if (opcScale != null)
                    {
                        opcScale.DataUploadPCHandShake(false);
                    }
                }
                else if (systemSetting.CommType == 2)
                {
                    if (subScale != null)
                    {
                        subScale.DataUploadPCHandShake(false);
                    }
                }
            }
            catch (Exception exception)
            {
                Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
            }

        }

        /// <summary>
        /// 数据上传交握PC OFF 成功
        /// </summary>
        private void Scale_DataUpLoadReceiveOFFComplete()
        {
            try
            {
                // Final upload step; it only logs, and the separator closes the block that began
                // with the matching separator when the upload started.
                arrLog = new ArrayList();
                arrLog.Add("数据上传交握信号OFF 成功");
                arrLog.Add("====================================================");
                Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.ReadmeLog, Common.TypeHelper.GetIns().GetDescription(CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum.DataUpload));
            }
            catch (Exception exception)
            {

                Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
            }
        }
        /// <summary>
        /// 获取计量上称重量操作完成事件
        /// </summary>
        /// <param name="dicValue"></param>
        private void Scale_DataUpLoadMeasureBucketComplete(Dictionary<int, double> dicValue)
        {
            try
            {
                // Called with the bucket weights read after a measurement; MState decides whether
                // metering is stopped or only the automatic flag is cleared.
                arrLog = new ArrayList();
                arrLog.Add(" 获取桶的称量纪录成功事件返回");
                Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.ReadmeLog, Common.TypeHelper.GetIns().GetDescription(CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum.FlagOfMeasurement));

                //下一次计量标志完成后，获取计量通重量成功后，判断计量类型
                //1.手动计量，关闭计量操作
                //2.自动计量，把状态置为待完成状态
                if (MState == CustomScale.Business.Common.SystemManage.SystemEnum.RunningState.MANUAL)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("手动计量，获取计量通重量成功");
                    Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.ReadmeLog, Common.TypeHelper.GetIns().GetDescription(CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum.FlagOfMeasurement));
                    // Metering is stopped before the manual flag is cleared, so no new metering
                    // cycle can start on the weights just read.
                    MeasurementStart(false);
                    // The manual flag handler gets the weights but no line number.
                    ManualMeasuringFlagStateOFF(dicValue);
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("自动计量，获取计量通重量成功");
                    Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.ReadmeLog, Common.TypeHelper.GetIns().GetDescription(CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum.FlagOfMeasurement));
                    MeasuringFlagStateOFF(1, dicValue);
                }
            }
            catch (Exception exception)
            {

                Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
            }
        }

        /// <summary>
        /// 启动完成事件
        /// </summary>
        private void Scale_SystemRunComplete()
        {
            try
            {
                // Runs once the PLC has confirmed the start command issued by the PC.
                arrLog = new ArrayList();
                arrLog.Add("PC 启动设备 Complete");
                // Start entries use the system start log type and no file name argument, unlike
                // the readme entries of the handshake chains.
                Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.SystemStartLog);
                // The next measuring flag is reset to its default before the queue is updated, so
                // a new run does not start from the previous run's flag.
                CurrentMeasuringFlag = CustomScale.Business.Common.SystemManage.SystemEnum.NextMeasuringEnum.MeasuringDefault;

                //启动成功
                UpdateEndQueue(QueueWorkBatchs.LastOrDefault(),true);
                // MState is set last. If UpdateEndQueue throws, the state stays as it was and the
                // exception is only logged.
                MState = RunningState.RUNNING;

            }
            catch (Exception exception)
            {
                Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
            }
        }
        /// <summary>
        /// 重启系统
        /// </summary>
        private void Scale_SystemRestartComplete()
        {
            // Runs after a restart has completed and releases the objects built for the previous
            // run before the work order state is written.
            try
            {
                // The order is fixed: the direct-link scale is disposed, then the work order, then
                // the queue, and only then is the order state cleared. velrinixScale and
                // CurrentWorkOrder are disposed only when they exist, so the later steps always run.
                if (velrinixScale != null) velrinixScale.Dispose();
                // Only the work order object is disposed here; the CurrentWorkOrder reference
                // itself is not set to null.
                if (CurrentWorkOrder != null) CurrentWorkOrder.Dispose();
                // Runs even when neither object above existed, so the queue is released in every
                // restart.
                InitQueueDispose();

                // An empty work order number with state 1 is what this restart writes back once
                // the objects above are released.
                UpdateWorkOrderState("", 1);
            }
            catch (Exception exception)
            {
                Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
            }

        }

        /// <summary>
        /// A completed reset leads on to a full system restart.
        /// </summary>
        private void Scale_SystemResetComplete()
        {
            try
            {
                // SystemRestart is called as the next step; errors it throws are logged here and
                // do not reach the reset callback's caller.
                SystemRestart();
            }
            catch (Exception exception)
            {

                Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
            }
        }
        /// <summary>
        /// 下一次计量旗标设置完成
        /// </summary>
        private void Scale_NextMeasurementFlagComplete()
        {
            try
            {
                // Writing the next measuring flag leads into the data upload chain: the PC next
                // asks for the PLC's upload request-off signal.
                arrLog = new ArrayList();
                arrLog.Add("下一次计量旗标写入完成");
                arrLog.Add("开始获取数据上传RequestOFF 信号");
                Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.ReadmeLog, Common.TypeHelper.GetIns().GetDescription(CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum.NextMeasurementFlag));
                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        // The answer arrives through Scale_DataUpLoadRequestComplete, which then
                        // turns the upload handshake off.
                        velrinixScale.GetDataUploadPLCRepuest();
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    if (opcScale != null)
                    {
                        opcScale.GetDataUploadPLCRepuest();
                    }
                }
                else if (systemSetting.CommType == 2)
                {
                    if (subScale != null)
                    {
                        subScale.GetDataUploadPLCRepuest();
                    }
                }

            }
            catch (Exception exception)
            {
                Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
            }

        }

        private void opcScale_PCAlarmComplete()
        {
            // After the OPC alarm step, the material stock is fetched again with true passed; this
            // handler has no try block of its own.
            GetMaterialStock(true);
        }
        /// <summary>
        /// 保存参数完成事件
        /// </summary>
        /// <param name="systemSettingType"></param>
        private void Scale_SaveParameterComplete(CustomScale.Business.Common.SystemManage.SystemEnum.SystemSettingTypeEnum systemSettingType)
        {
            // After a parameter is saved it is read back from the PLC, so the screen shows the
            // stored value. Only the listed types are read back, and any other type is ignored.
            try
            {
                // The three switch blocks list the same seven types and differ only in the link
                // object they call.
                if (systemSetting.CommType == 0)
                {
                    switch (systemSettingType)
                    {
                        case SystemSettingTypeEnum.VibrationOpen:
                        case SystemSettingTypeEnum.VibrationClose:
                        case SystemSettingTypeEnum.MeasuringTimeout:
                        case SystemSettingTypeEnum.OtherSystemParameter:
                        case SystemSettingTypeEnum.MachineType:
                        case SystemSettingTypeEnum.BucketType:
                        case SystemSettingTypeEnum.EmptyMachine:
                            if (velrinixScale != null)
                            {
                                // The read-back result comes in through GetDoubleParameterComplete
                                // or GetBoolenParameterComplete, depending on the type.
                                velrinixScale.GetParameter(systemSettingType);
                            }
                            break;
                        default:
                            break;
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    switch (systemSettingType)
                    {
                        case SystemSettingTypeEnum.VibrationOpen:
                        case SystemSettingTypeEnum.VibrationClose:
                        case SystemSettingTypeEnum.MeasuringTimeout:
                        case SystemSettingTypeEnum.OtherSystemParameter:
                        case SystemSettingTypeEnum.MachineType:
                        case SystemSettingTypeEnum.BucketType:
                        case SystemSettingTypeEnum.EmptyMachine:
                            if (opcScale != null)
                            {
                                // On OPC the read-back answer is expected through the same double
                                // or bool completion handlers as on the direct link.
                                opcScale.GetParameter(systemSettingType);
                            }
                            break;
                        default:
                            break;
                    }
                }
                else if (systemSetting.CommType == 2)
                {
                    switch (systemSettingType)
                    {
                        case SystemSettingTypeEnum.VibrationOpen:
                        case SystemSettingTypeEnum.VibrationClose:
                        case SystemSettingTypeEnum.MeasuringTimeout:
                        case SystemSettingTypeEnum.OtherSystemParameter:
                        case SystemSettingTypeEnum.MachineType:
                        case SystemSettingTypeEnum.BucketType:
                        case SystemSettingTypeEnum.EmptyMachine:
                            if (subScale != null)
                            {
                                // The third link is asked for the same parameter types in the same
                                // way.
                                subScale.GetParameter(systemSettingType);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception exception)
            {

                // A failure in the read-back request is only logged, so the screen keeps showing
                // the value it had before the save.
                Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
            }


        }

        private void Scale_GetDoubleParameterComplete(CustomScale.Business.Common.SystemManage.SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, double> dicValue)
        {
            try
            {
                // Vibration, timeout and other-system values are numbers and refresh the system
                // settings page. Types that are not listed are dropped.
                switch (systemSettingType)
                {
                    case SystemSettingTypeEnum.VibrationOpen:
                    case SystemSettingTypeEnum.VibrationClose:
                    case SystemSettingTypeEnum.MeasuringTimeout:
                    case SystemSettingTypeEnum.OtherSystemParameter:
                        if (systemConfigBase != null)
                        {
                            systemConfigBase.RefreshDoubleValue(1, systemSettingType, dicValue);
                        }
                        break;
                    // Machine type, bucket type and empty-machine answers that arrive as numbers
                    // fall through to here and are dropped.
                    default:
                        break;
                }
            }
            catch (Exception exception)
            {

                Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
            }
        }

        private void Scale_GetBoolenParameterComplete(CustomScale.Business.Common.SystemManage.SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {
                // Machine type, bucket type and empty-machine values are switches and refresh the
                // factory settings page.
                switch (systemSettingType)
                {
                    case SystemSettingTypeEnum.MachineType:
                    case SystemSettingTypeEnum.BucketType:
                    case SystemSettingTypeEnum.EmptyMachine:
                        if (factoryConfigBase != null)
                        {
                            factoryConfigBase.RefreshBoolenValue(1, systemSettingType, dicValue);
                        }
                        break;
                    // Numeric types such as vibration or timeout that arrive as bool values are
                    // dropped here.
                    default:
                        break;
                }
            }
            catch (Exception exception)
            {
                Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
            }
        }

        private void Scale_ScanResetBucketNoComplete()
        {
        }

        private void Scale_ScanResetFlagComplete()
        {
        }

        private void Scale_ScanWriteComplete()
        {
            // BarcodeScanning is checked only once, so both countdowns run on the same scanning
            // window object.
            try
            {
                // After a scan is written, the barcode-OK countdown and the bucket-number
                // countdown are both started again. Nothing happens if no scanning window is open.
                if (BarcodeScanning != null)
                {
                    BarcodeScanning.ScanBarcodeOKCountdown();
                    BarcodeScanning.BucketNOTimerCountdown();
                }
            }
            catch (Exception exception)
            {
                Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
            }
        }

        private void Scale_SystemResetInitLoadComplete()
        {
            // Runs once the PLC reports that the reset reload for this line is done.
            try
            {
                // The flag marks that line 1 has finished loading after a reset. An existing entry
                // is left unchanged, so repeated completions do not throw a duplicate key
                // exception.
                if (!dicSystemResetInitLoad.ContainsKey(1)) dicSystemResetInitLoad.Add(1, true);
                InitLoadSystemReset(1);
            }
            catch (Exception exception)
            {
                Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
            }

        }
        #endregion

        #region 其他方法

        /// <summary>
        /// 称量完成时回调
        /// </summary>
        /// <param name="LineNO"></param>
        /// <param name="dicValue"></param>
        protected virtual void OnBucketWeighingValue(int LineNO, Dictionary<int, double> dicValue)
        {
            try
            {
                // Marks the first upload record for the line as complete. If no record exists, for
                // example because the list was just cleared, the weights are ignored.
                GetDataCompleteModel _GetDataCompleteModel = listDataUpLoads.Where(s => s.Title == LineNO.ToString()).FirstOrDefault();
                // Only the first matching record is marked; any further records for the same line
                // keep their flag.
                if (_GetDataCompleteModel != null)
                {
                    _GetDataCompleteModel.isSetComplete = true;
                }
            }
            catch (Exception exception)
            {
                // Because the method is virtual, an override that does not call this base version
                // will not mark the record at all.
                Common.Log.GetIns().WriteErrorLog(exception, Common.Log.LogType.ErrorLog);
            }
        }
        #endregion
    }
}
