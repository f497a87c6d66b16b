/*
 * Runs an online manual weighing station that reads weights from a serial scale and reads confirm
 * and barcode-print signals from a PLC. The PLC channel is one of three, picked by Mtd.CommType.
 * The station steps the static CurrentWorkOrder through its formula materials one at a time.
 * MeteringStart and WeightUpLoad both lead to MeterJudge, which either makes the next Waiting
 * material Current and starts zero confirmation, or, when none are waiting, snapshots the batch,
 * clears state and raises BatchComppleteEvent. A weight is accepted by a rising PLC confirm
 * signal, by the stable-time timer or by a direct call, and each of these ends in WeightUpLoad.
 * PreSumWeight holds the weight already on the scale, so every range test works on RealWeight
 * minus PreSumWeight.
 */
using AutoScale.BLL.ManualPC;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using AutoScale.Model.ManualPC;
using Common;
using DeviceService;
using DeviceService.Device;
using DeviceServiceEx;
using DeviceServiceEx.NetWork.ReceiveEvent;
using PCManualScale;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace AutoScale.Business.StationUI.OnLineManual
{
    /// <summary>
    /// 原料在线手工磅控制类
    /// </summary>
    public class ManualScalePCMS : UserControl
    {
        #region 属性定义

        //当前工单--共享内存
        public static WorkOrderModel CurrentWorkOrder = new WorkOrderModel();

        public string StationName = "ManualScalePCMS";//控制类名称
        /// <summary>
        /// GetScaleWeightData overwrites this whenever a reading ends in a separate unit token
        /// after a space.
        /// </summary>
        public string ScaleUnit = "kg";//称重单位

        /// <summary>
        /// One buffer is shared by every logging step, including those on background threads. Most
        /// steps clear it and refill it before a write, while the green-light paths replace it with
        /// a new ArrayList instead.
        /// </summary>
        public ArrayList arrLog;//日志内容
        public ScalePort netGetWeight;//称台
        /// <summary>
        /// Counts 100 ms ticks since it was last set to 0. TestState sets ScaleState false once the
        /// count exceeds 3, so whatever handles scale data keeps the scale online only by setting
        /// this back to 0 within about 400 ms.
        /// </summary>
        public int ScaleOffLineTime = 0;  //通讯断开时间
        /// <summary>
        /// This timer is armed by the zero-confirm worker's completion with WeightStableTimes in
        /// milliseconds. It is stopped by a manual confirm or an end-of-batch clear, and it reports
        /// through stWeighingTimes_StableTimesCompleted.
        /// </summary>
        protected StableTimesClass stWeighingTimes;//计量称重检测器
        protected StableTimesClass stSignalTimes;//计量称重检测器

        /// <summary>
        /// Weight already on the scale from earlier materials of this batch. For example, if
        /// PreSumWeight is 5 kg and the scale shows 8 kg, the current material is counted as 3 kg.
        /// MeteringStart, a batch end and msReset set it to 0.
        /// </summary>
        public decimal PreSumWeight = 0;//上次总称重
        /// <summary>
        /// This is true from MaterialWeighingRun until the zero-confirm loop ends or LightJudge
        /// finishes. While it is set, WeightConformFinish refuses to accept a weight.
        /// </summary>
        public bool IsZeroing = false; //零点确认中

        public ConvertHelper<FormulaDetail> chFormulaDetail = new ConvertHelper<FormulaDetail>();
        public B_WorkOrder bWorkOrder = new B_WorkOrder();//工单
        public AutoScale.BLL.ManualPC.B_WeighingRecord b_WeighingRecord = new AutoScale.BLL.ManualPC.B_WeighingRecord();//称重记录
        public FormulaDetail WeighingMaterial = new FormulaDetail();//当前称重原料
        public string CurMeteringMaterialNo = string.Empty;//当前称重原料
        /// <summary>
        /// Keeps the CommType 0 polling loop in ReadRealTimeValue alive. InitCommunication sets it
        /// to true before starting that loop.
        /// </summary>
        protected bool IsReadRealTime = false;//是否读取实时值
        public bool DischargeCoverIsOpen = false;//放料门是否打开

        /// <summary>
        /// Raised with a detached copy of the finished batch only after WorkBatchCommandEndClear
        /// has emptied CurrentWorkOrder. Handlers must therefore read the argument, not the static
        /// order.
        /// </summary>
        public event Action<WorkOrderModel> BatchComppleteEvent;//发布批次配料完成事件，若是补录调用事件
        /// <summary>
        /// Raised from a BackgroundWorker thread inside BarCodePrint, so handlers do not run on the
        /// UI thread.
        /// </summary>
        public event PrintCompleteBarcodeEventArgs PrintCompleteBarcodeEvent;//补印条码后事件
        public Action RefreshWorkOrderShow;

        public AutoScale.Business.Common.SystemClass.DeviceService ds;
        private DeviceService.Device.DeviceService deviceService;

        public AutoScale.Business.Common.SystemClass.Group gRealTimeValue;
        /// <summary>
        /// Holds the PLC addresses polled in CommType 0. fpRealTimeValue_ReadMixedDataComplete
        /// matches returned addresses against these devices and uses the titles WeightConfirm and
        /// BarcodePrint.
        /// </summary>
        private DeviceService.Device.Group gpRealTimeValue;
        public AutoScale.Business.Common.SystemClass.Group gWeighingLight;
        /// <summary>
        /// PLCWriteGreenLight takes the device titled GreenLight from this group as the address to
        /// write.
        /// </summary>
        private DeviceService.Device.Group gpWeighingLight;

        /// <summary>
        /// Each Fatek channel below has exactly one completion handler, attached in the constructor
        /// when CommType is 0.
        /// </summary>
        public FatekProtocol FpConnectionStatus;//产线通讯状态
        public FatekProtocol fpRealTimeValue;//实时数据
        public FatekProtocol fpGreenLight;//正常计量指示灯

        /// <summary>
        /// These are used only when CommType is 1. The groups are created on background workers, so
        /// they stay null until those workers have run.
        /// </summary>
        private IOPCServer IOPCServer;
        private DeviceServiceEx.Device.Channel<DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>> IDeviceChannel;
        private IOPCGroup IOPCGroupPLCConnectionState;
        private IOPCGroup IOPCGroupRealTimeValue;
        private IOPCGroup IOPCGroupGreenLight;

        /// <summary>
        /// These are used only when CommType is 2. The groups are created asynchronously in the
        /// same way as the OPC ones.
        /// </summary>
        private DriverServiceEx.ISubServer ISubServer;
        private DriverServiceEx.Device.Channel<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>> ISubDeviceChannel;
        private DriverServiceEx.ISubGroup ISubGroupRealTimeValue;
        private DriverServiceEx.ISubGroup ISubGroupGreenLight;

        /// <summary>
        /// TestPLCState clears this before each loopback, and FpConnectionStatus_LoopBackComplete
        /// sets it when a reply arrives.
        /// </summary>
        private bool isState = false;//状态判断
        /// <summary>
        /// It is 0 for the first pass of TestPLCState and then stays at 5000, so the first loopback
        /// is sent at once and later ones follow a 5 s pause.
        /// </summary>
        private int sleepTime = 0;
        private bool isSystemReset = true;

        //重量确认
        bool _WeightConformValue = false;
        /// <summary>
        /// Backing fields for the rising-edge properties below. Each keeps the last value read so
        /// that a repeated true reading does not fire again.
        /// </summary>
        bool _BarcodePrintValue = false;
        bool _WeightInRange = false;
        /// <summary>
        /// Cleared before each PLC green-light write and set by
        /// fpGreenLight_WriteMixedDataComplete. PLCWriteGreenLight waits on it to decide whether to
        /// write again.
        /// </summary>
        bool isWriteGreenLight = true;
        /// <summary>
        /// Shared by the OPC and subsystem completion handlers. OPCWriteGreenLight sets it false
        /// while a write is in flight and drops new requests until a completion or an exception
        /// sets it back to true.
        /// </summary>
        bool isGreenLight = true;
        /// <summary>
        /// Stops BarCodePrint from running again while an earlier call is still doing its lookup
        /// and setup.
        /// </summary>
        bool isBarCodePrintON = false;

        #endregion

        /// <summary>
        /// Leaves arrLog, the stable timer and all channels unset, so any method that logs or talks
        /// to the scale or PLC needs the stationName constructor.
        /// </summary>
        public ManualScalePCMS()
        {
        }

        /// <summary>
        /// The station's scale (ScaleCOM), its PLC points (DeviceSettings.xml "MSScale": groups
        /// RealTimeValue and WeighingLight) or OPC/subscription groups by CommType, then the
        /// communication monitors. The start windows create it by station name.
        /// </summary>
        public ManualScalePCMS(string stationName)
        {
            // The whole set-up is inside one try, so a failure part way only logs the error and
            // can leave later fields such as the channels or the scale port null.
            try
            {
                StationName = stationName;
                arrLog = new ArrayList();
                stWeighingTimes = new StableTimesClass();
                stWeighingTimes.stableTimesModel = new StableTimesModel();
                stWeighingTimes.StableTimesReadCompleted += stWeighingTimes_StableTimesCompleted;

                // Matched by the station name given and null when no device service has that name.
                // The PLC side below uses the first MS device service instead, whatever the
                // station.
                ds = LoadDeviceXml.listDeviceServices.Where(g => g.Name == stationName).FirstOrDefault();
                // With no MS device service, both gp groups stay null, and the CommType 0 read
                // loop and green-light write then have no addresses to use.
                deviceService = LoadDeviceXmlMS.listDeviceServicesMS.FirstOrDefault();
                if (deviceService != null)
                {
                    gpRealTimeValue = deviceService.listGroups.Where(g => g.Name == "RealTimeValue").FirstOrDefault();
                    gpWeighingLight = deviceService.listGroups.Where(g => g.Name == "WeighingLight").FirstOrDefault();
                }
                // With CommType 0, three Fatek protocol objects talk to the PLC directly. With 1,
                // the shared OPC server and the channel named by IDeviceChannelConst are used.
                // With 2, the shared subsystem server and its first enabled channel are used.
                if (Mtd.CommType == 0)
                {
                    FpConnectionStatus = new FatekProtocol();
                    FpConnectionStatus.LoopBackComplete += FpConnectionStatus_LoopBackComplete;
                    fpRealTimeValue = new FatekProtocol();
                    fpRealTimeValue.ReadMixedDataComplete += fpRealTimeValue_ReadMixedDataComplete;
                    fpGreenLight = new FatekProtocol();
                    fpGreenLight.WriteMixedDataComplete += fpGreenLight_WriteMixedDataComplete;
                }
                else if (Mtd.CommType == 1)
                {
                    IOPCServer = CustomScale.Business.Common.SystemManage.SystemClass.OPCSystemSetting.IOPCServer;
                    IDeviceChannel = CustomScale.Business.Common.SystemManage.SystemClass.OPCSystemSetting.IDeviceService.ListItems.Where(t => t.Name == CustomScale.Business.CustomScale.ParameterHelper.IDeviceChannelConst).FirstOrDefault();
                }
                else if (Mtd.CommType == 2)
                {
                    ISubServer = CustomScale.Business.Common.SystemManage.SystemClass.SubsystemSetting.ISubServer;
                    ISubDeviceChannel = CustomScale.Business.Common.SystemManage.SystemClass.SubsystemSetting.IDeviceService.ListItems.Where(v => v.Enabled).FirstOrDefault();
                }

                try //串口连接
                {
                    // ScaleCOM must hold exactly five comma-separated values: port name, baud
                    // rate, parity as an integer, data bits and stop bits as an integer. For
                    // example, "COM1,9600,0,8,1" opens COM1 with Parity.None and StopBits.One. A
                    // missing key throws here and is logged, and any other count leaves
                    // netGetWeight null.
                    String[] list = System.Configuration.ConfigurationManager.AppSettings["ScaleCOM"].Split(',');
                    if (list.Count() == 5)
                    {
                        netGetWeight = new ScalePort(list[0], int.Parse(list[1]), (System.IO.Ports.Parity)int.Parse(list[2]), int.Parse(list[3]), (System.IO.Ports.StopBits)int.Parse(list[4]));
                        netGetWeight.DataReceived += new PCManualScale.ReceiveEvent.StringDataReceivedHandler(netGetWeight_DataReceived);
                        // The port is opened right away. If opening fails, the exception is
                        // logged, and netGetWeight stays set but not open, so WriteR, WriteT and
                        // WriteZ send nothing.
                        netGetWeight.Open();
                    }
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex);
                }
                // The weighing thresholds are loaded before InitCommunication starts the
                // background loops, because those loops read ZeroLowerlimit and IsManualTare from
                // the start.
                GetMSWeightParams();
                InitCommunication();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #region 通讯

        /// <summary>
        /// 重量稳定计时完成，自动确认
        /// </summary>
        public virtual void stWeighingTimes_StableTimesCompleted(object StableTimesFlag)
        {
            try
            {
                // The timer passes an object flag, and only true counts as a completed stable
                // period. Any other value is ignored.
                if ((bool)StableTimesFlag)
                {
                    // MaterialMetering is true only while a material is waiting for acceptance.
                    // Checking it stops a second upload when a manual confirm has already cleared
                    // it.
                    if (CurrentWorkOrder.CurrentState.MaterialMetering)
                    {
                        arrLog.Clear();
                        arrLog.Add(string.Format("重量稳定{0}秒后自动确认", AutoScale.Business.Common.SystemClass.RealTimeValueMS.manualWeightingParameter.WeightStableTimes));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                        // The flag is changed on the control's UI thread with a synchronous
                        // Invoke, so it is false before WeightUpLoad runs and LightJudge's loop
                        // can end.
                        this.Dispatcher.Invoke(new Action(delegate
                        {
                            CurrentWorkOrder.CurrentState.MaterialMetering = false;
                        }));
                        // Only the net weight of the current material is uploaded. For example, a
                        // reading of 12.3 with PreSumWeight 10 uploads 2.3.
                        WeightUpLoad(CurrentWorkOrder.CurrentState.RealWeight - PreSumWeight);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Empty here. The scale port calls it for each received string, and an override can turn
        /// that string into a weight with GetScaleWeightData.
        /// </summary>
        protected virtual void netGetWeight_DataReceived(object sender, string data)
        {
        }

        /// <summary>
        /// 启动通讯监测与数据读取
        /// </summary>
        private void InitCommunication()
        {
            // The scale offline monitor runs for every CommType. The PLC monitoring and reading
            // that follow depend on the channel kind.
            TestState();
            if (Mtd.CommType == 0)
            {
                TestPLCState();
                IsReadRealTime = true;
                ReadRealTimeValue();
            }
            else if (Mtd.CommType == 1)
            {
                InitLoadPLCConnectionState();
                InitLoadOPCRealTimeValue();
                InitLoadGreenLight();
            }
            else if (Mtd.CommType == 2)
            {
                InitLoadSubRealTimeValue();
                InitLoadSubGreenLight();
            }
            SystemReset();
            // MSCommunicationType 1 starts the loop that polls the scale with R and zeroes and
            // tares an empty scale before the first material.
            if (Mtd.MSCommunicationType == 1)
                ReadWeightData();
        }

        /// <summary>
        /// 监测通讯状态
        /// </summary>
        private void TestState()
        {
            try
            {
                // Runs for the life of the process, waking every 100 ms and raising the offline
                // counter on the UI thread.
                new System.Threading.Tasks.Task(() => 
                { 
                    while (true)
                    {
                        this.Dispatcher.Invoke(new Action(delegate
                        {
                            // Pre-increment means the counter reaches 4 on the fourth tick without
                            // a reset, and that is the first value that marks the scale offline.
                            if (++this.ScaleOffLineTime >3)
                            {
                                CurrentWorkOrder.CurrentState.ScaleState = false;
                            }
                        }));
                        System.Threading.Thread.Sleep(100);
                    }
                }).Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Endless PLC link check: wait, clear isState, send a loopback, then poll isState for up
        /// to 5 s. If no reply arrives in that time, PLCState is set false. A reply handled by
        /// FpConnectionStatus_LoopBackComplete sets it true.
        /// </summary>
        private void TestPLCState()
        {
            try
            {
                new System.Threading.Tasks.Task(() => {
                    while (true)
                    {
                        // The first pass sleeps 0 ms. Every later pass sleeps 5000 ms and then
                        // waits up to 5 s more for a reply, so one check takes at most about 10 s.
                        Thread.Sleep(sleepTime);
                        isState = false;
                        GC.Collect();
                        ((FatekProtocolYH)FpConnectionStatus).LoopBack(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.LoopBack,"ABC");
                        sleepTime = 5000;
                        // i runs from 0 to 49, giving 50 checks of isState 100 ms apart, and the
                        // wait stops early as soon as the reply handler has set it.
                        for (int i = 0; i * 100 < 5000; i++)
                        {
                            if (isState)
                                break;
                            Thread.Sleep(100);
                        }

                        // Only a missing reply sets PLCState false here. Setting it back to true
                        // is left to the reply handler.
                        if (!isState)
                        {
                            isPLCStateChange(false);
                        }
                    }
                }).Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Any reply with at least one value counts as a live link, whatever the values are. The
        /// reply also sets isState so that TestPLCState stops waiting.
        /// </summary>
        private void FpConnectionStatus_LoopBackComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                if (pointValue.Count > 0)
                {
                    isState = true;
                    isPLCStateChange(true);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// The one place where the PLC link state is written into the shared CurrentWorkOrder. The
        /// loopback path, the timeout path and the OPC handler all go through it.
        /// </summary>
        private void isPLCStateChange(bool isConnection)
        {
            try
            {
                CurrentWorkOrder.CurrentState.PLCState = isConnection;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Creates the OPC group "PLCState" on a background worker, and PLCStateDataChangeHandler
        /// then receives its value changes.
        /// </summary>
        private void InitLoadPLCConnectionState()
        {
            try
            {
                using (BackgroundWorker loadStationStateWorker = new BackgroundWorker())
                {
                    loadStationStateWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            //切换设备通道,线程隔离
                            IOPCGroupPLCConnectionState = IOPCServer.CreateGroup(IDeviceChannel, "PLCState", PLCStateDataChangeHandler);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    loadStationStateWorker.RunWorkerCompleted += (send, args) =>
                    {
                        loadStationStateWorker.Dispose();
                    };
                    loadStationStateWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Handle 1 reports the link state directly and handle 2 reports it inverted. For example,
        /// handle 2 reading true sets PLCState false. Handles other than 1 and 2 are ignored.
        /// </summary>
        public void PLCStateDataChangeHandler(object subscriptionHandle, object requestHandle, DeviceServiceEx.Device.Item[] values)
        {
            try
            {
                if (values != null)
                {
                    foreach (DeviceServiceEx.Device.Item v in values)
                    {
                        switch (v.ClientHandle)
                        {
                            case 1:
                                // An item counts only when ResultID is true and its quality is
                                // "good", compared without regard to case. Any other item leaves
                                // PLCState unchanged.
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    isPLCStateChange(v.BooleanValue);
                                break;
                            case 2:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    isPLCStateChange(!v.BooleanValue);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 系统复位
        /// </summary>
        private void SystemReset()
        {
            try
            {
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 启用监听称台数据
        /// </summary>
        private void ReadWeightData()
        {
            try
            {
                // Endless scale polling loop. Each pass sends R and waits 300 ms. Before the first
                // material of a batch is complete, it also sends Z and then T with 200 ms gaps
                // whenever the empty scale reads below ZeroLowerlimit.
                new System.Threading.Tasks.Task(() =>
                {
                    while (true)
                    {
                        WriteR();
                        //R指令判断
                        System.Threading.Thread.Sleep(300);

                        try
                        {
                        // Zero and tare run only when taring is not manual, no formula material is
                        // Complete yet, SystemMetering is on and RealWeight is under
                        // ZeroLowerlimit. For example, with ZeroLowerlimit -0.05 a reading of -0.2
                        // triggers them, but once one material is complete they stop.
                        if (!AutoScale.Business.Common.SystemClass.RealTimeValueMS.manualWeightingParameter.IsManualTare
                            &&
                            (
                                (CurrentWorkOrder.listFormulaDetails.Where(ms => ms.MaterialMeteringState == MaterialMeteringStateEnum.Complete).Count() < 1
                                &&
                                CurrentWorkOrder.CurrentState.SystemMetering)
                                &&
                                CurrentWorkOrder.CurrentState.RealWeight < AutoScale.Business.Common.SystemClass.RealTimeValueMS.manualWeightingParameter.ZeroLowerlimit
                            )
                            )
                        {
                            // Zero is sent before tare, and each command gets 200 ms before the
                            // next write to the port.
                            WriteZ();
                            //Z指令判断
                            System.Threading.Thread.Sleep(200);
                            WriteT();
                            System.Threading.Thread.Sleep(200);
                        }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.Manual);
                        }
                    }

                }).Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// WriteR, WriteT and WriteZ send one command string each and lock on the port object, so
        /// the polling loop and the batch-end task never write to it at the same time.
        /// </summary>
        private void WriteR()
        {
            try
            {
                // The null check comes before the lock because locking on a null reference throws
                // ArgumentNullException.
                if (netGetWeight == null) return;
                lock (netGetWeight)
                    if (netGetWeight != null && netGetWeight.IsOpen)
                        netGetWeight.SendData("R", false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void WriteT()
        {
            try
            {
                if (netGetWeight == null) return;
                lock (netGetWeight)
                    if (netGetWeight != null && netGetWeight.IsOpen)
                        netGetWeight.SendData("T", false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void WriteZ()
        {
            try
            {
                if (netGetWeight == null) return;
                lock (netGetWeight)
                    if (netGetWeight != null && netGetWeight.IsOpen)
                        netGetWeight.SendData("Z", false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// 启用监听 实时值
        /// </summary>
        private void ReadRealTimeValue()
        {
            try
            {
                // Collects the addresses from gpRealTimeValue once, then batch-reads them every
                // 200 ms for as long as IsReadRealTime stays true. With a missing or empty group,
                // the worker ends at once and nothing is read.
                BackgroundWorker readRealTimeWorker = new BackgroundWorker();
                readRealTimeWorker.DoWork += (send, args) =>
                {
                    if (gpRealTimeValue != null && gpRealTimeValue.listDevices.Count > 0)
                    {
                        List<string> strAddress = new List<string>();
                        foreach (var item in gpRealTimeValue.listDevices)
                        {
                            strAddress.Add(item.IO_Address);
                        }
                        // The results do not come back from this call. They arrive through
                        // fpRealTimeValue_ReadMixedDataComplete, which is attached in the
                        // constructor.
                        while (IsReadRealTime)
                        {
                            //批量读
                            ((FatekProtocolYH)fpRealTimeValue).ReadMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.Housekeeping_Addremove, strAddress.ToArray());
                            //发送间隔
                            System.Threading.Thread.Sleep(200);
                        }
                    }
                };
                readRealTimeWorker.RunWorkerCompleted += (send, args) =>
                {
                    readRealTimeWorker.Dispose();
                };
                readRealTimeWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Maps each returned address back to its device title. "1" counts as true and any other
        /// string as false, and the rising-edge properties then decide whether to act.
        /// </summary>
        protected virtual void fpRealTimeValue_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                //保证实时值数据的完整性，防止重叠
                foreach (var item in pointValue.Keys)
                {
                    foreach (DeviceService.Device.Device device in gpRealTimeValue.listDevices)
                    {
                        if (item == device.IO_Address)
                        {
                            switch (device.Title)
                            {
                                case "WeightConfirm":
                                    // Because WeightConformValue acts only when it changes to
                                    // true, a confirm signal held at "1" across many 200 ms reads
                                    // accepts the weight once.
                                    WeightConformValue = pointValue[item] == "1";
                                    break;
                                case "BarcodePrint":
                                    BarcodePrintValue = pointValue[item] == "1";
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Creates the OPC group "MS_RealTimeValue" on a background worker, and
        /// RealTimeDataChangeHandler then receives its changes.
        /// </summary>
        private void InitLoadOPCRealTimeValue()
        {
            try
            {
                using (BackgroundWorker loadStationStateWorker = new BackgroundWorker())
                {
                    loadStationStateWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            //切换设备通道,线程隔离
                            IOPCGroupRealTimeValue = IOPCServer.CreateGroup(IDeviceChannel, "MS_RealTimeValue", RealTimeDataChangeHandler);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    loadStationStateWorker.RunWorkerCompleted += (send, args) =>
                    {
                        loadStationStateWorker.Dispose();
                    };
                    loadStationStateWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// OPC counterpart of the Fatek read handler: handle 1 drives the weight confirm and handle
        /// 2 drives the barcode print, both only for good-quality results.
        /// </summary>
        public void RealTimeDataChangeHandler(object subscriptionHandle, object requestHandle, DeviceServiceEx.Device.Item[] values)
        {
            try
            {
                if (values != null)
                {
                    foreach (DeviceServiceEx.Device.Item v in values)
                    {
                        switch (v.ClientHandle)
                        {
                            case 1:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    WeightConformValue = v.BooleanValue;
                                break;
                            case 2:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    BarcodePrintValue = v.BooleanValue;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 重量手动确认触发
        /// </summary>
        public bool WeightConformValue
        {
            get { return _WeightConformValue; }
            // Only a change to true calls WeightConform. Setting true twice acts once, so the
            // signal must go false before the next confirm can fire.
            set
            {
                if (_WeightConformValue != value)
                {
                    _WeightConformValue = value;
                    if (value)
                    {
                        WeightConform();
                    }
                }
            }
        }
        /// <summary>
        /// 写入条码列印
        /// </summary>
        public bool BarcodePrintValue
        {
            get { return _BarcodePrintValue; }
            // Works the same way as the confirm property: a rising edge starts BarCodePrint, and a
            // held or repeated true does nothing.
            set
            {
                if (_BarcodePrintValue != value)
                {
                    _BarcodePrintValue = value;
                    if (value)
                    {
                        BarCodePrint();
                    }

                }
            }
        }

        /// <summary>
        /// 重量确认
        /// </summary>
        public virtual void WeightConform()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("重量手动确认");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                // WeightConform is virtual, and this shared routine performs the range and state
                // checks that every confirm path needs.
                WeightConformFinish();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 手动重量确认完成
        /// </summary>
        public void WeightConformFinish()
        {
            try
            {
                // The net weight must lie within OverproofDown to OverproofUp, inclusive. For
                // example, RealWeight 12.3, PreSumWeight 10, down 2.2 and up 2.5 give a net of
                // 2.3, which passes. An out-of-range weight only logs, and the confirm edge is
                // still used up, so the signal must drop and rise again.
                if (CurrentWorkOrder.CurrentState.RealWeight - PreSumWeight < CurrentWorkOrder.CurrentState.OverproofDown
                    || CurrentWorkOrder.CurrentState.RealWeight - PreSumWeight > CurrentWorkOrder.CurrentState.OverproofUp)
                {
                    arrLog.Clear();
                    arrLog.Add("重量不在范围内");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                    return;
                }
                // Acceptance also needs the scale online, the system metering and zero
                // confirmation finished. The else branch logs the zeroing message for any of these
                // three failing.
                if (CurrentWorkOrder.CurrentState.ScaleState && CurrentWorkOrder.CurrentState.SystemMetering && !IsZeroing)
                {
                    arrLog.Clear();
                    arrLog.Add("重量手动确认成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                    // The stable timer is stopped first so that it cannot accept the same weight a
                    // second time after the manual confirm.
                    stWeighingTimes.Stop();
                    this.Dispatcher.Invoke(new Action(delegate
                    {
                        CurrentWorkOrder.CurrentState.MaterialMetering = false;
                    }));
                    WeightUpLoad(CurrentWorkOrder.CurrentState.RealWeight - PreSumWeight);
                }
                else
                {
                    arrLog.Clear();
                    arrLog.Add("零点确认中");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 写入条码列印
        /// </summary>
        public void BarCodePrint()
        {
            // Returns at once if a print is already being prepared. The guard is cleared as soon
            // as the worker has been queued, so it covers only the lookup and setup done on the
            // calling thread.
            if (isBarCodePrintON) return;
            try
            {
                isBarCodePrintON = true;
                arrLog.Clear();
                arrLog.Add("启动写入条码列印");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                //打印条码
                AutoScale.BLL.Forms.B_WeighingRecord bwr = new AutoScale.BLL.Forms.B_WeighingRecord();
                // Looks up the print record for the work order number shown in CurrentState, and
                // only the first row returned is used.
                DataTable dt = bwr.GetPrintBarcodeWO(CurrentWorkOrder.CurrentState.BarcodePrintWorkOrderNo);
                if (dt != null && dt.Rows.Count > 0)
                {
                    arrLog.Clear();
                    arrLog.Add("写入条码列印，获取待列印工单数量：" + dt.Rows.Count);
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                    string workOrderNo = dt.Rows[0]["WorkOrderNo"].ToString();
                    int finishBatchNum = Convert.ToInt32(dt.Rows[0]["FinishBatchNum"].ToString());
                    int printBatch = Convert.ToInt32(dt.Rows[0]["PrintBatch"].ToString());
                    string productNo = dt.Rows[0]["ProductNo"].ToString();
                    double batchWeight = Convert.ToDouble(dt.Rows[0]["BatchWeight"].ToString()) * 1000;
                    string barcode = dt.Rows[0]["Barcode"].ToString();
                    if (!string.IsNullOrWhiteSpace(workOrderNo) && printBatch > 0)
                    {
                        arrLog.Clear();
                        arrLog.Add(string.Format("写入条码列印，工单号{0}，批次{1}：", workOrderNo, printBatch));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                        // Printing goes ahead only while the scale shows a positive weight. With
                        // an empty or negative reading, nothing is printed and the guard is simply
                        // cleared.
                        if (CurrentWorkOrder.CurrentState.RealWeight > 0)
                        {
                            batchWeight = batchWeight + (double)CurrentWorkOrder.CurrentState.RealWeight * 1000;
                            arrLog.Clear();
                            arrLog.Add(string.Format("写入条码列印，手工磅称量重量：{0},批次总重：{1}", CurrentWorkOrder.CurrentState.RealWeight.ToString(), batchWeight.ToString()));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                            using (BackgroundWorker bwBarCodePrint = new BackgroundWorker())
                            {
                                bwBarCodePrint.DoWork += delegate (object x, DoWorkEventArgs z)
                                {
                                    WorkOrderModel woModel = new WorkOrderModel();
                                    woModel.WorkOrderNo = workOrderNo;
                                    woModel.CurrentBatch = printBatch;
                                    woModel.ProductNo = productNo;
                                    woModel.WeighingValue = Convert.ToDecimal(batchWeight) / 1000;
                                    woModel.Barcode = barcode;
                                    if (PrintCompleteBarcodeEvent != null)
                                    {
                                        arrLog.Clear();
                                        arrLog.Add("补印完工条码 " + barcode);
                                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                                        PrintCompleteBarcodeEvent(woModel);
                                        // When no batch is metering, the displayed print position
                                        // moves on. For example, printBatch 3 of finishBatchNum 5
                                        // shows "4 / 5", and printBatch 5 of 5 clears the work
                                        // order and batch display.
                                        if (!CurrentWorkOrder.CurrentState.SystemMetering)
                                        {
                                            if (finishBatchNum == printBatch)
                                            {
                                                CurrentWorkOrder.CurrentState.BarcodePrintWorkOrderNo = "";
                                                CurrentWorkOrder.CurrentState.WorkOrderNo = "";
                                                CurrentWorkOrder.CurrentState.CurrentBatch = "";
                                            }
                                            else
                                            {
                                                CurrentWorkOrder.CurrentState.CurrentBatch = (printBatch + 1) + " / " + finishBatchNum;
                                            }
                                        }
                                    }
                                };
                                //执行线程后结束
                                bwBarCodePrint.RunWorkerCompleted += delegate (object x, RunWorkerCompletedEventArgs z)
                                {
                                    // Once the print worker has finished, QueueChange subscribers
                                    // are told, on a separate task, that the print queue may have
                                    // changed.
                                    UpdateQueue();
                                    bwBarCodePrint.Dispose();
                                };
                                bwBarCodePrint.RunWorkerAsync();
                            }
                        }
                    }
                }
                isBarCodePrintON = false;
            }
            catch (Exception ex)
            {
                isBarCodePrintON = false;
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        protected void RedLightOn()
        {
            try
            {
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        protected void RedLightOff()
        {
            try
            {
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// GreenLightOn and GreenLightOff log the request and hand it to WriteGreenLight, which
        /// picks the writer for the current CommType.
        /// </summary>
        protected void GreenLightOn()
        { //写入绿灯灯开关值
            try
            {
                arrLog.Clear();
                arrLog.Add("计量正常指示灯开");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                WriteGreenLight(true);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        protected void GreenLightOff()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("计量正常指示灯关");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                WriteGreenLight(false);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }


        /// <summary>
        /// Sends the green-light value through the writer for Mtd.CommType. Any other CommType
        /// writes nothing.
        /// </summary>
        private void WriteGreenLight(bool IsOn)
        {
            //写入灯开关值
            if (Mtd.CommType == 0)
            {
                PLCWriteGreenLight(IsOn);
            }
            else if (Mtd.CommType == 1)
            {
                OPCWriteGreenLight(IsOn);
            }
            else if (Mtd.CommType == 2)
            {
                SubWriteGreenLight(IsOn);
            }
        }
        /// <summary>
        /// Writes "1" or "0" to the GreenLight address, then blocks the calling thread for up to 3
        /// s waiting for an acknowledgement. If none comes, it starts a background worker that
        /// calls this method again, so it keeps writing until one is acknowledged.
        /// </summary>
        private void PLCWriteGreenLight(bool IsOn)
        {
            try
            {
            isWriteGreenLight = false;
            // Uses the first device titled GreenLight. If there is none, reading its address
            // throws, and the error is logged with no write made.
            DeviceService.Device.Device device = gpWeighingLight.listDevices.Where(p => p.Title == "GreenLight").FirstOrDefault();
            ((FatekProtocolYH)fpGreenLight).WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.Housekeeping, new string[,] { { device .IO_Address,IsOn?"1":"0"} });
            //!!! 等待成功状态返回，超过三秒重写
                Task indicatorLightWriteWaitTimes = new Task(() =>
                {
                    // i runs from 0 to 29, giving up to 30 checks 100 ms apart, and the loop
                    // returns as soon as the acknowledgement flag is set.
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isWriteGreenLight)
                        {
                            return;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(100);
                        }
                    }
                });
                indicatorLightWriteWaitTimes.Start();
                indicatorLightWriteWaitTimes.Wait();
                indicatorLightWriteWaitTimes.Dispose();
                // A retry runs on a new worker, so this call returns without waiting for the later
                // attempts.
                if(!isWriteGreenLight)
                {
                    using (BackgroundWorker greenLightWorker = new BackgroundWorker())
                    {
                        greenLightWorker.DoWork += (send, args) =>
                        {
                            PLCWriteGreenLight(IsOn);
                        };
                        greenLightWorker.RunWorkerCompleted += (send, args) =>
                        {
                            greenLightWorker.Dispose();
                        };
                        greenLightWorker.RunWorkerAsync();
                    }
                }
            else
                { return; }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Write acknowledgement for the Fatek green-light channel. It sets isWriteGreenLight and
        /// logs every address in the reply.
        /// </summary>
        private void fpGreenLight_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Only a reply whose first value equals "0" sets the acknowledgement. Any other
                // value leaves PLCWriteGreenLight writing again, and an empty reply throws inside
                // First and is logged.
                if (pointValue[pointValue.Keys.First()] == "0")
                {
                    isWriteGreenLight = true;
                    foreach (string  address in pointValue.Keys)
                    {
                        arrLog.Clear();
                        arrLog.Add(string.Format("计量正常指示灯状态：{0}", pointValue[address]));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);

                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }

        }

        /// <summary>
        /// Writes the green-light value to every item of the OPC group on a new task. A request
        /// that arrives while an earlier write is still in flight is logged and dropped, not
        /// queued.
        /// </summary>
        public void OPCWriteGreenLight(bool value)
        {
            try
            {
                if (!isGreenLight)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入计量正常指示灯开关值过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                    return;
                }
                new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("PC 开始写入计量正常指示灯开关值{0}", value));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                        isGreenLight = false;
                        IOPCGroupGreenLight.DeviceGroup.ListItems.ForEach(v => v.Value = (value ? "1" : "0"));
                        // The request handle tells on from off: TransactionID for on and
                        // TransactionID plus 1 for off. For example, with TransactionID 7, on is
                        // sent as 7 and off as 8, and the completion handler compares against 7.
                        IOPCGroupGreenLight.AsyncWrite(IOPCGroupGreenLight.DeviceGroup.ListItems.ToArray(), value ? IOPCGroupGreenLight.DeviceGroup.TransactionID : IOPCGroupGreenLight.DeviceGroup.TransactionID + 1);
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("PC 写入计量正常指示灯开关值{0}结束", value));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                    }
                    catch (Exception ex)
                    {
                        isGreenLight = true;
                        Log.GetIns().WriteErrorLog(ex);
                    }

                }).Start();
            }
            catch (Exception ex)
            {
                isGreenLight = true;
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Frees the writer for the next request whatever the outcome, but logs success only when
        /// every item reports ResultID true. A handle that does not parse becomes 0 and is logged
        /// as the False case unless TransactionID is 0.
        /// </summary>
        private void IOPCGroupGreenLight_AsyncWriteComplete(DeviceServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                isGreenLight = true;
                int trans;
                int.TryParse(requestHandle.ToString(), out trans);
                // A null item array or any failed item skips the success log, and isGreenLight has
                // already been set back to true above.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    if (trans == IOPCGroupGreenLight.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 计量正常指示灯开关 True 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 计量正常指示灯开关 False 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 监测料斗得绿灯，确认绿灯采用绿灯激活状态运行
        /// </summary>
        private void LightJudge()
        {
            // Starts a worker that, while a material is metering, recomputes every 100 ms whether
            // the net weight lies in the tolerance band and drives the lights through
            // WeightInRange. When metering ends, it clears IsZeroing and turns both lights off.
            try
            {
                using (BackgroundWorker lightJudgeWorker = new BackgroundWorker())
                {
                    lightJudgeWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            arrLog.Clear();
                            arrLog.Add("重量是否在范围内判断，触发指示灯");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                            // The loop ends only when MaterialMetering goes false, which happens
                            // through a confirm, the stable timer or a state reset.
                            while (CurrentWorkOrder.CurrentState.MaterialMetering)
                            {
                                WeightInRange = CurrentWorkOrder.CurrentState.RealWeight - PreSumWeight >= CurrentWorkOrder.CurrentState.OverproofDown
                                && CurrentWorkOrder.CurrentState.RealWeight - PreSumWeight <= CurrentWorkOrder.CurrentState.OverproofUp;

                                System.Threading.Thread.Sleep(100);
                            }
                            // Clearing IsZeroing here also ends a zero-confirm loop that is still
                            // running for this material.
                            IsZeroing = false;
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.PLCError);
                        }
                    };
                    // Both lights are switched off once the material is finished, whatever band
                    // state was last set.
                    lightJudgeWorker.RunWorkerCompleted += (send, args) =>
                    {
                        RedLightOff();
                        GreenLightOff();
                        lightJudgeWorker.Dispose();
                    };
                    lightJudgeWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 重量是否在范围内
        /// </summary>
        public bool WeightInRange
        {
            get
            {
                return _WeightInRange;
            }
            set
            {
                // The lights are written only when the band state changes. For example, a net
                // weight moving from 2.1 into a 2.2 to 2.5 band turns the green light on once, not
                // on every 100 ms pass.
                if (value != _WeightInRange)
                {
                    _WeightInRange = value;
                    if (value)
                    {
                        GreenLightOn();
                        RedLightOff();
                    }
                    else
                    {
                        RedLightOn();
                        GreenLightOff();
                    }
                }
            }
        }

        /// <summary>
        /// Creates the OPC group "MS_WeighingLight" with no data-change handler and attaches the
        /// write-completion handler instead. OPCWriteGreenLight cannot succeed until this worker
        /// has run.
        /// </summary>
        private void InitLoadGreenLight()
        {
            try
            {
                using (BackgroundWorker loadStationStateWorker = new BackgroundWorker())
                {
                    loadStationStateWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            //切换设备通道,线程隔离
                            IOPCGroupGreenLight = IOPCServer.CreateGroup(IDeviceChannel, "MS_WeighingLight", null);
                            // The completion handler is attached after CreateGroup returns, so any
                            // completion reported during creation is not seen.
                            IOPCGroupGreenLight.AsyncWriteComplete += IOPCGroupGreenLight_AsyncWriteComplete;
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    loadStationStateWorker.RunWorkerCompleted += (send, args) =>
                    {
                        loadStationStateWorker.Dispose();
                    };
                    loadStationStateWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion

        #region 订单计量

        /// <summary>
        /// 称重记录添加
        /// </summary>
        /// <param name="workOrderModel"></param>
        private void AddWeighingRecord(WorkOrderModel workOrderModel)
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("保存称量记录");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                using (BackgroundWorker addRecordWorker = new BackgroundWorker())
                {
                    addRecordWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            b_WeighingRecord.AddWeighingRecord(workOrderModel);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.PLCError);
                        }

                        arrLog.Clear();
                        arrLog.Add(string.Format("工单编号：{0}", workOrderModel.WorkOrderNo));
                        foreach (FormulaDetail item in workOrderModel.listFormulaDetails)
                        {
                            arrLog.Add(string.Format("原料编号：{0}", item.MaterialNO));
                            arrLog.Add(string.Format("设定重量：{0}", item.SetValue));
                            arrLog.Add(string.Format("计量重量：{0}", item.WeighingValue));
                        }
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Weighing, StationName);
                    };
                    addRecordWorker.RunWorkerCompleted += (send, args) =>
                    {
                        addRecordWorker.Dispose();
                    };
                    addRecordWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 称重记录添加
        /// </summary>
        /// <param name="wrm"></param>
        private void AddRealTimeWeighingRecord(AutoScale.Model.WeighingRecordModel wrm)
        {
            try
            {
                // The record is written synchronously on the calling thread. A failure shows a
                // message box on that thread and is logged, and WeightUpLoad then continues.
                new AutoScale.BLL.Forms.B_WeighingRecord().AddOnlineManualRealTimeWeighingRecord(wrm);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        //重量上报
        public void WeightUpLoad(decimal weight)
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("原料称重上报");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                // The baseline update depends on the scale mode. In mode 0, weights add up on the
                // scale, for example PreSumWeight 5 and weight 3 give 8, unless taring is manual,
                // which gives 0. In mode 1, the baseline always restarts at 0.
                if (Mtd.MSCommunicationType == 0)
                {
                    PreSumWeight = AutoScale.Business.Common.SystemClass.RealTimeValueMS.manualWeightingParameter.IsManualTare ? 0 : PreSumWeight + weight;
                }
                else if (Mtd.MSCommunicationType == 1)
                {
                    // In mode 1, MaterialWeighingRun sends T before the next material unless
                    // taring is manual, so the next net weight is measured from zero.
                    PreSumWeight = 0;
                }
                FormulaDetail formulaDetail = new FormulaDetail();
                if (CurrentWorkOrder.listFormulaDetails != null)
                {
                    // Only the first Current material receives the weight and becomes Complete. If
                    // there is none, the weight is not stored, but the next step still runs.
                    formulaDetail = CurrentWorkOrder.listFormulaDetails.Where(sms => sms.MaterialMeteringState == MaterialMeteringStateEnum.Current).FirstOrDefault();
                    //修改工单原料计量
                    if (formulaDetail != null)
                    {
                        formulaDetail.WeighingValue = weight;
                        formulaDetail.MaterialMeteringState = MaterialMeteringStateEnum.Complete;
                        arrLog.Clear();
                        arrLog.Add(string.Format("原料：{0}，称量重量：{1}", formulaDetail.MaterialNO, weight));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);

                        //写入实时称重称重记录
                        if (Mtd.MSBucket)
                        {
                            // With Mtd.MSBucket set, each accepted material also gets an immediate
                            // record on channel "0" for the current work order and batch.
                            AutoScale.Model.WeighingRecordModel wr = new AutoScale.Model.WeighingRecordModel();
                            wr.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                            wr.Batch = CurrentWorkOrder.CurrentBatch;
                            wr.ChannelNo = "0";
                            wr.MaterialNo = formulaDetail.MaterialNO;
                            wr.WeighingValue = formulaDetail.WeighingValue;
                            AddRealTimeWeighingRecord(wr);
                            arrLog.Clear();
                            arrLog.Add(string.Format("工单{0}，实时称量计量添加成功", wr.WorkOrderNo));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                        }
                    }
                }
                arrLog.Clear();
                arrLog.Add("称重上报完成，判断下一次计量");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                // Every accepted weight leads straight into the decision about the next material
                // or the end of the batch.
                MeterJudgePre();//下发再称重
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Loads a work order batch into the shared CurrentWorkOrder in place, with every material
        /// reset to Waiting. It is refused while SystemMetering is on. An order with no materials
        /// only logs, and a null material list throws and is logged.
        /// </summary>
        public void GetWorkOrderDetail(WorkOrderModel wom)
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("用传入的工单批次内容更新CurrentWorkOrder");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                //工单还未称重
                if (CurrentWorkOrder != null && CurrentWorkOrder.CurrentState.SystemMetering)
                {
                    arrLog.Clear();
                    arrLog.Add("手工磅正在计量，无法用传入的工单批次内容更新CurrentWorkOrder");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                    return;
                }
                // wom must be non-null with at least one material. The header and the material
                // list are then replaced together, so no mix of the old and new order is left.
                if (wom != null && wom.listFormulaDetails.Count > 0)
                {

                    CurrentWorkOrder.WorkOrderNo = wom.WorkOrderNo;
                    CurrentWorkOrder.FormulaNo = wom.FormulaNo;
                    CurrentWorkOrder.FormulaName = wom.FormulaName;
                    CurrentWorkOrder.Batch = wom.Batch;
                    CurrentWorkOrder.CurrentBatch = wom.CurrentBatch;
                    // The existing collection is cleared and refilled rather than replaced, so any
                    // holder of CurrentWorkOrder.listFormulaDetails sees the new materials.
                    CurrentWorkOrder.listFormulaDetails.Clear();
                    FormulaDetail fd;
                    foreach (FormulaDetail f in wom.listFormulaDetails)
                    {
                        fd = new FormulaDetail();
                        fd.WorkOrderNo = f.WorkOrderNo;
                        fd.FormulaNo = f.FormulaNo;
                        fd.FormulaName = f.FormulaName;
                        fd.Batch = f.Batch;
                        fd.CurrentBatch = f.CurrentBatch;
                        fd.MaterialNO = f.MaterialNO;
                        fd.MaterialName = f.MaterialName;
                        fd.BucketNO = f.BucketNO;
                        fd.SetValue = f.SetValue;
                        fd.OverproofUp = f.OverproofUp;
                        fd.OverproofDown = f.OverproofDown;
                        // StartBatch records the batch the material was loaded at, taken from the
                        // incoming CurrentBatch.
                        fd.StartBatch = f.CurrentBatch;
                        fd.Tolerance = f.Tolerance;
                        fd.MaterialMeteringState = MaterialMeteringStateEnum.Waiting;
                        CurrentWorkOrder.listFormulaDetails.Add(fd);
                    }
                }
                else
                {
                    arrLog.Clear();
                    arrLog.Add("传入无效工单批次内容");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 开始计量
        /// </summary>
        public virtual void MeteringStart()
        {
            try
            {
                // A second start while metering is refused with a log, so a running batch keeps
                // its state.
                if (CurrentWorkOrder.CurrentState.SystemMetering)
                {
                    arrLog.Clear();
                    arrLog.Add("手工磅正在计量，无法启动计量");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                    return;
                }
                arrLog.Clear();
                arrLog.Add("计量启动");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                // The flag is set before the list is checked and is cleared again on the
                // empty-list and exception paths, so a failed start does not leave the station
                // marked as metering.
                CurrentWorkOrder.CurrentState.SystemMetering = true;
                if (CurrentWorkOrder != null && CurrentWorkOrder.listFormulaDetails.Count > 0)
                {
                    arrLog.Clear();
                    arrLog.Add("在线手工磅准备计量");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);

                    // A new batch starts with an empty scale baseline, so the first material's net
                    // weight is the full reading.
                    PreSumWeight = 0;//累计重量归0

                    //工单有效区，下发称重指令
                    MeterJudgePre();
                }
                else
                {
                    arrLog.Clear();
                    arrLog.Add("在线手工磅计量启动,无批次称量内容");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                    CurrentWorkOrder.CurrentState.SystemMetering = false;

                }
            }
            catch (Exception ex)
            {
                CurrentWorkOrder.CurrentState.SystemMetering = false;
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 计量判断 预判断
        /// </summary>
        protected virtual void MeterJudgePre()
        {
            try
            {
                // MeterJudgePre is virtual, so a derived station can run its own steps before the
                // common decision below.
                MeterJudge();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 计量判断
        /// </summary>
        protected void MeterJudge()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("计量判断");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                if (CurrentWorkOrder.listFormulaDetails != null)
                {
                    // Any Waiting material means the batch goes on with the next one. Otherwise
                    // every material has been handled and the batch-complete path runs.
                    if (CurrentWorkOrder.listFormulaDetails.Where(ms => ms.MaterialMeteringState == MaterialMeteringStateEnum.Waiting).Count() > 0)
                    {
                        //工单关联原料有待配中原料
                        arrLog.Clear();
                        arrLog.Add("批次有原料继续称量");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                        //修改list中称量状态
                        UpdateWeighingMaterial();

                        //下发称重指令
                        MaterialWeighingRun();
                    }
                    else
                    {
                        // A finished batch is copied into a new WorkOrderModel first, because
                        // WorkBatchCommandEndClear below empties the shared list before the event
                        // is raised.
                        PreSumWeight = 0;//累计重量归0
                        WorkOrderModel workOrder = new WorkOrderModel();
                        workOrder.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                        workOrder.FormulaNo = CurrentWorkOrder.FormulaNo;
                        workOrder.FormulaName = CurrentWorkOrder.FormulaName;
                        workOrder.Batch = CurrentWorkOrder.Batch;
                        workOrder.ProductName = CurrentWorkOrder.ProductName;
                        workOrder.ProductNo = CurrentWorkOrder.ProductNo;
                        workOrder.CurrentBatch = CurrentWorkOrder.CurrentBatch;
                        // The state is 3 when the current batch has reached the batch count and 2
                        // otherwise. For example, Batch 10 with CurrentBatch 10 gives 3, and
                        // CurrentBatch 7 gives 2.
                        workOrder.State = CurrentWorkOrder.CurrentBatch >= CurrentWorkOrder.Batch ? 3 : 2;//更改工单状态


                        // The snapshot's materials take their batch, formula and work order
                        // numbers from the order header, and their names, set values and weighed
                        // values from each material.
                        workOrder.listFormulaDetails = new ObservableCollection<FormulaDetail>();
                        foreach (FormulaDetail f in CurrentWorkOrder.listFormulaDetails)
                        {
                            workOrder.listFormulaDetails.Add(new FormulaDetail()
                            {
                                Batch = CurrentWorkOrder.Batch,
                                CurrentBatch = CurrentWorkOrder.CurrentBatch,
                                BucketNO = f.BucketNO,
                                FormulaNo = CurrentWorkOrder.FormulaNo,
                                FormulaName = f.FormulaName,
                                MaterialNO = f.MaterialNO,
                                MaterialName = f.MaterialName,
                                SetValue = f.SetValue,
                                WeighingValue = f.WeighingValue,
                                WorkOrderNo = CurrentWorkOrder.WorkOrderNo
                            });
                        }
                        arrLog.Clear();
                        arrLog.Add("在线手工磅批次完成");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                        // The clear runs before the event, so handlers see an empty
                        // CurrentWorkOrder and must use the workOrder argument.
                        WorkBatchCommandEndClear();
                        if (BatchComppleteEvent != null)
                        {
                            arrLog.Clear();
                            arrLog.Add("在线手工磅批次完成上报");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                            BatchComppleteEvent(workOrder);
                        }
                    }
                }
                else
                {
                    // With no material list, only the display state is reset.
                    CurrentWorkOrder.CurrentState.Dispose();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Returns the material number to weigh next. That is the first Waiting material in list
        /// order, or, when none are waiting and another batch remains, the first material of the
        /// list. For example, Batch 5 with CurrentBatch 4 returns the first material, and
        /// CurrentBatch 5 returns "". A null list gives "".
        /// </summary>
        public string GetMeterJudgeMaterialNo()
        {
            string result = string.Empty;
            try
            {
                if (CurrentWorkOrder.listFormulaDetails != null)
                {
                    if (CurrentWorkOrder.listFormulaDetails.Where(ms => ms.MaterialMeteringState == MaterialMeteringStateEnum.Waiting).Count() > 0)
                    {
                        FormulaDetail workOrderMaterial = CurrentWorkOrder.listFormulaDetails.Where(sms => sms.MaterialMeteringState == MaterialMeteringStateEnum.Waiting).FirstOrDefault();
                        if (workOrderMaterial != null)
                        {
                            result = workOrderMaterial.MaterialNO;
                        }
                    }
                    else if (CurrentWorkOrder.CurrentBatch + 1 <= CurrentWorkOrder.Batch)
                    {
                        //持续配料中，下一配料中原料
                        FormulaDetail workOrderNextMaterial = CurrentWorkOrder.listFormulaDetails.FirstOrDefault();
                        if (workOrderNextMaterial != null)
                        {
                            result = workOrderNextMaterial.MaterialNO;
                        }
                    }
                    else
                    {
                        result = "";
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
            return result;
        }
        /// <summary>
        /// 修改原料称量状态
        /// </summary>
        protected virtual void UpdateWeighingMaterial()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("更新当前称量原料");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                // The display state is prepared for loading before the next material's values are
                // copied into it.
                CurrentWorkOrder.CurrentState.MaterialMeteringInLoad();
                if (CurrentWorkOrder.listFormulaDetails != null)
                {
                    // The next material is the Waiting one with the lowest MaterialNO by string
                    // order. For example, "A10" is weighed before "A2".
                    FormulaDetail workOrderMaterial = CurrentWorkOrder.listFormulaDetails.Where(sms => sms.MaterialMeteringState == MaterialMeteringStateEnum.Waiting).OrderBy(o => o.MaterialNO).FirstOrDefault();
                    if (workOrderMaterial != null)
                    {
                        CurrentWorkOrder.CurrentState.BarcodeScaned = false;
                        CurrentWorkOrder.CurrentState.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                        CurrentWorkOrder.CurrentState.FormulaNo = CurrentWorkOrder.FormulaNo;
                        CurrentWorkOrder.CurrentState.MaterialNo = workOrderMaterial.MaterialNO;
                        CurMeteringMaterialNo = workOrderMaterial.MaterialNO;
                        CurrentWorkOrder.CurrentState.MaterialName = workOrderMaterial.MaterialName;
                        CurrentWorkOrder.CurrentState.BucketNo = workOrderMaterial.BucketNO;
                        CurrentWorkOrder.CurrentState.SetValue = workOrderMaterial.SetValue.ToString();
                        CurrentWorkOrder.CurrentState.OverproofUp = workOrderMaterial.OverproofUp;
                        CurrentWorkOrder.CurrentState.OverproofDown = workOrderMaterial.OverproofDown;
                        // The display shows the band as upper then lower, for example "2.5 / 2.2".
                        CurrentWorkOrder.CurrentState.OverproofUpDown = workOrderMaterial.OverproofUp + " / " + workOrderMaterial.OverproofDown;
                        CurrentWorkOrder.CurrentState.CurrentBatch = CurrentWorkOrder.CurrentBatch.ToString();
                        workOrderMaterial.MaterialMeteringState = MaterialMeteringStateEnum.Current;
                        // Every material of the order is stamped with the order's current batch,
                        // not only the one just selected.
                        CurrentWorkOrder.listFormulaDetails.ToList().ForEach(f => f.CurrentBatch = CurrentWorkOrder.CurrentBatch);

                        arrLog.Clear();
                        arrLog.Add(string.Format("工单号：{0},当前批次：{1},配方号：{2},料号：{3},设定值：{4},上限：{5},下限：{6}",
                            CurrentWorkOrder.WorkOrderNo,
                            CurrentWorkOrder.CurrentBatch,
                            CurrentWorkOrder.FormulaNo,
                            workOrderMaterial.MaterialNO,
                            workOrderMaterial.SetValue,
                            workOrderMaterial.OverproofUp,
                            workOrderMaterial.OverproofDown));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                    }
                    else
                    {
                        arrLog.Clear();
                        arrLog.Add("没有需要下载的配方");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 原料读取
        /// </summary>
        private void MaterialWeighingRun()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("原料计量开始");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);

                // In scale mode 1 without manual taring, the scale is tared before each material,
                // so its reading starts near 0. This matches WeightUpLoad resetting PreSumWeight
                // to 0 in that mode.
                if (Mtd.MSCommunicationType == 1 && !AutoScale.Business.Common.SystemClass.RealTimeValueMS.manualWeightingParameter.IsManualTare)
                {

                    WriteT();
                }
                // The green light stays off until LightJudge finds the net weight inside the band.
                GreenLightOff();//绿指示灯保持熄灭状态，等料斗中料称完出现绿亮灯

                // IsZeroing is set before MaterialMetering so that a confirm arriving at once is
                // refused until zero is confirmed.
                IsZeroing = true;//进入是否零点监测
                //计量允许状态
                CurrentWorkOrder.CurrentState.MaterialMetering = true;
                using (BackgroundWorker zeroConfirmWorker = new BackgroundWorker())
                {
                    zeroConfirmWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            arrLog.Clear();
                            arrLog.Add("零点确认");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                            // The loop counts consecutive 100 ms samples whose net weight lies in
                            // the ZeroLowerlimit to ZeroUpperlimit band. Any sample outside the
                            // band resets the count to 0.
                            decimal zeroTrueTimes = 0;
                            while (IsZeroing)
                            {
                                if (CurrentWorkOrder.CurrentState.RealWeight - PreSumWeight >= AutoScale.Business.Common.SystemClass.RealTimeValueMS.manualWeightingParameter.ZeroLowerlimit
                                    && CurrentWorkOrder.CurrentState.RealWeight - PreSumWeight <= AutoScale.Business.Common.SystemClass.RealTimeValueMS.manualWeightingParameter.ZeroUpperlimit)
                                {
                                    // zeroTrueTimes divided by 10 gives seconds, and the loop
                                    // exits when that is strictly greater than ZeroStableTimes.
                                    // For example, ZeroStableTimes 2 needs 21 consecutive samples,
                                    // about 2.1 s, because 20 divided by 10 is not greater than 2.
                                    zeroTrueTimes++;
                                }
                                else
                                {
                                    zeroTrueTimes = 0;
                                }
                                //十倍关系
                                if (zeroTrueTimes / 10 > AutoScale.Business.Common.SystemClass.RealTimeValueMS.manualWeightingParameter.ZeroStableTimes)
                                {
                                    break;

                                }
                                System.Threading.Thread.Sleep(100);
                            }
                            // The loop also ends when another step clears IsZeroing, such as
                            // WorkBatchCommandEndClear or LightJudge, and success is logged either
                            // way.
                            IsZeroing = false;
                            arrLog.Clear();
                            arrLog.Add("零点确认成功");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.PLCError);
                        }
                    };
                    //绿指示灯判断是否在范围内
                    zeroConfirmWorker.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                    {
                        // Once zero is confirmed, the red light is set and LightJudge takes over
                        // the lights for as long as this material is metering.
                        RedLightOn();
                        LightJudge();
                        // Automatic acceptance by time runs only while the material is still
                        // metering and only when WeightStableTimes is positive. A setting of 0
                        // leaves acceptance to the manual confirm.
                        if (CurrentWorkOrder.CurrentState.MaterialMetering && AutoScale.Business.Common.SystemClass.RealTimeValueMS.manualWeightingParameter.WeightStableTimes > 0)
                        {
                            arrLog.Clear();
                            arrLog.Add("进入重量按时间自动确认判断");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                            // The limits are made absolute by adding the baseline. For example,
                            // PreSumWeight 10 with a 2.2 to 2.5 band gives 12.2 to 12.5.
                            CurrentWorkOrder.CurrentState.WeightLowerLimit = PreSumWeight + CurrentWorkOrder.CurrentState.OverproofDown;
                            CurrentWorkOrder.CurrentState.WeightUpperLimit = PreSumWeight + CurrentWorkOrder.CurrentState.OverproofUp;
                            stWeighingTimes.Stop();
                            // The cast applies before the multiplication, so a setting of 3 gives
                            // 3000 ms, and any fractional setting is truncated to whole seconds
                            // first.
                            stWeighingTimes.stableTimesModel.StableTimes = (int)AutoScale.Business.Common.SystemClass.RealTimeValueMS.manualWeightingParameter.WeightStableTimes * 1000;
                            stWeighingTimes.Start();
                        }
                        zeroConfirmWorker.Dispose();
                    };
                    zeroConfirmWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 工单批次称量结束 工单批次计算完成、工单计量暂停、工单完成后，初始化计量状态变量
        /// </summary>
        public void WorkBatchCommandEndClear()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("工单批次计量结束");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);

                // Resets the baseline, lights, zero flag and stable timer, so nothing left over
                // from the batch that ended can accept a weight or keep a light on.
                PreSumWeight = 0;
                RedLightOff();
                GreenLightOff();
                IsZeroing = false;
                stWeighingTimes.Stop();
                if (Mtd.MSCommunicationType == 1)
                {
                    // In scale mode 1, a task waits for the empty scale to read below
                    // ZeroLowerlimit, sends T and then Z with 200 ms gaps, and then stops. It only
                    // sends while taring is not manual.
                    bool isEnd = true;
                    new Task(() =>
                    {
                        while (isEnd)
                        {
                            if (!AutoScale.Business.Common.SystemClass.RealTimeValueMS.manualWeightingParameter.IsManualTare
                                && ManualScalePCMS.CurrentWorkOrder.CurrentState.RealWeight < AutoScale.Business.Common.SystemClass.RealTimeValueMS.manualWeightingParameter.ZeroLowerlimit)
                            {
                                WriteT();
                                System.Threading.Thread.Sleep(200);
                                WriteZ();
                                System.Threading.Thread.Sleep(200);
                                isEnd = false;
                            }
                        }
                    }).Start();
                }
                //调用订单完成后窗口切换事件，无法清空订单对象
                this.Dispatcher.Invoke(new Action(delegate
                {
                    // The list is cleared and the display state disposed on the UI thread through
                    // a synchronous Invoke, so both are empty before this method returns and
                    // before BatchComppleteEvent is raised.
                    CurrentWorkOrder.listFormulaDetails.Clear();
                    CurrentWorkOrder.CurrentState.Dispose();
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Shows the next barcode print position for a work order. A valid record is shown only
        /// while no batch is metering, no record clears the display, and a record without a work
        /// order number or a positive batch leaves the display as it is.
        /// </summary>
        public void BarcodePrintInfo(string workOrderNo)
        {
            try
            {
                AutoScale.BLL.Forms.B_WeighingRecord bwr = new AutoScale.BLL.Forms.B_WeighingRecord();
                //得到生产序列号
                DataTable dt = bwr.GetPrintBarcodeWO(workOrderNo);

                if (dt != null && dt.Rows.Count > 0)
                {
                    string woNo = dt.Rows[0]["WorkOrderNo"].ToString();
                    int fBatchNum = Convert.ToInt32(dt.Rows[0]["FinishBatchNum"].ToString());
                    int pBatch = Convert.ToInt32(dt.Rows[0]["PrintBatch"].ToString());
                    if (!string.IsNullOrWhiteSpace(woNo) && pBatch > 0)
                    {

                        // For example, PrintBatch 2 of FinishBatchNum 6 is shown as "2 / 6".
                        if (!CurrentWorkOrder.CurrentState.SystemMetering)
                        {
                            CurrentWorkOrder.CurrentState.BarcodePrintWorkOrderNo = woNo;
                            CurrentWorkOrder.CurrentState.WorkOrderNo = woNo;
                            CurrentWorkOrder.CurrentState.CurrentBatch = pBatch + " / " + fBatchNum;
                        }
                    }

                }
                else
                {
                    CurrentWorkOrder.CurrentState.BarcodePrintWorkOrderNo = "";
                    CurrentWorkOrder.CurrentState.WorkOrderNo = "";
                    CurrentWorkOrder.CurrentState.CurrentBatch = "";

                }

            }
            catch (Exception ex)
            {

                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 队列更改时，检验是否重新打印
        /// </summary>
        public static void UpdateQueue()
        {
            try
            {
                // Subscribers run on a new task, so UpdateQueue returns before they finish.
                Task updateQueue = new Task(() =>
                {
                    if (QueueChange != null)
                    {
                        QueueChange();
                    }
                });
                updateQueue.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// The bool that handlers return is not read by BarCodePrint.
        /// </summary>
        public delegate bool PrintCompleteBarcodeEventArgs(WorkOrderModel model);//订单完成打印类型
        public static event QueueChangeEventArgs QueueChange;//队列更改事件
        public delegate void QueueChangeEventArgs();//订单更改条码类型

        /// <summary>
        /// Parses a scale string such as "+  12.35 kg" into 12.35 and "-0.50 kg" into -0.50,
        /// storing the unit in ScaleUnit. Blank strings, strings with none of "-", "+", "kg" or
        /// "lb", and text that does not parse all give 0.
        /// </summary>
        public decimal GetScaleWeightData(string data)
        {
            decimal result = 0;
            try
            {
                bool IsPositive = true;//是否是正数

                data = data.Trim();
                if (string.IsNullOrWhiteSpace(data))
                    return 0;
                if (!data.Contains("-") && !data.Contains("+") && !data.Contains("kg") && !data.Contains("lb"))
                    return 0;
                // Everything up to and including the first "-" is dropped, and the sign is
                // restored at the end.
                if (data.Contains("-"))
                {
                    IsPositive = false;
                    data = data.Substring(data.IndexOf("-") + 1);
                }
                // Everything up to and including the first "+" is dropped. For example, "+  12.35
                // kg" becomes "  12.35 kg".
                if (data.Contains("+"))
                    if (data.IndexOf("+") < data.Length)
                        data = data.Substring(data.IndexOf("+") + 1);

                data.Trim();
                // The unit is taken only when a space is followed by at least one character. For
                // example, "  12.35 kg" sets ScaleUnit to "kg".
                if (data.LastIndexOf(" ") > 0)
                    if (data.LastIndexOf(" ") < data.Length - 1)
                        ScaleUnit = data.Substring(data.LastIndexOf(" ") + 1);
                // Cutting at the last space leaves "  12.35". A reading with no space, such as
                // "12.35kg", keeps its unit text and fails to parse, giving 0.
                if (data.LastIndexOf(" ") > 0)
                    data = data.Substring(0, data.LastIndexOf(" "));
                //过滤
                if (!decimal.TryParse(data.ToString(), out result))
                    return 0;
                // Subtracting from 0 applies the sign recorded when a "-" was found.
                result = IsPositive ? result : 0 - result;
            }
            catch
            {
                // Parse errors do not throw because TryParse is used, so only unexpected
                // exceptions, such as a null string, reach this rethrow.
                throw;
            }
            return result;
        }

        /// <summary>
        /// 放关闭
        /// </summary>
        public virtual void WriteDischargeCoverClose()
        {

        }

        /// <summary>
        /// 启动服务时加载
        /// </summary>
        public void GetMSWeightParams()
        {
            try
            {
                // Loads the weighing thresholds into the shared manualWeightingParameter that
                // every range, zero and stable-time check reads.
                AutoScale.Business.Common.SystemClass.RealTimeValueMS.manualWeightingParameter.GetMSWeightParams();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 磅复位
        /// </summary>
        public void msReset()
        {
            // Only the baseline is reset. Material states, lights and timers are left as they are.
            PreSumWeight = 0;
        }

        #endregion

        #region Subservient
        /// <summary>
        /// Creates the subsystem group "MS_RealTimeValue" on a background worker and subscribes to
        /// its data changes.
        /// </summary>
        private void InitLoadSubRealTimeValue()
        {
            try
            {
                using (BackgroundWorker loadStationStateWorker = new BackgroundWorker())
                {
                    loadStationStateWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            //切换设备通道,线程隔离
                            ISubGroupRealTimeValue = ISubServer.CreateGroup(ISubDeviceChannel, "MS_RealTimeValue");
                            ISubGroupRealTimeValue.DataChanged += ISubGroupRealTimeValue_DataChanged;
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    loadStationStateWorker.RunWorkerCompleted += (send, args) =>
                    {
                        loadStationStateWorker.Dispose();
                    };
                    loadStationStateWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Subsystem counterpart of the real-time handlers: handle 1 drives the weight confirm and
        /// handle 2 drives the barcode print, with ResultID as the only check.
        /// </summary>
        public void ISubGroupRealTimeValue_DataChanged(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                //保证实时值数据的完整性，防止重叠
                if (ItemValues != null)
                {
                    Dictionary<int, bool> ibv = new Dictionary<int, bool>();
                    foreach (DriverServiceEx.Device.Item v in ItemValues)
                    {
                        switch (v.ClientHandle)
                        {
                            case 1:
                                if (v.ResultID)
                                {
                                    //重量确认
                                    WeightConformValue = v.BooleanValue;
                                }
                                break;
                            case 2:
                                if (v.ResultID)
                                {
                                    //写入条码列印
                                    BarcodePrintValue = v.BooleanValue;
                                }
                                break;
                        }
                        if (v.ResultID)
                        {
                            ibv.Add(v.ClientHandle, v.BooleanValue);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Creates the subsystem group "MS_WeighingLight" on a background worker and attaches its
        /// write-completion handler.
        /// </summary>
        private void InitLoadSubGreenLight()
        {
            try
            {
                using (BackgroundWorker loadStationStateWorker = new BackgroundWorker())
                {
                    loadStationStateWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            //切换设备通道,线程隔离
                            ISubGroupGreenLight = ISubServer.CreateGroup(ISubDeviceChannel, "MS_WeighingLight");
                            ISubGroupGreenLight.AsyncWriteComplete += ISubGroupGreenLight_AsyncWriteComplete;
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    loadStationStateWorker.RunWorkerCompleted += (send, args) =>
                    {
                        loadStationStateWorker.Dispose();
                    };
                    loadStationStateWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Writes the green-light value to every item of the subsystem group on a new task. Unlike
        /// the OPC writer, it does not wait for an earlier write to finish.
        /// </summary>
        public void SubWriteGreenLight(bool value)
        {
            try
            {
                new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("PC 开始写入计量正常指示灯开关值{0}", value));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                        // The subsystem items take the integers 1 and 0, while the OPC items take
                        // the strings "1" and "0".
                        ISubGroupGreenLight.DeviceGroup.ListItems.ForEach(v => v.Value = (value ? 1 : 0));
                        // On and off are told apart by request handle in the same way as the OPC
                        // writer: TransactionID for on and TransactionID plus 1 for off.
                        ISubGroupGreenLight.AsyncWrite(ISubGroupGreenLight.DeviceGroup.ListItems.ToArray(), value ? ISubGroupGreenLight.DeviceGroup.TransactionID : ISubGroupGreenLight.DeviceGroup.TransactionID + 1);
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("PC 写入计量正常指示灯开关值{0}结束", value));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex);
                    }

                }).Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        private void ISubGroupGreenLight_AsyncWriteComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // This sets the isGreenLight flag shared with the OPC writer, so a subsystem
                // completion can also free the OPC writer for its next request.
                isGreenLight = true;
                int trans;
                int.TryParse(requestHandle.ToString(), out trans);
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    if (trans == ISubGroupGreenLight.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 计量正常指示灯开关 True 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 计量正常指示灯开关 False 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

    }
}
