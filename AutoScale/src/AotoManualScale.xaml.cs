/*
 * Builds and runs a WPF screen that shows bucket stock, live weights, a work-order queue and a
 * work-order schedule, all bound by property name to static objects on RealTimeValueMS.
 * Window_Loaded sizes the grids from Mtd.MachineType, creates the cells, starts background loops
 * for the clock and the schedule, creates barcode scanner controls according to FoolProofing and
 * MSEntryLock, and wires MicroScalePCMS and ManualScalePCMS events to each other so each
 * controller's output drives the other. Queue changes raised by either controller reach
 * MicroScale_QueueChange, which redraws the queue and batch grids and then reloads bucket stock.
 * GetBucketQty reads stock on a BackgroundWorker, colours low buckets and switches the PC alarm.
 * Function buttons, menu permissions, F8 manual entry and the close checks act on the same
 * controller fields.
 */
using AutoScale.BLL.Forms;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.StationUI;
using AutoScale.Business.StationUI.OnLineManual;
using AutoScale.Forms;
using AutoScale.Model;
using AutoScale.UserControls;
using static AutoScale.UserControls.uc;
using Common;
using DeviceService;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

namespace AutoScale
{
    /// <summary>
       /// 自动配料主界面
    /// </summary>
    public partial class AotoManualScale : BaseWindow
    {
        /// <summary>
        /// Feeding scanner control, created only when FoolProofing is on. Its AfterFeedinTanks
        /// event reloads bucket stock. It receives scans whose bucket number is "0" or contains
        /// "NO.", and F8 manual entries. It stays null in the other setting combinations.
        /// </summary>
        private UserControls.ucBarcodeScan bs;
        /// <summary>
        /// Manual-scale scanner control, created with "OnlineManualScale" only when MSEntryLock is
        /// on. It receives every scan that is not routed to bs. It stays null otherwise.
        /// </summary>
        private ucBarcodeScanMS bsms;
        /// <summary>
        /// Stock query object, used only inside GetBucketQty. Several BackgroundWorkers can
        /// therefore call it at the same time.
        /// </summary>
        private BLL.Forms.B_MaterialAndBucket bmb = new BLL.Forms.B_MaterialAndBucket();

        /// <summary>
        /// Micro-scale controller. It is created in Window_Loaded and stays null until then, so
        /// later handlers check it before use.
        /// </summary>
        private MicroScalePCMS microScalePCMS;
        /// <summary>
        /// Manual-scale controller. It is one of four subclasses, picked in Window_Loaded from
        /// MSBucket and MSScaleType.
        /// </summary>
        private ManualScalePCMS manualScalePCMS;

        /// <summary>
        /// Serial scanner port opened by BarcodeScan. It stays null when the ScanBarcodeCOM setting
        /// does not have exactly five fields.
        /// </summary>
        private NetRs232 netBarcode;
        /// <summary>
        /// Set once when the window is constructed, as the first entry named "MMicroScale01" in the
        /// static device list, or null if there is none. The local ds in GetBucketQty is a
        /// different variable that hides this one.
        /// </summary>
        private Business.Common.SystemClass.DeviceService ds = Business.Common.SystemClass.LoadDeviceXml.listDeviceServices.Where(g => g.Name == "MMicroScale01").FirstOrDefault();

        /// <summary>
        /// Permission service. WindowRendered uses it for login and menu lookup, and deleg1 uses it
        /// for button rights under menu M037.
        /// </summary>
        private UserAuthority.BLL.B_Api bu = new UserAuthority.BLL.B_Api();

        /// <summary>
        /// The bindings created later in Window_Loaded carry only a path and no Source. They
        /// resolve against the DataContext the new controls inherit, which is why these
        /// DataContexts are set here, before any cell exists.
        /// </summary>
        public AotoManualScale()
        {
            InitializeComponent();
            this.RealTimeGrid.DataContext = RealTimeValueMS.RealTimeWeighing;
            this.ErrorMsg.DataContext = RealTimeValueMS.MachineAlarm;
            this.Barcode.DataContext = RealTimeValueMS.RealTimeWeighing;
            this.GBucketsArea.DataContext = RealTimeValueMS.RealTimeWeighing;
            FunBtn.DataContext = RealTimeValueMS.AutoManualNotify;
        }
     
        /// <summary>
        /// Every setup step runs inside one try. An exception at any step is shown and logged, and
        /// all steps after it are skipped, including scanner creation and the controller wiring.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                #region 桶区相关界面
                //动态添加行列
                while (Buckets1.ColumnDefinitions.Count < Common.Mtd.MachineType / 2)
                {
                    // The while loop tests only Buckets1's column count, and each pass adds one
                    // star column to each of four grids. Integer division means MachineType 20
                    // gives 10 columns and MachineType 7 gives 3.
                    ColumnDefinition C = new ColumnDefinition();
                    C.Width = new GridLength(1, GridUnitType.Star);
                    Buckets1.ColumnDefinitions.Add(C);
                    C = new ColumnDefinition();
                    C.Width = new GridLength(1, GridUnitType.Star);
                    Buckets2.ColumnDefinitions.Add(C);
                    C = new ColumnDefinition();
                    C.Width = new GridLength(1, GridUnitType.Star);
                    this.RealTimeGrid.ColumnDefinitions.Add(C);
                    C = new ColumnDefinition();
                    C.Width = new GridLength(1, GridUnitType.Star);
                    QueueGrid.ColumnDefinitions.Add(C);
                }

                //赋值动态控件
                for (int i = 0; i < this.Buckets1.ColumnDefinitions.Count; i++)
                {
                    //1号称
                    var TEC = new ucBucket2();
                    // Buckets1 holds the odd bucket numbers: column i shows bucket 2i+1 (columns
                    // 0,1,2 show buckets 1,3,5). The property names bound below are built from
                    // this number, so it must match the names on RealTimeWeighing.
                    int realIndex = (i + 1) * 2 - 1;
                    // The bucket number is stored as a string. BindBucketsInfo and GetBucketQty
                    // later filter their tables on it.
                    TEC.Bucket_No = realIndex.ToString();
                    // The last odd bucket is the one just before MachineType; with MachineType 20,
                    // bucket 19 gets the corner style because 19 + 1 == 20.
                    TEC.TbStyle = (realIndex + 1 == Common.Mtd.MachineType ? UserControlStyles.RightDownCorner : UserControlStyles.Vertical);
                    TEC.SetBinding(ucBucket2.xBucketLockStatus, new System.Windows.Data.Binding(string.Format("BucketLocking_NO{0}", realIndex)));
                    TEC.SetBinding(ucBucket2.xMeteringValue, new System.Windows.Data.Binding(string.Format("NO_Metering_{0}", realIndex)));
                    TEC.SetBinding(ucBucket2.xBucketQtyValue, new System.Windows.Data.Binding(string.Format("NO_BucketQty_{0}", realIndex)));
                    // Double-clicking a bucket cell passes its bucket number to
                    // ub_BucketDoubleClick.
                    TEC.BucketDoubleClick += ub_BucketDoubleClick;
                    Buckets1.Children.Add(TEC);
                    System.Windows.Controls.Grid.SetColumn(TEC, i);
                }
                // This second row is built in the same way as the first, but from Buckets2's
                // column count. It uses mirrored styles, with the upper-right corner on the last
                // cell.
                for (int i = 0; i < this.Buckets2.ColumnDefinitions.Count; i++)
                {
                    //2号称
                    var TEC = new ucBucket2();
                    // Buckets2 holds the even bucket numbers: column i shows bucket 2i+2 (columns
                    // 0,1,2 show buckets 2,4,6), the last being MachineType itself.
                    int realIndex = (i + 1) * 2;
                    TEC.Bucket_No = realIndex.ToString();
                    TEC.TbStyle = (realIndex == Common.Mtd.MachineType ? UserControlStyles.RightUpCorner : UserControlStyles.VerticalInvert);
                    TEC.SetBinding(ucBucket2.xBucketLockStatus, new System.Windows.Data.Binding(string.Format("BucketLocking_NO{0}", realIndex)));
                    TEC.SetBinding(ucBucket2.xMeteringValue, new System.Windows.Data.Binding(string.Format("NO_Metering_{0}", realIndex)));
                    TEC.SetBinding(ucBucket2.xBucketQtyValue, new System.Windows.Data.Binding(string.Format("NO_BucketQty_{0}", realIndex)));
                    TEC.BucketDoubleClick += ub_BucketDoubleClick;
                    Buckets2.Children.Add(TEC);
                    System.Windows.Controls.Grid.SetColumn(TEC, i);
                }

                // The two header cells take the left corner styles, so the heads and the generated
                // cells together form one bordered block.
                this.BucketHead1.TbStyle = UserControlStyles.LeftUpCorner;
                this.BucketHead2.TbStyle = UserControlStyles.LeftDownCorner;
                #endregion

                #region 实时称量相关界面
                // There is one live-weight cell per column, not per bucket, so this shows weights
                // 1 to MachineType / 2, bound to NO_1, NO_2, and so on.
                for (int i = 0; i < this.RealTimeGrid.ColumnDefinitions.Count; i++)
                {
                    // Each cell spans one column. The last cell gets the right-corner style and
                    // the rest show borders on both sides.
                    var ut = new ucRealTimeWeighing();
                    int realIndex = i + 1;
                    ut.TbStyle = (realIndex == this.RealTimeGrid.ColumnDefinitions.Count ? UserControlStyles.RightCorner : UserControlStyles.BothSide);
                    ut.SetBinding(ucRealTimeWeighing.xRealTimeValue, new System.Windows.Data.Binding(string.Format("NO_{0}", realIndex)));
                    ut.SetBinding(ucRealTimeWeighing.xTargetValue, new System.Windows.Data.Binding(string.Format("NO_SetWeight_{0}", realIndex)));
                    ut.SetBinding(ucRealTimeWeighing.xAlarmValue, new System.Windows.Data.Binding(string.Format("Alarm_NO_{0}", realIndex)));
                    RealTimeGrid.Children.Add(ut);
                    System.Windows.Controls.Grid.SetColumn(ut, i);
                }
                #endregion

                #region 工单队列界面
                // Queue cells get no bindings. MicroScale_QueueChange writes their texts directly
                // and then calls bindData.
                for (int i = 0; i < this.QueueGrid.ColumnDefinitions.Count; i++)
                {
                    var ut = new ucWorkingOrder();
                    int realIndex = i + 1;
                    ut.TbStyle = (realIndex == this.QueueGrid.ColumnDefinitions.Count ? UserControlStyles.RightCorner : UserControlStyles.BothSide);
                    this.QueueGrid.Children.Add(ut);
                    System.Windows.Controls.Grid.SetColumn(ut, i);
                }
                #endregion

                ErrorMsg.FontColor = CellFontColor.Red;

                // With MachineID 3, the line label reads "#3".
                this.LineNo.Text = "#" + Common.Mtd.MachineID;

                // This loop updates the date and time once a second for the life of the process.
                // Each update is marshalled to the UI thread.
                Task task = new Task(() =>
                {
                    // The loop runs on a thread-pool task that is never stopped. Dispatcher.Invoke
                    // is synchronous, so each tick waits for the UI thread to write both fields
                    // before sleeping again, and the real period is a little over one second.
                    while (true)
                    {
                        this.GridTime.Dispatcher.Invoke(delegate
                        {
                            DateTime now = DateTime.Now;
                            EquipDate.Text = now.ToString("yyyy/MM/dd");
                            EquipTime.Text = now.ToString("HH:mm:ss");
                        });
                        Thread.Sleep(1000);
                    }
                });
                task.Start();

                // The delegate is added to a static event. While that event lives it keeps this
                // window reachable, and it may be raised from any thread.
                // WorkOrderSechdule_Refresh marshals its own UI writes, so this is fine.
                BLL.B_MainForm.ParamEventArgs RefreshWorkOrder_ = delegate ()
                {
                    //刷新工单调度界面
                    WorkOrderSechdule_Refresh();
                };
                BLL.B_MainForm.RefreshWorkOrder += RefreshWorkOrder_;


                // The schedule is first loaded off the UI thread. When the database is down, an
                // error dialog is shown on the UI thread and nothing is loaded.
                Task task1 = new Task(() =>
                {
                    //检测数据库连接
                    if (!Common.Mtd.DatabaseConnectionOK)
                    {
                        Application.Current.Dispatcher.Invoke(
                        new Action(delegate
                        {
                            WMsgBox msg = new WMsgBox("ERROR", "Database connection failure");
                            msg.ShowDialog();
                        }), null);
                        return;
                    }
                    // The refresh queries the database on this task's thread and only hands the
                    // grid update to the UI thread.
                    WorkOrderSechdule_Refresh();
                });
                task1.Start();

                // This runs synchronously on the UI thread. It checks the database itself, so with
                // the database down it can show a second error dialog next to the one from task1.
                BindBucketsInfo();

                // FoolProofing alone creates bs. MSEntryLock alone creates bsms. Both together
                // create both, after clearing each type's static isBarcodeScan flag. With neither
                // setting on, no scanner control exists. The controls are added to the visual tree
                // but hidden, and scans reach them through QueryBarcode.
                if (Common.Mtd.FoolProofing && !Common.Mtd.MSEntryLock)
                {
                    bs = new UserControls.ucBarcodeScan();
                    bs.AfterFeedinTanks += new ucBarcodeScan.FeedinTanks(delegate ()
                    {
                        this.GetBucketQty();
                    });
                    PLCStateGrid.Children.Add(bs);
                    bs.Visibility = Visibility.Hidden;
                    // The casts assume every child of the bucket grids is a ucBucket2, which holds
                    // for the cells added above.
                    for (int i = 0; i < Buckets1.Children.Count; i++)
                    {
                        ((ucBucket2)Buckets1.Children[i]).ShowBucketLock = true;
                    }
                    for (int i = 0; i < Buckets2.Children.Count; i++)
                    {
                        ((ucBucket2)Buckets2.Children[i]).ShowBucketLock = true;
                    }
                }
                else if (!Common.Mtd.FoolProofing && Common.Mtd.MSEntryLock)
                {
                    // The string passed here is the same name used for the bucket variants of the
                    // manual-scale controller below.
                    bsms = new ucBarcodeScanMS("OnlineManualScale");
                    PLCStateGrid.Children.Add(bsms);
                    bsms.Visibility = Visibility.Hidden;
                }
                else if (Common.Mtd.FoolProofing && Common.Mtd.MSEntryLock)
                {
                    // When both scanners are active, the isBarcodeScan flag of each scanner type
                    // is cleared before that scanner is created.
                    UserControls.ucBarcodeScan.isBarcodeScan = false;
                    bs = new UserControls.ucBarcodeScan();
                    bs.AfterFeedinTanks += new ucBarcodeScan.FeedinTanks(delegate ()
                    {
                        this.GetBucketQty();
                    });
                    PLCStateGrid.Children.Add(bs);
                    bs.Visibility = Visibility.Hidden;
                    for (int i = 0; i < Buckets1.Children.Count; i++)
                    {
                        ((ucBucket2)Buckets1.Children[i]).ShowBucketLock = true;
                    }
                    for (int i = 0; i < Buckets2.Children.Count; i++)
                    {
                        ((ucBucket2)Buckets2.Children[i]).ShowBucketLock = true;
                    }


                    UserControls.ucBarcodeScanMS.isBarcodeScan = false;
                    bsms = new ucBarcodeScanMS("OnlineManualScale");
                    PLCStateGrid.Children.Add(bsms);
                    bsms.Visibility = Visibility.Hidden;
                }

                // The micro-scale controller is created in every case, unlike the scanners. Its
                // manualRefresh event only reloads bucket stock through ms_manualRefresh.
                microScalePCMS = new MicroScalePCMS();
                microScalePCMS.Margin = new Thickness(10);
                microScalePCMS.manualRefresh += new MicroScalePCMS.ManualRefresh(ms_manualRefresh);
                // QueueChange is static on both controller classes. Both are hooked to the same
                // handler, so a queue change on either side redraws the same grids.
                MicroScalePCMS.QueueChange += MicroScale_QueueChange;

                // The MSBucket and MSScaleType pair picks which manual-scale controller is
                // created. An MSScaleType other than 0 or 1 leaves manualScalePCMS null, and
                // wiring its events below then fails into the outer catch.
                if (!Common.Mtd.MSBucket && Common.Mtd.MSScaleType == 0)
                    manualScalePCMS = new ManualScalePCMS_Little("MMicroScale01");
                else if (!Common.Mtd.MSBucket && Common.Mtd.MSScaleType == 1)
                    manualScalePCMS = new ManualScalePCMS_Big("MMicroScale01");
                else if (Common.Mtd.MSBucket && Common.Mtd.MSScaleType == 0)
                    manualScalePCMS = new ManualScalePCMSBucket_Little("OnlineManualScale");
                else if (Common.Mtd.MSBucket && Common.Mtd.MSScaleType == 1)
                    manualScalePCMS = new ManualScalePCMSBucket_Big("OnlineManualScale");

                //微机系统自动称称获取工单明细
                microScalePCMS.MSGetWorkOrderDetailEvent += new Action<Model.ManualPC.WorkOrderModel>(manualScalePCMS.GetWorkOrderDetail);
                //微机自动称称开始称量
                microScalePCMS.MSStartWeighingEvent += new Action(manualScalePCMS.MeteringStart);
                //微机自动称称工单打印条码信息
                microScalePCMS.WorkOrderBarcodePrintEvent += new MicroScalePCMS.WorkOrderBarcodePrintArgs(manualScalePCMS.BarcodePrintInfo);
                //自动称称微机完成一批配料
                manualScalePCMS.BatchComppleteEvent += new Action<Model.ManualPC.WorkOrderModel>(microScalePCMS.MSScaleBatchComplete);
                //微机触发打印GS1条码
                manualScalePCMS.PrintCompleteBarcodeEvent += new ManualScalePCMS.PrintCompleteBarcodeEventArgs(microScalePCMS.PrintCompleteBarcode);
                //微机完成一批配料
                ManualScalePCMS.QueueChange += MicroScale_QueueChange;

                // ManualScaleInfo is bound to the static CurrentWorkOrder state, so this binding
                // does not depend on which manual-scale variant was created.
                ManualScaleInfo.DataContext = ManualScalePCMS.CurrentWorkOrder.CurrentState;

                // The controller control is added to PLCStateGrid after the hidden scanners and is
                // left visible, with a 10-unit margin.
                PLCStateGrid.Children.Add(microScalePCMS);

                // This first stock load starts a worker and returns at once. The buckets show
                // their quantities once it finishes.
                this.GetBucketQty();
                if (Common.Mtd.MESExist)
                {
                    // Each completed batch creates a new BatchCompleteReporter and passes it the
                    // order number and batch number.
                    MicroScalePCMS.BatchComplete += new MicroScalePCMS.BatchCompleteEventArgs(delegate (string WorkOrderNo, int Batch)
                    {
                        //上传完工队列
                        new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);
                    });
                  
                    // With MES present, the schedule is also reloaded every 15 seconds on a
                    // background loop that never ends.
                    Task task12 = new Task(() =>
                    {
                        // The first reload comes 15 seconds after start. If the database is down,
                        // the refresh shows a modal dialog through a synchronous Invoke, so this
                        // loop pauses until the user closes the dialog.
                        for (; ; )
                        {
                            Thread.Sleep(15 * 1000);
                            //刷新工单调度界面
                            WorkOrderSechdule_Refresh();
                        }
                    });
                    task12.Start();
                }


                // The scanner port is opened last, after the scanner controls it routes to have
                // been created.
                BarcodeScan();

                // This inner try keeps a Modbus hook failure from reaching the outer catch. The
                // failure is only shown, not logged.
                try
                {
                    if (Common.Mtd.UseModbusInterface)
                    {
                        // The Modbus server raises this on its own thread. The refresh handles
                        // that by marshalling its grid writes.
                        Business.ModbusServer.CustomFunCodeRefreshWOEvent += new Business.ModbusServer.CustomFunCodeRefreshWOArgs(WorkOrderSechdule_Refresh);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            catch (Exception ex)
            {
                // The message text alone is shown. The full exception goes to the FTXTLOG file.
                MessageBox.Show(ex.Message);
                // A scanned code is routed by the bucket number it resolves to: "0" or a value
                // containing "NO." goes to the micro-scale feeding scanner (bs), anything else to
                // the manual-scale scanner (bsms). Each scanner exists only in some
                // FoolProofing/MSEntryLock combinations, so the chosen one can be null here and
                // the scan then ends in the catch below.
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FTXTLOG);
            }
        }

        /// <summary>
        /// Each call builds a new NetRs232 from the setting, replaces netBarcode and opens it. Any
        /// failure, including parse errors, is logged and no dialog is shown.
        /// </summary>
        public void BarcodeScan()
        {
            try
            {
                string[] str = ConfigurationManager.AppSettings["ScanBarcodeCOM"].ToString().Split(new char[] { ',' });
                // The ScanBarcodeCOM setting must list port, baud rate, parity, data bits and stop
                // bits, in that order. With any other number of fields no scanner port is opened.
                // Bad values, or a missing setting, are only logged.
                if (str.Count() == 5)
                {
                    // With "COM3,9600,0,8,1" the fields map to port COM3, 9600 baud, Parity value
                    // 0 (None), 8 data bits and StopBits value 1 (One). The enum casts take the
                    // numbers as they stand.
                    netBarcode = new NetRs232(str[0], int.Parse(str[1]), (Parity)int.Parse(str[2]), int.Parse(str[3]), (StopBits)int.Parse(str[4]));
                    // The handler runs on whatever thread NetRs232 raises DataReceived on, not on
                    // the UI thread.
                    netBarcode.DataReceived += new DeviceService.NetWork.ReceiveEvent.StringDataReceivedHandler(netBarcode_DataReceived);
                    netBarcode.Open();
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FTXTLOG);
            }

        }
        /// <summary>
        /// Each scan is written to the BARCODELOG before any lookup, so a scan is recorded even
        /// when routing it fails.
        /// </summary>
        private void netBarcode_DataReceived(object sender, string data)
        {
            try
            {
                ArrayList alarmMessges = new ArrayList();
                alarmMessges.Add("扫描条码内容：" + data);
                Common.Log.GetIns().WriteReadmeLog(alarmMessges, Log.LogType.BARCODELOG);

                // A new business object is created for every scan. The bucket number is looked up
                // from the barcode text, not taken from it.
                BLL.B_MainForm bmf = new BLL.B_MainForm();
                // Both branches below read bNo, so a null result from this lookup also ends in the
                // catch rather than reaching a scanner.
                string bNo = bmf.GetBarcodeBucketNo(data);
                // Contains matches "NO." anywhere in the value. A bucket number of "NO.05" or "0"
                // goes to bs, and "7" goes to bsms.
                if (bNo == "0" || bNo.Contains("NO."))
                    bs.QueryBarcode(data);
                else
                    bsms.QueryBarcode(data);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FTXTLOG);
            }
        }

        /// <summary>
        /// Opens the parameter dialog for the work order currently on the clicked bucket. A blank
        /// order returns quietly. ShowDialog is modal, so the handler waits for the dialog to
        /// close.
        /// </summary>
        private void ub_BucketDoubleClick(int BucketNo)
        {
            try
            {
                string wo = RealTimeValueMS.GetWorkOrderNo(BucketNo);
                if (string.IsNullOrWhiteSpace(wo)) return;
                frm_ModifyParameter smp = new frm_ModifyParameter(wo, BucketNo);
                smp.FinishUpdate += delegate ()
                {
                    // The order's parameters in the static real-time state are reloaded only when
                    // the dialog reports a finished update.
                    RealTimeValueMS.UpdateWorkOrderParameter(wo);
                };
                smp.ShowDialog();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FTXTLOG);
            }
        }

        /// <summary>
        /// The argument is ignored. GetBucketQty only starts a worker that catches its own errors,
        /// so this catch covers little more than starting the worker.
        /// </summary>
        private void ms_manualRefresh(object obj)
        {
            try
            {
                this.GetBucketQty();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FTXTLOG);
            }
        }

        private void MicroScale_QueueChange()
        {
            // This handler is raised by both scale controllers, possibly off the UI thread, so
            // each grid update is marshalled through the dispatcher. Each update has its own catch
            // so that a failure in one grid does not stop the others.
            QueueGrid.Dispatcher.Invoke(new Action(delegate ()
            {
                // Dispatcher.Invoke runs inline when the caller is already on the UI thread.
                // Otherwise it blocks the caller until the grid is redrawn.
                try
                {
                    //界面显示工单队列
                    for (int i = 0; i < this.QueueGrid.Children.Count; i++)
                    {
                        // Slots are filled from the back of the queue: slot 0 shows the last
                        // queued order, slot 1 the one before it. When the queue is shorter than
                        // the grid, the extra slots are blanked.
                        int index = MicroScalePCMS.qScaleSchedulingModels.Count - 1 - i;
                        ucWorkingOrder ut = (ucWorkingOrder)this.QueueGrid.Children[i];
                        if (index < 0)
                        {
                            ut.R0Text = string.Empty;
                            ut.R1Text = string.Empty;
                            ut.R2Text = string.Empty;
                            ut.R3Text = string.Empty;
                            ut.bindData();
                            continue;
                        }
                        // With three queued orders and ten slots, slot 0 shows index 2, slot 1
                        // index 1, slot 2 index 0, and slots 3 to 9 are blank.
                        ut.R0Text = MicroScalePCMS.qScaleSchedulingModels.ElementAt(index).WorkOrderNo;
                        ut.R1Text = MicroScalePCMS.qScaleSchedulingModels.ElementAt(index).CurrentBatch.ToString();

                        #region 报警颜色
                        //当前工单是否出现报警状态
                        if (MicroScalePCMS.qScaleSchedulingModels.ElementAt(index).listAlarmInformationModels != null)
                            if (MicroScalePCMS.qScaleSchedulingModels.ElementAt(index).listAlarmInformationModels.Where(at => at.AlarmType == 2 || at.AlarmType == 3).Count() > 0)
                            {
                                // Any alarm of type 2 or 3 turns the batch text red. Other alarm
                                // types, an empty list or a null list give the fixed RGB
                                // 18,250,177 colour.
                                ut.R1Foreground = Colors.Red;
                            }
                            else
                            {
                                ut.R1Foreground = Color.FromRgb(18, 250, 177);
                            }
                        else
                        {
                            ut.R1Foreground = Color.FromRgb(18, 250, 177);
                        }
                        #endregion


                        //当前工单正完成配料
                        if (MicroScalePCMS.qScaleSchedulingModels.ElementAt(index).isWeighing)
                        {
                            // Target and actual totals count only the channels whose
                            // ChannelNo_Sort is at most 2i+2, so slot 0 sums channels up to 2,
                            // slot 1 up to 4. SetValue is scaled by 1000 (0.25 becomes 250) while
                            // WeighingValue is summed as is.
                            ut.R2Text = MicroScalePCMS.qScaleSchedulingModels.ElementAt(index).listFormulaModels == null ? "0" : MicroScalePCMS.qScaleSchedulingModels.ElementAt(index).listFormulaModels.
                                Where(cs => cs.ChannelNo_Sort <= 2 * i + 2).
                                Sum(st => double.Parse((st.SetValue * 1000).ToString())).ToString();
                            // A null formula list shows "0" here, as in the target total above.
                            ut.R3Text = MicroScalePCMS.qScaleSchedulingModels.ElementAt(index).listFormulaModels != null
                                ? MicroScalePCMS.qScaleSchedulingModels.ElementAt(index).listFormulaModels.
                                Where(cs => cs.ChannelNo_Sort <= 2 * i + 2).
                                Sum(wt => wt.WeighingValue).ToString() : "0";
                        }
                        else
                        {
                            // Orders not weighing show zero for both totals, whatever their
                            // formula list holds.
                            ut.R2Text = "0";
                            ut.R3Text = "0";
                        }

                        // The R texts are plain properties, so nothing is shown until bindData
                        // pushes them to the cell.
                        ut.bindData();
                    }
                }
                catch (Exception ex)
                {
                    Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FTXTLOG);
                }

            }));




            // The children of WorkOrderScaleGrid are assumed to be ucWorkOrderBatch cells. Slot i
            // shows entry i of listWorkOrderNotifys in list order, not reversed like the queue.
            WorkOrderScaleGrid.Dispatcher.Invoke(new Action(delegate ()
            {
                try
                {
                    //更新中央调度的工单的称量批次
                    for (int i = 0; i < this.WorkOrderScaleGrid.Children.Count; i++)
                    {
                        ucWorkOrderBatch txt = (ucWorkOrderBatch)this.WorkOrderScaleGrid.Children[i];
                        // Every slot is blanked first so that slots past the end of the list show
                        // nothing instead of a stale order.
                        txt.WorkOrderNo = string.Empty;
                        txt.Batch = string.Empty;
                        // With two notifications and four slots, slots 0 and 1 are filled and
                        // slots 2 and 3 stay blank.
                        if (RealTimeValueMS.listWorkOrderNotifys.Count <= i) continue;
                        txt.WorkOrderNo = RealTimeValueMS.listWorkOrderNotifys[i].WorkOrderNo;
                        txt.Batch = RealTimeValueMS.listWorkOrderNotifys[i].Batch.ToString();
                    }
                }
                catch (Exception ex)
                {
                    Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FTXTLOG);
                }
            }));




            // This is the same slot filling as above, but from listMSWorkOrderNotifys into
            // MSWorkOrderScaleGrid.
            MSWorkOrderScaleGrid.Dispatcher.Invoke(new Action(delegate ()
            {
                try
                {
                    //更新微机任务的工单批次界面
                    for (int i = 0; i < this.MSWorkOrderScaleGrid.Children.Count; i++)
                    {
                        ucWorkOrderBatch txt = (ucWorkOrderBatch)this.MSWorkOrderScaleGrid.Children[i];
                        txt.WorkOrderNo = string.Empty;
                        txt.Batch = string.Empty;
                        if (RealTimeValueMS.listMSWorkOrderNotifys.Count <= i) continue;
                        txt.WorkOrderNo = RealTimeValueMS.listMSWorkOrderNotifys[i].WorkOrderNo;
                        txt.Batch = RealTimeValueMS.listMSWorkOrderNotifys[i].Batch.ToString();
                    }
                }
                catch (Exception ex)
                {
                    Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FTXTLOG);
                }
            }));

            // These run on the calling thread after all three grid updates have returned. The
            // stock reload only starts a worker.
            try
            {
                //显示桶相关信息
                this.GetBucketQty();
                //刷新联机工单
                BLL.B_MainForm.RefreshWorkOrderList();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FTXTLOG);
            }

        }

        /// <summary>
        /// 绑定调度时的桶信息
        /// </summary>
        private void BindBucketsInfo()
        {
            // Called from Window_Loaded and from menu handlers, on the UI thread. The query runs
            // on the calling thread, and the Invoke below then runs inline.
            try
            {
                //检测数据库连接
                if (!Common.Mtd.DatabaseConnectionOK)
                {
                    Application.Current.Dispatcher.Invoke(
                    new Action(delegate
                    {
                        WMsgBox msg = new WMsgBox("ERROR", "Database connection failure");
                        msg.ShowDialog();
                    }), null);
                    return;
                }

                BLL.B_MainForm bmf = new BLL.B_MainForm();
                // Only the BucketNo, PartNo and IOValue columns of this table are read.
                DataTable dt = bmf.GetBucketsInfo();
                // One view is reused for both rows and its RowFilter is replaced for each bucket.
                // Only the first matching row is used.
                DataView dv = new DataView(dt);

                this.GBucketsArea.Dispatcher.Invoke(new Action(delegate ()
                {
                    for (int i = 0; i < this.Buckets1.Children.Count; i++)
                    {
                        var TEC = (ucBucket2)this.Buckets1.Children[i];
                        // The station info table uses plain bucket numbers such as '3', while the
                        // stock table in GetBucketQty uses 'NO.03'. A bucket with no matching row
                        // keeps its previous part number and image.
                        dv.RowFilter = "BucketNo='" + TEC.Bucket_No + "'";
                        // Bucket_No holds only digits set in Window_Loaded, so the filter string
                        // needs no quote escaping.
                        if (dv.Count > 0)
                        {
                            TEC.Bucket_PN = dv[0]["PartNo"].ToString();
                            // IOValue is passed as the image value. BindData then applies both
                            // properties to the cell.
                            TEC.Bucket_Img = dv[0]["IOValue"].ToString();
                            TEC.BindData();
                        }
                    }
                    for (int i = 0; i < this.Buckets2.Children.Count; i++)
                    {
                        var TEC = (ucBucket2)this.Buckets2.Children[i];
                        dv.RowFilter = "BucketNo='" + TEC.Bucket_No + "'";
                        if (dv.Count > 0)
                        {
                            TEC.Bucket_PN = dv[0]["PartNo"].ToString();
                            TEC.Bucket_Img = dv[0]["IOValue"].ToString();
                            TEC.BindData();
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                // Unlike the schedule refresh, a failure here is shown to the user as well as
                // logged.
                MessageBox.Show(ex.Message);
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FTXTLOG);
            }
        }

        /// <summary>
        /// 刷新工单队列界面
        /// </summary>
        private void WorkOrderSechdule_Refresh()
        {
            // Callers include the start-up task, the 15-second loop, the RefreshWorkOrder and
            // Modbus events, and the SWITCH and END buttons, so it may run on any thread. The
            // query runs on the caller's thread and only the grid writes are marshalled.
            try
            {
                //检测数据库连接
                if (!Common.Mtd.DatabaseConnectionOK)
                {
                    Application.Current.Dispatcher.Invoke(
                    new Action(delegate
                    {
                        WMsgBox msg = new WMsgBox("ERROR", "Database connection failure");
                        msg.ShowDialog();
                    }), null);
                    return;
                }

                BLL.B_MainForm bmf = new BLL.B_MainForm();
                // Rows are taken in the order the query returns them. The columns read are
                // WorkOrderNo, BatchNum, FormulaCode and OrderState.
                DataTable dt = bmf.GetWorkOrderList();
                // At most four rows are shown because GWoSchedule holds exactly four ucWoSchedule
                // cells. Indexing Children[i] below depends on k never exceeding that.
                int k = dt.Rows.Count > 4 ? 4 : dt.Rows.Count;
                //如果DataTable返回数据表中大于4条数据将只取出前四条数据显示,不够时将所有数据显示

                this.GWoSchedule.Dispatcher.Invoke(new Action(delegate ()
                {
                    //先将4条数据清空
                    for (int i = 0; i < this.GWoSchedule.Children.Count; i++)
                    {
                        // Every cell is cleared before any is filled, so a shorter list leaves the
                        // trailing cells empty.
                        var TEC = (ucWoSchedule)this.GWoSchedule.Children[i];
                        TEC.C0Text = string.Empty;
                        TEC.C1Text = string.Empty;
                        TEC.C2Text = string.Empty;
                        TEC.C3Text = string.Empty;
                        TEC.BindData();
                    }
                    //再将逐个数据赋值
                    int maxSize = 0;
                    for (int i = 0; i < k; i++)
                    {
                        var TEC = (ucWoSchedule)this.GWoSchedule.Children[i];
                        // The first column shows the 1-based position in the list.
                        TEC.C0Text = (i + 1).ToString();
                        TEC.C1Text = dt.Rows[i]["WorkOrderNo"].ToString();
                        TEC.C2Text = dt.Rows[i]["BatchNum"].ToString();
                        TEC.C3Text = dt.Rows[i]["FormulaCode"].ToString();
                        // The order number and the formula code are padded to the same length so
                        // that both lines of a cell line up; maxSize is recomputed for each row.
                        maxSize = TEC.C1Text.Length > TEC.C3Text.Length ? TEC.C1Text.Length : TEC.C3Text.Length;
                        // With "WO123" and "F1", maxSize is 5 and the formula text becomes "F1"
                        // followed by three spaces.
                        TEC.C1Text = TEC.C1Text.PadRight(maxSize, ' ');
                        TEC.C3Text = TEC.C3Text.PadRight(maxSize, ' ');
                        // An OrderState other than 1, 2 or 3 leaves TbColor as it was from the
                        // last refresh, because the clearing loop above does not reset it.
                        switch (dt.Rows[i]["OrderState"].ToString())
                        {
                            // States 1, 2 and 3 map to the Waiting, Running and Finished colours.
                            case "1":
                                TEC.TbColor = WoScheduleColor.Waiting;
                                break;
                            case "2":
                                TEC.TbColor = WoScheduleColor.Running;
                                break;
                            case "3":
                                TEC.TbColor = WoScheduleColor.Finished;
                                break;
                        }

                        TEC.BindData();
                    }
                }));
            }
            catch (Exception ex)
            {
                // Schedule failures are only logged. The grid keeps whatever it showed before.
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FTXTLOG);
            }
        }

        /// <summary>
        /// Reached through OnMenuAfterMenuClick. MaterialAndBucket reloads bucket info and stock,
        /// FactoryParaConf reloads bucket info only, BucketStock reloads stock, UserLogin refreshes
        /// the function button state, and any other code is ignored.
        /// </summary>
        private void Menu1_AfterMenuClick(string MenuCode)
        {
            switch (MenuCode)
            {
                case "MaterialAndBucket":
                    this.GBucketsArea.Dispatcher.Invoke(new Action(delegate
                    {
                        BindBucketsInfo();
                        GetBucketQty();
                    }));

                    break;
                case "FactoryParaConf":
                    this.GBucketsArea.Dispatcher.Invoke(new Action(delegate
                    {
                        BindBucketsInfo();
                    }));
                    break;
                case "BucketStock":
                    GetBucketQty();
                    break;
                case "UserLogin":
                    // The function buttons are bound to AutoManualNotify. This only makes them
                    // re-read their status.
                    FunBtn.SetButtonStatus();
                    break;
            }
        }

        /// <summary>
        /// The menu code is not used. The four headers re-read their text resources after a
        /// language change.
        /// </summary>
        private void Menu1_ChangeLang(string MenuCode)
        {
            BucketHead1.BindResource();
            BucketHead2.BindResource();
            RealTimeWeighingHead.BindResource();
            WorkingOrderHead.BindResource();
        }

        /// <summary>
        /// 获取桶剩余量
        /// </summary>
        private void GetBucketQty()
        {
            // Each call starts a new BackgroundWorker. Calls that overlap are not serialised and
            // may finish in any order.
            System.ComponentModel.BackgroundWorker GetBucketQty = new System.ComponentModel.BackgroundWorker();
            // DoWork runs on a thread-pool thread. Every exception is caught and logged here, so a
            // failed load leaves the old quantities and colours in place.
            GetBucketQty.DoWork += delegate (object send, DoWorkEventArgs args)
            {
                try
                {
                    // Table 0 must have BucketNo values of the form 'NO.xx' and a Qty column. A
                    // null DataSet or one with no tables changes nothing.
                    DataSet ds = bmb.GetBucketsQty();
                    if (ds != null)
                    {
                        if (ds.Tables.Count > 0)
                        {
                            // Low-stock colouring and the PC alarm are evaluated only when a
                            // positive threshold is configured. A value of zero or less turns the
                            // whole check off, but the quantities below are still updated.
                            if (Common.Mtd.BucketLowGaugeValue > 0)
                            {
                                // The Invoke blocks this worker until colouring and the alarm
                                // decision have finished on the UI thread. The quantity texts
                                // below are written only afterwards.
                                this.GBucketsArea.Dispatcher.Invoke(new Action(delegate
                                {
                                    // The view is built on the UI thread over the table this
                                    // worker loaded. The worker does not touch the table until the
                                    // Invoke returns.
                                    var dv = new DataView(ds.Tables[0]);
                                    var flag = false;
                                    for (int i = 0; i < this.Buckets1.Children.Count; i++)
                                    {
                                        var TEC = (ucBucket2)this.Buckets1.Children[i];
                                        // Bucket numbers are written as 'NO.' plus two digits, so
                                        // bucket 3 becomes 'NO.03'. Bucket numbers above 99 would
                                        // not be padded.
                                        dv.RowFilter = "BucketNo='NO." + TEC.Bucket_No.PadLeft(2, '0') + "'";
                                        // With a threshold of 500, a Qty of 480 or 500 turns the
                                        // bucket red and a Qty of 600 resets it. A bucket with no
                                        // stock row is also treated as low.
                                        if (dv.Count > 0)
                                        {
                                            if (decimal.Parse(dv[0]["Qty"].ToString()) <= Common.Mtd.BucketLowGaugeValue)
                                            {
                                                TEC.BucketStatusColor = BucketsColor.Red;
                                                flag = true;
                                            }
                                            else
                                                TEC.BucketStatusColor = BucketsColor.Default;
                                        }
                                        else
                                        {
                                            TEC.BucketStatusColor = BucketsColor.Red;
                                            flag = true;
                                        }
                                    }
                                    // The even-numbered row gets the same test as the odd row, and
                                    // it sets the same flag.
                                    for (int i = 0; i < this.Buckets2.Children.Count; i++)
                                    {
                                        var TEC = (ucBucket2)this.Buckets2.Children[i];
                                        dv.RowFilter = "BucketNo='NO." + TEC.Bucket_No.PadLeft(2, '0') + "'";
                                        if (dv.Count > 0)
                                        {
                                            if (decimal.Parse(dv[0]["Qty"].ToString()) <= Common.Mtd.BucketLowGaugeValue)
                                            {
                                                TEC.BucketStatusColor = BucketsColor.Red;
                                                flag = true;
                                            }
                                            else
                                                TEC.BucketStatusColor = BucketsColor.Default;
                                        }
                                        else
                                        {
                                            TEC.BucketStatusColor = BucketsColor.Red;
                                            flag = true;
                                        }
                                    }
                                    // The PC alarm is switched only on a change of state (on when
                                    // a bucket is low and the alarm is off, off when all buckets
                                    // are fine and the alarm is on), and the call runs on a worker
                                    // thread so the UI thread is not blocked.
                                    if (flag)
                                    {
                                        // PCAlarm on the shared MachineAlarm object gives the
                                        // current state. Checking it first keeps repeated reloads
                                        // from resending the same command.
                                        if (!RealTimeValueMS.MachineAlarm.PCAlarm)
                                            if (microScalePCMS != null)
                                            {
                                                // A new worker is used for each switch. No code here
                                                // waits for the command to finish, so the next
                                                // reload may still see the old PCAlarm state.
                                                BackgroundWorker bg = new BackgroundWorker();
                                                bg.DoWork += delegate (object send1, DoWorkEventArgs args1)
                                                {
                                                    //开启PC警报
                                                    microScalePCMS.PCAlarmON();
                                                };
                                                bg.RunWorkerAsync();
                                            }
                                    }
                                    else
                                    {
                                        // The alarm is turned off only when no bucket was flagged
                                        // in either row.
                                        if (RealTimeValueMS.MachineAlarm.PCAlarm)
                                            if (microScalePCMS != null)
                                            {
                                                BackgroundWorker bg = new BackgroundWorker();
                                                bg.DoWork += delegate (object send1, DoWorkEventArgs args1)
                                                {
                                                    //关闭PC警报
                                                    microScalePCMS.PCAlarmOFF();
                                                };
                                                bg.RunWorkerAsync();
                                            }
                                    }
                                }));
                            }

                            #region 赋值给实际变量
                            // Only buckets NO.01 to NO.20 have quantity properties; rows for any
                            // other bucket number are ignored. "{0:N0}" rounds to a whole number
                            // with group separators, so 1234.6 is shown as 1,235.
                            foreach (DataRow rw in ds.Tables[0].Rows)
                            {
                                // The values are written on the worker thread, after the colouring
                                // Invoke has returned.
                                switch (rw["BucketNo"].ToString())
                                {
                                    case "NO.01":
                                        RealTimeValueMS.RealTimeWeighing.NO_BucketQty_1 = string.Format("{0:N0}", double.Parse(rw["Qty"].ToString()));
                                        break;
                                    case "NO.02":
                                        RealTimeValueMS.RealTimeWeighing.NO_BucketQty_2 = string.Format("{0:N0}", double.Parse(rw["Qty"].ToString()));
                                        break;
                                    case "NO.03":
                                        RealTimeValueMS.RealTimeWeighing.NO_BucketQty_3 = string.Format("{0:N0}", double.Parse(rw["Qty"].ToString()));
                                        break;
                                    case "NO.04":
                                        RealTimeValueMS.RealTimeWeighing.NO_BucketQty_4 = string.Format("{0:N0}", double.Parse(rw["Qty"].ToString()));
                                        break;
                                    case "NO.05":
                                        RealTimeValueMS.RealTimeWeighing.NO_BucketQty_5 = string.Format("{0:N0}", double.Parse(rw["Qty"].ToString()));
                                        break;
                                    case "NO.06":
                                        RealTimeValueMS.RealTimeWeighing.NO_BucketQty_6 = string.Format("{0:N0}", double.Parse(rw["Qty"].ToString()));
                                        break;
                                    case "NO.07":
                                        RealTimeValueMS.RealTimeWeighing.NO_BucketQty_7 = string.Format("{0:N0}", double.Parse(rw["Qty"].ToString()));
                                        break;
                                    case "NO.08":
                                        RealTimeValueMS.RealTimeWeighing.NO_BucketQty_8 = string.Format("{0:N0}", double.Parse(rw["Qty"].ToString()));
                                        break;
                                    case "NO.09":
                                        RealTimeValueMS.RealTimeWeighing.NO_BucketQty_9 = string.Format("{0:N0}", double.Parse(rw["Qty"].ToString()));
                                        break;
                                    case "NO.10":
                                        RealTimeValueMS.RealTimeWeighing.NO_BucketQty_10 = string.Format("{0:N0}", double.Parse(rw["Qty"].ToString()));
                                        break;
                                    case "NO.11":
                                        RealTimeValueMS.RealTimeWeighing.NO_BucketQty_11 = string.Format("{0:N0}", double.Parse(rw["Qty"].ToString()));
                                        break;
                                    case "NO.12":
                                        RealTimeValueMS.RealTimeWeighing.NO_BucketQty_12 = string.Format("{0:N0}", double.Parse(rw["Qty"].ToString()));
                                        break;
                                    case "NO.13":
                                        RealTimeValueMS.RealTimeWeighing.NO_BucketQty_13 = string.Format("{0:N0}", double.Parse(rw["Qty"].ToString()));
                                        break;
                                    case "NO.14":
                                        RealTimeValueMS.RealTimeWeighing.NO_BucketQty_14 = string.Format("{0:N0}", double.Parse(rw["Qty"].ToString()));
                                        break;
                                    case "NO.15":
                                        RealTimeValueMS.RealTimeWeighing.NO_BucketQty_15 = string.Format("{0:N0}", double.Parse(rw["Qty"].ToString()));
                                        break;
                                    case "NO.16":
                                        RealTimeValueMS.RealTimeWeighing.NO_BucketQty_16 = string.Format("{0:N0}", double.Parse(rw["Qty"].ToString()));
                                        break;
                                    case "NO.17":
                                        RealTimeValueMS.RealTimeWeighing.NO_BucketQty_17 = string.Format("{0:N0}", double.Parse(rw["Qty"].ToString()));
                                        break;
                                    case "NO.18":
                                        RealTimeValueMS.RealTimeWeighing.NO_BucketQty_18 = string.Format("{0:N0}", double.Parse(rw["Qty"].ToString()));
                                        break;
                                    case "NO.19":
                                        RealTimeValueMS.RealTimeWeighing.NO_BucketQty_19 = string.Format("{0:N0}", double.Parse(rw["Qty"].ToString()));
                                        break;
                                    case "NO.20":
                                        RealTimeValueMS.RealTimeWeighing.NO_BucketQty_20 = string.Format("{0:N0}", double.Parse(rw["Qty"].ToString()));
                                        break;
                                    default:
                                        break;
                                }
                            }
                            #endregion
                        }
                    }
                }
                catch (Exception ex)
                {
                    Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FTXTLOG);
                }
            };
            // RunWorkerAsync returns at once, so callers never wait for the stock to load.
            GetBucketQty.RunWorkerAsync();
        }

        private void FunBtn_FuntionButtonClick(object obj)
        {
            try
            {
                // The button sends a FunctionType as an object. The cast fails into the catch for
                // any other type. AM, RESET, SWITCH and END are handled, and any other value does
                // nothing.
                switch ((ucFuncButton2.FunctionType)obj)
                {
                    // AM switches the micro-scale controller between automatic and manual. Nothing
                    // happens before the controller exists.
                    case ucFuncButton2.FunctionType.AM:
                        if (this.microScalePCMS != null)
                        {
                            microScalePCMS.AutoManualMode();
                        }
                        break;
                    case ucFuncButton2.FunctionType.RESET:
                        // RESET asks first, using resources A0048 and A0049. Answering No returns
                        // without any reset.
                        if (MessageBox.Show(Application.Current.FindResource("A0048") + "?", Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            if (this.microScalePCMS != null)
                            {
                                microScalePCMS.PCRest();
                            }
                            // Reset writes a close command to the discharge cover only when the
                            // cover is reported as not open. When it is open, the method returns
                            // right after the micro-scale reset.
                            if (this.manualScalePCMS.DischargeCoverIsOpen) return;
                            // The close command goes to the manual-scale controller, after the
                            // micro-scale reset.
                            manualScalePCMS.WriteDischargeCoverClose();
                        }
                        else
                            return;
                        break;
                    case ucFuncButton2.FunctionType.SWITCH:
                        BLL.B_MainForm bmf1 = new BLL.B_MainForm();
                        // Skipping an order is refused unless the business layer allows jumping
                        // the queue. The in-memory batch is updated before the database jump state
                        // is written.
                        if (!bmf1.CanJumpOrderQueue())
                        {
                            new WMsgBox("ALARM", Application.Current.FindResource("A0044").ToString()).ShowDialog();
                            return;
                        }

                        // The order and batch are read from the shared real-time state at the time
                        // of the click, before the confirmation dialog is shown.
                        string workOrderNo = RealTimeValueMS.CurrentWorkOrderNo;
                        int batch = RealTimeValueMS.CurrentBatch;

                        if (string.IsNullOrEmpty(workOrderNo))
                        {
                            new WMsgBox("ALARM", Application.Current.FindResource("A0045").ToString()).ShowDialog();
                            return;
                        }

                        if (MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) return;
                        // false is passed here, while END passes true for the same call.
                        RealTimeValueMS.UpdateWorkOrderBatch(workOrderNo, batch, false);

                        // After the database jump state is written, the schedule is reloaded so
                        // the grid shows the new order.
                        bmf1.UpdateJumpState(workOrderNo);
                        WorkOrderSechdule_Refresh();
                        new WMsgBox("Message", Application.Current.FindResource("A0047").ToString()).ShowDialog();
                        break;
                    case ucFuncButton2.FunctionType.END:
                        // END needs a current order, just as SWITCH does, but it does not check
                        // CanJumpOrderQueue.
                        string workOrderNo2 = RealTimeValueMS.CurrentWorkOrderNo;
                        var batch2 = RealTimeValueMS.CurrentBatch;
                        if (string.IsNullOrEmpty(workOrderNo2))
                        {
                            new WMsgBox("ALARM", Application.Current.FindResource("A0045").ToString()).ShowDialog();
                            return;
                        }

                        if (MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) return;

                        // Only WorkOrderNo and TargetBatchNum are set. The other fields keep their
                        // default values when the model is passed to UpdateWorkOrder.
                        WorkOrderModel model = new WorkOrderModel();
                        model.WorkOrderNo = workOrderNo2;
                        // Finishing an order sets its target batch count to the current batch, so
                        // with the current batch at 3 the order is closed after 3 batches.
                        model.TargetBatchNum = batch2;

                        B_WorkOrder bmf = new B_WorkOrder();
                        bmf.UpdateWorkOrder(model);
                        // The database target is written first and the in-memory batch is updated
                        // afterwards, which is the reverse of the SWITCH order.
                        RealTimeValueMS.UpdateWorkOrderBatch(workOrderNo2, batch2, true);

                        WorkOrderSechdule_Refresh();
                        new WMsgBox("Message", Application.Current.FindResource("A0047").ToString()).ShowDialog();
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FTXTLOG);
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With no micro-scale controller, for example when Window_Loaded failed before
            // creating it, the window closes without any prompt.
            if (this.microScalePCMS != null)
            {
                // The window cannot be closed while the micro-scale state machine is not IDLE.
                // When it is IDLE, the user must confirm before the control is unloaded.
                if (this.microScalePCMS.MState != StateMachine.IDLE)
                {
                    MessageBox.Show(Application.Current.FindResource("A0050").ToString());
                    e.Cancel = true;
                    return;
                }
                else
                {
                    // The prompt uses resources A0051 and A0049. Any answer other than Yes cancels
                    // the close.
                    System.Windows.MessageBoxResult result = System.Windows.MessageBox.Show(Application.Current.FindResource("A0051").ToString() + "?", Application.Current.FindResource("A0049").ToString(), System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question);
                    if (result != System.Windows.MessageBoxResult.Yes)
                    {
                        e.Cancel = true;
                        return;
                    }
                    // The controller is released before the window finishes closing.
                    // Window_Unloaded then shuts the application down.
                    this.microScalePCMS.UserControlUnloaded();
                }
            }
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloading this main window ends the whole application.
            Application.Current.Shutdown();
        }

        private void SomeCommandAction(object sender, ExecutedRoutedEventArgs e)
        {
            // The command's Text is compared, so the command must be a RoutedUICommand whose Text
            // is "F8". Other texts do nothing.
            switch ((string)((RoutedUICommand)e.Command).Text)
            {
                case "F8":
                    // F8 offers manual barcode entry only when the micro-scale scanner (bs)
                    // exists.
                    if (bs != null)
                    {
                        ManualBarcode manualBarcode = new ManualBarcode();
                        // Manual entries go straight to bs, skipping the scan log and the
                        // bucket-number routing in netBarcode_DataReceived.
                        manualBarcode.manualBarcodeComplete += bs.QueryBarcode;
                        manualBarcode.ShowDialog();
                    }
                    break;
            }
        }

        private void WindowRendered(object sender, EventArgs e)
        {
            try
            {
                // The permission callbacks are registered before the menu is loaded and the user
                // logs in, so the button permissions are applied during login.
                bu.SetFormAuthCheckDelegentEvent(deleg1);
                bu.SetFormAuthInitDelegentEvent(deleg1);
                // The menu must be loaded before Login and GetMenu, because the menu lookups below
                // search the loaded items.
                Menu1.MenuLoad();
                // Login runs the callbacks registered above, which set the function button rights.
                bu.Login();

                // The M007 menu is visible only when FoolProofing is on. A menu missing from the
                // loaded set is skipped.
                var Authmenu = this.bu.GetMenu("M007");//切换防呆菜单
                if (Authmenu != null)
                {
                    Authmenu.Visibility = Common.Mtd.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                }

                var Bucketeu = this.bu.GetMenu("M041");//桶条码管理
                if (Bucketeu != null)
                {
                    // With MSBucket and MSEntryLock both on, the M041 menu is shown whatever the
                    // FoolProofing setting is.
                    if (Common.Mtd.MSBucket && Common.Mtd.MSEntryLock)
                    {
                        Bucketeu.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        // The bucket barcode menu is shown when MSBucket and MSEntryLock are both
                        // on, or when FoolProofing is off. Otherwise it is hidden.
                        Bucketeu.Visibility = Visibility.Hidden;
                        if (!Common.Mtd.FoolProofing) Bucketeu.Visibility = Visibility.Visible;
                    }
                }
            }
            catch (Exception EX)
            {
                // Errors here are shown with the full exception text and are not logged.
                MessageBox.Show(EX.ToString());
            }
        }

        #region 权限

        /// <summary>
        /// The same method serves as both the check and the init callback. The menu-number array
        /// passed in is not read, and M037 is always queried.
        /// </summary>
        private void deleg1(string[] p)
        {
            try
            {
                // Each function button is enabled only if the user's rights for menu M037 include
                // the matching AuthNo: Reset, Switch or Finish. Surrounding spaces in AuthNo are
                // ignored.
                var auths = bu.GetAuthByMenuNo("M037");//工单队列菜单
                // Each right is found by a separate pass over the same list. A right with no
                // matching AuthNo leaves its button disabled.
                var aference = false;
                foreach (var auth in auths)
                    if (auth.AuthNo.Trim() == "Reset") { aference = true; break; }
                FunBtn.ImgReset.IsEnabled = aference;

                aference = false;
                foreach (var auth in auths)
                    if (auth.AuthNo.Trim() == "Switch") { aference = true; break; }
                // Switch controls the SWITCH button image, ImgChaDan.
                FunBtn.ImgChaDan.IsEnabled = aference;

                aference = false;
                foreach (var auth in auths)
                    if (auth.AuthNo.Trim() == "Finish") { aference = true; break; }
                // Finish controls the END button image.
                FunBtn.ImgEnd.IsEnabled = aference;
            }
            catch { throw; }
        }

        /// <summary>
        /// Forwards a menu click and its rights list to the base window's handler.
        /// </summary>
        private void MenuClickEvent(string pMenuNo, List<UserAuthority.Model.AuthModel> pListAuth)
        {
            OnMenuClickEvent(pMenuNo, pListAuth);
        }

        /// <summary>
        /// A base-class language change is passed on to the menu control.
        /// </summary>
        protected override void OnChangeLanguage(string LanguageCode)
        {
            Menu1._changeLanguage(LanguageCode);
        }

        /// <summary>
        /// The base window's after-click hook is sent to Menu1_AfterMenuClick, which performs the
        /// bucket and button refreshes.
        /// </summary>
        protected override void OnMenuAfterMenuClick(string MenuCode)
        {
            Menu1_AfterMenuClick(MenuCode);
        }
        #endregion
    }
}
