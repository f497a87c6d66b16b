/*
 * Waits for one PLC input to reach an expected value and then reports success. DeviceAction logs
 * and starts a task that reads the device's IO_Address every 100 ms, blocking the caller until the
 * read callback sees the value given as PointValue. That callback sets the shared isReceive flag,
 * which stops the loop, and raises DeviceActionComplete with "0". A missing device raises "1"
 * instead, and InitLoad also stops the polling by setting the flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common;
using DeviceService.NetWork.ReceiveEvent;
using DeviceService;
using DeviceService.NetWork;
using AutoScale.Business.Common.SystemClass;
using System.Collections;

namespace AutoScale.Business.Common.Device
{
    public class ReceiveNotify
    {
        /// <summary>
        /// Interlock Notify Device
        /// </summary>
        SystemClass.Device NotifyDevice=null;
        /// <summary>
        /// IP
        /// </summary>
        string IP = "";
        /// <summary>
        /// Port
        /// </summary>
        string Port = "";
        /// <summary>
        /// StationNo
        /// </summary>
        string StationNo = "";
        /// <summary>
        /// PointValue
        /// </summary>
        string PointValue = "0";
        /// <summary>
        /// Event delegate
        /// </summary>
        /// <param name="ActionEventArgs">0:Complete,1:Error</param>
        public delegate void DeviceActionEventArgs(string ActionEventArgs);
        /// <summary>
        /// Event delegate
        /// </summary>
        DeviceActionEventArgs DeviceActionEventArg;
        /// <summary>
        /// Event DeviceAction
        /// </summary>
        public event DeviceActionEventArgs DeviceActionComplete
        {
            add { DeviceActionEventArg += value; }
            remove { DeviceActionEventArg -= value; }
        }
        /// <summary>
        /// List log
        /// </summary>
        ArrayList arrLog = new ArrayList();
        /// <summary>
        /// PLC Fatek communication protocols
        /// </summary>
        FatekProtocol FpReceive;
        /// <summary>
        /// isReceive
        /// </summary>
        bool isReceive = true;
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="NotifyDevice">Notificacion del Dispositivo</param>
        /// <param name="IP">IP</param>
        /// <param name="Port">Port</param>
        /// <param name="StationNo">StationNo</param>
        /// <param name="PointValue">PointValue</param>
        public ReceiveNotify(SystemClass.Device NotifyDevice, string IP, string Port, string StationNo, string PointValue)
        {
            this.NotifyDevice = NotifyDevice;
            this.IP = IP;
            this.Port = Port;
            this.StationNo = StationNo;
            // PointValue is compared as a string with the first value of each read. For example,
            // "1" matches only a read whose value is exactly "1".
            this.PointValue = PointValue;
            FpReceive = new FatekProtocol();
            ((FatekProtocolYH)FpReceive).ReadSeriesDataComplete += new PLCRespondHandler(FpReceive_ReadSeriesDataComplete);
        }
        /// <summary>
        /// Inicio de notificacion
        /// </summary>
        public void DeviceAction()
        {
            try
            {
                // Unlike MasterNotify, this runs on the caller's thread. It returns only after the
                // expected value is read or InitLoad sets the flag.
                if (NotifyDevice != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add(NotifyDevice.Title + "=>Start");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC);
                    GetReceiveON();
                }
                else
                {
                    DeviceActionEventArg("1");
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }
        /// <summary>
        /// 工站初始化（时间超时后 或 正常时 需要初始化所有）
        /// </summary>
        public void InitLoad()
        {
            // Setting the flag ends a running GetReceiveON loop on its next pass, and DeviceAction
            // then returns without raising any result.
            isReceive = true;
        }

        #region Receive
        /// <summary>
        /// Recibe la peticion del PLC
        /// </summary>
        private void GetReceiveON()
        {
            try
            {
                // The flag is cleared before the task starts so the loop's first check does not
                // exit. There is no timeout: the loop runs until the callback or InitLoad sets the
                // flag.
                isReceive = false;
                Task mTask = new Task(() =>
                {
                    while (true)
                    {
                        if (isReceive) { break; }

                        ((FatekProtocolYH)FpReceive).ReadSeriesData(IP, int.Parse(Port), StationNo, CommandCode.Read, NotifyDevice.IO_Address, 1);

                        System.Threading.Thread.Sleep(100);
                    }
                });
                mTask.Start();
                mTask.Wait();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }

        private void FpReceive_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            if (pointValue.Count>0)
            {
                // Only the first returned value matters, since one point is read. Values that do
                // not match leave the flag false, and polling continues.
                if (pointValue[pointValue.Keys.First()] == PointValue)
                {
                    if (!isReceive)
                    {
                        isReceive = true;
                        arrLog = new ArrayList();
                        // The list is new and empty, so this call writes no lines.
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC);
                        DeviceActionEventArg("0"); 
                    }
                }
            }
        }
        #endregion
    }
}
