/*
 * The main machine window. On Loaded it copies the static settings into a SystemSetting and builds
 * one SwitchScale, held in ss: ASFAB when MachineNum is 1 and DSFAB otherwise. It binds that
 * object's real-time notify objects to the panels and builds the hopper and batch grids in code,
 * so the binding paths match the entry numbering. The work-order queue list is reloaded from
 * several sources: a startup task, a 15-second loop when MES exists, MES delete messages, Modbus,
 * ss events and the manual-scale station. Operator input from the run button, function buttons,
 * menu, hopper cells and F8 is forwarded to ss. Many handlers test ss for null, because ss stays
 * null until Loaded reaches the machine-type branch. Permissions and menu visibility are applied
 * after the window renders, through deleg1.
 */
using CustomControl;
using ElmeRen.MicroScale.Business.CustomMachine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Data;
using AutoScale.BLL;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;
using AutoScale.Model;
using AutoScale.BLL.Forms;
using AutoScale.Forms;
using AutoScale.Business;
using AutoScale.Business.StationUI.OnLineManual;
using ElmeRen.MicroScale.Business.PropertyUI.DProperty;
using Common;
using AutoScale.Business.Common.SystemClass;
using LoadDeviceXml = AutoScale.Business.Common.SystemClass.LoadDeviceXml;

namespace AutoScale
{
    /// <summary>
    /// ElmeRenMachine_OPC.xaml 的交互逻辑
    /// </summary>
    public partial class ElmeRenMachine_OPC : BaseWindow
    {
        /// <summary>
        /// Copy of the SysteSetting values built in Window_Loaded and handed to the ss constructor.
        /// InitLoadBucket and InitLoadWoBatch read MachineNum and EachScaleBucketNum from it, so
        /// they must run after it is assigned. deleg1 rewrites its OperatorID after each login.
        /// </summary>
        SystemSetting opcSystemSetting;
        /// <summary>
        /// Holds the three angle values copied from the static inertia settings. It is passed to
        /// the ss constructor together with opcSystemSetting.
        /// </summary>
        ElmeRen.MicroScale.Business.Common.SystemManage.InertiaSetting InertiaSetting;
        /// <summary>
        /// The machine controller that every panel binds to and every operator action goes through.
        /// It is null until Window_Loaded reaches the MachineNum branch, and stays null if an
        /// earlier step throws.
        /// </summary>
        SwitchScale ss;
        Melvirix.MicroScale.Business.PropertyUI.DProperty.AlarmNotify AlarmNotify;
        /// <summary>
        /// Created only when OnLineManualScaleType is 2 or more, MSBucket is false and MSScaleType
        /// is 0 or 1. In every other case it stays null, and the station-to-ss events are not
        /// wired.
        /// </summary>
        ManualScalePCMS manualScalePCMS;
        /// <summary>
        /// Created only when MESExist is set. The field keeps the message receiver referenced for
        /// as long as the window lives, so its GetMessage handler keeps firing.
        /// </summary>
        TcpTxRx.DR dr;

        /// <summary>
        /// Only the XAML tree is built here. ss and opcSystemSetting remain null until
        /// Window_Loaded runs.
        /// </summary>
        public ElmeRenMachine_OPC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Windows Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // One outer try covers the whole setup. An exception logs and abandons every later
            // step, but tasks already started and events already subscribed stay active. The
            // Modbus and manual-scale blocks have their own try blocks, so their failures do not
            // stop the rest.
            try
            {
                #region 初始化
                // 秤斗停止顏色
                ErrorMsg.FontColor = UserControls.uc.CellFontColor.Red;
                // Placeholder colours, shown until the first queue refresh sets them from
                // OrderState.
                WoSchedule1.TbColor = UserControls.uc.WoScheduleColor.Finished;
                // Rows one and two start as Finished, row three as Running, and rows four to six
                // as Waiting, until WorkOrderSechdule_Refresh recolours the rows that receive
                // data.
                WoSchedule2.TbColor = UserControls.uc.WoScheduleColor.Finished;
                WoSchedule3.TbColor = UserControls.uc.WoScheduleColor.Running;
                WoSchedule4.TbColor = UserControls.uc.WoScheduleColor.Waiting;
                WoSchedule5.TbColor = UserControls.uc.WoScheduleColor.Waiting;
                WoSchedule6.TbColor = UserControls.uc.WoScheduleColor.Waiting;
                // Only the sixth schedule row gets the DownSide style. The other five keep the
                // style set in XAML.
                WoSchedule6.TbStyle = UserControls.uc.UserControlStyles.DownSide;
                // 显示线体号
                LineNo.Text = "#" + Mtd.MachineID;
                // 实时时间显示
                #region 时间
                // 每秒刷新时间
                Task GetPLCTime = new Task(() =>
                {
                    while (true)
                    {
                        // The TextBlocks belong to the UI thread, so each tick goes through the
                        // Dispatcher. The loop has no exit and ends only with the process.
                        GridTime.Dispatcher.Invoke(new Action(() =>
                        {
                            // The clock is read once per tick, so date and time always come from
                            // the same instant. Two separate reads just before midnight could show
                            // the old date with the new time.
                            DateTime dt = DateTime.Now;
                            EquipDate.Text = dt.ToString("yyyy/MM/dd");// 显示日期
                            EquipTime.Text = dt.ToString("HH:mm:ss");// 显示时间
                        }));
                        // The sleep sits outside the Invoke, so the UI thread is never blocked
                        // during the wait. Each interval is therefore one second plus the time the
                        // Invoke takes.
                        System.Threading.Thread.Sleep(1000); // 每秒刷新一次
                    }
                });
                // The task is created cold and started here. It then holds a thread-pool thread
                // for the life of the process.
                GetPLCTime.Start();
	            #endregion

                // Adapts the parameterless RefreshWorkOrder signal to the parameterless refresh
                // overload. That overload reads only the database and GWoSchedule, so it also
                // works before ss exists.
                B_MainForm.ParamEventArgs newParams = () =>
                {
                    WorkOrderSechdule_Refresh();
                };
                B_MainForm.RefreshWorkOrder += newParams;
                // UpdateWorkOrderBatch carries an order number and a batch. The two-argument
                // overload forwards them to ss.UpdateWorkOrderBatch with true, and does nothing
                // when ss is still null.
                B_MainForm.UpdateWorkOrderBatchEventArgs UdWB = (string WorkOderNo, int Batch) =>
                {
                    WorkOrderSechdule_Refresh(WorkOderNo, Batch);
                };
                B_MainForm.UpdateWorkOrderBatch += UdWB;
                // The first queue load runs off the UI thread so the database query does not hold
                // up Loaded. When the connection flag is false, only the error box is shown.
                Task taskWO = new Task(() =>
                {
                    // 如果Database连接失败时，弹出提示画面。
                    if (!Mtd.DatabaseConnectionOK)
                    {
                        // The task runs on a pool thread, and a WPF window must be created on the
                        // UI thread. The application dispatcher is therefore used to show the box.
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            new WMsgBox("ERROR", "Database connection failure").ShowDialog();
                        }));
                    }
                    else
                    {
                        WorkOrderSechdule_Refresh();
                    }
                });
                // The task may start while the UI thread is still inside Loaded. The
                // Dispatcher.Invoke inside the refresh then waits until Loaded returns, so the
                // first rows are drawn after the layout below has been built.
                taskWO.Start();
                // PLC删除、修改工单时，更新工单列表
                if (Mtd.MESExist)
                {
                    dr = new TcpTxRx.DR();
                    // Only DeleteWorkorderMaster triggers a reload; every other message type is
                    // ignored. The refresh marshals its own control updates, so the thread DR
                    // raises this on does not matter.
                    dr.GetMessage += ((TcpTxRx.Function.MessageType mt) =>
                    {
                        if (mt == TcpTxRx.Function.MessageType.DeleteWorkorderMaster)
                            WorkOrderSechdule_Refresh();
                    });
                    // With MES present, the queue is also reloaded every 15 seconds, in addition
                    // to the immediate reload on a DeleteWorkorderMaster message.
                    Task task = new Task(() =>
                    {
                        while (true)
                        {
                            // The loop sleeps before its first reload, because taskWO has already
                            // done the initial load.
                            System.Threading.Thread.Sleep(15000);
                            WorkOrderSechdule_Refresh();
                        }
                    });
                    task.Start();
                }
                // 当工单更新时，刷新主界面的工单列表
                try
                {
                    if (Mtd.UseModbusInterface)
                    {
                        // A method group for the parameterless refresh is added to a static event
                        // on ModbusServer. A Modbus custom function code can then reload the queue
                        // list at any time.
                        ModbusServer.CustomFunCodeRefreshWOEvent += WorkOrderSechdule_Refresh;
                    }
                }
                catch (Exception exc)
                {
                    // Loaded runs on the UI thread, so the message box can be shown directly and
                    // setup continues afterwards.
                    MessageBox.Show(exc.Message);
                }


                // A non-numeric MachineType throws here. The outer catch then skips every
                // remaining setup step, including the hopper and batch layout.
                int machinetype = int.Parse(SysteSetting.MachineType);
                #region 初始化斗机台共通
                // OperatorID is taken from the user logged in at this moment. deleg1 replaces it
                // after later logins, and because ss received this same object, ss reads the
                // updated value.
                opcSystemSetting = new SystemSetting()
                {
                    ScaleNum = SysteSetting.ScaleNum,
                    Scale2Num = SysteSetting.Scale2Num,
                    MachineNum = SysteSetting.MachineNum,
                    FunctionType = SysteSetting.FunctionType,
                    EachScaleBucketNum = SysteSetting.EachScaleBucketNum,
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
                    OperatorID = UserAuthority.Common.Mtd.UserName,
                    Drop = SysteSetting.Drop,
                    IsAutoCheckScale = SysteSetting.IsAutoCheckScale,
                    AutoCheckScaleTolerance = SysteSetting.AutoCheckScaleTolerance,
                    OnLineManualScaleType = SysteSetting.OnLineManualScaleType,
                    MSBucket = SysteSetting.MSBucket,
                    LastScaleNoCheck = SysteSetting.LastScaleNoCheck,
                };
                //慣性参数
                InertiaSetting = new ElmeRen.MicroScale.Business.Common.SystemManage.InertiaSetting()
                {
                    FirstAngle = AutoScale.Business.Common.SystemClass.InertiaSetting.FirstAngle,
                    SecondAngle = AutoScale.Business.Common.SystemClass.InertiaSetting.SecondAngle,
                    ThirdAngle = AutoScale.Business.Common.SystemClass.InertiaSetting.ThirdAngle,
                };
                // With a single machine, rows 1, 2, 5 and 6 of GridTWBody are sized to zero: the
                // rear hoppers, the rear batches and their spacers. This case uses ASFAB; any
                // other MachineNum uses DSFAB.
                if (SysteSetting.MachineNum == 1)
                {
                    #region 主机数为1的是时
                    //副机为0
                    GridTWBody.RowDefinitions[1].Height = new GridLength(0, GridUnitType.Star);
                    // Rows zero, three and four of GridTWBody keep their XAML heights, so the
                    // front hoppers, the front batches and the spacer between them still fill the
                    // window.
                    GridTWBody.RowDefinitions[2].Height = new GridLength(0, GridUnitType.Star);
                    GridTWBody.RowDefinitions[5].Height = new GridLength(0, GridUnitType.Star);
                    GridTWBody.RowDefinitions[6].Height = new GridLength(0, GridUnitType.Star);
                    // ss must be assigned before anything below runs. The subscriptions,
                    // DataContexts and the grid builders that follow all dereference it.
                    ss = new ASFAB(opcSystemSetting, this.InertiaSetting);
                    #endregion
                }
                else
                {
                    // In this branch GridTWBody keeps its rear rows, and InitLoadBucket and
                    // InitLoadWoBatch add the rear header and columns, because MachineNum is not
                    // 1.
                    ss = new DSFAB(opcSystemSetting, this.InertiaSetting);
                }
                // ss raises these three events. A batch change updates the static holders, an
                // order change reloads the queue list, and a formula request opens the formula
                // chooser.
                ss.WorkOrderBatchChange += ss_WorkOrderBatchChange;
                ss.WorkOrderChange += ss_WorkOrderChange;
                ss.FormualToChoose += ss_FormualToChoose;
                // btnRun follows MachineRealTime and btnRun_2 follows a separate
                // MachineRealTime_02, so the two run buttons can show different states.
                btnRun.DataContext = ss.MachineRealTime;//开始暂停图片绑定
                btnRun_2.DataContext = ss.MachineRealTime_02;
                #endregion

                // Barcode and ErrorBarcodeGrid share one BarcodeNotify, so a scan result and its
                // error display always come from the same data.
                Barcode.DataContext = ss.BarcodeNotify;//扫码条码
                ErrorBarcodeGrid.DataContext = ss.BarcodeNotify; 
                // The front and rear hopper grids share one TanksRealTime. Rear cells reach their
                // data through tank numbers that continue after the front ones.
                GridABucketBody.DataContext = ss.TanksRealTime;//料槽实时数据
                GridTBucketBody.DataContext = ss.TanksRealTime;//料槽实时数据
                // The front and rear batch grids share WoBatchsRealTime. InitLoadWoBatch decides
                // which WoBatchNotify entries each grid's cells read.
                GridAWoBatchBody.DataContext = ss.WoBatchsRealTime;//工單实时数据
                GridTWoBatchBody.DataContext = ss.WoBatchsRealTime;//工單实时数据
                // FunBtn shares MachineRealTime with btnRun, so the function buttons see the same
                // run flags, including rEnable.
                FunBtn.DataContext = ss.MachineRealTime;
                // ErrorMsg, whose font was set to red at the start of setup, displays ss.Alarm.
                ErrorMsg.DataContext = ss.Alarm;


                #region 料槽区域初始化
                // Must run after ss is created, because tank bindings are added only when ss is
                // not null. The relative binding paths resolve against the TanksRealTime
                // DataContext set above.
                InitLoadBucket();
                #endregion

                #region Wo区域初始化
                // The batch cell paths resolve against the WoBatchsRealTime DataContext set above.
                InitLoadWoBatch();
                #endregion

                #region 人工秤
                // This inner try keeps a manual-scale failure from skipping the Modbus hook, the
                // dongle indicator and the language setup that follow.
                try
                {
                    // Manual-scale stations are wired only for type 2 and above. An exception here
                    // is logged, and the rest of the setup still runs.
                    if (SysteSetting.OnLineManualScaleType >= 2) 
                    {
                        // With MSBucket set, no station object is created. The
                        // MSWorkOrderBatchChange, MSReset and QueueChange handlers and the
                        // right-side layout change are still applied below.
                        if (!Mtd.MSBucket)
                        {
                            // MSScaleType 0 selects the small station class and 1 the big one,
                            // both created with the same name string. Any other value leaves
                            // manualScalePCMS null.
                            if (Mtd.MSScaleType == 0)
                                manualScalePCMS = new ManualScalePCMS_Little("MMicroScale01");
                            else if (Mtd.MSScaleType == 1)
                                manualScalePCMS = new ManualScalePCMS_Big("MMicroScale01");
                        }
                        // Events run both ways. ss asks the station for weight parameters, order
                        // details, start and barcode printing. The station reports completed
                        // batches and completion barcodes back to ss.
                        if (manualScalePCMS != null)
                        {
                            // Requests from ss go straight to the station: weight parameters,
                            // order details and starting a weighing.
                            ss.MSWeightParamsEvent += manualScalePCMS.GetMSWeightParams;
                            ss.MSGetWorkOrderDetailEvent += manualScalePCMS.GetWorkOrderDetail;
                            ss.MSStartWeighingEvent += manualScalePCMS.MeteringStart;
                        }
                        // These two handlers belong to the window, so they are attached even
                        // without a station object.
                        ss.MSWorkOrderBatchChangeEvent += MSWorkOrderBatchChange;
                        ss.MSResetEvent += MSReset;
                        if (manualScalePCMS != null)
                        {
                            ss.WorkOrderBarcodePrintEvent += manualScalePCMS.BarcodePrintInfo;
                            // Completion flows back the other way: finished batches and completion
                            // barcodes reported by the station are handled by ss.
                            manualScalePCMS.BatchComppleteEvent += ss.doMSScaleBatchComplete;
                            manualScalePCMS.PrintCompleteBarcodeEvent += ss.doPrintCompleteBarcode;
                        }
                        // QueueChange and CurrentWorkOrder are reached through the ManualScalePCMS
                        // type, not through the manualScalePCMS instance.
                        ManualScalePCMS.QueueChange += WorkOrderSechdule_Refresh;
                        #region 控件绑定
                        // The DataContext is the CurrentState object present at this moment.
                        // MSReset later disposes that same object.
                        ManualScaleInfo.DataContext = ManualScalePCMS.CurrentWorkOrder.CurrentState;
                        #endregion

                        // The right-side layout change runs only in this path. GridRightBodyLay
                        // checks the same type threshold again itself.
                        GridRightBodyLay();
                    }
                }
                catch (Exception mse)
                {
                    // Logged under MachineUI. The window carries on without the manual-scale
                    // wiring that was not reached.
                    Log.GetIns().WriteErrorLog(mse, Log.LogType.MachineUI);
                }


                #endregion

                // 使用Modbus对MicroScale进行操作
                try
                {
                    if (Mtd.UseModbusInterface)
                    {
                        ModbusServer.CustomFunCodeRefreshWOEvent += WorkOrderSechdule_Refresh;

                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message);
                }
                // The dongle indicator binds to a static notify object and does not depend on ss.
                // It sits after the ss setup, so an earlier failure leaves it unbound.
                SoftDogState.DataContext = RealTimeSoftDogValue.RealTimeSoftDogNotify;
                // Runs last because UpdateFontSize reads the header cells that InitLoadBucket and
                // InitLoadWoBatch create.
                OnChangeLanguage(Common.Mtd.Language);
                #endregion
            }
            catch (Exception exc)
            {
                // After a logged failure the window stays open with whatever layout and bindings
                // were built before the exception.
                Log.GetIns().WriteErrorLog(exc, Log.LogType.MachineUI);
            }

        }

        /// <summary>
        /// Keeps all four real-time holders on the same order and batch.
        /// </summary>
        private void ss_WorkOrderBatchChange(string workOrderNo, int Batch)
        {
            // All four holders are static and are written order first, then batch. A reader
            // between the two writes can see the new order number with the old batch.
            RealTimeValue.CurrentWorkOrderNo = workOrderNo;
            RealTimeValue.CurrentBatch = Batch;
            RealTimeValueMS.CurrentWorkOrderNo = workOrderNo;
            RealTimeValueMS.CurrentBatch = Batch;
            SRealTimeValue.CurrentWorkOrderNo = workOrderNo;
            SRealTimeValue.CurrentBatch = Batch;
            RealTimeValue_2412MS.CurrentWorkOrderNo = workOrderNo;
            RealTimeValue_2412MS.CurrentBatch = Batch;
        }

        private void ss_FormualToChoose(object obj)
        {
            try
            {
                // Opened when ss asks for a formula. The chosen entry is mapped to a
                // FormulaDetailModel, and BucketNo fills both BucketNo and ConduitNo.
                frm_ManualChooseFormula frcf = new frm_ManualChooseFormula();
                // The handler runs each time the dialog raises FormulaChoosed. Every selection
                // builds a fresh model and writes it to ss.
                frcf.FormulaChoosed += ((FormulaEntryParamModel fe) =>
                {
                    // The dialog's field names differ from the model's. MaterialWeight becomes
                    // SetValue, Inching becomes Inch and DropDiff becomes Drop; the other values
                    // copy across under matching names.
                    ElmeRen.MicroScale.Business.CustomModel.FormulaDetailModel chooseModel = new ElmeRen.MicroScale.Business.CustomModel.FormulaDetailModel();
                    chooseModel.ID = fe.ParamID;
                    chooseModel.FormulaNo = fe.FormulaCode;
                    chooseModel.BucketNo = fe.BucketNo;
                    chooseModel.ConduitNo = fe.BucketNo;
                    chooseModel.MaterialNo = fe.MaterialNo;
                    chooseModel.SetValue = fe.MaterialWeight;
                    chooseModel.Speed1 = fe.Speed1;
                    chooseModel.Speed2 = fe.Speed2;
                    chooseModel.Speed3 = fe.Speed3;
                    chooseModel.Inch = fe.Inching;
                    chooseModel.Drop = fe.DropDiff;
                    chooseModel.Tolerance = fe.Tolerance;
                    // ConduitSerialNo comes from the last two characters of BucketNo: "A12" gives
                    // 12 and "B05" gives 5. A fractional tail is rounded up, so ".5" gives 1. An
                    // empty or null BucketNo gives 0.
                    chooseModel.ConduitSerialNo = int.Parse(string.IsNullOrEmpty(chooseModel.BucketNo) ? "0" : Math.Ceiling(decimal.Parse(chooseModel.BucketNo.Substring(chooseModel.BucketNo.Length - 2))).ToString());
                    // With ss still null, the chosen formula is discarded without any message.
                    if (ss != null)
                    {
                        ss.ONS_ManualFormulaWrite(chooseModel);//配方写入
                    }
                });
                // The dialog is modal, so FormulaChoosed and the write to ss can happen before
                // ShowDialog returns.
                frcf.ShowDialog();
            }
            catch (Exception exc)
            {
                // Errors from building or showing the dialog are logged under MachineUI, and
                // nothing is written to ss.
                Common.Log.GetIns().WriteErrorLog(exc, Common.Log.LogType.MachineUI);
            }
        }
        /// <summary>
        /// 生产开始工单改变事件
        /// </summary>
        /// <param name="workOrderNo">生产开始工单号</param>
        private void ss_WorkOrderChange(string workOrderNo)
        {
            WorkOrderSechdule_Refresh();
        }

        /// <summary>
        /// 读取License
        /// </summary>
        /// <returns></returns>
        private bool ct_LicenseEvent()
        {
            // A fresh EncryptDogMtd runs the check, and then its EncryptDogState is read. Any
            // exception counts as no license.
            try
            {
                // When this method returns false, the Start branch leaves rEnable false until
                // btnRun_ccRunStateChange sets it again.
                EncryptDogMtd enc = new EncryptDogMtd();
                enc.WORunEncryptDogCheck();
                return enc.EncryptDogState;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 系统授权到期
        /// </summary>
        /// <returns></returns>
        private string ss_LicenseExpiryDate(object obj)
        {
            try
            {
                // The factory-test flag and the expiry date are read from one EncryptDogMtd
                // instance.
                EncryptDogMtd enc = new EncryptDogMtd();
                // The result is "Y " or "N " by factory-test state, followed by the expiry date.
                // Any exception gives an empty string.
                return (enc.GetFactoryTest() ? "Y " : "N ") + enc.GetExpiryDate();
            }
            catch
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// 启动按钮 事件函数
        /// </summary>
        /// <param name="sRun"></param>
        private void ccSRun_ccClick(CustomControl.SRunEnum sRun)
        {
            try
            {
                // Every case except Reset does nothing when ss is null.
                switch (sRun)
                {
                    case CustomControl.SRunEnum.Start:
                        if (ss != null)
                        {
                            // rEnable stops repeated Start clicks. It is cleared before the
                            // license check and set back here only when ONSystemRun returns false.
                            // Otherwise btnRun_ccRunStateChange sets it again when the run state
                            // changes.
                            if (ss.MachineRealTime.rEnable)
                            {
                                ss.MachineRealTime.rEnable = false;
                                // Start proceeds only when the dongle check passes.
                                // ct_LicenseEvent returns false on any exception.
                                if (ct_LicenseEvent()) // LICENSE授权检查
                                {
                                    // ONSystemRun returning false means the start did not happen.
                                    // rEnable is restored so the operator can press Start again.
                                    bool bl = ss.ONSystemRun();
                                    if (!bl)
                                    {
                                        ss.MachineRealTime.rEnable = true;
                                    }
                                }
                            }
                        }
                        break;
                    case CustomControl.SRunEnum.Manual:
                        if (ss != null)
                        {
                            // Manual opens the manual operation view of ss. No license check or
                            // rEnable handling applies to this case.
                            ss.ONShowManual();
                        }
                        break;
                    case CustomControl.SRunEnum.Stop:
                        if (ss != null)
                        {
                            // Stop clears only RealTimeValue before restarting. RealTimeValueMS,
                            // SRealTimeValue and RealTimeValue_2412MS keep the last order and
                            // batch set by ss_WorkOrderBatchChange.
                            RealTimeValue.CurrentWorkOrderNo = "";
                            RealTimeValue.CurrentBatch = 0;
                            ss.OnS_SystemRestart();

                        }
                        break;
                    case CustomControl.SRunEnum.Pause:
                        if (ss != null)
                        {
                            // Pause and Continue both call ONS_Pause: true pauses and false
                            // resumes.
                            ss.ONS_Pause(true);

                        }
                        break;
                    case CustomControl.SRunEnum.Continue:
                        if (ss != null)
                        {
                            ss.ONS_Pause(false);
                        }
                        break;
                    case CustomControl.SRunEnum.Reset:
                        // Reset is not acted on here. The restart for a reset comes from
                        // FunBtn_ClickReset, which asks the operator to confirm.
                        break;
                }
            }
            catch (Exception exc)
            {
                // The full exception text, including the stack trace, is shown to the operator,
                // and the button action is abandoned.
                System.Windows.MessageBox.Show(exc.ToString());
            }
        }

        /// <summary>
        /// Any run state change makes the Start click usable again by setting rEnable.
        /// </summary>
        private void btnRun_ccRunStateChange(CustomControl.SRunEnum sRun)
        {
            // This is the counterpart to the Start branch, which clears rEnable before starting.
            if (ss != null)
            {
                ss.MachineRealTime.rEnable = true;
            }
        }

        /// <summary>
        /// 生产工单画面刷新 定时！
        /// </summary>
        private void WorkOrderSechdule_Refresh(string WorkOrderNo, int Batch)
        {
            if (ss != null)
            {
                // The third argument is true here and in WO_Ending. WO_Switch passes false.
                ss.UpdateWorkOrderBatch(WorkOrderNo, Batch, true);
            }
        }
        /// <summary>
        /// 生产工单画面刷新 定时！
        /// </summary>
        private void WorkOrderSechdule_Refresh()
        {
            // Errors outside the UI-thread block, such as a failed database query, are logged
            // under WorkOrder and leave the list unchanged.
            try
            {
                // 如果Database连接失败时，弹出提示画面。
                if (!Mtd.DatabaseConnectionOK) 
                {
                    // Invoke is synchronous, so a background caller waits here until the operator
                    // closes the box. Nothing is refreshed on that pass.
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        new WMsgBox("ERROR", "Database connection failure").ShowDialog();
                    }));
                    return;
                }
                // A new B_MainForm is created on every call. The order of the returned rows is the
                // order in which they are shown.
                B_MainForm b_MainForm = new B_MainForm();
                // The query runs on the calling thread, so a background caller keeps the UI
                // responsive during it.
                DataTable dt = b_MainForm.GetWorkOrderList();
                #region 工单新
                // 人工秤时显示4个工单，否则显示6个工单
                int workOrderLen = SysteSetting.OnLineManualScaleType >= 2 ? 4 : 6;
                // At most workOrderLen orders are shown. With 9 orders and a manual scale type of
                // 2 or more, only the first 4 appear. GridRightBodyLay hides the last two schedule
                // rows to match.
                int i, k = dt.Rows.Count > workOrderLen ? workOrderLen : dt.Rows.Count;
                // Only the control updates are marshalled; the database query runs on the calling
                // thread. This method is called from background tasks, the MES message handler and
                // ss events as well as from the UI thread.
                GWoSchedule.Dispatcher.Invoke(new Action(() =>
                {
                    // This inner catch keeps errors during the control updates on the UI thread.
                    // They are logged and never reach the waiting caller.
                    try
                    {
                        // All schedule rows are blanked first, so a shorter new list does not
                        // leave old entries behind.
                        for (i = 0; i < GWoSchedule.Children.Count; i++)
                        {
                            // Every child of GWoSchedule is cast to ucWoSchedule. A child of
                            // another type throws, and the remaining rows are left as they were.
                            UserControls.ucWoSchedule woSchedule = (UserControls.ucWoSchedule)GWoSchedule.Children[i];
                            woSchedule.C0Text = string.Empty;
                            woSchedule.C1Text = string.Empty;
                            woSchedule.C2Text = string.Empty;
                            woSchedule.C3Text = string.Empty;
                            // BindData pushes the four texts into the row's display. Without it
                            // the blanked values would not appear.
                            woSchedule.BindData();
                        }
                        int len = 0;
                        for (i = 0; i < k; i++)
                        {
                            // This assumes GWoSchedule has at least k children. k is capped at 4
                            // or 6, matching the six schedule rows.
                            UserControls.ucWoSchedule woSchedule = (UserControls.ucWoSchedule)GWoSchedule.Children[i];
                            // Column 0 shows the 1-based queue position: the first data row shows
                            // 1.
                            woSchedule.C0Text = (i + 1).ToString();
                            woSchedule.C1Text = dt.Rows[i]["WorkOrderNo"].ToString();
                            woSchedule.C2Text = dt.Rows[i]["BatchNum"].ToString(); ;
                            // ShowFormulaName chooses whether the formula column shows the name or
                            // the code.
                            woSchedule.C3Text = (Mtd.ShowFormulaName ? dt.Rows[i]["FormulaName"].ToString() : dt.Rows[i]["FormulaCode"].ToString());
                            // Work order and formula text are padded to the same width: "WO1234"
                            // and "F01" become "WO1234" and "F01   ".
                            len = woSchedule.C1Text.Length > woSchedule.C3Text.Length ? woSchedule.C1Text.Length : woSchedule.C3Text.Length;
                            woSchedule.C1Text = woSchedule.C1Text.PadRight(len, ' ');
                            woSchedule.C3Text = woSchedule.C3Text.PadRight(len, ' ');
                            // OrderState "3", "2" and "1" set the row colour. Any other value
                            // keeps the colour the row already had.
                            switch (dt.Rows[i]["OrderState"].ToString())
                            {
                                case "3":
                                    woSchedule.TbColor = UserControls.uc.WoScheduleColor.Finished;
                                    break;
                                case "2":
                                    woSchedule.TbColor = UserControls.uc.WoScheduleColor.Running;
                                    break;
                                case "1":
                                    woSchedule.TbColor = UserControls.uc.WoScheduleColor.Waiting;
                                    break;
                            }
                            // BindData is called again after the colour and padded texts are set,
                            // so the row shows the final values.
                            woSchedule.BindData();
                        }
                    }
                    catch (Exception exc)
                    {
                        // Logged under WorkOrder, the same log type the outer catch uses.
                        Common.Log.GetIns().WriteErrorLog(exc, Common.Log.LogType.WorkOrder);
                    }
                }));
                #endregion
            }
            catch (Exception exc)
            {
                Common.Log.GetIns().WriteErrorLog(exc, Common.Log.LogType.WorkOrder);
            }
        }

        /// <summary>
        /// 菜单事件
        /// </summary>
        /// <param name="MenuCode"></param>
        private void Menu1_AfterMenuClick(string MenuCode)
        {
            // Menu codes not listed here are ignored. Each ss-related case does nothing while ss
            // is null.
            switch (MenuCode)
            {
                case "MaterialAndBucket":
                    if (ss != null)
                    {
                        // MaterialAndBucket hands over to ss with no arguments.
                        ss.GetMaterialTank();
                    }
                    break;
                case "FactoryParaConf":
                    if (ss != null)
                    {
                        // The word-code groups come through the LoadDeviceXml alias declared at
                        // the top, which points to AutoScale.Business.Common.SystemClass.
                        ss.ONS_ShowFactoryConfig(UserAuthority.Common.Mtd.Language, LoadDeviceXml.listWordCodeGroupModels);
                    }
                    break;
                case "BucketStock":
                    if (ss != null)
                    {
                        // BucketStock calls GetMaterialStock with false.
                        ss.GetMaterialStock(false);
                    }
                    break;
                case "UserLogin":
                    // UserLogin only refreshes the function-button state. The permissions
                    // themselves are applied through deleg1.
                    FunBtn.SetButtonStatus();
                    break;
                case "SystemConfig":
                    if (ss != null)
                    {
                        ss.ONS_ShowSystemConfig(UserAuthority.Common.Mtd.Language, LoadDeviceXml.listWordCodeGroupModels);
                    }
                    break;
                case "WindowsShutDown":
                    if (ss != null)
                    {
                        // Same rule as Window_Closing: no power-off while Ready, measuring or
                        // paused.
                        bool bl = ss.MachineRealTime.Ready || ss.MachineRealTime.Measurement || ss.MachineRealTime.Pause;
                        if (bl)
                        {
                            // While the machine is busy, the warning is shown and no power-off
                            // prompt follows.
                            MessageBox.Show(Application.Current.FindResource("A0050").ToString());
                            return;
                        }
                        else //auto mode
                        {

                            // The confirmation prompt uses the A0046 and A0049 resources. Only Yes
                            // continues.
                            MessageBoxResult result = MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (result == MessageBoxResult.Yes)
                            {
                                // POWEROFF is passed to Mtd.DoExitWindows, which handles the
                                // actual shutdown request.
                                Mtd.DoExitWindows(Mtd.ExitWindows.POWEROFF);
                            }
                        }
                    }
                    break;
                case "Monitorflow":
                    if (ss != null)
                    {
                        // TankFlow receives TanksRealTime in its constructor and also as the
                        // DataContext of two of its panels. The power grid follows
                        // MachineRealTime.
                        TankFlow tf = new TankFlow(ss.TanksRealTime);
                        tf.TankRealTime.DataContext = ss.TanksRealTime;
                        tf.TankRealTimeTitle.DataContext = ss.TanksRealTime;
                        tf.MachinePowerGrid.DataContext = ss.MachineRealTime;
                        // Show is not modal, so several flow windows can be open at once, all
                        // bound to the same live objects.
                        tf.Show();
                    }
                    break;
            }
        }
        private void Menu1_ChangeLang(string MenuCode)
        {

        }

        private void FunBtn_ClickReset()
        {
            // The confirmation is asked first. With No, nothing is restarted or cleared.
            try
            {
                //确认画面
                if (MessageBox.Show(Application.Current.FindResource("A0048").ToString() + "?", Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    if (ss != null)
                    {
                        // Every run state except Reset triggers a restart.
                        switch (btnRun.RunState)
                        {
                            case CustomControl.SRunEnum.Start:
                            case CustomControl.SRunEnum.Manual:
                            case CustomControl.SRunEnum.Stop:
                            case CustomControl.SRunEnum.Pause:
                            case CustomControl.SRunEnum.Continue:
                                // The restart uses the state shown on btnRun, not a fresh read
                                // from ss.
                                ss.OnS_SystemRestart();
                                break;
                            case CustomControl.SRunEnum.Reset:
                                break;
                        }
                    }
                    // Only RealTimeValue is cleared, and this happens even when ss is null or the
                    // state is Reset.
                    RealTimeValue.CurrentWorkOrderNo = "";
                    RealTimeValue.CurrentBatch = 0;
                }
                else
                {
                    return;
                }
            }
            catch (Exception exc)
            {
                // Failures are logged under WorkOrder.
                Common.Log.GetIns().WriteErrorLog(exc, Common.Log.LogType.WorkOrder);
            }
        }

        /// <summary>
        /// Nothing happens while ss is null.
        /// </summary>
        private void FunBtn_AutoManualMode()
        {
            if (ss != null)
            {
                switch (btnRun.RunState)
                {
                    // In the Start state ONS_SystemAM is called with false; in the Manual state it
                    // is called with true. The other states do nothing.
                    case CustomControl.SRunEnum.Start:
                        // On IsCE systems the user must log in again, and the mode changes only
                        // when that login reports success.
                        if (Common.Mtd.IsCE)
                        {
                            // Login reports through the ref flag. When it stays false the mode is
                            // left unchanged.
                            bool fOK = false;
                            UserAuthority.BLL.B_Api b_Api1 = new UserAuthority.BLL.B_Api();
                            b_Api1.Login(UserAuthority.Common.Mtd.UserName, ref fOK);
                            if (fOK == true)  
                                ss.ONS_SystemAM(false);
                        }
                        else
                            ss.ONS_SystemAM(false);
                        break;
                    case CustomControl.SRunEnum.Manual:
                        if (Common.Mtd.IsCE)
                        {
                            // The Manual case repeats the Start case's login check with the
                            // opposite argument to ONS_SystemAM.
                            bool fOK = false;
                            UserAuthority.BLL.B_Api b_Api1 = new UserAuthority.BLL.B_Api();
                            b_Api1.Login(UserAuthority.Common.Mtd.UserName, ref fOK);
                            if (fOK == true)
                                ss.ONS_SystemAM(true);
                        }
                        else
                            ss.ONS_SystemAM(true);
                        break;
                    case CustomControl.SRunEnum.Stop:
                        // Stop, Pause, Continue and Reset leave the mode unchanged.
                        break;
                    case CustomControl.SRunEnum.Pause:
                        break;
                    case CustomControl.SRunEnum.Continue:
                        break;
                    case CustomControl.SRunEnum.Reset:
                        break;
                }
            }
        }

        private void FunBtn_FuntionButtonClick(object obj)
        {
            // Every failure in this handler, including a null obj or a null ss, ends in the
            // MachineUI log and nothing else.
            try
            {
                string workOrderName = string.Empty;
                int batch = 0;
                // The button identifies itself by its string value. Values other than these two
                // are ignored.
                switch (obj.ToString())
                {
                    case "WO_Switch"://跳单
                        // This B_MainForm instance is reused below to store the jump state.
                        B_MainForm b_MainForm = new B_MainForm();
                        // The queue check comes before the current-order check, so a jump that is
                        // not allowed is refused even while an order is running.
                        bool canJump = b_MainForm.CanJumpOrderQueue();//先判断下当前是否能跳单
                        if (!canJump)
                        {
                            WMsgBox valiMsg = new WMsgBox("ALARM", Application.Current.FindResource("A0044").ToString());
                            valiMsg.ShowDialog();
                            return;
                        }

                        // The order and batch come from ss.CurrentWorkOrder. An empty order number
                        // means nothing is running and the switch is refused.
                        workOrderName = ss.CurrentWorkOrder.WorkOrderNo;
                        batch = ss.CurrentWorkOrder.CurrentBatch;
                        if (string.IsNullOrEmpty(workOrderName))
                        {
                            WMsgBox valiMsg = new WMsgBox("ALARM", Application.Current.FindResource("A0045").ToString());
                            valiMsg.ShowDialog();
                            return;
                        }
                        // Only Yes continues. No returns before anything is changed.
                        if (MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) return;
                        // ss is updated before the jump state is stored through B_MainForm.
                        ss.UpdateWorkOrderBatch(workOrderName, batch, false);
                        // The jump is recorded against the same order number that was just passed
                        // to ss.
                        b_MainForm.UpdateJumpState(workOrderName);
                        // The success message is shown only after both updates return without
                        // throwing.
                        new WMsgBox("Message", Application.Current.FindResource("A0047").ToString()).ShowDialog();
                        break;
                    case "WO_Ending"://工单结束
                        // Ending reads the running order and batch the same way the switch does.
                        workOrderName = ss.CurrentWorkOrder.WorkOrderNo;
                        batch = ss.CurrentWorkOrder.CurrentBatch;
                        if (string.IsNullOrEmpty(workOrderName))
                        {
                            WMsgBox valiMsg = new WMsgBox("ALARM", Application.Current.FindResource("A0045").ToString());
                            valiMsg.ShowDialog();
                            return;
                        }
                        // The ending uses the same A0046 confirmation prompt as the switch.
                        if (MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) return;

                        // Only WorkOrderNo and TargetBatchNum are set on the model that goes to
                        // UpdateWorkOrder.
                        AutoScale.Model.WorkOrderModel wOModel = new AutoScale.Model.WorkOrderModel();
                        wOModel.WorkOrderNo = workOrderName;
                        // Ending sets the target batch count to the batch in progress: an order at
                        // batch 3 of 10 gets a target of 3. The database is written before ss and
                        // the queue list are refreshed.
                        wOModel.TargetBatchNum = batch;
                        B_WorkOrder bWO = new B_WorkOrder();
                        bWO.UpdateWorkOrder(wOModel);
                        ss.UpdateWorkOrderBatch(workOrderName, batch, true);
                        // The static RefreshWorkOrderList is called after the database write, so a
                        // list rebuilt from it includes the new target.
                        B_MainForm.RefreshWorkOrderList();
                        new WMsgBox("Message", Application.Current.FindResource("A0047").ToString()).ShowDialog();
                        break;
                }

            }
            catch (Exception exc)
            {
                // Errors from either action are logged under MachineUI.
                Common.Log.GetIns().WriteErrorLog(exc, Common.Log.LogType.MachineUI);
            }
        }
        /// <summary>
        /// 主界面关闭后，关闭应用进程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloading the main window ends the whole application. This also stops the endless
            // background loops started in Window_Loaded.
            Application.Current.Shutdown();
        }

        /// <summary>
        /// 关闭事件；运行中不允许关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // An exception before e.Cancel is set lets the window close, because Cancel stays
            // false.
            try
            {
                // With ss null there is no prompt at all, and the window closes at once.
                if (ss != null)
                {
                    // Closing is refused while the machine is Ready, measuring or paused;
                    // otherwise the operator must confirm. If anything here throws, the error is
                    // logged and the close goes ahead.
                    bool bl = ss.MachineRealTime.Ready || ss.MachineRealTime.Measurement || ss.MachineRealTime.Pause;
                    if (bl)
                    {
                        MessageBox.Show(Application.Current.FindResource("A0050").ToString());
                        // Cancel stops the close, and the window stays open in its running state.
                        e.Cancel = true;
                    }
                    else
                    {
                        //auto mode
                        MessageBoxResult result = MessageBox.Show(Application.Current.FindResource("A0051").ToString() + "?", Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                        // Any answer except Yes keeps the window open.
                        if (result != MessageBoxResult.Yes)
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Common.Log.GetIns().WriteErrorLog(exc, Common.Log.LogType.MachineUI);
            }
        }

        /// <summary>
        /// 料槽单击
        /// </summary>
        /// <param name="BucketNO">槽编号</param>
        /// <param name="WorkOrderNo">工单编号</param>
        private void ccTank_ccClick(string BucketNO, string WorkOrderNo, object obj)
        {
            try
            {
            }
            catch (Exception exc)
            {
                Common.Log.GetIns().WriteErrorLog(exc, Common.Log.LogType.MachineUI);
            }
        }

        /// <summary>
        /// 料槽类型单击
        /// </summary>
        /// <param name="BucketNO">槽编号</param>
        /// <param name="WorkOrderNo">工单编号</param>
        private void ccTank_ccTypeClick(string BucketNO, string WorkOrderNo, object obj)
        {
            // Exceptions from parsing, reflection or the form are logged, and nothing is changed.
            try
            {
                if (string.IsNullOrWhiteSpace(BucketNO)) return;
                // Reflection runs on the runtime type of TanksRealTime, so only public properties
                // of that type are found.
                Type type = ss.TanksRealTime.GetType();
                // BucketNO is parsed as an integer and padded to two digits, so "7" finds
                // TankNotify_NO_07. Blank input returns at once. A non-numeric value throws and is
                // only logged.
                PropertyInfo pi = type.GetProperties().FirstOrDefault(x => x.Name == string.Format("TankNotify_NO_{0:00}", int.Parse(BucketNO)));
                if (pi != null)
                {
                    // The value is cast to TankNotify. A null value makes the first read of tn
                    // throw, and the error is logged.
                    object value = pi.GetValue(ss.TanksRealTime, null);
                    TankNotify tn = (TankNotify)value;
                    //斗参数修正
                    frm_MachineVATFrequencyparametersEdit frmmvfe = new frm_MachineVATFrequencyparametersEdit(new MachineVATParametersModel()
                    {
                        ChannelNo = tn.ChannelNo,
                        BigMotorRPM = tn.BigMotorRPM,
                        BigMotorHighFreouency = tn.BigMotorHighFreouency,
                        BigMotorLowFreouency = tn.BigMotorLowFreouency,
                        BigMotorReductionRatio = tn.BigMotorReductionRatio,
                        SmallMotorRPM = tn.SmallMotorRPM,
                        SmallMotorFreouency = tn.SmallMotorFreouency,
                        SmallMotorReductionRatio = tn.SmallMotorReductionRatio,
                        FirstSpeed = tn.FirstSpeed,
                        SecondSpeed = tn.SecondSpeed,
                        ThirdSpeed = tn.ThirdSpeed,
                        InchingSpeed = tn.InchingSpeed,
                        FirstAngle = tn.FirstAngle,
                        SecondAngle = tn.SecondAngle,
                        ThirdAngle = tn.ThirdAngle,
                        SecondTime = tn.SecondTime,
                        ThirdTime = tn.ThirdTime,
                        InchingTime = tn.InchingTime,
                        buckeType = tn.BucketType
                    });
                    // The form edits a copy. Nothing in tn changes until RefreshParams fires, and
                    // frmmvfe_RefreshParams finds the tank again by ChannelNo rather than by
                    // BucketNO.
                    frmmvfe.RefreshParams += frmmvfe_RefreshParams;
                    // The form is modal, so the copy-back from RefreshParams happens before
                    // ShowDialog returns.
                    frmmvfe.ShowDialog();
                }
            }
            catch (Exception exc)
            {
                Common.Log.GetIns().WriteErrorLog(exc, Common.Log.LogType.MachineUI);
            }
        }

        /// <summary>
        /// Copies the edited values back onto the matching TankNotify.
        /// </summary>
        void frmmvfe_RefreshParams(MachineVATParametersModel MachineVATParameter)
        {
            try
            {
                // A null ChannelNo throws at Replace, and the error is logged without changing
                // anything.
                Type type = ss.TanksRealTime.GetType();
                // The property name here is "TankNotify_" plus ChannelNo with dots turned into
                // underscores, so "1.3" looks up TankNotify_1_3. If no property has that name,
                // nothing is changed.
                PropertyInfo pi = type.GetProperties().FirstOrDefault(x => x.Name == string.Format("TankNotify_{0}", MachineVATParameter.ChannelNo.Replace('.', '_')));
                if (pi != null)
                {
                    object obj = pi.GetValue(ss.TanksRealTime, null);
                    TankNotify tn = (TankNotify)obj;
                    // The model sent to the form carries no BigMotorAngle and no inertia values,
                    // while these are copied back here together with the speed, angle and time
                    // fields.
                    tn.BigMotorAngle = MachineVATParameter.BigMotorAngle;
                    tn.BigMotorRPM = MachineVATParameter.BigMotorRPM;
                    tn.BigMotorHighFreouency = MachineVATParameter.BigMotorHighFreouency;
                    tn.BigMotorLowFreouency = MachineVATParameter.BigMotorLowFreouency;
                    tn.BigMotorReductionRatio = MachineVATParameter.BigMotorReductionRatio;
                    tn.SmallMotorFreouency = MachineVATParameter.SmallMotorFreouency;
                    tn.SmallMotorReductionRatio = MachineVATParameter.SmallMotorReductionRatio;
                    tn.SmallMotorRPM = MachineVATParameter.SmallMotorRPM;
                    tn.FirstSpeed = MachineVATParameter.FirstSpeed;
                    tn.SecondSpeed = MachineVATParameter.SecondSpeed;
                    tn.ThirdSpeed = MachineVATParameter.ThirdSpeed;
                    tn.InchingSpeed = MachineVATParameter.InchingSpeed;
                    tn.FirstAngle = MachineVATParameter.FirstAngle;
                    tn.SecondAngle = MachineVATParameter.SecondAngle;
                    tn.ThirdAngle = MachineVATParameter.ThirdAngle;
                    tn.SecondTime = MachineVATParameter.SecondTime;
                    tn.ThirdTime = MachineVATParameter.ThirdTime;
                    tn.InchingTime = MachineVATParameter.InchingTime;
                    // The four inertia values are written last and overwrite the tank's current
                    // values.
                    tn.FirstInertia = MachineVATParameter.FirstInertia;
                    tn.InchingInertia = MachineVATParameter.InchingInertia;
                    tn.SecondInertia = MachineVATParameter.SecondInertia;
                    tn.ThirdInertia = MachineVATParameter.ThirdInertia;
                }
            }
            catch (Exception exc)
            {
                // Logged under MachineUI. Values already assigned before an exception stay on the
                // TankNotify.
                Common.Log.GetIns().WriteErrorLog(exc, Common.Log.LogType.MachineUI);
            }
        }

        private void WindowRendered(object sender, EventArgs e)
        {
            try
            {
                // In the designer none of the login and menu setup runs.
                if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                {
                    // The two fingerprint flags are copied into UserAuthority before the B_Api is
                    // created, so the login below uses them.
                    UserAuthority.Common.Mtd.IsUseFinger = Common.Mtd.IsUseFinger;
                    UserAuthority.Common.Mtd.IsFingerLogin = Common.Mtd.IsFingerLogin;
                    UserAuthority.BLL.B_Api b_Api = new UserAuthority.BLL.B_Api();
                    // deleg1 serves as both the auth-check and the auth-init callback, so both
                    // paths apply the same button and menu rules. MenuLoad runs before Login.
                    b_Api.SetFormAuthCheckDelegentEvent(deleg1);
                    b_Api.SetFormAuthInitDelegentEvent(deleg1);
                    // Order matters here. The delegates are registered before Login so deleg1 can
                    // run after the user signs in, and the menu is loaded before that so GetMenu
                    // can find M005.
                    Menu1.MenuLoad();
                    b_Api.Login();
                    // OnMenuInitLoad comes from the base window and runs after Login returns.
                    OnMenuInitLoad();
                }
            }
            catch (Exception exc)
            {
                // The full exception is shown to the operator. The menu and permissions may then
                // be only partly applied.
                MessageBox.Show(exc.ToString());
            }
        }
        private void deleg1(string[] p)
        {
            // Any exception is swallowed, so a failure partway through leaves the later buttons
            // and the menu unchanged.
            try
            {
                // A fresh B_Api is used for both the auth list and the M005 menu lookup.
                UserAuthority.BLL.B_Api b_Api = new UserAuthority.BLL.B_Api();
                // Permissions come from the auth list of menu M037. Each trimmed AuthNo enables
                // one function button: Reset, Switch, Finish or AM.
                List<UserAuthority.Model.AuthModel> authList = b_Api.GetAuthByMenuNo("M037");
                if (opcSystemSetting != null)
                {
                    // Keeps OperatorID on the shared setting object in step with the user who last
                    // logged in.
                    opcSystemSetting.OperatorID = UserAuthority.Common.Mtd.UserName;
                }
                // Each of the button checks below rescans authList for one exact, case-sensitive
                // AuthNo after trimming, so "reset" or "AM " in other letter case would not match.
                bool Orbool = false;
                foreach (UserAuthority.Model.AuthModel item in authList)
                {
                    if (item.AuthNo.Trim() == "Reset")
                    {
                        Orbool = true;
                        break;
                    }
                }
                // Reset permission enables the reset image button.
                FunBtn.ImgReset.IsEnabled = Orbool;
                Orbool = false;
                foreach (UserAuthority.Model.AuthModel item in authList)
                {
                    if (item.AuthNo.Trim() == "Switch")
                    {
                        Orbool = true;
                        break;
                    }
                }
                // Switch permission enables the order-switch button.
                FunBtn.ImgChaDan.IsEnabled = Orbool;
                Orbool = false;
                foreach (UserAuthority.Model.AuthModel item in authList)
                {
                    if (item.AuthNo.Trim() == "Finish")
                    {
                        Orbool = true;
                        break;
                    }
                }
                // Finish permission enables the order-end button.
                FunBtn.ImgEnd.IsEnabled = Orbool;
                Orbool = false;
                foreach (UserAuthority.Model.AuthModel item in authList)
                {
                    if (item.AuthNo.Trim() == "AM")
                    {
                        Orbool = true;
                        break;
                    }
                }
                // AM permission enables the auto/manual mode button.
                FunBtn.ImgAM.IsEnabled = Orbool;

                //实时画面报表
                bool WMonitor = false;
                // WMonit controls the level display on both the hopper and the batch cells.
                foreach (UserAuthority.Model.AuthModel item in authList)
                {
                    if (item.AuthNo.Trim() == "WMonit")
                    {
                        WMonitor = true;
                        break;
                    }
                }
                //实时画面报表
                bool FMonitor = false;
                // FMonit controls only the flow display on the hopper cells.
                foreach (UserAuthority.Model.AuthModel item in authList)
                {
                    if (item.AuthNo.Trim() == "FMonit")
                    {
                        FMonitor = true;
                        break;
                    }
                }
                // The hopper and batch cells built in code bind these flags through
                // TanksLevelNotify and WoBatchsLevelNotify, so setting them here shows or hides
                // the level and flow parts of each cell.
                if (ss != null)
                {
                    ss.TanksRealTime.TanksLevelNotify.ControlLevelShow = WMonitor;
                    ss.WoBatchsRealTime.WoBatchsLevelNotify.ControlLevelShow = WMonitor;
                    ss.TanksRealTime.TanksLevelNotify.FlowShow = FMonitor;
                }

                //二维码追溯查询 權限判斷
                System.Windows.Controls.MenuItem mi = b_Api.GetMenu("M005");
                if (mi != null)
                {
                    // M005 is visible to everyone when SysSecurityMode is off. When it is on, only
                    // user number "svcadmin" (any letter case) sees it.
                    mi.Visibility = Common.Mtd.SysSecurityMode == false ? System.Windows.Visibility.Visible : (UserAuthority.Common.Mtd.UserNo.ToLower() != "svcadmin" ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible);
                }
            }
            catch { }
        }
        /// <summary>
        /// Menu clicks are passed to the base window's handler without change.
        /// </summary>
        private void MenuClickEvent(string pMenuNo, List<UserAuthority.Model.AuthModel> pListAuth)
        {
            base.OnMenuClickEvent(pMenuNo, pListAuth);
        }
        /// <summary>
        /// Updates the menu text first, then the ss texts, then the widths for the new language.
        /// </summary>
        protected override void OnChangeLanguage(string LanguageCode)
        {
            //切换语言后更新UI设置的文本
            Menu1._changeLanguage(LanguageCode);
            // Only the menu text changes while ss is null.
            if (ss != null)
            {
                ss.ONL_ChangeLanguage();
            }
            #region 动态调整画面字体，以适配不同语言
            // When called from Window_Loaded, the header cells already exist, so their widths are
            // set for the starting language.
            UpdateFontSize(LanguageCode);
            #endregion
        }

        /// <summary>
        /// The base window's menu click hook is routed to the switch in Menu1_AfterMenuClick.
        /// </summary>
        protected override void OnMenuAfterMenuClick(string MenuCode)
        {
            Menu1_AfterMenuClick(MenuCode);
        }
        private void SomeCommandAction(object sender, ExecutedRoutedEventArgs e)
        {
            // The command is identified by its Text. Only "F8" is handled.
            switch (((RoutedUICommand)e.Command).Text)
            {
                case "F8":
                    //弹出手动扫描画面
                    ManualBarcode fmsb = new ManualBarcode();
                    // F8 opens manual barcode entry, and the result is handed to
                    // ss.ManualQueryBarcode.
                    fmsb.manualBarcodeComplete = ss.ManualQueryBarcode;
                    // The dialog is modal. ManualQueryBarcode receives the result through the
                    // delegate while the dialog is open.
                    fmsb.ShowDialog();
                    break;
            }
        }
        /// <summary>
        /// 初始化料槽。 在开始之前被初始化一次！
        /// </summary>
        private void InitLoadBucket()
        {
            // A failure stops building partway through, leaving the grids with only the columns
            // added so far. The exception is logged.
            try
            {
                #region 初始化料槽(前机)


                // The header cell, at column 0, shows labels rather than data. Its right border is
                // 0, so it joins the first hopper cell, whose left border is also 0.
                CustomControl.ccTank cc1 = new CustomControl.ccTank();
                // SetResourceReference keeps following the resource dictionary, so the header
                // labels change when the language is switched.
                cc1.SetResourceReference(CustomControl.ccTank.TankNoProperty, "TankNo");
                cc1.SetResourceReference(CustomControl.ccTank.MaterialNoProperty, "MaterialCode");
                cc1.SetResourceReference(CustomControl.ccTank.MaterialStockProperty, "MaterialStorage");
                //根据机种选择输送带
                cc1.SetResourceReference(CustomControl.ccTank.BarrelTypeProperty, "Conveyor");
                // BucketTitle true marks this cell as a header; data cells set it to false.
                cc1.BucketTitle = true;
                cc1.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
                cc1.OutsideThickness = new Thickness(2, 2, 0, 2);
                cc1.InsideCornerRadius = new CornerRadius(1.5);
                cc1.InsideThickness = new Thickness(2, 2, 1, 2);
                cc1.RowLineWidth3 = 1;
                cc1.RowContentWidth4 = 2;

                // The header sits in row 0, column 0. Every data cell goes into columns 1 and up.
                Grid.SetColumn(cc1, 0);
                Grid.SetRow(cc1, 0);
                GridABucketBody.Children.Add(cc1);
                // Column 0 holds the header cell. Hopper cells start at column 1, and the loop
                // below adds one column definition per hopper column.
                GridABucketBody.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
                // This column definition belongs to the header. Each data column adds its own
                // definition in the loop below.
                GridABucketBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

                //料槽类型为双列模共用情况
                if (opcSystemSetting.EachScaleBucketNum == 2)
                {
                    // With two tanks per scale the header becomes two stacked cells. The upper
                    // cell's bottom border drops to 1, so the pair meets at a 1 + 1 seam.
                    cc1.OutsideThickness = new Thickness(2, 2, 0, 1);
                    // The second header is built the same way as the first, but placed in row 1,
                    // with the top border 1 and the bottom border 2.
                    cc1 = new CustomControl.ccTank();
                    cc1.SetResourceReference(CustomControl.ccTank.TankNoProperty, "TankNo");
                    cc1.SetResourceReference(CustomControl.ccTank.MaterialNoProperty, "MaterialCode");
                    cc1.SetResourceReference(CustomControl.ccTank.MaterialStockProperty, "MaterialStorage");
                    //根据机种选择输送带
                    cc1.SetResourceReference(CustomControl.ccTank.BarrelTypeProperty, "Conveyor");
                    cc1.BucketTitle = true;
                    cc1.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
                    cc1.OutsideThickness = new Thickness(2, 1, 0, 2);
                    cc1.InsideCornerRadius = new CornerRadius(1.5);
                    cc1.InsideThickness = new Thickness(2, 2, 1, 2);
                    cc1.RowLineWidth3 = 1;
                    cc1.RowContentWidth4 = 2;
                    Grid.SetColumn(cc1, 0);
                    // The second header goes into row 1, which is the second row added to
                    // GridABucketBody.
                    Grid.SetRow(cc1, 1);
                    GridABucketBody.Children.Add(cc1);
                    GridABucketBody.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
                    // Two hopper rows need more height, so the front row grows from 5* to 10*.
                    GridTWBody.RowDefinitions[0].Height = new GridLength(10, GridUnitType.Star);
                }
                #endregion
                #region 初始化料槽(后机)
                CustomControl.ccTank cc2;
                // The rear header exists only with more than one machine. It does not set
                // BucketTitle or the Conveyor label, and its yellow and blue brushes set the rear
                // grid apart from the front one.
                if (opcSystemSetting.MachineNum > 1)
                {
                    cc2 = new CustomControl.ccTank();
                    cc2.SetResourceReference(CustomControl.ccTank.TankNoProperty, "TankNo");
                    cc2.SetResourceReference(CustomControl.ccTank.MaterialNoProperty, "MaterialCode");
                    cc2.SetResourceReference(CustomControl.ccTank.MaterialStockProperty, "MaterialStorage");
                    cc2.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
                    cc2.OutsideThickness = new Thickness(2, 2, 0, 2);
                    cc2.InsideCornerRadius = new CornerRadius(1.5);
                    cc2.InsideThickness = new Thickness(2, 2, 1, 2);
                    cc2.OutsideBrush = new SolidColorBrush(Colors.Yellow);
                    cc2.InsideBrush = new SolidColorBrush(Colors.Blue);

                    Grid.SetColumn(cc2, 0);
                    Grid.SetRow(cc2, 0);
                    // As on the front, the rear header sits at column 0 and gets its own column
                    // definition.
                    GridTBucketBody.Children.Add(cc2);
                    GridTBucketBody.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
                    GridTBucketBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

                    //料槽类型为双列模共用情况
                    if (opcSystemSetting.EachScaleBucketNum == 2)
                    {
                        cc2.OutsideThickness = new Thickness(2, 2, 0, 1);
                        cc2 = new CustomControl.ccTank();
                        cc2.SetResourceReference(CustomControl.ccTank.TankNoProperty, "TankNo");
                        cc2.SetResourceReference(CustomControl.ccTank.MaterialNoProperty, "MaterialCode");
                        cc2.SetResourceReference(CustomControl.ccTank.MaterialStockProperty, "MaterialStorage");
                        cc2.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
                        cc2.OutsideThickness = new Thickness(2, 1, 0, 2);
                        cc2.InsideCornerRadius = new CornerRadius(1.5);
                        cc2.InsideThickness = new Thickness(2, 2, 1, 2);
                        cc2.OutsideBrush = new SolidColorBrush(Colors.Yellow);
                        cc2.InsideBrush = new SolidColorBrush(Colors.Blue);

                        Grid.SetColumn(cc2, 0);
                        Grid.SetRow(cc2, 1);
                        GridTBucketBody.Children.Add(cc2);
                        GridTBucketBody.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
                        // The rear row grows from 3* to 6* for the same reason.
                        GridTWBody.RowDefinitions[2].Height = new GridLength(6, GridUnitType.Star);
                    }
                }
                #endregion

                //按照计算后得到的前后机各需要的料斗数
                #region 02
                int cha = SysteSetting.ScaleNum - SysteSetting.Scale2Num;
                // rightdiff pads the front row when the rear has more scales. ScaleNum 8 and
                // Scale2Num 10 give cha -2 and rightdiff 2, so ten front columns are drawn and the
                // last two are blank. With one machine it is always 0.
                int rightdiff = opcSystemSetting.MachineNum > 1 ? (cha >= 0 ? 0 : Math.Abs(cha)) : 0;

                // Columns run from 1 to ScaleNum + rightdiff. Each pass adds one column definition
                // and one or two cells.
                for (int i = 1; i <= SysteSetting.ScaleNum + rightdiff; i++)
                {
                    GridABucketBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                    cc1 = new CustomControl.ccTank();
                    cc1.BucketTitle = false;
                    cc1.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                    // Data cells have left and right borders of 0, so neighbours meet on their
                    // inner 1-pixel lines. Only the last column adds a right border of 2.
                    cc1.OutsideThickness = new Thickness(0, 2, 0, 2);
                    cc1.InsideCornerRadius = new CornerRadius(1.5);
                    cc1.InsideThickness = new Thickness(1, 2, 1, 2);
                    cc1.RowLineWidth3 = 1;
                    cc1.RowContentWidth4 = 2;

                    // Front tank number for column i is (i - 1) * EachScaleBucketNum + 1. With one
                    // tank per scale this is just i. With two, column 3 holds tanks 5 and 6.
                    int _TankNo = (i - 1) * opcSystemSetting.EachScaleBucketNum + 1;
                    //计算料斗机种数目之差，并选择不同的编号方式。小机台
                    if (cha >= 0)
                    {
                        // The last bound column gets a right border of 2 to close the frame. In
                        // the padded case the last blank column does this instead.
                        if (i == SysteSetting.ScaleNum)
                        {
                            cc1.InsideThickness = new Thickness(1, 2, 2, 2);
                            cc1.OutsideThickness = new Thickness(0, 2, 2, 2);
                        }
                        // FoolProofing shows the lock icon on every bound cell.
                        cc1.ShowBucketLock = SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                        cc1.TankNo = _TankNo.ToString();
                        // Only the first 24 columns get bindings. The limit is on the column index
                        // i, not on the tank number. "{0:00}" pads to two digits, so tank 5 binds
                        // to TankNotify_NO_05.
                        if (ss != null && (i <= 24))//料槽
                        {
                            cc1.SetBinding(CustomControl.ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", _TankNo));
                            //料槽原料颜色 绑定
                            cc1.SetBinding(CustomControl.ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", _TankNo));
                            cc1.SetBinding(CustomControl.ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", _TankNo));
                            cc1.SetBinding(CustomControl.ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", _TankNo));
                            cc1.SetBinding(CustomControl.ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", _TankNo));
                            cc1.SetBinding(CustomControl.ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", _TankNo));// <-Bucket Type
                            cc1.SetBinding(CustomControl.ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", _TankNo));
                            //实时画面报表
                            cc1.SetBinding(CustomControl.ccTank.ControlLevelShowProperty, "TanksLevelNotify.ControlLevelShow");
                            cc1.SetBinding(CustomControl.ccTank.FlowShowProperty, "TanksLevelNotify.FlowShow");
                        }
                        // Front cells wire both clicks. Rear cells wire only ccClick, so the motor
                        // parameter form opens only from front hoppers.
                        cc1.ccClick += ccTank_ccClick;
                        cc1.ccTypeClick += ccTank_ccTypeClick;
                    }
                    else
                    {
                        // In the padded case, columns up to ScaleNum are handled exactly like the
                        // unpadded case. Blank columns after that get no number, bindings or click
                        // handlers.
                        if (i <= SysteSetting.ScaleNum)
                        {
                            cc1.ShowBucketLock = SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                            cc1.TankNo = _TankNo.ToString();
                            if (ss != null && (i <= 24))
                            {
                                cc1.SetBinding(CustomControl.ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", _TankNo));
                                //料槽原料颜色 绑定
                                cc1.SetBinding(CustomControl.ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", _TankNo));
                                cc1.SetBinding(CustomControl.ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", _TankNo));
                                cc1.SetBinding(CustomControl.ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", _TankNo));
                                cc1.SetBinding(CustomControl.ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", _TankNo));
                                cc1.SetBinding(CustomControl.ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", _TankNo));// <-Bucket Type
                                cc1.SetBinding(CustomControl.ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", _TankNo));
                                //实时画面报表
                                cc1.SetBinding(CustomControl.ccTank.ControlLevelShowProperty, "TanksLevelNotify.ControlLevelShow");
                                cc1.SetBinding(CustomControl.ccTank.FlowShowProperty, "TanksLevelNotify.FlowShow");
                            }
                            cc1.ccClick += ccTank_ccClick;
                            cc1.ccTypeClick += ccTank_ccTypeClick;
                        }
                        else if (i == SysteSetting.ScaleNum + rightdiff)
                        {
                            cc1.InsideThickness = new Thickness(1, 2, 2, 2);
                            cc1.OutsideThickness = new Thickness(0, 2, 2, 2);
                        }
                    }
                    // The top cell goes into row 0 of column i.
                    Grid.SetColumn(cc1, i);
                    Grid.SetRow(cc1, 0);
                    GridABucketBody.Children.Add(cc1);
                    //料槽类型为双列模共用情况
                    if (opcSystemSetting.EachScaleBucketNum == 2)
                    {
                        // The cc2 variable left over from the rear header is reused here for the
                        // lower front cell.
                        cc2 = new CustomControl.ccTank();
                        cc2.BucketTitle = false;
                        cc2.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                        // Same seam rule for each pair of stacked hopper cells: cc1 bottom 1, cc2
                        // top 1.
                        cc1.OutsideThickness = new Thickness(0, 2, 0, 1);
                        cc2.OutsideThickness = new Thickness(0, 1, 0, 2);
                        cc2.InsideCornerRadius = new CornerRadius(1.5);
                        cc2.InsideThickness = new Thickness(1, 2, 1, 2);
                        cc2.RowLineWidth3 = 1;
                        cc2.RowContentWidth4 = 2;
                        // The lower cell takes the even number of the pair: column 3 gives (3 - 1)
                        // * 2 + 2 = 6.
                        int _TankNo2 = (i - 1) * opcSystemSetting.EachScaleBucketNum + 2;
                        //计算料斗机种数目之差，并选择不同的编号方式。小机台
                        if (cha >= 0)
                        {
                            // At the last column both stacked cells get a right border of 2, with
                            // the 1 + 1 seam kept between them.
                            if (i == SysteSetting.ScaleNum)
                            {
                                cc2.InsideThickness = new Thickness(1, 2, 2, 2);
                                cc1.OutsideThickness = new Thickness(0, 2, 2, 1);
                                cc2.OutsideThickness = new Thickness(0, 1, 2, 2);
                            }
                            cc2.ShowBucketLock = SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                            cc2.TankNo = _TankNo2.ToString();
                            if (ss != null && (i <= 24))//料槽
                            {
                                cc2.SetBinding(CustomControl.ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", _TankNo2));
                                //料槽原料颜色 绑定
                                cc2.SetBinding(CustomControl.ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", _TankNo2));
                                cc2.SetBinding(CustomControl.ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", _TankNo2));
                                cc2.SetBinding(CustomControl.ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", _TankNo2));
                                cc2.SetBinding(CustomControl.ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", _TankNo2));
                                cc2.SetBinding(CustomControl.ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", _TankNo2));// <-Bucket Type
                                cc2.SetBinding(CustomControl.ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", _TankNo2));
                                //实时画面报表
                                cc2.SetBinding(CustomControl.ccTank.ControlLevelShowProperty, "TanksLevelNotify.ControlLevelShow");
                                cc2.SetBinding(CustomControl.ccTank.FlowShowProperty, "TanksLevelNotify.FlowShow");
                            }
                            cc2.ccClick += ccTank_ccClick;
                            cc2.ccTypeClick += ccTank_ccTypeClick;
                        }
                        else
                        {
                            if (i <= SysteSetting.ScaleNum)
                            {
                                cc2.ShowBucketLock = SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                                cc2.TankNo = _TankNo2.ToString();
                                if (ss != null && (i <= 24))
                                {
                                    cc2.SetBinding(CustomControl.ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", _TankNo2));
                                    //料槽原料颜色 绑定
                                    cc2.SetBinding(CustomControl.ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", _TankNo2));
                                    cc2.SetBinding(CustomControl.ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", _TankNo2));
                                    cc2.SetBinding(CustomControl.ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", _TankNo2));
                                    cc2.SetBinding(CustomControl.ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", _TankNo2));
                                    cc2.SetBinding(CustomControl.ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", _TankNo2));// <-Bucket Type
                                    cc2.SetBinding(CustomControl.ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", _TankNo2));
                                    //实时画面报表
                                    cc2.SetBinding(CustomControl.ccTank.ControlLevelShowProperty, "TanksLevelNotify.ControlLevelShow");
                                    cc2.SetBinding(CustomControl.ccTank.FlowShowProperty, "TanksLevelNotify.FlowShow");
                                }
                                cc2.ccClick += ccTank_ccClick;
                                cc2.ccTypeClick += ccTank_ccTypeClick;
                            }
                            else if (i == SysteSetting.ScaleNum + rightdiff)
                            {
                                cc2.InsideThickness = new Thickness(1, 2, 2, 2);
                                cc1.OutsideThickness = new Thickness(0, 2, 2, 1);
                                cc2.OutsideThickness = new Thickness(0, 1, 2, 2);
                            }
                        }
                        // The lower cell goes into row 1 of the same column, the row added for the
                        // second header.
                        Grid.SetColumn(cc2, i);
                        Grid.SetRow(cc2, 1);
                        GridABucketBody.Children.Add(cc2);
                    }
                }
                #endregion
                #region 02
                if (opcSystemSetting.MachineNum > 1)
                {
                    // This mirrors rightdiff. When the front has more scales, the rear row is
                    // padded by cha blank columns: ScaleNum 10 and Scale2Num 8 give leftdiff 2 and
                    // ten rear columns.
                    int leftdiff = cha < 0 ? 0 : Math.Abs(cha);
                    // Rear columns run from 1 to Scale2Num + leftdiff, so with padding both rows
                    // are drawn with the same number of columns.
                    for (int i = 1; i <= SysteSetting.Scale2Num + leftdiff; i++)
                    {
                        GridTBucketBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                        cc2 = new CustomControl.ccTank();
                        cc2.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                        cc2.OutsideThickness = new Thickness(0, 2, 0, 2);
                        cc2.InsideCornerRadius = new CornerRadius(1.5);
                        cc2.InsideThickness = new Thickness(1, 2, 1, 2);
                        cc2.OutsideBrush = new SolidColorBrush(Colors.Yellow);
                        cc2.InsideBrush = new SolidColorBrush(Colors.Blue);

                        // Rear tank numbers carry on after the front ones. With ScaleNum 10 and
                        // two tanks per scale, rear column 1 holds tanks 21 and 22, column 2 holds
                        // 23 and 24.
                        int _TankNo = (i - 1) * opcSystemSetting.EachScaleBucketNum + 1 + SysteSetting.ScaleNum * opcSystemSetting.EachScaleBucketNum;
                        //计算料斗机种数目之差，并选择不同的编号方式。小机台
                        if (cha <= 0)
                        {
                            if (i == SysteSetting.Scale2Num)
                            {
                                cc2.InsideThickness = new Thickness(1, 2, 2, 2);
                                cc2.OutsideThickness = new Thickness(0, 2, 2, 2);
                            }
                            // Rear cells follow the same lock rule as the front cells.
                            cc2.ShowBucketLock = SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                            cc2.TankNo = _TankNo.ToString();
                            // For the rear row the 24 limit also counts the front columns. With
                            // ScaleNum 20, only rear columns 1 to 4 are bound.
                            if (ss != null && (((i + SysteSetting.ScaleNum )<= 24)))//料槽
                            {
                                cc2.SetBinding(CustomControl.ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", _TankNo));
                                //料槽原料颜色 绑定
                                cc2.SetBinding(CustomControl.ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", _TankNo));
                                cc2.SetBinding(CustomControl.ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", _TankNo));
                                cc2.SetBinding(CustomControl.ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", _TankNo));
                                cc2.SetBinding(CustomControl.ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", _TankNo));
                                cc2.SetBinding(CustomControl.ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", _TankNo));// <-Bucket Type
                                cc2.SetBinding(CustomControl.ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", _TankNo));
                                //实时画面报表
                                cc2.SetBinding(CustomControl.ccTank.ControlLevelShowProperty, "TanksLevelNotify.ControlLevelShow");
                                cc2.SetBinding(CustomControl.ccTank.FlowShowProperty, "TanksLevelNotify.FlowShow");
                            }
                            cc2.ccClick += ccTank_ccClick;
                        }
                        else
                        {
                            // Padded rear branch. Columns up to Scale2Num are bound, and later
                            // ones stay blank.
                            if (i <= SysteSetting.Scale2Num)
                            {
                                cc2.ShowBucketLock = SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                                cc2.TankNo = _TankNo.ToString();
                                if (ss != null && (((i + SysteSetting.ScaleNum) <= 24)))
                                {
                                    cc2.SetBinding(CustomControl.ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", _TankNo));
                                    //料槽原料颜色 绑定
                                    cc2.SetBinding(CustomControl.ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", _TankNo));
                                    cc2.SetBinding(CustomControl.ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", _TankNo));
                                    cc2.SetBinding(CustomControl.ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", _TankNo));
                                    cc2.SetBinding(CustomControl.ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", _TankNo));
                                    cc2.SetBinding(CustomControl.ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", _TankNo));// <-Bucket Type
                                    cc2.SetBinding(CustomControl.ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", _TankNo));
                                    //实时画面报表
                                    cc2.SetBinding(CustomControl.ccTank.ControlLevelShowProperty, "TanksLevelNotify.ControlLevelShow");
                                    cc2.SetBinding(CustomControl.ccTank.FlowShowProperty, "TanksLevelNotify.FlowShow");
                                }
                                cc2.ccClick += ccTank_ccClick;
                            }
                            else if (i == SysteSetting.Scale2Num + leftdiff)
                            {
                                cc2.InsideThickness = new Thickness(1, 2, 2, 2);
                                cc2.OutsideThickness = new Thickness(0, 2, 2, 2);
                            }
                        }
                        // Rear top cells go into row 0 of GridTBucketBody.
                        Grid.SetColumn(cc2, i);
                        Grid.SetRow(cc2, 0);
                        GridTBucketBody.Children.Add(cc2);
                        //料槽类型为双列模共用情况
                        if (opcSystemSetting.EachScaleBucketNum == 2)
                        {
                            // A separate cc22 is used because cc2 still refers to the top cell,
                            // whose bottom border must be set to 1 for the seam.
                            CustomControl.ccTank cc22 = new CustomControl.ccTank();
                            cc22.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                            cc2.OutsideThickness = new Thickness(0, 2, 0, 1);
                            cc22.OutsideThickness = new Thickness(0, 1, 0, 2);
                            cc22.InsideCornerRadius = new CornerRadius(1.5);
                            cc22.InsideThickness = new Thickness(1, 2, 1, 2);
                            cc22.OutsideBrush = new SolidColorBrush(Colors.Yellow);
                            cc22.InsideBrush = new SolidColorBrush(Colors.Blue);

                            // With ScaleNum 10 and two tanks per scale, rear column 1 gives 0 + 2
                            // + 20 = 22 for the lower cell.
                            int _TankNo2 = (i - 1) * opcSystemSetting.EachScaleBucketNum + 2 + SysteSetting.ScaleNum * opcSystemSetting.EachScaleBucketNum;
                            //计算料斗机种数目之差，并选择不同的编号方式。小机台
                            if (cha <= 0)
                            {
                                if (i == SysteSetting.Scale2Num)
                                {
                                    cc22.InsideThickness = new Thickness(1, 2, 2, 2);
                                    cc2.OutsideThickness = new Thickness(0, 2, 2, 1);
                                    cc22.OutsideThickness = new Thickness(0, 1, 2, 2);
                                }
                                cc22.ShowBucketLock = SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                                cc22.TankNo = _TankNo2.ToString();
                                if (ss != null && (((i + SysteSetting.ScaleNum) <= 24)))//料槽
                                {
                                    cc22.SetBinding(CustomControl.ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", _TankNo2));
                                    //料槽原料颜色 绑定
                                    cc22.SetBinding(CustomControl.ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", _TankNo2));
                                    cc22.SetBinding(CustomControl.ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", _TankNo2));
                                    cc22.SetBinding(CustomControl.ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", _TankNo2));
                                    cc22.SetBinding(CustomControl.ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", _TankNo2));
                                    cc22.SetBinding(CustomControl.ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", _TankNo2));// <-Bucket Type
                                    cc22.SetBinding(CustomControl.ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", _TankNo2));
                                    //实时画面报表
                                    cc22.SetBinding(CustomControl.ccTank.ControlLevelShowProperty, "TanksLevelNotify.ControlLevelShow");
                                    cc22.SetBinding(CustomControl.ccTank.FlowShowProperty, "TanksLevelNotify.FlowShow");
                                }
                                cc22.ccClick += ccTank_ccClick;
                            }
                            else
                            {
                                if (i <= SysteSetting.Scale2Num)
                                {
                                    cc22.ShowBucketLock = SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                                    cc22.TankNo = _TankNo2.ToString();
                                    if (ss != null && (((i + SysteSetting.ScaleNum) <= 24)))
                                    {
                                        cc22.SetBinding(CustomControl.ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", _TankNo2));
                                        //料槽原料颜色 绑定
                                        cc22.SetBinding(CustomControl.ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", _TankNo2));
                                        cc22.SetBinding(CustomControl.ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", _TankNo2));
                                        cc22.SetBinding(CustomControl.ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", _TankNo2));
                                        cc22.SetBinding(CustomControl.ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", _TankNo2));
                                        cc22.SetBinding(CustomControl.ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", _TankNo2));// <-Bucket Type
                                        cc22.SetBinding(CustomControl.ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", _TankNo2));
                                        //实时画面报表
                                        cc22.SetBinding(CustomControl.ccTank.ControlLevelShowProperty, "TanksLevelNotify.ControlLevelShow");
                                        cc22.SetBinding(CustomControl.ccTank.FlowShowProperty, "TanksLevelNotify.FlowShow");
                                    }
                                    cc22.ccClick += ccTank_ccClick;
                                }
                                else if (i == SysteSetting.Scale2Num + leftdiff)
                                {
                                    cc22.InsideThickness = new Thickness(1, 2, 2, 2);
                                    cc2.OutsideThickness = new Thickness(0, 2, 2, 1);
                                    cc22.OutsideThickness = new Thickness(0, 1, 2, 2);
                                }
                            }
                            // The lower rear cell goes into row 1 of the same column.
                            Grid.SetColumn(cc22, i);
                            Grid.SetRow(cc22, 1);
                            GridTBucketBody.Children.Add(cc22);
                        }
                    }
                }
                #endregion

            }
            catch (Exception exc)
            {
                // Cells added before an exception remain in the grids.
                Common.Log.GetIns().WriteErrorLog(exc, Common.Log.LogType.MachineUI);
            }
        }
        /// <summary>
        /// 初始化斗工单。在开始之前被初始化一次！
        /// </summary>
        private void InitLoadWoBatch()
        {
            // As with the hoppers, a failure leaves the batch grids partly built, and the
            // exception is logged.
            try
            {
                #region 初始化工单(前机)
                #region old fashion
                // Front column 0 is a header cell whose labels come from resources. Front data
                // cells start at column 1.
                CustomControl.ccWoBatch cc1 = new CustomControl.ccWoBatch();
                cc1.SetResourceReference(CustomControl.ccWoBatch.SettingValueProperty, "SettingValue");
                cc1.SetResourceReference(CustomControl.ccWoBatch.ScaleRealValueProperty, "RealTimeValue");
                cc1.SetResourceReference(CustomControl.ccWoBatch.WorkOrderNoProperty, "WorkOrder");
                cc1.SetResourceReference(CustomControl.ccWoBatch.BatchProperty, "ExecutingBatch");
                cc1.SetResourceReference(CustomControl.ccWoBatch.SetTotalValueProperty, "SettingTotalValue");
                cc1.SetResourceReference(CustomControl.ccWoBatch.ActualTotalValueProperty, "ActualTotalValue");
                cc1.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
                cc1.OutsideThickness = new Thickness(2, 2, 0, 2);
                cc1.InsideCornerRadius = new CornerRadius(1.5);
                cc1.InsideThickness = new Thickness(2, 2, 1, 2);
                cc1.RowContentWidth2 = 2;
                // The header hides the traffic-light image, and its scale area defaults to white.
                // Data cells set ScaleImageVisibility to true.
                cc1.ScaleImageVisibility = false;//紅綠燈圖標默認隱藏
                cc1.ScaleDefaultBrush = new SolidColorBrush(Colors.White);//秤斗默认值为白色

                Grid.SetColumn(cc1, 0);
                Grid.SetRow(cc1, 0);
                GridAWoBatchBody.Children.Add(cc1);
                // This column definition belongs to the header. Data columns add theirs in the
                // loop below.
                GridAWoBatchBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                #endregion
                #endregion
                #region 初始化工单(后机)
                if (opcSystemSetting.MachineNum > 1)
                {
                    // Unlike the front header, the rear header shows no resource labels. It shows
                    // data from two WoBatchNotify entries and has EmptyScale set.
                    CustomControl.ccWoBatch cc2 = new CustomControl.ccWoBatch();
                    cc2.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
                    cc2.OutsideThickness = new Thickness(2, 2, 0, 2);
                    cc2.InsideCornerRadius = new CornerRadius(1.5);
                    cc2.InsideThickness = new Thickness(2, 2, 1, 2);
                    cc2.OutsideBrush = new SolidColorBrush(Colors.Yellow);
                    cc2.InsideBrush = new SolidColorBrush(Colors.Blue);
                    cc2.EmptyScale = true;
                    // The rear header cell shows two entries, ScaleNum + 1 and ScaleNum + 2. With
                    // ScaleNum 10 these are WoBatchNotify_NO_11 and WoBatchNotify_NO_12.
                    cc2.SetBinding(CustomControl.ccWoBatch.WorkOrderNo2Property, string.Format("WoBatchNotify_NO_{0:00}.WorkOrderNo", SysteSetting.ScaleNum + 1));
                    cc2.SetBinding(CustomControl.ccWoBatch.BatchProperty, string.Format("WoBatchNotify_NO_{0:00}.Batch", SysteSetting.ScaleNum + 1));
                    cc2.SetBinding(CustomControl.ccWoBatch.SetTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetTotalValue", SysteSetting.ScaleNum + 1));
                    cc2.SetBinding(CustomControl.ccWoBatch.ActualTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.ActualTotalValue", SysteSetting.ScaleNum + 1));
                    cc2.SetBinding(CustomControl.ccWoBatch.BatchAlarmProperty, string.Format("WoBatchNotify_NO_{0:00}.BatchAlarm", SysteSetting.ScaleNum + 1));


                    cc2.SetBinding(CustomControl.ccWoBatch.WorkOrderNo3Property, string.Format("WoBatchNotify_NO_{0:00}.WorkOrderNo", SysteSetting.ScaleNum + 2));
                    cc2.SetBinding(CustomControl.ccWoBatch.Batch2Property, string.Format("WoBatchNotify_NO_{0:00}.Batch", SysteSetting.ScaleNum + 2));
                    cc2.SetBinding(CustomControl.ccWoBatch.SetTotalValue2Property, string.Format("WoBatchNotify_NO_{0:00}.SetTotalValue", SysteSetting.ScaleNum + 2));
                    cc2.SetBinding(CustomControl.ccWoBatch.ActualTotalValue2Property, string.Format("WoBatchNotify_NO_{0:00}.ActualTotalValue", SysteSetting.ScaleNum + 2));
                    cc2.SetBinding(CustomControl.ccWoBatch.BatchAlarm2Property, string.Format("WoBatchNotify_NO_{0:00}.BatchAlarm", SysteSetting.ScaleNum + 2));
                    //实时画面报表
                    cc2.SetBinding(CustomControl.ccWoBatch.ControlLevelShowProperty, "WoBatchsLevelNotify.ControlLevelShow");

                    Grid.SetColumn(cc2, 0);
                    Grid.SetRow(cc2, 0);
                    // The rear header sits at column 0 of GridTWoBatchBody, and rear data columns
                    // start at 1.
                    GridTWoBatchBody.Children.Add(cc2);
                    GridTWoBatchBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                }
                #endregion
                int chajiedu = SysteSetting.ScaleNum - SysteSetting.Scale2Num;
                // Same padding rule as the hoppers: the row with fewer scales gets blank columns,
                // so both batch rows have the same number of columns.
                int rightdiff = opcSystemSetting.MachineNum > 1 ? (chajiedu >= 0 ? 0 : Math.Abs(chajiedu)) : 0;

                for (int i = 1; i <= SysteSetting.ScaleNum + rightdiff; i++)
                {

                    GridAWoBatchBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                    cc1 = new CustomControl.ccWoBatch();
                    // TitleScale is set on every data cell, including blank padding cells.
                    cc1.ScaleImageVisibility = true;
                    cc1.TitleScale = true;
                    cc1.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                    cc1.OutsideThickness = new Thickness(0, 2, 0, 2);
                    cc1.InsideCornerRadius = new CornerRadius(1.5);
                    cc1.InsideThickness = new Thickness(1, 2, 1, 2);
                    cc1.RowContentWidth2 = 2;
                    if (i <= SysteSetting.ScaleNum + rightdiff)
                    {
                        //计算料斗机种数目之差，并选择不同的编号方式。小机台
                        if (chajiedu >= 0)
                        {
                            if (i == SysteSetting.ScaleNum)
                            {
                                cc1.InsideThickness = new Thickness(1, 2, 2, 2);
                                cc1.OutsideThickness = new Thickness(0, 2, 2, 2);
                            }
                            // Front batch cell i binds WoBatchNotify entry i directly, so entries
                            // 1 to ScaleNum belong to the front scales.
                            cc1.SetBinding(CustomControl.ccWoBatch.WorkOrderNoProperty, string.Format("WoBatchNotify_NO_{0:00}.WorkOrderNo", i));
                            cc1.SetBinding(CustomControl.ccWoBatch.BatchProperty, string.Format("WoBatchNotify_NO_{0:00}.Batch", i));
                            cc1.SetBinding(CustomControl.ccWoBatch.SetTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetTotalValue", i));
                            // N1 shows the value with one decimal place, so 12.34 appears as 12.3.
                            System.Windows.Data.Binding actualtotalvalueBinding = new System.Windows.Data.Binding(string.Format("WoBatchNotify_NO_{0:00}.ActualTotalValue", i));
                            actualtotalvalueBinding.StringFormat = "N1";
                            cc1.SetBinding(CustomControl.ccWoBatch.ActualTotalValueProperty, actualtotalvalueBinding);
                            System.Windows.Data.Binding scalerealvalueBinding = new System.Windows.Data.Binding(string.Format("WoBatchNotify_NO_{0:00}.ScaleRealValue", i));
                            scalerealvalueBinding.StringFormat = "N1";
                            cc1.SetBinding(CustomControl.ccWoBatch.ScaleRealValueProperty, scalerealvalueBinding);
                            // SettingValue is bound only on front cells; rear cells bind no
                            // SettingValue.
                            cc1.SetBinding(CustomControl.ccWoBatch.SettingValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetValue", i));
                            cc1.SetBinding(CustomControl.ccWoBatch.BatchAlarmProperty, string.Format("WoBatchNotify_NO_{0:00}.BatchAlarm", i));
                            //实时画面报表
                            cc1.SetBinding(CustomControl.ccWoBatch.ControlLevelShowProperty, "WoBatchsLevelNotify.ControlLevelShow");
                        }
                        else
                        {
                            // In the padded case, only columns up to ScaleNum are bound, and the
                            // last blank column closes the frame.
                            if (i <= SysteSetting.ScaleNum)
                            {
                                cc1.SetBinding(CustomControl.ccWoBatch.WorkOrderNoProperty, string.Format("WoBatchNotify_NO_{0:00}.WorkOrderNo", i));
                                cc1.SetBinding(CustomControl.ccWoBatch.BatchProperty, string.Format("WoBatchNotify_NO_{0:00}.Batch", i));

                                cc1.SetBinding(CustomControl.ccWoBatch.SetTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetTotalValue", i));
                                System.Windows.Data.Binding actualtotalvalueBinding = new System.Windows.Data.Binding(string.Format("WoBatchNotify_NO_{0:00}.ActualTotalValue", i));
                                actualtotalvalueBinding.StringFormat = "N1";
                                cc1.SetBinding(CustomControl.ccWoBatch.ActualTotalValueProperty, actualtotalvalueBinding);
                                System.Windows.Data.Binding scalerealvalueBinding = new System.Windows.Data.Binding(string.Format("WoBatchNotify_NO_{0:00}.ScaleRealValue", i));
                                scalerealvalueBinding.StringFormat = "N1";
                                cc1.SetBinding(CustomControl.ccWoBatch.ScaleRealValueProperty, scalerealvalueBinding);
                                cc1.SetBinding(CustomControl.ccWoBatch.SettingValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetValue", i));
                                cc1.SetBinding(CustomControl.ccWoBatch.BatchAlarmProperty, string.Format("WoBatchNotify_NO_{0:00}.BatchAlarm", i));
                                //实时画面报表
                                cc1.SetBinding(CustomControl.ccWoBatch.ControlLevelShowProperty, "WoBatchsLevelNotify.ControlLevelShow");
                            }
                            else if (i == SysteSetting.ScaleNum + rightdiff)
                            {
                                cc1.InsideThickness = new Thickness(1, 2, 2, 2);
                                cc1.OutsideThickness = new Thickness(0, 2, 2, 2);
                            }
                        }
                    }
                    // Batch cells go into row 0, one per column.
                    Grid.SetColumn(cc1, i);
                    Grid.SetRow(cc1, 0);
                    GridAWoBatchBody.Children.Add(cc1);
                }
                if (opcSystemSetting.MachineNum > 1)
                {
                    // leftdiff pads the rear batch row when the front has more scales, matching
                    // the rear hopper row.
                    int leftdiff = chajiedu < 0 ? 0 : Math.Abs(chajiedu);
                    // offset 2 skips the two WoBatchNotify entries already bound by the rear
                    // header cell. With ScaleNum 10, the header uses entries 11 and 12, and rear
                    // column 1 binds entry 13.
                    int offset = 2;
                    // Rear batch columns mirror the rear hopper columns, including blank padding.
                    for (int i = 1; i <= SysteSetting.Scale2Num + leftdiff; i++)
                    {
                        GridTWoBatchBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                        CustomControl.ccWoBatch cc2 = new CustomControl.ccWoBatch();
                        cc2.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                        cc2.OutsideThickness = new Thickness(0, 2, 0, 2);
                        cc2.InsideCornerRadius = new CornerRadius(1.5);
                        cc2.InsideThickness = new Thickness(1, 2, 1, 2);
                        cc2.OutsideBrush = new SolidColorBrush(Colors.Yellow);
                        cc2.InsideBrush = new SolidColorBrush(Colors.Blue);
                        //计算料斗机种数目之差，并选择不同的编号方式。小机台
                        if (chajiedu <= 0)
                        {
                            if (i == SysteSetting.Scale2Num)
                            {
                                cc2.InsideThickness = new Thickness(1, 2, 2, 2);
                                cc2.OutsideThickness = new Thickness(0, 2, 2, 2);
                            }
                            // A rear batch cell is bound only while its entry number stays at or
                            // below 36. Columns past that are still drawn but show no values.
                            if (i + SysteSetting.ScaleNum + offset <= 36)
                            {
                                cc2.SetBinding(CustomControl.ccWoBatch.WorkOrderNoProperty, string.Format("WoBatchNotify_NO_{0:00}.WorkOrderNo", i + SysteSetting.ScaleNum + offset));
                                cc2.SetBinding(CustomControl.ccWoBatch.BatchProperty, string.Format("WoBatchNotify_NO_{0:00}.Batch", i + SysteSetting.ScaleNum + offset));
                                cc2.SetBinding(CustomControl.ccWoBatch.SetTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetTotalValue", i + SysteSetting.ScaleNum + offset));
                                System.Windows.Data.Binding actualtotalvalueBinding = new System.Windows.Data.Binding(string.Format("WoBatchNotify_NO_{0:00}.ActualTotalValue", i + SysteSetting.ScaleNum + offset));
                                actualtotalvalueBinding.StringFormat = "N1";
                                cc2.SetBinding(CustomControl.ccWoBatch.ActualTotalValueProperty, actualtotalvalueBinding);
                                System.Windows.Data.Binding scalerealvalueBinding = new System.Windows.Data.Binding(string.Format("WoBatchNotify_NO_{0:00}.ScaleRealValue", i + SysteSetting.ScaleNum + offset));
                                scalerealvalueBinding.StringFormat = "N1";
                                cc2.SetBinding(CustomControl.ccWoBatch.ScaleRealValueProperty, scalerealvalueBinding);
                                cc2.SetBinding(CustomControl.ccWoBatch.BatchAlarmProperty, string.Format("WoBatchNotify_NO_{0:00}.BatchAlarm", i + SysteSetting.ScaleNum + offset));
                                //实时画面报表
                                cc2.SetBinding(CustomControl.ccWoBatch.ControlLevelShowProperty, "WoBatchsLevelNotify.ControlLevelShow");
                            }
                        }
                        else
                        {
                            // Padded rear branch. Blank columns past Scale2Num get no bindings.
                            if (i <= SysteSetting.Scale2Num)
                            {
                                if (i + SysteSetting.ScaleNum + offset <= 36)
                                {
                                    cc2.SetBinding(CustomControl.ccWoBatch.WorkOrderNoProperty, string.Format("WoBatchNotify_NO_{0:00}.WorkOrderNo", i + SysteSetting.ScaleNum + offset));
                                    cc2.SetBinding(CustomControl.ccWoBatch.BatchProperty, string.Format("WoBatchNotify_NO_{0:00}.Batch", i + SysteSetting.ScaleNum + offset));
                                    cc2.SetBinding(CustomControl.ccWoBatch.SetTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetTotalValue", i + SysteSetting.ScaleNum + offset));
                                    System.Windows.Data.Binding actualtotalvalueBinding = new System.Windows.Data.Binding(string.Format("WoBatchNotify_NO_{0:00}.ActualTotalValue", i + SysteSetting.ScaleNum + offset));
                                    actualtotalvalueBinding.StringFormat = "N1";
                                    cc2.SetBinding(CustomControl.ccWoBatch.ActualTotalValueProperty, actualtotalvalueBinding);
                                    System.Windows.Data.Binding scalerealvalueBinding = new System.Windows.Data.Binding(string.Format("WoBatchNotify_NO_{0:00}.ScaleRealValue", i + SysteSetting.ScaleNum + offset));
                                    scalerealvalueBinding.StringFormat = "N1";
                                    cc2.SetBinding(CustomControl.ccWoBatch.ScaleRealValueProperty, scalerealvalueBinding);
                                    cc2.SetBinding(CustomControl.ccWoBatch.BatchAlarmProperty, string.Format("WoBatchNotify_NO_{0:00}.BatchAlarm", i + SysteSetting.ScaleNum + offset));
                                    //实时画面报表
                                    cc2.SetBinding(CustomControl.ccWoBatch.ControlLevelShowProperty, "WoBatchsLevelNotify.ControlLevelShow");
                                }
                            }
                            else if (i == SysteSetting.Scale2Num + leftdiff)
                            {
                                cc2.InsideThickness = new Thickness(1, 2, 2, 2);
                                cc2.OutsideThickness = new Thickness(0, 2, 2, 2);
                            }
                        }
                        // Rear batch cells go into row 0 of GridTWoBatchBody.
                        Grid.SetColumn(cc2, i);
                        Grid.SetRow(cc2, 0);
                        GridTWoBatchBody.Children.Add(cc2);
                    }
                }
            }
            catch (Exception exc)
            {
                // Logged under MachineUI, like the hopper layout.
                Common.Log.GetIns().WriteErrorLog(exc, Common.Log.LogType.MachineUI);
            }
        }

        /// <summary>
        /// 用于动态调整不同语言导致画面排版不一致的问题
        /// </summary>
        /// <param name="LanguageCode"></param>
        private void UpdateFontSize(string LanguageCode)
        {
            // Any failure, including a child that is not of the expected type, is swallowed, and
            // the widths are left unchanged.
            try
            {
                // Sets the width of the header label column for each language. Languages not
                // listed fall back to 60, the same as Chinese.
                double FontSize = 60;
                // Thai gets 120; Indonesian and Vietnamese get 160; English, Spanish and Korean
                // get 110.
                switch (LanguageCode)
                {
                    case "th-TH":
                        FontSize = 120;
                        break;
                    case "id-ID":
                        FontSize = 160;
                        break;
                    case "en-US":
                    case "es-ES":
                    case "ko-KR":
                        FontSize = 110;
                        break;
                    case "vi-VN":
                        FontSize = 160;
                        break;
                    case "zh-CN":
                    case "zh-TW":
                    default:
                        FontSize = 60;
                        break;
                }
                if (GridABucketBody.Children.Count > 0)
                {
                    // Relies on the header cells being the first children added: index 0, plus
                    // index 1 for the second header when there are two tanks per scale. Only these
                    // cells get the width, and any cast failure is swallowed.
                    ccTank ct1 = (ccTank)GridABucketBody.Children[0];
                    if (ct1 != null)
                        ct1.ViewContentWidth = FontSize;
                    // With two tanks per scale, the second front header is child 1, because both
                    // headers are added before any data cell.
                    if (opcSystemSetting.EachScaleBucketNum == 2)
                    {
                        ct1 = (ccTank)GridABucketBody.Children[1];
                        if (ct1 != null)
                            ct1.ViewContentWidth = FontSize;
                    }
                }
                // Only child 0 of the rear hopper grid is sized, which is the first rear header
                // cell.
                if (GridTBucketBody.Children.Count > 0)
                {
                    ccTank ct2 = (ccTank)GridTBucketBody.Children[0];
                    if (ct2 != null)
                        ct2.ViewContentWidth = FontSize;
                }
                // The front batch header is child 0, as it is added before the loop.
                if (GridAWoBatchBody.Children.Count > 0)
                {
                    ccWoBatch cc1 = (ccWoBatch)GridAWoBatchBody.Children[0];
                    if (cc1 != null)
                        cc1.ViewContentWidth = FontSize;
                }
                // The rear batch header is child 0 when MachineNum is greater than 1. With one
                // machine the grid is empty and this is skipped.
                if (GridTWoBatchBody.Children.Count > 0)
                {
                    ccWoBatch cc2 = (ccWoBatch)GridTWoBatchBody.Children[0];
                    if (cc2 != null)
                        cc2.ViewContentWidth = FontSize;
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Parameters saved from the base window's VAT form are forwarded to ss. Failures are
        /// logged under MachineUI.
        /// </summary>
        protected override void ffrm_MachineVATParameters_SaveParams(AutoScale.Model.MachineVATParametersModel MachineVATParameter)
        {
            try
            {
                // Parameters are passed on only once ss and its tank data exist.
                if (ss != null && ss.TanksRealTime != null)
                {
                    ss.UpdateMachineVATParameters(MachineVATParameter);
                }

            }
            catch (Exception exc)
            {
                Common.Log.GetIns().WriteErrorLog(exc, Common.Log.LogType.MachineUI);
            }
        }
        //机械报警画面
        private void AlarmListBtn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Places the alarm list over the front batch area, using that area's offset inside
                // the root Grid and its rendered size.
                Point p = GridAWoBatchBody.TranslatePoint(new Point(0, 0), Grid);
                // The position is set by hand, so Left and Top take effect instead of the default
                // startup location.
                MachineAlarmList mal = new MachineAlarmList();
                mal.WindowStartupLocation = WindowStartupLocation.Manual;
                mal.Left = p.X;
                mal.Top = p.Y;
                // The rendered sizes are doubles; Convert.ToInt64 rounds them to whole numbers.
                mal.Height = Convert.ToInt64(GridAWoBatchBody.ActualHeight);
                mal.Width = Convert.ToInt64(GridAWoBatchBody.ActualWidth);
                // The alarm list is modal, so the main window waits until it is closed.
                mal.ShowDialog();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }

        private void GridRightBodyLay()
        {
            // Nothing changes unless OnLineManualScaleType is 2 or more. Errors are logged under
            // MachineUI.
            try
            {
                //重新布置主UI右侧的界面
                if (SysteSetting.OnLineManualScaleType >= 2)
                {
                    // In the manual-scale layout the schedule area shrinks and row 4 (GridMS,
                    // normally height 0) opens to 2*. The last two schedule rows collapse to match
                    // the four-order limit.
                    GridRightBody.RowDefinitions[0].Height = new GridLength(5, GridUnitType.Star);
                    GridRightBody.RowDefinitions[1].Height = new GridLength(.5, GridUnitType.Star);
                    GridRightBody.RowDefinitions[2].Height = new GridLength(.6, GridUnitType.Star);
                    GridRightBody.RowDefinitions[3].Height = new GridLength(4, GridUnitType.Star);
                    GridRightBody.RowDefinitions[4].Height = new GridLength(2, GridUnitType.Star);
                    G4.RowDefinitions[1].Height = new GridLength(10, GridUnitType.Star);
                    G4.RowDefinitions[2].Height = new GridLength(1.5, GridUnitType.Star);
                    GWoSchedule.RowDefinitions[4].Height = new GridLength(0, GridUnitType.Star);
                    GWoSchedule.RowDefinitions[5].Height = new GridLength(0, GridUnitType.Star);
                    // Hidden keeps the space of the barcode panels while the manual-scale panels
                    // are shown.
                    vbPrintBarcode.Visibility = Visibility.Hidden;
                    ErrorBarcodeGrid.Visibility = Visibility.Hidden;
                    ManualScaleInfo.Visibility = Visibility.Visible;
                    GridMS.Visibility = Visibility.Visible;
                }
            }
            catch (Exception exc)
            {
                Common.Log.GetIns().WriteErrorLog(exc, Common.Log.LogType.MachineUI);
            }
        }

        private void MSWorkOrderBatchChange()
        {
            // The queue list is reloaded first, including its database query on the calling
            // thread. Then the two slot grids are refilled on the UI thread.
            try
            {
                WorkOrderSechdule_Refresh();
                // Slots in WorkOrderScaleGrid are filled from ss.listWorkOrderNotifys, in the same
                // position order.
                WorkOrderScaleGrid.Dispatcher.Invoke(new Action(() =>
                {
                    try
                    {
                        // Each of the three slots is blanked first, then filled by position from
                        // listWorkOrderNotifys. Slots beyond the list length stay empty.
                        for (int i = 0; i < WorkOrderScaleGrid.Children.Count; i++)
                        {
                            AutoScale.UserControls.ucWorkOrderBatch woso = (AutoScale.UserControls.ucWorkOrderBatch)WorkOrderScaleGrid.Children[i];
                            woso.WorkOrderNo = "";
                            woso.Batch = "";
                            // When the list has two entries, the first two slots are filled and
                            // any further slots stay blank.
                            if (ss.listWorkOrderNotifys.Count > i)
                            {
                                woso.WorkOrderNo = ss.listWorkOrderNotifys[i].WorkOrderNo;
                                woso.Batch = ss.listWorkOrderNotifys[i].Batch.ToString();
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        Common.Log.GetIns().WriteErrorLog(exc, Common.Log.LogType.MachineUI);
                    }
                }));
                // The second grid is filled from listMSWorkOrderNotifys in the same way.
                MSWorkOrderScaleGrid.Dispatcher.Invoke(new Action(() =>
                {
                    try
                    {
                        for (int i = 0; i < MSWorkOrderScaleGrid.Children.Count; i++)
                        {
                            AutoScale.UserControls.ucWorkOrderBatch woso = (AutoScale.UserControls.ucWorkOrderBatch)MSWorkOrderScaleGrid.Children[i];
                            woso.WorkOrderNo = "";
                            woso.Batch = "";
                            if (ss.listMSWorkOrderNotifys.Count > i)
                            {
                                woso.WorkOrderNo = ss.listMSWorkOrderNotifys[i].WorkOrderNo;
                                woso.Batch = ss.listMSWorkOrderNotifys[i].Batch.ToString();
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        Common.Log.GetIns().WriteErrorLog(exc, Common.Log.LogType.MachineUI);
                    }
                }));
            }
            catch (Exception exc)
            {
                // Errors outside the dispatcher blocks, such as from the queue reload, are logged
                // here.
                Common.Log.GetIns().WriteErrorLog(exc, Common.Log.LogType.MachineUI);
            }
        }
        private void MSReset(object obj)
        {
            try
            {
                // The lists are cleared before MSWorkOrderBatchChange so the slot grids redraw
                // empty. The station itself is reset last.
                ss.listWorkOrderCompletionBarcodeModels.Clear();
                ss.listMSWorkOrderCompletionBarcodeModels.Clear();
                ss.QueueMSWorkBatchs.Clear();
                ss.listMSWorkOrderNotifys.Clear();
                ss.listWorkOrderNotifys.Clear();
                // The static CurrentState bound to ManualScaleInfo is disposed before the station
                // reset.
                ManualScalePCMS.CurrentWorkOrder.CurrentState.Dispose();
                MSWorkOrderBatchChange();
                // With manualScalePCMS null this throws after the lists are cleared and the grids
                // redrawn, and the error is logged.
                manualScalePCMS.msReset();
            }
            catch (Exception exc)
            {
                Common.Log.GetIns().WriteErrorLog(exc, Common.Log.LogType.MachineUI);
            }
        }
    }
}
