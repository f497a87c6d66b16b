/*
 * Connects a weighing line to a PLC through a subscription server and one device channel, and runs
 * two request/acknowledge handshakes with it. In formula download the PC writes recipe values for
 * up to 25 buckets; in data upload the PC reads bucket weighing values. The constructor marks the
 * busy flags idle and starts each setup routine, and the routines shown build their groups,
 * handshake objects and countdowns on a BackgroundWorker. Driver events move each handshake
 * forward: handlers here log each stage and either answer directly (writing the PC point ON when
 * both PLC points go ON) or raise this class's own events, whose subscribers must call the next
 * public step, such as FormulaWrite, GetFormulaPLCRepuest or FormulaPCHandShake(false). While a
 * write or read is running, isFormulaWrite or isBucketWeighingRead is false and a second call only
 * logs, and a formula write that gets no completion before its countdown elapses is sent again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
 
using DriverServiceEx;
using DriverServiceEx.Device;
using Device = DriverServiceEx.Device;
using Common;
using CustomScale.Business.Common.SystemManage.SystemClass;
using System.Linq;
using System.Linq.Expressions;
using DriverServiceEx.Handshake;
using CustomScale.Business.CustomModel;
using System.ComponentModel;
using System.Threading.Tasks;
using AutoScale.BLL;
using AutoScale.Model;
namespace CustomScale.Business.CustomScale
{
   /// <summary>
   /// VanScale类
   /// </summary>
    public partial class VanScale
    {
        /// <summary>
        /// 扫描写码完成事件
        /// </summary>
        public event DeviceActionEventArgs ScanWriteComplete
        {
            // The accessors forward straight to the private delegate field, so code in the class
            // can test that field for null and invoke it directly, as isPLCStateChange does with
            // connectionComplete.
            add { scanWriteComplete += value; }
            remove { scanWriteComplete -= value; }
        }
        /// <summary>
        /// 扫描写码清空桶号完成事件
        /// </summary>
        public event DeviceActionEventArgs ScanResetBucketNoComplete
        {
            add { scanResetBucketNoComplete += value; }
            remove { scanResetBucketNoComplete -= value; }
        }
        /// <summary>
        /// 扫描写码重置测量中标志位完成事件
        /// </summary>
        public event DeviceActionEventArgs ScanResetFlagComplete
        {
            add { scanResetFlagComplete += value; }
            remove { scanResetFlagComplete -= value; }
        }
        /// <summary>
        /// PLC连接状态完成事件
        /// </summary>
        public event ConnectionEventArgs ConnectionComplete
        {
            // Handlers receive the boolean read from the DeviceState group, which
            // ISubGroupState_DataChanged forwards through isPLCStateChange.
            add { connectionComplete += value; }
            remove { connectionComplete -= value; }
        }
        /// <summary>
        /// 称重实时值存入数据库完成事件
        /// </summary>
        public event DeviceActionEventArgs ScaleCheckRecordData
        {
            add { scaleCheckRecordData += value; }
            remove { scaleCheckRecordData -= value; }
        }
        /// <summary>
        /// 系统重启开机加载数据完成事件
        /// </summary>
        public event DeviceActionEventArgs SystemResetInitLoadComplete
        {
            add { systemResetInitLoadComplete += value; }
            remove { systemResetInitLoadComplete -= value; }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public VanScale(SystemSetting systemSetting)
        {
            // arrLog is one shared field; each logging step below replaces it with a new ArrayList
            // before adding its message, so a message from an earlier step is never logged a
            // second time.
            arrLog = new ArrayList();
            // These flags start as true, which means the matching operation is idle; FormulaWrite
            // and BucketWeighingRead return early while isFormulaWrite or isBucketWeighingRead is
            // false.
            isFormulaWrite = true;
            isBucketWeighingRead = true;
            isPCControlReset = true;
            isPause = true;
            isAuto_Manual = true;
            isPCAlarm = true;
            isNextMeasuringFlag = true;
            isManualMeasuringSignal = true;
            isBarcodeCodeScanning = true;
            try
            {
                this.systemSetting = systemSetting;
                ISubServer = SubsystemSetting.ISubServer;//订阅者
                // Takes the first enabled channel, or null when none is enabled; the setup
                // routines and the log calls dereference IDeviceChannel, so with no enabled
                // channel they fall into their catch blocks and nothing gets subscribed.
                IDeviceChannel = SubsystemSetting.IDeviceService.ListItems.Where(v => v.Enabled).FirstOrDefault();//设备

                // The routines shown here queue their work on a BackgroundWorker and return at
                // once, so the constructor can finish before the groups, handshake objects and
                // countdowns exist.
                InitLoadPLCConnectionState();//初始化加载PLC连接状态
                InitLoadSubFormula();//初始化加载写配方信息
                InitLoadSubBucketWeighing();//初始化加载获取桶号计量重量信息
                InitLoadSubMeasuringFlag();//初始化加载正在测量中标志位
                InitLoadSubNextMeasuringFlag();//初始化加载前端桶测量下一桶号
                InitLoadSubAlarm();//初始化加载报警信息
                InitLoadSubControlPoint();//初始化加载其他监控点
                InitLoadSystemRun();//初始化加载大车是否运转
                InitLoadSubScaleRealValue();//称重实时数据
                InitLoadSubMeasuringBucketWeighing();//初始化加载测量桶号计量重量信息
                InitLoadPause();//初始化暂停投产系统位
                InitLoadAuto_Maual();//初始化自动手动模式系统位
                InitLoadPCControlReset();//初始化PC控制复位
                InitLoadManualMeasuringSignal();//PC控制手动测量
                InitLoadPCAlarm();//PC报警
                InitLoadOPCEmptyBucketCheckScale();//OPC空桶检查重置
                InitLoadVibrationOpen();//给料斗振动
                InitLoadVibrationClose();//关闭给料斗振动
                InitLoadOtherSystemParameter();//称料工艺参数
                InitLoadMeasuringTimeout();//称重超时时间
                InitLoadMachineType();//缠绕机类型
                InitLoadEmptyMachine();//PC空桶上空桶机
                InitLoadBlankingWay();//下料方式
                InitLoadBarcodeCodeScanning();//扫码写码
            }
            catch (Exception err)
            {
                // A failure anywhere in this block skips every setup call after it, yet the object
                // is still constructed, with those fields left unassigned.
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }
        }

       /// <summary>
        /// 初始化加载PLC连接状态
       /// </summary>
        void InitLoadPLCConnectionState()
        {
            
            try
            {
                // The using block disposes the worker as soon as RunWorkerAsync returns, and the
                // completed handler disposes it again; disposing a BackgroundWorker does not
                // cancel DoWork, which still runs on a thread-pool thread.
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork +=
                        delegate(object send, DoWorkEventArgs args)
                        {
                            try
                            {
                                // FirstOrDefault yields null when the channel has no item named
                                // DeviceState.
                                GroupState = IDeviceChannel.ListItems.Where(sn => sn.Name == "DeviceState").FirstOrDefault();
                                // From here on, every change in this group reaches
                                // ISubGroupState_DataChanged, which passes the connection value to
                                // ConnectionComplete subscribers.
                                ISubGroupState = ISubServer.CreateGroup(GroupState); ISubGroupState.DataChanged += new DriverServiceEx.ReceiveEvent.DataChangedEventHandler(ISubGroupState_DataChanged);
                            }
                            catch (Exception e)
                            {
                                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
                            }
                        };
                    worker.RunWorkerCompleted += (send, args) =>
                    {
                        if (worker != null) { worker.Dispose(); }
                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }
        }

        /// <summary>
        /// PLC状态改变
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        void ISubGroupState_DataChanged(Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null)
                {
                    foreach (Device.Item item in ItemValues)
                    {
                        // Only an item whose result succeeded and whose client handle is 1 counts,
                        // and the loop stops at the first such item; for items (handle 2, good),
                        // (handle 1, failed), (handle 1, good, true) only the third is forwarded,
                        // so subscribers get true.
                        if (item.ResultID && item.ClientHandle == 1)
                        {
                            isPLCStateChange(item.BooleanValue); break;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }
        }

        /// <summary>
        /// PLC状态改变
        /// </summary>
        /// <param name="isConnection"></param>
        void isPLCStateChange(bool isConnection)
        {
            try
            {
                // connectionComplete is the backing delegate of ConnectionComplete, and a null check guards the
                // case where nobody has subscribed.
                if (connectionComplete != null) { connectionComplete(isConnection); }
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }
        }

       /// <summary>
        /// 初始化加载写配方
       /// </summary>
        void InitLoadSubFormula()
        {
            try
            {
                
                // Same worker pattern as InitLoadPLCConnectionState; until DoWork has run, this
                // routine has not assigned IPLCRepuestHandshakeFormula, ISubGroupFormula or
                // DountdownFormula, and an earlier call to FormulaWrite or FormulaPCHandShake
                // fails into its catch block.
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork +=
                        delegate(object send, DoWorkEventArgs args)
                        {
                            try
                            {
                                // The handshake object for the FormulaDownLoad points reports each
                                // stage of the exchange through the events subscribed below, and
                                // those handlers are what move the PC side forward.
                                IPLCRepuestHandshakeFormula = ISubServer.CreatePLCRepuestHandshake(IDeviceChannel, "FormulaDownLoad");//配方下载交握信号
                                IPLCRepuestHandshakeFormula.DeviceActionComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeFormula_DeviceActionComplete);//开始执行配方交换(两个点位同时为ON)
                                IPLCRepuestHandshakeFormula.ReceiveOFFComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeFormula_ReceiveOFFComplete);//开始写入交握 OFFComplete
                                IPLCRepuestHandshakeFormula.ReceiveONComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeFormula_ReceiveONComplete);//开始写入交握 ONComplete
                                IPLCRepuestHandshakeFormula.RequestOFFComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeFormula_RequestOFFComplete);//PLC 请求写配方交换信号 OFF
                                IPLCRepuestHandshakeFormula.StartOFFComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeFormula_StartOFFComplete);//PLC 开始写配方交换信号 OFF

                                // FormulaWrite finds its points in this group by name plus a
                                // 1-based slot number, such as BucketNo1 or LightAddTime25.
                                ISubGroupFormula = ISubServer.CreateGroup(IDeviceChannel, "Formula");//写配方BucketFormula
                                // The handler stops the countdown, clears the busy flag, and then
                                // either raises FormulaAutoWriteComplete or writes the same
                                // formulas again.
                                ISubGroupFormula.AsyncWriteComplete += new DriverServiceEx.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupFormula_AsyncWriteComplete);//写监听结果事件
                                // Created with 90, which the existing note gives as seconds;
                                // FormulaWrite starts it and ISubGroupFormula_AsyncWriteComplete
                                // stops it, so when no completion arrives first,
                                // DountdownFormula_TimeElapsedComplete sends the write again.
                                DountdownFormula = new Dountdown(90);//90秒内没写成功就超时
                                DountdownFormula.TimeElapsedComplete += new DriverServiceEx.ReceiveEvent.DountdownEventArgs(DountdownFormula_TimeElapsedComplete);//倒计时结束事件
                            }
                            catch (Exception e)
                            {
                                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
                            }
                        };
                    worker.RunWorkerCompleted += (send, args) =>
                    {
                        if (worker != null) { worker.Dispose(); }
                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }
        }

       /// <summary>
        /// 开始执行配方下载交握信号成功
       /// </summary>
       /// <param name="ActionEventArgs"></param>
        void IPLCRepuestHandshakeFormula_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                // Runs when the driver reports both formula download points ON; it answers at once
                // by writing the PC handshake point ON, and the confirmation of that write arrives
                // in IPLCRepuestHandshakeFormula_ReceiveONComplete.
                arrLog = new ArrayList();
                arrLog.Add("PLC 配方下载点位同时ON");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC交互, IDeviceChannel.Name + IDeviceChannel.LineNo);
                arrLog = new ArrayList();
                arrLog.Add("开始写入PC 配方交握 TRUE");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC交互, IDeviceChannel.Name + IDeviceChannel.LineNo);
                FormulaPCHandShake(true);
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }
        }
        /// <summary>
        /// PC 配方下载交互信号
        /// </summary>
        /// <param name="value"></param>
        public void FormulaPCHandShake(bool value)
        {
            try
            {
                // Unlike DataUploadPCHandShake, this calls the handshake object on the caller's
                // own thread, so when it is called from
                // IPLCRepuestHandshakeFormula_DeviceActionComplete it runs inside that driver
                // event.
                if (value)
                {
                    // Confirmation of ReceiveON comes through
                    // IPLCRepuestHandshakeFormula_ReceiveONComplete, and confirmation of
                    // ReceiveOFF through IPLCRepuestHandshakeFormula_ReceiveOFFComplete.
                    IPLCRepuestHandshakeFormula.ReceiveON();
                }
                else
                {
                    IPLCRepuestHandshakeFormula.ReceiveOFF();
                }
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 配方写入准备完成 ON
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        void IPLCRepuestHandshakeFormula_ReceiveONComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 配方下载信号开始写入 True 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC交互, IDeviceChannel.Name + IDeviceChannel.LineNo);
                // Subscribers to FormulaReceiveONComplete are expected to start the formula write once the PC ON write
                // has been confirmed.
                if (FormulaReceiveONComplete != null)
                {
                    FormulaReceiveONComplete();
                }
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 获取PLC配方下载交握OFF
        /// </summary>
        public void GetFormulaPLCRepuest()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 配方下载 Requst OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC交互, IDeviceChannel.Name + IDeviceChannel.LineNo);
                // When the PLC request point is seen OFF,
                // IPLCRepuestHandshakeFormula_RequestOFFComplete runs and raises
                // FormulaRequestComplete.
                IPLCRepuestHandshakeFormula.GetRequestOFF();
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }
        }
        /// <summary>
        /// 获取PLC下载配方Requst OFF完成
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        void IPLCRepuestHandshakeFormula_RequestOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 配方下载 Requst OFF Complete,开始写入PC 配方交握OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC交互, IDeviceChannel.Name + IDeviceChannel.LineNo);
                // FormulaRequestComplete is raised once the PLC request has dropped to OFF, which is the point where
                // the PC side is expected to write its own OFF.
                if (FormulaRequestComplete != null)
                {
                    FormulaRequestComplete();
                }
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }
        }
        /// <summary>
        /// 监听配方下载交握信号 Receive OFFComplete
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        void IPLCRepuestHandshakeFormula_ReceiveOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 配方下载信号开始写入 False 成功");
                // This only logs and raises no event of this class, so the formula exchange ends
                // with the confirmed PC OFF write.
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC交互, IDeviceChannel.Name + IDeviceChannel.LineNo);
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }
        }
        /// <summary>
        /// 监听配方下载交握信号 StartOFFComplete
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        void IPLCRepuestHandshakeFormula_StartOFFComplete(object ActionEventArgs)
        {
           
        }

        /// <summary>
        /// Holds the ManualMeasuringFlag of the latest FormulaWrite call that passed the busy
        /// check, so a failed write can be repeated with the same flag; it is overwritten even when
        /// that call's list is null.
        /// </summary>
        private int formulaManualMeasuringFlag;

       /// <summary>
        /// 写配方
        /// </summary>
        /// <param name="listBucketFormulas"></param>
        public void FormulaWrite(List<FormulaDetailModel> listBucketFormulas, int ManualMeasuringFlag)
        {
            try
            {
                // While a write is running, a second call only logs and returns, and its arguments
                // are dropped rather than queued.
                if (!isFormulaWrite)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入配方信息过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC交互, IDeviceChannel.Name + IDeviceChannel.LineNo); return;
                }
                // The arguments go into fields before the null check so
                // ISubGroupFormula_AsyncWriteComplete can send them again on failure; a null list
                // leaves the flag true and writes nothing.
                this.listBucketFormulas = listBucketFormulas;
                this.formulaManualMeasuringFlag = ManualMeasuringFlag;
                if (this.listBucketFormulas == null) { isFormulaWrite = true; return; }
                // The task body uses this call's parameters, not the fields, so a later call that
                // replaces the fields does not change what this task writes; isFormulaWrite is
                // cleared inside the task rather than before it starts.
                Task task = new Task(() =>
                {
                    try
                    {
                        isFormulaWrite = false;
                        int iCount;
                        List<Device.Item> myListDeviceItem = new List<Device.Item>();
                        if (listBucketFormulas != null)
                        {
                            // At most 25 buckets are written per call: with 30 formulas, entries 0
                            // to 24 fill slots 1 to 25 and entries 25 to 29 are not written; with
                            // 7 formulas, only slots 1 to 7 are touched.
                            if (listBucketFormulas.Count >= 25)
                            {
                                iCount = 25;
                            }
                            else
                            {
                                iCount = listBucketFormulas.Count;
                            }
                            for (int i = 0; i < iCount; i++)
                            {
                                // All items found for each of the eleven names are added to the
                                // write list even when the formula entry is null; entry i maps to
                                // names ending in i+1, so entry 0 goes to BucketNo1 and so on.
                                myListDeviceItem.AddRange(ISubGroupFormula.DeviceGroup.SeekItems("BucketNo" + (i + 1)));
                                myListDeviceItem.AddRange(ISubGroupFormula.DeviceGroup.SeekItems("DischVelo" + (i + 1)));
                                myListDeviceItem.AddRange(ISubGroupFormula.DeviceGroup.SeekItems("DischOpenWeigh" + (i + 1)));
                                myListDeviceItem.AddRange(ISubGroupFormula.DeviceGroup.SeekItems("AddOpenLeft" + (i + 1)));
                                myListDeviceItem.AddRange(ISubGroupFormula.DeviceGroup.SeekItems("AddOpenIn2" + (i + 1)));
                                myListDeviceItem.AddRange(ISubGroupFormula.DeviceGroup.SeekItems("AddOpenIn1" + (i + 1)));
                                myListDeviceItem.AddRange(ISubGroupFormula.DeviceGroup.SeekItems("DischComeBack" + (i + 1)));
                                myListDeviceItem.AddRange(ISubGroupFormula.DeviceGroup.SeekItems("AddGClose" + (i + 1)));
                                myListDeviceItem.AddRange(ISubGroupFormula.DeviceGroup.SeekItems("DrictGClose" + (i + 1)));
                                myListDeviceItem.AddRange(ISubGroupFormula.DeviceGroup.SeekItems("LightAddTime" + (i + 1)));
                                myListDeviceItem.AddRange(ISubGroupFormula.DeviceGroup.SeekItems("ManualMeasuringFlag" + (i + 1)));
                                // For a null entry, that slot's points stay in the write list with
                                // whatever Value those items already hold.
                                if (listBucketFormulas[i] != null)
                                {
                                    // Each value goes to the first item SeekItems returns for the
                                    // name; if no item matches, indexing [0] throws, the catch
                                    // sets isFormulaWrite back to true, and nothing is written.
                                    ISubGroupFormula.DeviceGroup.SeekItems("BucketNo" + (i + 1))[0].Value = listBucketFormulas[i].BucketNo;
                                    ISubGroupFormula.DeviceGroup.SeekItems("DischVelo" + (i + 1))[0].Value = listBucketFormulas[i].DischVelo;
                                    ISubGroupFormula.DeviceGroup.SeekItems("DischOpenWeigh" + (i + 1))[0].Value = listBucketFormulas[i].DischOpenWeigh;
                                    ISubGroupFormula.DeviceGroup.SeekItems("AddOpenLeft" + (i + 1))[0].Value = listBucketFormulas[i].AddOpenLeft;
                                    ISubGroupFormula.DeviceGroup.SeekItems("AddOpenIn2" + (i + 1))[0].Value = listBucketFormulas[i].AddOpenIn2;
                                    ISubGroupFormula.DeviceGroup.SeekItems("AddOpenIn1" + (i + 1))[0].Value = listBucketFormulas[i].AddOpenIn1;
                                    ISubGroupFormula.DeviceGroup.SeekItems("DischComeBack" + (i + 1))[0].Value = listBucketFormulas[i].DischComeBack;
                                    ISubGroupFormula.DeviceGroup.SeekItems("AddGClose" + (i + 1))[0].Value = listBucketFormulas[i].AddGClose;
                                    ISubGroupFormula.DeviceGroup.SeekItems("DrictGClose" + (i + 1))[0].Value = listBucketFormulas[i].DrictGClose;
                                    ISubGroupFormula.DeviceGroup.SeekItems("LightAddTime" + (i + 1))[0].Value = listBucketFormulas[i].LightAddTime;
                                    // Every slot gets the same flag, this call's argument, instead
                                    // of a value taken from the formula entry.
                                    ISubGroupFormula.DeviceGroup.SeekItems("ManualMeasuringFlag" + (i + 1))[0].Value = ManualMeasuringFlag;
                                }
                            }
                            // The countdown starts before the write is issued, so a write that
                            // never completes still ends in DountdownFormula_TimeElapsedComplete,
                            // which reads the list from index 0 and the flag from index 1 of its
                            // argument array; keep the order list, then flag.
                            DountdownFormula.Start(listBucketFormulas, ManualMeasuringFlag);//开启监听配方写入超时
                            arrLog = new ArrayList();
                            arrLog.Add("开始写入配方信息");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC交互, IDeviceChannel.Name + IDeviceChannel.LineNo);
                            // All collected points are written in one asynchronous call tagged
                            // with the group's TransactionID; isFormulaWrite stays false until
                            // ISubGroupFormula_AsyncWriteComplete or the countdown handler resets
                            // it.
                            ISubGroupFormula.AsyncWrite(myListDeviceItem.ToArray(), ISubGroupFormula.DeviceGroup.TransactionID);//对分组中每个点位全部异步写
                        }
                    }
                    catch (Exception e)
                    {
                        // Resetting the busy flag on any failure lets the next FormulaWrite call
                        // proceed instead of being refused.
                        isFormulaWrite = true;
                        Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
                    }
                });
                task.Start();
            }
            catch (Exception err)
            {
                isFormulaWrite = true;
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }

        }

       /// <summary>
        /// 监听写配方异步写结果
       /// </summary>
       /// <param name="ItemValues"></param>
       /// <param name="requestHandle"></param>
        void ISubGroupFormula_AsyncWriteComplete(Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Stopping the countdown first keeps the timeout handler from resending a write
                // that has completed, and resetting isFormulaWrite before the result check keeps
                // the retry below from being refused by its own busy check.
                DountdownFormula.Stop();
                isFormulaWrite = true;
                int TransactionID;
                int.TryParse(requestHandle.ToString(), out TransactionID);
                // Success needs a non-null array in which no item has ResultID false; with 275
                // items (25 slots times 11 points) and one failed item the count is 1, so
                // everything is written again, while an empty array counts as success.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("配方写入成功,开始获取配方下载 PLC Request OFF");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC交互, IDeviceChannel.Name + IDeviceChannel.LineNo);
                    // On success the next step of the handshake is left to the FormulaAutoWriteComplete subscriber,
                    // which is expected to request the PLC Request OFF.
                    if (FormulaAutoWriteComplete != null) { FormulaAutoWriteComplete(); }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("配方写入失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC交互, IDeviceChannel.Name + IDeviceChannel.LineNo);
                    // On failure the same list is written again at once with no retry limit, so a
                    // write that keeps failing keeps retrying. The second argument becomes the
                    // ManualMeasuringFlag written to every slot; it is the flag value passed to
                    // the last FormulaWrite call.
                    FormulaWrite(listBucketFormulas, formulaManualMeasuringFlag);
                }
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }
        }
       /// <summary>
        /// 监听写配方倒计时完成
       /// </summary>
       /// <param name="ActionEventArgs"></param>
        void DountdownFormula_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // The busy flag is cleared first so the FormulaWrite call below is not refused by
                // its own check.
                isFormulaWrite = true;
                // Only a two-element array is acted on, element 0 being the formula list and
                // element 1 the flag, in the order given to DountdownFormula.Start; any other
                // shape only clears the flag, and an element of the wrong type makes its cast
                // throw into the catch.
                if (ActionEventArgs != null && ActionEventArgs.Count() == 2)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("配方写入失败,超时");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC交互, IDeviceChannel.Name + IDeviceChannel.LineNo);
                    List<FormulaDetailModel> listBucketFormulas = (List<FormulaDetailModel>)ActionEventArgs[0];
                    int ManualMeasuringFlag = (int)ActionEventArgs[1];
                    // Each time the countdown elapses without a completion, this sends a fresh
                    // write and FormulaWrite starts a new countdown, so a PLC that never answers
                    // is written to again and again.
                    FormulaWrite(listBucketFormulas, ManualMeasuringFlag);
                }
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }
        }
      
      /// <summary>
        /// 初始化加载获取桶号计量重量
      /// </summary>
        void InitLoadSubBucketWeighing()
        {
            try
            {
               
                // Same worker pattern as the other setup routines; until DoWork has run,
                // BucketWeighingRead and DataUploadPCHandShake find these fields unassigned by
                // this routine and fail into their catch blocks.
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork +=
                        delegate(object send, DoWorkEventArgs args)
                        {
                            try
                            {
                                // BucketWeighingRead reads this group and its results arrive in
                                // ISubGroupBucketWeighing_AsyncReadComplete.
                                ISubGroupBucketWeighing = ISubServer.CreateGroup(IDeviceChannel, "WeighingData");//计量重量BucketWeighing
                                ISubGroupBucketWeighing.AsyncReadComplete += new DriverServiceEx.ReceiveEvent.AsyncReadCompleteEventHandler(ISubGroupBucketWeighing_AsyncReadComplete);//读监听结果事件
                                // Also created with 90; BucketWeighingRead starts it before each
                                // read, and its elapsed handler is
                                // DountdownBucketWeighing_TimeElapsedComplete.
                                DountdownBucketWeighing = new Dountdown(90);//90秒内没读成功就超时
                                DountdownBucketWeighing.TimeElapsedComplete += new DriverServiceEx.ReceiveEvent.DountdownEventArgs(DountdownBucketWeighing_TimeElapsedComplete);//倒计时结束事件

                                // The DataUpload handshake has the same stages and handler layout
                                // as FormulaDownLoad: both PLC points ON, PC ON, PLC request OFF,
                                // then PC OFF.
                                IPLCRepuestHandshakeDataUpload = ISubServer.CreatePLCRepuestHandshake(IDeviceChannel, "DataUpload");//数据上传交握信号
                                IPLCRepuestHandshakeDataUpload.DeviceActionComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeDataUpload_DeviceActionComplete);//开始执行数据上传交换(两个点位同时为ON)
                                IPLCRepuestHandshakeDataUpload.ReceiveOFFComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeDataUpload_ReceiveOFFComplete);//开始读取交握 OFFComplete
                                IPLCRepuestHandshakeDataUpload.ReceiveONComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeDataUpload_ReceiveONComplete);//开始读取交握 ONComplete
                                IPLCRepuestHandshakeDataUpload.RequestOFFComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeDataUpload_RequestOFFComplete);//PLC 请求数据上传交换信号 OFF
                                IPLCRepuestHandshakeDataUpload.StartOFFComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeDataUpload_StartOFFComplete);//PLC 开始数据上传交换信号 OFF
                            }
                            catch (Exception e)
                            {
                                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
                            }

                        };
                    worker.RunWorkerCompleted += (send, args) =>
                    {
                        if (worker != null) { worker.Dispose(); }
                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 开始执行数据上传交握信号成功
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        void IPLCRepuestHandshakeDataUpload_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                // Runs when both data upload points are ON; the PC ON write follows at once
                // through DataUploadPCHandShake, and its confirmation arrives in
                // IPLCRepuestHandshakeDataUpload_ReceiveONComplete.
                arrLog = new ArrayList();
                arrLog.Add("PLC 数据上传点位同时ON");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC交互, IDeviceChannel.Name + IDeviceChannel.LineNo);
                arrLog = new ArrayList();
                arrLog.Add("开始写入PC 数据上传 TRUE");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC交互, IDeviceChannel.Name + IDeviceChannel.LineNo);
                DataUploadPCHandShake(true);
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }
        }
        /// <summary>
        /// PC 数据上传交互信号
        /// </summary>
        /// <param name="value"></param>
        public void DataUploadPCHandShake(bool value)
        {
            try
            {
                // The handshake call runs on a Task, so this method returns before ReceiveON or
                // ReceiveOFF is issued, and an exception from them is logged inside the task
                // without reaching the caller.
                Task task = new Task(() =>
                {
                    try
                    {
                        if (value)
                        {
                            IPLCRepuestHandshakeDataUpload.ReceiveON();
                        }
                        else
                        {
                            IPLCRepuestHandshakeDataUpload.ReceiveOFF();
                        }
                    }
                    catch (Exception e)
                    {
                        Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
                    }
                });
                task.Start();
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }
        }

        /// <summary>
        /// PC数据上传完成 ON
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        void IPLCRepuestHandshakeDataUpload_ReceiveONComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 数据上传信号开始写入 True 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC交互, IDeviceChannel.Name + IDeviceChannel.LineNo);
                // Raised after the PC ON write is confirmed; this method does not read the
                // weighing group, so the upload continues only through subscribers.
                if (DataUpLoadReceiveONComplete != null)
                {
                    DataUpLoadReceiveONComplete();
                }
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }
        }

        /// <summary>
        /// PC数据上传完成 OFF
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        void IPLCRepuestHandshakeDataUpload_ReceiveOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 数据上传信号开始写入 False 成功");
                // No event of this class is raised on the PC OFF confirmation, so the data upload
                // exchange ends with this log entry.
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC交互, IDeviceChannel.Name + IDeviceChannel.LineNo);
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }
        }
        /// <summary>
        /// 获取PLC数据上传交握OFF
        /// </summary>
        public void GetDataUploadPLCRepuest()
        {
            try
            {
                   // Unlike GetFormulaPLCRepuest, this writes no log entry first; the result is
                   // reported in IPLCRepuestHandshakeDataUpload_RequestOFFComplete.
                   IPLCRepuestHandshakeDataUpload.GetRequestOFF();
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }
        }
        /// <summary>
        /// 获取数据上传Requst OFF完成
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        void IPLCRepuestHandshakeDataUpload_RequestOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                // DataUpLoadRequestComplete is raised once the PLC data-upload request has dropped to OFF, which leaves
                // subscribers to write the PC OFF.
                arrLog.Add("获取PLC 数据上传 Requst OFF Complete,开始写入PC 配方交握OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC交互, IDeviceChannel.Name + IDeviceChannel.LineNo);
                if (DataUpLoadRequestComplete != null)
                {
                    DataUpLoadRequestComplete();
                }
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }
        }
        /// <summary>
        /// 监听数据上传交握信号 StartOFFComplete
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        void IPLCRepuestHandshakeDataUpload_StartOFFComplete(object ActionEventArgs)
        {
        
        }

       /// <summary>
        /// 获取PLC桶号计量重量(异步读)
       /// </summary>
        public void BucketWeighingRead()
        {
            try
            {
                // While a read is running, a second call logs without the channel name and returns
                // without reading.
                if (!isBucketWeighingRead)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("读取桶号计量重量过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC交互); return;
                }
                Task task = new Task(() =>
                {
                    try
                    {
                        // Within this method, the flag returns to true only when starting the
                        // countdown or the read throws.
                        isBucketWeighingRead = false;
                        // The countdown starts before the read, so a read that gets no reply still
                        // ends in DountdownBucketWeighing_TimeElapsedComplete.
                        DountdownBucketWeighing.Start();//开启点位读取超时监视
                        // Unlike FormulaWrite, no item list is built: null is passed, the group's
                        // TransactionID tags the request, and the reply arrives in
                        // ISubGroupBucketWeighing_AsyncReadComplete.
                        ISubGroupBucketWeighing.AsyncRead(null, ISubGroupBucketWeighing.DeviceGroup.TransactionID);//对分组中每个点位全部异步读
                    }
                    catch (Exception e)
                    {
                        isBucketWeighingRead = true;
                        Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
                    }
                });
                task.Start();
            }
            catch (Exception err)
            {
                isBucketWeighingRead = true;
                Log.GetIns().WriteErrorLog(err, Log.LogType.Error);
            }
        }
    }
}
