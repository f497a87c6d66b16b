/*
 * Runs a manual weighing station: it loads a work order's formula from the database, weighs its
 * materials one at a time and batch by batch, and reads the scale over a serial port. The weighing
 * cycle is a chain of calls. MeteringStart loads the order, and MeterJudge picks the next material
 * or closes a batch. MaterialWeighingRun waits for a stable zero, then starts the range lights and
 * the stability timer. WeightConform or the timer's callback then calls WeightUpLoad, which
 * records the weight and goes back to MeterJudge. CurrentWorkOrder with its CurrentState,
 * PreSumWeight and IsZeroing are shared by the UI thread and the background tasks that poll the
 * scale and drive the lights, while finished batches are saved, given a barcode and printed, and
 * state changes are written asynchronously and followed by a schedule refresh.
 */
using AutoScale.BarcodePrint;
using AutoScale.BLL.ManualPC;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using AutoScale.Model.ManualPC;
using Common;
using RS4In4Out;
using PCManualScale;
using AutoScale.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;



namespace AutoScale.Business.StationUI.Manual
{
    /// <summary>
    /// Station control for one manual scale; the virtual members (scale data handler, red and green
    /// light writers, MeteringStart, MeterJudgePre, UpdateWeighingMaterial) let a subclass replace
    /// or extend those steps.
    /// </summary>
    public class ManualScalePC : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Scratch list reused by every logging call: each caller clears it, adds its lines and
        /// hands it to WriteReadmeLog, and it is used from the UI thread and from background tasks
        /// alike. It stays null if the parameterless constructor is used.
        /// </summary>
        public ArrayList arrLog;//日志
        public string StationName = "PCManualScale";
        /// <summary>
        /// Relay board whose outputs Y00 to Y03 drive the indicator lights and whose input changes
        /// arrive in rs_ChangeDataReceived; TestState reports the relay offline while this is null.
        /// </summary>
        public RSPort rs;//继电器,三色灯
        /// <summary>
        /// Serial link to the scale; it stays null when the ScaleCOM setting does not split into
        /// exactly five parts, and then WriteR, WriteT and WriteZ send nothing.
        /// </summary>
        public ScalePort netGetWeight;//PC手动秤磅秤连接
        public ConvertHelper<FormulaDetail> chFormulaDetail = new ConvertHelper<FormulaDetail>();//工单表转model
        public ConvertHelper<ScheduleDetail> chScheduleDetail = new ConvertHelper<ScheduleDetail>();//工单明细表转model

        public B_WorkOrder bWorkOrder = new B_WorkOrder();
        public B_WeighingRecord b_WeighingRecord = new B_WeighingRecord();

        /// <summary>
        /// Order being weighed: header fields, the per-material detail list, and CurrentState,
        /// which holds the live weight, the limits and the ScaleState, SystemMetering and
        /// MaterialMetering flags that gate each step.
        /// </summary>
        public WorkOrderModel CurrentWorkOrder = new WorkOrderModel();//当前工单批次信息
        public FormulaDetail WeighingMaterial = new FormulaDetail();//需要称量的原料信息
        /// <summary>
        /// Timer whose completion calls stWeighingTimes_StableTimesCompleted; it is armed in
        /// MaterialWeighingRun and stopped on a manual confirm and at order end.
        /// </summary>
        protected StableTimesClass stWeighingTimes;//称量稳定时间类  
        protected StableTimesClass stSignalTimes;//发送稳定时间类  

        public String ScaleUnit = "kg";//磅秤单位
        /// <summary>
        /// Counter of one-second ticks from TestState; once it passes 3 the scale is shown offline.
        /// </summary>
        public int ScaleOffLineTime = 0;//磅秤

        /// <summary>
        /// Chosen in the constructor; while it is null, batches get a fixed test barcode and
        /// nothing is printed.
        /// </summary>
        public Printer barcodePrinter;//条码打印

        protected bool isSystemReset = true;//系统是否复位
        /// <summary>
        /// Gross reading already on the scale from earlier materials of the batch. Every net weight
        /// is RealWeight minus this value, e.g. RealWeight 29.8 with PreSumWeight 20 gives 9.8 for
        /// the current material.
        /// </summary>
        public decimal PreSumWeight = 0;//称量累计重量
        /// <summary>
        /// True while MaterialWeighingRun waits for a stable zero; WeightConform refuses to confirm
        /// while it is set.
        /// </summary>
        public bool IsZeroing = false;//零点确认中

        public delegate void QueueChangeEventArgs();//队列发生变更委托
        /// <summary>
        /// Callback for whoever shows the schedule; RefreshWorkOrderSchedule invokes it at startup
        /// and after every work-order state write.
        /// </summary>
        public Action WorkOrderSechduleRefresh;//工单发生变更委托
        /// <summary>
        /// Backing delegate for QueueChange; WeightUpLoad raises it directly on its own thread and
        /// UpdateQueue raises it on a new task.
        /// </summary>
        private static QueueChangeEventArgs QueueChangeEvent;//队列发生变更事件
        /// <summary>
        /// Static, so all instances share one subscriber list.
        /// </summary>
        public static event QueueChangeEventArgs QueueChange
        {
            add
            {
                // Lock-free add: a snapshot is combined with the new handler and published with
                // CompareExchange. If another thread replaced the delegate in between, the
                // returned value differs from the snapshot and the loop retries with the newer
                // delegate, so no concurrent subscription is lost.
                QueueChangeEventArgs handler = QueueChangeEvent;
                QueueChangeEventArgs prevHandler;
                do
                {
                    prevHandler = handler;
                    QueueChangeEventArgs newHandler = (QueueChangeEventArgs)Delegate.Combine(prevHandler, value);
                    handler = Interlocked.CompareExchange(ref QueueChangeEvent, newHandler, prevHandler);
                } while (handler != prevHandler);
            }
            remove
            {
                // Same compare-and-swap retry as add, built on Delegate.Remove; removing a handler
                // that is not subscribed leaves the delegate as it was.
                QueueChangeEventArgs handler = QueueChangeEvent;
                QueueChangeEventArgs prevHandler;
                do
                {
                    prevHandler = handler;
                    QueueChangeEventArgs newHandler = (QueueChangeEventArgs)Delegate.Remove(prevHandler, value);
                    handler = Interlocked.CompareExchange(ref QueueChangeEvent, newHandler, prevHandler);
                } while (handler != prevHandler);
            }
        }
        /// <summary>
        /// Creates nothing: the log list, printer, stability timer and scale port all stay null on
        /// an instance built this way.
        /// </summary>
        public ManualScalePC()
        {

        }
        /// <summary>
        /// Full setup: it chooses the barcode printer, wires the stability timer and the scale
        /// port, then starts the startup sequence on a background task. The constructor therefore
        /// returns before any device or database work has finished.
        /// </summary>
        public ManualScalePC(String StationName)
        {
            try
            {
                this.StationName = StationName;
                arrLog = new ArrayList();

                // With barcode generation on and a factory code that matches the 2D-barcode code,
                // a printer under a fixed configuration name is used; otherwise the printer is
                // looked up by station name.
                if (global::AutoScale.Business.Common.SystemClass.SysteSetting.CreateBarcode && global::AutoScale.Business.Common.SystemClass.SysteSetting.FactoryCode.ToUpper() == global::Common.Mtd.FactoryCode2DBarcode)
                {
                    barcodePrinter = new Printer("MMicroScale012DBarcode");
                }
                else
                {
                    barcodePrinter = new Printer(StationName);
                }
                // CurrentState has to exist before the timer, the TestState loop and the weighing
                // methods read it.
                CurrentWorkOrder.CurrentState = new StateModel();
                stWeighingTimes = new StableTimesClass();
                stWeighingTimes.stableTimesModel = new StableTimesModel();
                // The completion handler gets a boolean flag, and only a true flag leads to an
                // automatic confirmation.
                stWeighingTimes.StableTimesReadCompleted += stWeighingTimes_StableTimesCompleted;

                try //串口连接
                {
                    // ScaleCOM is read as port,baud,parity,dataBits,stopBits, e.g.
                    // "COM3,9600,0,8,1", with parity and stop bits given as the integer values of
                    // the System.IO.Ports enums. A missing setting throws on ToString and is
                    // reported by the catch below.
                    String[] list = ConfigurationManager.AppSettings["ScaleCOM"].ToString().Split(',');
                    // Any other number of parts leaves netGetWeight null without any message.
                    if (list.Count() == 5)
                    {
                        netGetWeight = new ScalePort(list[0], int.Parse(list[1]), (System.IO.Ports.Parity)int.Parse(list[2]), int.Parse(list[3]), (System.IO.Ports.StopBits)int.Parse(list[4]));
                        // Scale replies go to netGetWeight_DataReceived, which is empty in this
                        // class, so only an override turns them into weights.
                        netGetWeight.DataReceived += new PCManualScale.ReceiveEvent.StringDataReceivedHandler(netGetWeight_DataReceived);
                        netGetWeight.Open();
                    }
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
                    MessageBox.Show(ex.Message);
                }

                // Startup order on one task: TestState only starts its own loop and returns, then
                // order states are reset in the database, the schedule refresh is raised, and with
                // serial communication (type 1) the polling loop is started.
                // WorkOrderSechduleRefresh runs only if a caller has assigned it before the task
                // reaches that step.
                Task t = new Task(() =>
                {
                    TestState();//设备状态检测
                    SystemReset();//系统复位
                    InInitializeWorkState();//工控机启动时初始化工单状态
                    RefreshWorkOrderSchedule();//工控机启动时获取工单排程
                    if (global::Common.Mtd.MSCommunicationType == 1) ReadWeightData();//串口通讯循环读取重量
                });
                t.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        /// <summary>
        /// 稳定时间类完成方法
        /// </summary>
        protected void stWeighingTimes_StableTimesCompleted(object StableTimesFlag)
        {
            try
            {
                // Automatic confirmation happens only when the timer reports a stable weight and a
                // material is still in progress. MaterialMetering is cleared first, on the UI
                // thread. That ends the LightJudge loop and sends a later WeightConform for the
                // same material into its rejection branch, so the material is uploaded once. Then
                // the net weight, RealWeight minus PreSumWeight, is uploaded.
                if ((bool)StableTimesFlag)
                {
                    if (CurrentWorkOrder.CurrentState.MaterialMetering)
                    {
                        arrLog.Clear();
                        arrLog.Add(string.Format("重量稳定{0}秒后自动确认", Settings.Default.WeightStableTimes));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);

                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            CurrentWorkOrder.CurrentState.MaterialMetering = false;
                        }));
                        WeightUpLoad(CurrentWorkOrder.CurrentState.RealWeight - PreSumWeight);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
                MessageBox.Show(ex.Message);
            }
        }

       

        /// <summary>
        /// 继电器接收事件
        /// </summary>
        protected void rs_ChangeDataReceived(object sender, Dictionary<StateID, bool> data)
        {
            // Each entry is one relay input and its new state; several inputs can arrive in one
            // call.
            foreach (var item in data)
            {
                switch (item.Key)
                {
                    case StateID.X00:
                        if (item.Value)
                        {
                            
                            // Input X00 switching on triggers a manual confirmation, with all of
                            // WeightConform's checks.
                            WeightConform();
                        }
                        else
                        {
                        }
                        break;
                    case StateID.X01:
                        if (item.Value)
                        {
                        }
                        else
                        {
                        }
                        break;

                    case StateID.X02:
                        if (item.Value)
                        {
                        }
                        else
                        {
                        }
                        break;
                    case StateID.X03:
                        if (item.Value)
                        {

                        }
                        else
                        {

                        }
                        break;
                    case StateID.X04:
                        if (item.Value)
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                            }));
                        }
                        else
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                            }));
                        }
                        break;
                    case StateID.X05:
                        if (item.Value)
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                            }));
                        }
                        else
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                            }));
                        }
                        break;
                    case StateID.X06:
                        if (item.Value)
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                            }));
                        }
                        else
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                            }));
                        }
                        break;

                    case StateID.X07:
                        if (item.Value)
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                            }));
                        }
                        else
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                            }));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// PC机磅秤数据接收事件
        /// </summary>
        protected virtual void netGetWeight_DataReceived(object sender, string data)
        {
        }

        /// <summary>
        /// 磅秤状态测试方法(包含继电器状态测试)
        /// </summary>
        protected void TestState()
        {
            try
            {
                // Starts an endless loop on its own task that ticks once a second, so this method
                // returns at once and the startup task goes on.
                Task t = new Task(() =>
                {
                    while (true)
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            // The counter is only increased here; once it exceeds 3, e.g. on the
                            // fourth tick without a reset, ScaleState is set false. RSState
                            // follows the relay's OnLine flag and is false while rs is null.
                            if (++ScaleOffLineTime > 3) CurrentWorkOrder.CurrentState.ScaleState = false;
                            CurrentWorkOrder.CurrentState.RSState = rs == null ? false : rs.OnLine;
                        }));
                        Thread.Sleep(1000);
                    }
                });
                t.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 系统复位方法
        /// </summary>
        protected void SystemReset()
        {
            try
            {
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        /// <summary>
        /// 工控机启动时初始化工单状态
        /// </summary>
        protected void InInitializeWorkState()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("初始化工单状态");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                // Calls the business layer's parameterless UpdateWorkOrderState at startup; a
                // failure is logged and startup continues.
                bWorkOrder.UpdateWorkOrderState();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        /// <summary>
        /// 工控机启动时获取工单排程
        /// </summary>
        protected void RefreshWorkOrderSchedule()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("刷新工单排程");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                // Also reached from every completed UpdateWorkOrderState, so the schedule is
                // refreshed after each state write.
                if (WorkOrderSechduleRefresh != null) WorkOrderSechduleRefresh();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        /// <summary>
        /// 磅秤数据循环读取
        /// </summary>
        private void ReadWeightData()
        {
            try
            {
                // Polling loop for serial communication: each pass requests a reading with R, then
                // waits 300 ms so the reply can update CurrentState.RealWeight.
                Task t = new Task(() =>
                {
                    while (true)
                    {
                        WriteR();
                        Thread.Sleep(300);
                        try
                        {
                        // Auto-zero before the first material of a batch. It runs when tare is not
                        // manual, no material in the batch is Measured yet, metering is running
                        // and the reading is below ZeroLowerlimit. It sends Z and then T with 200
                        // ms gaps, which stretches that pass to roughly 700 ms. A null detail list
                        // throws here; the catch logs it and the loop continues.
                        if (!Settings.Default.IsManualTare && CurrentWorkOrder.listFormulaDetails.Where(ms => ms.MaterialMeteringState == MaterialMeteringStateEnum.Measured).Count() < 1 && CurrentWorkOrder.CurrentState.SystemMetering && CurrentWorkOrder.CurrentState.RealWeight < Settings.Default.ZeroLowerlimit)
                        {
                            WriteZ();
                            Thread.Sleep(200);
                            WriteT();
                            Thread.Sleep(200);
                        }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.HandleException);
                        }
                    }
                });
                t.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 发送R指令
        /// </summary>
        private void WriteR()
        {
            try
            {
                // The null test comes before the lock because locking a null reference throws.
                // Locking the port object keeps R, T and Z from interleaving when the polling task
                // and a weighing step send at the same time.
                if (netGetWeight == null) return;
                lock (netGetWeight)
                {
                    if (netGetWeight != null && netGetWeight.IsOpen) netGetWeight.SendData("R", false);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 发送T指令
        /// </summary>
        private void WriteT()
        {
            try
            {
                if (netGetWeight == null) return;
                lock (netGetWeight)
                {
                    // Tare command, sent before each material with serial communication and by the
                    // auto-zero step in ReadWeightData.
                    if (netGetWeight != null && netGetWeight.IsOpen) netGetWeight.SendData("T", false);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 发送Z指令
        /// </summary>
        private void WriteZ()
        {
            try
            {
                if (netGetWeight == null) return;
                lock (netGetWeight)
                {
                    // Zero command, used only by the auto-zero step in ReadWeightData, where T
                    // follows it.
                    if (netGetWeight != null && netGetWeight.IsOpen) netGetWeight.SendData("Z", false);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 重量手动确认
        /// </summary>
        public void WeightConform()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("重量手动确认");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                // Range check on the net weight: RealWeight minus PreSumWeight must lie within
                // OverproofDown to OverproofUp, bounds included. With SetValue 10 and Tolerance
                // 0.5 the range is 9.5 to 10.5. PreSumWeight 20 with RealWeight 29.8 gives 9.8,
                // which passes, while 30.7 gives 10.7 and is rejected with no state change.
                if (CurrentWorkOrder.CurrentState.RealWeight - PreSumWeight < CurrentWorkOrder.CurrentState.OverproofDown || CurrentWorkOrder.CurrentState.RealWeight - PreSumWeight > CurrentWorkOrder.CurrentState.OverproofUp)
                {
                    arrLog.Clear();
                    arrLog.Add("重量不在范围内");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                    return;
                }
                // Confirmation also needs the scale online, metering running, a material in
                // progress and zero confirmation finished. If any of these fails, the same zeroing
                // message is logged, whichever flag caused it.
                if (CurrentWorkOrder.CurrentState.ScaleState && CurrentWorkOrder.CurrentState.SystemMetering && CurrentWorkOrder.CurrentState.MaterialMetering && !IsZeroing)
                {
                    arrLog.Clear();
                    arrLog.Add("重量手动确认成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                    // The stability timer is stopped so it cannot add an automatic confirmation
                    // for the same material.
                    stWeighingTimes.Stop();
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        CurrentWorkOrder.CurrentState.MaterialMetering = false;
                    }));
                    WeightUpLoad(CurrentWorkOrder.CurrentState.RealWeight - PreSumWeight);
                }
                else
                {
                    arrLog.Clear();
                    arrLog.Add("零点确认中");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Stores a confirmed net weight on the material in state Measuring and moves the flow on
        /// through MeterJudgePre; weight is the net value computed by the caller.
        /// </summary>
        public void WeightUpLoad(decimal weight)
        {
            try
            {

                arrLog.Clear();
                arrLog.Add("原料称重上报");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                // Baseline for the next material. With type 0 the scale is not tared between
                // materials, so the confirmed weight is added to PreSumWeight (20 + 9.8 = 29.8),
                // unless tare is manual, which sets it to 0. Type 1 tares with T before each
                // material, so the baseline is 0, and any other type leaves it unchanged.
                if (global::Common.Mtd.MSCommunicationType == 0)
                {
                    PreSumWeight = Settings.Default.IsManualTare ? 0 : PreSumWeight + weight;
                }
                else if (global::Common.Mtd.MSCommunicationType == 1)
                {
                    PreSumWeight = 0;
                }

                if (CurrentWorkOrder.listFormulaDetails != null)
                {
                    FormulaDetail fDetail = new FormulaDetail();
                    // UpdateWeighingMaterial marks one entry Measuring per step, and the first
                    // Measuring entry receives the weight; if none is found, no weight is stored
                    // but MeterJudgePre still runs.
                    fDetail = CurrentWorkOrder.listFormulaDetails.Where(sms => sms.MaterialMeteringState == MaterialMeteringStateEnum.Measuring).FirstOrDefault();
                    if (fDetail != null)
                    {
                        fDetail.WeighingValue = weight;
                        fDetail.MaterialMeteringState = MaterialMeteringStateEnum.Measured;
                        #region 上传下料口
                        // With MSBucket set, each material is also written in the background as a
                        // real-time discharge record, and queue subscribers are raised
                        // synchronously on this thread.
                        if (global::Common.Mtd.MSBucket)
                        {
                            WorkOrderModel worderModel = new WorkOrderModel();
                            worderModel.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                            worderModel.CurrentBatch = CurrentWorkOrder.CurrentBatch;
                            worderModel.ChannelNo = fDetail.BucketNO;
                            worderModel.MaterialNo = fDetail.MaterialNO;
                            worderModel.WeighingValue = fDetail.WeighingValue;
                            AddRealTimeWeighingRecord(worderModel);
                            if (QueueChangeEvent != null) QueueChangeEvent();
                        }
                        #endregion
                        arrLog.Clear();
                        arrLog.Add(string.Format("原料：{0}，称量重量：{1}", fDetail.MaterialNO, weight));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                    }
                }
                // Runs even when the detail list is null; in that case MeterJudge disposes
                // CurrentState.
                MeterJudgePre();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        /// <summary>
        /// 设置订单为自动计量状态,程序运行并参与计量
        /// </summary>
        public virtual void MeteringStart()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("按下计量启动按钮");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                // SystemMetering is set before the order is loaded so that it is already true when
                // MeterJudge starts the first material; every failure path sets it back to false.
                CurrentWorkOrder.CurrentState.SystemMetering = true;

                // GetWorkOrderDetail runs first, so the order and its details are loaded into
                // CurrentWorkOrder even when the scale is offline and this branch is refused.
                if (GetWorkOrderDetail() && CurrentWorkOrder.CurrentState.ScaleState)//获取工单并且磅秤状态正常
                {
                    arrLog.Clear();
                    arrLog.Add("获取工单成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                    PreSumWeight = 0;//称量累计重量初始化
                    //更新工单状态为生产中
                    UpdateWorkOrderState(new WorkOrderModel() { WorkOrderNo = CurrentWorkOrder.WorkOrderNo, CurrentBatch = CurrentWorkOrder.CurrentBatch, State = 2 });
                    MeterJudgePre();
                }
                else
                {
                    arrLog.Clear();
                    arrLog.Add("无可计量工单或磅秤通讯异常");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                    CurrentWorkOrder.CurrentState.SystemMetering = false;
                }
            }
            catch (Exception ex)
            {
                CurrentWorkOrder.CurrentState.SystemMetering = false;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        /// <summary>
        /// 判断是否可以继续计量(派生方法)
        /// </summary>
        protected virtual void MeterJudgePre()
        {
            try
            {
                // Hook for a subclass to add checks around MeterJudge; exceptions are logged here.
                MeterJudge();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        /// <summary>
        /// 判断是否可以继续计量
        /// </summary>
        protected void MeterJudge()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("判断下一次的计量");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                // Picks the next step. If NotMeasured materials remain, the next one is weighed.
                // If none remain, the batch is closed and the next batch starts or the order ends.
                // A null detail list only disposes CurrentState.
                if (CurrentWorkOrder.listFormulaDetails != null)
                {
                    if (CurrentWorkOrder.listFormulaDetails.Where(ms => ms.MaterialMeteringState == MaterialMeteringStateEnum.NotMeasured).Count() > 0)
                    {
                        arrLog.Clear();
                        arrLog.Add("批次有原料继续称量");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                        UpdateWeighingMaterial();//更新当前称量原料
                        MaterialWeighingRun();//原料称量
                    }
                    else
                    {
                        // Batch finished: the baseline is reset, and a separate record is built so
                        // that the saved and printed data keep this batch's values and number
                        // after the shared list moves on to the next batch.
                        PreSumWeight = 0;//称量累计重量初始化
                        WorkOrderModel worderModel = new WorkOrderModel();
                        worderModel.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                        worderModel.FormulaNo = CurrentWorkOrder.FormulaNo;
                        worderModel.FormulaName = CurrentWorkOrder.FormulaName;
                        worderModel.Batch = CurrentWorkOrder.Batch;
                        worderModel.ProductName = CurrentWorkOrder.ProductName;
                        worderModel.ProductNo = CurrentWorkOrder.ProductNo;
                        worderModel.CurrentBatch = CurrentWorkOrder.CurrentBatch;
                        // State 3 (finished) when this was the last batch, otherwise 2; e.g. Batch
                        // 3 with CurrentBatch 3 gives 3, and CurrentBatch 2 gives 2.
                        worderModel.State = CurrentWorkOrder.CurrentBatch >= CurrentWorkOrder.Batch ? 3 : 2;
                        worderModel.listFormulaDetails = new ObservableCollection<FormulaDetail>();
                        foreach (FormulaDetail item in CurrentWorkOrder.listFormulaDetails)
                        {
                            worderModel.listFormulaDetails.Add(new FormulaDetail
                            {
                                Batch = CurrentWorkOrder.Batch,
                                CurrentBatch = CurrentWorkOrder.CurrentBatch,
                                BucketNO = item.BucketNO,
                                FormulaNo = CurrentWorkOrder.FormulaNo,
                                FormulaName = item.FormulaName,
                                MaterialNO = item.MaterialNO,
                                MaterialName = item.MaterialName,
                                SetValue = item.SetValue,
                                WeighingValue = item.WeighingValue,
                                WorkOrderNo = CurrentWorkOrder.WorkOrderNo
                            });
                        }

                        #region 生成条码

                        try
                        {
                            // With barcode generation on, the printer builds the code. A null
                            // printer or any error falls back to a fixed test code, so saving and
                            // printing still go ahead.
                            if (global::AutoScale.Business.Common.SystemClass.SysteSetting.CreateBarcode)
                            {
                                try
                                {
                                    if (barcodePrinter != null)
                                    {
                                        worderModel.Barcode = barcodePrinter.GetBarcode(
                                        SysteSetting.BU_Code,
                                        worderModel);
                                    }
                                    else
                                    {
                                        worderModel.Barcode = "Test0000001";
                                    }
                                }
                                catch (Exception ex)
                                {
                                    worderModel.Barcode = "Test0000001";
                                }
                            }
                            else
                            {
                                // Otherwise the code joins the work-order number, the string form
                                // of the machine ID and the batch padded to four digits, e.g.
                                // order A100, machine 2, batch 3 give A10020003.
                                worderModel.Barcode = worderModel.WorkOrderNo + SysteSetting.MachineID.ToString() + worderModel.CurrentBatch.ToString("0000");
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.HandleException);
                        }
                        #endregion 
                        // Saving and printing run in the background, so the batch counter below
                        // moves on without waiting for them.
                        AddWeighingRecordandPrintBarcode(worderModel);
                        // CurrentBatch is raised only after the record was built, so the record
                        // carries the finished batch number. With Batch 3, finishing batch 3 makes
                        // CurrentBatch 4, which fails the check below and ends the order.
                        CurrentWorkOrder.CurrentBatch += 1;
                        // FormulaDetailInLoad is called on the order before the next batch starts;
                        // UpdateWeighingMaterial then looks for NotMeasured entries in the detail
                        // list.
                        CurrentWorkOrder.FormulaDetailInLoad();
                        if (CurrentWorkOrder.CurrentBatch <= CurrentWorkOrder.Batch)
                        {
                            arrLog.Clear();
                            arrLog.Add("当前批次完成，继续下一批次");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                            UpdateWeighingMaterial();//更新当前称量原料
                            MaterialWeighingRun();//原料称量
                        }
                        else
                        {
                            arrLog.Clear();
                            arrLog.Add("工单批次全部完成");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                            WorkCommandEnd();
                        }
                    }
                }
                else
                {
                    CurrentWorkOrder.CurrentState.Dispose();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        /// <summary>
        /// 更新当前称量原料
        /// </summary>
        protected virtual void UpdateWeighingMaterial()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("更新当前称量原料");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                // MaterialMeteringInLoad is called on CurrentState before the new material's
                // values are copied into it.
                CurrentWorkOrder.CurrentState.MaterialMeteringInLoad();

                if (CurrentWorkOrder.listFormulaDetails != null)
                {
                    // Materials are weighed in list order: the first NotMeasured entry becomes
                    // current. Its set value and limits are copied into CurrentState, where
                    // WeightConform and LightJudge read them, and it is marked Measuring so
                    // WeightUpLoad can find it.
                    FormulaDetail fDetail = CurrentWorkOrder.listFormulaDetails.Where(sms => sms.MaterialMeteringState == MaterialMeteringStateEnum.NotMeasured).FirstOrDefault();
                    if (fDetail != null)
                    {
                        CurrentWorkOrder.CurrentState.BarcodeScaned = false;
                        CurrentWorkOrder.CurrentState.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                        CurrentWorkOrder.CurrentState.FormulaNo = CurrentWorkOrder.FormulaNo;
                        CurrentWorkOrder.CurrentState.MaterialNo = fDetail.MaterialNO;
                        CurrentWorkOrder.CurrentState.MaterialName = fDetail.MaterialName;
                        CurrentWorkOrder.CurrentState.BucketNo = fDetail.BucketNO;
                        CurrentWorkOrder.CurrentState.SetValue = fDetail.SetValue.ToString();
                        CurrentWorkOrder.CurrentState.OverproofUp = fDetail.OverproofUp;
                        CurrentWorkOrder.CurrentState.OverproofDown = fDetail.OverproofDown;
                        CurrentWorkOrder.CurrentState.CurrentBatch = CurrentWorkOrder.CurrentBatch.ToString();
                        fDetail.MaterialMeteringState = MaterialMeteringStateEnum.Measuring;
                        // Every detail is stamped with the current batch; ToList gives ForEach a
                        // list holding the same detail objects, so the stamps land on the
                        // originals.
                        CurrentWorkOrder.listFormulaDetails.ToList().ForEach(f => f.CurrentBatch = CurrentWorkOrder.CurrentBatch);

                        arrLog.Clear();
                        arrLog.Add(string.Format("工单号：{0},当前批次：{1},配方号：{2},料号：{3},设定值：{4},上限：{5},下限：{6}",
                            CurrentWorkOrder.WorkOrderNo
                            , CurrentWorkOrder.CurrentBatch
                            , CurrentWorkOrder.FormulaNo
                            , fDetail.MaterialNO
                            , fDetail.SetValue
                            , fDetail.OverproofUp
                            , fDetail.OverproofDown));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                    }
                    else
                    {
                        arrLog.Clear();
                        arrLog.Add("没有需要下载的配方");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        /// <summary>
        /// 原料称量
        /// </summary>
        protected void MaterialWeighingRun()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("原料计量开始");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                // With serial communication and automatic tare, the scale is tared before each
                // material, matching WeightUpLoad resetting PreSumWeight to 0 for that type.
                if (global::Common.Mtd.MSCommunicationType == 1 && !Settings.Default.IsManualTare)//串口通讯，采集到重量后立刻清零
                {
                    WriteT();
                }
                RedLightOff();
                GreenLightOff();

                // IsZeroing blocks manual confirmation until a stable zero is seen, and
                // MaterialMetering marks the material as in progress for the timer, LightJudge and
                // WeightConform.
                IsZeroing = true;
                CurrentWorkOrder.CurrentState.MaterialMetering = true;
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    backgroundWorker.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                    {
                        try
                        {
                            arrLog.Clear();
                            arrLog.Add("零点确认");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                            decimal preWeight = 0;//称量重量缓存
                            // Zero confirmation polls every 100 ms. preWeight counts consecutive
                            // ticks whose net weight lies within ZeroLowerlimit to ZeroUpperlimit
                            // and drops to 0 on any reading outside. The loop ends when
                            // preWeight/10 exceeds ZeroStableTimes, e.g. ZeroStableTimes 2 needs
                            // 21 ticks in a row, about 2.1 s. It also ends early if IsZeroing is
                            // cleared elsewhere, as LightJudge and WorkCommandEnd do.
                            while (IsZeroing)
                            {
                                if (CurrentWorkOrder.CurrentState.RealWeight - PreSumWeight >= Settings.Default.ZeroLowerlimit && CurrentWorkOrder.CurrentState.RealWeight - PreSumWeight <= Settings.Default.ZeroUpperlimit)//重量在范围内
                                {
                                    preWeight++;
                                }
                                else
                                {
                                    preWeight = 0;
                                }

                                if (preWeight / 10 > Settings.Default.ZeroStableTimes)//条件满足则跳出循环
                                {
                                    break;
                                }
                                Thread.Sleep(100);
                            }
                            IsZeroing = false;
                            arrLog.Clear();
                            arrLog.Add("零点确认成功");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.HandleException);
                        }
                    });
                    // Runs when zero confirmation ends: the red light comes on, LightJudge starts
                    // updating the lights from the net weight, and the stability timer is armed.
                    backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, args) =>
                   {
                       RedLightOn();
                       LightJudge();
                       #region 重量是否在范围内判断
                       // A WeightStableTimes of 0 or less turns automatic confirmation off,
                       // leaving only WeightConform.
                       if (CurrentWorkOrder.CurrentState.MaterialMetering && Settings.Default.WeightStableTimes > 0)
                       {
                           arrLog.Clear();
                           arrLog.Add("进入重量按时间自动确认判断");
                           Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                           // The limits kept in CurrentState are gross values, baseline plus the
                           // material's bounds; e.g. PreSumWeight 20 with bounds 9.5 to 10.5 gives
                           // 29.5 to 30.5.
                           CurrentWorkOrder.CurrentState.WeightLowerLimit = PreSumWeight + CurrentWorkOrder.CurrentState.OverproofDown;
                           CurrentWorkOrder.CurrentState.WeightUpperLimit = PreSumWeight + CurrentWorkOrder.CurrentState.OverproofUp;
                           //重量稳定指定时间后自动确认
                           stWeighingTimes.Stop();
                           // WeightStableTimes is given in seconds and the timer takes
                           // milliseconds, so 3 becomes 3000; the int cast drops any fraction
                           // before the multiplication.
                           stWeighingTimes.stableTimesModel.StableTimes = (int)Settings.Default.WeightStableTimes * 1000;
                           stWeighingTimes.Start();
                       }
                       #endregion 
                       backgroundWorker.Dispose();
                   });
                    backgroundWorker.RunWorkerAsync();
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        /// <summary>
        ///  灯光状态判断
        /// </summary>
        protected void LightJudge()
        {
            try
            {
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    backgroundWorker.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                    {
                        try
                        {
                            arrLog.Clear();
                            arrLog.Add("重量是否在范围内判断，触发指示灯");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                            // Polls the net weight every 100 ms while the material is in progress
                            // and writes the result to WeightInRange, which changes the lights
                            // only when the value flips.
                            while (CurrentWorkOrder.CurrentState.MaterialMetering)
                            {
                                WeightInRange = CurrentWorkOrder.CurrentState.RealWeight - PreSumWeight >= CurrentWorkOrder.CurrentState.OverproofDown && CurrentWorkOrder.CurrentState.RealWeight - PreSumWeight <= CurrentWorkOrder.CurrentState.OverproofUp ? true : false;
                                Thread.Sleep(100);
                            }
                            // Once the material is confirmed the loop ends, IsZeroing is cleared
                            // and the completion handler turns both lights off.
                            IsZeroing = false;
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.HandleException);
                        }
                    });

                    backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, args) =>
                    {
                        RedLightOff();
                        GreenLightOff();
                        backgroundWorker.Dispose();
                    });
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        /// <summary>
        /// Drives the red and green lights from the range result: in range turns green on and red
        /// off, out of range does the reverse. Repeated equal values do nothing, so the relay is
        /// written only on a change. Each light call waits 200 ms, so a switch holds up the
        /// LightJudge loop by about 400 ms.
        /// </summary>
        public bool WeightInRange
        {
            get { return _WeightInRange; }
            set
            {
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
        /// Starts false, so the first out-of-range value writes nothing; the red light is already
        /// on from MaterialWeighingRun's completion handler.
        /// </summary>
        bool _WeightInRange = false;

        /// <summary>
        /// 工单生产完成
        /// </summary>
        public void WorkCommandEnd()
        {
            try
            {
                // Closes the order: state 3 is written in the background, all four lights go off,
                // zero waiting and the stability timer stop, and the detail list and CurrentState
                // are cleared on the UI thread.
                arrLog.Clear();
                arrLog.Add("工单结束");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                PreSumWeight = 0;//称量累计重量初始化
                UpdateWorkOrderState(new WorkOrderModel() { WorkOrderNo = CurrentWorkOrder.WorkOrderNo, CurrentBatch = CurrentWorkOrder.CurrentBatch, State = 3 });

                RedLightOff();
                GreenLightOff();
                ThreeLightOff();
                FourLightOff();
                IsZeroing = false;
                stWeighingTimes.Stop();
                this.Dispatcher.Invoke(new Action(() =>
                {
                    CurrentWorkOrder.listFormulaDetails.Clear();
                    CurrentWorkOrder.CurrentState.Dispose();
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        #region 联动信号发送

        /// <summary>
        /// Light outputs are Y00 red, Y01 green, Y02 third and Y03 fourth. Each writer logs, sets
        /// the relay output and then waits 200 ms, which blocks the calling thread; relay errors
        /// are logged and swallowed.
        /// </summary>
        protected virtual void RedLightOn()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("1号灯,红灯亮");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                rs.WriteData(OutputNo.Y00, WriteState.On);
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        /// <summary>
        /// Also called before each material in MaterialWeighingRun and after each material in
        /// LightJudge's completion.
        /// </summary>
        protected virtual void RedLightOff()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("1号灯,红灯灭");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                rs.WriteData(OutputNo.Y00, WriteState.Off);
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        /// <summary>
        /// Virtual like the red-light writers, so a subclass can map the green light to other
        /// output handling.
        /// </summary>
        protected virtual void GreenLightOn()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("2号灯,绿灯亮");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                rs.WriteData(OutputNo.Y01, WriteState.On);
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        protected virtual void GreenLightOff()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("2号灯,绿灯灭");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                rs.WriteData(OutputNo.Y01, WriteState.Off);
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        /// <summary>
        /// Third light on output Y02; not virtual, unlike the red and green writers.
        /// </summary>
        protected void ThreeLightOn()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("3号灯,灯亮");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                rs.WriteData(OutputNo.Y02, WriteState.On);
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        /// <summary>
        /// Called from WorkCommandEnd when an order finishes.
        /// </summary>
        protected void ThreeLightOff()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("3号灯,灯灭");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                rs.WriteData(OutputNo.Y02, WriteState.Off);
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        /// <summary>
        /// Fourth light on output Y03; not virtual.
        /// </summary>
        protected void FourLightOn()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("4号灯,灯亮");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                rs.WriteData(OutputNo.Y03, WriteState.On);
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        protected void FourLightOff()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("4号灯,灯灭");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                rs.WriteData(OutputNo.Y03, WriteState.Off);
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }
        #endregion 

        #region 数据库相关访问

        /// <summary>
        /// 获得产线的第一张工单
        /// </summary>
        /// <returns></returns>
        protected bool GetWorkOrderDetail()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("获取第一张可生产的工单");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);

                // Reads candidate orders with the argument "0". No table or no rows returns false,
                // which MeteringStart treats as no order to weigh.
                DataSet ds = bWorkOrder.GetWorkOrder("0");
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        //转为workorderModel
                        var lists = chFormulaDetail.ConvertToList(ds.Tables[0]).GroupBy(w => new { w.WorkOrderNo, w.FormulaNo, w.FormulaName, w.Batch, w.OrderState, w.IsJump, w.Sort, w.DenseRank, w.CurrentBatch }).ToList();

                        // Rows are grouped by the order header fields, one group per header. Each
                        // group overwrites CurrentWorkOrder's header and clears its detail list
                        // before adding its own rows, so after the loop CurrentWorkOrder holds the
                        // last group.
                        foreach (var item in lists)
                        {
                            CurrentWorkOrder.WorkOrderNo = item.Key.WorkOrderNo;
                            CurrentWorkOrder.FormulaNo = item.Key.FormulaNo;
                            CurrentWorkOrder.FormulaName = item.Key.FormulaName;
                            CurrentWorkOrder.Batch = item.Key.Batch;
                            CurrentWorkOrder.OrderState = item.Key.OrderState;
                            CurrentWorkOrder.IsJump = item.Key.IsJump;
                            CurrentWorkOrder.Sort = item.Key.Sort;
                            CurrentWorkOrder.DenseRank = item.Key.DenseRank;
                            CurrentWorkOrder.CurrentBatch = item.Key.CurrentBatch;

                            CurrentWorkOrder.listFormulaDetails.Clear();

                            foreach (FormulaDetail f in item.ToList())
                            {
                                FormulaDetail fDetail = new FormulaDetail();
                                fDetail.WorkOrderNo = f.WorkOrderNo;
                                fDetail.FormulaNo = f.FormulaNo;
                                fDetail.FormulaName = f.FormulaName;
                                fDetail.Batch = f.Batch;
                                fDetail.CurrentBatch = f.CurrentBatch;
                                // Every material starts as NotMeasured, so a reload restarts the
                                // batch from its first material.
                                fDetail.MaterialMeteringState = MaterialMeteringStateEnum.NotMeasured;
                                fDetail.MaterialNO = f.MaterialNO;
                                fDetail.MaterialName = f.MaterialName;
                                fDetail.BucketNO = f.BucketNO;
                                fDetail.SetValue = f.SetValue;
                                // Limits come from the tolerance, with the lower one floored at 0:
                                // SetValue 10 with Tolerance 0.5 gives 9.5 to 10.5; SetValue 0.3
                                // with Tolerance 0.5 gives 0 to 0.8.
                                fDetail.OverproofUp = f.SetValue + f.Tolerance;
                                fDetail.OverproofDown = f.SetValue - f.Tolerance > 0 ? f.SetValue - f.Tolerance : 0;
                                fDetail.StartBatch = f.CurrentBatch;
                                fDetail.Tolerance = f.Tolerance;

                                CurrentWorkOrder.listFormulaDetails.Add(fDetail);
                            }

                        }
                        // True whenever the first table has rows; the scale state is checked by
                        // the caller.
                        return true;
                    }
                    else
                    {
                        arrLog.Clear();
                        arrLog.Add("无可生产的工单");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                        return false;
                    }
                }
                else
                {
                    arrLog.Clear();
                    arrLog.Add("无可生产的工单");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
                return false;
            }
        }

        /// <summary>
        /// 更新工单状态(异步)
        /// </summary>
        protected void UpdateWorkOrderState(WorkOrderModel workOrderModel)
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("更新工单状态");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    // The database write runs in the background; the completion handler refreshes
                    // the schedule afterwards, whether the write succeeded or its failure was only
                    // logged.
                    backgroundWorker.DoWork += new DoWorkEventHandler((send, args) =>
                    {
                         try
                        {
                            bWorkOrder.UpdateWorkOrderState(workOrderModel);
                            arrLog.Clear();
                            arrLog.Add(string.Format("工单号:{0},状态:{1}", workOrderModel.WorkOrderNo, workOrderModel.State));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.HandleException);
                        }
                    });
                    backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, args) =>
                    {
                        RefreshWorkOrderSchedule();
                        backgroundWorker.Dispose();
                    });
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        /// <summary>
        /// 添加称量记录
        /// </summary>
        protected void AddWeighingRecordandPrintBarcode(WorkOrderModel workOrderModel)
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("保存称量记录");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    // Saves the batch record off the calling thread, then writes each material's
                    // set and weighed value to the weighing log; a failed save is logged and the
                    // log entry is still written.
                    backgroundWorker.DoWork += new DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            b_WeighingRecord.AddWeighingRecord(workOrderModel);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.HandleException);
                        }

                        arrLog.Clear();
                        arrLog.Add(string.Format("工单编号：{0}", workOrderModel.WorkOrderNo));
                        foreach (FormulaDetail item in workOrderModel.listFormulaDetails)
                        {
                            arrLog.Add(string.Format("原料编号：{0}", item.MaterialNO));
                            arrLog.Add(string.Format("设定重量：{0}", item.SetValue));
                            arrLog.Add(string.Format("计量重量：{0}", item.WeighingValue));
                        }
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.WeighLog, StationName);
                    });
                    // Printing happens in the completion handler after the save attempt, and it
                    // goes ahead even if the save failed. When barcodePrinter is null nothing is
                    // printed, but the success message is still logged.
                    backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, args) =>
                    {
                        try
                        {
                            arrLog.Clear();
                            arrLog.Add(string.Format("打印条码:{0}", workOrderModel.Barcode));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                            if (barcodePrinter != null) barcodePrinter.PrintPCScaleBarcode(workOrderModel);
                            arrLog.Clear();
                            arrLog.Add("打印条码成功");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLOg, StationName);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
                        }
                        backgroundWorker.Dispose();
                    });
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        /// <summary>
        /// 添加实时出料计量信息
        /// </summary>
        /// <param name="workOrderModel"></param>
        protected void AddRealTimeWeighingRecord(WorkOrderModel workOrderModel)
        {
            try
            {
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    // Background write of one material's discharge record; the caller does not
                    // wait, and failures are only logged.
                    backgroundWorker.DoWork += new DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            b_WeighingRecord.AddRealTimeWeighingRecord(workOrderModel);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.HandleException);
                        }
                    });
                    backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, args) =>
                    {
                        backgroundWorker.Dispose();
                    });
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }
        #endregion 

        #region PC机磅秤

        /// <summary>
        /// 更新队列事件
        /// </summary>
        public static void UpdateQueue()
        {
            try
            {
                // Raises QueueChange on a new task, so subscribers run off the caller's thread and
                // this method returns at once.
                Task t = new Task(() =>
                {
                    if (QueueChangeEvent != null) QueueChangeEvent();
                });
                t.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AppException);
            }
        }

        /// <summary>
        /// 处理磅秤数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public decimal GetScaleWeightData(string data)
        {
            // Parses one scale reply into a signed weight and, as a side effect, updates ScaleUnit
            // from the text after the last space. Returns 0 for blank text, for text containing
            // none of "-", "+", "kg" or "lb", and for a number that does not parse.
            decimal dd = 0;
            try
            {
                bool isMinus = true;
                data = data.Trim();
                if (string.IsNullOrWhiteSpace(data)) return 0;
                if (!data.Contains("-") && !data.Contains("+") && !data.Contains("kg") && !data.Contains("lb")) return 0;
                // A "-" marks a negative reading: isMinus is set false, everything up to the sign
                // is dropped, and the value is negated at the end.
                if (data.Contains("-"))
                {
                    isMinus = false;
                    data = data.Substring(data.IndexOf("-") + 1);
                }
                // Drops everything up to a "+", leaving the number and unit.
                if (data.Contains("+") && data.IndexOf("+") < data.Length) data = data.Substring(data.IndexOf("+") + 1);
                data.Trim();
                // Example "+12.34 kg": after the sign the text is "12.34 kg" and the last space is
                // at index 5, so ScaleUnit becomes "kg" and "12.34" is kept. Text without a space,
                // such as "12.34kg", keeps its unit and fails to parse, giving 0.
                if (data.LastIndexOf(" ") > 0 && data.LastIndexOf(" ") < data.Length - 1) ScaleUnit = data.Substring(data.LastIndexOf(" ") + 1);
                if (data.LastIndexOf(" ") > 0) data = data.Substring(0, data.LastIndexOf(" "));

                // decimal.TryParse uses the current culture, so the reply's decimal separator has
                // to match it. "-0.50 kg" reaches this point as "0.50" and is returned as -0.50.
                if (!decimal.TryParse(data, out dd)) return 0;
                dd = isMinus ? dd : 0 - dd;
            }
            catch
            {
                throw;
            }
            return dd;
        }

        #endregion 
    }
}
