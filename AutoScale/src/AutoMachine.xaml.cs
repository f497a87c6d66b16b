/*
 * Runs the main window of a bucket-and-scale batching machine. It shows a clock, a schedule of up
 * to six work orders read from the database, one cell per bucket and one column per scale. On load
 * it reads the system settings. When CommType is 1 it creates a one-bucket or two-bucket machine
 * control `ct` and wires its events and notify objects, which the bucket and scale cells reach
 * through indexed binding paths. Work-order refreshes come from static `B_MainForm` events,
 * machine events, MES messages, a 15-second poll and Modbus, and each one funnels into
 * `WorkOrderSechdule_Refresh`, which marshals to the UI thread. Menu, function-button,
 * bucket-click and F8 handlers forward to `ct` when it exists. User rights from the authority
 * module decide which function buttons are enabled.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using AutoScale.Forms;
using AutoScale.Model;
using AutoScale.Business.Common;
using AutoScale.Business.Common.SystemClass;
using AutoScale.BLL;
using AutoScale.BLL.Forms;

using UserAuthority;
using UserAuthority.BLL;

using CustomScale;
using CustomScale.Business.Common.SystemManage.SystemClass;
using CustomScale.Business.SystemConfig;
using CustomScale.Business.CustomModel;
using Common;
using WorkOrderModel = AutoScale.Model.WorkOrderModel;
using frm_SystemConfig = CustomScale.Business.SystemConfig.frm_SystemConfig;
using frm_FactoryConfig = CustomScale.Business.SystemConfig.frm_FactoryConfig;

using System.Threading.Tasks;



namespace AutoScale
{
    /// <summary>
    /// AutoMachine.xaml 的交互逻辑
    /// </summary>
    public partial class AutoMachine : BaseWindow
    {
          #region CustomTemplate
        
        /// <summary>
        ///  自定义机加载
        /// </summary>
        CustomTemplate ct ;

        /// <summary>
        /// 系统设置
        /// </summary>
        frm_SystemConfig frm_SystemConfig;

        /// <summary>
        /// 工厂配置
        /// </summary>
        frm_FactoryConfig frm_FactoryConfig;

        /// <summary>
        /// Built only in the CommType 1 branch of Window_Loaded; until then it is null. Both
        /// configuration dialogs receive this same instance, and deleg1 rewrites its OperatorID on
        /// each authorisation callback.
        /// </summary>
        SystemSetting opcSystemSetting = null;

        #endregion

        #region TCP Socket
        /// <summary>
        /// Created only when MES exists. Holding it in a field keeps the receiver reachable for as
        /// long as the window lives, so its GetMessage handler can keep triggering work-order
        /// refreshes.
        /// </summary>
        private TcpTxRx.DR dr ;

        #endregion

        #region MainWindow


         #region Form
        /// <summary>
        /// Only builds the XAML-defined elements here; every runtime setup step waits for
        /// Window_Loaded, because it needs the settings and the named grids.
        /// </summary>
        public AutoMachine()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 自动机主界面
        /// 初始化 ， 生成 工作订单/批次 和 料桶 的界面
        /// 更新 料桶 和 计量斗 界面数据
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Alarm text bound later to ct.Alarm is drawn in red.
                this.ErrorMsg.FontColor = UserControls.uc.CellFontColor.Red;
                // These are starting colours for the six schedule rows: rows 1–2 Finished, row 3
                // Running and rows 4–6 Waiting. A refresh overwrites a row's colour only for
                // OrderState "1", "2" or "3".
                WoSchedule1.TbColor = AutoScale.UserControls.uc.WoScheduleColor.Finished;
                WoSchedule2.TbColor = AutoScale.UserControls.uc.WoScheduleColor.Finished;
                WoSchedule3.TbColor = AutoScale.UserControls.uc.WoScheduleColor.Running;
                WoSchedule4.TbColor = AutoScale.UserControls.uc.WoScheduleColor.Waiting;
                WoSchedule5.TbColor = AutoScale.UserControls.uc.WoScheduleColor.Waiting;
                WoSchedule6.TbColor = AutoScale.UserControls.uc.WoScheduleColor.Waiting;
                // Of the six rows, only the sixth gets a different style.
                WoSchedule6.TbStyle = AutoScale.UserControls.uc.UserControlStyles.DownSide;

                // The machine ID is shown with a leading "#", so an ID of "3" displays as "#3".
                LineNo.Text = "#" + Common.Mtd.MachineID;

                // The clock loop never ends; each tick marshals onto the UI thread because the
                // text blocks can be touched only there.
                Action CountTime = () =>
                {
                    while (true)
                    {
                        // Invoke is synchronous, so the one-second sleep starts only after the
                        // date and time have been written. Each tick is therefore one second plus
                        // however long the UI thread took.
                        GridTime.Dispatcher.Invoke(new Action(() =>
                        {
                            DateTime sysTime = System.DateTime.Now;
                            EquipDate.Text = sysTime.ToString("yyyy/MM/dd");
                            EquipTime.Text = sysTime.ToString("HH:mm:ss"); 
                        }));

                        System.Threading.Thread.Sleep(1000);
                    }
                };
                // The task is started and never awaited or kept, so nothing stops the clock loop.
                Task taskCountTime = new Task(CountTime);
                taskCountTime.Start();

                // These handlers go on static events of B_MainForm. RefreshWorkOrder reloads the
                // whole schedule, while UpdateWorkOrderBatch goes to the two-argument overload,
                // which only passes the order and batch to ct.
                B_MainForm.ParamEventArgs e1 = () => this.WorkOrderSechdule_Refresh();
                B_MainForm.RefreshWorkOrder += e1;
                B_MainForm.UpdateWorkOrderBatchEventArgs e2 = (WorkOderNo, Batch) => this.WorkOrderSechdule_Refresh(WorkOderNo, Batch);
                B_MainForm.UpdateWorkOrderBatch += e2;

                // The first work order refresh runs off the UI thread so the database query does
                // not block loading; WorkOrderSechdule_Refresh itself dispatches the UI update.
                Action ActionWorkOrderSechdule_Refresh = () =>
                {
                    // When the database is down, this shows the error once and skips the refresh
                    // entirely. When it is up, the refresh performs its own connection check
                    // again.
                    if (!Mtd.DatabaseConnectionOK)
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            // ShowDialog inside Invoke blocks this background task until the user
                            // closes the box.
                            new WMsgBox("ERROR", "Database connection failure").ShowDialog();
                        }));
                        
                    }
                    else
                        WorkOrderSechdule_Refresh();
                };

                // This runs in parallel with the rest of Window_Loaded. The schedule rows can
                // therefore be filled before or after the bucket and scale cells are built, since
                // the two touch different grids.
                Task task = new Task(ActionWorkOrderSechdule_Refresh);
                task.Start();

                //System initialization
                int deviceCount = int.Parse(SysteSetting.MachineType);

                // Only CommType 1 creates the machine control. For any other value ct stays null,
                // and every handler below that checks ct does nothing.
                if (SysteSetting.CommType == 1)
                {
                    // The scale and bucket counts come from MachineType and FunctionType. With
                    // FunctionType 1, each device is one scale with one bucket. Otherwise two
                    // buckets share a scale, so MachineType "7" gives ceil(7 / 2.0) = 4 scales
                    // with 2 buckets each. OperatorID is the user logged in at load time.
                    opcSystemSetting = new SystemSetting()
                    {
                        ScaleNum = SysteSetting.FunctionType == 1 ? deviceCount : (int)Math.Ceiling(deviceCount / 2.0),
                        EachScaleBucketNum = SysteSetting.FunctionType == 1 ? 1 : 2,
                        BU_Code = SysteSetting.BU_Code,
                        BucketLowGaugeValue = SysteSetting.BucketLowGaugeValue,
                        ContinuousProduction = SysteSetting.ContinuousProduction,
                        CreateBarcode = SysteSetting.CreateBarcode,
                        FactoryCode = SysteSetting.FactoryCode,
                        FoolProofing = SysteSetting.FoolProofing,
                        MachineID = SysteSetting.MachineID,
                        MESExist = SysteSetting.MESExist,
                        PrintBarcode = SysteSetting.PrintBarcode,
                        ScanBarcodeCOM = SysteSetting.ScanBarcodeCOM,
                        CompletedBarcodeExDateAddDays = SysteSetting.CompletedBarcodeExDateAddDays,
                        MachineType = SysteSetting.MachineType,
                        OperatorID = UserAuthority.Common.Mtd.UserName
                    };
                    // The print station name depends on the factory code; the comparison is
                    // upper-cased, so Mtd.FactoryCode2DBarcode must be stored in upper case to
                    // match.
                    if (SysteSetting.CreateBarcode && SysteSetting.FactoryCode.ToUpper() == Mtd.FactoryCode2DBarcode)
                        CustomScale.Business.Common.SystemManage.SystemClass.OPCSystemSetting.PrintStationName = "Scale012DBarcode";
                    else
                        CustomScale.Business.Common.SystemManage.SystemClass.OPCSystemSetting.PrintStationName = "Scale01";

                    // The machine class chosen here must agree with the bucket count used for the
                    // bindings in LoadBucket, since both read the same FunctionType setting.
                    if (opcSystemSetting.EachScaleBucketNum == 2)//双斗机
                    {
                        // Both machine classes take the same static print and error-print barcode
                        // objects and the settings built above. Only the class differs, chosen by
                        // EachScaleBucketNum.
                        ct = new CustomScale.AScaleForTwoBarrels(CustomScale.Business.Common.SystemManage.SystemClass.OPCSystemSetting.printBarcode, CustomScale.Business.Common.SystemManage.SystemClass.OPCSystemSetting.printErrorBarcode, opcSystemSetting);
                    }
                    else//单斗机
                    {
                        ct = new CustomScale.AScaleForABarrels(CustomScale.Business.Common.SystemManage.SystemClass.OPCSystemSetting.printBarcode, CustomScale.Business.Common.SystemManage.SystemClass.OPCSystemSetting.printErrorBarcode, opcSystemSetting);
                    }

                    // The four machine events below lead back into this window: stock changes go
                    // to Modbus, state changes reload the schedule, formula requests open the
                    // manual formula dialog, and batch changes record the current order and batch.
                    ct.Margin = new Thickness(10);
                    ct.MaterialStockChange += new CustomTemplate.MaterialStockChangeEventArgs(Machine_MaterialStockChange);//料仓变更
                    ct.WorkOrderStateChange += new CustomTemplate.WorkOrderStateChangeEventArgs(Machine_WorkOrderStateChange);//工单状态变更
                    ct.FormualToChoose += new CustomTemplate.ButtonActionEventArgs(Machine_FormualToChoose);//人工选择配方
                    ct.WorkOrderBatchChange += new CustomTemplate.WorkOrderBatchChangeEventArgs(Machine_WorkOrderBatchChange);
                    // The machine asks through this event whether a licence dongle is present, and
                    // gets the result of ct_LicenseEvent.
                    ct.LicenseEvent += ct_LicenseEvent;
                    // Each display area gets a different notify object of ct as its DataContext.
                    // The scale cells from LoadWorkOrderBatch bind against MeasuringRealValue, and
                    // the bucket cells from LoadBucket bind against bucketRealValueNotify.
                    workOrderBatchGrid.DataContext = ct.MeasuringRealValue;
                    ErrorMsg.DataContext = ct.Alarm;
                    FunBtn.DataContext = ct.MachineParametersNotify;
                    GBucketsArea.DataContext = ct.bucketRealValueNotify;
                    // The barcode display and the error-barcode grid share the same notify object.
                    Barcode.DataContext = ct.BarcodeNotify;
                    ErrorBarcodeGrid.DataContext = ct.BarcodeNotify;

                    // The machine control is added to the visual tree only after all events and
                    // DataContexts are wired, so no notification arrives before a handler exists.
                    PLCStateGrid.Children.Add(ct);
                }
                //初始化料桶/计量斗界面
                LoadBucket(SysteSetting.FunctionType == 1 ? false : true, deviceCount, SysteSetting.CommType);
                // Scale count uses the same rule as ScaleNum above, so each scale column here
                // lines up with one MeasuringScaleRealValue_NO_xx on ct.MeasuringRealValue.
                LoadWorkOrderBatch(SysteSetting.FunctionType == 1 ? deviceCount : (int)Math.Ceiling(deviceCount / 2.0));

                // These MES hooks are set up independently of CommType, so they run even without a
                // machine control.
                if (Mtd.MESExist)
                {
                    // Only Msg_WorkOrder messages cause a refresh; every other message type is
                    // ignored.
                    dr = new TcpTxRx.DR();
                    dr.GetMessage += new TcpTxRx.DR.GetMessageArgs(
                        (TcpTxRx.Function.MessageType mt) =>
                        {
                            // The handler runs on whatever thread raises GetMessage. That works
                            // because WorkOrderSechdule_Refresh marshals its own UI work.
                            if (mt == TcpTxRx.Function.MessageType.Msg_WorkOrder)
                                WorkOrderSechdule_Refresh();
                        }
                        );
                    // While MES is present the list is also polled every 15 seconds as well as on
                    // Msg_WorkOrder messages; this loop never stops.
                    Task task1 = new Task(new Action(() =>
                    {
                        while (true)
                        {
                            // Sleeping before the refresh means the first poll comes 15 seconds
                            // after load. A load at time t polls at t+15, t+30 and so on.
                            System.Threading.Thread.Sleep(15 * 1000);
                            WorkOrderSechdule_Refresh();
                        }
                    }));
                    task1.Start();
                }


                // Registration with the Modbus server has its own catch so that a failure here
                // shows a message instead of being only logged by the outer handler.
                try
                {
                    // The Modbus server can request a full schedule reload through a custom
                    // function code, and the parameterless refresh is subscribed for that.
                    if (Mtd.UseModbusInterface)
                    {
                        AutoScale.Business.ModbusServer.CustomFunCodeRefreshWOEvent += new AutoScale.Business.ModbusServer.CustomFunCodeRefreshWOArgs(WorkOrderSechdule_Refresh);
                    }
                }
                catch (Exception ex)
                {
                    // Only a failure in this subscription is shown to the user. Errors elsewhere
                    // in Window_Loaded are logged silently.
                    MessageBox.Show(ex.Message);
                }



            }
            catch (Exception ex)
            {
                // An exception skips every remaining setup step. For example, a MachineType that
                // int.Parse rejects leaves no bucket or scale cells and no MES hooks, although the
                // clock and first refresh tasks have already started.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineLog);
            }
        }

        /// <summary>
        /// Returns the dongle check result; any exception counts as no licence.
        /// </summary>
        bool ct_LicenseEvent(object obj)
        {
            try
            {
                // A fresh checker is made on each call. Its check runs first, and EncryptDogState
                // is read only after it, so the result reflects this call.
                EncryptDogMtd dogMtd = new EncryptDogMtd();
                dogMtd.WORunEncryptDogCheck();
                return dogMtd.EncryptDogState;
            }
            catch { return false; }
        }

        /// <summary>
        /// 初始化料斗
        /// </summary>
        /// <param name="isDouble">是否双斗机</param>
        private void LoadBucket(bool isDouble, int BucketNum, int CommType)
        {
            // isDouble follows FunctionType, and BucketNum is the raw device count, not the scale
            // count. The layout and the bucket-to-column mapping follow from these two.
            try
            {
                // Two-bucket machines get two rows in both the bucket grid and its title grid.
                // Single-bucket machines keep the XAML rows and only resize the outer layout.
                if (isDouble)   //双料斗界面
                {
                    BucketGrid.RowDefinitions.Add(new RowDefinition());
                    BucketGrid.RowDefinitions.Add(new RowDefinition());

                    BucketTitleGrid.RowDefinitions.Add(new RowDefinition());
                    BucketTitleGrid.RowDefinitions.Add(new RowDefinition());
                }
                else
                {
                    //单料斗界面
                    BucketWorkOrderGrid.RowDefinitions[0].Height = new GridLength(4.5, GridUnitType.Star);
                    // Indexes 0 and 2 require the XAML to define at least three rows in
                    // BucketWorkOrderGrid, or the indexer throws and the catch below logs it.
                    BucketWorkOrderGrid.RowDefinitions[2].Height = new GridLength(6.5, GridUnitType.Star);
                }



                UserControls.ccBucket ucBucketTitle;   //添加料斗标题控件
                // One title cell per bucket row: two for the two-bucket layout, one otherwise.
                for (int i = 0; i < (isDouble ? 2 : 1); i++)
                {
                    // Title cells show the label face (showBucket hidden, NotshowBucket visible)
                    // and always sit in column 0, one per bucket row.
                    ucBucketTitle = new UserControls.ccBucket();
                    ucBucketTitle.showBucket = Visibility.Hidden;
                    ucBucketTitle.NotshowBucket = Visibility.Visible;
                    ucBucketTitle.OutsideThickness = new Thickness(2, 2, 0, 2);
                    ucBucketTitle.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
                    ucBucketTitle.InsideThickness = new Thickness(2, 2, 1, 2);
                    ucBucketTitle.InsideCornerRadius = new CornerRadius(1.5);
                    BucketTitleGrid.Children.Add(ucBucketTitle);
                    Grid.SetRow(ucBucketTitle, i);
                    Grid.SetColumn(ucBucketTitle, 0);
                }

                // Worked example with BucketNum 5 in the two-bucket layout: buckets 1–5 go to
                // columns 0, 0, 1, 1, 2 and rows 0, 1, 0, 1, 0. Columns are added for buckets 1, 3
                // and 5, which gives three columns.
                for (int i = 1; i <= BucketNum; i++)    //添加料斗数据控件
                {
                    UserControls.ccBucket ucBcukets = new UserControls.ccBucket();
                    BucketGrid.Children.Add(ucBcukets);
                    // Column index is ceil(i / perColumn) - 1, so in a two-bucket layout buckets 1
                    // and 2 share column 0, and 3 and 4 share column 1; in a single layout bucket
                    // i goes to column i - 1.
                    Grid.SetColumn(ucBcukets, (int)Math.Ceiling((double)i / (isDouble ? 2 : 1)) - 1);
                    // Even-numbered buckets in a two-bucket layout go to the lower row of the
                    // column their odd partner opened; a column is added only for odd buckets or
                    // in the single layout, so the column count equals the number of columns
                    // actually used.
                    if (i % 2 == 0 && isDouble)
                    {
                        Grid.SetRow(ucBcukets, 1);
                    }
                    else
                    {
                        BucketGrid.ColumnDefinitions.Add(new ColumnDefinition());
                        Grid.SetRow(ucBcukets, 0);
                    }
                    // Data cells show the bucket face, the opposite of the title cells above.
                    ucBcukets.showBucket = Visibility.Visible;
                    ucBcukets.NotshowBucket = Visibility.Hidden;
                    ucBcukets.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                    ucBcukets.InsideThickness = new Thickness(1, 2, 1, 2);
                    ucBcukets.InsideCornerRadius = new CornerRadius(1.5);
                    //最后一列加右边框
                    if ((int)Math.Ceiling(i / 2.0) * 2 == BucketNum)
                    {
                        ucBcukets.OutsideThickness = new Thickness(0, 2, 2, 2);
                    }
                    else
                    {
                        ucBcukets.OutsideThickness = new Thickness(0, 2, 0, 2);
                    }

                    // The bucket number is passed back as text by the click event, where
                    // ccBucket_ccClick parses it as an integer.
                    ucBcukets.BucketNO = i.ToString();
                    if (CommType == 0)
                    {
                        // Binding paths are built with a two-digit suffix, so bucket 3 binds to
                        // "..._NO_03"; the property names on the data context must follow that
                        // pattern or the binding silently shows nothing.
                        ucBcukets.SetBinding(UserControls.ccBucket.xLowLevel, string.Format("BucketRealTimeValueNotify_NO_{0:00}.LowLevel", i));
                        ucBcukets.SetBinding(UserControls.ccBucket.xMaterialNO, string.Format("BucketRealTimeValueNotify_NO_{0:00}.MaterialNo", i));
                        ucBcukets.SetBinding(UserControls.ccBucket.xMeasurement, string.Format("BucketRealTimeValueNotify_NO_{0:00}.MeasuringFlag", i));
                        ucBcukets.SetBinding(UserControls.ccBucket.xshowBucketLock, string.Format("BucketRealTimeValueNotify_NO_{0:00}.showBucketLock", i));
                        ucBcukets.SetBinding(UserControls.ccBucket.xBucketLock, string.Format("BucketRealTimeValueNotify_NO_{0:00}.BucketNoLock", i));
                        ucBcukets.SetBinding(UserControls.ccBucket.xMaterialStock, string.Format("BucketRealTimeValueNotify_NO_{0:00}.BucketNoStock", i));
                        ucBcukets.SetBinding(UserControls.ccBucket.xBucketType, string.Format("BucketRealTimeValueNotify_NO_{0:00}.BucketType", i));
                        ucBcukets.SetBinding(UserControls.ccBucket.xWorkOrderNO, string.Format("BucketRealTimeValueNotify_NO_{0:00}.WorkOrderNO", i));
                    }
                    else if (CommType == 1)
                    {
                        // With CommType 1 the paths point into ct.bucketRealValueNotify, the
                        // DataContext set on GBucketsArea; this matches only if that object
                        // exposes these grouped notify properties.
                        ucBcukets.SetBinding(UserControls.ccBucket.xLowLevel, string.Format("BucketParameterNotify.LowLevel_NO_{0:00}", i));
                        ucBcukets.SetBinding(UserControls.ccBucket.xMaterialNO, string.Format("BucketParameterNotify.MaterialNo_NO_{0:00}", i));
                        ucBcukets.SetBinding(UserControls.ccBucket.xMeasurement, string.Format("MeasuringFlagStateNotify.MeasuringFlag_NO_{0:00}", i));
                        ucBcukets.SetBinding(UserControls.ccBucket.xshowBucketLock, string.Format("BucketParameterNotify.showBucketLock_NO_{0:00}", i));
                        ucBcukets.SetBinding(UserControls.ccBucket.xBucketLock, string.Format("BucketNoLockNotify.BucketNoLock_NO_{0:00}", i));
                        ucBcukets.SetBinding(UserControls.ccBucket.xMaterialStock, string.Format("BucketParameterNotify.BucketNoStock_NO_{0:00}", i));
                        ucBcukets.SetBinding(UserControls.ccBucket.xBucketType, string.Format("BucketParameterNotify.BucketType_NO_{0:00}", i));
                        ucBcukets.SetBinding(UserControls.ccBucket.xWorkOrderNO, string.Format("MeasuringFlagStateNotify.WorkOrderNO_NO_{0:00}", i));
                    }
                    // Every bucket cell shares one click handler, which tells buckets apart by the
                    // number and order it receives.
                    ucBcukets.ccClick += new UserControls.ccBucket.OnClickEventArgs(ccBucket_ccClick);
                }
            }
            catch (Exception ex)
            {
                // On failure, the cells added before the exception stay in the grid and the rest
                // are missing.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineLog);
            }
        }

        /// <summary>
        /// 初始化工作订单、批次，为料斗和计量斗数据赋值显示
        /// </summary>
        /// <param name="ScaleNum"></param>
        private void LoadWorkOrderBatch(int ScaleNum)
        {
            // Builds one column per scale. Each column's cell binds by path to the scale with the
            // same one-based number, so the column count equals ScaleNum.
            try
            {
                UserControls.ccWorkOrderBatch ucWorkOrderBatchScale;
                for (int i = 1; i <= ScaleNum; i++)
                {
                    ucWorkOrderBatchScale = new UserControls.ccWorkOrderBatch();
                    // A column is added before the cell is placed at index i - 1. This way the
                    // grid always has enough columns for the cell being placed.
                    ScaleGrid.ColumnDefinitions.Add(new ColumnDefinition());
                    ScaleGrid.Children.Add(ucWorkOrderBatchScale);

                    ucWorkOrderBatchScale.showScale = Visibility.Visible;
                    ucWorkOrderBatchScale.NotshowScale = Visibility.Hidden;
                    ucWorkOrderBatchScale.OutsideTopCornerRadius = new CornerRadius(3);
                    ucWorkOrderBatchScale.InsideTopThickness = new Thickness(1, 2, 1, 2);
                    ucWorkOrderBatchScale.InsideTopCornerRadius = new CornerRadius(1.5);
                    ucWorkOrderBatchScale.OutsideBottomCornerRadius = new CornerRadius(3);
                    ucWorkOrderBatchScale.InsideBottomThickness = new Thickness(1.2);
                    ucWorkOrderBatchScale.InsideBottomCornerRadius = new CornerRadius(1.5);
                    // Only the last scale column draws a right border, so adjacent cells do not
                    // double the border line.
                    if (i != ScaleNum)
                    {
                        ucWorkOrderBatchScale.OutsideTopThickness = new Thickness(0, 2, 0, 2);
                        ucWorkOrderBatchScale.OutsideBottomThickness = new Thickness(0, 2, 0, 2);
                    }
                    else
                    {
                        ucWorkOrderBatchScale.OutsideBottomThickness = new Thickness(0, 2, 2, 2);
                        ucWorkOrderBatchScale.OutsideTopThickness = new Thickness(0, 2, 2, 2);
                    }

                    // The paths are formatted with a two-digit number, so scale 2 binds to
                    // "MeasuringScaleRealValue_NO_02.WorkOrderNo" and scale 12 to "..._NO_12".
                    ucWorkOrderBatchScale.SetBinding(UserControls.ccWorkOrderBatch.xWorkOrderNo, string.Format("MeasuringScaleRealValue_NO_{0:00}.WorkOrderNo", i));
                    ucWorkOrderBatchScale.SetBinding(UserControls.ccWorkOrderBatch.xBatch, string.Format("MeasuringScaleRealValue_NO_{0:00}.Batch", i));
                    ucWorkOrderBatchScale.SetBinding(UserControls.ccWorkOrderBatch.xSetTotalValue, string.Format("MeasuringScaleRealValue_NO_{0:00}.SetTotalValue", i));
                    ucWorkOrderBatchScale.SetBinding(UserControls.ccWorkOrderBatch.xActualTotalValue, string.Format("MeasuringScaleRealValue_NO_{0:00}.ActualTotalValue", i));

                    ucWorkOrderBatchScale.SetBinding(UserControls.ccWorkOrderBatch.xScaleRealValue, string.Format("MeasuringScaleRealValue_NO_{0:00}.ScaleRealValue", i));
                    ucWorkOrderBatchScale.SetBinding(UserControls.ccWorkOrderBatch.xSetWeightingValue, string.Format("MeasuringScaleRealValue_NO_{0:00}.SetValue", i));
                    ucWorkOrderBatchScale.SetBinding(UserControls.ccWorkOrderBatch.xScaleAlarm, string.Format("MeasuringScaleRealValue_NO_{0:00}.ScaleAlarm", i));
                    ucWorkOrderBatchScale.SetBinding(UserControls.ccWorkOrderBatch.xBatchAlarm, string.Format("MeasuringScaleRealValue_NO_{0:00}.BatchAlarm", i));

                    // Every scale cell sits in row 0, side by side.
                    Grid.SetRow(ucWorkOrderBatchScale, 0);
                    Grid.SetColumn(ucWorkOrderBatchScale, i - 1);
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineLog);
            }
        }

        /// <summary>
        /// ct raises this when the machine moves to another order or batch.
        /// </summary>
        private void Machine_WorkOrderBatchChange(string workOrderNo, int Batch)
        {
            try
            {
                if (Mtd.MESExist)
                {
                    // With MES present the finished batch is reported before the current order and
                    // batch are recorded.
                    Forms.BatchCompleteReporter fc = new BatchCompleteReporter();
                    fc.MicroScale_BatchComplete(workOrderNo, Batch);
                }
                // The current order and batch are kept in the static RealTimeValue, and are
                // updated even when MES is absent.
                RealTimeValue.CurrentWorkOrderNo = workOrderNo;
                RealTimeValue.CurrentBatch = Batch;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineLog);
            }
        }

        /// <summary>
        /// Opens the manual formula dialog. The entry the user picks is converted into a single
        /// FormulaDetailModel and written to the machine.
        /// </summary>
        private void Machine_FormualToChoose(object obj)
        {
            try
            {
                frm_ManualChooseFormula chooseFormula = new frm_ManualChooseFormula();
                chooseFormula.FormulaChoosed += new frm_ManualChooseFormula.PopEventArgs((FormulaEntryParamModel fe) =>
                {
                     // ConduitNo gets the same bucket text as BucketNo. ConduitSerialNo comes from
                     // its last two characters: "B07" becomes "07", then 7. An empty BucketNo
                     // gives 0, and a one-character BucketNo makes Substring throw.
                     FormulaDetailModel fd = new FormulaDetailModel()
                     {
                           ID = fe.ParamID,
                           FormulaNo = fe.FormulaCode,
                           BucketNo = fe.BucketNo,
                           ConduitNo = fe.BucketNo,
                           MaterialNo = fe.MaterialNo,
                           SetValue = fe.MaterialWeight,
                           Speed1 = fe.Speed1,
                           Speed2 = fe.Speed2,
                           Speed3 = fe.Speed3,
                           Inch = fe.Inching,
                           Drop = fe.DropDiff,
                           Tolerance = fe.Tolerance,
                           ConduitSerialNo = int.Parse(string.IsNullOrEmpty(fe.BucketNo) ? "0" : Math.Ceiling(decimal.Parse(fe.BucketNo.Substring(fe.BucketNo.Length - 2))).ToString()),
                     };

                     // The formula is written only when a machine exists, i.e. CommType was 1.
                     if (ct != null)
                     {
                         ct.ON_CM_FormulaWrite(fd);

                     }
                });
                // ShowDialog blocks until the dialog closes. Any exception from this method is
                // discarded without logging by the empty catch.
                chooseFormula.ShowDialog();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Every order state change reported by the machine reloads the whole schedule from the
        /// database.
        /// </summary>
        private void Machine_WorkOrderStateChange(object obj)
        {
            WorkOrderSechdule_Refresh();
        }

        /// <summary>
        /// A stock change is forwarded only when the Modbus interface is enabled; without Modbus it
        /// is ignored here.
        /// </summary>
        private void Machine_MaterialStockChange(object obj)
        {
            if (Mtd.UseModbusInterface)
                AutoScale.Business.ModbusServer.GetBucketQty();
        }

        /// <summary>
        /// Partial refresh of a single order and batch on the machine control; does nothing without
        /// a machine.
        /// </summary>
        private void WorkOrderSechdule_Refresh(string WorkOrderNo, int Batch)
        {
            if (this.ct != null)
            {
                ct.UpdateWorkOrderBatch(WorkOrderNo, Batch, true);//局部刷新
            }
        }

        /// <summary>
        /// May run on any thread: the database check and query run on the caller's thread, and
        /// every control change is marshalled to GWoSchedule's dispatcher.
        /// </summary>
        private void WorkOrderSechdule_Refresh()
        {
            try
            {
                if (!Mtd.DatabaseConnectionOK)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        new WMsgBox("ERROR", "Database connection failure").ShowDialog();
                    }));
                    return ;
                }
                

                // The query runs on the calling thread, so a slow database delays only that caller
                // and not the UI, unless the caller is the UI thread itself.
                B_MainForm mfb = new B_MainForm();
                var dt = mfb.GetWorkOrderList();
                // At most six orders are shown, one per ucWoSchedule row; further rows are
                // ignored.
                int k = dt.Rows.Count > 6 ? 6 : dt.Rows.Count;

                // Invoke waits for the UI work to finish, so this method returns only after the
                // rows are redrawn.
                this.GWoSchedule.Dispatcher.Invoke(new Action(() =>
                {
                    try
                    {
                        // All six rows are cleared first so rows beyond the new count do not keep
                        // old orders.
                        for (int j = 0; j < GWoSchedule.Children.Count; j++)
                        {
                            UserControls.ucWoSchedule uc = (UserControls.ucWoSchedule)GWoSchedule.Children[j];
                            uc.C0Text = string.Empty;
                            uc.C1Text = string.Empty;
                            uc.C2Text = string.Empty;
                            uc.C3Text = string.Empty;
                            uc.BindData();
                        }
                        int length = 0;
                        // With four rows returned, rows 0–3 get the numbers "1" to "4" with their
                        // order, batch and formula, and the last two rows stay blank from the
                        // clearing pass. More than six children in GWoSchedule would still receive
                        // at most six orders.
                        for (int j = 0; j < k; j++)
                        {
                            UserControls.ucWoSchedule uc = (UserControls.ucWoSchedule)GWoSchedule.Children[j];
                            uc.C0Text = (j + 1).ToString();
                            uc.C1Text = dt.Rows[j]["WorkOrderNo"].ToString();
                            uc.C2Text = dt.Rows[j]["BatchNum"].ToString();
                            uc.C3Text = dt.Rows[j]["FormulaCode"].ToString();
                            // Order number and formula code are padded to the longer of the two so
                            // both columns have equal width within a row.
                            length = uc.C1Text.Length > uc.C3Text.Length ? uc.C1Text.Length : uc.C3Text.Length;
                            uc.C1Text = uc.C1Text.PadRight(length, ' ');
                            uc.C3Text = uc.C3Text.PadRight(length, ' ');
                            // OrderState is compared as text. A numeric column whose ToString
                            // gives "1", "2" or "3" still matches.
                            var state = dt.Rows[j]["OrderState"].ToString();
                            // States other than "1", "2" and "3" keep the row's previous colour.
                            switch (state)
                            {
                                case "1":
                                    uc.TbColor = UserControls.uc.WoScheduleColor.Waiting;
                                    break;
                                case "2":
                                    uc.TbColor = UserControls.uc.WoScheduleColor.Running;
                                    break;
                                case "3":
                                    uc.TbColor = UserControls.uc.WoScheduleColor.Finished;
                                    break;
                                default:
                                    break;
                            }
                            uc.BindData();
                        }
                    }
                    catch (Exception ex1)
                    {
                        // UI-side errors are logged to the database log type, the same as query
                        // errors.
                        Log.GetIns().WriteErrorLog(ex1, Log.LogType.DbsqlLog);
                    }
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DbsqlLog);
            }
        }


        /// <summary>
        /// Handles menu codes from the shared menu. Machine actions are forwarded only when ct
        /// exists, while both configuration dialogs open even when opcSystemSetting is null.
        /// </summary>
        private void Menu1_AfterMenuClick(string MenuCode)
        {
            switch (MenuCode)
            {
                case "MaterialAndBucket":
                    if (this.ct != null)
                    {
                        ct.GetMaterialBucket();
                    }
                    break;
                case "FactoryParaConf":
                    // A new dialog is made on each click and kept in the field, which holds only
                    // the last one opened.
                    frm_FactoryConfig = new frm_FactoryConfig(opcSystemSetting);
                    frm_FactoryConfig.ShowDialog();
                    break;
                case "BucketStock":
                    if (this.ct != null)
                    {
                        // The false argument is passed to the machine's material stock request as
                        // given.
                        ct.ON_CM_GetMaterialStock(false);
                    }
                    break;
                // After a login through the menu, the function buttons recompute their status.
                case "UserLogin":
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
        /// Passes the language code to the machine control only; the menu's own language change
        /// goes through OnChangeLanguage.
        /// </summary>
        private void Menu1_ChangeLang(string MenuCode)
        {
            //MenuCode 语言标识符 "zh-cn" "en-us"
            if (this.ct != null)
            {
                ct.ChangeLanguage(MenuCode);
            }
        }

        private void FunBtn_ClickReset()
        {
            try
            {
                // The prompt and caption text come from application resources A0048 and A0049. A
                // missing key makes FindResource throw, and the catch logs it.
                if (MessageBox.Show(Application.Current.FindResource("A0048").ToString() + "?", Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Reset is sent only when the machine is not offline.
                    if (this.ct != null && ct.runningState != CustomScale.Business.Common.SystemManage.SystemEnum.RunningState.Disconnect)
                    {
                        ct.ON_VO_SystemReset();
                    }
                }
            }
            catch (Exception ex)
            {

                Log.GetIns().WriteErrorLog(ex, Log.LogType.DbsqlLog);
            }
        }

        /// <summary>
        /// Switching between auto and manual mode is forwarded only when the machine exists and is
        /// not disconnected, the same guard the reset uses.
        /// </summary>
        private void FunBtn_AutoManualMode() //AM/MA
        {
            if (this.ct != null && ct.runningState != CustomScale.Business.Common.SystemManage.SystemEnum.RunningState.Disconnect)
            {
                ct.AutoManualMode();
            }
        }

        /// <summary>
        /// The button identity arrives as an object, and its ToString value chooses the action.
        /// Unknown values do nothing.
        /// </summary>
        private void FunBtn_FuntionButtonClick(object obj)
        {
            try
            {
                string OrderNumber = string.Empty;
                int batchNo = 0;
                switch (obj.ToString())
                {
                    case "WO_Switch"://工单切换
                        // Switch order of steps: check that jumping is allowed, read the machine's
                        // current order and batch, confirm with the user, tell the machine, then
                        // mark the order's jump state in the database.
                        B_MainForm mfb = new B_MainForm();
                        // Switching is refused if the order queue does not allow jumping.
                        if (!mfb.CanJumpOrderQueue())
                        {
                            new WMsgBox("ALARM", Application.Current.FindResource("A0044").ToString()).ShowDialog();
                            return;
                        }
                        // WO_Switch and WO_Ending read ct without a null check, so they expect the
                        // machine control to exist.
                        OrderNumber = this.ct.CurrentWorkOrder.WorkOrderNo;
                        batchNo = this.ct.CurrentWorkOrder.CurrentBatch;
                        if (string.IsNullOrEmpty(OrderNumber))
                        {
                                new WMsgBox("ALARM", Application.Current.FindResource("A0045").ToString()).ShowDialog();
                                return;
                        }

                        if (MessageBox.Show((Application.Current.FindResource("A0046")) + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                            return;

                        // This passes false, whereas the batch-update event path and order ending
                        // pass true for a partial refresh.
                        ct.UpdateWorkOrderBatch(OrderNumber, batchNo, false);
                        mfb.UpdateJumpState(OrderNumber);
                        new WMsgBox("Message", Application.Current.FindResource("A0047").ToString()).ShowDialog();
                        break;
                    case "WO_Ending":
                        // Ending skips the queue-jump check that switching needs, but uses the
                        // same empty-order and confirmation checks.
                        OrderNumber = this.ct.CurrentWorkOrder.WorkOrderNo;
                        batchNo = this.ct.CurrentWorkOrder.CurrentBatch;
                        if (string.IsNullOrEmpty(OrderNumber))
                        {
                                new WMsgBox("ALARM", Application.Current.FindResource("A0045").ToString()).ShowDialog();
                                return;
                        }

                        if (MessageBox.Show((Application.Current.FindResource("A0046")) + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question)== MessageBoxResult.No)
                            return;

                        // Only WorkOrderNo and TargetBatchNum are set on this model before it is
                        // passed to UpdateWorkOrder.
                        WorkOrderModel wo = new WorkOrderModel();

                        wo.WorkOrderNo = OrderNumber;
                        // Ending an order sets its target batch count to the current batch, so no
                        // further batches follow; the machine and the order list are then
                        // refreshed.
                        wo.TargetBatchNum = batchNo;
                        B_WorkOrder bwo = new B_WorkOrder();
                        bwo.UpdateWorkOrder(wo);
                        ct.UpdateWorkOrderBatch(OrderNumber, batchNo, true);
                        // After the database update, the machine is told about the same order and
                        // batch, and then the static list refresh is requested.
                        B_MainForm.RefreshWorkOrderList();
                            new WMsgBox("Message", Application.Current.FindResource("A0047").ToString()).ShowDialog();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineLog);
            }
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloading this window shuts down the whole application.
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Without a machine control the window closes with no prompt and no server disconnect.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (ct != null)
                {
                    // Closing is allowed only in stop or end mode; in any other mode the close is
                    // cancelled.
                    if (ct.MState != CustomScale.Business.Common.SystemManage.SystemEnum.RunningState.Pause && ct.MState != CustomScale.Business.Common.SystemManage.SystemEnum.RunningState.Normal)
                    {
                        MessageBox.Show(Application.Current.FindResource("A0050").ToString());
                        e.Cancel = true;
                        return;
                    }

                    MessageBoxResult result = MessageBox.Show(Application.Current.FindResource("A0051").ToString() + "?", Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question);

                    // Any answer other than Yes keeps the window open.
                    if (result != MessageBoxResult.Yes)
                    {
                        e.Cancel = true;
                        return;
                    }

                    // The server is disconnected only when the user confirms the close.
                    CustomScale.Business.Common.SystemManage.SystemClass.OPCSystemSetting.DisConnectServer();
                }
            }
            catch (Exception ex)
            {
                // If an exception comes before Cancel is set, the close still goes ahead.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineLog);
            }
        }


        #endregion

        #region Code
        #region UpdateUI
        /// <summary>
        /// 料斗点击，修改工单参数
        /// </summary>
        private void ccBucket_ccClick(string BucketNO, string WorkOrderNO, object obj)
        {
            // The checks run in this order: a blank bucket number returns first, then the number
            // is parsed, then a blank order returns. A non-numeric number is therefore logged even
            // when no order is set.
            try
            {
                if (string.IsNullOrWhiteSpace(BucketNO))
                    return;

                // BucketNO must be numeric; a non-numeric value throws and is logged.
                int conduitSerialNo = int.Parse(BucketNO);
                if (string.IsNullOrWhiteSpace(WorkOrderNO))
                    return;
                if (ct == null)
                    return;

                // The dialog edits the parameters of this order for the clicked bucket number.
                frm_ModifyParameter fmp = new frm_ModifyParameter(WorkOrderNO, conduitSerialNo);
                fmp.FinishUpdate += new frm_ModifyParameter.ParamEventArgs(() => {

                    // After the parameters are saved the machine reloads that order's parameters.
                    ct.UpdateWorkOrderParameter(WorkOrderNO);
                });
                fmp.ShowDialog();
                
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineLog);
            }
        }

        #endregion

        /// <summary>
        /// Runs once rendering has finished, so the menu and buttons it changes already exist.
        /// </summary>
        private void WindowRendered(object sender, EventArgs e)
        {
            try
            {
                // Authorisation and menus are set up only at run time, not in the designer.
                if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                {
                    // Both delegates are registered before Login, so the login can already trigger
                    // deleg1 and set the button rights.
                    B_Api authApi = new B_Api();
                    // The same handler serves both the authorisation check and init, so button
                    // rights are reapplied on each check.
                    authApi.SetFormAuthCheckDelegentEvent(deleg1);
                    authApi.SetFormAuthInitDelegentEvent(deleg1);
                    Menu1.MenuLoad();
                    // Menus are loaded before login, and GetMenu is called only after it, so the
                    // looked-up items exist.
                    authApi.Login();

                    var menu = authApi.GetMenu("M007");
                    // Menu M007 is shown only with fool-proofing on and M041 only with it off, so
                    // exactly one of them is visible.
                    if(menu!=null)
                    menu.Visibility = Mtd.FoolProofing == true ? Visibility.Visible : Visibility.Collapsed;

                    var menu1 = authApi.GetMenu("M041");
                    if (menu1 != null)
                    menu1.Visibility = Mtd.FoolProofing == false ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                // Unlike most handlers here, this one shows the full exception text to the user
                // instead of logging it.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Turns the rights of menu M037 into button states. Each of "Reset", "Switch" and "Finish"
        /// enables one button when an entry matches after trimming; for example, an entry "Reset "
        /// enables ImgReset. The match is case-sensitive.
        /// </summary>
        private void deleg1(string[] p)
        {
            try
            {
                // A fresh API object is used on each call to read the rights.
                UserAuthority.BLL.B_Api authApi = new UserAuthority.BLL.B_Api();
                if (opcSystemSetting != null)
                {
                    // The operator ID in the settings follows the user who is now logged in.
                    opcSystemSetting.OperatorID = UserAuthority.Common.Mtd.UserName;
                }
                //获取 机台控制 菜单的授权
                var authList = authApi.GetAuthByMenuNo("M037");
                //中断产量
                bool state = false;
                foreach (var aa in authList)
                {
                    if (aa.AuthNo.Trim() == "Reset")
                    {
                        state = true;
                        break;
                    }
                }
                // Each right is looked up in its own pass over the list, and a missing right
                // disables its button.
                FunBtn.ImgReset.IsEnabled = state;
                //工单切换
                state = false;
                foreach (var aa in authList)
                {
                    if (aa.AuthNo.Trim() == "Switch")
                    {
                        state = true;
                        break;
                    }
                }
                // Enabled only with the "Switch" right.
                FunBtn.ImgChaDan.IsEnabled = state;
                //结束工单
                state = false;
                foreach (var aa in authList)
                {
                    if (aa.AuthNo.Trim() == "Finish")
                    {
                        state = true;
                        break;
                    }
                }
                // Enabled only with the "Finish" right. If anything above throws, the empty catch
                // leaves the remaining buttons in their previous state.
                FunBtn.ImgEnd.IsEnabled = state;
            }
            catch
            {
            }
        }
        #endregion

        #region window event

        private void MenuClickEvent(string pMenuNo, List<UserAuthority.Model.AuthModel> pListAuth)
        {
            // Menu clicks are handed to the base window unchanged.
            base.OnMenuClickEvent(pMenuNo, pListAuth);
        }

        protected override void OnChangeLanguage(string LanguageCode)
        {
            // The language change goes to the menu control; the machine control's language is
            // changed separately through Menu1_ChangeLang.
            Menu1._changeLanguage(LanguageCode);
        }

        protected override void OnMenuAfterMenuClick(string MenuCode)
        {
            // Menu actions from the base window go to the same dispatcher used for the menu's own
            // clicks.
            Menu1_AfterMenuClick(MenuCode);
        }

        /// <summary>
        /// 键盘监听
        /// </summary>
        private void SomeCommandAction(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                switch (((RoutedUICommand)e.Command).Text)
                {
                    case "F8":
                        # region 打印&扫描
                        if (ct != null)
                        {
                            // A new barcode dialog is opened on each F8 press, and its completion
                            // event is subscribed directly to the machine's handler before the
                            // dialog is shown.
                            ManualBarcode mbarcode = new ManualBarcode();
                            // The scanned or typed barcode is handed to the machine's barcode
                            // query; F8 does nothing without a machine.
                            mbarcode.manualBarcodeComplete += new ManualBarcode.ManualBarcodeComplete(ct.ManualQueryBarcode);
                            mbarcode.ShowDialog();
                        }

                        break;
                        # endregion
                    default:
                        break;
                }
            }
            catch
            { }
        }
        #endregion

        #endregion
    }
}
