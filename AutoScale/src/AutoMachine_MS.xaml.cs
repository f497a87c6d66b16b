/*
 * Drives the main weighing-machine window. On load it sets the schedule colours and starts a
 * once-a-second clock loop. It then reads the scale count from settings and, for OPC communication
 * only, builds a one- or two-bucket CustomTemplate in ct, whose notify objects become the
 * DataContext of the status panels and whose events call back into this window. Bucket and scale
 * cells are then generated in code, with binding paths that carry the two-digit bucket or scale
 * number. Schedule refreshes come from template events, static B_MainForm, ModbusServer and
 * ManualScalePCMS events, MES messages and a 15-second loop, and all of them end in
 * WorkOrderSechdule_Refresh, which reads the database and marshals the cell updates to the UI
 * thread. Button, menu, close and permission handlers work through ct; most of them test it for
 * null first, and closing depends on its MState.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Threading;
using AutoScale.BLL;
using AutoScale.Business.StationUI.OnLineManual;
using AutoScale.UserControls;
using Common;
using AutoScale.Business.Common;
using AutoScale.Business.Common.SystemClass;
using CustomScale;
using CustomScale.Business.Common.SystemManage.SystemClass;
using CustomScale.Business.SystemConfig;
using CustomScale.Business.CustomModel;
using UserAuthority.BLL;
using UserAuthority.Model;
using UserAuthority.DAL;
using CustomScale.Business.Common.SystemManage.SystemEnum;
using System.Data;
using AutoScale.Forms;
using AutoScale.Business;
using AutoScale.BLL.Forms;
using AutoScale.Model;
using AutoScale.Model.ManualPC;
using TcpTxRx;
using TcpTxRx;
using System.Data.SqlClient;
using static TcpTxRx.Function;
using Function = TcpTxRx.Function;
using OnLineManualScaleType = AutoScale.Business.StationUI.OnLineManual.MicroScale_2412PCMS.OnLineManualScaleType;
using frm_SystemConfig = CustomScale.Business.SystemConfig.frm_SystemConfig;
using frm_FactoryConfig = CustomScale.Business.SystemConfig.frm_FactoryConfig;

namespace AutoScale
{
    /// <summary>
    /// AutoMachine_MS.xaml 的交互逻辑
    /// </summary>
    public partial class AutoMachine_MS : BaseWindow
    {
        #region 构造函数
        /// <summary>
        /// Only builds the XAML tree; ct, opcSystemSetting, manualScalePCMS and dr stay null until
        /// Window_Loaded has run.
        /// </summary>
        public AutoMachine_MS()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Assigned only on the OPC branch of Window_Loaded; for any other communication type it
        /// stays null, which is why most handlers below test it before use.
        /// </summary>
        private CustomTemplate ct;

        /// <summary>
        /// Recreated on every matching menu click; each field only holds the most recent dialog
        /// instance.
        /// </summary>
        frm_SystemConfig frm_SystemConfig = null;
        frm_FactoryConfig frm_FactoryConfig = null;

        /// <summary>
        /// Settings copy handed to the template and to both config dialogs. It is built only on the
        /// OPC branch, and deleg1 refreshes its OperatorID after each permission callback.
        /// </summary>
        SystemSetting opcSystemSetting;
        /// <summary>
        /// Stays null unless MSBucket is false and MSScaleType is 0 or 1; every hookup to it in
        /// Window_Loaded sits behind a null test.
        /// </summary>
        ManualScalePCMS manualScalePCMS;
        /// <summary>
        /// Created only when Mtd.MESExist is true; the handler attached to it refreshes the
        /// schedule when it reports GetMESMsg.
        /// </summary>
        DR dr;
        #endregion

        #region 主题加载，事件
        /// <summary>
        /// Everything runs inside one try. An exception that reaches the outer catch is only
        /// logged, so a failure partway through leaves the window partly initialised: for example,
        /// ct may exist but not have been added to PLCStateGrid, or the bucket columns may be
        /// missing.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                ErrorMsg.FontColor = UserControls.uc.CellFontColor.Red;

                //工单排程标题字体设置
                WoSchedule1.TbColor = UserControls.uc.WoScheduleColor.Finished;
                WoSchedule2.TbColor = UserControls.uc.WoScheduleColor.Finished;
                // These starting colours last only until the first schedule refresh, which
                // recolours each filled cell from OrderState; a cell left empty keeps the colour
                // set here.
                WoSchedule3.TbColor = UserControls.uc.WoScheduleColor.Running;
                WoSchedule4.TbColor = UserControls.uc.WoScheduleColor.Waiting;

                //工单排程显示的工单顺序调整
                WoSchedule4.TbStyle = UserControls.uc.UserControlStyles.DownSide;

                //显示机台编号
                LineNo.Text = "#" + Mtd.MachineID.ToString(); ;
                // Clock loop runs for the life of the process with no stop condition; Invoke
                // blocks it until the UI thread has updated the date and time, once a second.
                Task Task1 = new Task(() =>
                {
                    while (true)
                    {
                        GridTime.Dispatcher.Invoke(new Action(() =>
                        {
                            // The time is read once inside the Invoke, so the date and the time
                            // shown always come from the same DateTime reading, even across
                            // midnight.
                            DateTime time = DateTime.Now;
                            EquipDate.Text = time.ToString("yyyy/MM/dd");
                            EquipTime.Text = time.ToString("HH:mm:ss");
                        }));
                        // Each cycle takes one second plus the time spent waiting in Invoke, so
                        // the displayed seconds can occasionally jump by two.
                        System.Threading.Thread.Sleep(1000);
                    }
                });
                Task1.Start();

                //刷新工单排程方法的注册与响应
                B_MainForm.RefreshWorkOrder += new B_MainForm.ParamEventArgs(delegate { WorkOrderSechdule_Refresh(); });
                // Both events are reached through the B_MainForm type, so they are static. The
                // parameterless one triggers a full database refresh, while the other passes order
                // and batch to the two-argument overload, which forwards them to ct without
                // reading the database.
                B_MainForm.UpdateWorkOrderBatch += new B_MainForm.UpdateWorkOrderBatchEventArgs((WorkOderNo, Batch) => { WorkOrderSechdule_Refresh(WorkOderNo, Batch); });

                #region 机台初始化
                //工单查询特殊处理

                Task Task = new Task(() =>
                {
                    // Runs on a thread-pool task so that loading continues while the first
                    // schedule read runs. The error box therefore has to go through the
                    // application dispatcher, and this task stays blocked until the user closes
                    // that box.
                    if (!Common.Mtd.DatabaseConnectionOK)
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            WMsgBox msgBox = new WMsgBox("ERROR", "Database connection failure");
                            msgBox.ShowDialog();
                        }));
                    }
                    else WorkOrderSechdule_Refresh();
                });
                // The refresh in the else branch repeats the same connection test before it reads,
                // so a connection lost in between still ends in the error box rather than a failed
                // query.
                Task.Start();

                // MachineType is parsed as an integer count; a non-numeric value throws here and
                // the outer catch only logs it, leaving the window without controller, buckets or
                // scale columns.
                int ScaleNum = int.Parse(SysteSetting.MachineType);

                // Only the OPC branch builds anything. For SubComm, or any other CommType such as
                // YHComm, ct stays null and only the bucket and scale cells below are generated,
                // with nothing wired to them.
                if (SysteSetting.CommType == CommTypeEnum.SubComm)
                {

                }
                else if (SysteSetting.CommType == CommTypeEnum.OPCComm)
                {
                    #region OPC类型  初始化机台

                    // A new settings object filled field by field from SysteSetting and Mtd at
                    // load time. Later changes to those sources do not reach it, apart from
                    // OperatorID, which deleg1 rewrites.
                    opcSystemSetting = new SystemSetting();
                    // Scale count seen by the controller: with FunctionType 1 each scale has one
                    // bucket and the count equals MachineType; otherwise two buckets share a
                    // scale, so 24 becomes 12 and an odd value rounds up (7 becomes 4).
                    opcSystemSetting.ScaleNum = SysteSetting.FunctionType == 1 ? ScaleNum : (int)Math.Ceiling(ScaleNum / 2.0);
                    // This value decides which template class is built below: 2 selects
                    // AScaleForTwoBarrels and 1 selects AScaleForABarrels.
                    opcSystemSetting.EachScaleBucketNum = SysteSetting.FunctionType == 1 ? 1 : 2;
                    opcSystemSetting.BU_Code = SysteSetting.BU_Code;
                    opcSystemSetting.BucketLowGaugeValue = SysteSetting.BucketLowGaugeValue;
                    opcSystemSetting.ContinuousProduction = SysteSetting.ContinuousProduction;
                    opcSystemSetting.CreateBarcode = SysteSetting.CreateBarcode;
                    opcSystemSetting.FactoryCode = SysteSetting.FactoryCode;
                    opcSystemSetting.FoolProofing = SysteSetting.FoolProofing;
                    opcSystemSetting.MachineID = SysteSetting.MachineID;
                    opcSystemSetting.MESExist = SysteSetting.MESExist;
                    opcSystemSetting.PrintBarcode = SysteSetting.PrintBarcode;
                    opcSystemSetting.ScanBarcodeCOM = SysteSetting.ScanBarcodeCOM;
                    opcSystemSetting.CompletedBarcodeExDateAddDays = SysteSetting.CompletedBarcodeExDateAddDays;
                    opcSystemSetting.MachineType = SysteSetting.MachineType;
                    opcSystemSetting.MSBucket = Mtd.MSBucket;
                    opcSystemSetting.OnLineManualScaleType = Mtd.OnLineManualScaleType;
                    // Holds the user known at load time; deleg1 overwrites it after each login so
                    // that this settings object carries the current user.
                    opcSystemSetting.OperatorID = UserAuthority.Common.Mtd.UserName;

                    // The 2D-barcode print station is chosen only when barcode creation is on and
                    // the factory code, compared upper-cased, equals the configured 2D-barcode
                    // factory code.
                    if (SysteSetting.CreateBarcode && SysteSetting.FactoryCode.ToUpper() == Common.Mtd.FactoryCode2DBarcode)
                        OPCSystemSetting.PrintStationName = "Scale012DBarcode";
                    else
                        OPCSystemSetting.PrintStationName = "Scale01";

                    //根据机台设置类型，确定每个机台的秤斗数
                    if (opcSystemSetting.EachScaleBucketNum == 2)
                    {
                        // The template must exist before the event hookups and DataContext
                        // assignments below; every later handler that touches ct checks for null
                        // or relies on this branch having run.
                        ct = new AScaleForTwoBarrels(OPCSystemSetting.printBarcode, OPCSystemSetting.printErrorBarcode, opcSystemSetting);
                    }
                    else
                    {
                        // Single-bucket variant, reached when FunctionType is 1. Both variants
                        // receive the same two print delegates from the OPCSystemSetting type and
                        // the same settings object.
                        ct = new AScaleForABarrels(OPCSystemSetting.printBarcode, OPCSystemSetting.printErrorBarcode, opcSystemSetting);
                    }

                    // The template is placed into PLCStateGrid only at the end of this branch,
                    // after all of its events and DataContexts have been wired.
                    ct.Margin = new Thickness(10);
                    //驱动刷新描述
                    ct.MaterialStockChange += new CustomTemplate.MaterialStockChangeEventArgs(Machine_MaterialStockChange);
                    //工单排程刷新动作
                    ct.WorkOrderStateChange += new CustomTemplate.WorkOrderStateChangeEventArgs(Machine_WorkOrderStateChange);
                    //触摸到作业参数更新后刷新对应的工单排程
                    ct.FormualToChoose += new CustomTemplate.ButtonActionEventArgs(Machine_FormualToChoose);
                    //工单批序变化时，刷新工单排程
                    ct.WorkOrderBatchChange += new CustomTemplate.WorkOrderBatchChangeEventArgs(Machine_WorkOrderBatchChange);

                    // ct_LicenseEvent returns a bool, so the template gets the licence result back
                    // directly through this event rather than through a separate callback.
                    ct.LicenseEvent += new CustomTemplate.CustomActionEventArgs(ct_LicenseEvent);

                    //显示投入批次实际基重和生产进度
                    workOrderBatchGrid.DataContext = ct.MeasuringRealValue;
                    // Each panel takes its own notify object from ct, so these panels are updated
                    // by the template's notifications and not by code in this class.
                    ErrorMsg.DataContext = ct.Alarm;
                    FunBtn.DataContext = ct.MachineParametersNotify;

                    //根据机台类型生成备料斗
                    GBucketsArea.DataContext = ct.bucketRealValueNotify;

                    Barcode.DataContext = ct.BarcodeNotify;

                    #region MicroScale
                    // Failures in the manual-scale wiring are logged and swallowed here, so the
                    // template is still added to PLCStateGrid below.
                    try
                    {
                        //单、双斗处理
                        if (!Common.Mtd.MSBucket && Common.Mtd.MSScaleType == 0)
                            manualScalePCMS = new ManualScalePCMS_Little("MMicroScale01");
                        else if (!Common.Mtd.MSBucket && Common.Mtd.MSScaleType == 1)
                            manualScalePCMS = new ManualScalePCMS_Big("MMicroScale01");
                        //新增不需要在设定页面选择手动称设定类型

                        if (manualScalePCMS != null)
                        {
                            // The wiring runs both ways. The template pushes work-order details
                            // and the start command to the manual scale, and the manual scale
                            // reports batch completion and completion barcodes back to the
                            // template, as wired further down.
                            ct.MSGetWorkOrderDetailEvent += new Action<Model.ManualPC.WorkOrderModel>(manualScalePCMS.GetWorkOrderDetail);
                            ct.MSStartWeighingEvent += new Action(manualScalePCMS.MeteringStart);
                        }
                        // These two handlers are attached even when no manual scale was created,
                        // so a reset or a strip redraw still works from the template's own events.
                        ct.MSWorkOrderBatchChangeEvent += new CustomTemplate.MSWorkOrderBatchChangeEventArgs(MSWorkOrderBatchChange);
                        ct.MSResetEvent += new CustomTemplate.MSResetEventArgs(MSReset);

                        //主机点击手动秤发送工单批序到另一台机器打印条码
                        if (manualScalePCMS != null)
                        {
                            // Sends the order and batch chosen on the main machine to the manual
                            // scale for barcode printing; this is attached only when a manual
                            // scale exists.
                            ct.WorkOrderBarcodePrintEvent += new CustomTemplate.WorkOrderBarcodePrintArgs(manualScalePCMS.BarcodePrintInfo);

                            manualScalePCMS.BatchComppleteEvent += new Action<Model.ManualPC.WorkOrderModel>(ct.MSScaleBatchComplete);

                            manualScalePCMS.PrintCompleteBarcodeEvent += new ManualScalePCMS.PrintCompleteBarcodeEventArgs(ct.PrintCompleteBarcode);
                        }

                        // QueueChange and CurrentWorkOrder are reached through the ManualScalePCMS
                        // type, not the instance, so they are shared and this subscription adds
                        // another handler each time the window loads.
                        ManualScalePCMS.QueueChange += new ManualScalePCMS.QueueChangeEventArgs(WorkOrderSechdule_Refresh);

                        // CurrentWorkOrder is reached through the type, so ManualScaleInfo shows a
                        // shared state object, the same one that MSReset disposes. A null
                        // CurrentWorkOrder throws here and is logged by the catch below.
                        ManualScaleInfo.DataContext = ManualScalePCMS.CurrentWorkOrder.CurrentState;
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.VBLog);
                    }
                    #endregion


                    // Anything that throws earlier in this branch outside the inner try skips this
                    // line, and the template is then never shown.
                    PLCStateGrid.Children.Add(ct);

                    #endregion
                }
                //备料斗
                LoadBucket(SysteSetting.FunctionType == 1 ? false : true, ScaleNum, SysteSetting.CommType);
                //投入工单
                LoadWorkOrderBatch(SysteSetting.FunctionType == 1 ? ScaleNum : (int)Math.Ceiling(ScaleNum / 2.0));
                #endregion

                // MES hookups are made only when Mtd.MESExist is true. Both the message handler
                // and the 15-second loop end in the parameterless database refresh.
                if (Mtd.MESExist)
                {
                    dr = new DR();
                    // Every message type other than GetMESMsg is ignored by this handler.
                    dr.GetMessage += new DR.GetMessageArgs(delegate(Function.MessageType mt)
                    {
                        if (mt == Function.MessageType.GetMESMsg)
                            WorkOrderSechdule_Refresh();
                    });

                    // Periodic MES refresh every 15 s on a pool thread; it never exits, and
                    // WorkOrderSechdule_Refresh marshals its UI work itself, so calling it off the
                    // UI thread is expected.
                    Task t2 = new Task(() =>
                    {
                        while (true)
                        {
                            // The sleep comes first, so the first periodic refresh happens 15 s
                            // after load, in addition to the refresh started by the task above.
                            Thread.Sleep(15000);
                            WorkOrderSechdule_Refresh();
                        }
                    });
                    t2.Start();
                }

                try
                {
                    // This hookup has its own try, so a failure is shown to the user in a message
                    // box rather than only logged; it is the last step of loading.
                    if (Mtd.UseModbusInterface)
                    {
                        // ModbusServer's event is reached through the type, so one more handler is
                        // added each time the window loads.
                        ModbusServer.CustomFunCodeRefreshWOEvent += new ModbusServer.CustomFunCodeRefreshWOArgs(WorkOrderSechdule_Refresh);
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show(ex.Message);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.VBLog);
            }
        }

        /// <summary>
        /// A new EncryptDogMtd is created and checked on every call, so no result is kept between
        /// calls. Any exception, including one from constructing the checker, is reported to the
        /// template as false.
        /// </summary>
        private bool ct_LicenseEvent(object obj)
        {

            try
            {
                //调用许可证验证
                EncryptDogMtd WORunEncryptDog = new EncryptDogMtd();
                WORunEncryptDog.WORunEncryptDogCheck();
                return WORunEncryptDog.EncryptDogState;
            }
            catch
            {
                return false;
            }
        }
        #region 运行架构反射加载机台所需数量的备料斗、工单排程
        /// <summary>
        /// 根据机台类型生成备料斗
        /// </summary>
        /// <param name="isDouble">机台是否为双秤同动</param>
        /// <param name="BucketNum">机台备料斗数量</param>
        /// <param name="CommType">机台类型</param>
        private void LoadBucket(bool isDouble, int BucketNum, int CommType)
        {
            // In double mode BucketGrid and BucketTitleGrid each get two rows. In single mode
            // their rows are left as they are and rows 0 and 2 of BucketWorkOrderGrid are resized
            // instead.
            try
            {
                if (isDouble)
                {
                    BucketGrid.RowDefinitions.Add(new RowDefinition());
                    BucketGrid.RowDefinitions.Add(new RowDefinition());
                    BucketTitleGrid.RowDefinitions.Add(new RowDefinition());
                    BucketTitleGrid.RowDefinitions.Add(new RowDefinition());
                }
                else
                {
                    // The 4.5 and 6.5 star shares need BucketWorkOrderGrid to have at least three
                    // row definitions; with fewer, the indexer throws and the catch logs it before
                    // any bucket is built.
                    BucketWorkOrderGrid.RowDefinitions[0].Height = new GridLength(4.5, GridUnitType.Star);
                    BucketWorkOrderGrid.RowDefinitions[2].Height = new GridLength(6.5, GridUnitType.Star);
                }

                ccBucket ccBuck;
                // One title cell per row: two in double mode and one in single mode, each placed
                // in column 0 of BucketTitleGrid.
                for (int j = 0; j < (isDouble ? 2 : 1); j++)
                {
                    ccBuck = new ccBucket();
                    // Title cells use the visibility pair the other way round from real buckets:
                    // showBucket is hidden and NotshowBucket is visible.
                    ccBuck.showBucket = Visibility.Hidden;
                    ccBuck.NotshowBucket = Visibility.Visible;
                    ccBuck.OutsideThickness = new Thickness(2, 2, 0, 2);
                    ccBuck.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
                    ccBuck.InsideThickness = new Thickness(2, 2, 1, 2);
                    ccBuck.InsideCornerRadius = new CornerRadius(1.5);
                    BucketTitleGrid.Children.Add(ccBuck);
                    Grid.SetRow(ccBuck, j);
                    Grid.SetColumn(ccBuck, 0);
                }

                // Buckets are numbered from 1, matching the two-digit suffix in their binding
                // paths; with BucketNum 0 or less, no bucket cells or bucket columns are made.
                for (int i = 1; i <= BucketNum; i++)
                {
                    ccBuck = new ccBucket();
                    BucketGrid.Children.Add(ccBuck);
                    // Column index for bucket i: in double mode two consecutive buckets share a
                    // column (i=1,2 → column 0; i=3,4 → column 1), in single mode each bucket gets
                    // its own column (i=3 → column 2).
                    Grid.SetColumn(ccBuck, (int)(Math.Ceiling(i * 1.0 / (isDouble ? 2 : 1))) - 1);
                    // In double mode even-numbered buckets go to the second row under the odd
                    // bucket before them; only odd buckets (or every bucket in single mode) add a
                    // new column, so the column count equals the number of distinct column indexes
                    // computed above.
                    if (i % 2 == 0 && isDouble)
                    {
                        Grid.SetRow(ccBuck, 1);
                    }
                    else
                    {
                        BucketGrid.ColumnDefinitions.Add(new ColumnDefinition());
                        Grid.SetRow(ccBuck, 0);
                    }

                    // Every real bucket gets the same corner and inner settings; only the outer
                    // thickness chosen below differs between them.
                    ccBuck.showBucket = Visibility.Visible;
                    ccBuck.NotshowBucket = Visibility.Hidden;
                    ccBuck.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                    ccBuck.InsideThickness = new Thickness(1, 2, 1, 2);
                    ccBuck.InsideCornerRadius = new CornerRadius(1.5);
                    // The right-hand border is drawn only on the bucket whose pair number times
                    // two equals BucketNum, i.e. the last column when BucketNum is even
                    // (BucketNum=8: i=7 and i=8 get it). When BucketNum is odd no bucket matches,
                    // so no bucket gets the closing right edge.
                    if ((int)Math.Ceiling(i * 1.0 / 2) * 2 != BucketNum)
                    {
                        // Top and bottom border only, so neighbouring columns add no left or right
                        // edge between them.
                        ccBuck.OutsideThickness = new Thickness(0, 2, 0, 2);
                    }
                    else
                    {
                        ccBuck.OutsideThickness = new Thickness(0, 2, 2, 2);
                    }

                    // Set to the plain decimal form of i, for example "7" for i=7, which int.Parse
                    // in ccBucket_ccClick turns back into 7.
                    ccBuck.BucketNO = i.ToString();
                    // Binding paths differ by communication type. YHComm binds to one notify
                    // object per bucket, for example BucketRealTimeValueNotify_NO_07.LowLevel,
                    // while OPC binds to shared notify objects with a per-bucket property, for
                    // example BucketParameterNotify.LowLevel_NO_07. Any other CommType leaves the
                    // cell without bindings.
                    if (CommType == CommTypeEnum.YHComm)
                    {
                        ccBuck.SetBinding(ccBucket.xLowLevel, String.Format("BucketRealTimeValueNotify_NO_{0:00}.LowLevel", i));
                        ccBuck.SetBinding(ccBucket.xMaterialNO, String.Format("BucketRealTimeValueNotify_NO_{0:00}.MaterialNo", i));
                        ccBuck.SetBinding(ccBucket.xMeasurement, String.Format("BucketRealTimeValueNotify_NO_{0:00}.MeasuringFlag", i));
                        ccBuck.SetBinding(ccBucket.xshowBucketLock, String.Format("BucketRealTimeValueNotify_NO_{0:00}.showBucketLock", i));
                        ccBuck.SetBinding(ccBucket.xBucketLock, String.Format("BucketRealTimeValueNotify_NO_{0:00}.BucketNoLock", i));
                        ccBuck.SetBinding(ccBucket.xMaterialStock, String.Format("BucketRealTimeValueNotify_NO_{0:00}.BucketNoStock", i));
                        ccBuck.SetBinding(ccBucket.xBucketType, String.Format("BucketRealTimeValueNotify_NO_{0:00}.BucketType", i));
                        ccBuck.SetBinding(ccBucket.xWorkOrderNO, String.Format("BucketRealTimeValueNotify_NO_{0:00}.WorkOrderNO", i));
                    }
                    else if (CommType == CommTypeEnum.OPCComm)
                    {

                        // If the source object has no property for a bucket number (bucket 25 on a
                        // 24-bucket model), WPF only records a binding error and the cell keeps
                        // its default value; nothing throws.
                        ccBuck.SetBinding(ccBucket.xLowLevel, String.Format("BucketParameterNotify.LowLevel_NO_{0:00}", i));
                        ccBuck.SetBinding(ccBucket.xMaterialNO, String.Format("BucketParameterNotify.MaterialNo_NO_{0:00}", i));
                        ccBuck.SetBinding(ccBucket.xMeasurement, String.Format("MeasuringFlagStateNotify.MeasuringFlag_NO_{0:00}", i));
                        ccBuck.SetBinding(ccBucket.xshowBucketLock, String.Format("BucketParameterNotify.showBucketLock_NO_{0:00}", i));
                        ccBuck.SetBinding(ccBucket.xBucketLock, String.Format("BucketNoLockNotify.BucketNoLock_NO_{0:00}", i));
                        ccBuck.SetBinding(ccBucket.xMaterialStock, String.Format("BucketParameterNotify.BucketNoStock_NO_{0:00}", i));
                        ccBuck.SetBinding(ccBucket.xBucketType, String.Format("BucketParameterNotify.BucketType_NO_{0:00}", i));
                        ccBuck.SetBinding(ccBucket.xWorkOrderNO, String.Format("MeasuringFlagStateNotify.WorkOrderNO_NO_{0:00}", i));
                    }
                    // All bucket cells share this one handler, which tells them apart only by the
                    // bucket and order text it receives.
                    ccBuck.ccClick += new ccBucket.OnClickEventArgs(ccBucket_ccClick);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.VBLog);
            }

        }
        /// <summary>
        /// 根据机台类型生成工单排程
        /// </summary>
        /// <param name="ScaleNum">机台秤数量</param>
        private void LoadWorkOrderBatch(int ScaleNum)
        {
            // The caller passes the scale count, not the bucket count, so 24 buckets at two per
            // scale give 12 columns. Each column is bound to its own MeasuringScaleRealValue_NO_xx
            // entry.
            try
            {
                ccWorkOrderBatch ccBuck;
                for (int i = 1; i <= ScaleNum; i++)
                {
                    ccBuck = new ccWorkOrderBatch();
                    ScaleGrid.ColumnDefinitions.Add(new ColumnDefinition());
                    ScaleGrid.Children.Add(ccBuck);
                    ccBuck.showScale = Visibility.Visible;
                    ccBuck.NotshowScale = Visibility.Hidden;
                    ccBuck.OutsideTopCornerRadius = new CornerRadius(3);
                    ccBuck.InsideTopThickness = new Thickness(1, 2, 1, 2);
                    ccBuck.InsideTopCornerRadius = new CornerRadius(1.5);
                    ccBuck.OutsideBottomCornerRadius = new CornerRadius(3);
                    ccBuck.InsideBottomThickness = new Thickness(1.2);
                    ccBuck.InsideBottomCornerRadius = new CornerRadius(1.5);

                    // Only the last column gets a right-hand border (0,2,2,2), which closes the
                    // strip. With ScaleNum 1 that single column gets it, and with 0 the loop makes
                    // nothing.
                    if (i != ScaleNum)
                    {
                        ccBuck.OutsideTopThickness = new Thickness(0, 2, 0, 2);
                        ccBuck.OutsideBottomThickness = new Thickness(0, 2, 0, 2);
                    }
                    else
                    {
                        ccBuck.OutsideBottomThickness = new Thickness(0, 2, 2, 2);
                        ccBuck.OutsideTopThickness = new Thickness(0, 2, 2, 2);
                    }

                    // The two-digit format makes scale 5 bind to MeasuringScaleRealValue_NO_05,
                    // and scale 12 to MeasuringScaleRealValue_NO_12.
                    ccBuck.SetBinding(ccWorkOrderBatch.xWorkOrderNo, String.Format("MeasuringScaleRealValue_NO_{0:00}.WorkOrderNo", i));
                    ccBuck.SetBinding(ccWorkOrderBatch.xBatch, String.Format("MeasuringScaleRealValue_NO_{0:00}.Batch", i));
                    ccBuck.SetBinding(ccWorkOrderBatch.xSetTotalValue, String.Format("MeasuringScaleRealValue_NO_{0:00}.SetTotalValue", i));
                    ccBuck.SetBinding(ccWorkOrderBatch.xActualTotalValue, String.Format("MeasuringScaleRealValue_NO_{0:00}.ActualTotalValue", i));
                    ccBuck.SetBinding(ccWorkOrderBatch.xScaleRealValue, String.Format("MeasuringScaleRealValue_NO_{0:00}.ScaleRealValue", i));
                    ccBuck.SetBinding(ccWorkOrderBatch.xSetWeightingValue, String.Format("MeasuringScaleRealValue_NO_{0:00}.SetValue", i));
                    ccBuck.SetBinding(ccWorkOrderBatch.xScaleAlarm, String.Format("MeasuringScaleRealValue_NO_{0:00}.ScaleAlarm", i));
                    ccBuck.SetBinding(ccWorkOrderBatch.xBatchAlarm, String.Format("MeasuringScaleRealValue_NO_{0:00}.BatchAlarm", i));

                    Grid.SetRow(ccBuck, 0);
                    // Column i-1 is the column definition added in this same pass through the
                    // loop, so cells and columns stay in step.
                    Grid.SetColumn(ccBuck, i - 1);

                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.VBLog);
            }

        }
        #endregion



        #endregion

        #region OPC方法
        #region 工单排程
        /// <summary>
        /// Handler for the template's batch-change event. It runs the MES report, then stores the
        /// current order and batch in RealTimeValue, mirrors them into a manual-scale holder, and
        /// finally redraws both strips.
        /// </summary>
        void Machine_WorkOrderBatchChange(string workOrderNo, int Batch)
        {
            try
            {
                #region MES工单批序完成报工切换
                // With MES present the batch completion is reported before the current order and
                // batch are updated below.
                if (Mtd.MESExist)
                {
                    // A new reporter is created for each batch change. If it throws, the
                    // RealTimeValue updates below are skipped, because the whole method shares one
                    // try.
                    Forms.BatchCompleteReporter class1 = new AutoScale.Forms.BatchCompleteReporter();
                    class1.MicroScale_BatchComplete(workOrderNo, Batch);
                }
                #endregion

                RealTimeValue.CurrentWorkOrderNo = workOrderNo;
                RealTimeValue.CurrentBatch = Batch;

                //IO模式的工单批序刷新显示
                //只有IO上位机模式下，IO终端模式的工时不需要发送工单批序信息
                if (Mtd.OnLineManualScaleType >= OnLineManualScaleType.BatchCompleteMetering
                    && Mtd.MachineType == 24)
                {
                    // The 24-machine test comes first, so MachineType 24 updates only
                    // RealTimeValue_2412MS and never RealTimeValueMS. Below BatchCompleteMetering,
                    // neither holder is touched.
                    RealTimeValue_2412MS.CurrentWorkOrderNo = workOrderNo;
                    RealTimeValue_2412MS.CurrentBatch = Batch;
                }
                else if (Mtd.OnLineManualScaleType >= OnLineManualScaleType.BatchCompleteMetering)
                {
                    RealTimeValueMS.CurrentWorkOrderNo = workOrderNo;
                    RealTimeValueMS.CurrentBatch = Batch;
                }

                // Redraws both order/batch strips from ct's lists after the current order changes.
                MSWorkOrderBatchChange();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.VBLog);
            }

        }

        /// <summary>
        /// 手动秤工单批序刷新工单排程
        /// </summary>
        void MSWorkOrderBatchChange()
        {
            // First reloads the database schedule, then redraws the main strip from
            // ct.listWorkOrderNotifys and the manual-scale strip from ct.listMSWorkOrderNotifys.
            // Each Invoke blocks the calling thread until the UI thread has finished that strip.
            try
            {
                WorkOrderSechdule_Refresh();
                WorkOrderScaleGrid.Dispatcher.Invoke(new Action(delegate
                {
                    try
                    {
                        #region 机台工单排程
                        // Each cell is cleared first and filled only while the list has an entry
                        // at that index, so with fewer orders than cells the leftover cells stay
                        // blank instead of showing stale values.
                        for (int i = 0; i < WorkOrderScaleGrid.Children.Count; i++)
                        {
                            // The cast expects every child of the grid to be a ucWorkOrderBatch.
                            // Any other child throws, is logged, and leaves the cells after it
                            // unchanged.
                            ucWorkOrderBatch ctlWOB = (ucWorkOrderBatch)WorkOrderScaleGrid.Children[i];
                            ctlWOB.WorkOrderNo = "";
                            ctlWOB.Batch = "";
                            if (ct.listWorkOrderNotifys.Count > i)
                            {
                                ctlWOB.WorkOrderNo = ct.listWorkOrderNotifys[i].WorkOrderNo;
                                ctlWOB.Batch = ct.listWorkOrderNotifys[i].Batch.ToString();
                            }
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.VBLog);
                    }
                }));

                // The manual-scale strip is drawn in its own Invoke with its own try, so a failure
                // while drawing the main strip does not stop this one.
                MSWorkOrderScaleGrid.Dispatcher.Invoke(new Action(delegate
                {
                    try
                    {
                        #region 手动秤工单排程
                        for (int i = 0; i < MSWorkOrderScaleGrid.Children.Count; i++)
                        {
                            ucWorkOrderBatch ctlWOB = (ucWorkOrderBatch)MSWorkOrderScaleGrid.Children[i];
                            ctlWOB.WorkOrderNo = "";
                            ctlWOB.Batch = "";
                            if (ct.listMSWorkOrderNotifys.Count > i)
                            {
                                ctlWOB.WorkOrderNo = ct.listMSWorkOrderNotifys[i].WorkOrderNo;
                                ctlWOB.Batch = ct.listMSWorkOrderNotifys[i].Batch.ToString();
                            }
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.VBLog);
                    }
                }));

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.VBLog);
            }
        }
        #endregion
        #region MicroScale 动作
        /// <summary>
        /// Handler for the template's reset event. It empties the completion-barcode lists, the
        /// queued manual batches and both strip lists, then disposes the shared manual-scale state
        /// and redraws. A null ct throws at the first Clear, which the catch logs, and then nothing
        /// is reset.
        /// </summary>
        void MSReset(object obj)
        {
            try
            {
                ct.listWorkOrderCompletionBarcodeModels.Clear();//MicrobatchCompletion 2020-07-09主控也获当前完工条码
                ct.listMSWorkOrderCompletionBarcodeModels.Clear();
                ct.QueueMSWorkBatchs.Clear();
                ct.listMSWorkOrderNotifys.Clear();
                ct.listWorkOrderNotifys.Clear();
                // The lists are emptied before the redraw so both order/batch strips show blank
                // cells after a reset.
                ManualScalePCMS.CurrentWorkOrder.CurrentState.Dispose();
                MSWorkOrderBatchChange();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.VBLog);
            }
        }
        /// <summary>
        /// IO类型的机台用工艺设置窗口的确认按钮
        /// </summary>
        /// <param name="obj"></param>
        void Machine_FormualToChoose(object obj)
        {
            // The formula chooser is shown modally; when it confirms, the chosen parameter row is
            // copied into a FormulaDetailModel and written through ct.ON_CM_FormulaWrite. An
            // exception that reaches this method's catch is discarded without logging.
            try
            {
                Forms.frm_ManualChooseFormula frmCHOFor = new AutoScale.Forms.frm_ManualChooseFormula();
                frmCHOFor.FormulaChoosed += new Forms.frm_ManualChooseFormula.PopEventArgs(delegate(FormulaEntryParamModel fe)
                {
                    // Field-by-field copy where the names differ between the two models:
                    // MaterialWeight goes to SetValue, Inching to Inch, DropDiff to Drop and
                    // ParamID to ID.
                    CustomScale.Business.CustomModel.FormulaDetailModel fd = new CustomScale.Business.CustomModel.FormulaDetailModel();
                    fd.ID = fe.ParamID;
                    fd.FormulaNo = fe.FormulaCode;
                    fd.BucketNo = fe.BucketNo;
                    // The conduit number is filled from the bucket number, so both carry the same
                    // value.
                    fd.ConduitNo = fe.BucketNo;
                    fd.MaterialNo = fe.MaterialNo;
                    fd.SetValue = fe.MaterialWeight;
                    fd.Speed1 = fe.Speed1;
                    fd.Speed2 = fe.Speed2;
                    fd.Speed3 = fe.Speed3;
                    fd.Inch = fe.Inching;
                    fd.Drop = fe.DropDiff;
                    fd.Tolerance = fe.Tolerance;
                    // ConduitSerialNo is the last two characters of BucketNo taken as a number
                    // (BucketNo "B07" gives 7); an empty BucketNo gives 0, and a one-character or
                    // non-numeric BucketNo throws, which the empty catch swallows without writing
                    // the formula.
                    fd.ConduitSerialNo = int.Parse(string.IsNullOrEmpty(fd.BucketNo) ? "0" : (Math.Ceiling(decimal.Parse(fd.BucketNo.Substring(fd.BucketNo.Length - 2)))).ToString());
                    if (ct != null)
                    {
                        // With no template the chosen formula is dropped and nothing is written.
                        ct.ON_CM_FormulaWrite(fd);
                    }
                });
                frmCHOFor.ShowDialog();

            }
            catch (Exception) { }
        }

        /// <summary>
        /// The template reports a work-order state change, and the whole four-row schedule is
        /// reloaded from the database rather than patched.
        /// </summary>
        void Machine_WorkOrderStateChange(object obj)
        {
            WorkOrderSechdule_Refresh();
        }

        /// <summary>
        /// Stock changes are passed on only when Mtd.UseModbusInterface is on, through a call made
        /// on the ModbusServer type.
        /// </summary>
        void Machine_MaterialStockChange(object obj)
        {
            if (Mtd.UseModbusInterface)
                ModbusServer.GetBucketQty();
        }
        #endregion
        #endregion

        #region AutoScale方法

        /// <summary>
        /// 更新工序批次数据
        /// </summary>
        /// <param name="WorkOrderNo">当前工单</param>
        /// <param name="Batch">当前工单批主</param>
        void WorkOrderSechdule_Refresh(string WorkOrderNo, int Batch)
        {
            // Handles the static UpdateWorkOrderBatch event. It passes true as the third argument,
            // as WO_Ending does, and never reads the database; before ct exists it does nothing.
            if (ct != null)
            {
                ct.UpdateWorkOrderBatch(WorkOrderNo, Batch, true);
            }
        }

        /// <summary>
        /// Called from the UI thread and from pool threads: the load task, the 15-second loop, MES
        /// messages, Modbus, and template and manual-scale events. The database read runs on the
        /// caller's thread, and the grid work runs in one Invoke, so a refresh clears and refills
        /// the cells in one UI step.
        /// </summary>
        void WorkOrderSechdule_Refresh()
        {
            try
            {
                #region 刷工单

                // Invoke waits until the dialog is closed, so a polling caller stays blocked while
                // the box is open, and the return skips the database read entirely.
                if (!Common.Mtd.DatabaseConnectionOK)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        WMsgBox msgBox = new WMsgBox("ERROR", "Database connection failure");
                        msgBox.ShowDialog();
                    }));

                    return;
                }

                B_MainForm bmf = new B_MainForm();
                // The row order from GetWorkOrderList decides which four orders are shown. The
                // rows must have WorkOrderNo, BatchNum, FormulaCode and OrderState columns; a
                // missing column throws inside the Invoke and is logged there.
                DataTable dt = bmf.GetWorkOrderList();
                // Only the first four rows are shown because the schedule grid holds four
                // ucWoSchedule cells; more rows would index past Children.
                int k = dt.Rows.Count > 4 ? 4 : dt.Rows.Count;

                GWoSchedule.Dispatcher.Invoke(new Action(delegate()
                {
                    try
                    {
                        // All four cells are cleared before refilling so that a shorter list
                        // leaves no orders from the previous refresh.
                        for (int i = 0; i < GWoSchedule.Children.Count; i++)
                        {
                            ucWoSchedule ctlWo = (ucWoSchedule)GWoSchedule.Children[i];
                            ctlWo.C0Text = string.Empty;
                            ctlWo.C1Text = string.Empty;
                            ctlWo.C2Text = string.Empty;
                            ctlWo.C3Text = string.Empty;
                            ctlWo.BindData();
                        }

                        int tempLen = 0;
                        for (int i = 0; i < k; i++)
                        {
                            ucWoSchedule ctlWo = (ucWoSchedule)GWoSchedule.Children[i];
                            // C0Text is the 1-based position in the list, not a value taken from
                            // the row.
                            ctlWo.C0Text = (i + 1).ToString();
                            ctlWo.C1Text = dt.Rows[i]["WorkOrderNo"].ToString();
                            ctlWo.C2Text = dt.Rows[i]["BatchNum"].ToString();
                            ctlWo.C3Text = dt.Rows[i]["FormulaCode"].ToString();

                            //让工序号和工单号和工艺号的长度一样，为了实现拉动列表框时显示正常
                            tempLen = ctlWo.C1Text.Length > ctlWo.C3Text.Length ? ctlWo.C1Text.Length : ctlWo.C3Text.Length;
                            // Example: WorkOrderNo "WO12345" (7 characters) and FormulaCode "F1"
                            // (2) give tempLen 7, so C3Text becomes "F1" followed by five spaces,
                            // while C2Text is never padded.
                            ctlWo.C1Text = ctlWo.C1Text.PadRight(tempLen, ' ');
                            ctlWo.C3Text = ctlWo.C3Text.PadRight(tempLen, ' ');

                            // OrderState 3, 2 and 1 map to finished, running and waiting; any
                            // other value keeps the colour the cell already had.
                            switch (dt.Rows[i]["OrderState"].ToString())
                            {
                                case "3":
                                    ctlWo.TbColor = UserControls.uc.WoScheduleColor.Finished;
                                    break;
                                case "2":
                                    ctlWo.TbColor = UserControls.uc.WoScheduleColor.Running;
                                    break;
                                case "1":
                                    ctlWo.TbColor = UserControls.uc.WoScheduleColor.Waiting;
                                    break;
                                default:
                                    break;
                            }
                            ctlWo.BindData();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors during the UI update are logged with LogType.Error, whereas most
                        // other handlers in this window use VBLog.
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                    }
                }));
                #endregion
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        #endregion

        #region 事件

        /// <summary>
        /// OnMenuAfterMenuClick forwards base-class menu clicks here. A code not listed in the
        /// switch does nothing.
        /// </summary>
        void Menu1_AfterMenuClick(string MenuCode)
        {
            switch (MenuCode)
            {
                case "MaterialAndBucket":
                    if (ct != null)
                    {
                        ct.GetMaterialBucket();
                    }
                    break;
                case "FactoryParaConf":
                    // Both config dialogs receive opcSystemSetting as it is, and it holds the
                    // settings only after the OPC branch of Window_Loaded has run.
                    frm_FactoryConfig = new frm_FactoryConfig(opcSystemSetting);
                    frm_FactoryConfig.ShowDialog();
                    break;
                case "BucketStock":
                    if (ct != null)
                    {
                        ct.ON_CM_GetMaterialStock(false);
                    }
                    break;
                case "UserLogin":
                    // UserLogin only calls FunBtn.SetButtonStatus here; the M037 permission checks
                    // that enable the individual buttons are done in deleg1.
                    FunBtn.SetButtonStatus();
                    break;
                case "SystemConfig":
                    frm_SystemConfig = new frm_SystemConfig(opcSystemSetting);
                    frm_SystemConfig.ShowDialog();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only the template is told about the language here; Menu1 is switched separately in
        /// OnChangeLanguage.
        /// </summary>
        private void Menu1_ChangeLang(string MenuCode)
        {
            if (ct != null)
                ct.ChangeLanguage(MenuCode);
        }

        /// <summary>
        /// Asks for confirmation using resource texts. On Yes the reset is sent only if ct exists
        /// and is not in Disconnect, and otherwise nothing happens and no message is shown. A
        /// missing resource key throws, and the catch logs it.
        /// </summary>
        private void FunBtn_ClickReset()
        {
            try
            {
                if (MessageBox.Show(Application.Current.FindResource("A0048").ToString() + "?", Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    if (ct != null && ct.runningState != RunningState.Disconnect)
                    {
                        ct.ON_VO_SystemReset();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// The mode toggle is ignored, with no message, while disconnected or before a template
        /// exists.
        /// </summary>
        private void FunBtn_AutoManualMode()
        {
            if (ct != null && ct.runningState != RunningState.Disconnect)
            {
                ct.AutoManualMode();
            }
        }

        /// <summary>
        /// 机台功能按键  查单/章单/完成
        /// </summary>
        /// <param name="obj">WO_Switch/WO_GoForward/WO_GoBack/WO_Ending</param>
        private void FunBtn_FuntionButtonClick(object obj)
        {
            // The string form of obj selects the action; only WO_Switch and WO_Ending are handled.
            // Both read ct.CurrentWorkOrder without a null test, so with no template the access
            // throws and the catch logs it.
            try
            {
                string wo = string.Empty;
                int batch = 0;

                switch (obj.ToString())
                {
                    case "WO_Switch":
                        // The same B_MainForm instance is used for the queue check and, later, for
                        // writing the jump flag.
                        B_MainForm bmf = new B_MainForm();
                        // Switching is refused outright when the queue may not be jumped; nothing
                        // below runs then.
                        if (!bmf.CanJumpOrderQueue())
                        {
                            WMsgBox msgBox = new WMsgBox("ALARM", (string)(Application.Current.FindResource("A0044")));
                            msgBox.ShowDialog();

                            return;
                        }
                        {
                            // Order and batch are read before the confirmation box, so the values
                            // acted on are the ones current when the button was pressed.
                            wo = ct.CurrentWorkOrder.WorkOrderNo;
                            batch = ct.CurrentWorkOrder.CurrentBatch;

                            // A null or empty order number stops here with a message, and nothing
                            // is changed in the database or the template.
                            if (string.IsNullOrEmpty(wo))
                            {
                                WMsgBox msgBox = new WMsgBox("ALARM", (string)(Application.Current.FindResource("A0045")));
                                msgBox.ShowDialog();
                                return;
                            }

                            if (MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) return;

                            // The controller is told about the batch before the database jump flag
                            // is written; false here versus true in WO_Ending is the only
                            // difference in the call.
                            ct.UpdateWorkOrderBatch(wo, batch, false);
                            // If UpdateJumpState throws, the template has already been updated but
                            // the success box is not shown; the catch only logs it.
                            bmf.UpdateJumpState(wo);
                            WMsgBox msgBox1 = new WMsgBox("Message", (string)(Application.Current.FindResource("A0047")));
                            msgBox1.ShowDialog();
                        }
                        break;
                    case "WO_Ending":
                        wo = ct.CurrentWorkOrder.WorkOrderNo;
                        batch = ct.CurrentWorkOrder.CurrentBatch;

                        if (string.IsNullOrEmpty(wo))
                        {
                            WMsgBox msgBox = new WMsgBox("ALARM", (string)(Application.Current.FindResource("A0045")));
                            msgBox.ShowDialog();
                            return;
                        }

                        if (MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) return;

                        Model.WorkOrderModel wm = new Model.WorkOrderModel();
                        wm.WorkOrderNo = wo;
                        // Ending sets the target batch count to the batch currently running, so
                        // the order finishes after this batch.
                        wm.TargetBatchNum = batch;

                        // Example: an order running batch 5 of a planned 10 is saved with
                        // TargetBatchNum 5. Only then is the template told, and the list refresh
                        // is requested through the static RefreshWorkOrderList.
                        B_WorkOrder bw = new B_WorkOrder();
                        bw.UpdateWorkOrder(wm);

                        ct.UpdateWorkOrderBatch(wo, batch, true);
                        AutoScale.BLL.B_MainForm.RefreshWorkOrderList();
                        WMsgBox msgBox2 = new WMsgBox("Message", (string)(Application.Current.FindResource("A0047")));
                        msgBox2.ShowDialog();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.VBLog);
            }
        }

        #endregion

        #region 关闭程序
        //Windows关闭后，关闭主界面程序
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloading this window ends the whole application.
            Application.Current.Shutdown();
        }

        //程序关闭后,合并批次,断开OPC连接
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With no template, for example on a non-OPC machine, the window closes without a
            // question or a disconnect. Any exception here, such as a missing resource key, is
            // only logged and leaves e.Cancel false, so the window still closes.
            try
            {
                if (ct != null)
                {
                    // Closing is allowed only in the Pause or Normal (end) state; any
                    // other state cancels the close with a message.
                    if (ct.MState != RunningState.Pause && ct.MState != RunningState.Normal)
                    {
                        MessageBox.Show(Application.Current.FindResource("A0050").ToString());
                        e.Cancel = true;

                        return;
                    }

                    MessageBoxResult r = MessageBox.Show(Application.Current.FindResource("A0051").ToString() + "?", Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question);

                    // Answering No cancels the close and keeps the OPC server connected.
                    if (r != MessageBoxResult.Yes)
                    {
                        e.Cancel = true;
                        return;
                    }

                    // Disconnect is called through the OPCSystemSetting type, and only after a Yes
                    // with a template present.
                    OPCSystemSetting.DisConnectServer();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.VBLog);
            }
        }
        #endregion

        #region 基重设定 该功能放在备料斗处触控
        /// <summary>
        /// Opens the parameter editor for one bucket of one work order. Blank bucket text, blank
        /// order text or a missing template returns without showing a dialog.
        /// </summary>
        void ccBucket_ccClick(string BucketNO, string WorkOrderNO, object obj)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(BucketNO))
                    return;
                // BucketNO must be numeric; a non-numeric value throws and is only logged, so no
                // dialog opens.
                int BucketNOInt = int.Parse(BucketNO);

                if (string.IsNullOrWhiteSpace(WorkOrderNO))
                    return;

                if (ct == null)
                    return;
                //目的给触控的参数设定
                frm_ModifyParameter frmMDParam = new frm_ModifyParameter(WorkOrderNO, BucketNOInt);
                // When the editor reports that it has finished, the template reloads the
                // parameters for the order captured from this click.
                frmMDParam.FinishUpdate += new frm_ModifyParameter.ParamEventArgs(delegate()
                {
                    ct.UpdateWorkOrderParameter(WorkOrderNO);
                });
                frmMDParam.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.VBLog);
            }
        }
        #endregion

        #region 权限控制
        //只有主窗体加载成功后才会触发
        private void WindowRendered(object sender, EventArgs e)
        {
            // Runs the permission setup outside design mode: it registers deleg1, loads the menu,
            // logs in, and then shows either M007 or M041 depending on the fool-proofing flag.
            // Errors are shown to the user in full instead of being logged.
            try
            {
                if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))//判断是否是在设计
                {
                    B_Api api = new B_Api();
                    api.SetFormAuthCheckDelegentEvent(deleg1);
                    // The same handler is registered for both the auth-check and auth-init
                    // delegates, so the button permissions are applied at login and on every later
                    // check.
                    api.SetFormAuthInitDelegentEvent(deleg1);//必须写上
                    // MenuLoad runs before Login and before the GetMenu lookups; when GetMenu
                    // returns null, that menu item is simply left unchanged.
                    Menu1.MenuLoad();
                    api.Login();

                    System.Windows.Controls.MenuItem mi = api.GetMenu("M007");
                    if (mi != null)
                    {
                        // The M007 menu is shown only with fool-proofing on and M041 only with it
                        // off, so exactly one of the two is visible.
                        mi.Visibility = Common.Mtd.FoolProofing == false ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                    }

                    //新版新增开机参数设定
                    System.Windows.Controls.MenuItem mi2 = api.GetMenu("M041");
                    if (mi2 != null)
                    {
                        mi2.Visibility = Common.Mtd.FoolProofing == false ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Updates the operator in opcSystemSetting and enables ImgReset, ImgChaDan and ImgEnd from
        /// the M037 permission list. AuthNo is trimmed, but the comparison is case-sensitive, so
        /// "reset" would not enable ImgReset.
        /// </summary>
        private void deleg1(string[] p)
        {
            try
            {
                // A new B_Api is created for each callback, separate from the one used in
                // WindowRendered.
                B_Api api = new B_Api();

                if (opcSystemSetting != null)
                {
                    // Keeps the operator sent to the controller in step with the user who just
                    // logged in.
                    opcSystemSetting.OperatorID = UserAuthority.Common.Mtd.UserName;
                }

                //权限只要判断安全机制
                List<AuthModel> list23 = api.GetAuthByMenuNo("M037");
                bool bflag = false;

                // Each function button is enabled only when the M037 permission list holds the
                // matching code (Reset, Switch, Finish); the flag is reset before every search so
                // one permission never enables another button.
                foreach (AuthModel am in list23)
                {
                    if (am.AuthNo.Trim() == "Reset") { bflag = true; break; }
                }

                FunBtn.ImgReset.IsEnabled = bflag;

                //权限控制机台功能按键  批完成/章单
                bflag = false;
                foreach (AuthModel am in list23)
                {
                    if (am.AuthNo.Trim() == "Switch") { bflag = true; break; }
                }
                FunBtn.ImgChaDan.IsEnabled = bflag;

                bflag = false;
                foreach (AuthModel am in list23)
                {
                    if (am.AuthNo.Trim() == "Finish") { bflag = true; break; }
                }
                FunBtn.ImgEnd.IsEnabled = bflag;

            }
            catch
            {
                // The exception is rethrown unchanged to whatever invoked the callback, without
                // being logged here.
                throw;
            }
        }
        #endregion

        #region 权限单击菜单事件
        //权限
        private void MenuClickEvent(string pMenuNo, List<UserAuthority.Model.AuthModel> pListAuth)
        {

            // Passes the menu code and its permission list on to BaseWindow unchanged.
            base.OnMenuClickEvent(pMenuNo, pListAuth);

        }
        #endregion

        #region 切换语言
        protected override void OnChangeLanguage(string LanguageCode)
        {
            // Only Menu1 is switched here; the template gets the language separately through
            // Menu1_ChangeLang.
            Menu1._changeLanguage(LanguageCode);
        }
        #endregion

        #region 系统菜单单击菜单事件
        protected override void OnMenuAfterMenuClick(string MenuCode)
        {
            // Routes base-class menu clicks into Menu1_AfterMenuClick, so each menu code is
            // handled in one place.
            Menu1_AfterMenuClick(MenuCode);
        }
        #endregion

        #region 人工发货条码事件

        private void SomeCommandAction(object sender, ExecutedRoutedEventArgs e)
        {
            // The switch keys on the command's Text, so the "F8" case runs only while the
            // ManualBarcodeCommand resource in the XAML keeps Text="F8"; renaming that Text
            // silently turns the key into a no-op.
            string comd = ((RoutedUICommand)e.Command).Text;
            switch (comd)
            {
                case "F8":
                    if (ct != null)
                    {
                        ManualBarcode barCode = new ManualBarcode();
                        // The barcode entered in the dialog goes to ct.ManualQueryBarcode through
                        // the completion event; with no template the dialog is not opened at all.
                        barCode.manualBarcodeComplete += new ManualBarcode.ManualBarcodeComplete(ct.ManualQueryBarcode);
                        barCode.ShowDialog();
                    }
                    break;

            }
        }



        #endregion


    }
}
