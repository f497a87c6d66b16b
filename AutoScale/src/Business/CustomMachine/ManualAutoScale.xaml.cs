/*
 * Drives one manual weighing station as a WPF control: it polls PLC points every second, downloads
 * each batch's set value, and stores each weighed batch with an optional printed barcode. A batch
 * is a handshake. Start loads the machine's first work order and writes the formula, and once
 * every write is acknowledged, Ready is set. A rising Upload point reads and saves the weight,
 * then sets Receive ON. A falling Upload clears Receive and Ready, and the Ready OFF
 * acknowledgement calls NextMetering to start the next batch or close the order. Each PLC command
 * waits up to 3 seconds for its handler and retries itself on timeout.
 */
using Common;
using DeviceService;
using DeviceService.NetWork.ReceiveEvent;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using AutoScale.Business.CustomModel;
using System.ComponentModel;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Model.Manual;
using FormulaSetComplete = AutoScale.Business.CustomModel.FormulaSetComplete;
using WeighingRecordModel = AutoScale.Model.WeighingRecordModel;
using WorkOrderCompletionBarcodeModel = AutoScale.Model.WorkOrderCompletionBarcodeModel;

namespace AutoScale.Business.CustomMachine
{
    /// <summary>
    /// ManualAutoScale.xaml 的交互逻辑
    /// </summary>
    public partial class ManualAutoScale : UserControl
    {
        #region 变量

        //定义LOG
        ArrayList arrLog;

        /// <summary>
        /// 系统设备相关信息
        /// </summary>
        AutoScale.Business.Common.SystemClass.DeviceService deviceService;

        /// <summary>
        /// Print template whose StationName equals the device service name; FirstOrDefault leaves
        /// it null when none matches, and PrintBarcode then prints nothing for this station.
        /// </summary>
        AutoScale.Business.Common.SystemClass.PrintBarcode printService;

        /// <summary>
        /// 状态机
        /// </summary>
        public ManualStateMachine MState
        {
            get { return (ManualStateMachine)GetValue(xStateMachine); }
            set
            {
                // SetValue runs first so the switch below reads the new value back through the
                // getter. SetValue needs the control's thread, and callers in this file wrap the
                // assignment in btnStart.Dispatcher.Invoke. Only IDLE and RUNNING change the
                // button and RunningState; any other stored value leaves both as they were.
                SetValue(xStateMachine, value);
                btnStart.Dispatcher.Invoke(new Action(() =>
                {
                    switch (MState)
                    {
                        case ManualStateMachine.IDLE:
                            // RunningState is the copy that btnStart_Click tests. It follows
                            // MState only in these two cases, and the connection handler can
                            // override it with Error.
                            RunningState = ManualStateMachine.IDLE;
                            btnStart.SetResourceReference(ContentControl.ContentProperty,"W0510");
                            btnStart.IsEnabled = true;
                            btnStart.Foreground = new SolidColorBrush(Colors.White);
                            btnStart.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(230, 146, 4));
                            break;
                        case ManualStateMachine.RUNNING:
                            btnStart.SetResourceReference(ContentControl.ContentProperty, "W0512");
                            RunningState = ManualStateMachine.RUNNING;
                            btnStart.IsEnabled = true;
                            btnStart.Foreground = new SolidColorBrush(Colors.Black);
                            btnStart.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(102, 204, 0));
                            break;
                    }
                }));
            }
        }
        /// <summary>
        /// The default is IDLE. The change callback sends values stored directly through SetValue,
        /// for example by a binding, which bypasses the CLR setter, back through the MState setter
        /// so the button is refreshed. The nested SetValue stores the same value, so WPF raises no
        /// second change callback.
        /// </summary>
        public static readonly DependencyProperty xStateMachine = DependencyProperty.Register("MState", typeof(ManualStateMachine), typeof(ManualAutoScale), new PropertyMetadata(ManualStateMachine.IDLE, (p, args) =>
        {
            ManualAutoScale mas = (ManualAutoScale)p;
            mas.MState = (ManualStateMachine)args.NewValue;
        }));
        /// <summary>
        /// Starts at Error, so the start button does nothing until ConnectionComplete reports a
        /// connection and copies MState into this field.
        /// </summary>
        public ManualStateMachine RunningState = ManualStateMachine.Error;

        /// <summary>
        /// 称斗号
        /// </summary>
        public string BucketNo
        {
            get { return (string)GetValue(xBucketNo); }
            set { SetValue(xBucketNo, value); }
        }
        public static readonly DependencyProperty xBucketNo = DependencyProperty.Register("BucketNo", typeof(string), typeof(ManualAutoScale));

        /// <summary>
        /// Chosen from the polled BucketOpen point: the text "1" shows UnLockImage, and any other
        /// value shows LockImage. The constructor creates both images again.
        /// </summary>
        private BitmapImage LockImage = new BitmapImage(new Uri("../../Images/Lock.png", UriKind.Relative));
        private BitmapImage UnLockImage = new BitmapImage(new Uri("../../Images/Unlock.png", UriKind.Relative));

        /// <summary>
        /// Brushes for the three schedule slots by OrderState. "1" uses OrderState1, "2" uses
        /// OrderState2, and anything else uses OrderState3. The first two use the same RGB values
        /// as the IDLE and RUNNING button states.
        /// </summary>
        private SolidColorBrush OrderState1 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(230, 146, 4));
        private SolidColorBrush OrderState2 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(102, 204, 0));
        private SolidColorBrush OrderState3 = new SolidColorBrush(System.Windows.Media.Colors.Black);

        /// <summary>
        /// 料斗类型
        /// </summary>
        public string BlankingCategory
        {
            get { return (string)GetValue(xBlankingCategory); }
            set { SetValue(xBlankingCategory, value); }
        }
        public static readonly DependencyProperty xBlankingCategory = DependencyProperty.Register("BlankingCategory", typeof(string), typeof(ManualAutoScale));

        /// <summary>
        /// 物料
        /// </summary>
        public string MaterialNo
        {
            get { return (string)GetValue(xMaterialNo); }
            set { SetValue(xMaterialNo, value); }
        }
        public static readonly DependencyProperty xMaterialNo = DependencyProperty.Register("MaterialNo", typeof(string), typeof(ManualAutoScale));

        /// <summary>
        /// 视图参数
        /// </summary>
        public ManualAutoScaleAttribute manualAutoScaleAttribute = new ManualAutoScaleAttribute();
        /// <summary>
        /// Each command has its own protocol object so it can carry its own completion handler. The
        /// four download objects share FpDownLoad_WriteSeriesDataComplete and are told apart only
        /// by the address in the reply.
        /// </summary>
        private FatekProtocol FpDownLoadSetValue;
        private FatekProtocol FpDownLoadBatch;
        private FatekProtocol FpDownLoadStartBatch;
        private FatekProtocol FpDownLoadCurrentBatch;
        private FatekProtocol FpGetWeighing;
        private FatekProtocol FpReceiveON;
        private FatekProtocol FpReceiveOFF;
        private FatekProtocol FpRealTimeValue;
        private FatekProtocol FpPCReadyON;
        private FatekProtocol FpPCReadyOFF;
        /// <summary>
        /// Machine key used to filter work orders, batch events and log files. It is embedded in
        /// the channel string "SS.0"+MachineID, and Insert parses it as an integer.
        /// </summary>
        private string MachineID = "-1";

        private bool _PCReady = true;
        /// <summary>
        /// Mirrors the polled Ready point. The setter stores only changes and takes no other
        /// action.
        /// </summary>
        public bool PCReady
        {
            set
            {
                if (_PCReady != value)
                {
                    _PCReady = value;
                    if (value)
                    {
                    }
                    else
                    {
                    }
                }
            }
            get { return _PCReady;}
        }

        private bool _Upload = false;
        /// <summary>
        /// Acts only on edges, because the poller assigns the same value every second. A rising
        /// edge logs and reads the weight, but only while a work order number is loaded. A falling
        /// edge clears Receive and then Ready. Each of these calls blocks the polling callback
        /// thread for up to 3 seconds per attempt, and the Ready OFF acknowledgement goes on to
        /// NextMetering.
        /// </summary>
        public bool Upload{
            set{
                if (_Upload != value) {
                    _Upload = value;
                    if (value)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(MachineID + " 开始获取称量数据");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.称量机配方时上传数据, MachineID);

                        // With no work order number loaded, the rising edge is only logged, so no
                        // record is written and Receive ON is not sent for that upload.
                        if (workOrderModel.WorkOrderNo != null && workOrderModel.WorkOrderNo != "")
                        {
                            GetWeighing();
                        }
                    }
                    else {
                        ReceiveOFF();
                        PCReadyOFF();
                    }
                }
            }
        }
        private bool _PLCRun = false;
        /// <summary>
        /// Stores the polled PLCRun point on change; nothing else in this class reads it.
        /// </summary>
        public bool PLCRun {
            set {
                if (_PLCRun != value) {
                    _PLCRun = value;
                }
            }
        }
        private bool _PLCMetering = false;
        /// <summary>
        /// Recolours the bucket number border on each change, using the RUNNING button colour while
        /// metering and the IDLE colour otherwise. The brush is created on the border's dispatcher
        /// because the poller calls this from a worker thread.
        /// </summary>
        public bool PLCMetering
        {
            set {
                if (_PLCMetering != value) {
                    _PLCMetering = value;
                    bdBucketNo.Dispatcher.Invoke(new Action(() => {
                        if (value)
                        {
                            bdBucketNo.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(102, 204, 0));
                        }
                        else
                        {
                            bdBucketNo.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(230, 146, 4));
                        }
                    }));
                    
                }
            }
            get { return _PLCMetering; }
        }
        private bool _PLCEmptyBucket = false;
        public bool PLCEmptyBucket { 
            set {
                if (_PLCEmptyBucket != value)
                {
                    _PLCEmptyBucket = value;
                    if (value)
                    {
                    }
                    else
                    {
                    }
                }
            }
        }
        private bool _UnComputer = false;
        /// <summary>
        /// Logged on the rising edge only. While this or AutoManual is true, btnStart_Click ignores
        /// clicks.
        /// </summary>
        public bool UnComputer { 
            set {
                if (_UnComputer != value) {
                    _UnComputer = value;
                    if (value) {
                        arrLog = new ArrayList();
                        arrLog.Add("由电脑端切成人机端");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.称量机配方时上传数据, MachineID);
                    }
                    else
                    {
                    }
                }
            }
            get { return _UnComputer; }
            
        }

        private bool _AutoManual = false;
        /// <summary>
        /// Like UnComputer, this is logged on the rising edge and blocks btnStart_Click while it is
        /// true.
        /// </summary>
        public bool AutoManual
        {
            set
            {
                if (_AutoManual != value)
                {
                    _AutoManual = value;
                    
                    if (value)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("由自动切为手动");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.称量机配方时上传数据, MachineID);
                    }
                    else
                    {
                    }
                }
            }

            get { return _AutoManual; }
        }

        /// <summary>
        /// Holds one entry per SetValue, Batch or StartBatch address written by DownLoadFormula.
        /// The acknowledgement handler marks the entries, and the list object is also the lock that
        /// guards both the list and isFormula.
        /// </summary>
        private List<FormulaSetComplete> listFormula = new List<FormulaSetComplete>();
        /// <summary>
        /// The loaded work order. It is bound to the batch and set-value text blocks, and PLC
        /// callbacks, background workers and button handlers all read and change it in place.
        /// </summary>
        public WorkOrderModel workOrderModel = new WorkOrderModel();
        private AutoScale.BLL.Manual.B_WorkOrder b_workOrder = new AutoScale.BLL.Manual.B_WorkOrder();
        /// <summary>
        /// Two B_WeighingRecord classes from different namespaces: bWeighingRecord stores records
        /// and material stock, while b_WeighingRecord only supplies MES barcodes in
        /// AddWeighingRecord.
        /// </summary>
        private AutoScale.BLL.Manual.B_WeighingRecord bWeighingRecord = new AutoScale.BLL.Manual.B_WeighingRecord();
        private AutoScale.BLL.Forms.B_WeighingRecord b_WeighingRecord = new AutoScale.BLL.Forms.B_WeighingRecord();

        private AutoScale.BLL.Forms.B_ManualScale b_ManualScale = new AutoScale.BLL.Forms.B_ManualScale();

        /// <summary>
        /// Each flag is cleared just before its PLC command is sent and set by that command's
        /// completion handler, and the sending method polls it for 3 seconds. They start true so no
        /// command appears pending.
        /// </summary>
        private bool isFormula = true;
        private bool isWeighingComplete = true;
        private bool PCReceiveON = true;
        private bool PCReceiveOFF = true;
        private bool isPCReadyON = true;
        private bool isPCReadyOFF = true;
        /// <summary>
        /// Raised on a background worker after a batch record is saved, carrying the record's work
        /// order number and the batch that was weighed.
        /// </summary>
        public delegate void BatchCompleteEventArgs(string WorkOrderNo, int Batch);
        public event BatchCompleteEventArgs BatchComplete;
        ManualAutoScaleState manualAutoScaleState;
        #endregion

        #region 构造方法
        /// <summary>
        /// Builds only the visual tree. No device service, protocol objects or polling are set up,
        /// so any method that needs them ends in a logged exception.
        /// </summary>
        public ManualAutoScale()
        {
            InitializeComponent();
        }
        public ManualAutoScale(ManualAutoScaleParameter manualAutoScaleParameter, ManualAutoScaleState manualAutoScaleState)
        {
            RunningState = ManualStateMachine.Error;
            LockImage = new BitmapImage(new Uri("../../Images/Lock.png", UriKind.Relative));
            UnLockImage = new BitmapImage(new Uri("../../Images/Unlock.png", UriKind.Relative));
            OrderState1 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(230, 146, 4));
            OrderState2 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(102, 204, 0));
            OrderState3 = new SolidColorBrush(System.Windows.Media.Colors.Black);
            manualAutoScaleAttribute = new ManualAutoScaleAttribute();
            MachineID = "-1";
            _PCReady = true;
            _Upload = false;
            _PLCRun = false;
            _PLCMetering = false;
            _PLCEmptyBucket = false;
            _UnComputer = false;
            _AutoManual = false;
            listFormula = new List<FormulaSetComplete>();
            workOrderModel = new WorkOrderModel();
            b_workOrder = new AutoScale.BLL.Manual.B_WorkOrder();
            bWeighingRecord = new AutoScale.BLL.Manual.B_WeighingRecord();
            b_WeighingRecord = new AutoScale.BLL.Forms.B_WeighingRecord();
            b_ManualScale = new AutoScale.BLL.Forms.B_ManualScale();
            isFormula = true;
            isWeighingComplete = true;
            PCReceiveON = true;
            PCReceiveOFF = true;
            isPCReadyON = true;
            isPCReadyOFF = true;

            InitializeComponent();
            // MachineID is set before anything below that filters by it, including the background
            // task started at the end of the constructor.
            MachineID = manualAutoScaleParameter.MachineID;

            // Looks up the PLC connection by name. When none matches, deviceService is null, and
            // every PLC method then throws and logs instead of communicating.
            deviceService = LoadDeviceXml.listDeviceServices.Where(N => N.Name == manualAutoScaleParameter.deviceServiceName).FirstOrDefault();
            printService = LoadDeviceXml.printBarcodes.Where(sn => sn.StationName == manualAutoScaleParameter.deviceServiceName).FirstOrDefault();
            this.manualAutoScaleState = manualAutoScaleState;
            if (this.manualAutoScaleState != null)
            {
                // A null state object is allowed. In that case no connection event arrives, and
                // RunningState stays Error, so Start never acts.
                this.manualAutoScaleState.ConnectionComplete += new ManualAutoScaleState.StateCompleteEventArgs(manualAutoScaleState_ConnectionComplete);
                this.manualAutoScaleState.BucketLockComplete += new ManualAutoScaleState.StateCompleteEventArgs(manualAutoScaleState_BucketLockComplete);
            }
            // Each protocol object gets its completion handler before any command is sent, so
            // every reply reaches a handler.
            FpDownLoadSetValue = new FatekProtocol();
            FpDownLoadSetValue.WriteSeriesDataComplete += new PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
            FpDownLoadBatch = new FatekProtocol();
            FpDownLoadBatch.WriteSeriesDataComplete += new PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
            FpDownLoadStartBatch = new FatekProtocol();
            FpDownLoadStartBatch.WriteSeriesDataComplete += new PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
            FpDownLoadCurrentBatch = new FatekProtocol();
            FpDownLoadCurrentBatch.WriteSeriesDataComplete += new PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
            FpGetWeighing = new FatekProtocol();
            FpGetWeighing.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpGetWeighing_ReadSeriesDataComplete);
            FpReceiveON = new FatekProtocol();
            FpReceiveON.WriteSeriesDataComplete += new PLCRespondHandler(FpReceiveON_WriteSeriesDataComplete);
            FpReceiveOFF = new FatekProtocol();
            FpReceiveOFF.WriteSeriesDataComplete += new PLCRespondHandler(FpReceiveOFF_WriteSeriesDataComplete);
            FpRealTimeValue = new FatekProtocol();
            FpRealTimeValue.ReadMixedDataComplete += new PLCRespondHandler(FpRealTimeValue_ReadMixedDataComplete);
            FpPCReadyON = new FatekProtocol();
            FpPCReadyON.WriteSeriesDataComplete += new PLCRespondHandler(FpPCReadyON_WriteSeriesDataComplete);
            FpPCReadyOFF = new FatekProtocol();
            FpPCReadyOFF.WriteSeriesDataComplete += new PLCRespondHandler(FpPCReadyOFF_WriteSeriesDataComplete);
            
            // The station display fields bind to manualAutoScaleAttribute, while the batch numbers
            // and set value bind to workOrderModel. GetWorkOrder refills workOrderModel in place
            // rather than replacing it, which keeps these bindings attached.
            tbMaterialNo.DataContext = manualAutoScaleAttribute;
            tbMaterialStock.DataContext = manualAutoScaleAttribute;
            tbRealtimeValue.DataContext = manualAutoScaleAttribute;
            workorderGrid.DataContext = manualAutoScaleAttribute;
            BucketLock.DataContext = manualAutoScaleAttribute;

            tbCurrentBatch.DataContext = workOrderModel;
            tbTotalBatch.DataContext = workOrderModel;
            tbFormulaNo.DataContext = workOrderModel;
            tbSettingValue.DataContext = workOrderModel;
            // Batch-count changes raised elsewhere reach UpdateWorkOrderBatch, which ignores any
            // that carry another machine ID.
            AutoScale.Business.Common.SystemClass.RealTimeValue.UpdateWorkOrderBatchSWS += new AutoScale.Business.Common.SystemClass.RealTimeValue.UpdateWorkOrderBatchSWSEventArgs(UpdateWorkOrderBatch);
            // Runs off the UI thread. RealTimeValue only starts its own polling loop and returns,
            // and then the first stock reading and the 20-second schedule refresh are started.
            Task tRealTimeValue = new Task(() => {
                RealTimeValue();
                GetMaterialStock();
                RefreshWorkOrderSchedule();
            });
            tRealTimeValue.Start();
            
        }
        #endregion

        #region 方法
        /// <summary>
        /// 实时数据读取
        /// </summary>
        private void RealTimeValue()
        {
            try
            {
                // The group's addresses are joined with commas and split again for every read, so
                // devices at A1 and A2 give "A1,A2" and then {"A1","A2"}. A missing group throws
                // here, is logged, and no polling starts.
                var group = deviceService.listGroups.Where(g => g.Name == "RealTimeValue").FirstOrDefault();
                string strReadTime = "";
                foreach (var device in group.listDevices)
                {
                    strReadTime += strReadTime == "" ? device.IO_Address : "," + device.IO_Address;
                }
                Task tReadTime = new Task(()=> {
                    // Polls once per second with no stop condition. The surrounding try covers
                    // only building the address list and starting the task, not this loop body.
                    while (true)
                    {
                         FpRealTimeValue.ReadMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.双寄存区读,strReadTime.Split(','));
                         System.Threading.Thread.Sleep(1000);
                    }
                    
                }) ;
                tReadTime.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }
        /// <summary>
        /// 实时数据返回
        /// </summary>
        /// <param name="pointValue"></param>
        void FpRealTimeValue_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Each configured device is matched to the reply key equal to its address, and the
                // inner break stops at the first match. Reply keys with no device are ignored. A
                // point counts as on only when its text is exactly "1".
                var group = deviceService.listGroups.Where(g => g.Name == "RealTimeValue").FirstOrDefault();
                if (group != null)
                {
                    foreach (var device in group.listDevices)
                    {
                        foreach (var point in pointValue.Keys)
                        {
                            if (device.IO_Address == point)
                            {
                                // Boolean points are assigned through the edge-detecting setters,
                                // so repeated readings of the same value cause no further action.
                                switch (device.Title)
                                {
                                    case "UnComputer":
                                        UnComputer = pointValue[point].ToString() == "1" ? true : false;
                                        break;
                                    case "AutoManual":
                                        AutoManual = pointValue[point].ToString() == "1" ? true : false;
                                        break;
                                    case "Ready":
                                        PCReady = pointValue[point].ToString() == "1" ? true : false;
                                        break;
                                    case "BucketOpen":
                                        manualAutoScaleAttribute.BucketLock = pointValue[point].ToString() == "1" ? UnLockImage : LockImage;
                                        manualAutoScaleAttribute.BucketIsLock = pointValue[point].ToString() == "1" ? true : false;
                                        break;
                                    case "Upload":
                                        Upload = pointValue[point].ToString() == "1" ? true : false;
                                        break;
                                    case "PLCRun":
                                        PLCRun = pointValue[point].ToString() == "1" ? true : false;
                                        break;
                                    case "Metering":
                                        // Stored twice. The control's own property recolours the
                                        // bucket border, and the attribute copy is what Stop and
                                        // Insert test to decide whether to end the order now or
                                        // after the current batch.
                                        PLCMetering = pointValue[point].ToString() == "1" ? true : false;
                                        manualAutoScaleAttribute.PLCMetering = pointValue[point].ToString() == "1" ? true : false;
                                        break;
                                    case "EmptyBucket":
                                        PLCEmptyBucket = pointValue[point].ToString() == "1" ? true : false;
                                        break;
                                    case "RealScaleValue":
                                        // Scaled by one decimal place: if Convert16To10 gives
                                        // 1234, the displayed text is 123.4. A value that fails to
                                        // parse throws and skips the rest of this reply.
                                        manualAutoScaleAttribute.RealScaleValue = (decimal.Parse(Function.GetIns().Convert16To10(pointValue[point]).ToString()) / 10).ToString();
                                        break;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }

        /// <summary>
        /// PLC批次下载
        /// </summary>
        private void DownLoadFormula()
        {
            try
            {
                // The list is rebuilt under the lock so the acknowledgement handler never marks
                // entries in a half-built list. isFormula is cleared first so the wait below
                // treats this download as pending.
                lock (listFormula)
                {
                isFormula = false;
                listFormula.Clear();
             
                //批次下载
                var group = deviceService.listGroups.Where(n => n.Name == "Formula").FirstOrDefault();
                // Every address is listed before the first write is sent: the protocol answers on
                // the sending thread, so an acknowledgement arrives before the next write starts.
                foreach (var device in group.listDevices.Where(d => d.Title == "SetValue" || d.Title == "Batch" || d.Title == "StartBatch"))
                {
                    listFormula.Add(new FormulaSetComplete()
                    {
                        IO_Address = device.IO_Address,
                        isSetComplete = false
                    });
                }
                foreach (var device in group.listDevices)
                {

                    switch (device.Title)
                    {
                        case ("SetValue"):
                            // SetValue is multiplied by 10 and floored before conversion at width
                            // 8, so a set value of 250.0 (0.25 in the database, see GetWorkOrder)
                            // is sent as 2500. A product outside int range makes int.Parse throw,
                            // which is logged and ends the download.
                            FpDownLoadSetValue.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port),
                                               deviceService.StationNo, CommandCode.连续功能码写入,
                                                device.IO_Address, new string[] { Function.GetIns().Convert10To16(int.Parse(Math.Floor(workOrderModel.SetValue * 10).ToString()), 8) });
                            arrLog = new ArrayList();
                            arrLog.Add(MachineID + "  " + device.IO_Address + "  " + "值" + workOrderModel.SetValue + "   Send");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.手动称量PLC交互信息, MachineID);
                            break;
                        case ("Batch"):
                            // The Batch and StartBatch addresses are both written with the
                            // constant 1 at width 4. The workOrderModel values appear only in the
                            // log lines.
                            FpDownLoadBatch.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port),
                                               deviceService.StationNo, CommandCode.连续功能码写入,
                                                device.IO_Address, new string[] {Function.GetIns().Convert10To16(1, 4)});
                            arrLog = new ArrayList();
                            arrLog.Add(MachineID + "  " + device.IO_Address + "  " + "值" + workOrderModel.Batch + " 写入的是1  Send");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.手动称量PLC交互信息, MachineID);
                            break;
                        case ("StartBatch"):
                            FpDownLoadStartBatch.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port),
                                               deviceService.StationNo, CommandCode.连续功能码写入,
                                                device.IO_Address, new string[] { Function.GetIns().Convert10To16(1, 4) });
                            arrLog = new ArrayList();
                            arrLog.Add(MachineID + "  " + device.IO_Address + "  " + "值" + workOrderModel.StartBatch + "   Send");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.手动称量PLC交互信息, MachineID);
                            break;
                    }

                }
                

                }

                //等待批次返回结果
                using (Task task = new Task(new Action(() =>
                {
                    // Waits about 3 seconds, checking 30 times at 100 ms intervals. Task.Wait
                    // blocks the caller, which is the UI thread when the download is started from
                    // btnStart_Click.
                    int count = 0;
                    //发送指令的超时时间为3秒
                    while (count * 100 < 3000)
                    {
                        //如果通讯成功则返回
                        if (isFormula)
                        {
                            return;
                        }
                        System.Threading.Thread.Sleep(100);
                        count++;
                    }
                })))
                {
                    task.Start();
                    task.Wait();
                }


                // On timeout, the whole download runs again on a BackgroundWorker, which clears
                // the list and resends all three writes. This repeats for as long as the
                // acknowledgements do not complete the set.
                if (!isFormula)
                {
                    using (BackgroundWorker b = new BackgroundWorker())
                    {
                        b.DoWork += new DoWorkEventHandler((send, args) =>
                        {
                            DownLoadFormula();
                        });
                        b.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                            delegate(object send, RunWorkerCompletedEventArgs args)
                            {
                                b.Dispose();
                            });
                        b.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }

        /// <summary>
        /// 批次设置完成后，判断是否设置成功
        /// </summary>
        /// <param name="pointValue"></param>
        private void FpDownLoad_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                arrLog = new ArrayList();
                foreach (string str in pointValue.Keys)
                {
                    arrLog.Add(MachineID + "  " + str + " " + pointValue[str]);
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.手动称量PLC交互信息, MachineID);

                bool allSet;
                lock (listFormula)
                {
                // The reply is matched by its first key only, so an acknowledgement for address A1
                // marks the A1 entry. A reply for an address not in the list changes nothing but
                // still reaches the all-set check.
                var f = listFormula.Where(ia => ia.IO_Address == pointValue.Keys.First()).FirstOrDefault();
                if (f != null)
                {
                    f.isSetComplete = true;
                }

                // allSet is computed under the lock, but PCReadyON runs outside it because that
                // method blocks up to 3 seconds per attempt. Every acknowledgement that finds no
                // unmarked entry calls PCReadyON, so a repeated acknowledgement writes Ready
                // again.
                allSet = listFormula.Where(iw => iw.isSetComplete == false).Count() == 0;
                if (allSet)
                {
                    isFormula = true;
                }
                }
                if (allSet)
                {
                    arrLog = new ArrayList();
                    arrLog.Add(MachineID + " 配方写入成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.称量机配方时上传数据, MachineID);
                    PCReadyON();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }
        /// <summary>
        /// 称量值
        /// </summary>
        private void GetWeighing()
        {
            try
            {
                isWeighingComplete = false;
                // Reads one word from the ActualValue point of the GetWeighing group. A missing
                // group or device throws here, is logged, and leaves isWeighingComplete false with
                // no retry started.
                AutoScale.Business.Common.SystemClass.Device device = deviceService.listGroups.Where(g => g.Name == "GetWeighing").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "ActualValue").FirstOrDefault();
                FpGetWeighing.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port),
                                          deviceService.StationNo, CommandCode.连续功能码读出,
                                           device.IO_Address, 1);


                using (Task task = new Task(new Action(() =>
                {
                    int count = 0;
                    //发送指令的超时时间为3秒
                    while (count * 100 < 3000)
                    {
                        //如果通讯成功则返回
                        if (isWeighingComplete)
                        {
                            return;
                        }
                        System.Threading.Thread.Sleep(100);
                        count++;
                    }
                })))
                {
                    task.Start();
                    task.Wait();
                }


                // On timeout, the read is sent again from a BackgroundWorker, and this repeats
                // until a reply sets the flag.
                if (!isWeighingComplete)
                {
                    using (BackgroundWorker b = new BackgroundWorker())
                    {
                        b.DoWork += new DoWorkEventHandler((send, args) =>
                        {
                            GetWeighing();
                        });
                        b.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                            delegate(object send, RunWorkerCompletedEventArgs args)
                            {
                                b.Dispose();
                            });
                        b.RunWorkerAsync();
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }

        private void FpGetWeighing_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)  
        {
            try
            {
                // Set first, so GetWeighing's wait ends even if building the record below fails.
                isWeighingComplete = true;
                WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                weighingRecordModel.WorkOrderNo = workOrderModel.WorkOrderNo;
                // With MachineID "3", the channel is "SS.03". GetMaterialStock queries stock with
                // the same string.
                weighingRecordModel.ChannelNo = "SS.0"+MachineID;
                weighingRecordModel.MaterialNo = workOrderModel.MaterialNo;
                weighingRecordModel.MaterialName = workOrderModel.MaterialName;
                // The batch number is CurrentBatch as it stands when the reply arrives.
                // NextMetering advances it only after the Ready OFF acknowledgement, so it still
                // names the batch just weighed.
                weighingRecordModel.Batch = workOrderModel.CurrentBatch;
                // The first reply value is divided by 10000, which reverses the download scaling,
                // so 2500 becomes 0.25.
                weighingRecordModel.WeighingValue = decimal.Parse(Function.GetIns().Convert16To10(pointValue[pointValue.Keys.FirstOrDefault()]).ToString()) / 10000;
                // Starts the save chain and returns at once, so the log lines below are written
                // before any record is stored.
                AddBarcode(weighingRecordModel);
                arrLog = new ArrayList();
                arrLog.Add("数据上传成功");
                arrLog.Add("获取成功信号 ON");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.称量机配方时上传数据, MachineID);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }

        /// <summary>
        /// 报告数据ON
        /// </summary>
        private void ReceiveON()
        {
            try
            {
                // Writes 1 as a single point to the PCReceive point of the Interaction group.
                // WorkOrderBatchComplete calls this once per saved batch.
                PCReceiveON = false;
                AutoScale.Business.Common.SystemClass.Device device = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "PCReceive").FirstOrDefault();
                FpReceiveON.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port),
                                          deviceService.StationNo, CommandCode.连续单点写入,
                                           device.IO_Address, new string[] { "1" });

                using (Task task = new Task(new Action(() =>
                {
                    int count = 0;
                    //发送指令的超时时间为3秒
                    while (count * 100 < 3000)
                    {
                        //如果通讯成功则返回
                        if (PCReceiveON)
                        {
                            return;
                        }
                        System.Threading.Thread.Sleep(100);
                        count++;
                    }
                })))
                {
                    task.Start();
                    task.Wait();
                }


                // A timed-out write is retried from a BackgroundWorker until the acknowledgement
                // sets PCReceiveON.
                if (!PCReceiveON)
                {
                    using (BackgroundWorker b = new BackgroundWorker())
                    {
                        b.DoWork += new DoWorkEventHandler((send, args) =>
                        {
                            ReceiveON();
                        });
                        b.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                            delegate(object send, RunWorkerCompletedEventArgs args)
                            {
                                b.Dispose();
                            });
                        b.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }

        private void FpReceiveON_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                PCReceiveON = true;
                arrLog = new ArrayList();
                arrLog.Add("PC 数据接收成功 ON Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.称量机配方时上传数据, MachineID);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }

        /// <summary>
        /// 报告数据OFF
        /// </summary>
        private void ReceiveOFF()
        {
            try
            {
                // Writes 0 to the same PCReceive point. It is used on the falling Upload edge and
                // by Reset, Stop and Insert.
                PCReceiveOFF = false;
                AutoScale.Business.Common.SystemClass.Device device = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "PCReceive").FirstOrDefault();
                FpReceiveOFF.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port),
                                          deviceService.StationNo, CommandCode.连续单点写入,
                                           device.IO_Address, new string[] { "0" });


                using (Task task = new Task(new Action(() =>
                {
                    int count = 0;
                    //发送指令的超时时间为3秒
                    while (count * 100 < 3000)
                    {
                        //如果通讯成功则返回
                        if (PCReceiveOFF)
                        {
                            return;
                        }
                        System.Threading.Thread.Sleep(100);
                        count++;
                    }
                })))
                {
                    task.Start();
                    task.Wait();
                }


                if (!PCReceiveOFF)
                {
                    using (BackgroundWorker b = new BackgroundWorker())
                    {
                        b.DoWork += new DoWorkEventHandler((send, args) =>
                        {
                            ReceiveOFF();
                        });
                        b.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                            delegate(object send, RunWorkerCompletedEventArgs args)
                            {
                                b.Dispose();
                            });
                        b.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }

        private void FpReceiveOFF_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 数据接收成功 OFF Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.称量机配方时上传数据, MachineID);
                PCReceiveOFF = true;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }

       
        /// <summary>
        /// 数据上传完成，信号ON
        /// </summary>

        private void PCReadyON()
        {
            try
            {
                // Writes 1 to the Interaction group's Ready point once every formula write is
                // acknowledged. The polled "Ready" title in the RealTimeValue group feeds PCReady
                // separately.
                isPCReadyON = false;
                AutoScale.Business.Common.SystemClass.Device device = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "Ready").FirstOrDefault();
                FpPCReadyON.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port),
                                          deviceService.StationNo, CommandCode.连续单点写入,
                                           device.IO_Address, new string[] { "1" });
                using (Task task = new Task(new Action(() =>
                {
                    int count = 0;
                    //发送指令的超时时间为3秒
                    while (count * 100 < 3000)
                    {
                        //如果通讯成功则返回
                        if (isPCReadyON)
                        {
                            return;
                        }
                        System.Threading.Thread.Sleep(100);
                        count++;
                    }
                })))
                {
                    task.Start();
                    task.Wait();
                }

                if (!isPCReadyON)
                {
                    using (BackgroundWorker b = new BackgroundWorker())
                    {
                        b.DoWork += new DoWorkEventHandler((send, args) =>
                        {
                            PCReadyON();
                        });
                        b.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                            delegate(object send, RunWorkerCompletedEventArgs args)
                            {
                                b.Dispose();
                            });
                        b.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }

        private void FpPCReadyON_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                isPCReadyON = true;
                arrLog = new ArrayList();
                arrLog.Add("PC Ready ON  complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.称量机配方时上传数据, MachineID);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }

        /// <summary>
        /// 数据上传完成，信号OFF
        /// </summary>
        private void PCReadyOFF()
        {
            try
            {
                // Writes 0 to the same Ready point, with the same 3-second wait and background
                // retry. Its acknowledgement drives NextMetering.
                isPCReadyOFF = false;
                AutoScale.Business.Common.SystemClass.Device device = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "Ready").FirstOrDefault();
                FpPCReadyOFF.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port),
                                          deviceService.StationNo, CommandCode.连续单点写入,
                                           device.IO_Address, new string[] { "0" });

                using (Task task = new Task(new Action(() =>
                {
                    int count = 0;
                    //发送指令的超时时间为3秒
                    while (count * 100 < 3000)
                    {
                        //如果通讯成功则返回
                        if (isPCReadyOFF)
                        {
                            return;
                        }
                        System.Threading.Thread.Sleep(100);
                        count++;
                    }
                })))
                {
                    task.Start();
                    task.Wait();
                }

                if (!isPCReadyOFF)
                {
                    using (BackgroundWorker b = new BackgroundWorker())
                    {
                        b.DoWork += new DoWorkEventHandler((send, args) =>
                        {
                            PCReadyOFF();
                        });
                        b.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                            delegate(object send, RunWorkerCompletedEventArgs args)
                            {
                                b.Dispose();
                            });
                        b.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }

        private void FpPCReadyOFF_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Completing Ready OFF advances the run. NextMetering is called after every
                // acknowledged Ready OFF, including those sent by Reset, Stop and Insert.
                isPCReadyOFF = true;
                arrLog = new ArrayList();
                arrLog.Add("PC Ready OFF  complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.称量机配方时上传数据, MachineID);
                arrLog = new ArrayList();
                arrLog.Add("执行下一次计量判断");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.称量机配方时上传数据, MachineID);
                NextMetering();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }

        private void NextMetering()
        {
            try
            {
                // Batch is the total and CurrentBatch the batch just weighed. With Batch 3 and
                // CurrentBatch 2, CurrentBatch becomes 3 and the formula is downloaded again.
                // After batch 3, the test 3 > 3 fails and the order closes with state 3. A
                // workOrderEnd flag set by Stop or Insert closes the order early, with state 3 if
                // isComplete is true and 1 otherwise.
                if (workOrderModel.Batch > workOrderModel.CurrentBatch)
                {
                    if (workOrderModel.workOrderEnd)
                    {
                        if (workOrderModel.isComplete)
                        {
                            UpdateWorkOrderState(workOrderModel.WorkOrderNo, 3);
                        }
                        else {
                            UpdateWorkOrderState(workOrderModel.WorkOrderNo, 1);
                        }
                        workOrderModel.Dispose();
                        // MState is set through the dispatcher because this can run off the UI
                        // thread. Setting IDLE also sets RunningState, so Start accepts the next
                        // order.
                        btnStart.Dispatcher.Invoke(new Action(()=> {
                            MState = ManualStateMachine.IDLE;
                        }));
                    }
                    else {
                        // Incrementing before DownLoadFormula means the next weighing reply
                        // records the new batch number.
                        workOrderModel.CurrentBatch += 1;
                        DownLoadFormula();
                    }
                }
                else
                {
                    UpdateWorkOrderState(workOrderModel.WorkOrderNo, 3);
                    workOrderModel.Dispose();
                    btnStart.Dispatcher.Invoke(new Action(()=> {
                        MState = ManualStateMachine.IDLE;
                    }));
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        
        }

        /// <summary>
        /// 添加数据到信息行（单层）
        /// </summary>
        /// <param name="weighingRecordModel"></param>
        private void AddBarcode(WeighingRecordModel weighingRecordModel)
        {
            try
            {
                // A two-stage chain. DoWork inserts the realtime record, then RunWorkerCompleted
                // starts the full record save and a stock refresh. A failed insert is only logged,
                // so the next stage still runs.
                using (BackgroundWorker b = new BackgroundWorker())
                {
                    b.DoWork += new DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            bWeighingRecord.AddRealTimeWeighingRecord(new List<WeighingRecordModel>() { weighingRecordModel });
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库);
                        }
                    });
                    b.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                        delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            AddWeighingRecord(weighingRecordModel);
                            GetMaterialStock();
                            b.Dispose();
                        });
                    b.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }

        /// <summary>
        /// 新增数据到数据表
        /// </summary>
        /// <param name="weighingRecordModel"></param>
        private void AddWeighingRecord(WeighingRecordModel weighingRecordModel)
        {
            try
            {
                using (BackgroundWorker b = new BackgroundWorker())
                {
                    b.DoWork += new DoWorkEventHandler((send, args) =>
                    {
                        WorkOrderCompletionBarcodeModel wcbm;
                        
                        try
                        {                           
                            // The completion record carries the weighed batch both as Batch and
                            // CurrentBatch, with the product and material taken from the loaded
                            // work order.
                            wcbm = new WorkOrderCompletionBarcodeModel();
                            wcbm.WorkOrderNo = workOrderModel.WorkOrderNo;
                            wcbm.Batch = weighingRecordModel.Batch;
                            wcbm.CurrentBatch = weighingRecordModel.Batch;
                            wcbm.ProductNo= workOrderModel.FormulaNo;
                            wcbm.MaterialNo = workOrderModel.MaterialNo;
                            wcbm.MaterialName = workOrderModel.MaterialName;
                            if (SysteSetting.MESExist)
                            {
                                // The fallback barcode is the work order number plus the batch
                                // padded to four digits, so "WO1" and batch 7 give "WO10007". With
                                // MES present, it is replaced by GetBarcode's result unless that
                                // call throws.
                                wcbm.Barcode = workOrderModel.WorkOrderNo + weighingRecordModel.Batch.ToString("0000"); ;
                                try
                                {
                                    wcbm.Barcode = b_WeighingRecord.GetBarcode(SysteSetting.BU_Code + SysteSetting.MachineID.ToString() + deviceService.Name, "AWS_" + SysteSetting.MachineID.ToString() + deviceService.Name);
                                }
                                catch (Exception ex)
                                {
                                    Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库);
                                }
                            }
                            else
                            {
                                wcbm.Barcode = workOrderModel.WorkOrderNo + weighingRecordModel.Batch.ToString("0000");
                            }
                                                        
                            wcbm.listWeighingRecordModels = new List<WeighingRecordModel>();
                            wcbm.listWeighingRecordModels.Add(weighingRecordModel);
                           
                            // The label is printed before the record is stored. DoWork catches its
                            // own exceptions, so RunWorkerCompleted and WorkOrderBatchComplete run
                            // whether or not the save succeeded.
                            PrintBarcode(wcbm);
                            bWeighingRecord.AddWeighingRecord(wcbm);
                            
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库);
                        }
                    });
                    b.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                        delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            // Continues the handshake: WorkOrderBatchComplete sends Receive ON and
                            // raises BatchComplete for this record.
                            WorkOrderBatchComplete(weighingRecordModel);
                            b.Dispose();
                        });
                    b.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }

        }

        /// <summary>
        /// 更新工单状态
        /// </summary>
        private void UpdateWorkOrderState(string WorkOrderNo, int state)
        {
            // Writes the given state number for one work order on a worker thread, then refreshes
            // the three schedule slots. This file writes 2 on start, 3 when an order finishes or
            // is stopped, and 1 when it is switched or ended incomplete.
            try
            {
                using (BackgroundWorker b = new BackgroundWorker())
                {
                    b.DoWork += new DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            b_workOrder.UpdateWorkOrderState(WorkOrderNo, state);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库);
                        }
                    });
                    b.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                        delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                           
                            GetWorkOrderSchedule();
                            b.Dispose();
                        });
                    b.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }

        /// <summary>
        /// 更新工单状态
        /// </summary>
        private void UpdateWorkOrderState()
        {
            // Passes only MachineID, so the update is keyed by machine rather than by a named
            // order. Only Reset uses this overload.
            try
            {
                using (BackgroundWorker b = new BackgroundWorker())
                {
                    b.DoWork += new DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            b_workOrder.UpdateWorkOrderState(MachineID);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库);
                        }
                    });
                    b.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                        delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            GetWorkOrderSchedule();
                            b.Dispose();
                        });
                    b.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }

        private void PrintBarcode(WorkOrderCompletionBarcodeModel wcbm)
        {
            try
            {
                // Does nothing when printing is off in settings or no print template matched this
                // station.
                if (!SysteSetting.PrintBarcode)return;
                if (printService != null)
                {

                    if (printService.printWords != null)
                    {

                        // Each label field's Content becomes its Text prefix followed by the value
                        // for its Key, and unknown keys keep their previous Content. The fields
                        // belong to the shared printService, so each print overwrites the previous
                        // one.
                        foreach (AutoScale.Business.Common.SystemClass.PrintBarcode.PrintWord pw in printService.printWords)
                        {
                            string key = pw.Text;
                            switch (pw.Key)
                            {
                                case "WorkCommand":
                                    pw.Content = key + wcbm.WorkOrderNo;
                                    break;
                                case "Batch":
                                    pw.Content = key + wcbm.CurrentBatch;
                                    break;
                                case "FormulaName":
                                    pw.Content = key + wcbm.ProductNo;
                                    break;
                                case "MaterialPackageWeight":
                                    // Prints the weight in grams, so a batch of 0.25 prints as
                                    // "250 g".
                                    pw.Content = key+((double)wcbm.listWeighingRecordModels.Sum(w=>w.WeighingValue) * 1000)+" g";
                                    break;
                                case "MachineName":
                                    pw.Content = key + MachineID;
                                    break;
                                case "WeighingTime":
                                    pw.Content = key + DateTime.Now.ToString();
                                    break;
                                case "MaterialNo":
                                    pw.Content = key + wcbm.MaterialNo;
                                    break;
                                case "MaterialName":
                                    pw.Content = key + wcbm.MaterialName;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    // Every barcode element on the label gets the same barcode text before the
                    // label is sent to the printer.
                    if (printService.printCodes != null)
                        printService.printCodes.ForEach(b =>
                                b.Code = wcbm.Barcode);

                    printService.TSCBarcodePrint();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }
        /// <summary>
        /// 获取物料库存
        /// </summary>
        public void GetMaterialStock()
        {
            try
            {
                using (BackgroundWorker b = new BackgroundWorker())
                {
                    b.DoWork += new DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            // Stock for this machine's channel, multiplied by 1000 for display. A
                            // database error is logged and leaves the previous value shown.
                            manualAutoScaleAttribute.MaterialStock = ((double)bWeighingRecord.GetMaterialStock("SS.0" + MachineID) * 1000)+ "";
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库);
                        }
                    });
                    b.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                        delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            b.Dispose();
                        });
                    b.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }

        /// <summary>
        /// 工单小批次保存完成
        /// </summary>
        /// <param name="weighingRecordModel"></param>
        private void WorkOrderBatchComplete(WeighingRecordModel weighingRecordModel)
        {
            try
            {
                // Receive ON is sent before subscribers are told, and it blocks this thread up to
                // 3 seconds per attempt. The event is then raised on a worker, and any subscriber
                // exception is logged.
                ReceiveON();
                if (BatchComplete != null)
                {
                    using (BackgroundWorker b = new BackgroundWorker())
                    {
                        b.DoWork += new DoWorkEventHandler((send, args) =>
                        {
                            try
                            {
                                BatchComplete(weighingRecordModel.WorkOrderNo, weighingRecordModel.Batch);
                            }
                            catch (Exception ex)
                            {
                                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
                            }
                        });
                        b.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                            delegate(object send, RunWorkerCompletedEventArgs args)
                            {
                                b.Dispose();
                            });
                        b.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }

        /// <summary>
        /// 获取工单信息
        /// </summary>
        private bool GetWorkOrder()
        {
            try
            {
                // The existing model is cleared in place, not replaced, so the bindings set in the
                // constructor stay attached.
                workOrderModel.Dispose();

                DataSet ds = b_workOrder.GetWorkOrder(MachineID);

                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row is used, because the break leaves the loop after the
                        // model is filled. StartBatch takes the stored CurrentBatch, so an order
                        // picked up part-way records the batch this run began from.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            workOrderModel.workOrderEnd = false;
                            workOrderModel.Batch = int.Parse(dr["Batch"].ToString());
			                workOrderModel.CurrentBatch = int.Parse(dr["CurrentBatch"].ToString());
			                workOrderModel.StartBatch = int.Parse(dr["CurrentBatch"].ToString());
	                        workOrderModel.MaterialNo = dr["MaterialNo"].ToString();
                            workOrderModel.MaterialName = dr["MaterialName"].ToString();
                            workOrderModel.FormulaNo = dr["ProductNo"].ToString();
                            // The set value is the database value times 1000, rounded to one
                            // decimal place: 0.25 becomes 250.0, and 0.12346 becomes 123.5.
                            workOrderModel.SetValue = Math.Round(decimal.Parse(dr["SetValue"].ToString()) * 1000, 1);
			                workOrderModel.WorkOrderNo = dr["WorkOrderNo"].ToString();
                            break;
                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库);
                return false;
            }

        }

        /// <summary>
        /// New totals are accepted only for this machine and the loaded order, and only when Batch
        /// is not below CurrentBatch. With total 5 and current 2, Batch 4 sets the total to 4 and
        /// takes isComplete from the caller. Batch 5 or 6 sets the total and forces isComplete to
        /// true. Batch 1 is ignored.
        /// </summary>
        public void UpdateWorkOrderBatch(string _MachineID,string WorkOrderNo, int Batch,bool isComplete)
        {
            try
            {
                if (_MachineID != MachineID) return;
                if (workOrderModel != null)
                {
                    if (WorkOrderNo == workOrderModel.WorkOrderNo)
                    {
                        if (workOrderModel.CurrentBatch <= Batch)
                        {
                            if (workOrderModel.Batch > Batch)
                            {
                                workOrderModel.isComplete = isComplete;
                            }
                            else
                            {
                                workOrderModel.isComplete = true;
                            }
                            workOrderModel.Batch = Batch;
                        }
                        else
                        {
                            return;
                        }
                        GetWorkOrderSchedule();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }
        /// <summary>
        /// 刷新工单信息
        /// </summary>
        private void RefreshWorkOrderSchedule()
        {
            // Refreshes the schedule every 20 seconds forever. Because DoWork never returns,
            // RunWorkerCompleted is never raised.
            try
            {
                using (BackgroundWorker b = new BackgroundWorker())
                {
                    b.DoWork += new DoWorkEventHandler((send, args) =>
                    {
                        while (true)
                        {
                            GetWorkOrderSchedule();
                            System.Threading.Thread.Sleep(20000);
                        }
                    });
                    b.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                        delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            b.Dispose();
                        });
                    b.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }
        /// <summary>
        /// 获取工单信息
        /// </summary>
        public void GetWorkOrderSchedule()
        {
            try
            {
                // Blanks the three slots, then fills them from the first three rows, ignoring any
                // extra rows. Slot colours are set only for filled rows, so a slot that becomes
                // empty keeps its last colour.
                DataSet ds = b_ManualScale.GetWorkOrderSchedule(MachineID);
                manualAutoScaleAttribute.WorkOrderNo_01 = "";
                manualAutoScaleAttribute.WorkBatch_01 = "";
                manualAutoScaleAttribute.WorkOrderNo_02 = "";
                manualAutoScaleAttribute.WorkBatch_02 = "";
                manualAutoScaleAttribute.WorkOrderNo_03 = "";
                manualAutoScaleAttribute.WorkBatch_03 = "";
                if(ds.Tables.Count>0)
                {
                    for(int i = 0;i<ds.Tables[0].Rows.Count;i++)
                    {
                        switch (i)
                        { 
                            case 0:
                                manualAutoScaleAttribute.WorkOrderNo_01 = ds.Tables[0].Rows[i]["WorkOrderNo"].ToString();
                                manualAutoScaleAttribute.WorkBatch_01 = ds.Tables[0].Rows[i]["BatchNum"].ToString();
                                if (ds.Tables[0].Rows[i]["OrderState"].ToString() == "1") {
                                    manualAutoScaleAttribute.WorkColor_01 = OrderState1;
                                }
                                else if (ds.Tables[0].Rows[i]["OrderState"].ToString() == "2")
                                {
                                    manualAutoScaleAttribute.WorkColor_01 = OrderState2;
                                }
                                else
                                {
                                    manualAutoScaleAttribute.WorkColor_01 = OrderState3;
                                }
                                break;
                            case 1:
                                manualAutoScaleAttribute.WorkOrderNo_02 = ds.Tables[0].Rows[i]["WorkOrderNo"].ToString();
                                manualAutoScaleAttribute.WorkBatch_02 = ds.Tables[0].Rows[i]["BatchNum"].ToString();
                                if (ds.Tables[0].Rows[i]["OrderState"].ToString() == "1")
                                {
                                    manualAutoScaleAttribute.WorkColor_02 = OrderState1;
                                }
                                else if (ds.Tables[0].Rows[i]["OrderState"].ToString() == "2")
                                {
                                    manualAutoScaleAttribute.WorkColor_02 = OrderState2;
                                }
                                else
                                {
                                    manualAutoScaleAttribute.WorkColor_02 = OrderState3;
                                }
                                break;
                            case 2:
                                manualAutoScaleAttribute.WorkOrderNo_03 = ds.Tables[0].Rows[i]["WorkOrderNo"].ToString();
                                manualAutoScaleAttribute.WorkBatch_03 = ds.Tables[0].Rows[i]["BatchNum"].ToString();
                                if (ds.Tables[0].Rows[i]["OrderState"].ToString() == "1")
                                {
                                    manualAutoScaleAttribute.WorkColor_03 = OrderState1;
                                }
                                else if (ds.Tables[0].Rows[i]["OrderState"].ToString() == "2")
                                {
                                    manualAutoScaleAttribute.WorkColor_03 = OrderState2;
                                }
                                else
                                {
                                    manualAutoScaleAttribute.WorkColor_03 = OrderState3;

                                }
                                break;
                        
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库);
            }
        }
        #endregion

        #region 按钮单击
        /// <summary>
        /// 单击确认
        /// </summary>
        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Acts only when RunningState is IDLE, which rules out both a running order and a
                // lost connection.
                ManualStateMachine state = this.RunningState;
                if (state != ManualStateMachine.IDLE)
                    return;



                // If UnComputer or AutoManual, as polled from the PLC, is on, the click is ignored
                // without any message.
                if (UnComputer || AutoManual)
                {
                    return;
                }
                else {
                    // A false result, meaning no row for this machine or a logged database error,
                    // leaves the state IDLE and sends nothing to the PLC.
                    bool isWorkOrder = GetWorkOrder();
                    if (isWorkOrder)
                    {
                        // DownLoadFormula blocks the UI thread while it waits for
                        // acknowledgements. The order is marked 2 and the button switched to
                        // RUNNING even if that wait timed out, because retries continue in the
                        // background.
                        DownLoadFormula();

                        UpdateWorkOrderState(workOrderModel.WorkOrderNo, 2);

                        btnStart.Dispatcher.Invoke(new Action(() => {
                            MState = ManualStateMachine.RUNNING;
                        }));

                    }
                }


            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }



        /// <summary>
        /// 改变按钮状态
        /// </summary>
        void showButton(int isShowButton)
        {
            try
            {
                // Case 0 gives all width to the first column of RunGrid, and case 1 gives it to
                // the second. Any other value changes nothing.
                switch (isShowButton)
                {
                    case 0:
                        RunGrid.Dispatcher.Invoke(new Action(() =>
                        {
                            RunGrid.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                            RunGrid.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Star);
                        }));
                        break;
                    case 1:
                        RunGrid.Dispatcher.Invoke(new Action(() =>
                        {
                            RunGrid.ColumnDefinitions[0].Width = new GridLength(0, GridUnitType.Star);
                            RunGrid.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
                        }));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }

        }
        #endregion

        #region 通讯状态
        void manualAutoScaleState_BucketLockComplete(bool state)
        {

        }
        void manualAutoScaleState_ConnectionComplete(bool state)
        {
            try
            {
                if (state)
                {
                    // Only the change from Error acts. Assigning MState to itself re-runs the
                    // setter, which copies the stored state back into RunningState and restores
                    // the button, and showButton(0) then shows the first column.
                    if (RunningState == ManualStateMachine.Error)
                    {
                        btnStart.Dispatcher.Invoke(new Action(() =>
                        {
                            MState = this.MState;
                        }));
                        showButton(0);
                    }
                }
                else
                {
                    // Only the first loss acts. RunningState becomes Error, which blocks
                    // btnStart_Click, and the second column is shown.
                    if (RunningState != ManualStateMachine.Error)
                    {
                        RunningState = ManualStateMachine.Error;
                        showButton(1);
                    }

                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }
        #endregion

        #region 复位
        /// <summary>
        /// 复位
        /// </summary>
        private void Reset_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // After confirmation, the order is cleared, Ready and Receive are written 0 (each
                // may block up to 3 seconds per attempt), and the machine-keyed state update runs.
                // The Ready OFF acknowledgement then calls NextMetering.
                if (MessageBox.Show(Application.Current.FindResource("A0048").ToString() + "?", Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo,
                    MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    workOrderModel.Dispose();
                    PCReadyOFF();
                    ReceiveOFF();
                    UpdateWorkOrderState();

                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }
        /// <summary>
        /// 停止
        /// </summary>
        private void Stop_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo
                   , MessageBoxImage.Question) == MessageBoxResult.No)
                    return;
                // While the PLC is metering, the order is only flagged to end as complete, and
                // NextMetering closes it with state 3 after the current batch's handshake.
                // Otherwise it is closed at once and both handshake points are cleared. With no
                // order loaded, only the points are cleared.
                if (workOrderModel.WorkOrderNo!=null)
                {
                    if (manualAutoScaleAttribute.PLCMetering)
                    {
                        workOrderModel.workOrderEnd = true;
                        workOrderModel.isComplete = true;
                    }
                    else {
                        UpdateWorkOrderState(workOrderModel.WorkOrderNo, 3);
                        workOrderModel.Dispose();
                        PCReadyOFF();
                        ReceiveOFF();
                    }

                }else
                {
                    
                    PCReadyOFF();
                    ReceiveOFF();
                }
                
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
            }
        }

        /// <summary>
        /// 截断当前工单，执行下一个工单
        /// </summary>
        private void Insert_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo
                  , MessageBoxImage.Question) == MessageBoxResult.No)
                    return;
                AutoScale.BLL.AWS.B_WorkOrder bu_WorkOrder = new AutoScale.BLL.AWS.B_WorkOrder();
                // Insert needs a loaded order and checks for both null and empty, unlike Stop,
                // which checks only for null.
                if (string.IsNullOrEmpty(workOrderModel.WorkOrderNo))
                {
                    new WMsgBox("ALARM", Application.Current.FindResource("A0045").ToString()).ShowDialog();
                    return;
                }
                // MachineID must parse as an integer here. The first returned row supplies the id
                // and SortID passed to SwitchWorkOrder, and with no rows an alarm is shown and
                // nothing changes.
                DataTable dtWorkOrder = bu_WorkOrder.GetSwitchWorkOrder(Int32.Parse(MachineID));

                int SortID = 0;
                int id = 0;
                if (dtWorkOrder.Rows.Count > 0)
                {
                    id = int.Parse(dtWorkOrder.Rows[0]["id"].ToString());
                    SortID = int.Parse(dtWorkOrder.Rows[0]["SortID"].ToString());
                }
                else
                {
                    new WMsgBox("ALARM", Application.Current.FindResource("A0044").ToString()).ShowDialog();
                    return;
                }
                bu_WorkOrder.SwitchWorkOrder(workOrderModel.WorkOrderNo, id, SortID);

                // As with Stop, an order that is metering is flagged to end after the current
                // batch, but with isComplete false, so NextMetering writes state 1.
                if (manualAutoScaleAttribute.PLCMetering)
                {
                    workOrderModel.workOrderEnd = true;
                    workOrderModel.isComplete = false;
                }
                else {
                    UpdateWorkOrderState(workOrderModel.WorkOrderNo, 1);
                    workOrderModel.Dispose();
                    PCReadyOFF();
                    ReceiveOFF();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动称量);
                return;
            }
        }
        #endregion

        
    }
}
