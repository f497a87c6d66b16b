/*
 * Connects a scale's PLC channel to subscription groups and handshakes, and drives the formula
 * download. The constructor stores the settings and channel and builds the per-tank helpers.
 * InitLoad then calls a fixed series of initializers; several of them create their groups and
 * handshakes on background workers, so those members stay null until the workers finish. Public
 * methods start device actions on tasks, and the matching completion handlers log each step and
 * raise events back to the caller. MFormulaWrite builds per-address formula values, hands them to
 * the group write, and uses isFormulaWrite to turn away overlapping calls.
 */
using Common;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.ReceiveEvent;
using Melvirix.MicroScale.Business.CustomModel;
using Melvirix.MicroScale.Business.CustomScale.component;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using SystemEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using FormulaDetailModel = ElmeRen.MicroScale.Business.CustomModel.FormulaDetailModel;
using FormulaSetCompleteModel = ElmeRen.MicroScale.Business.CustomModel.FormulaSetCompleteModel;

namespace Melvirix.MicroScale.Business.CustomScale
{
    internal partial class Scale
    {

        #region 事件

        public event CheckScaleEventArgs EPCCheckScaleComplete;
        public event DeviceActionEventArgs EPCCheckScaleHandShakeOffComplete;
        public event DeviceActionEventArgs EPCCalibrationScaleHandShakeOnComplete;
        public event CheckScaleEventArgs EPCCalibrationScaleComplete;
        public event CheckScaleEventArgs EPCCalibrationRunComplete;
        public event DeviceActionEventArgs EResetInLoadComplete;
        public event SaveParameterActionEventArgs ESaveParameterComplete;
        public event GetDoubleValueEventArgs EGetDoubleParameterComplete;
        public event GetBoolenValueEventArgs EGetBoolenParameterComplete;
        public event ManualSignalEventArgs EManualSignalComplete;

        #endregion 事件

        #region 变量重写

        /// <summary>
        /// Built in the constructor from the channel's Name, an underscore and its LineNo, and
        /// passed to every readme log write here, so each channel's entries go under their own
        /// label; a channel named Line with LineNo 2 gives "Line_2".
        /// </summary>
        protected string LogTypeName = "";
        /// <summary>
        /// Each log site in this file replaces it with a new list holding one message right before
        /// the write, instead of clearing it.
        /// </summary>
        ArrayList arrLog = new ArrayList();
        /// <summary>
        /// Holds 24 vibration helpers; the constructor fills every slot and numbers them 1 to 24
        /// from the zero-based index.
        /// </summary>
        TankVibrate[] TBibrate = new TankVibrate[24];

        /// <summary>
        /// Gate for MFormulaWrite: while false, a new call only logs that a write is in progress
        /// and returns. In this file it becomes false once the background task has built all
        /// formula values. It goes back to true only when the list passed in is null or the
        /// synchronous part of MFormulaWrite throws.
        /// </summary>
        bool isFormulaWrite = true;
        bool isBucketWeighingRead = true;
        bool isNextMeasuringFlag = true;
        bool isPCControlReset = true;
        bool isPause = true;
        bool isAuto_Manual = true;
        bool isPCAlarm = true;
        bool isBarcodeCodeScanning = true;
        bool isManualMeasuringSignal = true;
        bool isManualMeasuringFlow = true;
        bool isCheckScaleNo = true;
        bool isManualCalibration = true;
        bool isCalibrationScaleNo = true;

        #endregion 变量重写

        #region 构造方法

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="IDeviceChannel">通道服务实体</param>
        public Scale(ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass.SystemSetting systemSetting, DriverServiceEx.Device.Channel<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>> IDeviceChannel)
        {
            // Construction failures are logged and swallowed, so a Scale can exist with some
            // fields unset; if an early step throws, later ones such as LogTypeName or the
            // vibration helpers are left empty.
            try
            {
                this.systemSetting = systemSetting;
                this.IDeviceChannel = IDeviceChannel;
                // The sub-server comes from a static subsystem setting rather than the constructor
                // arguments, and it has to be read before the loop below because every TankVibrate
                // receives it.
                this.ISubServer = global::CustomScale.Business.Common.SystemManage.SystemClass.SubsystemSetting.ISubServer;
                this.LogTypeName = this.IDeviceChannel.Name + "_" + this.IDeviceChannel.LineNo;
                for (int i = 0; i < TBibrate.Length; i++)
                {
                    // Each helper shares the same sub-server and channel and gets a 1-based
                    // number, so slot 0 holds helper 1 and slot 23 holds helper 24.
                    TBibrate[i] = new TankVibrate(ISubServer, IDeviceChannel, i + 1);
                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, global::Common.Log.LogType.DEVICESERVICE);
            }
        }
        #endregion 构造方法

        #region 初始化
        /// <summary>
        /// 初始化 加载
        /// </summary>
        public void InitLoad()
        {
            // The initializers run one after another in this order, but the ones shown here only
            // queue their setup on a BackgroundWorker and return at once. InitLoad can therefore
            // finish before members such as ISubGroupState or IPCRequestHandshakeSystemRun exist;
            // MSystemRun, for instance, does nothing until its handshake is set. A throw from one
            // initializer skips every later one, since they share this single try.
            try
            {
                //链接上plc
                InitLoadPLCConnectionState();
                //系统运行
                InitLoadSystemRun();
                //OPC配方下载
                InitLoadOPCFormula();
                //OPC初投点位
                InitLoadOPCBucketWeighing();
                //OPC下斗信号
                InitLoadOPCNextMeasuringFlag();
                //OPC初投是否完成
                InitLoadOPCMeasuringBucketWeighing();
                //OPC 本体复位
                InitLoadPCControlReset();
                //OPC 暂停
                InitLoadPause();
                //OPC 手自动
                InitLoadAuto_Maual();
                //OPC 振动打开
                InitLoadVibrationOpen();
                //OPC 振动关闭
                InitLoadVibrationClose();
                //OPC系统参数
                InitLoadOtherSystemParameter();
                //初投检测超时
                InitLoadMeasuringTimeout();
                //OPC  机种
                InitLoadMachineType();
                //OPC 空投
                InitLoadEmptyMachine();
                //OPC 闭塞方式
                InitLoadBlankingWay();
                //OPC PC报警
                InitLoadPCAlarm();
                //OPC PLC报警
                InitLoadOPCAlarm();
                //OPC 管控点
                InitLoadOPCControlPoint();
                //实时值
                InitLoadSubScaleRealValue();
                //OPC 称量信号
                InitLoadSubMeasuringFlag();
                //加载速度
                InitLoadSubMeasuringSpeed();
                //OPC 点动量
                InitLoadOPCInchWeighing();
                //条码扫描
                InitLoadBarcodeCodeScanning();
                //手动投料指令
                InitLoadManualMeasuringSignal();
                //手动投料流量
                InitLoadManualMeasuringFlow();
                //校验料头
                InitLoadEmptyBucketCheckScale();
                //校正料头
                InitLoadCalibrationScale();
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, global::Common.Log.LogType.DEVICESERVICE);
            }
        }

        /// <summary>
        /// 加上PLC状态
        /// </summary>
        private void InitLoadPLCConnectionState()
        {
            try
            {
                using (System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker())
                {
                    // DoWork runs on a thread-pool thread after RunWorkerAsync returns, so the
                    // subscription below can finish after this method and the using block have
                    // already ended.
                    bw.DoWork += (send, args) =>
                    {
                        try
                        {
                            // Takes the first channel group named DeviceState; if none matches,
                            // GroupState is null and is passed to CreateGroup as is, and any
                            // exception from here on is only logged.
                            this.GroupState = this.IDeviceChannel.ListItems.Where(sn => sn.Name == "DeviceState").FirstOrDefault();

                            this.ISubGroupState = this.ISubServer.CreateGroup(GroupState);
                            // From this subscription on, PLC state changes reach
                            // ISubGroupState_DataChanged, which forwards the connection flag as a
                            // real-time event.
                            this.ISubGroupState.DataChanged += ISubGroupState_DataChanged;
                        }
                        catch (Exception exp)
                        {
                            Log.GetIns().WriteErrorLog(exp, global::Common.Log.LogType.DEVICESERVICE);
                        }
                    };
                    bw.RunWorkerCompleted += delegate
                    {
                    };
                    // The RunWorkerCompleted handler is empty, so nothing runs when setup ends;
                    // failures inside DoWork are already logged by its own catch.
                    bw.RunWorkerAsync();
                }

            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, global::Common.Log.LogType.DEVICESERVICE);
            }
        }

        /// <summary>
        /// 系统状态改变
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupState_DataChanged(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // A null array is ignored, so a change notification without items raises nothing.
                if (ItemValues != null)//PLCState
                {
                    foreach (var itemModel in ItemValues)
                    {
                        // Only an item whose read succeeded and whose ClientHandle is 1 counts as
                        // the connection flag; failed items and other handles are passed over.
                        if (itemModel.ResultID && itemModel.ClientHandle == 1)
                        {
                            isPLCStateChange(itemModel.BooleanValue);
                            // Stops at the first match, so if a batch held two such items only the
                            // first value would be reported.
                            break;
                        }

                    }
                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, global::Common.Log.LogType.DEVICESERVICE);
            }
        }

        private void isPLCStateChange(bool isConnection)
        {
            try
            {
                // The payload is keyed by 1, matching the ClientHandle checked in
                // ISubGroupState_DataChanged; a lost connection is raised as PLCConnection with
                // {1: false}.
                Dictionary<int, bool> result = new Dictionary<int, bool>();
                result.Add(1, isConnection);
                // With no subscriber the state change is dropped rather than kept for later.
                if (this.RealTimeFlagChange != null)
                {
                    this.RealTimeFlagChange(ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum.RealTimeFlagEnum.PLCConnection, result);
                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, global::Common.Log.LogType.DEVICESERVICE);
            }
        }
        /// <summary>
        /// 系统运行
        /// </summary>
        private void InitLoadSystemRun()
        {
            try
            {
                using (System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker())
                {
                    bw.DoWork += (send, args) =>
                    {
                        try
                        {
                            // Creates a PC-initiated handshake on the "SystemRun" point; its
                            // completion goes to
                            // IPCRequestHandshakeSystemRun_DeviceActionComplete, which reports
                            // back through ESystemRunComplete.
                            this.IPCRequestHandshakeSystemRun = ISubServer.CreatePCRequestHandshake(IDeviceChannel, "SystemRun");
                            this.IPCRequestHandshakeSystemRun.DeviceActionComplete += IPCRequestHandshakeSystemRun_DeviceActionComplete;

                        }
                        catch (Exception exp)
                        {
                            Log.GetIns().WriteErrorLog(exp, global::Common.Log.LogType.DEVICESERVICE);
                        }
                    };
                    bw.RunWorkerCompleted += delegate
                    {
                    };
                    bw.RunWorkerAsync();
                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, global::Common.Log.LogType.DEVICESERVICE);
            }
        }
        /// <summary>
        /// 系统运行外部调用
        /// </summary>
        public void MSystemRun()
        {
            try
            {
                // Until InitLoadSystemRun's worker has set the handshake, a call here does nothing
                // and raises no event.
                if (this.IPCRequestHandshakeSystemRun != null)
                {
                    // The action runs on a new Task so the caller returns at once; success is
                    // reported later only through ESystemRunComplete, and errors inside the task
                    // are logged rather than reaching the caller.
                    Task task = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 启动设备");
                            Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ForQb, LogTypeName);
                            this.IPCRequestHandshakeSystemRun.DeviceAction();
                        }
                        catch (Exception exp)
                        {
                            Log.GetIns().WriteErrorLog(exp, global::Common.Log.LogType.DEVICESERVICE);
                        }
                    });
                    task.Start();
                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, global::Common.Log.LogType.DEVICESERVICE);
            }
        }

        /// <summary>
        /// 系统运行该置完成
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void IPCRequestHandshakeSystemRun_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 启动设备 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ForQb, LogTypeName);
                // Null-checked, so when nobody listens the completion is only logged.
                if (this.ESystemRunComplete != null)
                {
                    this.ESystemRunComplete();
                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, global::Common.Log.LogType.DEVICESERVICE);
            }
        }
        /// <summary>
        /// 加载下载配方
        /// </summary>
        private void InitLoadOPCFormula()
        {
            try
            {
                // Created before the worker starts, so MFormulaWrite can clear it even before the
                // worker finishes; FormulaGroup, set inside the worker, is not available that
                // early.
                this.listSetFormula = new List<FormulaSetCompleteModel>();
                using (System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker())
                {
                    bw.DoWork += (send, args) =>
                    {
                        try
                        {
                            // The channel group named "Formula"; MFormulaWrite groups its items by
                            // Type to build one address entry per type.
                            this.FormulaGroup = this.IDeviceChannel.ListItems.Where(n => n.Name == "Formula").FirstOrDefault();
                            // The download handshake has two halves. DeviceActionComplete answers
                            // the PLC request by writing ReceiveON, and ReceiveONComplete raises
                            // ESetFormulaOnComplete. Later,
                            // MGetPLCRepuestHandshakeFormulaRequestOFF reads the request OFF,
                            // RequestOFFComplete writes ReceiveOFF, and ReceiveOFFComplete raises
                            // ESetFormulaOFFComplete.
                            this.IPLCRepuestHandshakeFormula = this.ISubServer.CreatePLCRepuestHandshake(IDeviceChannel, "FormulaDownLoad");
                            this.IPLCRepuestHandshakeFormula.DeviceActionComplete += IPLCRepuestHandshakeFormula_DeviceActionComplete;
                            this.IPLCRepuestHandshakeFormula.ReceiveOFFComplete += IPLCRepuestHandshakeFormula_ReceiveOFFComplete;
                            this.IPLCRepuestHandshakeFormula.ReceiveONComplete += IPLCRepuestHandshakeFormula_ReceiveONComplete;
                            this.IPLCRepuestHandshakeFormula.RequestOFFComplete += IPLCRepuestHandshakeFormula_RequestOFFComplete;
                            // StartOFFComplete is wired to a handler with an empty body, so that
                            // notification has no effect here.
                            this.IPLCRepuestHandshakeFormula.StartOFFComplete += IPLCRepuestHandshakeFormula_StartOFFComplete;

                            // A second group over the same "Formula" items receives the written
                            // values; its async write results come back on
                            // ISubGroupFormula_AsyncWriteComplete.
                            this.ISubGroupFormula = this.ISubServer.CreateGroup(IDeviceChannel, "Formula");
                            this.ISubGroupFormula.AsyncWriteComplete += this.ISubGroupFormula_AsyncWriteComplete;
                            DountdownFormula = new Dountdown(10);
                            DountdownFormula.TimeElapsedComplete += DountdownFormula_TimeElapsedComplete;
                        }
                        catch (Exception exp)
                        {
                            Log.GetIns().WriteErrorLog(exp, global::Common.Log.LogType.DEVICESERVICE);
                        }
                    };
                    bw.RunWorkerCompleted += delegate
                    {
                    };
                    bw.RunWorkerAsync();
                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, global::Common.Log.LogType.DEVICESERVICE);
            }
        }
        /// <summary>
        /// 配方下载点位同时ON
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void IPLCRepuestHandshakeFormula_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PLC 配方下载点位同时ON");
                Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ForQb, LogTypeName);

                arrLog = new ArrayList();
                arrLog.Add("开始写入PC 配方交握 TRUE");
                Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ForQb, LogTypeName);
                // Writing ReceiveON is the PC's answer to the PLC request; if the handshake is
                // missing, the request is logged but left unanswered.
                if (this.IPLCRepuestHandshakeFormula != null)
                    this.IPLCRepuestHandshakeFormula.ReceiveON();
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, global::Common.Log.LogType.DEVICESERVICE);
            }
        }
        /// <summary>
        /// 配方下载完成
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void IPLCRepuestHandshakeFormula_ReceiveONComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 配方下载信号开始写入 True 成功");
                Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ForQb, LogTypeName);
                // This ends the ON half; the OFF half starts only when
                // MGetPLCRepuestHandshakeFormulaRequestOFF is called.
                if (this.ESetFormulaOnComplete != null)
                    this.ESetFormulaOnComplete();
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, global::Common.Log.LogType.DEVICESERVICE);
            }
        }
        /// <summary>
        /// 获取PLC Requst OFF
        /// </summary>
        public void MGetPLCRepuestHandshakeFormulaRequestOFF()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 配方下载 Requst OFF");
                Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ForQb, LogTypeName);
                // The read result arrives on IPLCRepuestHandshakeFormula_RequestOFFComplete rather
                // than as a return value, so this method itself reports nothing.
                if (this.IPLCRepuestHandshakeFormula != null)
                    this.IPLCRepuestHandshakeFormula.GetRequestOFF();
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, global::Common.Log.LogType.DEVICESERVICE);
            }
        }
        /// <summary>
        /// 获取PLCR Requst Off完成
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void IPLCRepuestHandshakeFormula_RequestOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 配方下载 Requst OFF Complete,开始写入PC 配方交握OFF");
                Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ForQb, LogTypeName);
                // The PC flag is written OFF only after the PLC request is seen OFF, which keeps
                // the ON-then-OFF order of the handshake.
                if (this.IPLCRepuestHandshakeFormula != null)
                    this.IPLCRepuestHandshakeFormula.ReceiveOFF();
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, global::Common.Log.LogType.DEVICESERVICE);
            }
        }
        /// <summary>
        /// 写入配方信号OFF完成
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void IPLCRepuestHandshakeFormula_ReceiveOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 配方下载信号开始写入 False 成功");
                Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ForQb, LogTypeName);
                // Raising ESetFormulaOFFComplete closes one download handshake cycle.
                if (this.ESetFormulaOFFComplete != null)
                {
                    this.ESetFormulaOFFComplete();
                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, global::Common.Log.LogType.DEVICESERVICE);
            }
        }

        /// <summary>
        /// 开始写入配方信号成功
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void IPLCRepuestHandshakeFormula_StartOFFComplete(object ActionEventArgs)
        {

        }

        /// <summary>
        /// 写入配方
        /// </summary>
        /// <param name="listBucketFormulas"></param>
        public void MFormulaWrite(List<FormulaDetailModel> listBucketFormulas, int InFlag, int ManualMeasuringFlag)
        {
            try
            {
                // A call made while a write is pending is dropped, not queued, so its formula list
                // is lost.
                if (!isFormulaWrite)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入配方信息过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ForQb, LogTypeName);
                    return;
                }
                // Kept in a field because the background task below reads it after this method
                // returns; a later call replaces it.
                this.listBucketFormulas = listBucketFormulas;
                // A null list ends the call early with the gate reopened, so no values are built
                // and nothing is written.
                if (this.listBucketFormulas == null)
                {
                    isFormulaWrite = true;
                    return;
                }
                // Rebuilt on every call as one FormulaSetCompleteModel per Type in the Formula
                // group, each holding PLC addresses and, later, the values for them.
                this.listSetFormula.Clear();
                // FormulaGroup must already be set by the InitLoadOPCFormula worker; while it is
                // still null this line throws, and the catch below reopens the gate.
                var FormulaGroups = this.FormulaGroup.ListItems.GroupBy(x => x.Type);
                foreach (var item in FormulaGroups.ToList())
                {
                    switch (item.Key)
                    {
                        case "BucketNo":
                            // The BucketNo entry is added only for a positive ManualMeasuringFlag,
                            // so with 0 no bucket number is written; its address is the
                            // ClientHandle of the first item of that type.
                            if (ManualMeasuringFlag > 0)
                            {
                                this.listSetFormula.Add(new FormulaSetCompleteModel
                                {
                                    IO_Address = item.FirstOrDefault().ClientHandle.ToString(),
                                    Title = "BucketNo",
                                    DeviceValue = ManualMeasuringFlag.ToString(),
                                    isSetComplete = false
                                });
                            }
                            break;
                        case "InFlag":
                            // Added whenever the group has an InFlag item, including when InFlag
                            // is 0.
                            this.listSetFormula.Add(new FormulaSetCompleteModel
                            {
                                IO_Address = item.FirstOrDefault().ClientHandle.ToString(),
                                Title = "InFlag",
                                DeviceValue = InFlag.ToString(),
                                isSetComplete = false
                            });
                            break;
                        default:
                            // Every other Type becomes one entry whose address is a comma-joined
                            // list of ClientHandles. The index filter runs in channel order before
                            // sorting, so it keeps the first ScaleNum × EachScaleBucketNum items
                            // and sorts only those. With 2 scales of 4 buckets, the first 8 items
                            // are kept even if later items have smaller handles. DeviceValue
                            // starts unset here and is filled by the task below.
                            this.listSetFormula.Add(new FormulaSetCompleteModel
                            {
                                IO_Address = string.Join(",",
                                       (from itemAddr in item.ToList().Where((itemAddress, index) => index < systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                                        orderby itemAddr.ClientHandle
                                        select itemAddr.ClientHandle).ToArray()),
                                Title = item.Key,
                                isSetComplete = false
                            });
                            break;

                    }
                }

                // Value building runs on a Task so the caller returns at once; the group write
                // starts from inside the task once the loop is done.
                Task task = new Task(() =>
                {
                    // Together with the next check this gives the highest slot index: a non-zero
                    // InFlag is used as is, and 0 gives 159. With InFlag 5, slots 0 to 5 take up
                    // to six formulas; with 0, up to 160.
                    int _RegistMax = InFlag != 0 ? 79 : 159;
                    if (InFlag != 0)
                    {
                        _RegistMax = InFlag;
                    }

                    // The slot given to each formula that is sent; it grows only for formulas that
                    // pass the skip test, so skipped rows take no slot.
                    int _RegistMin = 0;
                    for (int i = 0; i < this.listBucketFormulas.Count; i++)
                    {
                        // Once every slot is used, a message with the limit goes to EPrintLog and
                        // the remaining formulas are left out; the values built so far are still
                        // written below.
                        if (_RegistMin > _RegistMax)
                        {
                            this.EPrintLog.SendStringMessage(this, "设定背包数量过多" + _RegistMax);
                            break;

                        }
                        var _item = this.listBucketFormulas[i];
                        // A formula with neither an open bucket nor an IB2_Exist_Scale above zero
                        // is skipped without using a slot.
                        if (_item.BucketOpen <= 0 && _item.IB2_Exist_Scale <= 0)
                        { continue; }
                        // Each of the following blocks converts one aspect of the formula for the
                        // current slot. When a result comes back and a matching entry exists, the
                        // result is appended to that entry's DeviceValue with a trailing comma. A
                        // null result or a missing entry leaves that entry unchanged for this
                        // slot.
                        var listbooleanBij = ScaleFormula.TranBooleanItem(_item, _RegistMin);
                        if (listbooleanBij != null)
                        {
                            var itemFormula = Assembly.GetResultByTag(this.listSetFormula, Tag.BooleanBuJian);
                            if (itemFormula != null)
                            {
                                // Appending keeps formula order: if formulas a and b each return
                                // two values, the entry reads "a1,a2,b1,b2,".
                                itemFormula.DeviceValue += string.Join(",", listbooleanBij.ToArray()) + ",";
                                Assembly.ComplatEvent(itemFormula);
                            }
                        }

                        var listbooleanXiaN = ScaleFormula.TranBooleanXiaN(_item, _RegistMin);
                        if (listbooleanXiaN != null)
                        {
                            var itemFormula = Assembly.GetResultByTag(this.listSetFormula, Tag.BooleanXiaoN);
                            if (itemFormula != null)
                            {
                                itemFormula.DeviceValue += string.Join(",", listbooleanXiaN.ToArray()) + ",";
                                Assembly.ComplatEvent(itemFormula);
                            }
                        }

                        var listbooleanDaN = ScaleFormula.TranBooleanDaN(_item, _RegistMin);
                        if (listbooleanDaN != null)
                        {
                            var itemFormula = Assembly.GetResultByTag(this.listSetFormula, Tag.BooleanDaoN);
                            if (itemFormula != null)
                            {
                                itemFormula.DeviceValue += string.Join(",", listbooleanDaN.ToArray()) + ",";
                                Assembly.ComplatEvent(itemFormula);
                            }
                        }
                        var listbooleanBaoN = ScaleFormula.TranBooleanBaoN(_item, _RegistMin);
                        if (listbooleanBaoN != null)
                        {
                            var itemFormula = Assembly.GetResultByTag(this.listSetFormula, Tag.BooleanBaoN);
                            if (itemFormula != null)
                            {

                                itemFormula.DeviceValue += string.Join(",", listbooleanBaoN.ToArray()) + ",";
                                Assembly.ComplatEvent(itemFormula);
                            }
                        }
                        var listOpen = ScaleFormula.TranBooleanOpen(_item, _RegistMin);
                        if (listOpen != null)
                        {
                            var itemFormula = Assembly.GetResultByTag(this.listSetFormula, Tag.BUCKETOPEN);
                            if (itemFormula != null)
                            {
                                itemFormula.DeviceValue += string.Join(",", listOpen.ToArray()) + ",";
                                Assembly.ComplatEvent(itemFormula);
                            }
                        }
                        var listDecimalPart = ScaleFormula.TranBooleanScale(_item, _RegistMin);
                        if (listDecimalPart != null)
                        {
                            var itemFormula = Assembly.GetResultByTag(this.listSetFormula, Tag.DECIMALPART);
                            if (itemFormula != null)
                            {
                                itemFormula.DeviceValue += string.Join(",", listDecimalPart.ToArray()) + ",";
                                Assembly.ComplatEvent(itemFormula);
                            }
                        }

                        var listSetNum = ScaleFormula.TranBooleanBucket(_item, _RegistMin);
                        if (listSetNum != null)
                        {
                            var itemFormula = Assembly.GetResultByTag(this.listSetFormula, Tag.SETNO);
                            if (itemFormula != null)
                            {
                                itemFormula.DeviceValue += string.Join(",", listSetNum.ToArray()) + ",";
                                Assembly.ComplatEvent(itemFormula);
                            }
                        }
                        var listIB2_Exist = ScaleFormula.TranBooleanIB2_Exist(_item, _RegistMin);
                        if (listIB2_Exist != null)
                        {
                            var itemFormula = Assembly.GetResultByTag(this.listSetFormula, Tag.IB2_Exist);
                            if (itemFormula != null)
                            {
                                itemFormula.DeviceValue += string.Join(",", listIB2_Exist.ToArray()) + ",";
                                Assembly.ComplatEvent(itemFormula);
                            }
                        }


                        // The slot advances only here, after all conversions, so every conversion
                        // for one formula uses the same slot.
                        _RegistMin++;

                    }
                    // From here on, later calls to MFormulaWrite stop at the gate check.
                    this.isFormulaWrite = false;
                    // The group write receives the same InFlag and ManualMeasuringFlag; the built
                    // values travel through listSetFormula.
                    MFormulaGroupWrite(InFlag, ManualMeasuringFlag);
                });
                task.Start();
            }
            catch (Exception exp)
            {
                // Only failures in the synchronous part reach this catch; reopening the gate lets
                // the next call try again.
                this.isFormulaWrite = true;
                Log.GetIns().WriteErrorLog(exp, global::Common.Log.LogType.DEVICESERVICE);
            }
        }
        #endregion 初始化
    }
}
