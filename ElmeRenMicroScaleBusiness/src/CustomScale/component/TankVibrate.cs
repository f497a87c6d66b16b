/*
 * Drives one tank's vibrate output on a PLC through a Fatek protocol client, where each request
 * writes a single 1 or 0 to the device's IO address on a background worker. The isVibrateFlag
 * field acts as an idle gate. It is cleared when a write begins and set again when the write
 * completes, times out or fails. Requests that arrive while it is cleared are only logged and
 * dropped. Two countdowns shape the cycle: the 10-count one resends the same value if no write
 * completion arrives, and the 2-count one, started after a successful write of true, writes false,
 * so a true request produces an on-then-off pulse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DeviceService;
using DeviceService.Device;
using DeviceServiceEx;
using Common;
using System.ComponentModel;

namespace ElmeRen.MicroScale.Business.CustomScale.component
{
    public class TankVibrate
    {
        private DeviceService.Device.DeviceService deviceService;
        private Device VibrateDevice;
        private Group VibrateGroup;
        /// <summary>
        /// Protocol client whose write-complete event ends a write cycle; created in
        /// InitLoadOPCNextMeasuringFlag.
        /// </summary>
        private FatekProtocol FpVibrateFlag;
        /// <summary>
        /// Write timeout, started with the requested value so its handler can resend it.
        /// </summary>
        private Dountdown DountdownVibrateFlag;
        /// <summary>
        /// Delay between a confirmed write of true and the automatic write of false.
        /// </summary>
        private Dountdown DountdownVibrateFlag_F;
        private ArrayList arrLog;
        /// <summary>
        /// True while no write is in progress; guards VibrateFlagWrite against overlapping writes.
        /// </summary>
        private bool isVibrateFlag;
        //写入标记同步锁
        private readonly object vibrateLock = new object();
        /// <summary>
        /// Last value handed to the PLC, read on write completion to decide whether to schedule the
        /// off write.
        /// </summary>
        private bool VibrateFlag;

        // 罐编号
        private int _TankNo = 0;
        // 罐编号属性
        public int TankNo
        {
            set { _TankNo = value; }
            get { return _TankNo; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="deviceService"></param>
        public TankVibrate(DeviceService.Device.DeviceService deviceService, int TankNo)
        {
            // Starts idle so that the first VibrateFlagWrite call goes through.
            isVibrateFlag = true;
            VibrateFlag = true;
            try
            {
                this.deviceService = deviceService;
                // Picks the group named "Vibrate" and, inside it, the device whose ClientHandle
                // equals the tank number; for example, tank 2 uses the device with handle 2.
                // Exceptions here are logged, not rethrown.
                VibrateGroup = deviceService.listGroups.Where(n => n.Name == "Vibrate").FirstOrDefault();
                VibrateDevice = VibrateGroup.listDevices.Where(c => c.ClientHandle == TankNo).FirstOrDefault();
                this.TankNo = TankNo;
                // Hooks up the write-complete and countdown handlers that drive every later write
                // cycle.
                InitLoadOPCNextMeasuringFlag();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MicroScale);
            }
        }

        /// <summary>
        /// 初始化下次测定标记
        /// </summary>
        private void InitLoadOPCNextMeasuringFlag()
        {
            try
            {
                FpVibrateFlag = new FatekProtocol();
                ((FatekProtocolYH)FpVibrateFlag).WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpVibrateFlag_WriteSeriesDataComplete);
                // Countdown lengths are 10 and 2 in the Dountdown's own units: the longer one is
                // the write timeout, the shorter one the on time before switching off.
                DountdownVibrateFlag = new Dountdown(10);
                DountdownVibrateFlag.TimeElapsedComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DountdownEventArgs(DountdownVibrateFlag_TimeElapsedComplete);
                DountdownVibrateFlag_F = new Dountdown(2);
                DountdownVibrateFlag_F.TimeElapsedComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DountdownEventArgs(DountdownVibrateFlag_F_TimeElapsedComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MicroScale);
            }
        }


        /// <summary>
        /// 振动标记写入
        /// </summary>
        /// <param name="Flag"></param>
        public void VibrateFlagWrite(bool Flag)
        {
            try
            {
                bool isIdle;
                // The gate is tested and cleared under the lock, so two concurrent callers cannot
                // both see it open.
                lock (vibrateLock)
                {
                    isIdle = isVibrateFlag;
                    isVibrateFlag = false;
                }
                // A write is already in flight, so the request is logged with its value and
                // discarded, not queued.
                if (!isIdle)
                {
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("写入振动标记{0}中.....", Flag));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Vibrate, "Vibrate" + TankNo);
                }
                else
                {
                    // The PLC write runs on a worker thread so the caller is not blocked.
                    using (BackgroundWorker bw = new BackgroundWorker())
                    {
                        bw.DoWork += (send, args) =>
                        {
                            try
                            {
                                // Stored before writing so the completion handler knows whether
                                // the value was true.
                                VibrateFlag = Flag;
                                arrLog = new ArrayList();
                                arrLog.Add(string.Format("振动标记{0}", Flag));
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Vibrate, "Vibrate" + TankNo);
                                // 写入中
                                isVibrateFlag = false;
                                // 写入振动标记
                                ((FatekProtocolYH)FpVibrateFlag).WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.x操作码45, VibrateDevice.IO_Address, new String[] { Flag ? "1" : "0" });
                                // The timeout starts after the write is sent; the Flag in the
                                // argument array is what DountdownVibrateFlag_TimeElapsedComplete
                                // resends.
                                DountdownVibrateFlag.Start(new object[] { Flag });
                                arrLog = new ArrayList();
                                arrLog.Add(string.Format("振动标记{0}结束", Flag));
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Vibrate, "Vibrate" + TankNo);
                            }
                            catch (Exception ex)
                            {
                                // Reopens the gate so that a failed send does not block later
                                // requests.
                                isVibrateFlag = true;
                                Log.GetIns().WriteErrorLog(ex, Log.LogType.MicroScale);
                            }
                        };
                        bw.RunWorkerCompleted += (send, args) =>
                        {
                            bw.Dispose();
                        };
                        bw.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                isVibrateFlag = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MicroScale);
            }
        }

       

        private void FpVibrateFlag_WriteSeriesDataComplete(object sender, Dictionary<String, String> pointValue)
        {
            try
            {
                // Cancels the timeout so it cannot trigger a resend of a write that already
                // succeeded.
                DountdownVibrateFlag.Stop();
                isVibrateFlag = true;
                arrLog = new ArrayList();
                arrLog.Add("振动标记成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Vibrate, "Vibrate" + TankNo);
                // Only a true write schedules the automatic off write; the false write it causes
                // completes with VibrateFlag false and ends the cycle. Trace: true, then "1"
                // written, then the 2-count, then VibrateFlagWrite(false), then "0" written, then
                // stop.
                if (VibrateFlag)
                {
                    DountdownVibrateFlag_F.Start(new object[0]);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MicroScale);
            }
        }

        private void DountdownVibrateFlag_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // Only the single-element array started by VibrateFlagWrite is handled; any other
                // shape is ignored.
                if (ActionEventArgs != null && ActionEventArgs.Count() == 1)
                {
                    // The boxed bool's ToString gives "True" or "False", which bool.Parse accepts.
                    bool Flag = bool.Parse(ActionEventArgs[0].ToString());
                    // The gate must be reopened first, otherwise the resend below would be dropped
                    // as busy.
                    isVibrateFlag = true;
                    arrLog = new ArrayList();
                    arrLog.Add("振动标记写入失败,超时");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Vibrate, "Vibrate" + TankNo);
                    VibrateFlagWrite(Flag);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MicroScale);
            }
        }

        private void DountdownVibrateFlag_F_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("振动旗标OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Vibrate, "Vibrate" + TankNo);
                // If another write is in progress at this moment, VibrateFlagWrite drops this off
                // request and only logs it.
                VibrateFlagWrite(false);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MicroScale);
            }
        }
    }
}
