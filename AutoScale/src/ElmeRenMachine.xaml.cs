/*
 * Code-behind for the main machine window. Window_Loaded copies the static system and inertia
 * settings into instance objects and builds the SwitchScale `ss` from them: ASFAB when MachineNum
 * is 1, DSFAB otherwise. It then sets that object's real-time notify objects as DataContexts and
 * builds the tank and batch grids in code, with relative binding paths such as
 * "TankNotify_NO_05.LowLevel". The work-order queue panel is reloaded from the database by
 * WorkOrderSechdule_Refresh. That method is triggered by static events, by `ss` events, by Modbus,
 * by a 15-second polling task when MES is present, and by manual-scale queue changes; it reads on
 * the calling thread and writes the controls through the dispatcher. Menu items, function buttons
 * and tank clicks are passed on to `ss`. Button and menu authority is applied in deleg1, which is
 * registered in WindowRendered before the login call.
 */
using ElmeRen.MicroScale.Business.Common.SystemManage;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;
using ElmeRen.MicroScale.Business.CustomMachine;
using ElmeRen.MicroScale.Business.CustomModel;
using ElmeRen.MicroScale.Business.PropertyUI.DProperty;
using AutoScale.Business.StationUI.OnLineManual;
using UserAuthority.BLL;
using UserAuthority.DAL;
using UserAuthority.Model;
using CustomControl;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Input;
using AutoScale.BLL;
using AutoScale.Business;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Forms;
using AutoScale.Model;
using AutoScale.UserControls;
using Common;
using System.ComponentModel;
using AutoScale.BLL.Forms;
using System.Windows.Threading;
using System.Threading.Tasks;
using TcpTxRx;
using Application = System.Windows.Application;
using Color = System.Windows.Media.Color;
using MessageBox = System.Windows.MessageBox;
using AlarmNotify = Melvirix.MicroScale.Business.PropertyUI.DProperty.AlarmNotify;
using ccTank = CustomControl.ccTank;
using RealTimeValue = AutoScale.Business.Common.SystemClass.RealTimeValue;

namespace AutoScale
{
    /// <summary>
    /// ElmeRenMachine.xaml 的交互逻辑
    /// </summary>
	public partial class ElmeRenMachine : BaseWindow
	{
		#region 属性设置
		/// <summary>
		/// Instance copy of the static SysteSetting values, built in Window_Loaded and passed to
		/// the machine constructor. The grid builders read MachineNum and EachScaleBucketNum from
		/// it. Its OperatorID is taken at load time, rewritten by deleg1 after login, and written
		/// as the operator in operation logs. It is null until Window_Loaded reaches its
		/// construction, which is why deleg1 checks it before use.
		/// </summary>
		ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass.SystemSetting opcSystemSetting;
		/// <summary>
		/// Built in Window_Loaded from the static AutoScale inertia settings and handed to the
		/// machine constructor together with opcSystemSetting. Inside this class the field name
		/// hides the static class of the same name, so the fully qualified name is needed to read
		/// the static values.
		/// </summary>
		private ElmeRen.MicroScale.Business.Common.SystemManage.InertiaSetting InertiaSetting;
		
		/// <summary>
		/// 静态全局属性
		/// </summary>
		ElmeRen.MicroScale.Business.CustomMachine.SwitchScale ss;
		AlarmNotify AlarmNotify;
		#endregion
		/// <summary>
		/// 构造函数
		/// </summary>
		public ElmeRenMachine()
		{
			// Only the XAML tree is created here. Named elements such as GridTWBody, GWoSchedule
			// and the WoSchedule rows exist after this call, but all machine setup waits until
			// Window_Loaded.
			InitializeComponent();
		}

		/// <summary>
		/// Set only when OnLineManualScaleType is 2 or more, MSBucket is false and MSScaleType is 0
		/// (little) or 1 (big); in every other case it stays null.
		/// </summary>
		ManualScalePCMS manualScalePCMS;
		/// <summary>
		/// Created only when Mtd.MESExist is true; its GetMessage handler reloads the queue panel
		/// whenever a SendWorkOrder message arrives.
		/// </summary>
		DR dr;
		/// <summary>
		/// 窗口加载完成
		/// </summary>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// A throw on any setup step is logged with GoOn and skips every later step. For
			// example, a bad MachineType string leaves `ss` null, and then every handler guarded
			// by `ss != null` does nothing.
			try
			{
				// Preset colours for the six queue rows: two Finished, one Running and three
				// Waiting. WorkOrderSechdule_Refresh later overwrites TbColor, but only for rows
				// that get data whose OrderState is 1, 2 or 3.
				ErrorMsg.FontColor = AutoScale.UserControls.uc.CellFontColor.Red;
				WoSchedule1.TbColor = AutoScale.UserControls.uc.WoScheduleColor.Finished;
				WoSchedule2.TbColor = AutoScale.UserControls.uc.WoScheduleColor.Finished;
				WoSchedule3.TbColor = AutoScale.UserControls.uc.WoScheduleColor.Running;
				WoSchedule4.TbColor = AutoScale.UserControls.uc.WoScheduleColor.Waiting;
				WoSchedule5.TbColor = AutoScale.UserControls.uc.WoScheduleColor.Waiting;
				WoSchedule6.TbColor = AutoScale.UserControls.uc.WoScheduleColor.Waiting;
				// Only the last queue row gets the DownSide style, so the bottom edge of the list
				// is drawn differently from the rows above it.
				WoSchedule6.TbStyle = AutoScale.UserControls.uc.UserControlStyles.DownSide;
				// Shows the machine number with a hash prefix; MachineID 3 is displayed as "#3".
				LineNo.Text = "#"+Mtd.MachineID;
				// Clock task. It loops forever on a thread-pool thread and, once a second, uses
				// the synchronous Dispatcher.Invoke to write the date and time on the UI thread.
				// Thread-pool threads are background threads, so this loop does not keep the
				// process alive after Shutdown.
				Task task1=new Task(()=>
				{
					while (true)
					{
						GridTime.Dispatcher.Invoke(new Action(() => {
							DateTime thisTime = DateTime.Now;
							EquipDate.Text = thisTime.ToString("yyyy/MM/dd");
							EquipTime.Text = thisTime.ToString("HH:mm:ss");
						}));
						// The wait starts after the UI update has finished, so each tick is one
						// second plus the dispatch time, and a displayed second can occasionally
						// be skipped.
						System.Threading.Thread.Sleep(1000);
					}
				});
				// Task is created cold and started explicitly; without Start the clock would never
				// run.
				task1.Start();
				
				//工单调整更新命令
				B_MainForm.RefreshWorkOrder += delegate()
				{
					// Static event raised by B_MainForm. The anonymous delegate keeps this window
					// referenced by that static event for the life of the process.
					WorkOrderSechdule_Refresh();
				};
				//工单批次更新命令
				B_MainForm.UpdateWorkOrderBatch += delegate(string WorkOderNo, int Batch)
				{
					// Batch updates go to the two-argument overload, which passes true as the
					// third argument of ss.UpdateWorkOrderBatch, unlike the WO_Switch path, which
					// passes false.
					WorkOrderSechdule_Refresh(WorkOderNo,Batch);
				};
				// First queue load runs off the UI thread so the window can finish loading during
				// the database read. When the connection flag is false, only the error box is
				// shown, through the application dispatcher because this is a worker thread.
				Task task2=new Task(()=>{
					if (!Mtd.DatabaseConnectionOK) {
						Application.Current.Dispatcher.Invoke(new Action(()=>{
							new WMsgBox("ERROR","Database connection failure").ShowDialog();
						}));
					}else WorkOrderSechdule_Refresh();
				});
				// Runs concurrently with the rest of Window_Loaded; `ss` may still be null when it
				// starts, and the refresh itself does not use `ss`.
				task2.Start();

				// MES polling only exists when an MES is configured. Both the TCP message handler
				// and the timer loop feed the same refresh method.
				if (Mtd.MESExist) {
					dr=new DR();
					// Only the SendWorkOrder message type triggers a reload; every other message
					// type is ignored here.
					dr.GetMessage+=delegate(TcpTxRx.Function.MessageType mt) {
						if (mt==TcpTxRx.Function.MessageType.SendWorkOrder) WorkOrderSechdule_Refresh();
					};
					Task task3=new Task(()=>{
						while(true){
							// The sleep comes before the refresh, so the first poll happens 15
							// seconds after load and then about every 15 seconds plus the refresh
							// time.
							System.Threading.Thread.Sleep(15000);
							WorkOrderSechdule_Refresh();
						}
					});
					task3.Start();
				}
				
				try {
					if (Mtd.UseModbusInterface) {
						// A custom Modbus function code can ask for a queue reload. This has its
						// own try so that a Modbus failure only shows a message box and does not
						// stop the rest of setup.
						ModbusServer.CustomFunCodeRefreshWOEvent+=new AutoScale.Business.ModbusServer.CustomFunCodeRefreshWOArgs(WorkOrderSechdule_Refresh);
					}
				} catch (Exception ex) {
					System.Windows.MessageBox.Show(ex.Message);
				}
				// int.Parse throws on a null or non-numeric MachineType; the outer catch then logs
				// it and the rest of setup does not run.
				int SysMachineType=int.Parse(SysteSetting.MachineType);
				#region 系统属性
                // Snapshot of the static settings. Later changes to SysteSetting are not seen by
                // this object, except OperatorID, which deleg1 rewrites after each login.
                opcSystemSetting = new ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass.SystemSetting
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
                    SmartMode = SysteSetting.SmartMode,
                    BeltValve = SysteSetting.BeltValve
                };

                // The assignment target is the instance field; every right-hand value is read from
                // the static class through its full name.
                InertiaSetting = new ElmeRen.MicroScale.Business.Common.SystemManage.InertiaSetting()
                {
                    FirstAngle = AutoScale.Business.Common.SystemClass.InertiaSetting.FirstAngle,
                    SecondAngle = AutoScale.Business.Common.SystemClass.InertiaSetting.SecondAngle,
                    ThirdAngle = AutoScale.Business.Common.SystemClass.InertiaSetting.ThirdAngle,
                    BeltValve = AutoScale.Business.Common.SystemClass.InertiaSetting.BeltValve,
                    Manual = AutoScale.Business.Common.SystemClass.InertiaSetting.Manual
                };
				#region 系统业务逻辑初始化
				// Single-machine layout. Rows 1, 2, 5 and 6 of GridTWBody are collapsed to zero
				// star height to hide the second-machine area. The indexing needs at least seven
				// row definitions in the XAML, or an ArgumentOutOfRangeException ends setup here.
				if(SysteSetting.MachineNum==1){
					GridTWBody.RowDefinitions[1].Height=new GridLength(0,GridUnitType.Star);
					GridTWBody.RowDefinitions[2].Height=new GridLength(0,GridUnitType.Star);
					GridTWBody.RowDefinitions[5].Height=new GridLength(0,GridUnitType.Star);
					GridTWBody.RowDefinitions[6].Height=new GridLength(0,GridUnitType.Star);
					// ASFAB is chosen for one machine and DSFAB for any other MachineNum,
					// including 0 or negative values.
					ss = new ElmeRen.MicroScale.Business.CustomMachine.ASFAB(opcSystemSetting,InertiaSetting);
				}else{
                   ss = new ElmeRen.MicroScale.Business.CustomMachine.DSFAB(opcSystemSetting, InertiaSetting);
				}
				// Handlers are attached before any binding or grid building, so events raised by
				// `ss` during the rest of setup already reach this window.
				ss.WorkOrderBatchChange += ss_WorkOrderBatchChange;
				ss.WorkOrderChange += ss_WorkOrderChange;
				ss.FormualToChoose+=ss_FormualToChoose;
				// The license event returns a string; ss_LicenseExpiryDate supplies the
				// factory-test flag and the expiry text.
				ss.LicenseEvent += new SwitchScale.CustomActionEventArgs(ss_LicenseExpiryDate);
				#endregion
				#endregion

				#region 实时数据绑定
				// Binding sources. Both bucket grids share TanksRealTime and both batch grids
				// share WoBatchsRealTime, so the relative paths built by the grid builders below
				// resolve against these objects. An unknown path simply shows nothing instead of
				// throwing.
				this.btnRun.DataContext = ss.MachineRealTime;
				this.btnRun_2.DataContext = ss.MachineRealTime_02;
				this.Barcode.DataContext = ss.BarcodeNotify;
				this.ErrorBarcodeGrid.DataContext=ss.BarcodeNotify;
				this.GridABucketBody.DataContext = ss.TanksRealTime;
				this.GridTBucketBody.DataContext = ss.TanksRealTime;
				this.GridAWoBatchBody.DataContext = ss.WoBatchsRealTime;
				this.GridTWoBatchBody.DataContext = ss.WoBatchsRealTime;
				this.FunBtn.DataContext = ss.MachineRealTime;
				this.ErrorMsg.DataContext = ss.Alarm;
				#endregion

				// Four buckets per scale use the two-row M1 builder. Example for ScaleNum 3:
				// EBucketNo 12 and Num 6 give six columns holding tanks 1/2, 3/4 … 11/12, and the
				// batch overload gets three scale columns, each two stars wide.
				if (SysteSetting.EachScaleBucketNum == 4)
				{
					// Gives the first body row ten stars so the taller two-row bucket panel has
					// room.
					GridTWBody.RowDefinitions[0].Height = new GridLength(10, GridUnitType.Star);
					InitLoad_M1_Bucket(1, SysteSetting.ScaleNum * 4, SysteSetting.ScaleNum * 2, true, GridABucketBody);
					InitLoadWoBatch(1, SysteSetting.ScaleNum, SysteSetting.ScaleNum, 2, GridAWoBatchBody);
				}else{
					// Other bucket counts use the general builders. They read opcSystemSetting, so
					// they must run after it has been assigned above.
					InitLoadBucket();
					InitLoadWoBatch();
				}
				//人工称
				try {
					// Online manual-scale setup has its own try, so a failure here is logged and
					// does not stop the Modbus, soft-dog and language steps that follow.
					if (SysteSetting.OnLineManualScaleType >= 2) {
						if (!Mtd.MSBucket && Mtd.MSScaleType == 0) manualScalePCMS = new ManualScalePCMS_Little( "MMicroScale01" );
						else if (!Mtd.MSBucket && Mtd.MSScaleType == 1) manualScalePCMS = new ManualScalePCMS_Big( "MMicroScale01" );

						// If neither scale-type branch above matches, manualScalePCMS stays null
						// here and only its own subscriptions are skipped.
						if (manualScalePCMS != null) {
							// Requests raised by `ss` are handled by the manual-scale object:
							// weighing parameters, work-order details and metering start.
							ss.MSWeightParamsEvent+=manualScalePCMS.GetMSWeightParams;
							ss.MSGetWorkOrderDetailEvent+=manualScalePCMS.GetWorkOrderDetail;
							ss.MSStartWeighingEvent += manualScalePCMS.MeteringStart;
						}
						// These two handlers belong to this window, so they are attached even when
						// manualScalePCMS is null.
						ss.MSWorkOrderBatchChangeEvent+=MSWorkOrderBatchChange;
						ss.MSResetEvent+=MSReset;
						if (manualScalePCMS != null) {
							ss.WorkOrderBarcodePrintEvent+=manualScalePCMS.BarcodePrintInfo;
							// Reverse direction: batch-complete and print-complete events from the
							// manual scale are passed back into `ss`.
							manualScalePCMS.BatchComppleteEvent += ss.doMSScaleBatchComplete;
							manualScalePCMS.PrintCompleteBarcodeEvent+=ss.doPrintCompleteBarcode;
						}
						// Static queue-change event of ManualScalePCMS. It reloads the same queue
						// panel, which in this layout shows four rows instead of six.
						ManualScalePCMS.QueueChange+=WorkOrderSechdule_Refresh;
						// The info panel binds to the static current-state object; MSReset
						// disposes that object's state and leaves the binding in place.
						this.ManualScaleInfo.DataContext = ManualScalePCMS.CurrentWorkOrder.CurrentState;
						// Changes the right-hand layout for the manual scale; it checks the same
						// type condition itself.
						GridRightBodyLay();
					}
				} catch (Exception ex) {
					Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.GoOn);
				}
				try {
					if (Mtd.UseModbusInterface) {
						ModbusServer.CustomFunCodeRefreshWOEvent+=new AutoScale.Business.ModbusServer.CustomFunCodeRefreshWOArgs(WorkOrderSechdule_Refresh);
					}
				} catch (Exception ex) {
					System.Windows.MessageBox.Show(ex.Message);
				}
				// Soft-dog status uses a static notify object, independent of `ss`.
				this.SoftDogState.DataContext = RealTimeSoftDogValue.RealTimeSoftDogNotify;
				// Language is applied last because UpdateFontSize reads Children[0] of each grid,
				// which are the title controls the builders add first.
				OnChangeLanguage(Mtd.Language);
			}
			catch (Exception ex)
			{
				// Any exception in the steps above ends setup early; the window still shows, with
				// whatever was built up to that point.
				Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.GoOn);
			}
		}
		/// <summary>
		/// PLC切换批次改变
		/// </summary>
		/// <param name="workOrderNo"></param>
		/// <param name="Batch"></param>
		void ss_WorkOrderBatchChange(string workOrderNo, int Batch)
		{
            // The same work order and batch are written into four static holders so that each of
            // them reads the current values. The Reset paths in this file clear only the
            // RealTimeValue holder.
            RealTimeValue.CurrentWorkOrderNo = workOrderNo;
            RealTimeValue.CurrentBatch = Batch;

			RealTimeValueMS.CurrentWorkOrderNo = workOrderNo;
			RealTimeValueMS.CurrentBatch = Batch;

            Business.Common.SystemClass.SRealTimeValue.CurrentWorkOrderNo = workOrderNo;
            Business.Common.SystemClass.SRealTimeValue.CurrentBatch = Batch;

            RealTimeValue_2412MS.CurrentWorkOrderNo = workOrderNo;
            RealTimeValue_2412MS.CurrentBatch = Batch;
		}
		
		/// <summary>
		/// Opens the manual formula chooser modally. When a formula is chosen, the callback builds
		/// a FormulaDetailModel from it and passes it to ss.ONS_ManualFormulaWrite.
		/// </summary>
		void ss_FormualToChoose(object obj) {
			try {
				frm_ManualChooseFormula frmmcf=new frm_ManualChooseFormula();
				frmmcf.FormulaChoosed+=delegate(FormulaEntryParamModel fe) {
					FormulaDetailModel wip_Formula = new FormulaDetailModel();
					
					wip_Formula.ID=fe.ParamID;
					wip_Formula.FormulaNo = fe.FormulaCode;
					wip_Formula.BucketNo = fe.BucketNo;
					// ConduitNo is given the same value as BucketNo; there is no separate conduit
					// field in the chosen entry.
					wip_Formula.ConduitNo = fe.BucketNo;
					wip_Formula.MaterialNo = fe.MaterialNo;
					wip_Formula.SetValue = fe.MaterialWeight;

					wip_Formula.Speed1 = fe.Speed1;
					wip_Formula.Speed2 = fe.Speed2;
					wip_Formula.Speed3 = fe.Speed3;
					wip_Formula.Inch = fe.Inching;
					wip_Formula.Drop = fe.DropDiff;
					wip_Formula.Tolerance = fe.Tolerance;
					
					// Serial number from the last two characters of BucketNo, e.g. "T05" becomes
					// "05", then 5. Null or empty gives 0. A one-character BucketNo makes
					// Substring throw, and a non-numeric tail makes decimal.Parse throw, so no
					// formula is written.
					wip_Formula.ConduitSerialNo = int.Parse(string.IsNullOrEmpty(wip_Formula.BucketNo)? "0":Math.Ceiling(decimal.Parse(wip_Formula.BucketNo.Substring(wip_Formula.BucketNo.Length-2))).ToString());

					// The dialog can outlive a failed setup, so `ss` is checked again at the
					// moment of writing.
					if (ss != null) {
						ss.ONS_ManualFormulaWrite(wip_Formula);
					}
				};
				frmmcf.ShowDialog();
			} catch (Exception ex) {
				Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.GoOn);
			}
		}

		/// <summary>
		/// PLC切换工单改变
		/// </summary>
		/// <param name="workOrderNo"></param>
		void ss_WorkOrderChange(string workOrderNo)
		{
			// The changed order number is not used; the whole queue is reloaded from the database.
			WorkOrderSechdule_Refresh();
		}

		/// <summary>
		/// 授权到期日期
		/// </summary>
		string ss_LicenseExpiryDate(object obj)
		{
			try
			{
				EncryptDogMtd EncryptDogMtd = new EncryptDogMtd();
				// Result is a "Y " or "N " prefix for the factory-test flag followed by the expiry
				// text. Any failure while reading the dog returns an empty string.
				return (EncryptDogMtd.GetFactoryTest() ? "Y " : "N ") + EncryptDogMtd.GetExpiryDate();
			}
			catch
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// 授权验证
		/// </summary>
		bool ct_LicenseEvent()
		{
			try
			{
				EncryptDogMtd en = new EncryptDogMtd();
				// Runs the dog check first, then reads the state it leaves behind; any exception
				// counts as not licensed, which stops Run from starting.
				en.WORunEncryptDogCheck();
				return en.EncryptDogState;
			}
			catch
			{
				return false;
			}
		}


		/// <summary>
		/// 开始、暂停、重启等运行按钮
		/// </summary>
		private void ccSRun_ccClick(SRunEnum sRun)
		{
			try
			{
				// Action follows the state reported by the run button. Every branch checks `ss`,
				// so the button does nothing when setup failed.
				switch (sRun)
				{
					case SRunEnum.Run:
						if (ss != null)
						{
							// rEnable works as a latch: it is cleared before the start attempt so
							// repeated clicks are ignored. It is set back here only when
							// ONSystemRun returns false. When the license check fails it stays
							// false until btnRun_ccRunStateChange sets it to true.
							if (ss.MachineRealTime.rEnable)
							{
								ss.MachineRealTime.rEnable = false;
								if (ct_LicenseEvent())
								{
                                	// Program被异常关闭而在计量中时，点击运行按钮，Program不能正常启动
									bool blnRun = ss.ONSystemRun();
									if (!blnRun)
									{
									   ss.MachineRealTime.rEnable = true;
									}
								}
							}
						}
						break;

					// Manual and Normal both open the manual screen through ONShowManual.
					case SRunEnum.Manual:
						if (ss != null)
						{
							ss.ONShowManual();
						}
						break;

					case SRunEnum.Reset:
						if (ss != null)
						{
                            // The current order in RealTimeValue is cleared before the restart;
                            // the other three static holders keep their last values.
                            Business.Common.SystemClass.RealTimeValue.CurrentWorkOrderNo = "";
                            Business.Common.SystemClass.RealTimeValue.CurrentBatch = 0;
							ss.OnS_SystemRestart();
						}
						break;
					case SRunEnum.Pause:
						if (ss != null)
						{
							// Pause passes true and continues passes false to the same ONS_Pause
							// method.
							ss.ONS_Pause(true);
						}
						break;
					case SRunEnum.continues:
						if (ss != null)
						{
							ss.ONS_Pause(false);
						}
						break;
					case SRunEnum.Normal:
						if (ss != null)
						{
							ss.ONShowManual();
						}
						break;
				}
				
			}
			catch (Exception ex)
			{
				// The full exception text, including the stack, is shown to the operator instead
				// of being logged.
				System.Windows.MessageBox.Show(ex.ToString());
			}
		}
		private void btnRun_ccRunStateChange(SRunEnum sRun)
		{
			if (ss != null)
			{
				// Re-arms the latch cleared by the Run branch whenever the button reports a state
				// change.
				ss.MachineRealTime.rEnable = true;
			}
		}

		/// <summary>
		/// 工单更新
		/// </summary>
		void WorkOrderSechdule_Refresh(string WorkOrderNo, int Batch)
		{
			if(ss!=null){
				// Third argument true; WO_Ending passes true as well, while WO_Switch passes
				// false.
				ss.UpdateWorkOrderBatch(WorkOrderNo, Batch,true);
			}
		}

		/// <summary>
		/// 工单队列Refresh
		/// </summary>
		void WorkOrderSechdule_Refresh()
		{
			// Callers include the UI thread, the load and MES tasks, the TCP and Modbus handlers
			// and the static events, so the database read runs on whatever thread calls. Only the
			// control updates are marshalled to the UI thread.
			try
			{
				// The connection flag is checked on every refresh. Each failed call shows a modal
				// error through the dispatcher, so with MES polling one may appear about every 15
				// seconds.
				if (!Mtd.DatabaseConnectionOK) {
					Application.Current.Dispatcher.Invoke(new Action(()=>{
						new WMsgBox("ERROR","Database connection failure").ShowDialog();
					}));
					return ;
				}
				
				B_MainForm b = new B_MainForm();
				System.Data.DataTable dt = b.GetWorkOrderList();
				
				// Visible row count: 4 when the manual-scale layout is active (GridRightBodyLay
				// collapses rows 4 and 5), otherwise 6. k is the smaller of that and the row
				// count, e.g. 9 orders with 6 slots gives 6, and 2 orders gives 2.
				int itemp=SysteSetting.OnLineManualScaleType >= 2? 4:6;
				int k = dt.Rows.Count > itemp ? itemp : dt.Rows.Count;
				
				// Invoke is synchronous: the calling thread waits until the controls are updated.
				// When called on the UI thread it runs inline.
				GWoSchedule.Dispatcher.Invoke(new Action(delegate() {
					try {
						int i = 0;
						ucWoSchedule woSchedule;
						//初始化工单队列内容
						for (; i < GWoSchedule.Children.Count; i++)
						{
							// Cast assumes every child of GWoSchedule is a ucWoSchedule; any other
							// child throws, which is logged and ends the update.
							woSchedule = (ucWoSchedule)GWoSchedule.Children[i];
							woSchedule.C0Text = string.Empty;
							woSchedule.C1Text = string.Empty;
							woSchedule.C2Text = string.Empty;
							woSchedule.C3Text = string.Empty;

							woSchedule.BindData();
						}
						
						int Max = 0;
						i = 0;
						//前6条工单队列显示
						for (; i < k; i++)
						{
							woSchedule = (ucWoSchedule)GWoSchedule.Children[i];
							// Position column is 1-based, so the first order shows "1".
							woSchedule.C0Text = (i + 1).ToString();
							woSchedule.C1Text = dt.Rows[i]["WorkOrderNo"].ToString();
							woSchedule.C2Text = dt.Rows[i]["BatchNum"].ToString();
							// ShowFormulaName picks which column is shown: FormulaName when true,
							// FormulaCode otherwise.
							woSchedule.C3Text = Mtd.ShowFormulaName?dt.Rows[i]["FormulaName"].ToString():dt.Rows[i]["FormulaCode"].ToString();
							// Order number and formula are padded to the same width, e.g.
							// "WO12345" (7) and "F1" (2) give "F1" padded to seven characters. The
							// batch column is not padded.
							Max =woSchedule.C1Text.Length>woSchedule.C3Text.Length? woSchedule.C1Text.Length:woSchedule.C3Text.Length;
							woSchedule.C1Text=woSchedule.C1Text.PadRight(Max,' ');
							woSchedule.C3Text=woSchedule.C3Text.PadRight(Max,' ');
							
							// OrderState 3 is Finished, 2 Running and 1 Waiting. Any other value
							// keeps the colour the slot already had from a preset or an earlier
							// refresh.
							switch (dt.Rows[i]["OrderState"].ToString())
							{
								case "3":
									woSchedule.TbColor = AutoScale.UserControls.uc.WoScheduleColor.Finished;
									break;
								case "2":
									woSchedule.TbColor = AutoScale.UserControls.uc.WoScheduleColor.Running;
									break;
								case "1":
									woSchedule.TbColor = AutoScale.UserControls.uc.WoScheduleColor.Waiting;
									break;
							}
							// Setting the text properties alone is not enough; BindData pushes
							// them into the displayed row.
							woSchedule.BindData();
						}
					}
					catch (Exception ex)
					{
						Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.OnlyWrite);
					}
				}));
			}
			catch (Exception ex)
			{
				Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.OnlyWrite);
			}
		}

		/// <summary>
		/// 菜单栏点击
		/// </summary>
		/// <param name="MenuCode"></param>
		private void Menu1_AfterMenuClick(string MenuCode)
		{
			// Dispatch on menu code; every code except UserLogin needs a constructed `ss`, and
			// unknown codes are ignored.
			switch (MenuCode)
			{
                case "MaterialAndBucket":
                    if (ss != null)
                    {
                        ss.GetMaterialTank();
                    }
                    break;

				case "FactoryParaConf":
					if (ss != null)
					{
						// The config screens get the current language and the word-code groups
						// loaded from the device XML.
						ss.ONS_ShowFactoryConfig(UserAuthority.Common.Mtd.Language, AutoScale.Business.Common.SystemClass.LoadDeviceXml.listWordCodeGroupModels);
					}
					break;
                case "BucketStock":
                    if (ss != null)
                    {
                        ss.GetMaterialStock(false);
                    }
                    break;
				case "UserLogin":
					// Only refreshes the function-button state; no `ss` call is involved.
					FunBtn.SetButtonStatus();
					break;
				case "SystemConfig":
					if (ss != null)
					{
						ss.ONS_ShowSystemConfig(UserAuthority.Common.Mtd.Language, AutoScale.Business.Common.SystemClass.LoadDeviceXml.listWordCodeGroupModels);
					}
					break;
				case "WindowsShutDown":
					if(ss!=null)
					{
						// b is true only when the machine is not Ready, not measuring and not
						// paused. For example, Ready=false, Measurement=false, Pause=true gives
						// false and the warning.
						bool b = false;
						if (ss.MachineRealTime.Ready || ss.MachineRealTime.Measurement)
						{
							b = false;
						}
						else
						{
							b = !ss.MachineRealTime.Pause;
						}
						
						if (!b)
						{
							MessageBox.Show(Application.Current.FindResource("A0050").ToString());
							return;
						}
						
						// Log-off happens only after the Yes/No confirmation; any other answer
						// leaves the session as it is.
						MessageBoxResult thisMessageBoxResult=MessageBox.Show(Application.Current.FindResource("A0046").ToString()+"?", Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question);
						
						if (thisMessageBoxResult == MessageBoxResult.Yes)
						{
							Mtd.DoExitWindows(Mtd.ExitWindows.LogOff);
						}
					}
						
					break;
				case "Monitorflow":
					if (ss != null)
					{
						// Opened non-modally, so several flow windows can be open at once, all
						// bound to the same live objects.
						TankFlow tf = new TankFlow(ss.TanksRealTime);
						tf.TankRealTime.DataContext = ss.TanksRealTime;
						tf.TankRealTimeTitle.DataContext = ss.TanksRealTime;
						tf.MachinePowerGrid.DataContext = ss.MachineRealTime;
						tf.Show();
					}
					break;
			}
		}
		/// <summary>
		/// 菜单栏语言改变
		/// </summary>
		/// <param name="MenuCode"></param>
		private void Menu1_ChangeLang(string MenuCode)
		{
		}

		/// <summary>
		/// 系统复位
		/// </summary>
		private void FunBtn_ClickReset()
		{
			try
			{
				// Asks for confirmation first; any answer other than Yes returns without touching
				// the machine or the current order.
				MessageBoxResult thisMessageBoxResult = MessageBox.Show(Application.Current.FindResource("A0048").ToString()+"?", Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question);
				if (thisMessageBoxResult == MessageBoxResult.Yes)
				{

					if (ss != null)
					{
						#region Might Run and Reset

						// Every run state except Normal leads to OnS_SystemRestart; Normal leaves
						// the machine as it is.
						switch (this.btnRun.RunState)
						{
							case SRunEnum.Run:   //PC Force Run
							case SRunEnum.Manual:   //PLC Run by manaual
							case SRunEnum.Reset:
							case SRunEnum.Pause:  //PC Force Pause
							case SRunEnum.continues://PC Force running
								ss.OnS_SystemRestart();
								break;
							case SRunEnum.Normal:
								break;
						}
						#endregion
					}
					
                    // Cleared after the switch and outside the `ss` check, so the current order is
                    // reset even when `ss` is null.
                    Business.Common.SystemClass.RealTimeValue.CurrentWorkOrderNo = "";
                    Business.Common.SystemClass.RealTimeValue.CurrentBatch = 0;
				}
				else
				{
					return;
				}
			}
			catch (Exception ex)
			{
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.OnlyWrite);
			}
		}
		/// <summary>
		/// 自动手动模式
		/// </summary>
		private void FunBtn_AutoManualMode()
		{
			if (ss != null)
			{
				// Run switches to manual (false) and Manual switches to auto (true). Pause, Reset,
				// continues and Normal do nothing.
				switch (btnRun.RunState)
				{
					#region 系统正常运行中
					case SRunEnum.Run:
						// On CE builds the current user has to pass B_Api.Login again, and the
						// mode changes only if result comes back true; otherwise the switch
						// happens without asking.
						if(Common.Mtd.IsCE){
							bool result = false;
							UserAuthority.BLL.B_Api Api = new UserAuthority.BLL.B_Api();
							Api.Login(UserAuthority.Common.Mtd.UserName, ref result);
							if(result) ss.ONS_SystemAM(false);
						} else ss.ONS_SystemAM(false);
						break;
					case SRunEnum.Manual:
						if(Common.Mtd.IsCE){
							bool result = false;
							UserAuthority.BLL.B_Api Api = new UserAuthority.BLL.B_Api();
							Api.Login(UserAuthority.Common.Mtd.UserName, ref result);
							if(result) ss.ONS_SystemAM(true);
						} else ss.ONS_SystemAM(true);
						break;
					#endregion
					#region 系统停止中
					case SRunEnum.Pause://RunState==SRunEnumc.Pause  表示系统已经启动，目前是暂停状态
						break;
					#endregion
					#region 系统未启动
					case SRunEnum.Reset:
						break;
					#endregion
					case SRunEnum.continues:
					case SRunEnum.Normal:
						break;
				}
			}
		}
		/// <summary>
		/// 功能按钮事件
		/// </summary>
		/// <param name="obj"></param>
		private void FunBtn_FuntionButtonClick(object obj)
		{
			try
			{
				string sWorkOrderNo = string.Empty;
				int iBatch = 0;
				
				// The command text is obj.ToString(); a null obj throws here and is caught and
				// logged. Unknown commands do nothing.
				switch (obj.ToString())
				{
					case "WO_Switch":
						B_MainForm b = new B_MainForm();
						// Jumping the queue is refused before any other check when B_MainForm says
						// it is not allowed.
						if (!b.CanJumpOrderQueue())
						{
							new WMsgBox("ALARM",Application.Current.FindResource("A0044").ToString()).ShowDialog();
							return;
						}
						// Order and batch come from the running order in `ss`; an empty order
						// number stops the action with an alarm box.
						sWorkOrderNo = ss.CurrentWorkOrder.WorkOrderNo;
						iBatch = ss.CurrentWorkOrder.CurrentBatch;
						if (string.IsNullOrEmpty(sWorkOrderNo))
						{
							new WMsgBox("ALARM",Application.Current.FindResource("A0045").ToString()).ShowDialog();
							return;
						}

						if (MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
						{
							// The batch update runs before the database jump-state update, so `ss`
							// has already moved on when the queue table is changed.
							ss.UpdateWorkOrderBatch(sWorkOrderNo, iBatch, false);
							
							//启用工单队列
							//更新为完成状态
							b.UpdateJumpState(sWorkOrderNo);
							// One header log entry (operator, form code, operation code, time)
							// plus two detail entries, each holding a field code and its new
							// value: the order number and the batch.
							List<OperationLog> oFinishNo = new List<OperationLog>();
							OperationLog oLog = new OperationLog();
							oLog.Operator = opcSystemSetting.OperatorID;
							oLog.OperatingForm = "W1192";
							oLog.OperatingType = "W1077";  //完成不生产
							oLog.OperatingTime = DateTime.Now;
							OperationLog ogFinish = new OperationLog();
							ogFinish.Field = "W0084";
							ogFinish.NewValue = sWorkOrderNo;
							oFinishNo.Add(ogFinish);
							ogFinish = new OperationLog();
							ogFinish.Field = "W0101";
							ogFinish.NewValue = iBatch.ToString();
							oFinishNo.Add(ogFinish);
							B_OperationLog ol = new B_OperationLog();
							ol.AddOperationLogs(oFinishNo, oLog);
							new WMsgBox("Message",Application.Current.FindResource("A0047").ToString()).ShowDialog();
						}

						break;
					case "WO_Ending":
						// Ending uses the same source and the same empty check as the switch, but
						// without the queue-jump permission check.
						sWorkOrderNo = ss.CurrentWorkOrder.WorkOrderNo;
						iBatch = ss.CurrentWorkOrder.CurrentBatch;
						if (string.IsNullOrEmpty(sWorkOrderNo))
						{
							new WMsgBox("ALARM",Application.Current.FindResource("A0045").ToString()).ShowDialog();
							return;
						}
						if (MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
						{
							AutoScale.Model.WorkOrderModel order = new AutoScale.Model.WorkOrderModel();
							order.WorkOrderNo = sWorkOrderNo;
							// The current batch is stored as the order's target batch count, e.g.
							// an order running batch 3 gets TargetBatchNum 3 before the batch
							// update is sent to `ss`.
							order.TargetBatchNum = iBatch;
							B_WorkOrder worker = new B_WorkOrder();
							worker.UpdateWorkOrder(order);
							ss.UpdateWorkOrderBatch(sWorkOrderNo, iBatch,true);
							// Static refresh of the order list after the database update, so other
							// screens listening to B_MainForm see the changed target.
							B_MainForm.RefreshWorkOrderList();
							List<OperationLog> oEndNo = new List<OperationLog>();
							OperationLog oEndLog = new OperationLog();
							oEndLog.Operator = opcSystemSetting.OperatorID;
							oEndLog.OperatingForm = "W1192";
							oEndLog.OperatingType = "W1078";
							oEndLog.OperatingTime = DateTime.Now;
							OperationLog ogEnd = new OperationLog();
							ogEnd.Field = "W0084";
							ogEnd.NewValue = sWorkOrderNo;
							oEndNo.Add(ogEnd);
							ogEnd = new OperationLog();
							ogEnd.Field = "W0101";
							// The old value is read from `ss` after UpdateWorkOrderBatch has run,
							// so it records whatever batch `ss` holds at that moment.
							ogEnd.OldValve = ss.CurrentWorkOrder.Batch.ToString();
							ogEnd.NewValue = iBatch.ToString();
							oEndNo.Add(ogEnd);
							new B_OperationLog().AddOperationLogs(oEndNo, oEndLog);
							new WMsgBox("Message",Application.Current.FindResource("A0047").ToString()).ShowDialog();
						}
						break;

				}

			}
			catch (Exception ex)
			{
				Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.GoOn);
			}
		}

		/// <summary>
		/// 窗口关闭
		/// </summary>
		private void Window_Unloaded(object sender, RoutedEventArgs e)
		{
			// Unloading this window shuts down the whole application, which also ends the clock
			// and polling loops.
			System.Windows.Application.Current.Shutdown();
		}

		/// <summary>
		/// 窗口关闭事件
		/// </summary>
		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if (ss != null)
				{
					// Closing is refused while the machine is Ready, measuring or paused;
					// otherwise the user must confirm. With `ss` null there are no checks, and an
					// exception leaves Cancel unset, so the window closes.
					if (ss.MachineRealTime.Ready || ss.MachineRealTime.Measurement||ss.MachineRealTime.Pause)
					{
						MessageBox.Show(Application.Current.FindResource("A0050").ToString());
						e.Cancel = true;
						return ;
					}

					MessageBoxResult thisMessageBoxResult = MessageBox.Show(Application.Current.FindResource("A0051").ToString()+"?", Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question);
					if (thisMessageBoxResult != MessageBoxResult.Yes)
					{
						e.Cancel = true;
						return;
					}
				}
			}
			catch (Exception ex)
			{
				Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.GoOn);
			}
		}


        private void ccTank_ccClick(string BucketNO,string WorkOrderNo,object obj)
        {
			try {
				// Only non-smart mode edits work-order parameters; ccTank_ccTypeClick does the
				// reverse check, so exactly one of the two handlers acts on a tank click.
				if( SysteSetting.SmartMode )
					return;
				
	            if (string.IsNullOrWhiteSpace(BucketNO)) return;
	            // Blank values return quietly; a non-blank, non-numeric number makes int.Parse
	            // throw, which is caught and logged.
	            int BucketNo = int.Parse(BucketNO);
	            if (string.IsNullOrWhiteSpace(WorkOrderNo)) return;
	            if (ss == null) return;
	            frm_ModifyParameter frm = new frm_ModifyParameter(WorkOrderNo, BucketNo);
	            // After the dialog saves, `ss` reloads the parameters of that work order so the
	            // running machine uses the edited values.
	            frm.FinishUpdate += delegate()
	            {
	                ss.UpdateWorkOrderParameter(WorkOrderNo);
	            };
	            frm.ShowDialog();
			} catch (Exception ex) {
				Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.GoOn);
			}
        }

        private void ccTank_ccTypeClick(string BucketNO, string WorkOrderNo, object obj)
        {
			try {
				// Smart mode only: edits the motor and speed parameters of the clicked tank
				// instead of work-order parameters.
				if( !SysteSetting.SmartMode )
					return;
				
				if(string.IsNullOrWhiteSpace(BucketNO))
					return ;
				
				// The tank is found by property name through reflection, e.g. BucketNO "7" gives
				// "TankNotify_NO_07". When no property of that name exists, nothing opens.
				int iNo=int.Parse(BucketNO);
				
				Type tCtl=ss.TanksRealTime.GetType();
				
				var propertiesArray=tCtl.GetProperties();
				
				var propertyFirst=propertiesArray.FirstOrDefault(x=>x.Name==
			                                                 string.Format("TankNotify_NO_{0:00}",iNo));
				
				if(propertyFirst!=null)
				{
					object objActivedProp = propertyFirst.GetValue(ss.TanksRealTime, null);
	                 // Direct cast; the property must be a TankNotify or an InvalidCastException
	                 // is thrown and logged.
	                 TankNotify BucketItem = (TankNotify)objActivedProp;

					// Values are copied into a new model, so the editor works on a copy and the
					// tank only changes when RefreshParams comes back.
					frm_MachineVATFrequencyparametersEdit frmmvfe=new frm_MachineVATFrequencyparametersEdit(new MachineVATParametersModel()
                                                                                                            {
		                                                                                                        ChannelNo=BucketItem.ChannelNo,
		                                                                                                        BigMotorRPM=BucketItem.BigMotorRPM,
		                                                                                                        BigMotorHighFreouency=BucketItem.BigMotorHighFreouency,
		                                                                                                        BigMotorLowFreouency=BucketItem.BigMotorLowFreouency,
		                                                                                                        BigMotorReductionRatio=BucketItem.BigMotorReductionRatio,
		                                                                                                        SmallMotorRPM=BucketItem.SmallMotorRPM,
		                                                                                                        SmallMotorFreouency=BucketItem.SmallMotorFreouency,
		                                                                                                        SmallMotorReductionRatio=BucketItem.SmallMotorReductionRatio,
		                                                                                                        FirstSpeed=BucketItem.FirstSpeed,
		                                                                                                        SecondSpeed=BucketItem.SecondSpeed,
		                                                                                                        ThirdSpeed=BucketItem.ThirdSpeed,
		                                                                                                        InchingSpeed=BucketItem.InchingSpeed,
		                                                                                                        FirstAngle=BucketItem.FirstAngle,
		                                                                                                        SecondAngle=BucketItem.SecondAngle,
		                                                                                                        ThirdAngle=BucketItem.ThirdAngle,
		                                                                                                        SecondTime=BucketItem.SecondTime,
		                                                                                                        ThirdTime=BucketItem.ThirdTime,
		                                                                                                        InchingTime=BucketItem.InchingTime,
		                                                                                                        buckeType=BucketItem.BucketType
		                                                                                                      });
					// Save results come back through RefreshParams, which writes them onto the
					// live tank object.
					frmmvfe.RefreshParams+=frmmvfe_RefreshParams;
					frmmvfe.ShowDialog();
				}
			} catch (Exception ex) {
				Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.GoOn);
			}
        }
        void frmmvfe_RefreshParams(MachineVATParametersModel MachineVATParameter)
        {
			try {
				Type tCtl=ss.TanksRealTime.GetType();
				var propertiesArray=tCtl.GetProperties();
				// Lookup by ChannelNo with dots replaced by underscores; a ChannelNo of "NO.07"
				// would give "TankNotify_NO_07", the same name ccTank_ccTypeClick builds for tank
				// 7.
				var propertyFirst=propertiesArray.FirstOrDefault(x=>x.Name==string.Format("TankNotify_{0}",MachineVATParameter.ChannelNo.Replace('.', '_')));
				if(propertyFirst!=null)
				{
					object objActivedProp = propertyFirst.GetValue(ss.TanksRealTime, null);
	                 TankNotify BucketItem = (TankNotify)objActivedProp;
	                 // Written back as well: BigMotorAngle and the four inertia values, which were
	                 // not filled in when the editor was opened. ChannelNo and BucketType are not
	                 // written.
	                 BucketItem.BigMotorAngle = MachineVATParameter.BigMotorAngle;
	                BucketItem.BigMotorRPM =MachineVATParameter.BigMotorRPM;
	                BucketItem.BigMotorHighFreouency = MachineVATParameter.BigMotorHighFreouency;
	                BucketItem.BigMotorLowFreouency = MachineVATParameter.BigMotorLowFreouency;
	                BucketItem.BigMotorReductionRatio = MachineVATParameter.BigMotorReductionRatio;
	                BucketItem.SmallMotorFreouency = MachineVATParameter.SmallMotorFreouency;
	                BucketItem.SmallMotorReductionRatio = MachineVATParameter.SmallMotorReductionRatio;
	                BucketItem.SmallMotorRPM = MachineVATParameter.SmallMotorRPM;
	                BucketItem.FirstSpeed = MachineVATParameter.FirstSpeed;
	                BucketItem.SecondSpeed = MachineVATParameter.SecondSpeed;
	                BucketItem.ThirdSpeed = MachineVATParameter.ThirdSpeed;
	                BucketItem.InchingSpeed = MachineVATParameter.InchingSpeed;
	                BucketItem.FirstAngle = MachineVATParameter.FirstAngle;
	                BucketItem.SecondAngle = MachineVATParameter.SecondAngle;
	                BucketItem.ThirdAngle = MachineVATParameter.ThirdAngle;
	                BucketItem.SecondTime = MachineVATParameter.SecondTime;
	                BucketItem.ThirdTime = MachineVATParameter.ThirdTime;
	                BucketItem.InchingTime = MachineVATParameter.InchingTime;
	                BucketItem.FirstInertia = MachineVATParameter.FirstInertia;
	                BucketItem.InchingInertia = MachineVATParameter.InchingInertia;
	                BucketItem.SecondInertia = MachineVATParameter.SecondInertia;
	                BucketItem.ThirdInertia = MachineVATParameter.ThirdInertia;
				}
			} catch (Exception ex) {
				Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.GoOn);
			}
        }
        
		private void WindowRendered(object sender, EventArgs e)
		{
           try
           {
			// Skipped in the designer. Finger settings are copied first, both authority delegates
			// are registered before Login is called, and the language menu is loaded last.
			if(!DesignerProperties.GetIsInDesignMode(this))
			{
               //设置新权限时
               UserAuthority.Common.Mtd.IsUseFinger =Mtd.IsUseFinger;
               UserAuthority.Common.Mtd.IsFingerLogin = Mtd.IsFingerLogin;

               // Both the authority check and the authority init are routed to deleg1.
               UserAuthority.BLL.B_Api api = new UserAuthority.BLL.B_Api();

               //Form Authority邀请
               api.SetFormAuthCheckDelegentEvent(new D_Api.DelegEvent(deleg1));
               api.SetFormAuthInitDelegentEvent(new D_Api.DelegEvent(deleg1));

               Menu1.MenuLoad();

               api.Login();

               //Init Language
               OnMenuInitLoad();
			}
           }
           catch (Exception ex)
           {
               MessageBox.Show(ex.ToString());
           }
		}

       /// <summary>
       /// 窗体权限初始化（外部调用）
       /// </summary>
       /// <param name="p"></param>
       private void deleg1(string[] p)
       {
           try
           {
               UserAuthority.BLL.B_Api api = new UserAuthority.BLL.B_Api();
               // Authority list for menu "M037". Each function button below is enabled only when
               // the list contains an entry whose trimmed AuthNo matches exactly, including case.
               List<AuthModel> listAuth = api.GetAuthByMenuNo("M037");

               if (opcSystemSetting != null)
               {
                   // The operator name used in operation logs follows the user who is logged in
                   // now.
                   opcSystemSetting.OperatorID = UserAuthority.Common.Mtd.UserName;
               }

               //Button Authority: Reset
               bool bIsAuthority = false;
               foreach (AuthModel model in listAuth)
               {
                   if (model.AuthNo.Trim() == "Reset")
                   {
                       bIsAuthority = true;
                       break;
                   }
               }
               // Each button's IsEnabled is reset on every call, so a user without the right loses
               // the button that an earlier user had enabled.
               FunBtn.ImgReset.IsEnabled = bIsAuthority;

               //Button Authority: 'Switch
               bIsAuthority = false;
               foreach (AuthModel model in listAuth)
               {
                   if (model.AuthNo.Trim() == "Switch")
                   {
                       bIsAuthority = true;
                       break;
                   }
               }
               FunBtn.ImgChaDan.IsEnabled = bIsAuthority;

               //Button Authority: 'End
               bIsAuthority = false;
               foreach (AuthModel model in listAuth)
               {
                   if (model.AuthNo.Trim() == "Finish")
                   {
                       bIsAuthority = true;
                       break;
                   }
               }
               FunBtn.ImgEnd.IsEnabled = bIsAuthority;

               //Button Authority: 'AM
               bIsAuthority = false;
               foreach (AuthModel model in listAuth)
               {
                   if (model.AuthNo.Trim() == "AM")
                   {
                       bIsAuthority = true;
                       break;
                   }
               }
               FunBtn.ImgAM.IsEnabled = bIsAuthority;

               //Monitor Authority: Water Level
               bool bIsWatereMonitorAuth = false;
               foreach (AuthModel model in listAuth)
               {
                   if (model.AuthNo.Trim() == "WMonit")
                   {
                       bIsWatereMonitorAuth = true;
                       break;
                   }
               }

               //Monitor Authority: Flow Rate
               bool bIsFlowRateMonitorAuth = false;
               foreach (AuthModel model in listAuth)
               {
                   if (model.AuthNo.Trim() == "FMonit")
                   {
                       bIsFlowRateMonitorAuth = true;
                       break;
                   }
               }
               // The monitor flags are applied only when `ss` exists. The level flag goes to both
               // the tank and batch notify objects, the flow flag only to the tanks.
               if (ss != null)
               {
                   ss.TanksRealTime.TanksLevelNotify.ControlLevelShow = bIsWatereMonitorAuth;
                   ss.WoBatchsRealTime.WoBatchsLevelNotify.ControlLevelShow = bIsWatereMonitorAuth;
                   ss.TanksRealTime.TanksLevelNotify.FlowShow = bIsFlowRateMonitorAuth;
               }
               MenuItem menu = api.GetMenu("M005");
               if (menu != null) {
               	// When security mode is on, menu "M005" is visible only to user "sysadmin01",
               	// compared in lower case with a null user number treated as empty. When it is off,
               	// the menu is always visible.
               	menu.Visibility=Mtd.SysSecurityMode?((UserAuthority.Common.Mtd.UserNo ?? string.Empty).ToLower()!="sysadmin01"?Visibility.Collapsed:Visibility.Visible):Visibility.Visible;
               }
           }
           catch
           {
           }
       }


		/// <summary>
		/// 菜单点击
		/// </summary>
		/// <param name="pMenuNo"></param>
		/// <param name="pListAuth"></param>
		private void MenuClickEvent(string pMenuNo, List<UserAuthority.Model.AuthModel> pListAuth)
		{
			// Passes the click straight to the base window with the authority list unchanged.
			base.OnMenuClickEvent(pMenuNo, pListAuth);
		}

		/// <summary>
		/// 语言变化事件
		/// </summary>
		/// <param name="LanguageCode"></param>
		protected override void OnChangeLanguage(string LanguageCode)
		{
			// Menu text first, then the machine's texts when `ss` exists, then the title widths
			// for the new language.
			Menu1._changeLanguage(LanguageCode);
			if (ss != null)
				ss.ONL_ChangeLanguage();
			UpdateFontSize(LanguageCode);
		}
		/// <summary>
		/// 菜单点击事件
		/// </summary>
		/// <param name="MenuCode"></param>
		protected override void OnMenuAfterMenuClick(string MenuCode)
		{
			// Menu clicks routed through the base class end up in the same switch as direct menu
			// clicks.
			this.Menu1_AfterMenuClick(MenuCode);
		}
		#region 快捷键命令
		private void SomeCommandAction(object sender, ExecutedRoutedEventArgs e)
        {
            // The command is identified by its display text; only "F8" is handled, and it opens
            // the manual barcode dialog with ss.ManualQueryBarcode as the completion callback.
            string command = ((RoutedUICommand)e.Command).Text;
            switch (command)
            {
                case "F8":
				new ManualBarcode(){
					manualBarcodeComplete=new ManualBarcode.ManualBarcodeComplete(ss.ManualQueryBarcode)
				}.ShowDialog();

                    break;
            }
        }
		#endregion

		#region 简单并行机排版
		/// <summary>
		/// A/T取料桶初始化操作
		/// </summary>
		void InitLoadBucket()
		{
			try
			{
				// Column 0 is a title tank whose labels use SetResourceReference, so they are
				// resolved as dynamic resources and change when the language dictionary is
				// swapped.
				ccTank ccTankB = new ccTank();
				ccTankB.SetResourceReference(ccTank.TankNoProperty, "TankNo");
				ccTankB.SetResourceReference(ccTank.MaterialNoProperty, "MaterialCode");
				ccTankB.SetResourceReference(ccTank.MaterialStockProperty, "MaterialStorage");
				ccTankB.SetResourceReference(ccTank.BarrelTypeProperty, "Conveyor");
				ccTankB.BucketTitle = true;
				ccTankB.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
				ccTankB.OutsideThickness = new Thickness(2, 2, 0, 2);
				ccTankB.InsideCornerRadius = new CornerRadius(1.5);
				ccTankB.InsideThickness = new Thickness(2, 2, 1, 2);
				ccTankB.RowLineWidth3 = 1;
				ccTankB.RowContentWidth4 = 2;
				Grid.SetColumn(ccTankB, 0);
				Grid.SetRow(ccTankB, 0);
				GridABucketBody.Children.Add(ccTankB);
				GridABucketBody.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
				GridABucketBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
				// With two buckets per scale, a second title row is added. The two stacked borders
				// share a one-pixel seam: the upper control's bottom edge and the lower control's
				// top edge are set to 1.
				if (opcSystemSetting.EachScaleBucketNum == 2)
				{
					//背景修改
					ccTankB.OutsideThickness = new Thickness(2, 2, 0, 1);
					//Add  Second Row
					ccTankB = new ccTank();
					ccTankB.SetResourceReference(ccTank.TankNoProperty, "TankNo");
					ccTankB.SetResourceReference(ccTank.MaterialNoProperty, "MaterialCode");
					ccTankB.SetResourceReference(ccTank.MaterialStockProperty, "MaterialStorage");
					ccTankB.SetResourceReference(ccTank.BarrelTypeProperty, "Conveyor");
					ccTankB.BucketTitle = true;
					ccTankB.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
					ccTankB.OutsideThickness = new Thickness(2, 1, 0, 2);
					ccTankB.InsideCornerRadius = new CornerRadius(1.5);
					ccTankB.InsideThickness = new Thickness(2, 2, 1, 2);
					ccTankB.RowLineWidth3 = 1;
					ccTankB.RowContentWidth4 = 2;
					Grid.SetColumn(ccTankB, 0);
					Grid.SetRow(ccTankB, 1);
					GridABucketBody.Children.Add(ccTankB);
					GridABucketBody.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });

					// Taller first body row for the two-row layout, as in the four-bucket case.
					GridTWBody.RowDefinitions[0].Height = new GridLength(10, GridUnitType.Star);
				}

				#region M2
				// Second machine gets its own title tank in the group grid, drawn with yellow and
				// blue brushes to set it apart.
				if (opcSystemSetting.MachineNum > 1)
				{
					ccTankB = new ccTank();
					ccTankB.SetResourceReference(ccTank.TankNoProperty, "TankNo");
					ccTankB.SetResourceReference(ccTank.MaterialNoProperty, "MaterialCode");
					ccTankB.SetResourceReference(ccTank.MaterialStockProperty, "MaterialStorage");
					ccTankB.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
					ccTankB.OutsideThickness = new Thickness(2, 2, 0, 2);
					ccTankB.InsideCornerRadius = new CornerRadius(1.5);
					ccTankB.InsideThickness = new Thickness(2, 2, 1, 2);
					ccTankB.OutsideBrush = new SolidColorBrush(Colors.Yellow);
					ccTankB.InsideBrush = new SolidColorBrush(Colors.Blue);
					Grid.SetColumn(ccTankB, 0);
					Grid.SetRow(ccTankB, 0);
					GridTBucketBody.Children.Add(ccTankB);
					GridTBucketBody.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
					GridTBucketBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
					if (opcSystemSetting.EachScaleBucketNum == 2)
					{
						//背景修改
						ccTankB.OutsideThickness = new Thickness(2, 2, 0, 1);

						//Add  Second Row
						ccTankB = new ccTank();
						ccTankB.SetResourceReference(ccTank.TankNoProperty, "TankNo");
						ccTankB.SetResourceReference(ccTank.MaterialNoProperty, "MaterialCode");
						ccTankB.SetResourceReference(ccTank.MaterialStockProperty, "MaterialStorage");
						ccTankB.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
						ccTankB.OutsideThickness = new Thickness(2, 1, 0, 2);
						ccTankB.InsideCornerRadius = new CornerRadius(1.5);
						ccTankB.InsideThickness = new Thickness(2, 2, 1, 2);
						ccTankB.OutsideBrush = new SolidColorBrush(Colors.Yellow);
						ccTankB.InsideBrush = new SolidColorBrush(Colors.Blue);
						Grid.SetColumn(ccTankB, 0);
						Grid.SetRow(ccTankB, 1);
						GridTBucketBody.Children.Add(ccTankB);
						GridTBucketBody.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });

						// Row 2 of the body is sized for the second machine's two-row bucket
						// panel.
						GridTWBody.RowDefinitions[2].Height = new GridLength(6, GridUnitType.Star);
					}
				}
				#endregion

				#region 个体计量桶循环传值
				// Both grids get the same number of columns. When machine 2 has more scales,
				// machine 1 gets |difference| empty padding columns. Example: ScaleNum 4 and
				// Scale2Num 6 give -2, so this loop runs 1..6, columns 5 and 6 stay empty, and
				// column 6 gets the closing right border.
				int Scale1Bucket2 = SysteSetting.ScaleNum - SysteSetting.Scale2Num;
				int Scale2Bucket2 = opcSystemSetting.MachineNum > 1 ? (Scale1Bucket2 >= 0 ? 0 : Math.Abs(Scale1Bucket2)) : 0;
				for (int i = 1; i <= SysteSetting.ScaleNum + Scale2Bucket2; i++)
				{
					GridABucketBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
					ccTankB = new ccTank();
					ccTankB.BucketTitle = false;
					ccTankB.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
					ccTankB.OutsideThickness = new Thickness(0, 2, 0, 2);
					ccTankB.InsideCornerRadius = new CornerRadius(1.5);
					ccTankB.InsideThickness = new Thickness(1, 2, 1, 2);
					ccTankB.RowLineWidth3 = 1;
					ccTankB.RowContentWidth4 = 2;

					// First tank of a scale, e.g. two buckets per scale and i = 3 gives tank 5
					// (its second tank is 6); with one bucket per scale it is simply i.
					int BucketNo1 = (i - 1) * opcSystemSetting.EachScaleBucketNum + 1;

					// Without padding, the last real scale column gets a right border of 2 to
					// close the panel.
					if (Scale1Bucket2 >= 0)
					{
						if (i == SysteSetting.ScaleNum)
						{
							ccTankB.InsideThickness = new Thickness(1, 2, 2, 2);
							ccTankB.OutsideThickness = new Thickness(0, 2, 2, 2);
						}
						ccTankB.ShowBucketLock = SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
						ccTankB.TankNo = BucketNo1.ToString();
						// Live bindings only for columns up to 24; higher columns still show their
						// tank number but no live data. The "{0:00}" format pads, e.g. 5 becomes
						// "TankNotify_NO_05".
						if (ss != null&&i<=24)
						{
							ccTankB.SetBinding(ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", BucketNo1));
							ccTankB.SetBinding(ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", BucketNo1));
							ccTankB.SetBinding(ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", BucketNo1));
							ccTankB.SetBinding(ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", BucketNo1));
							ccTankB.SetBinding(ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", BucketNo1));
							ccTankB.SetBinding(ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", BucketNo1));
							ccTankB.SetBinding(ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", BucketNo1));
							ccTankB.SetBinding(ccTank.ControlLevelShowProperty, "TanksLevelNotify.ControlLevelShow");
							ccTankB.SetBinding(ccTank.FlowShowProperty, "TanksLevelNotify.FlowShow");
						}
						// Both click handlers are attached; the SmartMode flag decides which one
						// acts.
						ccTankB.ccClick += new ccTank.OnClickEventArgs(ccTank_ccClick);
						ccTankB.ccTypeClick += new ccTank.OnClickEventArgs(ccTank_ccTypeClick);
					}
					else
					{
						// Padding case: real columns are set up as usual, padding columns get no
						// number or bindings, and only the final padding column gets the closing
						// border.
						if (i <= SysteSetting.ScaleNum)
						{
							ccTankB.ShowBucketLock = SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
							ccTankB.TankNo = BucketNo1.ToString();
							if (ss != null&&i<=24)
							{
								ccTankB.SetBinding(ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", BucketNo1));
								ccTankB.SetBinding(ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", BucketNo1));
								ccTankB.SetBinding(ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", BucketNo1));
								ccTankB.SetBinding(ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", BucketNo1));
								ccTankB.SetBinding(ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", BucketNo1));
								ccTankB.SetBinding(ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", BucketNo1));
								ccTankB.SetBinding(ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", BucketNo1));
								ccTankB.SetBinding(ccTank.ControlLevelShowProperty, "TanksLevelNotify.ControlLevelShow");
								ccTankB.SetBinding(ccTank.FlowShowProperty, "TanksLevelNotify.FlowShow");
							}
							ccTankB.ccClick += new ccTank.OnClickEventArgs(ccTank_ccClick);
							ccTankB.ccTypeClick += new ccTank.OnClickEventArgs(ccTank_ccTypeClick);
						}
						else if (i == SysteSetting.ScaleNum + Scale2Bucket2)
						{
							ccTankB.InsideThickness = new Thickness(1, 2, 2, 2);
							ccTankB.OutsideThickness = new Thickness(0, 2, 2, 2);
						}
					}
					// Scale columns start at 1 because column 0 holds the title.
					Grid.SetColumn(ccTankB, i);
					Grid.SetRow(ccTankB, 0);
					GridABucketBody.Children.Add(ccTankB);
					
					if(opcSystemSetting.EachScaleBucketNum == 2){
						//取料桶第二行
						ccTankB = new ccTank();
						ccTankB.BucketTitle = false;
						ccTankB.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
						//取料桶第一行背影
						ccTank ccTankB1=(ccTank)GridABucketBody.Children[GridABucketBody.Children.Count-1];
						if(ccTankB1!=null)
						ccTankB1.OutsideThickness = new Thickness(0, 2, 0, 1);

						ccTankB.OutsideThickness = new Thickness(0, 1, 0, 2);
						
						ccTankB.InsideCornerRadius = new CornerRadius(1.5);
						ccTankB.InsideThickness = new Thickness(1, 2, 1, 2);
						ccTankB.RowLineWidth3 = 1;
						ccTankB.RowContentWidth4 = 2;
						
						// Second tank of the same scale, one above the first, e.g. i = 3 with two
						// per scale gives 6.
						int BucketNo2 = (i - 1) * opcSystemSetting.EachScaleBucketNum + 2 ;
						if (Scale1Bucket2 >= 0)
						{
							if (i == SysteSetting.ScaleNum)
							{
								ccTankB.InsideThickness = new Thickness(1, 2, 2, 2);
								//取料桶第一行背影
								ccTank ccTankB2=(ccTank)GridABucketBody.Children[GridABucketBody.Children.Count-1];
								if(ccTankB2!=null){
									ccTankB2.OutsideThickness = new Thickness(0, 2, 2, 1);
									ccTankB.OutsideThickness = new Thickness(0, 1, 2, 2);
								}
							}
							ccTankB.ShowBucketLock = SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
							ccTankB.TankNo = BucketNo2.ToString();
							if (ss != null&&i<=24)
							{
								ccTankB.SetBinding(ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", BucketNo2));
								ccTankB.SetBinding(ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", BucketNo2));
								ccTankB.SetBinding(ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", BucketNo2));
								ccTankB.SetBinding(ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", BucketNo2));
								ccTankB.SetBinding(ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", BucketNo2));
								ccTankB.SetBinding(ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", BucketNo2));
								ccTankB.SetBinding(ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", BucketNo2));
								ccTankB.SetBinding(ccTank.ControlLevelShowProperty, "TanksLevelNotify.ControlLevelShow");
								ccTankB.SetBinding(ccTank.FlowShowProperty, "TanksLevelNotify.FlowShow");
							}
							ccTankB.ccClick += new ccTank.OnClickEventArgs(ccTank_ccClick);
							ccTankB.ccTypeClick += new ccTank.OnClickEventArgs(ccTank_ccTypeClick);
						}
						else
						{
							if (i <= SysteSetting.ScaleNum)
							{
								ccTankB.ShowBucketLock = SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
								ccTankB.TankNo = BucketNo2.ToString();
								if (ss != null&&i<=24)
								{
									ccTankB.SetBinding(ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", BucketNo2));
									ccTankB.SetBinding(ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", BucketNo2));
									ccTankB.SetBinding(ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", BucketNo2));
									ccTankB.SetBinding(ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", BucketNo2));
									ccTankB.SetBinding(ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", BucketNo2));
									ccTankB.SetBinding(ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", BucketNo2));
									ccTankB.SetBinding(ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", BucketNo2));
									ccTankB.SetBinding(ccTank.ControlLevelShowProperty, "TanksLevelNotify.ControlLevelShow");
									ccTankB.SetBinding(ccTank.FlowShowProperty, "TanksLevelNotify.FlowShow");
								}
								ccTankB.ccClick += new ccTank.OnClickEventArgs(ccTank_ccClick);
								ccTankB.ccTypeClick += new ccTank.OnClickEventArgs(ccTank_ccTypeClick);
							}
							else if (i == SysteSetting.ScaleNum + Scale2Bucket2)
							{
								ccTankB.InsideThickness = new Thickness(1, 2, 2, 2);

								//取料桶第一行背影
								ccTank ccTankB3=(ccTank)GridABucketBody.Children[GridABucketBody.Children.Count-1];
								if(ccTankB3!=null){
									ccTankB3.OutsideThickness = new Thickness(0, 2, 2, 1);
									ccTankB.OutsideThickness = new Thickness(0, 1, 2, 2);
								}
							}
						}
						Grid.SetColumn(ccTankB, i);
						Grid.SetRow(ccTankB, 1);
						// Second-row tank goes in the same column, row 1.
						GridABucketBody.Children.Add(ccTankB);
					}
				}
				#endregion

				#region 团体计量桶循环传值
				if (opcSystemSetting.MachineNum > 1)
				{
					// Machine 2 pads when machine 1 has more scales, the mirror case of the
					// padding computed above.
					int Scale2Bucket = Scale1Bucket2 < 0 ? 0 : Math.Abs(Scale1Bucket2);
					for (int i = 1; i <= SysteSetting.Scale2Num + Scale2Bucket; i++)
					{
						GridTBucketBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
						ccTankB = new ccTank();
						ccTankB.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
						ccTankB.OutsideThickness = new Thickness(0, 2, 0, 2);
						ccTankB.InsideCornerRadius = new CornerRadius(1.5);
						ccTankB.InsideThickness = new Thickness(1, 2, 1, 2);
						ccTankB.OutsideBrush = new SolidColorBrush(Colors.Yellow);
						ccTankB.InsideBrush = new SolidColorBrush(Colors.Blue);
						// Group tanks are numbered after all of machine 1's tanks, e.g. ScaleNum 4
						// with two per scale makes the first group tank 9.
						int BucketNo1 = (i - 1) * opcSystemSetting.EachScaleBucketNum + 1 + SysteSetting.ScaleNum * opcSystemSetting.EachScaleBucketNum;
						if (Scale1Bucket2 <= 0)
						{
							if (i == SysteSetting.Scale2Num)
							{
								ccTankB.InsideThickness = new Thickness(1, 2, 2, 2);
								ccTankB.OutsideThickness = new Thickness(0, 2, 2, 2);
							}
							ccTankB.ShowBucketLock = SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
							ccTankB.TankNo = BucketNo1.ToString();
							// The live-data limit counts columns across both machines: i plus
							// ScaleNum must not exceed 24.
							if (ss != null&&i+SysteSetting.ScaleNum<=24)
							{
								ccTankB.SetBinding(ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", BucketNo1));
								ccTankB.SetBinding(ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", BucketNo1));
								ccTankB.SetBinding(ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", BucketNo1));
								ccTankB.SetBinding(ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", BucketNo1));
								ccTankB.SetBinding(ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", BucketNo1));
								ccTankB.SetBinding(ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", BucketNo1));
								ccTankB.SetBinding(ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", BucketNo1));
								ccTankB.SetBinding(ccTank.ControlLevelShowProperty, "TanksLevelNotify.ControlLevelShow");
								ccTankB.SetBinding(ccTank.FlowShowProperty, "TanksLevelNotify.FlowShow");
							}
							// Group tanks get only the parameter-edit click, so the smart-mode
							// motor editor is not reachable from this grid.
							ccTankB.ccClick += new ccTank.OnClickEventArgs(ccTank_ccClick);
						}
						else
						{
							if (i <= SysteSetting.Scale2Num)
							{
								ccTankB.ShowBucketLock = SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
								ccTankB.TankNo = BucketNo1.ToString();
								if (ss != null&&i+SysteSetting.ScaleNum<=24)
								{
									ccTankB.SetBinding(ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", BucketNo1));
									ccTankB.SetBinding(ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", BucketNo1));
									ccTankB.SetBinding(ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", BucketNo1));
									ccTankB.SetBinding(ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", BucketNo1));
									ccTankB.SetBinding(ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", BucketNo1));
									ccTankB.SetBinding(ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", BucketNo1));
									ccTankB.SetBinding(ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", BucketNo1));
									ccTankB.SetBinding(ccTank.ControlLevelShowProperty, "TanksLevelNotify.ControlLevelShow");
									ccTankB.SetBinding(ccTank.FlowShowProperty, "TanksLevelNotify.FlowShow");
								}
								ccTankB.ccClick += new ccTank.OnClickEventArgs(ccTank_ccClick);
							}
							else if (i == SysteSetting.Scale2Num + Scale2Bucket)
							{
								ccTankB.InsideThickness = new Thickness(1, 2, 2, 2);
								ccTankB.OutsideThickness = new Thickness(0, 2, 2, 2);
							}
						}
						Grid.SetColumn(ccTankB, i);
						Grid.SetRow(ccTankB, 0);
						GridTBucketBody.Children.Add(ccTankB);
						
						if(opcSystemSetting.EachScaleBucketNum == 2){
							ccTankB = new ccTank();
							ccTankB.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
							//取料桶第一行背影
							ccTank ccTankB1=(ccTank)GridTBucketBody.Children[GridTBucketBody.Children.Count-1];
							if(ccTankB1!=null)
								ccTankB1.OutsideThickness = new Thickness(0, 2, 0, 1);

							ccTankB.OutsideThickness = new Thickness(0, 1, 0, 2);
							ccTankB.InsideCornerRadius = new CornerRadius(1.5);
							ccTankB.InsideThickness = new Thickness(1, 2, 1, 2);
							ccTankB.OutsideBrush = new SolidColorBrush(Colors.Yellow);
							ccTankB.InsideBrush = new SolidColorBrush(Colors.Blue);
							// Second group tank of a column, e.g. ScaleNum 4, two per scale, i = 1
							// gives 10.
							int BucketNo2 = (i - 1) * opcSystemSetting.EachScaleBucketNum + 2 + SysteSetting.ScaleNum * opcSystemSetting.EachScaleBucketNum;
							if (Scale1Bucket2 <= 0)
							{
								if (i == SysteSetting.Scale2Num)
								{
									ccTankB.InsideThickness = new Thickness(1, 2, 2, 2);
									//取料桶第一行背影
									ccTank ccTankB3=(ccTank)GridTBucketBody.Children[GridTBucketBody.Children.Count-1];
									if(ccTankB3!=null){
										ccTankB3.OutsideThickness = new Thickness(0, 2, 2, 1);
										ccTankB.OutsideThickness = new Thickness(0, 1, 2, 2);
									}
								}
								ccTankB.ShowBucketLock = SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
								ccTankB.TankNo = BucketNo2.ToString();
								if (ss != null&&i+SysteSetting.ScaleNum<=24)
								{
									ccTankB.SetBinding(ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", BucketNo2));
									ccTankB.SetBinding(ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", BucketNo2));
									ccTankB.SetBinding(ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", BucketNo2));
									ccTankB.SetBinding(ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", BucketNo2));
									ccTankB.SetBinding(ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", BucketNo2));
									ccTankB.SetBinding(ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", BucketNo2));
									ccTankB.SetBinding(ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", BucketNo2));
									ccTankB.SetBinding(ccTank.ControlLevelShowProperty, "TanksLevelNotify.ControlLevelShow");
									ccTankB.SetBinding(ccTank.FlowShowProperty, "TanksLevelNotify.FlowShow");
								}
								ccTankB.ccClick += new ccTank.OnClickEventArgs(ccTank_ccClick);
							}
							else
							{
								if (i <= SysteSetting.Scale2Num)
								{
									ccTankB.ShowBucketLock = SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
									ccTankB.TankNo = BucketNo2.ToString();
									if (ss != null&&i+SysteSetting.ScaleNum<=24)
									{
										ccTankB.SetBinding(ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", BucketNo2));
										ccTankB.SetBinding(ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", BucketNo2));
										ccTankB.SetBinding(ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", BucketNo2));
										ccTankB.SetBinding(ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", BucketNo2));
										ccTankB.SetBinding(ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", BucketNo2));
										ccTankB.SetBinding(ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", BucketNo2));
										ccTankB.SetBinding(ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", BucketNo2));
										ccTankB.SetBinding(ccTank.ControlLevelShowProperty, "TanksLevelNotify.ControlLevelShow");
										ccTankB.SetBinding(ccTank.FlowShowProperty, "TanksLevelNotify.FlowShow");
									}
									ccTankB.ccClick += new ccTank.OnClickEventArgs(ccTank_ccClick);
								}
								else if (i == SysteSetting.Scale2Num + Scale2Bucket)
								{
									ccTankB.InsideThickness = new Thickness(1, 2, 2, 2);
									//取料桶第一行背影
									ccTank ccTankB3=(ccTank)GridTBucketBody.Children[GridTBucketBody.Children.Count-1];
									if(ccTankB3!=null){
										ccTankB3.OutsideThickness = new Thickness(0, 2, 2, 1);
										ccTankB.OutsideThickness = new Thickness(0, 1, 2, 2);
									}
								}
							}
							Grid.SetColumn(ccTankB, i);
							Grid.SetRow(ccTankB, 1);
							GridTBucketBody.Children.Add(ccTankB);
						}
					}
				}
				#endregion
			}
			catch (Exception ex)
			{
				Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.GoOn);
			}
		}

		/// <summary>
		/// 个体计量桶循环传值（适用于4桶）
		/// </summary>
		/// <param name="SBucketNo"></param>
		/// <param name="EBucketNo"></param>
		/// <param name="Num"></param>
		/// <param name="towSide"></param>
		void InitLoad_M1_Bucket(int SBucketNo, int EBucketNo, int Num, bool towSide, Grid gridBucektBody)
		{
			try
			{
				// Same title setup as the general builder, but into the grid passed in, with the
				// second title row controlled by towSide.
				ccTank ccTankB = new ccTank();
				ccTankB.SetResourceReference(ccTank.TankNoProperty, "TankNo");
				ccTankB.SetResourceReference(ccTank.MaterialNoProperty, "MaterialCode");
				ccTankB.SetResourceReference(ccTank.MaterialStockProperty, "MaterialStorage");
				ccTankB.SetResourceReference(ccTank.BarrelTypeProperty, "Conveyor");
				ccTankB.BucketTitle = true;
				ccTankB.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
				ccTankB.OutsideThickness = new Thickness(2, 2, 0, 2);
				ccTankB.InsideCornerRadius = new CornerRadius(1.5);
				ccTankB.InsideThickness = new Thickness(2, 2, 1, 2);
				ccTankB.RowLineWidth3 = 1;
				ccTankB.RowContentWidth4 = 2;
				Grid.SetColumn(ccTankB, 0);
				Grid.SetRow(ccTankB, 0);
				gridBucektBody.Children.Add(ccTankB);
				gridBucektBody.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
				gridBucektBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
				if (towSide)
				{
					//背景修改
					ccTankB.OutsideThickness = new Thickness(2, 2, 0, 1);
					//Add  Second Row
					ccTankB = new ccTank();
					ccTankB.SetResourceReference(ccTank.TankNoProperty, "TankNo");
					ccTankB.SetResourceReference(ccTank.MaterialNoProperty, "MaterialCode");
					ccTankB.SetResourceReference(ccTank.MaterialStockProperty, "MaterialStorage");
					ccTankB.SetResourceReference(ccTank.BarrelTypeProperty, "Conveyor");
					ccTankB.BucketTitle = true;
					ccTankB.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
					ccTankB.OutsideThickness = new Thickness(2, 1, 0, 2);
					ccTankB.InsideCornerRadius = new CornerRadius(1.5);
					ccTankB.InsideThickness = new Thickness(2, 2, 1, 2);
					ccTankB.RowLineWidth3 = 1;
					ccTankB.RowContentWidth4 = 2;
					Grid.SetColumn(ccTankB, 0);
					Grid.SetRow(ccTankB, 1);
					gridBucektBody.Children.Add(ccTankB);
					gridBucektBody.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
				}
				#region 个体计量桶循环传值
				// Number of columns when the tanks are split over two rows: ceil((E - S + 1) / 2),
				// e.g. 1..12 gives 6. Window_Loaded passes Num = ScaleNum * 2, which equals this
				// count, so no padding columns appear there.
				int iiNUm1 = (int)Math.Ceiling((EBucketNo - SBucketNo + 1) / 2.0);
				int Scale1Bucket2 = iiNUm1 - Num;
				// Padding columns are added only when Num is larger than the column count.
				int Scale2Bucket2 = Scale1Bucket2 >= 0 ? 0 : Math.Abs(Scale1Bucket2);
				for (int i = 1; i <= iiNUm1 + Scale2Bucket2; i++)
				{
					gridBucektBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
					ccTankB = new ccTank();
					ccTankB.BucketTitle = false;
					ccTankB.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
					ccTankB.OutsideThickness = new Thickness(0, 2, 0, 2);
					ccTankB.InsideCornerRadius = new CornerRadius(1.5);
					ccTankB.InsideThickness = new Thickness(1, 2, 1, 2);
					ccTankB.RowLineWidth3 = 1;
					ccTankB.RowContentWidth4 = 2;

					// Tank numbers always start at 1; SBucketNo only affects the count. With
					// towSide, i = 4 gives tank 7 in row 0 and 8 in row 1.
					int BucketNo1 = (i - 1) * (towSide ? 2 : 1) + 1;

					if (Scale1Bucket2 >= 0)
					{
						if (i == iiNUm1)
						{
							ccTankB.InsideThickness = new Thickness(1, 2, 2, 2);
							ccTankB.OutsideThickness = new Thickness(0, 2, 2, 2);
						}
						ccTankB.ShowBucketLock = SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
						ccTankB.TankNo = BucketNo1.ToString();
						// As in the general builder, bindings are set only for the first 24
						// columns.
						if (ss != null&&i<=24)
						{
							ccTankB.SetBinding(ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", BucketNo1));
							ccTankB.SetBinding(ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", BucketNo1));
							ccTankB.SetBinding(ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", BucketNo1));
							ccTankB.SetBinding(ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", BucketNo1));
							ccTankB.SetBinding(ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", BucketNo1));
							ccTankB.SetBinding(ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", BucketNo1));
							ccTankB.SetBinding(ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", BucketNo1));
							ccTankB.SetBinding(ccTank.ControlLevelShowProperty, "TanksLevelNotify.ControlLevelShow");
							ccTankB.SetBinding(ccTank.FlowShowProperty, "TanksLevelNotify.FlowShow");
						}
						ccTankB.ccClick += new ccTank.OnClickEventArgs(ccTank_ccClick);
						ccTankB.ccTypeClick += new ccTank.OnClickEventArgs(ccTank_ccTypeClick);
					}
					else
					{
						if (i <= iiNUm1)
						{
							ccTankB.ShowBucketLock = SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
							ccTankB.TankNo = BucketNo1.ToString();
							if (ss != null&&i<=24)
							{
								ccTankB.SetBinding(ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", BucketNo1));
								ccTankB.SetBinding(ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", BucketNo1));
								ccTankB.SetBinding(ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", BucketNo1));
								ccTankB.SetBinding(ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", BucketNo1));
								ccTankB.SetBinding(ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", BucketNo1));
								ccTankB.SetBinding(ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", BucketNo1));
								ccTankB.SetBinding(ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", BucketNo1));
								ccTankB.SetBinding(ccTank.ControlLevelShowProperty, "TanksLevelNotify.ControlLevelShow");
								ccTankB.SetBinding(ccTank.FlowShowProperty, "TanksLevelNotify.FlowShow");
							}
							ccTankB.ccClick += new ccTank.OnClickEventArgs(ccTank_ccClick);
							ccTankB.ccTypeClick += new ccTank.OnClickEventArgs(ccTank_ccTypeClick);
						}
						else if (i == Num)
						{
							ccTankB.InsideThickness = new Thickness(1, 2, 2, 2);
							ccTankB.OutsideThickness = new Thickness(0, 2, 2, 2);
						}
					}
					Grid.SetColumn(ccTankB, i);
					Grid.SetRow(ccTankB, 0);
					gridBucektBody.Children.Add(ccTankB);

					if (towSide)
					{
						//取料桶第二行
						ccTankB = new ccTank();
						ccTankB.BucketTitle = false;
						ccTankB.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
						//取料桶第一行背影
						ccTank ccTankB1 = (ccTank)gridBucektBody.Children[gridBucektBody.Children.Count - 1];
						if (ccTankB1 != null)
							ccTankB1.OutsideThickness = new Thickness(0, 2, 0, 1);

						ccTankB.OutsideThickness = new Thickness(0, 1, 0, 2);
						ccTankB.InsideCornerRadius = new CornerRadius(1.5);
						ccTankB.InsideThickness = new Thickness(1, 2, 1, 2);
						ccTankB.RowLineWidth3 = 1;
						ccTankB.RowContentWidth4 = 2;

						// Second-row tank is one more than the first of the same column.
						int BucketNo2 = (i - 1) * (towSide ? 2 : 1) + 2 ;

						if (Scale1Bucket2 >= 0)
						{
							if (i == iiNUm1)
							{
								ccTankB.InsideThickness = new Thickness(1, 2, 2, 2);
								//取料桶第一行背影
								ccTank ccTankB2 = (ccTank)gridBucektBody.Children[gridBucektBody.Children.Count - 1];
								if (ccTankB2 != null)
								{
									ccTankB2.OutsideThickness = new Thickness(0, 2, 2, 1);
									ccTankB.OutsideThickness = new Thickness(0, 1, 2, 2);
								}
							}
							ccTankB.ShowBucketLock = SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
							ccTankB.TankNo = BucketNo2.ToString();
							if (ss != null&&i<=24)
							{
								ccTankB.SetBinding(ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", BucketNo2));
								ccTankB.SetBinding(ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", BucketNo2));
								ccTankB.SetBinding(ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", BucketNo2));
								ccTankB.SetBinding(ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", BucketNo2));
								ccTankB.SetBinding(ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", BucketNo2));
								ccTankB.SetBinding(ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", BucketNo2));
								ccTankB.SetBinding(ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", BucketNo2));
								ccTankB.SetBinding(ccTank.ControlLevelShowProperty, "TanksLevelNotify.ControlLevelShow");
								ccTankB.SetBinding(ccTank.FlowShowProperty, "TanksLevelNotify.FlowShow");
							}
							ccTankB.ccClick += new ccTank.OnClickEventArgs(ccTank_ccClick);
							ccTankB.ccTypeClick += new ccTank.OnClickEventArgs(ccTank_ccTypeClick);
						}
						else
						{
							if (i == iiNUm1)
							{
								ccTankB.ShowBucketLock = SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
								ccTankB.TankNo = BucketNo2.ToString();
								if (ss != null&&i<=24)
								{
									ccTankB.SetBinding(ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", BucketNo2));
									ccTankB.SetBinding(ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", BucketNo2));
									ccTankB.SetBinding(ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", BucketNo2));
									ccTankB.SetBinding(ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", BucketNo2));
									ccTankB.SetBinding(ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", BucketNo2));
									ccTankB.SetBinding(ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", BucketNo2));
									ccTankB.SetBinding(ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", BucketNo2));
									ccTankB.SetBinding(ccTank.ControlLevelShowProperty, "TanksLevelNotify.ControlLevelShow");
									ccTankB.SetBinding(ccTank.FlowShowProperty, "TanksLevelNotify.FlowShow");
								}
								ccTankB.ccClick += new ccTank.OnClickEventArgs(ccTank_ccClick);
								ccTankB.ccTypeClick += new ccTank.OnClickEventArgs(ccTank_ccTypeClick);
							}
							else if (i == Num)
							{
								ccTankB.InsideThickness = new Thickness(1, 2, 2, 2);
								//取料桶第一行背影
								ccTank ccTankB3 = (ccTank)gridBucektBody.Children[gridBucektBody.Children.Count - 1];
								if (ccTankB3 != null)
								{
									ccTankB3.OutsideThickness = new Thickness(0, 2, 2, 1);
									ccTankB.OutsideThickness = new Thickness(0, 1, 2, 2);
								}
							}
						}
						Grid.SetColumn(ccTankB, i);
						Grid.SetRow(ccTankB, 1);
						// Row-1 control goes in the same column as its row-0 partner.
						gridBucektBody.Children.Add(ccTankB);
					}
				}
				#endregion
			}
			catch (Exception ex)
			{
				Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.GoOn);
			}
		}

		/// <summary>
		/// 工单批次初始化
		/// </summary>
		void InitLoadWoBatch()
		{
			try
			{
				// Title column of the batch grid, with labels as dynamic resources and a white
				// scale brush.
				ccWoBatch ccWoBatch = new ccWoBatch();
				ccWoBatch.SetResourceReference(ccWoBatch.SettingValueProperty, "SettingValue");
				ccWoBatch.SetResourceReference(ccWoBatch.ScaleRealValueProperty, "RealTimeValue");
				ccWoBatch.SetResourceReference(ccWoBatch.WorkOrderNoProperty, "WorkOrder");
				ccWoBatch.SetResourceReference(ccWoBatch.BatchProperty, "ExecutingBatch");
				ccWoBatch.SetResourceReference(ccWoBatch.SetTotalValueProperty, "SettingTotalValue");
				ccWoBatch.SetResourceReference(ccWoBatch.ActualTotalValueProperty, "ActualTotalValue");
				ccWoBatch.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
				ccWoBatch.OutsideThickness = new Thickness(2, 2, 0, 2);
				ccWoBatch.InsideCornerRadius = new CornerRadius(1.5);
				ccWoBatch.InsideThickness = new Thickness(2, 2, 1, 2);
				ccWoBatch.RowContentWidth2 = 2;
				ccWoBatch.ScaleImageVisibility = false;
				ccWoBatch.ScaleDefaultBrush = new SolidColorBrush(Colors.White);
				Grid.SetColumn(ccWoBatch, 0);
				Grid.SetRow(ccWoBatch, 0);
				GridAWoBatchBody.Children.Add(ccWoBatch);
				GridAWoBatchBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
				// The second machine's title control also shows two batch entries, numbers
				// ScaleNum + 1 and ScaleNum + 2; for ScaleNum 4 these are "WoBatchNotify_NO_05"
				// and "WoBatchNotify_NO_06".
				if (opcSystemSetting.MachineNum > 1)
				{
					ccWoBatch = new ccWoBatch();
					ccWoBatch.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
					ccWoBatch.OutsideThickness = new Thickness(2, 2, 0, 2);
					ccWoBatch.InsideCornerRadius = new CornerRadius(1.5);
					ccWoBatch.InsideThickness = new Thickness(2, 2, 1, 2);
					ccWoBatch.OutsideBrush = new SolidColorBrush(Colors.Yellow);
					ccWoBatch.InsideBrush = new SolidColorBrush(Colors.Blue);
					ccWoBatch.EmptyScale = true;

					ccWoBatch.SetBinding(ccWoBatch.WorkOrderNo2Property, string.Format("WoBatchNotify_NO_{0:00}.WorkOrderNo", SysteSetting.ScaleNum + 1));
					ccWoBatch.SetBinding(ccWoBatch.BatchProperty, string.Format("WoBatchNotify_NO_{0:00}.Batch", SysteSetting.ScaleNum + 1));
					ccWoBatch.SetBinding(ccWoBatch.SetTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetTotalValue", SysteSetting.ScaleNum + 1));
					ccWoBatch.SetBinding(ccWoBatch.ActualTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.ActualTotalValue", SysteSetting.ScaleNum + 1));
					ccWoBatch.SetBinding(ccWoBatch.BatchAlarmProperty, string.Format("WoBatchNotify_NO_{0:00}.BatchAlarm", SysteSetting.ScaleNum + 1));

					ccWoBatch.SetBinding(ccWoBatch.WorkOrderNo3Property, string.Format("WoBatchNotify_NO_{0:00}.WorkOrderNo", SysteSetting.ScaleNum + 2));
					ccWoBatch.SetBinding(ccWoBatch.Batch2Property, string.Format("WoBatchNotify_NO_{0:00}.Batch", SysteSetting.ScaleNum + 2));
					ccWoBatch.SetBinding(ccWoBatch.SetTotalValue2Property, string.Format("WoBatchNotify_NO_{0:00}.SetTotalValue", SysteSetting.ScaleNum + 2));
					ccWoBatch.SetBinding(ccWoBatch.ActualTotalValue2Property, string.Format("WoBatchNotify_NO_{0:00}.ActualTotalValue", SysteSetting.ScaleNum + 2));
					ccWoBatch.SetBinding(ccWoBatch.BatchAlarm2Property, string.Format("WoBatchNotify_NO_{0:00}.BatchAlarm", SysteSetting.ScaleNum + 2));
					ccWoBatch.SetBinding(ccWoBatch.ControlLevelShowProperty, "WoBatchsLevelNotify.ControlLevelShow");
					Grid.SetColumn(ccWoBatch, 0);
					Grid.SetRow(ccWoBatch, 0);
					GridTWoBatchBody.Children.Add(ccWoBatch);
					GridTWoBatchBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
				}
				#region 个体工单批值循环传值
				// Padding rule is the same as in InitLoadBucket, so batch columns line up with
				// tank columns.
				int Scale1Bucket2 = SysteSetting.ScaleNum - SysteSetting.Scale2Num;
				int Scale2Bucket2 = opcSystemSetting.MachineNum > 1 ? (Scale1Bucket2 >= 0 ? 0 : Math.Abs(Scale1Bucket2)) : 0;
				for (int i = 1; i <= SysteSetting.ScaleNum + Scale2Bucket2; i++)
				{
					GridAWoBatchBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
					ccWoBatch = new ccWoBatch();
					ccWoBatch.ScaleImageVisibility = true;
					ccWoBatch.TitleScale = true;
					ccWoBatch.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
					ccWoBatch.OutsideThickness = new Thickness(0, 2, 0, 2);
					ccWoBatch.InsideCornerRadius = new CornerRadius(1.5);
					ccWoBatch.InsideThickness = new Thickness(1, 2, 1, 2);
					ccWoBatch.RowContentWidth2 = 2;
					if (Scale1Bucket2 >= 0)
					{
						if (i == SysteSetting.ScaleNum)
						{
							ccWoBatch.InsideThickness = new Thickness(1, 2, 2, 2);
							ccWoBatch.OutsideThickness = new Thickness(0, 2, 2, 2);
						}
						// Each scale column binds to the batch entry with its own index.
						ccWoBatch.SetBinding(ccWoBatch.WorkOrderNoProperty, string.Format("WoBatchNotify_NO_{0:00}.WorkOrderNo", i));
						ccWoBatch.SetBinding(ccWoBatch.BatchProperty, string.Format("WoBatchNotify_NO_{0:00}.Batch", i));
						ccWoBatch.SetBinding(ccWoBatch.SetTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetTotalValue", i));
						// "N1" shows one decimal with culture grouping, e.g. 1234.56 is shown as
						// "1,234.6" under en-US.
						Binding ActualTotalValueDingding=new Binding(string.Format("WoBatchNotify_NO_{0:00}.ActualTotalValue", i));
						ActualTotalValueDingding.StringFormat="N1";
						ccWoBatch.SetBinding(ccWoBatch.ActualTotalValueProperty,ActualTotalValueDingding);
						Binding ScaleRealValueDingding=new Binding(string.Format("WoBatchNotify_NO_{0:00}.ScaleRealValue", i));
						ScaleRealValueDingding.StringFormat="N1";
						ccWoBatch.SetBinding(ccWoBatch.ScaleRealValueProperty,ScaleRealValueDingding);
						ccWoBatch.SetBinding(ccWoBatch.SettingValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetValue", i));
						ccWoBatch.SetBinding(ccWoBatch.BatchAlarmProperty, string.Format("WoBatchNotify_NO_{0:00}.BatchAlarm", i));
						ccWoBatch.SetBinding(ccWoBatch.ControlLevelShowProperty, "WoBatchsLevelNotify.ControlLevelShow");
					}
					else
					{
						if (i <= SysteSetting.ScaleNum)
						{
							ccWoBatch.SetBinding(ccWoBatch.WorkOrderNoProperty, string.Format("WoBatchNotify_NO_{0:00}.WorkOrderNo", i));
							ccWoBatch.SetBinding(ccWoBatch.BatchProperty, string.Format("WoBatchNotify_NO_{0:00}.Batch", i));
							ccWoBatch.SetBinding(ccWoBatch.SetTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetTotalValue", i));
							Binding ActualTotalValueDingding=new Binding(string.Format("WoBatchNotify_NO_{0:00}.ActualTotalValue", i));
							ActualTotalValueDingding.StringFormat="N1";
							ccWoBatch.SetBinding(ccWoBatch.ActualTotalValueProperty,ActualTotalValueDingding);
							Binding ScaleRealValueDingding=new Binding(string.Format("WoBatchNotify_NO_{0:00}.ScaleRealValue", i));
							ScaleRealValueDingding.StringFormat="N1";
							ccWoBatch.SetBinding(ccWoBatch.ScaleRealValueProperty,ScaleRealValueDingding);
							ccWoBatch.SetBinding(ccWoBatch.SettingValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetValue", i));
							ccWoBatch.SetBinding(ccWoBatch.BatchAlarmProperty, string.Format("WoBatchNotify_NO_{0:00}.BatchAlarm", i));
							ccWoBatch.SetBinding(ccWoBatch.ControlLevelShowProperty, "WoBatchsLevelNotify.ControlLevelShow");
						}
						else if (i == SysteSetting.ScaleNum + Scale2Bucket2)
						{
							ccWoBatch.InsideThickness = new Thickness(1, 2, 2, 2);
							ccWoBatch.OutsideThickness = new Thickness(0, 2, 2, 2);
						}
					}
					Grid.SetColumn(ccWoBatch, i);
					Grid.SetRow(ccWoBatch, 0);
					GridAWoBatchBody.Children.Add(ccWoBatch);
				}
				#endregion
				#region 团体工单批值循环传值
				if (opcSystemSetting.MachineNum > 1)
				{
					int Scale2Bucket = Scale1Bucket2 < 0 ? 0 : Math.Abs(Scale1Bucket2);
					// Group batch entries start after ScaleNum plus the two entries used by the
					// title control, e.g. ScaleNum 4 and i = 1 gives entry 7. Bindings stop once
					// the index passes 36.
					int iWorkOrderBatch1 = 2;
					for (int i = 1; i <= SysteSetting.Scale2Num + Scale2Bucket; i++)
					{
						GridTWoBatchBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
						ccWoBatch = new ccWoBatch();
						ccWoBatch.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
						ccWoBatch.OutsideThickness = new Thickness(0, 2, 0, 2);
						ccWoBatch.InsideCornerRadius = new CornerRadius(1.5);
						ccWoBatch.InsideThickness = new Thickness(1, 2, 1, 2);
						ccWoBatch.OutsideBrush = new SolidColorBrush(Colors.Yellow);
						ccWoBatch.InsideBrush = new SolidColorBrush(Colors.Blue);
						if (Scale1Bucket2 <= 0)
						{
							if (i == SysteSetting.Scale2Num)
							{
								ccWoBatch.InsideThickness = new Thickness(1, 2, 2, 2);
								ccWoBatch.OutsideThickness = new Thickness(0, 2, 2, 2);
							}
							if (i + SysteSetting.ScaleNum + iWorkOrderBatch1 <= 36)
							{
								ccWoBatch.SetBinding(ccWoBatch.WorkOrderNoProperty, string.Format("WoBatchNotify_NO_{0:00}.WorkOrderNo", i + SysteSetting.ScaleNum + iWorkOrderBatch1));
								ccWoBatch.SetBinding(ccWoBatch.BatchProperty, string.Format("WoBatchNotify_NO_{0:00}.Batch", i + SysteSetting.ScaleNum + iWorkOrderBatch1));
								ccWoBatch.SetBinding(ccWoBatch.SetTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetTotalValue", i + SysteSetting.ScaleNum + iWorkOrderBatch1));
								Binding ActualTotalValueDingding1=new Binding(string.Format("WoBatchNotify_NO_{0:00}.ActualTotalValue", i + SysteSetting.ScaleNum + iWorkOrderBatch1));
								ActualTotalValueDingding1.StringFormat="N1";
								ccWoBatch.SetBinding(ccWoBatch.ActualTotalValueProperty,ActualTotalValueDingding1);
								Binding ScaleRealValueDingding1=new Binding(string.Format("WoBatchNotify_NO_{0:00}.ScaleRealValue", i + SysteSetting.ScaleNum + iWorkOrderBatch1));
								ScaleRealValueDingding1.StringFormat="N1";
								ccWoBatch.SetBinding(ccWoBatch.ScaleRealValueProperty,ScaleRealValueDingding1);
								ccWoBatch.SetBinding(ccWoBatch.SettingValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetValue", i + SysteSetting.ScaleNum + iWorkOrderBatch1));
								ccWoBatch.SetBinding(ccWoBatch.BatchAlarmProperty, string.Format("WoBatchNotify_NO_{0:00}.BatchAlarm", i + SysteSetting.ScaleNum + iWorkOrderBatch1));
								ccWoBatch.SetBinding(ccWoBatch.ControlLevelShowProperty, "WoBatchsLevelNotify.ControlLevelShow");
							}
						}
						else
						{
							if (i <= SysteSetting.Scale2Num)
							{
								if (i + SysteSetting.ScaleNum + iWorkOrderBatch1 <= 36)
								{
									ccWoBatch.SetBinding(ccWoBatch.WorkOrderNoProperty, string.Format("WoBatchNotify_NO_{0:00}.WorkOrderNo", i + SysteSetting.ScaleNum + iWorkOrderBatch1));
									ccWoBatch.SetBinding(ccWoBatch.BatchProperty, string.Format("WoBatchNotify_NO_{0:00}.Batch", i + SysteSetting.ScaleNum + iWorkOrderBatch1));
									ccWoBatch.SetBinding(ccWoBatch.SetTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetTotalValue", i + SysteSetting.ScaleNum + iWorkOrderBatch1));
									Binding ActualTotalValueDingding1=new Binding(string.Format("WoBatchNotify_NO_{0:00}.ActualTotalValue", i + SysteSetting.ScaleNum + iWorkOrderBatch1));
									ActualTotalValueDingding1.StringFormat="N1";
									ccWoBatch.SetBinding(ccWoBatch.ActualTotalValueProperty,ActualTotalValueDingding1);
									Binding ScaleRealValueDingding1=new Binding(string.Format("WoBatchNotify_NO_{0:00}.ScaleRealValue", i + SysteSetting.ScaleNum + iWorkOrderBatch1));
									ScaleRealValueDingding1.StringFormat="N1";
									ccWoBatch.SetBinding(ccWoBatch.ScaleRealValueProperty,ScaleRealValueDingding1);
									ccWoBatch.SetBinding(ccWoBatch.BatchAlarmProperty, string.Format("WoBatchNotify_NO_{0:00}.BatchAlarm", i + SysteSetting.ScaleNum + iWorkOrderBatch1));
									ccWoBatch.SetBinding(ccWoBatch.ControlLevelShowProperty, "WoBatchsLevelNotify.ControlLevelShow");
								}
							}
							else if (i == SysteSetting.Scale2Num + Scale2Bucket)
							{
								ccWoBatch.InsideThickness = new Thickness(1, 2, 2, 2);
								ccWoBatch.OutsideThickness = new Thickness(0, 2, 2, 2);
							}
						}
						Grid.SetColumn(ccWoBatch, i);
						Grid.SetRow(ccWoBatch, 0);
						GridTWoBatchBody.Children.Add(ccWoBatch);
					}
				}
				#endregion
			}
			catch (Exception ex)
			{
				Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.GoOn);
			}
		}

		/// <summary>
		/// 工单批号循环传值（适用于M1-4桶）
		/// </summary>
		/// <param name="SWoBatch"></param>
		/// <param name="EWoBatch"></param>
		/// <param name="Num"></param>
		/// <param name="WBatch"></param>
		void InitLoadWoBatch(int SWoBatch, int EWoBatch, int Num, int WBatch, Grid gridWoBatchBody)
		{
			// No try here, so an exception reaches Window_Loaded's catch and stops the rest of
			// setup.
			ccWoBatch ccWoBatch = new ccWoBatch();
			ccWoBatch.SetResourceReference(ccWoBatch.SettingValueProperty, "SettingValue");
			ccWoBatch.SetResourceReference(ccWoBatch.ScaleRealValueProperty, "RealTimeValue");
			ccWoBatch.SetResourceReference(ccWoBatch.WorkOrderNoProperty, "WorkOrder");
			ccWoBatch.SetResourceReference(ccWoBatch.BatchProperty, "ExecutingBatch");
			ccWoBatch.SetResourceReference(ccWoBatch.SetTotalValueProperty, "SettingTotalValue");
			ccWoBatch.SetResourceReference(ccWoBatch.ActualTotalValueProperty, "ActualTotalValue");
			ccWoBatch.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
			ccWoBatch.OutsideThickness = new Thickness(2, 2, 0, 2);
			ccWoBatch.InsideCornerRadius = new CornerRadius(1.5);
			ccWoBatch.InsideThickness = new Thickness(2, 2, 1, 2);
			ccWoBatch.RowContentWidth2 = 2;
			ccWoBatch.ScaleImageVisibility = false;
			ccWoBatch.ScaleDefaultBrush = new SolidColorBrush(Colors.White);
			Grid.SetColumn(ccWoBatch, 0);
			Grid.SetRow(ccWoBatch, 0);
			gridWoBatchBody.Children.Add(ccWoBatch);
			gridWoBatchBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

			#region 背影工单批值循环传值
			// One column per scale. Window_Loaded passes 1, ScaleNum, ScaleNum, so the range count
			// equals Num and every column binds to its own index i.
			for (int i = 1; i <= Num; i++)
			{
				// WBatch scales the star width. With the Window_Loaded call the grid is
				// GridAWoBatchBody itself, so the title column is 1* and each scale column 2*.
				GridAWoBatchBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1 * WBatch, GridUnitType.Star) });
				ccWoBatch = new ccWoBatch();
				ccWoBatch.ScaleImageVisibility = true;
				ccWoBatch.TitleScale = true;
				ccWoBatch.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
				ccWoBatch.OutsideThickness = new Thickness(0, 2, 0, 2);
				ccWoBatch.InsideCornerRadius = new CornerRadius(1.5);
				ccWoBatch.InsideThickness = new Thickness(1, 2, 1, 2);
				ccWoBatch.RowContentWidth2 = 2;
				if (EWoBatch - SWoBatch + 1 >= Num)
				{
					// The last column of the range gets the closing right border.
					if (i == EWoBatch - SWoBatch + 1)
					{
						ccWoBatch.InsideThickness = new Thickness(1, 2, 2, 2);
						ccWoBatch.OutsideThickness = new Thickness(0, 2, 2, 2);
					}
					ccWoBatch.SetBinding(ccWoBatch.WorkOrderNoProperty, string.Format("WoBatchNotify_NO_{0:00}.WorkOrderNo", i));
					ccWoBatch.SetBinding(ccWoBatch.BatchProperty, string.Format("WoBatchNotify_NO_{0:00}.Batch", i));
					ccWoBatch.SetBinding(ccWoBatch.SetTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetTotalValue", i));
					Binding ActualTotalValueDingding1=new Binding(string.Format("WoBatchNotify_NO_{0:00}.ActualTotalValue", i));
					ActualTotalValueDingding1.StringFormat="N1";
					ccWoBatch.SetBinding(ccWoBatch.ActualTotalValueProperty,ActualTotalValueDingding1);
					Binding ScaleRealValueDingding1=new Binding(string.Format("WoBatchNotify_NO_{0:00}.ScaleRealValue", i));
					ScaleRealValueDingding1.StringFormat="N1";
					ccWoBatch.SetBinding(ccWoBatch.ScaleRealValueProperty,ScaleRealValueDingding1);
					ccWoBatch.SetBinding(ccWoBatch.SettingValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetValue", i));
					ccWoBatch.SetBinding(ccWoBatch.BatchAlarmProperty, string.Format("WoBatchNotify_NO_{0:00}.BatchAlarm", i));
					ccWoBatch.SetBinding(ccWoBatch.ControlLevelShowProperty, "WoBatchsLevelNotify.ControlLevelShow");
				}
				else
				{
					if (i <= EWoBatch - SWoBatch + 1)
					{
						ccWoBatch.SetBinding(ccWoBatch.WorkOrderNoProperty, string.Format("WoBatchNotify_NO_{0:00}.WorkOrderNo", i));
						ccWoBatch.SetBinding(ccWoBatch.BatchProperty, string.Format("WoBatchNotify_NO_{0:00}.Batch", i));
						ccWoBatch.SetBinding(ccWoBatch.SetTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetTotalValue", i));
						Binding ActualTotalValueDingding1=new Binding(string.Format("WoBatchNotify_NO_{0:00}.ActualTotalValue", i));
						ActualTotalValueDingding1.StringFormat="N1";
						ccWoBatch.SetBinding(ccWoBatch.ActualTotalValueProperty,ActualTotalValueDingding1);
						Binding ScaleRealValueDingding1=new Binding(string.Format("WoBatchNotify_NO_{0:00}.ScaleRealValue", i));
						ScaleRealValueDingding1.StringFormat="N1";
						ccWoBatch.SetBinding(ccWoBatch.ScaleRealValueProperty,ScaleRealValueDingding1);
						ccWoBatch.SetBinding(ccWoBatch.SettingValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetValue", i));
						ccWoBatch.SetBinding(ccWoBatch.BatchAlarmProperty, string.Format("WoBatchNotify_NO_{0:00}.BatchAlarm", i));
						ccWoBatch.SetBinding(ccWoBatch.ControlLevelShowProperty, "WoBatchsLevelNotify.ControlLevelShow");
					}
					else if (i == Num)
					{
						ccWoBatch.InsideThickness = new Thickness(1, 2, 2, 2);
						ccWoBatch.OutsideThickness = new Thickness(0, 2, 2, 2);
					}
				}
				Grid.SetColumn(ccWoBatch, i);
				Grid.SetRow(ccWoBatch, 0);
				gridWoBatchBody.Children.Add(ccWoBatch);
			}
			#endregion
		}
		/// <summary>
		/// 字体统一大小设置
		/// </summary>
		/// <param name="LanguageCode"></param>
		private void UpdateFontSize(string LanguageCode)
		{
			try
			{
				// Title label width by language, e.g. "vi-VN" and "id-ID" use 160, Chinese and
				// unknown codes use 60.
				double ViewContentWidth = 60;
				switch (LanguageCode)
				{
					case "th-TH":
						ViewContentWidth = 120;
						break;

					case "id-ID":
						ViewContentWidth = 160;
						break;
					case "en-US":
					case "es-ES":
					case "ko-KR":
						ViewContentWidth = 110;
						break;

					case "vi-VN":
						ViewContentWidth = 160;
						break;
					case "zh-CN":
					case "zh-TW":
					default:
						ViewContentWidth = 60;
						break;
				}
				
				//背影取料桶部分的名称控件
				if (GridABucketBody.Children.Count > 0)
				{
					// The title controls are the first children because every builder adds them
					// first; each cast assumes that child type.
					ccTank ccBucket = (ccTank)GridABucketBody.Children[0];
					if (ccBucket != null)
						ccBucket.ViewContentWidth = ViewContentWidth;
					if(opcSystemSetting.EachScaleBucketNum == 2){
						// With two buckets per scale, the second child is the lower title row.
						ccBucket = (ccTank)GridABucketBody.Children[ 1 ];
						if (ccBucket != null)
							ccBucket.ViewContentWidth = ViewContentWidth;
					}
				}
				//团体取料桶部分的名称控件
				if (GridTBucketBody.Children.Count > 0)
				{
					ccTank ccBucket = (ccTank)GridTBucketBody.Children[0];
					if (ccBucket != null)
						ccBucket.ViewContentWidth = ViewContentWidth;
				}
				//背影工单批次
				if (GridAWoBatchBody.Children.Count > 0)
				{
					ccWoBatch ccBucket = (ccWoBatch)GridAWoBatchBody.Children[0];
					if (ccBucket != null)
						ccBucket.ViewContentWidth = ViewContentWidth;
				}
				//团体工单批次部分的名称控件
				if (GridTWoBatchBody.Children.Count > 0)
				{
					ccWoBatch ccBucket = (ccWoBatch)GridTWoBatchBody.Children[0];
					if (ccBucket != null)
						ccBucket.ViewContentWidth = ViewContentWidth;
				}
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// 流变参数保存
		/// </summary>
		/// <param name="MachineVATParameter"></param>
		protected override void ffrm_MachineVATParameters_SaveParams(MachineVATParametersModel MachineVATParameter)
		{
			try
			{
				//软件内部使用流变参数重构
				if (ss != null && ss.TanksRealTime!=null)
				{
					// Saved motor parameters are applied only when both `ss` and its tank set
					// exist.
					ss.UpdateMachineVATParameters(MachineVATParameter);
				}
			}
			catch (Exception ex)
			{
				Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.GoOn);
			}
		}
		#endregion
		
		/// <summary>
		/// 报警清单查看
		/// </summary>
		private void AlarmListBtn_MouseLeftButtonUp(object sender,MouseButtonEventArgs e)
		{
			try
			{
				// The alarm list opens over the live batch panel. Its position is the panel's
				// origin relative to the element named Grid, and its size is the panel's rendered
				// size.
				Point gridPoint=GridAWoBatchBody.TranslatePoint(new Point(0,0), Grid);
				MachineAlarmList frmAlarm =new MachineAlarmList();
				frmAlarm.WindowStartupLocation=WindowStartupLocation.Manual;
				//设置窗口到机台面板顶部
				frmAlarm.Left=gridPoint.X ;
				frmAlarm.Top=gridPoint.Y;
				frmAlarm.Height=Convert.ToInt64(GridAWoBatchBody.ActualHeight);
				frmAlarm.Width=Convert.ToInt64(GridAWoBatchBody.ActualWidth);
				frmAlarm.ShowDialog();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		
		#region 人共称功能
		/// <summary>
		/// 在线人工秤的布局
		/// </summary>
		void GridRightBodyLay()
		{
			try {
				// Manual-scale layout: it shrinks the schedule panel to four rows (matching the
				// four-slot limit in WorkOrderSechdule_Refresh), hides the barcode print and
				// barcode error panels, and shows the manual-scale panels.
				if(SysteSetting.OnLineManualScaleType>=2){
					GridRightBody.RowDefinitions[0].Height=new GridLength(5,GridUnitType.Star);
					GridRightBody.RowDefinitions[1].Height=new GridLength(0.5,GridUnitType.Star);
					GridRightBody.RowDefinitions[2].Height=new GridLength(0.6,GridUnitType.Star);
					GridRightBody.RowDefinitions[3].Height=new GridLength(4,GridUnitType.Star);
					GridRightBody.RowDefinitions[4].Height=new GridLength(2,GridUnitType.Star);
					G4.RowDefinitions[1].Height=new GridLength(10,GridUnitType.Star);
					G4.RowDefinitions[2].Height=new GridLength(1.5,GridUnitType.Star);
					GWoSchedule.RowDefinitions[4].Height=new GridLength(0,GridUnitType.Star);
					GWoSchedule.RowDefinitions[5].Height=new GridLength(0,GridUnitType.Star);
					vbPrintBarcode.Visibility=Visibility.Collapsed;
					ErrorBarcodeGrid.Visibility=Visibility.Collapsed;
					ManualScaleInfo.Visibility=Visibility.Visible;
					GridMS.Visibility=Visibility.Visible;

				}
			} catch (Exception ex) {
				Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.GoOn);
			}
		}

		/// <summary>
		/// 工单批次切换（更新工单队列）
		/// </summary>
		void MSWorkOrderBatchChange()
		{
			// Reloads the queue panel, then refills the two work-order grids on the UI thread.
			try {
				//工单批量更新
				WorkOrderSechdule_Refresh();

				//人工称工单显示更新
				WorkOrderScaleGrid.Dispatcher.Invoke(new Action(()=>{
					try {
						// Each slot is blanked first and then filled from the list at the same
						// index, e.g. three slots and two entries leave the third blank. Batch +
						// "" turns the number into text.
						for (int i = 0; i < this.WorkOrderScaleGrid.Children.Count; i++)
						{
							ucWorkOrderBatch wworderBatch=(ucWorkOrderBatch)this.WorkOrderScaleGrid.Children[i];
							wworderBatch.WorkOrderNo = "";
							wworderBatch.Batch = "";
							if (ss.listWorkOrderNotifys.Count > i)
							{
								wworderBatch.WorkOrderNo = ss.listWorkOrderNotifys[i].WorkOrderNo;
								wworderBatch.Batch = ss.listWorkOrderNotifys[i].Batch + "";
							}
						}
					} catch (Exception ex) {
						Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.GoOn);
					}
				}));

				//人工秤工单批次刷新
				MSWorkOrderScaleGrid.Dispatcher.Invoke(new Action(()=>{
					try {
						// Same pattern for the manual-scale grid, filled from
						// listMSWorkOrderNotifys.
						for (int i = 0; i < this.MSWorkOrderScaleGrid.Children.Count; i++)
						{
							ucWorkOrderBatch wworderBatch=(ucWorkOrderBatch)this.MSWorkOrderScaleGrid.Children[i];
							wworderBatch.WorkOrderNo = "";
							wworderBatch.Batch = "";
							if (ss.listMSWorkOrderNotifys.Count > i)
							{
								wworderBatch.WorkOrderNo = ss.listMSWorkOrderNotifys[i].WorkOrderNo;
								wworderBatch.Batch = ss.listMSWorkOrderNotifys[i].Batch + "";
							}
						}
					} catch (Exception ex) {
						Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.GoOn);
					}
				}));
				
			} catch (Exception ex) {
				Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.GoOn);
			}
		}
		
		/// <summary>
		/// 在线人工秤工单暂停重置
		/// </summary>
		void MSReset(object obj)
		{
			try {
				//清除异步队列
				ss.listWorkOrderCompletionBarcodeModels.Clear();
				ss.listMSWorkOrderCompletionBarcodeModels.Clear();
				ss.QueueMSWorkBatchs.Clear();
				
				//清除工单队列数据
				ss.listMSWorkOrderNotifys.Clear();
				ss.listWorkOrderNotifys.Clear();

				//清除当前工单数据
				ManualScalePCMS.CurrentWorkOrder.CurrentState.Dispose();
				
				//刷新Pannel显示
				MSWorkOrderBatchChange();
				
				//参数重置
				manualScalePCMS.msReset();
				
			} catch (Exception ex) {
				Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.GoOn);
			}
		}
		#endregion
	}
}
