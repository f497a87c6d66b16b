/*
 * Drives the machine's main WPF window. On load it copies static settings into opcSystemSetting,
 * creates ss only for a one-machine layout, and binds the run, alarm, barcode, bucket and batch
 * panels to ss's live objects. It then builds the bucket and batch grids in code, so those
 * builders must run after ss and its DataContexts are set. Queue refreshes come from a startup
 * task, an MES-only 15-second loop, static events and ss, and all end in
 * WorkOrderSechdule_Refresh, which reads the database and updates controls through the dispatcher.
 * Button and menu handlers forward to ss after confirmations or license checks, and after login
 * deleg1 enables controls by permission.
 */
using AutoScale.BLL;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.StationUI.OnLineManual;
using AutoScale.Forms;
using AutoScale.Model;
using AutoScale.UserControls;
using Common;
using CustomControl;
using Melvirix.MicroScale.Business.Common.SystemManage;
using Melvirix.MicroScale.Business.Common.SystemManage.SystemClass;
using Melvirix.MicroScale.Business.CustomMachine;
using Melvirix.MicroScale.Business.CustomModel;
using Melvirix.MicroScale.Business.PropertyUI.DProperty;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using TcpTxRx;
using Label = System.Windows.Controls.Label;
using MenuItem = System.Windows.Controls.MenuItem;
using SystemSetting = ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass.SystemSetting;
using Function = TcpTxRx.Function;
using ccTank = CustomControl.ccTank;
using TankNotify = ElmeRen.MicroScale.Business.PropertyUI.DProperty.TankNotify;
using FormulaDetailModel = ElmeRen.MicroScale.Business.CustomModel.FormulaDetailModel;

namespace AutoScale
{
    /// <summary>
    /// ElmeRenMachine_MTBS.xaml 的交互逻辑
    /// </summary>
    public partial class ElmeRenMachine_MTBS : BaseWindow
    {

        #region 字段
        /// <summary>
        /// Instance copy of the static SysteSetting values, filled in Window_Loaded and handed to
        /// ss's constructor. InitLoadBucket, InitLoadWoBatch and UpdateFontSize read ScaleNum,
        /// Scale2Num, MachineNum and EachScaleBucketNum from it, so they need it filled first.
        /// deleg1 rewrites OperatorID after each login.
        /// </summary>
        private SystemSetting opcSystemSetting;

        /// <summary>
        /// Holds the three inertia angles copied from the static inertia settings during
        /// Window_Loaded.
        /// </summary>
        private Melvirix.MicroScale.Business.Common.SystemManage.InertiaSetting InertiaSetting;

        /// <summary>
        /// Stays null unless MachineNum is 1. The bucket grid gets data bindings only when it is
        /// set, and the Loaded, Closing and menu paths test it before use.
        /// </summary>
        private SwitchScale ss;
                
        private AlarmNotify AlarmNotify;

        /// <summary>
        /// Created only when ss exists, the manual-scale type is 2 or more and MSBucket is false
        /// with MSScaleType 0 or 1. Otherwise it stays null, and the hookups that need an instance
        /// are skipped.
        /// </summary>
        ManualScalePCMS manualScalePCMS;

        /// <summary>
        /// Assigned only when MESExist is true. Its GetMessage handler reloads the queue when a
        /// ManualRefreshWO message arrives and ignores every other message type.
        /// </summary>
        DR dr;
        
        #endregion
                
        #region 构造方法
        public ElmeRenMachine_MTBS()
        {
            // Creates the named XAML elements that Window_Loaded and the grid builders index into,
            // such as the row definitions of GridTWBody, GridRightBody, G4 and GWoSchedule.
            InitializeComponent();
        }
        #endregion

        #region 事件
        /// <summary>
        /// 窗口加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // An exception that no inner try catches ends setup at that step and is only logged.
            // Later steps, such as the grid builders or the language switch, are then left undone.
            try
            {
                {
                    ErrorMsg.FontColor = UserControls.uc.CellFontColor.Red;

                    // These preset colors show until the first database refresh. The refresh
                    // rewrites text for every entry but sets TbColor only for entries it has rows
                    // for, so entries past the row count keep these colors.
                    WoSchedule1.TbColor = UserControls.uc.WoScheduleColor.Finished;
                    WoSchedule2.TbColor = UserControls.uc.WoScheduleColor.Finished;
                    WoSchedule3.TbColor = UserControls.uc.WoScheduleColor.Running;
                    WoSchedule4.TbColor = UserControls.uc.WoScheduleColor.Waiting;
                    WoSchedule5.TbColor = UserControls.uc.WoScheduleColor.Waiting;
                    WoSchedule6.TbColor = UserControls.uc.WoScheduleColor.Waiting;

                    WoSchedule6.TbStyle = UserControls.uc.UserControlStyles.DownSide;

                    // Shows the machine number with a leading hash, e.g. MachineID 3 gives "#3".
                    LineNo.Text = $"#{Common.Mtd.MachineID}";

                    // The clock is an endless loop that pushes the date as yyyy/MM/dd and the
                    // 24-hour time as HH:mm:ss onto the UI thread. Dispatcher.Invoke waits until
                    // the UI thread has run the update, and only then does the one-second sleep
                    // begin, so ticks are slightly longer than a second.
                    Task taskTime = new Task(() =>
                    {
                        while (true)
                        {
                            GridTime.Dispatcher.Invoke(new System.Action(() =>
                            {
                                DateTime dt = DateTime.Now;
                                EquipDate.Text = dt.ToString("yyyy/MM/dd");
                                EquipTime.Text = dt.ToString("HH:mm:ss");
                            }));

                            Thread.Sleep(1000);
                        }

                    });
                    taskTime.Start();

                    

                    // Any caller of the static B_MainForm.RefreshWorkOrder event reloads this
                    // window's queue through the no-argument refresh.
                    AutoScale.BLL.B_MainForm.RefreshWorkOrder += new AutoScale.BLL.B_MainForm.ParamEventArgs(delegate
                    {
                        WorkOrderSechdule_Refresh();
                    });

                    // The static UpdateWorkOrderBatch event passes a work order number and batch
                    // to the two-argument refresh, which only forwards them to ss and does nothing
                    // while ss is null.
                    AutoScale.BLL.B_MainForm.UpdateWorkOrderBatch += new AutoScale.BLL.B_MainForm.UpdateWorkOrderBatchEventArgs(delegate (string WorkOderNo, int Batch)
                    {
                        WorkOrderSechdule_Refresh(WorkOderNo, Batch);
                    });

                    // The first queue load runs off the UI thread. A failed database connection
                    // shows a modal error through the application dispatcher instead of querying.
                    Task taskRfushWO = new Task(() =>
                    {
                        if (!Common.Mtd.DatabaseConnectionOK)
                        {
                            Application.Current.Dispatcher.Invoke(new System.Action(() =>
                            {
                                WMsgBox mb = new WMsgBox("ERROR", "Database connection failure");
                                mb.ShowDialog();
                            }));
                        }
                        else
                            WorkOrderSechdule_Refresh();
                    });
                    taskRfushWO.Start();

                    // With MES present, the queue also reloads on dr's ManualRefreshWO message and
                    // from a loop that sleeps 15 seconds between reloads for as long as the
                    // process runs.
                    if (Common.Mtd.MESExist)
                    {
                        dr = new DR();
                        dr.GetMessage += new DR.GetMessageArgs(delegate (Function.MessageType mt)
                        {
                            if (mt == Function.MessageType.ManualRefreshWO)
                                WorkOrderSechdule_Refresh();
                        });
                        Task taskRfushWOLoop = new Task(() =>
                        {
                            while (true)
                            {
                                Thread.Sleep(15000);
                                WorkOrderSechdule_Refresh();
                            }

                        });
                        taskRfushWOLoop.Start();
                    }


                    try
                    {
                        // With the Modbus interface on, the server's custom refresh function code
                        // reloads the queue. A failure to subscribe shows a message box, and setup
                        // carries on.
                        if (Common.Mtd.UseModbusInterface)
                        {
                            Business.ModbusServer.CustomFunCodeRefreshWOEvent += new Business.ModbusServer.CustomFunCodeRefreshWOArgs(WorkOrderSechdule_Refresh);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }


                    #region 初始化Model

                    // int.Parse throws on a non-numeric MachineType. That throw skips everything
                    // below, including ss creation and the grid builders, and the outer catch only
                    // logs it.
                    int iMachineType = int.Parse(AutoScale.Business.Common.SystemClass.SysteSetting.MachineType);

                    // Each static setting is copied into the instance that ss is built from.
                    // OperatorID is the user logged in at this moment, and deleg1 refreshes it
                    // after a later login.
                    opcSystemSetting = new SystemSetting();
                    opcSystemSetting.ScaleNum = AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum;
                    opcSystemSetting.Scale2Num = AutoScale.Business.Common.SystemClass.SysteSetting.Scale2Num;
                    opcSystemSetting.MachineNum = AutoScale.Business.Common.SystemClass.SysteSetting.MachineNum;
                    opcSystemSetting.FunctionType = AutoScale.Business.Common.SystemClass.SysteSetting.FunctionType;
                    opcSystemSetting.EachScaleBucketNum = AutoScale.Business.Common.SystemClass.SysteSetting.EachScaleBucketNum;
                    opcSystemSetting.BU_Code = AutoScale.Business.Common.SystemClass.SysteSetting.BU_Code;
                    opcSystemSetting.BucketLowGaugeValue = AutoScale.Business.Common.SystemClass.SysteSetting.BucketLowGaugeValue;
                    opcSystemSetting.ContinuousProduction = AutoScale.Business.Common.SystemClass.SysteSetting.ContinuousProduction;
                    opcSystemSetting.CreateBarcode = AutoScale.Business.Common.SystemClass.SysteSetting.CreateBarcode;
                    opcSystemSetting.FactoryCode = AutoScale.Business.Common.SystemClass.SysteSetting.FactoryCode;
                    opcSystemSetting.FoolProofing = AutoScale.Business.Common.SystemClass.SysteSetting.FoolProofing;
                    opcSystemSetting.MachineID = AutoScale.Business.Common.SystemClass.SysteSetting.MachineID;
                    opcSystemSetting.MESExist = AutoScale.Business.Common.SystemClass.SysteSetting.MESExist;
                    opcSystemSetting.PrintBarcode = AutoScale.Business.Common.SystemClass.SysteSetting.PrintBarcode;
                    opcSystemSetting.ScanBarcodeCOM = AutoScale.Business.Common.SystemClass.SysteSetting.ScanBarcodeCOM;
                    opcSystemSetting.CompletedBarcodeExDateAddDays = AutoScale.Business.Common.SystemClass.SysteSetting.CompletedBarcodeExDateAddDays;
                    opcSystemSetting.MachineType = AutoScale.Business.Common.SystemClass.SysteSetting.MachineType;
                    opcSystemSetting.OperatorID = UserAuthority.Common.Mtd.UserName;
                    opcSystemSetting.Drop = AutoScale.Business.Common.SystemClass.SysteSetting.Drop;
                    opcSystemSetting.IsAutoCheckScale = AutoScale.Business.Common.SystemClass.SysteSetting.IsAutoCheckScale;
                    opcSystemSetting.AutoCheckScaleTolerance = AutoScale.Business.Common.SystemClass.SysteSetting.AutoCheckScaleTolerance;
                    opcSystemSetting.OnLineManualScaleType = AutoScale.Business.Common.SystemClass.SysteSetting.OnLineManualScaleType;
                    opcSystemSetting.MSBucket = AutoScale.Business.Common.SystemClass.SysteSetting.MSBucket;
                    opcSystemSetting.LastScaleNoCheck = AutoScale.Business.Common.SystemClass.SysteSetting.LastScaleNoCheck;

                    // Only the first, second and third angles are copied into the inertia settings
                    // instance.
                    InertiaSetting = new Melvirix.MicroScale.Business.Common.SystemManage.InertiaSetting();
                    InertiaSetting.FirstAngle = AutoScale.Business.Common.SystemClass.InertiaSetting.FirstAngle;
                    InertiaSetting.SecondAngle = AutoScale.Business.Common.SystemClass.InertiaSetting.SecondAngle;
                    InertiaSetting.ThirdAngle = AutoScale.Business.Common.SystemClass.InertiaSetting.ThirdAngle;
                    #endregion

                    #region 机台初始化
                    // Only a MachineNum of 1 creates ss here. That layout collapses rows 1, 2, 5
                    // and 6 of GridTWBody, which hold the second machine's bucket and batch grids
                    // and the spacers above them. With another MachineNum ss stays null, and the
                    // window is built without a line: no wiring, DataContexts or manual scale.
                    if (AutoScale.Business.Common.SystemClass.SysteSetting.MachineNum == 1)
                    {
                        GridTWBody.RowDefinitions[1].Height = new GridLength(0, GridUnitType.Star);
                        GridTWBody.RowDefinitions[2].Height = new GridLength(0, GridUnitType.Star);
                        GridTWBody.RowDefinitions[5].Height = new GridLength(0, GridUnitType.Star);
                        GridTWBody.RowDefinitions[6].Height = new GridLength(0, GridUnitType.Star);
                        ss = new ASFAB(opcSystemSetting);
                    }
                    // All wiring and DataContexts below depend on ss. With ss null, the window
                    // still shows, with empty panels and no machine actions.
                    if (ss != null)
                    {
                        // These four subscriptions connect ss back to the window. Batch changes
                        // update the shared current-order holders, order changes reload the queue,
                        // a formula request opens the chooser, and a license request returns the
                        // factory-test flag and expiry text.
                        ss.WorkOrderBatchChange += new SwitchScale.WorkOrderBatchChangeEventArgs(ss_WorkOrderBatchChange);
                        ss.WorkOrderChange += new SwitchScale.WorkOrderChangeEventArgs(ss_WorkOrderChange);
                        ss.FormualToChoose += new SwitchScale.ActionEventArgs(ss_FormualToChoose);
                        ss.LicenseEvent += new SwitchScale.CustomActionEventArgs(ss_LicenseExpiryDate);

                    #endregion
                        // btnRun and FunBtn share MachineRealTime, while btnRun_2 binds to
                        // MachineRealTime_02.
                        btnRun.DataContext = ss.MachineRealTime;
                        btnRun_2.DataContext = ss.MachineRealTime_02;
                        Barcode.DataContext = ss.BarcodeNotify;
                        ErrorBarcodeGrid.DataContext = ss.BarcodeNotify;
                        // The tanks and batch cells that InitLoadBucket and InitLoadWoBatch add
                        // later inherit these DataContexts. Their relative paths, such as
                        // TankNotify_NO_01.LowLevel or WoBatchNotify_NO_01.Batch, therefore
                        // resolve against TanksRealTime and WoBatchsRealTime.
                        GridABucketBody.DataContext = ss.TanksRealTime;
                        GridTBucketBody.DataContext = ss.TanksRealTime;
                        GridAWoBatchBody.DataContext = ss.WoBatchsRealTime;
                        GridTWoBatchBody.DataContext = ss.WoBatchsRealTime;

                        FunBtn.DataContext = ss.MachineRealTime;
                        ErrorMsg.DataContext = ss.Alarm;
                    }

                    // Both builders run after the DataContexts are set and read opcSystemSetting.
                    // With ss null, InitLoadBucket makes no bindings, and InitLoadWoBatch's
                    // bindings have no DataContext to resolve against.
                    InitLoadBucket();
                    InitLoadWoBatch();

                    try
                    {
                        // Manual-scale wiring needs ss and an OnLineManualScaleType of 2 or more.
                        // MSScaleType 0 picks ManualScalePCMS_Little and 1 picks
                        // ManualScalePCMS_Big, both only with MSBucket false. Any other
                        // combination leaves manualScalePCMS null.
                        if (ss != null && AutoScale.Business.Common.SystemClass.SysteSetting.OnLineManualScaleType >= 2)
                        {
                            if (Common.Mtd.MSBucket == false && Common.Mtd.MSScaleType == 0 )
                                manualScalePCMS = new ManualScalePCMS_Little("MMicroScale01");
                            else if (Common.Mtd.MSBucket == false&&Common.Mtd.MSScaleType ==1)
                                manualScalePCMS = new ManualScalePCMS_Big("MMicroScale01");
                            if (manualScalePCMS != null)
                            {
                                // Through these three events ss asks the manual scale for weight
                                // parameters, hands it work-order details and tells it to start
                                // metering.
                                ss.MSWeightParamsEvent += new SwitchScale.GetMSWeightParamsArgs(manualScalePCMS.GetMSWeightParams);
                                ss.MSGetWorkOrderDetailEvent += new System.Action<AutoScale.Model.ManualPC.WorkOrderModel>(manualScalePCMS.GetWorkOrderDetail);
                                ss.MSStartWeighingEvent += new System.Action(manualScalePCMS.MeteringStart);
                            }
                            // These two handlers and the static QueueChange subscription are
                            // attached whether or not manualScalePCMS was created.
                            ss.MSWorkOrderBatchChangeEvent += new SwitchScale.MSWorkOrderBatchChangeEventArgs(MSWorkOrderBatchChange);
                            ss.MSResetEvent += new SwitchScale.MSResetEventArgs(MSReset);
                            if (manualScalePCMS != null)
                            {
                                // The link runs both ways. ss asks the manual scale to print, and
                                // the manual scale reports finished batches and completion-barcode
                                // prints back to ss.
                                ss.WorkOrderBarcodePrintEvent += new SwitchScale.WorkOrderBarcodePrintArgs(manualScalePCMS.BarcodePrintInfo);
                                manualScalePCMS.BatchComppleteEvent += new System.Action<AutoScale.Model.ManualPC.WorkOrderModel>(ss.doMSScaleBatchComplete);
                                manualScalePCMS.PrintCompleteBarcodeEvent += new ManualScalePCMS.PrintCompleteBarcodeEventArgs(ss.doPrintCompleteBarcode);
                            }
                            // QueueChange is static, so any ManualScalePCMS instance raising it
                            // reloads this window's queue.
                            ManualScalePCMS.QueueChange += new ManualScalePCMS.QueueChangeEventArgs(WorkOrderSechdule_Refresh);

                            // The manual info panel binds to the static current order's state, the
                            // same object that MSReset disposes.
                            ManualScaleInfo.DataContext = AutoScale.Business.StationUI.OnLineManual.ManualScalePCMS.CurrentWorkOrder.CurrentState;
                            // Switches the right-hand side to the manual-scale panels and to a
                            // queue of four entries.
                            GridRightBodyLay();
                        }
                    }
                    catch (Exception ex)
                    {
                        Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
                    }

                    try
                    {
                        if (Common.Mtd.UseModbusInterface)
                        {
                            Business.ModbusServer.CustomFunCodeRefreshWOEvent += new Business.ModbusServer.CustomFunCodeRefreshWOArgs(WorkOrderSechdule_Refresh);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }

                    // The license-dog status panel binds to a static notifier, so it is set even
                    // when ss is null.
                    SoftDogState.DataContext = AutoScale.Business.Common.SystemClass.RealTimeSoftDogValue.RealTimeSoftDogNotify;
                }
                // The saved language is applied last, after the grids exist, because
                // UpdateFontSize resizes their header children.
                OnChangeLanguage(Common.Mtd.Language);



            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// Keeps four static current-order holders in step, so code reading any of them sees the
        /// same work order number and batch.
        /// </summary>
        private void ss_WorkOrderBatchChange(string workOrderNo, int Batch)
        {
            AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentWorkOrderNo = workOrderNo;
            AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentBatch = Batch;

            AutoScale.Business.Common.SystemClass.RealTimeValueMS.CurrentWorkOrderNo = workOrderNo;
            AutoScale.Business.Common.SystemClass.RealTimeValueMS.CurrentBatch = Batch;

            AutoScale.Business.Common.SystemClass.SRealTimeValue.CurrentWorkOrderNo = workOrderNo;
            AutoScale.Business.Common.SystemClass.SRealTimeValue.CurrentBatch = Batch;

            AutoScale.Business.Common.SystemClass.RealTimeValue_2412MS.CurrentWorkOrderNo = workOrderNo;
            AutoScale.Business.Common.SystemClass.RealTimeValue_2412MS.CurrentBatch = Batch;
        }

        /// <summary>
        /// Opens the manual formula chooser as a modal dialog. The chosen entry is turned into a
        /// FormulaDetailModel and written to ss from the FormulaChoosed callback; with ss null,
        /// nothing is written.
        /// </summary>
        private void ss_FormualToChoose(object obj)
        {
            try
            {
                frm_ManualChooseFormula frmMCFormula = new frm_ManualChooseFormula();
                frmMCFormula.FormulaChoosed += new frm_ManualChooseFormula.PopEventArgs(delegate (AutoScale.Model.FormulaEntryParamModel fe)
                {
                    // Fields map by meaning rather than by name: ParamID becomes ID, FormulaCode
                    // FormulaNo, MaterialWeight SetValue, Inching Inch and DropDiff Drop.
                    FormulaDetailModel fdm = new FormulaDetailModel();
                    fdm.ID = fe.ParamID;
                    fdm.FormulaNo = fe.FormulaCode;
                    fdm.BucketNo = fe.BucketNo;
                    fdm.ConduitNo = fe.BucketNo;//这里的BucketNo作为ConduitNo传过去
                    fdm.MaterialNo = fe.MaterialNo;
                    fdm.SetValue = fe.MaterialWeight;
                    fdm.Speed1 = fe.Speed1;
                    fdm.Speed2 = fe.Speed2;
                    fdm.Speed3 = fe.Speed3;
                    fdm.Inch = fe.Inching;
                    fdm.Drop = fe.DropDiff;
                    fdm.Tolerance = fe.Tolerance;
                    // ConduitSerialNo comes from the last two characters of BucketNo. "A12" gives
                    // 12 and "B07" gives 7, while a null or empty BucketNo gives 0. A BucketNo
                    // shorter than two characters makes Substring throw, and one ending in
                    // non-digits makes decimal.Parse throw.
                    fdm.ConduitSerialNo =
                        int.Parse(string.IsNullOrEmpty(fdm.BucketNo) ? "0" : Math.Ceiling(decimal.Parse(fdm.BucketNo.Substring(fdm.BucketNo.Length - 2))).ToString());
                    if (ss != null)
                    {
                        ss.ONS_ManualFormulaWrite(fdm);
                    }
                });

                frmMCFormula.ShowDialog();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }

        private void ss_WorkOrderChange(string workOrderNo)
        {
            WorkOrderSechdule_Refresh();
        }

        /// <summary>
        /// Runs the encryption-dog check and returns its state. Any exception counts as an invalid
        /// license, so the Start command is refused instead of the click handler failing.
        /// </summary>
        private bool ct_LicenseEvent()
        {
            try
            {
                EncryptDogMtd encryptDogMtd = new EncryptDogMtd();
                encryptDogMtd.WORunEncryptDogCheck();
                return encryptDogMtd.EncryptDogState;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Returns "Y " or "N " from GetFactoryTest, followed by GetExpiryDate's text. An exception
        /// returns an empty string instead.
        /// </summary>
        private string ss_LicenseExpiryDate(object obj)
        {
            try
            {
                EncryptDogMtd encryptDogMtd = new EncryptDogMtd();
                return (encryptDogMtd.GetFactoryTest() ? "Y " : "N ") + encryptDogMtd.GetExpiryDate();
            }
            catch
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// 运行控件
        /// </summary>
        /// <param name="sRun"></param>
        private void ccSRun_ccClick(SRunEnum sRun)
        {
            // Exceptions from any run command appear as the full exception text in a message box
            // instead of being logged.
            try
            {
                switch (sRun)
                {
                    case SRunEnum.Start:                        //切换到运行状态
                        if (ss != null)
                        {
                            // rEnable gates Start. It is cleared before the license check, so
                            // further Start clicks do nothing while it is false. It comes back
                            // here only when ONSystemRun returns false; otherwise
                            // btnRun_ccRunStateChange restores it when the run state changes. A
                            // failed license check leaves it false.
                            if (ss.MachineRealTime.rEnable)
                            {
                                ss.MachineRealTime.rEnable = false;
                                if (ct_LicenseEvent())
                                {
                                    bool bRet = ss.ONSystemRun();
                                    if (!bRet)
                                    {
                                        ss.MachineRealTime.rEnable = true;   //设置上一个状态
                                    }
                                }
                            }

                        }
                        break;
                    case SRunEnum.Manual:                       //切断到手动状态
                        if (ss != null)
                        {
                            ss.ONShowManual();
                        }
                        break;
                    case SRunEnum.Reset:                        //切换到重置状态
                        if (ss != null)
                        {
                            // Reset empties only RealTimeValue's order and batch. The other three
                            // holders written in ss_WorkOrderBatchChange keep their values until
                            // ss reports a new batch.
                            AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentWorkOrderNo = "";
                            AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentBatch = 0;
                            ss.OnS_SystemRestart();
                        }
                        break;
                    case SRunEnum.Pause:                        //满足暂停的条件后，点击该按钮到暂停状态
                        if (ss != null)
                        {
                            ss.ONS_Pause(true);
                        }
                        break;
                    case SRunEnum.BackZero:                      //暂停时切换到重新运行状态
                        if (ss != null)
                        {
                            ss.ONS_Pause(false);
                        }
                        break;
                    // Pass, and any state not listed, changes nothing.
                    case SRunEnum.Pass:
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Reopens the Start gate in ccSRun_ccClick whenever the run button reports a new state.
        /// </summary>
        private void btnRun_ccRunStateChange(SRunEnum sRun)
        {
            if (ss != null)
            {
                ss.MachineRealTime.rEnable = true;
            }
        }

        /// <summary>
        /// 窗体的刷新
        /// </summary>
        /// <param name="WorkOrderNo"></param>
        /// <param name="Batch"></param>
        private void WorkOrderSechdule_Refresh(string WorkOrderNo, int Batch)
        {
            // This overload only forwards to ss with true as the third argument. It does not
            // reload the queue list.
            if (ss != null)
            {
                ss.UpdateWorkOrderBatch(WorkOrderNo, Batch, true);
            }
        }

        /// <summary>
        /// 窗体的刷新
        /// </summary>
        private void WorkOrderSechdule_Refresh()
        {
            // Runs on whichever thread calls it, such as the startup task, the 15-second loop or
            // event raisers. The database read happens on that thread, and only the control
            // updates are sent to the UI thread, through a blocking Invoke.
            try
            {

                if (!Common.Mtd.DatabaseConnectionOK)
                {
                    Application.Current.Dispatcher.Invoke(new System.Action(() =>
                    {
                        WMsgBox mb = new WMsgBox("ERROR", "Database connection failure");
                        mb.ShowDialog();
                    }));
                    return;
                }

                B_MainForm bll = new B_MainForm();

                DataTable dt = bll.GetWorkOrderList();

                // The queue shows four entries in the manual-scale layout and six otherwise, and k
                // caps the rows shown. For example, 9 rows with type 2 shows 4, and 3 rows with
                // type 1 shows 3.
                int count = AutoScale.Business.Common.SystemClass.SysteSetting.OnLineManualScaleType >= 2 ? 4 : 6;
                int k = dt.Rows.Count > count ? count : dt.Rows.Count;

                GWoSchedule.Dispatcher.Invoke(new System.Action(() =>
                {
                    try
                    {
                        // Every entry is blanked first, so entries past k end up empty. TbColor is
                        // not touched here. Each child of GWoSchedule must be a ucWoSchedule, or
                        // the cast throws and the rest of the update is skipped and logged as a
                        // warning.
                        for (int j = 0; j < GWoSchedule.Children.Count; j++)
                        {
                            AutoScale.UserControls.ucWoSchedule uc = (AutoScale.UserControls.ucWoSchedule)GWoSchedule.Children[j];
                            uc.C0Text = string.Empty;
                            uc.C1Text = string.Empty;
                            uc.C2Text = string.Empty;
                            uc.C3Text = string.Empty;
                            uc.BindData();
                        }

                        int iWoMaxLength = 0;

                        // Entry j shows row j. C0 is the 1-based position, C1 the work order, C2
                        // the batch count, and C3 either the formula name or the formula code,
                        // depending on ShowFormulaName.
                        for (int j = 0; j < k; j++)
                        {
                            AutoScale.UserControls.ucWoSchedule uc = (AutoScale.UserControls.ucWoSchedule)GWoSchedule.Children[j];
                            uc.C0Text = (j + 1).ToString();
                            uc.C1Text = dt.Rows[j]["WorkOrderNo"].ToString();
                            uc.C2Text = dt.Rows[j]["BatchNum"].ToString();
                            uc.C3Text = Common.Mtd.ShowFormulaName ? dt.Rows[j]["FormulaName"].ToString() : dt.Rows[j]["FormulaCode"].ToString();

                            // Work order and formula text are padded with spaces to the longer of
                            // the two, e.g. "WO123" and "F1" both become five characters.
                            // iWoMaxLength is recomputed for each row.
                            iWoMaxLength = uc.C1Text.Length > uc.C3Text.Length ? uc.C1Text.Length : uc.C3Text.Length;
                            uc.C1Text = uc.C1Text.PadRight(iWoMaxLength, ' ');
                            uc.C3Text = uc.C3Text.PadRight(iWoMaxLength, ' ');

                            // OrderState 1, 2 and 3 map to the waiting, running and finished
                            // colors. Any other value leaves the entry's previous color.
                            switch (dt.Rows[j]["OrderState"].ToString())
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
                            }
                            uc.BindData();
                        }
                    }
                    catch (Exception ex)
                    {
                        Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.WARN);
                    }
                }));
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.WARN);
            }
        }

        /// <summary>
        /// 系统功能菜单
        /// </summary>
        /// <param name="MenuCode"></param>
        private void Menu1_AfterMenuClick(string MenuCode)
        {
            // Menu codes arrive through OnMenuAfterMenuClick. Each action that uses ss is skipped
            // when ss is null, and unknown codes do nothing.
            switch (MenuCode)
            {
                case "MaterialAndBucket":
                    {
                        if (ss != null)
                        {
                            ss.GetMaterialTank();
                        }
                        }
                    break;
                case "FactoryParaConf":                             //工厂参数设置             
                    {
                        if (ss != null)
                        {
                            // The factory and system configuration dialogs receive the user's
                            // language and the loaded word-code groups, so they open in the
                            // current language.
                            ss.ONS_ShowFactoryConfig(UserAuthority.Common.Mtd.Language, AutoScale.Business.Common.SystemClass.LoadDeviceXml.listWordCodeGroupModels);
                        }
                        }
                    break;
                case "BucketStock":                                 //料桶库存
                    {
                        if (ss != null)
                        {
                            ss.GetMaterialStock(false);
                        }
                    }
                    break;
                case "UserLogin":
                    FunBtn.SetButtonStatus();
                    break;
                case "SystemConfig":                                    //系统配置                   
                    {
                        if (ss != null)
                        {
                            ss.ONS_ShowSystemConfig(UserAuthority.Common.Mtd.Language, AutoScale.Business.Common.SystemClass.LoadDeviceXml.listWordCodeGroupModels);
                        }

                        }
                    break;
                case "WindowsShutDown":
                    {
                        if (ss != null)
                        {
                            bool State = false;
                            // Shutdown is allowed only when Ready, Measurement and Pause are all
                            // false. Ready or Measurement gives false; otherwise the result is the
                            // negation of Pause. For example, Ready false, Measurement false and
                            // Pause true gives false, so the refusal message shows.
                            State = ss.MachineRealTime.Ready || ss.MachineRealTime.Measurement ? false : (!ss.MachineRealTime.Pause);
                            if (!State)
                            {
                                System.Windows.MessageBox.Show(Application.Current.FindResource("A0050").ToString());
                            }
                            else
                            {
                                MessageBoxResult dr = System.Windows.MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                                if (dr == MessageBoxResult.Yes)
                                {
                                    Common.Mtd.DoExitWindows(Common.Mtd.ExitWindows.ShutDown);
                                }
                            }
                        }
                    }
                    break;
                case "Monitorflow":                                     //流量监控
                    {

                        if (ss != null)
                        {
                            // Opens a non-modal flow window whose tank panels bind to the same
                            // live TanksRealTime and whose power grid binds to MachineRealTime, so
                            // it keeps updating while the main window stays usable.
                            TankFlow TankFlow = new TankFlow(ss.TanksRealTime)
                            {
                                TankRealTime = { DataContext = ss.TanksRealTime },
                                TankRealTimeTitle = { DataContext = ss.TanksRealTime },
                                MachinePowerGrid = { DataContext = ss.MachineRealTime }
                            };
                            TankFlow.Show();
                        }
                    }
                    break;

                default:
                    break;
            }

        }
        /// <summary>
        /// 语言变化
        /// </summary>
        /// <param name="MenuCode"></param>
        private void Menu1_ChangeLang(string MenuCode)
        {

        }

        /// <summary>
        /// 工单操作
        /// </summary>
        private void FunBtn_ClickReset()
        {
            // The confirmation comes first, and No returns without changing anything. Yes always
            // clears RealTimeValue's order and batch afterwards, even when ss is null.
            try
            {
                if (System.Windows.MessageBox.Show(Application.Current.FindResource("A0048").ToString() + "?", Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    if (ss != null)
                    {

                        // Every run state except Pass restarts ss, so a reset works from Start,
                        // Manual, Reset, Pause and BackZero alike.
                        switch (btnRun.RunState)
                        {
                            case SRunEnum.Start:                        //切换到运行状态
                            case SRunEnum.Manual:                       //切断到手动状态
                            case SRunEnum.Reset:                        //切换到重置状态
                            case SRunEnum.Pause:                        //满足暂停的条件后，点击该按钮到暂停状态
                            case SRunEnum.BackZero:                      //暂停时切换到重新运行状态
                                ss.OnS_SystemRestart();
                                break;
                            case SRunEnum.Pass:
                                break;
                            default:
                                break;
                        }
                    }
                    AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentWorkOrderNo = "";
                    AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentBatch = 0;
                }
                else
                {
                    return;
                }

            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.WARN);
            }
        }

        private void FunBtn_AutoManualMode()
        {
            if (ss != null)
            {
                // The run state decides the argument: Start passes false, Manual passes true, and
                // other states make no call. With IsCE set, the user must first confirm through
                // Login, which reports back in isConfirm; without confirmation no call is made.
                switch (btnRun.RunState)
                {
                    case SRunEnum.Start:                        //切换到运行状态
                        {
                            if (Common.Mtd.IsCE)
                            {
                                bool isConfirm = false;
                                UserAuthority.BLL.B_Api apiBLL = new UserAuthority.BLL.B_Api();
                                apiBLL.Login(UserAuthority.Common.Mtd.UserName, ref isConfirm);

                                if (isConfirm)
                                    ss.ONS_SystemAM(false);
                            }
                            else
                                ss.ONS_SystemAM(false);
                            break;
                        }
                    case SRunEnum.Manual:                       //切断到手动状态
                        {
                            if (Common.Mtd.IsCE)
                            {
                                bool isConfirm = false;
                                UserAuthority.BLL.B_Api apiBLL = new UserAuthority.BLL.B_Api();
                                apiBLL.Login(UserAuthority.Common.Mtd.UserName, ref isConfirm);

                                if (isConfirm)
                                    ss.ONS_SystemAM(true);
                            }
                            else
                                ss.ONS_SystemAM(true);
                            break;
                        }
                    case SRunEnum.Reset:                        //切换到重置状态
                    case SRunEnum.Pause:                        //满足暂停的条件后，点击该按钮到暂停状态
                    case SRunEnum.BackZero:                      //暂停时切换到重新运行状态
                    case SRunEnum.Pass:
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 切单
        /// </summary>
        /// <param name="obj"></param>
        private void FunBtn_FuntionButtonClick(object obj)
        {
            // The action is picked by the button object's ToString. Neither action tests ss for
            // null, so with ss null the exception goes to the error log.
            try
            {
                string wono = string.Empty;
                int batch = 0;
                switch (obj.ToString())
                {
                    case "WO_Switch":
                        // WO_Switch needs three things: the queue must allow jumping, a current
                        // order must exist, and the user must confirm. Then ss receives the order
                        // with false as the third argument, and the database marks the order's
                        // jump state.
                        B_MainForm blll = new B_MainForm();
                        if (!blll.CanJumpOrderQueue())
                        {
                            new WMsgBox("ALARM", Application.Current.FindResource("A0044").ToString()).ShowDialog();
                            return;
                        }
                        wono = ss.CurrentWorkOrder.WorkOrderNo;
                        batch = ss.CurrentWorkOrder.CurrentBatch;
                        if (string.IsNullOrEmpty(wono))
                        {
                            new WMsgBox("ALARM", Application.Current.FindResource("A0045").ToString()).ShowDialog();
                            return;
                        }
                        if (System.Windows.MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) return;

                        ss.UpdateWorkOrderBatch(wono, batch, false);
                        blll.UpdateJumpState(wono);
                        new WMsgBox("Message", Application.Current.FindResource("A0047").ToString()).ShowDialog();
                        break;
                    case "WO_Ending":
                        wono = ss.CurrentWorkOrder.WorkOrderNo;
                        batch = ss.CurrentWorkOrder.CurrentBatch;
                        if (string.IsNullOrEmpty(wono))
                        {
                            new WMsgBox("ALARM", Application.Current.FindResource("A0045").ToString()).ShowDialog();
                            return;
                        }
                        if (System.Windows.MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) return;

                        // WO_Ending sets the order's target batch count to the batch it is on, so
                        // an order on batch 3 of 10 gets TargetBatchNum 3. It then gives ss the
                        // order with true and calls the static B_MainForm.RefreshWorkOrderList.
                        AutoScale.Model.WorkOrderModel wo = new Model.WorkOrderModel();
                        wo.WorkOrderNo = wono;
                        wo.TargetBatchNum = batch;

                        AutoScale.BLL.Forms.B_WorkOrder bll = new BLL.Forms.B_WorkOrder();
                        bll.UpdateWorkOrder(wo);

                        ss.UpdateWorkOrderBatch(wono, batch, true);

                        AutoScale.BLL.B_MainForm.RefreshWorkOrderList();

                        new WMsgBox("Message", Application.Current.FindResource("A0047").ToString()).ShowDialog();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }
        /// <summary>
        /// 窗体被关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloading this window ends the whole application.
            Application.Current.Shutdown();
        }

        /// <summary>
        /// 窗体正在被关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (ss != null)
                {
                    bool State = false;
                    // Closing is refused while Ready, Measurement or Pause is set, the same states
                    // that block the shutdown menu. Otherwise any answer but Yes cancels the
                    // close. With ss null, the window closes without asking.
                    State = ss.MachineRealTime.Ready || ss.MachineRealTime.Measurement || ss.MachineRealTime.Pause ? true : false;
                    if (State)
                    {
                        System.Windows.MessageBox.Show(Application.Current.FindResource("A0050").ToString());
                        e.Cancel = true;
                    }
                    else
                    {
                        MessageBoxResult dr = System.Windows.MessageBox.Show(Application.Current.FindResource("A0051").ToString() + "?", Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question);

                        if (dr != MessageBoxResult.Yes)
                        {
                            e.Cancel = true;
                        }
                    }
                }
                else
                {

                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }

        private void ccTank_ccClick(string BucketNO, string WorkOrderNo, object obj)
        {
            try
            {

            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }

        private void ccTank_ccTypeClick(string BucketNO, string WorkOrderNo, object obj)
        {
            try
            {
                // A blank bucket number returns early. A number like "7" is formatted as
                // TankNotify_NO_07 and looked up on TanksRealTime by reflection. A non-numeric
                // number makes int.Parse throw into the log, and an unmatched property name does
                // nothing.
                if (string.IsNullOrWhiteSpace(BucketNO)) return;
                int iNo = int.Parse(BucketNO);
                Type T = ss.TanksRealTime.GetType();
                var property = T.GetProperties().FirstOrDefault(x => x.Name == $"TankNotify_NO_{iNo.ToString("00")}");
                if (property != null)
                {
                    object obj1 = property.GetValue(ss.TanksRealTime, null);
                    TankNotify tn = (TankNotify)obj1;
                    // The editor gets a new model copied from the live TankNotify, and edits on
                    // that copy reach the tank through the RefreshParams handler.
                    frm_MachineVATFrequencyparametersEdit frmmvfe = new frm_MachineVATFrequencyparametersEdit(
                        new MachineVATParametersModel()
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
                    frmmvfe.RefreshParams += new frm_MachineVATFrequencyparametersEdit.SaveParamsEventArgs(frmmvfe_RefreshParams);
                    frmmvfe.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }

        void frmmvfe_RefreshParams(MachineVATParametersModel MachineVATParameter)
        {
            try
            {
                Type T = ss.TanksRealTime.GetType();
                // Finds the tank by ChannelNo rather than bucket number, with dots turned into
                // underscores, so a ChannelNo of "A.B" looks up TankNotify_A_B. Values are written
                // straight into the live TankNotify, including the angle and inertia fields the
                // editor was not given when it opened.
                var property = T.GetProperties().FirstOrDefault(x => x.Name == $"TankNotify_{MachineVATParameter.ChannelNo.Replace('.', '_')}");
                if (property != null)
                {
                    object obj1 = property.GetValue(ss.TanksRealTime, null);
                    TankNotify tn = (TankNotify)obj1;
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
                    tn.FirstInertia = MachineVATParameter.FirstInertia;
                    tn.InchingInertia = MachineVATParameter.InchingInertia;
                    tn.SecondInertia = MachineVATParameter.SecondInertia;
                    tn.ThirdInertia = MachineVATParameter.ThirdInertia;
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 窗体初始化后，马上显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowRendered(object sender, EventArgs e)
        {
            try
            {
                // Skipped in the designer. The finger settings are copied into UserAuthority
                // before login. deleg1 is registered as both the auth-check and the auth-init
                // callback before Menu1 loads and Login runs, and OnMenuInitLoad follows the
                // login.
                if (!DesignerProperties.GetIsInDesignMode(this))
                {
                    UserAuthority.Common.Mtd.IsUseFinger = Common.Mtd.IsUseFinger;
                    UserAuthority.Common.Mtd.IsFingerLogin = Common.Mtd.IsFingerLogin;

                    UserAuthority.BLL.B_Api apiBLL = new UserAuthority.BLL.B_Api();
                    apiBLL.SetFormAuthCheckDelegentEvent(
                        new UserAuthority.DAL.D_Api.DelegEvent(deleg1)
                    );

                    apiBLL.SetFormAuthInitDelegentEvent(
                        new UserAuthority.DAL.D_Api.DelegEvent(deleg1)
                    );
                    Menu1.MenuLoad();

                    apiBLL.Login();

                    OnMenuInitLoad();

                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// 权限参数设置
        /// </summary>
        /// <param name="p"></param>
        private void deleg1(string[] p)
        {
            try
            {
                UserAuthority.BLL.B_Api apiBLL = new UserAuthority.BLL.B_Api();
                // Reads the current user's rights for menu M037 and turns each named right into a
                // control state. Any exception is swallowed, so controls handled before the
                // failure keep their new state and the rest keep their old one.
                List<UserAuthority.Model.AuthModel> listAuth = apiBLL.GetAuthByMenuNo("M037");

                if (opcSystemSetting != null)
                {
                    // Keeps the operator recorded in opcSystemSetting in step with whoever just
                    // logged in.
                    opcSystemSetting.OperatorID = UserAuthority.Common.Mtd.UserName;
                }

                #region GUI控制项
                // Each right is matched exactly and case-sensitively on the trimmed AuthNo. Reset
                // enables ImgReset, Switch ImgChaDan, Finish ImgEnd and AM ImgAM, and a missing
                // right disables its button.
                bool IsVisble = false;

                foreach (UserAuthority.Model.AuthModel temp in listAuth)
                {
                    if (temp.AuthNo.Trim() == "Reset")
                    {
                        IsVisble = true;
                        break;
                    }
                }
                FunBtn.ImgReset.IsEnabled = IsVisble;
                IsVisble = false;

                foreach (UserAuthority.Model.AuthModel temp in listAuth)
                {
                    if (temp.AuthNo.Trim() == "Switch")
                    {
                        IsVisble = true;
                        break;
                    }
                }

                FunBtn.ImgChaDan.IsEnabled = IsVisble;

                IsVisble = false;

                foreach (UserAuthority.Model.AuthModel temp in listAuth)
                {
                    if (temp.AuthNo.Trim() == "Finish")
                    {
                        IsVisble = true;
                        break;
                    }
                }

                FunBtn.ImgEnd.IsEnabled = IsVisble;


                IsVisble = false;

                foreach (UserAuthority.Model.AuthModel temp in listAuth)
                {
                    if (temp.AuthNo.Trim() == "AM")
                    {
                        IsVisble = true;
                        break;
                    }
                }

                FunBtn.ImgAM.IsEnabled = IsVisble;

                #endregion

                #region 数据控制项
                // WMonit turns on control-level display for both the tank and batch panels, and
                // FMonit turns on flow display for the tanks. Both values are written only when ss
                // exists.
                bool isVMonit = false;

                foreach (UserAuthority.Model.AuthModel temp in listAuth)
                {
                    if (temp.AuthNo.Trim() == "WMonit")
                    {
                        isVMonit = true;
                        break;
                    }
                }
                bool isFMonit = false;

                foreach (UserAuthority.Model.AuthModel temp in listAuth)
                {
                    if (temp.AuthNo.Trim() == "FMonit")
                    {
                        isFMonit = true;
                        break;
                    }
                }

                if (ss != null)
                {
                    // The tank bindings for ControlLevelShow and FlowShow, made in InitLoadBucket,
                    // read these flags through TanksLevelNotify.
                    ss.TanksRealTime.TanksLevelNotify.ControlLevelShow = isVMonit;
                    ss.WoBatchsRealTime.WoBatchsLevelNotify.ControlLevelShow = isVMonit;

                    ss.TanksRealTime.TanksLevelNotify.FlowShow = isFMonit;
                }

                #region 料桶管理，系统配置，工厂参数设置，停止运行的菜单控制
                // In security mode, menu M005 is hidden from every user except one whose UserNo is
                // sysadmin in any letter case. Outside security mode it is always visible, and
                // when no M005 menu is found nothing changes.
                MenuItem mi = apiBLL.GetMenu("M005");
                if (mi != null)
                    mi.Visibility = Common.Mtd.SysSecurityMode ?
                        (UserAuthority.Common.Mtd.UserNo.ToLower() != "sysadmin" ?
                        Visibility.Collapsed :
                        Visibility.Visible) :
                        Visibility.Visible;
                #endregion

                #endregion

            }
            catch
            {

            }
        }
        /// <summary>
        /// 用户菜单点击事件
        /// </summary>
        /// <param name="pMenuNo"></param>
        /// <param name="pListAuth"></param>
        private void MenuClickEvent(string pMenuNo, List<UserAuthority.Model.AuthModel> pListAuth)
        {
            base.OnMenuClickEvent(pMenuNo, pListAuth);
        }
        /// <summary>
        /// 窗体重写的切换语言事件
        /// </summary>
        /// <param name="LanguageCode"></param>
        protected override void OnChangeLanguage(string LanguageCode)
        {
            // The menu text changes first, then ss's texts, then the header caption widths for the
            // new language.
            Menu1._changeLanguage(LanguageCode);
            if (ss != null)
            {
                ss.ONL_ChangeLanguage();
            }
            UpdateFontSize(LanguageCode);
        }
        protected override void OnMenuAfterMenuClick(string MenuCode)
        {
            // The base window's menu click is handled by Menu1_AfterMenuClick, so both entry
            // points share one switch.
            Menu1_AfterMenuClick(MenuCode);
        }

        private void SomeCommandAction(object sender, ExecutedRoutedEventArgs e)
        {
            // Commands are told apart by their Text, and only "F8" is handled. It opens a manual
            // barcode dialog that reports back through ss.ManualQueryBarcode.
            string text = ((RoutedUICommand)e.Command).Text;
            switch (text)
            {
                case "F8":
                    ManualBarcode mb = new ManualBarcode()
                    {
                        manualBarcodeComplete = ss.ManualQueryBarcode
                    };
                    mb.ShowDialog();
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Builds the bucket panels. Column 0 holds a header tank whose captions follow language
        /// resources through SetResourceReference. Columns 1 onward hold one tank per scale, two
        /// stacked when EachScaleBucketNum is 2, first in GridABucketBody and then, with MachineNum
        /// above 1, in GridTBucketBody.
        /// </summary>
        private void InitLoadBucket()
        {
            try
            {
                ccTank tTankNo = new ccTank();//修改下面属性，这里是成对的修改。
                tTankNo.SetResourceReference(ccTank.TankNoProperty, "TankNo");
                tTankNo.SetResourceReference(ccTank.MaterialNoProperty, "MaterialCode");
                tTankNo.SetResourceReference(ccTank.MaterialStockProperty, "MaterialStorage");
                tTankNo.SetResourceReference(ccTank.BarrelTypeProperty, "Conveyor");
                tTankNo.BucketTitle = true;

                // The header tank has no right border, so it joins the first scale column. Its row
                // widths use the same values as the scale tanks added below.
                tTankNo.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
                tTankNo.OutsideThickness = new Thickness(2, 2, 0, 2);
                tTankNo.InsideCornerRadius = new CornerRadius(1.5);
                tTankNo.InsideThickness = new Thickness(2, 2, 1, 2);
                tTankNo.RowLineWidth3 = 1;
                tTankNo.RowContentWidth4 = 2;

                Grid.SetColumn(tTankNo, 0);
                Grid.SetRow(tTankNo, 0);
                GridABucketBody.Children.Add(tTankNo);

                // One star row and one star column for the header. The scale loop adds one column
                // per pass, so column i holds scale i.
                GridABucketBody.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
                GridABucketBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

                if (opcSystemSetting.EachScaleBucketNum == 2)
                {
                    // With two buckets per scale, the header splits into two rows. The upper
                    // tank's bottom border drops to 1 and the lower tank's top border is 1, so
                    // their shared edge is drawn 2 wide like the outer edges.
                    tTankNo.OutsideThickness = new Thickness(2, 2, 0, 1);

                    ccTank tTankNo2 = new ccTank();//修改下面属性，这里是成对的修改。
                    tTankNo2.SetResourceReference(ccTank.TankNoProperty, "TankNo");
                    tTankNo2.SetResourceReference(ccTank.MaterialNoProperty, "MaterialCode");
                    tTankNo2.SetResourceReference(ccTank.MaterialStockProperty, "MaterialStorage");
                    tTankNo2.SetResourceReference(ccTank.BarrelTypeProperty, "Conveyor");
                    tTankNo2.BucketTitle = true;

                    tTankNo2.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
                    tTankNo2.OutsideThickness = new Thickness(2, 1, 0, 2);
                    tTankNo2.InsideCornerRadius = new CornerRadius(1.5);
                    tTankNo2.InsideThickness = new Thickness(2, 2, 1, 2);
                    tTankNo2.RowLineWidth3 = 1;
                    tTankNo2.RowContentWidth4 = 2;

                    Grid.SetColumn(tTankNo2, 0);
                    Grid.SetRow(tTankNo2, 1);
                    GridABucketBody.Children.Add(tTankNo2);

                    GridABucketBody.RowDefinitions.Add(new RowDefinition()
                    {
                        Height = new GridLength(1, GridUnitType.Star)
                    });
                    // A stacked pair makes GridTWBody row 0 ten star units tall.
                    GridTWBody.RowDefinitions[0].Height = new GridLength(10, GridUnitType.Star);
                }
                if (opcSystemSetting.MachineNum > 1)
                {
                    // The second machine's header is drawn with yellow outside and blue inside
                    // brushes. Unlike the first, it sets no Conveyor caption and no title flag.
                    ccTank tTankNo1 = new ccTank();
                    tTankNo1.SetResourceReference(ccTank.TankNoProperty, "TankNo");
                    tTankNo1.SetResourceReference(ccTank.MaterialNoProperty, "MaterialCode");
                    tTankNo1.SetResourceReference(ccTank.MaterialStockProperty, "MaterialStorage");

                    tTankNo1.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
                    tTankNo1.OutsideThickness = new Thickness(2, 2, 0, 2);
                    tTankNo1.InsideCornerRadius = new CornerRadius(1.5);
                    tTankNo1.InsideThickness = new Thickness(2, 2, 1, 2);
                    tTankNo1.OutsideBrush = new SolidColorBrush(Colors.Yellow);
                    tTankNo1.InsideBrush = new SolidColorBrush(Colors.Blue);

                    Grid.SetColumn(tTankNo1, 0);
                    Grid.SetRow(tTankNo1, 0);
                    GridTBucketBody.Children.Add(tTankNo1);

                    GridTBucketBody.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
                    GridTBucketBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

                    if (opcSystemSetting.EachScaleBucketNum == 2)
                    {
                        tTankNo1.OutsideThickness = new Thickness(2, 2, 0, 1);//缩短长度，方便画线。

                        ccTank tTankNo3 = new ccTank();
                        tTankNo3.SetResourceReference(ccTank.TankNoProperty, "TankNo");
                        tTankNo3.SetResourceReference(ccTank.MaterialNoProperty, "MaterialCode");
                        tTankNo3.SetResourceReference(ccTank.MaterialStockProperty, "MaterialStorage");

                        tTankNo3.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
                        tTankNo3.OutsideThickness = new Thickness(2, 1, 0, 2);
                        tTankNo3.InsideCornerRadius = new CornerRadius(1.5);
                        tTankNo3.InsideThickness = new Thickness(2, 2, 1, 2);
                        tTankNo3.OutsideBrush = new SolidColorBrush(Colors.Yellow);
                        tTankNo3.InsideBrush = new SolidColorBrush(Colors.Blue);

                        Grid.SetColumn(tTankNo3, 0);
                        Grid.SetRow(tTankNo3, 1);
                        GridTBucketBody.Children.Add(tTankNo3);

                        GridTBucketBody.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });

                        // Two buckets on the second machine enlarge GridTWBody row 2 to six star
                        // units. Window_Loaded collapses this row only for MachineNum 1, where
                        // this block does not run.
                        GridTWBody.RowDefinitions[2].Height = new GridLength(6, GridUnitType.Star);
                    }
                }

                // k is the difference in scale counts between the two machines, and delt pads the
                // first panel when the second has more scales. For example, ScaleNum 8, Scale2Num
                // 10 and MachineNum 2 give k = -2 and delt = 2, so this loop builds 10 columns and
                // leaves 9 and 10 empty. With one machine, delt is 0.
                int k = opcSystemSetting.ScaleNum - opcSystemSetting.Scale2Num;
                int delt = opcSystemSetting.MachineNum > 1 ? (k >= 0 ? 0 : Math.Abs(k)) : 0;
                for (int i = 1; i <= opcSystemSetting.ScaleNum + delt; i++)
                {
                    GridABucketBody.ColumnDefinitions.Add(new ColumnDefinition()
                    {
                        Width = new GridLength(1, GridUnitType.Star)
                    });


                    ccTank tTankNo2 = new ccTank();
                    tTankNo2.BucketTitle = false;
                    tTankNo2.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                    tTankNo2.OutsideThickness = new Thickness(0, 2, 0, 2);
                    tTankNo2.InsideCornerRadius = new CornerRadius(1.5);
                    tTankNo2.InsideThickness = new Thickness(1, 2, 1, 2);
                    tTankNo2.RowLineWidth3 = 1;
                    tTankNo2.RowContentWidth4 = 2;

                    // Bucket numbers run on across scales. With two buckets per scale, scale 3
                    // holds buckets 5 and 6; with one bucket, scale 3 holds bucket 3.
                    int iBucketNo = (i - 1) * opcSystemSetting.EachScaleBucketNum + 1;
                    // With k >= 0, the first panel has no padding, so every column is a real scale
                    // and column ScaleNum gets the closing right border.
                    if (k >= 0)
                    {
                        if (i == opcSystemSetting.ScaleNum)
                        {
                            tTankNo2.InsideThickness = new Thickness(1, 2, 2, 2);
                            tTankNo2.OutsideThickness = new Thickness(0, 2, 2, 2);
                        }

                        // The bucket lock indicator is visible only when FoolProofing is on.
                        tTankNo2.ShowBucketLock = AutoScale.Business.Common.SystemClass.SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                        tTankNo2.TankNo = iBucketNo.ToString();
                        // Bindings are made only when ss is set and the scale position is 24 or
                        // less. Paths like TankNotify_NO_05.LowLevel resolve against the inherited
                        // TanksRealTime, and both level flags come from TanksLevelNotify, which
                        // deleg1 sets.
                        if (ss != null && i <= 24)
                        {
                            tTankNo2.SetBinding(ccTank.LowLevelProperty, $"TankNotify_NO_{iBucketNo:00}.LowLevel");
                            tTankNo2.SetBinding(ccTank.MaterialNoProperty, $"TankNotify_NO_{iBucketNo:00}.MaterialNo");
                            tTankNo2.SetBinding(ccTank.MeasurementProperty, $"TankNotify_NO_{iBucketNo:00}.MeasuringFlag");
                            tTankNo2.SetBinding(ccTank.BucketUnLockProperty, $"TankNotify_NO_{iBucketNo:00}.BucketNoLock");
                            tTankNo2.SetBinding(ccTank.MaterialStockProperty, $"TankNotify_NO_{iBucketNo:00}.BucketNoStock");
                            tTankNo2.SetBinding(ccTank.BucketTypeProperty, $"TankNotify_NO_{iBucketNo:00}.BucketType");
                            tTankNo2.SetBinding(ccTank.WorkOrderNOProperty, $"TankNotify_NO_{iBucketNo:00}.WorkOrderNO");
                            tTankNo2.SetBinding(ccTank.ControlLevelShowProperty, $"TanksLevelNotify.ControlLevelShow");
                            tTankNo2.SetBinding(ccTank.FlowShowProperty, $"TanksLevelNotify.FlowShow");
                        }

                        // The click handlers are attached even when the bindings above were
                        // skipped.
                        tTankNo2.ccClick += new ccTank.OnClickEventArgs(ccTank_ccClick);
                        tTankNo2.ccTypeClick += new ccTank.OnClickEventArgs(ccTank_ccTypeClick);
                    }
                    else
                    {
                        // With padding, columns up to ScaleNum are real scales wired as above.
                        // Columns past it are blank placeholders with no number, bindings or click
                        // handlers.
                        if (i <= opcSystemSetting.ScaleNum)
                        {
                            tTankNo2.ShowBucketLock = AutoScale.Business.Common.SystemClass.SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;

                            tTankNo2.TankNo = iBucketNo.ToString();
                            if (ss != null && i <= 24)
                            {
                                tTankNo2.SetBinding(ccTank.LowLevelProperty, $"TankNotify_NO_{iBucketNo:00}.LowLevel");
                                tTankNo2.SetBinding(ccTank.MaterialNoProperty, $"TankNotify_NO_{iBucketNo:00}.MaterialNo");
                                tTankNo2.SetBinding(ccTank.MeasurementProperty, $"TankNotify_NO_{iBucketNo:00}.MeasuringFlag");
                                tTankNo2.SetBinding(ccTank.BucketUnLockProperty, $"TankNotify_NO_{iBucketNo:00}.BucketNoLock");
                                tTankNo2.SetBinding(ccTank.MaterialStockProperty, $"TankNotify_NO_{iBucketNo:00}.BucketNoStock");
                                tTankNo2.SetBinding(ccTank.BucketTypeProperty, $"TankNotify_NO_{iBucketNo:00}.BucketType");
                                tTankNo2.SetBinding(ccTank.WorkOrderNOProperty, $"TankNotify_NO_{iBucketNo:00}.WorkOrderNO");
                                tTankNo2.SetBinding(ccTank.ControlLevelShowProperty, $"TanksLevelNotify.ControlLevelShow");
                                tTankNo2.SetBinding(ccTank.FlowShowProperty, $"TanksLevelNotify.FlowShow");
                            }
                            tTankNo2.ccClick += new ccTank.OnClickEventArgs(ccTank_ccClick);
                            tTankNo2.ccTypeClick += new ccTank.OnClickEventArgs(ccTank_ccTypeClick);
                        }
                        else
                        {
                            // Only the last padded column closes the frame on the right, e.g.
                            // column 10 when ScaleNum is 8 and delt is 2.
                            if (i == opcSystemSetting.ScaleNum + delt)
                            {
                                tTankNo2.InsideThickness = new Thickness(1, 2, 2, 2);
                                tTankNo2.OutsideThickness = new Thickness(0, 2, 2, 2);
                            }
                        }
                    }


                    // Row 0 of column i holds the scale's first bucket. The second bucket of a
                    // pair goes in row 1 of the same column.
                    Grid.SetColumn(tTankNo2, i);
                    Grid.SetRow(tTankNo2, 0);
                    GridABucketBody.Children.Add(tTankNo2);

                    // The scale's second bucket gets the same split border as the header pair. At
                    // the last column, the right-border values below overwrite the thickness just
                    // given to the upper tank.
                    if (opcSystemSetting.EachScaleBucketNum == 2)
                    {
                        ccTank tTankNo3 = new ccTank();
                        tTankNo3.BucketTitle = false;
                        tTankNo3.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                        tTankNo2.OutsideThickness = new Thickness(0, 2, 0, 1);
                        tTankNo3.OutsideThickness = new Thickness(0, 1, 0, 2);
                        tTankNo3.InsideCornerRadius = new CornerRadius(1.5);
                        tTankNo3.InsideThickness = new Thickness(1, 2, 1, 2);
                        tTankNo3.RowLineWidth3 = 1;
                        tTankNo3.RowContentWidth4 = 2;

                        // The second bucket is numbered one above the first, e.g. 6 for scale 3.
                        iBucketNo = (i - 1) * opcSystemSetting.EachScaleBucketNum + 2;
                        if (k >= 0)
                        {
                            if (i == opcSystemSetting.ScaleNum)
                            {
                                tTankNo3.InsideThickness = new Thickness(1, 2, 2, 2);
                                tTankNo2.OutsideThickness = new Thickness(0, 2, 2, 1);
                                tTankNo3.OutsideThickness = new Thickness(0, 1, 2, 2);
                            }

                            tTankNo3.ShowBucketLock = AutoScale.Business.Common.SystemClass.SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                            tTankNo3.TankNo = iBucketNo.ToString();
                            // The same position limit of 24 applies, so with two buckets per
                            // scale, buckets up to 48 are bound.
                            if (ss != null && i <= 24)
                            {
                                tTankNo3.SetBinding(ccTank.LowLevelProperty, $"TankNotify_NO_{iBucketNo:00}.LowLevel");
                                tTankNo3.SetBinding(ccTank.MaterialNoProperty, $"TankNotify_NO_{iBucketNo:00}.MaterialNo");
                                tTankNo3.SetBinding(ccTank.MeasurementProperty, $"TankNotify_NO_{iBucketNo:00}.MeasuringFlag");
                                tTankNo3.SetBinding(ccTank.BucketUnLockProperty, $"TankNotify_NO_{iBucketNo:00}.BucketNoLock");
                                tTankNo3.SetBinding(ccTank.MaterialStockProperty, $"TankNotify_NO_{iBucketNo:00}.BucketNoStock");
                                tTankNo3.SetBinding(ccTank.BucketTypeProperty, $"TankNotify_NO_{iBucketNo:00}.BucketType");
                                tTankNo3.SetBinding(ccTank.WorkOrderNOProperty, $"TankNotify_NO_{iBucketNo:00}.WorkOrderNO");
                                tTankNo3.SetBinding(ccTank.ControlLevelShowProperty, $"TanksLevelNotify.ControlLevelShow");
                                tTankNo3.SetBinding(ccTank.FlowShowProperty, $"TanksLevelNotify.FlowShow");
                            }

                            tTankNo3.ccClick += new ccTank.OnClickEventArgs(ccTank_ccClick);
                            tTankNo3.ccTypeClick += new ccTank.OnClickEventArgs(ccTank_ccTypeClick);
                        }
                        else
                        {
                            if (i <= opcSystemSetting.ScaleNum)
                            {
                                tTankNo3.ShowBucketLock = AutoScale.Business.Common.SystemClass.SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;

                                tTankNo3.TankNo = iBucketNo.ToString();
                                if (ss != null && i <= 24)
                                {
                                    tTankNo3.SetBinding(ccTank.LowLevelProperty, $"TankNotify_NO_{iBucketNo:00}.LowLevel");
                                    tTankNo3.SetBinding(ccTank.MaterialNoProperty, $"TankNotify_NO_{iBucketNo:00}.MaterialNo");
                                    tTankNo3.SetBinding(ccTank.MeasurementProperty, $"TankNotify_NO_{iBucketNo:00}.MeasuringFlag");
                                    tTankNo3.SetBinding(ccTank.BucketUnLockProperty, $"TankNotify_NO_{iBucketNo:00}.BucketNoLock");
                                    tTankNo3.SetBinding(ccTank.MaterialStockProperty, $"TankNotify_NO_{iBucketNo:00}.BucketNoStock");
                                    tTankNo3.SetBinding(ccTank.BucketTypeProperty, $"TankNotify_NO_{iBucketNo:00}.BucketType");
                                    tTankNo3.SetBinding(ccTank.WorkOrderNOProperty, $"TankNotify_NO_{iBucketNo:00}.WorkOrderNO");
                                    tTankNo3.SetBinding(ccTank.ControlLevelShowProperty, $"TanksLevelNotify.ControlLevelShow");
                                    tTankNo3.SetBinding(ccTank.FlowShowProperty, $"TanksLevelNotify.FlowShow");

                                }
                                tTankNo3.ccClick += new ccTank.OnClickEventArgs(ccTank_ccClick);
                                tTankNo3.ccTypeClick += new ccTank.OnClickEventArgs(ccTank_ccTypeClick);
                            }
                            else
                            {
                                if (i == opcSystemSetting.ScaleNum + delt)
                                {
                                    tTankNo3.InsideThickness = new Thickness(1, 2, 2, 2);
                                    tTankNo2.OutsideThickness = new Thickness(0, 2, 2, 1);
                                    tTankNo3.OutsideThickness = new Thickness(0, 1, 2, 2);
                                }
                            }
                        }


                        Grid.SetColumn(tTankNo3, i);
                        Grid.SetRow(tTankNo3, 1);
                        GridABucketBody.Children.Add(tTankNo3);
                    }

                }

                // The second panel's padding runs the other way. delt is nonzero only when the
                // first machine has more scales, e.g. ScaleNum 10 and Scale2Num 8 give delt 2, 10
                // columns, and empty columns 9 and 10.
                if (opcSystemSetting.MachineNum > 1)
                {
                    delt = k < 0 ? 0 : Math.Abs(k);
                    for (int i = 1; i <= opcSystemSetting.Scale2Num + delt; i++)
                    {
                        GridTBucketBody.ColumnDefinitions.Add(new ColumnDefinition()
                        {
                            Width = new GridLength(1, GridUnitType.Star)
                        });

                        ccTank tTank_02 = new ccTank();
                        tTank_02.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                        tTank_02.OutsideThickness = new Thickness(0, 2, 0, 2);
                        tTank_02.InsideCornerRadius = new CornerRadius(1.5);
                        tTank_02.InsideThickness = new Thickness(1, 2, 1, 2);
                        tTank_02.OutsideBrush = new SolidColorBrush(Colors.Yellow);
                        tTank_02.InsideBrush = new SolidColorBrush(Colors.Blue);

                        // Second-machine buckets continue after the first machine's, offset by
                        // ScaleNum times EachScaleBucketNum. With ScaleNum 8 and two buckets per
                        // scale, its first scale holds buckets 17 and 18.
                        int iBucketNo = (i - 1) * opcSystemSetting.EachScaleBucketNum + 1 + AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum * opcSystemSetting.EachScaleBucketNum;
                        // k <= 0 means this panel needs no padding. When the counts match, k is 0,
                        // so both panels take their unpadded branch.
                        if (k <= 0)
                        {
                            if (i == opcSystemSetting.Scale2Num)
                            {
                                tTank_02.InsideThickness = new Thickness(1, 2, 2, 2);
                                tTank_02.OutsideThickness = new Thickness(0, 2, 2, 2);
                            }

                            tTank_02.ShowBucketLock = AutoScale.Business.Common.SystemClass.SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;

                            tTank_02.TankNo = iBucketNo.ToString();
                            // Here the limit of 24 counts the scale position across both machines,
                            // i plus ScaleNum.
                            if (ss != null && i + AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum <= 24)
                            {
                                tTank_02.SetBinding(ccTank.LowLevelProperty, $"TankNotify_NO_{iBucketNo:00}.LowLevel");
                                tTank_02.SetBinding(ccTank.MaterialNoProperty, $"TankNotify_NO_{iBucketNo:00}.MaterialNo");
                                tTank_02.SetBinding(ccTank.MeasurementProperty, $"TankNotify_NO_{iBucketNo:00}.MeasuringFlag");
                                tTank_02.SetBinding(ccTank.BucketUnLockProperty, $"TankNotify_NO_{iBucketNo:00}.BucketNoLock");
                                tTank_02.SetBinding(ccTank.MaterialStockProperty, $"TankNotify_NO_{iBucketNo:00}.BucketNoStock");
                                tTank_02.SetBinding(ccTank.BucketTypeProperty, $"TankNotify_NO_{iBucketNo:00}.BucketType");
                                tTank_02.SetBinding(ccTank.WorkOrderNOProperty, $"TankNotify_NO_{iBucketNo:00}.WorkOrderNO");
                                tTank_02.SetBinding(ccTank.ControlLevelShowProperty, $"TanksLevelNotify.ControlLevelShow");
                                tTank_02.SetBinding(ccTank.FlowShowProperty, $"TanksLevelNotify.FlowShow");
                            }

                            // Second-machine tanks get only ccClick, so the parameter editor in
                            // ccTank_ccTypeClick opens only from the first machine's tanks.
                            tTank_02.ccClick += new ccTank.OnClickEventArgs(ccTank_ccClick);
                        }
                        else
                        {
                            if (i <= opcSystemSetting.Scale2Num)
                            {
                                tTank_02.ShowBucketLock = AutoScale.Business.Common.SystemClass.SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;

                                tTank_02.TankNo = iBucketNo.ToString();
                                if (ss != null && i + AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum <= 24)
                                {
                                    tTank_02.SetBinding(ccTank.LowLevelProperty, $"TankNotify_NO_{iBucketNo:00}.LowLevel");
                                    tTank_02.SetBinding(ccTank.MaterialNoProperty, $"TankNotify_NO_{iBucketNo:00}.MaterialNo");
                                    tTank_02.SetBinding(ccTank.MeasurementProperty, $"TankNotify_NO_{iBucketNo:00}.MeasuringFlag");
                                    tTank_02.SetBinding(ccTank.BucketUnLockProperty, $"TankNotify_NO_{iBucketNo:00}.BucketNoLock");
                                    tTank_02.SetBinding(ccTank.MaterialStockProperty, $"TankNotify_NO_{iBucketNo:00}.BucketNoStock");
                                    tTank_02.SetBinding(ccTank.BucketTypeProperty, $"TankNotify_NO_{iBucketNo:00}.BucketType");
                                    tTank_02.SetBinding(ccTank.WorkOrderNOProperty, $"TankNotify_NO_{iBucketNo:00}.WorkOrderNO");
                                    tTank_02.SetBinding(ccTank.ControlLevelShowProperty, $"TanksLevelNotify.ControlLevelShow");
                                    tTank_02.SetBinding(ccTank.FlowShowProperty, $"TanksLevelNotify.FlowShow");
                                }
                                tTank_02.ccClick += new ccTank.OnClickEventArgs(ccTank_ccClick);
                            }
                            else
                            {
                                // As in the first panel, only the final padded column gets the
                                // closing right border.
                                if (i == opcSystemSetting.Scale2Num + delt)
                                {
                                    tTank_02.InsideThickness = new Thickness(1, 2, 2, 2);
                                    tTank_02.OutsideThickness = new Thickness(0, 2, 2, 2);
                                }
                            }
                        }

                        Grid.SetColumn(tTank_02, i);
                        Grid.SetRow(tTank_02, 0);
                        GridTBucketBody.Children.Add(tTank_02);

                        if (opcSystemSetting.EachScaleBucketNum == 2)
                        {
                            ccTank tTank_03 = new ccTank();
                            tTank_03.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                            // The split border for a stacked pair. At the last column, the values
                            // set below replace the thickness given to the upper tank here.
                            tTank_02.OutsideThickness = new Thickness(0, 2, 0, 1);
                            tTank_03.OutsideThickness = new Thickness(0, 1, 0, 2);
                            tTank_03.InsideCornerRadius = new CornerRadius(1.5);
                            tTank_03.InsideThickness = new Thickness(1, 2, 1, 2);
                            tTank_03.OutsideBrush = new SolidColorBrush(Colors.Yellow);
                            tTank_03.InsideBrush = new SolidColorBrush(Colors.Blue);

                            iBucketNo = (i - 1) * opcSystemSetting.EachScaleBucketNum + 2 + AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum * opcSystemSetting.EachScaleBucketNum;
                            if (k <= 0)
                            {
                                if (i == opcSystemSetting.Scale2Num)
                                {
                                    tTank_03.InsideThickness = new Thickness(1, 2, 2, 2);
                                    tTank_02.OutsideThickness = new Thickness(0, 2, 2, 1);
                                    tTank_03.OutsideThickness = new Thickness(0, 1, 2, 2);
                                }

                                tTank_03.ShowBucketLock = AutoScale.Business.Common.SystemClass.SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;

                                tTank_03.TankNo = iBucketNo.ToString();
                                if (ss != null && i + AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum <= 24)
                                {
                                    tTank_03.SetBinding(ccTank.LowLevelProperty, $"TankNotify_NO_{iBucketNo:00}.LowLevel");
                                    tTank_03.SetBinding(ccTank.MaterialNoProperty, $"TankNotify_NO_{iBucketNo:00}.MaterialNo");
                                    tTank_03.SetBinding(ccTank.MeasurementProperty, $"TankNotify_NO_{iBucketNo:00}.MeasuringFlag");
                                    tTank_03.SetBinding(ccTank.BucketUnLockProperty, $"TankNotify_NO_{iBucketNo:00}.BucketNoLock");
                                    tTank_03.SetBinding(ccTank.MaterialStockProperty, $"TankNotify_NO_{iBucketNo:00}.BucketNoStock");
                                    tTank_03.SetBinding(ccTank.BucketTypeProperty, $"TankNotify_NO_{iBucketNo:00}.BucketType");
                                    tTank_03.SetBinding(ccTank.WorkOrderNOProperty, $"TankNotify_NO_{iBucketNo:00}.WorkOrderNO");
                                    tTank_03.SetBinding(ccTank.ControlLevelShowProperty, $"TanksLevelNotify.ControlLevelShow");
                                    tTank_03.SetBinding(ccTank.FlowShowProperty, $"TanksLevelNotify.FlowShow");

                                }

                                tTank_03.ccClick += new ccTank.OnClickEventArgs(ccTank_ccClick);
                            }
                            else
                            {
                                if (i <= opcSystemSetting.Scale2Num)
                                {
                                    tTank_03.ShowBucketLock = AutoScale.Business.Common.SystemClass.SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;

                                    tTank_03.TankNo = iBucketNo.ToString();
                                    if (ss != null && i + AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum <= 24)
                                    {
                                        tTank_03.SetBinding(ccTank.LowLevelProperty, $"TankNotify_NO_{iBucketNo:00}.LowLevel");
                                        tTank_03.SetBinding(ccTank.MaterialNoProperty, $"TankNotify_NO_{iBucketNo:00}.MaterialNo");
                                        tTank_03.SetBinding(ccTank.MeasurementProperty, $"TankNotify_NO_{iBucketNo:00}.MeasuringFlag");
                                        tTank_03.SetBinding(ccTank.BucketUnLockProperty, $"TankNotify_NO_{iBucketNo:00}.BucketNoLock");
                                        tTank_03.SetBinding(ccTank.MaterialStockProperty, $"TankNotify_NO_{iBucketNo:00}.BucketNoStock");
                                        tTank_03.SetBinding(ccTank.BucketTypeProperty, $"TankNotify_NO_{iBucketNo:00}.BucketType");
                                        tTank_03.SetBinding(ccTank.WorkOrderNOProperty, $"TankNotify_NO_{iBucketNo:00}.WorkOrderNO");
                                        tTank_03.SetBinding(ccTank.ControlLevelShowProperty, $"TanksLevelNotify.ControlLevelShow");
                                        tTank_03.SetBinding(ccTank.FlowShowProperty, $"TanksLevelNotify.FlowShow");

                                    }
                                    tTank_03.ccClick += new ccTank.OnClickEventArgs(ccTank_ccClick);
                                }
                                else
                                {
                                    if (i == opcSystemSetting.Scale2Num + delt)
                                    {
                                        tTank_03.InsideThickness = new Thickness(1, 2, 2, 2);
                                        tTank_02.OutsideThickness = new Thickness(0, 2, 2, 1);
                                        tTank_03.OutsideThickness = new Thickness(0, 1, 2, 2);
                                    }
                                }
                            }


                            Grid.SetColumn(tTank_03, i);
                            Grid.SetRow(tTank_03, 1);
                            GridTBucketBody.Children.Add(tTank_03);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }

        }

        /// <summary>
        /// Builds the batch panels the same way as the bucket panels: a header cell in column 0
        /// with resource-driven captions, one cell per scale in GridAWoBatchBody, and, with
        /// MachineNum above 1, a second row in GridTWoBatchBody. Cells bind to WoBatchNotify_NO_xx
        /// paths on the inherited WoBatchsRealTime DataContext.
        /// </summary>
        private void InitLoadWoBatch()
        {
            try
            {
                ccWoBatch tWoBatch = new ccWoBatch();
                tWoBatch.SetResourceReference(ccWoBatch.SettingValueProperty, "SettingValue");
                tWoBatch.SetResourceReference(ccWoBatch.ScaleRealValueProperty, "RealTimeValue");
                tWoBatch.SetResourceReference(ccWoBatch.WorkOrderNoProperty, "WorkOrder");
                tWoBatch.SetResourceReference(ccWoBatch.BatchProperty, "ExecutingBatch");
                tWoBatch.SetResourceReference(ccWoBatch.SetTotalValueProperty, "SettingTotalValue");
                tWoBatch.SetResourceReference(ccWoBatch.ActualTotalValueProperty, "ActualTotalValue");

                tWoBatch.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
                tWoBatch.OutsideThickness = new Thickness(2, 2, 0, 2);
                tWoBatch.InsideCornerRadius = new CornerRadius(1.5);
                tWoBatch.InsideThickness = new Thickness(2, 2, 1, 2);
                tWoBatch.RowContentWidth2 = 2;
                // The header cell hides the scale image and uses a white default brush. The first
                // machine's scale cells below turn the image and the scale title on.
                tWoBatch.ScaleImageVisibility = false;
                tWoBatch.ScaleDefaultBrush = new SolidColorBrush(Colors.White);

                Grid.SetColumn(tWoBatch, 0);
                Grid.SetRow(tWoBatch, 0);
                GridAWoBatchBody.Children.Add(tWoBatch);

                GridAWoBatchBody.ColumnDefinitions.Add(new ColumnDefinition()
                {
                    Width = new GridLength(1, GridUnitType.Star)
                });

                if (opcSystemSetting.MachineNum > 1)
                {
                    ccWoBatch tWoBatch_01 = new ccWoBatch();
                    tWoBatch_01.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
                    tWoBatch_01.OutsideThickness = new Thickness(2, 2, 0, 2);
                    tWoBatch_01.InsideCornerRadius = new CornerRadius(1.5);
                    tWoBatch_01.InsideThickness = new Thickness(2, 2, 1, 2);
                    tWoBatch_01.OutsideBrush = new SolidColorBrush(Colors.Yellow);
                    tWoBatch_01.InsideBrush = new SolidColorBrush(Colors.Blue);
                    // The second machine's header is marked EmptyScale and shows two batch slots
                    // taken from WoBatchNotify_NO_{ScaleNum+1} and NO_{ScaleNum+2}. With ScaleNum
                    // 8, those are NO_09 and NO_10.
                    tWoBatch_01.EmptyScale = true;

                    tWoBatch_01.SetBinding(ccWoBatch.WorkOrderNo2Property, $"WoBatchNotify_NO_{AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + 1:00}.WorkOrderNo");
                    tWoBatch_01.SetBinding(ccWoBatch.BatchProperty, $"WoBatchNotify_NO_{AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + 1:00}.Batch");
                    tWoBatch_01.SetBinding(ccWoBatch.SetTotalValueProperty, $"WoBatchNotify_NO_{AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + 1:00}.SetTotalValue");
                    tWoBatch_01.SetBinding(ccWoBatch.ActualTotalValueProperty, $"WoBatchNotify_NO_{AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + 1:00}.ActualTotalValue");
                    tWoBatch_01.SetBinding(ccWoBatch.BatchAlarmProperty, $"WoBatchNotify_NO_{AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + 1:00}.BatchAlarm");
                    tWoBatch_01.SetBinding(ccWoBatch.WorkOrderNo3Property, $"WoBatchNotify_NO_{AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + 2:00}.WorkOrderNo");
                    tWoBatch_01.SetBinding(ccWoBatch.Batch2Property, $"WoBatchNotify_NO_{AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + 2:00}.Batch");
                    tWoBatch_01.SetBinding(ccWoBatch.SetTotalValue2Property, $"WoBatchNotify_NO_{AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + 2:00}.SetTotalValue");
                    tWoBatch_01.SetBinding(ccWoBatch.ActualTotalValue2Property, $"WoBatchNotify_NO_{AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + 2:00}.ActualTotalValue");
                    tWoBatch_01.SetBinding(ccWoBatch.BatchAlarm2Property, $"WoBatchNotify_NO_{AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + 2:00}.BatchAlarm");
                    tWoBatch_01.SetBinding(ccWoBatch.ControlLevelShowProperty, $"WoBatchsLevelNotify.ControlLevelShow");
                    Grid.SetColumn(tWoBatch_01, 0);
                    Grid.SetRow(tWoBatch_01, 0);
                    GridTWoBatchBody.Children.Add(tWoBatch_01);

                    GridTWoBatchBody.ColumnDefinitions.Add(new ColumnDefinition()
                    {
                        Width = new GridLength(1, GridUnitType.Star)
                    });
                }

                // Uses the same k and delt padding as InitLoadBucket, so batch columns line up
                // with bucket columns.
                int k = opcSystemSetting.ScaleNum - opcSystemSetting.Scale2Num;
                int delt = opcSystemSetting.MachineNum > 1 ? (k >= 0 ? 0 : System.Math.Abs(k)) : 0;
                for (int i = 1; i <= opcSystemSetting.ScaleNum + delt; i++)
                {
                    GridAWoBatchBody.ColumnDefinitions.Add(new ColumnDefinition()
                    {
                        Width = new GridLength(1, GridUnitType.Star)
                    });

                    ccWoBatch tWoBatch_02 = new ccWoBatch();
                    tWoBatch_02.ScaleImageVisibility = true;
                    tWoBatch_02.TitleScale = true;
                    tWoBatch_02.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                    tWoBatch_02.OutsideThickness = new Thickness(0, 2, 0, 2);
                    tWoBatch_02.InsideCornerRadius = new CornerRadius(1.5);
                    tWoBatch_02.InsideThickness = new Thickness(1, 2, 1, 2);
                    tWoBatch_02.RowContentWidth2 = 2;

                    // Unlike the bucket panel, these bindings have no ss check and no position
                    // limit. With ss null they have no source.
                    if (k >= 0)
                    {
                        if (i == opcSystemSetting.ScaleNum)
                        {
                            tWoBatch_02.InsideThickness = new Thickness(1, 2, 2, 2);
                            tWoBatch_02.OutsideThickness = new Thickness(0, 2, 2, 2);
                        }

                        tWoBatch_02.SetBinding(ccWoBatch.WorkOrderNoProperty, $"WoBatchNotify_NO_{i:00}.WorkOrderNo");
                        tWoBatch_02.SetBinding(ccWoBatch.BatchProperty, $"WoBatchNotify_NO_{i:00}.Batch");
                        tWoBatch_02.SetBinding(ccWoBatch.SetTotalValueProperty, $"WoBatchNotify_NO_{i:00}.SetTotalValue");
                        // When the target property takes a string, N1 shows one decimal with the
                        // current culture's group separator, e.g. 1234.56 as 1,234.6 under en-US.
                        Binding ActualTotalValueBinding = new Binding($"WoBatchNotify_NO_{i:00}.ActualTotalValue");
                        ActualTotalValueBinding.StringFormat = "N1";
                        tWoBatch_02.SetBinding(ccWoBatch.ActualTotalValueProperty, ActualTotalValueBinding);
                        Binding RealValueBinding = new Binding($"WoBatchNotify_NO_{i:00}.ScaleRealValue");
                        RealValueBinding.StringFormat = "N1";
                        tWoBatch_02.SetBinding(ccWoBatch.ScaleRealValueProperty, RealValueBinding);
                        // SettingValue is bound only for the first machine; second-machine cells
                        // bind no set value.
                        tWoBatch_02.SetBinding(ccWoBatch.SettingValueProperty, $"WoBatchNotify_NO_{i:00}.SetValue");
                        tWoBatch_02.SetBinding(ccWoBatch.BatchAlarmProperty, $"WoBatchNotify_NO_{i:00}.BatchAlarm");
                        tWoBatch_02.SetBinding(ccWoBatch.ControlLevelShowProperty, $"WoBatchsLevelNotify.ControlLevelShow");
                    }
                    else
                    {
                        if (i <= opcSystemSetting.ScaleNum)
                        {
                            tWoBatch_02.SetBinding(ccWoBatch.WorkOrderNoProperty, $"WoBatchNotify_NO_{i:00}.WorkOrderNo");
                            tWoBatch_02.SetBinding(ccWoBatch.BatchProperty, $"WoBatchNotify_NO_{i:00}.Batch");
                            tWoBatch_02.SetBinding(ccWoBatch.SetTotalValueProperty, $"WoBatchNotify_NO_{i:00}.SetTotalValue");
                            Binding ActualTotalValueBinding = new Binding($"WoBatchNotify_NO_{i:00}.ActualTotalValue");
                            ActualTotalValueBinding.StringFormat = "N1";
                            tWoBatch_02.SetBinding(ccWoBatch.ActualTotalValueProperty, ActualTotalValueBinding);
                            Binding RealValueBinding = new Binding($"WoBatchNotify_NO_{i:00}.ScaleRealValue");
                            RealValueBinding.StringFormat = "N1";
                            tWoBatch_02.SetBinding(ccWoBatch.ScaleRealValueProperty, RealValueBinding);
                            tWoBatch_02.SetBinding(ccWoBatch.SettingValueProperty, $"WoBatchNotify_NO_{i:00}.SetValue");
                            tWoBatch_02.SetBinding(ccWoBatch.BatchAlarmProperty, $"WoBatchNotify_NO_{i:00}.BatchAlarm");
                            tWoBatch_02.SetBinding(ccWoBatch.ControlLevelShowProperty, $"WoBatchsLevelNotify.ControlLevelShow");
                        }
                        else
                        {
                            // Only the last padded cell closes the frame on the right.
                            if (i == opcSystemSetting.ScaleNum + delt)
                            {
                                tWoBatch_02.InsideThickness = new Thickness(1, 2, 2, 2);
                                tWoBatch_02.OutsideThickness = new Thickness(0, 2, 2, 2);
                            }
                        }
                    }
                    Grid.SetColumn(tWoBatch_02, i);
                    Grid.SetRow(tWoBatch_02, 0);
                    GridAWoBatchBody.Children.Add(tWoBatch_02);
                }

                if (opcSystemSetting.MachineNum > 1)
                {
                    delt = k < 0 ? 0 : Math.Abs(k);
                    // Second-machine cells skip the two slots bound by their header, so cell i
                    // uses index i + ScaleNum + 2, e.g. NO_11 for the first cell when ScaleNum is
                    // 8. Indexes above 36 stay unbound, e.g. i 5 with ScaleNum 30 gives 37.
                    int iModbus = 2;
                    for (int i = 1; i <= opcSystemSetting.Scale2Num + delt; i++)
                    {
                        GridTWoBatchBody.ColumnDefinitions.Add(new ColumnDefinition()
                        {
                            Width = new GridLength(1, GridUnitType.Star)
                        });
                        // Second-machine cells set neither TitleScale nor ScaleImageVisibility,
                        // and use the yellow and blue brushes of that machine's header.
                        ccWoBatch tWoBatch_02 = new ccWoBatch();
                        tWoBatch_02.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                        tWoBatch_02.OutsideThickness = new Thickness(0, 2, 0, 2);
                        tWoBatch_02.InsideCornerRadius = new CornerRadius(1.5);
                        tWoBatch_02.InsideThickness = new Thickness(1, 2, 1, 2);
                        tWoBatch_02.OutsideBrush = new SolidColorBrush(Colors.Yellow);
                        tWoBatch_02.InsideBrush = new SolidColorBrush(Colors.Blue);


                        // Mirrors the bucket panel. Without padding on this side, column Scale2Num
                        // gets the right border.
                        if (k <= 0)
                        {
                            if (i == opcSystemSetting.Scale2Num)
                            {
                                tWoBatch_02.InsideThickness = new Thickness(1, 2, 2, 2);
                                tWoBatch_02.OutsideThickness = new Thickness(0, 2, 2, 2);
                            }

                            if (i + AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + iModbus <= 36)
                            {
                                tWoBatch_02.SetBinding(ccWoBatch.WorkOrderNoProperty, $"WoBatchNotify_NO_{i + AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + iModbus:00}.WorkOrderNo");
                                tWoBatch_02.SetBinding(ccWoBatch.BatchProperty, $"WoBatchNotify_NO_{i + AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + iModbus:00}.Batch");
                                tWoBatch_02.SetBinding(ccWoBatch.SetTotalValueProperty, $"WoBatchNotify_NO_{i + AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + iModbus:00}.SetTotalValue");
                                Binding ActualTotalValueBinding = new Binding($"WoBatchNotify_NO_{i + AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + iModbus:00}.ActualTotalValue");
                                ActualTotalValueBinding.StringFormat = "N1";
                                tWoBatch_02.SetBinding(ccWoBatch.ActualTotalValueProperty, ActualTotalValueBinding);
                                Binding RealValueBinding = new Binding($"WoBatchNotify_NO_{i + AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + iModbus:00}.ScaleRealValue");
                                RealValueBinding.StringFormat = "N1";
                                tWoBatch_02.SetBinding(ccWoBatch.ScaleRealValueProperty, RealValueBinding);
                                tWoBatch_02.SetBinding(ccWoBatch.BatchAlarmProperty, $"WoBatchNotify_NO_{i + AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + iModbus:00}.BatchAlarm");
                                tWoBatch_02.SetBinding(ccWoBatch.ControlLevelShowProperty, $"WoBatchsLevelNotify.ControlLevelShow");
                            }
                        }
                        else
                        {
                            if (i <= opcSystemSetting.Scale2Num)
                            {
                                if (i + AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + iModbus <= 36)
                                {
                                    tWoBatch_02.SetBinding(ccWoBatch.WorkOrderNoProperty, $"WoBatchNotify_NO_{i + AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + iModbus:00}.WorkOrderNo");
                                    tWoBatch_02.SetBinding(ccWoBatch.BatchProperty, $"WoBatchNotify_NO_{i + AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + iModbus:00}.Batch");
                                    tWoBatch_02.SetBinding(ccWoBatch.SetTotalValueProperty, $"WoBatchNotify_NO_{i + AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + iModbus:00}.SetTotalValue");
                                    Binding ActualTotalValueBinding = new Binding($"WoBatchNotify_NO_{i + AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + iModbus:00}.ActualTotalValue");
                                    ActualTotalValueBinding.StringFormat = "N1";
                                    tWoBatch_02.SetBinding(ccWoBatch.ActualTotalValueProperty, ActualTotalValueBinding);
                                    Binding RealValueBinding = new Binding($"WoBatchNotify_NO_{i + AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + iModbus:00}.ScaleRealValue");
                                    RealValueBinding.StringFormat = "N1";
                                    tWoBatch_02.SetBinding(ccWoBatch.ScaleRealValueProperty, RealValueBinding);
                                    tWoBatch_02.SetBinding(ccWoBatch.BatchAlarmProperty, $"WoBatchNotify_NO_{i + AutoScale.Business.Common.SystemClass.SysteSetting.ScaleNum + iModbus:00}.BatchAlarm");
                                    tWoBatch_02.SetBinding(ccWoBatch.ControlLevelShowProperty, $"WoBatchsLevelNotify.ControlLevelShow");
                                }
                            }
                            else
                            {
                                if (i == opcSystemSetting.Scale2Num + delt)
                                {
                                    tWoBatch_02.InsideThickness = new Thickness(1, 2, 2, 2);
                                    tWoBatch_02.OutsideThickness = new Thickness(0, 2, 2, 2);
                                }
                            }
                        }
                        Grid.SetColumn(tWoBatch_02, i);
                        Grid.SetRow(tWoBatch_02, 0);
                        GridTWoBatchBody.Children.Add(tWoBatch_02);
                    }
                }

            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// Sets the header caption width by language: vi-VN and id-ID get 160, th-TH 120, en-US,
        /// es-ES and ko-KR 110, and the Chinese codes and any other code 60.
        /// </summary>
        private void UpdateFontSize(string LanguageCode)
        {
            try
            {
                double d = 60;
                switch (LanguageCode)
                {
                    case "th-TH": d = 120; break;
                    case "id-ID": d = 160; break;
                    case "en-US": d = 110; break;
                    case "es-ES": d = 110; break;
                    case "ko-KR": d = 110; break;
                    case "vi-VN": d = 160; break;
                    case "zh-CN": d = 60; break;
                    case "zh-TW": d = 60; break;
                    default: d = 60; break;
                }


                // Child 0 of each panel is its header, and GridABucketBody's child 1 is the second
                // header tank when buckets are paired, because it was added second. A child of
                // another type makes the cast throw, and the remaining widths are silently
                // skipped.
                if (GridABucketBody.Children.Count > 0)
                {
                    ccTank tTank = (ccTank)GridABucketBody.Children[0];
                    if (tTank != null)
                        tTank.ViewContentWidth = d;

                    if (opcSystemSetting.EachScaleBucketNum == 2)
                    {
                        tTank = (ccTank)GridABucketBody.Children[1];
                        if (tTank != null)
                            tTank.ViewContentWidth = d;
                    }
                }

                if (GridTBucketBody.Children.Count > 0)
                {
                    ccTank tTank = (ccTank)GridTBucketBody.Children[0];
                    if (tTank != null)
                        tTank.ViewContentWidth = d;
                }

                if (GridAWoBatchBody.Children.Count > 0)
                {
                    ccWoBatch tWoBatch = (ccWoBatch)GridAWoBatchBody.Children[0];
                    if (tWoBatch != null)
                        tWoBatch.ViewContentWidth = d;
                }

                if (GridTWoBatchBody.Children.Count > 0)
                {
                    ccWoBatch tWoBatch = (ccWoBatch)GridTWoBatchBody.Children[0];
                    if (tWoBatch != null)
                        tWoBatch.ViewContentWidth = d;
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Overrides the base window's save hook. It passes the parameters to
        /// ss.UpdateMachineVATParameters only when ss and TanksRealTime exist, and logs failures.
        /// </summary>
        protected override void ffrm_MachineVATParameters_SaveParams(MachineVATParametersModel MachineVATParameter)
        {
            try
            {
                if (ss != null && ss.TanksRealTime != null)
                {
                    ss.UpdateMachineVATParameters(MachineVATParameter);
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }

        private void AlarmListBtn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Lays the modal alarm list over GridAWoBatchBody. Its top-left corner is
                // translated into the coordinates of the element named Grid, and its size copies
                // the panel's actual size rounded to whole units.
                Point point = GridAWoBatchBody.TranslatePoint(new Point(0, 0), Grid);

                MachineAlarmList mal = new MachineAlarmList()
                {
                    WindowStartupLocation = WindowStartupLocation.Manual,
                    Left = point.X,
                    Top = point.Y,
                    Height = Convert.ToInt64(GridAWoBatchBody.ActualHeight),
                    Width = Convert.ToInt64(GridAWoBatchBody.ActualWidth)
                };
                mal.ShowDialog();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        #region 手动称重布局
        private void GridRightBodyLay()
        {
            try
            {
                // Applies only for type 2 or more. Star heights of 5, 0.5, 0.6, 4 and 2 give row 0
                // about 41 percent of GridRightBody (5 of 12.1). Queue rows 4 and 5 collapse,
                // matching the four entries WorkOrderSechdule_Refresh fills in this mode.
                if (AutoScale.Business.Common.SystemClass.SysteSetting.OnLineManualScaleType >= 2)
                {
                    GridRightBody.RowDefinitions[0].Height = new GridLength(5, GridUnitType.Star);
                    GridRightBody.RowDefinitions[1].Height = new GridLength(0.5, GridUnitType.Star);
                    GridRightBody.RowDefinitions[2].Height = new GridLength(0.6, GridUnitType.Star);
                    GridRightBody.RowDefinitions[3].Height = new GridLength(4, GridUnitType.Star);
                    GridRightBody.RowDefinitions[4].Height = new GridLength(2, GridUnitType.Star);

                    G4.RowDefinitions[1].Height = new GridLength(10, GridUnitType.Star);
                    G4.RowDefinitions[2].Height = new GridLength(1.5, GridUnitType.Star);

                    GWoSchedule.RowDefinitions[4].Height = new GridLength(0, GridUnitType.Star);
                    GWoSchedule.RowDefinitions[5].Height = new GridLength(0, GridUnitType.Star);

                    // The barcode panels give way to the manual-scale info and GridMS panels.
                    vbPrintBarcode.Visibility = Visibility.Collapsed;
                    ErrorBarcodeGrid.Visibility = Visibility.Collapsed;
                    ManualScaleInfo.Visibility = Visibility.Visible;
                    GridMS.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {

                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// Reloads the queue first, then copies ss's two work-order lists into the scale grids.
        /// Both Invoke calls block until the UI thread has run them, so this method can be called
        /// from any thread.
        /// </summary>
        private void MSWorkOrderBatchChange()
        {
            try
            {
                WorkOrderSechdule_Refresh();
                WorkOrderScaleGrid.Dispatcher.Invoke(new System.Action(() =>
                {
                    try
                    {
                        // Child i shows entry i of listWorkOrderNotifys. Children past the list's
                        // length stay blank because every child is cleared first, and each child
                        // must be a ucWorkOrderBatch or the cast throws into the log.
                        for (int i = 0; i < WorkOrderScaleGrid.Children.Count; i++)
                        {
                            UserControls.ucWorkOrderBatch uc = (UserControls.ucWorkOrderBatch)WorkOrderScaleGrid.Children[i];
                            uc.WorkOrderNo = "";
                            uc.Batch = "";
                            if (ss.listWorkOrderNotifys.Count > i)
                            {
                                uc.WorkOrderNo = ss.listWorkOrderNotifys[i].WorkOrderNo;
                                uc.Batch = ss.listWorkOrderNotifys[i].Batch.ToString();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
                    }

                }));
                MSWorkOrderScaleGrid.Dispatcher.Invoke(new System.Action(() =>
                {
                    try
                    {
                        // Same position-wise fill for the manual-scale grid, from
                        // listMSWorkOrderNotifys.
                        for (int i = 0; i < MSWorkOrderScaleGrid.Children.Count; i++)
                        {
                            UserControls.ucWorkOrderBatch uc = (UserControls.ucWorkOrderBatch)MSWorkOrderScaleGrid.Children[i];
                            uc.WorkOrderNo = "";
                            uc.Batch = "";
                            if (ss.listMSWorkOrderNotifys.Count > i)
                            {
                                uc.WorkOrderNo = ss.listMSWorkOrderNotifys[i].WorkOrderNo;
                                uc.Batch = ss.listMSWorkOrderNotifys[i].Batch.ToString();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
                    }
                }));
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }
        private void MSReset(object obj)
        {
            try
            {
                // Every list is emptied and the current manual order's state disposed before
                // MSWorkOrderBatchChange runs, so both scale grids redraw blank.
                ss.listWorkOrderCompletionBarcodeModels.Clear();
                ss.listMSWorkOrderCompletionBarcodeModels.Clear();
                ss.QueueMSWorkBatchs.Clear();
                ss.listMSWorkOrderNotifys.Clear();
                ss.listWorkOrderNotifys.Clear();
                AutoScale.Business.StationUI.OnLineManual.ManualScalePCMS.CurrentWorkOrder.CurrentState.Dispose();
                MSWorkOrderBatchChange();

                // msReset runs last. With manualScalePCMS null, this call throws after the
                // clearing is done, and the exception is logged.
                manualScalePCMS.msReset();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }
        #endregion

    }
}
