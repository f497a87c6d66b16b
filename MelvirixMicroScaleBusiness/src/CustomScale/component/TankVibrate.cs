/*
 * Drives a tank's vibrate IO point through a device group, writing 1 to switch it on and 0 to
 * switch it off, and retries writes that fail or time out. VibrateFlagWrite claims a busy gate
 * under a lock. A background worker then fills the items, starts a timeout countdown and issues an
 * asynchronous write. The completion handler stops that countdown and reopens the gate. A
 * successful on-write starts a second countdown whose expiry writes off, so one call with true
 * yields an on-then-off pulse. A failed or overdue write calls VibrateFlagWrite again.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using Common;
using DriverServiceEx;
using DriverServiceEx.Device;

namespace Melvirix.MicroScale.Business.CustomScale.component
{
    /// <summary>
    /// 投料罐摇晃控制
    /// </summary>
    public class TankVibrate
    {
        #region 变量定义
        //日志对象
        private ArrayList arrLog;
        //总线
        private ISubServer ISubServer;
        //报文通道
        private Channel<Group<Item>> IDeviceChannel;
        //振动标记
        private ISubGroup ISubGroupVibrateFlag;
        //振动更新倒计时
        private Dountdown DountdownVibrateFlag;
        //振动关闭倒计时
        private Dountdown DountdownVibrateFlag_F;
        #endregion

        #region 成员属性
        /// <summary>
        /// 投料罐号
        /// </summary>
        public int TankNo
        {
            get;
            set;
        }

        //IO点是否可用
        private bool isVibrateFlag = true;
        //写入标记同步锁
        private readonly object vibrateLock = new object();
        //相对于IO点的值
        private bool VibrateFlag = true;
        #endregion

        #region 构造函数 · TankVibrate(ISubServer ISubServer, Channel<Group<Item>> IDeviceChannel, int TankNo)
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ISubServer">连接总线</param>
        /// <param name="IDeviceChannel">报文通道</param>
        /// <param name="TankNo">投料罐号</param>
        public TankVibrate(ISubServer ISubServer, Channel<Group<Item>> IDeviceChannel, int TankNo)
        {
            try
            {
                // InitLoadVibrateFlag uses ISubServer, IDeviceChannel and TankNo, so they are
                // assigned first; a failure is only logged and the object is still constructed.
                this.ISubServer = ISubServer;
                this.IDeviceChannel = IDeviceChannel;
                this.TankNo = TankNo;
                InitLoadVibrateFlag();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        #endregion

        #region 加载振动信息块 · InitLoadVibrateFlag()
        /// <summary>
        /// 加载振动信息块
        /// </summary>
        private void InitLoadVibrateFlag()
        {
            try
            {
                // The group name pads TankNo to two digits, so tank 3 gives "Vibrate_03".
                ISubGroupVibrateFlag = ISubServer.CreateGroup(IDeviceChannel, "Vibrate_" + string.Format("{0:00}", TankNo));
                ISubGroupVibrateFlag.AsyncWriteComplete += ISubGroupVibrateFlag_AsyncWriteComplete;
                // The countdown built with 10 guards each write and is stopped on completion; the
                // one built with 2 starts only after a successful on-write and switches the point
                // off when it expires.
                DountdownVibrateFlag = new Dountdown(10);
                DountdownVibrateFlag.TimeElapsedComplete += DountdownVibrateFlag_TimeElapsedComplete;
                DountdownVibrateFlag_F = new Dountdown(2);
                DountdownVibrateFlag_F.TimeElapsedComplete += DountdownVibrateFlag_F_TimeElapsedComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        #endregion

        #region 写入摇晃标记 · VibrateFlagWrite()
        /// <summary>
        /// 写入摇晃标记
        /// </summary>
        public void VibrateFlagWrite(bool Flag)
        {
            try
            {
                // isVibrateFlag is the gate, where true means no write is outstanding. Checking
                // and clearing it under the lock lets only one caller start a write; the others
                // are logged and dropped, not queued.
                lock (vibrateLock)
                {
                    if (!isVibrateFlag)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("写入振动标记{0}中.....", Flag));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEVICEEXCEPTION, "Vibrate" + TankNo);
                        return;
                    }
                    isVibrateFlag = false;
                }
                using (BackgroundWorker b = new BackgroundWorker())
                {
                    b.DoWork += (send, args) =>
                    {
                        try
                        {
                            // The completion handler reads this to decide whether the write was an
                            // on-write that needs the off countdown.
                            VibrateFlag = Flag;
                            arrLog = new ArrayList();
                            arrLog.Add(string.Format("振动标记{0}", Flag));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEVICEEXCEPTION, "Vibrate" + TankNo);
                            isVibrateFlag = false;
                            // Every item in the group gets the same value: 1 for on and 0 for off.
                            ISubGroupVibrateFlag.DeviceGroup.ListItems.ForEach(v => v.Value = Flag ? 1 : 0);
                            // The countdown starts before the write with Flag as its argument, so
                            // a reply that never arrives hands Flag back through the timeout
                            // handler.
                            DountdownVibrateFlag.Start(Flag);
                            // With TransactionID 5, an on-write is sent with 5 and an off-write
                            // with 6, which lets a failed completion recover which value to retry.
                            ISubGroupVibrateFlag.AsyncWrite(ISubGroupVibrateFlag.DeviceGroup.ListItems.ToArray(), Flag ? ISubGroupVibrateFlag.DeviceGroup.TransactionID : ISubGroupVibrateFlag.DeviceGroup.TransactionID + 1);
                            arrLog = new ArrayList();
                            arrLog.Add(string.Format("振动标记{0}结束", Flag));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEVICEEXCEPTION, "Vibrate" + TankNo);
                        }
                        catch (Exception ex)
                        {
                            // Reopening the gate on error lets the next call write again instead
                            // of being dropped.
                            isVibrateFlag = true;
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
                        }
                    };
                    b.RunWorkerCompleted += (send, args) =>
                    {
                        b.Dispose();
                    };
                    b.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                isVibrateFlag = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        #endregion

        #region IO点写入成功 · ISubGroupVibrateFlag_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        /// <summary>
        /// IO点写入成功
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        void ISubGroupVibrateFlag_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Stopping the timeout first keeps the countdown from also retrying a write that
                // has already answered.
                DountdownVibrateFlag.Stop();
                isVibrateFlag = true;
                int TransactionID;
                int.TryParse(requestHandle.ToString(), out TransactionID);
                // Success needs a non-null result with no item whose ResultID is false; an empty
                // array counts as success.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("振动标记成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEVICEEXCEPTION, "Vibrate" + TankNo);
                    if (VibrateFlag)
                    {
                        DountdownVibrateFlag_F.Start();
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("振动标记失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEVICEEXCEPTION, "Vibrate" + TankNo);
                    // The retry is true only when the parsed handle equals the current
                    // TransactionID. With TransactionID 5, a handle of 6 retries false. A handle
                    // that fails to parse becomes 0 and retries false unless TransactionID is 0.
                    VibrateFlagWrite(TransactionID == ISubGroupVibrateFlag.DeviceGroup.TransactionID);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        #endregion

        #region 写入振动点计时完成 · DountdownVibrateFlag_TimeElapsedComplete(object[] ActionEventArgs)
        /// <summary>
        /// 写入振动点计时完成
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        void DountdownVibrateFlag_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // Only a single argument, parsed as a bool, is handled; any other shape is ignored
                // and the gate is left unchanged.
                if (ActionEventArgs != null && ActionEventArgs.Count() == 1)
                {
                    bool Flag = bool.Parse(ActionEventArgs[0].ToString());
                    // The gate is reopened before the retry because VibrateFlagWrite would
                    // otherwise log and return without writing.
                    isVibrateFlag = true;
                    arrLog = new ArrayList();
                    arrLog.Add("振动标记写入失败,超时");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEVICEEXCEPTION, "Vibrate" + TankNo);
                    VibrateFlagWrite(Flag);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        #endregion

        #region IO点写入成功后计时完成 · DountdownVibrateFlag_F_TimeElapsedComplete(object[] ActionEventArgs)
        /// <summary>
        /// IO点写入成功后计时完成
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        void DountdownVibrateFlag_F_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("振动旗标OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEVICEEXCEPTION, "Vibrate" + TankNo);
                // This ends the pulse; the off-write passes the same gate, so it is dropped if
                // another write is still outstanding.
                VibrateFlagWrite(false);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        #endregion
    }
}
