/*
 * Runs the PC side of an automatic scale-calibration handshake with a PLC, then reads a
 * calibration station number and a second value from the PLC. When the PLC raises its request, the
 * code writes the PC handshake signal ON. Once that write succeeds, it starts a countdown, and
 * when the countdown elapses it raises EPCCalibrationScaleHandShakeOnComplete. Outside code then
 * calls MGetPLCRepuestHandshakeCalibrationScaleRequestOFF, and the completion of that call writes
 * the PC signal OFF. MGetCalibrationScaleNo reads the "GET" items asynchronously; the shared
 * isCalibrationScaleNo flag keeps reads from overlapping, and a timeout countdown retries a read
 * that has no reply.
 */
using Common;
using DriverServiceEx;
using Melvirix.MicroScale.Business.Common.SystemManage;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using Melvirix.MicroScale.Business.CustomModel;
using System;
using System.Collections;
using System.Linq;
namespace Melvirix.MicroScale.Business.CustomScale
{
    /// <summary>
    /// 实现读秤类
    /// </summary>
    partial class Scale
    {
        /// <summary>
        /// PLC 自动校秤点位交握载入时间到 回调
        /// 写入PC信号开始写入 True
        /// </summary>
        private void IPLCRepuestHandshakeAutoCheckScale_DeviceActionComplete(object ActionEventArgs)
        {
            // Each handler catches and logs its own exceptions, so a failure inside a callback is
            // not thrown back to whatever raised the callback.
            try
            {
                // arrLog is a shared field that is replaced with a new list before each log
                // message rather than cleared.
                arrLog = new ArrayList();
                arrLog.Add("PLC 自动校秤点位同时ON");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, LogTypeName);

                arrLog = new ArrayList();
                arrLog.Add("开始写入PC 自动校秤点位交握 TRUE");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, LogTypeName);
                // If the handshake object is null, the PC ON write is skipped, ReceiveONComplete
                // never fires, and the calibration chain stops at this point.
                if (IPLCRepuestHandshakeAutoCheckScale != null)
                    IPLCRepuestHandshakeAutoCheckScale.ReceiveON();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// PC 自动校秤点位交握信号写入成功回调
        /// 进入倒计时等待读取时间
        /// </summary>
        private void IPLCRepuestHandshakeAutoCheckScale_ReceiveONComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 自动校秤点位信号开始写入 True 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, LogTypeName);

                arrLog = new ArrayList();
                arrLog.Add("自动校秤点位 倒计时 2s");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, LogTypeName);

                // The countdown's elapse handler, DountdownAutoCheckScale_TimeElapsedComplete,
                // carries the chain forward, so the chain stalls if the countdown is null.
                if (DountdownAutoCheckScale != null)
                {
                    DountdownAutoCheckScale.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 倒计时时间到
        /// 读取自动校秤点位料桶
        /// </summary>
        private void DountdownAutoCheckScale_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("自动校秤点 时间到");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, LogTypeName);
                // The event has no arguments and only signals that the ON phase of the handshake
                // has finished; no values have been read yet.
                if (EPCCalibrationScaleHandShakeOnComplete != null)
                {
                    EPCCalibrationScaleHandShakeOnComplete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 获取PLC 自动校秤交握 requst OFF操作完成
        /// 写入PC自动校秤交握 信号OFF
        /// </summary>
        public void MGetPLCRepuestHandshakeCalibrationScaleRequestOFF()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 自动校秤 Requst OFF Complete,开始写入PC 交握OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, LogTypeName);
                // GetRequestOFF starts the OFF phase, and its completion arrives in
                // IPLCRepuestHandshakeAutoCheckScale_RequestOFFComplete.
                if (IPLCRepuestHandshakeAutoCheckScale != null)
                {
                    IPLCRepuestHandshakeAutoCheckScale.GetRequestOFF();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 获取PLC 自动校秤点位交握 requst OFF操作完成
        /// 写入PC自动校秤点位交握 信号OFF
        /// </summary>
        private void IPLCRepuestHandshakeAutoCheckScale_RequestOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 自动校秤点位 Requst OFF Complete,开始写入PC 交握OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, LogTypeName);
                // Writes the PC signal OFF, and ReceiveOFFComplete then logs the result, which
                // ends the handshake.
                if (IPLCRepuestHandshakeAutoCheckScale != null)
                    IPLCRepuestHandshakeAutoCheckScale.ReceiveOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// PC 自动校秤点位信号写入 False 成功
        /// </summary>
        private void IPLCRepuestHandshakeAutoCheckScale_ReceiveOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 自动校秤点位信号开始写入 False 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, LogTypeName);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        private void IPLCRepuestHandshakeAutoCheckScale_StartOFFComplete(object ActionEventArgs)
        {
        }

        /// <summary>
        /// 异步读取，自动校秤点位工位号
        /// </summary>
        public void MGetCalibrationScaleNo()
        {
            try
            {
                // isCalibrationScaleNo means no read is in flight. While it is false, a call only
                // logs and returns, so repeated calls cannot start overlapping reads.
                if (!isCalibrationScaleNo)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("读取自动校秤工位号中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, LogTypeName);
                    return;
                }
                // The read is started on a new task, so the caller returns at once.
                new System.Threading.Tasks.Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("开始获取校秤工位号");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, LogTypeName);
                        // The flag is cleared before the timer and the read start. It becomes true
                        // again through the read callback, the timeout handler, or an exception.
                        isCalibrationScaleNo = false;
                        // The timer starts before AsyncRead so the timeout also covers a read that
                        // never calls back.
                        DountdownAutoCheckScaleNo.Start();
                        // Only items whose Type is "GET" are requested, and the group's
                        // TransactionID is passed as the request handle.
                        ISubGroupAutoCheckScale.AsyncRead(ISubGroupAutoCheckScale.DeviceGroup.ListItems.Where(w => w.Type == "GET").ToArray(), ISubGroupAutoCheckScale.DeviceGroup.TransactionID);
                        arrLog = new ArrayList();
                        arrLog.Add("校秤工位号结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, LogTypeName);
                    }
                    catch (Exception ex)
                    {
                        // Restoring the flag after a failure lets a later call try the read again.
                        isCalibrationScaleNo = true;
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                    }
                }).Start();
            }
            catch (Exception ex)
            {
                isCalibrationScaleNo = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// 读取校秤工位号回调
        /// </summary>
        private void ISubGroupAutoCheckScale_AsyncReadComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The timer is stopped first so the timeout handler cannot start a retry after a
                // reply has arrived. The flag is reset even when the reply contains errors, in
                // which case no event is raised.
                DountdownAutoCheckScaleNo.Stop();
                isCalibrationScaleNo = true;
                //没有错误 获取到工位号
                if (ItemValues != null && ItemValues.Where(w => w.ResultID == false).Count() == 0)
                {
                    // The event fires only when every item has ResultID true. The value for client
                    // handle 1 is DecimalValue divided by 10^DecimalDigit and then truncated, e.g.
                    // 35 with 1 digit gives 3.5, which becomes 3. If handle 1 is missing,
                    // FirstOrDefault returns null, and the resulting exception is caught and
                    // logged.
                    int ScaleNo = (int)double.Parse((ItemValues.Where(w => w.ClientHandle == 1).FirstOrDefault().DecimalValue / Math.Pow(10, ItemValues.Where(w => w.ClientHandle == 1).FirstOrDefault().DecimalDigit)).ToString());
                    // Client handle 2 uses the same scaling but keeps the fraction, e.g. 1234 with
                    // 2 digits gives 12.34.
                    double lones = (double)ItemValues.Where(w => w.ClientHandle == 2).FirstOrDefault().DecimalValue / Math.Pow(10, ItemValues.Where(w => w.ClientHandle == 2).FirstOrDefault().DecimalDigit);
                    if (EPCCalibrationScaleComplete != null)
                    {
                        EPCCalibrationScaleComplete(ScaleNo, lones);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// 获取校秤工位号，超时
        /// </summary>
        private void DountdownAutoCheckScaleNo_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // The timeout resets the flag and immediately calls MGetCalibrationScaleNo again,
                // so the read repeats until a reply arrives; this code sets no limit on retries.
                isCalibrationScaleNo = true;//读取完成，超时
                arrLog = new ArrayList();
                arrLog.Add("获取校秤工位号,超时");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, LogTypeName);
                MGetCalibrationScaleNo();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
    }
}
