using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Common;
using DeviceService;
using CustomScale.Business.Common.SystemManage.SystemClass;
using ElmeRen.MicroScale.Business.CustomModel;
using RunningState = CustomScale.Business.Common.SystemManage.SystemEnum.RunningState;
using PrintBarcode = Common.PrintBarcode;
using StationService = AutoScale.Business.Common.SystemClass.DeviceService;
using StationDevice = AutoScale.Business.Common.SystemClass.Device;
using LoadDeviceXml = AutoScale.Business.Common.SystemClass.LoadDeviceXml;
using RealTimeValue = AutoScale.Business.Common.SystemClass.RealTimeValue;
using WeighingRecordModel = AutoScale.Model.WeighingRecordModel;
using WorkOrderCompletionBarcodeModel = AutoScale.Model.WorkOrderCompletionBarcodeModel;
using E_OrderState = AutoScale.Model.Manual.E_OrderState;

namespace CustomScale.Business.CustomMachine.ManualScaleSWS
{
    /// <summary>
    /// One SWS station (the SWS window puts one in each station tile, with the station number). Its face is the
    /// start button; behind it runs the station's PLC cycle on the device service named by the station number
    /// (LoadDeviceXml), as the built station tile ManualAutoScale runs it: the order's set value is downloaded with
    /// batch 1 and PC Ready ON; the PLC raises Upload when the batch is weighed, the station reads the weight, books it
    /// (real-time record, weighing record, label) and answers PC Receive ON; when Upload drops it turns Receive and
    /// Ready OFF and judges the next metering: the next batch, or the order's end (then, with ContinuousProduction,
    /// the next order). The live weight and the bucket lock go to RealTimeValue.RealTimeWeighing (NO_n,
    /// BucketLocking_NOn) that the window's tiles bind.
    /// </summary>
    public class CustomTemplate : UserControl
    {
        public delegate void MaterialStockChangeEventArgs(object obj);
        /// <summary>a batch was booked (stock changed)</summary>
        public event MaterialStockChangeEventArgs MaterialStockChange;
        public delegate void WorkOrderStateChangeEventArgs(object obj);
        /// <summary>an order's state was written</summary>
        public event WorkOrderStateChangeEventArgs WorkOrderStateChange;
        public delegate void WorkOrderBatchChangeEventArgs(string workOrderNo, int Batch, int MachineCode);
        /// <summary>the station's order and batch ("", 0 once it has none)</summary>
        public event WorkOrderBatchChangeEventArgs WorkOrderBatchChange;
        public delegate bool CustomActionEventArgs(object obj);
        /// <summary>the licence check asked before a start; without an answer of true nothing starts</summary>
        public event CustomActionEventArgs LicenseEvent;

        /// <summary>
        /// The order being weighed; the tile binds it and flags workOrderEnd/isComplete (stop, insert) or
        /// UpdateFormula on it. Dispose clears it in place.
        /// </summary>
        public SWSWorkOrderModel CurrentWorkOrder = new SWSWorkOrderModel();

        PrintBarcode printBarcode;
        PrintBarcode printErrorBarcode;
        SystemSetting systemSetting;
        int ScaleNo;
        string MachineID;
        StationService deviceService;
        ArrayList arrLog;
        Button btnStart = new Button();
        RunningState runningState = RunningState.Error;
        RunningState _MState = RunningState.IDLE;
        bool UnComputer;
        bool AutoManual;
        bool Upload;
        AutoScale.BLL.Manual.B_WorkOrder b_workOrder = new AutoScale.BLL.Manual.B_WorkOrder();
        AutoScale.BLL.Manual.B_WeighingRecord bWeighingRecord = new AutoScale.BLL.Manual.B_WeighingRecord();
        AutoScale.BLL.Forms.B_WeighingRecord b_WeighingRecord = new AutoScale.BLL.Forms.B_WeighingRecord();

        public CustomTemplate(PrintBarcode printBarcode, PrintBarcode printErrorBarcode, SystemSetting systemSetting, int ScaleNo)
        {
            this.printBarcode = printBarcode;
            this.printErrorBarcode = printErrorBarcode;
            this.systemSetting = systemSetting;
            this.ScaleNo = ScaleNo;
            MachineID = ScaleNo.ToString();
            Content = btnStart;
            btnStart.Click += new RoutedEventHandler(btnStart_Click);
            deviceService = LoadDeviceXml.listDeviceServices.Where(n => n.Name == MachineID).FirstOrDefault();
            // the button shows the PLC's state from the start; the shared watch reports the changes
            ModbusConnectionState.connectionState.ConnectionComplete += ConnectionComplete;
            ConnectionComplete(ModbusConnectionState.plcConnectionState.PLCState);
            Thread tRealTimeValue = new Thread(RealTimeValue_Read);
            tRealTimeValue.IsBackground = true;
            tRealTimeValue.Start();
        }

        #region 状态与按钮
        /// <summary>
        /// IDLE (start) or RUNNING; runningState follows it while the PLC answers, Error while it does not.
        /// </summary>
        public RunningState MState
        {
            get { return _MState; }
            set
            {
                _MState = value;
                if (runningState != RunningState.Error)
                    runningState = value;
                ShowState();
            }
        }

        void ShowState()
        {
            btnStart.Dispatcher.Invoke(new Action(() =>
            {
                switch (runningState)
                {
                    case RunningState.IDLE:
                        btnStart.SetResourceReference(ContentControl.ContentProperty, "W0510");
                        btnStart.Foreground = new SolidColorBrush(Colors.White);
                        btnStart.Background = new SolidColorBrush(Color.FromRgb(230, 146, 4));
                        break;
                    case RunningState.RUNNING:
                        btnStart.SetResourceReference(ContentControl.ContentProperty, "W0512");
                        btnStart.Foreground = new SolidColorBrush(Colors.Black);
                        btnStart.Background = new SolidColorBrush(Color.FromRgb(102, 204, 0));
                        break;
                    default:
                        btnStart.Content = "Error";
                        btnStart.Foreground = new SolidColorBrush(Colors.White);
                        btnStart.Background = new SolidColorBrush(Colors.Red);
                        break;
                }
            }));
        }

        void ConnectionComplete(bool state)
        {
            runningState = state ? _MState : RunningState.Error;
            ShowState();
        }

        /// <summary>
        /// Start: only when idle, with the station's PLC configured and on computer and automatic mode, and the
        /// licence check passed.
        /// </summary>
        void btnStart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (runningState != RunningState.IDLE || deviceService == null || UnComputer || AutoManual)
                    return;
                if (LicenseEvent == null || !LicenseEvent(null))
                    return;
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        if (!StartWorkOrder())
                            MState = RunningState.IDLE;
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
                    }
                });
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }
        #endregion

        #region PLC
        StationDevice Point(string GroupName, string Title)
        {
            return deviceService.listGroups.Where(g => g.Name == GroupName).First().listDevices.Where(d => d.Title == Title).First();
        }

        /// <summary>
        /// Sends one request until the PLC answers (FatekProtocol answers on the caller's thread, or not at all), as
        /// the station tile repeats each handshake step; returns the answer.
        /// </summary>
        Dictionary<string, string> Send(Action<FatekProtocol> request)
        {
            while (true)
            {
                Dictionary<string, string> answer = null;
                FatekProtocol fp = new FatekProtocol();
                fp.ReadSeriesDataComplete += (s, pointValue) => answer = pointValue;
                fp.WriteSeriesDataComplete += (s, pointValue) => answer = pointValue;
                request(fp);
                if (answer != null)
                    return answer;
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Interaction signals: PC Ready, PC Receive ("1"/"0")
        /// </summary>
        void WriteSignal(string Title, string Value)
        {
            StationDevice device = Point("Interaction", Title);
            Send(fp => fp.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.连续单点写入, device.IO_Address, new string[] { Value }));
            WriteLog(Title + " " + Value);
        }

        void WriteLog(string text)
        {
            arrLog = new ArrayList();
            arrLog.Add(MachineID + "  " + text);
            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.手动称量PLC交互信息, MachineID);
        }

        /// <summary>
        /// Polls the RealTimeValue group once a second.
        /// </summary>
        void RealTimeValue_Read()
        {
            FatekProtocol fp = new FatekProtocol();
            fp.ReadMixedDataComplete += RealTimeValue_ReadComplete;
            while (true)
            {
                try
                {
                    if (deviceService != null)
                    {
                        string[] points = deviceService.listGroups.Where(g => g.Name == "RealTimeValue").First().listDevices.Select(d => d.IO_Address).ToArray();
                        fp.ReadMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.双寄存区读, points);
                    }
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
                }
                Thread.Sleep(1000);
            }
        }

        void RealTimeValue_ReadComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                foreach (StationDevice device in deviceService.listGroups.Where(g => g.Name == "RealTimeValue").First().listDevices)
                {
                    if (!pointValue.ContainsKey(device.IO_Address))
                        continue;
                    string value = pointValue[device.IO_Address];
                    switch (device.Title)
                    {
                        case "UnComputer":
                            UnComputer = value == "1";
                            break;
                        case "AutoManual":
                            AutoManual = value == "1";
                            break;
                        case "BucketOpen":
                            SetRealTimeWeighing("BucketLocking_NO" + ScaleNo, value == "1");
                            break;
                        case "Metering":
                            CurrentWorkOrder.Metering = value == "1";
                            break;
                        case "RealScaleValue":
                            decimal realScaleValue = (decimal)Function.GetIns().Convert16To10(value) / 10;
                            CurrentWorkOrder.RealScaleValue = realScaleValue;
                            SetRealTimeWeighing("NO_" + ScaleNo, realScaleValue);
                            break;
                        case "Upload":
                            // rising: the batch is weighed; falling: the PLC took the answer
                            if (Upload != (value == "1"))
                            {
                                Upload = value == "1";
                                if (Upload && !string.IsNullOrEmpty(CurrentWorkOrder.WorkOrderNo))
                                    Task.Factory.StartNew(GetWeighing);
                                else if (!Upload)
                                    NextMeteringJudge();
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }

        static void SetRealTimeWeighing(string Name, object Value)
        {
            PropertyInfo pi = RealTimeValue.RealTimeWeighing.GetType().GetProperty(Name);
            if (pi != null)
                pi.SetValue(RealTimeValue.RealTimeWeighing, Value, null);
        }

        /// <summary>
        /// Batch download: the set value in tenths (8 hex digits), batch and start batch 1 (the PLC weighs one batch
        /// per download, the PC counts them); then PC Ready ON.
        /// </summary>
        void DownLoadFormula()
        {
            foreach (StationDevice device in deviceService.listGroups.Where(g => g.Name == "Formula").First().listDevices)
            {
                string value;
                switch (device.Title)
                {
                    case "SetValue":
                        value = Function.GetIns().Convert10To16((int)Math.Floor(CurrentWorkOrder.SetValue * 10), 8);
                        break;
                    case "Batch":
                    case "StartBatch":
                        value = Function.GetIns().Convert10To16(1, 4);
                        break;
                    default:
                        continue;
                }
                Send(fp => fp.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.连续功能码写入, device.IO_Address, new string[] { value }));
                WriteLog(device.Title + " " + device.IO_Address + " " + value);
            }
            WriteSignal("Ready", "1");
        }

        /// <summary>
        /// Reads the weighed value, books the batch and answers PC Receive ON.
        /// </summary>
        void GetWeighing()
        {
            try
            {
                StationDevice device = Point("GetWeighing", "ActualValue");
                Dictionary<string, string> pointValue = Send(fp => fp.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.连续功能码读出, device.IO_Address, 1));
                WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                weighingRecordModel.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                weighingRecordModel.ChannelNo = "SS.0" + MachineID;
                weighingRecordModel.MaterialNo = CurrentWorkOrder.MaterialNo;
                weighingRecordModel.MaterialName = CurrentWorkOrder.MaterialName;
                weighingRecordModel.Batch = CurrentWorkOrder.CurrentBatch;
                // tenths of the set value's unit (g) back to kg
                weighingRecordModel.WeighingValue = (decimal)Function.GetIns().Convert16To10(pointValue.Values.First()) / 10000;
                AddWeighingRecord(weighingRecordModel);
                if (MaterialStockChange != null)
                    MaterialStockChange(null);
                WriteSignal("PCReceive", "1");
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }

        /// <summary>
        /// After Upload drops (or the tile stopped / moved the order): PC Receive and Ready OFF, then the next batch,
        /// or the order's end.
        /// </summary>
        public void NextMeteringJudge()
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    WriteSignal("PCReceive", "0");
                    WriteSignal("Ready", "0");
                    NextMetering();
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
                }
            });
        }

        void NextMetering()
        {
            SWSWorkOrderModel wo = CurrentWorkOrder;
            if (wo.Batch > wo.CurrentBatch && !wo.workOrderEnd)
            {
                wo.CurrentBatch += 1;
                if (wo.UpdateFormula)
                {
                    DataRow dr = ReadWorkOrder();
                    if (dr != null && dr["WorkOrderNo"].ToString() == wo.WorkOrderNo)
                        SetFormula(dr);
                    wo.UpdateFormula = false;
                }
                OnWorkOrderBatchChange();
                DownLoadFormula();
                return;
            }
            // stopped at its current batch or all batches done: complete; moved aside (insert) before its last
            // batch: back to waiting
            if (!string.IsNullOrEmpty(wo.WorkOrderNo))
                UpdateWorkOrderState(wo.WorkOrderNo, wo.Batch > wo.CurrentBatch && !wo.isComplete ? 1 : (int)E_OrderState.计量完成);
            wo.Dispose();
            OnWorkOrderBatchChange();
            if (!(systemSetting != null && systemSetting.ContinuousProduction && runningState == RunningState.RUNNING && StartWorkOrder()))
                MState = RunningState.IDLE;
        }
        #endregion

        #region 工单
        DataRow ReadWorkOrder()
        {
            DataSet ds = b_workOrder.GetWorkOrder(MachineID);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0].Rows[0];
            return null;
        }

        void SetFormula(DataRow dr)
        {
            // kg to g, one decimal
            CurrentWorkOrder.SetValue = Math.Round(decimal.Parse(dr["SetValue"].ToString()) * 1000, 1);
        }

        /// <summary>
        /// The station's next order (the one metering first, then inserted, then by schedule), from the batch after
        /// its finished ones.
        /// </summary>
        bool GetWorkOrder()
        {
            CurrentWorkOrder.Dispose();
            DataRow dr = ReadWorkOrder();
            if (dr == null)
                return false;
            CurrentWorkOrder.workOrderEnd = false;
            CurrentWorkOrder.isComplete = false;
            CurrentWorkOrder.UpdateFormula = false;
            CurrentWorkOrder.MachineID = ScaleNo;
            CurrentWorkOrder.Batch = int.Parse(dr["Batch"].ToString());
            CurrentWorkOrder.CurrentBatch = int.Parse(dr["CurrentBatch"].ToString());
            CurrentWorkOrder.StartBatch = CurrentWorkOrder.CurrentBatch;
            CurrentWorkOrder.MaterialNo = dr["MaterialNo"].ToString();
            CurrentWorkOrder.MaterialName = dr["MaterialName"].ToString();
            CurrentWorkOrder.FormulaNo = dr["ProductNo"].ToString();
            SetFormula(dr);
            CurrentWorkOrder.WorkOrderNo = dr["WorkOrderNo"].ToString();
            return true;
        }

        bool StartWorkOrder()
        {
            if (!GetWorkOrder())
                return false;
            MState = RunningState.RUNNING;
            UpdateWorkOrderState(CurrentWorkOrder.WorkOrderNo, (int)E_OrderState.计量中);
            OnWorkOrderBatchChange();
            DownLoadFormula();
            return true;
        }

        void OnWorkOrderBatchChange()
        {
            if (WorkOrderBatchChange != null)
                WorkOrderBatchChange(CurrentWorkOrder.WorkOrderNo, CurrentWorkOrder.CurrentBatch, ScaleNo);
        }

        void UpdateWorkOrderState(string WorkOrderNo, int State)
        {
            try
            {
                b_workOrder.UpdateWorkOrderState(WorkOrderNo, State);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库);
            }
            if (WorkOrderStateChange != null)
                WorkOrderStateChange(null);
        }

        /// <summary>
        /// Books one batch: the real-time record, the completion barcode (the MES serial when there is an MES, else
        /// order number + batch), the label, the weighing record.
        /// </summary>
        void AddWeighingRecord(WeighingRecordModel weighingRecordModel)
        {
            try
            {
                bWeighingRecord.AddRealTimeWeighingRecord(new List<WeighingRecordModel>() { weighingRecordModel });
                WorkOrderCompletionBarcodeModel wcbm = new WorkOrderCompletionBarcodeModel();
                wcbm.WorkOrderNo = weighingRecordModel.WorkOrderNo;
                wcbm.Batch = weighingRecordModel.Batch;
                wcbm.CurrentBatch = weighingRecordModel.Batch;
                wcbm.ProductNo = CurrentWorkOrder.FormulaNo;
                wcbm.MaterialNo = weighingRecordModel.MaterialNo;
                wcbm.MaterialName = weighingRecordModel.MaterialName;
                wcbm.Barcode = weighingRecordModel.WorkOrderNo + weighingRecordModel.Batch.ToString("0000");
                if (systemSetting != null && systemSetting.MESExist)
                {
                    try
                    {
                        wcbm.Barcode = b_WeighingRecord.GetBarcode(systemSetting.BU_Code + systemSetting.MachineID + deviceService.Name, "AWS_" + systemSetting.MachineID + deviceService.Name);
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库);
                    }
                }
                wcbm.listWeighingRecordModels = new List<WeighingRecordModel>() { weighingRecordModel };
                PrintLabel(wcbm);
                bWeighingRecord.AddWeighingRecord(wcbm);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库);
            }
        }

        void PrintLabel(WorkOrderCompletionBarcodeModel wcbm)
        {
            try
            {
                if (systemSetting == null || !systemSetting.PrintBarcode || printBarcode == null)
                    return;
                if (printBarcode.printWords != null)
                {
                    foreach (PrintBarcode.PrintWord pw in printBarcode.printWords)
                    {
                        switch (pw.Key)
                        {
                            case "WorkCommand":
                                pw.Content = pw.Text + wcbm.WorkOrderNo;
                                break;
                            case "Batch":
                                pw.Content = pw.Text + wcbm.CurrentBatch;
                                break;
                            case "FormulaName":
                                pw.Content = pw.Text + wcbm.ProductNo;
                                break;
                            case "MaterialPackageWeight":
                                pw.Content = pw.Text + ((double)wcbm.listWeighingRecordModels.Sum(w => w.WeighingValue) * 1000) + " g";
                                break;
                            case "MachineName":
                                pw.Content = pw.Text + MachineID;
                                break;
                            case "WeighingTime":
                                pw.Content = pw.Text + DateTime.Now.ToString();
                                break;
                            case "MaterialNo":
                                pw.Content = pw.Text + wcbm.MaterialNo;
                                break;
                            case "MaterialName":
                                pw.Content = pw.Text + wcbm.MaterialName;
                                break;
                        }
                    }
                }
                if (printBarcode.printCodes != null)
                    printBarcode.printCodes.ForEach(b => b.Code = wcbm.Barcode);
                printBarcode.TSCBarcodePrint();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }
        #endregion
    }
}
