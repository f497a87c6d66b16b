/*
 * Runs the screen for a powder weighing station with eight automatic buckets and one manual scale.
 * Controller SWS1 serves buckets 1–4, controller SWS2 serves buckets 5–8, and the manual scale is
 * handled as bucket 0. Loading the window starts a clock, fills the bucket materials and a
 * three-slot work-order queue from the database, and, when barcode fool-proofing is on, polls both
 * controllers' lid states and listens to a serial barcode scanner. The poll replies fill shared
 * open-lid counters. QueryBarcode checks each scan against those counters, WriteScanData writes
 * the result code back to the controllers, and the write-complete handlers clear those flags if no
 * new scan follows. Button handlers end or reorder work orders and start metering, and a
 * permission-checked menu opens the maintenance and report forms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using AutoScale.Forms;
using Common;
using System.Data;
using UserAuthority.BLL;
using System.Configuration;
using System.Threading.Tasks;
using DeviceService;
using System.Threading;
using AutoScale.Model;
using AutoScale.BLL;

namespace AutoScale
{
    /// <summary>
    /// ManualScalePowder.xaml 的交互逻辑
    /// </summary>
    public partial class ManualScalePowder : Window
    {
        /// <summary>
        /// One bucket object for each automatic bucket, created with the texts "1" to "8". a1–a4
        /// are driven by station SWS1's lid poll and start handler, and a5–a8 by station SWS2's.
        /// Every switch in this class maps a bucket number back to one of these fields.
        /// </summary>
        private AutoScale.Business.StationUI.Manual.AutoScale a1;
        private AutoScale.Business.StationUI.Manual.AutoScale a2;
        private AutoScale.Business.StationUI.Manual.AutoScale a3;
        private AutoScale.Business.StationUI.Manual.AutoScale a4;
        private AutoScale.Business.StationUI.Manual.AutoScale a5;
        private AutoScale.Business.StationUI.Manual.AutoScale a6;
        private AutoScale.Business.StationUI.Manual.AutoScale a7;
        private AutoScale.Business.StationUI.Manual.AutoScale a8;
        /// <summary>
        /// The manual scale, created with "0". Its formula and meter flags are bound to the MWS1
        /// panel, and bucket number 0 in the work-order calls refers to it.
        /// </summary>
        private AutoScale.Business.StationUI.Manual.ManualScale M1;
        /// <summary>
        /// Connection monitors named after the stations. cs01 and cs02 gate the start handlers for
        /// buckets 1–4 and 5–8. cs03 gates the manual scale's start and feeds the M3State lamp.
        /// </summary>
        private AutoScale.Business.StationUI.Manual.ConnectionState cs01;
        private AutoScale.Business.StationUI.Manual.ConnectionState cs02;
        private AutoScale.Business.StationUI.Manual.ConnectionState cs03;
        /// <summary>
        /// The "BucketsAndBarcode" point groups of the two stations. Window_Loaded sets them only
        /// when fool-proofing is on and leaves them null otherwise, so every barcode method depends
        /// on that setting.
        /// </summary>
        private AutoScale.Business.Common.SystemClass.Group gg1;
        private AutoScale.Business.Common.SystemClass.Group gg2;
        /// <summary>
        /// Resolved while the window is constructed, before the constructor body runs.
        /// FirstOrDefault gives null when no service has this name, and any later use of ds1 or ds2
        /// then throws at its first member access.
        /// </summary>
        private AutoScale.Business.Common.SystemClass.DeviceService ds1 = AutoScale.Business.Common.SystemClass.LoadDeviceXml.listDeviceServices.Where(g => g.Name == "SWS1").FirstOrDefault();
        private AutoScale.Business.Common.SystemClass.DeviceService ds2 = AutoScale.Business.Common.SystemClass.LoadDeviceXml.listDeviceServices.Where(g => g.Name == "SWS2").FirstOrDefault();
        /// <summary>
        /// One protocol object for each purpose. The two read objects carry the lid-state replies.
        /// Objects 11 and 21 carry the scan result writes and their completion handlers. Objects 12
        /// and 22 carry the reset writes.
        /// </summary>
        private DeviceService.FatekProtocol fpBarcodeRead1;
        private DeviceService.FatekProtocol fpBarcodeRead2;
        private DeviceService.FatekProtocol fpBarcodeWrite11;
        private DeviceService.FatekProtocol fpBarcodeWrite12;
        private DeviceService.FatekProtocol fpBarcodeWrite21;
        private DeviceService.FatekProtocol fpBarcodeWrite22;
        private TcpTxRx.DR dr;
        /// <summary>
        /// The serial link to the barcode scanner, opened by scan. Its DataReceived event is the
        /// only path into QueryBarcode.
        /// </summary>
        private DeviceService.NetRs232 nrs;
        /// <summary>
        /// Open-lid count and last open bucket number for each station. The lid-poll reply handlers
        /// rebuild them and QueryBarcode reads them when a scan arrives. They are shared between
        /// the thread that delivers controller replies and the thread that delivers scans.
        /// </summary>
        private int OpenedBucketQty1 = 0;
        private int OpenedBucketQty2 = 0;
        private int OpenedBucketNo1 = 0;
        private int OpenedBucketNo2 = 0;
        /// <summary>
        /// Read by the polling loop in scan. While a flag is false, that station's open count is
        /// forced to 0 before each poll.
        /// </summary>
        private bool SWS1OnLine = true;
        private bool SWS2OnLine = true;
        /// <summary>
        /// Shared by both write-complete handlers and WriteScanData. The handlers set it before
        /// their wait and WriteScanData clears it. This is how a new scan cancels a pending flag
        /// reset on either station.
        /// </summary>
        private bool WaitingScan = true;

        /// <summary>
        /// Authorization object used to log in and out, register the permission callbacks and look
        /// up menu items by code.
        /// </summary>
        UserAuthority.BLL.B_Api bu = new UserAuthority.BLL.B_Api();

        /// <summary>
        /// Creates the scale objects and binds the manual-scale panel MWS1. Controller polling,
        /// database reads and the barcode hookup are left to Window_Loaded.
        /// </summary>
        public ManualScalePowder()
        {
            // Must run first, because it creates the XAML elements MWS1 and M3State that are used
            // below.
            InitializeComponent();
            // Each text is the bucket's own number. It must match the case labels used in
            // ForceEndingWorkOrder, SwitchWorkOrder and the start handlers.
            this.a1 = new AutoScale.Business.StationUI.Manual.AutoScale("1");
            this.a2 = new AutoScale.Business.StationUI.Manual.AutoScale("2");
            this.a3 = new AutoScale.Business.StationUI.Manual.AutoScale("3");
            this.a4 = new AutoScale.Business.StationUI.Manual.AutoScale("4");
            this.a5 = new AutoScale.Business.StationUI.Manual.AutoScale("5");
            this.a6 = new AutoScale.Business.StationUI.Manual.AutoScale("6");
            this.a7 = new AutoScale.Business.StationUI.Manual.AutoScale("7");
            this.a8 = new AutoScale.Business.StationUI.Manual.AutoScale("8");
            // Uses "0", the same number that CheckSwitchWO and EndWorkOrderForManualScale receive
            // as bucket 0 for this scale.
            this.M1 = new AutoScale.Business.StationUI.Manual.ManualScale("0");
            // Connection monitors are keyed by station name for the two bucket stations, and by
            // "0" for the manual scale.
            this.cs01 = new AutoScale.Business.StationUI.Manual.ConnectionState("SWS1");
            this.cs02 = new AutoScale.Business.StationUI.Manual.ConnectionState("SWS2");
            this.cs03 = new AutoScale.Business.StationUI.Manual.ConnectionState("0");
            // The top-right lamp shows whether the manual scale's controller is connected.
            this.M3State.DataContext = this.cs03.plcConnectionState;

            // The header fields and the per-bucket metering lamps follow the manual scale's live
            // formula and meter flags.
            BindingOperations.SetBinding(MWS1, UserControls.ucMWS.xCurrentBatch, new Binding("CurrentBatch") { Source = M1.workOrderFormula });
            // Each binding names an explicit Source instead of relying on DataContext. MWS1
            // therefore tracks M1.workOrderFormula and M1.meterFlag whatever DataContext the panel
            // inherits.
            BindingOperations.SetBinding(MWS1, UserControls.ucMWS.xBatch, new Binding("Batch") { Source = M1.workOrderFormula });
            BindingOperations.SetBinding(MWS1, UserControls.ucMWS.xFormulaNo, new Binding("ProductNo") { Source = M1.workOrderFormula });
            BindingOperations.SetBinding(MWS1, UserControls.ucMWS.xSetValue, new Binding("SetValue") { Source = M1.workOrderFormula });
            BindingOperations.SetBinding(MWS1, UserControls.ucMWS.xRealScaleValue, new Binding("RealScaleValue") { Source = M1.workOrderFormula });
            // xScaleState follows the overall Metering flag. xScaleState1 to xScaleState8 each
            // follow one of the eight per-bucket flags.
            BindingOperations.SetBinding(MWS1, UserControls.ucMWS.xScaleState, new Binding("Metering") { Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, UserControls.ucMWS.xScaleState1, new Binding("Metering_NO_01") { Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, UserControls.ucMWS.xScaleState2, new Binding("Metering_NO_02") { Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, UserControls.ucMWS.xScaleState3, new Binding("Metering_NO_03") { Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, UserControls.ucMWS.xScaleState4, new Binding("Metering_NO_04") { Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, UserControls.ucMWS.xScaleState5, new Binding("Metering_NO_05") { Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, UserControls.ucMWS.xScaleState6, new Binding("Metering_NO_06") { Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, UserControls.ucMWS.xScaleState7, new Binding("Metering_NO_07") { Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, UserControls.ucMWS.xScaleState8, new Binding("Metering_NO_08") { Source = M1.meterFlag });
        }

        /// <summary>
        /// Starts the clock, the work-order refresh and, when FoolProofing is "Y", the barcode
        /// checking. A missing FoolProofing key throws here and is shown in a message box. In that
        /// case everything after it, including the MES hookup, is skipped.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // One try covers the whole setup, so a failure at any step also skips every later
            // step.
            try
            {
                //刷新时间
                Task task1 = new Task(() =>
                {
                    // The loop has no exit and keeps one thread in use for the life of the
                    // process. It only sleeps between ticks.
                    while (true)
                    {
                        // WPF controls may only be changed on the thread that owns them. Each tick
                        // therefore hands the update to GridTime's dispatcher and waits until it
                        // has run.
                        this.GridTime.Dispatcher.Invoke(new Action(() =>
                        {
                            // Date and time come from the same DateTime value, so the two fields
                            // cannot disagree across midnight.
                            DateTime now = DateTime.Now;
                            this.EquipDate.Text = now.ToString("yyyy/MM/dd");
                            this.EquipTime.Text = now.ToString("HH:mm:ss");
                        }));
                        // Sleeping after each update gives roughly one refresh per second.
                        Thread.Sleep(1000);
                    }
                });
                // Starting the task returns at once, so the rest of the setup is not held up by
                // the clock.
                task1.Start();

                // This handler reloads the work-order queue whenever RefreshWorkOrder is raised.
                // It holds a reference to this window.
                BLL.B_MainForm.ParamEventArgs ff1 = new BLL.B_MainForm.ParamEventArgs(delegate
                {
                    this.bindWOSchedule();
                });
                // Other screens can raise RefreshWorkOrder to make this queue reload.
                BLL.B_MainForm.RefreshWorkOrder += ff1;

                // BindBucketsInfo runs on the UI thread and waits for its query. bindWOSchedule
                // then returns at once and fills the queue in the background.
                BindBucketsInfo();
                this.bindWOSchedule();

                // The comparison is exact and case-sensitive, so only "Y" turns the barcode checks
                // on. Values such as "y" or "Yes" leave them off.
                if (ConfigurationManager.AppSettings["FoolProofing"].ToString() == "Y")
                {
                    // Each station has its own read object, so a lid reply is told apart by which
                    // handler runs.
                    fpBarcodeRead1 = new DeviceService.FatekProtocol();
                    fpBarcodeRead1.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(fpBarcodeRead1_ReadSeriesDataComplete);

                    fpBarcodeRead2 = new DeviceService.FatekProtocol();
                    fpBarcodeRead2.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(fpBarcodeRead2_ReadSeriesDataComplete);

                    // Only the result writes get a completion handler. That handler schedules the
                    // later reset of the scan flags.
                    fpBarcodeWrite11 = new DeviceService.FatekProtocol();
                    fpBarcodeWrite11.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(fpBarcodeWrite11_WriteMixedDataComplete);

                    // No completion handler is attached. A reset write sent through this object
                    // therefore does not start another wait-and-reset round.
                    fpBarcodeWrite12 = new DeviceService.FatekProtocol();

                    fpBarcodeWrite21 = new DeviceService.FatekProtocol();
                    fpBarcodeWrite21.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(fpBarcodeWrite21_WriteMixedDataComplete);

                    fpBarcodeWrite22 = new DeviceService.FatekProtocol();

                    // Both groups must exist in the device configuration. scan and WriteScanData
                    // read their point addresses by title.
                    gg1 = this.ds1.listGroups.Where(d => d.Name == "BucketsAndBarcode").FirstOrDefault();
                    // Both lookups must succeed before scan runs, because scan reads gg1 and gg2
                    // straight away.
                    gg2 = this.ds2.listGroups.Where(d => d.Name == "BucketsAndBarcode").FirstOrDefault();

                    // Started last, after all six protocol objects and both groups exist, because
                    // the polling loop and the reply handlers use them.
                    scan();
                }

                // With MES present, every scale's finished batch is reported. The queue is also
                // reloaded every 15 seconds, on top of the event-driven refreshes.
                if (Common.Mtd.MESExist)
                {
                    // All nine scales use the same reporter call. A new BatchCompleteReporter is
                    // created for each completed batch, and the work-order number and batch number
                    // are passed on unchanged.
                    a1.BatchComplete += delegate(string WorkOrderNo, int Batch)
                    {
                        new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);
                    };
                    a2.BatchComplete += delegate(string WorkOrderNo, int Batch)
                    {
                        new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);
                    };
                    a3.BatchComplete += delegate(string WorkOrderNo, int Batch)
                    {
                        new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);
                    };
                    a4.BatchComplete += delegate(string WorkOrderNo, int Batch)
                    {
                        new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);
                    };
                    a5.BatchComplete += delegate(string WorkOrderNo, int Batch)
                    {
                        new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);
                    };
                    a6.BatchComplete += delegate(string WorkOrderNo, int Batch)
                    {
                        new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);
                    };
                    a7.BatchComplete += delegate(string WorkOrderNo, int Batch)
                    {
                        new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);
                    };
                    a8.BatchComplete += delegate(string WorkOrderNo, int Batch)
                    {
                        new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);
                    };

                    // The manual scale reports through the same MicroScale_BatchComplete call as
                    // the buckets.
                    M1.BatchComplete += delegate(string WorkOrderNo, int Batch)
                    {
                        new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);
                    };

                    // The task sleeps before each reload. The first timed reload comes about 15
                    // seconds after load, and then every 15 seconds for the life of the process.
                    Task task2 = new Task(() =>
                    {
                        while (true)
                        {
                            System.Threading.Thread.Sleep(15000);
                            // Called from a pool thread. This works because bindWOSchedule does
                            // its UI work through the dispatcher.
                            this.bindWOSchedule();
                        };
                    });

                    task2.Start();
                }
            }
            catch (Exception ex)
            {
                // Only errors raised during setup land here. Exceptions inside the started tasks
                // happen later on other threads and never reach this catch.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 绑定桶仓基础数据
        /// </summary>
        private void BindBucketsInfo()
        {
            // A failure, such as a query error or a missing PartNo column, shows a message. Labels
            // not yet reached keep their earlier text.
            try
            {
                BLL.Forms.B_ManualScale b = new BLL.Forms.B_ManualScale();
                // One query covers all buckets, and the rows are then filtered locally for each
                // bucket.
                DataTable dt = b.GetBucketsInfo();
                // The same DataView is reused. Each new RowFilter replaces the previous one, so
                // each pair of lines sees only its own bucket.
                DataView dv = new DataView(dt);
                // Only rows with MachineID 0 are used. If two rows match bucket 1, the first row
                // in view order supplies PartNo. With no match, the label becomes an empty string.
                dv.RowFilter = "BucketNo='1' and MachineID=0";
                this.MWS1.MaterialNo1 = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";
                dv.RowFilter = "BucketNo='2' and MachineID=0";
                this.MWS1.MaterialNo2 = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";
                dv.RowFilter = "BucketNo='3' and MachineID=0";
                this.MWS1.MaterialNo3 = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";
                dv.RowFilter = "BucketNo='4' and MachineID=0";
                this.MWS1.MaterialNo4 = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";
                dv.RowFilter = "BucketNo='5' and MachineID=0";
                this.MWS1.MaterialNo5 = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";
                dv.RowFilter = "BucketNo='6' and MachineID=0";
                this.MWS1.MaterialNo6 = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";
                dv.RowFilter = "BucketNo='7' and MachineID=0";
                this.MWS1.MaterialNo7 = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";
                dv.RowFilter = "BucketNo='8' and MachineID=0";
                // Bucket 8 is the last slot, so rows for any other bucket number never appear on
                // this panel.
                this.MWS1.MaterialNo8 = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 工单排程
        /// </summary>
        private void bindWOSchedule()
        {
            try
            {
                // Each call gets a new worker, so calls from the menu, the 15-second loop and the
                // refresh event can overlap. Whichever worker finishes last decides what is shown.
                BackgroundWorker bw = new BackgroundWorker();
                // The database query runs on the worker's thread, so the UI stays responsive while
                // it waits.
                bw.DoWork += new DoWorkEventHandler(delegate(object send, DoWorkEventArgs args)
                {
                    BLL.Forms.B_ManualScale b = new BLL.Forms.B_ManualScale();
                    DataTable dt = b.GetWOSchedule();
                    DataView dv = new DataView(dt);

                    // Everything that touches MWS1 runs on the UI thread through GridMWS's
                    // dispatcher, including filtering and sorting the view.
                    GridMWS.Dispatcher.Invoke(new Action(() =>
                    {
                        // The three slots are cleared first, so a queue with fewer rows than
                        // before shows blank slots. Colors are not cleared, so an emptied slot
                        // keeps its last color.
                        this.MWS1.WO1_Value = "";
                        this.MWS1.WO1_Batch = "";
                        this.MWS1.WO2_Value = "";
                        this.MWS1.WO2_Batch = "";
                        this.MWS1.WO3_Value = "";
                        this.MWS1.WO3_Batch = "";
                        // Only machine 0 rows take part in the queue display.
                        dv.RowFilter = "MachineID=0";
                        // Highest state first. For example, rows in states 1, 3 and 2 show as
                        // state 3 (Finished) in slot 1, state 2 (Running) in slot 2 and state 1
                        // (Waiting) in slot 3.
                        dv.Sort = "OrderState desc";
                        // Rows after the third match no case below, so at most three orders are
                        // shown.
                        for (int i = 0; i < dv.Count; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    this.MWS1.WO1_Value = dv[i]["WorkOrderNo"].ToString();
                                    this.MWS1.WO1_Batch = dv[i]["BatchNum"].ToString();
                                    // An OrderState outside "1" to "3" matches no case, and the
                                    // slot keeps its previous color.
                                    switch (dv[i]["OrderState"].ToString())
                                    {
                                        case "3":
                                            this.MWS1.WO1_Color = UserControls.uc.WoScheduleColor.Finished;
                                            break;
                                        case "2":
                                            this.MWS1.WO1_Color = UserControls.uc.WoScheduleColor.Running;
                                            break;
                                        case "1":
                                            this.MWS1.WO1_Color = UserControls.uc.WoScheduleColor.Waiting;
                                            break;
                                    }
                                    break;
                                case 1:
                                    this.MWS1.WO2_Value = dv[i]["WorkOrderNo"].ToString();
                                    this.MWS1.WO2_Batch = dv[i]["BatchNum"].ToString();
                                    switch (dv[i]["OrderState"].ToString())
                                    {
                                        case "3":
                                            this.MWS1.WO2_Color = UserControls.uc.WoScheduleColor.Finished;
                                            break;
                                        case "2":
                                            this.MWS1.WO2_Color = UserControls.uc.WoScheduleColor.Running;
                                            break;
                                        case "1":
                                            this.MWS1.WO2_Color = UserControls.uc.WoScheduleColor.Waiting;
                                            break;
                                    }
                                    break;
                                case 2:
                                    this.MWS1.WO3_Value = dv[i]["WorkOrderNo"].ToString();
                                    this.MWS1.WO3_Batch = dv[i]["BatchNum"].ToString();
                                    switch (dv[i]["OrderState"].ToString())
                                    {
                                        case "3":
                                            this.MWS1.WO3_Color = UserControls.uc.WoScheduleColor.Finished;
                                            break;
                                        case "2":
                                            this.MWS1.WO3_Color = UserControls.uc.WoScheduleColor.Running;
                                            break;
                                        case "1":
                                            this.MWS1.WO3_Color = UserControls.uc.WoScheduleColor.Waiting;
                                            break;
                                    }
                                    break;
                            }
                        }
                    }));
                });
                // RunWorkerAsync returns at once, so this try only sees errors raised while
                // starting the worker. BackgroundWorker captures errors inside DoWork for
                // RunWorkerCompleted, which has no subscriber here, so those errors are not shown.
                bw.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //menu click event
        private void Menu1_AfterMenuClick(string MenuCode)
        {
            // Only the two codes below have cases. Any other code passed in, such as
            // "SystemConfig" or "FactoryParaConf", does nothing.
            switch (MenuCode)
            {
                case "MaterialAndBucket"://1.桶仓基础数据
                    // Going through the dispatcher lets this be called from a non-UI thread. On
                    // the UI thread, Invoke runs the reload straight away.
                    this.GridMWS.Dispatcher.Invoke(
                        new Action(
                        delegate
                        {
                            this.BindBucketsInfo();
                        }));
                    break;
                case "BucketStock"://2.桶仓切换/3.创建原料
                    // The callback's arguments are ignored, so the stock of all eight buckets is
                    // reloaded.
                    a1.GetMaterialStock();
                    a2.GetMaterialStock();
                    a3.GetMaterialStock();
                    a4.GetMaterialStock();
                    a5.GetMaterialStock();
                    a6.GetMaterialStock();
                    a7.GetMaterialStock();
                    a8.GetMaterialStock();
                    break;
            }

        }
        /// <summary>
        /// Has no body, so a language change reported through this event does nothing here.
        /// MenuClickEvent switches languages itself.
        /// </summary>
        private void Menu1_ChangeLang(string MenuCode)
        {
        }

        /// <summary>
        /// 强制结束当前计量的工单
        /// </summary>
        /// <param name="BucketNo"></param>
        private void ForceEndingWorkOrder(string BucketNo)
        {
            try
            {
                // Answering No returns before anything changes.
                if (MessageBox.Show("确定结束正在生产的工单?", "Message", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) return;

                BLL.AWS.B_WorkOrder b = new BLL.AWS.B_WorkOrder();

                // The bucket number selects both the database record and the bucket object. A
                // value outside "1" to "8" ends nothing, but the queue is still reloaded below.
                switch (BucketNo)
                {
                    case "1":
                        // The order is ended in the database before metering stops. If the
                        // database call throws, the bucket keeps metering and the error is shown.
                        b.EndWorkOrderForManualScale(1);
                        a1.MeteringStop();
                        break;
                    case "2":
                        b.EndWorkOrderForManualScale(2);
                        a2.MeteringStop();
                        break;
                    case "3":
                        b.EndWorkOrderForManualScale(3);
                        a3.MeteringStop();
                        break;
                    case "4":
                        b.EndWorkOrderForManualScale(4);
                        a4.MeteringStop();
                        break;
                    case "5":
                        b.EndWorkOrderForManualScale(5);
                        a5.MeteringStop();
                        break;
                    case "6":
                        b.EndWorkOrderForManualScale(6);
                        a6.MeteringStop();
                        break;
                    case "7":
                        b.EndWorkOrderForManualScale(7);
                        a7.MeteringStop();
                        break;
                    case "8":
                        b.EndWorkOrderForManualScale(8);
                        a8.MeteringStop();
                        break;
                }

                // Reloads the queue so the ended order's new state shows. The reload itself
                // finishes in the background.
                this.bindWOSchedule();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 手动插单
        /// </summary>
        /// <param name="BucketNo"></param>
        private void SwitchWorkOrder(string BucketNo)
        {
            try
            {
                if (MessageBox.Show("确定插单?", "Message", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) return;

                // Same bucket mapping as in ForceEndingWorkOrder. Values outside "1" to "8" do
                // nothing.
                switch (BucketNo)
                {
                    case "1":
                        // The bucket's current order number is read from its formula. Metering
                        // stops only when CheckSwitchWO reports that an order was moved.
                        if (this.CheckSwitchWO(a1.workOrderFormula.WorkOrderNo, 1)) a1.MeteringStop();
                        break;
                    case "2":
                        if (this.CheckSwitchWO(a2.workOrderFormula.WorkOrderNo, 2)) a2.MeteringStop();
                        break;
                    case "3":
                        if (this.CheckSwitchWO(a3.workOrderFormula.WorkOrderNo, 3)) a3.MeteringStop();
                        break;
                    case "4":
                        if (this.CheckSwitchWO(a4.workOrderFormula.WorkOrderNo, 4)) a4.MeteringStop();
                        break;
                    case "5":
                        if (this.CheckSwitchWO(a5.workOrderFormula.WorkOrderNo, 5)) a5.MeteringStop();
                        break;
                    case "6":
                        if (this.CheckSwitchWO(a6.workOrderFormula.WorkOrderNo, 6)) a6.MeteringStop();
                        break;
                    case "7":
                        if (this.CheckSwitchWO(a7.workOrderFormula.WorkOrderNo, 7)) a7.MeteringStop();
                        break;
                    case "8":
                        if (this.CheckSwitchWO(a8.workOrderFormula.WorkOrderNo, 8)) a8.MeteringStop();
                        break;
                }

                // The queue is reloaded whatever the outcome, including when nothing was moved.
                this.bindWOSchedule();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Returns true only when an order was moved. It needs a running order, and takes the id
        /// and SortID of the first candidate row. Database and parse errors go to the caller, which
        /// shows them.
        /// </summary>
        private bool CheckSwitchWO(string WO, int BucketNo)
        {
            try
            {
                BLL.AWS.B_WorkOrder b = new BLL.AWS.B_WorkOrder();

                // Null and empty both count as "no running order". No database call is made in
                // that case.
                if (string.IsNullOrEmpty(WO))
                {
                    // Both refusals show their own message, so on false a caller only has to skip
                    // MeteringStop.
                    MessageBox.Show("当前无工单在生产");
                    return false;
                }

                // Candidate orders for this bucket. Bucket 0 is the manual scale.
                DataTable dt = b.GetSwitchWorkOrder(BucketNo);
                int i = 0, j = 0;
                if (dt.Rows.Count > 0)
                {
                    // For example, if the first row has id 17 and SortID 3, the call below is
                    // SwitchWorkOrder(WO, 17, 3). A non-numeric value throws FormatException
                    // before anything has been changed.
                    i = int.Parse(dt.Rows[0]["id"].ToString());
                    j = int.Parse(dt.Rows[0]["SortID"].ToString());
                    b.SwitchWorkOrder(WO, i, j);
                }
                else
                {
                    MessageBox.Show("无新工单需要插单");
                    return false;
                }

                return true;
            }
            catch
            {
                // Rethrows with the original stack trace, so the caller's catch shows the message.
                throw;
            }
        }

        /// <summary>
        /// Same flow as SwitchWorkOrder for the manual scale: confirm, try to move an order, stop
        /// M1 only if one was moved, then reload the queue.
        /// </summary>
        private void MWS_SwitchWorkOrder()
        {
            try
            {
                if (MessageBox.Show("确定插单?", "Message", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) return;

                // Bucket 0 is the manual scale M1 itself, as opposed to the automatic buckets 1–8.
                if (this.CheckSwitchWO(M1.workOrderFormula.WorkOrderNo, 0)) M1.MeteringStop();

                this.bindWOSchedule();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Unlike the bucket version, there is no bucket to choose. The manual scale's order is
        /// ended and M1 stops metering.
        /// </summary>
        private void MWS_ForceEndingWorkOrder()
        {
            try
            {
                if (MessageBox.Show("确定结束正在生产的工单?", "Message", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) return;

                BLL.AWS.B_WorkOrder b = new BLL.AWS.B_WorkOrder();

                // 0 selects the manual scale's own order.
                b.EndWorkOrderForManualScale(0);
                // If EndWorkOrderForManualScale throws, this line is not reached and M1 keeps
                // metering.
                M1.MeteringStop();

                this.bindWOSchedule();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #region 秤条码处理

        /// <summary>
        /// Opens the barcode scanner's serial port and starts a loop that polls both stations' lid
        /// states once per second. ScanBarcodeCOM must be "port,baud,parity,databits,stopbits".
        /// Parity and stop bits are given as the integer values of the System.IO.Ports enums. With
        /// fewer than five fields, nothing is opened and no polling starts.
        /// </summary>
        private void scan()
        {
            try
            {
                // For example, "COM3,9600,0,8,1" opens COM3 at 9600 baud with Parity value 0
                // (None), 8 data bits and StopBits value 1 (One). A non-numeric field throws
                // FormatException, which is caught below.
                string[] l = AutoScale.Business.Common.SystemClass.SysteSetting.ScanBarcodeCOM.Split(',');

                //串口 波特率 校验位 数据长度 停止位
                if (l.Count() < 5) return;

                nrs = new DeviceService.NetRs232(l[0], int.Parse(l[1]), (System.IO.Ports.Parity)int.Parse(l[2]), int.Parse(l[3]), (System.IO.Ports.StopBits)int.Parse(l[4]));
                // Subscribed before Open, so data received right after opening already reaches the
                // handler.
                nrs.DataReceived += new DeviceService.NetWork.ReceiveEvent.StringDataReceivedHandler(nrs_DataReceived);

                bool result = nrs.Open();

                // Both points are looked up once, before the loop. If either is missing, every
                // pass throws at its IO_Address, logs the error and sleeps.
                var dd1 = gg1.listDevices.Where(p => p.Title == "IsBucketOpen").FirstOrDefault();
                var dd2 = gg2.listDevices.Where(p => p.Title == "IsBucketOpen").FirstOrDefault();

                // The loop runs forever on the worker's thread. It never reports completion and
                // never checks for cancellation.
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(delegate(object send, DoWorkEventArgs args)
                {
                    while (true)
                    {
                        try
                        {
                        // An offline station counts as having no open lids. This keeps a stale
                        // open lid from approving scans.
                        if (!this.SWS1OnLine) OpenedBucketQty1 = 0;
                        if (!this.SWS2OnLine) OpenedBucketQty2 = 0;

                        // The results arrive later through the ReadSeriesDataComplete handlers,
                        // not from this call.
                        this.fpBarcodeRead1.ReadSeriesData(ds1.IP, int.Parse(ds1.Port), ds1.StationNo, DeviceService.CommandCode.ReadDR, dd1.IO_Address, dd1.Length);
                        // Runs only if the SWS1 request did not throw, so a failure on SWS1 also
                        // skips SWS2 for that pass.
                        this.fpBarcodeRead2.ReadSeriesData(ds2.IP, int.Parse(ds2.Port), ds2.StationNo, DeviceService.CommandCode.ReadDR, dd2.IO_Address, dd2.Length);
                        }
                        catch (Exception ex)
                        {
                            // Errors are logged, not shown. A controller that keeps failing adds a
                            // log entry about once per second instead of opening dialogs.
                            Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.微秤);
                        }
                        // The sleep sits outside the try, so the one-second pace holds after
                        // errors as well.
                        System.Threading.Thread.Sleep(1000);
                    }
                });
                bw.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // Errors raised before the worker starts, such as a bad port setting or a missing
                // group, are both shown and logged. The poll is not started in that case.
                MessageBox.Show(ex.Message);
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.微秤);
            }
        }

        private void nrs_DataReceived(object sender, string data)
        {
            try
            {
                // The scanner text is passed on as received. No trimming or splitting is done
                // here.
                this.QueryBarcode(data);
            }
            catch (Exception ex)
            {
                // QueryBarcode rethrows every error, so database and controller errors from a scan
                // end up here, where they are shown and logged.
                MessageBox.Show(ex.Message);
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.微秤);
            }
        }

        /// <summary>
        /// Reads the open state of the lids on station SWS1, buckets 1–4. The bucket number comes
        /// from the two characters at index 3–4 of each point key, minus 10. For example, a key
        /// with "12" there gives bucket 2. A value of "1" means the lid is open. "0" marks the
        /// bucket as locked in its formula.
        /// </summary>
        private void fpBarcodeRead1_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // The count is rebuilt from scratch on every poll, so a lid that has been closed since
            // the last poll stops counting at once.
            this.OpenedBucketQty1 = 0;
            // Example: two keys whose characters 3–4 are "11" and "13", with values "1" and "0".
            // a1 is unlocked, a3 is locked, the open count becomes 1 and the open bucket becomes
            // 1. Any value other than "0" or "1" unlocks a bucket without counting it as open.
            foreach (string k in pointValue.Keys)
            {
                // Throws if a key is shorter than 5 characters or holds non-digits there. A result
                // outside 1–4 only changes the open count, not any bucket's lock state.
                int i = int.Parse(k.Substring(3, 2)) - 10;
                switch (i)
                {
                    case 1:
                        a1.workOrderFormula.BucketLocking = pointValue[k] == "0";
                        break;
                    case 2:
                        a2.workOrderFormula.BucketLocking = pointValue[k] == "0";
                        break;
                    case 3:
                        a3.workOrderFormula.BucketLocking = pointValue[k] == "0";
                        break;
                    case 4:
                        a4.workOrderFormula.BucketLocking = pointValue[k] == "0";
                        break;
                }
                if (pointValue[k] == "1")
                {
                    this.OpenedBucketQty1++;
                    // If several lids are open, this keeps the last one in key order. The caller
                    // treats more than one open lid as an alarm, so the exact number does not
                    // matter then.
                    this.OpenedBucketNo1 = i;
                }
            }
            // Zero means "no open lid", which keeps QueryBarcode from matching a scan against an
            // old bucket.
            if (this.OpenedBucketQty1 == 0) this.OpenedBucketNo1 = 0;
        }

        /// <summary>
        /// Same rules as the SWS1 handler, but for station SWS2 and buckets 5–8.
        /// </summary>
        private void fpBarcodeRead2_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Reset first, as in the SWS1 handler, so the count reflects only this reply.
            this.OpenedBucketQty2 = 0;
            foreach (string k in pointValue.Keys)
            {
                // This station is expected to report key digits "15" to "18". A result of 1–4 here
                // changes only the open count.
                int i = int.Parse(k.Substring(3, 2)) - 10;
                switch (i)
                {
                    case 5:
                        a5.workOrderFormula.BucketLocking = pointValue[k] == "0";
                        break;
                    case 6:
                        a6.workOrderFormula.BucketLocking = pointValue[k] == "0";
                        break;
                    case 7:
                        a7.workOrderFormula.BucketLocking = pointValue[k] == "0";
                        break;
                    case 8:
                        a8.workOrderFormula.BucketLocking = pointValue[k] == "0";
                        break;
                }
                if (pointValue[k] == "1")
                {
                    this.OpenedBucketQty2++;
                    this.OpenedBucketNo2 = i;
                }
            }
            if (this.OpenedBucketQty2 == 0) this.OpenedBucketNo2 = 0;
        }
        #endregion

        #region 处理条码

        /// <summary>
        /// 查询当前条码
        /// </summary>
        /// <param name="data"></param>
        private void QueryBarcode(string data)
        {
            // Filled while the scan is handled and written once at the end, only if an alarm code
            // was set.
            AlarmModel ModifyAlarmModel = new AlarmModel();
            ModifyAlarmModel.AlarmNote = data;
            // Every alarm raised here is logged under group E3, with the raw barcode as its note.
            ModifyAlarmModel.AlarmGroup = "E3";

            try
            {
                B_MainForm b = new B_MainForm();

                // A return of 91 to 94 is a rejection code handled below. Any other value is
                // treated as a bucket number and checked against the open lids.
                int i = b.IsValidBarcode(data);

                switch (i)
                {
                    // Each rejection writes its code to the controllers before showing the dialog,
                    // so the stations get the result without waiting for the operator.
                    case 91:
                        this.WriteScanData(i);
                        // Dispatcher.Invoke waits until ShowDialog returns, so this thread stays
                        // blocked until the operator closes the alarm. The alarm log is written
                        // only after that. The dialog text is the code followed by the text of
                        // resource A0011.
                        Application.Current.Dispatcher.Invoke(new Action(delegate { new WMsgBox("ALARM", "91: " + Application.Current.FindResource("A0011").ToString(), true).ShowDialog(); }));
                        ModifyAlarmModel.AlarmCode = "91";
                        ModifyAlarmModel.AlarmMsg = "A0011";
                        break;
                    // Same pattern as 91: write the code, show its resource text, then record code
                    // and resource key for the log.
                    case 92:
                        this.WriteScanData(i);
                        Application.Current.Dispatcher.Invoke(new Action(delegate { new WMsgBox("ALARM", "92: " + Application.Current.FindResource("A0012").ToString(), true).ShowDialog(); }));
                        ModifyAlarmModel.AlarmCode = "92";
                        ModifyAlarmModel.AlarmMsg = "A0012";
                        break;
                    case 93:
                        this.WriteScanData(i);
                        Application.Current.Dispatcher.Invoke(new Action(delegate { new WMsgBox("ALARM", "93: " + Application.Current.FindResource("A0013").ToString(), true).ShowDialog(); }));
                        ModifyAlarmModel.AlarmCode = "93";
                        ModifyAlarmModel.AlarmMsg = "A0013";
                        break;
                    case 94:
                        this.WriteScanData(i);
                        Application.Current.Dispatcher.Invoke(new Action(delegate { new WMsgBox("ALARM", "94: " + Application.Current.FindResource("A0014").ToString(), true).ShowDialog(); }));
                        ModifyAlarmModel.AlarmCode = "94";
                        ModifyAlarmModel.AlarmMsg = "A0014";
                        break;
                    default:
                        // With two or more lids open, the scan cannot be tied to one bucket, so it
                        // is refused with code 96. No alarm code is set, so nothing is written to
                        // the alarm log.
                        if (this.OpenedBucketQty1 + this.OpenedBucketQty2 > 1)
                        {
                            // Because WriteScanData sends values above 4 to SWS2 alone, code 96
                            // reaches only that station.
                            this.WriteScanData(96);
                            Application.Current.Dispatcher.Invoke(new Action(delegate { new WMsgBox("ALARM", "96:多个桶盖被打开", true).ShowDialog(); }));
                        }
                        else
                            if (this.OpenedBucketQty1 + this.OpenedBucketQty2 == 1)
                            {
                                // Exactly one lid is open. The scanned material must belong to
                                // that bucket. The other station's bucket number is 0 when none of
                                // its lids is open, so comparing against both works.
                                if (i != this.OpenedBucketNo1 && i != this.OpenedBucketNo2)
                                {
                                    // Code 95 is also written only to SWS2.
                                    this.WriteScanData(95);
                                    Application.Current.Dispatcher.Invoke(new Action(delegate { new WMsgBox("ALARM", "95: " + Application.Current.FindResource("A0015").ToString(), true).ShowDialog(); }));
                                    ModifyAlarmModel.AlarmCode = "95";
                                    ModifyAlarmModel.AlarmMsg = "A0015";
                                }
                                else
                                {
                                    // The bucket number is written before the barcode is booked,
                                    // so the controllers see the accepted bucket even if the
                                    // booking below throws.
                                    this.WriteScanData(i);
                                    // The barcode is recorded only after the lid check passes. All
                                    // eight stock views are then reloaded, because the page does
                                    // not track which bucket changed.
                                    b.AddBarcodeToBucketForManualScale(data);
                                    a1.GetMaterialStock();
                                    a2.GetMaterialStock();
                                    a3.GetMaterialStock();
                                    a4.GetMaterialStock();
                                    a5.GetMaterialStock();
                                    a6.GetMaterialStock();
                                    a7.GetMaterialStock();
                                    a8.GetMaterialStock();
                                    // The confirmation shows the text of resource A0047 with the
                                    // scanned text, and it also blocks this thread until closed.
                                    Application.Current.Dispatcher.Invoke(new Action(() => new WMsgBox(Application.Current.FindResource("A0047").ToString(), data).ShowDialog()));
                                }
                            }
                            else
                            {
                                // No lid is open. The result is still sent to the controllers, but
                                // no stock is booked and no alarm is raised.
                                this.WriteScanData(i);
                            }
                        break;
                }

                // Only the rejection branches set AlarmCode, so accepted scans leave no alarm
                // record.
                if (!string.IsNullOrEmpty(ModifyAlarmModel.AlarmCode))
                    //记录当前警告信息
                    b.AddAlarmLog(ModifyAlarmModel);
            }
            catch
            {
                // Rethrows to nrs_DataReceived, which shows and logs the error. An error before
                // the end also skips the alarm log.
                throw;
            }
        }

        /// <summary>
        /// 写扫描数据
        /// </summary>
        private void WriteScanData(int i)
        {
            try
            {
                // All four points are looked up by title on every call. If one is missing, its
                // IO_Address access throws, the error is logged below and no write is sent.
                var dd1 = gg1.listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                var dd2 = gg1.listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();
                var dd3 = gg2.listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                var dd4 = gg2.listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();

                // Each station gets the same pair: scan-complete set to "1" and the result code in
                // the bucket-number point, formatted by Convert10To16 with width 4. Both arrays
                // are built before either write, so a missing SWS2 point also stops the SWS1
                // write.
                string[,] w1 = new string[2, 2] { { dd1.IO_Address, "1" }, { dd2.IO_Address, new Common.Function().Convert10To16(i, 4) } };
                string[,] w2 = new string[2, 2] { { dd3.IO_Address, "1" }, { dd4.IO_Address, new Common.Function().Convert10To16(i, 4) } };

                // Example: i = 3 is sent to both stations. i = 95 or 96 is sent only to SWS2. i =
                // 0 also counts as at most 4 and goes to both.
                if (i <= 4)
                {
                    this.fpBarcodeWrite11.WriteMixedData(ds1.IP, int.Parse(ds1.Port), ds1.StationNo, DeviceService.CommandCode.WriteMixed, w1);
                }
                this.fpBarcodeWrite21.WriteMixedData(ds2.IP, int.Parse(ds2.Port), ds2.StationNo, DeviceService.CommandCode.WriteMixed, w2);
                // Clearing this ends any running 4-second wait in the write-complete handlers, so
                // the flag reset they would do is skipped for the newer scan.
                this.WaitingScan = false;
            }
            catch (Exception ex)
            {
                // Errors are only logged. WaitingScan then keeps its value, because the line that
                // clears it is skipped.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.微秤);
            }
        }

        /// <summary>
        /// Runs after the write to SWS1. If the first point in the reply is "0", it waits up to
        /// four seconds, checked once per second. If no new scan arrives in that time, it resets
        /// the scan-complete flag and the bucket number on SWS1 to 0. The wait blocks the thread
        /// that delivers the reply.
        /// </summary>
        private void fpBarcodeWrite11_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Only the first point of the reply decides. Keys.First() throws
            // InvalidOperationException on an empty reply.
            if (pointValue[pointValue.Keys.First()] == "0")
            {
                // Shared with the SWS2 handler, so a scan during either station's wait ends both
                // waits.
                this.WaitingScan = true;
                Task task = new Task(() =>
                {
                    // Example: reply at t = 0 and a new scan at t = 2.5 s. The check before the
                    // fourth sleep sees false at about t = 3 s and the loop ends, so no reset is
                    // sent. Without a scan, the loop ends after about 4 s with the flag still
                    // true.
                    for (int i = 0; i < 4 && this.WaitingScan; i++)
                    {
                        Thread.Sleep(1000);
                    }
                });
                // Starting the task and waiting for it blocks this thread just as sleeping here
                // would. The using block disposes the finished task.
                using (task)
                {
                    task.Start();
                    task.Wait();
                }
                // Still true means no WriteScanData call happened during the wait, so the flags
                // can be cleared without wiping a newer result.
                if (this.WaitingScan)
                {
                    //写桶开启顺序
                    var dd1 = gg1.listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                    var dd2 = gg1.listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();
                    // Clears the scan-complete flag to "0" and sets the bucket-number point to the
                    // value Convert10To16 gives for 0.
                    string[,] w1 = new string[2, 2] { { dd1.IO_Address, "0" }, { dd2.IO_Address, new Common.Function().Convert10To16(0, 4) } };
                    // Sent through the write object that has no completion handler, so this reset
                    // does not start another wait.
                    this.fpBarcodeWrite12.WriteMixedData(ds1.IP, int.Parse(ds1.Port), ds1.StationNo, DeviceService.CommandCode.WriteMixed, w1);
                }
            }
        }

        /// <summary>
        /// Same as the SWS1 handler, but resets the flags on station SWS2.
        /// </summary>
        private void fpBarcodeWrite21_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Same test on the first point of the SWS2 reply.
            if (pointValue[pointValue.Keys.First()] == "0")
            {
                // The same flag that WriteScanData clears, so this wait ends together with the
                // SWS1 handler's wait.
                this.WaitingScan = true;
                Task task = new Task(() =>
                {
                    for (int i = 0; i < 4 && this.WaitingScan; i++)
                    {
                        Thread.Sleep(1000);
                    }
                });
                using (task)
                {
                    task.Start();
                    task.Wait();
                }
                if (this.WaitingScan)
                {
                    var dd1 = gg2.listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                    var dd2 = gg2.listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();
                    string[,] w2 = new string[2, 2] { { dd1.IO_Address, "0" }, { dd2.IO_Address, new Common.Function().Convert10To16(0, 4) } };
                    // The reset goes through fpBarcodeWrite22, which also has no completion
                    // handler.
                    this.fpBarcodeWrite22.WriteMixedData(ds2.IP, int.Parse(ds2.Port), ds2.StationNo, DeviceService.CommandCode.WriteMixed, w2);
                }
            }
        }

        #endregion

        #region 启动电机

        //暂时 启动电机报错
        private void SWS1_MachineRun(string s)
        {
        }

        /// <summary>
        /// Starts metering on buckets 1–4. Only runs while station SWS1's controller reports it is
        /// connected, and skips a bucket that is already metering. Other values are ignored.
        /// </summary>
        private void SWS_MachineRun1(string s)
        {
            try
            {
                // Either check returning ends the call silently, so the start request is ignored
                // while the station is disconnected.
                if (cs01 == null) return;
                if (!cs01.plcConnectionState.PLCState) return;

                switch (s)
                {
                    case "1":
                        if (a1 != null)
                        {
                            if (!a1.workOrderFormula.Metering)
                            {
                                // RunMetering is called only after both the connection and the
                                // Metering flag have been checked, in that order.
                                a1.RunMetering();
                            }
                        }
                        break;

                    case "2":
                        if (a2 != null)
                        {
                            if (!a2.workOrderFormula.Metering)
                            {
                                a2.RunMetering();
                            }
                        }
                        break;

                    case "3":
                        if (a3 != null)
                        {
                            if (!a3.workOrderFormula.Metering)
                            {
                                a3.RunMetering();
                            }
                        }
                        break;

                    case "4":
                        if (a4 != null)
                        {
                            if (!a4.workOrderFormula.Metering)
                            {
                                a4.RunMetering();
                            }
                        }
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same as above for buckets 5–8 on station SWS2.
        /// </summary>
        private void SWS_MachineRun2(string s)
        {
            try
            {
                // Uses cs02, the SWS2 monitor, so buckets 5–8 can start while SWS1 is down.
                if (cs02 == null) return;
                if (!cs02.plcConnectionState.PLCState) return;

                switch (s)
                {
                    case "5":
                        if (a5 != null)
                        {
                            if (!a5.workOrderFormula.Metering)
                            {
                                a5.RunMetering();
                            }
                        }
                        break;

                    case "6":
                        if (a6 != null)
                        {
                            if (!a6.workOrderFormula.Metering)
                            {
                                a6.RunMetering();
                            }
                        }
                        break;

                    case "7":
                        if (a7 != null)
                        {
                            if (!a7.workOrderFormula.Metering)
                            {
                                a7.RunMetering();
                            }
                        }
                        break;

                    case "8":
                        if (a8 != null)
                        {
                            if (!a8.workOrderFormula.Metering)
                            {
                                a8.RunMetering();
                            }
                        }
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Starts metering on the manual scale only while its controller is connected and it is not
        /// already metering.
        /// </summary>
        private void MWS1_MachineRun()
        {
            try
            {
                if (cs03 == null) return;
                // Uses cs03, the monitor that also drives the M3State lamp, so the lamp shows
                // whether a start request can take effect.
                if (!cs03.plcConnectionState.PLCState) return;

                if (M1 != null)
                {
                    // The manual scale checks meterFlag.Metering, the flag bound to MWS1's
                    // xScaleState lamp. The buckets check their formula's Metering instead.
                    if (!M1.meterFlag.Metering)
                    {
                        M1.RunMetering();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        #region 公共事件

        //窗体展示完毕事件，显示权限菜单
        private void WindowRendered(object sender, EventArgs e)
        {
            try
            {
                // The callbacks are registered before the menu loads and the user logs in, so
                // permission events raised during those steps already reach deleg1.
                bu.SetFormAuthCheckDelegentEvent(new UserAuthority.DAL.D_Api.DelegEvent(deleg1));
                bu.SetFormAuthInitDelegentEvent(new UserAuthority.DAL.D_Api.DelegEvent(deleg1));

                //load菜单权限
                this.Menu1.MenuLoad();

                //确认登入
                bu.Login();

                //配方设置/条码管理
                MenuItem m = bu.GetMenu("M007");
                // M007 and M041 use opposite conditions, so when both items exist exactly one of
                // them is visible.
                if (m != null)
                    m.Visibility = Common.Mtd.FoolProofing ? Visibility.Visible : Visibility.Collapsed;

                //物料桶明细
                m = bu.GetMenu("M041");
                if (m != null)
                    m.Visibility = Common.Mtd.FoolProofing ? Visibility.Collapsed : Visibility.Visible;
            }
            catch (Exception ex)
            {
                // Shows the full exception text, stack trace included, where most handlers here
                // show only the message.
                MessageBox.Show(ex.ToString());
            }
        }

        //回溯事件
        private void deleg1(string[] p)
        {
            try
            {
                //检查菜单权限
                System.Collections.Generic.List<UserAuthority.Model.AuthModel> listAuth = bu.GetAuthByMenuNo("M037");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Opens the form for a menu code. Codes with an empty case do nothing. Forms that change
        /// bucket data call back so this screen reloads its bucket materials or stock.
        /// </summary>
        private void MenuClickEvent(string pMenuNo, List<UserAuthority.Model.AuthModel> pListAuth)
        {
            try
            {
                // Each form opens modally with ShowDialog, so this method returns only after the
                // form is closed.
                switch (pMenuNo)
                {
                    case "M001":
                        break;
                    case "M003": //桶仓基础数据

                        frm_MaterialAndBucket f1 = new frm_MaterialAndBucket();
                        // Only this form receives the caller's permission list.
                        f1.listAuthModel = pListAuth;
                        //订阅回调事件，接收另开窗体的数据
                        f1.doDelegCommon += new Forms.frmTemplates.FrmTemp.DelegCommon(
                            delegate(string[] p)
                            {
                                // The callback's arguments are ignored. Any callback reloads the
                                // materials of all eight buckets.
                                this.Menu1_AfterMenuClick("MaterialAndBucket");
                            });
                        f1.ShowDialog();

                        break;
                    case "M004"://reteta
                        Forms.frm_Formula f3 = new frm_Formula();
                        f3.ShowDialog();
                        break;
                    case "M005": //inchidere program
                        // Closing the main window ends the application. This may be a different
                        // window from this one.
                        System.Windows.Application.Current.MainWindow.Close();
                        break;
                    case "M006":


                        break;

                    case "M007": //Coduri bare


                        // This menu item is visible only while fool-proofing is on, as set in
                        // WindowRendered.
                        frm_MaterialBarcode f4 = new frm_MaterialBarcode();
                        f4.ShowDialog();

                        break;

                    case "M008"://桶仓库存调整
                        Forms.frm_BucketStockAdjust f21 = new frm_BucketStockAdjust();
                        //订阅回调事件，接收另开窗体的数据
                        f21.doDelegCommon += new Forms.frmTemplates.FrmTemp.DelegCommon(
                            delegate(string[] p)
                            {
                                // Same kind of reload as after the material form, but for stock
                                // instead of materials.
                                this.Menu1_AfterMenuClick("BucketStock");
                            });
                        f21.ShowDialog();
                        break;
                    case "M009":
                        break;
                    case "M010"://Creeaza ORDIN
                        frm_WorkOrder f10 = new frm_WorkOrder();
                        f10.ShowDialog();

                        break;
                    case "M011": //Inchide ORDINELE
                        frm_FinishWorkOrder f11 = new frm_FinishWorkOrder();
                        f11.ShowDialog();
                        break;

                    case "M012":


                        break;
                    case "M013":// Rap05 Record de cantarire
                        Forms.frm_Rpt_WeighingRecord f13 = new frm_Rpt_WeighingRecord();
                        f13.ShowDialog();
                        break;
                    case "M014": //Inquiry Coduri bare            


                        frm_WeighingBarcode f14 = new frm_WeighingBarcode();
                        f14.ShowDialog();

                        break;
                    case "M015": //Rap07 Jurnal Erori
                        frm_Rpt_ErrorLog f15 = new frm_Rpt_ErrorLog();
                        f15.ShowDialog();
                        break;
                    case "M016": //Rap06 Audit ajustare stiva materii prime
                        frm_Rpt_BucketStockAdjust f16 = new frm_Rpt_BucketStockAdjust();
                        f16.ShowDialog();

                        break;
                    case "M017": //Rap02 Relatia Materie – Fabricat
                        frm_Rpt_WorkOrderCostAnalysis f17 = new frm_Rpt_WorkOrderCostAnalysis();
                        f17.ShowDialog();
                        break;
                    case "M018": //Rap04 Admitere materii prime
                        frm_Rpt_BucketStockInRecord f18 = new frm_Rpt_BucketStockInRecord();
                        f18.ShowDialog();
                        break;
                    case "M019":
                        break;
                    case "M020"://Inquiry inregistrare manuala                    


                        frm_Rpt_ManualWeighingInquiry f20 = new frm_Rpt_ManualWeighingInquiry();
                        f20.ShowDialog();


                        break;
                    case "M021":

                        break;
                    case "M022": //修改密码                    

                        UserAuthority.FormsStyle2.frm_UserChangePassword f22 = new UserAuthority.FormsStyle2.frm_UserChangePassword();
                        f22.ShowDialog();

                        break;

                    case "M023":

                        break;


                    case "M024": //简体中文                    
                        // Each language entry stores a culture name in the shared setting and then
                        // tells the menu to switch to it.
                        UserAuthority.Common.Mtd.Language = "zh-CN";
                        this.Menu1._changeLanguage(UserAuthority.Common.Mtd.Language);
                        break;
                    case "M025": //繁體中文          
                        UserAuthority.Common.Mtd.Language = "zh-TW";
                        this.Menu1._changeLanguage(UserAuthority.Common.Mtd.Language);


                        break;
                    case "M026": //English         
                        UserAuthority.Common.Mtd.Language = "en-US";
                        this.Menu1._changeLanguage(UserAuthority.Common.Mtd.Language);

                        break;
                    case "M027": //Bahasa Indonesia  
                        UserAuthority.Common.Mtd.Language = "id-ID";
                        this.Menu1._changeLanguage(UserAuthority.Common.Mtd.Language);

                        break;
                    case "M028": //Tiếng Việt
                        UserAuthority.Common.Mtd.Language = "vi-VN";
                        this.Menu1._changeLanguage(UserAuthority.Common.Mtd.Language);

                        break;
                    case "M029": //系统设置

                        // With CommType 0, configuration is edited in a local form. With CommType
                        // 1, it goes to the menu handler, which only acts on codes it knows.
                        if (Common.Mtd.CommType == 0)
                        {
                            frm_SystemConfig f29 = new frm_SystemConfig();
                            f29.ShowDialog();
                        }
                        else if (Common.Mtd.CommType == 1)
                        {
                            this.Menu1_AfterMenuClick("SystemConfig");
                        }

                        break;
                    case "M030": //工厂配置
                        if (Common.Mtd.CommType == 0)
                        {
                            frm_FactoryConfig f30 = new frm_FactoryConfig();
                            //订阅回调事件，接收另开窗体的数据
                            f30.ModifyFactoryConfig += new Forms.frm_FactoryConfig.ParamEventArgs(delegate()
                            {
                                // The callback sends "FactoryParaConf", which has no case in
                                // Menu1_AfterMenuClick, so it does not change this screen.
                                this.Menu1_AfterMenuClick("FactoryParaConf");
                            });
                            f30.ShowDialog();
                        }
                        else if (Common.Mtd.CommType == 1)
                        {
                            this.Menu1_AfterMenuClick("FactoryParaConf");
                        }

                        break;
                    case "M031": //退出登录                    

                        // Logs out through the same authorization object that WindowRendered used
                        // to log in.
                        bu.Logout();

                        break;
                    case "M032": //刷新登录                    

                        // Runs the login again without logging out first.
                        bu.Login();

                        break;
                    case "M033":

                        break;
                    case "M034": //权限组管理                    

                        UserAuthority.FormsStyle2.frm_UserGroup f34 = new UserAuthority.FormsStyle2.frm_UserGroup();
                        f34.ShowDialog();


                        break;
                    case "M035": //组权限管理                    

                        UserAuthority.FormsStyle2.frm_GroupAuthUserWinform f35 = new UserAuthority.FormsStyle2.frm_GroupAuthUserWinform();
                        f35.ShowDialog();

                        break;
                    case "M036":

                        break;
                    case "M037":



                        break;
                    case "M038": //用户管理

                        UserAuthority.FormsStyle2.frm_User f38 = new UserAuthority.FormsStyle2.frm_User();
                        f38.ShowDialog();

                        break;
                    case "M039":
                        UserAuthority.FormsStyle2.frm_UserGroupMapping f39 = new UserAuthority.FormsStyle2.frm_UserGroupMapping();
                        f39.ShowDialog();
                        break;
                    case "M040": //生产统计

                        frm_Rpt_BatchReport f40 = new frm_Rpt_BatchReport();
                        f40.ShowDialog();

                        break;
                    case "M041": //物料桶明细
                        // Visible only while fool-proofing is off. Its callback reloads stock the
                        // same way as the stock adjustment form's.
                        frm_TankStorageAdd f41 = new frm_TankStorageAdd();
                        //订阅回调事件，接收另开窗体的数据
                        f41.doDelegCommon += new Forms.frmTemplates.FrmTemp.DelegCommon(
                            delegate(string[] p)
                            {
                                this.Menu1_AfterMenuClick("BucketStock");
                            });
                        f41.ShowDialog();
                        break;
                    case "M042": //系统重置

                        UserAuthority.FormsStyle2.frm_Init f042 = new UserAuthority.FormsStyle2.frm_Init();
                        f042.ShowDialog();

                        break;
                    case "M043": //系列编号

                        frm_FormulaGroup f43 = new frm_FormulaGroup();
                        f43.ShowDialog();

                        break;
                    case "M044": //MFG接口日志

                        frm_MFG_InterfaceLog f44 = new frm_MFG_InterfaceLog();
                        f44.ShowDialog();

                        break;
                    case "M045": //数据备份还原                    

                        // The backup form receives Common.Mtd.Language at creation.
                        DataBackupRestore.PCDataBackRestore f45 = new DataBackupRestore.PCDataBackRestore(Common.Mtd.Language);
                        f45.ShowDialog();

                        break;
                    case "M046": //原料管理                    

                        frm_Material f46 = new frm_Material();
                        f46.ShowDialog();

                        break;
                    case "M047":    //数据分析报表

                        Forms.ReportsForms.frm_Rpt_DataAnalyse frmRtpDataAnalyse = new Forms.ReportsForms.frm_Rpt_DataAnalyse();
                        frmRtpDataAnalyse.ShowDialog();
                        break;
                    // Unknown codes do nothing, like the empty cases above.
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        #endregion
    }
}
