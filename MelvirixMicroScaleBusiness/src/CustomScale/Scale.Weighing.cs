/*
 * Drives a PLC through driver groups for automatic dosing. It reports the outcome of formula
 * writes, runs the data-upload handshake and reads bucket weights, writes the next-measuring flag,
 * reads single-bucket weights from 24 groups, and resets the PC control points. Each InitLoad
 * method builds its groups, handshakes and Dountdown timers on a BackgroundWorker and wires their
 * events to the handlers here. The bucket weighing read, the flag write and the control reset
 * refuse new calls while their is... flag is false; completion, timeout and exception paths set it
 * back to true. Failed or timed-out requests are reissued from their handlers, and results leave
 * only through the E... events.
 */
#region Using directives

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections;
using System.ComponentModel;
using Common;
using Melvirix.MicroScale.Business.Common;
using Melvirix.MicroScale.Business.CustomModel;
using System.Collections.Generic;
using DriverServiceEx;
using DriverServiceEx.Device;
using System.Threading.Tasks;
using Melvirix.MicroScale.Business.Common.SystemManage;
using CustomControl;
using DriverServiceEx.ReceiveEvent;
using DriverServiceEx.Handshake;
using OPCScale = DriverServiceEx.ISubServer;
using SystemEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using FormulaDetailModel = ElmeRen.MicroScale.Business.CustomModel.FormulaDetailModel;
#endregion


namespace Melvirix.MicroScale.Business.CustomScale
{
    partial class Scale
    {
        #region 自动加料

        #region 配方

        /// <summary>
        /// Completion of the formula group write. A write counts as successful only if ItemValues
        /// is non-null and no item has ResultID false, so an empty array also counts as success. On
        /// success the InFlag value from listSetFormula goes to EPCFormulaWriteComplete; on failure
        /// the formula is written again through MFormulaWrite.
        /// </summary>
        private void ISubGroupFormula_AsyncWriteComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Stops the formula timeout first so that DountdownFormula_TimeElapsedComplete
                // cannot start a second rewrite for the same request.
                DountdownFormula.Stop();
                // Marks the formula write as no longer pending, both on success and before a
                // retry.
                isFormulaWrite = true;
                int transactionID = 0;
                // requestHandle carries the transaction ID the write was issued with; if it does
                // not parse, transactionID stays 0.
                int.TryParse(requestHandle.ToString(), out transactionID);

                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("配方写入成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData, LogTypeName);

                    if (EPCFormulaWriteComplete != null)
                    {
                        // InFlag is looked up by Title in listSetFormula. int.Parse throws on a
                        // non-numeric DeviceValue, in which case the catch logs the exception and
                        // the event is not raised.
                        if (listSetFormula.Where(ia => ia.Title == "InFlag").Count() > 0)
                        {
                            int InFlag = int.Parse(listSetFormula.Where(ia => ia.Title == "InFlag").FirstOrDefault().DeviceValue);
                            EPCFormulaWriteComplete(InFlag);
                        }
                        else
                        {
                            // Without an InFlag entry the listeners receive the fixed value 3.
                            EPCFormulaWriteComplete(3);
                        }
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("配方写入失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData, LogTypeName);
                    // BucketNo stays 0 when listSetFormula has no BucketNo entry; otherwise it is
                    // parsed from that entry's DeviceValue.
                    int BucketNo = 0;
                    if (listSetFormula.Where(ia => ia.Title == "BucketNo").Count() > 0)
                    {
                        BucketNo = int.Parse(listSetFormula.Where(ia => ia.Title == "BucketNo").FirstOrDefault().DeviceValue);
                    }
                    // The offset is recovered by subtracting the group's base TransactionID from
                    // the handle. For example, base 100 and handle 103 give 3, which is passed
                    // with listBucketFormulas to MFormulaWrite to reissue the write.
                    MFormulaWrite(listBucketFormulas, transactionID - ISubGroupFormula.DeviceGroup.TransactionID, BucketNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Timeout of the formula write. It expects exactly three arguments, in this order: the
        /// formula detail list, the index and the bucket number. With any other count it only
        /// clears the pending flag and retries nothing. The casts throw if the types differ, and
        /// the catch only logs.
        /// </summary>
        private void DountdownFormula_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // Clears the pending state before rewriting, as the completion handler does.
                isFormulaWrite = true;
                if (ActionEventArgs != null && ActionEventArgs.Count() == 3)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("配方写入超时");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData, LogTypeName);
                    List<FormulaDetailModel> ArrFormulaWriteDataList = (List<FormulaDetailModel>)ActionEventArgs[0];
                    int Index = (int)ActionEventArgs[1];
                    int BucketNo = (int)ActionEventArgs[2];
                    // Reissues the write with the same list, index and bucket number it timed out
                    // on.
                    MFormulaWrite(ArrFormulaWriteDataList, Index, BucketNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion

        #region 计量桶计量重量读取

        /// <summary>
        /// Builds the data-upload handshake, the 5-unit weighing timeout and the WeighingData group
        /// on a BackgroundWorker. The fields assigned here are set only once DoWork has run, so
        /// callers such as MGetWeighing depend on it having finished.
        /// </summary>
        private void InitLoadOPCBucketWeighing()
        {
            try
            {
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // The handshake is created on IDeviceChannel under the name
                            // DataUpload, and its events drive the ON and OFF sequence handled
                            // below.
                            IPLCRepuestHandshakeDataUpload = ISubServer.CreatePLCRepuestHandshake(IDeviceChannel, "DataUpload");
                            IPLCRepuestHandshakeDataUpload.DeviceActionComplete +=
                                IPLCRepuestHandshakeDataUpload_DeviceActionComplete;
                            IPLCRepuestHandshakeDataUpload.ReceiveOFFComplete += IPLCRepuestHandshakeDataUpload_ReceiveOFFComplete;
                            IPLCRepuestHandshakeDataUpload.ReceiveONComplete += IPLCRepuestHandshakeDataUpload_ReceiveONComplete;
                            IPLCRepuestHandshakeDataUpload.RequestOFFComplete += IPLCRepuestHandshakeDataUpload_RequestOFFComplete;
                            IPLCRepuestHandshakeDataUpload.StartOFFComplete += IPLCRepuestHandshakeDataUpload_StartOFFComplete;
                            // Dountdown(5) is the timeout for MGetWeighing's read; its elapse
                            // handler marks the read idle and retries.
                            DountdownBucketWeighing = new Dountdown(5);
                            DountdownBucketWeighing.TimeElapsedComplete += DountdownBucketWeighing_TimeElapsedComplete;
                            // AsyncReadComplete of this group delivers the bucket weights
                            // requested by MGetWeighing.
                            ISubGroupBucketWeighing = ISubServer.CreateGroup(IDeviceChannel, "WeighingData");
                            ISubGroupBucketWeighing.AsyncReadComplete += ISubGroupBucketWeighing_AsyncReadComplete;
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    worker.RunWorkerCompleted += (send, args) =>
                    {

                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Raised by the data-upload handshake on its device action, which the log records as both
        /// upload points ON. It answers by calling ReceiveON, whose completion arrives in
        /// IPLCRepuestHandshakeDataUpload_ReceiveONComplete.
        /// </summary>
        private void IPLCRepuestHandshakeDataUpload_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PLC 数据上传点位同时ON");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData, LogTypeName);

                arrLog = new ArrayList();
                arrLog.Add("开始写入PC 数据上传 TRUE");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData, LogTypeName);
                if (IPLCRepuestHandshakeDataUpload != null)
                    IPLCRepuestHandshakeDataUpload.ReceiveON();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Ends the ON half of the sequence. The OFF half starts only when
        /// MGetPLCRepuestHandshakeDataUploadRequestOFF is called.
        /// </summary>
        private void IPLCRepuestHandshakeDataUpload_ReceiveONComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 数据上传信号开始写入 True 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData, LogTypeName);
                //开始读取计量通累积重量
                if (EPCDataUploadHandShakeOnComplete != null)
                {
                    EPCDataUploadHandShakeOnComplete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 获取 PLC 数据上传 Requst点位,Request OFF 
        /// </summary>
        public void MGetPLCRepuestHandshakeDataUploadRequestOFF()
        {
            try
            {
                // Starts the OFF half of the data-upload sequence: GetRequestOFF's completion
                // leads to ReceiveOFF, and that leads to EPCDataUploadHandShakeOffComplete. If the
                // handshake has not been created, only the log line is written.
                arrLog = new ArrayList();
                arrLog.Add("开始获取PLC 数据上传 Requst OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData, LogTypeName);
                if (IPLCRepuestHandshakeDataUpload != null)
                    IPLCRepuestHandshakeDataUpload.GetRequestOFF();
            }
            catch (Exception ex)
            {

                Log.GetIns().WriteErrorLog(ex);
            }

        }

        /// <summary>
        /// Once the PLC request point is reported OFF, the PC receive point is written OFF in turn.
        /// </summary>
        private void IPLCRepuestHandshakeDataUpload_RequestOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 数据上传 Requst OFF Complete,开始写入PC 配方交握OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData, LogTypeName);
                if (IPLCRepuestHandshakeDataUpload != null)
                    IPLCRepuestHandshakeDataUpload.ReceiveOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Last step of the OFF sequence; listeners of EPCDataUploadHandShakeOffComplete learn that
        /// both OFF steps completed.
        /// </summary>
        private void IPLCRepuestHandshakeDataUpload_ReceiveOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 数据上传信号开始写入 False 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData, LogTypeName);
                if (EPCDataUploadHandShakeOffComplete != null)
                {
                    EPCDataUploadHandShakeOffComplete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Subscribed in InitLoadOPCBucketWeighing but takes no action.
        /// </summary>
        private void IPLCRepuestHandshakeDataUpload_StartOFFComplete(object ActionEventArgs)
        {

        }


        /// <summary>
        /// 获取计量桶计量重量
        /// </summary>
        public void MGetWeighing()
        {
            try
            {
                // isBucketWeighingRead false means a read is still pending, so a second request is
                // only logged and dropped, not queued.
                if (isBucketWeighingRead == false)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("读取桶号计量重量过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData,LogTypeName);
                    return;
                }

                // The read is issued on a separate task, so this method returns before the read
                // starts. The result comes through ISubGroupBucketWeighing_AsyncReadComplete or,
                // if none arrives in time, through DountdownBucketWeighing_TimeElapsedComplete.
                Task task = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("开始获取计量数据");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData, LogTypeName);
                        // Set before the timer and the read start, so a completion that sets it
                        // back to true is not overwritten afterwards.
                        isBucketWeighingRead = false;
                        DountdownBucketWeighing.Start();
                        // The group's base TransactionID is used unchanged, since the completion
                        // handler does not inspect requestHandle.
                        ISubGroupBucketWeighing.AsyncRead(transactionID: ISubGroupBucketWeighing.DeviceGroup.TransactionID);
                        arrLog = new ArrayList();
                        arrLog.Add("获取计量数据结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData, LogTypeName);
                    }
                    catch (Exception ex)
                    {
                        // If the timer or the read throws, the flag is restored so that later
                        // MGetWeighing calls are not refused.
                        isBucketWeighingRead = true;
                        Log.GetIns().WriteErrorLog(ex);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                isBucketWeighingRead = true;
                Log.GetIns().WriteErrorLog(ex);
            }


        }

        /// <summary>
        /// Completion of the WeighingData read. Success needs a non-null ItemValues with no
        /// ResultID false. Each scaled value then goes into a dictionary keyed by ClientHandle,
        /// which is passed to EPCDataUploadComplete under DataUpload; otherwise the read is
        /// reissued.
        /// </summary>
        private void ISubGroupBucketWeighing_AsyncReadComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The timeout is stopped and the pending flag cleared first, so the MGetWeighing
                // retry below passes its guard.
                DountdownBucketWeighing.Stop();
                isBucketWeighingRead = true;
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取重量成功，更新队列中相对应的桶的计量重量");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData, LogTypeName);

                    Dictionary<int, double> Dic_Value = new Dictionary<int, double>();
                    foreach (var ia in ItemValues)
                    {
                        // When two items share a ClientHandle only the first value is kept. An
                        // empty ItemValues yields an empty dictionary that is still forwarded.
                        if (!Dic_Value.ContainsKey(ia.ClientHandle))
                        {
                            // The raw DecimalValue is divided by 10 to the power DecimalDigit:
                            // 1520 with 2 digits gives 15.2.
                            Dic_Value.Add(ia.ClientHandle, ia.DecimalValue / System.Math.Pow(10, ia.DecimalDigit));
                        }
                    }


                    //更新队列
                    if (EPCDataUploadComplete != null)
                    {
                        EPCDataUploadComplete(SystemEnum.DicDoubleFlagEnum.DataUpload, Dic_Value);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取重量失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData, LogTypeName);
                    MGetWeighing();//如果获取重量不成功继续获取
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Timeout of MGetWeighing's read. The pending flag is cleared before the retry; otherwise
        /// the retried call would hit the guard and only log.
        /// </summary>
        private void DountdownBucketWeighing_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                isBucketWeighingRead = true;
                arrLog = new ArrayList();
                arrLog.Add("获取重量失败,超时");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData, LogTypeName);
                MGetWeighing();//如果获取重量不成功继续获取
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion

        #region 下一次要计量的计量通

        /// <summary>
        /// Creates the AutoNextMeasuring group and its 10-unit Dountdown on a BackgroundWorker;
        /// MNextMeasuringFlagWrite needs both to be assigned.
        /// </summary>
        private void InitLoadOPCNextMeasuringFlag()
        {
            try
            {
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (send, args) =>
                    {
                        try
                        {
                            ISubGroupNextMeasuringFlag = ISubServer.CreateGroup(IDeviceChannel, "AutoNextMeasuring");
                            ISubGroupNextMeasuringFlag.AsyncWriteComplete += ISubGroupNextMeasuringFlag_AsyncWriteComplete;
                            DountdownNextMeasuringFlag = new Dountdown(10);
                            DountdownNextMeasuringFlag.TimeElapsedComplete += DountdownNextMeasuringFlag_TimeElapsedComplete;
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    worker.RunWorkerCompleted += (send, args) =>
                    {

                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }

        }

        /// <summary>
        /// 写入下一次计量旗标,切换计量基准日，请先切换到下一次计量旗标窗体
        /// </summary>
        public void MNextMeasuringFlagWrite(SystemEnum.NextMeasuringEnum MeasuringFlag)
        {
            try
            {
                // While a flag write is pending, new requests are refused, including requests with
                // a different flag value.
                if (isNextMeasuringFlag == false)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入下一次计量旗标过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.NextMeasurementFlag));
                    return;
                }
                isNextMeasuringFlag = false;
                // The flag value is handed to Start so the timeout handler can read it back as its
                // single argument and rewrite the same flag.
                DountdownNextMeasuringFlag.Start((int)MeasuringFlag);
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    // Writes the string 1 to the item whose ClientHandle equals the flag's integer
                    // value. The transaction ID is the base plus the flag value: base 100 and flag
                    // 2 give 102, from which the completion handler recovers 2.
                    worker.DoWork += (send, args) => ISubGroupNextMeasuringFlag.AsyncWrite(new DriverServiceEx.Device.Item[] { new DriverServiceEx.Device.Item() { ClientHandle = (int)MeasuringFlag, Value = "1" } }, ISubGroupNextMeasuringFlag.DeviceGroup.TransactionID + (int)MeasuringFlag);
                    worker.RunWorkerCompleted += (send, args) =>
                    {

                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                isNextMeasuringFlag = true;
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Completion of the flag write. On success EWriteNextFlagCompete is raised. On failure the
        /// flag is recovered as requestHandle minus the base TransactionID and written again.
        /// </summary>
        private void ISubGroupNextMeasuringFlag_AsyncWriteComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                DountdownNextMeasuringFlag.Stop();
                // Cleared before the retry so that the recursive MNextMeasuringFlagWrite call
                // passes its guard.
                isNextMeasuringFlag = true;
                int MeasuringFlag = 0;
                // If requestHandle does not parse, MeasuringFlag stays 0, and a retry would
                // subtract the base TransactionID from 0.
                int.TryParse(requestHandle.ToString(), out MeasuringFlag);
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("下一次计量旗标写入成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData);
                    if (EWriteNextFlagCompete != null)
                    {
                        EWriteNextFlagCompete();
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("下一次计量旗标写入失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData);
                    MNextMeasuringFlagWrite((SystemEnum.NextMeasuringEnum)(MeasuringFlag - ISubGroupNextMeasuringFlag.DeviceGroup.TransactionID));
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Timeout of the flag write. It acts only when exactly one argument arrives, the flag
        /// value passed to Start, and then rewrites that flag.
        /// </summary>
        private void DountdownNextMeasuringFlag_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                if (ActionEventArgs != null && ActionEventArgs.Count() == 1)
                {
                    int MeasuringFlag = int.Parse(ActionEventArgs[0].ToString());
                    // Cleared before the retry, for the same reason as in the completion handler.
                    isNextMeasuringFlag = true;
                    arrLog = new ArrayList();
                    arrLog.Add("下一次计量旗标写入失败,超时");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.NextMeasurementFlag));
                    MNextMeasuringFlagWrite((SystemEnum.NextMeasuringEnum)MeasuringFlag);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion

        #region 计量通计量重量

        /// <summary>
        /// Creates 24 read groups on a BackgroundWorker. They all share
        /// CustomTemplate_AsyncReadComplete, and array index i-1 holds the group for bucket i.
        /// </summary>
        private void InitLoadOPCMeasuringBucketWeighing()
        {
            try
            {
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (send, args) =>
                    {
                        try
                        {
                            ISubGroupConduitWeighing = new ISubGroup[24];
                            for (int i = 1; i <= ISubGroupConduitWeighing.Length; i++)
                            {
                                // The format 00 pads to two digits, so bucket 7 maps to
                                // WeighingData_07 at index 6.
                                ISubGroupConduitWeighing[i - 1] = ISubServer.CreateGroup(IDeviceChannel, "WeighingData_" + i.ToString("00"));
                                ISubGroupConduitWeighing[i - 1].AsyncReadComplete += CustomTemplate_AsyncReadComplete;
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    worker.RunWorkerCompleted += (send, args) =>
                    {

                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 计量通计量重量
        /// </summary>
        public void MMeasuringBucketWeighingRead(int BucketNo)
        {
            try
            {
                // There is no pending flag or timeout here, so each call issues a read. BucketNo
                // must be 1 to 24; other values throw IndexOutOfRangeException inside the task,
                // where the exception is logged.
                Task task = new Task(() =>
                {
                    try
                    {
                        // The bucket number is used as the transaction ID, which is how the shared
                        // completion handler tells the buckets apart.
                        ISubGroupConduitWeighing[BucketNo - 1].AsyncRead(transactionID: BucketNo);
                    }
                    catch (Exception e)
                    {
                        Log.GetIns().WriteErrorLog(e);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Shared completion for the 24 bucket groups. BucketNo comes from requestHandle and is
        /// used only to retry a failed read. The reported value is the first item's scaled value,
        /// keyed by that item's ClientHandle and raised through ETankMeasuringComplete under
        /// TankMeasuring.
        /// </summary>
        private void CustomTemplate_AsyncReadComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                int BucketNo = 0;
                int.TryParse(requestHandle.ToString(), out BucketNo);
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    // Only the first item is used. An empty ItemValues passes the success check,
                    // FirstOrDefault then returns null, and the resulting exception is logged
                    // without a retry.
                    int ClientHandle = ItemValues.FirstOrDefault().ClientHandle;
                    // Scaled as in the weighing read: for example, 12345 with 3 digits gives
                    // 12.345, which the log shows multiplied by 1000 as 12345.
                    double Value = double.Parse((ItemValues.FirstOrDefault().DecimalValue / System.Math.Pow(10, ItemValues.FirstOrDefault().DecimalDigit)).ToString());
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("计量桶{0}重量获取成功,更新队列中相对应的桶的计量重量{1}g", ClientHandle, Value * 1000));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData, LogTypeName);

                    Dictionary<int, double> Dic_Value = new Dictionary<int, double>();
                    Dic_Value.Add(ClientHandle, Value);
                    if (ETankMeasuringComplete != null)
                    {
                        ETankMeasuringComplete(SystemEnum.DicDoubleFlagEnum.TankMeasuring, Dic_Value);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取计量通重量失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData, LogTypeName);
                    // Reissues the read for the same bucket number taken from requestHandle.
                    MMeasuringBucketWeighingRead(BucketNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion

        #region PC控制复位

        /// <summary>
        /// Sets up the SystemReset write group, its 5-unit Dountdown and the DeviceRestart PC
        /// request handshake on a BackgroundWorker. It then raises EResetInLoadComplete from that
        /// worker thread, and only if setup did not throw.
        /// </summary>
        private void InitLoadPCControlReset()
        {
            try
            {
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (send, args) =>
                    {
                        try
                        {
                            ISubGroupPCControlReset = ISubServer.CreateGroup(IDeviceChannel, "SystemReset");
                            ISubGroupPCControlReset.AsyncWriteComplete += ISubGroupPCControlReset_AsyncWriteComplete;
                            DountdownPCControlReset = new Dountdown(5);
                            DountdownPCControlReset.TimeElapsedComplete += DountdownPCControlReset_TimeElapsedComplete;
                            IPCRequestHandshakeSystemReset = ISubServer.CreatePCRequestHandshake(IDeviceChannel, "DeviceRestart");
                            IPCRequestHandshakeSystemReset.DeviceActionComplete += IPCRequestHandshakeSystemReset_DeviceActionComplete;
                            if (EResetInLoadComplete != null)
                            {
                                EResetInLoadComplete();
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    worker.RunWorkerCompleted += (send, args) =>
                    {

                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 复位PC控制
        /// </summary>
        public void MControlReset()
        {
            try
            {
                // While a reset is pending, further calls are only logged; the exception paths
                // below restore the flag so that a failed start does not block later calls.
                if (isPCControlReset == false)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("初始化所有点位过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData, LogTypeName);
                    return;
                }
                Task task = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("开始复归初始化所有点位");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData, LogTypeName);
                        isPCControlReset = false;
                        DountdownPCControlReset.Start();
                        // The group's values are reset first, then every item is set to 0, and all
                        // items are written in one request with the base TransactionID. The result
                        // arrives through the write-complete and Dountdown handlers subscribed in
                        // InitLoadPCControlReset.
                        ISubGroupPCControlReset.ResetDeviceGroupValue();
                        ISubGroupPCControlReset.DeviceGroup.ListItems.ForEach(v => v.Value = "0");
                        ISubGroupPCControlReset.AsyncWrite(ISubGroupPCControlReset.DeviceGroup.ListItems.ToArray(), ISubGroupPCControlReset.DeviceGroup.TransactionID);
                        arrLog = new ArrayList();
                        arrLog.Add("复归初始化所有点位结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalData, LogTypeName);
                    }
                    catch (Exception ex)
                    {
                        // Restores the flag if the timer, reset or write throws, so that the next
                        // MControlReset call is accepted.
                        isPCControlReset = true;
                        Log.GetIns().WriteErrorLog(ex);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                isPCControlReset = true;
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion

        #endregion
    }
}
