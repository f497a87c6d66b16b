/*
 * Runs the main weighing-machine window. On load it starts a one-second clock task and subscribes
 * to static work-order events. It refreshes a six-row work-order schedule from the database off
 * the UI thread. When CommType is 2 it builds a two-barrel template control (`ct`) whose notify
 * objects become the DataContexts of the bucket, scale, alarm and barcode panels. LoadBucket and
 * LoadWorkOrderBatch then create hopper and scale cells whose binding paths carry two-digit
 * numbers, and many handlers check `ct` for null because it is created only in that CommType 2
 * branch. After rendering, the authority API logs the user in, and deleg1 enables the reset,
 * switch and finish buttons from that user's rights.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CustomScale;
using AutoScale.UserControls;
using System.Threading;
using System.Threading.Tasks;
using Common;
using UserAuthority;
using System.Resources;
using CustomScale.Business.CustomModel;
using WorkOrderModel = AutoScale.Model.WorkOrderModel;
using System.Data;
using static AutoScale.UserControls.uc;
using AutoScale.Model;
using AutoScale.Business.Common;
using CustomScale.Business.Common.SystemManage.SystemClass;

namespace AutoScale
{
    /// <summary>
    /// AutoMachine_M.xaml 的交互逻辑
    /// </summary>
    public partial class AutoMachine_M : BaseWindow
    {

        #region 变量

        /// <summary>
        /// Template control created in Window_Loaded only when CommType is 2; it stays null for
        /// every other CommType, which is why most handlers test it before use.
        /// </summary>
        CustomTemplate ct;
        /// <summary>
        /// Settings copied from the global system settings for the template; deleg1 later rewrites
        /// OperatorID on it after a login.
        /// </summary>
        SystemSetting subSystemSetting;
        /// <summary>
        /// Message receiver created only when MES exists; its GetMessage event is what triggers a
        /// schedule refresh for new work orders.
        /// </summary>
        TcpTxRx.DR dr;

        #endregion

        public AutoMachine_M()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setup order matters: static event subscriptions and the refresh task come first, then
        /// the template is built, then the cells that bind against the template's data. Any
        /// exception stops the remaining steps and is only logged.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // WorkOrderSechdule_Refresh recolors only the rows it fills with data, so rows
                // left empty keep these starting colors.
                ErrorMsg.FontColor = CellFontColor.Red;
                WoSchedule1.TbColor = WoScheduleColor.Finished;
                WoSchedule2.TbColor = WoScheduleColor.Finished;

                WoSchedule3.TbColor = WoScheduleColor.Running;
                WoSchedule4.TbColor = WoScheduleColor.Waiting;
                WoSchedule5.TbColor = WoScheduleColor.Waiting;
                WoSchedule6.TbColor = WoScheduleColor.Waiting;
                WoSchedule6.TbStyle = UserControlStyles.DownSide;

                // Shows the machine number with a hash prefix, e.g. machine 3 shows "#3".
                LineNo.Text = "#" + Common.Mtd.MachineID;
                //新线程刷新时间
                Task t1 = new Task(() =>
                {
                    // Runs for the life of the process; the task is not on the UI thread, so each
                    // tick goes through the grid's Dispatcher and then waits one second.
                    while (true)
                    {
                        this.GridTime.Dispatcher.Invoke(new Action(() =>
                        {
                            DateTime dt = DateTime.Now;
                            EquipDate.Text = dt.ToString("yyyy/MM/dd");
                            EquipTime.Text = dt.ToString("HH:mm:ss");
                        }));
                        Thread.Sleep(1000);
                    }
                });
                t1.Start();

                //冲突时，从新查询数据库刷新页面数据
                AutoScale.BLL.B_MainForm.RefreshWorkOrder += new AutoScale.BLL.B_MainForm.ParamEventArgs(() =>
                {
                    // The event is static on B_MainForm, so any caller of that class can raise it;
                    // the handler re-queries the database and redraws the schedule.
                    this.WorkOrderSechdule_Refresh();
                });
                //将工单号和批次存储到RealTimeValue
                AutoScale.BLL.B_MainForm.UpdateWorkOrderBatch += new AutoScale.BLL.B_MainForm.UpdateWorkOrderBatchEventArgs((string WorkOderNo, int Batch) =>
                {
                    // Forwards to the overload that pushes the work order and batch into the
                    // template; it does nothing when `ct` is null.
                    WorkOrderSechdule_Refresh(WorkOderNo, Batch);
                });


                //刷新工单排程
                Task t4 = new Task(() =>
                {
                    // Runs the first schedule load off the UI thread; on a failed connection the
                    // error box is shown through the application Dispatcher because this task
                    // cannot open windows itself.
                    if (!Common.Mtd.DatabaseConnectionOK)
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            WMsgBox msg = new WMsgBox("ERROR", "Database connection failure");
                            msg.ShowDialog();
                        }));
                    }
                    else
                        this.WorkOrderSechdule_Refresh();

                });
                t4.Start();

                //加载单桶和称重计量数据模板
                int ScaleNum = int.Parse(AutoScale.Business.Common.SystemClass.SysteSetting.MachineType);

                // MachineType is parsed as the hopper count just above; a non-numeric value
                // throws, and the outer catch then skips all remaining setup. Only CommType 2
                // builds the template control.
                if (AutoScale.Business.Common.SystemClass.SysteSetting.CommType == 2)
                {
                    subSystemSetting = new SystemSetting();

                    // FunctionType 1 gives one bucket per scale, so there are as many scales as
                    // hoppers; otherwise two buckets share a scale and the count is halved and
                    // rounded up, e.g. 7 hoppers give Ceiling(3.5) = 4 scales.
                    subSystemSetting.ScaleNum = AutoScale.Business.Common.SystemClass.SysteSetting.FunctionType == 1 ? ScaleNum : (int)Math.Ceiling(((double)ScaleNum) / 2);

                    subSystemSetting.EachScaleBucketNum = AutoScale.Business.Common.SystemClass.SysteSetting.FunctionType == 1 ? 1 : 2;

                    subSystemSetting.BU_Code = AutoScale.Business.Common.SystemClass.SysteSetting.BU_Code;

                    subSystemSetting.BucketLowGaugeValue = AutoScale.Business.Common.SystemClass.SysteSetting.BucketLowGaugeValue;

                    subSystemSetting.ContinuousProduction = AutoScale.Business.Common.SystemClass.SysteSetting.ContinuousProduction;

                    subSystemSetting.CreateBarcode = AutoScale.Business.Common.SystemClass.SysteSetting.CreateBarcode;

                    subSystemSetting.FoolProofing = AutoScale.Business.Common.SystemClass.SysteSetting.FoolProofing;

                    subSystemSetting.MachineID = AutoScale.Business.Common.SystemClass.SysteSetting.MachineID;

                    subSystemSetting.MESExist = AutoScale.Business.Common.SystemClass.SysteSetting.MESExist;

                    subSystemSetting.PrintBarcode = AutoScale.Business.Common.SystemClass.SysteSetting.PrintBarcode;

                    subSystemSetting.ScanBarcodeCOM = AutoScale.Business.Common.SystemClass.SysteSetting.ScanBarcodeCOM;

                    // Takes the user name at load time; deleg1 updates it again whenever the
                    // authority module reports a login.
                    subSystemSetting.OperatorID = UserAuthority.Common.Mtd.UserName;

                    // Template for two barrels; its first two constructor arguments are passed as
                    // null here.
                    ct = new AScaleForTwoBarrels(null, null, subSystemSetting);
                    ct.Margin = new Thickness(10);
                    // These subscriptions are how the template reports back: stock changes, state
                    // changes, formula choice requests, batch changes and license checks each land
                    // in a handler below.
                    ct.MaterialStockChange += new CustomTemplate.MaterialStockChangeEventArgs(Machine_MaterialStockChange);
                    ct.WorkOrderStateChange += new CustomTemplate.WorkOrderStateChangeEventArgs(Machine_WorkOrderStateChange);
                    ct.FormualToChoose += new CustomTemplate.ButtonActionEventArgs(Machine_FormualToChoose);
                    ct.WorkOrderBatchChange += new CustomTemplate.WorkOrderBatchChangeEventArgs(Machine_WorkOrderBatchChange);
                    ct.LicenseEvent += ct_LicenseEvent;
                    // The cells built in LoadBucket and LoadWorkOrderBatch bind by path only, so
                    // they resolve against the DataContext they inherit; these assignments decide
                    // what those paths point at.
                    workOrderBatchGrid.DataContext = ct.MeasuringRealValue;
                    ErrorMsg.DataContext = ct.Alarm;
                    FunBtn.DataContext = ct.MachineParametersNotify;
                    GBucketsArea.DataContext = ct.bucketRealValueNotify;
                    Barcode.DataContext = ct.BarcodeNotify;
                    ErrorBarcodeGrid.DataContext = ct.BarcodeNotify;
                    // Adds the template to the visual tree; its own UI sits in PLCStateGrid.
                    PLCStateGrid.Children.Add(ct);
                }

                // Double layout is used whenever FunctionType is not 1. This runs even when `ct`
                // was not created, and in that case this method sets no data source for the cells.
                LoadBucket(AutoScale.Business.Common.SystemClass.SysteSetting.FunctionType == 1 ? false : true, ScaleNum, AutoScale.Business.Common.SystemClass.SysteSetting.CommType);
                // Uses the same scale-count rule as the template setup above, so the number of
                // scale cells matches the template's ScaleNum.
                LoadWorkOrderBatch(AutoScale.Business.Common.SystemClass.SysteSetting.FunctionType == 1 ? ScaleNum : (int)Math.Ceiling(((double)ScaleNum) / 2));

                if (Common.Mtd.MESExist)
                {
                    dr = new TcpTxRx.DR();
                    // Only the ShowHaveWorkOrder message type causes a refresh; the refresh
                    // marshals its own UI work, so the thread that raises this event does not
                    // matter.
                    dr.GetMessage += new TcpTxRx.DR.GetMessageArgs((TcpTxRx.Function.MessageType mt) =>
                    {
                        if (mt == TcpTxRx.Function.MessageType.ShowHaveWorkOrder)
                            WorkOrderSechdule_Refresh();
                    });

                    Task taskRepeatGetWorkOrder = new Task(() =>
                        {
                            // Polls the schedule every 15 seconds while MES exists; the first poll
                            // comes 15 seconds after load, since the sleep runs before the
                            // refresh.
                            while (true)
                            {
                                Thread.Sleep(15000);
                                WorkOrderSechdule_Refresh();
                            }
                        });
                    taskRepeatGetWorkOrder.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ErrorOther);
            }
        }

        /// <summary>
        /// Answers the template's license request by running the dongle check and returning its
        /// state; any exception during the check is reported as false, meaning not licensed.
        /// </summary>
        bool ct_LicenseEvent(object obj)
        {
            try
            {
                EncryptDogMtd dogModel = new EncryptDogMtd();
                dogModel.WORunEncryptDogCheck();
                return dogModel.EncryptDogState;
            }
            catch (System.Exception )
            {
                return false;
            }
        }

        #region 加载单桶和计量数据
        /// <summary>
        /// Builds one title cell per row plus one cell per hopper. In double mode hoppers are
        /// paired in columns, with odd numbers on row 0 and even numbers on row 1; in single mode
        /// each hopper gets its own column on row 0.
        /// </summary>
        private void LoadBucket(bool isDouble, int BucketNum, int CommType) //模板加载
        {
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
                    // Single mode changes the star heights of rows 0 and 2 to a 4.5 : 6.5 split,
                    // so BucketWorkOrderGrid needs at least three row definitions; fewer throws,
                    // and the catch only logs it.
                    BucketWorkOrderGrid.RowDefinitions[0].Height = new GridLength(4.5, GridUnitType.Star);
                    BucketWorkOrderGrid.RowDefinitions[2].Height = new GridLength(6.5, GridUnitType.Star);
                }

                ccBucket ccb;
                // Title cells show the header side (showBucket hidden) and have no right border,
                // one per bucket row.
                for (int i = 0; i < (isDouble ? 2 : 1); i++)
                {
                    ccb = new ccBucket();

                    ccb.showBucket = Visibility.Hidden;
                    ccb.NotshowBucket = Visibility.Visible;
                    ccb.OutsideThickness = new Thickness(2, 2, 0, 2);
                    ccb.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
                    ccb.InsideThickness = new Thickness(2, 2, 1, 2);
                    ccb.InsideCornerRadius = new CornerRadius(1.5);

                    BucketTitleGrid.Children.Add(ccb);
                    Grid.SetRow(ccb, i);
                    Grid.SetColumn(ccb, 0);
                }

                // Hopper numbers start at 1 because they are also used as the two-digit suffix in
                // the binding paths.
                for (int i = 1; i <= BucketNum; i++)
                {
                    ccb = new ccBucket();
                    BucketGrid.Children.Add(ccb);

                    // Column is Ceiling(i / 2) - 1 in double mode, so hoppers 1 and 2 share column
                    // 0 and hoppers 3 and 4 share column 1; in single mode it is simply i - 1.
                    Grid.SetColumn(ccb, (int)Math.Ceiling(((double)i) / (isDouble ? 2 : 1)) - 1);
                    // A new column is added only for a cell that goes to row 0, so in double mode
                    // each odd hopper opens a column and the next even hopper fills it below. For
                    // example, 5 hoppers make 3 columns, and hopper 5 sits alone in row 0 of
                    // column 2.
                    if (i % 2 == 0 && isDouble)
                    {
                        Grid.SetRow(ccb, 1);
                    }
                    else
                    {
                        BucketGrid.ColumnDefinitions.Add(new ColumnDefinition());
                        Grid.SetRow(ccb, 0);
                    }


                    ccb.showBucket = Visibility.Visible;
                    ccb.NotshowBucket = Visibility.Hidden;
                    ccb.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                    ccb.InsideThickness = new Thickness(1, 2, 1, 2);
                    ccb.InsideCornerRadius = new CornerRadius(1.5);

                    // Gives a right border to the cells whose pair number times two equals the
                    // hopper count. For example, with 6 hoppers, i = 5 and i = 6 both give
                    // Ceiling(x / 2) * 2 = 6 and close the grid on the right, while the others get
                    // no right border.
                    if ((int)Math.Ceiling(((double)i) / 2) * 2 != BucketNum)
                    {
                        //单数斗
                        ccb.OutsideThickness = new Thickness(0, 2, 0, 2);

                    }
                    else
                    {
                        //双数斗
                        ccb.OutsideThickness = new Thickness(0, 2, 2, 2);
                    }

                    // Stored as text and parsed back to an int in ccBucket_ccClick when the cell
                    // is clicked.
                    ccb.BucketNO = i.ToString();

                    // The two protocols expose data in different shapes. Type 0 has one object per
                    // hopper, as does the template built for type 2. Type 1 has shared objects with
                    // a suffixed property per hopper. {0:00} pads the number, so hopper 3 becomes
                    // "NO_03". Any other CommType leaves the cells unbound.
                    if (CommType == 0 || CommType == 2)
                    {
                        ccb.SetBinding(ccBucket.xLowLevel, string.Format("BucketRealTimeValueNotify_NO_{0:00}.LowLevel",i));
                        ccb.SetBinding(ccBucket.xMaterialNO, string.Format("BucketRealTimeValueNotify_NO_{0:00}.MaterialNo",i));
                        ccb.SetBinding(ccBucket.xMeasurement, string.Format("BucketRealTimeValueNotify_NO_{0:00}.MeasuringFlag",i));
                        ccb.SetBinding(ccBucket.xshowBucketLock, string.Format("BucketRealTimeValueNotify_NO_{0:00}.showBucketLock", i));
                        ccb.SetBinding(ccBucket.xBucketLock, string.Format("BucketRealTimeValueNotify_NO_{0:00}.BucketNoLock", i));
                        ccb.SetBinding(ccBucket.xMaterialStock, string.Format("BucketRealTimeValueNotify_NO_{0:00}.BucketNoStock", i));
                        ccb.SetBinding(ccBucket.xBucketType, string.Format("BucketRealTimeValueNotify_NO_{0:00}.BucketType", i));
                        ccb.SetBinding(ccBucket.xWorkOrderNO, string.Format("BucketRealTimeValueNotify_NO_{0:00}.WorkOrderNO", i));
                    }
                    else if (CommType == 1)
                    {
                        // In this scheme the measuring flag and work order come from the
                        // measuring-state object and the lock state from the lock object, while
                        // the other values come from the shared parameter object.
                        ccb.SetBinding(ccBucket.xLowLevel, string.Format("BucketParameterNotify.LowLevel_NO_{0:00}", i));
                        ccb.SetBinding(ccBucket.xMaterialNO, string.Format("BucketParameterNotify.MaterialNo_NO_{0:00}", i));
                        ccb.SetBinding(ccBucket.xMeasurement, string.Format("MeasuringFlagStateNotify.MeasuringFlag_NO_{0:00}", i));
                        ccb.SetBinding(ccBucket.xshowBucketLock, string.Format("BucketParameterNotify.showBucketLock_NO_{0:00}", i));
                        ccb.SetBinding(ccBucket.xBucketLock, string.Format("BucketNoLockNotify.BucketNoLock_NO_{0:00}", i));
                        ccb.SetBinding(ccBucket.xMaterialStock, string.Format("BucketParameterNotify.BucketNoStock_NO_{0:00}", i));
                        ccb.SetBinding(ccBucket.xBucketType, string.Format("BucketParameterNotify.BucketType_NO_{0:00}", i));
                        ccb.SetBinding(ccBucket.xWorkOrderNO, string.Format("MeasuringFlagStateNotify.WorkOrderNO_NO_{0:00}", i));
                    }

                    // A click opens the parameter editor for this hopper's work order; see
                    // ccBucket_ccClick.
                    ccb.ccClick += new ccBucket.OnClickEventArgs(ccBucket_ccClick);
                }
            }
            catch (Exception ex)
            {
                // If anything throws, the grid keeps the cells already added and the rest are
                // missing; the error is only logged.
                Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.ErrorOther);
            }
        }


        /// <summary>
        /// Adds one column and one batch cell per scale. Only the last cell gets a right border,
        /// and each cell binds to the scale object with the same two-digit number, e.g. 3 scales
        /// give columns 0 to 2 bound to MeasuringScaleRealValue_NO_01 through _NO_03.
        /// </summary>
        private void LoadWorkOrderBatch(int ScaleNum)  //模板加载
        {
            try
            {
                ccWorkOrderBatch ccwb;
                for (int i = 1; i <= ScaleNum; i++)
                {
                    ccwb = new ccWorkOrderBatch();
                    ScaleGrid.ColumnDefinitions.Add(new ColumnDefinition());
                    ScaleGrid.Children.Add(ccwb);

                    ccwb.showScale = Visibility.Visible;
                    ccwb.NotshowScale = Visibility.Hidden;
                    ccwb.OutsideTopCornerRadius = new CornerRadius(3);
                    ccwb.InsideTopThickness = new Thickness(1, 2, 1, 2);
                    ccwb.InsideTopCornerRadius = new CornerRadius(1.5);
                    ccwb.OutsideBottomCornerRadius = new CornerRadius(3);
                    ccwb.InsideBottomThickness = new Thickness(1.2);
                    ccwb.InsideBottomCornerRadius = new CornerRadius(1.5);

                    if (i != ScaleNum)
                    {
                        ccwb.OutsideTopThickness = new Thickness(0, 2, 0, 2);
                        ccwb.OutsideBottomThickness = new Thickness(0, 2, 0, 2);
                    }
                    else
                    {
                        ccwb.OutsideBottomThickness = new Thickness(0, 2, 2, 2);
                        ccwb.OutsideTopThickness = new Thickness(0, 2, 2, 2);
                    }
                    ccwb.SetBinding(ccWorkOrderBatch.xWorkOrderNo, string.Format("MeasuringScaleRealValue_NO_{0:00}.WorkOrderNo", i));
                    ccwb.SetBinding(ccWorkOrderBatch.xBatch, string.Format("MeasuringScaleRealValue_NO_{0:00}.Batch", i));
                    ccwb.SetBinding(ccWorkOrderBatch.xSetTotalValue, string.Format("MeasuringScaleRealValue_NO_{0:00}.SetTotalValue", i));
                    ccwb.SetBinding(ccWorkOrderBatch.xActualTotalValue, string.Format("MeasuringScaleRealValue_NO_{0:00}.ActualTotalValue", i));
                    ccwb.SetBinding(ccWorkOrderBatch.xScaleRealValue, string.Format("MeasuringScaleRealValue_NO_{0:00}.ScaleRealValue", i));
                    ccwb.SetBinding(ccWorkOrderBatch.xSetWeightingValue, string.Format("MeasuringScaleRealValue_NO_{0:00}.SetValue", i));
                    ccwb.SetBinding(ccWorkOrderBatch.xScaleAlarm, string.Format("MeasuringScaleRealValue_NO_{0:00}.ScaleAlarm", i));
                    ccwb.SetBinding(ccWorkOrderBatch.xBatchAlarm, string.Format("MeasuringScaleRealValue_NO_{0:00}.BatchAlarm", i));
                    Grid.SetRow(ccwb, 0);
                    Grid.SetColumn(ccwb, i - 1);
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.ErrorOther);
            }
        }

        #endregion 加载单桶和计量数据
        /// <summary>
        /// Raised by the template when a batch changes. The MES report runs first, so if it throws,
        /// the current work order and batch in RealTimeValue are not updated.
        /// </summary>
        private void Machine_WorkOrderBatchChange(string workOrderNo, int Batch)
        {
            try
            {
                if (Common.Mtd.MESExist)
                {
                    AutoScale.Forms.BatchCompleteReporter cls1 = new Forms.BatchCompleteReporter();
                    cls1.MicroScale_BatchComplete(workOrderNo, Batch);
                }

                AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentWorkOrderNo = workOrderNo;
                AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentBatch = Batch;
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.ErrorOther);
            }
        }

        /// <summary>
        /// Opens the manual formula chooser; when a formula entry is chosen, the callback copies
        /// its parameters into a FormulaDetailModel. BucketNo is copied into both the bucket and
        /// conduit fields. Any exception here is swallowed without logging.
        /// </summary>
        private void Machine_FormualToChoose(object obj)
        {
            try
            {
                Forms.frm_ManualChooseFormula frm = new Forms.frm_ManualChooseFormula();
                frm.FormulaChoosed += new Forms.frm_ManualChooseFormula.PopEventArgs(
                    (FormulaEntryParamModel fe) =>
                    {
                        FormulaDetailModel model = new FormulaDetailModel();
                        model.ID = fe.ParamID;
                        model.FormulaNo = fe.FormulaCode;

                        model.BucketNo = fe.BucketNo;
                        model.ConduitNo = fe.BucketNo;
                        model.MaterialNo = fe.MaterialNo;
                        model.SetValue = fe.MaterialWeight;
                        model.Speed1 = fe.Speed1;
                        model.Speed2 = fe.Speed2;
                        model.Speed3 = fe.Speed3;
                        model.Inch = fe.Inching;
                        model.Drop = fe.DropDiff;
                        model.Tolerance = fe.Tolerance;
                        // Takes the last two characters of BucketNo as the conduit serial, e.g.
                        // "B07" gives "07" and then 7; an empty BucketNo gives 0. A one-character
                        // or non-numeric ending throws from Substring or decimal.Parse.
                        model.ConduitSerialNo = int.Parse(string.IsNullOrEmpty(model.BucketNo) ? "0" : Math.Ceiling(decimal.Parse(model.BucketNo.Substring(model.BucketNo.Length - 2))).ToString());
                    });
                frm.ShowDialog();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A state change from the template re-reads the whole schedule from the database.
        /// </summary>
        private void Machine_WorkOrderStateChange(object obj)
        {
            this.WorkOrderSechdule_Refresh();
        }

        private void Machine_MaterialStockChange(object obj)
        {
        }

        /// <summary>
        /// Pushes the given work order and batch into the template without touching the database;
        /// the flag passed is true, as in the WO_Ending path.
        /// </summary>
        private void WorkOrderSechdule_Refresh(string WorkOrderNo, int Batch) //刷新工单
        {
            if (ct != null)
            {
                ct.UpdateWorkOrderBatch(WorkOrderNo, Batch, true);
            }
        }
        /// <summary>
        /// Re-reads the work-order list and redraws up to six schedule rows. The query runs on the
        /// calling thread, which may be a worker task, and only the row updates are sent to the UI
        /// thread.
        /// </summary>
        private void WorkOrderSechdule_Refresh()
        {
            try
            {
                // On a failed connection the schedule is left as it was and only the error box is
                // shown.
                if (!Common.Mtd.DatabaseConnectionOK)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        WMsgBox msg = new WMsgBox("ERROR", "Database connection failure");
                        msg.ShowDialog();
                    }));
                    return;
                }


                //初始化工单排程信息
                AutoScale.BLL.B_MainForm bll = new AutoScale.BLL.B_MainForm();

                // Row order on screen follows the order of rows returned by GetWorkOrderList.
                DataTable dt = bll.GetWorkOrderList();
                // At most six rows are shown, e.g. 9 work orders give k = 6. GWoSchedule must hold
                // at least k children, all of the row control type, for the casts below to
                // succeed.
                int k = dt.Rows.Count > 6 ? 6 : dt.Rows.Count;
                GWoSchedule.Dispatcher.Invoke(new Action(() =>
                {
                    try
                    {
                        // Clears every row first, so a row with no work order this time does not
                        // keep text from the previous refresh.
                        for (int i = 0; i < GWoSchedule.Children.Count; i++)
                        {
                            ucWoSchedule s = (ucWoSchedule)GWoSchedule.Children[i];
                            s.C0Text = string.Empty;
                            s.C1Text = string.Empty;
                            s.C2Text = string.Empty;
                            s.C3Text = string.Empty;
                            s.BindData();
                        }

                        int s_MaxTextIndex = 0;
                        for (int i = 0; i < k; i++)
                        {
                            ucWoSchedule s = (ucWoSchedule)GWoSchedule.Children[i];
                            s.C0Text = (i + 1).ToString();

                            s.C1Text = dt.Rows[i]["WorkOrderNo"].ToString();
                            s.C2Text = dt.Rows[i]["BatchNum"].ToString();
                            s.C3Text = dt.Rows[i]["FormulaCode"].ToString();

                            // Pads the work order and formula columns to the longer of the two in
                            // that row, e.g. "WO123" and "F1" both become 5 characters wide, "F1"
                            // turning into "F1" plus three spaces.
                            s_MaxTextIndex = s.C1Text.Length > s.C3Text.Length ? s.C1Text.Length : s.C3Text.Length;

                            s.C1Text = s.C1Text.PadRight(s_MaxTextIndex, ' ');
                            s.C3Text = s.C3Text.PadRight(s_MaxTextIndex, ' ');

                            // OrderState 3 means finished, 2 running and 1 waiting; any other
                            // value leaves the row's previous color unchanged.
                            switch (dt.Rows[i]["OrderState"].ToString())
                            {
                                //完成
                                case "3":
                                    s.TbColor = WoScheduleColor.Finished;
                                    break;
                                //运行
                                case "2":
                                    s.TbColor = WoScheduleColor.Running;
                                    break;
                                //等待
                                case "1":
                                    s.TbColor = WoScheduleColor.Waiting;
                                    break;
                            }

                            s.BindData();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors inside the UI update are logged here, because they occur on the
                        // Dispatcher call and not in the outer try.
                        Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.ErrorSql);
                    }
                }));
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.ErrorSql);
            }
        }

        /// <summary>
        /// Runs after a menu action, through OnMenuAfterMenuClick, so the template reloads data
        /// that the menu may have changed; menus with no case do nothing.
        /// </summary>
        private void Menu1_AfterMenuClick(string MenuCode)
        {
            switch (MenuCode)
            {
                case "MaterialAndBucket":
                    if (ct != null)
                    {
                        //更改料斗仓储里的斗重
                        ct.GetMaterialBucket();
                    }
                    break;
                case "FactoryParaConf":
                    break;
                case "BucketStock":
                    if (ct != null)
                    {
                        //更改料斗仓储里的料号
                        ct.ON_CM_GetMaterialStock(false);
                    }
                    break;
                // After a login the function buttons re-evaluate their status.
                case "UserLogin":
                    FunBtn.SetButtonStatus();

                    break;
                case "SystemConfig":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Language changes reach the template only when it exists.
        /// </summary>
        private void Menu1_ChangeLang(string MenuCode)
        {
            if (ct != null)
            {
                ct.ChangeLanguage(MenuCode);
            }
        }

        private void FunBtn_ClickReset()
        {
            try
            {
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.ErrorSql);
            }
        }

        private void FunBtn_AutoManualMode()
        {

        }
        /// <summary>
        /// The button's command name arrives as the object's text. Both commands read the
        /// template's current work order and batch, refuse an empty work order, and ask for
        /// confirmation before writing anything.
        /// </summary>
        private void FunBtn_FuntionButtonClick(object obj)
        {
            try
            {
                string WorkOrder = string.Empty;
                int Batch = 0;

                switch (obj.ToString())
                {
                    // The jump-queue permission from the database is checked before anything else,
                    // so a refused switch never reads the template state.
                    case "WO_Switch":
                        //是否允许跳单按钮
                        AutoScale.BLL.B_MainForm bll = new AutoScale.BLL.B_MainForm();
                        if (bll.CanJumpOrderQueue() == false)
                        {
                            WMsgBox msg = new WMsgBox("ALARM", Application.Current.FindResource("A0044").ToString());
                            msg.ShowDialog();
                            return;
                        }
                        WorkOrder = ct.CurrentWorkOrder.WorkOrderNo;
                        Batch = ct.CurrentWorkOrder.CurrentBatch;
                        if (string.IsNullOrEmpty(WorkOrder))
                        {
                            WMsgBox msg = new WMsgBox("ALARM", System.Windows.Application.Current.FindResource("A0045").ToString());
                            msg.ShowDialog();
                            return;
                        }
                        if (MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                            return;

                        // The template is updated before the jump state is saved; this path passes
                        // false where WO_Ending passes true.
                        ct.UpdateWorkOrderBatch(WorkOrder, Batch, false);
                        bll.UpdateJumpState(WorkOrder);
                        WMsgBox msg1 = new WMsgBox("Message", Application.Current.FindResource("A0047").ToString());
                        msg1.ShowDialog();
                        break;
                    // Forced completion sets the target batch count to the batch already reached,
                    // e.g. current batch 4 of 10 gives a target of 4. The template is then updated
                    // and the static list refresh runs.
                    case "WO_Ending":
                        WorkOrder = ct.CurrentWorkOrder.WorkOrderNo;
                        Batch = ct.CurrentWorkOrder.CurrentBatch;
                        if (string.IsNullOrEmpty(WorkOrder))
                        {
                            WMsgBox msg = new WMsgBox("ALARM", Application.Current.FindResource("A0045").ToString());
                            msg.ShowDialog();
                            return;
                        }
                        if (MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                            return;

                        WorkOrderModel item = new WorkOrderModel();
                        item.WorkOrderNo = WorkOrder;
                        item.TargetBatchNum = Batch;
                        AutoScale.BLL.Forms.B_WorkOrder bw = new AutoScale.BLL.Forms.B_WorkOrder();
                        bw.UpdateWorkOrder(item);
                        ct.UpdateWorkOrderBatch(WorkOrder, Batch, true);
                        AutoScale.BLL.B_MainForm.RefreshWorkOrderList();

                        //强制完成
                        WMsgBox msg2 = new WMsgBox("Message", Application.Current.FindResource("A0047").ToString());
                        msg2.ShowDialog();
                        break;
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.ErrorOther);
            }
        }
        /// <summary>
        /// Unloading this window shuts down the whole application, so it acts as the main window.
        /// </summary>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            System.Windows.Application.Current.Shutdown();
        }
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.ErrorOther);
            }
        }

        /// <summary>
        /// Opens the parameter editor only when both the hopper number and its work order are
        /// present, so a click on an idle hopper does nothing. BucketNO is the number set in
        /// LoadBucket, and the parse throws only for non-numeric text.
        /// </summary>
        private void ccBucket_ccClick(string BucketNO, string WorkOrderNO, object obj)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(BucketNO) == false)
                {
                    int convertBucketNO = int.Parse(BucketNO);

                    if (string.IsNullOrWhiteSpace(WorkOrderNO) == false)
                    {
                        if (ct != null)
                        {
                            Forms.frm_ModifyParameter frm = new Forms.frm_ModifyParameter(WorkOrderNO, convertBucketNO);
                            frm.FinishUpdate += new Forms.frm_ModifyParameter.ParamEventArgs(
                                () =>
                                {
                                    // After the editor saves, the template reloads that work
                                    // order's parameters, so the change reaches the running
                                    // template.
                                    ct.UpdateWorkOrderParameter(WorkOrderNO);
                                });

                            frm.ShowDialog();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ErrorOther);
            }
        }

        /// <summary>
        /// Skipped in the designer. deleg1 is registered as both the check and init delegate before
        /// MenuLoad and Login, so the rights it applies are in place once the login completes.
        /// </summary>
        private void WindowRendered(object sender, EventArgs e)
        {
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;
            try
            {
                UserAuthority.BLL.B_Api bapi = new UserAuthority.BLL.B_Api();
                bapi.SetFormAuthCheckDelegentEvent(new UserAuthority.DAL.D_Api.DelegEvent(deleg1));
                bapi.SetFormAuthInitDelegentEvent(new UserAuthority.DAL.D_Api.DelegEvent(deleg1));

                Menu1.MenuLoad();
                bapi.Login();

                // FoolProofing == false时, 从配方参数设置菜单进来, 配方参数设置菜单*生效*,   一键调出工单参数菜单*隐藏*
                // FoolProofing == true时,  从配方参数设置菜单进来, 配方参数设置菜单*隐藏*,   一键调出工单参数菜单*生效*
                var item = bapi.GetMenu("M007");
                if (item != null)
                {
                    item.Visibility = Common.Mtd.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                }
                var item2 = bapi.GetMenu("M041");
                if (item2 != null)
                {
                    item2.Visibility = Common.Mtd.FoolProofing ? Visibility.Collapsed : Visibility.Visible;
                }
            }
            catch (Exception ee)
            {
                // Any startup error is shown to the user as the full exception text instead of
                // being logged.
                MessageBox.Show(ee.ToString());
            }
        }

        /// <summary>
        /// Enables each function button only if the rights list for menu M037 holds its code after
        /// trimming, e.g. an entry "Reset " still enables reset. It also keeps the template's
        /// operator in step with the logged-in user.
        /// </summary>
        private void deleg1(string[] p)
        {
            try
            {
                UserAuthority.BLL.B_Api bApi = new UserAuthority.BLL.B_Api();

                if (subSystemSetting != null)
                    subSystemSetting.OperatorID = UserAuthority.Common.Mtd.UserName;

                bool flag = false;
                List<UserAuthority.Model.AuthModel> l1 = bApi.GetAuthByMenuNo("M037");

                foreach (UserAuthority.Model.AuthModel item in l1)
                {
                    if (item.AuthNo.Trim() == "Reset")
                    {
                        flag = true;
                        break;
                    }
                }
                this.FunBtn.ImgReset.IsEnabled = flag;


                flag = false;
                foreach (UserAuthority.Model.AuthModel item in l1)
                {
                    if (item.AuthNo.Trim() == "Switch")
                    {
                        flag = true;
                        break;
                    }
                }
                this.FunBtn.ImgChaDan.IsEnabled = flag;

                flag = false;
                foreach (UserAuthority.Model.AuthModel item in l1)
                {
                    if (item.AuthNo.Trim() == "Finish")
                    {
                        flag = true;
                        break;
                    }
                }
                this.FunBtn.ImgEnd.IsEnabled = flag;
            }
            catch
            {

                // Rethrows unchanged, so failures reach the authority module that called this
                // delegate.
                throw;
            }
        }

        /// <summary>
        /// Passes menu clicks to the base window, which owns the shared menu handling.
        /// </summary>
        private void MenuClickEvent(string pMenuNo, List<UserAuthority.Model.AuthModel> pListAuth)
        {
            base.OnMenuClickEvent(pMenuNo, pListAuth);
        }

        /// <summary>
        /// Language changes from the base window are passed to the menu control.
        /// </summary>
        protected override void OnChangeLanguage(string LanguageCode)
        {
            this.Menu1._changeLanguage(LanguageCode);
        }

        /// <summary>
        /// The base window's after-click hook is routed into Menu1_AfterMenuClick, so template
        /// reloads happen here too.
        /// </summary>
        protected override void OnMenuAfterMenuClick(string MenuCode)
        {
            Menu1_AfterMenuClick(MenuCode);
        }


        /// <summary>
        /// Commands are matched by their RoutedUICommand text, so any command bound here must be of
        /// that type or the cast throws. F8 opens manual barcode entry and sends its result to the
        /// template's barcode query.
        /// </summary>
        private void SomeCommandAction(object sender, ExecutedRoutedEventArgs e)
        {
            switch (((RoutedUICommand)e.Command).Text)
            {
                case "F8":
                    if (ct != null)
                    {
                        ManualBarcode mb = new ManualBarcode();
                        mb.manualBarcodeComplete += new ManualBarcode.ManualBarcodeComplete(ct.ManualQueryBarcode);
                        mb.ShowDialog();
                    }
                    break;


            }
        }
    }
}
