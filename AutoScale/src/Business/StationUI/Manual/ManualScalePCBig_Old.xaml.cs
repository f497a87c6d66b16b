/*
 * Runs one manual weighing station: it loads the first work order the business layer returns,
 * steps through that order's formula materials batch by batch, confirms each material's weight,
 * and saves a record with a barcode for each finished batch. Scale readings arrive as text lines
 * on a serial port and are stored in stm.RealWeight, which the zero check, the in-range light
 * loop, the confirm check and the stability timer all read. An RS port supplies the confirm-button
 * input and drives the indicator lights. MeteringStart begins a run, and MeterJudge then either
 * opens the next material through UpdateWeighingMaterial and MaterialWeighingRun, closes a batch,
 * or calls WorkCommandEnd. A material ends through WeightConform (button) or WeightReadFinish
 * (timer); both clear MaterialMetering and call WeightUpLoad, which calls MeterJudge again, and
 * PreSumWeight is subtracted from the gross reading throughout so that values are net of materials
 * already on the scale.
 */
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using AutoScale.Model.ManualPC;
using AutoScale.BLL.ManualPC;
using System.Configuration;
using System.IO.Ports;
using Common;
using RS4In4Out;
using System.Threading;
using PCManualScale;
using AutoScale.Business.Common.SystemClass;
using System.Threading.Tasks;
using System.Windows.Threading;
using AutoScale.Properties;
using System.Collections.ObjectModel;
using SystemClass = AutoScale.Business.Common.SystemClass;
using AutoScale.BarcodePrint;
using AutoScale.Business.PropertyUI;
using System.Collections.Concurrent;

namespace AutoScale.Business.StationUI.Manual
{
    public partial class ManualScalePCBig_Old : UserControl
    {
        #region 成员变量

        /// <summary>
        /// 工位名称
        /// </summary>
        public string StationName = "PCManualScale";

        /// <summary>
        /// 秤重位工单界面状态
        /// </summary>
        ArrayList arrLog = new ArrayList();

        /// <summary>
        /// 天平单位
        /// </summary>
        string ScaleUnit = "kg";

        /// <summary>
        /// 天平离线时间
        /// </summary>
        int ScaleOffLineTime = 0;

        /// <summary>
        /// 总称量重量
        /// </summary>
        decimal PreSumWeight = 0;

        /// <summary>
        /// 重量类型
        /// </summary>
        ConvertHelper<FormulaDetail> chFormulaDetail = new ConvertHelper<FormulaDetail>();

        /// <summary>
        /// 重量类型
        /// </summary>
        ConvertHelper<ScheduleDetail> chScheduleDetail = new ConvertHelper<ScheduleDetail>();

        /// <summary>
        /// 工单数据业务
        /// </summary>
        B_WorkOrder bWorkOrder = new B_WorkOrder();

        /// <summary>
        /// 称量交易数据业务
        /// </summary>
        B_WeighingRecord b_WeighingRecord = new B_WeighingRecord();

        /// <summary>
        /// 称量记录控制实体
        /// </summary>
        public WorkOrderModel CurrentWorkOrder = new WorkOrderModel();

        /// <summary>
        /// 计量状态
        /// </summary>
        bool IsZeroing = false;

        /// <summary>
        /// 通讯端口
        /// </summary>
        RSPort rs;

        /// <summary>
        /// 秤 重量读取
        /// </summary>
        SerialPort netGetWeight;

        /// <summary>
        /// 稳定时间类
        /// </summary>
        StableTimesModel stm;

        /// <summary>
        /// 稳定时间类
        /// </summary>
        StableTimesClass st;

        /// <summary>
        /// 称重原料
        /// </summary>
        public FormulaDetail WeighingMaterial = new FormulaDetail();

        /// <summary>
        /// 条码打印机
        /// </summary>
        Printer barcodePrinter;

        /// <summary>
        /// 称重系统
        /// </summary>
        decimal weight = 0;

        /// <summary>
        /// 重置确认
        /// </summary>
        bool isSystemReset = true;

        /// <summary>
        /// 刷新工单排程显示
        /// </summary>
        public Action RefreshWorkOrderShow;

        #endregion

        /// <summary>
        /// Only loads the XAML: no ports, printer, stability timer or background loops are created,
        /// and stm and st stay null, so the weighing methods depend on the station-name constructor
        /// below.
        /// </summary>
        public ManualScalePCBig_Old()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets up the station in a fixed order: printer, shared state, stability timer, RS port,
        /// scale port, then the background startup task and the optional polling loop.
        /// </summary>
        public ManualScalePCBig_Old(string StationName)
        {
            InitializeComponent();

            try
            {
                this.StationName = StationName;

                // When barcode creation is on and the factory code (compared upper-cased) equals
                // Mtd.FactoryCode2DBarcode, a fixed printer profile name is used; otherwise the
                // printer is keyed by the station name.
                if (SystemClass.SysteSetting.CreateBarcode && SystemClass.SysteSetting.FactoryCode.ToUpper() == Mtd.FactoryCode2DBarcode)
                    barcodePrinter = new Printer("MMicroScale012DBarcode");
                else
                    barcodePrinter = new Printer(StationName);

                // CurrentState must exist before the startup task, the TestState loop and the port
                // handlers run, since all of them write to it.
                CurrentWorkOrder.CurrentState = new StateModel();

                //稳定时间类
                stm = new StableTimesModel();
                st = new StableTimesClass();
                // The timer reports through WeightReadFinish; it is armed only in
                // MaterialWeighingRun, after the zero check passes.
                st.WeightReadCompleted += new Action<decimal>(WeightReadFinish);

                /*---------通讯端口----------*/
                try
                {
                    // RSCOM holds five comma-separated fields: port name, baud rate, parity as its
                    // integer enum value, data bits, and stop bits as its integer enum value. A
                    // missing key throws on ToString, and any other field count leaves rs null, in
                    // which case every light method returns early and TestState shows RSState
                    // false.
                    string[] com = ConfigurationManager.AppSettings["RSCOM"].ToString().Split(',');
                    if (com.Count() == 5)
                    {
                        rs = new RSPort(com[0], int.Parse(com[1]), (Parity)int.Parse(com[2]), int.Parse(com[3]), (StopBits)int.Parse(com[4]));
                        // Input changes arrive as a dictionary of StateID to bool and are handled
                        // in rs_ChangeDataReceived.
                        rs.ChangeDataReceived += new RS4In4Out.ReceiveEvent.DictionaryDataReceivedHandler(rs_ChangeDataReceived);
                        rs.Open();
                    }
                }
                catch (Exception ex)
                {
                    // RS failures are both logged and shown; they sit in their own try, so the
                    // scale port below is still set up.
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
                    MessageBox.Show(ex.Message);
                }

                //秤
                try
                {
                    //ScaleCOM = /dev/ttyO2,9600,0,8,0
                    string[] com = ConfigurationManager.AppSettings["ScaleCOM"].ToString().Split(',');
                    // ScaleCOM uses the same five-field layout as RSCOM; with a different count
                    // netGetWeight stays null and WriteR, WriteT and WriteZ return at once.
                    if (com.Count() == 5)
                    {
                        netGetWeight = new SerialPort(com[0], int.Parse(com[1]), (Parity)int.Parse(com[2]), int.Parse(com[3]), (StopBits)int.Parse(com[4]));
                        // Every received line can update stm.RealWeight, the shared reading used
                        // by all weight checks.
                        netGetWeight.DataReceived += new SerialDataReceivedEventHandler(netGetWeight_DataReceived);
                        // A failure to open the port is only logged, not shown, so the station
                        // starts with the scale offline; with no data arriving, TestState marks
                        // ScaleState false after a few seconds.
                        try
                        {
                            if (!netGetWeight.IsOpen)
                            {
                                netGetWeight.Open();
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // This outer catch covers a missing ScaleCOM key or a bad number in it; these
                    // are both logged and shown.
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
                    MessageBox.Show(ex.Message);
                }

                //重量读取
                Task t = new Task(() =>
                {
                    // TestState only starts its own endless task and returns, so the calls below
                    // run straight after it without waiting.
                    TestState();
                    SystemReset();
                    // The work-order states are reset through the business layer before the
                    // schedule display is first refreshed.
                    InInitializeWorkState();
                    RefreshWorkOrderSchedule();
                });

                // The startup sequence runs on a thread-pool thread; the constructor does not wait
                // for it.
                t.Start();

                // Only communication type 1 polls the scale with R commands; with any other type
                // no request is sent from here, so readings arrive only when the scale sends them
                // unprompted.
                if (Mtd.MSCommunicationType == 1)
                    ReadWeightData();
            }
            catch (Exception ex)
            {
                // Any other setup failure is only logged, not shown.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
            }
        }

        /// <summary>
        /// 称重稳定时间到
        /// </summary>
        /// <param name="Weight">称重</param>
        private void WeightReadFinish(decimal Weight)
        {
            // Handler for st.WeightReadCompleted, which MaterialWeighingRun arms with gross weight
            // limits and a hold time; the MaterialMetering check drops the event when the material
            // was already closed by the button.
            try
            {
                if (CurrentWorkOrder.CurrentState.MaterialMetering)
                {
                    arrLog.Clear();
                    // WeightStableTimes is logged as seconds; MaterialWeighingRun converts it to
                    // milliseconds for the timer.
                    arrLog.Add("重量稳定" + Properties.Settings.Default.WeightStableTimes + "秒后自动确认");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                    // Clearing MaterialMetering before the upload closes the gate, so a later
                    // button press or a repeat timer event is ignored, and it also ends the
                    // LightJudge loop.
                    this.Dispatcher.Invoke(new Action(() => { CurrentWorkOrder.CurrentState.MaterialMetering = false; }));

                    // Subtracting PreSumWeight turns the reported value into this material's net
                    // weight, as WeightConform does with stm.RealWeight; for example, 8.2 reported
                    // with 5.0 already weighed uploads 3.2.
                    WeightUpLoad(Weight - PreSumWeight);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
                MessageBox.Show(ex.Message);
            }
        }
        #region 旧内容

        /// <summary>
        /// RS485 接收数据监视
        /// </summary>
        void rs_ChangeDataReceived(object sender, Dictionary<StateID, bool> data)
        {
            // Each entry in the dictionary is handled in turn, so one event can carry several
            // changes; only a true ConfirmBT entry leads to an action here, and the door,
            // light-curtain and LightPower entries have no effect.
            foreach (var item in data)
            {
                switch (item.Key)
                {
                    case StateID.ConfirmBT://确认
                        if (item.Value)
                        {
                            // Called on the RS port's event thread; WeightConform moves its own
                            // state change onto the UI thread.
                            WeightConform();
                        }
                        else
                        {

                        }
                        break;
                    case StateID.SafetyDoor1://1号安全门
                        if (item.Value)
                        {

                        }
                        else
                        {

                        }
                        break;
                    case StateID.SafetyDoor2://2号安全门
                        if (item.Value)
                        {

                        }
                        else
                        {

                        }
                        break;
                    case StateID.Porch1://入口光幕1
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
                    case StateID.Porch2://入口光幕2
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
                    case StateID.Exit1://出口光幕1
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
                    case StateID.Exit2://出口光幕2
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
                    case StateID.LightPower:
                        break;
                }
            }
        }

        /// <summary>
        /// 网络秤 接受值监听
        /// </summary>
        void netGetWeight_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // Any data event resets the offline counter that TestState raises every second,
                // even when the line fails the checks below.
                ScaleOffLineTime = 0;
                SerialPort com = (SerialPort)sender;
                // ReadLine waits for a complete line ending in the port's NewLine, then
                // surrounding whitespace is trimmed.
                string weightValue = com.ReadLine().Trim();

                // Only 11-character lines are accepted, and the seven characters starting at index
                // 2 are parsed as the weight; for example, if they are "001.250" the reading
                // becomes 1.250. Lines of any other length are ignored.
                if (weightValue.Length == 11)
                {
                    weightValue = weightValue.Substring(2, 7);

                    // TryParse writes into the weight field and sets it to 0 on failure, but
                    // stm.RealWeight keeps its last good value in that case.
                    if (decimal.TryParse(weightValue, out weight))
                    {
                        stm.RealWeight = weight;

                        // BeginInvoke queues the UI update without blocking the serial thread; the
                        // displayed value is net of PreSumWeight, not the gross reading.
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            CurrentWorkOrder.CurrentState.ScaleState = true;
                            CurrentWorkOrder.CurrentState.RealWeight = stm.RealWeight - PreSumWeight;
                        }));
                    }
                }
            }

            catch (Exception ex)
            {
                // Errors in this handler are shown in a message box, not logged.
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// 监听状态
        /// </summary>
        void TestState()
        {
            try
            {
                // Starts an endless watchdog task that wakes once a second and does its work on
                // the UI thread.
                Task t = new Task(() =>
                {
                    while (true)
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            // ScaleOffLineTime is reset to 0 by each scale event; on the fourth
                            // tick without data (4 > 3) the scale is marked offline, so the
                            // timeout is about four seconds.
                            if (++ScaleOffLineTime > 3)
                                CurrentWorkOrder.CurrentState.ScaleState = false;
                            // RSState mirrors rs.OnLine and is false when the RS port was never
                            // created.
                            CurrentWorkOrder.CurrentState.RSState = (rs != null ? rs.OnLine : false);
                        }));
                        System.Threading.Thread.Sleep(1000);
                    }
                });
                t.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 系统重置
        /// </summary>
        private void SystemReset()
        {
            try
            {
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
            }
        }

        /// <summary>
        /// 初始化计量状态
        /// </summary>
        private void InInitializeWorkState()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("初始化工单状态");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                // The parameterless business call runs once at startup, before the schedule is
                // first refreshed.
                bWorkOrder.UpdateWorkOrderState();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
            }
        }

        /// <summary>
        /// 刷新工单排程
        /// </summary>
        private void RefreshWorkOrderSchedule()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("刷新工单排程");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                // The callback is optional; it is called from the startup task and after each
                // UpdateWorkOrderState, so any handler that touches the UI must handle the thread
                // itself.
                if (RefreshWorkOrderShow != null)
                    RefreshWorkOrderShow();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
            }
        }

        /// <summary>
        /// 获取秤重量
        /// </summary>
        private void ReadWeightData()
        {
            try
            {
                Task t = new Task(() =>
                {
                    // Endless polling: each pass sends R, waits 300 ms for the reply, and then
                    // decides whether to send Z and T.
                    while (true)
                    {
                        WriteR();

                        System.Threading.Thread.Sleep(300);
                        // The inner try keeps polling alive: an exception while checking the
                        // state, such as a null detail list, is logged and the loop continues.
                        try
                        {
                        // Z and T are sent only when taring is not manual, no material in the list
                        // is WeighingCompleted yet, a run is active, and the gross reading is
                        // below ZeroLowerlimit. For example, with ZeroLowerlimit 0.01, a reading
                        // of 0.005 before the first material completes sends Z, then T.
                        if (!Settings.Default.IsManualTare && CurrentWorkOrder.listFormulaDetails.Where(ms => ms.MaterialMeteringState == MaterialMeteringStateEnum.WeighingCompleted).Count() < 1 && CurrentWorkOrder.CurrentState.SystemMetering && stm.RealWeight < Settings.Default.ZeroLowerlimit)
                        {
                            // Each command waits 200 ms and goes through the same lock as R, so
                            // commands from this loop and from MaterialWeighingRun do not overlap
                            // on the port.
                            WriteZ();
                            System.Threading.Thread.Sleep(200);

                            WriteT();
                            System.Threading.Thread.Sleep(200);
                        }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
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
        /// 写入R指令给天平
        /// </summary>
        private void WriteR()
        {
            try
            {
                // The null check has to come before the lock, because locking on a null reference
                // throws.
                if (netGetWeight == null) return;

                // The lock serializes writes from the polling task and from MaterialWeighingRun;
                // it re-checks IsOpen because the port may have failed to open in the constructor.
                lock (netGetWeight)
                {
                    if (netGetWeight != null && netGetWeight.IsOpen)
                        netGetWeight.Write("R");
                }
            }
            catch (Exception ex)
            {
                // Write failures are shown, not logged.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 写入T指令给天平
        /// </summary>
        private void WriteT()
        {
            try
            {
                // Same pattern as WriteR; T is sent by ReadWeightData after Z, and by
                // MaterialWeighingRun before each material under communication type 1.
                if (netGetWeight == null) return;

                lock (netGetWeight)
                {
                    if (netGetWeight != null && netGetWeight.IsOpen)
                        netGetWeight.Write("T");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 写入Z指令给天平
        /// </summary>
        private void WriteZ()
        {
            try
            {
                // Same pattern as WriteR; Z is sent only from the ReadWeightData polling loop.
                if (netGetWeight == null) return;

                lock (netGetWeight)
                {
                    if (netGetWeight != null && netGetWeight.IsOpen)
                        netGetWeight.Write("Z");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 重量确认
        /// </summary>
        public void WeightConform()
        {
            // Operator confirmation, reached through the RS ConfirmBT input or by a direct call.
            // It checks the range first, then the state flags, and only then stops the timer, so a
            // rejected press leaves automatic confirmation armed.
            try
            {
                arrLog.Clear();
                arrLog.Add("重量手动确认");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                // A net weight outside [OverproofDown, OverproofUp] is rejected silently after the
                // log line; for example, SetValue 10 with Tolerance 0.5 gives 9.5 to 10.5, so a
                // net 10.7 returns here.
                if ((stm.RealWeight - PreSumWeight < CurrentWorkOrder.CurrentState.OverproofDown) || (stm.RealWeight - PreSumWeight > CurrentWorkOrder.CurrentState.OverproofUp)) return;

                // All four conditions must hold: scale online, run active, material open, and zero
                // check finished; a press during the zero check is ignored because IsZeroing is
                // still true.
                if (CurrentWorkOrder.CurrentState.ScaleState && CurrentWorkOrder.CurrentState.SystemMetering && CurrentWorkOrder.CurrentState.MaterialMetering && !IsZeroing)
                {
                    arrLog.Clear();
                    arrLog.Add("重量手动确认成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                    //锁定称重稳定
                    st.Stop();
                    // Stopping st first and clearing MaterialMetering on the UI thread keep
                    // WeightReadFinish from uploading the same material a second time.
                    this.Dispatcher.Invoke(new Action(() => { CurrentWorkOrder.CurrentState.MaterialMetering = false; }));
                    WeightUpLoad(stm.RealWeight - PreSumWeight);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 称重上报
        /// </summary>
        /// <param name="weight">当前称重值</param>
        public void WeightUpLoad(decimal weight)
        {
            try
            {
                // Records a net weight against the open material and moves on; both callers clear
                // MaterialMetering before calling.
                arrLog.Clear();
                arrLog.Add("原料称重上报");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                #region 计量数据

                // PreSumWeight holds the part of the gross reading that belongs to earlier
                // materials. Under type 0 without manual taring the scale keeps its zero, so
                // weights add up: 5.0 then 3.2 gives 8.2, and the next net reading is gross minus
                // 8.2. Manual taring, and type 1 (where MaterialWeighingRun sends T before each
                // material unless taring is manual), reset it to 0; other types leave it
                // unchanged.
                if (Mtd.MSCommunicationType == 0)
                {
                    if (Settings.Default.IsManualTare)
                    {
                        PreSumWeight = 0;
                    }
                    else
                    {
                        PreSumWeight += weight;
                    }
                }
                else if (Mtd.MSCommunicationType == 1)
                {
                    PreSumWeight = 0;
                }
                if (CurrentWorkOrder.listFormulaDetails != null)
                {
                    // Only the first detail in Weighing state is completed, which is the one
                    // UpdateWeighingMaterial opened; if none is found the weight is not stored,
                    // but MeterJudge still runs.
                    var FormulaDetail = (CurrentWorkOrder.listFormulaDetails.Where(sms => sms.MaterialMeteringState == MaterialMeteringStateEnum.Weighing)).FirstOrDefault();
                    if (FormulaDetail != null)
                    {
                        FormulaDetail.WeighingValue = weight;
                        FormulaDetail.MaterialMeteringState = MaterialMeteringStateEnum.WeighingCompleted;

                        arrLog.Clear();
                        arrLog.Add("原料称量重量：" + weight);
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);
                    }
                }

                #endregion

                // This has to come after the PreSumWeight update, because the next material's zero
                // check and timer limits are computed from it.
                MeterJudge();//判断是否开启下一次的称重
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
            }
        }

        /// <summary>
        /// 计量启动
        /// </summary>
        public void MeteringStart()
        {
            try
            {
                // SystemMetering is turned on before the order is loaded, and turned off again if
                // loading fails or throws.
                CurrentWorkOrder.CurrentState.SystemMetering = true;

                arrLog.Clear();
                arrLog.Add("按下计量启动按钮");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                // On success, CurrentWorkOrder holds the order header and a detail list whose
                // entries all start in Waiting state.
                if (GetWorkOrderDetail())
                {
                    arrLog.Clear();
                    arrLog.Add("获取工单成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                    //前一次的称量值清零
                    PreSumWeight = 0;

                    // State 2 is written in the background and the schedule refreshes when it
                    // finishes; WorkCommandEnd later writes state 3 for the same order.
                    UpdateWorkOrderState(new WorkOrderModel() { WorkOrderNo = CurrentWorkOrder.WorkOrderNo, CurrentBatch = CurrentWorkOrder.CurrentBatch, State = 2 });

                    MeterJudge();//判断是否开启下一次的称重
                }
                else
                {
                    CurrentWorkOrder.CurrentState.SystemMetering = false;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
                CurrentWorkOrder.CurrentState.SystemMetering = false;
            }
        }

        /// <summary>
        /// 下次的批次判断
        /// </summary>
        private void MeterJudge()
        {
            // Runs after a start or an upload and picks the next step: open another material,
            // close the batch and begin the next one, or end the order; a null detail list
            // disposes the state instead.
            try
            {
                arrLog.Clear();
                arrLog.Add("判断下一次的计量");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                if (CurrentWorkOrder.listFormulaDetails != null)
                {
                    // Any detail still Waiting means the batch is not finished.
                    if (CurrentWorkOrder.listFormulaDetails.Where(ms => ms.MaterialMeteringState == MaterialMeteringStateEnum.Waiting).Count() > 0)
                    {
                        arrLog.Clear();
                        arrLog.Add("批次有原料继续称量");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                        UpdateWeighingMaterial();//下载下一个原料
                        MaterialWeighingRun();//原料称量动作
                    }
                    else
                    {
                        // The batch is finished, so the next batch starts with no offset.
                        PreSumWeight = 0;

                        #region 称量记录处理

                        WorkOrderModel reWorkOrderModel = new WorkOrderModel();
                        reWorkOrderModel.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                        reWorkOrderModel.FormulaNo = CurrentWorkOrder.FormulaNo;
                        reWorkOrderModel.FormulaName = CurrentWorkOrder.FormulaName;
                        reWorkOrderModel.Batch = CurrentWorkOrder.Batch;
                        reWorkOrderModel.ProductName = CurrentWorkOrder.ProductName;
                        reWorkOrderModel.ProductNo = CurrentWorkOrder.ProductNo;
                        reWorkOrderModel.CurrentBatch = CurrentWorkOrder.CurrentBatch;
                        // CurrentBatch has not been incremented yet, so State is 3 only for the
                        // last batch; for example, with Batch 3, CurrentBatch 3 gives 3 and
                        // CurrentBatch 2 gives 2.
                        reWorkOrderModel.State = CurrentWorkOrder.CurrentBatch >= CurrentWorkOrder.Batch ? 3 : 2;
                        reWorkOrderModel.listFormulaDetails = new ObservableCollection<FormulaDetail>();
                        // Details are copied into new objects, so the saved record keeps this
                        // batch's values after the live list is reloaded for the next batch.
                        foreach (var item in CurrentWorkOrder.listFormulaDetails)
                        {
                            reWorkOrderModel.listFormulaDetails.Add(new FormulaDetail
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

                        //计量生成条码
                        try
                        {
                            // With barcode creation on, the printer supplies the code, and a
                            // missing printer or a thrown error falls back to the fixed text
                            // "Test0000001". Otherwise the code is WorkOrderNo, then MachineID,
                            // then CurrentBatch as four digits; for example, order "A12", machine
                            // 3 and batch 7 give "A1230007".
                            if (SystemClass.SysteSetting.CreateBarcode)
                            {
                                try
                                {
                                    if (barcodePrinter != null)
                                    {
                                        reWorkOrderModel.Barcode = barcodePrinter.GetBarcode(SystemClass.SysteSetting.BU_Code, reWorkOrderModel);
                                    }
                                    else
                                    {
                                        reWorkOrderModel.Barcode = "Test0000001";
                                    }
                                }
                                catch (Exception exx)
                                {
                                    Log.GetIns().WriteErrorLog(exx, Log.LogType.RPC);
                                    reWorkOrderModel.Barcode = "Test0000001";
                                }
                            }
                            else
                            {
                                reWorkOrderModel.Barcode = reWorkOrderModel.WorkOrderNo + SystemClass.SysteSetting.MachineID.ToString() + reWorkOrderModel.CurrentBatch.ToString("0000");
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.RPC);
                        }

                        // Both saves start background workers and neither waits for the other; the
                        // barcode prints after the real-time save finishes.
                        if (reWorkOrderModel.WorkOrderNo != "")
                        {
                            //保存称量记录
                            AddWeighingRecord(reWorkOrderModel);

                            //保存实时监控数据
                            AddWeighingRecordRealTime(reWorkOrderModel);
                        }

                        #endregion

                        // This is incremented only after the record is built, so the record
                        // carries the batch that just finished.
                        CurrentWorkOrder.CurrentBatch += 1;//下一个批次开始

                        //一个批次称量完，新的批次开始
                        CurrentWorkOrder.FormulaDetailInLoad();

                        // For example, with Batch 3, finishing batch 2 makes CurrentBatch 3 and
                        // weighing continues, while finishing batch 3 makes it 4 and the order
                        // ends.
                        if (CurrentWorkOrder.CurrentBatch <= CurrentWorkOrder.Batch)
                        {
                            arrLog.Clear();
                            arrLog.Add("当前批次完成，继续下一批次");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                            UpdateWeighingMaterial();//下载下一个原料
                            MaterialWeighingRun();//原料称量动作
                        }
                        else
                        {
                            arrLog.Clear();
                            arrLog.Add("工单批次全部完成");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);
                            WorkCommandEnd();
                        }
                    }
                }
                else
                {
                    // Reached only when there is no detail list at all.
                    CurrentWorkOrder.CurrentState.Dispose();//计量完，释放信息
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
            }
        }

        /// <summary>
        /// 更新需要称重的原料
        /// </summary>
        private void UpdateWeighingMaterial()
        {
            try
            {
                // Opens the first Waiting material: copies its data and limits into CurrentState,
                // marks it Weighing, and stamps the current batch on every detail.
                arrLog.Clear();
                arrLog.Add("更新当前称量原料");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                CurrentWorkOrder.CurrentState.MaterialMeteringInLoad();//清空称重原料的各种 信息

                if (CurrentWorkOrder.listFormulaDetails != null)
                {
                    // List order sets the weighing order, because the first Waiting entry is
                    // always taken.
                    var FormulaDetail = (CurrentWorkOrder.listFormulaDetails.Where(sms => sms.MaterialMeteringState == MaterialMeteringStateEnum.Waiting)).FirstOrDefault();
                    if (FormulaDetail != null)
                    {
                        CurrentWorkOrder.CurrentState.BarcodeScaned = false;
                        CurrentWorkOrder.CurrentState.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                        CurrentWorkOrder.CurrentState.FormulaNo = CurrentWorkOrder.FormulaNo;
                        CurrentWorkOrder.CurrentState.MaterialNo = FormulaDetail.MaterialNO;
                        CurrentWorkOrder.CurrentState.MaterialName = FormulaDetail.MaterialName;
                        CurrentWorkOrder.CurrentState.SetValue = FormulaDetail.SetValue.ToString();
                        // These limits are what WeightConform and LightJudge compare the net
                        // weight against, and MaterialWeighingRun offsets them by PreSumWeight for
                        // the timer.
                        CurrentWorkOrder.CurrentState.OverproofUp = FormulaDetail.OverproofUp;
                        CurrentWorkOrder.CurrentState.OverproofDown = FormulaDetail.OverproofDown;
                        CurrentWorkOrder.CurrentState.CurrentBatch = CurrentWorkOrder.CurrentBatch.ToString();
                        // Barcode fields are reset so values from the previous material do not
                        // carry over.
                        CurrentWorkOrder.CurrentState.WrongBarcode = "";
                        CurrentWorkOrder.CurrentState.RightBarcode = "";

                        // WeightUpLoad later completes this detail, since it takes the first entry
                        // in Weighing state.
                        FormulaDetail.MaterialMeteringState = MaterialMeteringStateEnum.Weighing;

                        // ToList copies the list but not its items, so the assignment reaches the
                        // real details.
                        CurrentWorkOrder.listFormulaDetails.ToList().ForEach(f => f.CurrentBatch = CurrentWorkOrder.CurrentBatch);

                        arrLog.Clear();
                        arrLog.Add("工单号："
                            + CurrentWorkOrder.WorkOrderNo
                            + ",当前批次：" + CurrentWorkOrder.CurrentBatch
                            + ",配方号：" + CurrentWorkOrder.FormulaNo
                            + ",料号：" + FormulaDetail.MaterialNO
                            + ",设定值：" + FormulaDetail.SetValue
                            + ",上限：" + FormulaDetail.OverproofUp
                            + ",下限：" + FormulaDetail.OverproofDown);
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);
                    }
                    else
                    {
                        arrLog.Clear();
                        // Nothing is marked Weighing in this case, so a later upload finds no
                        // detail to complete.
                        arrLog.Add("没有需要下载的配方");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
            }
        }

        /// <summary>
        /// 称量数据运算 信号指示灯亮
        /// </summary>
        private void MaterialWeighingRun()
        {
            try
            {
                // Arms one material: an optional T, both lights off, then a background zero check;
                // when that passes, the lights follow the weight and, if enabled, the timer
                // starts.
                arrLog.Clear();
                arrLog.Add("原料计量开始");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                // Under type 1 the scale gets T before each material unless taring is manual,
                // which matches WeightUpLoad resetting PreSumWeight to 0 for type 1.
                if (Mtd.MSCommunicationType == 1 && !Settings.Default.IsManualTare)
                {
                    WriteT();//清零
                }

                RedLightOff();
                GreenLightOff();

                // IsZeroing blocks WeightConform until the zero check ends; MaterialMetering must
                // be set before the workers start, because the completion handler and LightJudge
                // read it.
                IsZeroing = true;
                CurrentWorkOrder.CurrentState.MaterialMetering = true;

                //清零确认
                using (BackgroundWorker bwj = new BackgroundWorker())
                {
                    bwj.DoWork += new DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            arrLog.Clear();
                            arrLog.Add("零点确认");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                            // Every 100 ms the net reading is tested against [ZeroLowerlimit,
                            // ZeroUpperlimit], and a single miss resets the count. The loop exits
                            // once count / 10 exceeds ZeroStableTimes, so ZeroStableTimes 2 needs
                            // 21 readings in a row, about 2.1 s; count is decimal, so the division
                            // is exact. WorkCommandEnd clearing IsZeroing also ends the wait.
                            decimal count = 0;
                            while (IsZeroing)
                            {
                                if (stm.RealWeight - PreSumWeight >= Settings.Default.ZeroLowerlimit
                                    && stm.RealWeight - PreSumWeight <= Settings.Default.ZeroUpperlimit)
                                {
                                    count += 1;
                                }
                                else
                                {
                                    count = 0;
                                }
                                if (count / 10 > Settings.Default.ZeroStableTimes)
                                {
                                    break;
                                }
                                System.Threading.Thread.Sleep(100);
                            }

                            IsZeroing = false;
                            arrLog.Clear();
                            arrLog.Add("零点确认成功");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.RPC);
                        }
                    });

                    bwj.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, args) =>
                    {
                        // Red goes on first because WeightInRange switches the lights only when
                        // its value changes; if it is already false, this call is what shows the
                        // out-of-range state.
                        RedLightOn();

                        LightJudge();//指示灯判断

                        // WeightStableTimes -1 turns timed confirmation off, leaving only
                        // WeightConform. The timer gets gross limits, so PreSumWeight 5.0 with 9.5
                        // to 10.5 gives 14.5 to 15.5, and seconds become milliseconds, so 3 gives
                        // 3000.
                        if (CurrentWorkOrder.CurrentState.MaterialMetering && Settings.Default.WeightStableTimes != -1)
                        {
                            arrLog.Clear();
                            arrLog.Add("进入重量按时间自动确认判断");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                            stm.WeightLowerLimit = PreSumWeight + CurrentWorkOrder.CurrentState.OverproofDown;
                            stm.WeightUpperLimit = PreSumWeight + CurrentWorkOrder.CurrentState.OverproofUp;
                            stm.StableTimes = ((int)Settings.Default.WeightStableTimes) * 1000;
                            st.Start(ref stm);                         //开启稳定计时
                        }
                        bwj.Dispose();
                    });

                    bwj.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
            }

        }

        /// <summary>
        /// 称量判断灯
        /// </summary>
        private void LightJudge()
        {
            try
            {
                //清零确认
                using (BackgroundWorker bw3 = new BackgroundWorker())
                {
                    // Runs in the background for as long as the material stays open, updating
                    // WeightInRange every 100 ms from the net weight and the material limits.
                    bw3.DoWork += new DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            arrLog.Clear();
                            arrLog.Add("重量是否在范围内判断，触发指示灯");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);
                            while (CurrentWorkOrder.CurrentState.MaterialMetering)
                            {
                                WeightInRange = (stm.RealWeight - PreSumWeight >= CurrentWorkOrder.CurrentState.OverproofDown && stm.RealWeight - PreSumWeight <= CurrentWorkOrder.CurrentState.OverproofUp);
                                System.Threading.Thread.Sleep(100);
                            }

                            // IsZeroing is cleared again once the material ends, so it cannot stay
                            // set after this loop.
                            IsZeroing = false;
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.RPC);
                        }
                    });

                    bw3.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, args) =>
                    {
                        // Both lights go off when the loop ends, which happens when
                        // MaterialMetering turns false.
                        RedLightOff();
                        GreenLightOff();
                        bw3.Dispose();
                    });

                    bw3.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
            }
        }
        bool _WeightInRange = false;
        /// <summary>
        /// 称量状态
        /// </summary>
        public bool WeightInRange
        {
            get { return _WeightInRange; }
            set
            {
                // Lights switch only when the value changes, so the 100 ms loop does not resend
                // outputs on every tick; the stored value is not reset between materials.
                if (value != _WeightInRange)
                {
                    _WeightInRange = value;

                    // In range turns green on and red off, out of range the reverse; each light
                    // call holds the RS lock for 200 ms.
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
        /// 红灯亮
        /// </summary>
        private void RedLightOn()
        {
            try
            {
                // Every light method follows this pattern: return without an RS port, lock rs so
                // writes from different workers do not overlap, log, write the output, then hold
                // the lock for 200 ms so consecutive writes are at least that far apart. Output
                // No1 is the red lamp, as the log text states.
                if (rs == null) return;

                lock (rs)
                {
                    arrLog.Clear();
                    arrLog.Add("1号灯,红灯亮");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                    rs.WriteData(OutputNo.No1, WriteState.On);
                    Thread.Sleep(200);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
            }
        }

        /// <summary>
        /// 红灯灭
        /// </summary>
        private void RedLightOff()
        {
            try
            {
                if (rs == null) return;

                lock (rs)
                {
                    arrLog.Clear();
                    arrLog.Add("1号灯,红灯灭");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                    // Turns off the same output No1 that RedLightOn turns on.
                    rs.WriteData(OutputNo.No1, WriteState.Off);
                    Thread.Sleep(200);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
            }
        }
        /// <summary>
        /// 绿灯亮
        /// </summary>
        private void GreenLightOn()
        {
            try
            {
                if (rs == null) return;

                lock (rs)
                {
                    arrLog.Clear();
                    arrLog.Add("2号灯,绿灯亮");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                    // Output No2 is the green lamp, driven by WeightInRange and cleared at
                    // material end and order end.
                    rs.WriteData(OutputNo.No2, WriteState.On);
                    System.Threading.Thread.Sleep(200);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
            }
        }

        /// <summary>
        /// 绿灯灭
        /// </summary>
        private void GreenLightOff()
        {
            try
            {
                if (rs == null) return;

                lock (rs)
                {
                    arrLog.Clear();
                    arrLog.Add("2号灯,绿灯灭");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                    rs.WriteData(OutputNo.No2, WriteState.Off);

                    System.Threading.Thread.Sleep(200);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
            }
        }

        /// <summary>
        /// 黄灯亮
        /// </summary>
        private void ThreeLightOn()
        {
            try
            {
                if (rs == null) return;

                lock (rs)
                {
                    arrLog.Clear();
                    arrLog.Add("3号灯,灯亮");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                    // Output No3 follows the same locked, 200 ms-spaced pattern as the red and
                    // green lamps.
                    rs.WriteData(OutputNo.No3, WriteState.On);
                    System.Threading.Thread.Sleep(200);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
            }
        }

        /// <summary>
        /// 黄灯灭
        /// </summary>
        private void ThreeLightOff()
        {
            try
            {
                if (rs == null) return;

                lock (rs)
                {
                    arrLog.Clear();
                    arrLog.Add("3号灯,灯灭");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                    rs.WriteData(OutputNo.No3, WriteState.Off);
                    System.Threading.Thread.Sleep(200);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
            }
        }

        /// <summary>
        /// 白灯亮
        /// </summary>
        private void FourLightOn()
        {
            try
            {
                if (rs == null) return;

                lock (rs)
                {
                    arrLog.Clear();
                    arrLog.Add("4号灯,灯亮");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                    // Output No4 follows the same locked, 200 ms-spaced pattern as the other
                    // lamps.
                    rs.WriteData(OutputNo.No4, WriteState.On);
                    System.Threading.Thread.Sleep(200);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
            }
        }

        /// <summary>
        /// 白灯灭
        /// </summary>
        private void FourLightOff()
        {
            try
            {
                if (rs == null) return;

                lock (rs)
                {
                    arrLog.Clear();
                    arrLog.Add("4号灯,灯灭");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                    rs.WriteData(OutputNo.No4, WriteState.Off);
                    System.Threading.Thread.Sleep(200);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
            }
        }
        /// <summary>
        /// 工单结束
        /// </summary>
        public void WorkCommandEnd()
        {
            try
            {
                // Does nothing unless a run is active; otherwise it writes state 3, clears the
                // offset and lights, stops the timer, and empties the live order.
                if (!CurrentWorkOrder.CurrentState.SystemMetering) return;

                arrLog.Clear();
                arrLog.Add("工单结束");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                //前一次的称量值清零
                PreSumWeight = 0;

                //反写计量记录
                UpdateWorkOrderState(new WorkOrderModel() { WorkOrderNo = CurrentWorkOrder.WorkOrderNo, CurrentBatch = CurrentWorkOrder.CurrentBatch, State = 3 });

                //灯清除
                RedLightOff();
                GreenLightOff();

                // Clearing IsZeroing ends a zero-check loop that may still be waiting.
                IsZeroing = false;

                //锁定称重稳定
                st.Stop();
                //重置称量交易      
                this.Dispatcher.Invoke(new Action(() =>
                {
                    // Done through the dispatcher, like the other CurrentState writes in this
                    // class.
                    CurrentWorkOrder.listFormulaDetails.Clear();
                    CurrentWorkOrder.CurrentState.Dispose();//计量完，释放信息
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
            }
        }

        /// <summary>
        /// 判断是否读取当前未完成的工单
        /// </summary>
        /// <returns></returns>
        private bool GetWorkOrderDetail()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("获取第一张可生产的工单");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                // The first table is read with one row per formula material and converted to
                // FormulaDetail rows.
                var data = bWorkOrder.GetWorkOrder("0");

                if (data.Tables.Count > 0)
                {
                    if (data.Tables[0].Rows.Count > 0)
                    {
                        //按工单号分组
                        var GetWorkOrder = chFormulaDetail.ConvertToList(data.Tables[0]).GroupBy(w => new
                        {
                            w.WorkOrderNo,
                            w.FormulaNo,
                            w.FormulaName,
                            w.Batch,
                            w.OrderState,
                            w.IsJump,
                            w.Sort,
                            w.DenseRank,
                            w.CurrentBatch
                        }).ToList();

                        // Only the first group in the result is loaded into CurrentWorkOrder and
                        // weighed.
                        foreach (var work in GetWorkOrder)
                        {
                            // GroupBy keeps groups in the order of their first row, so the order
                            // loaded is the one in the first row returned.
                            CurrentWorkOrder.WorkOrderNo = work.Key.WorkOrderNo;
                            CurrentWorkOrder.FormulaNo = work.Key.FormulaNo;
                            CurrentWorkOrder.FormulaName = work.Key.FormulaName;
                            CurrentWorkOrder.Batch = work.Key.Batch;
                            CurrentWorkOrder.OrderState = work.Key.OrderState;
                            CurrentWorkOrder.IsJump = work.Key.IsJump;
                            CurrentWorkOrder.Sort = work.Key.Sort;
                            CurrentWorkOrder.DenseRank = work.Key.DenseRank;
                            CurrentWorkOrder.CurrentBatch = work.Key.CurrentBatch;
                            CurrentWorkOrder.listFormulaDetails.Clear();

                            foreach (var fpm in work.ToList())
                            {
                                FormulaDetail fp = new FormulaDetail();
                                fp.WorkOrderNo = fpm.WorkOrderNo;
                                fp.FormulaNo = fpm.FormulaNo;
                                fp.FormulaName = fpm.FormulaName;
                                fp.Batch = fpm.Batch;
                                fp.CurrentBatch = fpm.CurrentBatch;
                                // Each detail starts in Waiting state, which MeterJudge and
                                // UpdateWeighingMaterial look for.
                                fp.MaterialMeteringState = MaterialMeteringStateEnum.Waiting;
                                fp.MaterialNO = fpm.MaterialNO;
                                fp.MaterialName = fpm.MaterialName;
                                fp.BucketNO = fpm.BucketNO;
                                fp.SetValue = fpm.SetValue;
                                // The limits come from the tolerance, with the lower one floored
                                // at 0: SetValue 10 with Tolerance 0.5 gives 10.5 and 9.5, and
                                // SetValue 2 with Tolerance 3 gives 5 and 0.
                                fp.OverproofUp = fpm.SetValue + fpm.Tolerance;
                                fp.OverproofDown = (fpm.SetValue - fpm.Tolerance <= 0 ? 0 : fpm.SetValue - fpm.Tolerance);//计算下限
                                fp.StartBatch = fpm.CurrentBatch;
                                fp.Tolerance = fpm.Tolerance;
                                CurrentWorkOrder.listFormulaDetails.Add(fp);
                            }
                            break;
                        }

                        return true;
                    }
                    else
                    {
                        // No rows and no tables lead to the same log line and a false result,
                        // which makes MeteringStart turn SystemMetering off again.
                        arrLog.Clear();
                        arrLog.Add("无可生产的工单");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);
                        return false;
                    }
                }
                else
                {
                    arrLog.Clear();
                    arrLog.Add("无可生产的工单");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading also returns false.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
                return false;
            }
        }

        /// <summary>
        /// 更新工单状态
        /// </summary>
        /// <param name="workOrderModel"></param>
        private void UpdateWorkOrderState(WorkOrderModel workOrderModel)
        {
            try
            {
                // Persists the state in a background worker and refreshes the schedule when it
                // finishes; the caller does not wait, and a failed write is only logged while the
                // refresh still runs.
                arrLog.Clear();
                arrLog.Add("更新工单状态");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    bw.DoWork += new DoWorkEventHandler(delegate (object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            bWorkOrder.UpdateWorkOrderState(workOrderModel);

                            arrLog.Clear();
                            arrLog.Add("工单号:" + workOrderModel.WorkOrderNo + ",状态:" + workOrderModel.State);
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.RPC);
                        }
                    });

                    bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate (object send, RunWorkerCompletedEventArgs args)
                    {
                        RefreshWorkOrderSchedule();
                        bw.Dispose();
                    });

                    bw.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
            }
        }

        /// <summary>
        /// 保存称量记录
        /// </summary>
        /// <param name="workOrderModel"></param>
        private void AddWeighingRecord(WorkOrderModel workOrderModel)
        {
            try
            {
                // Saves the batch record in the background and returns at once.
                arrLog.Clear();
                arrLog.Add("保存称量记录");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    bw.DoWork += new DoWorkEventHandler(delegate (object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            b_WeighingRecord.AddWeighingRecord(workOrderModel);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.RPC);
                        }

                        // The detail log (order number, then material, set weight and measured
                        // weight for each material) is written even when saving failed.
                        arrLog.Clear();
                        arrLog.Add("工单编号：" + workOrderModel.WorkOrderNo);
                        foreach (var x in workOrderModel.listFormulaDetails)
                        {
                            arrLog.Add("原料编号：" + x.MaterialNO);
                            arrLog.Add("设定重量：" + x.SetValue);
                            arrLog.Add("计量重量：" + x.WeighingValue);
                        }
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PROCESS, StationName);
                    });

                    bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate (object send, RunWorkerCompletedEventArgs args)
                    {
                        bw.Dispose();
                    });

                    bw.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
            }
        }

        /// <summary>
        /// 保存实时监控数据
        /// </summary>
        /// <param name="workOrderModel"></param>
        private void AddWeighingRecordRealTime(WorkOrderModel workOrderModel)
        {
            try
            {
                // Saves the real-time record in the background, then prints the barcode label in
                // the completion handler, whether or not the save succeeded.
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    bw.DoWork += new DoWorkEventHandler(delegate (object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            b_WeighingRecord.AddRealTimeWeighingRecord(workOrderModel);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.RPC);
                        }
                    });

                    bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate (object send, RunWorkerCompletedEventArgs args)
                    {
                        try
                        {
                            arrLog.Clear();
                            arrLog.Add("打印条码:" + workOrderModel.Barcode);
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);

                            // Without a printer only the log lines are written, including the
                            // success line.
                            if (barcodePrinter != null)
                                barcodePrinter.PrintPCScaleBarcode(workOrderModel);

                            arrLog.Clear();
                            arrLog.Add("打印条码成功");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ANALYSIS, StationName);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
                        }
                        bw.Dispose();
                    });

                    bw.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
            }
        }
    }
}
