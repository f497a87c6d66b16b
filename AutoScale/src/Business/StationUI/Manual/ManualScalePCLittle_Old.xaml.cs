/*
 * Runs a manual weighing station: it reads weight frames from a scale serial port, switches lamps
 * on a serial I/O module, and leads an operator through each ingredient of a work order, batch by
 * batch. MeteringStart loads an order with GetWorkOrderDetail, then MeterJudge either opens the
 * next Waiting ingredient through UpdateWeighingMaterial and MaterialWeighingRun, or closes the
 * batch, saves and prints it, and moves to the next batch or to WorkCommandEnd. An ingredient is
 * closed either by the I/O confirm input through WeightConform or by the stable-time checker
 * through WeightReadFinish, and both paths end in WeightUpLoad, which calls MeterJudge again. The
 * serial handler writes the gross reading into stm.RealWeight, and every check subtracts
 * PreSumWeight, the weight already on the scale from earlier ingredients of the batch. That
 * reading, PreSumWeight, IsZeroing and the CurrentState flags are shared by the UI thread, the
 * serial event threads and several background workers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Configuration;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using AutoScale.BLL;
using AutoScale.Model;
using AutoScale.Model.ManualPC;
using AutoScale.Business.Common;
using System.Threading.Tasks;
using System.Threading;
using RS4In4Out;
using PCManualScale;
using System.IO.Ports;
using Common;
using AutoScale.BarcodePrint;
using ElmeRen.MicroScale;
using AutoScale.BLL.ManualPC;
using AutoScale.Business.PropertyUI;
using WorkOrderModel = AutoScale.Model.ManualPC.WorkOrderModel;
using System.Collections.ObjectModel;
using SystemClass = AutoScale.Business.Common.SystemClass;

namespace AutoScale.Business.StationUI.Manual
{
    public partial class ManualScalePCLittle_Old : UserControl
    {
        /// <summary>
        /// Tags every run-log line and, except in the 2D-barcode case, names the printer profile;
        /// the named constructor overwrites this default.
        /// </summary>
        public string StationName = "PCManualScale";
       
        /// <summary>
        /// Holds the unit text taken from the last scale frame that carried one; GetScaleWeightData
        /// writes it and it starts as kg.
        /// </summary>
        string ScaleUnit = "kg";
        /// <summary>
        /// Counts one-second ticks since the last scale frame: TestState increments it on the UI
        /// thread and each frame resets it to 0.
        /// </summary>
        int ScaleOffLineTime = 0;
        /// <summary>
        /// One list is shared by every log step; each step clears it, adds its lines and then
        /// writes them.
        /// </summary>
        ArrayList arrLog = new ArrayList();
        /// <summary>
        /// I/O module port for the lamps and the confirm input; it stays null when RSCOM does not
        /// split into five fields.
        /// </summary>
        RSPort rs;
        /// <summary>
        /// Scale port whose frames feed netGetWeight_DataReceived; it stays null when ScaleCOM does
        /// not split into five fields.
        /// </summary>
        ScalePort netGetWeight;
        /// <summary>
        /// Shared model: RealWeight is the gross reading, and the limits and stable time are filled
        /// in before the stable checker starts.
        /// </summary>
        StableTimesModel stm;
        /// <summary>
        /// Stable-time checker; it is started after each zero check and stopped on manual confirm
        /// and at order end.
        /// </summary>
        StableTimesClass st;
        /// <summary>
        /// Gross weight already placed by earlier ingredients of this batch; it is reset to 0 at
        /// order start, at batch end and at order end.
        /// </summary>
        decimal PreSumWeight = 0;//前面累积重量

        /// <summary>
        /// Set in MaterialWeighingRun and cleared when its zero loop ends, when LightJudge's loop
        /// ends, or in WorkCommandEnd; clearing it from outside also ends a running zero loop.
        /// </summary>
        bool IsZeroing = false;//是否零点确认

        /// <summary>
        /// Used by GetWorkOrderDetail to turn the first table of the order query into FormulaDetail
        /// objects.
        /// </summary>
        ConvertHelper<FormulaDetail> chFormulaDetail = new ConvertHelper<FormulaDetail>();
        ConvertHelper<ScheduleDetail> chScheduleDetail = new ConvertHelper<ScheduleDetail>();
        /// <summary>
        /// Order queries and order-state writes go through this business object.
        /// </summary>
        B_WorkOrder bWorkOrder = new B_WorkOrder();
        /// <summary>
        /// Saves the finished batch, both as a weighing record and as a real-time record.
        /// </summary>
        B_WeighingRecord b_WeighingRecord = new B_WeighingRecord();
        /// <summary>
        /// Chosen once in the constructor; MeterJudge asks it for the barcode text and
        /// AddWeighingRecordRealTime prints with it.
        /// </summary>
        Printer barcodePrinter;//条码打印机

        /// <summary>
        /// Set by the host to refresh its schedule view; it can be called off the UI thread, for
        /// example from the start-up task.
        /// </summary>
        public Action RefreshWorkOrderShow;

        /// <summary>
        /// The order being weighed: CurrentState carries the display state and flags, and
        /// listFormulaDetails holds one row per ingredient with its metering state.
        /// </summary>
        public WorkOrderModel CurrentWorkOrder = new WorkOrderModel();
        public FormulaDetail WeighingMaterial = new FormulaDetail();
        bool isSystemReset = true;//系统是否执行复位

        /// <summary>
        /// Builds only the XAML tree; no ports, printer, stable checker or start-up task are set
        /// up, so the station logic runs only through the named constructor.
        /// </summary>
        public ManualScalePCLittle_Old()
        {
            InitializeComponent();

        }
        /// <summary>
        /// Sets up, in order, the printer, the state model, the stable checker, the lamp port and
        /// the scale port, then starts the start-up task. A failure in the lamp or scale section is
        /// logged and shown, and the next section still runs.
        /// </summary>
        public ManualScalePCLittle_Old(string StationName)
        {
            InitializeComponent();
            try
            {
               

                this.StationName = StationName;
                // The 2D-barcode printer profile is used only when barcodes are generated and the
                // factory code matches Veltevex.FactoryCode2DBarcode, compared in upper case.
                // Otherwise the printer is looked up by station name.
                if (SystemClass.SysteSetting.CreateBarcode && SystemClass.SysteSetting.FactoryCode.ToUpper() == Mtd.FactoryCode2DBarcode)
                    barcodePrinter = new Printer("MMicroScale012DBarcode");
                else
                    barcodePrinter = new Printer(StationName);
                // CurrentState has to exist before the scale port opens below, because the frame
                // handler and TestState write to it.
                CurrentWorkOrder.CurrentState = new StateModel();

                // Created before the scale port opens, because the first frame is stored in
                // stm.RealWeight.
                stm = new StableTimesModel();
                st = new StableTimesClass();
                // The stable-time checker calls WeightReadFinish once the weight has stayed inside
                // the limits set in stm for the configured time.
                st.WeightReadCompleted += new Action<decimal>(WeightReadFinish);

                #region 红绿指示灯
                try
                {
                    // RSCOM must hold exactly five comma-separated fields: port, baud rate, parity
                    // as an int, data bits, and stop bits as an int. For example,
                    // "COM3,9600,0,8,1" gives Parity.None and StopBits.One. Any other field count
                    // leaves rs null, and every lamp call then fails and is logged.
                    string[] rsCOM = ConfigurationManager.AppSettings["RSCOM"].ToString().Split(',');
                    if (rsCOM.Count() == 5)
                    {
                        rs = new RSPort(rsCOM[0], int.Parse(rsCOM[1]), (Parity)int.Parse(rsCOM[2]), int.Parse(rsCOM[3]), (StopBits)int.Parse(rsCOM[4]));
                        // The handler is attached before Open, so the first input change after
                        // opening reaches it.
                        rs.ChangeDataReceived += new global::RS4In4Out.ReceiveEvent.DictionaryDataReceivedHandler(rs_ChangeDataReceived);
                        rs.Open();
                    }
                }
                catch (Exception ex)
                {
                    // A bad RSCOM value, such as a non-numeric baud rate, lands here; it is logged
                    // and shown, and setup goes on to the scale port.
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
                    MessageBox.Show(ex.Message);
                }

                #endregion
                #region 串口接收数据
                try
                {
                    // ScaleCOM uses the same five-field layout as RSCOM. With any other count, no
                    // scale port is opened and no weights arrive.
                    string[] netWeightCOM = ConfigurationManager.AppSettings["ScaleCOM"].ToString().Split(',');
                    if (netWeightCOM.Count() == 5)
                    {
                        netGetWeight = new ScalePort(netWeightCOM[0], int.Parse(netWeightCOM[1]), (Parity)int.Parse(netWeightCOM[2]), int.Parse(netWeightCOM[3]), (StopBits)int.Parse(netWeightCOM[4]));
                        // The frame handler is attached before the port opens, so no frame is
                        // lost.
                        netGetWeight.DataReceived += new PCManualScale.ReceiveEvent.StringDataReceivedHandler(netGetWeight_DataReceived);
                        try
                        {
                            // Open is called only when the port is not already open.
                            if (!netGetWeight.IsOpen)
                            {
                                netGetWeight.Open();
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed open is only logged, with no message box; the scale then
                            // stays offline and TestState shows that after a few seconds.
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
                    MessageBox.Show(ex.Message);
                }

                // Start-up runs off the UI thread so that device checks and database calls do not
                // block the control being built.
                Task taskForEvent = new Task(() =>
                {
                    //判断设备运行状态
                    TestState();
                    //系统复位
                    SystemReset();
                    //工单状态初始化
                    InInitializeWorkState();
                    // Runs on the start-up task's thread, so the host callback it invokes is
                    // called off the UI thread.
                    RefreshWorkOrderSchedule();
                   
                });
                // The steps run in order, and TestState only launches its own loop and returns, so
                // the later steps are not held up by the polling.
                taskForEvent.Start();
                #endregion
            }
            catch (Exception ex)
            {
                // Errors outside the two device sections are only logged, and the control is still
                // created.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
            }
        }
        //重量稳定时间到自动确认
        void WeightReadFinish(decimal Weight)
        {
            try
            {
                // Acts only while an ingredient is open; if the operator already confirmed it,
                // MaterialMetering is false and no second upload happens.
                if (CurrentWorkOrder.CurrentState.MaterialMetering)
                {
                    arrLog.Clear();
                    arrLog.Add(string.Format("重量稳定{0}秒后自动确认", Properties.Settings.Default.WeightStableTimes));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);

                    // Invoke waits until the bound flag is cleared on the UI thread, so
                    // LightJudge's loop ends and WeightConform refuses this ingredient before the
                    // upload starts.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        CurrentWorkOrder.CurrentState.MaterialMetering = false;
                    }));
                    // The scale shows the running total of the batch, so subtracting PreSumWeight
                    // gives only this ingredient. For example, 7.5 on the scale minus 5.0 already
                    // weighed gives 2.5.
                    WeightUpLoad(Weight - PreSumWeight);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
                MessageBox.Show(ex.Message);
            }
        }
        #region 事件数据类

        /// <summary>
        /// 红绿数据传入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        void rs_ChangeDataReceived(object sender, Dictionary<StateID, bool> data)
        {
            // One event can report several inputs at once, so each entry is handled in turn with
            // its new state.
            foreach (var s in data)
            {
                switch (s.Key)
                {
                    // This input is wired as the operator's weight-confirm button. A true value
                    // means pressed.
                    case StateID.TestSwitch://测试开关实际是重量确认
                        if (s.Value)
                        {
                            // Runs on the event's thread; WeightConform sends its own UI-bound
                            // change through the Dispatcher.
                            WeightConform();
                        }
                        else
                        {
                        }
                        break;
                    case StateID.Switch2:
                        if (s.Value)
                        {

                        }
                        else
                        {
                           
                        }
                        break;
                    case StateID.Switch3:
                        if (s.Value)
                        {

                        }
                        else
                        {

                        }
                        break;
                    case StateID.Switch4:
                        if (s.Value)
                        {

                        }
                        else
                        {

                        }
                        break;
                    case StateID.Switch5:
                        if (s.Value)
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
                    case StateID.Switch6:
                        if (s.Value)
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
                    case StateID.Switch7:
                        if (s.Value)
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
                    case StateID.Switch8:
                        if (s.Value)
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
                    case StateID.Correct:
                        break;
                    default:
                        break;
                }
            }

        }
        //重量传出事件
        void netGetWeight_DataReceived(object sender, string data)
        {
            try
            {
                // This must start true on each frame, because GetScaleWeightData only ever sets it
                // to false.
                bool WeightData = true;

                // The counter is reset before parsing, so any frame, even one that parses to 0,
                // keeps the scale marked online.
                ScaleOffLineTime = 0;
                // A frame that cannot be read returns 0, and that 0 is stored as the current
                // reading.
                decimal SerialWeightData = GetScaleWeightData(data, ref WeightData);

                // stm.RealWeight holds the gross reading. Confirmation, zero check, lamps and the
                // stable timer all read it and subtract PreSumWeight themselves.
                stm.RealWeight = SerialWeightData;

                // BeginInvoke does not wait, so the serial thread goes on at once; the display
                // value is computed when the UI runs it, from the latest stm.RealWeight.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {//通讯判断和秤重判断
                    // Only this handler sets ScaleState to true, and TestState clears it when
                    // frames stop.
                    CurrentWorkOrder.CurrentState.ScaleState = true;
                    // The screen shows the net weight of the current ingredient, not the gross
                    // scale reading.
                    CurrentWorkOrder.CurrentState.RealWeight = stm.RealWeight - PreSumWeight;
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region 外设数据接收数据处理
        /// <summary>
        /// 取得重量仪表传来的重量数据（已去除单位字符）
        /// </summary>
        /// <param name="data"></param>
        /// <param name="BePositive">true:正数 false 负数</param>
        /// <returns></returns>
        public decimal GetScaleWeightData(string data, ref bool BePositive)
        {
            // Every early exit returns 0, so the caller cannot tell a real zero reading from a
            // frame that was rejected.
            decimal retWeight = decimal.Zero;
            try
            {
                data = data.Trim();
                // A blank frame returns 0 and leaves BePositive as the caller set it.
                if (string.IsNullOrWhiteSpace(data)) return decimal.Zero;
                // A frame with no sign and no kg or lb text is ignored as 0; for example, "12.5"
                // on its own reads as 0.
                if (!data.Contains("-")
                    && !data.Contains("+")
                    && !data.Contains("kg")
                    && !data.Contains("lb"))  return decimal.Zero;

                // Everything up to and including the sign is dropped, and the sign is applied
                // again at the end. For example, "- 1.25 kg" leaves " 1.25 kg" and returns -1.25.
                if (data.Contains("-")) { BePositive = false; data = data.Substring(data.IndexOf("-") + 1); }
                // Only the text after the first plus sign is kept, so "+ 3.2 kg" leaves " 3.2 kg".
                if (data.Contains("+") && data.IndexOf("+") < data.Length) data = data.Substring(data.IndexOf("+") + 1);
                data.Trim();
                // The text after the last space becomes the unit, but only when a space sits
                // neither at the start nor at the end. For example, " 12.345 kg" sets ScaleUnit to
                // "kg" and leaves " 12.345", which decimal.TryParse accepts with its leading
                // space.
                if (data.LastIndexOf(" ") > 0
                    && data.LastIndexOf(" ") < data.Length - 1)
                    ScaleUnit = data.Substring(data.LastIndexOf(" ") + 1);
                // Everything from the last space onward is cut off. A unit written without a
                // space, such as "12.3kg", stays in the text, TryParse fails, and the frame reads
                // as 0.
                if (data.LastIndexOf(" ") > 0)
                    data = data.Substring(0, data.LastIndexOf(" "));

                // decimal.TryParse uses the current culture, so the decimal separator in the frame
                // has to match the machine's culture settings.
                if (!decimal.TryParse(data, out retWeight)) return decimal.Zero;

                // The minus sign found earlier is applied here, by subtracting the value from
                // zero.
                retWeight = (BePositive ? retWeight : decimal.Zero - retWeight);
            }
            catch { throw; }

            return retWeight;
        }
        #endregion

        #region 工业方法


        /// <summary>
        /// Polls once per second for as long as the process runs. The scale is marked offline after
        /// more than three ticks with no frame, about four seconds. The I/O module's state is
        /// copied from rs.OnLine.
        /// </summary>
        private void TestState()
        {
            try
            {
                // The polling loop runs on its own task with no exit condition, so it keeps going
                // for the life of the process.
                Task taskForEvent = new Task(() =>
                {
                    while (true)
                    {
                        // The counter and the bound flags are updated on the UI thread, while the
                        // serial handler resets the counter from its own thread.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            //通讯判断
                            if (++ScaleOffLineTime > 3) CurrentWorkOrder.CurrentState.ScaleState = false;
                            // When rs is null, RSState is false.
                            CurrentWorkOrder.CurrentState.RSState = (rs != null) ? rs.OnLine : false;
                        }));

                        Thread.Sleep(1000);
                    }
                });
                taskForEvent.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
                MessageBox.Show(ex.Message);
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
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
            }
        }
        /// <summary>
        /// 初始化，对订单状态初始化，订单，1状态为待生产
        /// </summary>
        private void InInitializeWorkState()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("初始化工单状态");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);

                // The reset itself happens in the business layer; a failure is only logged, and
                // start-up goes on to the schedule refresh.
                bWorkOrder.UpdateWorkOrderState();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);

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
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);

                // If the host has not set the callback yet, only the log line is written.
                if (RefreshWorkOrderShow != null)
                    RefreshWorkOrderShow();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
            }
        }
        /// <summary>
        /// 重量确认
        /// </summary>
        public void WeightConform()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("重量手动确认");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);

                // The net weight must lie between OverproofDown and OverproofUp inclusive, or the
                // press is ignored. For example, with limits 9.8 to 10.2, 7.5 gross minus 5.0
                // already weighed is 2.5, which is below the range, so nothing happens.
                if (stm.RealWeight - PreSumWeight < CurrentWorkOrder.CurrentState.OverproofDown || 
                    stm.RealWeight - PreSumWeight > CurrentWorkOrder.CurrentState.OverproofUp) return;

                // All four must hold: the scale is online, the order has been started, an
                // ingredient is open, and the zero check has finished.
                if (CurrentWorkOrder.CurrentState.ScaleState &&
                    CurrentWorkOrder.CurrentState.SystemMetering &&
                    CurrentWorkOrder.CurrentState.MaterialMetering &&
                    !IsZeroing)
                {

                    arrLog.Clear();
                    arrLog.Add("重量手动确认成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);

                    // The stable timer is stopped first so that it cannot also fire for an
                    // ingredient that has already been confirmed.
                    st.Stop();
                    // Invoke waits for the bound flag to be cleared, so WeightReadFinish and
                    // LightJudge already see the ingredient as closed.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        CurrentWorkOrder.CurrentState.MaterialMetering = false;
                    }));
                    WeightUpLoad(stm.RealWeight - PreSumWeight);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 重量上报
        /// </summary>
        public void WeightUpLoad(decimal weight)
        {
            try
            {
                // Called from either confirmation path with the net weight of the ingredient just
                // closed.
                arrLog.Clear();
                arrLog.Add("原料称重上报");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);

                // With manual tare the operator zeroes the scale between ingredients, so the
                // running total stays 0. Otherwise this ingredient is added to the total, so the
                // next one is measured from there. For example, 5.0 plus 2.5 gives 7.5.
                if (Mtd.MSCommunicationType == 0)
                {
                    PreSumWeight = Properties.Settings.Default.IsManualTare ? 0 : PreSumWeight + weight;
                }
                else if (Mtd.MSCommunicationType == 1)
                {
                    // With communication type 1, the next ingredient is always measured from 0.
                    PreSumWeight = 0;
                }
                // For a communication type other than 0 or 1, PreSumWeight is left as it was. A
                // null detail list skips the row update, and MeterJudge below then clears the
                // state.
                if (CurrentWorkOrder.listFormulaDetails != null)
                {
                    // Finds the row that UpdateWeighingMaterial marked CurrentWeighing; if there
                    // is none, the weight is not stored, but MeterJudge still runs.
                    FormulaDetail fd = CurrentWorkOrder.listFormulaDetails.Where(sms => sms.MaterialMeteringState == MaterialMeteringStateEnum.CurrentWeighing).FirstOrDefault();
                    if (fd != null)
                    {
                        fd.WeighingValue = weight;
                        fd.MaterialMeteringState = MaterialMeteringStateEnum.Weighted;

                        arrLog.Clear();
                        arrLog.Add(string.Format("原料称量重量：{0}", weight));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);
                    }
                }
                // MeterJudge then opens the next ingredient or closes the batch, so every upload
                // moves the order one step on.
                MeterJudge();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
            }
        }
        /// <summary>
        /// 计量启动
        /// </summary>
        public void MeteringStart()
        {
            try
            {
                // Set before the order is loaded, because WeightConform requires it; it goes back
                // to false when no order is found or loading throws.
                CurrentWorkOrder.CurrentState.SystemMetering = true;

                arrLog.Clear();
                arrLog.Add("按下计量启动按钮");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);

                // On success, CurrentWorkOrder holds the order's fields and all of its rows in
                // Waiting state.
                if (GetWorkOrderDetail())
                {
                    arrLog.Clear();
                    arrLog.Add("获取工单成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);
                    // A new order starts from an empty scale total.
                    PreSumWeight = 0;
                    // State 2 marks the order as in production. The write runs in the background
                    // and refreshes the schedule when it finishes.
                    UpdateWorkOrderState(new WorkOrderModel() { WorkOrderNo = CurrentWorkOrder.WorkOrderNo, CurrentBatch = CurrentWorkOrder.CurrentBatch, State = 2 });
                    // With every row Waiting, this opens the first ingredient of the current
                    // batch.
                    MeterJudge();
                }
                else
                {
                    CurrentWorkOrder.CurrentState.SystemMetering = false;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
                CurrentWorkOrder.CurrentState.SystemMetering = false;
            }
        }
        /// <summary>
        /// 判断下一次计量
        /// </summary>
        private void MeterJudge()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("判断下一次的计量");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);

                if (CurrentWorkOrder.listFormulaDetails != null)
                {
                    // Any row still Waiting means the batch goes on. For example, with three rows
                    // of which one is Weighted, the next Waiting row is opened.
                    if (CurrentWorkOrder.listFormulaDetails.Where(ms => ms.MaterialMeteringState == MaterialMeteringStateEnum.Waiting).Count() > 0)
                    {
                        //每行都有未完成的继续计量
                        arrLog.Clear();
                        arrLog.Add("批次有原料继续称量");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);

                        UpdateWeighingMaterial();
                        MaterialWeighingRun();
                    }
                    else
                    {
                        // The batch is done, so the next batch starts from an empty scale. In the
                        // copy below, State is 3 when CurrentBatch has reached Batch and 2
                        // otherwise; for example, Batch 5 with CurrentBatch 5 gives 3, and
                        // CurrentBatch 3 gives 2.
                        PreSumWeight = 0;
                        // The batch is copied into a separate model because the save and print run
                        // in the background while CurrentWorkOrder is cleared and advanced below.
                        WorkOrderModel w = new WorkOrderModel()
                        {
                            WorkOrderNo = CurrentWorkOrder.WorkOrderNo,
                            FormulaNo = CurrentWorkOrder.FormulaNo,
                            FormulaName = CurrentWorkOrder.FormulaName,
                            Batch = CurrentWorkOrder.Batch,
                            ProductName = CurrentWorkOrder.ProductName,
                            ProductNo = CurrentWorkOrder.ProductNo,
                            CurrentBatch = CurrentWorkOrder.CurrentBatch,
                            State = CurrentWorkOrder.CurrentBatch >= CurrentWorkOrder.Batch ? 3 : 2,
                            listFormulaDetails = new ObservableCollection<FormulaDetail>()
                        };
                        // Each row is copied with its set and weighed values, and the order-level
                        // fields come from CurrentWorkOrder; limits and metering state are not
                        // carried over.
                        foreach (FormulaDetail item in CurrentWorkOrder.listFormulaDetails)
                        {
                            w.listFormulaDetails.Add(new FormulaDetail()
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
                        try
                        {
                            // With barcode creation on, the printer builds the barcode text;
                            // otherwise it is put together locally.
                            if (SystemClass.SysteSetting.CreateBarcode)
                            {
                                try
                                {
                                    if (barcodePrinter != null)
                                    {
                                        // The printer builds the barcode from the BU code and the
                                        // batch copy.
                                        w.Barcode = barcodePrinter.GetBarcode(SystemClass.SysteSetting.BU_Code, w);
                                    }
                                    else
                                    {
                                        // This fixed barcode stands in whenever the printer is
                                        // missing or barcode creation throws, so the record is
                                        // still saved.
                                        w.Barcode = "Test0000001";
                                    }
                                    
                                }
                                catch (Exception ex)
                                {
                                    w.Barcode = "Test0000001";
                                }

                            }
                            else
                            {
                                // The barcode is the order number, then the machine ID, then the
                                // batch padded to four digits. For example, batch 7 adds "0007".
                                w.Barcode = w.WorkOrderNo + SystemClass.SysteSetting.MachineID.ToString() + w.CurrentBatch.ToString("0000");
                            }

                        }
                        catch (Exception ex)
                        {
                            // If building the barcode throws here, the record below is still saved
                            // with whatever Barcode holds.
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                        }

                        //添加称量记录
                        if (w.WorkOrderNo != "")
                        {
                            //添加称量记录
                            AddWeighingRecord(w);
                            // Both calls only start background workers and return at once, so
                            // saving and printing overlap with the next batch starting below.
                            AddWeighingRecordRealTime(w);
                        }
                        // The batch number is advanced only after the record has been handed off,
                        // so the saved record keeps the number of the batch just finished.
                        CurrentWorkOrder.CurrentBatch++;
                        CurrentWorkOrder.FormulaDetailInLoad();
                        // For example, with Batch 3, finishing batch 2 makes CurrentBatch 3, and
                        // weighing continues; finishing batch 3 makes it 4, and the order ends.
                        if (CurrentWorkOrder.CurrentBatch <= CurrentWorkOrder.Batch)
                        {
                            //绑定计量的原料
                            arrLog.Clear();
                            arrLog.Add("当前批次完成，继续下一批次");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);
                            // The next batch opens its first ingredient in the same two steps used
                            // between ingredients.
                            UpdateWeighingMaterial();
                            MaterialWeighingRun();
                        }
                        else
                        {
                            arrLog.Clear();
                            arrLog.Add("工单批次全部完成");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);

                            // CurrentBatch has already been advanced past the last batch when the
                            // order is closed here.
                            WorkCommandEnd();
                        }
                    }
                }
                else
                {
                    // A null detail list means there is no order, so the displayed state is
                    // cleared.
                    CurrentWorkOrder.CurrentState.Dispose();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
            }
        }
        /// <summary>
        /// 更新称量原料
        /// </summary>
        private void UpdateWeighingMaterial()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("更新当前称量原料");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);

                // The current-material state is reset before the next ingredient is loaded.
                CurrentWorkOrder.CurrentState.MaterialMeteringInLoad();

                if (CurrentWorkOrder.listFormulaDetails != null)
                {
                    // The first Waiting row is taken, so ingredients are weighed in list order.
                    FormulaDetail f = CurrentWorkOrder.listFormulaDetails.Where(sms => sms.MaterialMeteringState == MaterialMeteringStateEnum.Waiting).FirstOrDefault();
                    // When no row is Waiting, only a log line is written and no ingredient is
                    // opened.
                    if (f != null)
                    {
                        // Material, set value and limits are copied into CurrentState, where
                        // WeightConform, LightJudge and the stable limits read them.
                        CurrentWorkOrder.CurrentState.BarcodeScaned = false;
                        CurrentWorkOrder.CurrentState.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                        CurrentWorkOrder.CurrentState.FormulaNo = CurrentWorkOrder.FormulaNo;
                        CurrentWorkOrder.CurrentState.MaterialNo = f.MaterialNO;
                        CurrentWorkOrder.CurrentState.MaterialName = f.MaterialName;
                        CurrentWorkOrder.CurrentState.SetValue = f.SetValue.ToString();
                        CurrentWorkOrder.CurrentState.OverproofUp = f.OverproofUp;
                        CurrentWorkOrder.CurrentState.OverproofDown = f.OverproofDown;
                        CurrentWorkOrder.CurrentState.CurrentBatch = CurrentWorkOrder.CurrentBatch.ToString();
                        // The barcode fields from the previous ingredient are cleared.
                        CurrentWorkOrder.CurrentState.WrongBarcode = "";
                        CurrentWorkOrder.CurrentState.RightBarcode = "";
                        // This mark is how WeightUpLoad later finds the row to fill. On the next
                        // line, ToList copies the list but not the rows, so every row itself gets
                        // the current batch number.
                        f.MaterialMeteringState = MaterialMeteringStateEnum.CurrentWeighing;

                        (CurrentWorkOrder.listFormulaDetails.ToList()).ForEach(item => item.CurrentBatch = CurrentWorkOrder.CurrentBatch);

                        // The log line records order, batch, formula, material, set value and both
                        // limits.
                        arrLog.Clear();
                        arrLog.Add(string.Format("工单号：{0},当前批次：{1},配方号：{2},料号：{3},设定值：{4},上限：{5},下限：{6}",
                            CurrentWorkOrder.WorkOrderNo, CurrentWorkOrder.CurrentBatch,
                            CurrentWorkOrder.FormulaNo, f.MaterialNO, f.SetValue, f.OverproofUp,
                            f.OverproofDown));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);
                    }
                    else
                    {
                        arrLog.Clear();
                        arrLog.Add("没有需要下载的配方");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
            }
        }
        /// <summary>
        /// 材料称量开始函数
        /// </summary>
        private void MaterialWeighingRun()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("原料计量开始");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);

                // Each lamp call pauses 200 ms, so switching both lamps off holds the calling
                // thread for about 0.4 s.
                RedLightOff();
                GreenLightOff();
                // While this is true, WeightConform rejects any confirmation, so nothing can be
                // confirmed before the zero check passes.
                IsZeroing = true;//是否零点判断
                // The ingredient is marked open now, but confirmation still waits on IsZeroing,
                // and the stable timer starts only after the zero check.
                CurrentWorkOrder.CurrentState.MaterialMetering = true;
                RunWorkerCompletedEventHandler cb = null;
                // DoWork runs on a thread-pool thread, and RunWorkerCompleted is raised through
                // the synchronization context that was current when RunWorkerAsync was called.
                BackgroundWorker ZeroingConfirmation = new BackgroundWorker();
                ZeroingConfirmation.DoWork += (send, args) =>
                {
                    try
                    {
                        arrLog.Clear();
                        arrLog.Add("零点确认");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);
                        // Counts consecutive 100 ms ticks with the net weight inside the zero
                        // band.
                        decimal times = 0;
                        // The loop also ends when another path clears IsZeroing, such as
                        // WorkCommandEnd.
                        while (IsZeroing)
                        {
                            // The zero band is applied to the net weight, so after an ingredient
                            // it is measured from the running total and not from absolute zero.
                            if (stm.RealWeight - PreSumWeight >= Properties.Settings.Default.ZeroLowerlimit && stm.RealWeight - PreSumWeight <= Properties.Settings.Default.ZeroUpperlimit)
                            {
                                times++;
                            }
                            else
                            {
                                times = 0;
                            }
                            // Each loop adds one tick of 100 ms, and any reading outside the band
                            // resets the count. With ZeroStableTimes set to 2, times must reach 21
                            // in a row, about 2.1 s.
                            if ((times / 10) > Properties.Settings.Default.ZeroStableTimes)
                            {//100毫秒记一数
                                break;
                            }
                            Thread.Sleep(100);
                        }
                        // Clearing the flag lets WeightConform accept confirmation; the success
                        // line is logged even when the loop was ended from outside.
                        IsZeroing = false;

                        arrLog.Clear();
                        arrLog.Add("零点确认成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                    }
                };
                // After the zero check, the red lamp shows that weighing is in progress, and
                // LightJudge takes over the lamps.
                cb = (send, args) =>
                {
                    RedLightOn();
                    LightJudge();

                    // A WeightStableTimes of -1 turns off auto confirm. Only the operator's
                    // confirmation then moves the order on.
                    if (CurrentWorkOrder.CurrentState.MaterialMetering && Properties.Settings.Default.WeightStableTimes != -1)
                    {//重量稳定按时间自动确认
                        arrLog.Clear();
                        arrLog.Add("进入重量按时间自动确认判断");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);
                        // The stable checker reads the gross weight, so the limits are shifted by
                        // the running total. For example, a total of 5.0 and limits of 2.4 to 2.6
                        // give 7.4 to 7.6.
                        stm.WeightLowerLimit = PreSumWeight + CurrentWorkOrder.CurrentState.OverproofDown;
                        stm.WeightUpperLimit = PreSumWeight + CurrentWorkOrder.CurrentState.OverproofUp;
                        // The setting is in seconds and the checker expects milliseconds, so 3
                        // becomes 3000.
                        stm.StableTimes = (int)Properties.Settings.Default.WeightStableTimes * 1000;
                        st.Start(ref stm);
                    }

                    // The worker is disposed inside its own completion handler, after the stable
                    // timer has been set up.
                    ZeroingConfirmation.Dispose();
                };
                ZeroingConfirmation.RunWorkerCompleted += cb;
                ZeroingConfirmation.RunWorkerAsync();


            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
            }

        }
        /// <summary>
        /// 灯光判断及称量计时
        /// </summary>
        private void LightJudge()
        {
            try
            {
                RunWorkerCompletedEventHandler cb = null;
                BackgroundWorker backgroundWorker = new BackgroundWorker();

                // The loop runs on a worker thread and reads the readings and limits that other
                // threads write.
                backgroundWorker.DoWork += (send, args) =>
                {
                    try
                    {
                        arrLog.Clear();
                        arrLog.Add("重量是否在范围内判断，触发指示灯");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);
                        // Runs until the ingredient is closed by either confirmation path, which
                        // sets MaterialMetering to false.
                        while (CurrentWorkOrder.CurrentState.MaterialMetering)
                        {
                            //重量在设定值内红灯常亮绿灯常灭，超出上限或下限绿灯常亮，红灯常灭,称量中红灯为亮
                            WeightInRange = stm.RealWeight - PreSumWeight >= CurrentWorkOrder.CurrentState.OverproofDown
                                && stm.RealWeight - PreSumWeight <= CurrentWorkOrder.CurrentState.OverproofUp;

                            

                            // The range is checked every 100 ms, but lamps are written only when
                            // the result changes.
                            Thread.Sleep(100);
                        }
                        // IsZeroing is cleared again here when the loop ends.
                        IsZeroing = false;
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                    }

                };
                // When the ingredient is closed, both lamps go off until the next zero check.
                cb = (send, args) =>
                {
                    RedLightOff();
                    GreenLightOff();
                    backgroundWorker.Dispose();
                };
                backgroundWorker.RunWorkerCompleted += cb;
                backgroundWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
            }

        }

        /// <summary>
        /// Keeps the last range result across ingredients; it starts false, so the first in-range
        /// reading switches the lamps.
        /// </summary>
        bool _WeightInRange = false;
        public bool WeightInRange
        {
            get { return _WeightInRange; }
            set
            {
                // Lamps are switched only when the in-range result changes, which avoids writing
                // to the module every 100 ms. Inside the limits green is on and red is off;
                // outside them red is on and green is off.
                if (value != _WeightInRange)
                {
                    _WeightInRange = value;
                    if (value)//红灯&判断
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
                arrLog.Clear();
                arrLog.Add("1号灯,红灯亮");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);

                // Output1 drives the red lamp, lamp 1; the 200 ms pause after every write spaces
                // out commands to the module.
                rs.WriteData(OutputNo.Output1, WriteState.Open);
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
            }
        }
        /// <summary>
        /// 红灯灭
        /// </summary>
        private void RedLightOff()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("1号灯,红灯灭");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);


                // Output1 is switched off, followed by the same 200 ms pause.
                rs.WriteData(OutputNo.Output1, WriteState.Close);
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
            }
        }
        /// <summary>
        /// 绿灯亮
        /// </summary>
        private void GreenLightOn()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("2号灯,绿灯亮");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);


                // Output2 drives the green lamp, lamp 2.
                rs.WriteData(OutputNo.Output2, WriteState.Open);
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
            }
        }
        /// <summary>
        /// 绿灯灭
        /// </summary>
        private void GreenLightOff()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("2号灯,绿灯灭");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);


                // Output2 is switched off, followed by the same 200 ms pause.
                rs.WriteData(OutputNo.Output2, WriteState.Close);
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
            }
        }
        /// <summary>
        /// 3号灯亮
        /// </summary>
        private void ThreeLightOn()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("3号灯,灯亮");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);


                // Output3 drives lamp 3; in the shown code only WorkCommandEnd calls
                // ThreeLightOff.
                rs.WriteData(OutputNo.Output3, WriteState.Open);
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
            }
        }
        /// <summary>
        /// 3号灯灭
        /// </summary>
        private void ThreeLightOff()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("3号灯,灯灭");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);


                // Output3 is switched off, followed by the same 200 ms pause.
                rs.WriteData(OutputNo.Output3, WriteState.Close);
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
            }
        }
        /// <summary>
        /// 4号灯亮
        /// </summary>
        private void FourLightOn()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("4号灯,灯亮");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);


                // Output4 drives lamp 4; in the shown code only WorkCommandEnd calls FourLightOff.
                rs.WriteData(OutputNo.Output4, WriteState.Open);
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
            }
        }
        /// <summary>
        /// 4号灯灭
        /// </summary>
        private void FourLightOff()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("4号灯,灯灭");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);


                // Output4 is switched off, followed by the same 200 ms pause.
                rs.WriteData(OutputNo.Output4, WriteState.Close);
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
            }
        }
        /// <summary>
        /// 工单结束
        /// </summary>
        public void WorkCommandEnd()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("工单结束");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);

                // The order has ended, so the next one starts from an empty scale total.
                PreSumWeight = 0;

                // State 3 marks the order as finished. When MeterJudge calls this, CurrentBatch is
                // already one past the last batch; for example, Batch 3 sends CurrentBatch 4.
                UpdateWorkOrderState(new WorkOrderModel() { WorkOrderNo = CurrentWorkOrder.WorkOrderNo, CurrentBatch = CurrentWorkOrder.CurrentBatch, State = 3 });

                // All four outputs go off, with a 200 ms pause after each, about 0.8 s in all.
                RedLightOff();
                GreenLightOff();
                ThreeLightOff();
                FourLightOff();
                // Clearing the flag also ends any zero loop that is still running.
                IsZeroing = false;

                // The stable timer is stopped so that it cannot confirm a weight for an order that
                // has already ended.
                st.Stop();

                // The collections are bound to the screen, so they are cleared on the UI thread.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    // The list is emptied but not set to null.
                    CurrentWorkOrder.listFormulaDetails.Clear();

                    CurrentWorkOrder.CurrentState.Dispose();
                }));

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
            }

        }
        /// <summary>
        /// 取得工单明细
        /// 返回确认是否取到工单
        /// </summary>
        private bool GetWorkOrderDetail()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("获取第一张可生产的工单");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);

                // Only the first table of the result is used; no table or no rows means no order
                // to produce.
                DataSet ds = bWorkOrder.GetWorkOrder("0");
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Rows are grouped by the order-level columns, so each group is one order
                        // with its ingredient rows.
                        var GroupByResults = (from w in chFormulaDetail.ConvertToList(ds.Tables[0]) group w by new { w.WorkOrderNo, w.FormulaNo, w.FormulaName, w.Batch, w.OrderState, w.IsJump, w.Sort, w.DenseRank, w.CurrentBatch }).ToList();
                        FormulaDetail f;
                        // Each group sets the order fields on CurrentWorkOrder and replaces its
                        // rows.
                        foreach (var grp in GroupByResults)
                        {
                            CurrentWorkOrder.WorkOrderNo = grp.Key.WorkOrderNo;
                            CurrentWorkOrder.FormulaNo = grp.Key.FormulaNo;
                            CurrentWorkOrder.FormulaName = grp.Key.FormulaName;
                            CurrentWorkOrder.Batch = grp.Key.Batch;
                            CurrentWorkOrder.OrderState = grp.Key.OrderState;
                            CurrentWorkOrder.IsJump = grp.Key.IsJump;
                            CurrentWorkOrder.Sort = grp.Key.Sort;
                            CurrentWorkOrder.DenseRank = grp.Key.DenseRank;
                            CurrentWorkOrder.CurrentBatch = grp.Key.CurrentBatch;

                            // Rows from any earlier order are removed before this group's rows are
                            // added.
                            CurrentWorkOrder.listFormulaDetails.Clear();
                            foreach (FormulaDetail fd in grp.ToList())
                            {
                                f = new FormulaDetail();
                                f.WorkOrderNo = fd.WorkOrderNo;
                                f.FormulaNo = fd.FormulaNo;
                                f.FormulaName = fd.FormulaName;
                                f.Batch = fd.Batch;
                                f.CurrentBatch = fd.CurrentBatch;
                                // Every row starts as Waiting, so MeterJudge opens the rows in
                                // list order.
                                f.MaterialMeteringState = MaterialMeteringStateEnum.Waiting;
                                f.MaterialNO = fd.MaterialNO;
                                f.MaterialName = fd.MaterialName;
                                f.BucketNO = fd.BucketNO;
                                f.SetValue = fd.SetValue;
                                // The limits are SetValue plus or minus Tolerance, and the lower
                                // limit is never below 0. For example, 10 with 0.2 gives 9.8 to
                                // 10.2, and 0.1 with 0.2 gives 0 to 0.3.
                                f.OverproofUp = fd.SetValue + fd.Tolerance;
                                f.OverproofDown = fd.SetValue - fd.Tolerance > 0 ? fd.SetValue - fd.Tolerance : 0;
                                // StartBatch keeps the batch at which the row was loaded.
                                f.StartBatch = fd.CurrentBatch;
                                f.Tolerance = fd.Tolerance;
                                CurrentWorkOrder.listFormulaDetails.Add(f);
                            }
                        }

                        return true;
                    }
                    else
                    {
                        arrLog.Clear();
                        arrLog.Add("无可生产的工单");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);
                        return false;
                    }
                }
                else
                {
                    arrLog.Clear();
                    arrLog.Add("无可生产的工单");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
                // A failed query returns false, and MeteringStart then clears SystemMetering.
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
                arrLog.Clear();
                arrLog.Add("更新工单状态");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);

                RunWorkerCompletedEventHandler cb = null;
                BackgroundWorker backgroundWorker = new BackgroundWorker();
                // The database write runs on a pool thread; an error is only logged, and the
                // completion handler still runs.
                backgroundWorker.DoWork += (send, args) =>
                {
                    try
                    {
                        // The caller passes a newly built model, so later changes to
                        // CurrentWorkOrder do not affect what is written.
                        bWorkOrder.UpdateWorkOrderState(workOrderModel);
                        arrLog.Clear();
                        arrLog.Add(string.Format("工单号:{0},状态:{1}", workOrderModel.WorkOrderNo, workOrderModel.State));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                    }

                };
                // The schedule refresh runs only after the write has finished, so the host sees
                // the new state.
                cb = (send, args) =>
                {
                    RefreshWorkOrderSchedule();
                    backgroundWorker.Dispose();
                };
                backgroundWorker.RunWorkerCompleted += cb;
                backgroundWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
            }
        }
        /// <summary>
        /// Saves the batch record on a worker thread, then logs each ingredient's set and weighed
        /// values. The log is written even if the save fails.
        /// </summary>
        private void AddWeighingRecord(WorkOrderModel workOrderModel)
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("保存称量记录");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);

                RunWorkerCompletedEventHandler cb = null;
                BackgroundWorker backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += (send, args) =>
                {
                    try
                    {
                        // The batch copy built in MeterJudge is saved; a failure is logged, and
                        // the listing below is still written.
                        b_WeighingRecord.AddWeighingRecord(workOrderModel);
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                    }

                    arrLog.Clear();
                    arrLog.Add(string.Format("工单编号：{0}", workOrderModel.WorkOrderNo));
                    // One material number, set value and weighed value are logged for each row.
                    foreach (FormulaDetail fd in workOrderModel.listFormulaDetails)
                    {
                        arrLog.Add(string.Format("原料编号：{0}", fd.MaterialNO));
                        arrLog.Add(string.Format("设定重量：{0}", fd.SetValue));
                        arrLog.Add(string.Format("计量重量：{0}", fd.WeighingValue));
                    }
                    // This listing goes to the WeighDiagnose log, not the run log.
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.WeighDiagnose, StationName);
                };
                cb = (send, args) =>
                {
                    backgroundWorker.Dispose();
                };
                backgroundWorker.RunWorkerCompleted += cb;
                backgroundWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
            }
        }

        /// <summary>
        /// The barcode is printed only after the real-time record save has finished, successfully
        /// or not. A print failure is logged and does not stop the station.
        /// </summary>
        private void AddWeighingRecordRealTime(WorkOrderModel workOrderModel)
        {
            try
            {
                RunWorkerCompletedEventHandler cb = null;
                BackgroundWorker backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += (send, args) =>
                {

                    try
                    {
                        // A failure to save is logged, and the print still follows in the
                        // completion handler.
                        b_WeighingRecord.AddRealTimeWeighingRecord(workOrderModel);
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                    }
                };
                cb = (send, args) =>
                {
                    try
                    {
                        arrLog.Clear();
                        arrLog.Add(string.Format("打印条码:{0}", workOrderModel.Barcode));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);

                        // With no printer, the print is skipped, and the success line is still
                        // written.
                        if (barcodePrinter != null)
                            barcodePrinter.PrintPCScaleBarcode(workOrderModel);
                        arrLog.Clear();
                        arrLog.Add(string.Format("打印条码成功"));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemRunLog, StationName);


                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
                    }
                    // The worker is disposed after the print attempt, whether it succeeded or not.
                    backgroundWorker.Dispose();
                };
                backgroundWorker.RunWorkerCompleted += cb;
                backgroundWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemInformation);
            }
        }
        #endregion


    }
}
